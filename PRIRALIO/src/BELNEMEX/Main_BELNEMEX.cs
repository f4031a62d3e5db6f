/*
 * Runs the main window: it translates the menu texts, reads the meter kind from sys.cfg, and turns
 * the hidden second menu strip into the navigation tree on the left. Selecting a child node, or
 * clicking one of the matching menu items, passes that item's Tag string to LoadMdiForm.
 * LoadMdiForm either brings forward a view already hosted in pnMain under that name, or has
 * ShowChildForm look up read/write rights and embed a new view. The window title is kept as the
 * meter kind plus the current view's text. The read-only rich text box on the right collects
 * coloured log lines, with a timestamp added before handshake messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using IniFiles;
using Database;
using Dial;
using UsbKeyApp;

namespace PRIRALIO.BELNEMEX
{
    public partial class Main_BELNEMEX : Form
    {
        /// <summary>
        /// Public and static; the constructor sets it to the most recently constructed main window.
        /// </summary>
        public static Form f = null;
        Language lang = new Language();
        IniFiles.IniFiles fvis = new IniFiles.IniFiles();
        /// <summary>
        /// Value of [Config] MeterKind in sys.cfg, or empty if that key is absent. It prefixes the
        /// window title and filters the MeterType column in the rights query.
        /// </summary>
        private string MeterKind = "";


        public Main_BELNEMEX()
        {
            InitializeComponent();
            f = this;
            // Must run after InitializeComponent, because it writes into the menu items and
            // toolbar buttons that InitializeComponent creates.
            GetLocalLanguage();
            IniFiles.IniFiles fvis = new IniFiles.IniFiles();
            fvis.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = fvis.ReadStrValue("Config", "MeterKind", "");
            // The operator name is compared case-insensitively, so "Admin" also passes. Any other
            // name gets the role and user toolbar buttons disabled; the buttons are found by their
            // Name key.
            if (Login._operator.ToLower() != "admin")
            {
                toolBar1.Buttons["tbRole"].Enabled = false;
                toolBar1.Buttons["tbUser"].Enabled = false;
            }
        }

        #region 页面切换

        private void Show(Form form)
        {
            if (form == null) return;
            // A Form must stop being top-level before it can be added to another control's
            // Controls collection; WinForms rejects the Add otherwise.
            form.TopLevel = false;
            form.WindowState = FormWindowState.Maximized;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            pnMain.Controls.Add(form);

            form.Show();
            // Views shown earlier stay in pnMain, so bringing this one to the front is what makes
            // it the visible one.
            form.BringToFront();


            // For example, with MeterKind "Single phase meter", the title becomes "Single phase
            // meter - " followed by the view's own text.
            this.Text = MeterKind + " - " + form.Text;
        }

        private void ShowChildForm(string name)
        {

            // Both rights default to false, so an operator with no matching ArtRightList row gets
            // a view that can neither read nor write.
            bool read = false;
            bool write = false;
            //如果是后台登录 给予最大权限
            if (Login.flag > Login.UserLevel.admin)
            {
                read = true;
                write = true;
            }
            else
            {
                //获得权限内容
                string sql = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='" + (MeterKind ?? "").Replace("'", "''") + "'";
                // {0} becomes the numeric user level and {1} the menu name with its single quotes
                // doubled. The meter kind was already concatenated in above with the same quoting.
                sql = string.Format(sql, Login.flag, (name ?? "").Replace("'", "''"));
                DatabaseTool dbconn = new DatabaseTool(DatabaseFunc.Kind);
                DataTable dt = dbconn.GetTable(sql);
                // Only the first matching row is used. Its CanRead and CanWrite values go through
                // Convert.ToBoolean on their text, so they must read "True" or "False"
                // (case-insensitive) or a FormatException is thrown.
                if (dt.Rows.Count > 0)
                {
                    read = Convert.ToBoolean(dt.Rows[0]["CanRead"].ToString());
                    write = Convert.ToBoolean(dt.Rows[0]["CanWrite"].ToString());
                }
            }
            // Only MeterPara, MDPara, DisplayConfig and ClearData build a view; any other name,
            // listed or not, leaves pnMain as it was. ClearData receives only the write right.
            switch (name)
            {
                case "ReadMeterInfo":
                    break;
                case "ReadCurrentEnergyData":
                    break;
                case "ReadInstantaneousData":
                    break;
                case "ReadHistoryEnergyData":

                    break;
                case "ReadCurrentMDData":

                    break;
                case "MeterPara":
                    MeterPara mp = new MeterPara(this, read, write);
                    Show(mp);

                    break;
                case "RTC":

                    break;
                case "BillingParameter":
                    break;
                case "MDPara":
                    MDPara md = new MDPara(this, read, write);
                    Show(md);
                    break;
                case "DisplayConfig":
                    DisplayConfig dc = new DisplayConfig(this, read, write);
                    Show(dc);
                    break;
                case "DisplayContent":

                    break;
                case "ClearData":
                    ClearData cd = new ClearData(this, write);
                    Show(cd);
                    break;
            }


        }

        /// <summary>
        /// Overload for plain controls. It skips the top-level and border settings that exist only
        /// on Form, but otherwise docks, shows and titles the control the same way.
        /// </summary>
        private void Show(Control form)
        {
            if (form == null) return;
            form.Dock = DockStyle.Fill;
            pnMain.Controls.Add(form);

            form.Show();
            form.BringToFront();

            this.Text = MeterKind + " - " + form.Text;
        }
        #endregion

        #region 多语言
        /// <summary>
        /// Every text is looked up by key in the Language object, so a missing translation affects
        /// only that one item.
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

            // The tooltips copy the already translated menu texts, so these two lines must stay
            // after the assignments for menuSetCom and menuExit.
            toolBar1.Buttons["btnSetCOM"].ToolTipText = menuSetCom.Text;
            toolBar1.Buttons["btnExit"].ToolTipText = menuExit.Text;

            menuRightManager.Text = lang.GetLanguage("AuthorizationManagement");

            menu_MeterState.Text = lang.GetLanguage("MeterState");
            menu_MeterParameter.Text = lang.GetLanguage("MeterParameter");

            menu_LoadProfile.Text = lang.GetLanguage("ReadLoadProfile");
            menu_ReadBillingDemand.Text = lang.GetLanguage("ReadBillingDemand");

            menu_ReadMeterInfo.Text = lang.GetLanguage("ReadMeterInfo");
            menu_ReadInstantaneousData.Text = lang.GetLanguage("ReadInstantaneousData");

            menu_MeterPara.Text = lang.GetLanguage("BasicParameter");
            menu_RTC.Text = lang.GetLanguage("RTC");
            menu_MDPara.Text = lang.GetLanguage("MDPara");
            menu_BillingParameter.Text = lang.GetLanguage("BillingParameter");
            menu_DisplayConfig.Text = lang.GetLanguage("LCDDisplayConfig");

            menu_NormalEventData.Text = lang.GetLanguage("ReadEventData");

            menu_ClearData.Text = lang.GetLanguage("ClearData");
            menu_ProfileConfig.Text = lang.GetLanguage("ReadLoadProfile");
            //各版本独有菜单
            menu_DisplayContent.Text = lang.GetLanguage("LCDDisplayContent");

            currentEnergyDataToolStripMenuItem.Text = lang.GetLanguage("ReadCurrentEnergyData");
            menu_MaxDemand.Text = lang.GetLanguage("ReadMDData");

            menu_DailyProfile.Text = lang.GetLanguage("ReadDailyLoadProfile");
            menu_billingData.Text = lang.GetLanguage("ReadBillingData");
            menu_loadProfileConfig.Text = lang.GetLanguage("ReadLoadProfileConfig");
            menu_dailyProfileConfig.Text = lang.GetLanguage("ReadDailyProfileConfig");

           
            menu_eventParameter.Text = lang.GetLanguage("EventParameter");


            menu_readHistoryEnergyData.Text = lang.GetLanguage("HistoryEnergyData");
            btnClear.Text = lang.GetLanguage("Clear");
        }
        #endregion

        #region 树节点点击事件
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {

            // Level-0 nodes are the two group headings copied from menuStrip2; only their children
            // carry a view name in their Tag. Every child left in the tree has a string Tag, so
            // the ToString call has a value to work on.
            if (e.Node.Level == 0) return;
            LoadMdiForm(e.Node.Tag.ToString());

        }


        #endregion

        #region 电表信息

        private void Main_Load(object sender, EventArgs e)
        {

            this.WindowState = FormWindowState.Maximized;

            this.Text = MeterKind;
            // Affects only items in menuStrip1, which the designer keeps hidden; the visible
            // navigation is the tree built below.
            SetMenuEnable(Login.flag);
            // These items are removed before CopyMenuToTree builds the tree. The tree is a one-time
            // copy, so any removal after that call would not reach it.
            menu_MeterParameter.DropDownItems.Remove(menu_ProfileConfig);
            menu_MeterState.DropDownItems.Remove(menu_ReadHisEnergy);
            menu_MeterState.DropDownItems.Remove(menu_ReadEnergy);
            menu_MeterState.DropDownItems.Remove(menu_ReadBillingDemand);
            menu_MeterState.DropDownItems.Remove(menu_LoadProfile);

            menu_MeterState.DropDownItems.Remove(menu_DailyProfile);
            menu_MeterState.DropDownItems.Remove(menu_billingData);
            menu_MeterState.DropDownItems.Remove(menu_NormalEventData);
            menu_MeterParameter.DropDownItems.Remove(menu_TOU);

            menu_MeterParameter.DropDownItems.Remove(menu_loadProfileConfig);
            menu_MeterParameter.DropDownItems.Remove(menu_dailyProfileConfig);
            menu_MeterParameter.DropDownItems.Remove(menu_eventParameter);
            
            // After the removals the tree holds 5 meter-state children (ReadMeterInfo,
            // ReadCurrentEnergyData, ReadHistoryEnergyData, ReadInstantaneousData,
            // ReadCurrentMDData). It also holds 7 parameter children (MeterPara, RTC,
            // DisplayConfig, DisplayContent, BillingParameter, MDPara, ClearData).
            CopyMenuToTree(menuStrip2, treeView1);
        }
        private void CopyMenuToTree(MenuStrip menu, TreeView tree)
        {
            // Each top-level item becomes a root node using image 1, with its Text, Tag and Name
            // copied. The foreach casts every strip item to ToolStripMenuItem, which all of
            // menuStrip2's items are.
            foreach (ToolStripMenuItem t1 in menu.Items)
            {
                TreeNode node = new TreeNode(t1.Text);
                node.Tag = t1.Tag;
                node.Name = t1.Name;
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                tree.Nodes.Add(node);
                CopySub(t1, node);
            }
            // ExpandAll is reached through the first root node, so a menu strip with no items
            // would make Nodes[0] throw ArgumentOutOfRangeException.
            this.treeView1.Nodes[0].TreeView.ExpandAll();
        }

        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            // Copies one level only: a drop-down inside a child item would not appear in the tree.
            // Child nodes use image 2, and image 3 when selected.
            foreach (ToolStripItem t1 in item.DropDownItems)
            {
                TreeNode node1 = new TreeNode(t1.Text);
                node1.Tag = t1.Tag;
                node1.Name = t1.Name;
                node1.ImageIndex = 2;
                node1.SelectedImageIndex = 3;
                node.Nodes.Add(node1);

            }

        }

        //递归调用所有menu菜单的选中状态
        private void GetMenuItem(ToolStripMenuItem m, int level)
        {
            // Each child menu item is enabled when its numeric Tag is at most the level. For
            // example, at level 1, tags "0" and "1" are enabled and tag "2" is disabled.
            // Separators are skipped. A non-numeric Tag such as "SuperAdmin" makes Convert.ToInt16
            // throw a FormatException.
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {

                        if (level >= Convert.ToInt16(m.DropDownItems[i].Tag)) m.DropDownItems[i].Enabled = true;
                        else m.DropDownItems[i].Enabled = false;
                        ToolStripMenuItem subm = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItem(subm, level);
                    }
                }
            }
        }

        //设置菜单权限相关
        private void SetMenuEnable(int level)
        {
            //设置操作员管理权限 权限管理权限
            if (level >= Login.UserLevel.admin)
            {
                // The test here is "at or above" admin, whereas ShowChildForm grants full rights
                // only to levels strictly above admin.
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
        /// 检查要打开的窗体，是显示还是新窗体
        /// </summary>
        /// <returns></returns>
        private bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            // A true result tells the caller to stop. That happens either when the USB key check
            // fails or when an MDI child with this Name exists, in which case the first such child
            // is activated.
            if (!UsbKey.CheckUsbKey()) return true;
            foreach (Form form in MdiChildren)
            {
                if (form.Name == ChildrenFormName)
                {
                    //若有，呈现第一个被检查的MdiChildren元素
                    form.Activate();
                    return true;
                }
            }
            //没有发现排在第一位的MDI窗体,因此新建一个MDI窗体
            return false;
        }

        /// <summary>
        /// The USB key check runs first, so nothing opens without the key. Reuse happens only when
        /// a hosted view's Name equals the tag string; otherwise ShowChildForm builds a new view
        /// each time.
        /// </summary>
        private void LoadMdiForm(string ChildrenFormName)
        {
            if (!UsbKey.CheckUsbKey()) return;
            if (pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                // This local hides the static field f inside this block.
                Control f = pnMain.Controls[ChildrenFormName];
                f.Dock = DockStyle.Fill;
                f.Visible = true;
                f.BringToFront();
                this.Text = MeterKind + " - " + f.Text;
            }
            else
            {
                ShowChildForm(ChildrenFormName);
            }

        }
        #endregion

        private void menuFileUpLoad_Click(object sender, EventArgs e)
        {
        }

        #region 系统菜单
        private void menuReadMeterFree_Click(object sender, EventArgs e)
        {
            // Stops when the key check fails or a child named ReadMeterFree is already open; the
            // same pattern is used by the handlers below.
            if (CheckMdiFormIsExist("ReadMeterFree")) return;

        }

        private void menuReadMeterByItem_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadMeterByItem")) return;


        }

        private void menuAbout_Click(object sender, EventArgs e)
        {
        }

        private void menuLogin_Click(object sender, EventArgs e)
        {
        }

        private void menuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 设置菜单
        private void menuSetMeterCmd_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("SetMeterCmd")) return;



        }

        #endregion

        #region 方案管理菜单
        private void menuReadItemsManagement_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadingItemsManagement")) return;


        }

        private void menuSelectMeterKind_Click(object sender, EventArgs e)
        {
            // Re-reads the meter kind, so later rights queries and titles use the new value. The
            // current title is not refreshed here.
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            f.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = f.ReadStrValue("Config", "MeterKind", "");
        }
        #endregion

        #region 设置菜单
        private void menuSetCom_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region 系统菜单
        private void menuWriteMeterFree_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("WriteMeterFree")) return;


        }

        private void menuReadEvent_DLMS_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadEvent_DLMS")) return;


        }

        private void menuReadLoadCurve_DLMS_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadLoadCurve_DLMS")) return;


        }


        private void menuWrittingItemsManagement_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("WrittingItemsManagement")) return;


        }

        private void menuWrittingMeterByItem_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("WrittingMeterByItem")) return;


        }

        private void menuSetLanguage_Click(object sender, EventArgs e)
        {
        }
        #endregion


        #region 工具栏
        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Buttons are matched by Name, so toolbar clicks reuse the menu handlers. tbSwitchUser
            // goes through the login handler, and tbChangeMeter re-reads the meter kind.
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
        #endregion

        #region 系统菜单
        private void menuLoginOut_Click(object sender, EventArgs e)
        {
        }

        private void menuChangePwd_Click(object sender, EventArgs e)
        {
        }

        private void menuCreatUserVersion_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("CreatUserVersion")) return;



        }

        private void menuViewComLog_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ViewComLog")) return;


        }

        private void menuOperatorManager_Click(object sender, EventArgs e)
        {
        }

        private void menuDialg_Click(object sender, EventArgs e)
        {
            Dial x = new Dial();
            // Modal, with this window as owner, so the main window is blocked until the dialog
            // closes.
            x.ShowDialog(this);
        }

        #region mdi菜单
        private void menuReadCurrentEnergy_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadCurrentEnergy")) return;
            ReadCurrentEnergy form = new ReadCurrentEnergy();

            // Unlike the panel-hosted views, this one is attached as an MDI child, which is what
            // CheckMdiFormIsExist searches by Name.
            form.MdiParent = this;
            form.WindowState = FormWindowState.Maximized;

            form.Show();
        }
        private void menuRightManager_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles f = new IniFiles.IniFiles();

            f.IniFileName = f.IniFileName = Application.StartupPath + "\\sys.cfg";
            // This local shadows the MeterKind field, so the value read here does not change the
            // title prefix or the rights filter.
            string MeterKind = f.ReadStrValue("Config", "MeterKind", "");
            switch (MeterKind)
            {
                case "Single phase meter":
                    {
                    }
                    break;
                default:
                    break;

            }


        }
        #region 远强表菜单

        private void menuTouConfig_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("TouConfig")) return;


        }
        #endregion

        private void menu_ReadEnergy_Click(object sender, EventArgs e)
        {
            // Takes the same path as a tree selection, using the menu item's Tag as the view name.
            LoadMdiForm(menu_ReadEnergy.Tag.ToString());
        }
        private void menu_ReadLoadProfile_Click(object sender, EventArgs e)
        {
        }
        private void menu_ReadMeterInfo_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_ReadMeterInfo.Tag.ToString());
        }

        private void menu_MeterPara_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_MeterPara.Tag.ToString());
        }

        private void menu_ProfileConfig_Dialy_Click(object sender, EventArgs e)
        {
        }

        private void menu_DisplayConfig_Click(object sender, EventArgs e)
        {
        }
        public void WriteLogInRichedit(Color color, string s)
        {
            // Setting the selection colour before appending makes the appended text take that
            // colour.
            richTextBox.SelectionColor = color;
            // A timestamp is written only when the message contains the translated "ShakeHand"
            // text, so each handshake starts a new dated entry.
            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != -1)
            {
                FormatData fdata = new FormatData();
                // Escaping the slashes makes them literal, so the date is always day/month/year
                // with "/" regardless of the culture's date separator. The timestamp is followed
                // directly by the message, with nothing in between.
                string writeString = "\r" + DateTime.Now.ToString("dd\\/MM\\/yyyy") + " " + DateTime.Now.ToString("HH:mm:ss");
                if (richTextBox.Lines.Length == 0)
                {
                    // On an empty log the leading carriage return is dropped, so the first line is
                    // not blank.
                    writeString = writeString.Replace("\r", "");
                }
                richTextBox.AppendText(writeString);
            }
            richTextBox.AppendText(s);
            // Moving the caret to the end and scrolling keeps the newest text visible. Refresh
            // then repaints at once instead of waiting for the next paint message.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            richTextBox.Refresh();
        }


        #endregion

        #region 抄表数据菜单


        #endregion
        #endregion

        #region 表计状态菜单
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Emptying the text also resets Lines, so the next handshake timestamp is written
            // without a leading line break.
            richTextBox.Text = string.Empty;
        }

        private void menu_ReadHisEnergy_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_ReadHisEnergy.Tag.ToString());
        }
        private void menu_ReadLoadProfile_Instant_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_LoadProfile.Tag.ToString());
        }

        private void menu_NormalEventData_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_NormalEventData.Tag.ToString());
        }

        

        #endregion

        #region 表计参数菜单

        #endregion

        private void Main_BELNEMEX_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Resets the log panel's top pane to 65 pixels on every resize, overriding the
                // designer's 201. A distance the container cannot accept, for example when it is
                // too small, throws, and the exception is discarded here.
                this.splitContainer3.SplitterDistance = 65;
            }
            catch (Exception e1)
            {
            }
        }

    }
}
