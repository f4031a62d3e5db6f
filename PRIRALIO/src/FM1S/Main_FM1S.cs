/*
 * Hosts a meter tool's main window: a navigation tree on the left, a content panel in the middle
 * and a coloured log box on the right. On load, some entries are pruned from the second menu strip
 * and the rest is copied into the tree, so each leaf node carries the same Tag string as its menu
 * item. Selecting a leaf, or clicking one of the wired menu items, passes that Tag to LoadMdiForm.
 * LoadMdiForm either brings an already embedded child back to the front or asks ShowChildForm to
 * build one. ShowChildForm decides read and write rights from the login level and the ArtRightList
 * table, then docks the new form into pnMain. The meter kind read from sys.cfg is shared by the
 * window title, the rights query and the title of every shown child.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PRIRALIO.Properties;

using IniFiles;
using Protocol;
using Database;




namespace PRIRALIO.FM1S
{
    public partial class Main_FM1S : Form
	{
        /// <summary>
        /// Supplies localized texts by key, both for the menu captions and for the handshake marker
        /// that WriteLogInRichedit searches for.
        /// </summary>
        Language lang = new Language();
        IniFiles.IniFiles fvis = new IniFiles.IniFiles();
        /// <summary>
        /// Meter type from sys.cfg. It becomes the title prefix and the MeterType filter of the
        /// rights query.
        /// </summary>
        private string MeterKind = "";
        /// <summary>
        /// Static handle to the most recently constructed main window, assigned in the constructor.
        /// </summary>
        public static Form f = null;
        public Main_FM1S()
        {
            // Controls must exist before GetLocalLanguage can overwrite their captions and toolbar
            // tooltips.
            InitializeComponent();
            f = this;
            GetLocalLanguage();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Read here and again by menuSelectMeterKind_Click. It becomes an empty string when
            // sys.cfg lacks the key, and it feeds both the window title and the rights query.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            // Only the operator named admin, compared case-insensitively, keeps the role and user
            // toolbar buttons enabled. The buttons are looked up by the Name set in the designer.
            if (Login._operator.ToLower() != "admin")
            {
                toolBar1.Buttons["tbRole"].Enabled = false;
                toolBar1.Buttons["tbUser"].Enabled = false;
            }
        }

        /// <summary>
        /// Embeds a Form as a borderless, filling child of pnMain. Earlier children stay in
        /// pnMain.Controls, so LoadMdiForm can find them again by name.
        /// </summary>
        private void Show(Form form)
        {
            if (form == null) return;
            // A WinForms Form that is still top-level cannot be added to another control's
            // Controls collection, so this must come before the Add below.
            form.TopLevel = false;
            form.WindowState = FormWindowState.Maximized;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            pnMain.Controls.Add(form);
            form.Show();
            form.BringToFront();
            // The title becomes the meter kind, a dash, and the child's caption, for example "X -
            // Y" for meter kind X and a child titled Y.
            this.Text = MeterKind + " - " + form.Text;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal: a'b becomes
        /// a''b. Null passes through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Works out the current user's rights for one page name, then builds and embeds the
        /// matching form. Names without a case below create nothing and leave the panel unchanged.
        /// </summary>
        private void ShowChildForm(string name)
        {
            bool canRead = false;
            bool canWrite = false;
            // Levels above admin skip the database lookup and get both read and write rights.
            if (Login.flag > Login.UserLevel.admin)
            {
                canRead = true;
                canWrite = true;
            }
            else
            {
                // ArtRightCode takes the numeric login level unquoted. MenuName and MeterType are
                // quoted, escaped strings that have to match the Tag and the configured meter
                // kind.
                string sql = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='" + EscapeSql(MeterKind) + "'";
                sql = string.Format(sql, Login.flag, EscapeSql(name));
                DatabaseTool dbtool = new DatabaseTool(DatabaseFunc.Kind);
                DataTable dt = dbtool.GetTable(sql);
                // With no matching row, both rights stay false, and the form is still created,
                // only without rights. Only the first row is used when several match.
                if (dt.Rows.Count > 0)
                {
                    // Convert.ToBoolean on a string accepts only True or False text, in any case,
                    // so the stored values must read that way.
                    canRead = Convert.ToBoolean(dt.Rows[0]["CanRead"].ToString());
                    canWrite = Convert.ToBoolean(dt.Rows[0]["CanWrite"].ToString());
                }
            }
            
            switch (name)
            {
                case "MeterPara":
                    MeterPara form1 = new MeterPara(this, canRead, canWrite);
                    Show(form1);
                    return;
                // This name and several others below return without showing anything, so selecting
                // them has no visible effect.
                case "DisplayContent":
                    return;
                case "DisplayConfig":
                    DisplayConfig form3 = new DisplayConfig(this, canRead,canWrite);
                    Show(form3);
                    return;
                case "RTC":
                    RTC form4 = new RTC(this, canRead,canWrite);
                    Show(form4);
                    return;
                case "ReadCurrentEnergyData":
                    // Read-only pages receive only canRead; canWrite is computed but not passed to
                    // them.
                    ReadCurrentEnergyData form5 = new ReadCurrentEnergyData(this, canRead);
                    Show(form5);
                    return;
                case "ReadMeterInfo":
                    return;
                case "ReadHistoryEnergyData":
                    return;
                case "BillingParameter":
                    return;
                case "ReadEventData":
                    ReadEventData form9 = new ReadEventData(this, canRead);
                    Show(form9);
                    return;
                case "ReadInstantaneousData":
                    ReadInstantaneousData form10 = new ReadInstantaneousData(this, canRead);
                    Show(form10);
                    return;
                case "ClearData":
                    return;
                default:
                   return;
            }
        }
        /// <summary>
        /// Overload for plain controls. Unlike the Form overload, it does not change TopLevel,
        /// border or window state.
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
        /// <summary>
        /// Replaces the designer's captions with texts looked up by key in the current language.
        /// The tree is later copied from these captions, so the tree shows translated text.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.menuSystem.Text = lang.GetLanguage("System");
            this.menuLogin.Text = lang.GetLanguage("Login");
            this.menuLoginOut.Text = lang.GetLanguage("LoginOut");
            this.menuChangePwd.Text = lang.GetLanguage("ChangePwd");
            this.menuOperatorManager.Text = lang.GetLanguage("OperatorManager");
            this.menuViewComLog.Text = lang.GetLanguage("ViewComLog");
            this.menuExit.Text = lang.GetLanguage("Exit");
            this.menuSetting.Text = lang.GetLanguage("Setting");
            this.menuSetCom.Text = lang.GetLanguage("SetCOM");
            this.menuSetLanguage.Text = lang.GetLanguage("SetLanguage");
            this.menuSetMeterCmd.Text = lang.GetLanguage("SetMeterKind"); 
            this.menuItems.Text = lang.GetLanguage("MeterManager");
            this.menuReadItemsManagement.Text = lang.GetLanguage("ReadProjectManagement");
            this.menuWrittingItemsManagement.Text = lang.GetLanguage("WriteProjectManagement");
            this.menuCommunication.Text = lang.GetLanguage("Communication");
            this.menuDialg.Text = lang.GetLanguage("RemoteCom");
            this.menuReadMeterFree.Text = lang.GetLanguage("ReadMeterFree");
            this.menuWriteMeterFree.Text = lang.GetLanguage("WriteMeterFree");
            this.menuReadMeterByItem.Text = lang.GetLanguage("ReadMeterByProject");
            this.menuWrittingMeterByItem.Text = lang.GetLanguage("WriteMeterByProject");
            this.menuAbout.Text = lang.GetLanguage("About");
            this.menuReadLoadCurve_DLMS.Text = lang.GetLanguage("LoadCurve");
            this.menuReadEvent_DLMS.Text = lang.GetLanguage("EventRecord");
            // The tooltips copy the menu texts set just above, so these two lines must stay after
            // those assignments.
            this.toolBar1.Buttons["btnSetCOM"].ToolTipText = this.menuSetCom.Text;
            this.toolBar1.Buttons["btnExit"].ToolTipText = this.menuExit.Text;

            this.menuRightManager.Text = lang.GetLanguage("AuthorizationManagement");
            this.menu_MeterState.Text = lang.GetLanguage("MeterState");
            this.menu_MeterParameter.Text = lang.GetLanguage("MeterParameter");
            this.menu_ReadLoadProfile.Text = lang.GetLanguage("ReadLoadProfile");
            this.menu_ReadBillingDemand.Text = lang.GetLanguage("ReadBillingDemand");
            this.menu_ReadMeterInfo.Text = lang.GetLanguage("ReadMeterInfo");
            this.menu_ReadInstantaneousData.Text = lang.GetLanguage("ReadInstantaneousData");
            this.menu_MeterPara.Text = lang.GetLanguage("BasicParameter");
            this.menu_RTC.Text = lang.GetLanguage("RTC");
            this.menu_MDPara.Text = lang.GetLanguage("MDPara");
            this.menu_BillingParameter.Text = lang.GetLanguage("BillingParameter");
            this.menu_DisplayConfig.Text = lang.GetLanguage("LCDDisplayConfig");
            this.menu_NormalEventData.Text = lang.GetLanguage("ReadEventData");
            this.menu_ClearData.Text = lang.GetLanguage("ClearData");
            // The profile configuration item shares its key with menu_ReadLoadProfile and shows
            // the same caption.
            this.menu_ProfileConfig.Text = lang.GetLanguage("ReadLoadProfile");
            this.menu_DisplayContent.Text = lang.GetLanguage("LCDDisplayContent");
            this.menu_currentEnergyData.Text = lang.GetLanguage("ReadCurrentEnergyData");
            this.menu_CurrentMDData.Text = lang.GetLanguage("ReadCurrentMDData");

            this.menu_ReadDailyLoadProfile.Text = lang.GetLanguage("ReadDailyLoadProfile");
            this.menu_billingData.Text = lang.GetLanguage("ReadBillingData");
            this.menu_loadProfileConfig.Text = lang.GetLanguage("ReadLoadProfileConfig");
            this.menu_dailyProfileConfig.Text = lang.GetLanguage("ReadDailyProfileConfig");
            this.menu_eventParameter.Text = lang.GetLanguage("EventParameter");
            this.menu_readHistoryEnergyData.Text = lang.GetLanguage("HistoryEnergyData");
            btnClear.Text = lang.GetLanguage("Clear");
        }

        /// <summary>
        /// Level 0 nodes are the two menu headers and open nothing. A child node's Tag holds the
        /// page name used by ShowChildForm.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Level == 0) return;
            LoadMdiForm(e.Node.Tag.ToString());
        }

        /// <summary>
        /// Menu rights are applied first. Items are then pruned from the second strip before the
        /// strip is copied into the tree, so the pruned items never appear as nodes.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
            this.Text = MeterKind;
            SetMenuEnable(Login.flag);
            menu_MeterParameter.DropDownItems.Remove(menu_ProfileConfig);
            menu_MeterParameter.DropDownItems.Remove(menu_TOU);
            // Second removal of an item already removed two lines above.
            menu_MeterParameter.DropDownItems.Remove(menu_ProfileConfig);
            menu_MeterParameter.DropDownItems.Remove(menu_dailyProfileConfig);
            menu_MeterParameter.DropDownItems.Remove(menu_MDPara);
            menu_MeterParameter.DropDownItems.Remove(menu_eventParameter);
            menu_MeterParameter.DropDownItems.Remove(menu_loadProfileConfig);

            menu_MeterState.DropDownItems.Remove(menu_ReadHisEnergy);
            menu_MeterState.DropDownItems.Remove(menu_ReadEnergy);
            menu_MeterState.DropDownItems.Remove(menu_ReadBillingDemand);
            menu_MeterState.DropDownItems.Remove(menu_ReadLoadProfile);
            menu_MeterState.DropDownItems.Remove(menu_ReadDailyLoadProfile);
            menu_MeterState.DropDownItems.Remove(menu_billingData);
            menu_MeterState.DropDownItems.Remove(menu_CurrentMDData);

            // Copies only the two-level structure present after pruning. Later changes to
            // menuStrip2 are not reflected in the tree.
            CopyMenuToTree(this.menuStrip2, treeView1);
        }

        /// <summary>
        /// Turns each top-level item into a root node with imageList2 index 1, then adds its
        /// drop-down entries as child nodes. The foreach cast requires every item in the strip to
        /// be a ToolStripMenuItem.
        /// </summary>
        private void CopyMenuToTree(MenuStrip menu,TreeView tree)
        {
            foreach (ToolStripMenuItem menuItem in menu.Items)
            { 
                TreeNode node = new TreeNode(menuItem.Text);
                node.Tag = menuItem.Tag;
                node.Name = menuItem.Name;
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                tree.Nodes.Add(node);
                CopySub(menuItem, node);
            }
            // Expands all nodes of treeView1, whichever tree was passed in. Reaching it through
            // Nodes[0] requires at least one root node to exist.
            treeView1.Nodes[0].TreeView.ExpandAll();
        }
        /// <summary>
        /// Adds one level of child nodes only; deeper drop-downs are not copied. Children use image
        /// 2, and image 3 when selected.
        /// </summary>
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (ToolStripItem subitem in item.DropDownItems)
            {
                TreeNode subnode = new TreeNode(subitem.Text);
                subnode.Tag = subitem.Tag;
                subnode.Name = subitem.Name;
                subnode.ImageIndex = 2;
                subnode.SelectedImageIndex = 3;
                node.Nodes.Add(subnode);
            }
        }
        /// <summary>
        /// Recursively enables each menu item whose Tag, read as a 16-bit number, is at most level.
        /// For example, at level 1 a Tag of "1" enables an item and "2" disables it. Separators are
        /// skipped. Tags that are not numeric, such as "SuperAdmin", make Convert.ToInt16 throw.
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
                        ToolStripMenuItem m2 = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItem(m2, level);
                    }
                }
            }
        }

        /// <summary>
        /// Enables the operator and rights management items for admin and higher levels, and
        /// disables them for every lower level.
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
        /// Returns true when the caller should stop, either because the USB key check failed or
        /// because an MDI child with that Name was found and activated. Returns false only when the
        /// key is present and no such child exists.
        /// </summary>
        private bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            if (!UsbKey.CheckUsbKey()) return true;
            for (int i = 0; i < MdiChildren.Length; i++)
            {
                if (MdiChildren[i].Name == ChildrenFormName)
                {
                    MdiChildren[i].Activate();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Central entry point for the tree and the menu handlers. It looks for an embedded control
        /// whose Name equals the page name and reuses it; only on a miss does it build a new form
        /// through ShowChildForm.
        /// </summary>
        private void LoadMdiForm(string ChildrenFormName)
        {
            // Without a valid USB key nothing is shown or created.
            if (!UsbKey.CheckUsbKey()) return;
            // Reuse depends on the child's Name matching the Tag string. Otherwise each selection
            // adds another copy to pnMain.
            if (pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                Control form = pnMain.Controls[ChildrenFormName];
                form.Dock = DockStyle.Fill;
                form.Visible = true;
                form.BringToFront();
                // Reapplies the title because a different child may have been in front.
                this.Text = MeterKind + " - " + form.Text;
            }
            else
            {
                ShowChildForm(ChildrenFormName);
            }
        }

        private void menuFileUpLoad_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// This and the similar handlers below only run the key and existing-window check, and
        /// return without opening anything.
        /// </summary>
        private void menuReadMeterFree_Click(object sender, EventArgs e)
        {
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
            Close();
        }

        private void menuSetMeterCmd_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("SetMeterCmd")) return;
        }

        private void menuReadItemsManagement_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadingItemsManagement")) return;
        }

        /// <summary>
        /// Reloads the meter kind from sys.cfg. The title and the rights query use the new value
        /// from the next Show or lookup onward.
        /// </summary>
        private void menuSelectMeterKind_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
        }

        private void menuSetCom_Click(object sender, EventArgs e)
        {
        }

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

        /// <summary>
        /// Dispatches by the button's Name to the matching menu handler, so renaming a designer
        /// button silently disconnects it. Names with no case, such as the separator, do nothing.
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
                // Switching user reuses the login handler.
                case "tbSwitchUser":
                    menuLogin_Click(sender, e);
                    break;
            }
        }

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

        /// <summary>
        /// Opens the dial dialog modally, owned by the main window.
        /// </summary>
        private void menuDialg_Click(object sender, EventArgs e)
        {
            Dial d = new Dial();
            d.ShowDialog(this);
        }

        /// <summary>
        /// Opens the form as an MDI child, unlike the pages embedded in pnMain, and only when
        /// CheckMdiFormIsExist finds no existing child with that Name.
        /// </summary>
        private void menuReadCurrentEnergy_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadCurrentEnergy")) return;
            ReadCurrentEnergy rce = new ReadCurrentEnergy();
            rce.MdiParent = this;
            rce.WindowState = FormWindowState.Maximized;
            rce.Show();
        }

        private void menuRightManager_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // This local variable hides the field and rereads sys.cfg, so the field itself is not
            // updated here.
            string MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
                switch (MeterKind)
                {
                    case "Single phase meter":
                        break;

                }
        }

        private void menuTouConfig_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("TouConfig")) return;
        }



        /// <summary>
        /// Menu clicks follow the same path as tree selection, keyed by the item's Tag string.
        /// </summary>
        private void menu_ReadEnergy_Click(object sender, EventArgs e)
        {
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

        /// <summary>
        /// Appends text to the log box in the given colour. Setting SelectionColor first makes the
        /// appended text take that colour. When the text contains the localized handshake marker, a
        /// timestamp is written before it.
        /// </summary>
        public void WriteLogInRichedit(Color color, string s)
        {
            richTextBox.SelectionColor = color;
            if (s.IndexOf(lang.GetLanguage("ShakeHand"))!=-1)
            {
                FormatData fd = new FormatData();
                // Builds the timestamp as day/month/year, a space, then 24-hour time. The escaped
                // slashes keep a literal slash whatever date separator the culture uses. The
                // leading carriage return starts a new line.
                string s1 = "\r" + DateTime.Now.ToString("dd\\/MM\\/yyyy") + " " + DateTime.Now.ToString("HH:mm:ss");
                // In an empty box the carriage return is dropped, so the first line does not begin
                // blank.
                if (richTextBox.Lines.Length == 0)
                    s1 = s1.Replace("\r", "");
                richTextBox.AppendText(s1);
            }
            richTextBox.AppendText(s);
            // Moves the caret to the end so ScrollToCaret keeps the newest text in view.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            richTextBox.Refresh();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            richTextBox.Text = string.Empty;
        }

        private void menu_ReadHisEnergy_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_ReadHisEnergy.Tag.ToString());
        }

        private void menu_ReadLoadProfile_Instant_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_ReadLoadProfile.Tag.ToString());
        }

        private void menu_NormalEventData_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_NormalEventData.Tag.ToString());
        }

        /// <summary>
        /// Pins the log panel's splitter at 65 pixels on every resize. The assignment can throw
        /// when the container is too small for that distance, for example while minimized. Any
        /// exception is discarded and the previous distance is kept.
        /// </summary>
        private void Main_SinglePhaseBasic_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                this.splitContainer3.SplitterDistance = 65;
            }
            catch (Exception)
            {
            }
        }
    }
}
