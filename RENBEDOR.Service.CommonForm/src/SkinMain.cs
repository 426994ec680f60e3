/*
 * Maps an AppSkin's color strings onto WinForms controls. GetColor picks one color string from the
 * skin by CtrlColorType and turns it into a Color through UtilForColor. SetCtrlColor walks a
 * control tree and applies those colors according to each control's type. Both fall back to
 * StaticEntity.currSkin when no skin is passed, and the class is used through one lazily created
 * shared instance.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System.Drawing;
using System.Windows.Forms;

namespace RENBEDOR.Service.CommonForm
{
    /// <summary>
    /// 皮肤：按皮肤(AppSkin)取控件颜色、设置控件颜色；皮肤为空时取当前皮肤(StaticEntity.currSkin)
    /// </summary>
    public class SkinMain
    {
        /// <summary>
        /// 不受皮肤影响的控件标记(Tag)
        /// </summary>
        private const string lockItemTag = "LockItem";

        private static SkinMain instance;

        public static SkinMain GetInstance()
        {
            if (instance == null)
            {
                instance = new SkinMain();
            }
            return instance;
        }

        /// <summary>
        /// 取得控件颜色，没有皮肤或皮肤没有该颜色时为UtilForColor的默认色
        /// </summary>
        public Color GetColor(CtrlColorType colorType, AppSkin skin)
        {
            // A CtrlColorType not matched by the switch leaves colorStr null, so it gets the same
            // color as having no skin at all.
            if (skin == null) skin = StaticEntity.currSkin;
            if (skin == null) return UtilForColor.GetColor(null);

            string colorStr = null;
            switch (colorType)
            {
                case CtrlColorType.Form: colorStr = skin.BackColor_Form; break;
                case CtrlColorType.Panel: colorStr = skin.BackColor_Panel; break;
                case CtrlColorType.GridView: colorStr = skin.BackColor_GridView; break;
                case CtrlColorType.EvenRow: colorStr = skin.EvenRowColor_GridView; break;
                case CtrlColorType.DefaultRow: colorStr = skin.DefaultRowColor_GridView; break;
                case CtrlColorType.Border: colorStr = skin.BorderColor_GridView; break;
                case CtrlColorType.TextBox: colorStr = skin.BackColor_TextBox; break;
                case CtrlColorType.BackColor_Button: colorStr = skin.BackColor_Button; break;
                case CtrlColorType.ForeColor_Button: colorStr = skin.ForeColor_Button; break;
            }
            return UtilForColor.GetColor(colorStr);
        }

        /// <summary>
        /// 设置控件及其子控件颜色；Tag为LockItem的控件保持原色；没有皮肤时不变
        /// </summary>
        public void SetCtrlColor(Control ctrl, AppSkin skin)
        {
            if (skin == null) skin = StaticEntity.currSkin;
            // The lock check returns before the child loop, so a control tagged "LockItem" keeps
            // its colors for its whole subtree. The tag must be exactly that string.
            if (skin == null || lockItemTag.Equals(ctrl.Tag)) return;

            // Only Form, Panel, TextBox and Button, and their subclasses, are recolored. Every
            // other control keeps its colors, but its children are still visited.
            if (ctrl is Form)
                ctrl.BackColor = this.GetColor(CtrlColorType.Form, skin);
            else if (ctrl is Panel)
                ctrl.BackColor = this.GetColor(CtrlColorType.Panel, skin);
            else if (ctrl is TextBox)
            {
                ctrl.BackColor = this.GetColor(CtrlColorType.TextBox, skin);
                // The text color is read straight from skin.ForeColor_TextBox rather than through
                // GetColor.
                ctrl.ForeColor = UtilForColor.GetColor(skin.ForeColor_TextBox);
            }
            else if (ctrl is Button)
            {
                ctrl.BackColor = this.GetColor(CtrlColorType.BackColor_Button, skin);
                ctrl.ForeColor = this.GetColor(CtrlColorType.ForeColor_Button, skin);
            }

            foreach (Control child in ctrl.Controls)
            {
                this.SetCtrlColor(child, skin);
            }
        }
    }
}
