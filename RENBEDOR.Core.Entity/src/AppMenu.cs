namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 应用菜单
    /// </summary>
    public class AppMenu
    {
        /// <summary>
        /// KeyID
        /// </summary>
        public string KeyID { get; set; }

        /// <summary>
        /// 菜单代码
        /// </summary>
        public string MenuCode { get; set; }

        /// <summary>
        /// 菜单名称
        /// </summary>
        public string MenuName { get; set; }

        /// <summary>
        /// 菜单面板
        /// </summary>
        public string MenuPanel { get; set; }

        /// <summary>
        /// 菜单图标
        /// </summary>
        public string MenuImage { get; set; }

        /// <summary>
        /// 菜单类型
        /// </summary>
        public string MenuType { get; set; }

        /// <summary>
        /// 索引值
        /// </summary>
        public string MenuIndex { get; set; }

        /// <summary>
        /// 父菜单代码
        /// </summary>
        public string ParentMenuCode { get; set; }

        /// <summary>
        /// 显示关闭标记
        /// </summary>
        public string ShowCloseFlag { get; set; }

        /// <summary>
        /// 显示加载密码
        /// </summary>
        public string ShowLockForm { get; set; }

        /// <summary>
        /// 是面板（非组合菜单）
        /// </summary>
        public string IsPanel { get; set; }

        /// <summary>
        /// 默认打开
        /// </summary>
        public string IsDefaultOpen { get; set; }

        /// <summary>
        /// 是管理员菜单
        /// </summary>
        public string IsAdminMenu { get; set; }
    }
}
