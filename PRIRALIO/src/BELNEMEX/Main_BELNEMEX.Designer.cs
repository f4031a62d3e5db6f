namespace PRIRALIO.BELNEMEX
{
    partial class Main_BELNEMEX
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main_BELNEMEX));
            this.menu_loadProfileConfig = new System.Windows.Forms.ToolStripMenuItem();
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
            this.currentEnergyDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_readHistoryEnergyData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadInstantaneousData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MaxDemand = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadHisEnergy = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadEnergy = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadBillingDemand = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_LoadProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_DailyProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_billingData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_NormalEventData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MeterParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MeterPara = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_RTC = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_DisplayConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_DisplayContent = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_TOU = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ProfileConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_dailyProfileConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_BillingParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MDPara = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_eventParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ClearData = new System.Windows.Forms.ToolStripMenuItem();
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
            this.btnExit = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.btnSetCOM = new System.Windows.Forms.ToolBarButton();
            this.tbChangeMeter = new System.Windows.Forms.ToolBarButton();
            this.tbRole = new System.Windows.Forms.ToolBarButton();
            this.tbUser = new System.Windows.Forms.ToolBarButton();
            this.tbPassword = new System.Windows.Forms.ToolBarButton();
            this.tbSwitchUser = new System.Windows.Forms.ToolBarButton();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.menuStrip1.SuspendLayout();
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
            // menu_loadProfileConfig
            // 
            this.menu_loadProfileConfig.Name = "menu_loadProfileConfig";
            this.menu_loadProfileConfig.Size = new System.Drawing.Size(188, 22);
            this.menu_loadProfileConfig.Tag = "ReadLoadProfileConfig";
            this.menu_loadProfileConfig.Text = "Load Profile Config";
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
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(1344, 25);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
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
            this.menuSystem.Size = new System.Drawing.Size(44, 21);
            this.menuSystem.Tag = "0";
            this.menuSystem.Text = "系统";
            // 
            // menuLogin
            // 
            this.menuLogin.Name = "menuLogin";
            this.menuLogin.Size = new System.Drawing.Size(148, 22);
            this.menuLogin.Tag = "0";
            this.menuLogin.Text = "登录";
            this.menuLogin.Click += new System.EventHandler(this.menuLogin_Click);
            // 
            // menuLoginOut
            // 
            this.menuLoginOut.Name = "menuLoginOut";
            this.menuLoginOut.Size = new System.Drawing.Size(148, 22);
            this.menuLoginOut.Tag = "0";
            this.menuLoginOut.Text = "注销";
            this.menuLoginOut.Visible = false;
            this.menuLoginOut.Click += new System.EventHandler(this.menuLoginOut_Click);
            // 
            // menuChangePwd
            // 
            this.menuChangePwd.Name = "menuChangePwd";
            this.menuChangePwd.Size = new System.Drawing.Size(148, 22);
            this.menuChangePwd.Tag = "1";
            this.menuChangePwd.Text = "修改密码";
            this.menuChangePwd.Click += new System.EventHandler(this.menuChangePwd_Click);
            // 
            // menuOperatorManager
            // 
            this.menuOperatorManager.Name = "menuOperatorManager";
            this.menuOperatorManager.Size = new System.Drawing.Size(148, 22);
            this.menuOperatorManager.Tag = "2";
            this.menuOperatorManager.Text = "操作员管理";
            this.menuOperatorManager.Click += new System.EventHandler(this.menuOperatorManager_Click);
            // 
            // menuRightManager
            // 
            this.menuRightManager.Name = "menuRightManager";
            this.menuRightManager.Size = new System.Drawing.Size(148, 22);
            this.menuRightManager.Tag = "0";
            this.menuRightManager.Text = "权限管理";
            this.menuRightManager.Click += new System.EventHandler(this.menuRightManager_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(145, 6);
            // 
            // menuViewComLog
            // 
            this.menuViewComLog.Name = "menuViewComLog";
            this.menuViewComLog.Size = new System.Drawing.Size(148, 22);
            this.menuViewComLog.Tag = "1";
            this.menuViewComLog.Text = "查看通信日志";
            this.menuViewComLog.Visible = false;
            this.menuViewComLog.Click += new System.EventHandler(this.menuViewComLog_Click);
            // 
            // menuExit
            // 
            this.menuExit.Name = "menuExit";
            this.menuExit.Size = new System.Drawing.Size(148, 22);
            this.menuExit.Tag = "0";
            this.menuExit.Text = "退出";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuSetting
            // 
            this.menuSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSetCom,
            this.menuSetLanguage,
            this.menuSetMeterCmd});
            this.menuSetting.Name = "menuSetting";
            this.menuSetting.Size = new System.Drawing.Size(44, 21);
            this.menuSetting.Tag = "0";
            this.menuSetting.Text = "设置";
            // 
            // menuSetCom
            // 
            this.menuSetCom.Name = "menuSetCom";
            this.menuSetCom.Size = new System.Drawing.Size(148, 22);
            this.menuSetCom.Tag = "1";
            this.menuSetCom.Text = "通信端口";
            this.menuSetCom.Click += new System.EventHandler(this.menuSetCom_Click);
            // 
            // menuSetLanguage
            // 
            this.menuSetLanguage.Name = "menuSetLanguage";
            this.menuSetLanguage.Size = new System.Drawing.Size(148, 22);
            this.menuSetLanguage.Tag = "1";
            this.menuSetLanguage.Text = "软件语言";
            this.menuSetLanguage.Click += new System.EventHandler(this.menuSetLanguage_Click);
            // 
            // menuSetMeterCmd
            // 
            this.menuSetMeterCmd.Name = "menuSetMeterCmd";
            this.menuSetMeterCmd.Size = new System.Drawing.Size(148, 22);
            this.menuSetMeterCmd.Tag = "SuperAdmin";
            this.menuSetMeterCmd.Text = "表计命令配置";
            this.menuSetMeterCmd.Visible = false;
            this.menuSetMeterCmd.Click += new System.EventHandler(this.menuSetMeterCmd_Click);
            // 
            // menuItems
            // 
            this.menuItems.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuReadItemsManagement,
            this.menuWrittingItemsManagement});
            this.menuItems.Name = "menuItems";
            this.menuItems.Size = new System.Drawing.Size(44, 21);
            this.menuItems.Tag = "0";
            this.menuItems.Text = "方案";
            this.menuItems.Visible = false;
            // 
            // menuReadItemsManagement
            // 
            this.menuReadItemsManagement.Name = "menuReadItemsManagement";
            this.menuReadItemsManagement.Size = new System.Drawing.Size(148, 22);
            this.menuReadItemsManagement.Tag = "2";
            this.menuReadItemsManagement.Text = "抄表方案管理";
            this.menuReadItemsManagement.Click += new System.EventHandler(this.menuReadItemsManagement_Click);
            // 
            // menuWrittingItemsManagement
            // 
            this.menuWrittingItemsManagement.Name = "menuWrittingItemsManagement";
            this.menuWrittingItemsManagement.Size = new System.Drawing.Size(148, 22);
            this.menuWrittingItemsManagement.Tag = "2";
            this.menuWrittingItemsManagement.Text = "编程方案管理";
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
            this.menuCommunication.Size = new System.Drawing.Size(44, 21);
            this.menuCommunication.Tag = "0";
            this.menuCommunication.Text = "通信";
            this.menuCommunication.Visible = false;
            // 
            // menuDialg
            // 
            this.menuDialg.Name = "menuDialg";
            this.menuDialg.Size = new System.Drawing.Size(144, 22);
            this.menuDialg.Tag = "1";
            this.menuDialg.Text = "电话拨号";
            this.menuDialg.Click += new System.EventHandler(this.menuDialg_Click);
            // 
            // menuReadMeterFree
            // 
            this.menuReadMeterFree.Name = "menuReadMeterFree";
            this.menuReadMeterFree.Size = new System.Drawing.Size(144, 22);
            this.menuReadMeterFree.Tag = "1";
            this.menuReadMeterFree.Text = "自由抄表";
            this.menuReadMeterFree.Click += new System.EventHandler(this.menuReadMeterFree_Click);
            // 
            // menuWriteMeterFree
            // 
            this.menuWriteMeterFree.Name = "menuWriteMeterFree";
            this.menuWriteMeterFree.Size = new System.Drawing.Size(144, 22);
            this.menuWriteMeterFree.Tag = "2";
            this.menuWriteMeterFree.Text = "自由编程";
            this.menuWriteMeterFree.Click += new System.EventHandler(this.menuWriteMeterFree_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(141, 6);
            // 
            // menuReadMeterByItem
            // 
            this.menuReadMeterByItem.Name = "menuReadMeterByItem";
            this.menuReadMeterByItem.Size = new System.Drawing.Size(144, 22);
            this.menuReadMeterByItem.Tag = "1";
            this.menuReadMeterByItem.Text = "方案抄表";
            this.menuReadMeterByItem.Click += new System.EventHandler(this.menuReadMeterByItem_Click);
            // 
            // menuWrittingMeterByItem
            // 
            this.menuWrittingMeterByItem.Name = "menuWrittingMeterByItem";
            this.menuWrittingMeterByItem.Size = new System.Drawing.Size(144, 22);
            this.menuWrittingMeterByItem.Tag = "2";
            this.menuWrittingMeterByItem.Text = "方案编程";
            this.menuWrittingMeterByItem.Click += new System.EventHandler(this.menuWrittingMeterByItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(141, 6);
            // 
            // menuTouConfig
            // 
            this.menuTouConfig.Name = "menuTouConfig";
            this.menuTouConfig.Size = new System.Drawing.Size(144, 22);
            this.menuTouConfig.Tag = "1";
            this.menuTouConfig.Text = "TOU Config";
            this.menuTouConfig.Click += new System.EventHandler(this.menuTouConfig_Click);
            // 
            // menuReadLoadCurve_DLMS
            // 
            this.menuReadLoadCurve_DLMS.Name = "menuReadLoadCurve_DLMS";
            this.menuReadLoadCurve_DLMS.Size = new System.Drawing.Size(144, 22);
            this.menuReadLoadCurve_DLMS.Tag = "1";
            this.menuReadLoadCurve_DLMS.Text = "负荷曲线";
            this.menuReadLoadCurve_DLMS.Click += new System.EventHandler(this.menuReadLoadCurve_DLMS_Click);
            // 
            // menuReadEvent_DLMS
            // 
            this.menuReadEvent_DLMS.Name = "menuReadEvent_DLMS";
            this.menuReadEvent_DLMS.Size = new System.Drawing.Size(144, 22);
            this.menuReadEvent_DLMS.Tag = "1";
            this.menuReadEvent_DLMS.Text = "读事件记录";
            this.menuReadEvent_DLMS.Click += new System.EventHandler(this.menuReadEvent_DLMS_Click);
            // 
            // menuAbout
            // 
            this.menuAbout.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem10});
            this.menuAbout.Name = "menuAbout";
            this.menuAbout.Size = new System.Drawing.Size(44, 21);
            this.menuAbout.Tag = "0";
            this.menuAbout.Text = "关于";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(57, 6);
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
            this.menu_MeterParameter});
            this.menuStrip2.Location = new System.Drawing.Point(0, 0);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip2.Size = new System.Drawing.Size(1344, 25);
            this.menuStrip2.TabIndex = 8;
            this.menuStrip2.Text = "menuStrip2";
            this.menuStrip2.Visible = false;
            // 
            // menu_MeterState
            // 
            this.menu_MeterState.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_ReadMeterInfo,
            this.currentEnergyDataToolStripMenuItem,
            this.menu_readHistoryEnergyData,
            this.menu_ReadInstantaneousData,
            this.menu_MaxDemand,
            this.menu_ReadHisEnergy,
            this.menu_ReadEnergy,
            this.menu_ReadBillingDemand,
            this.menu_LoadProfile,
            this.menu_DailyProfile,
            this.menu_billingData,
            this.menu_NormalEventData});
            this.menu_MeterState.Name = "menu_MeterState";
            this.menu_MeterState.Size = new System.Drawing.Size(68, 21);
            this.menu_MeterState.Tag = "0";
            this.menu_MeterState.Text = "电表状态";
            // 
            // menu_ReadMeterInfo
            // 
            this.menu_ReadMeterInfo.Name = "menu_ReadMeterInfo";
            this.menu_ReadMeterInfo.Size = new System.Drawing.Size(231, 22);
            this.menu_ReadMeterInfo.Tag = "ReadMeterInfo";
            this.menu_ReadMeterInfo.Text = "电表信息";
            this.menu_ReadMeterInfo.Click += new System.EventHandler(this.menu_ReadMeterInfo_Click);
            // 
            // currentEnergyDataToolStripMenuItem
            // 
            this.currentEnergyDataToolStripMenuItem.Name = "currentEnergyDataToolStripMenuItem";
            this.currentEnergyDataToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.currentEnergyDataToolStripMenuItem.Tag = "ReadCurrentEnergyData";
            this.currentEnergyDataToolStripMenuItem.Text = "Current Energy Data";
            // 
            // menu_readHistoryEnergyData
            // 
            this.menu_readHistoryEnergyData.Name = "menu_readHistoryEnergyData";
            this.menu_readHistoryEnergyData.Size = new System.Drawing.Size(231, 22);
            this.menu_readHistoryEnergyData.Tag = "ReadHistoryEnergyData";
            this.menu_readHistoryEnergyData.Text = "Read History Energy Data";
            // 
            // menu_ReadInstantaneousData
            // 
            this.menu_ReadInstantaneousData.Name = "menu_ReadInstantaneousData";
            this.menu_ReadInstantaneousData.Size = new System.Drawing.Size(231, 22);
            this.menu_ReadInstantaneousData.Tag = "ReadInstantaneousData";
            this.menu_ReadInstantaneousData.Text = "瞬时量数据";
            // 
            // menu_MaxDemand
            // 
            this.menu_MaxDemand.Name = "menu_MaxDemand";
            this.menu_MaxDemand.Size = new System.Drawing.Size(231, 22);
            this.menu_MaxDemand.Tag = "ReadCurrentMDData";
            this.menu_MaxDemand.Text = "Current Max.Demand Data";
            // 
            // menu_ReadHisEnergy
            // 
            this.menu_ReadHisEnergy.Name = "menu_ReadHisEnergy";
            this.menu_ReadHisEnergy.Size = new System.Drawing.Size(231, 22);
            this.menu_ReadHisEnergy.Tag = "ReadBillingEnergy";
            this.menu_ReadHisEnergy.Text = "Active Energy Data";
            this.menu_ReadHisEnergy.Click += new System.EventHandler(this.menu_ReadHisEnergy_Click);
            // 
            // menu_ReadEnergy
            // 
            this.menu_ReadEnergy.Name = "menu_ReadEnergy";
            this.menu_ReadEnergy.Size = new System.Drawing.Size(231, 22);
            this.menu_ReadEnergy.Tag = "ReadEnergy";
            this.menu_ReadEnergy.Text = "Reactive Energy Data";
            this.menu_ReadEnergy.Click += new System.EventHandler(this.menu_ReadEnergy_Click);
            // 
            // menu_ReadBillingDemand
            // 
            this.menu_ReadBillingDemand.Name = "menu_ReadBillingDemand";
            this.menu_ReadBillingDemand.Size = new System.Drawing.Size(231, 22);
            this.menu_ReadBillingDemand.Tag = "ReadBillingDemand";
            this.menu_ReadBillingDemand.Text = "结算最大需量数据";
            // 
            // menu_LoadProfile
            // 
            this.menu_LoadProfile.Name = "menu_LoadProfile";
            this.menu_LoadProfile.Size = new System.Drawing.Size(231, 22);
            this.menu_LoadProfile.Tag = "ReadLoadProfile";
            this.menu_LoadProfile.Text = "Load Profile Data";
            this.menu_LoadProfile.Click += new System.EventHandler(this.menu_ReadLoadProfile_Instant_Click);
            // 
            // menu_DailyProfile
            // 
            this.menu_DailyProfile.Name = "menu_DailyProfile";
            this.menu_DailyProfile.Size = new System.Drawing.Size(231, 22);
            this.menu_DailyProfile.Tag = "ReadDailyLoadProfile";
            this.menu_DailyProfile.Text = "Daily Load Profile Data";
            // 
            // menu_billingData
            // 
            this.menu_billingData.Name = "menu_billingData";
            this.menu_billingData.Size = new System.Drawing.Size(231, 22);
            this.menu_billingData.Tag = "ReadBillingData";
            this.menu_billingData.Text = "Billing Data";
            // 
            // menu_NormalEventData
            // 
            this.menu_NormalEventData.Name = "menu_NormalEventData";
            this.menu_NormalEventData.Size = new System.Drawing.Size(231, 22);
            this.menu_NormalEventData.Tag = "ReadEventData";
            this.menu_NormalEventData.Text = "ReadEventData";
            this.menu_NormalEventData.Click += new System.EventHandler(this.menu_NormalEventData_Click);
            // 
            // menu_MeterParameter
            // 
            this.menu_MeterParameter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_MeterPara,
            this.menu_RTC,
            this.menu_DisplayConfig,
            this.menu_DisplayContent,
            this.menu_TOU,
            this.menu_ProfileConfig,
            this.menu_loadProfileConfig,
            this.menu_dailyProfileConfig,
            this.menu_BillingParameter,
            this.menu_MDPara,
            this.menu_eventParameter,
            this.menu_ClearData});
            this.menu_MeterParameter.Name = "menu_MeterParameter";
            this.menu_MeterParameter.Size = new System.Drawing.Size(68, 21);
            this.menu_MeterParameter.Text = "电表参数";
            // 
            // menu_MeterPara
            // 
            this.menu_MeterPara.Name = "menu_MeterPara";
            this.menu_MeterPara.Size = new System.Drawing.Size(188, 22);
            this.menu_MeterPara.Tag = "MeterPara";
            this.menu_MeterPara.Text = "基本参数";
            this.menu_MeterPara.Click += new System.EventHandler(this.menu_MeterPara_Click);
            // 
            // menu_RTC
            // 
            this.menu_RTC.Name = "menu_RTC";
            this.menu_RTC.Size = new System.Drawing.Size(188, 22);
            this.menu_RTC.Tag = "RTC";
            this.menu_RTC.Text = "RTC";
            // 
            // menu_DisplayConfig
            // 
            this.menu_DisplayConfig.Name = "menu_DisplayConfig";
            this.menu_DisplayConfig.Size = new System.Drawing.Size(188, 22);
            this.menu_DisplayConfig.Tag = "DisplayConfig";
            this.menu_DisplayConfig.Text = "LCD显示";
            // 
            // menu_DisplayContent
            // 
            this.menu_DisplayContent.Name = "menu_DisplayContent";
            this.menu_DisplayContent.Size = new System.Drawing.Size(188, 22);
            this.menu_DisplayContent.Tag = "DisplayContent";
            this.menu_DisplayContent.Text = "LCD对象";
            // 
            // menu_TOU
            // 
            this.menu_TOU.Name = "menu_TOU";
            this.menu_TOU.Size = new System.Drawing.Size(188, 22);
            this.menu_TOU.Tag = "TOU";
            this.menu_TOU.Text = "TOU";
            // 
            // menu_ProfileConfig
            // 
            this.menu_ProfileConfig.Name = "menu_ProfileConfig";
            this.menu_ProfileConfig.Size = new System.Drawing.Size(188, 22);
            this.menu_ProfileConfig.Tag = "ProfileConfig";
            this.menu_ProfileConfig.Text = "负荷曲线配置";
            // 
            // menu_dailyProfileConfig
            // 
            this.menu_dailyProfileConfig.Name = "menu_dailyProfileConfig";
            this.menu_dailyProfileConfig.Size = new System.Drawing.Size(188, 22);
            this.menu_dailyProfileConfig.Tag = "ReadDailyProfileConfig";
            this.menu_dailyProfileConfig.Text = "Daily Profile Config";
            // 
            // menu_BillingParameter
            // 
            this.menu_BillingParameter.Name = "menu_BillingParameter";
            this.menu_BillingParameter.Size = new System.Drawing.Size(188, 22);
            this.menu_BillingParameter.Tag = "BillingParameter";
            this.menu_BillingParameter.Text = "结算配置";
            // 
            // menu_MDPara
            // 
            this.menu_MDPara.Name = "menu_MDPara";
            this.menu_MDPara.Size = new System.Drawing.Size(188, 22);
            this.menu_MDPara.Tag = "MDPara";
            this.menu_MDPara.Text = "需量参数";
            // 
            // menu_eventParameter
            // 
            this.menu_eventParameter.Name = "menu_eventParameter";
            this.menu_eventParameter.Size = new System.Drawing.Size(188, 22);
            this.menu_eventParameter.Tag = "EventParameter";
            this.menu_eventParameter.Text = "EventParameter";
            // 
            // menu_ClearData
            // 
            this.menu_ClearData.Name = "menu_ClearData";
            this.menu_ClearData.Size = new System.Drawing.Size(188, 22);
            this.menu_ClearData.Tag = "ClearData";
            this.menu_ClearData.Text = "总清";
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
            this.panel3.Location = new System.Drawing.Point(0, 70);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1344, 685);
            this.panel3.TabIndex = 13;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.splitContainer1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1344, 685);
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
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1344, 685);
            this.splitContainer1.SplitterDistance = 335;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.LightYellow;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList2;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(331, 681);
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
            this.splitContainer2.Size = new System.Drawing.Size(1008, 685);
            this.splitContainer2.SplitterDistance = 842;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 0;
            // 
            // pnMain
            // 
            this.pnMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMain.Location = new System.Drawing.Point(0, 0);
            this.pnMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnMain.Name = "pnMain";
            this.pnMain.Size = new System.Drawing.Size(838, 681);
            this.pnMain.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(161, 681);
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
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.richTextBox);
            this.splitContainer3.Size = new System.Drawing.Size(161, 681);
            this.splitContainer3.SplitterDistance = 201;
            this.splitContainer3.SplitterWidth = 5;
            this.splitContainer3.TabIndex = 0;
            // 
            // btnClear
            // 
            this.btnClear.Image = global::PRIRALIO.Properties.Resources.drop;
            this.btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClear.Location = new System.Drawing.Point(15, 14);
            this.btnClear.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(143, 42);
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
            this.richTextBox.Size = new System.Drawing.Size(161, 475);
            this.richTextBox.TabIndex = 1;
            this.richTextBox.Text = "";
            // 
            // btnExit
            // 
            this.btnExit.ImageIndex = 13;
            this.btnExit.Name = "btnExit";
            this.btnExit.Tag = "btnExit";
            this.btnExit.ToolTipText = "Exit";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Name = "toolBarButton1";
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // btnSetCOM
            // 
            this.btnSetCOM.ImageIndex = 12;
            this.btnSetCOM.Name = "btnSetCOM";
            this.btnSetCOM.Tag = "menuSetCom";
            this.btnSetCOM.ToolTipText = "COM Setting";
            // 
            // tbChangeMeter
            // 
            this.tbChangeMeter.ImageIndex = 17;
            this.tbChangeMeter.Name = "tbChangeMeter";
            this.tbChangeMeter.ToolTipText = "Switch Meter Type";
            this.tbChangeMeter.Visible = false;
            // 
            // tbRole
            // 
            this.tbRole.ImageIndex = 16;
            this.tbRole.Name = "tbRole";
            this.tbRole.ToolTipText = "Role Management";
            // 
            // tbUser
            // 
            this.tbUser.ImageIndex = 15;
            this.tbUser.Name = "tbUser";
            this.tbUser.ToolTipText = "User Management";
            // 
            // tbPassword
            // 
            this.tbPassword.ImageIndex = 18;
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.ToolTipText = "Change User\'s Password";
            // 
            // tbSwitchUser
            // 
            this.tbSwitchUser.ImageIndex = 19;
            this.tbSwitchUser.Name = "tbSwitchUser";
            this.tbSwitchUser.ToolTipText = "Switch User";
            this.tbSwitchUser.Visible = false;
            // 
            // toolBar1
            // 
            this.toolBar1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbSwitchUser,
            this.tbPassword,
            this.tbUser,
            this.tbRole,
            this.tbChangeMeter,
            this.btnSetCOM,
            this.toolBarButton1,
            this.btnExit});
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Location = new System.Drawing.Point(0, 25);
            this.toolBar1.Margin = new System.Windows.Forms.Padding(2);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(1344, 45);
            this.toolBar1.TabIndex = 11;
            this.toolBar1.Visible = false;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // Main_BELNEMEX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1344, 755);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.menuStrip2);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "Main_BELNEMEX";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Main_Load);
            this.SizeChanged += new System.EventHandler(this.Main_BELNEMEX_SizeChanged);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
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
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ToolStripMenuItem menu_MeterParameter;
        private System.Windows.Forms.ToolStripMenuItem menu_MeterPara;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel pnMain;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RichTextBox richTextBox;
        private System.Windows.Forms.ToolStripMenuItem menu_LoadProfile;
        private System.Windows.Forms.ToolStripMenuItem menu_NormalEventData;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadHisEnergy;
        private System.Windows.Forms.ToolStripMenuItem menu_TOU;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadInstantaneousData;
        private System.Windows.Forms.ToolStripMenuItem menu_DisplayConfig;
        private System.Windows.Forms.ToolStripMenuItem menu_ProfileConfig;
        private System.Windows.Forms.ToolStripMenuItem menu_RTC;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadBillingDemand;
        private System.Windows.Forms.ToolStripMenuItem menu_BillingParameter;
        private System.Windows.Forms.ToolStripMenuItem menu_MDPara;
        private System.Windows.Forms.ToolStripMenuItem menu_ClearData;
        private System.Windows.Forms.ToolStripMenuItem menu_DailyProfile;
        private System.Windows.Forms.ToolStripMenuItem currentEnergyDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menu_MaxDemand;
        private System.Windows.Forms.ToolStripMenuItem menu_billingData;
        private System.Windows.Forms.ToolBarButton btnExit;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton btnSetCOM;
        private System.Windows.Forms.ToolBarButton tbChangeMeter;
        private System.Windows.Forms.ToolBarButton tbRole;
        private System.Windows.Forms.ToolBarButton tbUser;
        private System.Windows.Forms.ToolBarButton tbPassword;
        private System.Windows.Forms.ToolBarButton tbSwitchUser;
        private System.Windows.Forms.ToolBar toolBar1;
        private System.Windows.Forms.ToolStripMenuItem menu_DisplayContent;
        private System.Windows.Forms.ToolStripMenuItem menu_loadProfileConfig;
        private System.Windows.Forms.ToolStripMenuItem menu_dailyProfileConfig;
        private System.Windows.Forms.ToolStripMenuItem menu_eventParameter;
        private System.Windows.Forms.ToolStripMenuItem menu_readHistoryEnergyData;
    }
}
