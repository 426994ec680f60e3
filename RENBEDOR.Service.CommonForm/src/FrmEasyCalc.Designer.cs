namespace RENBEDOR.Service.CommonForm
{
    partial class FrmEasyCalc
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEasyCalc));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemJia = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemJian = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemChengYi = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemChuYi = new System.Windows.Forms.ToolStripMenuItem();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtResult = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtDivide_2 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtDivide_1 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.label3 = new System.Windows.Forms.Label();
            this.txtMultiply_2 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtMultiply_1 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMinus_2 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtMinus_1 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.label1 = new System.Windows.Forms.Label();
            this.txtAdd_2 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtAdd_1 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.label25 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnCalc = new System.Windows.Forms.Button();
            this.btnReset_2 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenuStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemJia,
            this.menuItemJian,
            this.menuItemChengYi,
            this.menuItemChuYi});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(107, 92);
            // 
            // menuItemJia
            // 
            this.menuItemJia.Name = "menuItemJia";
            this.menuItemJia.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.menuItemJia.Size = new System.Drawing.Size(106, 22);
            this.menuItemJia.Text = "+";
            this.menuItemJia.Visible = false;
            this.menuItemJia.Click += new System.EventHandler(this.menuItemJia_Click);
            // 
            // menuItemJian
            // 
            this.menuItemJian.Name = "menuItemJian";
            this.menuItemJian.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.menuItemJian.Size = new System.Drawing.Size(106, 22);
            this.menuItemJian.Text = "-";
            this.menuItemJian.Click += new System.EventHandler(this.menuItemJian_Click);
            // 
            // menuItemChengYi
            // 
            this.menuItemChengYi.Name = "menuItemChengYi";
            this.menuItemChengYi.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.menuItemChengYi.Size = new System.Drawing.Size(106, 22);
            this.menuItemChengYi.Text = "*";
            this.menuItemChengYi.Click += new System.EventHandler(this.menuItemChengYi_Click);
            // 
            // menuItemChuYi
            // 
            this.menuItemChuYi.Name = "menuItemChuYi";
            this.menuItemChuYi.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.menuItemChuYi.Size = new System.Drawing.Size(106, 22);
            this.menuItemChuYi.Text = "/";
            this.menuItemChuYi.Click += new System.EventHandler(this.menuItemChuYi_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(181, 204, 252);
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.ContextMenuStrip = this.contextMenuStrip1;
            this.panel3.Controls.Add(this.txtResult);
            this.panel3.Controls.Add(this.txtDivide_2);
            this.panel3.Controls.Add(this.txtDivide_1);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.txtMultiply_2);
            this.panel3.Controls.Add(this.txtMultiply_1);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.txtMinus_2);
            this.panel3.Controls.Add(this.txtMinus_1);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.txtAdd_2);
            this.panel3.Controls.Add(this.txtAdd_1);
            this.panel3.Controls.Add(this.label25);
            this.panel3.Location = new System.Drawing.Point(1, 1);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(677, 488);
            this.panel3.TabIndex = 238;
            // 
            // txtResult
            // 
            this.txtResult.Border.Class = "TextBoxBorder";
            this.txtResult.Font = new System.Drawing.Font("宋体", 50F, System.Drawing.FontStyle.Bold);
            this.txtResult.ForeColor = System.Drawing.Color.Green;
            this.txtResult.Location = new System.Drawing.Point(39, 26);
            this.txtResult.Multiline = true;
            this.txtResult.Name = "txtResult";
            this.txtResult.Size = new System.Drawing.Size(598, 89);
            this.txtResult.TabIndex = 249;
            this.txtResult.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtDivide_2
            // 
            this.txtDivide_2.Border.Class = "TextBoxBorder";
            this.txtDivide_2.Font = new System.Drawing.Font("宋体", 50F, System.Drawing.FontStyle.Bold);
            this.txtDivide_2.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtDivide_2.Location = new System.Drawing.Point(359, 387);
            this.txtDivide_2.Multiline = true;
            this.txtDivide_2.Name = "txtDivide_2";
            this.txtDivide_2.Size = new System.Drawing.Size(278, 72);
            this.txtDivide_2.TabIndex = 248;
            this.txtDivide_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtDivide_1
            // 
            this.txtDivide_1.Border.Class = "TextBoxBorder";
            this.txtDivide_1.Font = new System.Drawing.Font("宋体", 50F, System.Drawing.FontStyle.Bold);
            this.txtDivide_1.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtDivide_1.Location = new System.Drawing.Point(39, 387);
            this.txtDivide_1.Multiline = true;
            this.txtDivide_1.Name = "txtDivide_1";
            this.txtDivide_1.Size = new System.Drawing.Size(278, 72);
            this.txtDivide_1.TabIndex = 246;
            this.txtDivide_1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 30F);
            this.label3.Location = new System.Drawing.Point(320, 403);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 40);
            this.label3.TabIndex = 247;
            this.label3.Text = "/";
            // 
            // txtMultiply_2
            // 
            this.txtMultiply_2.Border.Class = "TextBoxBorder";
            this.txtMultiply_2.Font = new System.Drawing.Font("宋体", 50F, System.Drawing.FontStyle.Bold);
            this.txtMultiply_2.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtMultiply_2.Location = new System.Drawing.Point(359, 301);
            this.txtMultiply_2.Multiline = true;
            this.txtMultiply_2.Name = "txtMultiply_2";
            this.txtMultiply_2.Size = new System.Drawing.Size(278, 72);
            this.txtMultiply_2.TabIndex = 245;
            this.txtMultiply_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtMultiply_1
            // 
            this.txtMultiply_1.Border.Class = "TextBoxBorder";
            this.txtMultiply_1.Font = new System.Drawing.Font("宋体", 50F, System.Drawing.FontStyle.Bold);
            this.txtMultiply_1.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtMultiply_1.Location = new System.Drawing.Point(39, 301);
            this.txtMultiply_1.Multiline = true;
            this.txtMultiply_1.Name = "txtMultiply_1";
            this.txtMultiply_1.Size = new System.Drawing.Size(278, 72);
            this.txtMultiply_1.TabIndex = 243;
            this.txtMultiply_1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 30F);
            this.label2.Location = new System.Drawing.Point(320, 317);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 40);
            this.label2.TabIndex = 244;
            this.label2.Text = "*";
            // 
            // txtMinus_2
            // 
            this.txtMinus_2.Border.Class = "TextBoxBorder";
            this.txtMinus_2.Font = new System.Drawing.Font("宋体", 50F, System.Drawing.FontStyle.Bold);
            this.txtMinus_2.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtMinus_2.Location = new System.Drawing.Point(359, 215);
            this.txtMinus_2.Multiline = true;
            this.txtMinus_2.Name = "txtMinus_2";
            this.txtMinus_2.Size = new System.Drawing.Size(278, 72);
            this.txtMinus_2.TabIndex = 242;
            this.txtMinus_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtMinus_1
            // 
            this.txtMinus_1.Border.Class = "TextBoxBorder";
            this.txtMinus_1.Font = new System.Drawing.Font("宋体", 50F, System.Drawing.FontStyle.Bold);
            this.txtMinus_1.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtMinus_1.Location = new System.Drawing.Point(39, 215);
            this.txtMinus_1.Multiline = true;
            this.txtMinus_1.Name = "txtMinus_1";
            this.txtMinus_1.Size = new System.Drawing.Size(278, 72);
            this.txtMinus_1.TabIndex = 240;
            this.txtMinus_1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 30F);
            this.label1.Location = new System.Drawing.Point(320, 231);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 40);
            this.label1.TabIndex = 241;
            this.label1.Text = "-";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // txtAdd_2
            // 
            this.txtAdd_2.Border.Class = "TextBoxBorder";
            this.txtAdd_2.Font = new System.Drawing.Font("宋体", 50F, System.Drawing.FontStyle.Bold);
            this.txtAdd_2.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtAdd_2.Location = new System.Drawing.Point(359, 129);
            this.txtAdd_2.Multiline = true;
            this.txtAdd_2.Name = "txtAdd_2";
            this.txtAdd_2.Size = new System.Drawing.Size(278, 72);
            this.txtAdd_2.TabIndex = 239;
            this.txtAdd_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtAdd_1
            // 
            this.txtAdd_1.Border.Class = "TextBoxBorder";
            this.txtAdd_1.Font = new System.Drawing.Font("宋体", 50F, System.Drawing.FontStyle.Bold);
            this.txtAdd_1.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtAdd_1.Location = new System.Drawing.Point(39, 129);
            this.txtAdd_1.Multiline = true;
            this.txtAdd_1.Name = "txtAdd_1";
            this.txtAdd_1.Size = new System.Drawing.Size(278, 72);
            this.txtAdd_1.TabIndex = 222;
            this.txtAdd_1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("宋体", 30F);
            this.label25.Location = new System.Drawing.Point(320, 145);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(37, 40);
            this.label25.TabIndex = 224;
            this.label25.Text = "+";
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Firebrick;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(403, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(114, 70);
            this.btnClose.TabIndex = 7;
            this.btnClose.Tag = "LockItem";
            this.btnClose.Text = "关 闭";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnCalc
            // 
            this.btnCalc.BackColor = System.Drawing.Color.Green;
            this.btnCalc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCalc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCalc.ForeColor = System.Drawing.Color.White;
            this.btnCalc.Location = new System.Drawing.Point(279, 10);
            this.btnCalc.Name = "btnCalc";
            this.btnCalc.Size = new System.Drawing.Size(114, 70);
            this.btnCalc.TabIndex = 238;
            this.btnCalc.Tag = "LockItem";
            this.btnCalc.Text = "计算";
            this.btnCalc.UseVisualStyleBackColor = false;
            this.btnCalc.Click += new System.EventHandler(this.btnCalc_Click);
            // 
            // btnReset_2
            // 
            this.btnReset_2.BackColor = System.Drawing.Color.SteelBlue;
            this.btnReset_2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReset_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset_2.ForeColor = System.Drawing.Color.White;
            this.btnReset_2.Location = new System.Drawing.Point(153, 10);
            this.btnReset_2.Name = "btnReset_2";
            this.btnReset_2.Size = new System.Drawing.Size(114, 70);
            this.btnReset_2.TabIndex = 237;
            this.btnReset_2.Text = "重置";
            this.btnReset_2.UseVisualStyleBackColor = false;
            this.btnReset_2.Click += new System.EventHandler(this.btnReset_2_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(181, 204, 252);
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnReset_2);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnCalc);
            this.panel1.Location = new System.Drawing.Point(1, 488);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(677, 92);
            this.panel1.TabIndex = 239;
            // 
            // FrmEasyCalc
            // 
            this.AcceptButton = this.btnCalc;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(680, 581);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEasyCalc";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "计算器";
            this.TransparencyKey = System.Drawing.Color.FromArgb(255, 224, 192);
            this.Load += new System.EventHandler(this.FrmEasyCalc_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuItemJia;
        private System.Windows.Forms.ToolStripMenuItem menuItemJian;
        private System.Windows.Forms.Panel panel3;
        private DevComponents.DotNetBar.Controls.TextBoxX txtResult;
        private System.Windows.Forms.Button btnClose;
        private DevComponents.DotNetBar.Controls.TextBoxX txtDivide_2;
        private DevComponents.DotNetBar.Controls.TextBoxX txtDivide_1;
        private System.Windows.Forms.Label label3;
        private DevComponents.DotNetBar.Controls.TextBoxX txtMultiply_2;
        private DevComponents.DotNetBar.Controls.TextBoxX txtMultiply_1;
        private System.Windows.Forms.Label label2;
        private DevComponents.DotNetBar.Controls.TextBoxX txtMinus_2;
        private DevComponents.DotNetBar.Controls.TextBoxX txtMinus_1;
        private System.Windows.Forms.Label label1;
        private DevComponents.DotNetBar.Controls.TextBoxX txtAdd_2;
        private System.Windows.Forms.Button btnCalc;
        private System.Windows.Forms.Button btnReset_2;
        private DevComponents.DotNetBar.Controls.TextBoxX txtAdd_1;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ToolStripMenuItem menuItemChengYi;
        private System.Windows.Forms.ToolStripMenuItem menuItemChuYi;
        private System.Windows.Forms.Panel panel1;
    }
}
