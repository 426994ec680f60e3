/*
 * Sets up a DevComponents DataGridViewX for read-only display through one lazily created shared
 * instance. The first SetForGridView overload picks the row height: the caller's locked value when
 * isLockHeight is true, otherwise the configured GridRowHeight. It then hands off to the second
 * overload, which applies fixed behaviour, single-line borders, a 27-pixel header and skin colours
 * from SkinMain.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using DevComponents.DotNetBar.Controls;
using System;
using System.Windows.Forms;

namespace RENBEDOR.Service.CommonForm
{
    /// <summary>
    /// DataGridViewX本质与DataGridView没有任何区别，仅仅主题Skin不一样而已哈
    /// </summary>
    public class DataGridViewXService
    {
        private static DataGridViewXService instance;

        public static DataGridViewXService GetInstance()
        {
            // The instance is created on the first call, and every later call returns that same
            // object.
            if (instance == null)
            {
                instance = new DataGridViewXService();
            }
            return instance;
        }

        /// <summary>
        /// 逻辑：如果锁定行高度则取行高，没有锁定行高度则取Config
        /// </summary>
        public void SetForGridView(DataGridViewX gridView, bool autoGenerateColumns, int? lockRowHeight = null, bool isLockHeight = false, BorderStyle borderStyle = BorderStyle.Fixed3D)
        {
            var rowHeight = 0;
            if (isLockHeight)
            {
                // When isLockHeight is true, lockRowHeight must have a value, or Value throws
                // InvalidOperationException; when it is false, lockRowHeight is ignored.
                rowHeight = lockRowHeight.Value;
            }
            else
            {
                // 40 is the default value passed to UtilForParse.ToInt alongside the configured
                // GridRowHeight.
                rowHeight = UtilForParse.ToInt(StaticEntity.config.ElseEntity.GridRowHeight, 40);
            }

            this.SetForGridView(gridView, autoGenerateColumns, rowHeight, borderStyle);
        }

        public void SetForGridView(DataGridViewX gridView, bool autoGenerateColumns, int rowHeight, BorderStyle borderStyle = BorderStyle.Fixed3D)
        {
            gridView.AutoGenerateColumns = autoGenerateColumns;
            gridView.RowTemplate.Height = rowHeight;
            gridView.ReadOnly = true;
            gridView.Cursor = Cursors.Hand;
            gridView.AllowUserToResizeRows = false;
            gridView.AllowUserToResizeColumns = true;

            gridView.BorderStyle = borderStyle;
            gridView.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            gridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            gridView.HighlightSelectedColumnHeaders = false;
            gridView.ColumnHeadersHeight = 27;

            if (autoGenerateColumns)
            {
                gridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            }

            //设置颜色
            gridView.BackgroundColor = SkinMain.GetInstance().GetColor(CtrlColorType.GridView, null);
            gridView.GridColor = SkinMain.GetInstance().GetColor(CtrlColorType.Border, null);
            // The alternating style applies to odd-indexed rows, so row 0 takes the DefaultRow
            // colour and row 1 takes the EvenRow colour.
            gridView.AlternatingRowsDefaultCellStyle.BackColor = SkinMain.GetInstance().GetColor(CtrlColorType.EvenRow, null);
            gridView.RowsDefaultCellStyle.BackColor = SkinMain.GetInstance().GetColor(CtrlColorType.DefaultRow, null);
        }
    }
}
