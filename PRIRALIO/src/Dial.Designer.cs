namespace PRIRALIO
{
    partial class Dial
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbTelNumber = new System.Windows.Forms.Label();
            this.txtPhoneNumber = new System.Windows.Forms.TextBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.txtRemark = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnDial = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lbBaudrate = new System.Windows.Forms.Label();
            this.cbBaudRate = new System.Windows.Forms.ComboBox();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTelNumber
            // 
            this.lbTelNumber.AutoSize = true;
            this.lbTelNumber.Location = new System.Drawing.Point(21, 47);
            this.lbTelNumber.Name = "lbTelNumber";
            this.lbTelNumber.Size = new System.Drawing.Size(53, 12);
            this.lbTelNumber.TabIndex = 0;
            this.lbTelNumber.Text = "电话号码";
            // 
            // txtPhoneNumber
            // 
            this.txtPhoneNumber.Location = new System.Drawing.Point(101, 44);
            this.txtPhoneNumber.Name = "txtPhoneNumber";
            this.txtPhoneNumber.Size = new System.Drawing.Size(214, 21);
            this.txtPhoneNumber.TabIndex = 1;
            this.txtPhoneNumber.Text = "10000000000";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtRemark});
            this.statusStrip.Location = new System.Drawing.Point(0, 124);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(327, 22);
            this.statusStrip.TabIndex = 23;
            this.statusStrip.Text = "statusStrip1";
            // 
            // txtRemark
            // 
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(131, 17);
            this.txtRemark.Text = "toolStripStatusLabel1";
            // 
            // btnDial
            // 
            this.btnDial.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnDial.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDial.Location = new System.Drawing.Point(12, 78);
            this.btnDial.Name = "btnDial";
            this.btnDial.Size = new System.Drawing.Size(97, 26);
            this.btnDial.TabIndex = 21;
            this.btnDial.Text = "拨号";
            this.btnDial.UseVisualStyleBackColor = true;
            this.btnDial.Click += new System.EventHandler(this.btnDial_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(115, 78);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 26);
            this.btnStop.TabIndex = 22;
            this.btnStop.Text = "挂断";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnClose
            // 
            this.btnClose.Image = global::PRIRALIO.Properties.Resources.button_cancel;
            this.btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClose.Location = new System.Drawing.Point(218, 78);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(97, 26);
            this.btnClose.TabIndex = 24;
            this.btnClose.Text = "退 出";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lbBaudrate
            // 
            this.lbBaudrate.AutoSize = true;
            this.lbBaudrate.Location = new System.Drawing.Point(21, 19);
            this.lbBaudrate.Name = "lbBaudrate";
            this.lbBaudrate.Size = new System.Drawing.Size(41, 12);
            this.lbBaudrate.TabIndex = 25;
            this.lbBaudrate.Text = "波特率";
            // 
            // cbBaudRate
            // 
            this.cbBaudRate.FormattingEnabled = true;
            this.cbBaudRate.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "14400",
            "19200",
            "38400",
            "56000",
            "57600",
            "115200",
            "128000",
            "256000"});
            this.cbBaudRate.Location = new System.Drawing.Point(101, 16);
            this.cbBaudRate.Name = "cbBaudRate";
            this.cbBaudRate.Size = new System.Drawing.Size(214, 20);
            this.cbBaudRate.TabIndex = 26;
            // 
            // Dial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(327, 146);
            this.Controls.Add(this.cbBaudRate);
            this.Controls.Add(this.lbBaudrate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.btnDial);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.txtPhoneNumber);
            this.Controls.Add(this.lbTelNumber);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dial";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "电话拨号";
            this.Load += new System.EventHandler(this.Dial_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dial_FormClosing);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStripStatusLabel txtRemark;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.Label lbTelNumber;
        private System.Windows.Forms.TextBox txtPhoneNumber;
        private System.Windows.Forms.Button btnDial;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lbBaudrate;
        private System.Windows.Forms.ComboBox cbBaudRate;
    }
}
