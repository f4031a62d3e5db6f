namespace PRIRALIO.jallavik
{
    partial class Main_jallavik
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main_jallavik));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.pnMain = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.btnClear = new System.Windows.Forms.Button();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLoginOut = new System.Windows.Forms.ToolStripMenuItem();
            this.menuChangePwd = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOperatorManager = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRightManager = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuViewComLog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSetCom = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSetLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSetMeterCmd = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItems = new System.Windows.Forms.ToolStripMenuItem();
            this.menuReadItemsManagement = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWrittingItemsManagement = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCommunication = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDialg = new System.Windows.Forms.ToolStripMenuItem();
            this.menuReadMeterFree = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWriteMeterFree = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.menuReadMeterByItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWrittingMeterByItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTouConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.menuReadLoadCurve_DLMS = new System.Windows.Forms.ToolStripMenuItem();
            this.menuReadEvent_DLMS = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.menu_MeterState = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadMeterInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadEnergy = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadDemand = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_BillingData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadInstantaneousData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadLoadProfile_MD = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadLoadProfile_Instant = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_PowerGridEventData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_OtherEventData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MeterParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MeterPara = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_DisplayConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.tspDisplayItems = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_RTC = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MDPara = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_TOU = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_RelayControl = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ExFunction = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_BillingParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_DailyEnergyBillingData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ProfileConfig_MD = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ProfileConfig_Instant = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_EventParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_EventAlarmSwitch = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_FirmwareUpgrate = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ClearData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.btnSetCOM = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.btnExit = new System.Windows.Forms.ToolBarButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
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
            this.menuStrip1.SuspendLayout();
            this.menuStrip2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.LightYellow;
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.ImageList = this.imageList2;
            this.treeView1.Name = "treeView1";
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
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
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.pnMain);
            this.splitContainer2.Panel2.Controls.Add(this.panel4);
            // 
            // pnMain
            // 
            resources.ApplyResources(this.pnMain, "pnMain");
            this.pnMain.Name = "pnMain";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer3);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // splitContainer3
            // 
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer3.Panel1.Controls.Add(this.btnClear);
            this.splitContainer3.Panel2.Controls.Add(this.richTextBox);
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Image = global::PRIRALIO.Properties.Resources.drop;
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // richTextBox
            // 
            this.richTextBox.BackColor = System.Drawing.Color.LightYellow;
            resources.ApplyResources(this.richTextBox, "richTextBox");
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            // 
            // menuStrip1
            // 
            this.menuStrip1.AllowMerge = false;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSystem,
            this.menuSetting,
            this.menuItems,
            this.menuCommunication,
            this.menuAbout});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // menuSystem
            // 
            this.menuSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuLogin,
            this.menuLoginOut,
            this.menuChangePwd,
            this.menuOperatorManager,
            this.menuRightManager,
            this.toolStripMenuItem3,
            this.menuViewComLog,
            this.menuExit});
            this.menuSystem.Name = "menuSystem";
            resources.ApplyResources(this.menuSystem, "menuSystem");
            this.menuSystem.Tag = "0";
            // 
            // menuLogin
            // 
            this.menuLogin.Name = "menuLogin";
            resources.ApplyResources(this.menuLogin, "menuLogin");
            this.menuLogin.Tag = "0";
            this.menuLogin.Click += new System.EventHandler(this.menuLogin_Click);
            // 
            // menuLoginOut
            // 
            this.menuLoginOut.Name = "menuLoginOut";
            resources.ApplyResources(this.menuLoginOut, "menuLoginOut");
            this.menuLoginOut.Tag = "0";
            this.menuLoginOut.Click += new System.EventHandler(this.menuLoginOut_Click);
            // 
            // menuChangePwd
            // 
            this.menuChangePwd.Name = "menuChangePwd";
            resources.ApplyResources(this.menuChangePwd, "menuChangePwd");
            this.menuChangePwd.Tag = "1";
            this.menuChangePwd.Click += new System.EventHandler(this.menuChangePwd_Click);
            // 
            // menuOperatorManager
            // 
            this.menuOperatorManager.Name = "menuOperatorManager";
            resources.ApplyResources(this.menuOperatorManager, "menuOperatorManager");
            this.menuOperatorManager.Tag = "2";
            this.menuOperatorManager.Click += new System.EventHandler(this.menuOperatorManager_Click);
            // 
            // menuRightManager
            // 
            this.menuRightManager.Name = "menuRightManager";
            resources.ApplyResources(this.menuRightManager, "menuRightManager");
            this.menuRightManager.Tag = "0";
            this.menuRightManager.Click += new System.EventHandler(this.menuRightManager_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // menuViewComLog
            // 
            this.menuViewComLog.Name = "menuViewComLog";
            resources.ApplyResources(this.menuViewComLog, "menuViewComLog");
            this.menuViewComLog.Tag = "1";
            this.menuViewComLog.Click += new System.EventHandler(this.menuViewComLog_Click);
            // 
            // menuExit
            // 
            this.menuExit.Name = "menuExit";
            resources.ApplyResources(this.menuExit, "menuExit");
            this.menuExit.Tag = "0";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuSetting
            // 
            this.menuSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSetCom,
            this.menuSetLanguage,
            this.menuSetMeterCmd});
            this.menuSetting.Name = "menuSetting";
            resources.ApplyResources(this.menuSetting, "menuSetting");
            this.menuSetting.Tag = "0";
            // 
            // menuSetCom
            // 
            this.menuSetCom.Name = "menuSetCom";
            resources.ApplyResources(this.menuSetCom, "menuSetCom");
            this.menuSetCom.Tag = "1";
            this.menuSetCom.Click += new System.EventHandler(this.menuSetCom_Click);
            // 
            // menuSetLanguage
            // 
            this.menuSetLanguage.Name = "menuSetLanguage";
            resources.ApplyResources(this.menuSetLanguage, "menuSetLanguage");
            this.menuSetLanguage.Tag = "1";
            this.menuSetLanguage.Click += new System.EventHandler(this.menuSetLanguage_Click);
            // 
            // menuSetMeterCmd
            // 
            this.menuSetMeterCmd.Name = "menuSetMeterCmd";
            resources.ApplyResources(this.menuSetMeterCmd, "menuSetMeterCmd");
            this.menuSetMeterCmd.Tag = "SuperAdmin";
            this.menuSetMeterCmd.Click += new System.EventHandler(this.menuSetMeterCmd_Click);
            // 
            // menuItems
            // 
            this.menuItems.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuReadItemsManagement,
            this.menuWrittingItemsManagement});
            this.menuItems.Name = "menuItems";
            resources.ApplyResources(this.menuItems, "menuItems");
            this.menuItems.Tag = "0";
            // 
            // menuReadItemsManagement
            // 
            this.menuReadItemsManagement.Name = "menuReadItemsManagement";
            resources.ApplyResources(this.menuReadItemsManagement, "menuReadItemsManagement");
            this.menuReadItemsManagement.Tag = "2";
            this.menuReadItemsManagement.Click += new System.EventHandler(this.menuReadItemsManagement_Click);
            // 
            // menuWrittingItemsManagement
            // 
            this.menuWrittingItemsManagement.Name = "menuWrittingItemsManagement";
            resources.ApplyResources(this.menuWrittingItemsManagement, "menuWrittingItemsManagement");
            this.menuWrittingItemsManagement.Tag = "2";
            this.menuWrittingItemsManagement.Click += new System.EventHandler(this.menuWrittingItemsManagement_Click);
            // 
            // menuCommunication
            // 
            this.menuCommunication.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDialg,
            this.menuReadMeterFree,
            this.menuWriteMeterFree,
            this.toolStripMenuItem8,
            this.menuReadMeterByItem,
            this.menuWrittingMeterByItem,
            this.toolStripMenuItem9,
            this.menuTouConfig,
            this.menuReadLoadCurve_DLMS,
            this.menuReadEvent_DLMS});
            this.menuCommunication.Name = "menuCommunication";
            resources.ApplyResources(this.menuCommunication, "menuCommunication");
            this.menuCommunication.Tag = "0";
            // 
            // menuDialg
            // 
            this.menuDialg.Name = "menuDialg";
            resources.ApplyResources(this.menuDialg, "menuDialg");
            this.menuDialg.Tag = "1";
            this.menuDialg.Click += new System.EventHandler(this.menuDialg_Click);
            // 
            // menuReadMeterFree
            // 
            this.menuReadMeterFree.Name = "menuReadMeterFree";
            resources.ApplyResources(this.menuReadMeterFree, "menuReadMeterFree");
            this.menuReadMeterFree.Tag = "1";
            this.menuReadMeterFree.Click += new System.EventHandler(this.menuReadMeterFree_Click);
            // 
            // menuWriteMeterFree
            // 
            this.menuWriteMeterFree.Name = "menuWriteMeterFree";
            resources.ApplyResources(this.menuWriteMeterFree, "menuWriteMeterFree");
            this.menuWriteMeterFree.Tag = "2";
            this.menuWriteMeterFree.Click += new System.EventHandler(this.menuWriteMeterFree_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            // 
            // menuReadMeterByItem
            // 
            this.menuReadMeterByItem.Name = "menuReadMeterByItem";
            resources.ApplyResources(this.menuReadMeterByItem, "menuReadMeterByItem");
            this.menuReadMeterByItem.Tag = "1";
            this.menuReadMeterByItem.Click += new System.EventHandler(this.menuReadMeterByItem_Click);
            // 
            // menuWrittingMeterByItem
            // 
            this.menuWrittingMeterByItem.Name = "menuWrittingMeterByItem";
            resources.ApplyResources(this.menuWrittingMeterByItem, "menuWrittingMeterByItem");
            this.menuWrittingMeterByItem.Tag = "2";
            this.menuWrittingMeterByItem.Click += new System.EventHandler(this.menuWrittingMeterByItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            // 
            // menuTouConfig
            // 
            this.menuTouConfig.Name = "menuTouConfig";
            resources.ApplyResources(this.menuTouConfig, "menuTouConfig");
            this.menuTouConfig.Tag = "1";
            this.menuTouConfig.Click += new System.EventHandler(this.menuTouConfig_Click);
            // 
            // menuReadLoadCurve_DLMS
            // 
            this.menuReadLoadCurve_DLMS.Name = "menuReadLoadCurve_DLMS";
            resources.ApplyResources(this.menuReadLoadCurve_DLMS, "menuReadLoadCurve_DLMS");
            this.menuReadLoadCurve_DLMS.Tag = "1";
            this.menuReadLoadCurve_DLMS.Click += new System.EventHandler(this.menuReadLoadCurve_DLMS_Click);
            // 
            // menuReadEvent_DLMS
            // 
            this.menuReadEvent_DLMS.Name = "menuReadEvent_DLMS";
            resources.ApplyResources(this.menuReadEvent_DLMS, "menuReadEvent_DLMS");
            this.menuReadEvent_DLMS.Tag = "1";
            this.menuReadEvent_DLMS.Click += new System.EventHandler(this.menuReadEvent_DLMS_Click);
            // 
            // menuAbout
            // 
            this.menuAbout.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem10});
            this.menuAbout.Name = "menuAbout";
            resources.ApplyResources(this.menuAbout, "menuAbout");
            this.menuAbout.Tag = "0";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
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
            // 
            // menuStrip2
            // 
            this.menuStrip2.AllowMerge = false;
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_MeterState,
            this.menu_MeterParameter});
            resources.ApplyResources(this.menuStrip2, "menuStrip2");
            this.menuStrip2.Name = "menuStrip2";
            // 
            // menu_MeterState
            // 
            this.menu_MeterState.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_ReadMeterInfo,
            this.menu_ReadEnergy,
            this.menu_ReadDemand,
            this.menu_BillingData,
            this.menu_ReadInstantaneousData,
            this.menu_ReadLoadProfile_MD,
            this.menu_ReadLoadProfile_Instant,
            this.menu_PowerGridEventData,
            this.menu_OtherEventData});
            this.menu_MeterState.Name = "menu_MeterState";
            resources.ApplyResources(this.menu_MeterState, "menu_MeterState");
            this.menu_MeterState.Tag = "0";
            // 
            // menu_ReadMeterInfo
            // 
            this.menu_ReadMeterInfo.Name = "menu_ReadMeterInfo";
            resources.ApplyResources(this.menu_ReadMeterInfo, "menu_ReadMeterInfo");
            this.menu_ReadMeterInfo.Tag = "ReadMeterInfo";
            this.menu_ReadMeterInfo.Click += new System.EventHandler(this.menu_ReadMeterInfo_Click);
            // 
            // menu_ReadEnergy
            // 
            this.menu_ReadEnergy.Name = "menu_ReadEnergy";
            resources.ApplyResources(this.menu_ReadEnergy, "menu_ReadEnergy");
            this.menu_ReadEnergy.Tag = "ReadEnergy";
            this.menu_ReadEnergy.Click += new System.EventHandler(this.menu_ReadEnergy_Click);
            // 
            // menu_ReadDemand
            // 
            this.menu_ReadDemand.Name = "menu_ReadDemand";
            resources.ApplyResources(this.menu_ReadDemand, "menu_ReadDemand");
            this.menu_ReadDemand.Tag = "ReadDemand";
            this.menu_ReadDemand.Click += new System.EventHandler(this.menu_ReadDemand_Click);
            // 
            // menu_BillingData
            // 
            this.menu_BillingData.Name = "menu_BillingData";
            resources.ApplyResources(this.menu_BillingData, "menu_BillingData");
            this.menu_BillingData.Tag = "BillingData";
            // 
            // menu_ReadInstantaneousData
            // 
            this.menu_ReadInstantaneousData.Name = "menu_ReadInstantaneousData";
            resources.ApplyResources(this.menu_ReadInstantaneousData, "menu_ReadInstantaneousData");
            this.menu_ReadInstantaneousData.Tag = "ReadInstantaneousData";
            // 
            // menu_ReadLoadProfile_MD
            // 
            this.menu_ReadLoadProfile_MD.Name = "menu_ReadLoadProfile_MD";
            resources.ApplyResources(this.menu_ReadLoadProfile_MD, "menu_ReadLoadProfile_MD");
            this.menu_ReadLoadProfile_MD.Tag = "ReadLoadProfile_MD";
            // 
            // menu_ReadLoadProfile_Instant
            // 
            resources.ApplyResources(this.menu_ReadLoadProfile_Instant, "menu_ReadLoadProfile_Instant");
            this.menu_ReadLoadProfile_Instant.Name = "menu_ReadLoadProfile_Instant";
            this.menu_ReadLoadProfile_Instant.Tag = "ReadLoadProfile_Instant";
            // 
            // menu_PowerGridEventData
            // 
            this.menu_PowerGridEventData.Name = "menu_PowerGridEventData";
            resources.ApplyResources(this.menu_PowerGridEventData, "menu_PowerGridEventData");
            this.menu_PowerGridEventData.Tag = "PowerGridEventData";
            // 
            // menu_OtherEventData
            // 
            resources.ApplyResources(this.menu_OtherEventData, "menu_OtherEventData");
            this.menu_OtherEventData.Name = "menu_OtherEventData";
            this.menu_OtherEventData.Tag = "OtherEventData";
            // 
            // menu_MeterParameter
            // 
            this.menu_MeterParameter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_MeterPara,
            this.menu_DisplayConfig,
            this.tspDisplayItems,
            this.menu_RTC,
            this.menu_MDPara,
            this.menu_TOU,
            this.menu_RelayControl,
            this.menu_ExFunction,
            this.menu_BillingParameter,
            this.menu_DailyEnergyBillingData,
            this.menu_ProfileConfig_MD,
            this.menu_ProfileConfig_Instant,
            this.menu_EventParameter,
            this.menu_EventAlarmSwitch,
            this.menu_FirmwareUpgrate,
            this.menu_ClearData});
            this.menu_MeterParameter.Name = "menu_MeterParameter";
            resources.ApplyResources(this.menu_MeterParameter, "menu_MeterParameter");
            // 
            // menu_MeterPara
            // 
            this.menu_MeterPara.Name = "menu_MeterPara";
            resources.ApplyResources(this.menu_MeterPara, "menu_MeterPara");
            this.menu_MeterPara.Tag = "MeterPara";
            this.menu_MeterPara.Click += new System.EventHandler(this.menu_MeterPara_Click);
            // 
            // menu_DisplayConfig
            // 
            this.menu_DisplayConfig.Name = "menu_DisplayConfig";
            resources.ApplyResources(this.menu_DisplayConfig, "menu_DisplayConfig");
            this.menu_DisplayConfig.Tag = "DisplayConfig";
            this.menu_DisplayConfig.Click += new System.EventHandler(this.menu_DisplayConfig_Click);
            // 
            // tspDisplayItems
            // 
            this.tspDisplayItems.Name = "tspDisplayItems";
            resources.ApplyResources(this.tspDisplayItems, "tspDisplayItems");
            this.tspDisplayItems.Tag = "DisplayItemsConfig";
            // 
            // menu_RTC
            // 
            this.menu_RTC.Name = "menu_RTC";
            resources.ApplyResources(this.menu_RTC, "menu_RTC");
            this.menu_RTC.Tag = "RTC";
            // 
            // menu_MDPara
            // 
            this.menu_MDPara.Name = "menu_MDPara";
            resources.ApplyResources(this.menu_MDPara, "menu_MDPara");
            this.menu_MDPara.Tag = "MDPara";
            // 
            // menu_TOU
            // 
            this.menu_TOU.Name = "menu_TOU";
            resources.ApplyResources(this.menu_TOU, "menu_TOU");
            this.menu_TOU.Tag = "TOU";
            // 
            // menu_RelayControl
            // 
            this.menu_RelayControl.Name = "menu_RelayControl";
            resources.ApplyResources(this.menu_RelayControl, "menu_RelayControl");
            this.menu_RelayControl.Tag = "RelayControl";
            // 
            // menu_ExFunction
            // 
            this.menu_ExFunction.Name = "menu_ExFunction";
            resources.ApplyResources(this.menu_ExFunction, "menu_ExFunction");
            this.menu_ExFunction.Tag = "ExFunction";
            // 
            // menu_BillingParameter
            // 
            this.menu_BillingParameter.Name = "menu_BillingParameter";
            resources.ApplyResources(this.menu_BillingParameter, "menu_BillingParameter");
            this.menu_BillingParameter.Tag = "BillingParameter";
            // 
            // menu_DailyEnergyBillingData
            // 
            this.menu_DailyEnergyBillingData.Name = "menu_DailyEnergyBillingData";
            resources.ApplyResources(this.menu_DailyEnergyBillingData, "menu_DailyEnergyBillingData");
            this.menu_DailyEnergyBillingData.Tag = "BillingConfig_EnergyDaily";
            // 
            // menu_ProfileConfig_MD
            // 
            this.menu_ProfileConfig_MD.Name = "menu_ProfileConfig_MD";
            resources.ApplyResources(this.menu_ProfileConfig_MD, "menu_ProfileConfig_MD");
            this.menu_ProfileConfig_MD.Tag = "ProfileConfig_MD";
            // 
            // menu_ProfileConfig_Instant
            // 
            resources.ApplyResources(this.menu_ProfileConfig_Instant, "menu_ProfileConfig_Instant");
            this.menu_ProfileConfig_Instant.Name = "menu_ProfileConfig_Instant";
            this.menu_ProfileConfig_Instant.Tag = "ProfileConfig_Instant";
            // 
            // menu_EventParameter
            // 
            this.menu_EventParameter.Name = "menu_EventParameter";
            resources.ApplyResources(this.menu_EventParameter, "menu_EventParameter");
            this.menu_EventParameter.Tag = "EventParameter";
            // 
            // menu_EventAlarmSwitch
            // 
            this.menu_EventAlarmSwitch.Name = "menu_EventAlarmSwitch";
            resources.ApplyResources(this.menu_EventAlarmSwitch, "menu_EventAlarmSwitch");
            this.menu_EventAlarmSwitch.Tag = "EventAlarmSwitch";
            // 
            // menu_FirmwareUpgrate
            // 
            this.menu_FirmwareUpgrate.Name = "menu_FirmwareUpgrate";
            resources.ApplyResources(this.menu_FirmwareUpgrate, "menu_FirmwareUpgrate");
            this.menu_FirmwareUpgrate.Tag = "FirmwareUpgrade";
            // 
            // menu_ClearData
            // 
            this.menu_ClearData.Name = "menu_ClearData";
            resources.ApplyResources(this.menu_ClearData, "menu_ClearData");
            this.menu_ClearData.Tag = "ClearData";
            // 
            // toolBar1
            // 
            this.toolBar1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.btnSetCOM,
            this.toolBarButton1,
            this.btnExit});
            resources.ApplyResources(this.toolBar1, "toolBar1");
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // btnSetCOM
            // 
            resources.ApplyResources(this.btnSetCOM, "btnSetCOM");
            this.btnSetCOM.Name = "btnSetCOM";
            this.btnSetCOM.Tag = "menuSetCom";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Name = "toolBarButton1";
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Tag = "btnExit";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel2);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // Main_jallavik
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.menuStrip2);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Main_jallavik";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Main_Load);
            this.SizeChanged += new System.EventHandler(this.Main_jallavik_SizeChanged);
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
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem menuSystem;
        private System.Windows.Forms.ToolStripMenuItem menuLogin;
        private System.Windows.Forms.ToolStripMenuItem menuLoginOut;
        private System.Windows.Forms.ToolStripMenuItem menuChangePwd;
        private System.Windows.Forms.ToolStripMenuItem menuOperatorManager;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem menuExit;
        private System.Windows.Forms.ToolStripMenuItem menuSetting;
        private System.Windows.Forms.ToolStripMenuItem menuSetCom;
        private System.Windows.Forms.ToolStripMenuItem menuSetLanguage;
        private System.Windows.Forms.ToolStripMenuItem menuSetMeterCmd;
        private System.Windows.Forms.ToolStripMenuItem menuItems;
        private System.Windows.Forms.ToolStripMenuItem menuReadItemsManagement;
        private System.Windows.Forms.ToolStripMenuItem menuWrittingItemsManagement;
        private System.Windows.Forms.ToolStripMenuItem menuCommunication;
        private System.Windows.Forms.ToolStripMenuItem menuViewComLog;
        private System.Windows.Forms.ToolStripMenuItem menuReadMeterFree;
        private System.Windows.Forms.ToolStripMenuItem menuWriteMeterFree;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem menuReadMeterByItem;
        private System.Windows.Forms.ToolStripMenuItem menuWrittingMeterByItem;
        private System.Windows.Forms.ToolStripMenuItem menuAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem menuReadLoadCurve_DLMS;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem menuReadEvent_DLMS;
        private System.Windows.Forms.ToolStripMenuItem menuDialg;
        private System.Windows.Forms.ToolStripMenuItem menuRightManager;
        public System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuTouConfig;
        public System.Windows.Forms.MenuStrip menuStrip2;
        private System.Windows.Forms.ToolStripMenuItem menu_MeterState;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadMeterInfo;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadEnergy;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadDemand;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadInstantaneousData;
        private System.Windows.Forms.ToolBar toolBar1;
        private System.Windows.Forms.ToolBarButton btnSetCOM;
        private System.Windows.Forms.ToolBarButton btnExit;
        private System.Windows.Forms.ToolStripMenuItem menu_MeterParameter;
        private System.Windows.Forms.ToolStripMenuItem menu_MeterPara;
        private System.Windows.Forms.ToolStripMenuItem menu_DisplayConfig;
        private System.Windows.Forms.ToolStripMenuItem menu_RTC;
        private System.Windows.Forms.ToolStripMenuItem menu_MDPara;
        private System.Windows.Forms.ToolStripMenuItem menu_TOU;
        private System.Windows.Forms.ToolStripMenuItem menu_ExFunction;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel pnMain;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ToolStripMenuItem menu_BillingData;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadLoadProfile_MD;
        private System.Windows.Forms.ToolStripMenuItem menu_PowerGridEventData;
        private System.Windows.Forms.ToolStripMenuItem menu_OtherEventData;
        private System.Windows.Forms.ToolStripMenuItem menu_BillingParameter;
        private System.Windows.Forms.ToolStripMenuItem menu_ProfileConfig_MD;
        private System.Windows.Forms.ToolStripMenuItem menu_EventParameter;
        private System.Windows.Forms.ToolStripMenuItem menu_ClearData;
        private System.Windows.Forms.ToolStripMenuItem tspDisplayItems;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.RichTextBox richTextBox;
        private System.Windows.Forms.ToolStripMenuItem menu_FirmwareUpgrate;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadLoadProfile_Instant;
        private System.Windows.Forms.ToolStripMenuItem menu_ProfileConfig_Instant;
        private System.Windows.Forms.ToolStripMenuItem menu_RelayControl;
        private System.Windows.Forms.ToolStripMenuItem menu_EventAlarmSwitch;
        private System.Windows.Forms.ToolStripMenuItem menu_DailyEnergyBillingData;
    }
}
