namespace PRIRALIO.Dalsanex {
    partial class DisplayConfig {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent() {
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.nudKeyPress = new System.Windows.Forms.NumericUpDown();
            this.numLXTime = new System.Windows.Forms.NumericUpDown();
            this.ckJianxian = new System.Windows.Forms.CheckBox();
            this.cklunxian = new System.Windows.Forms.CheckBox();
            this.lbdisplay = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.cmbDisplay = new System.Windows.Forms.ComboBox();
            this.ckDisplay = new System.Windows.Forms.CheckBox();
            this.cbDigiNums = new System.Windows.Forms.ComboBox();
            this.ckDigiNums = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbAll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeyPress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLXTime)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.label2);
            this.gbAll.Controls.Add(this.label1);
            this.gbAll.Controls.Add(this.nudKeyPress);
            this.gbAll.Controls.Add(this.numLXTime);
            this.gbAll.Controls.Add(this.ckJianxian);
            this.gbAll.Controls.Add(this.cklunxian);
            this.gbAll.Controls.Add(this.lbdisplay);
            this.gbAll.Controls.Add(this.textBox1);
            this.gbAll.Controls.Add(this.cmbDisplay);
            this.gbAll.Controls.Add(this.ckDisplay);
            this.gbAll.Controls.Add(this.cbDigiNums);
            this.gbAll.Controls.Add(this.ckDigiNums);
            this.gbAll.Controls.Add(this.ckAll);
            this.gbAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAll.Location = new System.Drawing.Point(0, 61);
            this.gbAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Size = new System.Drawing.Size(951, 619);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(511, 174);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 15);
            this.label2.TabIndex = 27;
            this.label2.Text = "Sec.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(511, 134);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 15);
            this.label1.TabIndex = 26;
            this.label1.Text = "Sec.";
            // 
            // nudKeyPress
            // 
            this.nudKeyPress.Location = new System.Drawing.Point(351, 169);
            this.nudKeyPress.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudKeyPress.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.nudKeyPress.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudKeyPress.Name = "nudKeyPress";
            this.nudKeyPress.Size = new System.Drawing.Size(140, 21);
            this.nudKeyPress.TabIndex = 25;
            this.nudKeyPress.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numLXTime
            // 
            this.numLXTime.Location = new System.Drawing.Point(350, 129);
            this.numLXTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLXTime.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numLXTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numLXTime.Name = "numLXTime";
            this.numLXTime.Size = new System.Drawing.Size(140, 21);
            this.numLXTime.TabIndex = 24;
            this.numLXTime.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ckJianxian
            // 
            this.ckJianxian.AutoSize = true;
            this.ckJianxian.Location = new System.Drawing.Point(31, 169);
            this.ckJianxian.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckJianxian.Name = "ckJianxian";
            this.ckJianxian.Size = new System.Drawing.Size(74, 19);
            this.ckJianxian.TabIndex = 23;
            this.ckJianxian.Tag = "键显时间";
            this.ckJianxian.Text = "键显时间";
            this.ckJianxian.UseVisualStyleBackColor = true;
            // 
            // cklunxian
            // 
            this.cklunxian.AutoSize = true;
            this.cklunxian.Location = new System.Drawing.Point(31, 129);
            this.cklunxian.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cklunxian.Name = "cklunxian";
            this.cklunxian.Size = new System.Drawing.Size(74, 19);
            this.cklunxian.TabIndex = 22;
            this.cklunxian.Tag = "轮显时间";
            this.cklunxian.Text = "轮显时间";
            this.cklunxian.UseVisualStyleBackColor = true;
            // 
            // lbdisplay
            // 
            this.lbdisplay.AutoSize = true;
            this.lbdisplay.Location = new System.Drawing.Point(31, 94);
            this.lbdisplay.Name = "lbdisplay";
            this.lbdisplay.Size = new System.Drawing.Size(162, 15);
            this.lbdisplay.TabIndex = 21;
            this.lbdisplay.Tag = "Power Outage Display Mode";
            this.lbdisplay.Text = "Power Outage Display Mode";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(350, 94);
            this.textBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(140, 21);
            this.textBox1.TabIndex = 20;
            this.textBox1.Text = "Manual Mode";
            // 
            // cmbDisplay
            // 
            this.cmbDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDisplay.FormattingEnabled = true;
            this.cmbDisplay.Location = new System.Drawing.Point(257, 296);
            this.cmbDisplay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbDisplay.Name = "cmbDisplay";
            this.cmbDisplay.Size = new System.Drawing.Size(140, 23);
            this.cmbDisplay.TabIndex = 19;
            this.cmbDisplay.Visible = false;
            // 
            // ckDisplay
            // 
            this.ckDisplay.AutoSize = true;
            this.ckDisplay.Location = new System.Drawing.Point(31, 301);
            this.ckDisplay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckDisplay.Name = "ckDisplay";
            this.ckDisplay.Size = new System.Drawing.Size(181, 19);
            this.ckDisplay.TabIndex = 18;
            this.ckDisplay.Text = "Power Outage Display Mode";
            this.ckDisplay.UseVisualStyleBackColor = true;
            this.ckDisplay.Visible = false;
            // 
            // cbDigiNums
            // 
            this.cbDigiNums.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDigiNums.FormattingEnabled = true;
            this.cbDigiNums.Items.AddRange(new object[] {
            "7+0",
            "5+2"});
            this.cbDigiNums.Location = new System.Drawing.Point(350, 54);
            this.cbDigiNums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbDigiNums.Name = "cbDigiNums";
            this.cbDigiNums.Size = new System.Drawing.Size(139, 23);
            this.cbDigiNums.TabIndex = 17;
            // 
            // ckDigiNums
            // 
            this.ckDigiNums.AutoSize = true;
            this.ckDigiNums.Location = new System.Drawing.Point(31, 54);
            this.ckDigiNums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckDigiNums.Name = "ckDigiNums";
            this.ckDigiNums.Size = new System.Drawing.Size(74, 19);
            this.ckDigiNums.TabIndex = 16;
            this.ckDigiNums.Tag = "小数位数";
            this.ckDigiNums.Text = "小数位数";
            this.ckDigiNums.UseVisualStyleBackColor = true;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckAll.Location = new System.Drawing.Point(14, 4);
            this.ckAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(87, 16);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "checkBox1";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(951, 61);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(134, 15);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 32);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(14, 15);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 32);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // DisplayConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbAll);
            this.Controls.Add(this.panel2);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "DisplayConfig";
            this.Size = new System.Drawing.Size(951, 680);
            this.Tag = "DisplayConfig";
            this.Load += new System.EventHandler(this.DisplayConfig_Load);
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeyPress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLXTime)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.GroupBox gbAll;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.CheckBox ckDisplay;
        private System.Windows.Forms.ComboBox cbDigiNums;
        private System.Windows.Forms.CheckBox ckDigiNums;
        private System.Windows.Forms.ComboBox cmbDisplay;
        private System.Windows.Forms.Label lbdisplay;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudKeyPress;
        private System.Windows.Forms.NumericUpDown numLXTime;
        private System.Windows.Forms.CheckBox ckJianxian;
        private System.Windows.Forms.CheckBox cklunxian;
    }
}
