/*
 * Runs the main window, with a navigation tree on the left, a panel host in the middle and a
 * colour-coded log on the right. The constructor localizes the menu captions and reads the meter
 * kind from sys.cfg. Load then copies the hidden menu into the tree. Selecting a child node sends
 * its Tag through LoadMdiForm, which checks the USB key and either brings back a panel of that
 * name already in pnMain or calls ShowChildForm. ShowChildForm looks up read and write rights for
 * Login.flag, the menu name and the meter kind, builds the matching panel and hands it to Show,
 * while the static f and the public WriteLogInRichedit give other code access to the window and
 * its log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Dial;
using IniFiles;


namespace PRIRALIO.Dutch
{
    /// <summary>
    /// Main window: a tree built from a hidden menu opens panels inside pnMain, and a log pane on
    /// the right collects communication messages.
    /// </summary>
    public class Main_Dutch : Form
    {
         MyDlg dlg = new MyDlg();
         /// <summary>
         /// Supplies every caption set in GetLocalLanguage, and the handshake marker text that
         /// WriteLogInRichedit searches for.
         /// </summary>
         Language lang = new Language();
         /// <summary>
         /// Holds the most recently constructed main window so other code can reach it without a
         /// reference being passed in.
         /// </summary>
         public static Form f = null;
         /// <summary>
         /// Visibility settings read by GetMenuItemVisable, one section per meter, keyed by menu
         /// item Name.
         /// </summary>
         IniFiles.IniFiles fvis = new IniFiles.IniFiles();
         /// <summary>
         /// Filled once by the constructor from sys.cfg and then used unchanged as the MeterType
         /// filter in every rights lookup.
         /// </summary>
         string MeterKind = "";
         public Main_Dutch()
        {
            InitializeComponent();
            f = this;
            // Must run after InitializeComponent, because it writes the captions of menu items
            // created there.
            GetLocalLanguage();
            // Reads and writes the Config section of sys.cfg in the application's startup folder.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // An empty result means the rights query matches only rows whose MeterType is empty.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            // Rewritten to True every time the window is constructed, whatever the file held
            // before.
            ini.WriteStrValue("Config", "StandardOBIS", "True");
        }
       
        /// <summary>
        /// 加载窗体
        /// </summary>
        void Show(Control form)
        {
            // Each call adds a new control on top of pnMain. Earlier panels stay in the collection
            // underneath.
            if (form == null) return;
            // Dock is set before the add so the panel fills pnMain at once, and BringToFront puts
            // the newest panel over any older ones.
            form.Dock = DockStyle.Fill;
            pnMain.Controls.Add(form);
            form.Show();
            form.BringToFront();

            // A fresh panel's caption goes into the title without brackets, unlike a reused one in
            // LoadMdiForm, which is wrapped as "[caption]".
            this.Text = CfgFile.MeterKindDesc + " - " + form.Text;
        }

        /// <summary>
        /// 按名称打开子窗体
        /// </summary>
        void ShowChildForm(string name)
        {
            // Both rights stay false when the lookup finds no row for this role, menu and meter
            // type.
            bool canread = false;
            bool canwrite = false;
            // Roles above 3 get full read and write access without consulting the database.
            if (Login.flag > Login.UserLevel.admin)
            {
                canread = true;
                canwrite = true;
            }
            else
            {
                // Single quotes are doubled so the values stay inside their SQL literals.
                // Login.flag is numeric and goes in unquoted.
                string sql = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='" + (MeterKind ?? "").Replace("'", "''") + "'";
                // Example: with Login.flag 2, name MeterPara and MeterKind A'B, the query ends
                // "ArtRightCode=2 and MenuName='MeterPara' and MeterType='A''B'".
                sql = string.Format(sql, Login.flag, (name ?? "").Replace("'", "''"));
                Database.DatabaseTool objDatabase = new Database.DatabaseTool(DatabaseFunc.Kind);
                DataTable dt = objDatabase.GetTable(sql);
                // Only the first matching row is read, so any further rows for the same role, menu
                // and meter type are ignored.
                if (dt.Rows.Count > 0)
                {
                    // The column text must parse as a .NET boolean ("True"/"False", any case).
                    // Other text throws FormatException.
                    canread = Convert.ToBoolean(dt.Rows[0]["CanRead"].ToString());
                    canwrite = Convert.ToBoolean(dt.Rows[0]["CanWrite"].ToString());
                }

            }


            // The name is the Tag of the selected tree node. A name with no case here opens
            // nothing and leaves the title unchanged.
            switch (name)
            {
                // The rights query above runs for every name, including those whose case only
                // breaks and so opens nothing, just like an unknown name.
                case "DataReadout":
                    break;
                case "ReadEnergy":
                    break;
                case "ReadDemand":
                    break;
                case "ReadMeterInfo":
                    break;
                case "ReadInstantaneousData":
                    break;
                case "MeterPara":
                    // Each opened panel is a new instance given this form and the rights worked
                    // out above. Selecting the same node again builds another one unless
                    // LoadMdiForm finds it by Name.
                    MeterPara meterPara = new MeterPara(this, canread, canwrite);
                    Show(meterPara);
                    break;
                case "RTC":
                    break;
                case "MDPara":
                    MDPara mdPara = new MDPara(this, canread, canwrite);
                    Show(mdPara);
                    break;
                case "CdmaParameter":
                    break;
                case "EventParameter":
                    EventParameter EventPara = new EventParameter(this, canread, canwrite);
                    Show(EventPara);
                    break;
                case "TOU":
                    break;
                case "BillingParameter":
                    break;
                case "DisplayConfig":
                    DisplayConfig displayPara = new DisplayConfig(this, canread, canwrite);
                    Show(displayPara);
                    break;
                case "DisplayContent":
                    break;
                case "BillingData":
                    // The reading panels here and below receive only the read right.
                    BillingData billingData = new BillingData(this, canread);
                    Show(billingData);
                    break;
                case "NormalEventData":
                    break;
                case "PowerGridEventData":
                    break;
                case "PowerQulityEventData":
                    break;
                case "RelayEventData":
                    break;
                case "OtherEventData":
                    break;
                case "RelayControl":
                    RelayControl relayControl = new RelayControl(this, canread, canwrite);
                    Show(relayControl);
                    break;
                case "ClearData":
                    // Clearing is gated on write access only.
                    ClearData clearData = new ClearData(this, canwrite);
                    Show(clearData);
                    break;
                case "ProfileConfig_Daily":
                    break;
                case "ProfileConfig_MD":
                    break;

                case "ProfileConfig_Instant":
                    break;
                case "ProfileConfig_Instant2":
                    break;
                case "ReadLoadProfile_MD":
                    ReadLoadProfile_MD readLoadProfile_MD = new ReadLoadProfile_MD(this, canread);
                    Show(readLoadProfile_MD);
                    break;
                case "ReadLoadProfile_Instant":
                    ReadLoadProfile_Instant readLoadProfile_Instant = new ReadLoadProfile_Instant(this, canread);
                    Show(readLoadProfile_Instant);
                    break;
                case "ReadLoadProfile_Instant2":
                    ReadLoadProfile_Instant2 readLoadProfile_Instant2 = new ReadLoadProfile_Instant2(this, canread);
                    Show(readLoadProfile_Instant2);
                    break;
                case "ExFunction":
                    // Opened with no rights check.
                    break;
                case "FirmwareUpgrade":
                    break;
                   
            }
        }

        /// <summary>
        /// 调用多国语言
        /// </summary>
        void GetLocalLanguage()
        {
            // Main_Load copies these texts into the tree, so the nodes show the localized captions
            // rather than the designer defaults. Keys do not always match item names, for example
            // menu_GprsParameter uses the CdmaParameter key.
            menu_MeterState.Text = lang.GetLanguage("MeterState");
            menu_MeterParameter.Text = lang.GetLanguage("MeterParameter");

            tsmDataReadout.Text = lang.GetLanguage("InformationReport");

            tsmProfileConfig_Daily.Text = lang.GetLanguage("ProfileConfig_Daily");
            menu_ReadLoadProfile_MD.Text = lang.GetLanguage("ReadLoadProfile_Energy");

            menu_ReadLoadProfile_Instant.Text = lang.GetLanguage("readInstantProfile1");
            menu_ReadLoadProfile_Instant2.Text = lang.GetLanguage("readInstantProfile2");
            // 电表状态； 
            menu_ReadEnergy.Text = lang.GetLanguage("ReadCurrentEnergy");
            menu_ReadMeterInfo.Text = lang.GetLanguage("ReadMeterInfo");
            menu_ReadInstantaneousData.Text = lang.GetLanguage("ReadInstantaneousData");
            //电表参数
            menu_MeterPara.Text = lang.GetLanguage("BasicParameter");
            menu_RTC.Text = lang.GetLanguage("RTC");
            menu_GprsParameter.Text = lang.GetLanguage("CdmaParameter");
            menu_EventParameter.Text = lang.GetLanguage("EventParameter");
            menu_TOU.Text = lang.GetLanguage("TouConfig");
            menu_BillingParameter.Text = lang.GetLanguage("BillingParameter");
            menu_DisplayConfig.Text = lang.GetLanguage("LCDDisplayConfig");
            menu_DisplayContent.Text = lang.GetLanguage("LCDDisplayContent");

            //数据读出

            menu_BillingData.Text = lang.GetLanguage("BillingData");
            menu_PowerGridEventData.Text = lang.GetLanguage("EventData05");
            menu_OtherEventData.Text = lang.GetLanguage("OtherEvent");


            //电表参数
            menu_ClearData.Text = lang.GetLanguage("ClearData");

            menu_ProfileConfig_MD.Text = lang.GetLanguage("DlmsCmd505000EM");
            menu_ProfileConfig_Instant.Text = lang.GetLanguage("InstantProfile1");
            menu_ProfileConfig_Instant2.Text = lang.GetLanguage("InstantProfile2");
            //其他参数

            menu_ExFunction.Text = lang.GetLanguage("OtherParameter");
            menu_Firmware.Text = lang.GetLanguage("Firmware");
            menu_FirmwareUpgrate.Text = lang.GetLanguage("FirmwareUpgrade");
           
        }

        /// <summary>
        /// 检查是否已经存在一个Form
        /// </summary>
        /// <param name="ChildrenFormName">要检查的Form名字</param>
        /// <returns>存在为True</returns>
        bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            // A missing hardware key is reported as "already exists", so callers never create a
            // new child window.
            if(!UsbKey.CheckUsbKey()) return true;

            // Searches only MDI child windows, not the panels hosted in pnMain. The first child
            // whose Name matches is activated and ends the search.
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
        /// 生成一个mdi子窗体
        /// </summary>
        /// <param name="ChildrenFormName">要创建的Form名字</param>
        void LoadMdiForm(string ChildrenFormName)
        {
            // Without the hardware key, nothing is opened or re-shown.
            if(!UsbKey.CheckUsbKey()) return;
            // A panel is reused only if its control Name equals the tag. Otherwise a fresh
            // instance is built on every selection.
            if (pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                // A panel found here is shown again as it was left, with none of the rights lookup
                // that ShowChildForm performs.
                Control c = pnMain.Controls[ChildrenFormName];
                c.Dock = DockStyle.Fill;
                c.Visible = true;
                c.BringToFront();
                this.Text = CfgFile.MeterKindDesc + " - [" + c.Text + "]";
            }
            else
            {
                ShowChildForm(ChildrenFormName);
            }
        }


        private void Main_Load(object sender, EventArgs e)
        {
            // Rights and the tree are set up here, once, after the constructor has loaded the
            // captions.
            this.WindowState = FormWindowState.Maximized;
            // The title starts as the meter kind description alone, until a panel adds its
            // caption.
            this.Text = CfgFile.MeterKindDesc;
            SetMenuEnable(Login.flag);
            // The tree must be filled before a node is selected, since Nodes[0] does not exist
            // until then.
            CopyMenuToTree(menuStrip2, treeView1);
            // Selecting a root node raises AfterSelect, but the Level 0 check returns early, so no
            // panel opens at startup.
            treeView1.SelectedNode = treeView1.Nodes[0];
            FormatData.getCodeTable();


        }

        /// <summary>
        /// Copies only the top level and one level of submenu items. menuStrip2 is hidden, so this
        /// tree is the only navigation. Item Tags carry over, and a child's Tag is the panel name
        /// used by ShowChildForm.
        /// </summary>
        private void CopyMenuToTree(MenuStrip menu, TreeView tree)
        {

            // The foreach casts each top-level item to ToolStripMenuItem, so a top-level item of
            // any other kind would throw InvalidCastException.
            foreach (ToolStripMenuItem item in menu.Items)
            {

                TreeNode node = new TreeNode(item.Text);
                node.Tag = item.Tag;
                node.Name = item.Name;
                // Index 1 of imageList2 is the root icon. Children use 2, and 3 while selected.
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                tree.Nodes.Add(node);
                CopySub(item, node);
            }
            // Throws if the menu has no top-level items.
            treeView1.Nodes[0].TreeView.ExpandAll();

        }

        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            // Every ToolStripItem is copied, including non-menu items such as separators, if any
            // are added.
            foreach (ToolStripItem it in item.DropDownItems)
            {
                // A child copies the Text, Tag and Name of its menu item. Its Tag later becomes
                // the name passed to LoadMdiForm, and deeper submenu levels are not copied.
                TreeNode nodeChild = new TreeNode(it.Text);
                nodeChild.Tag = it.Tag;
                nodeChild.Name = it.Name;
                nodeChild.ImageIndex = 2;
                nodeChild.SelectedImageIndex = 3;
                node.Nodes.Add(nodeChild);
            }
        }

        /// <summary>
        /// Recursively enables each menu item whose Tag, read as a 16-bit integer, is at most
        /// level. Example: level 2 enables Tag "1" and disables Tag "3".
        /// </summary>
        private void GetMenuItem(ToolStripMenuItem m, int level)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    // Non-menu items such as separators keep their state, and nothing below them
                    // is visited.
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        // Convert.ToInt16 on a null Tag gives 0, so such items are always enabled.
                        // Text that is not an integer throws FormatException.
                        if (level >= Convert.ToInt16(m.DropDownItems[i].Tag))
                            m.DropDownItems[i].Enabled = true;
                        else
                            m.DropDownItems[i].Enabled = false;
                        ToolStripMenuItem it = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItem(it, level);
                    }
                }
            }
        }


        private void SetMenuEnable(int level)
        {
           

           
        }

        /// <summary>
        /// Walks submenus recursively like GetMenuItem, but sets visibility from fvis instead of
        /// enabling items.
        /// </summary>
        private void GetMenuItemVisable(ToolStripMenuItem m, string meter)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        // Any non-empty value under the meter's section hides the item. A missing
                        // key or empty value shows it.
                        string temp = fvis.ReadStrValue(meter, m.DropDownItems[i].Name, "");
                        if (temp != "")
                            m.DropDownItems[i].Visible = false;
                        else
                            m.DropDownItems[i].Visible = true;
                        ToolStripMenuItem it = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItemVisable(it, meter);
                    }
                }
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Root nodes are group headers only. Every child must have a Tag, or ToString throws
            // here.
            if (e.Node.Level == 0) return;
            // The Tag text is used as both the panel name to reuse and the switch key in
            // ShowChildForm.
            LoadMdiForm(e.Node.Tag.ToString());
        }

        /// <summary>
        /// The colour applies to all text appended by this call. If the message contains the
        /// localized handshake text, a "dd/MM/yyyy HH:mm:ss" timestamp is written first.
        /// </summary>
        public void WriteLogInRichedit(Color color, string s)
        {
            richTextBox.SelectionColor = color;
            // The match is a substring search, so the handshake text anywhere in s triggers the
            // timestamp. A null s throws here.
            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != -1)
            {
                FormatData format = new FormatData();
                // The timestamp is followed directly by s with no separator. In a log that already
                // holds text, the leading carriage return starts it on a new line.
                string s1 = "\r" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                // No leading line break before the first line, so the log does not start blank.
                if (richTextBox.Lines.Length == 0)
                    s1 = s1.Replace("\r", "");
                richTextBox.AppendText(s1);

            }

            // Text without the handshake marker is appended straight after the previous text, so
            // any line breaks must be in s itself.
            richTextBox.AppendText(s);
            // Moves the caret to the end so ScrollToCaret keeps the newest text in view. Refresh
            // repaints at once, rather than waiting for the message loop.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            richTextBox.Refresh();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Removes all text and colouring. The next handshake message then finds an empty box
            // and gets no leading line break.
            richTextBox.Text = string.Empty;
        }

        private void Main_Dutch_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Pins the top pane holding the Clear button at its 52-pixel minimum. Setting the
                // distance can throw when the container is too small for it. That failure is
                // ignored, and the next resize sets it again.
                splitContainer3.SplitterDistance = splitContainer3.Panel1MinSize;
            }
            catch (Exception ee)
            { }
        }




        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the components container that owns the two image lists, then the form's own
        /// controls through the base class.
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
        /// The hidden menuStrip2 holds three top menus whose child Tags are panel names.
        /// splitContainer1 keeps the tree in a fixed 300-pixel left pane, and splitContainer2 puts
        /// pnMain beside the fixed log pane. splitContainer3 stacks the Clear button above the
        /// read-only log box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main_Dutch));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.menu_MeterState = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDataReadout = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadMeterInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadEnergy = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadInstantaneousData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadLoadProfile_MD = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadLoadProfile_Instant = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadLoadProfile_Instant2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_BillingData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_PowerGridEventData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_OtherEventData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MeterParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MeterPara = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_BillingParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_DisplayConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_DisplayContent = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_RTC = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_GprsParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmProfileConfig_Daily = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ProfileConfig_MD = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ProfileConfig_Instant = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ProfileConfig_Instant2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_TOU = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_EventParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ExFunction = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ClearData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_Firmware = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_FirmwareUpgrate = new System.Windows.Forms.ToolStripMenuItem();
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
            this.menu_MeterParameter,
            this.menu_Firmware});
            this.menuStrip2.Location = new System.Drawing.Point(0, 0);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Padding = new System.Windows.Forms.Padding(7, 3, 0, 3);
            this.menuStrip2.Size = new System.Drawing.Size(1191, 27);
            this.menuStrip2.TabIndex = 8;
            this.menuStrip2.Text = "menuStrip2";
            this.menuStrip2.Visible = false;
            // 
            // menu_MeterState
            // 
            this.menu_MeterState.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmDataReadout,
            this.menu_ReadMeterInfo,
            this.menu_ReadEnergy,
            this.menu_ReadInstantaneousData,
            this.menu_ReadLoadProfile_MD,
            this.menu_ReadLoadProfile_Instant,
            this.menu_ReadLoadProfile_Instant2,
            this.menu_BillingData,
            this.menu_PowerGridEventData,
            this.menu_OtherEventData});
            this.menu_MeterState.Name = "menu_MeterState";
            this.menu_MeterState.Size = new System.Drawing.Size(68, 21);
            this.menu_MeterState.Tag = "0";
            this.menu_MeterState.Text = "电表状态";
            // 
            // tsmDataReadout
            // 
            this.tsmDataReadout.Name = "tsmDataReadout";
            this.tsmDataReadout.Size = new System.Drawing.Size(160, 22);
            this.tsmDataReadout.Tag = "DataReadout";
            this.tsmDataReadout.Text = "数据读出";
            // 
            // menu_ReadMeterInfo
            // 
            this.menu_ReadMeterInfo.Name = "menu_ReadMeterInfo";
            this.menu_ReadMeterInfo.Size = new System.Drawing.Size(160, 22);
            this.menu_ReadMeterInfo.Tag = "ReadMeterInfo";
            this.menu_ReadMeterInfo.Text = "电表信息";
            // 
            // menu_ReadEnergy
            // 
            this.menu_ReadEnergy.Name = "menu_ReadEnergy";
            this.menu_ReadEnergy.Size = new System.Drawing.Size(160, 22);
            this.menu_ReadEnergy.Tag = "ReadEnergy";
            this.menu_ReadEnergy.Text = "电能量数据";
            // 
            // menu_ReadInstantaneousData
            // 
            this.menu_ReadInstantaneousData.Name = "menu_ReadInstantaneousData";
            this.menu_ReadInstantaneousData.Size = new System.Drawing.Size(160, 22);
            this.menu_ReadInstantaneousData.Tag = "ReadInstantaneousData";
            this.menu_ReadInstantaneousData.Text = "瞬时量数据";
            // 
            // menu_ReadLoadProfile_MD
            // 
            this.menu_ReadLoadProfile_MD.Name = "menu_ReadLoadProfile_MD";
            this.menu_ReadLoadProfile_MD.Size = new System.Drawing.Size(160, 22);
            this.menu_ReadLoadProfile_MD.Tag = "ReadLoadProfile_MD";
            this.menu_ReadLoadProfile_MD.Text = "读需量负荷曲线";
            // 
            // menu_ReadLoadProfile_Instant
            // 
            this.menu_ReadLoadProfile_Instant.Name = "menu_ReadLoadProfile_Instant";
            this.menu_ReadLoadProfile_Instant.Size = new System.Drawing.Size(160, 22);
            this.menu_ReadLoadProfile_Instant.Tag = "ReadLoadProfile_Instant";
            this.menu_ReadLoadProfile_Instant.Text = "读瞬时量曲线1";
            // 
            // menu_ReadLoadProfile_Instant2
            // 
            this.menu_ReadLoadProfile_Instant2.Name = "menu_ReadLoadProfile_Instant2";
            this.menu_ReadLoadProfile_Instant2.Size = new System.Drawing.Size(160, 22);
            this.menu_ReadLoadProfile_Instant2.Tag = "ReadLoadProfile_Instant2";
            this.menu_ReadLoadProfile_Instant2.Text = "读瞬时量曲线2";
            // 
            // menu_BillingData
            // 
            this.menu_BillingData.Name = "menu_BillingData";
            this.menu_BillingData.Size = new System.Drawing.Size(160, 22);
            this.menu_BillingData.Tag = "BillingData";
            this.menu_BillingData.Text = "结算数据";
            // 
            // menu_PowerGridEventData
            // 
            this.menu_PowerGridEventData.Name = "menu_PowerGridEventData";
            this.menu_PowerGridEventData.Size = new System.Drawing.Size(160, 22);
            this.menu_PowerGridEventData.Tag = "PowerGridEventData";
            this.menu_PowerGridEventData.Text = "电网事件";
            // 
            // menu_OtherEventData
            // 
            this.menu_OtherEventData.Name = "menu_OtherEventData";
            this.menu_OtherEventData.Size = new System.Drawing.Size(160, 22);
            this.menu_OtherEventData.Tag = "OtherEventData";
            this.menu_OtherEventData.Text = "专项事件";
            // 
            // menu_MeterParameter
            // 
            this.menu_MeterParameter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_MeterPara,
            this.menu_BillingParameter,
            this.menu_DisplayConfig,
            this.menu_DisplayContent,
            this.menu_RTC,
            this.menu_GprsParameter,
            this.tsmProfileConfig_Daily,
            this.menu_ProfileConfig_MD,
            this.menu_ProfileConfig_Instant,
            this.menu_ProfileConfig_Instant2,
            this.menu_TOU,
            this.menu_EventParameter,
            this.menu_ExFunction,
            this.menu_ClearData});
            this.menu_MeterParameter.Name = "menu_MeterParameter";
            this.menu_MeterParameter.Size = new System.Drawing.Size(68, 21);
            this.menu_MeterParameter.Text = "电表参数";
            // 
            // menu_MeterPara
            // 
            this.menu_MeterPara.Name = "menu_MeterPara";
            this.menu_MeterPara.Size = new System.Drawing.Size(172, 22);
            this.menu_MeterPara.Tag = "MeterPara";
            this.menu_MeterPara.Text = "基本参数";
            // 
            // menu_BillingParameter
            // 
            this.menu_BillingParameter.Name = "menu_BillingParameter";
            this.menu_BillingParameter.Size = new System.Drawing.Size(172, 22);
            this.menu_BillingParameter.Tag = "BillingParameter";
            this.menu_BillingParameter.Text = "结算配置";
            // 
            // menu_DisplayConfig
            // 
            this.menu_DisplayConfig.Name = "menu_DisplayConfig";
            this.menu_DisplayConfig.Size = new System.Drawing.Size(172, 22);
            this.menu_DisplayConfig.Tag = "DisplayConfig";
            this.menu_DisplayConfig.Text = "LCD显示";
            // 
            // menu_DisplayContent
            // 
            this.menu_DisplayContent.Name = "menu_DisplayContent";
            this.menu_DisplayContent.Size = new System.Drawing.Size(172, 22);
            this.menu_DisplayContent.Tag = "DisplayContent";
            this.menu_DisplayContent.Text = "LCD对象";
            // 
            // menu_RTC
            // 
            this.menu_RTC.Name = "menu_RTC";
            this.menu_RTC.Size = new System.Drawing.Size(172, 22);
            this.menu_RTC.Tag = "RTC";
            this.menu_RTC.Text = "RTC";
            // 
            // menu_GprsParameter
            // 
            this.menu_GprsParameter.Name = "menu_GprsParameter";
            this.menu_GprsParameter.Size = new System.Drawing.Size(172, 22);
            this.menu_GprsParameter.Tag = "CdmaParameter";
            this.menu_GprsParameter.Text = "GPRS参数";
            // 
            // tsmProfileConfig_Daily
            // 
            this.tsmProfileConfig_Daily.Name = "tsmProfileConfig_Daily";
            this.tsmProfileConfig_Daily.Size = new System.Drawing.Size(172, 22);
            this.tsmProfileConfig_Daily.Tag = "ProfileConfig_Daily";
            this.tsmProfileConfig_Daily.Text = "DailyBilling";
            // 
            // menu_ProfileConfig_MD
            // 
            this.menu_ProfileConfig_MD.Name = "menu_ProfileConfig_MD";
            this.menu_ProfileConfig_MD.Size = new System.Drawing.Size(172, 22);
            this.menu_ProfileConfig_MD.Tag = "ProfileConfig_MD";
            this.menu_ProfileConfig_MD.Text = "需量负荷曲线配置";
            // 
            // menu_ProfileConfig_Instant
            // 
            this.menu_ProfileConfig_Instant.Name = "menu_ProfileConfig_Instant";
            this.menu_ProfileConfig_Instant.Size = new System.Drawing.Size(172, 22);
            this.menu_ProfileConfig_Instant.Tag = "ProfileConfig_Instant";
            this.menu_ProfileConfig_Instant.Text = "瞬时量曲线配置1";
            // 
            // menu_ProfileConfig_Instant2
            // 
            this.menu_ProfileConfig_Instant2.Name = "menu_ProfileConfig_Instant2";
            this.menu_ProfileConfig_Instant2.Size = new System.Drawing.Size(172, 22);
            this.menu_ProfileConfig_Instant2.Tag = "ProfileConfig_Instant2";
            this.menu_ProfileConfig_Instant2.Text = "瞬时量曲线配置2";
            // 
            // menu_TOU
            // 
            this.menu_TOU.Name = "menu_TOU";
            this.menu_TOU.Size = new System.Drawing.Size(172, 22);
            this.menu_TOU.Tag = "TOU";
            this.menu_TOU.Text = "TOU";
            // 
            // menu_EventParameter
            // 
            this.menu_EventParameter.Name = "menu_EventParameter";
            this.menu_EventParameter.Size = new System.Drawing.Size(172, 22);
            this.menu_EventParameter.Tag = "EventParameter";
            this.menu_EventParameter.Text = "事件配置";
            // 
            // menu_ExFunction
            // 
            this.menu_ExFunction.Name = "menu_ExFunction";
            this.menu_ExFunction.Size = new System.Drawing.Size(172, 22);
            this.menu_ExFunction.Tag = "ExFunction";
            this.menu_ExFunction.Text = "其他参数";
            // 
            // menu_ClearData
            // 
            this.menu_ClearData.Name = "menu_ClearData";
            this.menu_ClearData.Size = new System.Drawing.Size(172, 22);
            this.menu_ClearData.Tag = "ClearData";
            this.menu_ClearData.Text = "总清";
            // 
            // menu_Firmware
            // 
            this.menu_Firmware.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_FirmwareUpgrate});
            this.menu_Firmware.Name = "menu_Firmware";
            this.menu_Firmware.Size = new System.Drawing.Size(68, 21);
            this.menu_Firmware.Text = "电表固件";
            // 
            // menu_FirmwareUpgrate
            // 
            this.menu_FirmwareUpgrate.Name = "menu_FirmwareUpgrate";
            this.menu_FirmwareUpgrate.Size = new System.Drawing.Size(124, 22);
            this.menu_FirmwareUpgrate.Tag = "FirmwareUpgrade";
            this.menu_FirmwareUpgrate.Text = "固件升级";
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
            this.panel3.Location = new System.Drawing.Point(0, 27);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1191, 611);
            this.panel3.TabIndex = 13;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.splitContainer1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1191, 611);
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
            this.splitContainer1.Panel1MinSize = 300;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1191, 611);
            this.splitContainer1.SplitterDistance = 300;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.LightYellow;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList2;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(296, 607);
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
            this.splitContainer2.Size = new System.Drawing.Size(890, 611);
            this.splitContainer2.SplitterDistance = 604;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 0;
            // 
            // pnMain
            // 
            this.pnMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMain.Location = new System.Drawing.Point(0, 0);
            this.pnMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnMain.Name = "pnMain";
            this.pnMain.Size = new System.Drawing.Size(600, 607);
            this.pnMain.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(281, 607);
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
            this.splitContainer3.Size = new System.Drawing.Size(281, 607);
            this.splitContainer3.SplitterDistance = 52;
            this.splitContainer3.SplitterWidth = 5;
            this.splitContainer3.TabIndex = 0;
            // 
            // btnClear
            // 
            this.btnClear.Image = global::PRIRALIO.Properties.Resources.drop;
            this.btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClear.Location = new System.Drawing.Point(13, 11);
            this.btnClear.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(123, 34);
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
            this.richTextBox.Size = new System.Drawing.Size(281, 550);
            this.richTextBox.TabIndex = 1;
            this.richTextBox.Text = "";
            // 
            // Main_Dutch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1191, 638);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.menuStrip2);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "Main_Dutch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Main_Load);
            this.SizeChanged += new System.EventHandler(this.Main_Dutch_SizeChanged);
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

        private ImageList imageList1;
        /// <summary>
        /// Public but hidden, it is never shown itself and is only the source that CopyMenuToTree
        /// turns into the tree.
        /// </summary>
        public MenuStrip menuStrip2;
        private ToolStripMenuItem menu_MeterState;
        private ToolStripMenuItem menu_ReadMeterInfo;
        private ToolStripMenuItem menu_ReadEnergy;
        private ToolStripMenuItem menu_ReadInstantaneousData;
        private ImageList imageList2;
        private ToolStripMenuItem menu_MeterParameter;
        private ToolStripMenuItem menu_MeterPara;
        private ToolStripMenuItem menu_DisplayConfig;
        private ToolStripMenuItem menu_RTC;
        private ToolStripMenuItem menu_TOU;
        private ToolStripMenuItem menu_ExFunction;
        private Panel panel3;
        private Panel panel2;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Filled by CopyMenuToTree. Its AfterSelect event is the only path from a user's choice to
        /// opening a panel.
        /// </summary>
        private TreeView treeView1;
        private SplitContainer splitContainer2;
        /// <summary>
        /// Holds every panel added by Show. LoadMdiForm looks panels up here by control Name.
        /// </summary>
        private Panel pnMain;
        private Panel panel4;
        /// <summary>
        /// Read-only for the user and written only through WriteLogInRichedit, with btnClear_Click
        /// emptying it.
        /// </summary>
        private RichTextBox richTextBox;
        private ToolStripMenuItem menu_ReadLoadProfile_MD;
        private ToolStripMenuItem menu_BillingData;
        private ToolStripMenuItem menu_PowerGridEventData;
        private ToolStripMenuItem menu_EventParameter;
        private SplitContainer splitContainer3;
        private Button btnClear;
        private ToolStripMenuItem menu_DisplayContent;
        private ToolStripMenuItem menu_OtherEventData;
        private ToolStripMenuItem menu_ClearData;
        private ToolStripMenuItem menu_ProfileConfig_MD;
        private ToolStripMenuItem menu_BillingParameter;
        private ToolStripMenuItem menu_ReadLoadProfile_Instant;
        private ToolStripMenuItem menu_ProfileConfig_Instant;
        private ToolStripMenuItem menu_Firmware;
        private ToolStripMenuItem menu_FirmwareUpgrate;
        private ToolStripMenuItem tsmDataReadout;
        private ToolStripMenuItem menu_ProfileConfig_Instant2;
        private ToolStripMenuItem menu_ReadLoadProfile_Instant2;
        private ToolStripMenuItem menu_GprsParameter;
        private ToolStripMenuItem tsmProfileConfig_Daily;
    }
}
