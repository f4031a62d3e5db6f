/*
 * Runs the main window of a meter tool: a navigation tree on the left, a panel for screens in the
 * middle and a colored message log on the right. The constructor reads sys.cfg for fonts and the
 * meter type, then translates the menu texts. Main_Load applies operator rights and copies the
 * hidden menuStrip2 into the tree. A child node passes its Tag to LoadMdiForm, which reuses a
 * pnMain child of that name or calls ShowChildForm to look up rights and build the screen. The
 * config reader, the three meter fields and Login.flag are the state these steps share.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace PRIRALIO.VALRARA
{
    /// <summary>
    /// Main window. The tree on the left opens screens in pnMain, and the right pane holds the
    /// communication log.
    /// </summary>
    public class Main_VALRARA : System.Windows.Forms.Form
    {
        public static Form f;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel pnMain;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.RichTextBox richTextBox;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        public System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuSystem;
        private System.Windows.Forms.ToolStripMenuItem menuLogin;
        private System.Windows.Forms.ToolStripMenuItem menuLoginOut;
        private System.Windows.Forms.ToolStripMenuItem menuChangePwd;
        private System.Windows.Forms.ToolStripMenuItem menuOperatorManager;
        private System.Windows.Forms.ToolStripMenuItem menuRightManager;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem menuViewComLog;
        private System.Windows.Forms.ToolStripMenuItem menuExit;
        private System.Windows.Forms.ToolStripMenuItem menuSetting;
        private System.Windows.Forms.ToolStripMenuItem menuSetCom;
        private System.Windows.Forms.ToolStripMenuItem menuSetLanguage;
        private System.Windows.Forms.ToolStripMenuItem menuSetMeterCmd;
        private System.Windows.Forms.ToolStripMenuItem menuItems;
        private System.Windows.Forms.ToolStripMenuItem menuReadItemsManagement;
        private System.Windows.Forms.ToolStripMenuItem menuWrittingItemsManagement;
        private System.Windows.Forms.ToolStripMenuItem menuCommunication;
        private System.Windows.Forms.ToolStripMenuItem menuDialg;
        private System.Windows.Forms.ToolStripMenuItem menuReadMeterFree;
        private System.Windows.Forms.ToolStripMenuItem menuWriteMeterFree;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem menuReadMeterByItem;
        private System.Windows.Forms.ToolStripMenuItem menuWrittingMeterByItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem menuTouConfig;
        private System.Windows.Forms.ToolStripMenuItem menuReadLoadCurve_DLMS;
        private System.Windows.Forms.ToolStripMenuItem menuReadEvent_DLMS;
        private System.Windows.Forms.ToolStripMenuItem menuAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
        public System.Windows.Forms.MenuStrip menuStrip2;//主菜单
        private System.Windows.Forms.ToolStripMenuItem menu_MeterState;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadMeterInfo;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadEnergy;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadDemand;
        private System.Windows.Forms.ToolStripMenuItem menu_BillingData;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadInstantaneousData;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadLoadProfile_MD;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadLoadProfile_Instant;
        private System.Windows.Forms.ToolStripMenuItem menu_PowerGridEventData;
        private System.Windows.Forms.ToolStripMenuItem menu_OtherEventData;
        private System.Windows.Forms.ToolStripMenuItem menu_MeterParameter;
        private System.Windows.Forms.ToolStripMenuItem menu_MeterPara;
        private System.Windows.Forms.ToolStripMenuItem menu_DisplayConfig;
        private System.Windows.Forms.ToolStripMenuItem tspDisplayItems;
        private System.Windows.Forms.ToolStripMenuItem menu_RTC;
        private System.Windows.Forms.ToolStripMenuItem menu_MDPara;
        private System.Windows.Forms.ToolStripMenuItem menu_TOU;
        private System.Windows.Forms.ToolStripMenuItem menu_RelayControl;
        private System.Windows.Forms.ToolStripMenuItem menu_ExFunction;
        private System.Windows.Forms.ToolStripMenuItem menu_BillingParameter;
        private System.Windows.Forms.ToolStripMenuItem menu_ProfileConfig_MD;
        private System.Windows.Forms.ToolStripMenuItem menu_ProfileConfig_Instant;
        private System.Windows.Forms.ToolStripMenuItem menu_EventParameter;
        private System.Windows.Forms.ToolStripMenuItem menu_EventAlarmSwitch;
        private System.Windows.Forms.ToolStripMenuItem menu_FirmwareUpgrate;
        private System.Windows.Forms.ToolStripMenuItem menu_ClearData;
        private System.Windows.Forms.ToolBar toolBar1;
        private System.Windows.Forms.ToolBarButton btnSetCOM;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton btnExit;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Supplies every translated string used here, including the menu texts, the toolbar
        /// tooltips, the Clear button caption and the handshake marker that WriteLogInRichedit
        /// searches for in each log message.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// fvis holds per-meter menu visibility. file holds the sys.cfg settings.
        /// </summary>
        private IniFiles.IniFiles fvis = new IniFiles.IniFiles();
        /// <summary>
        /// Display alias of the configured meter type. It is set once in the constructor and serves
        /// as the fallback when the config has no MeterDesc key. It is never used in the rights
        /// query.
        /// </summary>
        private String MeterKind = "";
        private string MeterOriginal = "";
        /// <summary>
        /// Prefix of the window title. Main_Load shows it alone, while Show and LoadMdiForm put it
        /// in front of the text of the screen being shown.
        /// </summary>
        private string MeterDesc = "";
        private IniFiles.IniFiles file = new IniFiles.IniFiles();  //读取配置文件类
        /// <summary>
        /// Created in InitializeComponent and passed to both image lists. Dispose releases them
        /// through this container, so it must not be replaced after construction.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.ToolStripMenuItem menu_DailyEnergyBillingData;

        public Main_VALRARA()
        {
            // Must run first, because FontSettings and GetLocalLanguage write to the tree, the
            // split container, the button and the menu items that it creates.
            InitializeComponent();
            // Holds the most recently constructed main window for code that needs it statically.
            f = this;
            // The config path must be set before FontSettings and the MeterKind read, which both
            // read from it.
            file.IniFileName = Application.StartupPath + "\\" + "sys.cfg";
            FontSettings(file);
            // Translating here, before Main_Load copies the menu items into the tree, means the
            // nodes take the translated Text. If this moved after the copy, the tree would keep
            // the designer captions.
            GetLocalLanguage();
            // MeterOriginal keeps the raw config value and is what the rights query matches on.
            // MeterKind is only the display alias. The match ignores case, so "MT302" also maps.
            MeterOriginal = file.ReadStrValue("Config", "MeterKind", "");
            switch (MeterOriginal.ToLower())
            {
                case "bh10005":
                    MeterKind = "SKAT 115";
                    break;
                case "mt302":
                    MeterKind = "CKAT 315";
                    break;
                default:
                    // Any other value, including the empty default when the key is missing, is
                    // shown unchanged. In that case MeterKind and MeterOriginal hold the same
                    // string.
                    MeterKind = MeterOriginal;
                    break;
            }
            // MeterDesc falls back to the display alias, for example "SKAT 115" when MeterKind is
            // bh10005 and no MeterDesc key exists.
            MeterDesc = file.ReadStrValue("Config", "MeterDesc", MeterKind);
        }

        private void FontSettings(IniFiles.IniFiles file)
        {
            // Both face names default to Arial when their keys are missing. The menu font goes to
            // the tree and the surface font goes to the form.
            string menuFontString = file.ReadStrValue("Config", "MenuFont", "Arial");
            string surfaceFontString = file.ReadStrValue("Config", "SurfaceFont", "Arial");
            Single menuSize, surfaceSize;
            try
            {
                // TryParse does not throw, so a missing key uses the string defaults 12.75 and 9.
                // An unparsable value uses the same sizes as the catch values.
                if (!Single.TryParse(file.ReadStrValue("Config", "MenuFontSize", "12.75"), out menuSize))
                    menuSize = 13f;
                if (!Single.TryParse(file.ReadStrValue("Config", "SurfaceFontSize", "9"), out surfaceSize))
                    surfaceSize = 9f;
            }
            catch
            {
                menuSize = 13f;
                surfaceSize = 9f;
            }
            // Controls without a font of their own inherit this one. The tree has a font set in
            // the designer, so it gets its own on the next line.
            this.Font = new Font(surfaceFontString, surfaceSize);
            this.treeView1.Font = new Font(menuFontString, menuSize);
            // Sizes the top pane of the log area to twice the button height, for example 2 × 39 =
            // 78 pixels with the designer height. This is above its 52-pixel minimum.
            this.splitContainer3.SplitterDistance = this.btnClear.Height * 2;
        }


        /// <summary>
        /// Docks a child screen to fill pnMain, puts it in front of earlier screens and sets the
        /// title to "MeterDesc - screen text". A null control is ignored.
        /// </summary>
        private void Show(Control form)
        {
            if (form == null)
                return;
            // Filling the panel means the newest screen covers the whole area, and the user sees
            // only the screen at the front of the z-order.
            form.Dock = DockStyle.Fill;

            // The screen is added without removing anything, so earlier screens stay in pnMain
            // behind it and keep whatever state they had.
            this.pnMain.Controls.Add(form);
            form.Show();
            form.BringToFront();
            // The screen's Text is read after its constructor has run. For example, with MeterDesc
            // "SKAT 115" and a screen whose Text is "Demand", the title becomes "SKAT 115 -
            // Demand".
            this.Text =   MeterDesc + " - " + form.Text;
        }

        /// <summary>
        /// Picks read and write rights for one screen, then creates it. Levels above 3 get full
        /// rights without a database lookup. Lower levels are looked up in ArtRightList by level,
        /// menu name and raw meter type.
        /// </summary>
        private void ShowChildForm(string name)
        {
            bool r = false;
            bool w = false;
            if (Login.flag > Login.UserLevel.admin)
            {
                r = true;
                w = true;
            }
            else
            {
                // ArtRightCode is compared with the operator level, so rights rows are stored per
                // level, menu name and meter type, not per operator.
                string strSQL = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='{2}' ";
                // Single quotes in the name and meter type are doubled so they stay inside the SQL
                // literals. Login.flag is inserted unquoted as a number.
                strSQL = string.Format(strSQL, Login.flag, (name ?? string.Empty).Replace("'", "''"), (MeterOriginal ?? string.Empty).Replace("'", "''"));
                // A new database tool is created for each lookup, using the database kind held in
                // Database.DatabaseFunc.Kind, so every screen opened below level admin+1 costs one
                // query.
                Database.DatabaseTool db = new Database.DatabaseTool(Database.DatabaseFunc.Kind);
                DataTable dt = db.GetTable(strSQL);

                // With no matching row, both rights stay false and the screen still opens with
                // them. A missing rights row therefore means no read and no write, not a refused
                // screen.
                if (dt.Rows.Count > 0)
                {
                    // Convert.ToBoolean on a string accepts only "True" or "False" (any case,
                    // trimmed). A stored value such as "1" throws FormatException here.
                    r = Convert.ToBoolean(dt.Rows[0]["CanRead"].ToString());
                    // Only row 0 is read. If several rows match the same level, menu name and
                    // meter type, the rights of the first row returned decide and the rest are
                    // ignored.
                    w = Convert.ToBoolean(dt.Rows[0]["CanWrite"].ToString());
                }
            }
            // A name with no case here opens nothing and leaves the title unchanged.
            switch (name)
            {
                // Screens that only show meter data receive the read right alone. Screens that can
                // also change meter settings, such as MeterPara below, receive both rights.
                case "ReadDemand":
                    // A new screen object is built on every call that reaches this switch and is
                    // handed this window as its owner argument together with the rights.
                    ReadDemand frmDemand = new ReadDemand(this, r);
                    Show(frmDemand);
                    break;

                case "ReadInstantaneousData":
                    ReadInstantaneousData frmReadInstant = new ReadInstantaneousData(this, r);
                    Show(frmReadInstant);
                    break;

                // The screen gets both flags, so an operator with CanRead true and CanWrite false
                // can open it but with the write flag false.
                case "MeterPara":
                    MeterPara frmMeterPara = new MeterPara(this, r, w);
                    Show(frmMeterPara);
                    break;

                case "EventParameter":
                    EventParameter frmEventPara = new EventParameter(this, r, w);
                    Show(frmEventPara);
                    break;

                case "BillingData":
                    BillingData frmBillingData = new BillingData(this, r);
                    Show(frmBillingData);
                    break;

                case "CurAndVolEventData":
                    CurAndVolEventData frmData06 = new CurAndVolEventData(this, r, w);
                    Show(frmData06);
                    break;

                case "ReadLoadProfile_MD":
                    ReadLoadProfile_MD frmReadLoadProfile_MD = new ReadLoadProfile_MD(this, r);
                    Show(frmReadLoadProfile_MD);
                    break;

                // This screen receives neither right, so it opens the same way for every level.
                case "ExFunction":
                    Exfunction frmExFunction = new Exfunction(this);
                    Show(frmExFunction);
                    break;
                // menu_FirmwareUpgrate carries this tag, so choosing firmware upgrade in the tree
                // opens this screen.
                case "FirmwareUpgradePatch":
                    // Only the write right is passed. A level whose rights row has CanWrite false
                    // gets the screen with w false, whatever CanRead holds.
                    FirmwareUpgradePatch firmwareUpgradePatch = new FirmwareUpgradePatch(this, w);
                    Show(firmwareUpgradePatch);
                    break;
            }
        }

        /// <summary>
        /// 加载菜单多语言文字
        /// </summary>
        private void GetLocalLanguage()
        {
            //系统菜单
            menuSystem.Text = lang.GetLanguage("System");
            // Only the Text of each item changes here. The Tags and Names that drive rights, tree
            // navigation and toolbar links keep their designer values.
            menuLogin.Text = lang.GetLanguage("Login");
            menuLoginOut.Text = lang.GetLanguage("LoginOut");
            menuChangePwd.Text = lang.GetLanguage("ChangePwd");
            menuOperatorManager.Text = lang.GetLanguage("OperatorManager");
            menuViewComLog.Text = lang.GetLanguage("ViewComLog");
            menuExit.Text = lang.GetLanguage("Exit");
            //==============================================
            //设置菜单
            menuSetting.Text = lang.GetLanguage("Setting");
            menuSetCom.Text = lang.GetLanguage("SetCOM");
            menuSetLanguage.Text = lang.GetLanguage("SetLanguage");
            menuSetMeterCmd.Text = lang.GetLanguage("SetMeterKind");
            //==============================================
            //方案管理
            menuItems.Text = lang.GetLanguage("MeterManager");
            menuReadItemsManagement.Text = lang.GetLanguage("ReadProjectManagement");
            menuWrittingItemsManagement.Text = lang.GetLanguage("WriteProjectManagement");
            //==============================================
            //通信菜单
            menuCommunication.Text = lang.GetLanguage("Communication");
            menuDialg.Text = lang.GetLanguage("RemoteCom");
            menuReadMeterFree.Text = lang.GetLanguage("ReadMeterFree");
            menuWriteMeterFree.Text = lang.GetLanguage("WriteMeterFree");
            menuReadMeterByItem.Text = lang.GetLanguage("ReadMeterByProject");
            menuWrittingMeterByItem.Text = lang.GetLanguage("WriteMeterByProject");
            //==============================================
            //帮助菜单
            menuAbout.Text = lang.GetLanguage("About");
            menuReadLoadCurve_DLMS.Text = lang.GetLanguage("LoadCurve");
            menuReadEvent_DLMS.Text = lang.GetLanguage("EventRecord");

            //工具栏
            toolBar1.Buttons["btnSetCOM"].ToolTipText = menuSetCom.Text;
            toolBar1.Buttons["btnExit"].ToolTipText = menuExit.Text;
            //==============================================
            //多语言
            menuRightManager.Text = lang.GetLanguage("AuthorizationManagement");
            menu_MeterState.Text = lang.GetLanguage("MeterState");
            menu_MeterParameter.Text = lang.GetLanguage("MeterParameter");
            menu_ReadLoadProfile_MD.Text = lang.GetLanguage("ReadLoadProfile_MD");
            menu_ReadLoadProfile_Instant.Text = lang.GetLanguage("ReadLoadProfile_Instant");
            menu_ReadEnergy.Text = lang.GetLanguage("ReadCurrentEnergy");
            menu_ReadDemand.Text = lang.GetLanguage("ReadCurrentDemand");
            menu_ReadMeterInfo.Text = lang.GetLanguage("ReadMeterInfo");
            menu_ReadInstantaneousData.Text = lang.GetLanguage("ReadInstantaneousData");
            menu_MeterPara.Text = lang.GetLanguage("BasicParameter");
            menu_RTC.Text = lang.GetLanguage("RTC");
            menu_MDPara.Text = lang.GetLanguage("MDPara");
            menu_EventParameter.Text = lang.GetLanguage("EventParameter");
            menu_TOU.Text = lang.GetLanguage("TouConfig");
            menu_BillingParameter.Text = lang.GetLanguage("BillingParameter");

            menu_DisplayConfig.Text = lang.GetLanguage("LCDDisplayConfig"); ;
            tspDisplayItems.Text = lang.GetLanguage("LCDDisplayItems");                                                       
            menu_BillingData.Text = lang.GetLanguage("BillingData");
            menu_PowerGridEventData.Text = lang.GetLanguage("EventData05");


            menu_OtherEventData.Text = lang.GetLanguage("OtherEvent");
            menu_RelayControl.Text = lang.GetLanguage("RelayControl");
            menu_ClearData.Text = lang.GetLanguage("ClearData");
            menu_ProfileConfig_MD.Text = lang.GetLanguage("DlmsCmd505000");
            menu_ProfileConfig_Instant.Text = lang.GetLanguage("DlmsCmd505001");
            menu_ExFunction.Text = lang.GetLanguage("OtherParameter");
            menu_FirmwareUpgrate.Text = lang.GetLanguage("FirmwareUpgrade");
            menu_EventAlarmSwitch.Text = lang.GetLanguage("EventAlarmSwitch");
            menu_DailyEnergyBillingData.Text = lang.GetLanguage("DlmsCmd505010");
            // Button AutoSize is false by default, so a longer caption does not change the button
            // height that FontSettings has already used to size the log pane.
            btnClear.Text = lang.GetLanguage("Clear");
        }

        /// <summary>
        /// //菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFileUpLoad_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// 检查是否菜单打开子窗口
        /// </summary>
        /// <returns></returns>
        private bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            // With no hardware key this returns true, so every caller takes the "already open"
            // path and returns without opening anything. The key check therefore gates all MDI
            // screens, not just the name lookup.
            if (!UsbKey.CheckUsbKey())
                return true;
            // Matches MDI children by their Name. Only an exact, case-sensitive match counts, and
            // the loop stops at the first one.
            for (int i = 0; i < this.MdiChildren.Length; i++)
            {
                if (this.MdiChildren[i].Name == ChildrenFormName)
                {
                    // The match is activated and reported as existing, so the caller returns
                    // without creating a second copy of the same screen.
                    this.MdiChildren[i].Activate();
                    return true;
                }
            }
            return false;
        }

        private void LoadMdiForm(string ChildrenFormName)
        {
            // Without the hardware key nothing opens, MeterDesc is not re-read and the title keeps
            // its previous text.
            if (!UsbKey.CheckUsbKey())
                return;
            // Re-read on every open so the title follows the current config without a restart.
            MeterDesc = file.ReadStrValue("Config", "MeterDesc", MeterKind);
            // Reuse depends on a pnMain child whose Name equals the tag string. Show does not set
            // Name, so when no child matches, each selection adds another instance to pnMain.
            if (this.pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                // ContainsKey and the string indexer both look up Control.Name ignoring case, so
                // the control found here is the same one that ContainsKey matched.
                Control ctrl = this.pnMain.Controls[ChildrenFormName];
                ctrl.Dock = DockStyle.Fill;
                // Visible is set again in case the screen was hidden. BringToFront then raises it
                // above the other screens stacked in pnMain.
                ctrl.Visible = true;
                ctrl.BringToFront();
                this.Text = MeterDesc + " - " + ctrl.Text;
            }
            else
            {
                // Only reached when no pnMain child has this name, so the rights lookup and screen
                // construction happen only on this path.
                this.ShowChildForm(ChildrenFormName);
            }
        }

        private void menuReadMeterFree_Click(object sender, System.EventArgs e)
        {
        }

        private void menuReadMeterByItem_Click(object sender, System.EventArgs e)
        {
        }

        private void menuAbout_Click(object sender, System.EventArgs e)
        {
        }

        private void Main_Load(object sender, System.EventArgs e)
        {
            // The title starts as MeterDesc alone and gains a screen name only once LoadMdiForm or
            // Show runs.
            this.WindowState = FormWindowState.Maximized;
            this.Text = MeterDesc;
            IniFiles.IniFiles file = new IniFiles.IniFiles();  //读取配置文件类
            file.IniFileName = Application.StartupPath + "\\" + "sys.cfg";
            // These rights apply to menuOperatorManager and menuRightManager in menuStrip1. The
            // tree is built from menuStrip2 on the next line, so they do not change which nodes
            // appear.
            SetMenuEnable(Login.flag);
            // Runs at load, after GetLocalLanguage in the constructor has translated the menu
            // texts, so the nodes are built from the translated texts.
            CopyMenuToTree(menuStrip2, this.treeView1);
        }

        /// <summary>
        /// 将菜单内容拷贝到treeview
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="tree"></param>
        private void CopyMenuToTree(MenuStrip menu, TreeView tree)
        {
            // The tree is built from the hidden menuStrip2, so its items' Text, Tag and Name
            // decide what the tree shows and opens. Image 1 marks roots, and image 2 or 3 marks
            // children.
            foreach (ToolStripMenuItem item in menu.Items)
            {
                TreeNode n = new TreeNode(item.Text);
                // The Tag is copied as it is. A root's Tag is "0" or null, which is why
                // treeView1_AfterSelect skips level-0 nodes.
                n.Tag = item.Tag;
                // Node names follow the menu item names, so a node can be found with Nodes.Find
                // using the same name as its menu item.
                n.Name = item.Name;
                n.ImageIndex = 1;
                n.SelectedImageIndex = 1;
                tree.Nodes.Add(n);
                CopySub(item, n);
            }
            // This throws if menuStrip2 has no items, because Nodes[0] would not exist.
            treeView1.Nodes[0].TreeView.ExpandAll();
        }

        /// <summary>
        /// Copies only one level below each root; deeper drop-down items are not added.
        /// </summary>
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            // The loop takes every ToolStripItem, not only menu items, so an enabled separator in
            // these drop-downs would also become a node with empty text.
            foreach (ToolStripItem sub in item.DropDownItems)
            {
                // Disabled items get no tree node. menu_ReadLoadProfile_Instant,
                // menu_OtherEventData, menu_RelayControl and menu_ProfileConfig_Instant are
                // disabled in the designer, so they never appear in the tree.
                if (!sub.Enabled)
                {//屏蔽菜单
                }
                else
                {
                    TreeNode n = new TreeNode(sub.Text);
                    n.Tag = sub.Tag;
                    n.Name = sub.Name;
                    // Image 2 is shown normally and image 3 while the node is selected, so the
                    // screen currently chosen is marked by a different icon.
                    n.ImageIndex = 2;
                    n.SelectedImageIndex = 3;
                    node.Nodes.Add(n);
                }
            }
        }

        /// <summary>
        /// //级别获取菜单
        /// </summary>
        /// <param name="m"></param>
        /// <param name="level"></param>
        private void GetMenuItem(ToolStripMenuItem m, int level)
        {
            // The item passed in is not changed itself; only its drop-down items are checked
            // against the level, and then each of them is searched the same way.
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        // The Tag is read as the minimum level for the item. A null Tag converts
                        // to 0, so that item is always enabled. A non-numeric Tag such as
                        // "SuperAdmin" on menuSetMeterCmd makes Convert.ToInt16 throw.
                        if (level >= Convert.ToInt16(m.DropDownItems[i].Tag))
                            m.DropDownItems[i].Enabled = true;
                        else
                            m.DropDownItems[i].Enabled = false;

                        ToolStripMenuItem item = m.DropDownItems[i] as ToolStripMenuItem;
                        // The recursion applies the same level to every depth. A child is checked
                        // even when its parent was just disabled, so a child with a low Tag stays
                        // enabled under a disabled parent.
                        GetMenuItem(item, level);
                    }
                }
            }
        }

        //菜单权限
        private void SetMenuEnable(int level)
        {
            // Operator and rights management need level 3 or higher. Lower levels see them
            // disabled.
            if (level >= Login.UserLevel.admin)
            {
                // Only these two items are changed. Every other menuStrip1 item keeps its designer
                // Enabled value.
                menuOperatorManager.Enabled = true;
                menuRightManager.Enabled = true;
            }
            else
            {
                menuOperatorManager.Enabled = false;
                menuRightManager.Enabled = false;
            }
        }

        /// <summary>
        /// //根据菜单名启用子菜单
        /// </summary>
        /// <param name="menuName"></param>
        private void EableSubMenu(string menuName)
        {
            // Searches only the first drop-down level under each menuStrip1 root and only turns
            // items on. Items with other names are left as they are, and if several share the
            // name, all of them are enabled.
            foreach (ToolStripMenuItem m in menuStrip1.Items)
            {
                if (m.HasDropDownItems)
                {
                    for (int i = 0; i < m.DropDownItems.Count; i++)
                    {
                        if (m.DropDownItems[i] is ToolStripMenuItem)
                        {
                            if (m.DropDownItems[i].Name == menuName)
                                m.DropDownItems[i].Enabled = true;
                        }
                    }
                }
            }
        }

        private void SetToolBarButtonEnable()
        {
            // Set when the current button has found its menu item, so the outer loop over root
            // menus can stop as well.
            bool blnBreak = false;
            foreach (ToolBarButton btn in toolBar1.Buttons)
            {
                // Reset for each button, so a match found for the previous button does not cut
                // short the search for this one.
                blnBreak = false;
                // Separators carry no Tag, so they must be skipped before Tag.ToString() is
                // called.
                if (btn.Style == ToolBarButtonStyle.Separator) continue;
                foreach (ToolStripMenuItem m in menuStrip1.Items)
                {
                    if (m.HasDropDownItems)
                    {
                        for (int i = 0; i < m.DropDownItems.Count; i++)
                        {
                            // A button is linked to a menu item by putting the item's Name in the
                            // button's Tag. btnExit's tag names no menu item, so its state is left
                            // as it was.
                            if (m.DropDownItems[i].Name == btn.Tag.ToString())
                            {
                                // The button mirrors the item's current Enabled value, so this
                                // must run after menu rights are applied, or the buttons show
                                // stale states.
                                btn.Enabled = m.DropDownItems[i].Enabled;
                                blnBreak = true;
                                break;
                            }
                        }
                    }
                    // The inner break leaves only the drop-down loop. This flag also stops the
                    // loop over root menus, so the first matching item decides the button state.
                    if (blnBreak)
                    {
                        break;
                    }
                }
            }
        }

        //设置所有子菜单权限
        private void SetAllSubMenu(bool enable)
        {
            // Only first-level drop-down items of menuStrip1 are touched. For example, with enable
            // false, menuLogin, menuLoginOut, menuRightManager and menuExit (Tag "0") stay
            // enabled, while menuChangePwd (Tag "1") is disabled.
            foreach (ToolStripMenuItem m in menuStrip1.Items)
            {
                if (m.HasDropDownItems)
                {
                    for (int i = 0; i < m.DropDownItems.Count; i++)
                    {
                        if (m.DropDownItems[i] is ToolStripMenuItem)
                        {
                            // Items tagged "0" stay enabled whatever the flag. Every other
                            // ToolStripMenuItem follows it. Separators are skipped by the type
                            // test.
                            if (m.DropDownItems[i].Tag.ToString() == "0")
                                m.DropDownItems[i].Enabled = true;
                            else
                                m.DropDownItems[i].Enabled = enable;
                        }
                    }
                }
            }
        }

        private void menuLogin_Click(object sender, System.EventArgs e)
        {
        }

        private void SetMenuAndToolBarVisable()
        {
        }

        private void GetMenuItemVisable(ToolStripMenuItem m, string meter)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        // The meter name passed in is the INI section and the item's Name is the
                        // key. For example, a menuLogin key under that meter's section hides
                        // menuLogin, and an absent key returns the empty default, which shows it.
                        string hidden = fvis.ReadStrValue(meter, m.DropDownItems[i].Name, "");
                        // Any non-empty value under the meter's section hides the item, whatever
                        // the value is. Visibility is applied recursively to sub-items.
                        if (hidden != "")
                            m.DropDownItems[i].Visible = false;
                        else
                            m.DropDownItems[i].Visible = true;

                        ToolStripMenuItem item = m.DropDownItems[i] as ToolStripMenuItem;
                        // Sub-items are processed even when their parent is hidden, so their own
                        // Visible values are set independently of the parent.
                        GetMenuItemVisable(item, meter);
                    }
                }
            }
        }

        private void menuExit_Click(object sender, System.EventArgs e)
        {
            // Closing the main form runs the normal closing sequence, including Dispose of the
            // components container.
            this.Close();
        }

        private void menuSetMeterCmd_Click(object sender, System.EventArgs e)
        {
        }

        private void menuReadItemsManagement_Click(object sender, System.EventArgs e)
        {
        }

        private void menuSelectMeterKind_Click(object sender, System.EventArgs e)
        {
        }

        private void menuSetCom_Click(object sender, System.EventArgs e)
        {
        }

        private void menuWriteMeterFree_Click(object sender, System.EventArgs e)
        {
        }

        private void menuReadEvent_DLMS_Click(object sender, System.EventArgs e)
        {
        }

        private void menuReadLoadCurve_DLMS_Click(object sender, System.EventArgs e)
        {
        }

        private void menuWrittingItemsManagement_Click(object sender, System.EventArgs e)
        {
        }

        private void menuWrittingMeterByItem_Click(object sender, System.EventArgs e)
        {
        }

        private void menuSetLanguage_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Buttons are matched by Name, not by the Tag that SetToolBarButtonEnable uses, so a
        /// button renamed in the designer stops dispatching even if its Tag still links it to a
        /// menu item.
        /// </summary>
        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // A button Name with no case here does nothing when the button is clicked.
            switch (e.Button.Name)
            {
                case "btnLogin":
                    menuLogin_Click(sender, e);
                    break;
                case "btnLoginOut":
                    menuLoginOut_Click(sender, e);
                    break;
                case "btnSetCOM":
                    menuSetCom_Click(sender, e);
                    break;
                case "btnSetLanguage":
                    menuSetLanguage_Click(sender, e);
                    break;
                case "btnReadMeter":
                    menuReadMeterFree_Click(sender, e);
                    break;
                case "btnWriteMeter":
                    menuWriteMeterFree_Click(sender, e);
                    break;
                case "btnExit":
                    menuExit_Click(sender, e);
                    break;
            }
        }

        private void menuLoginOut_Click(object sender, System.EventArgs e)
        {
        }

        private void menuChangePwd_Click(object sender, System.EventArgs e)
        {
        }

        private void menuCreatUserVersion_Click(object sender, System.EventArgs e)
        {
        }

        private void menuViewComLog_Click(object sender, System.EventArgs e)
        {
        }

        private void menuOperatorManager_Click(object sender, System.EventArgs e)
        {
        }

        private void menuDialg_Click(object sender, System.EventArgs e)
        {
            // Opened modally with this window as owner, so the main window accepts no input until
            // the dialog closes.
            Dial frmDial = new Dial();
            frmDial.ShowDialog(this);
        }

        private void menuReadCurrentEnergy_Click(object sender, System.EventArgs e)
        {
            // Returns early both when the key check fails and when a child named ReadCurrentEnergy
            // is already open and has been activated.
            if (CheckMdiFormIsExist("ReadCurrentEnergy"))
                return;

            ReadCurrentEnergy frmReadCurrentEnergy = new ReadCurrentEnergy();

            frmReadCurrentEnergy.MdiParent = this;
            // Set before Show, so the child appears maximized inside this window from the start.
            frmReadCurrentEnergy.WindowState = FormWindowState.Maximized;
            frmReadCurrentEnergy.Show();
        }

        private void menuRightManager_Click(object sender, System.EventArgs e)
        {
        }

        private void menuTouConfig_Click(object sender, System.EventArgs e)
        {
        }

        private void menu_ReadEnergy_Click(object sender, System.EventArgs e)
        {
            // The item's Tag is passed as the screen name, which is the same string the matching
            // tree node passes from treeView1_AfterSelect.
            LoadMdiForm(menu_ReadEnergy.Tag.ToString());
        }

        private void menu_ReadLoadProfile_Click(object sender, System.EventArgs e)
        {
            // Always uses the Tag of the MD load profile item, whichever menu item raised the
            // event.
            LoadMdiForm(menu_ReadLoadProfile_MD.Tag.ToString());
        }

        private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Top-level nodes are only group headers copied from menuStrip2 roots, with Tag "0" or
            // null. Only child nodes carry a screen name.
            if (e.Node.Level == 0)
                return;
            // Child node tags are the screen names that ShowChildForm switches on.
            LoadMdiForm(e.Node.Tag.ToString());
        }

        private void menu_ReadDemand_Click(object sender, System.EventArgs e)
        {
            // Opens the demand screen through the same path as its tree node, so it gets the same
            // rights lookup and reuse check.
            LoadMdiForm(menu_ReadDemand.Tag.ToString());
        }

        private void menu_ReadMeterInfo_Click(object sender, System.EventArgs e)
        {
            LoadMdiForm(menu_ReadMeterInfo.Tag.ToString());
        }

        /// <summary>
        /// 命令行输出
        /// </summary>
        /// <param name="color"></param>
        /// <param name="s"></param>
        public void WriteLogInRichedit(Color color, String s)
        {
            // The colour is set before appending, so it applies to the text added next.
            this.richTextBox.SelectionColor = color;
            // A timestamp is written only before messages containing the localized handshake text,
            // so each exchange in the log starts on a new dated line. The escaped slashes keep "/"
            // as the date separator whatever the culture, giving dd/MM/yyyy HH:mm:ss.
            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != (-1))
            {
                FormatData fd = new FormatData();
                string time = "\r" + DateTime.Now.ToString("dd\\/MM\\/yyyy") + " " + DateTime.Now.ToString("HH:mm:ss");

                // On an empty log the leading "\r" is dropped so the first line does not start
                // blank.
                if (this.richTextBox.Lines.Length == 0)
                    time = time.Replace("\r", "");
                this.richTextBox.AppendText(time);
            }
            // The message is appended exactly as given. Callers supply their own line breaks, and
            // only the timestamp line adds a leading carriage return.
            this.richTextBox.AppendText(s);
            // Collapsing the selection at the end of the text puts the caret after the new
            // message, so ScrollToCaret brings that message into view.
            this.richTextBox.Select(this.richTextBox.Text.Length, 0);
            this.richTextBox.ScrollToCaret();//滚动到刚输入的字符
            // Refresh repaints at once instead of waiting for the message loop, so the new text is
            // visible even if the caller keeps the UI thread busy afterwards.
            this.richTextBox.Refresh();
        }


        private void menu_MeterPara_Click(object sender, System.EventArgs e)
        {
            // Passes "MeterPara", which ShowChildForm maps to the screen that receives both the
            // read and the write right.
            LoadMdiForm(menu_MeterPara.Tag.ToString());
        }

        private void menu_ProfileConfig_Dialy_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// LCD配置菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_DisplayConfig_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. Controls in the Controls collection
            // are disposed by the base Form.Dispose called next.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// In menuStrip2 each item's Tag is the screen name passed to ShowChildForm. In menuStrip1
        /// each Tag is the minimum operator level, with "0" meaning always enabled. Both strips and
        /// the toolbar are hidden; navigation is through the tree.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main_VALRARA));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.pnMain = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.btnClear = new System.Windows.Forms.Button();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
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
            this.panel1 = new System.Windows.Forms.Panel();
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
            this.panel2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.menuStrip2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            this.splitContainer1.SplitterDistance = 366;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.LightYellow;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Font = new System.Drawing.Font("Arial", 12.75F);
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList2;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(362, 681);
            this.treeView1.TabIndex = 0;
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
            this.splitContainer2.Size = new System.Drawing.Size(977, 685);
            this.splitContainer2.SplitterDistance = 807;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 0;
            // 
            // pnMain
            // 
            this.pnMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMain.Location = new System.Drawing.Point(0, 0);
            this.pnMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnMain.Name = "pnMain";
            this.pnMain.Size = new System.Drawing.Size(803, 681);
            this.pnMain.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(165, 681);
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
            this.splitContainer3.Size = new System.Drawing.Size(165, 681);
            this.splitContainer3.SplitterDistance = 71;
            this.splitContainer3.SplitterWidth = 5;
            this.splitContainer3.TabIndex = 0;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Image = global::PRIRALIO.Properties.Resources.drop;
            this.btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClear.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnClear.Location = new System.Drawing.Point(15, 17);
            this.btnClear.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(129, 39);
            this.btnClear.TabIndex = 1;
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
            this.richTextBox.Size = new System.Drawing.Size(165, 605);
            this.richTextBox.TabIndex = 0;
            this.richTextBox.Text = "";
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
            // panel2
            // 
            this.panel2.Controls.Add(this.splitContainer1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1344, 685);
            this.panel2.TabIndex = 0;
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
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(1344, 25);
            this.menuStrip1.TabIndex = 1;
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
            // 
            // menuLoginOut
            // 
            this.menuLoginOut.Name = "menuLoginOut";
            this.menuLoginOut.Size = new System.Drawing.Size(148, 22);
            this.menuLoginOut.Tag = "0";
            this.menuLoginOut.Text = "注销";
            this.menuLoginOut.Visible = false;
            // 
            // menuChangePwd
            // 
            this.menuChangePwd.Name = "menuChangePwd";
            this.menuChangePwd.Size = new System.Drawing.Size(148, 22);
            this.menuChangePwd.Tag = "1";
            this.menuChangePwd.Text = "修改密码";
            // 
            // menuOperatorManager
            // 
            this.menuOperatorManager.Name = "menuOperatorManager";
            this.menuOperatorManager.Size = new System.Drawing.Size(148, 22);
            this.menuOperatorManager.Tag = "2";
            this.menuOperatorManager.Text = "操作员管理";
            // 
            // menuRightManager
            // 
            this.menuRightManager.Name = "menuRightManager";
            this.menuRightManager.Size = new System.Drawing.Size(148, 22);
            this.menuRightManager.Tag = "0";
            this.menuRightManager.Text = "权限管理";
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
            // 
            // menuExit
            // 
            this.menuExit.Name = "menuExit";
            this.menuExit.Size = new System.Drawing.Size(148, 22);
            this.menuExit.Tag = "0";
            this.menuExit.Text = "退出";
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
            // 
            // menuSetLanguage
            // 
            this.menuSetLanguage.Name = "menuSetLanguage";
            this.menuSetLanguage.Size = new System.Drawing.Size(148, 22);
            this.menuSetLanguage.Tag = "1";
            this.menuSetLanguage.Text = "软件语言";
            // 
            // menuSetMeterCmd
            // 
            this.menuSetMeterCmd.Name = "menuSetMeterCmd";
            this.menuSetMeterCmd.Size = new System.Drawing.Size(148, 22);
            this.menuSetMeterCmd.Tag = "SuperAdmin";
            this.menuSetMeterCmd.Text = "表计命令配置";
            this.menuSetMeterCmd.Visible = false;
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
            // 
            // menuWrittingItemsManagement
            // 
            this.menuWrittingItemsManagement.Name = "menuWrittingItemsManagement";
            this.menuWrittingItemsManagement.Size = new System.Drawing.Size(148, 22);
            this.menuWrittingItemsManagement.Tag = "2";
            this.menuWrittingItemsManagement.Text = "编程方案管理";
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
            // 
            // menuReadMeterFree
            // 
            this.menuReadMeterFree.Name = "menuReadMeterFree";
            this.menuReadMeterFree.Size = new System.Drawing.Size(144, 22);
            this.menuReadMeterFree.Tag = "1";
            this.menuReadMeterFree.Text = "自由抄表";
            // 
            // menuWriteMeterFree
            // 
            this.menuWriteMeterFree.Name = "menuWriteMeterFree";
            this.menuWriteMeterFree.Size = new System.Drawing.Size(144, 22);
            this.menuWriteMeterFree.Tag = "2";
            this.menuWriteMeterFree.Text = "自由编程";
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
            // 
            // menuWrittingMeterByItem
            // 
            this.menuWrittingMeterByItem.Name = "menuWrittingMeterByItem";
            this.menuWrittingMeterByItem.Size = new System.Drawing.Size(144, 22);
            this.menuWrittingMeterByItem.Tag = "2";
            this.menuWrittingMeterByItem.Text = "方案编程";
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
            // 
            // menuReadLoadCurve_DLMS
            // 
            this.menuReadLoadCurve_DLMS.Name = "menuReadLoadCurve_DLMS";
            this.menuReadLoadCurve_DLMS.Size = new System.Drawing.Size(144, 22);
            this.menuReadLoadCurve_DLMS.Tag = "1";
            this.menuReadLoadCurve_DLMS.Text = "负荷曲线";
            // 
            // menuReadEvent_DLMS
            // 
            this.menuReadEvent_DLMS.Name = "menuReadEvent_DLMS";
            this.menuReadEvent_DLMS.Size = new System.Drawing.Size(144, 22);
            this.menuReadEvent_DLMS.Tag = "1";
            this.menuReadEvent_DLMS.Text = "读事件记录";
            // 
            // menuAbout
            // 
            this.menuAbout.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem10});
            this.menuAbout.Name = "menuAbout";
            this.menuAbout.Size = new System.Drawing.Size(44, 21);
            this.menuAbout.Tag = "0";
            this.menuAbout.Text = "关于";
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(57, 6);
            // 
            // menuStrip2
            // 
            this.menuStrip2.AllowMerge = false;
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_MeterState,
            this.menu_MeterParameter});
            this.menuStrip2.Location = new System.Drawing.Point(0, 0);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.menuStrip2.Size = new System.Drawing.Size(1344, 25);
            this.menuStrip2.TabIndex = 9;
            this.menuStrip2.Text = "menuStrip2";
            this.menuStrip2.Visible = false;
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
            this.menu_MeterState.Size = new System.Drawing.Size(68, 21);
            this.menu_MeterState.Tag = "0";
            this.menu_MeterState.Text = "电表状态";
            // 
            // menu_ReadMeterInfo
            // 
            this.menu_ReadMeterInfo.Name = "menu_ReadMeterInfo";
            this.menu_ReadMeterInfo.Size = new System.Drawing.Size(180, 22);
            this.menu_ReadMeterInfo.Tag = "ReadMeterInfo";
            this.menu_ReadMeterInfo.Text = "电表信息";
            // 
            // menu_ReadEnergy
            // 
            this.menu_ReadEnergy.Name = "menu_ReadEnergy";
            this.menu_ReadEnergy.Size = new System.Drawing.Size(180, 22);
            this.menu_ReadEnergy.Tag = "ReadEnergy";
            this.menu_ReadEnergy.Text = "电能量数据";
            // 
            // menu_ReadDemand
            // 
            this.menu_ReadDemand.Name = "menu_ReadDemand";
            this.menu_ReadDemand.Size = new System.Drawing.Size(180, 22);
            this.menu_ReadDemand.Tag = "ReadDemand";
            this.menu_ReadDemand.Text = "需量数据";
            // 
            // menu_BillingData
            // 
            this.menu_BillingData.Name = "menu_BillingData";
            this.menu_BillingData.Size = new System.Drawing.Size(180, 22);
            this.menu_BillingData.Tag = "BillingData";
            this.menu_BillingData.Text = "结算数据";
            // 
            // menu_ReadInstantaneousData
            // 
            this.menu_ReadInstantaneousData.Name = "menu_ReadInstantaneousData";
            this.menu_ReadInstantaneousData.Size = new System.Drawing.Size(180, 22);
            this.menu_ReadInstantaneousData.Tag = "ReadInstantaneousData";
            this.menu_ReadInstantaneousData.Text = "瞬时量数据";
            // 
            // menu_ReadLoadProfile_MD
            // 
            this.menu_ReadLoadProfile_MD.Name = "menu_ReadLoadProfile_MD";
            this.menu_ReadLoadProfile_MD.Size = new System.Drawing.Size(180, 22);
            this.menu_ReadLoadProfile_MD.Tag = "ReadLoadProfile_MD";
            this.menu_ReadLoadProfile_MD.Text = "读需量负荷曲线";
            // 
            // menu_ReadLoadProfile_Instant
            // 
            this.menu_ReadLoadProfile_Instant.Enabled = false;
            this.menu_ReadLoadProfile_Instant.Name = "menu_ReadLoadProfile_Instant";
            this.menu_ReadLoadProfile_Instant.Size = new System.Drawing.Size(180, 22);
            this.menu_ReadLoadProfile_Instant.Tag = "ReadLoadProfile_Instant";
            this.menu_ReadLoadProfile_Instant.Text = "瞬时量负荷曲线";
            // 
            // menu_PowerGridEventData
            // 
            this.menu_PowerGridEventData.Name = "menu_PowerGridEventData";
            this.menu_PowerGridEventData.Size = new System.Drawing.Size(180, 22);
            this.menu_PowerGridEventData.Tag = "PowerGridEventData";
            this.menu_PowerGridEventData.Text = "电网事件";
            // 
            // menu_OtherEventData
            // 
            this.menu_OtherEventData.Enabled = false;
            this.menu_OtherEventData.Name = "menu_OtherEventData";
            this.menu_OtherEventData.Size = new System.Drawing.Size(180, 22);
            this.menu_OtherEventData.Tag = "OtherEventData";
            this.menu_OtherEventData.Text = "其他事件";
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
            this.menu_MeterParameter.Size = new System.Drawing.Size(68, 21);
            this.menu_MeterParameter.Text = "电表参数";
            // 
            // menu_MeterPara
            // 
            this.menu_MeterPara.Name = "menu_MeterPara";
            this.menu_MeterPara.Size = new System.Drawing.Size(232, 22);
            this.menu_MeterPara.Tag = "MeterPara";
            this.menu_MeterPara.Text = "基本参数";
            // 
            // menu_DisplayConfig
            // 
            this.menu_DisplayConfig.Name = "menu_DisplayConfig";
            this.menu_DisplayConfig.Size = new System.Drawing.Size(232, 22);
            this.menu_DisplayConfig.Tag = "DisplayConfig";
            this.menu_DisplayConfig.Text = "LCD显示";
            // 
            // tspDisplayItems
            // 
            this.tspDisplayItems.Name = "tspDisplayItems";
            this.tspDisplayItems.Size = new System.Drawing.Size(232, 22);
            this.tspDisplayItems.Tag = "DisplayItemsConfig";
            this.tspDisplayItems.Text = "LCD显示项";
            // 
            // menu_RTC
            // 
            this.menu_RTC.Name = "menu_RTC";
            this.menu_RTC.Size = new System.Drawing.Size(232, 22);
            this.menu_RTC.Tag = "RTC";
            this.menu_RTC.Text = "RTC";
            // 
            // menu_MDPara
            // 
            this.menu_MDPara.Name = "menu_MDPara";
            this.menu_MDPara.Size = new System.Drawing.Size(232, 22);
            this.menu_MDPara.Tag = "MDPara";
            this.menu_MDPara.Text = "需量参数";
            // 
            // menu_TOU
            // 
            this.menu_TOU.Name = "menu_TOU";
            this.menu_TOU.Size = new System.Drawing.Size(232, 22);
            this.menu_TOU.Tag = "TOU";
            this.menu_TOU.Text = "TOU";
            // 
            // menu_RelayControl
            // 
            this.menu_RelayControl.Enabled = false;
            this.menu_RelayControl.Name = "menu_RelayControl";
            this.menu_RelayControl.Size = new System.Drawing.Size(232, 22);
            this.menu_RelayControl.Tag = "RelayControl";
            this.menu_RelayControl.Text = "继电器控制";
            // 
            // menu_ExFunction
            // 
            this.menu_ExFunction.Name = "menu_ExFunction";
            this.menu_ExFunction.Size = new System.Drawing.Size(232, 22);
            this.menu_ExFunction.Tag = "ExFunction";
            this.menu_ExFunction.Text = "其他参数";
            // 
            // menu_BillingParameter
            // 
            this.menu_BillingParameter.Name = "menu_BillingParameter";
            this.menu_BillingParameter.Size = new System.Drawing.Size(232, 22);
            this.menu_BillingParameter.Tag = "BillingParameter";
            this.menu_BillingParameter.Text = "结算配置";
            // 
            // menu_DailyEnergyBillingData
            // 
            this.menu_DailyEnergyBillingData.Name = "menu_DailyEnergyBillingData";
            this.menu_DailyEnergyBillingData.Size = new System.Drawing.Size(232, 22);
            this.menu_DailyEnergyBillingData.Tag = "BillingConfig_EnergyDaily";
            this.menu_DailyEnergyBillingData.Text = "日结算曲线配置";
            // 
            // menu_ProfileConfig_MD
            // 
            this.menu_ProfileConfig_MD.Name = "menu_ProfileConfig_MD";
            this.menu_ProfileConfig_MD.Size = new System.Drawing.Size(232, 22);
            this.menu_ProfileConfig_MD.Tag = "ProfileConfig_MD";
            this.menu_ProfileConfig_MD.Text = "需量负荷曲线配置";
            // 
            // menu_ProfileConfig_Instant
            // 
            this.menu_ProfileConfig_Instant.Enabled = false;
            this.menu_ProfileConfig_Instant.Name = "menu_ProfileConfig_Instant";
            this.menu_ProfileConfig_Instant.Size = new System.Drawing.Size(232, 22);
            this.menu_ProfileConfig_Instant.Tag = "ProfileConfig_Instant";
            this.menu_ProfileConfig_Instant.Text = "menu_ProfileConfig_Instant";
            // 
            // menu_EventParameter
            // 
            this.menu_EventParameter.Name = "menu_EventParameter";
            this.menu_EventParameter.Size = new System.Drawing.Size(232, 22);
            this.menu_EventParameter.Tag = "EventParameter";
            this.menu_EventParameter.Text = "事件配置";
            // 
            // menu_EventAlarmSwitch
            // 
            this.menu_EventAlarmSwitch.Name = "menu_EventAlarmSwitch";
            this.menu_EventAlarmSwitch.Size = new System.Drawing.Size(232, 22);
            this.menu_EventAlarmSwitch.Tag = "EventAlarmSwitch";
            this.menu_EventAlarmSwitch.Text = "事件报警开关";
            // 
            // menu_FirmwareUpgrate
            // 
            this.menu_FirmwareUpgrate.Name = "menu_FirmwareUpgrate";
            this.menu_FirmwareUpgrate.Size = new System.Drawing.Size(232, 22);
            this.menu_FirmwareUpgrate.Tag = "FirmwareUpgradePatch";
            this.menu_FirmwareUpgrate.Text = "固件升级";
            // 
            // menu_ClearData
            // 
            this.menu_ClearData.Name = "menu_ClearData";
            this.menu_ClearData.Size = new System.Drawing.Size(232, 22);
            this.menu_ClearData.Tag = "ClearData";
            this.menu_ClearData.Text = "总清";
            // 
            // toolBar1
            // 
            this.toolBar1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.btnSetCOM,
            this.toolBarButton1,
            this.btnExit});
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.toolBar1.Location = new System.Drawing.Point(0, 25);
            this.toolBar1.Margin = new System.Windows.Forms.Padding(2);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(1344, 45);
            this.toolBar1.TabIndex = 12;
            this.toolBar1.Visible = false;
            // 
            // btnSetCOM
            // 
            this.btnSetCOM.ImageIndex = 2;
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
            this.btnExit.ImageIndex = 9;
            this.btnExit.Name = "btnExit";
            this.btnExit.Tag = "btnExit";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 70);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1344, 685);
            this.panel1.TabIndex = 13;
            // 
            // Main_VALRARA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1344, 755);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.menuStrip2);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "Main_VALRARA";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Main_Load);
            this.SizeChanged += new System.EventHandler(this.Main_VALRARA_SizeChanged);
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
            this.panel2.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void Main_VALRARA_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Moving the splitter by one pixel and back makes splitContainer2 lay out again after a
                // resize. The catch absorbs the out-of-range exception SplitterDistance throws
                // when the new distance does not fit, for example while the window is very small.
                int distance = this.splitContainer2.SplitterDistance;
                this.splitContainer2.SplitterDistance = distance - 1;
                // Putting back the value read first leaves the user's splitter position unchanged
                // once the forced layout has run.
                this.splitContainer2.SplitterDistance = distance;
            }
            catch (Exception) { }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears only the on-screen log; nothing stored elsewhere is affected.
            this.richTextBox.Text = string.Empty;
        }
    }
}
