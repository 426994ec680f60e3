/*
 * Applies a fixed look to WinForms controls: a read-only DataGridView with a hand cursor, set row
 * and header heights and fixed colors, and a pass-through that hands CheckBox and RadioButton
 * containers to UtilForCheckBox and UtilForRadioButton with checked and unchecked colors and font
 * sizes. The bool overload of SetForGridView maps its flags to pixel heights and forwards to the
 * int overload, which does all the styling; colors are parsed from strings by
 * UtilForColor.GetColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForControls
    {
        #region SetForGridView
        /// <param name="isNormalRowHeight">普通行高度</param>
        /// <param name="isNormalHeaderHeight">正常列头高度</param>
        public static void SetForGridView(DataGridView gridView, bool autoGenerateColumns, bool isNormalRowHeight, bool isNormalHeaderHeight)
        {
            // true gives 25 for rows and 25 for headers, false gives 50 for rows and 40 for
            // headers, so the int overload's default header height of 20 is not used from here.
            int rowHeight = isNormalRowHeight ? 25 : 50;     //普通行高度或高行高度
            int headerHeight = isNormalHeaderHeight ? 25 : 40;      //正常列头高度或大列头高度
            SetForGridView(gridView, autoGenerateColumns, rowHeight, headerHeight);
        }

        public static void SetForGridView(DataGridView gridView, bool autoGenerateColumns, int rowHeight, int columnHeaderHeight = 20)
        {
            gridView.ReadOnly = true;

            // With autoGenerateColumns false the grid creates no columns from its data source; the
            // row height below goes through RowTemplate, so it applies to rows added after this
            // call.
            gridView.AutoGenerateColumns = autoGenerateColumns;

            //设置行高度
            gridView.RowTemplate.Height = rowHeight;

            gridView.ReadOnly = true;        //设置datagridview只读

            gridView.Cursor = Cursors.Hand;     //设置datagridview手型

            gridView.AllowUserToResizeRows = false; //防止用户可以使用鼠标和键盘更改DataGridView控件中行的高度
            gridView.AllowUserToResizeColumns = true; //允许用户使用鼠标和键盘更改DataGridView控件中列的宽度

            gridView.BorderStyle = BorderStyle.Fixed3D;     //设置表格边框
            gridView.CellBorderStyle = DataGridViewCellBorderStyle.Single;  //单元格之间表格线形式

            gridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;//列头表格线的显示样式

            // Resizing is disabled before the height is set, so the given header height stays
            // fixed rather than being sized automatically.
            gridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing; //防止用户可以使用鼠标和键盘更改ColumnHeadersHeight的值
            gridView.ColumnHeadersHeight = columnHeaderHeight;    //设置列头的高度

            #region 背景色
            Color backColor = UtilForColor.GetColor("175, 210, 255");
            gridView.BackgroundColor = backColor;
            #endregion

            #region 表格边框的颜色
            Color gridColor = UtilForColor.GetColor("181, 204, 252");
            gridView.GridColor = gridColor;
            #endregion

            #region 间隔行的颜色
            Color alternatingColor = UtilForColor.GetColor("#EDFFF4");
            gridView.AlternatingRowsDefaultCellStyle.BackColor = alternatingColor;
            #endregion
        }
        #endregion
        #region SetCheckedCtrlColor
        /// <summary>
        /// 获取控件容器中的所有CheckBox或RadioButton控件，并设置颜色
        /// </summary>
        /// <param name="ctrlContainer">控件容器Panel，GroupBox等</param>
        /// <param name="chkForeColor">选中时前景色</param>
        /// <param name="unChkForeColor">未选中时前景色</param>
        /// <param name="chkFontSize">选中时字体大小</param>
        /// <param name="unChkFontSize">未选中时字体大小</param>
        public static void SetCheckedCtrlColor(Control ctrlContainer, Color? chkForeColor, Color? unChkForeColor, float chkFontSize = 11f, float unChkFontSize = 10f)
        {
            // Only direct children are inspected. Each RadioButton or CheckBox found calls the
            // matching helper with the whole container, not the child, so with several such
            // children the helper runs once per child.
            foreach (Control c in ctrlContainer.Controls)
            {
                if (c is RadioButton)
                {
                    UtilForRadioButton.SetCheckedCtrlColor(ctrlContainer, chkForeColor, unChkForeColor, chkFontSize, unChkFontSize);
                }
                else if (c is CheckBox)
                {
                    UtilForCheckBox.SetCheckedCtrlColor(ctrlContainer, chkForeColor, unChkForeColor, chkFontSize, unChkFontSize);
                }
            }
        }
        #endregion
    }
}
