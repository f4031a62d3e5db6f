/*
 * Runs the main window of the meter tool: a navigation tree copied from the hidden menu strip, a
 * central panel that shows one feature panel at a time, and a read-only log pane. Selecting a
 * child node passes its Tag to LoadMdiForm, which reuses a panel already in pnMain under that name
 * or asks ShowChildForm to build one. ShowChildForm works out read and write rights, either from
 * the user level or from the ArtRightList table filtered by the meter kind read from sys.cfg. It
 * passes these rights to the panel's constructor. Other code logs to the right pane through
 * WriteLogInRichedit.
 */
using System;
using System.Windows.Forms;
using IniFiles;
using System.Data;
using PRIRALIO.Properties;
using System.Drawing;

namespace PRIRALIO.ThreePhaseBasic
{
    public partial class Main_ThreePhaseBasic : Form
    {
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Supplies the localized strings for the menu captions and for the handshake marker in the
        /// log.
        /// </summary>
        Language lang = new Language();
        IniFiles.IniFiles fvis = new IniFiles.IniFiles();
        /// <summary>
        /// Meter kind from sys.cfg, used as the MeterType filter when rights are looked up.
        /// </summary>
        string MeterKind = "";

        /// <summary>
        /// Holds the most recently built instance as a plain Form, so callers must cast it to reach
        /// members such as WriteLogInRichedit.
        /// </summary>
        public static Form f = null;

        public Main_ThreePhaseBasic()
        {
            // InitializeComponent must run first, because GetLocalLanguage writes into menu items
            // that it creates.
            InitializeComponent();
            f = this;
            GetLocalLanguage();

            IniFiles.IniFiles fm = new IniFiles.IniFiles();
            fm.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = fm.ReadStrValue("Config", "MeterKind", "");
            // StandardOBIS is reset to False in sys.cfg every time this window is built, whatever
            // the file held before.
            fm.WriteStrValue("Config", "StandardOBIS", "False");
        }

        /// <summary>
        /// Docks the given control to fill pnMain and brings it to the front, so earlier panels
        /// stay in pnMain underneath. The title becomes the meter kind description, then " - ",
        /// then the panel text.
        /// </summary>
        private void Show(Control form)
        {
            if (form == null) return;

            form.Dock = DockStyle.Fill;
            this.pnMain.Controls.Add(form);
            form.Show();
            form.BringToFront();
            this.Text = CfgFile.MeterKindDesc + " - " + form.Text;
        }

        private void ShowChildForm(string name)
        {
            var flagRead = false;
            var flagWrite = false;

            // Any user level ranked above admin gets both rights without a database lookup.
            if (Login.flag > Login.UserLevel.admin)
            {
                flagRead = true;
                flagWrite = true;
            }
            else
            {
                // Quotes are doubled so that the values stay inside their SQL string literals; for
                // example a'b becomes a''b.
                string safeMeterKind = (MeterKind ?? "").Replace("'", "''");
                string safeName = (name ?? "").Replace("'", "''");
                string sql = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='" + safeMeterKind + "'";
                sql = String.Format(sql, Login.flag, safeName);
                Database.DatabaseTool dbTool = new Database.DatabaseTool(DatabaseFunc.Kind);
                System.Data.DataTable dt = dbTool.GetTable(sql);

                // With no matching row both rights stay false, and the panel is still shown.
                // Otherwise only the first row counts, and its CanRead and CanWrite text must
                // parse as a boolean, such as True or False.
                if (dt.Rows.Count > 0)
                {
                    flagRead = Convert.ToBoolean(dt.Rows[0]["CanRead"].ToString());
                    flagWrite = Convert.ToBoolean(dt.Rows[0]["CanWrite"].ToString());
                }
            }

            // The name must equal a menu item's Tag, and an unmatched name shows nothing.
            // Read-only panels receive only flagRead, and ClearData and FirmwareUpgrade receive
            // only flagWrite.
            switch (name)
            {
                case "ReadMeterInfo":
                    {
                        ReadMeterInfo cfg = new ReadMeterInfo(this, flagRead);
                        Show(cfg);
                        break;
                    }
                case "MeterPara":
                    {
                        MeterPara modify = new MeterPara(this, flagRead, flagWrite);
                        Show(modify);
                        break;
                    }
                case "LoadControl":
                    {
                        LoadControl front = new LoadControl(this, flagRead, flagWrite);
                        Show(front);
                        break;
                    }
                case "CTPT":
                    {
                        CTPT ctpt = new CTPT(this, flagRead, flagWrite);
                        Show(ctpt);
                        break;
                    }
                case "MDPara":
                    {
                        MDPara md = new MDPara(this, flagRead, flagWrite);
                        Show(md);
                        break;
                    }
                case "EventParameter":
                    {
                        EventParameter ep = new EventParameter(this, flagRead, flagWrite);
                        Show(ep);
                        break;
                    }
                case "DisplayConfig":
                    {
                        DisplayConfig dlcd = new DisplayConfig(this, flagRead, flagWrite);
                        Show(dlcd);
                        break;
                    }
                case "BillingData":
                    {
                        BillingData hr = new BillingData(this, flagRead);
                        Show(hr);
                        break;
                    }
                case "NormalEventData":
                    {
                        NormalEventData be = new NormalEventData(this, flagRead);
                        Show(be);
                        break;
                    }
                case "PowerQulityEventData":
                    {
                        PowerQulityEventData pqe = new PowerQulityEventData(this, flagRead);
                        Show(pqe);
                        break;
                    }
                case "RelayControl":
                    {
                        RelayControl rcf = new RelayControl(this, flagRead, flagWrite);
                        Show(rcf);
                        break;
                    }
                case "ClearData":
                    {
                        ClearData cd = new ClearData(this, flagWrite);
                        Show(cd);
                        break;
                    }
                case "ReadLoadProfile_MD":
                    {
                        ReadLoadProfile_MD pmd = new ReadLoadProfile_MD(this, flagRead);
                        Show(pmd);
                        break;
                    }
                case "DemandProfileReport":
                    {
                        ReadLoadProfile_MD_report pmdr = new ReadLoadProfile_MD_report(this, flagRead);
                        Show(pmdr);
                        break;
                    }
                case "ReadLoadProfile_Instant":
                    {
                        ReadLoadProfile_Instant pip = new ReadLoadProfile_Instant(this, flagRead);
                        Show(pip);
                        break;
                    }
                case "FirmwareUpgrade":
                    {
                        FirmwareUpgrade fu = new FirmwareUpgrade(this, flagWrite);
                        Show(fu);
                        break;
                    }
            }
        }

