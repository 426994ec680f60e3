/*
 * Runs a demo that sets a hand-made skin in StaticEntity.currSkin, opens a styled, read-only grid
 * window at a fixed position, and then runs the calculator form as the main window. Closing the
 * calculator ends Application.Run, and with it the whole program, the grid window included.
 */
using DevComponents.DotNetBar.Controls;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonForm;
using System;
using System.Data;
using System.Windows.Forms;

namespace CommonFormExample
{
    /// <summary>
    /// 例子：打开计算器和一个按皮肤着色的表格
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // 当前皮肤(程序里由InitBaseService从AppSkin表读入)
            StaticEntity.currSkin = new AppSkin { BackColor_Form = "#DDE6F5", BackColor_Panel = "181, 204, 252", BackColor_TextBox = "White", ForeColor_TextBox = "RoyalBlue", BackColor_Button = "SteelBlue", ForeColor_Button = "White", BackColor_GridView = "175, 210, 255", BorderColor_GridView = "#4A6FA5", DefaultRowColor_GridView = "White", EvenRowColor_GridView = "#EDFFF4" };

            var table = new DataTable();
            table.Columns.Add("期号");
            table.Columns.Add("号码");
            // Six rows, each with a three-digit value from i*137 mod 1000 padded to three digits:
            // i=1 gives "137", i=3 gives "411" and i=6 gives "822".
            for (int i = 1; i <= 6; i++) table.Rows.Add("2024-0" + i, (i * 137 % 1000).ToString("000"));
            // 只读表格不要新增行(Mono的DataGridView在有新增行时绑定自动列宽(AllCells)的列会出错)
            var grid = new DataGridViewX { Dock = DockStyle.Fill, AllowUserToAddRows = false };
            DataGridViewXService.GetInstance().SetForGridView(grid, true, 25);
            var gridForm = new Form { Text = "表格", Width = 320, Height = 240, StartPosition = FormStartPosition.Manual, Left = 820, Top = 0 };
            gridForm.Controls.Add(grid);
            gridForm.Show();
            // The data source is bound after the window is shown, and AutoResizeColumns then sizes
            // the columns to the bound content.
            grid.DataSource = table;
            grid.AutoResizeColumns();

            var calc = FrmEasyCalc.GetInstance();
            calc.DefaultNumber = "12";
            calc.StartPosition = FormStartPosition.Manual;
            Application.Run(calc);
        }
    }
}
