/*
 * Acts as the meter tool's main window: a navigation tree is built from the hidden menu strip, and
 * picking a leaf opens the matching child form docked in pnMain, or brings it back if it is
 * already there. Before a child is created, its read and write rights come from the rights table,
 * filtered by user level, menu tag and the meter kind read from sys.cfg in the constructor. Other
 * forms write coloured log text into the right-hand pane through WriteLogInRichedit. Menu texts
 * are translated in the constructor, before Main_Load copies them into the tree, so the tree shows
 * the translated labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO.Ports;

namespace PRIRALIO.QuaviLin
{
    public partial class Main_QuaviLin : Form
    {
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        /// <summary>
        /// Read only by GetMenuItemVisable: the meter string is the section and each menu item's
        /// Name is the key.
        /// </summary>
        IniFiles.IniFiles fvis=new IniFiles.IniFiles();
        /// <summary>
        /// Read once in the constructor from the Config section of sys.cfg (empty if absent); it
        /// filters every rights query in ShowChildForm.
        /// </summary>
        string MeterKind = "";
        /// <summary>
        /// Set to the newest instance in the constructor, giving static access to the form.
        /// </summary>
        public static Form f = null;

        public Main_QuaviLin()
        {
            InitializeComponent();
            f = this;

            // Must run before Main_Load, because CopyMenuToTree copies item.Text at that point and
            // the tree never re-reads the menu.
            GetLocalLanguage();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");

            // Written each time the form is constructed, so the file always ends up with
            // StandardOBIS=True.
            ini.WriteStrValue("Config", "StandardOBIS", "True");
        }

        /// <summary>
        /// Docks the child into pnMain and puts it on top; null does nothing. LoadMdiForm later
        /// finds the child only by its control Name, so reuse works only when that Name equals the
        /// node's Tag.
        /// </summary>
        void Show(Control form)
        {
            if (form == null) return;
            form.Dock = DockStyle.Fill;
            pnMain.Controls.Add(form);
            form.Show();
            form.BringToFront();
            this.Text = CfgFile.MeterKindDesc + " - " + form.Text;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. a'b becomes
        /// a''b; null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Users above admin get full rights; otherwise the first matching row supplies them, and
        /// no row leaves both false. Convert.ToBoolean on the column text accepts only
        /// "True"/"False" (any case) and throws otherwise.
        /// </summary>
        private void ShowChildForm(string name)
        {
            bool canRead = false;
            bool canWrite = false;

            if (Login.flag > Login.UserLevel.admin)
            {
                canRead = true;
                canWrite = true;
            }
            else
            {
                string sql = "Select * From ArtRightList Where ArtRightCode={0} "
                           + "and MenuName='{1}' and MeterType='" + EscapeSql(MeterKind) + "'";

                // Login.flag fills {0} without quotes, so ArtRightCode is compared as a number;
                // the escaped tag fills {1}.
                sql = string.Format(sql, Login.flag, EscapeSql(name));
                Database.DatabaseTool dbt = new Database.DatabaseTool(DatabaseFunc.Kind);
                System.Data.DataTable DT = dbt.GetTable(sql);

                if (DT.Rows.Count > 0)
                {
                    canRead = Convert.ToBoolean(DT.Rows[0]["CanRead"].ToString());
                    canWrite = Convert.ToBoolean(DT.Rows[0]["CanWrite"].ToString());
                }
            }

            // Each form receives only the rights it takes: data views get canRead, ClearData gets
            // canWrite, Exfunction gets none. Tags without a case (e.g. ReadEnergy, RTC, TOU) open
            // nothing.
            switch (name)
            {
                case "MeterPara":
                    MeterPara frmMeterPara = new MeterPara(this, canRead, canWrite);
                    Show(frmMeterPara);
                    break;
                case "CTPT":
                    CTPT frmCTPT = new CTPT(this, canRead, canWrite);
                    Show(frmCTPT);
                    break;
                case "MDPara":
                    MDPara frmMDPara = new MDPara(this, canRead, canWrite);
                    Show(frmMDPara);
                    break;
                case "EventParameter":
                    EventParameter frmEventParameter = new EventParameter(this, canRead, canWrite);
                    Show(frmEventParameter);
                    break;
                case "DisplayConfig":
                    DisplayConfig frmDisplayConfig = new DisplayConfig(this, canRead, canWrite);
                    Show(frmDisplayConfig);
                    break;
                case "BillingData":
                    BillingData frmBillData = new BillingData(this, canRead);
                    Show(frmBillData);
                    break;
                case "PowerGridEventData":
                    PowerGridEventData frmPowerGridEventData = new PowerGridEventData(this, canRead);
                    Show(frmPowerGridEventData);
                    break;
                case "ClearData":
                    ClearData frmClearData = new ClearData(this, canWrite);
                    Show(frmClearData);
                    break;
                case "ExFunction":
                    Exfunction frmExFunction = new Exfunction(this);
                    Show(frmExFunction);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Replaces the designer captions with texts from the language table; keys do not always
        /// match item names, e.g. menu_PowerGridEventData uses "EventData05".
        /// </summary>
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
            menu_MDPara.Text = lang.GetLanguage("MDPara");
            menu_EventParameter.Text = lang.GetLanguage("EventParameter");
            menu_TOU.Text = lang.GetLanguage("TouConfig");
            menu_BillingParameter.Text = lang.GetLanguage("BillingParameter");
            menu_DisplayConfig.Text = lang.GetLanguage("LCDDisplayConfig");           
            menu_DisplayContent.Text = lang.GetLanguage("LCDDisplayContent");
            menu_BillingData.Text = lang.GetLanguage("BillingData");
            menu_PowerGridEventData.Text = lang.GetLanguage("EventData05");
            menu_OtherEventData.Text = lang.GetLanguage("OtherEvent");
            menu_RelayControl.Text = lang.GetLanguage("RelayControl");
            menu_ClearData.Text = lang.GetLanguage("ClearData");
            menu_ProfileConfig_MD.Text = lang.GetLanguage("DlmsCmd505000EM");
            menu_ProfileConfig_Instant.Text = lang.GetLanguage("DlmsCmd505001");
            menu_ExFunction.Text = lang.GetLanguage("OtherParameter");
            menu_Firmware.Text = lang.GetLanguage("Firmware");
            menu_FirmwareUpgrate.Text = lang.GetLanguage("FirmwareUpgrade");
        }
        /// <summary>
        /// Returns true when the USB key check fails, so a caller treats the form as present and
        /// opens nothing; otherwise it activates the first MDI child with that Name.
        /// </summary>
        private bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            if (!UsbKey.CheckUsbKey())
                return true;           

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
        /// No form is shown without the USB key. An existing child is made visible and raised;
        /// otherwise ShowChildForm creates it. Earlier children stay in pnMain underneath.
        /// </summary>
        private void LoadMdiForm(string ChildrenFormName)
        {
            if (!UsbKey.CheckUsbKey())
                return;

            if (pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                // This local f hides the static field f.
                Control f = pnMain.Controls[ChildrenFormName];

                f.Dock = DockStyle.Fill;
                f.Visible = true;
                f.BringToFront();
                this.Text = CfgFile.MeterKindDesc + " - [" + f.Text + "]";
            }
            else
            {
                ShowChildForm(ChildrenFormName);
            }
        }

        /// <summary>
        /// Selecting Nodes[0] does not open a form, because it is a level-0 category node and
        /// AfterSelect ignores those.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Text = CfgFile.MeterKindDesc;

            SetMenuEnable(Login.flag);

            CopyMenuToTree(menuStrip2, treeView1);
            treeView1.SelectedNode = treeView1.Nodes[0];

            FormatData.getCodeTable(); 
        }

        /// <summary>
        /// Copies only two levels: top items (image 1) and their direct drop-down items (image 2,
        /// selected 3). Tag and Name carry over so AfterSelect can use the Tag as the form key;
        /// menuStrip2 itself stays invisible.
        /// </summary>
        private void CopyMenuToTree(MenuStrip menu, TreeView tree)
        {
            // The foreach casts each top-level item, so every item in menu.Items must be a
            // ToolStripMenuItem.
            foreach (ToolStripMenuItem item in menu.Items)
            {
                TreeNode newNode = new TreeNode(item.Text);
                newNode.Tag = item.Tag;
                newNode.Name = item.Name;
                newNode.ImageIndex = 1;
                newNode.SelectedImageIndex = 1;
                tree.Nodes.Add(newNode);
                CopySub(item as ToolStripMenuItem, newNode);
            }
            // Expands every node so all leaves are visible at start.
            treeView1.Nodes[0].TreeView.ExpandAll();

        }
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (ToolStripItem subItem in item.DropDownItems)
            {
                TreeNode newNode = new TreeNode(subItem.Text);
                newNode.Tag = subItem.Tag;
                newNode.Name = subItem.Name;
                newNode.ImageIndex = 2;
                newNode.SelectedImageIndex = 3;
                node.Nodes.Add(newNode);
            }
        }
        /// <summary>
        /// Recursively enables a sub-item when its Tag, read as Int16, is at or below level; e.g.
        /// Tag "2" with level 3 enables it, with level 1 disables it. A null Tag reads as 0, and a
        /// non-numeric Tag throws.
        /// </summary>
        private void GetMenuItem(ToolStripMenuItem m, int level)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int k = 0; k < m.DropDownItems.Count; k++)
                {
                    if (m.DropDownItems[k] is ToolStripMenuItem)
                    {
                        if (level >= Convert.ToInt16(m.DropDownItems[k].Tag))
                            m.DropDownItems[k].Enabled = true;
                        else
                            m.DropDownItems[k].Enabled = false;

                        ToolStripMenuItem m1 = m.DropDownItems[k] as ToolStripMenuItem;
                        GetMenuItem(m1, level);
                    }
                }
            }
        }
        private void SetMenuEnable(int level)
        {
            // Level: >3 Admin
        }
        /// <summary>
        /// Recursively hides a sub-item when the ini file holds any non-empty value under [meter]
        /// with the item's Name as key; a missing or empty value makes it visible.
        /// </summary>
        private void GetMenuItemVisable(ToolStripMenuItem m, string meter)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int k = 0; k < m.DropDownItems.Count; k++)
                {
                    if (m.DropDownItems[k] is ToolStripMenuItem)
                    {
                        string s = fvis.ReadStrValue(meter, m.DropDownItems[k].Name, "");
                        if (s != "")
                            m.DropDownItems[k].Visible = false;
                        else
                            m.DropDownItems[k].Visible = true;

                        ToolStripMenuItem m1 = m.DropDownItems[k] as ToolStripMenuItem;
                        GetMenuItemVisable(m1, meter);
                    }
                }
            }
        }

        /// <summary>
        /// Only leaves open forms; every designer leaf has a Tag, which ToString needs to avoid a
        /// null reference.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Level == 0)
                return;
            LoadMdiForm(e.Node.Tag.ToString());
        }

        /// <summary>
        /// 日志添加方法
        /// </summary>
        public void WriteLogInRichedit(Color color, string s)
        {
            // The colour is set before appending so the new text takes it. Handshake messages
            // first get a timestamp on a new line, e.g. "\r05/03/2024 10:00:00"; on an empty box
            // the "\r" is dropped so no blank first line appears.
            richTextBox.SelectionColor = color;
            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != -1)
            {
                FormatData d = new FormatData();
                string ss = "\r" + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                if (richTextBox.Lines.Length == 0) ss = ss.Replace("\r", "");
                richTextBox.AppendText(ss);
            }
            richTextBox.AppendText(s);
            // Moves the caret to the end so ScrollToCaret shows the newest text.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            richTextBox.Refresh();
        }


        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears the whole log, colours included.
            richTextBox.Text = string.Empty;
        }

        private void Main_QuaviLin_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps the top pane at its 52-pixel minimum after every resize; any exception
                // from the setter, for instance when the container is too small for that distance,
                // is ignored.
                splitContainer3.SplitterDistance = splitContainer3.Panel1MinSize;
            }
            catch (Exception)
            {
            }            
        }
    }
}
