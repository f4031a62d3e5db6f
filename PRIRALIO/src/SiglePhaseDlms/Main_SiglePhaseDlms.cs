/*
 * Hosts a main window with a page area and a log pane, navigated through a tree that is built from
 * a hidden menu. The constructor localizes the menu captions, reads MeterKind from sys.cfg and
 * writes StandardOBIS there. On load, each menu item's caption, Name and Tag are copied into
 * treeView1. Selecting a child node reuses a page already in pnMain, or works out the user's read
 * and write rights from Login.flag and the ArtRightList table and builds a new page. Pages and
 * other callers report progress through WriteLogInRichedit, and the Clear button empties that log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Protocol;
using IniFiles;
using Database;
using Dial;

namespace PRIRALIO.SiglePhaseDlms
{
    /// <summary>
    /// Built on the UI thread. Pages are controls stacked in pnMain rather than MDI children, so
    /// the newest or reselected page is the one on top.
    /// </summary>
    public class Main_SiglePhaseDlms : Form
    {
        private ImageList imageList1;
        /// <summary>
        /// Never visible. Its items only serve as the source copied into treeView1 at load, so the
        /// Tag of each item is the page name opened from the tree.
        /// </summary>
        public MenuStrip menuStrip2;
        private ToolStripMenuItem menu_MeterState;
        private ToolStripMenuItem menu_ReadMeterInfo;
        private ToolStripMenuItem menu_ReadEnergy;
        private ToolStripMenuItem menu_ReadDemand;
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
        private TreeView treeView1;
        private SplitContainer splitContainer2;
        private Panel pnMain;
        private Panel panel4;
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
        private ToolStripMenuItem menu_MDPara;

        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Supplies localized text for the menu captions and for the handshake marker that
        /// WriteLogInRichedit looks for.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Read only by GetMenuItemVisable, which uses the meter argument as the section and each
        /// item Name as the key.
        /// </summary>
        IniFiles.IniFiles fvis = new IniFiles.IniFiles();
        string MeterKind = "";
        private System.ComponentModel.IContainer components = null;
        public static Form f = null;

        public Main_SiglePhaseDlms()
        {
            InitializeComponent();
            // Holds the most recently constructed instance.
            f = this;
            // Must run after InitializeComponent creates the menu items and before Main_Load
            // copies their Text into the tree, so the tree shows the localized captions.
            GetLocalLanguage();
            #region Determine Sigle phase and three phase
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // The config file is looked up in the folder the executable starts from, not in the
            // working directory.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Stays empty when the key is missing. It is used as MeterType in the rights query.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");//Read Meter Kind
            // StandardOBIS is written as False into sys.cfg every time this form is constructed.
            ini.WriteStrValue("Config", "StandardOBIS", "False");
            #endregion
        }

        /// <summary>
        /// Show child 
        /// </summary>
        /// <param name="form"></param>
        private void Show(Control form)
        {
            // A null page is ignored and the title is left unchanged.
            if (form == null) return;
            form.Dock = DockStyle.Fill;
            // Pages stay in pnMain after being shown. BringToFront puts this one on top of any
            // earlier page.
            pnMain.Controls.Add(form);
            form.Show();
            form.BringToFront();
            // For example, with MeterKindDesc "X" and a page whose Text is "Basic", a new page
            // gives the title "X - Basic", while reselecting it through LoadMdiForm gives "X -
            // [Basic]".
            this.Text = CfgFile.MeterKindDesc + " - " + form.Text;
        }

        /*
         * Dynamically load sub forms
         */
        private void ShowChildForm(string name)
        {
            // Both rights start denied, so a missing rights row or an unlisted level opens the
            // page without read or write permission.
            bool bRead = false;
            bool bWrite = false;
            // Login.flag above 3 gets read and write on every page without a database lookup.
            // Lower levels depend on an ArtRightList row matching level, page name and meter kind.
            if (Login.flag > Login.UserLevel.admin)
            {
                bRead = true; bWrite = true;
            }
            else
            {
                // The meter kind is concatenated before string.Format fills {0} and {1}. Single
                // quotes are doubled in both the page name and the meter kind so each value stays
                // inside its quoted SQL literal.
                string strSql = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='" + (MeterKind ?? "").Replace("'", "''") + "'";
                // For example, with Login.flag 2, name "MeterPara" and MeterKind "A", the query
                // becomes: Select * From ArtRightList Where ArtRightCode=2 and
                // MenuName='MeterPara' and MeterType='A'.
                strSql = string.Format(strSql, Login.flag, (name ?? "").Replace("'", "''"));
                DatabaseTool dbt = new DatabaseTool(DatabaseFunc.Kind);
                DataTable dt = dbt.GetTable(strSql);
                // With no matching row, both rights stay false. With several rows, only the first
                // is used.
                if (dt.Rows.Count > 0)
                {
                    // Convert.ToBoolean on a string accepts only "True" or "False" in any case.
                    // Any other text, including an empty value from DBNull, throws
                    // FormatException.
                    bRead = Convert.ToBoolean(dt.Rows[0]["CanRead"].ToString());
                    bWrite = Convert.ToBoolean(dt.Rows[0]["CanWrite"].ToString());
                }
            }
            // The name is the tree node's Tag. An unknown name opens nothing. Read-only pages get
            // only bRead, and ClearData gets only bWrite.
            switch (name)
            {
                case "MeterPara":
                    // Each case passes this form as the first argument. A page's rights are fixed
                    // when it is constructed, so a later change in the table affects only newly
                    // built pages.
                    MeterPara f5 = new MeterPara(this, bRead, bWrite);
                    Show(f5);
                    break;
                case "LoadControl":
                    LoadControl f7 = new LoadControl(this, bRead, bWrite);
                    Show(f7);
                    break;
                case "CTPT":
                    CTPT f8 = new CTPT(this, bRead, bWrite);
                    Show(f8);
                    break;
                case "MDPara":
                    MDPara f9 = new MDPara(this, bRead, bWrite);
                    Show(f9);
                    break;
                case "GprsParameter":
                    GprsParameter f10 = new GprsParameter(this, bRead, bWrite);
                    Show(f10);
                    break;
                case "EventParameter":
                    EventParameter f11 = new EventParameter(this, bRead, bWrite);
                    Show(f11);
                    break;
                case "DisplayConfig":
                    DisplayConfig f14 = new DisplayConfig(this, bRead, bWrite);
                    Show(f14);
                    break;
                case "BillingData":
                    BillingData f16 = new BillingData(this, bRead);
                    Show(f16);
                    break;
                case "PowerGridEventData":
                    PowerGridEventData f18 = new PowerGridEventData(this, bRead);
                    Show(f18);
                    break;
                case "PowerQulityEventData":
                    PowerQulityEventData f18_2 = new PowerQulityEventData(this, bRead);
                    Show(f18_2);
                    break;
                case "ClearData":
                    ClearData f21 = new ClearData(this, bWrite);
                    Show(f21);
                    break;
                case "ReadLoadProfile_MD":
                    ReadLoadProfile_MD f24 = new ReadLoadProfile_MD(this, bRead);
                    Show(f24);
                    break;
                case "ReadLoadProfile_Instant":
                    ReadLoadProfile_Instant f25 = new ReadLoadProfile_Instant(this, bRead);
                    Show(f25);
                    break;
            }
        }

        /// <summary>
        /// Local language
        /// </summary>
        private void GetLocalLanguage()
        {
            // Only the Text of each item is replaced and the Tags are left alone, so routing by
            // page name does not depend on the language. The language key is not always the item
            // name: menu_ReadEnergy reads "ReadCurrentEnergy" and menu_PowerGridEventData reads
            // "EventData05".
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
            menu_ExFunction.Text = lang.GetLanguage("OtherParameter"); //其他参数设置
        }

        /// <summary>
        /// Check if this child form is already exist
        /// </summary>
        private bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            // A failed USB key check reports the form as already open, so a caller relying on this
            // result will not open it.
            if (!UsbKey.CheckUsbKey()) return true;
            // Searches the MDI children of this form and activates the first one whose Name
            // matches.
            for (int i = 0; i < this.MdiChildren.Length; i++)
            {
                // String == compares ordinally and is case-sensitive, unlike the key lookup on
                // pnMain.Controls, which ignores case.
                if (this.MdiChildren[i].Name == ChildrenFormName)
                {
                    this.MdiChildren[i].Activate();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Load child form
        /// </summary>
        /// <param name="ChildrenFormName"></param>
        private void LoadMdiForm(string ChildrenFormName)
        {
            // When the USB key check fails, selecting a node opens and shows nothing.
            if (!UsbKey.CheckUsbKey()) return;
            // A page is reused only when its control Name equals the tag string. Otherwise
            // ShowChildForm builds a new instance and adds it to pnMain on top of the earlier
            // ones.
            if (pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                // The key lookup ignores case and returns the first control in pnMain with that
                // Name.
                Control frm = pnMain.Controls[ChildrenFormName];
                frm.Dock = DockStyle.Fill;
                // Visible is set again so that a page that was hidden shows when it is reselected.
                frm.Visible = true;
                frm.BringToFront();
                this.Text = CfgFile.MeterKindDesc + " - [" + frm.Text+"]" ;
            }
            else
            {
                ShowChildForm(ChildrenFormName);
            }
        }

        /// <summary>
        /// 主程序Form_Load过程
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
            // The title starts as the meter kind description alone, and Show or LoadMdiForm later
            // appends the page caption.
            this.Text = CfgFile.MeterKindDesc;
            SetMenuEnable(Login.flag);
            CopyMenuToTree(menuStrip2, treeView1);
            // Selecting the first root node raises AfterSelect, which returns at level 0, so no
            // page opens at startup. This needs at least one top-level menu item.
            treeView1.SelectedNode = treeView1.Nodes[0];
            //Code Table
            FormatData.getCodeTable();
        }

        private void CopyMenuToTree(MenuStrip menu, TreeView tree)
        {
            // The loop variable casts each top-level item, so a separator or any other non-menu
            // item at this level would throw InvalidCastException.
            foreach (ToolStripMenuItem item in menu.Items)
            {
                // Root captions, names and tags are copied from the menu. Image 1 in imageList2 is
                // root.png.
                TreeNode node = new TreeNode(item.Text);
                // A root node's Tag is never used for navigation, because AfterSelect returns for
                // level 0. menu_MeterState carries "0" and menu_MeterParameter carries null.
                node.Tag = item.Tag;
                node.Name = item.Name;
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                tree.Nodes.Add(node);
                CopySub(item, node);
            }
            // Expands every node of treeView1 through its first root, so at least one root node
            // must exist.
            treeView1.Nodes[0].TreeView.ExpandAll();
        }

        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            // Only one level below each root is copied, and any ToolStripItem, not just menu
            // items, becomes a node.
            foreach (ToolStripItem sub in item.DropDownItems)
            {
                TreeNode subNode = new TreeNode(sub.Text);
                // This Tag becomes the page name that AfterSelect passes to LoadMdiForm. CopySub
                // does not check Visible, so an item hidden in the menu still appears in the tree.
                subNode.Tag = sub.Tag;
                subNode.Name = sub.Name;
                subNode.ImageIndex = 2;
                // imageList2 indices: 2 is sub.png when unselected, 3 is redo.png when selected.
                subNode.SelectedImageIndex = 3;
                node.Nodes.Add(subNode);
            }
        }

        /// <summary>
        /// 遍历菜单
        /// </summary>
        private void GetMenuItem(ToolStripMenuItem m, int level)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        // The Tag is read as the minimum level for the item. A null Tag converts
                        // to 0, and a non-numeric Tag throws FormatException. Recursion applies
                        // the rule at every depth.
                        if (level >= Convert.ToInt16(m.DropDownItems[i].Tag))
                            m.DropDownItems[i].Enabled = true;
                        else
                            m.DropDownItems[i].Enabled = false;
                        // The is check just above guarantees this cast is not null.
                        ToolStripMenuItem sub = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItem(sub, level);
                    }
                }
            }
        }

        private void SetMenuEnable(int level)
        {
        }

        /// <summary>
        /// Sets Visible on each menu item under m, recursing through all levels. For example, with
        /// meter "M" and a line menu_RTC=1 in section [M], menu_RTC is hidden. A line with an empty
        /// value, or no line at all, leaves the item shown.
        /// </summary>
        private void GetMenuItemVisable(ToolStripMenuItem m, string meter)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        // A non-empty value under the meter section, keyed by the item Name, hides
                        // the item. A missing key shows it.
                        string s = fvis.ReadStrValue(meter, m.DropDownItems[i].Name, "");
                        if (s != "")
                            m.DropDownItems[i].Visible = false;
                        else
                            m.DropDownItems[i].Visible = true;
                        ToolStripMenuItem sub = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItemVisable(sub, meter);
                    }
                }
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // AfterSelect fires only when the selection changes, so clicking the node that is
            // already selected does not bring its page forward again.
            if (e.Node.Level == 0) return;
            // Child nodes need a non-null Tag, because it is converted to the page name here.
            LoadMdiForm(e.Node.Tag.ToString());
        }

        /// <summary>
        /// Writes to the RichTextBox directly, so it has to be called on the UI thread.
        /// </summary>
        public void WriteLogInRichedit(Color color,string s)
        {
            // The color is set before any text is appended so that both the timestamp and the
            // message are drawn in it.
            richTextBox.SelectionColor = color;            
            // A timestamp is prefixed only to messages containing the localized handshake text.
            if (s.IndexOf(lang.GetLanguage("ShakeHand"))!=-1)
            {
                FormatData fd = new FormatData();
                // The format is day/month/year followed by 24-hour time. The custom "/" specifier
                // is replaced by the current culture's date separator.
                string dt = "\r"+System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                // The leading "\r" starts a new line. It is dropped when the log is empty so the
                // first line is not blank.
                if (richTextBox.Lines.Length == 0)
                    dt=dt.Replace("\r","");
                // The timestamp is followed directly by the message, with no separator between
                // them.
                richTextBox.AppendText(dt);
            }
            // No line break is added after the message, so a new line starts only from the
            // handshake prefix or from line breaks within the text itself.
            richTextBox.AppendText(s);
            // Moving the caret to the end and scrolling keeps the newest entry visible. Refresh
            // repaints immediately, so the log updates even while the caller keeps the UI thread
            // busy.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            richTextBox.Refresh();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // After the log is cleared, Lines is empty, so the next handshake timestamp is written
            // without its leading "\r".
            richTextBox.Text = string.Empty;
        }

        private void Main_SiglePhaseDlms_SizeChanged(object sender, EventArgs e)
        {
            try
            { 
                // Keeps the Clear button strip at its minimum height of 52 as the window resizes.
                // The SplitterDistance setter can throw when the container is too small, for
                // example while minimized, and that exception is ignored here.
                this.splitContainer3.SplitterDistance = this.splitContainer3.Panel1MinSize;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// components holds the two image lists created with it. The panels, tree, log and hidden
        /// menu are child controls and are disposed by base.Dispose.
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
        /// Lays out the window as the tree on the left, held at 300 pixels by the fixed Panel1 of
        /// splitContainer1, pnMain in the centre, and the Clear button above the read-only log on
        /// the right. It also builds the hidden menu whose leaf Tags are the page names, and the
        /// image lists whose indices CopyMenuToTree and CopySub rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main_SiglePhaseDlms));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.menu_MeterState = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadMeterInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadEnergy = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadDemand = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadInstantaneousData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadLoadProfile_MD = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_BillingData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_PowerGridEventData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_OtherEventData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MeterParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MeterPara = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_BillingParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_DisplayConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_DisplayContent = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_RTC = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MDPara = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ProfileConfig_MD = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_TOU = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_EventParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ExFunction = new System.Windows.Forms.ToolStripMenuItem();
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
            this.menu_MeterParameter});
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
            this.menu_ReadMeterInfo,
            this.menu_ReadEnergy,
            this.menu_ReadDemand,
            this.menu_ReadInstantaneousData,
            this.menu_ReadLoadProfile_MD,
            this.menu_BillingData,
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
            // menu_ReadDemand
            // 
            this.menu_ReadDemand.Name = "menu_ReadDemand";
            this.menu_ReadDemand.Size = new System.Drawing.Size(160, 22);
            this.menu_ReadDemand.Tag = "ReadDemand";
            this.menu_ReadDemand.Text = "需量数据";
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
            this.menu_MDPara,
            this.menu_ProfileConfig_MD,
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
            // menu_MDPara
            // 
            this.menu_MDPara.Name = "menu_MDPara";
            this.menu_MDPara.Size = new System.Drawing.Size(172, 22);
            this.menu_MDPara.Tag = "MDPara";
            this.menu_MDPara.Text = "需量参数";
            // 
            // menu_ProfileConfig_MD
            // 
            this.menu_ProfileConfig_MD.Name = "menu_ProfileConfig_MD";
            this.menu_ProfileConfig_MD.Size = new System.Drawing.Size(172, 22);
            this.menu_ProfileConfig_MD.Tag = "ProfileConfig_MD";
            this.menu_ProfileConfig_MD.Text = "需量负荷曲线配置";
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
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1191, 638);
            this.panel3.TabIndex = 13;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.splitContainer1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1191, 638);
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
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            this.splitContainer1.Panel1MinSize = 300;
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1191, 638);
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
            this.treeView1.Size = new System.Drawing.Size(296, 634);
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
            this.splitContainer2.Panel1.Controls.Add(this.pnMain);
            this.splitContainer2.Panel2.Controls.Add(this.panel4);
            this.splitContainer2.Size = new System.Drawing.Size(890, 638);
            this.splitContainer2.SplitterDistance = 580;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 0;
            // 
            // pnMain
            // 
            this.pnMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMain.Location = new System.Drawing.Point(0, 0);
            this.pnMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnMain.Name = "pnMain";
            this.pnMain.Size = new System.Drawing.Size(576, 634);
            this.pnMain.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(305, 634);
            this.panel4.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer3.Panel1.Controls.Add(this.btnClear);
            this.splitContainer3.Panel1MinSize = 52;
            this.splitContainer3.Panel2.Controls.Add(this.richTextBox);
            this.splitContainer3.Size = new System.Drawing.Size(305, 634);
            this.splitContainer3.SplitterDistance = 56;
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
            this.richTextBox.Size = new System.Drawing.Size(305, 573);
            this.richTextBox.TabIndex = 1;
            this.richTextBox.Text = "";
            // 
            // Main_SiglePhaseDlms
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
            this.Name = "Main_SiglePhaseDlms";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Main_Load);
            this.SizeChanged += new System.EventHandler(this.Main_SiglePhaseDlms_SizeChanged);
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
