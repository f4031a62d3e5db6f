/*
 * Hosts a maximized main window that reads font, meter type and title settings from sys.cfg,
 * localizes its menus, and mirrors the second menu strip into a navigation tree. Selecting a tree
 * node passes the node's Tag string to LoadMdiForm. LoadMdiForm either brings an existing child
 * control in pnMain to the front or calls ShowChildForm. ShowChildForm looks up read/write rights
 * for the user level and meter type and docks the matching page into pnMain. Other pages report
 * progress through WriteLogInRichedit, which appends colored, optionally timestamped text to the
 * log pane on the right.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using PRIRALIO;
using Database;
using Protocol;

namespace PRIRALIO.CN8N403
{
    public partial class Main_CN8N403 : Form
    {
        /// <summary>
        /// Static handle to the most recently constructed instance, set in the constructor so other
        /// code can reach this form without a reference being passed in.
        /// </summary>
        public static Form f = null;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel pnMain;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.RichTextBox richTextBox;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;

        /// <summary>
        /// Supplies the localized strings for menu captions, the tooltips and the handshake marker
        /// that WriteLogInRichedit searches for.
        /// </summary>
        Language lang = new Language();

        /// <summary>
        /// Settings reader used by GetMenuItemVisable; the meter type becomes the section name and
        /// menu item names become the keys.
        /// </summary>
        IniFiles.IniFiles fvis = new IniFiles.IniFiles();

        /// <summary>
        /// Display name of the meter type, mapped from MeterOriginal in the constructor; also the
        /// fallback for MeterDesc.
        /// </summary>
        private string MeterKind = "";
        /// <summary>
        /// Raw MeterKind value from sys.cfg; ShowChildForm filters the rights table by it.
        /// </summary>
        private string MeterOriginal = "";
        private string MeterDesc = "";
        /// <summary>
        /// Field initializers, including the file reader declared further down, run before this
        /// body, so file is usable here. GetLocalLanguage runs before the Load event, so the tree
        /// built in Main_Load copies already translated captions.
        /// </summary>
        public Main_CN8N403()
        {
            InitializeComponent();
            f = this;
            file.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettings(file);
            GetLocalLanguage();

            MeterOriginal = file.ReadStrValue("Config", "MeterKind", "");
            // The comparison is case-insensitive because the value is lowered first, e.g.
            // "BH10005" becomes "bh10005" and maps to "SKAT 115"; unknown values are shown as they
            // stand.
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
            // A missing MeterDesc key falls back to the mapped MeterKind, so the title shows at
            // least the meter name.
            MeterDesc = file.ReadStrValue("Config", "MeterDesc", MeterKind);
        }

        IniFiles.IniFiles file = new IniFiles.IniFiles();
        /// <summary>
        /// Applies configured fonts to the whole form and to the navigation tree, overriding the
        /// fonts set in the designer.
        /// </summary>
        private void FontSettings(IniFiles.IniFiles file)
        {
            string menufontname = file.ReadStrValue("Config", "MenuFont", "Arial");
            string surfacefontname = file.ReadStrValue("Config", "SurfaceFont", "Arial");

            float menufontsize;
            float surfacefontsize;


            // float.Parse uses the current culture, so a value such as "12.75" can fail where the
            // decimal separator is a comma; both sizes then fall back together, even if only one
            // was bad.
            try
            {
                menufontsize = float.Parse(file.ReadStrValue("Config", "MenuFontSize", "12.75"));
                surfacefontsize = float.Parse(file.ReadStrValue("Config", "SurfaceFontSize", "9"));

            }
            catch
            {
                menufontsize = 13f;
                surfacefontsize = 9f;
            }

            this.Font = new Font(surfacefontname, surfacefontsize);
            treeView1.Font = new Font(menufontname, menufontsize);
            // Sizes the top pane of the log area from the Clear button, e.g. a 39-pixel button
            // gives a 78-pixel pane; the designer's Panel1MinSize of 52 still applies.
            splitContainer3.SplitterDistance = btnClear.Height*2;
        }

        /// <summary>
        /// Hides Form.Show() with a version that takes any control. It docks the control to fill
        /// pnMain, brings it in front of earlier pages and puts its caption in the window title.
        /// Earlier pages stay in pnMain, so LoadMdiForm can find and reuse them by name later.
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
        /// Works out rights first and then builds the page; a name with no matching case builds
        /// nothing, so the click has no visible effect.
        /// </summary>
        private void ShowChildForm(string name)
        {         

            bool CanRead = false;
            bool CanWrite = false;
            // Levels above admin skip the table lookup and get full access; admin itself and lower
            // levels go through the ArtRightList query.
            if (Login.flag > Login.UserLevel.admin)
            {
                CanRead=true;
                CanWrite=true;
            }
            else
            {
                string sql = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='{2}' ";
                // Single quotes in the menu name and meter type are doubled so that they stay
                // inside the SQL string literals; the level is an integer and is inserted as is.
                sql = string.Format(sql,Login.flag, (name ?? "").Replace("'", "''"), (MeterOriginal ?? "").Replace("'", "''"));
                Database.DatabaseTool db = new Database.DatabaseTool(DatabaseFunc.Kind);
                DataTable dt = db.GetTable(sql);
                // When no row matches, both flags stay false and the page is still built and
                // shown, with its read and write actions limited by the flags.
                if (dt.Rows.Count > 0)
                {
                    // Convert.ToBoolean on a string accepts only "True" or "False" in any case, so
                    // the columns must be stored in that form; values such as "1" throw
                    // FormatException.
                    CanRead = Convert.ToBoolean(dt.Rows[0]["CanRead"].ToString());
                    CanWrite = Convert.ToBoolean(dt.Rows[0]["CanWrite"].ToString());
                }
            }
            // The cases differ in which rights they pass: BillingData and ReadLoadProfile_MD get
            // only the read flag, and ClearData gets only the write flag.
            switch (name)
            {
                case "MeterPara":
                    {
                        MeterPara form = new MeterPara(this,CanRead,CanWrite);
                        Show(form);
                        break;
                    }
                case "EventParameter":
                    {
                        EventParameter form = new EventParameter(this,CanRead,CanWrite);
                        Show(form);
                        break;
                    }
                case "BillingData":
                    {
                        BillingData form = new BillingData(this, CanRead);
                        Show(form);
                        break;
                    }
                case "ClearData":
                    {
                        ClearData form = new ClearData(this,CanWrite);
                        Show(form);
                        break;
                    }
                case "ReadLoadProfile_MD":
                    {
                        ReadLoadProfile_MD form = new ReadLoadProfile_MD(this,CanRead);
                        Show(form);
                        break;
                    }

            }
        }
        

        /// <summary>
        /// Replaces the designer's captions with strings from lang. The tree captions come from
        /// menuStrip2, so this must run before CopyMenuToTree.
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

            // Toolbar buttons are looked up by their Name key; the tooltips reuse the menu
            // captions that were just translated.
            toolBar1.Buttons["btnSetCOM"].ToolTipText = menuSetCom.Text;
            toolBar1.Buttons["btnExit"].ToolTipText = menuExit.Text;

            menuRightManager.Text = lang.GetLanguage("AuthorizationManagement");

            //菜单项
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
            menu_DisplayConfig.Text = lang.GetLanguage("LCDDisplayConfig");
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


            btnClear.Text = lang.GetLanguage("Clear");//按钮
        }

        // mdiForm是否已存在
        private bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            if (!UsbKey.CheckUsbKey()) return true;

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
        /// Reuse depends on a control in pnMain having a Name equal to the key; otherwise
        /// ShowChildForm builds a new page and adds it on top of the others.
        /// </summary>
        private void LoadMdiForm(string ChildrenFormName)
        {
            if (!UsbKey.CheckUsbKey()) return;

            // MeterDesc is read again on every navigation, so a change to sys.cfg shows in the
            // title without a restart.
            MeterDesc = file.ReadStrValue("Config", "MeterDesc", MeterKind);
            if (this.pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                Control ctrl = this.pnMain.Controls[ChildrenFormName];
                ctrl.Dock=DockStyle.Fill;
                ctrl.Visible = true;
                ctrl.BringToFront();
                this.Text = MeterDesc+" - " + ctrl.Text;
            }
            else
            {
                ShowChildForm(ChildrenFormName);
            }
        }

        private void Main_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
            this.Text = MeterDesc;

            // This reader is not used again in this method.
            IniFiles.IniFiles fsetmetertype = new IniFiles.IniFiles();
            fsetmetertype.IniFileName = Application.StartupPath + "\\sys.cfg";

            // Sets Enabled only on the operator and rights management items of menuStrip1; the
            // tree is built from menuStrip2 and is not affected by it.
            SetMenuEnable(Login.flag);
            CopyMenuToTree(menuStrip2, treeView1);
        }

        /// <summary>
        /// Builds one root node per top-level item of menuStrip2 and one child level below each
        /// root. The Tag on every node is the page key that treeView1_AfterSelect passes on. The
        /// foreach casts every top-level item to ToolStripMenuItem, so the strip must hold only
        /// menu items.
        /// </summary>
        private void CopyMenuToTree(MenuStrip menu, TreeView tree)
        {

            foreach (ToolStripMenuItem item in menu.Items)
            {
                TreeNode node = new TreeNode(item.Text);
                node.Tag = item.Tag;
                node.Name = item.Name;
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                tree.Nodes.Add(node);
                CopySub(item, node);
            }
            // Nodes[0] needs at least one top-level item; ExpandAll then opens the whole tree.
            treeView1.Nodes[0].TreeView.ExpandAll();
        }

        /// <summary>
        /// Only the first drop-down level is copied, and separators pass through the same loop as
        /// ToolStripItem. Items disabled in the designer are left out: 7 of the 9 meter-state items
        /// and 14 of the 16 parameter items reach the tree.
        /// </summary>
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (ToolStripItem it in item.DropDownItems)
            {
                if (it.Enabled == false) continue;
                TreeNode nd = new TreeNode(it.Text);
                nd.Tag = it.Tag;
                nd.Name = it.Name;
                // Image index 2 is used for unselected child nodes and index 3 for the selected
                // one; root nodes use index 1.
                nd.ImageIndex = 2;
                nd.SelectedImageIndex = 3;
                node.Nodes.Add(nd);
            }
        }
        /// <summary>
        /// Recursively enables every submenu item whose Tag, read as a number, is at or below
        /// level. For example, at level 1 an item tagged "2" is disabled and one tagged "0" is
        /// enabled. Convert.ToInt16 turns a null Tag into 0 and throws on a non-numeric Tag.
        /// </summary>
        private void GetMenuItem(ToolStripMenuItem m, int level)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (level >= Convert.ToInt16(m.DropDownItems[i].Tag))
                            m.DropDownItems[i].Enabled = true;
                        else
                            m.DropDownItems[i].Enabled = false;
                        ToolStripMenuItem childItem = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItem(childItem, level);

                    }

                }
            }
        }

        /// <summary>
        /// Only these two items are changed here; note the "&gt;=" test, which lets admin in,
        /// whereas ShowChildForm uses "&gt;".
        /// </summary>
        private void SetMenuEnable(int level)
        {
            if (level >= Login.UserLevel.admin)
            {
                this.menuOperatorManager.Enabled = true;
                this.menuRightManager.Enabled = true;
            }
            else
            {
                this.menuOperatorManager.Enabled = false;
                this.menuRightManager.Enabled = false;
            }
        }

        /// <summary>
        /// Looks only at the second level of menuStrip1 and only ever sets Enabled to true; every
        /// item with a matching Name is enabled.
        /// </summary>
        private void EableSubMenu(string menuName)
        {
            foreach (ToolStripMenuItem item in menuStrip1.Items)
            {
                if (item.HasDropDownItems)
                {
                    for (int i = 0; i < item.DropDownItems.Count; i++)
                    {
                        if (item.DropDownItems[i] is ToolStripMenuItem)
                        {
                            if (item.DropDownItems[i].Name == menuName)
                                item.DropDownItems[i].Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each button copies the Enabled state of the menu item whose Name equals the button's
        /// Tag. For example, btnSetCOM, tagged "menuSetCom", follows menuSetCom. A button whose Tag
        /// matches no item, such as btnExit, keeps its current state.
        /// </summary>
        private void SetToolBarButtonEnable()
        {
            bool found = false;
            foreach (ToolBarButton btn in toolBar1.Buttons)
            {
                found = false;
                // Separators are skipped before btn.Tag is read, so a separator without a Tag
                // never reaches ToString.
                if (btn.Style == ToolBarButtonStyle.Separator) continue;
                foreach (ToolStripMenuItem item in menuStrip1.Items)
                {
                    if (item.HasDropDownItems)
                    {
                        for (int i = 0; i < item.DropDownItems.Count; i++)
                        {
                            if (item.DropDownItems[i].Name == btn.Tag.ToString())
                            {
                                btn.Enabled = item.DropDownItems[i].Enabled;
                                found = true;
                                break;
                            }
                        }
                    }
                    // Once a match is found in one top-level menu, the remaining menus are not
                    // searched.
                    if (found)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Items tagged "0" stay enabled whatever the argument; every other second-level item of
        /// menuStrip1 takes the given state. Tag.ToString() throws on an item without a Tag.
        /// </summary>
        private void SetAllSubMenu(bool enable)
        {
            foreach (ToolStripMenuItem item in menuStrip1.Items)
            {
                if (item.HasDropDownItems)
                {
                    for (int i = 0; i < item.DropDownItems.Count; i++)
                    {
                        if (item.DropDownItems[i] is ToolStripMenuItem)
                        {
                            if (item.DropDownItems[i].Tag.ToString() == "0")
                                item.DropDownItems[i].Enabled = true;
                            else
                                item.DropDownItems[i].Enabled = enable;
                        }
                    }
                }
            }
        }

        private void menuLogin_Click(object sender, EventArgs e)
        {
            

        }
        private void SetMenuAndToolBarVisable()
        {
           
        }

        /// <summary>
        /// Recursively hides every menu item that has a non-empty value under its Name in the
        /// section named by meter. A missing or empty value shows the item again, so each call sets
        /// visibility on every item it walks through.
        /// </summary>
        private void GetMenuItemVisable(ToolStripMenuItem m, string meter)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        string s1 = fvis.ReadStrValue(meter, m.DropDownItems[i].Name, "");
                        if (s1 != "")
                            m.DropDownItems[i].Visible = false;
                        else
                            m.DropDownItems[i].Visible = true;
                        ToolStripMenuItem childItem = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItemVisable(childItem, meter);

                    }

                }
            }

        }
        private void menuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Routes toolbar clicks by button Name to the matching menu handler; names with no case do
        /// nothing.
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
                case "btnExit":
                    menuExit_Click(sender, e);
                    break;
            }


        }

        private void menuLoginOut_Click(object sender, EventArgs e)
        {
            
        }

        private void menuDialg_Click(object sender, EventArgs e)
        {
            Dial frm = new Dial();
            // Modal, with this form as owner, so the main window is blocked until the dialog
            // closes.
            frm.ShowDialog(this);
        }
    
        /// <summary>
        /// Opens an MDI child rather than a page in pnMain; it returns early if the key check fails
        /// or a child of that name is already open.
        /// </summary>
        private void menuReadCurrentEnergy_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadCurrentEnergy")) return;

            ReadCurrentEnergy form = new ReadCurrentEnergy();          
            form.MdiParent = this;           
            form.WindowState = FormWindowState.Maximized;
            form.Show();
        }

        private void menuRightManager_Click(object sender, EventArgs e)
        {
           
        }

        private void menu_ReadEnergy_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_ReadEnergy.Tag.ToString());
        }

        private void menu_ReadLoadProfile_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_ReadLoadProfile_MD.Tag.ToString());
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Root nodes only group their children; only child nodes carry a page key in their
            // Tag.
            if (e.Node.Level == 0)
                return;
            LoadMdiForm(e.Node.Tag.ToString());
        }

        private void menu_ReadDemand_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_ReadDemand.Tag.ToString());
        }

        private void menu_ReadMeterInfo_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_ReadMeterInfo.Tag.ToString());
        }
        #region  写通行日志
        /// <summary>
        /// The color is set on the empty selection at the caret before appending, so it applies to
        /// the text appended next.
        /// </summary>
        public void WriteLogInRichedit(Color color, string s)
        {
            richTextBox.SelectionColor = color;
            // Messages that contain the localized handshake text start a new timestamped block,
            // formatted as day/month/year and 24-hour time.
            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != -1)
            {
                FormatData fdate = new FormatData();
                // The escaped slashes produce literal '/' characters, whatever date separator the
                // current culture uses.
                string time = "\r" + DateTime.Now.ToString("dd\\/MM\\/yyyy") + " " + DateTime.Now.ToString("HH:mm:ss");
                // The leading carriage return is dropped when the box is still empty, so the log
                // does not start with a blank line.
                if (richTextBox.Lines.Length == 0)
                    time = time.Replace("\r", "");
                richTextBox.AppendText(time);
            }
            richTextBox.AppendText(s);
            // Moves the caret to the end and scrolls to it, then refreshes at once so the line
            // shows even while a long operation keeps the UI thread busy.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            richTextBox.Refresh();
        }
        #endregion

       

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

        /// <summary>
        /// Setting SplitterDistance to its current value does nothing, so it is moved by one pixel
        /// and back to make the container lay out its panels again at the new window size.
        /// </summary>
        private void Main_CN8N403_SizeChanged(object sender, EventArgs e)
        {
            int distance = splitContainer2.SplitterDistance;
            splitContainer2.SplitterDistance = distance - 1;
            splitContainer2.SplitterDistance = distance;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            richTextBox.Text = string.Empty;
        }
    }
}
