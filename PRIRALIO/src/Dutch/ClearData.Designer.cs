namespace PRIRALIO.Dutch
{
    partial class ClearData
    {
        private System.Windows.Forms.Form main;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.CheckBox ckClearEnergy;
        private System.Windows.Forms.CheckBox ckClearAll;
        private System.Windows.Forms.CheckBox ckClearEvent;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.CheckBox cbClearTamp;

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
            this.ckClearAll = new System.Windows.Forms.CheckBox();
            this.cbClearTamp = new System.Windows.Forms.CheckBox();
            this.ckClearEvent = new System.Windows.Forms.CheckBox();
            this.ckClearEnergy = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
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
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(727, 548);
            this.panel1.TabIndex = 0;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckClearAll);
            this.gbMeterPara.Controls.Add(this.cbClearTamp);
            this.gbMeterPara.Controls.Add(this.ckClearEvent);
            this.gbMeterPara.Controls.Add(this.ckClearEnergy);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(727, 493);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // ckClearAll
            // 
            this.ckClearAll.AutoSize = true;
            this.ckClearAll.Location = new System.Drawing.Point(72, 132);
            this.ckClearAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearAll.Name = "ckClearAll";
            this.ckClearAll.Size = new System.Drawing.Size(51, 21);
            this.ckClearAll.TabIndex = 7;
            this.ckClearAll.Text = "总清";
            this.ckClearAll.UseVisualStyleBackColor = true;
            // 
            // cbClearTamp
            // 
            this.cbClearTamp.AutoSize = true;
            this.cbClearTamp.Location = new System.Drawing.Point(72, 89);
            this.cbClearTamp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbClearTamp.Name = "cbClearTamp";
            this.cbClearTamp.Size = new System.Drawing.Size(87, 21);
            this.cbClearTamp.TabIndex = 5;
            this.cbClearTamp.Text = "清事件标示";
            this.cbClearTamp.UseVisualStyleBackColor = true;
            this.cbClearTamp.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // ckClearEvent
            // 
            this.ckClearEvent.AutoSize = true;
            this.ckClearEvent.Location = new System.Drawing.Point(72, 46);
            this.ckClearEvent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearEvent.Name = "ckClearEvent";
            this.ckClearEvent.Size = new System.Drawing.Size(75, 21);
            this.ckClearEvent.TabIndex = 5;
            this.ckClearEvent.Text = "事件清零";
            this.ckClearEvent.UseVisualStyleBackColor = true;
            this.ckClearEvent.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // ckClearEnergy
            // 
            this.ckClearEnergy.AutoSize = true;
            this.ckClearEnergy.Location = new System.Drawing.Point(72, 175);
            this.ckClearEnergy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearEnergy.Name = "ckClearEnergy";
            this.ckClearEnergy.Size = new System.Drawing.Size(75, 21);
            this.ckClearEnergy.TabIndex = 1;
            this.ckClearEnergy.Text = "电量清零";
            this.ckClearEnergy.UseVisualStyleBackColor = true;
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
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(727, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(133, 8);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 38;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(13, 8);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // ClearData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ClearData";
            this.Size = new System.Drawing.Size(727, 548);
            this.Load += new System.EventHandler(this.MeterPara_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