        /// <summary>
        /// Replaces the designer's fixed captions with localized text. This must happen before
        /// Main_Load copies the menu into the tree, because tree nodes take the item text at copy
        /// time.
        /// </summary>
        private void GetLocalLanguage()
        {
            menu_MeterState.Text = lang.GetLanguage("MeterState");
            menu_MeterParameter.Text = lang.GetLanguage("MeterParameter");
            menu_ReadLoadProfile_MD.Text = lang.GetLanguage("ReadLoadProfile_MD");

            menu_ReadEnergy.Text = lang.GetLanguage("ReadCurrentEnergy");
            menu_ReadDemand.Text = lang.GetLanguage("ReadCurrentDemand");
            menu_ReadMeterInfo.Text = lang.GetLanguage("ReadMeterInfo");
            menu_ReadInstantaneousData.Text = lang.GetLanguage("ReadInstantaneousData");

            menu_MeterPara.Text = lang.GetLanguage("BasicParameter");
            menu_RTC.Text = lang.GetLanguage("RTC");
            menu_MDPara.Text = lang.GetLanguage("MDPara");
            menu_GprsParameter.Text = lang.GetLanguage("GprsParameter");
            menu_EventParameter.Text = lang.GetLanguage("EventParameter");
            menu_TOU.Text = lang.GetLanguage("TouConfig");
            menu_BillingParameter.Text = lang.GetLanguage("BillingParameter");
            menu_DisplayConfig.Text = lang.GetLanguage("LCDDisplayConfig");
            menu_DisplayContent.Text = lang.GetLanguage("LCDDisplayContent");

            menu_BillingData.Text = lang.GetLanguage("BillingData");
            menu_PowerGridEventData.Text = lang.GetLanguage("EventData05");
            menu_OtherEventData.Text = lang.GetLanguage("OtherEvent");
            menu_ClearData.Text = lang.GetLanguage("ClearData");
            menu_ProfileConfig_MD.Text = lang.GetLanguage("DlmsCmd505000");

            menu_ExFunction.Text = lang.GetLanguage("OtherParameter");
            menu_Firmware.Text = lang.GetLanguage("Firmware");
            menu_FirmwareUpgrate.Text = lang.GetLanguage("FirmwareUpgrade");
        }

