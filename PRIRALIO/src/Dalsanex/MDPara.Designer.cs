namespace PRIRALIO.Dalsanex {
    
    
    /// <summary>
    /// MDPara 的显示部分。
    /// </summary>
    /// <remarks>
    /// 自动生成的类。
    /// </remarks>
    partial class MDPara {
        private System.Windows.Forms.CheckBox ckMDPara;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox ckDP;
        private System.Windows.Forms.CheckBox ckSWT;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbSWT;
        private System.Windows.Forms.ComboBox cmbDemondMode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbDP;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.ckMDPara = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.cmbDP = new System.Windows.Forms.ComboBox();
            this.cmbDemondMode = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbSWT = new System.Windows.Forms.ComboBox();
            this.ckSWT = new System.Windows.Forms.CheckBox();
            this.ckDP = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckMDPara
            // 
            this.ckMDPara.AutoSize = true;
            this.ckMDPara.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckMDPara.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckMDPara.Location = new System.Drawing.Point(13, 0);
            this.ckMDPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMDPara.Name = "ckMDPara";
            this.ckMDPara.Size = new System.Drawing.Size(15, 14);
            this.ckMDPara.TabIndex = 85;
            this.ckMDPara.Tag = "需量参数";
            this.ckMDPara.UseVisualStyleBackColor = true;
            this.ckMDPara.CheckedChanged += new System.EventHandler(this.ckMDPara_CheckedChanged);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.cmbDP);
            this.gbMeterPara.Controls.Add(this.cmbDemondMode);
            this.gbMeterPara.Controls.Add(this.label5);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.cmbSWT);
            this.gbMeterPara.Controls.Add(this.ckSWT);
            this.gbMeterPara.Controls.Add(this.ckDP);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.ckMDPara);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 61);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(709, 470);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // cmbDP
            // 
            this.cmbDP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDP.FormattingEnabled = true;
            this.cmbDP.Location = new System.Drawing.Point(225, 88);
            this.cmbDP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbDP.Name = "cmbDP";
            this.cmbDP.Size = new System.Drawing.Size(140, 23);
            this.cmbDP.TabIndex = 97;
            this.cmbDP.SelectionChangeCommitted += new System.EventHandler(this.cmbDP_SelectionChangeCommitted);
            // 
            // cmbDemondMode
            // 
            this.cmbDemondMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDemondMode.FormattingEnabled = true;
            this.cmbDemondMode.Location = new System.Drawing.Point(225, 51);
            this.cmbDemondMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbDemondMode.Name = "cmbDemondMode";
            this.cmbDemondMode.Size = new System.Drawing.Size(140, 23);
            this.cmbDemondMode.TabIndex = 96;
            this.cmbDemondMode.SelectedIndexChanged += new System.EventHandler(this.cmbDemondMode_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(54, 55);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 15);
            this.label5.TabIndex = 95;
            this.label5.Tag = "Demand mode";
            this.label5.Text = "Demand mode";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(54, 128);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(123, 15);
            this.label4.TabIndex = 94;
            this.label4.Tag = "Sliding Window Time";
            this.label4.Text = "Sliding Window Time";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(54, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(94, 15);
            this.label3.TabIndex = 93;
            this.label3.Tag = "Demand Period";
            this.label3.Text = "Demand Period";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(373, 128);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 15);
            this.label2.TabIndex = 92;
            this.label2.Text = "min.";
            // 
            // cmbSWT
            // 
            this.cmbSWT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSWT.FormattingEnabled = true;
            this.cmbSWT.Location = new System.Drawing.Point(225, 124);
            this.cmbSWT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbSWT.Name = "cmbSWT";
            this.cmbSWT.Size = new System.Drawing.Size(140, 23);
            this.cmbSWT.TabIndex = 91;
            // 
            // ckSWT
            // 
            this.ckSWT.AutoSize = true;
            this.ckSWT.Location = new System.Drawing.Point(15, 251);
            this.ckSWT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckSWT.Name = "ckSWT";
            this.ckSWT.Size = new System.Drawing.Size(142, 19);
            this.ckSWT.TabIndex = 90;
            this.ckSWT.Text = "Sliding Window Time";
            this.ckSWT.UseVisualStyleBackColor = true;
            this.ckSWT.Visible = false;
            // 
            // ckDP
            // 
            this.ckDP.AutoSize = true;
            this.ckDP.Location = new System.Drawing.Point(15, 212);
            this.ckDP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckDP.Name = "ckDP";
            this.ckDP.Size = new System.Drawing.Size(113, 19);
            this.ckDP.TabIndex = 89;
            this.ckDP.Text = "Demand Period";
            this.ckDP.UseVisualStyleBackColor = true;
            this.ckDP.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(373, 92);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 15);
            this.label1.TabIndex = 88;
            this.label1.Text = "min.";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(709, 531);
            this.panel1.TabIndex = 3;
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
            this.panel2.Size = new System.Drawing.Size(709, 61);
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
            // MDPara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MDPara";
            this.Size = new System.Drawing.Size(709, 531);
            this.Tag = "MDPara";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
