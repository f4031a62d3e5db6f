namespace PRIRALIO.QuaviLin
{
    partial class Main_QuaviLin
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main_QuaviLin));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.menu_MeterState = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadMeterInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadEnergy = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadDemand = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadInstantaneousData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadLoadProfile_MD = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadLoadProfile_Instant = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_BillingData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_PowerGridEventData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_OtherEventData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MeterParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MeterPara = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_BillingParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_DisplayConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_DisplayContent = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_RTC = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_RelayControl = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MDPara = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ProfileConfig_MD = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ProfileConfig_Instant = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_TOU = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_EventParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ExFunction = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ClearData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_Firmware = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_FirmwareUpgrate = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.pnMain = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.btnClear = new System.Windows.Forms.Button();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.menuStrip2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "a1.png");
            this.imageList1.Images.SetKeyName(1, "a2.png");
            this.imageList1.Images.SetKeyName(2, "a3.png");
            this.imageList1.Images.SetKeyName(3, "a4.png");
            this.imageList1.Images.SetKeyName(4, "a5.png");
            this.imageList1.Images.SetKeyName(5, "a6.png");
            this.imageList1.Images.SetKeyName(6, "a7.png");
            this.imageList1.Images.SetKeyName(7, "a8.png");
            this.imageList1.Images.SetKeyName(8, "a10.png");
            this.imageList1.Images.SetKeyName(9, "a11.png");
            this.imageList1.Images.SetKeyName(10, "Reset2.png");
            this.imageList1.Images.SetKeyName(11, "irkick.ico");
            this.imageList1.Images.SetKeyName(12, "advanced.png");
            this.imageList1.Images.SetKeyName(13, "cancel.png");
            this.imageList1.Images.SetKeyName(14, "add_group.png");
            this.imageList1.Images.SetKeyName(15, "add_user.png");
            this.imageList1.Images.SetKeyName(16, "agt_forum.png");
            this.imageList1.Images.SetKeyName(17, "agt_reload.png");
            this.imageList1.Images.SetKeyName(18, "Key.png");
            this.imageList1.Images.SetKeyName(19, "edit_group.png");
            // 
            // menuStrip2
            // 
            this.menuStrip2.AllowMerge = false;
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_MeterState,
            this.menu_MeterParameter,
            this.menu_Firmware});
            this.menuStrip2.Location = new System.Drawing.Point(0, 0);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Padding = new System.Windows.Forms.Padding(7, 3, 0, 3);
            this.menuStrip2.Size = new System.Drawing.Size(1191, 27);
            this.menuStrip2.TabIndex = 8;
            this.menuStrip2.Text = "menuStrip2";
            this.menuStrip2.Visible = false;
            // 
            // menu_MeterState
            // 
            this.menu_MeterState.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_ReadMeterInfo,
            this.menu_ReadEnergy,
            this.menu_ReadDemand,
            this.menu_ReadInstantaneousData,
            this.menu_ReadLoadProfile_MD,
            this.menu_ReadLoadProfile_Instant,
            this.menu_BillingData,
            this.menu_PowerGridEventData,
            this.menu_OtherEventData});
            this.menu_MeterState.Name = "menu_MeterState";
            this.menu_MeterState.Size = new System.Drawing.Size(68, 21);
            this.menu_MeterState.Tag = "0";
            this.menu_MeterState.Text = "电表状态";
            // 
            // menu_ReadMeterInfo
            // 
            this.menu_ReadMeterInfo.Name = "menu_ReadMeterInfo";
            this.menu_ReadMeterInfo.Size = new System.Drawing.Size(160, 22);
            this.menu_ReadMeterInfo.Tag = "ReadMeterInfo";
            this.menu_ReadMeterInfo.Text = "电表信息";
            // 
            // menu_ReadEnergy
            // 
            this.menu_ReadEnergy.Name = "menu_ReadEnergy";
            this.menu_ReadEnergy.Size = new System.Drawing.Size(160, 22);
            this.menu_ReadEnergy.Tag = "ReadEnergy";
            this.menu_ReadEnergy.Text = "电能量数据";
            // 
            // menu_ReadDemand
            // 
            this.menu_ReadDemand.Name = "menu_ReadDemand";
            this.menu_ReadDemand.Size = new System.Drawing.Size(160, 22);
            this.menu_ReadDemand.Tag = "ReadDemand";
            this.menu_ReadDemand.Text = "需量数据";
            // 
            // menu_ReadInstantaneousData
            // 
            this.menu_ReadInstantaneousData.Name = "menu_ReadInstantaneousData";
            this.menu_ReadInstantaneousData.Size = new System.Drawing.Size(160, 22);
            this.menu_ReadInstantaneousData.Tag = "ReadInstantaneousData";
            this.menu_ReadInstantaneousData.Text = "瞬时量数据";
            // 
            // menu_ReadLoadProfile_MD
            // 
            this.menu_ReadLoadProfile_MD.Name = "menu_ReadLoadProfile_MD";
            this.menu_ReadLoadProfile_MD.Size = new System.Drawing.Size(160, 22);
            this.menu_ReadLoadProfile_MD.Tag = "ReadLoadProfile_MD";
            this.menu_ReadLoadProfile_MD.Text = "读需量负荷曲线";
            // 
            // menu_ReadLoadProfile_Instant
            // 
            this.menu_ReadLoadProfile_Instant.Name = "menu_ReadLoadProfile_Instant";
            this.menu_ReadLoadProfile_Instant.Size = new System.Drawing.Size(160, 22);
            this.menu_ReadLoadProfile_Instant.Tag = "ReadLoadProfile_Instant";
            this.menu_ReadLoadProfile_Instant.Text = "读瞬时量曲线";
            // 
            // menu_BillingData
            // 
            this.menu_BillingData.Name = "menu_BillingData";
            this.menu_BillingData.Size = new System.Drawing.Size(160, 22);
            this.menu_BillingData.Tag = "BillingData";
            this.menu_BillingData.Text = "结算数据";
            // 
            // menu_PowerGridEventData
            // 
            this.menu_PowerGridEventData.Name = "menu_PowerGridEventData";
            this.menu_PowerGridEventData.Size = new System.Drawing.Size(160, 22);
            this.menu_PowerGridEventData.Tag = "PowerGridEventData";
            this.menu_PowerGridEventData.Text = "电网事件";
            // 
            // menu_OtherEventData
            // 
            this.menu_OtherEventData.Name = "menu_OtherEventData";
            this.menu_OtherEventData.Size = new System.Drawing.Size(160, 22);
            this.menu_OtherEventData.Tag = "OtherEventData";
            this.menu_OtherEventData.Text = "专项事件";
            // 
            // menu_MeterParameter
            // 
            this.menu_MeterParameter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_MeterPara,
            this.menu_BillingParameter,
            this.menu_DisplayConfig,
            this.menu_DisplayContent,
            this.menu_RTC,
            this.menu_RelayControl,
            this.menu_MDPara,
            this.menu_ProfileConfig_MD,
            this.menu_ProfileConfig_Instant,
            this.menu_TOU,
            this.menu_EventParameter,
            this.menu_ExFunction,
            this.menu_ClearData});
            this.menu_MeterParameter.Name = "menu_MeterParameter";
            this.menu_MeterParameter.Size = new System.Drawing.Size(68, 21);
            this.menu_MeterParameter.Text = "电表参数";
            // 
            // menu_MeterPara
            // 
            this.menu_MeterPara.Name = "menu_MeterPara";
            this.menu_MeterPara.Size = new System.Drawing.Size(172, 22);
            this.menu_MeterPara.Tag = "MeterPara";
            this.menu_MeterPara.Text = "基本参数";
            // 
            // menu_BillingParameter
            // 
            this.menu_BillingParameter.Name = "menu_BillingParameter";
            this.menu_BillingParameter.Size = new System.Drawing.Size(172, 22);
            this.menu_BillingParameter.Tag = "BillingParameter";
            this.menu_BillingParameter.Text = "结算配置";
            // 
            // menu_DisplayConfig
            // 
            this.menu_DisplayConfig.Name = "menu_DisplayConfig";
            this.menu_DisplayConfig.Size = new System.Drawing.Size(172, 22);
            this.menu_DisplayConfig.Tag = "DisplayConfig";
            this.menu_DisplayConfig.Text = "LCD显示";
            // 
            // menu_DisplayContent
            // 
            this.menu_DisplayContent.Name = "menu_DisplayContent";
            this.menu_DisplayContent.Size = new System.Drawing.Size(172, 22);
            this.menu_DisplayContent.Tag = "DisplayContent";
            this.menu_DisplayContent.Text = "LCD对象";
            // 
            // menu_RTC
            // 
            this.menu_RTC.Name = "menu_RTC";
            this.menu_RTC.Size = new System.Drawing.Size(172, 22);
            this.menu_RTC.Tag = "RTC";
            this.menu_RTC.Text = "RTC";
            // 
            // menu_RelayControl
            // 
            this.menu_RelayControl.Name = "menu_RelayControl";
            this.menu_RelayControl.Size = new System.Drawing.Size(172, 22);
            this.menu_RelayControl.Tag = "RelayControl";
            this.menu_RelayControl.Text = "Relay Control";
            // 
            // menu_MDPara
            // 
            this.menu_MDPara.Name = "menu_MDPara";
            this.menu_MDPara.Size = new System.Drawing.Size(172, 22);
            this.menu_MDPara.Tag = "MDPara";
            this.menu_MDPara.Text = "需量参数";
            // 
            // menu_ProfileConfig_MD
            // 
            this.menu_ProfileConfig_MD.Name = "menu_ProfileConfig_MD";
            this.menu_ProfileConfig_MD.Size = new System.Drawing.Size(172, 22);
            this.menu_ProfileConfig_MD.Tag = "ProfileConfig_MD";
            this.menu_ProfileConfig_MD.Text = "需量负荷曲线配置";
            // 
            // menu_ProfileConfig_Instant
            // 
            this.menu_ProfileConfig_Instant.Name = "menu_ProfileConfig_Instant";
            this.menu_ProfileConfig_Instant.Size = new System.Drawing.Size(172, 22);
            this.menu_ProfileConfig_Instant.Tag = "ProfileConfig_Instant";
            this.menu_ProfileConfig_Instant.Text = "瞬时量曲线配置";
            // 
            // menu_TOU
            // 
            this.menu_TOU.Name = "menu_TOU";
            this.menu_TOU.Size = new System.Drawing.Size(172, 22);
            this.menu_TOU.Tag = "TOU";
            this.menu_TOU.Text = "TOU";
            // 
            // menu_EventParameter
            // 
            this.menu_EventParameter.Name = "menu_EventParameter";
            this.menu_EventParameter.Size = new System.Drawing.Size(172, 22);
            this.menu_EventParameter.Tag = "EventParameter";
            this.menu_EventParameter.Text = "事件配置";
            // 
            // menu_ExFunction
            // 
            this.menu_ExFunction.Name = "menu_ExFunction";
            this.menu_ExFunction.Size = new System.Drawing.Size(172, 22);
            this.menu_ExFunction.Tag = "ExFunction";
            this.menu_ExFunction.Text = "其他参数";
            // 
            // menu_ClearData
            // 
            this.menu_ClearData.Name = "menu_ClearData";
            this.menu_ClearData.Size = new System.Drawing.Size(172, 22);
            this.menu_ClearData.Tag = "ClearData";
            this.menu_ClearData.Text = "总清";
            // 
            // menu_Firmware
            // 
            this.menu_Firmware.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_FirmwareUpgrate});
            this.menu_Firmware.Name = "menu_Firmware";
            this.menu_Firmware.Size = new System.Drawing.Size(68, 21);
            this.menu_Firmware.Text = "电表固件";
            // 
            // menu_FirmwareUpgrate
            // 
            this.menu_FirmwareUpgrate.Name = "menu_FirmwareUpgrate";
            this.menu_FirmwareUpgrate.Size = new System.Drawing.Size(124, 22);
            this.menu_FirmwareUpgrate.Tag = "FirmwareUpgrade";
            this.menu_FirmwareUpgrate.Text = "固件升级";
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "01.bmp");
            this.imageList2.Images.SetKeyName(1, "root.png");
            this.imageList2.Images.SetKeyName(2, "sub.png");
            this.imageList2.Images.SetKeyName(3, "redo.png");
            this.imageList2.Images.SetKeyName(4, "03.bmp");
            this.imageList2.Images.SetKeyName(5, "04.bmp");
            this.imageList2.Images.SetKeyName(6, "10.bmp");
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1191, 638);
            this.panel3.TabIndex = 13;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.splitContainer1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1191, 638);
            this.panel2.TabIndex = 13;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            this.splitContainer1.Panel1MinSize = 300;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1191, 638);
            this.splitContainer1.SplitterDistance = 300;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.LightYellow;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList2;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(296, 634);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.pnMain);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panel4);
            this.splitContainer2.Size = new System.Drawing.Size(890, 638);
            this.splitContainer2.SplitterDistance = 580;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 0;
            // 
            // pnMain
            // 
            this.pnMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMain.Location = new System.Drawing.Point(0, 0);
            this.pnMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnMain.Name = "pnMain";
            this.pnMain.Size = new System.Drawing.Size(576, 634);
            this.pnMain.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(305, 634);
            this.panel4.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer3.Panel1.Controls.Add(this.btnClear);
            this.splitContainer3.Panel1MinSize = 52;
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.richTextBox);
            this.splitContainer3.Size = new System.Drawing.Size(305, 634);
            this.splitContainer3.SplitterDistance = 56;
            this.splitContainer3.SplitterWidth = 5;
            this.splitContainer3.TabIndex = 0;
            // 
            // btnClear
            // 
            this.btnClear.Image = global::PRIRALIO.Properties.Resources.drop;
            this.btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClear.Location = new System.Drawing.Point(13, 11);
            this.btnClear.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(123, 34);
            this.btnClear.TabIndex = 0;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // richTextBox
            // 
            this.richTextBox.BackColor = System.Drawing.Color.LightYellow;
            this.richTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox.Location = new System.Drawing.Point(0, 0);
            this.richTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.Size = new System.Drawing.Size(305, 573);
            this.richTextBox.TabIndex = 1;
            this.richTextBox.Text = "";
            // 
            // Main_QuaviLin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1191, 638);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.menuStrip2);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "Main_QuaviLin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Main_Load);
            this.SizeChanged += new System.EventHandler(this.Main_QuaviLin_SizeChanged);
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ImageList imageList1;
        public System.Windows.Forms.MenuStrip menuStrip2;
        private System.Windows.Forms.ToolStripMenuItem menu_MeterState;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadMeterInfo;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadEnergy;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadDemand;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadInstantaneousData;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ToolStripMenuItem menu_MeterParameter;
        private System.Windows.Forms.ToolStripMenuItem menu_MeterPara;
        private System.Windows.Forms.ToolStripMenuItem menu_DisplayConfig;
        private System.Windows.Forms.ToolStripMenuItem menu_RTC;
        private System.Windows.Forms.ToolStripMenuItem menu_TOU;
        private System.Windows.Forms.ToolStripMenuItem menu_ExFunction;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel pnMain;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RichTextBox richTextBox;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadLoadProfile_MD;
        private System.Windows.Forms.ToolStripMenuItem menu_BillingData;
        private System.Windows.Forms.ToolStripMenuItem menu_PowerGridEventData;
        private System.Windows.Forms.ToolStripMenuItem menu_EventParameter;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.ToolStripMenuItem menu_DisplayContent;
        private System.Windows.Forms.ToolStripMenuItem menu_OtherEventData;
        private System.Windows.Forms.ToolStripMenuItem menu_ClearData;
        private System.Windows.Forms.ToolStripMenuItem menu_ProfileConfig_MD;
        private System.Windows.Forms.ToolStripMenuItem menu_BillingParameter;
        private System.Windows.Forms.ToolStripMenuItem menu_MDPara;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadLoadProfile_Instant;
        private System.Windows.Forms.ToolStripMenuItem menu_ProfileConfig_Instant;
        private System.Windows.Forms.ToolStripMenuItem menu_RelayControl;
        private System.Windows.Forms.ToolStripMenuItem menu_Firmware;
        private System.Windows.Forms.ToolStripMenuItem menu_FirmwareUpgrate;
    }
}
