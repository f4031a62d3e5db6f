namespace PRIRALIO.SystemForm
{
    partial class TimeZoneControl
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
            this.cmb = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbError = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmb
            // 
            this.cmb.DropDownHeight = 168;
            this.cmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb.FormattingEnabled = true;
            this.cmb.IntegralHeight = false;
            this.cmb.Location = new System.Drawing.Point(12, 11);
            this.cmb.Name = "cmb";
            this.cmb.Size = new System.Drawing.Size(145, 20);
            this.cmb.TabIndex = 0;
            this.cmb.SelectedIndexChanged += new System.EventHandler(this.Cmb_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.lbError);
            this.panel1.Controls.Add(this.cmb);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(241, 42);
            this.panel1.TabIndex = 1;
            // 
            // lbError
            // 
            this.lbError.AutoSize = true;
            this.lbError.ForeColor = System.Drawing.Color.Red;
            this.lbError.Location = new System.Drawing.Point(163, 15);
            this.lbError.Name = "lbError";
            this.lbError.Size = new System.Drawing.Size(71, 12);
            this.lbError.TabIndex = 1;
            this.lbError.Text = "Err: FFFF  ";
            this.lbError.Visible = false;
            // 
            // TimeZoneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(241, 42);
            this.Name = "TimeZoneControl";
            this.Size = new System.Drawing.Size(241, 42);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cmb;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbError;
    }
}
