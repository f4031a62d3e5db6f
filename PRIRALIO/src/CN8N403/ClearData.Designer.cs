namespace PRIRALIO.CN8N403
{
    partial class ClearData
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.ckClearEnergy = new System.Windows.Forms.CheckBox();
            this.ckClearAll = new System.Windows.Forms.CheckBox();
            this.ckClearEvent = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(623, 387);
            this.panel1.TabIndex = 0;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckClearEnergy);
            this.gbMeterPara.Controls.Add(this.ckClearAll);
            this.gbMeterPara.Controls.Add(this.ckClearEvent);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(623, 332);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // ckClearEnergy
            // 
            this.ckClearEnergy.AutoSize = true;
            this.ckClearEnergy.Location = new System.Drawing.Point(53, 161);
            this.ckClearEnergy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearEnergy.Name = "ckClearEnergy";
            this.ckClearEnergy.Size = new System.Drawing.Size(75, 21);
            this.ckClearEnergy.TabIndex = 8;
            this.ckClearEnergy.Text = "电量清零";
            this.ckClearEnergy.UseVisualStyleBackColor = true;
            this.ckClearEnergy.Visible = false;
            // 
            // ckClearAll
            // 
            this.ckClearAll.AutoSize = true;
            this.ckClearAll.Location = new System.Drawing.Point(53, 83);
            this.ckClearAll.Name = "ckClearAll";
            this.ckClearAll.Size = new System.Drawing.Size(51, 21);
            this.ckClearAll.TabIndex = 7;
            this.ckClearAll.Text = "总清";
            this.ckClearAll.UseVisualStyleBackColor = true;
            // 
            // ckClearEvent
            // 
            this.ckClearEvent.AutoSize = true;
            this.ckClearEvent.Location = new System.Drawing.Point(53, 43);
            this.ckClearEvent.Name = "ckClearEvent";
            this.ckClearEvent.Size = new System.Drawing.Size(75, 21);
            this.ckClearEvent.TabIndex = 5;
            this.ckClearEvent.Text = "事件清零";
            this.ckClearEvent.UseVisualStyleBackColor = true;
            this.ckClearEvent.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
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
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(623, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(11, 11);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // ClearData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "ClearData";
            this.Size = new System.Drawing.Size(623, 387);
            this.Load += new System.EventHandler(this.MeterPara_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.CheckBox ckClearAll;
        private System.Windows.Forms.CheckBox ckClearEvent;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.CheckBox ckClearEnergy;
    }
}
