/*
 * Drives the calculator window through its controls. Operands are typed into the boxes of each
 * operation, buttons are clicked, and function keys are passed through the result box's message
 * preprocessing to switch between operations. One window is created on first use with a fixed skin
 * and is shared by the tests, so each calculator test begins with the reset button. The grid test
 * applies the same skin to a new grid and checks the styling the grid receives.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonForm;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The WinForms part (004): the calculator window and grid styling from the current skin.
    /// Needs an X display: run the tests under xvfb-run.
    /// </summary>
    [Collection("winforms")]
    public class CommonFormTests
    {
        /// <summary>
        /// Colours are given as HTML hex, as "r, g, b" and as names. The asserts compare ARGB
        /// values, so each form is checked after conversion.
        /// </summary>
        private static readonly AppSkin skin = new AppSkin
        {
            BackColor_Form = "#DDE6F5", BackColor_Panel = "181, 204, 252", BackColor_TextBox = "White", ForeColor_TextBox = "RoyalBlue",
            BackColor_Button = "SteelBlue", ForeColor_Button = "White", BackColor_GridView = "175, 210, 255",
            BorderColor_GridView = "#4A6FA5", DefaultRowColor_GridView = "White", EvenRowColor_GridView = "#EDFFF4"
        };

        /// <summary>
        /// Shared by every test in the class and created once by Calc.
        /// </summary>
        private static FrmEasyCalc calc;

        private static FrmEasyCalc Calc()
        {
            if (calc == null)
            {
                // The skin is set before the window is fetched and shown, and the colour asserts
                // later check that styling.
                StaticEntity.currSkin = skin;
                calc = FrmEasyCalc.GetInstance();
                calc.DefaultNumber = "12";
                calc.Show();
            }
            return calc;
        }

        private static T Find<T>(string name) where T : Control
        {
            // Searches nested controls and takes the first match. An unknown name throws on the
            // index.
            return (T)Calc().Controls.Find(name, true)[0];
        }

        private static string Result() { return Find<TextBox>("txtResult").Text; }

        private static void Type(string box, string text) { Find<TextBox>(box).Text = text; }

        private static void Click(string button) { Find<Button>(button).PerformClick(); }

        /// <summary>
        /// A function key pressed while the focus is in a text box, as the message loop hands it on.
        /// </summary>
        private static void Key(Keys key)
        {
            var box = Find<TextBox>("txtResult");
            // 0x100 is WM_KEYDOWN, and the key code travels in wParam. The assert requires the
            // window to handle the key during preprocessing.
            var msg = Message.Create(box.Handle, 0x100, (IntPtr)(int)key, IntPtr.Zero);
            Assert.True(box.PreProcessMessage(ref msg));
        }

        [Fact]
        public void CalculatorComputesAndCarriesTheResult()
        {
            Click("btnReset_2");
            Type("txtAdd_1", "12");
            Type("txtAdd_2", "30");
            Click("btnCalc");
            // 12 + 30, shown with two decimals.
            Assert.Equal("42.00", Result());

            // F3 moves the result into the first multiplication operand and clears the addition
            // box.
            Key(Keys.F3);
            Assert.Equal("42.00", Find<TextBox>("txtMultiply_1").Text);
            Assert.Equal("", Find<TextBox>("txtAdd_1").Text);
            Type("txtMultiply_2", "2");
            Click("btnCalc");
            Assert.Equal("84.00", Result());

            Key(Keys.F2);
            Type("txtMinus_2", "4");
            Click("btnCalc");
            // 84 − 4 = 80.
            Assert.Equal("80.00", Result());

            Key(Keys.F4);
            Type("txtDivide_2", "3");
            Click("btnCalc");
            // 80 / 3 = 26.666…, rounded to 26.67.
            Assert.Equal("26.67", Result());

            // F1 carries the result back into the addition operands. Reset then clears both the
            // result and the operands.
            Key(Keys.F1);
            Assert.Equal("26.67", Find<TextBox>("txtAdd_1").Text);
            Click("btnReset_2");
            Assert.Equal("", Result());
            Assert.Equal("", Find<TextBox>("txtAdd_1").Text);

            // the skin is applied, except to the buttons tagged LockItem
            Assert.Equal(Color.FromArgb(181, 204, 252).ToArgb(), Find<Panel>("panel3").BackColor.ToArgb());
            // The reset button takes the skin's button colour.
            Assert.Equal(Color.SteelBlue.ToArgb(), Find<Button>("btnReset_2").BackColor.ToArgb());
            Assert.Equal(Color.Green.ToArgb(), Find<Button>("btnCalc").BackColor.ToArgb());
        }

        [Fact]
        public void CalculatorDivisionByZeroAndNonNumbers()
        {
            Click("btnReset_2");
            Type("txtDivide_1", "5");
            Type("txtDivide_2", "0");
            Click("btnCalc");
            // Division by zero gives 0.00 rather than an error.
            Assert.Equal("0.00", Result());

            // a non-number leaves the previous result; with no result F1 carries the first operand
            Type("txtDivide_2", "abc");
            Click("btnCalc");
            Assert.Equal("0.00", Result());
            Click("btnReset_2");
            // With the result empty after reset, F1 carries this operand instead, trimmed to "7".
            Type("txtAdd_1", " 7 ");
            Key(Keys.F1);
            Assert.Equal("7", Find<TextBox>("txtAdd_1").Text);
        }

        [Fact]
        public void GridStyledFromTheCurrentSkin()
        {
            StaticEntity.currSkin = skin;
            var grid = new DataGridViewX();
            // The true argument and the 30 show up below as ReadOnly and as the row height.
            DataGridViewXService.GetInstance().SetForGridView(grid, true, 30);

            Assert.Equal(30, grid.RowTemplate.Height);
            Assert.True(grid.ReadOnly);
            Assert.Equal(DataGridViewAutoSizeColumnsMode.AllCells, grid.AutoSizeColumnsMode);
            Assert.Equal(Color.FromArgb(175, 210, 255).ToArgb(), grid.BackgroundColor.ToArgb());
            Assert.Equal(ColorTranslator.FromHtml("#4A6FA5").ToArgb(), grid.GridColor.ToArgb());
            // Alternate rows take EvenRowColor_GridView, and the other rows take
            // DefaultRowColor_GridView.
            Assert.Equal(ColorTranslator.FromHtml("#EDFFF4").ToArgb(), grid.AlternatingRowsDefaultCellStyle.BackColor.ToArgb());
            Assert.Equal(Color.White.ToArgb(), grid.RowsDefaultCellStyle.BackColor.ToArgb());
        }
    }
}
