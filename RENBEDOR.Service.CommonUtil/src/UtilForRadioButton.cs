/*
 * Restyles the RadioButtons inside a container so that color and font size show which one is
 * selected.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForRadioButton
    {
        /// <summary>
        /// 设置控件容器中所有RadioButton的颜色和字体大小（选中/未选中）
        /// </summary>
        public static void SetCheckedCtrlColor(Control ctrlContainer, Color? chkForeColor, Color? unChkForeColor, float chkFontSize = 11f, float unChkFontSize = 10f)
        {
            // Only direct children are visited, so RadioButtons inside nested panels are not
            // changed.
            foreach (Control c in ctrlContainer.Controls)
            {
                RadioButton ctrl = c as RadioButton;
                if (ctrl == null)
                    continue;
                Color? foreColor = ctrl.Checked ? chkForeColor : unChkForeColor;
                // A null color leaves ForeColor unchanged, but the font is always replaced,
                // keeping family and style and changing only the size.
                if (foreColor.HasValue)
                    ctrl.ForeColor = foreColor.Value;
                ctrl.Font = new Font(ctrl.Font.FontFamily, ctrl.Checked ? chkFontSize : unChkFontSize, ctrl.Font.Style);
            }
        }
    }
}
