namespace PRIRALIO
{
    partial class FormPing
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.rtbPingInfo = new System.Windows.Forms.RichTextBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnClearPing = new System.Windows.Forms.Button();
            this.btnStopPing = new System.Windows.Forms.Button();
            this.label55 = new System.Windows.Forms.Label();
            this.nudPingOverTime = new System.Windows.Forms.NumericUpDown();
            this.nudPingCount = new System.Windows.Forms.NumericUpDown();
            this.label54 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.tbHost = new System.Windows.Forms.TextBox();
            this.btnPing = new System.Windows.Forms.Button();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPingOverTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPingCount)).BeginInit();
            this.SuspendLayout();
            // 
            // rtbPingInfo
            // 
            this.rtbPingInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbPingInfo.Location = new System.Drawing.Point(0, 62);
            this.rtbPingInfo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rtbPingInfo.Name = "rtbPingInfo";
            this.rtbPingInfo.ReadOnly = true;
            this.rtbPingInfo.Size = new System.Drawing.Size(911, 388);
            this.rtbPingInfo.TabIndex = 3;
            this.rtbPingInfo.Text = "";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.btnClearPing);
            this.panel6.Controls.Add(this.btnStopPing);
            this.panel6.Controls.Add(this.label55);
            this.panel6.Controls.Add(this.nudPingOverTime);
            this.panel6.Controls.Add(this.nudPingCount);
            this.panel6.Controls.Add(this.label54);
            this.panel6.Controls.Add(this.label53);
            this.panel6.Controls.Add(this.label52);
            this.panel6.Controls.Add(this.tbHost);
            this.panel6.Controls.Add(this.btnPing);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(911, 62);
            this.panel6.TabIndex = 2;
            // 
            // btnClearPing
            // 
            this.btnClearPing.Location = new System.Drawing.Point(208, 19);
            this.btnClearPing.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnClearPing.Name = "btnClearPing";
            this.btnClearPing.Size = new System.Drawing.Size(88, 28);
            this.btnClearPing.TabIndex = 57;
            this.btnClearPing.Text = "Clear";
            this.btnClearPing.UseVisualStyleBackColor = true;
            this.btnClearPing.Click += new System.EventHandler(this.btnClearPing_Click);
            // 
            // btnStopPing
            // 
            this.btnStopPing.Location = new System.Drawing.Point(110, 19);
            this.btnStopPing.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnStopPing.Name = "btnStopPing";
            this.btnStopPing.Size = new System.Drawing.Size(88, 28);
            this.btnStopPing.TabIndex = 56;
            this.btnStopPing.Text = "Stop";
            this.btnStopPing.UseVisualStyleBackColor = true;
            this.btnStopPing.Click += new System.EventHandler(this.btnStopPing_Click);
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(828, 24);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(62, 19);
            this.label55.TabIndex = 55;
            this.label55.Text = "Seconds";
            // 
            // nudPingOverTime
            // 
            this.nudPingOverTime.Location = new System.Drawing.Point(719, 20);
            this.nudPingOverTime.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nudPingOverTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudPingOverTime.Name = "nudPingOverTime";
            this.nudPingOverTime.Size = new System.Drawing.Size(103, 27);
            this.nudPingOverTime.TabIndex = 54;
            this.nudPingOverTime.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // nudPingCount
            // 
            this.nudPingCount.Location = new System.Drawing.Point(563, 20);
            this.nudPingCount.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nudPingCount.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudPingCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudPingCount.Name = "nudPingCount";
            this.nudPingCount.Size = new System.Drawing.Size(61, 27);
            this.nudPingCount.TabIndex = 53;
            this.nudPingCount.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(637, 24);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(76, 19);
            this.label54.TabIndex = 52;
            this.label54.Text = "Over Time";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(471, 24);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(86, 19);
            this.label53.TabIndex = 51;
            this.label53.Text = "Ping Counts";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(311, 24);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(39, 19);
            this.label52.TabIndex = 50;
            this.label52.Text = "Host";
            // 
            // tbHost
            // 
            this.tbHost.Location = new System.Drawing.Point(356, 20);
            this.tbHost.Name = "tbHost";
            this.tbHost.Size = new System.Drawing.Size(99, 27);
            this.tbHost.TabIndex = 49;
            this.tbHost.Text = "127.0.0.1";
            // 
            // btnPing
            // 
            this.btnPing.Location = new System.Drawing.Point(12, 19);
            this.btnPing.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnPing.Name = "btnPing";
            this.btnPing.Size = new System.Drawing.Size(88, 28);
            this.btnPing.TabIndex = 0;
            this.btnPing.Text = "Ping";
            this.btnPing.UseVisualStyleBackColor = true;
            this.btnPing.Click += new System.EventHandler(this.btnPing_Click);
            // 
            // FormPing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(911, 450);
            this.Controls.Add(this.rtbPingInfo);
            this.Controls.Add(this.panel6);
            this.Font = new System.Drawing.Font("Calibri", 12F);
            this.Name = "FormPing";
            this.Text = "Ping";
            this.Load += new System.EventHandler(this.FormPing_Load);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPingOverTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPingCount)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.RichTextBox rtbPingInfo;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button btnClearPing;
        private System.Windows.Forms.Button btnStopPing;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.NumericUpDown nudPingOverTime;
        private System.Windows.Forms.NumericUpDown nudPingCount;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.TextBox tbHost;
        private System.Windows.Forms.Button btnPing;
    }
}