        /// <summary>
        /// Returns true either when the USB key check fails or when an MDI child with that Name
        /// exists, and in the second case it activates that child. It returns false only when the
        /// key is present and no child matches.
        /// </summary>
        private bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            if (!UsbKey.CheckUsbKey())
            {
                return true;
            }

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
        /// Nothing is shown unless the USB key check passes. A panel is reused only if pnMain
        /// already holds a control whose Name equals the tag, so a panel whose Name differs from
        /// its tag is built again on each selection.
        /// </summary>
        private void LoadMdiForm(string ChildrenFormName)
        {
            if (!UsbKey.CheckUsbKey())
            {
                return;
            }

            if (pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                Control control = pnMain.Controls[ChildrenFormName];
                control.Dock = DockStyle.Fill;
                control.Visible = true;
                control.BringToFront();
                // On reuse the panel text is wrapped in square brackets, while Show writes it
                // without them.
                this.Text = CfgFile.MeterKindDesc + " - [" + control.Text + "]";
            }
            else
            {
                ShowChildForm(ChildrenFormName);
            }
        }

        private void Main_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
            this.Text = CfgFile.MeterKindDesc;

            // SetMenuEnable runs before the copy, so any enabling it did would be in place before
            // the tree is built.
            SetMenuEnable(Login.flag);
            CopyMenuToTree(this.menuStrip2, this.treeView1);
            // Selecting the first root node raises AfterSelect, which ignores level-0 nodes, so no
            // panel opens at startup.
            treeView1.SelectedNode = treeView1.Nodes[0];

            FormatData.getCodeTable();
        }

        /// <summary>
        /// The menu strip is set invisible in the designer, so this tree is the visible navigation.
        /// Only two levels are copied: top items become roots with image 1, and their drop-down
        /// items become children through CopySub.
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
            // ExpandAll goes through the first node's TreeView, so the menu must have at least one
            // top-level item.
            treeView1.Nodes[0].TreeView.ExpandAll();
        }

        /// <summary>
        /// Adds every drop-down item as a child node, with image 2 when unselected and image 3 when
        /// selected. Deeper submenus are not copied.
        /// </summary>
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (var it in item.DropDownItems)
            {
                TreeNode subNode = new TreeNode((it as ToolStripItem).Text);
                subNode.Tag = (it as ToolStripItem).Tag;
                subNode.Name = (it as ToolStripItem).Name;
                subNode.ImageIndex = 2;
                subNode.SelectedImageIndex = 3;
                node.Nodes.Add(subNode);
            }
        }

        /// <summary>
        /// Recursively enables each menu item whose numeric Tag is at most level and disables the
        /// rest. For example, with level 2 a Tag of "1" is enabled and a Tag of "3" is disabled.
        /// Every Tag visited must convert to Int16.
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


                        ToolStripMenuItem item = ((m.DropDownItems[i] as ToolStripMenuItem));
                        GetMenuItem(item, level);
                    }
                }
            }
        }

        private void SetMenuEnable(int level)
        {
        }

        /// <summary>
        /// Recursively hides each menu item that has a non-empty value in fvis under section meter
        /// and key equal to the item's Name, and shows every other item.
        /// </summary>
        private void GetMenuItemVisable(ToolStripMenuItem m, string meter)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        string str = fvis.ReadStrValue(meter, m.DropDownItems[i].Name, "");
                        if (str != "")
                            m.DropDownItems[i].Visible = false;
                        else
                            m.DropDownItems[i].Visible = true;

                        ToolStripMenuItem item = ((m.DropDownItems[i] as ToolStripMenuItem));
                        GetMenuItemVisable(item, meter);
                    }
                }
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Root nodes only group their children, so selecting one opens nothing. Every child
            // node needs a non-null Tag for the call below.
            if (e.Node.Level == 0) return;

            LoadMdiForm(e.Node.Tag.ToString());
        }

        public void WriteLogInRichedit(Color color, string s)
        {
            // The colour is set before appending, so the appended text takes it.
            richTextBox.SelectionColor = color;

            // When the message contains the localized handshake text, a day/month/year
            // hour:minute:second stamp is written first. It starts on a new line unless the box is
            // still empty.
            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != -1)
            {
                FormatData dpb = new FormatData();
                string ahead = ("\r" + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
                if (richTextBox.Lines.Length == 0) ahead = ahead.Replace("\r", "");
                richTextBox.AppendText(ahead);
            }

            richTextBox.AppendText(s);
            // Moving the caret to the end and scrolling keeps the newest entry in view. Refresh
            // repaints straight away, so the text shows even while the UI thread stays busy.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            richTextBox.Refresh();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            richTextBox.Text = string.Empty;
        }

        private void Main_ThreePhaseBasic_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps the clear-button strip at its 52-pixel minimum after each resize. The
                // setter throws when the container is too small to fit that distance, for example
                // while minimized, and the empty catch lets the resize go on.
                splitContainer3.SplitterDistance = splitContainer3.Panel1MinSize;
            }
            catch (Exception)
            {
            }
        }
    }
}
