namespace PRIRALIO.Dutch
{
    partial class RelayControl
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckRelayAction = new System.Windows.Forms.CheckBox();
            this.rbDisConnect = new System.Windows.Forms.RadioButton();
            this.rbConnect = new System.Windows.Forms.RadioButton();
            this.cbRelayMode = new System.Windows.Forms.ComboBox();
            this.ckRelayMode = new System.Windows.Forms.CheckBox();
            this.txtRelayControlState = new System.Windows.Forms.TextBox();
            this.ckRelayControlState = new System.Windows.Forms.CheckBox();
            this.txtRelayCurrentState = new System.Windows.Forms.TextBox();
            this.ckRelayCurrentState = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            this.panel1.Size = new System.Drawing.Size(988, 802);
            this.panel1.TabIndex = 3;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckRelayAction);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.cbRelayMode);
            this.gbMeterPara.Controls.Add(this.ckRelayMode);
            this.gbMeterPara.Controls.Add(this.txtRelayControlState);
            this.gbMeterPara.Controls.Add(this.ckRelayControlState);
            this.gbMeterPara.Controls.Add(this.txtRelayCurrentState);
            this.gbMeterPara.Controls.Add(this.ckRelayCurrentState);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(988, 747);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            this.gbMeterPara.Enter += new System.EventHandler(this.gbMeterPara_Enter);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbDisConnect);
            this.groupBox1.Controls.Add(this.rbConnect);
            this.groupBox1.Location = new System.Drawing.Point(61, 170);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Size = new System.Drawing.Size(419, 82);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            // 
            // ckRelayAction
            // 
            this.ckRelayAction.AutoSize = true;
            this.ckRelayAction.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayAction.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayAction.Location = new System.Drawing.Point(61, 160);
            this.ckRelayAction.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayAction.Name = "ckRelayAction";
            this.ckRelayAction.Size = new System.Drawing.Size(84, 16);
            this.ckRelayAction.TabIndex = 11;
            this.ckRelayAction.Text = "继电器控制";
            this.ckRelayAction.UseVisualStyleBackColor = true;
            // 
            // rbDisConnect
            // 
            this.rbDisConnect.AutoSize = true;
            this.rbDisConnect.Location = new System.Drawing.Point(239, 37);
            this.rbDisConnect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbDisConnect.Name = "rbDisConnect";
            this.rbDisConnect.Size = new System.Drawing.Size(50, 21);
            this.rbDisConnect.TabIndex = 13;
            this.rbDisConnect.TabStop = true;
            this.rbDisConnect.Text = "断开";
            this.rbDisConnect.UseVisualStyleBackColor = true;
            // 
            // rbConnect
            // 
            this.rbConnect.AutoSize = true;
            this.rbConnect.Location = new System.Drawing.Point(49, 37);
            this.rbConnect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbConnect.Name = "rbConnect";
            this.rbConnect.Size = new System.Drawing.Size(50, 21);
            this.rbConnect.TabIndex = 12;
            this.rbConnect.TabStop = true;
            this.rbConnect.Text = "合上";
            this.rbConnect.UseVisualStyleBackColor = true;
            // 
            // cbRelayMode
            // 
            this.cbRelayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRelayMode.FormattingEnabled = true;
            this.cbRelayMode.Location = new System.Drawing.Point(307, 117);
            this.cbRelayMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbRelayMode.Name = "cbRelayMode";
            this.cbRelayMode.Size = new System.Drawing.Size(173, 25);
            this.cbRelayMode.TabIndex = 10;
            // 
            // ckRelayMode
            // 
            this.ckRelayMode.AutoSize = true;
            this.ckRelayMode.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayMode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayMode.Location = new System.Drawing.Point(61, 124);
            this.ckRelayMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayMode.Name = "ckRelayMode";
            this.ckRelayMode.Size = new System.Drawing.Size(108, 16);
            this.ckRelayMode.TabIndex = 9;
            this.ckRelayMode.Text = "继电器控制模式";
            this.ckRelayMode.UseVisualStyleBackColor = true;
            // 
            // txtRelayControlState
            // 
            this.txtRelayControlState.Location = new System.Drawing.Point(307, 78);
            this.txtRelayControlState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtRelayControlState.Name = "txtRelayControlState";
            this.txtRelayControlState.ReadOnly = true;
            this.txtRelayControlState.Size = new System.Drawing.Size(173, 23);
            this.txtRelayControlState.TabIndex = 8;
            // 
            // ckRelayControlState
            // 
            this.ckRelayControlState.AutoSize = true;
            this.ckRelayControlState.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayControlState.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayControlState.Location = new System.Drawing.Point(61, 85);
            this.ckRelayControlState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayControlState.Name = "ckRelayControlState";
            this.ckRelayControlState.Size = new System.Drawing.Size(108, 16);
            this.ckRelayControlState.TabIndex = 7;
            this.ckRelayControlState.Text = "继电器控制状态";
            this.ckRelayControlState.UseVisualStyleBackColor = true;
            // 
            // txtRelayCurrentState
            // 
            this.txtRelayCurrentState.Location = new System.Drawing.Point(307, 40);
            this.txtRelayCurrentState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtRelayCurrentState.Name = "txtRelayCurrentState";
            this.txtRelayCurrentState.ReadOnly = true;
            this.txtRelayCurrentState.Size = new System.Drawing.Size(173, 23);
            this.txtRelayCurrentState.TabIndex = 6;
            // 
            // ckRelayCurrentState
            // 
            this.ckRelayCurrentState.AutoSize = true;
            this.ckRelayCurrentState.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayCurrentState.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayCurrentState.Location = new System.Drawing.Point(61, 47);
            this.ckRelayCurrentState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayCurrentState.Name = "ckRelayCurrentState";
            this.ckRelayCurrentState.Size = new System.Drawing.Size(108, 16);
            this.ckRelayCurrentState.TabIndex = 5;
            this.ckRelayCurrentState.Text = "继电器当前状态";
            this.ckRelayCurrentState.UseVisualStyleBackColor = true;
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
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(988, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(254, 7);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 45;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(134, 8);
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
            this.btnReadMeter.Location = new System.Drawing.Point(14, 8);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // RelayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "RelayControl";
            this.Size = new System.Drawing.Size(988, 802);
            this.Load += new System.EventHandler(this.BillingParameter_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckRelayCurrentState;
        private System.Windows.Forms.TextBox txtRelayCurrentState;
        private System.Windows.Forms.ComboBox cbRelayMode;
        private System.Windows.Forms.CheckBox ckRelayMode;
        private System.Windows.Forms.TextBox txtRelayControlState;
        private System.Windows.Forms.CheckBox ckRelayControlState;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ckRelayAction;
        private System.Windows.Forms.RadioButton rbDisConnect;
        private System.Windows.Forms.RadioButton rbConnect;
        private System.Windows.Forms.Button btnExportCfg;
    }
}
