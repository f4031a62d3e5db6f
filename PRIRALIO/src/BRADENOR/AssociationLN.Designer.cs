using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.BRADENOR
{
    partial class AssociationLN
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
            this.ckAssociationLN = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.cmbAssociationList = new System.Windows.Forms.ComboBox();            
            this.tbxDLMSContext = new System.Windows.Forms.TextBox();
            this.tbContextName = new System.Windows.Forms.TextBox();
            this.tbPartnersID = new System.Windows.Forms.TextBox();
            this.tbObjectList = new System.Windows.Forms.TextBox();
            this.tbSecurity = new System.Windows.Forms.TextBox();
            this.tbAssociationStatus = new System.Windows.Forms.TextBox();
            this.tbSecret = new System.Windows.Forms.TextBox();
            this.tbAuth = new System.Windows.Forms.TextBox();
            this.cbSecurity = new System.Windows.Forms.CheckBox();
            this.cbAssociationStatus = new System.Windows.Forms.CheckBox();
            this.cbSecret = new System.Windows.Forms.CheckBox();
            this.cbAuth = new System.Windows.Forms.CheckBox();
            this.cbxDLMSContext = new System.Windows.Forms.CheckBox();
            this.cbContextName = new System.Windows.Forms.CheckBox();
            this.cbPartnersID = new System.Windows.Forms.CheckBox();
            this.cbObjectList = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckAssociationLN
            // 
            this.ckAssociationLN.AutoSize = true;
            this.ckAssociationLN.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.ckAssociationLN.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckAssociationLN.Location = new System.Drawing.Point(14, 4);
            this.ckAssociationLN.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAssociationLN.Name = "ckAssociationLN";
            this.ckAssociationLN.Size = new System.Drawing.Size(78, 19);
            this.ckAssociationLN.TabIndex = 85;
            this.ckAssociationLN.Text = "需量参数";
            this.ckAssociationLN.UseVisualStyleBackColor = true;
            this.ckAssociationLN.CheckedChanged += new System.EventHandler(this.CkAssociationLN_CheckedChanged);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.cmbAssociationList);            
            this.gbMeterPara.Controls.Add(this.tbxDLMSContext); 
            this.gbMeterPara.Controls.Add(this.tbContextName);
            this.gbMeterPara.Controls.Add(this.tbPartnersID);
            this.gbMeterPara.Controls.Add(this.tbObjectList);
            this.gbMeterPara.Controls.Add(this.tbSecurity);
            this.gbMeterPara.Controls.Add(this.tbAssociationStatus);
            this.gbMeterPara.Controls.Add(this.tbSecret);
            this.gbMeterPara.Controls.Add(this.tbAuth);
            this.gbMeterPara.Controls.Add(this.cbSecurity);
            this.gbMeterPara.Controls.Add(this.cbAssociationStatus);
            this.gbMeterPara.Controls.Add(this.cbSecret);
            this.gbMeterPara.Controls.Add(this.cbAuth);
            this.gbMeterPara.Controls.Add(this.cbxDLMSContext);
            this.gbMeterPara.Controls.Add(this.cbContextName);
            this.gbMeterPara.Controls.Add(this.cbPartnersID);
            this.gbMeterPara.Controls.Add(this.cbObjectList);
            this.gbMeterPara.Controls.Add(this.ckAssociationLN);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(709, 476);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // cmbAssociationList
            // 
            this.cmbAssociationList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAssociationList.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmbAssociationList.ForeColor = System.Drawing.Color.Blue;
            this.cmbAssociationList.FormattingEnabled = true;
            this.cmbAssociationList.Items.AddRange(new object[] {
            "Current Association",
            "Association LN #2",
            "Association LN #3",
            "Association LN #4",
            "Association LN #5"});
            this.cmbAssociationList.Location = new System.Drawing.Point(292, 26);
            this.cmbAssociationList.Name = "cmbAssociationList";
            this.cmbAssociationList.Size = new System.Drawing.Size(237, 35);
            this.cmbAssociationList.TabIndex = 96;
            // 
            // tbxDLMSContext
            // 
            this.tbxDLMSContext.Location = new System.Drawing.Point(292, 215);
            this.tbxDLMSContext.Name = "tbxDLMSContext";
            this.tbxDLMSContext.ReadOnly = true;
            this.tbxDLMSContext.Size = new System.Drawing.Size(237, 23);
            this.tbxDLMSContext.TabIndex = 95;
            // 
            // tbContextName
            // 
            this.tbContextName.Location = new System.Drawing.Point(292, 168);
            this.tbContextName.Name = "tbContextName";
            this.tbContextName.ReadOnly = true;
            this.tbContextName.Size = new System.Drawing.Size(237, 23);
            this.tbContextName.TabIndex = 95;
            // 
            // tbPartnersID
            // 
            this.tbPartnersID.Location = new System.Drawing.Point(292, 120);
            this.tbPartnersID.Name = "tbPartnersID";
            this.tbPartnersID.ReadOnly = true;
            this.tbPartnersID.Size = new System.Drawing.Size(237, 23);
            this.tbPartnersID.TabIndex = 95;
            // 
            // tbObjectList
            // 
            this.tbObjectList.Location = new System.Drawing.Point(292, 72);
            this.tbObjectList.Name = "tbObjectList";
            this.tbObjectList.ReadOnly = true;
            this.tbObjectList.Size = new System.Drawing.Size(237, 23);
            this.tbObjectList.TabIndex = 95;
            // 
            // tbSecurity
            // 
            this.tbSecurity.Location = new System.Drawing.Point(292, 406);
            this.tbSecurity.Name = "tbSecurity";
            this.tbSecurity.ReadOnly = true;
            this.tbSecurity.Size = new System.Drawing.Size(237, 23);
            this.tbSecurity.TabIndex = 95;
            // 
            // tbAssociationStatus
            // 
            this.tbAssociationStatus.Location = new System.Drawing.Point(292, 358);
            this.tbAssociationStatus.Name = "tbAssociationStatus";
            this.tbAssociationStatus.ReadOnly = true;
            this.tbAssociationStatus.Size = new System.Drawing.Size(237, 23);
            this.tbAssociationStatus.TabIndex = 95;
            // 
            // tbSecret
            // 
            this.tbSecret.Location = new System.Drawing.Point(292, 311);
            this.tbSecret.Name = "tbSecret";
            this.tbSecret.ReadOnly = true;
            this.tbSecret.Size = new System.Drawing.Size(237, 23);
            this.tbSecret.TabIndex = 95;
            // 
            // tbAuth
            // 
            this.tbAuth.Location = new System.Drawing.Point(292, 263);
            this.tbAuth.Name = "tbAuth";
            this.tbAuth.ReadOnly = true;
            this.tbAuth.Size = new System.Drawing.Size(237, 23);
            this.tbAuth.TabIndex = 95;
            // 
            // cbSecurity
            // 
            this.cbSecurity.AutoSize = true;
            this.cbSecurity.Location = new System.Drawing.Point(49, 408);
            this.cbSecurity.Name = "cbSecurity";
            this.cbSecurity.Size = new System.Drawing.Size(166, 21);
            this.cbSecurity.TabIndex = 94;
            this.cbSecurity.Text = "security setup reference";
            this.cbSecurity.UseVisualStyleBackColor = true;
            // 
            // cbAssociationStatus
            // 
            this.cbAssociationStatus.AutoSize = true;
            this.cbAssociationStatus.Location = new System.Drawing.Point(49, 360);
            this.cbAssociationStatus.Name = "cbAssociationStatus";
            this.cbAssociationStatus.Size = new System.Drawing.Size(130, 21);
            this.cbAssociationStatus.TabIndex = 94;
            this.cbAssociationStatus.Text = "association status";
            this.cbAssociationStatus.UseVisualStyleBackColor = true;
            // 
            // cbSecret
            // 
            this.cbSecret.AutoSize = true;
            this.cbSecret.Location = new System.Drawing.Point(49, 312);
            this.cbSecret.Name = "cbSecret";
            this.cbSecret.Size = new System.Drawing.Size(62, 21);
            this.cbSecret.TabIndex = 94;
            this.cbSecret.Text = "secret";
            this.cbSecret.UseVisualStyleBackColor = true;
            // 
            // cbAuth
            // 
            this.cbAuth.AutoSize = true;
            this.cbAuth.Location = new System.Drawing.Point(49, 265);
            this.cbAuth.Name = "cbAuth";
            this.cbAuth.Size = new System.Drawing.Size(213, 21);
            this.cbAuth.TabIndex = 94;
            this.cbAuth.Text = "authentication mechanism name";
            this.cbAuth.UseVisualStyleBackColor = true;
            // 
            // cbxDLMSContext
            // 
            this.cbxDLMSContext.AutoSize = true;
            this.cbxDLMSContext.Location = new System.Drawing.Point(49, 217);
            this.cbxDLMSContext.Name = "cbxDLMSContext";
            this.cbxDLMSContext.Size = new System.Drawing.Size(139, 21);
            this.cbxDLMSContext.TabIndex = 92;
            this.cbxDLMSContext.Text = "xDLMS context info";
            this.cbxDLMSContext.UseVisualStyleBackColor = true;
            // 
            // cbContextName
            // 
            this.cbContextName.AutoSize = true;
            this.cbContextName.Location = new System.Drawing.Point(49, 169);
            this.cbContextName.Name = "cbContextName";
            this.cbContextName.Size = new System.Drawing.Size(173, 21);
            this.cbContextName.TabIndex = 92;
            this.cbContextName.Text = "application context name";
            this.cbContextName.UseVisualStyleBackColor = true;
            // 
            // cbPartnersID
            // 
            this.cbPartnersID.AutoSize = true;
            this.cbPartnersID.Location = new System.Drawing.Point(49, 122);
            this.cbPartnersID.Name = "cbPartnersID";
            this.cbPartnersID.Size = new System.Drawing.Size(157, 21);
            this.cbPartnersID.TabIndex = 90;
            this.cbPartnersID.Text = "associated partners id";
            this.cbPartnersID.UseVisualStyleBackColor = true;
            // 
            // cbObjectList
            // 
            this.cbObjectList.AutoSize = true;
            this.cbObjectList.Location = new System.Drawing.Point(49, 74);
            this.cbObjectList.Name = "cbObjectList";
            this.cbObjectList.Size = new System.Drawing.Size(83, 21);
            this.cbObjectList.TabIndex = 90;
            this.cbObjectList.Text = "object list";
            this.cbObjectList.UseVisualStyleBackColor = true;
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
            this.btnExportCfg.Location = new System.Drawing.Point(415, 7);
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
            // AssociationLN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "AssociationLN";
            this.Size = new System.Drawing.Size(709, 531);
            this.Load += new System.EventHandler(this.AssociationLN_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CheckBox ckAssociationLN;
        private GroupBox gbMeterPara;
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        private Button btnExportCfg;
        private CheckBox cbPartnersID;
        private CheckBox cbObjectList;
        private CheckBox cbContextName;
        private CheckBox cbxDLMSContext;
        private TextBox tbAuth;
        private CheckBox cbAuth;
        private TextBox tbxDLMSContext;
        private TextBox tbContextName;
        private TextBox tbPartnersID;
        private TextBox tbObjectList;
        private CheckBox cbSecurity;
        private CheckBox cbAssociationStatus;
        private CheckBox cbSecret;
        private TextBox tbSecurity;
        private TextBox tbAssociationStatus;
        private TextBox tbSecret;
        private ComboBox cmbAssociationList;
    }
}
