namespace PRIRALIO.ZENREVIK
{
    partial class MDPara
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ckMDPara = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.numSlipNumber = new System.Windows.Forms.NumericUpDown();
            this.lbSlipNumber = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbMDInterval = new System.Windows.Forms.ComboBox();
            this.lbMDInterval = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.lbMode = new System.Windows.Forms.Label();
            this.cmbMode = new System.Windows.Forms.ComboBox();
            this.cmbSlide = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSlipNumber)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckMDPara
            // 
            this.ckMDPara.AutoSize = true;
            this.ckMDPara.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckMDPara.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckMDPara.Location = new System.Drawing.Point(14, 4);
            this.ckMDPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMDPara.Name = "ckMDPara";
            this.ckMDPara.Size = new System.Drawing.Size(76, 16);
            this.ckMDPara.TabIndex = 85;
            this.ckMDPara.Text = "需量参数";
            this.ckMDPara.UseVisualStyleBackColor = true;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.lbMode);
            this.gbMeterPara.Controls.Add(this.cmbMode);
            this.gbMeterPara.Controls.Add(this.numSlipNumber);
            this.gbMeterPara.Controls.Add(this.lbSlipNumber);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.cmbSlide);
            this.gbMeterPara.Controls.Add(this.cbMDInterval);
            this.gbMeterPara.Controls.Add(this.lbMDInterval);
            this.gbMeterPara.Controls.Add(this.ckMDPara);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(709, 547);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // numSlipNumber
            // 
            this.numSlipNumber.Location = new System.Drawing.Point(427, 136);
            this.numSlipNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numSlipNumber.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numSlipNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSlipNumber.Name = "numSlipNumber";
            this.numSlipNumber.Size = new System.Drawing.Size(112, 23);
            this.numSlipNumber.TabIndex = 90;
            this.numSlipNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSlipNumber.Visible = false;
            // 
            // lbSlipNumber
            // 
            this.lbSlipNumber.AutoSize = true;
            this.lbSlipNumber.Location = new System.Drawing.Point(46, 138);
            this.lbSlipNumber.Name = "lbSlipNumber";
            this.lbSlipNumber.Size = new System.Drawing.Size(56, 17);
            this.lbSlipNumber.TabIndex = 89;
            this.lbSlipNumber.Text = "滑差个数";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(352, 93);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 17);
            this.label1.TabIndex = 88;
            this.label1.Text = "min.";
            // 
            // cbMDInterval
            // 
            this.cbMDInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMDInterval.FormattingEnabled = true;
            this.cbMDInterval.Items.AddRange(new object[] {
            "1",
            "5",
            "10",
            "15",
            "30",
            "60"});
            this.cbMDInterval.Location = new System.Drawing.Point(233, 89);
            this.cbMDInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbMDInterval.Name = "cbMDInterval";
            this.cbMDInterval.Size = new System.Drawing.Size(111, 25);
            this.cbMDInterval.TabIndex = 87;
            this.cbMDInterval.SelectedIndexChanged += new System.EventHandler(this.cbMDInterval_SelectedIndexChanged);
            // 
            // lbMDInterval
            // 
            this.lbMDInterval.AutoSize = true;
            this.lbMDInterval.Location = new System.Drawing.Point(46, 93);
            this.lbMDInterval.Name = "lbMDInterval";
            this.lbMDInterval.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbMDInterval.Size = new System.Drawing.Size(56, 17);
            this.lbMDInterval.TabIndex = 86;
            this.lbMDInterval.Text = "需量周期";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(709, 602);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(709, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(254, 7);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 42;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(134, 8);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(14, 8);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // lbMode
            // 
            this.lbMode.AutoSize = true;
            this.lbMode.Location = new System.Drawing.Point(46, 47);
            this.lbMode.Name = "lbMode";
            this.lbMode.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbMode.Size = new System.Drawing.Size(56, 17);
            this.lbMode.TabIndex = 91;
            this.lbMode.Text = "需量方式";
            // 
            // cmbMode
            // 
            this.cmbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMode.FormattingEnabled = true;
            this.cmbMode.Items.AddRange(new object[] {
            "Block",
            "Slide"});
            this.cmbMode.Location = new System.Drawing.Point(233, 44);
            this.cmbMode.Name = "cmbMode";
            this.cmbMode.Size = new System.Drawing.Size(111, 25);
            this.cmbMode.TabIndex = 92;
            this.cmbMode.SelectedIndexChanged += new System.EventHandler(this.cmbMode_SelectedIndexChanged);
            // 
            // cmbSlide
            // 
            this.cmbSlide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSlide.FormattingEnabled = true;
            this.cmbSlide.Items.AddRange(new object[] {
            "1",
            "5",
            "10",
            "15",
            "30",
            "60"});
            this.cmbSlide.Location = new System.Drawing.Point(233, 135);
            this.cmbSlide.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbSlide.Name = "cmbSlide";
            this.cmbSlide.Size = new System.Drawing.Size(111, 25);
            this.cmbSlide.TabIndex = 87;
            this.cmbSlide.SelectedIndexChanged += new System.EventHandler(this.cmbSlide_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(352, 138);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 17);
            this.label2.TabIndex = 88;
            this.label2.Text = "min.";
            // 
            // MDPara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MDPara";
            this.Size = new System.Drawing.Size(709, 602);
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSlipNumber)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox ckMDPara;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.NumericUpDown numSlipNumber;
        private System.Windows.Forms.Label lbSlipNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbMDInterval;
        private System.Windows.Forms.Label lbMDInterval;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.Label lbMode;
        private System.Windows.Forms.ComboBox cmbMode;
        private System.Windows.Forms.ComboBox cmbSlide;
        private System.Windows.Forms.Label label2;
    }
}
