/*
 * Runs the main window of the meter tool. A hidden menu strip is copied into a two-level tree, and
 * picking a second-level node opens the matching screen docked inside the central panel. The
 * node's Tag holds the screen key. LoadMdiForm uses it to bring back a panel child with that Name,
 * or else passes it to ShowChildForm, which looks up the user's rights and then builds the screen.
 * The constructor has to run first: it localizes the menu texts before Main_Load copies them into
 * the tree, and it reads the meter kind that the rights query uses. WriteLogInRichedit, the only
 * public method, appends colored text to the read-only log on the right.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using IniFiles;
using Database;
namespace PRIRALIO.ALTALIO
{
    public partial class Main_ALTALIO : Form
    {
        /// <summary>
        /// Set by the constructor to the most recently created instance, so other code can reach
        /// the form through a static field.
        /// </summary>
        public static Form f = null;
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        IniFiles.IniFiles fvis = new IniFiles.IniFiles();

        /// <summary>
        /// Meter type read from sys.cfg, or empty when the key is missing. It filters the rights
        /// query in ShowChildForm.
        /// </summary>
        string MeterKind = "";
        public Main_ALTALIO()
        {
            InitializeComponent();
            PRIRALIO.ALTALIO.Main_ALTALIO.f = this;
            // Must come after InitializeComponent, because it sets Text on menu items that
            // InitializeComponent creates.
            GetLocalLanguage();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            // This is written on every start, so the Config section holds StandardOBIS=True once
            // construction finishes.
            ini.WriteStrValue("Config","StandardOBIS","True");
        }
        private void Show(Control form)
        {
            // A null control is ignored and the title stays unchanged.
            if (form == null)
                return;
            form.Dock = DockStyle.Fill;
            // Show never removes earlier children, so they stay in pnMain behind the new one. Only
            // LoadMdiForm checks for an existing control before calling here.
            pnMain.Controls.Add(form);
            form.Show();
            form.BringToFront();
            this.Text = CfgFile.MeterKindDesc + " - " + form.Text;

        }
        private void ShowChildForm(string name)
        {
            bool canread = false;
            bool canwrite = false;
            // Levels above admin skip the table and get both read and write access.
            if (Login.flag > Login.UserLevel.admin)
            {
                canread = true;
                canwrite = true;
            }
            else
            {
                // Single quotes in the meter kind and in the name are doubled so they stay inside
                // their SQL string literals. Login.flag goes in unquoted as the rights code.
                string sql = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='" + (MeterKind ?? "").Replace("'", "''") + "'";
                sql = string.Format(sql, Login.flag, (name ?? "").Replace("'", "''"));
                DatabaseTool dbconn = new DatabaseTool(DatabaseFunc.Kind);
                DataTable dt = dbconn.GetTable(sql);
                // With no matching row, both rights stay false. When several rows match, only the
                // first is used.
                if (dt.Rows.Count > 0)
                {
                    // Convert.ToBoolean on a string accepts only True or False, in any case. Any
                    // other text, such as 1, throws FormatException.
                    canread = Convert.ToBoolean(dt.Rows[0]["CanRead"].ToString());
                    canwrite = Convert.ToBoolean(dt.Rows[0]["CanWrite"].ToString());
                }
            }
            // The name is the Tag of the selected tree node, copied from the menu item. A name
            // with no case opens nothing. Read-only screens get only canread, ClearData gets
            // only canwrite, and ExFunction gets neither.
            switch (name)
            {
                case "MeterPara":
                    MeterPara metpara = new MeterPara(this, canread,canwrite);
                    Show(metpara);
                    break;

                case "LoadControl":
                    LoadControl loadcontrol = new LoadControl(this, canread, canwrite);
                    Show(loadcontrol);
                    break;
                case "CTPT":
                    CTPT ctpt = new CTPT(this, canread, canwrite);
                    Show(ctpt);
                    break;
                case "MDPara":
                    MDPara mdpara = new MDPara(this, canread,canwrite);
                    Show(mdpara);
                    break;
                case "GprsParameter":
                    GprsParameter gprspara = new GprsParameter(this, canread, canwrite);
                    Show(gprspara);
                    break;
                case "EventParameter":
                    EventParameter eventpara = new EventParameter(this, canread,canwrite);
                    Show(eventpara);
                    break;


                case "DisplayConfig":
                    DisplayConfig displayconfig = new DisplayConfig(this, canread,canwrite);
                    Show(displayconfig);
                    break;
                case "BillingData":
                    BillingData billingdata = new BillingData(this, canread);
                    Show(billingdata);
                    break;
                case "PowerGridEventData":
                    PowerGridEventData powergridevent = new PowerGridEventData(this, canread);
                    Show(powergridevent);
                    break;
                case "PowerQulityEventData":
                    PowerQulityEventData powerqulityevent = new PowerQulityEventData(this, canread);
                    Show(powerqulityevent);
                    break;
                    
                case "RelayControl":
                    RelayControl relaytest = new RelayControl(this, canread, canwrite);
                    Show(relaytest);
                    break;
                case "ClearData":
                    ClearData cleardata = new ClearData(this, canwrite);
                    Show(cleardata);
                    break;
                case "ReadLoadProfile_MD":
                    ReadLoadProfile_MD readLoadProfile_MD = new ReadLoadProfile_MD(this, canread);
                    Show(readLoadProfile_MD);
                    break;
                case "ReadLoadProfile_Instant":
                    ReadLoadProfile_Instant readLoadProfile_Instant = new ReadLoadProfile_Instant(this, canread);
                    Show(readLoadProfile_Instant);
                    break;
                case "ExFunction":
                    Exfunction exfunction = new Exfunction(this);
                    Show(exfunction);
                    break;
            }
        }
        private void GetLocalLanguage()
        {
            menu_MeterState.Text = lang.GetLanguage("MeterState");
            menu_MeterParameter.Text = lang.GetLanguage("MeterParameter");
            menu_ReadLoadProfile_MD.Text = lang.GetLanguage("ReadLoadProfile_Energy");
            menu_ReadLoadProfile_Instant.Text = lang.GetLanguage("ReadLoadProfile_Instant");
            menu_ReadEnergy.Text = lang.GetLanguage("ReadCurrentEnergy");
            menu_ReadDemand.Text = lang.GetLanguage("ReadCurrentDemand");
            menu_ReadMeterInfo.Text = lang.GetLanguage("ReadMeterInfo");
            menu_ReadInstantaneousData.Text = lang.GetLanguage("ReadInstantaneousData");
            menu_MeterPara.Text = lang.GetLanguage("BasicParameter");
            menu_RTC.Text = lang.GetLanguage("RTC");

            menu_CTPT.Text = lang.GetLanguage("CTPT");
            menu_MDPara.Text = lang.GetLanguage("MDPara");
            menu_GprsParameter.Text = lang.GetLanguage("GprsParameter");
            
            menu_EventParameter.Text = lang.GetLanguage("EventParameter");
            menu_TOU.Text = lang.GetLanguage("TouConfig");
            menu_BillingParameter.Text = lang.GetLanguage("BillingParameter");
            menu_DisplayConfig.Text = lang.GetLanguage("LCDDisplayConfig");
            menu_DisplayContent.Text = lang.GetLanguage("LCDDisplayContent");
            
            menu_BillingData.Text = lang.GetLanguage("BillingData");
            menu_DailyBilling.Text = lang.GetLanguage("ProfileConfig_Daily");
            menu_PowerGridEventData.Text = lang.GetLanguage("EventData05");
            menu_RelayControl.Text = lang.GetLanguage("RelayControl");
            menu_ClearData.Text = lang.GetLanguage("ClearData");
            menu_ProfileConfig_MD.Text = lang.GetLanguage("DlmsCmd505000EM");
            menu_ProfileConfig_Instant.Text = lang.GetLanguage("DlmsCmd505001");
            menu_ExFunction.Text = lang.GetLanguage("OtherParameter");

            menu_Firmware.Text = lang.GetLanguage("Firmware");
            menu_FirmwareUpgrate.Text = lang.GetLanguage("FirmwareUpgrade");
        }
        #region public
        private bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            // A failed USB key check returns true, so the caller treats the form as already open
            // and opens nothing.
            if (!UsbKey.CheckUsbKey()) return true;
            // Searches the MDI children by Name and activates the first match.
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
        private void LoadMdiForm(string ChildrenFormName)
        {
            // Without the USB key, nothing is shown or created.
            if (!UsbKey.CheckUsbKey()) return;
            // ContainsKey compares a control's Name with the tag, so a screen is reused only when
            // its Name equals that tag; otherwise ShowChildForm builds a new one. On reuse the
            // title puts the screen text in brackets, which Show does not do.
            if (pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                Control ctrl = pnMain.Controls[ChildrenFormName];
                ctrl.Dock = DockStyle.Fill;
                ctrl.Visible = true;
                ctrl.BringToFront();
                this.Text = CfgFile.MeterKindDesc + " - [" + ctrl.Text + "]";
            }
            else
            {
                ShowChildForm(ChildrenFormName);
            }
        }
        #endregion

        #region private
        private void Main_Load(object sender, EventArgs e)
        {
            base.WindowState = FormWindowState.Maximized;
            this.Text = CfgFile.MeterKindDesc;
            SetMenuEnable(Login.flag); //设置菜单
            // Runs after the constructor's GetLocalLanguage, so the nodes get the localized
            // captions.
            CopyMenuToTree(menuStrip2, treeView1);
            // Selecting a node raises AfterSelect, which ignores level 0, so no screen opens at
            // start.
            treeView1.SelectedNode = treeView1.Nodes[0];
            FormatData.getCodeTable();
        }

        private void CopyMenuToTree(MenuStrip menu, TreeView tree)
        {
            foreach (ToolStripMenuItem item in menu.Items)
            {
                TreeNode n = new TreeNode(item.Text);
                n.Tag = item.Tag;
                n.Name = item.Name;
                // Top-level nodes use image 1 of imageList2 in both states. Child nodes use image
                // 2, and image 3 when selected.
                n.ImageIndex = 1;
                n.SelectedImageIndex = 1;
                tree.Nodes.Add(n);
                CopySub(item, n);
            }
            // Expands the whole tree, which it reaches through the first node's TreeView property.
            treeView1.Nodes[0].TreeView.ExpandAll();
        }
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            // Copies only one level. Drop-down items nested deeper get no tree nodes.
            foreach (ToolStripItem t in item.DropDownItems)
            {
                TreeNode n = new TreeNode(t.Text);
                n.Tag = t.Tag;
                n.Name = t.Name;
                n.ImageIndex = 2;
                n.SelectedImageIndex = 3;
                node.Nodes.Add(n);
            }
        }
        //设置菜单ENABLE
        private void GetMenuItem(ToolStripMenuItem m, int level)
        {
            if (m.DropDownItems.Count == 0)
                return;
            for (int i = 0; i < m.DropDownItems.Count; i++)
            {
                if (m.DropDownItems[i] is ToolStripMenuItem)
                {
                    // An item is enabled when the level is at least its Tag read as a 16-bit
                    // number. For example, with level 2 a Tag of "3" disables the item and "2"
                    // enables it. The recursive call applies the same rule to nested drop-downs.
                    m.DropDownItems[i].Enabled = level >= Convert.ToInt16(m.DropDownItems[i].Tag);
                    ToolStripMenuItem item = m.DropDownItems[i] as ToolStripMenuItem;
                    GetMenuItem(item, level);
                }
            }
        }
        /// <summary>
        /// Receives the login level from Main_Load. The body is empty, so every item keeps the
        /// Enabled state set in the designer.
        /// </summary>
        private void SetMenuEnable(int level)
        {
        }
        //设置菜单
        private void GetMenuItemVisable(ToolStripMenuItem m, string meter)
        {
            if (m.DropDownItems.Count == 0)
                return;
            for (int i = 0; i < m.DropDownItems.Count; i++)
            {
                if (m.DropDownItems[i] is ToolStripMenuItem)
                {
                    // Uses the item's Name as the key in the meter's section. The empty default
                    // stands for a missing key.
                    string s = fvis.ReadStrValue(meter, m.DropDownItems[i].Name, "");

                    // Any non-empty value hides the item; an empty or absent entry shows it. The
                    // recursive call repeats this for nested items.
                    m.DropDownItems[i].Visible = !(s != "");

                    ToolStripMenuItem item = m.DropDownItems[i] as ToolStripMenuItem;
                    GetMenuItemVisable(item, meter);
                }
            }
        }
        #endregion

        #region events
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Top-level nodes are group headings and open nothing.
            if (e.Node.Level == 0)
                return;
            // The Tag carries the screen key copied from the menu item in CopySub.
            LoadMdiForm(e.Node.Tag.ToString());
            
        }
        #endregion

        #region methods

        public void WriteLogInRichedit(Color color, string s)
        {
            // The color set here applies to all text appended below in this call.
            richTextBox.SelectionColor = color;
            // When the message contains the localized handshake text, a timestamp in dd/MM/yyyy
            // HH:mm:ss form is written first, on a new line.
            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != -1)
            {
                FormatData f = new FormatData();
                String text = "\r" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                // While the box is empty the leading carriage return is removed, so the log does
                // not start with a blank line.
                if (richTextBox.Lines.Length == 0)
                    text = text.Replace("\r", "");
                richTextBox.AppendText(text);
            }

            richTextBox.AppendText(s);
            // Moving the caret to the end and scrolling keeps the newest text in view. Refresh
            // repaints right away instead of waiting for the message loop.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            richTextBox.Refresh();
        }

        #endregion

        private void btnClear_Click(object sender, EventArgs e)
        {
            richTextBox.Text = string.Empty;
        }

        private void Main_ALTALIO_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Resets the top pane to its minimum height of 52 after every resize. Setting
                // SplitterDistance can throw when the value does not fit the container's current
                // size, so the exception is ignored.
                splitContainer3.SplitterDistance = splitContainer3.Panel1MinSize;
            }
            catch (Exception)
            {
            }
        }
    }
}
