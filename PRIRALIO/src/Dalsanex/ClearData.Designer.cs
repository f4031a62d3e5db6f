using System;
using System.Windows.Forms;
using Dial;

namespace PRIRALIO.Dalsanex
{
	public partial class ClearData : System.Windows.Forms.UserControl
	{
		
		//UserControl overrides dispose to clean up the component list.
       protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.CheckBox ckClearEnergy;
        private System.Windows.Forms.CheckBox ckClearAll;
        private System.Windows.Forms.CheckBox ckClearEvent;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.CheckBox ckHistoryC;
        private System.Windows.Forms.CheckBox ckDailyC;
        private System.Windows.Forms.CheckBox ckLoad;
        private System.Windows.Forms.CheckBox ckExitFac;
		private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.ckExitFac = new System.Windows.Forms.CheckBox();
            this.ckHistoryC = new System.Windows.Forms.CheckBox();
            this.ckDailyC = new System.Windows.Forms.CheckBox();
            this.ckLoad = new System.Windows.Forms.CheckBox();
            this.ckClearAll = new System.Windows.Forms.CheckBox();
            this.ckClearEvent = new System.Windows.Forms.CheckBox();
            this.ckClearEnergy = new System.Windows.Forms.CheckBox();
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
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(727, 484);
            this.panel1.TabIndex = 0;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckExitFac);
            this.gbMeterPara.Controls.Add(this.ckHistoryC);
            this.gbMeterPara.Controls.Add(this.ckDailyC);
            this.gbMeterPara.Controls.Add(this.ckLoad);
            this.gbMeterPara.Controls.Add(this.ckClearAll);
            this.gbMeterPara.Controls.Add(this.ckClearEvent);
            this.gbMeterPara.Controls.Add(this.ckClearEnergy);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 61);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(727, 423);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // ckExitFac
            // 
            this.ckExitFac.AutoSize = true;
            this.ckExitFac.Location = new System.Drawing.Point(72, 181);
            this.ckExitFac.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckExitFac.Name = "ckExitFac";
            this.ckExitFac.Size = new System.Drawing.Size(120, 19);
            this.ckExitFac.TabIndex = 11;
            this.ckExitFac.Text = "Exit Factory Mode";
            this.ckExitFac.UseVisualStyleBackColor = true;
            // 
            // ckHistoryC
            // 
            this.ckHistoryC.AutoSize = true;
            this.ckHistoryC.Location = new System.Drawing.Point(72, 148);
            this.ckHistoryC.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckHistoryC.Name = "ckHistoryC";
            this.ckHistoryC.Size = new System.Drawing.Size(126, 19);
            this.ckHistoryC.TabIndex = 10;
            this.ckHistoryC.Text = "Clear History Data";
            this.ckHistoryC.UseVisualStyleBackColor = true;
            // 
            // ckDailyC
            // 
            this.ckDailyC.AutoSize = true;
            this.ckDailyC.Location = new System.Drawing.Point(72, 114);
            this.ckDailyC.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckDailyC.Name = "ckDailyC";
            this.ckDailyC.Size = new System.Drawing.Size(115, 19);
            this.ckDailyC.TabIndex = 9;
            this.ckDailyC.Text = "Clear Daily Data";
            this.ckDailyC.UseVisualStyleBackColor = true;
            // 
            // ckLoad
            // 
            this.ckLoad.AutoSize = true;
            this.ckLoad.Location = new System.Drawing.Point(72, 215);
            this.ckLoad.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLoad.Name = "ckLoad";
            this.ckLoad.Size = new System.Drawing.Size(125, 19);
            this.ckLoad.TabIndex = 8;
            this.ckLoad.Text = "Clear Load Profile";
            this.ckLoad.UseVisualStyleBackColor = true;
            // 
            // ckClearAll
            // 
            this.ckClearAll.AutoSize = true;
            this.ckClearAll.Location = new System.Drawing.Point(72, 46);
            this.ckClearAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearAll.Name = "ckClearAll";
            this.ckClearAll.Size = new System.Drawing.Size(50, 19);
            this.ckClearAll.TabIndex = 7;
            this.ckClearAll.Text = "总清";
            this.ckClearAll.UseVisualStyleBackColor = true;
            // 
            // ckClearEvent
            // 
            this.ckClearEvent.AutoSize = true;
            this.ckClearEvent.Location = new System.Drawing.Point(72, 80);
            this.ckClearEvent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearEvent.Name = "ckClearEvent";
            this.ckClearEvent.Size = new System.Drawing.Size(74, 19);
            this.ckClearEvent.TabIndex = 5;
            this.ckClearEvent.Text = "事件清零";
            this.ckClearEvent.UseVisualStyleBackColor = true;
            // 
            // ckClearEnergy
            // 
            this.ckClearEnergy.AutoSize = true;
            this.ckClearEnergy.Location = new System.Drawing.Point(72, 254);
            this.ckClearEnergy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearEnergy.Name = "ckClearEnergy";
            this.ckClearEnergy.Size = new System.Drawing.Size(74, 19);
            this.ckClearEnergy.TabIndex = 1;
            this.ckClearEnergy.Text = "电量清零";
            this.ckClearEnergy.UseVisualStyleBackColor = true;
            this.ckClearEnergy.Visible = false;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckAll.Location = new System.Drawing.Point(14, 4);
            this.ckAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(94, 16);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "Choose All";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnWriteMeter);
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
            this.btnWriteMeter.Location = new System.Drawing.Point(13, 14);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 32);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // ClearData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ClearData";
            this.Size = new System.Drawing.Size(727, 484);
            this.Tag = "ClearData";
            this.Load += new System.EventHandler(this.MeterPara_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion
	}
}
