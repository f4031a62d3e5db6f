namespace PRIRALIO.BRADENOR
{
    partial class OpticalHDLCSetup
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ckOpticalHDLCSetup = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.nudDeviceAddr = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.nudInactivityTimeOut = new System.Windows.Forms.NumericUpDown();
            this.nudMaxReceive = new System.Windows.Forms.NumericUpDown();
            this.cbInactivityTimeOut = new System.Windows.Forms.CheckBox();
            this.cbMaxReceive = new System.Windows.Forms.CheckBox();
            this.nudInterTimeOut = new System.Windows.Forms.NumericUpDown();
            this.cbInterTimeOut = new System.Windows.Forms.CheckBox();
            this.nudMaxTransmit = new System.Windows.Forms.NumericUpDown();
            this.cbMaxTransmit = new System.Windows.Forms.CheckBox();
            this.nudReceive = new System.Windows.Forms.NumericUpDown();
            this.nudTransmit = new System.Windows.Forms.NumericUpDown();
            this.cbDeviceAddr = new System.Windows.Forms.CheckBox();
            this.cbSizeReceive = new System.Windows.Forms.CheckBox();
            this.cbSizeTransmit = new System.Windows.Forms.CheckBox();
            this.cmbConnection = new System.Windows.Forms.ComboBox();
            this.cbNumConn = new System.Windows.Forms.CheckBox();
            this.cmbSpeed = new System.Windows.Forms.ComboBox();
            this.cbSpeed = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDeviceAddr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInactivityTimeOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxReceive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterTimeOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxTransmit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReceive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTransmit)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckOpticalHDLCSetup
            // 
            this.ckOpticalHDLCSetup.AutoSize = true;
            this.ckOpticalHDLCSetup.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.ckOpticalHDLCSetup.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckOpticalHDLCSetup.Location = new System.Drawing.Point(14, 4);
            this.ckOpticalHDLCSetup.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOpticalHDLCSetup.Name = "ckOpticalHDLCSetup";
            this.ckOpticalHDLCSetup.Size = new System.Drawing.Size(227, 16);
            this.ckOpticalHDLCSetup.TabIndex = 85;
            this.ckOpticalHDLCSetup.Text = "IEC HDLC setup - P1 interface";
            this.ckOpticalHDLCSetup.UseVisualStyleBackColor = true;
            this.ckOpticalHDLCSetup.CheckedChanged += new System.EventHandler(this.CkOpticalHDLCSetup_CheckedChanged);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.nudDeviceAddr);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.nudInactivityTimeOut);
            this.gbMeterPara.Controls.Add(this.nudMaxReceive);
            this.gbMeterPara.Controls.Add(this.cbInactivityTimeOut);
            this.gbMeterPara.Controls.Add(this.cbMaxReceive);
            this.gbMeterPara.Controls.Add(this.nudInterTimeOut);
            this.gbMeterPara.Controls.Add(this.cbInterTimeOut);
            this.gbMeterPara.Controls.Add(this.nudMaxTransmit);
            this.gbMeterPara.Controls.Add(this.cbMaxTransmit);
            this.gbMeterPara.Controls.Add(this.nudReceive);
            this.gbMeterPara.Controls.Add(this.nudTransmit);
            this.gbMeterPara.Controls.Add(this.cbDeviceAddr);
            this.gbMeterPara.Controls.Add(this.cbSizeReceive);
            this.gbMeterPara.Controls.Add(this.cbSizeTransmit);
            this.gbMeterPara.Controls.Add(this.cmbConnection);
            this.gbMeterPara.Controls.Add(this.cbNumConn);
            this.gbMeterPara.Controls.Add(this.cmbSpeed);
            this.gbMeterPara.Controls.Add(this.cbSpeed);
            this.gbMeterPara.Controls.Add(this.ckOpticalHDLCSetup);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(709, 547);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // nudDeviceAddr
            // 
            this.nudDeviceAddr.Enabled = false;
            this.nudDeviceAddr.Location = new System.Drawing.Point(312, 418);
            this.nudDeviceAddr.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudDeviceAddr.Minimum = new decimal(new int[] { 16, 0, 0, 0 });
            this.nudDeviceAddr.Name = "nudDeviceAddr";
            this.nudDeviceAddr.Size = new System.Drawing.Size(237, 23);
            this.nudDeviceAddr.TabIndex = 104;
            this.nudDeviceAddr.Value = new decimal(new int[] { 16, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(566, 315);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(25, 17);
            this.label2.TabIndex = 103;
            this.label2.Text = "ms";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(566, 368);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 17);
            this.label1.TabIndex = 102;
            this.label1.Text = "Sec.";
            // 
            // nudInactivityTimeOut
            // 
            this.nudInactivityTimeOut.Location = new System.Drawing.Point(312, 366);
            this.nudInactivityTimeOut.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudInactivityTimeOut.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudInactivityTimeOut.Name = "nudInactivityTimeOut";
            this.nudInactivityTimeOut.Size = new System.Drawing.Size(237, 23);
            this.nudInactivityTimeOut.TabIndex = 101;
            this.nudInactivityTimeOut.Value = new decimal(new int[] { 120, 0, 0, 0 });
            // 
            // nudMaxReceive
            // 
            this.nudMaxReceive.Enabled = false;
            this.nudMaxReceive.Location = new System.Drawing.Point(312, 260);
            this.nudMaxReceive.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudMaxReceive.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudMaxReceive.Name = "nudMaxReceive";
            this.nudMaxReceive.Size = new System.Drawing.Size(237, 23);
            this.nudMaxReceive.TabIndex = 101;
            this.nudMaxReceive.Value = new decimal(new int[] { 128, 0, 0, 0 });
            // 
            // cbInactivityTimeOut
            // 
            this.cbInactivityTimeOut.AutoSize = true;
            this.cbInactivityTimeOut.Location = new System.Drawing.Point(53, 366);
            this.cbInactivityTimeOut.Name = "cbInactivityTimeOut";
            this.cbInactivityTimeOut.Size = new System.Drawing.Size(128, 21);
            this.cbInactivityTimeOut.TabIndex = 100;
            this.cbInactivityTimeOut.Text = "inacitvity time out";
            this.cbInactivityTimeOut.UseVisualStyleBackColor = true;
            // 
            // cbMaxReceive
            // 
            this.cbMaxReceive.AutoSize = true;
            this.cbMaxReceive.Location = new System.Drawing.Point(53, 260);
            this.cbMaxReceive.Name = "cbMaxReceive";
            this.cbMaxReceive.Size = new System.Drawing.Size(191, 21);
            this.cbMaxReceive.TabIndex = 100;
            this.cbMaxReceive.Text = "max info field length receive";
            this.cbMaxReceive.UseVisualStyleBackColor = true;
            // 
            // nudInterTimeOut
            // 
            this.nudInterTimeOut.Location = new System.Drawing.Point(312, 313);
            this.nudInterTimeOut.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudInterTimeOut.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudInterTimeOut.Name = "nudInterTimeOut";
            this.nudInterTimeOut.Size = new System.Drawing.Size(237, 23);
            this.nudInterTimeOut.TabIndex = 99;
            this.nudInterTimeOut.Value = new decimal(new int[] { 25, 0, 0, 0 });
            // 
            // cbInterTimeOut
            // 
            this.cbInterTimeOut.AutoSize = true;
            this.cbInterTimeOut.Location = new System.Drawing.Point(53, 313);
            this.cbInterTimeOut.Name = "cbInterTimeOut";
            this.cbInterTimeOut.Size = new System.Drawing.Size(144, 21);
            this.cbInterTimeOut.TabIndex = 98;
            this.cbInterTimeOut.Text = "inter octect time out";
            this.cbInterTimeOut.UseVisualStyleBackColor = true;
            // 
            // nudMaxTransmit
            // 
            this.nudMaxTransmit.Enabled = false;
            this.nudMaxTransmit.Location = new System.Drawing.Point(312, 207);
            this.nudMaxTransmit.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudMaxTransmit.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudMaxTransmit.Name = "nudMaxTransmit";
            this.nudMaxTransmit.Size = new System.Drawing.Size(237, 23);
            this.nudMaxTransmit.TabIndex = 99;
            this.nudMaxTransmit.Value = new decimal(new int[] { 128, 0, 0, 0 });
            // 
            // cbMaxTransmit
            // 
            this.cbMaxTransmit.AutoSize = true;
            this.cbMaxTransmit.Location = new System.Drawing.Point(53, 207);
            this.cbMaxTransmit.Name = "cbMaxTransmit";
            this.cbMaxTransmit.Size = new System.Drawing.Size(197, 21);
            this.cbMaxTransmit.TabIndex = 98;
            this.cbMaxTransmit.Text = "max info field length transmit";
            this.cbMaxTransmit.UseVisualStyleBackColor = true;
            // 
            // nudReceive
            // 
            this.nudReceive.Enabled = false;
            this.nudReceive.Location = new System.Drawing.Point(312, 154);
            this.nudReceive.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudReceive.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudReceive.Name = "nudReceive";
            this.nudReceive.Size = new System.Drawing.Size(237, 23);
            this.nudReceive.TabIndex = 97;
            this.nudReceive.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // nudTransmit
            // 
            this.nudTransmit.Enabled = false;
            this.nudTransmit.Location = new System.Drawing.Point(312, 101);
            this.nudTransmit.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudTransmit.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudTransmit.Name = "nudTransmit";
            this.nudTransmit.Size = new System.Drawing.Size(237, 23);
            this.nudTransmit.TabIndex = 96;
            this.nudTransmit.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cbDeviceAddr
            // 
            this.cbDeviceAddr.AutoSize = true;
            this.cbDeviceAddr.Location = new System.Drawing.Point(53, 419);
            this.cbDeviceAddr.Name = "cbDeviceAddr";
            this.cbDeviceAddr.Size = new System.Drawing.Size(115, 21);
            this.cbDeviceAddr.TabIndex = 94;
            this.cbDeviceAddr.Text = "device address";
            this.cbDeviceAddr.UseVisualStyleBackColor = true;
            // 
            // cbSizeReceive
            // 
            this.cbSizeReceive.AutoSize = true;
            this.cbSizeReceive.Location = new System.Drawing.Point(53, 154);
            this.cbSizeReceive.Name = "cbSizeReceive";
            this.cbSizeReceive.Size = new System.Drawing.Size(142, 21);
            this.cbSizeReceive.TabIndex = 92;
            this.cbSizeReceive.Text = "window size receive";
            this.cbSizeReceive.UseVisualStyleBackColor = true;
            // 
            // cbSizeTransmit
            // 
            this.cbSizeTransmit.AutoSize = true;
            this.cbSizeTransmit.Location = new System.Drawing.Point(53, 101);
            this.cbSizeTransmit.Name = "cbSizeTransmit";
            this.cbSizeTransmit.Size = new System.Drawing.Size(148, 21);
            this.cbSizeTransmit.TabIndex = 92;
            this.cbSizeTransmit.Text = "window size transmit";
            this.cbSizeTransmit.UseVisualStyleBackColor = true;
            // 
            // cmbConnection
            // 
            this.cmbConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConnection.FormattingEnabled = true;
            this.cmbConnection.Items.AddRange(new object[] {
            "no connection accepted",
            "one connection accepted"});
            this.cmbConnection.Location = new System.Drawing.Point(312, 471);
            this.cmbConnection.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbConnection.Name = "cmbConnection";
            this.cmbConnection.Size = new System.Drawing.Size(237, 25);
            this.cmbConnection.TabIndex = 91;
            // 
            // cbNumConn
            // 
            this.cbNumConn.AutoSize = true;
            this.cbNumConn.Location = new System.Drawing.Point(53, 473);
            this.cbNumConn.Name = "cbNumConn";
            this.cbNumConn.Size = new System.Drawing.Size(245, 21);
            this.cbNumConn.TabIndex = 90;
            this.cbNumConn.Text = "Number of connections - P1 interface";
            this.cbNumConn.UseVisualStyleBackColor = true;
            // 
            // cmbSpeed
            // 
            this.cmbSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSpeed.Enabled = false;
            this.cmbSpeed.FormattingEnabled = true;
            this.cmbSpeed.Items.AddRange(new object[] {
            "300",
            "600",
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cmbSpeed.Location = new System.Drawing.Point(312, 46);
            this.cmbSpeed.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbSpeed.Name = "cmbSpeed";
            this.cmbSpeed.Size = new System.Drawing.Size(237, 25);
            this.cmbSpeed.TabIndex = 91;
            // 
            // cbSpeed
            // 
            this.cbSpeed.AutoSize = true;
            this.cbSpeed.Location = new System.Drawing.Point(53, 48);
            this.cbSpeed.Name = "cbSpeed";
            this.cbSpeed.Size = new System.Drawing.Size(106, 21);
            this.cbSpeed.TabIndex = 90;
            this.cbSpeed.Text = "comm. speed";
            this.cbSpeed.UseVisualStyleBackColor = true;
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
            this.btnExportCfg.Location = new System.Drawing.Point(357, 11);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 42;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Visible = false;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(130, 11);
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
            this.btnReadMeter.Location = new System.Drawing.Point(11, 11);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // OpticalHDLCSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "OpticalHDLCSetup";
            this.Size = new System.Drawing.Size(709, 602);
            this.Load += new System.EventHandler(this.OpticalHDLCSetup_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDeviceAddr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInactivityTimeOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxReceive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterTimeOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxTransmit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReceive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTransmit)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.CheckBox ckOpticalHDLCSetup;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.ComboBox cmbSpeed;
        private System.Windows.Forms.CheckBox cbSpeed;
        private System.Windows.Forms.CheckBox cbSizeTransmit;
        private System.Windows.Forms.CheckBox cbSizeReceive;
        private System.Windows.Forms.CheckBox cbDeviceAddr;
        private System.Windows.Forms.NumericUpDown nudTransmit;
        private System.Windows.Forms.NumericUpDown nudInactivityTimeOut;
        private System.Windows.Forms.NumericUpDown nudMaxReceive;
        private System.Windows.Forms.CheckBox cbInactivityTimeOut;
        private System.Windows.Forms.CheckBox cbMaxReceive;
        private System.Windows.Forms.NumericUpDown nudInterTimeOut;
        private System.Windows.Forms.CheckBox cbInterTimeOut;
        private System.Windows.Forms.NumericUpDown nudMaxTransmit;
        private System.Windows.Forms.CheckBox cbMaxTransmit;
        private System.Windows.Forms.NumericUpDown nudReceive;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudDeviceAddr;
        private System.Windows.Forms.ComboBox cmbConnection;
        private System.Windows.Forms.CheckBox cbNumConn;
    }
}
