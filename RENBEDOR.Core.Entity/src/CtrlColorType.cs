using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 控件颜色类型
    /// </summary>
    public enum CtrlColorType
    {
        /// <summary>
        /// 窗体
        /// </summary>
        [Enum("窗体")]
        Form,
        /// <summary>
        /// 容器，Button
        /// </summary>
        [Enum("容器")]
        Panel,
        /// <summary>
        /// 表格
        /// </summary>
        [Enum("表格")]
        GridView,
        /// <summary>
        /// 表格偶数行
        /// </summary>
        [Enum("表格偶数行")]
        EvenRow,
        /// <summary>
        /// 表格默认,不包括标题(包含奇数行)
        /// 征对 RowHeader 设置
        /// </summary>
        [Enum("表格默认")]
        DefaultRow,
        /// <summary>
        /// 边框
        /// </summary>
        [Enum("边框")]
        Border,
        /// <summary>
        /// 文本框
        /// </summary>
        [Enum("文本框")]
        TextBox,
        /// <summary>
        /// 树型
        /// </summary>
        [Enum("树型")]
        TreeView,
        /// <summary>
        /// Button背景
        /// </summary>
        [Enum("按钮背景")]
        BackColor_Button,
        /// <summary>
        /// Button前景
        /// </summary>
        [Enum("按钮前景")]
        ForeColor_Button,
        /// <summary>
        /// 状态栏
        /// </summary>
        [Enum("状态栏")]
        StatusBar,
        /// <summary>
        /// 状态栏，Label背景
        /// </summary>
        [Enum("状态栏标签背景")]
        Status_Label_BackColor,
        /// <summary>
        /// 状态栏，Label前景
        /// </summary>
        [Enum("状态栏标签前景")]
        Status_Label_ForeColor,
        /// <summary>
        /// 状态栏，Button背景
        /// </summary>
        [Enum("状态栏按钮背景")]
        Status_Button_BackColor,
        /// <summary>
        /// 状态栏，Button前景
        /// </summary>
        [Enum("状态栏按钮前景")]
        Status_Button_ForeColor
    }
}
