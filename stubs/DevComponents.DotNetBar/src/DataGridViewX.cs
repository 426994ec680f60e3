// Stand-in for DevComponents DotNetBar's DataGridViewX (the package is not served): a plain
// WinForms DataGridView with the one member 004 sets, HighlightSelectedColumnHeaders.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// 表格：DataGridView加选中列的列头高亮(粗体)
    /// </summary>
    public class DataGridViewX : DataGridView
    {
        private bool highlightSelectedColumnHeaders = true;

        /// <summary>
        /// 是否高亮选中单元格所在列的列头
        /// </summary>
        public bool HighlightSelectedColumnHeaders
        {
            get { return this.highlightSelectedColumnHeaders; }
            set
            {
                this.highlightSelectedColumnHeaders = value;
                this.MarkColumnHeaders();
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            this.MarkColumnHeaders();
        }

        private void MarkColumnHeaders()
        {
            var selected = new HashSet<int>();
            if (this.highlightSelectedColumnHeaders)
            {
                foreach (DataGridViewCell cell in this.SelectedCells) selected.Add(cell.ColumnIndex);
            }
            foreach (DataGridViewColumn column in this.Columns)
            {
                column.HeaderCell.Style.Font = selected.Contains(column.Index) ? new Font(this.ColumnHeadersDefaultCellStyle.Font ?? this.Font, FontStyle.Bold) : null;
            }
        }
    }
}
