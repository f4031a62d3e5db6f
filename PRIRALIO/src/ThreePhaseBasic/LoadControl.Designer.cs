namespace PRIRALIO.ThreePhaseBasic
{
    partial class LoadControl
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
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.gbEmergency = new System.Windows.Forms.GroupBox();
            this.txtEmergencyCutTimes_Remain = new System.Windows.Forms.TextBox();
            this.ckEmergencyCutTimes_Remain = new System.Windows.Forms.CheckBox();
            this.numEmergencyCutTimes = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numEmergencyTime = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numEmergencyLimitValue = new System.Windows.Forms.NumericUpDown();
            this.cbEmergencyEnable = new System.Windows.Forms.ComboBox();
            this.ckEmergencyControl = new System.Windows.Forms.CheckBox();
            this.ckEmergencyCutTimes = new System.Windows.Forms.CheckBox();
            this.ckEmergencyLimitValue = new System.Windows.Forms.CheckBox();
            this.ckEmergencyTime = new System.Windows.Forms.CheckBox();
            this.gbNomal = new System.Windows.Forms.GroupBox();
            this.txtNomalCutTimes_Remain = new System.Windows.Forms.TextBox();
            this.ckNomalCutTimes_Remain = new System.Windows.Forms.CheckBox();
            this.numNomalCutTimes_Remain = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numNomalTime = new System.Windows.Forms.NumericUpDown();
            this.lbUnit = new System.Windows.Forms.Label();
            this.numNomalValue = new System.Windows.Forms.NumericUpDown();
            this.cbNomalEnable = new System.Windows.Forms.ComboBox();
            this.ckNormalControl = new System.Windows.Forms.CheckBox();
            this.ckNomalCutTimes = new System.Windows.Forms.CheckBox();
            this.ckNomalLimitValue = new System.Windows.Forms.CheckBox();
            this.ckNomalTime = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara.SuspendLayout();
            this.gbEmergency.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEmergencyCutTimes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEmergencyTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEmergencyLimitValue)).BeginInit();
            this.gbNomal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNomalCutTimes_Remain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNomalTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNomalValue)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.gbEmergency);
            this.gbMeterPara.Controls.Add(this.gbNomal);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 49);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(567, 548);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // gbEmergency
            // 
            this.gbEmergency.Controls.Add(this.txtEmergencyCutTimes_Remain);
            this.gbEmergency.Controls.Add(this.ckEmergencyCutTimes_Remain);
            this.gbEmergency.Controls.Add(this.numEmergencyCutTimes);
            this.gbEmergency.Controls.Add(this.label2);
            this.gbEmergency.Controls.Add(this.numEmergencyTime);
            this.gbEmergency.Controls.Add(this.label3);
            this.gbEmergency.Controls.Add(this.numEmergencyLimitValue);
            this.gbEmergency.Controls.Add(this.cbEmergencyEnable);
            this.gbEmergency.Controls.Add(this.ckEmergencyControl);
            this.gbEmergency.Controls.Add(this.ckEmergencyCutTimes);
            this.gbEmergency.Controls.Add(this.ckEmergencyLimitValue);
            this.gbEmergency.Controls.Add(this.ckEmergencyTime);
            this.gbEmergency.Location = new System.Drawing.Point(20, 219);
            this.gbEmergency.Name = "gbEmergency";
            this.gbEmergency.Size = new System.Drawing.Size(440, 180);
            this.gbEmergency.TabIndex = 9;
            this.gbEmergency.TabStop = false;
            this.gbEmergency.Text = "紧急容量控";
            // 
            // txtEmergencyCutTimes_Remain
            // 
            this.txtEmergencyCutTimes_Remain.Location = new System.Drawing.Point(276, 136);
            this.txtEmergencyCutTimes_Remain.Name = "txtEmergencyCutTimes_Remain";
            this.txtEmergencyCutTimes_Remain.ReadOnly = true;
            this.txtEmergencyCutTimes_Remain.Size = new System.Drawing.Size(121, 21);
            this.txtEmergencyCutTimes_Remain.TabIndex = 70;
            // 
            // ckEmergencyCutTimes_Remain
            // 
            this.ckEmergencyCutTimes_Remain.AutoSize = true;
            this.ckEmergencyCutTimes_Remain.Location = new System.Drawing.Point(28, 138);
            this.ckEmergencyCutTimes_Remain.Name = "ckEmergencyCutTimes_Remain";
            this.ckEmergencyCutTimes_Remain.Size = new System.Drawing.Size(72, 16);
            this.ckEmergencyCutTimes_Remain.TabIndex = 69;
            this.ckEmergencyCutTimes_Remain.Text = "剩余次数";
            this.ckEmergencyCutTimes_Remain.UseVisualStyleBackColor = true;
            // 
            // numEmergencyCutTimes
            // 
            this.numEmergencyCutTimes.Location = new System.Drawing.Point(276, 109);
            this.numEmergencyCutTimes.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numEmergencyCutTimes.Name = "numEmergencyCutTimes";
            this.numEmergencyCutTimes.Size = new System.Drawing.Size(121, 21);
            this.numEmergencyCutTimes.TabIndex = 68;
            this.numEmergencyCutTimes.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(403, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 67;
            this.label2.Text = "min.";
            // 
            // numEmergencyTime
            // 
            this.numEmergencyTime.Location = new System.Drawing.Point(276, 82);
            this.numEmergencyTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numEmergencyTime.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numEmergencyTime.Name = "numEmergencyTime";
            this.numEmergencyTime.Size = new System.Drawing.Size(121, 21);
            this.numEmergencyTime.TabIndex = 66;
            this.numEmergencyTime.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(403, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 65;
            this.label3.Text = "kW";
            // 
            // numEmergencyLimitValue
            // 
            this.numEmergencyLimitValue.DecimalPlaces = 1;
            this.numEmergencyLimitValue.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numEmergencyLimitValue.Location = new System.Drawing.Point(276, 55);
            this.numEmergencyLimitValue.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numEmergencyLimitValue.Name = "numEmergencyLimitValue";
            this.numEmergencyLimitValue.Size = new System.Drawing.Size(121, 21);
            this.numEmergencyLimitValue.TabIndex = 64;
            this.numEmergencyLimitValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbEmergencyEnable
            // 
            this.cbEmergencyEnable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEmergencyEnable.FormattingEnabled = true;
            this.cbEmergencyEnable.Location = new System.Drawing.Point(276, 29);
            this.cbEmergencyEnable.Name = "cbEmergencyEnable";
            this.cbEmergencyEnable.Size = new System.Drawing.Size(121, 20);
            this.cbEmergencyEnable.TabIndex = 63;
            // 
            // ckEmergencyControl
            // 
            this.ckEmergencyControl.AutoSize = true;
            this.ckEmergencyControl.Location = new System.Drawing.Point(28, 31);
            this.ckEmergencyControl.Name = "ckEmergencyControl";
            this.ckEmergencyControl.Size = new System.Drawing.Size(72, 16);
            this.ckEmergencyControl.TabIndex = 1;
            this.ckEmergencyControl.Text = "功能选择";
            this.ckEmergencyControl.UseVisualStyleBackColor = true;
            // 
            // ckEmergencyCutTimes
            // 
            this.ckEmergencyCutTimes.AutoSize = true;
            this.ckEmergencyCutTimes.Location = new System.Drawing.Point(28, 111);
            this.ckEmergencyCutTimes.Name = "ckEmergencyCutTimes";
            this.ckEmergencyCutTimes.Size = new System.Drawing.Size(108, 16);
            this.ckEmergencyCutTimes.TabIndex = 7;
            this.ckEmergencyCutTimes.Text = "超阀值控制次数";
            this.ckEmergencyCutTimes.UseVisualStyleBackColor = true;
            // 
            // ckEmergencyLimitValue
            // 
            this.ckEmergencyLimitValue.AutoSize = true;
            this.ckEmergencyLimitValue.Location = new System.Drawing.Point(28, 57);
            this.ckEmergencyLimitValue.Name = "ckEmergencyLimitValue";
            this.ckEmergencyLimitValue.Size = new System.Drawing.Size(48, 16);
            this.ckEmergencyLimitValue.TabIndex = 3;
            this.ckEmergencyLimitValue.Text = "阀值";
            this.ckEmergencyLimitValue.UseVisualStyleBackColor = true;
            // 
            // ckEmergencyTime
            // 
            this.ckEmergencyTime.AutoSize = true;
            this.ckEmergencyTime.Location = new System.Drawing.Point(28, 84);
            this.ckEmergencyTime.Name = "ckEmergencyTime";
            this.ckEmergencyTime.Size = new System.Drawing.Size(72, 16);
            this.ckEmergencyTime.TabIndex = 5;
            this.ckEmergencyTime.Text = "惩罚时间";
            this.ckEmergencyTime.UseVisualStyleBackColor = true;
            // 
            // gbNomal
            // 
            this.gbNomal.Controls.Add(this.txtNomalCutTimes_Remain);
            this.gbNomal.Controls.Add(this.ckNomalCutTimes_Remain);
            this.gbNomal.Controls.Add(this.numNomalCutTimes_Remain);
            this.gbNomal.Controls.Add(this.label1);
            this.gbNomal.Controls.Add(this.numNomalTime);
            this.gbNomal.Controls.Add(this.lbUnit);
            this.gbNomal.Controls.Add(this.numNomalValue);
            this.gbNomal.Controls.Add(this.cbNomalEnable);
            this.gbNomal.Controls.Add(this.ckNormalControl);
            this.gbNomal.Controls.Add(this.ckNomalCutTimes);
            this.gbNomal.Controls.Add(this.ckNomalLimitValue);
            this.gbNomal.Controls.Add(this.ckNomalTime);
            this.gbNomal.Location = new System.Drawing.Point(20, 25);
            this.gbNomal.Name = "gbNomal";
            this.gbNomal.Size = new System.Drawing.Size(440, 178);
            this.gbNomal.TabIndex = 8;
            this.gbNomal.TabStop = false;
            this.gbNomal.Text = "正常容量控";
            // 
            // txtNomalCutTimes_Remain
            // 
            this.txtNomalCutTimes_Remain.Location = new System.Drawing.Point(276, 136);
            this.txtNomalCutTimes_Remain.Name = "txtNomalCutTimes_Remain";
            this.txtNomalCutTimes_Remain.ReadOnly = true;
            this.txtNomalCutTimes_Remain.Size = new System.Drawing.Size(121, 21);
            this.txtNomalCutTimes_Remain.TabIndex = 64;
            // 
            // ckNomalCutTimes_Remain
            // 
            this.ckNomalCutTimes_Remain.AutoSize = true;
            this.ckNomalCutTimes_Remain.Location = new System.Drawing.Point(28, 138);
            this.ckNomalCutTimes_Remain.Name = "ckNomalCutTimes_Remain";
            this.ckNomalCutTimes_Remain.Size = new System.Drawing.Size(72, 16);
            this.ckNomalCutTimes_Remain.TabIndex = 63;
            this.ckNomalCutTimes_Remain.Text = "剩余次数";
            this.ckNomalCutTimes_Remain.UseVisualStyleBackColor = true;
            // 
            // numNomalCutTimes_Remain
            // 
            this.numNomalCutTimes_Remain.Location = new System.Drawing.Point(276, 109);
            this.numNomalCutTimes_Remain.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numNomalCutTimes_Remain.Name = "numNomalCutTimes_Remain";
            this.numNomalCutTimes_Remain.Size = new System.Drawing.Size(121, 21);
            this.numNomalCutTimes_Remain.TabIndex = 62;
            this.numNomalCutTimes_Remain.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(403, 84);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 61;
            this.label1.Text = "min.";
            // 
            // numNomalTime
            // 
            this.numNomalTime.Location = new System.Drawing.Point(276, 82);
            this.numNomalTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numNomalTime.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numNomalTime.Name = "numNomalTime";
            this.numNomalTime.Size = new System.Drawing.Size(121, 21);
            this.numNomalTime.TabIndex = 60;
            this.numNomalTime.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // lbUnit
            // 
            this.lbUnit.AutoSize = true;
            this.lbUnit.Location = new System.Drawing.Point(403, 61);
            this.lbUnit.Name = "lbUnit";
            this.lbUnit.Size = new System.Drawing.Size(17, 12);
            this.lbUnit.TabIndex = 59;
            this.lbUnit.Text = "kW";
            // 
            // numNomalValue
            // 
            this.numNomalValue.DecimalPlaces = 1;
            this.numNomalValue.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numNomalValue.Location = new System.Drawing.Point(276, 55);
            this.numNomalValue.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numNomalValue.Name = "numNomalValue";
            this.numNomalValue.Size = new System.Drawing.Size(121, 21);
            this.numNomalValue.TabIndex = 57;
            this.numNomalValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbNomalEnable
            // 
            this.cbNomalEnable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNomalEnable.FormattingEnabled = true;
            this.cbNomalEnable.Location = new System.Drawing.Point(276, 29);
            this.cbNomalEnable.Name = "cbNomalEnable";
            this.cbNomalEnable.Size = new System.Drawing.Size(121, 20);
            this.cbNomalEnable.TabIndex = 8;
            // 
            // ckNormalControl
            // 
            this.ckNormalControl.AutoSize = true;
            this.ckNormalControl.Location = new System.Drawing.Point(28, 31);
            this.ckNormalControl.Name = "ckNormalControl";
            this.ckNormalControl.Size = new System.Drawing.Size(72, 16);
            this.ckNormalControl.TabIndex = 1;
            this.ckNormalControl.Text = "功能选择";
            this.ckNormalControl.UseVisualStyleBackColor = true;
            // 
            // ckNomalCutTimes
            // 
            this.ckNomalCutTimes.AutoSize = true;
            this.ckNomalCutTimes.Location = new System.Drawing.Point(28, 111);
            this.ckNomalCutTimes.Name = "ckNomalCutTimes";
            this.ckNomalCutTimes.Size = new System.Drawing.Size(108, 16);
            this.ckNomalCutTimes.TabIndex = 7;
            this.ckNomalCutTimes.Text = "超阀值控制次数";
            this.ckNomalCutTimes.UseVisualStyleBackColor = true;
            // 
            // ckNomalLimitValue
            // 
            this.ckNomalLimitValue.AutoSize = true;
            this.ckNomalLimitValue.Location = new System.Drawing.Point(28, 57);
            this.ckNomalLimitValue.Name = "ckNomalLimitValue";
            this.ckNomalLimitValue.Size = new System.Drawing.Size(48, 16);
            this.ckNomalLimitValue.TabIndex = 3;
            this.ckNomalLimitValue.Text = "阀值";
            this.ckNomalLimitValue.UseVisualStyleBackColor = true;
            // 
            // ckNomalTime
            // 
            this.ckNomalTime.AutoSize = true;
            this.ckNomalTime.Location = new System.Drawing.Point(28, 84);
            this.ckNomalTime.Name = "ckNomalTime";
            this.ckNomalTime.Size = new System.Drawing.Size(72, 16);
            this.ckNomalTime.TabIndex = 5;
            this.ckNomalTime.Text = "惩罚时间";
            this.ckNomalTime.UseVisualStyleBackColor = true;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckAll.Location = new System.Drawing.Point(12, 3);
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
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(567, 49);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(321, 12);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 26);
            this.btnExportCfg.TabIndex = 41;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(115, 12);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 26);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(218, 12);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 26);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(12, 12);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 26);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(567, 597);
            this.panel1.TabIndex = 1;
            // 
            // LoadControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(567, 597);
            this.Controls.Add(this.panel1);
            this.Name = "LoadControl";
            this.Text = "LoadControl";
            this.Load += new System.EventHandler(this.LoadControl_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.gbEmergency.ResumeLayout(false);
            this.gbEmergency.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEmergencyCutTimes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEmergencyTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEmergencyLimitValue)).EndInit();
            this.gbNomal.ResumeLayout(false);
            this.gbNomal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNomalCutTimes_Remain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNomalTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNomalValue)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.CheckBox ckNomalCutTimes;
        private System.Windows.Forms.CheckBox ckNomalTime;
        private System.Windows.Forms.CheckBox ckNomalLimitValue;
        private System.Windows.Forms.CheckBox ckNormalControl;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbEmergency;
        private System.Windows.Forms.CheckBox ckEmergencyControl;
        private System.Windows.Forms.CheckBox ckEmergencyCutTimes;
        private System.Windows.Forms.CheckBox ckEmergencyLimitValue;
        private System.Windows.Forms.CheckBox ckEmergencyTime;
        private System.Windows.Forms.GroupBox gbNomal;
        private System.Windows.Forms.ComboBox cbNomalEnable;
        private System.Windows.Forms.NumericUpDown numNomalValue;
        private System.Windows.Forms.NumericUpDown numEmergencyCutTimes;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numEmergencyTime;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numEmergencyLimitValue;
        private System.Windows.Forms.ComboBox cbEmergencyEnable;
        private System.Windows.Forms.NumericUpDown numNomalCutTimes_Remain;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numNomalTime;
        private System.Windows.Forms.Label lbUnit;
        private System.Windows.Forms.TextBox txtNomalCutTimes_Remain;
        private System.Windows.Forms.CheckBox ckNomalCutTimes_Remain;
        private System.Windows.Forms.TextBox txtEmergencyCutTimes_Remain;
        private System.Windows.Forms.CheckBox ckEmergencyCutTimes_Remain;
        private System.Windows.Forms.Button btnExportCfg;
    }
}
