/*
 * Provides a two-operand calculator with four rows (add, subtract, multiply, divide), shared as
 * one instance through GetInstance. The calculate button evaluates the first row whose left box
 * has text and writes the result, rounded to two decimals, into txtResult and strResult. The F1–F4
 * shortcut items clear the form and carry the last result (or the addition left operand) into the
 * chosen row's left box, so calculations can be chained. On Load, a DefaultNumber set by the
 * caller seeds the addition left box.
 */
using System;
using System.Windows.Forms;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.CommonForm
{
    /// <summary>
    /// 计算器
    /// </summary>
    public partial class FrmEasyCalc : Form
    {
        /// <summary>
        /// 临时数字
        /// </summary>
        private string strTemp;
        /// <summary>
        /// 计算结果
        /// </summary>
        private string strResult;
        /// <summary>
        /// 默认数字
        /// </summary>
        public string DefaultNumber { get; set; }

        /// <summary>
        /// 计算器-单例
        /// </summary>
        private static FrmEasyCalc instance;
        /// <summary>
        /// 取得计算器-单例-实例
        /// </summary>
        public static FrmEasyCalc GetInstance()
        {
            // The form is created on the first call only, and later calls return the same object,
            // so strResult and DefaultNumber carry over between uses of that object.
            if (instance == null) instance = new FrmEasyCalc();
            return instance;
        }

        /// <summary>
        /// 计算器-构造
        /// </summary>
        private FrmEasyCalc()
        {
            InitializeComponent();
            this.strTemp = string.Empty;
            this.strResult = string.Empty;

            // Runs after InitializeComponent so that the designer-created controls exist when the
            // colours are applied.
            SkinMain.GetInstance().SetCtrlColor(this, null);
        }

        /// <summary>
        /// 重置
        /// </summary>
        private void btnReset_2_Click(object sender, EventArgs e)
        {
            this.Clear();
        }

        /// <summary>
        /// 计算
        /// </summary>
        private void btnCalc_Click(object sender, EventArgs e)
        {
            try
            {
                // Rows are checked in a fixed order: add, subtract, multiply, then divide. If both
                // the add and multiply left boxes hold text, only the addition is computed.
                if (!string.IsNullOrEmpty(this.txtAdd_1.Text))
                    this.CalcResult(this.txtAdd_1.Text, this.txtAdd_2.Text, "+");
                else if (!string.IsNullOrEmpty(this.txtMinus_1.Text))
                    this.CalcResult(this.txtMinus_1.Text, this.txtMinus_2.Text, "-");
                else if (!string.IsNullOrEmpty(this.txtMultiply_1.Text))
                    this.CalcResult(this.txtMultiply_1.Text, this.txtMultiply_2.Text, "*");
                else if (!string.IsNullOrEmpty(this.txtDivide_1.Text))
                    this.CalcResult(this.txtDivide_1.Text, this.txtDivide_2.Text, "/");
            }
            catch (Exception)
            {
                // Any exception raised during the calculation replaces the result text with the
                // invalid-data message.
                this.txtResult.Text = "数据无效";
            }
        }

        /// <summary>
        /// 计算结果
        /// </summary>
        private void CalcResult(string numOne, string numTwo, string operateStr)
        {
            double numOneValue = 0, numTwoValue = 0, result = 0;
            // If either operand fails to parse, including an empty right box, the method returns
            // and leaves txtResult and strResult unchanged.
            if (!double.TryParse(numOne, out numOneValue) || !double.TryParse(numTwo, out numTwoValue))
                return;

            numOneValue = double.Parse(numOne);
            numTwoValue = double.Parse(numTwo);
            if (operateStr == "+")
                result = numOneValue + numTwoValue;
            else if (operateStr == "-")
                result = numOneValue - numTwoValue;
            else if (operateStr == "*")
                result = numOneValue * numTwoValue;
            else if (operateStr == "/")
            {
                // A zero on either side yields 0 instead of dividing, so both 5 / 0 and 0 / 5 show
                // 0.00.
                if (numOneValue == 0 || numTwoValue == 0)
                    result = 0;
                else
                    result = numOneValue / numTwoValue;
            }
            // "F2" rounds to two decimal places, so 10 / 3 gives "3.33"; ShortKeyCalc later chains
            // from this stored string.
            this.strResult = result.ToString("F2");
            this.txtResult.Text = this.strResult;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        private void Clear()
        {
            this.txtAdd_1.Text = "";
            this.txtAdd_2.Text = "";
            this.txtMinus_1.Text = "";
            this.txtMinus_2.Text = "";
            this.txtMultiply_1.Text = "";
            this.txtMultiply_2.Text = "";
            this.txtDivide_1.Text = "";
            this.txtDivide_2.Text = "";
            this.txtResult.Text = "";

            // With strResult emptied, the next shortcut falls back to the addition left box.
            this.strResult = "";
        }

        /// <summary>
        /// 快捷计算
        /// </summary>
        private void ShortKeyCalc(string calcStr)
        {
            // The carried number is chosen before Clear wipes both sources: the last result or, if
            // there is none, the trimmed addition left operand. After 2 + 3 it is "5.00".
            this.strTemp = string.IsNullOrEmpty(this.strResult) ? this.txtAdd_1.Text.Trim() : this.strResult;
            this.Clear();

            // Only the chosen row's left box is refilled, and focus moves to its right box; every
            // other row stays empty, so the next calculation picks this row.
            if (calcStr.Equals("+"))
            {
                this.txtAdd_1.Text = this.strTemp;
                this.txtAdd_2.Focus();
            }
            else if (calcStr.Equals("-"))
            {
                this.txtMinus_1.Text = this.strTemp;
                this.txtMinus_2.Focus();
            }
            else if (calcStr.Equals("*"))
            {
                this.txtMultiply_1.Text = this.strTemp;
                this.txtMultiply_2.Focus();
            }
            else if (calcStr.Equals("/"))
            {
                this.txtDivide_1.Text = this.strTemp;
                this.txtDivide_2.Focus();
            }
        }

        /// <summary>
        /// 快捷菜单-加
        /// </summary>
        private void menuItemJia_Click(object sender, EventArgs e)
        {
            this.ShortKeyCalc("+");
        }

        /// <summary>
        /// 快捷菜单-减
        /// </summary>
        private void menuItemJian_Click(object sender, EventArgs e)
        {
            this.ShortKeyCalc("-");
        }

        /// <summary>
        /// 快捷菜单-乘
        /// </summary>
        private void menuItemChengYi_Click(object sender, EventArgs e)
        {
            this.ShortKeyCalc("*");
        }

        /// <summary>
        /// 快捷菜单-除
        /// </summary>
        private void menuItemChuYi_Click(object sender, EventArgs e)
        {
            this.ShortKeyCalc("/");
        }

        /// <summary>
        /// 快捷键F1-F4：交给快捷菜单项(Mono不处理ContextMenuStrip菜单项的快捷键)
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // keyData includes modifier keys, so only plain F1–F4 match the items' shortcuts. A
            // match clicks the item and returns true, so the key goes no further.
            foreach (ToolStripMenuItem item in this.contextMenuStrip1.Items)
            {
                if (item.ShortcutKeys == keyData)
                {
                    item.PerformClick();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        private void FrmEasyCalc_Load(object sender, EventArgs e)
        {
            // The addition left box is seeded only when a non-empty default has been set.
            if (!string.IsNullOrEmpty(this.DefaultNumber))
                this.txtAdd_1.Text = this.DefaultNumber;
        }

		private void label1_Click(object sender, EventArgs e)
		{

		}
	}
}
