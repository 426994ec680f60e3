using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 皮肤信息
    /// </summary>
    [DbTable("AppSkin")]
    public class AppSkin
    {
        /// <summary>
        /// KeyID
        /// </summary>
        public string KeyID { get; set; }

        /// <summary>
        /// 主题名
        /// </summary>
        public string ThemeName { get; set; }

        /// <summary>
        /// 皮肤名绰
        /// </summary>
        public string SkinName { get; set; }

        /// <summary>
        /// 窗体背景颜色
        /// </summary>
        public string BackColor_Form { get; set; }

        /// <summary>
        /// Panel背景颜色
        /// </summary>
        public string BackColor_Panel { get; set; }

        /// <summary>
        /// TextBox背景颜色
        /// </summary>
        public string BackColor_TextBox { get; set; }

        /// <summary>
        /// Button背景颜色
        /// </summary>
        public string BackColor_Button { get; set; }

        /// <summary>
        /// GridView背景颜色
        /// </summary>
        public string BackColor_GridView { get; set; }

        /// <summary>
        /// TreeView背景颜色
        /// </summary>
        public string BackColor_TreeView { get; set; }

        /// <summary>
        /// GridView奇数行颜色
        /// </summary>
        public string DefaultRowColor_GridView { get; set; }

        /// <summary>
        /// GridView偶数行颜色
        /// </summary>
        public string EvenRowColor_GridView { get; set; }

        /// <summary>
        /// GridView边框颜色
        /// </summary>
        public string BorderColor_GridView { get; set; }

        /// <summary>
        /// Button前景颜色
        /// </summary>
        public string ForeColor_Button { get; set; }

        
        /// <summary>
        /// TextBox前景颜色
        /// </summary>
        public string ForeColor_TextBox { get; set; }

        /// <summary>
        /// TreeView前景颜色
        /// </summary>
        public string ForeColor_TreeView { get; set; }

        /// <summary>
        /// 当前正在使用皮肤
        /// </summary>
        public string IsUsingSkin { get; set; }

        /// <summary>
        /// 排序值
        /// </summary>
        public string OrderIndex { get; set; }
    }
}
