/*
 * Runs the main window: a navigation tree on the left, a panel on the right that holds embedded
 * child forms, and a read-only log box with a clear button. The constructor reads sys.cfg for
 * fonts, meter kind and meter description. Main_Load then prunes some menu items and copies the
 * hidden menuStrip2 into the tree. Picking a tree node or a menu item passes the item's Tag string
 * to LoadMdiForm, which checks the USB key and then either brings an existing child back or has
 * ShowChildForm build one. ShowChildForm gives the new child read and write rights from the login
 * level or the ArtRightList table. Other code reaches this window through the static f field and
 * appends colored log text with WriteLogInRichedit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Globalization;
using NetComm;
using Protocol;
using System.Net.Sockets;
using Database;
using IniFiles;
namespace PRIRALIO.SinglePhaseBasic
{
    public class Main_SinglePhaseBasic : Form
    {
   
        /// <summary>
        /// Set to the most recently constructed instance in the constructor, so other forms can
        /// reach this window (for example to call WriteLogInRichedit) without holding a reference.
        /// </summary>
        public static Form f;

        private ToolStripMenuItem menuSystem;
        private ToolStripMenuItem menuLogin;
        private ToolStripMenuItem menuLoginOut;
        private ToolStripMenuItem menuChangePwd;
        private ToolStripMenuItem menuOperatorManager;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem menuExit;
        private ToolStripMenuItem menuSetting;
        private ToolStripMenuItem menuSetCom;
        private ToolStripMenuItem menuSetLanguage;
        private ToolStripMenuItem menuSetMeterCmd;
        private ToolStripMenuItem menuItems;
        private ToolStripMenuItem menuReadItemsManagement;
        private ToolStripMenuItem menuWrittingItemsManagement;
        private ToolStripMenuItem menuCommunication;
        private ToolStripMenuItem menuViewComLog;
        private ToolStripMenuItem menuReadMeterFree;
        private ToolStripMenuItem menuWriteMeterFree;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem menuReadMeterByItem;
        private ToolStripMenuItem menuWrittingMeterByItem;
        private ToolStripMenuItem menuAbout;
        private ToolStripSeparator toolStripMenuItem9;
        private ToolStripMenuItem menuReadLoadCurve_DLMS;
        private ToolStripSeparator toolStripMenuItem10;
        private ImageList imageList1;
        private ToolStripMenuItem menuReadEvent_DLMS;
        private ToolStripMenuItem menuDialg;
        private ToolStripMenuItem menuRightManager;
        /// <summary>
        /// Kept hidden (Visible = false in the designer); its items carry small numeric Tags, and
        /// it is still the form's MainMenuStrip.
        /// </summary>
        public MenuStrip menuStrip1;
        private ToolStripMenuItem menuTouConfig;
        /// <summary>
        /// Also hidden, but it is the source of the navigation tree: Main_Load copies its top items
        /// and their direct drop-down items into treeView1, and each item's Tag is the key later
        /// passed to LoadMdiForm.
        /// </summary>
        public MenuStrip menuStrip2;
        private ToolStripMenuItem menu_MeterState;
        private ToolStripMenuItem menu_ReadMeterInfo;
        private ImageList imageList2;
        private ToolStripMenuItem menu_MeterParameter;
        private ToolStripMenuItem menu_MeterPara;
        private Panel panel3;
        private Panel panel2;
        private SplitContainer splitContainer1;
        private TreeView treeView1;
        private SplitContainer splitContainer2;
        private Panel pnMain;
        private Panel panel4;
        private RichTextBox richTextBox;
        /// <summary>
        /// The "Load Profile Data" item; Main_Load removes it in German mode, and its click handler
        /// opens the child keyed by its Tag.
        /// </summary>
        private ToolStripMenuItem m;
        private ToolStripMenuItem menu_NormalEventData;
        private SplitContainer splitContainer3;
        private Button btnClear;
        private ToolStripMenuItem menu_TOU;
        private ToolStripMenuItem menu_ReadInstantaneousData;
        private ToolStripMenuItem menu_DisplayConfig;
        private ToolStripMenuItem menu_RTC;
        private ToolStripMenuItem menu_BillingParameter;
        private ToolStripMenuItem menu_MDPara;
        private ToolStripMenuItem menu_ClearData;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem currentEnergyDataToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem menu_billingData;
        private ToolBarButton btnExit;
        private ToolBarButton toolBarButton1;
        private ToolBarButton btnSetCOM;
        private ToolBarButton tbChangeMeter;
        private ToolBarButton tbRole;
        private ToolBarButton tbUser;
        private ToolBarButton tbPassword;
        private ToolBarButton tbSwitchUser;
        /// <summary>
        /// Buttons are looked up by their Name string (for example toolBar1.Buttons["tbRole"]), so
        /// renaming a button in the designer breaks those lookups and the click dispatch.
        /// </summary>
        private ToolBar toolBar1;
        private ToolStripMenuItem menu_DisplayContent;
        private ToolStripMenuItem menu_loadProfileConfig;
        private ToolStripMenuItem menu_dailyProfileConfig;
        private ToolStripMenuItem menu_eventParameter;
        private ToolStripMenuItem menu_StatusWords;
        private ToolStripMenuItem menu_serviseInformation;

        #region SelfDefined
        /// <summary>
        /// Supplies localized text by key; GetLocalLanguage and WriteLogInRichedit both read
        /// through it.
        /// </summary>
        private Language lang = new Language();
        private IniFiles.IniFiles fvis = new IniFiles.IniFiles();
        /// <summary>
        /// Display name for the meter, mapped from the raw config value in the constructor;
        /// LoadMdiForm uses it as the fallback title when MeterDesc is not configured.
        /// </summary>
        string MeterKind = "";//电表种类
        /// <summary>
        /// Prefix for the window title; LoadMdiForm re-reads it from the config file on each call.
        /// </summary>
        private string MeterDesc = "";
        /// <summary>
        /// Raw MeterKind value from sys.cfg, kept unmapped because the permission query matches it
        /// against ArtRightList.MeterType.
        /// </summary>
        private string MeterOriginal = "";
        /// <summary>
        /// Reader for sys.cfg in the startup folder; the constructor sets its file name before any
        /// value is read.
        /// </summary>
        private IniFiles.IniFiles file = new IniFiles.IniFiles();
        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Controls must exist before anything else runs, so InitializeComponent comes first;
        /// FontSettings and GetLocalLanguage both touch designer controls.
        /// </summary>
        public Main_SinglePhaseBasic()
        {
            InitializeComponent();       
            f = this;
            file.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettings(file);
            GetLocalLanguage();

            
            // The match is case-insensitive because the value is lowercased first, so "BH10005"
            // also maps to "SKAT 115"; any other value is used unchanged as the display name.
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
                    MeterKind = MeterOriginal;
                    break;
            }



            // When MeterDesc is absent the raw config value is the default here, while LoadMdiForm
            // later falls back to the mapped MeterKind instead.
            MeterDesc = file.ReadStrValue("Config", "MeterDesc", MeterOriginal);
            // Any operator other than "admin" (in any letter case) loses the role and user toolbar
            // buttons; SetMenuEnable separately handles the matching menu items by level.
            if (Login._operator.ToLower() != "admin")//管理员权限
            {
                toolBar1.Buttons["tbRole"].Enabled = false;
                toolBar1.Buttons["tbUser"].Enabled = false;
            }
        }



        /// <summary>
        /// Applies the configured fonts: SurfaceFont/SurfaceFontSize to the whole form and
        /// MenuFont/MenuFontSize to the navigation tree, with Arial as the default family.
        /// </summary>
        private void FontSettings(IniFiles.IniFiles file)
        {
            string menuName=file.ReadStrValue("Config", "MenuFont","Arial");
            string surfaceName=file.ReadStrValue("Config", "SurfaceFont","Arial");
            float menuSize, surfaceSize;
            try
            {
                // Invariant culture keeps "12.75" readable on systems that use a comma as the
                // decimal mark; a value that cannot be parsed falls back to 13, not to the 12.75
                // default.
                if (!float.TryParse(file.ReadStrValue("Config", "MenuFontSize", "12.75"), NumberStyles.Float, CultureInfo.InvariantCulture, out menuSize))
                    menuSize = 13;
                if (!float.TryParse(file.ReadStrValue("Config", "SurfaceFontSize", "9"), NumberStyles.Float, CultureInfo.InvariantCulture, out surfaceSize))
                    surfaceSize = 9;
            }
            catch
            {
                menuSize = 13;
                surfaceSize = 9;
            }
            this.Font = new Font(surfaceName, surfaceSize);
            treeView1.Font = new Font(menuName, menuSize);
            // Sizes the top pane of the log area to fit the clear button; with the designer height
            // of 39 px the splitter lands at 78.
            splitContainer3.SplitterDistance = btnClear.Height * 2;
        }

        /// <summary>
        /// A Form cannot be added to another control's Controls while it is top-level, so TopLevel
        /// is cleared first; the form then fills pnMain borderless, and the title becomes
        /// MeterDesc, a space, and the form's text.
        /// </summary>
        private void Show(Form form)
        {
            if (form == null)
                return;
            form.TopLevel = false;
            form.WindowState = FormWindowState.Maximized;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            pnMain.Controls.Add(form);
            form.Show();
            form.BringToFront();
            this.Text = MeterDesc + " " + form.Text;
        }

        /// <summary>
        /// Works out the rights first, then builds the child form named by the tree or menu Tag.
        /// Names not listed in the switch produce no form and leave the panel unchanged.
        /// </summary>
        private void ShowChildForm(string name)
        {
            bool canRead=false;
            bool canWrite=false;
            // Levels above Login.UserLevel.admin get full read and write rights without a database
            // lookup.
            if (Login.flag > Login.UserLevel.admin)//supper admin and admin
            {
                canRead = true;
                canWrite = true;
            }
            else
            {
                // The level goes in as a bare number, and single quotes in the meter type and menu
                // name are doubled so they stay inside the SQL string literals.
                string strSql = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='" + MeterOriginal.Replace("'", "''") + "'";
                strSql = string.Format(strSql, Login.flag, name.Replace("'", "''"));
                DatabaseTool dt = new DatabaseTool(DatabaseFunc.Kind);
                DataTable dtbl = dt.GetTable(strSql);
                // With no matching row both rights stay false; when a row exists, each flag text
                // must be "True" or "False" (any case) for Convert.ToBoolean to accept it.
                if (dtbl.Rows.Count > 0)
                {
           
                    canRead = Convert.ToBoolean(dtbl.Rows[0]["CanRead"].ToString());
                    canWrite = Convert.ToBoolean(dtbl.Rows[0]["CanWrite"].ToString());

                }
            }

            // Each case passes this window and the computed rights to the child's constructor;
            // some children take only canRead.
            switch (name)
            {





                case "ReadDemand":

                    ReadDemand readDemand = new ReadDemand(this, canRead);
                    Show(readDemand);
                    break;



                case "ReadInstantaneousData":
                    ReadInstantaneousData instantaneousData = new ReadInstantaneousData(this,canRead);
                    Show(instantaneousData);
                    break;





                case "TOU"://Meter Parameter Confit
                    TOU tOU = new TOU(this, canRead, canWrite);
                    Show(tOU);
                    break;












                case "ReadCurrentEnergyData":
                    ReadCurrentEnergyData currentEnd = new ReadCurrentEnergyData(this, canRead);
                    Show(currentEnd);
                    break;



                case "ReadCurrentMDData":
                    ReadCurrentMDData currentMDData = new ReadCurrentMDData(this, canRead);
                    Show(currentMDData);
                    break;

         




                case "ReadDailyProfileConfig":
                    ReadDailyProfileConfig dailyProfileConfig = new ReadDailyProfileConfig(this, canRead, canWrite);
                    Show(dailyProfileConfig);
                    break;



            }
        }

        /// <summary>
        /// Same embedding as the Form overload for plain controls, except the title uses " - " as
        /// the separator.
        /// </summary>
        private void Show(Control form)
        {
            if (form == null)
                return;
            form.Dock = DockStyle.Fill;
            pnMain.Controls.Add(form);
            form.Show();
            form.BringToFront();
            this.Text = MeterDesc + " - " + form.Text;
        }



        /// <summary>
        /// Replaces the designer captions with localized text by key, and copies the COM and exit
        /// captions into the toolbar tooltips, so the menu texts must be set before those two
        /// lines.
        /// </summary>
        private void GetLocalLanguage()
        {
            menuSystem.Text = lang.GetLanguage("System");
            menuLogin.Text = lang.GetLanguage("Login");
            menuLoginOut.Text = lang.GetLanguage("LoginOut");
            menuChangePwd.Text = lang.GetLanguage("ChangePwd");
            menuOperatorManager.Text = lang.GetLanguage("OperatorManager");
            menuViewComLog.Text = lang.GetLanguage("ViewComLog");
            menuExit.Text = lang.GetLanguage("Exit");

            menuSetting.Text = lang.GetLanguage("Setting");
            menuSetCom.Text = lang.GetLanguage("SetCOM");
            menuSetLanguage.Text = lang.GetLanguage("SetLanguage");
            menuSetMeterCmd.Text = lang.GetLanguage("SetMeterKind");

            menuItems.Text = lang.GetLanguage("MeterManager");
            menuReadItemsManagement.Text = lang.GetLanguage("ReadProjectManagement");
            menuWrittingItemsManagement.Text = lang.GetLanguage("WriteProjectManagement");


            menuCommunication.Text = lang.GetLanguage("Communication");
            menuDialg.Text = lang.GetLanguage("RemoteCom");
            menuReadMeterFree.Text = lang.GetLanguage("ReadMeterFree");
            menuWriteMeterFree.Text = lang.GetLanguage("WriteMeterFree");
            menuReadMeterByItem.Text = lang.GetLanguage("ReadMeterByProject");
            menuWrittingMeterByItem.Text = lang.GetLanguage("WriteMeterByProject");
            menuAbout.Text = lang.GetLanguage("About");

            menuReadLoadCurve_DLMS.Text = lang.GetLanguage("LoadCurve");
            menuReadEvent_DLMS.Text = lang.GetLanguage("EventRecord");


            toolBar1.Buttons["btnSetCOM"].ToolTipText = menuSetCom.Text;

            toolBar1.Buttons["btnExit"].ToolTipText = menuExit.Text;


            menuRightManager.Text= lang.GetLanguage("AuthorizationManagement");


            menu_MeterState.Text = lang.GetLanguage("MeterState");
            menu_MeterParameter.Text = lang.GetLanguage("MeterParameter");
            m.Text = lang.GetLanguage("ReadLoadProfile");
            menu_ReadMeterInfo.Text = lang.GetLanguage("ReadMeterInfo");
            menu_ReadInstantaneousData.Text = lang.GetLanguage("ReadInstantaneousData");

            menu_MeterPara.Text = lang.GetLanguage("BasicParameter");

            menu_RTC.Text = lang.GetLanguage("RTC");


            menu_MDPara.Text = lang.GetLanguage("MDPara");
            menu_TOU.Text = lang.GetLanguage("Tariff");

            menu_BillingParameter.Text = lang.GetLanguage("BillingParameter");
            menu_DisplayConfig.Text = lang.GetLanguage("LCDDisplayConfig");

            menu_NormalEventData.Text = lang.GetLanguage("ReadEventData");
            menu_ClearData.Text = lang.GetLanguage("ClearData");
            menu_DisplayContent.Text = lang.GetLanguage("LCDDisplayContent");


            currentEnergyDataToolStripMenuItem.Text = lang.GetLanguage("ReadCurrentEnergyData");
            toolStripMenuItem2.Text = lang.GetLanguage("ReadCurrentMDData");
            toolStripMenuItem1.Text = lang.GetLanguage("ReadDailyLoadProfile");


            menu_billingData.Text = lang.GetLanguage("ReadBillingData");
            menu_loadProfileConfig.Text = lang.GetLanguage("ReadLoadProfileConfig");
            menu_dailyProfileConfig.Text = lang.GetLanguage("ReadDailyProfileConfig");
            menu_eventParameter.Text = lang.GetLanguage("EventParameter");
            menu_StatusWords.Text = lang.GetLanguage("StatusWords");

            btnClear.Text = lang.GetLanguage("Clear");

            menu_serviseInformation.Text = lang.GetLanguage("serviseInformation");
        }

        /// <summary>
        /// Root nodes are top-level menu copies with no form of their own; only child nodes open a
        /// form, using the Tag copied from their menu item.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Level == 0)
                return;
           LoadMdiForm(e.Node.Tag.ToString());
        }

        /// <summary>
        /// Menu items are removed before CopyMenuToTree runs, so in German mode the removed entries
        /// never appear in the navigation tree.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
            this.Text = MeterDesc;
            SetMenuEnable(Login.flag);
            if (Properties.Settings.Default.bGerman)
            {
                menu_MeterState.DropDownItems.Remove(m);
                menu_MeterState.DropDownItems.Remove(toolStripMenuItem2);
                menu_MeterParameter.DropDownItems.Remove(menu_loadProfileConfig);
                menu_MeterParameter.DropDownItems.Remove(menu_dailyProfileConfig);
                menu_MeterParameter.DropDownItems.Remove(menu_MDPara);
            }

            #region 关联主窗口下的菜单到treeview
            CopyMenuToTree(menuStrip2, treeView1);
            #endregion
        }


        /// <summary>
        /// Builds one tree level per top menu item (image 1) and one level beneath it from that
        /// item's drop-down list, copying Text, Tag and Name so node selection can reuse the menu
        /// Tags.
        /// </summary>
        private void CopyMenuToTree(MenuStrip menu, TreeView tree)
        {
            foreach (ToolStripMenuItem tsmi in menu.Items)
            {
                TreeNode tn = new TreeNode(tsmi.Text);
                tn.Tag = tsmi.Tag;//data
                tn.Name = tsmi.Name;
                tn.ImageIndex = 1;
                tn.SelectedImageIndex = 1;
                tree.Nodes.Add(tn);//copy tsmi
                CopySub(tsmi, tn);
            }
            // Reads Nodes[0] only to reach the tree, so the menu must have produced at least one
            // node; the whole tree is then expanded.
            treeView1.Nodes[0].TreeView.ExpandAll();
        }

        /// <summary>
        /// Copies only direct drop-down items, so deeper submenus would not reach the tree; each
        /// child node shows image 2, and image 3 when selected.
        /// </summary>
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (ToolStripItem tsi in item.DropDownItems)
            {
                TreeNode tn = new TreeNode(tsi.Text);
                tn.Tag = tsi.Tag;//data
                tn.Name = tsi.Name;
                tn.ImageIndex = 2;
                tn.SelectedImageIndex = 3;
                node.Nodes.Add(tn);
            } 
        }

        /// <summary>
        /// Recursively enables each menu item whose numeric Tag is at or below the given level; for
        /// example, at level 1 a Tag of "1" stays enabled and "2" is disabled. Separators are
        /// skipped because they are not ToolStripMenuItem.
        /// </summary>
        private void GetMenuItem(ToolStripMenuItem m, int level)
        {
            if (m.DropDownItems.Count > 0)
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (level >= Convert.ToInt16(m.DropDownItems[i].Tag))
                            m.DropDownItems[i].Enabled = true;
                        else
                            m.DropDownItems[i].Enabled = false;
                        ToolStripMenuItem subM = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItem(subM, level);
                    }
                }
        }

        /// <summary>
        /// Only the operator and rights management items are gated here, and both are enabled for
        /// levels at or above admin.
        /// </summary>
        private void SetMenuEnable(int level)
        {
            if (level >= Login.UserLevel.admin)//admin
            {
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
        /// Returns true both when a child with that Name already exists (it is activated) and when
        /// the USB key check fails, so callers that return early on true do nothing in either case.
        /// </summary>
        private bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            if (!UsbKey.CheckUsbKey())//Usbkey disconnected
                return true;
            for (int i = 0; i < this.MdiChildren.Length; i++)
            {
                if (this.MdiChildren[i].Name == ChildrenFormName)
                {
                    this.MdiChildren[i].Activate();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Opens the panel child keyed by ChildrenFormName. The reuse branch finds an existing
        /// child only if its Name equals the key, because ContainsKey looks controls up by Name.
        /// </summary>
        private void LoadMdiForm(string ChildrenFormName)
        {
            if (!UsbKey.CheckUsbKey())//Usbkey disconnected
                return;

            // Re-read on every call so a changed MeterDesc in sys.cfg shows in the title without
            // restarting.
            MeterDesc = file.ReadStrValue("Config", "MeterDesc", MeterKind);
            if (pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                Control form = pnMain.Controls[ChildrenFormName];
                form.Dock = DockStyle.Fill;
                form.Visible = true;
                form.BringToFront();
                this.Text = MeterDesc + " - " + form.Text;
                return;
            }
            else
            {
                ShowChildForm(ChildrenFormName);
            }
        }


        private void menuFileUpLoad_Click(object sender, EventArgs e)//系统更新终端文件
        {
        }


        private void menuReadMeterFree_Click(object sender, EventArgs e)//自由抄表
        {
            if (CheckMdiFormIsExist("ReadMeterFree"))
                return;

        }


        private void menuReadMeterByItem_Click(object sender, EventArgs e)//方案抄表
        {
            if (CheckMdiFormIsExist("ReadMeterByItem"))
                return;

        }

        private void menuAbout_Click(object sender, EventArgs e)//关于我们
        {
        }



        private void menuLogin_Click(object sender, EventArgs e)//登陆系统
        {
        }

        private void menuExit_Click(object sender, EventArgs e)//退出
        {
            // Closing the main window; whatever the application does after that is decided by the
            // caller that showed it.
            Close();
        }

        private void menuSetMeterCmd_Click(object sender, EventArgs e)//设置命令
        {
            if (CheckMdiFormIsExist("SetMeterCmd"))
                return;
        }


        private void menuReadItemsManagement_Click(object sender, EventArgs e)//抄表方案管理--
        {
            if (CheckMdiFormIsExist("ReadingItemsManagement"))
                return;
        }

        private void menuSelectMeterKind_Click(object sender, EventArgs e)//切换电表类型
        {

            // Reads MeterKind from a fresh reader on sys.cfg, separate from the form's own file
            // field.
            IniFiles.IniFiles myFile = new IniFiles.IniFiles();
            myFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string flag = myFile.ReadStrValue("Config", "MeterKind", "");
        }


        private void menuSetCom_Click(object sender, EventArgs e)//通信端口
        {
        }

        private void menuWriteMeterFree_Click(object sender, EventArgs e)//自由编程
        {

            if (CheckMdiFormIsExist("WriteMeterFree"))
                return;

        }

        private void menuReadEvent_DLMS_Click(object sender, EventArgs e)//读事件记录
        {
            if (CheckMdiFormIsExist("ReadEvent_DLMS"))
                return;
        }

        private void menuReadLoadCurve_DLMS_Click(object sender, EventArgs e)//读负荷曲线
        {
     
                if (CheckMdiFormIsExist("ReadLoadCurve_DLMS"))
                    return;

           
        }

        private void menuWrittingItemsManagement_Click(object sender, EventArgs e)//编程方案管理
        {
            if (CheckMdiFormIsExist("WrittingItemsManagement"))
                return;
        }

        private void menuWrittingMeterByItem_Click(object sender, EventArgs e)//方案编程
        {
            if (CheckMdiFormIsExist("WrittingMeterByItem"))
                return;
        }

        private void menuSetLanguage_Click(object sender, EventArgs e)//设置语言类型
        {

        }
        /// <summary>
        /// Routes toolbar clicks by button Name to the matching menu handlers, so both entry points
        /// share one code path; tbSwitchUser goes through the login handler.
        /// </summary>
        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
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
                case "tbUser":
                    menuOperatorManager_Click(sender, e);
                    break;
                case "tbRole":
                    menuRightManager_Click(sender, e);
                    break;
                case "tbPassword":
                    menuChangePwd_Click(sender, e);
                    break;
                case "tbChangeMeter":
                    menuSelectMeterKind_Click(sender, e);
                    break;
                case "tbSwitchUser":
                    menuLogin_Click(sender, e);
                    break;
            }
        }

        private void menuLoginOut_Click(object sender, EventArgs e)//注销
        {
        }

        private void menuChangePwd_Click(object sender, EventArgs e)//修改密码
        {
        }


        private void menuCreatUserVersion_Click(object sender, EventArgs e)//设置操作员
        {
            if (CheckMdiFormIsExist("CreatUserVersion"))
                return;
        }

        private void menuViewComLog_Click(object sender, EventArgs e)
        {

            if (CheckMdiFormIsExist("ViewComLog"))
                return;
        }

        private void menuOperatorManager_Click(object sender, EventArgs e)
        {
        }

        private void menuDialg_Click(object sender, EventArgs e)
        {
            // Shown modally with this window as owner, so the main window is blocked until the
            // dialog closes.
            Dial dial = new Dial();
            dial.ShowDialog(this);
        }

        /// <summary>
        /// Opens the child as an MDI child after CheckMdiFormIsExist, which activates an existing
        /// copy instead of opening a second one.
        /// </summary>
        private void menuReadCurrentEnergy_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadCurrentEnergy"))
                return;
            ReadCurrentEnergy currentEnergy = new ReadCurrentEnergy();
            currentEnergy.MdiParent = this;
            currentEnergy.WindowState = FormWindowState.Maximized;
            currentEnergy.Show();
        }

        private void menuRightManager_Click(object sender, EventArgs e)
        {
            // Reads MeterKind from a fresh reader on sys.cfg and compares it case-sensitively with
            // the literal text in the switch.
            IniFiles.IniFiles file = new IniFiles.IniFiles();
            file.IniFileName = file.IniFileName = Application.StartupPath + "\\sys.cfg";
            string MeterKind = file.ReadStrValue("Config", "MeterKind", "");
            switch (MeterKind)
            {
                case "Single phase meter":
                    break;
                
                default:;
                    break;
            }
        }

        private void menuTouConfig_Click(object sender, EventArgs e)//TOU计费配置
        {

            if (CheckMdiFormIsExist("TouConfig"))
                return;
        }


        private void menu_ReadEnergy_Click(object sender, EventArgs e)
        {

        }

        private void menu_ReadLoadProfile_Click(object sender, EventArgs e)
        {

        }

        private void menu_ReadMeterInfo_Click(object sender, EventArgs e)
        {
             // Uses the item's Tag as the form key, the same key a tree node copied from this item
             // would pass.
             LoadMdiForm(menu_ReadMeterInfo.Tag.ToString());
        }

        private void menu_MeterPara_Click(object sender, EventArgs e)//Meter Parameter Config
        {
            LoadMdiForm(menu_MeterPara.Tag.ToString());

        }

        private void menu_ProfileConfig_Dialy_Click(object sender, EventArgs e)
        {

        }

        private void menu_DisplayConfig_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Appends text in the given color to the log box. The color applies to the appended text
        /// because it is set on the empty selection at the end before appending.
        /// </summary>
        public void WriteLogInRichedit(Color color, string s)
        {
            richTextBox.SelectionColor = color;
            // When the text contains the localized "ShakeHand" phrase, a timestamp in the form
            // dd/MM/yyyy HH:mm:ss goes before it. The escaped slashes keep a literal '/' whatever
            // date separator the current culture uses.
            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != -1)
            {
                FormatData formatData = new FormatData();
                string time = "\r" + DateTime.Now.ToString("dd\\/MM\\/yyyy") + " " + DateTime.Now.ToString("HH:mm:ss");
                // The leading "\r" starts the timestamp on a new line, except when the box is
                // still empty.
                if (richTextBox.Lines.Length == 0) time = time.Replace("\r", "");
                richTextBox.AppendText(time);
            }
            richTextBox.AppendText(s);
            // Moves the caret to the end and scrolls there; Refresh repaints at once, so the line
            // shows even if the calling thread keeps working right after.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            richTextBox.Refresh();
        }



        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears only the log box text; the selection color set by earlier writes is reset
            // along with it.
            richTextBox.Text = string.Empty;
        }

        private void menu_ReadHisEnergy_Click(object sender, EventArgs e)//Read History Energy
        {
          
        }

        private void menu_ReadLoadProfile_Instant_Click(object sender, EventArgs e)//Read Load Profile Instant
        {
                LoadMdiForm(m.Tag.ToString());
        }

        private void menu_NormalEventData_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_NormalEventData.Tag.ToString());

        }

        /// <summary>
        /// Pins the tree pane at 380 px on every resize. The setter throws when 380 does not fit
        /// the container's current width, and the catch ignores that so the resize continues.
        /// </summary>
        private void Main_SinglePhaseBasic_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                splitContainer1.SplitterDistance = 380;
            }
            catch (Exception)
            {
                

            }
        }

        /// <summary>
        /// Disposes the designer's component container, which holds the two image lists, before the
        /// base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. menuStrip1, menuStrip2 and toolBar1 are all hidden, so navigation
        /// happens through the tree built from menuStrip2. Those items' Tags are child-form keys,
        /// while menuStrip1 items carry numeric levels.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main_SinglePhaseBasic));
            this.menu_loadProfileConfig = new ToolStripMenuItem();
            this.menuStrip1 = new MenuStrip();
            this.menuSystem = new ToolStripMenuItem();
            this.menuLogin = new ToolStripMenuItem();
            this.menuLoginOut = new ToolStripMenuItem();
            this.menuChangePwd = new ToolStripMenuItem();
            this.menuOperatorManager = new ToolStripMenuItem();
            this.menuRightManager = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.menuViewComLog = new ToolStripMenuItem();
            this.menuExit = new ToolStripMenuItem();
            this.menuSetting = new ToolStripMenuItem();
            this.menuSetCom = new ToolStripMenuItem();
            this.menuSetLanguage = new ToolStripMenuItem();
            this.menuSetMeterCmd = new ToolStripMenuItem();
            this.menuItems = new ToolStripMenuItem();
            this.menuReadItemsManagement = new ToolStripMenuItem();
            this.menuWrittingItemsManagement = new ToolStripMenuItem();
            this.menuCommunication = new ToolStripMenuItem();
            this.menuDialg = new ToolStripMenuItem();
            this.menuReadMeterFree = new ToolStripMenuItem();
            this.menuWriteMeterFree = new ToolStripMenuItem();
            this.toolStripMenuItem8 = new ToolStripSeparator();
            this.menuReadMeterByItem = new ToolStripMenuItem();
            this.menuWrittingMeterByItem = new ToolStripMenuItem();
            this.toolStripMenuItem9 = new ToolStripSeparator();
            this.menuTouConfig = new ToolStripMenuItem();
            this.menuReadLoadCurve_DLMS = new ToolStripMenuItem();
            this.menuReadEvent_DLMS = new ToolStripMenuItem();
            this.menuAbout = new ToolStripMenuItem();
            this.toolStripMenuItem10 = new ToolStripSeparator();
            this.imageList1 = new ImageList(this.components);
            this.menuStrip2 = new MenuStrip();
            this.menu_MeterState = new ToolStripMenuItem();
            this.menu_serviseInformation = new ToolStripMenuItem();
            this.menu_ReadMeterInfo = new ToolStripMenuItem();
            this.currentEnergyDataToolStripMenuItem = new ToolStripMenuItem();
            this.menu_ReadInstantaneousData = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.m = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.menu_billingData = new ToolStripMenuItem();
            this.menu_NormalEventData = new ToolStripMenuItem();
            this.menu_MeterParameter = new ToolStripMenuItem();
            this.menu_MeterPara = new ToolStripMenuItem();
            this.menu_RTC = new ToolStripMenuItem();
            this.menu_DisplayConfig = new ToolStripMenuItem();
            this.menu_DisplayContent = new ToolStripMenuItem();
            this.menu_TOU = new ToolStripMenuItem();
            this.menu_StatusWords = new ToolStripMenuItem();
            this.menu_dailyProfileConfig = new ToolStripMenuItem();
            this.menu_BillingParameter = new ToolStripMenuItem();
            this.menu_MDPara = new ToolStripMenuItem();
            this.menu_eventParameter = new ToolStripMenuItem();
            this.menu_ClearData = new ToolStripMenuItem();
            this.imageList2 = new ImageList(this.components);
            this.panel3 = new Panel();
            this.panel2 = new Panel();
            this.splitContainer1 = new SplitContainer();
            this.treeView1 = new TreeView();
            this.splitContainer2 = new SplitContainer();
            this.pnMain = new Panel();
            this.panel4 = new Panel();
            this.splitContainer3 = new SplitContainer();
            this.richTextBox = new RichTextBox();
            this.btnExit = new ToolBarButton();
            this.toolBarButton1 = new ToolBarButton();
            this.btnSetCOM = new ToolBarButton();
            this.tbChangeMeter = new ToolBarButton();
            this.tbRole = new ToolBarButton();
            this.tbUser = new ToolBarButton();
            this.tbPassword = new ToolBarButton();
            this.tbSwitchUser = new ToolBarButton();
            this.toolBar1 = new ToolBar();
            this.btnClear = new Button();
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
            this.menu_loadProfileConfig.Size = new Size(188, 22);
            this.menu_loadProfileConfig.Tag = "ReadLoadProfileConfig";
            this.menu_loadProfileConfig.Text = "Load Profile Config";
            // 
            // menuStrip1
            // 
            this.menuStrip1.AllowMerge = false;
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.menuSystem,
            this.menuSetting,
            this.menuItems,
            this.menuCommunication,
            this.menuAbout});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new Size(1344, 25);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // menuSystem
            // 
            this.menuSystem.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuLogin,
            this.menuLoginOut,
            this.menuChangePwd,
            this.menuOperatorManager,
            this.menuRightManager,
            this.toolStripMenuItem3,
            this.menuViewComLog,
            this.menuExit});
            this.menuSystem.Name = "menuSystem";
            this.menuSystem.Size = new Size(44, 21);
            this.menuSystem.Tag = "0";
            this.menuSystem.Text = "系统";
            // 
            // menuLogin
            // 
            this.menuLogin.Name = "menuLogin";
            this.menuLogin.Size = new Size(148, 22);
            this.menuLogin.Tag = "0";
            this.menuLogin.Text = "登录";
            this.menuLogin.Click += new EventHandler(this.menuLogin_Click);
            // 
            // menuLoginOut
            // 
            this.menuLoginOut.Name = "menuLoginOut";
            this.menuLoginOut.Size = new Size(148, 22);
            this.menuLoginOut.Tag = "0";
            this.menuLoginOut.Text = "注销";
            this.menuLoginOut.Visible = false;
            this.menuLoginOut.Click += new EventHandler(this.menuLoginOut_Click);
            // 
            // menuChangePwd
            // 
            this.menuChangePwd.Name = "menuChangePwd";
            this.menuChangePwd.Size = new Size(148, 22);
            this.menuChangePwd.Tag = "1";
            this.menuChangePwd.Text = "修改密码";
            this.menuChangePwd.Click += new EventHandler(this.menuChangePwd_Click);
            // 
            // menuOperatorManager
            // 
            this.menuOperatorManager.Name = "menuOperatorManager";
            this.menuOperatorManager.Size = new Size(148, 22);
            this.menuOperatorManager.Tag = "2";
            this.menuOperatorManager.Text = "操作员管理";
            this.menuOperatorManager.Click += new EventHandler(this.menuOperatorManager_Click);
            // 
            // menuRightManager
            // 
            this.menuRightManager.Name = "menuRightManager";
            this.menuRightManager.Size = new Size(148, 22);
            this.menuRightManager.Tag = "0";
            this.menuRightManager.Text = "权限管理";
            this.menuRightManager.Click += new EventHandler(this.menuRightManager_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(145, 6);
            // 
            // menuViewComLog
            // 
            this.menuViewComLog.Name = "menuViewComLog";
            this.menuViewComLog.Size = new Size(148, 22);
            this.menuViewComLog.Tag = "1";
            this.menuViewComLog.Text = "查看通信日志";
            this.menuViewComLog.Visible = false;
            this.menuViewComLog.Click += new EventHandler(this.menuViewComLog_Click);
            // 
            // menuExit
            // 
            this.menuExit.Name = "menuExit";
            this.menuExit.Size = new Size(148, 22);
            this.menuExit.Tag = "0";
            this.menuExit.Text = "退出";
            this.menuExit.Click += new EventHandler(this.menuExit_Click);
            // 
            // menuSetting
            // 
            this.menuSetting.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuSetCom,
            this.menuSetLanguage,
            this.menuSetMeterCmd});
            this.menuSetting.Name = "menuSetting";
            this.menuSetting.Size = new Size(44, 21);
            this.menuSetting.Tag = "0";
            this.menuSetting.Text = "设置";
            // 
            // menuSetCom
            // 
            this.menuSetCom.Name = "menuSetCom";
            this.menuSetCom.Size = new Size(148, 22);
            this.menuSetCom.Tag = "1";
            this.menuSetCom.Text = "通信端口";
            this.menuSetCom.Click += new EventHandler(this.menuSetCom_Click);
            // 
            // menuSetLanguage
            // 
            this.menuSetLanguage.Name = "menuSetLanguage";
            this.menuSetLanguage.Size = new Size(148, 22);
            this.menuSetLanguage.Tag = "1";
            this.menuSetLanguage.Text = "软件语言";
            this.menuSetLanguage.Click += new EventHandler(this.menuSetLanguage_Click);
            // 
            // menuSetMeterCmd
            // 
            this.menuSetMeterCmd.Name = "menuSetMeterCmd";
            this.menuSetMeterCmd.Size = new Size(148, 22);
            this.menuSetMeterCmd.Tag = "SuperAdmin";
            this.menuSetMeterCmd.Text = "表计命令配置";
            this.menuSetMeterCmd.Visible = false;
            this.menuSetMeterCmd.Click += new EventHandler(this.menuSetMeterCmd_Click);
            // 
            // menuItems
            // 
            this.menuItems.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuReadItemsManagement,
            this.menuWrittingItemsManagement});
            this.menuItems.Name = "menuItems";
            this.menuItems.Size = new Size(44, 21);
            this.menuItems.Tag = "0";
            this.menuItems.Text = "方案";
            this.menuItems.Visible = false;
            // 
            // menuReadItemsManagement
            // 
            this.menuReadItemsManagement.Name = "menuReadItemsManagement";
            this.menuReadItemsManagement.Size = new Size(148, 22);
            this.menuReadItemsManagement.Tag = "2";
            this.menuReadItemsManagement.Text = "抄表方案管理";
            this.menuReadItemsManagement.Click += new EventHandler(this.menuReadItemsManagement_Click);
            // 
            // menuWrittingItemsManagement
            // 
            this.menuWrittingItemsManagement.Name = "menuWrittingItemsManagement";
            this.menuWrittingItemsManagement.Size = new Size(148, 22);
            this.menuWrittingItemsManagement.Tag = "2";
            this.menuWrittingItemsManagement.Text = "编程方案管理";
            this.menuWrittingItemsManagement.Click += new EventHandler(this.menuWrittingItemsManagement_Click);
            // 
            // menuCommunication
            // 
            this.menuCommunication.DropDownItems.AddRange(new ToolStripItem[] {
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
            this.menuCommunication.Size = new Size(44, 21);
            this.menuCommunication.Tag = "0";
            this.menuCommunication.Text = "通信";
            this.menuCommunication.Visible = false;
            // 
            // menuDialg
            // 
            this.menuDialg.Name = "menuDialg";
            this.menuDialg.Size = new Size(144, 22);
            this.menuDialg.Tag = "1";
            this.menuDialg.Text = "电话拨号";
            this.menuDialg.Click += new EventHandler(this.menuDialg_Click);
            // 
            // menuReadMeterFree
            // 
            this.menuReadMeterFree.Name = "menuReadMeterFree";
            this.menuReadMeterFree.Size = new Size(144, 22);
            this.menuReadMeterFree.Tag = "1";
            this.menuReadMeterFree.Text = "自由抄表";
            this.menuReadMeterFree.Click += new EventHandler(this.menuReadMeterFree_Click);
            // 
            // menuWriteMeterFree
            // 
            this.menuWriteMeterFree.Name = "menuWriteMeterFree";
            this.menuWriteMeterFree.Size = new Size(144, 22);
            this.menuWriteMeterFree.Tag = "2";
            this.menuWriteMeterFree.Text = "自由编程";
            this.menuWriteMeterFree.Click += new EventHandler(this.menuWriteMeterFree_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new Size(141, 6);
            // 
            // menuReadMeterByItem
            // 
            this.menuReadMeterByItem.Name = "menuReadMeterByItem";
            this.menuReadMeterByItem.Size = new Size(144, 22);
            this.menuReadMeterByItem.Tag = "1";
            this.menuReadMeterByItem.Text = "方案抄表";
            this.menuReadMeterByItem.Click += new EventHandler(this.menuReadMeterByItem_Click);
            // 
            // menuWrittingMeterByItem
            // 
            this.menuWrittingMeterByItem.Name = "menuWrittingMeterByItem";
            this.menuWrittingMeterByItem.Size = new Size(144, 22);
            this.menuWrittingMeterByItem.Tag = "2";
            this.menuWrittingMeterByItem.Text = "方案编程";
            this.menuWrittingMeterByItem.Click += new EventHandler(this.menuWrittingMeterByItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new Size(141, 6);
            // 
            // menuTouConfig
            // 
            this.menuTouConfig.Name = "menuTouConfig";
            this.menuTouConfig.Size = new Size(144, 22);
            this.menuTouConfig.Tag = "1";
            this.menuTouConfig.Text = "TOU Config";
            this.menuTouConfig.Click += new EventHandler(this.menuTouConfig_Click);
            // 
            // menuReadLoadCurve_DLMS
            // 
            this.menuReadLoadCurve_DLMS.Name = "menuReadLoadCurve_DLMS";
            this.menuReadLoadCurve_DLMS.Size = new Size(144, 22);
            this.menuReadLoadCurve_DLMS.Tag = "1";
            this.menuReadLoadCurve_DLMS.Text = "负荷曲线";
            this.menuReadLoadCurve_DLMS.Click += new EventHandler(this.menuReadLoadCurve_DLMS_Click);
            // 
            // menuReadEvent_DLMS
            // 
            this.menuReadEvent_DLMS.Name = "menuReadEvent_DLMS";
            this.menuReadEvent_DLMS.Size = new Size(144, 22);
            this.menuReadEvent_DLMS.Tag = "1";
            this.menuReadEvent_DLMS.Text = "读事件记录";
            this.menuReadEvent_DLMS.Click += new EventHandler(this.menuReadEvent_DLMS_Click);
            // 
            // menuAbout
            // 
            this.menuAbout.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem10});
            this.menuAbout.Name = "menuAbout";
            this.menuAbout.Size = new Size(44, 21);
            this.menuAbout.Tag = "0";
            this.menuAbout.Text = "关于";
            this.menuAbout.Click += new EventHandler(this.menuAbout_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new Size(57, 6);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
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
            this.menuStrip2.Items.AddRange(new ToolStripItem[] {
            this.menu_MeterState,
            this.menu_MeterParameter});
            this.menuStrip2.Location = new Point(0, 0);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Padding = new Padding(7, 2, 0, 2);
            this.menuStrip2.Size = new Size(1344, 25);
            this.menuStrip2.TabIndex = 8;
            this.menuStrip2.Text = "menuStrip2";
            this.menuStrip2.Visible = false;
            // 
            // menu_MeterState
            // 
            this.menu_MeterState.DropDownItems.AddRange(new ToolStripItem[] {
            this.menu_serviseInformation,
            this.menu_ReadMeterInfo,
            this.currentEnergyDataToolStripMenuItem,
            this.menu_ReadInstantaneousData,
            this.toolStripMenuItem2,
            this.m,
            this.toolStripMenuItem1,
            this.menu_billingData,
            this.menu_NormalEventData});
            this.menu_MeterState.Name = "menu_MeterState";
            this.menu_MeterState.Size = new Size(68, 21);
            this.menu_MeterState.Tag = "0";
            this.menu_MeterState.Text = "电表状态";
            // 
            // menu_serviseInformation
            // 
            this.menu_serviseInformation.Name = "menu_serviseInformation";
            this.menu_serviseInformation.Size = new Size(231, 22);
            this.menu_serviseInformation.Tag = "ReadServiseInformation";
            this.menu_serviseInformation.Text = "Servise information";
            // 
            // menu_ReadMeterInfo
            // 
            this.menu_ReadMeterInfo.Name = "menu_ReadMeterInfo";
            this.menu_ReadMeterInfo.Size = new Size(231, 22);
            this.menu_ReadMeterInfo.Tag = "ReadMeterInfo";
            this.menu_ReadMeterInfo.Text = "电表信息";
            this.menu_ReadMeterInfo.Click += new EventHandler(this.menu_ReadMeterInfo_Click);
            // 
            // currentEnergyDataToolStripMenuItem
            // 
            this.currentEnergyDataToolStripMenuItem.Name = "currentEnergyDataToolStripMenuItem";
            this.currentEnergyDataToolStripMenuItem.Size = new Size(231, 22);
            this.currentEnergyDataToolStripMenuItem.Tag = "ReadCurrentEnergyData";
            this.currentEnergyDataToolStripMenuItem.Text = "Current Energy Data";
            // 
            // menu_ReadInstantaneousData
            // 
            this.menu_ReadInstantaneousData.Name = "menu_ReadInstantaneousData";
            this.menu_ReadInstantaneousData.Size = new Size(231, 22);
            this.menu_ReadInstantaneousData.Tag = "ReadInstantaneousData";
            this.menu_ReadInstantaneousData.Text = "瞬时量数据";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(231, 22);
            this.toolStripMenuItem2.Tag = "ReadCurrentMDData";
            this.toolStripMenuItem2.Text = "Current Max.Demand Data";
            // 
            // m
            // 
            this.m.Name = "m";
            this.m.Size = new Size(231, 22);
            this.m.Tag = "ReadLoadProfile";
            this.m.Text = "Load Profile Data";
            this.m.Click += new EventHandler(this.menu_ReadLoadProfile_Instant_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(231, 22);
            this.toolStripMenuItem1.Tag = "ReadDailyLoadProfile";
            this.toolStripMenuItem1.Text = "Daily Load Profile Data";
            // 
            // menu_billingData
            // 
            this.menu_billingData.Name = "menu_billingData";
            this.menu_billingData.Size = new Size(231, 22);
            this.menu_billingData.Tag = "ReadBillingData";
            this.menu_billingData.Text = "Billing Data";
            // 
            // menu_NormalEventData
            // 
            this.menu_NormalEventData.Name = "menu_NormalEventData";
            this.menu_NormalEventData.Size = new Size(231, 22);
            this.menu_NormalEventData.Tag = "ReadEventData";
            this.menu_NormalEventData.Text = "ReadEventData";
            this.menu_NormalEventData.Click += new EventHandler(this.menu_NormalEventData_Click);
            // 
            // menu_MeterParameter
            // 
            this.menu_MeterParameter.DropDownItems.AddRange(new ToolStripItem[] {
            this.menu_MeterPara,
            this.menu_RTC,
            this.menu_DisplayConfig,
            this.menu_DisplayContent,
            this.menu_TOU,
            this.menu_StatusWords,
            this.menu_loadProfileConfig,
            this.menu_dailyProfileConfig,
            this.menu_BillingParameter,
            this.menu_MDPara,
            this.menu_eventParameter,
            this.menu_ClearData});
            this.menu_MeterParameter.Name = "menu_MeterParameter";
            this.menu_MeterParameter.Size = new Size(68, 21);
            this.menu_MeterParameter.Text = "电表参数";
            // 
            // menu_MeterPara
            // 
            this.menu_MeterPara.Name = "menu_MeterPara";
            this.menu_MeterPara.Size = new Size(188, 22);
            this.menu_MeterPara.Tag = "MeterPara";
            this.menu_MeterPara.Text = "基本参数";
            this.menu_MeterPara.Click += new EventHandler(this.menu_MeterPara_Click);
            // 
            // menu_RTC
            // 
            this.menu_RTC.Name = "menu_RTC";
            this.menu_RTC.Size = new Size(188, 22);
            this.menu_RTC.Tag = "RTC";
            this.menu_RTC.Text = "RTC";
            // 
            // menu_DisplayConfig
            // 
            this.menu_DisplayConfig.Name = "menu_DisplayConfig";
            this.menu_DisplayConfig.Size = new Size(188, 22);
            this.menu_DisplayConfig.Tag = "DisplayConfig";
            this.menu_DisplayConfig.Text = "LCD显示";
            // 
            // menu_DisplayContent
            // 
            this.menu_DisplayContent.Name = "menu_DisplayContent";
            this.menu_DisplayContent.Size = new Size(188, 22);
            this.menu_DisplayContent.Tag = "DisplayContent";
            this.menu_DisplayContent.Text = "LCD对象";
            // 
            // menu_TOU
            // 
            this.menu_TOU.Name = "menu_TOU";
            this.menu_TOU.Size = new Size(188, 22);
            this.menu_TOU.Tag = "TOU";
            this.menu_TOU.Text = "TOU";
            // 
            // menu_StatusWords
            // 
            this.menu_StatusWords.Name = "menu_StatusWords";
            this.menu_StatusWords.Size = new Size(188, 22);
            this.menu_StatusWords.Tag = "StatusWords";
            this.menu_StatusWords.Text = "status words";
            // 
            // menu_dailyProfileConfig
            // 
            this.menu_dailyProfileConfig.Name = "menu_dailyProfileConfig";
            this.menu_dailyProfileConfig.Size = new Size(188, 22);
            this.menu_dailyProfileConfig.Tag = "ReadDailyProfileConfig";
            this.menu_dailyProfileConfig.Text = "Daily Profile Config";
            // 
            // menu_BillingParameter
            // 
            this.menu_BillingParameter.Name = "menu_BillingParameter";
            this.menu_BillingParameter.Size = new Size(188, 22);
            this.menu_BillingParameter.Tag = "BillingParameter";
            this.menu_BillingParameter.Text = "结算配置";
            // 
            // menu_MDPara
            // 
            this.menu_MDPara.Name = "menu_MDPara";
            this.menu_MDPara.Size = new Size(188, 22);
            this.menu_MDPara.Tag = "MDPara";
            this.menu_MDPara.Text = "需量参数";
            // 
            // menu_eventParameter
            // 
            this.menu_eventParameter.Name = "menu_eventParameter";
            this.menu_eventParameter.Size = new Size(188, 22);
            this.menu_eventParameter.Tag = "EventParameter";
            this.menu_eventParameter.Text = "EventParameter";
            // 
            // menu_ClearData
            // 
            this.menu_ClearData.Name = "menu_ClearData";
            this.menu_ClearData.Size = new Size(188, 22);
            this.menu_ClearData.Tag = "ClearData";
            this.menu_ClearData.Text = "总清";
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = Color.Transparent;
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
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 45);
            this.panel3.Margin = new Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1344, 710);
            this.panel3.TabIndex = 13;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.splitContainer1);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1344, 710);
            this.panel2.TabIndex = 13;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = BorderStyle.Fixed3D;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Margin = new Padding(3, 4, 3, 4);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new Size(1344, 710);
            this.splitContainer1.SplitterDistance = 366;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeView1
            // 
            this.treeView1.BackColor = Color.LightYellow;
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.Font = new Font("Arial", 12.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList2;
            this.treeView1.Location = new Point(0, 0);
            this.treeView1.Margin = new Padding(3, 4, 3, 4);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new Size(362, 706);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = BorderStyle.Fixed3D;
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.FixedPanel = FixedPanel.Panel2;
            this.splitContainer2.Location = new Point(0, 0);
            this.splitContainer2.Margin = new Padding(3, 4, 3, 4);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.pnMain);
            this.splitContainer2.Panel2.Controls.Add(this.panel4);
            this.splitContainer2.Size = new Size(977, 710);
            this.splitContainer2.SplitterDistance = 757;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 0;
            // 
            // pnMain
            // 
            this.pnMain.Dock = DockStyle.Fill;
            this.pnMain.Font = new Font("Arial", 12.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.pnMain.Location = new Point(0, 0);
            this.pnMain.Margin = new Padding(3, 4, 3, 4);
            this.pnMain.Name = "pnMain";
            this.pnMain.Size = new Size(753, 706);
            this.pnMain.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer3);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(0, 0);
            this.panel4.Margin = new Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(215, 706);
            this.panel4.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = DockStyle.Fill;
            this.splitContainer3.Location = new Point(0, 0);
            this.splitContainer3.Margin = new Padding(3, 4, 3, 4);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = Orientation.Horizontal;
            this.splitContainer3.Panel1.AutoScroll = true;
            this.splitContainer3.Panel1.BackColor = Color.White;
            this.splitContainer3.Panel1.Controls.Add(this.btnClear);
            this.splitContainer3.Panel2.Controls.Add(this.richTextBox);
            this.splitContainer3.Size = new Size(215, 706);
            this.splitContainer3.SplitterDistance = 76;
            this.splitContainer3.SplitterWidth = 5;
            this.splitContainer3.TabIndex = 0;
            // 
            // richTextBox
            // 
            this.richTextBox.BackColor = Color.LightYellow;
            this.richTextBox.Dock = DockStyle.Fill;
            this.richTextBox.Location = new Point(0, 0);
            this.richTextBox.Margin = new Padding(3, 4, 3, 4);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.Size = new Size(215, 625);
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
            this.toolBarButton1.Style = ToolBarButtonStyle.Separator;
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
            this.tbPassword.ToolTipText = "Change User's Password";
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
            this.toolBar1.BorderStyle = BorderStyle.FixedSingle;
            this.toolBar1.Buttons.AddRange(new ToolBarButton[] {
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
            this.toolBar1.Location = new Point(0, 0);
            this.toolBar1.Margin = new Padding(2);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new Size(1344, 45);
            this.toolBar1.TabIndex = 11;
            this.toolBar1.Visible = false;
            this.toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.btnClear.Image = Properties.Resources.drop;
            this.btnClear.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnClear.Location = new Point(15, 17);
            this.btnClear.Margin = new Padding(3, 4, 3, 4);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(179, 39);
            this.btnClear.TabIndex = 0;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            // 
            // Main_SinglePhaseBasic
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(1344, 755);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.menuStrip2);
            this.Controls.Add(this.menuStrip1);
            this.Font = new Font("Arial", 9F);
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "Main_SinglePhaseBasic";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.Main_Load);
            this.SizeChanged += new EventHandler(this.Main_SinglePhaseBasic_SizeChanged);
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
      }



}
