using PRIRALIO.Properties;

namespace PRIRALIO.Dalsanex
{
    partial class MeterPara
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.lbWriteOnly = new System.Windows.Forms.Label();
            this.ckTestmode = new System.Windows.Forms.CheckBox();
            this.cmbTestmode = new System.Windows.Forms.ComboBox();
            this.cmbMM = new System.Windows.Forms.ComboBox();
            this.ckMM = new System.Windows.Forms.CheckBox();
            this.txtActiveConstant = new System.Windows.Forms.TextBox();
            this.cbActiveConstant = new System.Windows.Forms.CheckBox();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.cbProgramVersion = new System.Windows.Forms.CheckBox();
            this.txtReactiveConstant = new System.Windows.Forms.TextBox();
            this.cbReactiveConstant = new System.Windows.Forms.CheckBox();
            this.txtMeterNo = new System.Windows.Forms.TextBox();
            this.ckMeterNumber = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nudNoTime = new System.Windows.Forms.NumericUpDown();
            this.nudNoNumber = new System.Windows.Forms.NumericUpDown();
            this.ckNoTimes = new System.Windows.Forms.CheckBox();
            this.ckNoNumber = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNoNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNoTime)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(727, 500);
            this.panel1.TabIndex = 0;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.lbWriteOnly);
            this.gbMeterPara.Controls.Add(this.ckTestmode);
            this.gbMeterPara.Controls.Add(this.cmbTestmode);
            this.gbMeterPara.Controls.Add(this.cmbMM);
            this.gbMeterPara.Controls.Add(this.ckMM);
            this.gbMeterPara.Controls.Add(this.txtActiveConstant);
            this.gbMeterPara.Controls.Add(this.cbActiveConstant);
            this.gbMeterPara.Controls.Add(this.txtVersion);
            this.gbMeterPara.Controls.Add(this.cbProgramVersion);
            this.gbMeterPara.Controls.Add(this.txtReactiveConstant);
            this.gbMeterPara.Controls.Add(this.cbReactiveConstant);
            this.gbMeterPara.Controls.Add(this.txtMeterNo);
            this.gbMeterPara.Controls.Add(this.ckMeterNumber);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 61);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(727, 439);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // lbWriteOnly
            // 
            this.lbWriteOnly.AutoSize = true;
            this.lbWriteOnly.Location = new System.Drawing.Point(149, 89);
            this.lbWriteOnly.Name = "lbWriteOnly";
            this.lbWriteOnly.Size = new System.Drawing.Size(70, 15);
            this.lbWriteOnly.TabIndex = 43;
            this.lbWriteOnly.Text = "(Write Only)";
            // 
            // ckTestmode
            // 
            this.ckTestmode.AutoSize = true;
            this.ckTestmode.Location = new System.Drawing.Point(38, 88);
            this.ckTestmode.Name = "ckTestmode";
            this.ckTestmode.Size = new System.Drawing.Size(82, 19);
            this.ckTestmode.TabIndex = 42;
            this.ckTestmode.Text = "Test Mode";
            this.ckTestmode.UseVisualStyleBackColor = true;
            // 
            // cmbTestmode
            // 
            this.cmbTestmode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTestmode.FormattingEnabled = true;
            this.cmbTestmode.Location = new System.Drawing.Point(239, 86);
            this.cmbTestmode.Name = "cmbTestmode";
            this.cmbTestmode.Size = new System.Drawing.Size(191, 23);
            this.cmbTestmode.TabIndex = 41;
            // 
            // cmbMM
            // 
            this.cmbMM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMM.FormattingEnabled = true;
            this.cmbMM.Location = new System.Drawing.Point(239, 125);
            this.cmbMM.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbMM.Name = "cmbMM";
            this.cmbMM.Size = new System.Drawing.Size(191, 23);
            this.cmbMM.TabIndex = 40;
            // 
            // ckMM
            // 
            this.ckMM.AutoSize = true;
            this.ckMM.Location = new System.Drawing.Point(38, 127);
            this.ckMM.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMM.Name = "ckMM";
            this.ckMM.Size = new System.Drawing.Size(135, 19);
            this.ckMM.TabIndex = 38;
            this.ckMM.Text = "Measurement Mode";
            this.ckMM.UseVisualStyleBackColor = true;
            // 
            // txtActiveConstant
            // 
            this.txtActiveConstant.Location = new System.Drawing.Point(310, 341);
            this.txtActiveConstant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtActiveConstant.MaxLength = 50;
            this.txtActiveConstant.Name = "txtActiveConstant";
            this.txtActiveConstant.Size = new System.Drawing.Size(335, 21);
            this.txtActiveConstant.TabIndex = 37;
            this.txtActiveConstant.Visible = false;
            // 
            // cbActiveConstant
            // 
            this.cbActiveConstant.AutoSize = true;
            this.cbActiveConstant.Location = new System.Drawing.Point(44, 344);
            this.cbActiveConstant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbActiveConstant.Name = "cbActiveConstant";
            this.cbActiveConstant.Size = new System.Drawing.Size(141, 19);
            this.cbActiveConstant.TabIndex = 36;
            this.cbActiveConstant.Text = "Active pulse constant";
            this.cbActiveConstant.UseVisualStyleBackColor = true;
            this.cbActiveConstant.Visible = false;
            // 
            // txtVersion
            // 
            this.txtVersion.Location = new System.Drawing.Point(310, 307);
            this.txtVersion.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtVersion.MaxLength = 7;
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new System.Drawing.Size(335, 21);
            this.txtVersion.TabIndex = 35;
            this.txtVersion.Visible = false;
            // 
            // cbProgramVersion
            // 
            this.cbProgramVersion.AutoSize = true;
            this.cbProgramVersion.Location = new System.Drawing.Point(44, 310);
            this.cbProgramVersion.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbProgramVersion.Name = "cbProgramVersion";
            this.cbProgramVersion.Size = new System.Drawing.Size(163, 19);
            this.cbProgramVersion.TabIndex = 34;
            this.cbProgramVersion.Text = "Program version number";
            this.cbProgramVersion.UseVisualStyleBackColor = true;
            this.cbProgramVersion.Visible = false;
            // 
            // txtReactiveConstant
            // 
            this.txtReactiveConstant.Location = new System.Drawing.Point(310, 376);
            this.txtReactiveConstant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtReactiveConstant.MaxLength = 8;
            this.txtReactiveConstant.Name = "txtReactiveConstant";
            this.txtReactiveConstant.Size = new System.Drawing.Size(335, 21);
            this.txtReactiveConstant.TabIndex = 33;
            this.txtReactiveConstant.Visible = false;
            // 
            // cbReactiveConstant
            // 
            this.cbReactiveConstant.AutoSize = true;
            this.cbReactiveConstant.Location = new System.Drawing.Point(44, 379);
            this.cbReactiveConstant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbReactiveConstant.Name = "cbReactiveConstant";
            this.cbReactiveConstant.Size = new System.Drawing.Size(157, 19);
            this.cbReactiveConstant.TabIndex = 32;
            this.cbReactiveConstant.Text = "Reactive pulse constant";
            this.cbReactiveConstant.UseVisualStyleBackColor = true;
            this.cbReactiveConstant.Visible = false;
            // 
            // txtMeterNo
            // 
            this.txtMeterNo.Location = new System.Drawing.Point(239, 44);
            this.txtMeterNo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtMeterNo.MaxLength = 10;
            this.txtMeterNo.Name = "txtMeterNo";
            this.txtMeterNo.Size = new System.Drawing.Size(191, 21);
            this.txtMeterNo.TabIndex = 2;
            this.txtMeterNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeterNo_KeyPress);
            this.txtMeterNo.Leave += new System.EventHandler(this.txtMeterNo_Leave);
            // 
            // ckMeterNumber
            // 
            this.ckMeterNumber.AutoSize = true;
            this.ckMeterNumber.Location = new System.Drawing.Point(38, 46);
            this.ckMeterNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMeterNumber.Name = "ckMeterNumber";
            this.ckMeterNumber.Size = new System.Drawing.Size(104, 19);
            this.ckMeterNumber.TabIndex = 1;
            this.ckMeterNumber.Text = "Meter Number";
            this.ckMeterNumber.UseVisualStyleBackColor = true;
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
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(727, 61);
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
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(254, 15);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 32);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.nudNoTime);
            this.groupBox1.Controls.Add(this.nudNoNumber);
            this.groupBox1.Controls.Add(this.ckNoTimes);
            this.groupBox1.Controls.Add(this.ckNoNumber);
            this.groupBox1.Location = new System.Drawing.Point(14, 155);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(535, 100);
            this.groupBox1.TabIndex = 44;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "No power read";
            // 
            // nudNoTime
            // 
            this.nudNoTime.Location = new System.Drawing.Point(296, 62);
            this.nudNoTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.nudNoTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNoTime.Name = "nudNoTime";
            this.nudNoTime.Size = new System.Drawing.Size(120, 21);
            this.nudNoTime.TabIndex = 3;
            this.nudNoTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNoTime.Leave += new System.EventHandler(this.NumericChanged);
            // 
            // nudNoNumber
            // 
            this.nudNoNumber.Location = new System.Drawing.Point(296, 33);
            this.nudNoNumber.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudNoNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNoNumber.Name = "nudNoNumber";
            this.nudNoNumber.Size = new System.Drawing.Size(120, 21);
            this.nudNoNumber.TabIndex = 2;
            this.nudNoNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNoNumber.Leave += new System.EventHandler(this.NumericChanged);
            // 
            // ckNoTimes
            // 
            this.ckNoTimes.AutoSize = true;
            this.ckNoTimes.Location = new System.Drawing.Point(24, 62);
            this.ckNoTimes.Name = "ckNoTimes";
            this.ckNoTimes.Size = new System.Drawing.Size(85, 19);
            this.ckNoTimes.TabIndex = 1;
            this.ckNoTimes.Text = "checkBox2";
            this.ckNoTimes.UseVisualStyleBackColor = true;
            // 
            // ckNoNumber
            // 
            this.ckNoNumber.AutoSize = true;
            this.ckNoNumber.Location = new System.Drawing.Point(24, 33);
            this.ckNoNumber.Name = "ckNoNumber";
            this.ckNoNumber.Size = new System.Drawing.Size(85, 19);
            this.ckNoNumber.TabIndex = 0;
            this.ckNoNumber.Text = "checkBox1";
            this.ckNoNumber.UseVisualStyleBackColor = true;
            // 
            // MeterPara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MeterPara";
            this.Size = new System.Drawing.Size(727, 500);
            this.Tag = "MeterPara";
            this.Load += new System.EventHandler(this.MeterPara_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNoNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNoTime)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.TextBox txtMeterNo;
        private System.Windows.Forms.CheckBox ckMeterNumber;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.TextBox txtActiveConstant;
        private System.Windows.Forms.CheckBox cbActiveConstant;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.CheckBox cbProgramVersion;
        private System.Windows.Forms.TextBox txtReactiveConstant;
        private System.Windows.Forms.CheckBox cbReactiveConstant;
        private System.Windows.Forms.CheckBox ckMM;
        private System.Windows.Forms.ComboBox cmbMM;
        private System.Windows.Forms.CheckBox ckTestmode;
        private System.Windows.Forms.ComboBox cmbTestmode;
        private System.Windows.Forms.Label lbWriteOnly;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ckNoTimes;
        private System.Windows.Forms.CheckBox ckNoNumber;
        private System.Windows.Forms.NumericUpDown nudNoTime;
        private System.Windows.Forms.NumericUpDown nudNoNumber;
    }
}
