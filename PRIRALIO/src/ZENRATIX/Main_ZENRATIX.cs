/*
 * A meter configuration main window: a hidden menu strip defines the pages, and on load its
 * top-level items and their drop-down children are copied into a two-level tree on the left.
 * Selecting a child node passes its Tag to LoadMdiForm, which shows a control of that name already
 * in the central panel or builds a page through ShowChildForm. ShowChildForm first reads read and
 * write flags from a rights table for the login level and the meter kind. Pages receive this form
 * and can append coloured text to the log pane on the right through WriteLogInRichedit.
 */
using System;
using PRIRALIO.ZENREVIK;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PRIRALIO.ZENRATIX
{
    public partial class Main_ZENRATIX : Form
    {

        #region  Definiation
        private ImageList imageList1;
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
        /// <summary>
        /// Set in the constructor, so it refers to the most recently created Main_ZENRATIX.
        /// </summary>
        public static Form f;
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
        private ToolStripMenuItem menu_ClearData;
        private ToolStripMenuItem menu_ProfileConfig_MD;
        private ToolStripMenuItem menu_BillingParameter;
        private ToolStripMenuItem menu_MDPara;
        private ToolStripMenuItem menu_RelayControl;
        private ToolStripMenuItem menu_Firmware;
        private ToolStripMenuItem menu_FirmwareUpgrate;
        private ToolStripMenuItem menu_GprsParameter;

        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        IniFiles.IniFiles fvis = new IniFiles.IniFiles();
        /// <summary>
        /// Meter kind read from sys.cfg in the constructor; empty when the key is absent, and used
        /// to filter rows of the rights table.
        /// </summary>
        string MeterKind = "";
        public Main_ZENRATIX()
        {
            // InitializeComponent must run first, because GetLocalLanguage writes the texts of the
            // menu items that it creates.
            InitializeComponent();
            f = this;
            GetLocalLanguage();

            // Reads MeterKind from the Config section of sys.cfg in the startup folder, then
            // writes StandardOBIS as True on every launch.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");

            ini.WriteStrValue("Config", "StandardOBIS", "True");
        }

        #endregion

        #region   前台函数

        /// <summary>
        /// Docks the page to fill pnMain and brings it to the front, so it covers pages added
        /// earlier, which stay in the panel. A null page is ignored. The title becomes the meter
        /// kind description, " - " and the page text.
        /// </summary>
        private void Show(Control form)
        {
            if (form == null) return;
            form.Dock = DockStyle.Fill;
            pnMain.Controls.Add(form);

            form.Show();
            form.BringToFront();

            this.Text = CfgFile.MeterKindDesc + " - " + form.Text;
        }

        /// <summary>
        /// 创建某一类型的窗体
        /// </summary>
        private void ShowChildForm(string name)
        {
            //判断菜单权限是否需要设置
            bool flag_read = false;
            bool flag_write = false;

            // Levels above admin get both flags. Any other level queries ArtRightList for the row
            // matching that level, the menu name and the meter kind, with single quotes doubled
            // inside the quoted values. The first row's CanRead and CanWrite text is parsed as a
            // boolean, and no row leaves both flags false. For example, a "True"/"False" row gives
            // a page that can read but not write.
            if (Login.flag > Login.UserLevel.admin)
            {
                flag_read = true;
                flag_write = true;
            }
            else
            {
                string sqlCmd = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='" + (MeterKind ?? "").Replace("'", "''") + "'";
                sqlCmd = string.Format(sqlCmd, Login.flag, (name ?? "").Replace("'", "''"));
                Database.DatabaseTool tempDatabaseTool = new Database.DatabaseTool(DatabaseFunc.Kind);
                System.Data.DataTable table = tempDatabaseTool.GetTable(sqlCmd);
                if (table.Rows.Count > 0)
                {
                    flag_read = Convert.ToBoolean(table.Rows[0]["CanRead"].ToString());
                    flag_write = Convert.ToBoolean(table.Rows[0]["CanWrite"].ToString());
                }
            }

            // Tags with empty cases open nothing. Pages take different flags: report pages get
            // only flag_read, ClearData only flag_write and Exfunction none.
            switch (name)
            {
                case "ReadEnergy":
                    break;

                case "ReadDemand":
                    break;

                case "ReadMeterInfo":
                    break;

                case "ReadInstantaneousData":
                    break;

                case "MeterPara":
                    MeterPara f4 = new MeterPara(this, flag_read, flag_write);
                    Show(f4);
                    break;

                case "RTC":
                    break;

                case "LoadControl":
                    break;

                case "CTPT":
                    CTPT f8 = new CTPT(this, flag_read, flag_write);
                    Show(f8);
                    break;

                case "MDPara":
                    MDPara f9 = new MDPara(this, flag_read, flag_write);
                    Show(f9);
                    break;

                case "GprsParameter":
                    GprsParameter f10 = new GprsParameter(this, flag_read, flag_write);
                    Show(f10);
                    break;

                case "EventParameter":
                    EventParameter f13 = new EventParameter(this, flag_read, flag_write);
                    Show(f13);
                    break;

                case "TOU":
                    break;

                case "BillingParameter":
                    break;

                case "DisplayConfig":
                    DisplayConfig f18 = new DisplayConfig(this, flag_read, flag_write);
                    Show(f18);
                    break;

                case "DisplayContent":
                    break;

                case "BillingData":
                    BillingData f22 = new BillingData(this, flag_read );
                    Show(f22);
                    break;

                case "NormalEventData":
                    break;

                case "PowerGridEventData":
                    break;

                case "PowerQulityEventData":
                    PowerQulityEventData f28 = new PowerQulityEventData(this, flag_read );
                    Show(f28);
                    break;

                case "CurAndVolEventData":
                    break;

                case "OtherEventData":
                    break;

                case "RelayControl":
                    RelayControl f34 = new RelayControl(this, flag_read, flag_write);
                    Show(f34);
                    break;

                case "ClearData":
                    ClearData f35 = new ClearData(this, flag_write);
                    Show(f35);
                    break;

                case "ProfileConfig_MD":
                    break;

                case "ProfileConfig_Instant":
                    break;

                case "ReadLoadProfile_MD":
                    ReadLoadProfile_MD f40 = new ReadLoadProfile_MD(this, flag_read );
                    Show(f40);
                    break;

                case "ReadLoadProfile_Instant":
                    ReadLoadProfile_Instant f42 = new ReadLoadProfile_Instant(this, flag_read );
                    Show(f42);
                    break;

                case "ExFunction":
                    Exfunction f44 = new Exfunction(this);
                    Show(f44);
                    break;

                case "FirmwareUpgrade":
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// Replaces the designer texts with entries looked up by key. This runs before Main_Load
        /// copies item texts into the tree, so the tree shows these texts.
        /// </summary>
        private void GetLocalLanguage()
        {
            menu_MeterState.Text = lang.GetLanguage("MeterState");
            menu_MeterParameter.Text = lang.GetLanguage("MeterParameter");
            menu_ReadLoadProfile_MD.Text = lang.GetLanguage("ReadLoadProfile");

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
            menu_RelayControl.Text = lang.GetLanguage("RelayControl");
            menu_ClearData.Text = lang.GetLanguage("ClearData");
            menu_ProfileConfig_MD.Text = lang.GetLanguage("DlmsCmd505000");

            menu_ExFunction.Text = lang.GetLanguage("OtherParameter");

            menu_Firmware.Text = lang.GetLanguage("Firmware");
            menu_FirmwareUpgrate.Text = lang.GetLanguage("FirmwareUpgrade");
        }

        /// <summary>
        /// 检查某一个窗体存在，若有则激活该窗体
        /// </summary>
        /// <param name="ChildrenFormName"></param>
        /// <returns></returns>
        private bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            // Searches MdiChildren by name and activates the first match. When the USB key check
            // fails it returns true, as if the form already existed.
            if (UsbKeyApp.UsbKey.CheckUsbKey() == true)
            {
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
            else
            { return true; }
        }

        /// <summary>
        /// 激活某一个mdi子窗体
        /// </summary>
        private void LoadMdiForm(string ChildrenFormName)
        {

            // Without a passing USB key check, selecting a node does nothing.
            if (UsbKeyApp.UsbKey.CheckUsbKey() == false) return;

            // Looks up an existing page by its control Name. When it is found, the page is
            // redocked, shown and raised, and the title puts its text in brackets, unlike Show.
            if (pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                Control ctr = pnMain.Controls[ChildrenFormName];
                ctr.Dock = DockStyle.Fill;
                ctr.Visible = true;
                ctr.BringToFront();
                this.Text = CfgFile.MeterKindDesc + " - [" + ctr.Text + "]";
            }
            else
            {
                ShowChildForm(ChildrenFormName);
            }
        }

        private void Main_Load(object sender, EventArgs e)
        {
            // SetMenuEnable runs before the menu is copied to the tree. Selecting the first node
            // afterwards fires AfterSelect, but that node is a root, so the handler returns
            // without loading a page.
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Text = CfgFile.MeterKindDesc;
            SetMenuEnable(Login.flag);
            CopyMenuToTree(menuStrip2, treeView1);
            treeView1.SelectedNode = treeView1.Nodes[0];
            FormatData.getCodeTable();
        }

        /// <summary>
        /// Only two levels are copied: each top-level item becomes a root node with image 1, and
        /// each drop-down entry becomes a child with image 2, or image 3 when selected. Text, Tag
        /// and Name are taken as they stand at load time, so the child Tag becomes the page key.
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
            // Expands every node of the tree that owns the first node, so all child pages are
            // visible at start.
            treeView1.Nodes[0].TreeView.ExpandAll();    //全部展开树节点 
        }

        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (ToolStripItem sub_item in item.DropDownItems)
            {
                TreeNode nodeSub = new TreeNode(sub_item.Text);
                nodeSub.Tag = sub_item.Tag;
                nodeSub.Name = sub_item.Name;
                nodeSub.ImageIndex = 2;
                nodeSub.SelectedImageIndex = 3;
                node.Nodes.Add(nodeSub);
            }
        }

        /// <summary>
        /// Walks the drop-downs recursively and enables an item only when its Tag, parsed as a
        /// 16-bit integer, is at most level. For example, with level 2 an item tagged "3" is
        /// disabled and one tagged "1" is enabled. Tags must therefore be numeric text, and a null
        /// Tag counts as 0.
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

                        ToolStripMenuItem tmp = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItem(tmp, level);
                    }
                }
            }
        }

        private void SetMenuEnable(int level)
        {
        }

        /// <summary>
        /// Recursively hides any drop-down item that has a non-empty value under the key of its own
        /// Name in the section named meter of fvis. An absent or empty value keeps the item
        /// visible.
        /// </summary>
        private void GetMenuItemVisable(ToolStripMenuItem m, string meter)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        string strVisId = fvis.ReadStrValue(meter, m.DropDownItems[i].Name, "");
                        if (strVisId != "")
                            m.DropDownItems[i].Visible = false;
                        else
                            m.DropDownItems[i].Visible = true;

                        ToolStripMenuItem tmp = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItemVisable(tmp, meter);
                    }
                }
            }
        }

        #endregion

        #region  事件

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Root nodes are category headers: menu_MeterParameter has no Tag and
            // menu_MeterState's "0" is no page, so only child nodes load pages.
            if (e.Node.Level == 0) return;
            LoadMdiForm( e.Node.Tag.ToString());
        }


        /// <summary>
        /// The colour is set on the empty selection, so it applies to the text appended next. When
        /// the message contains the translated "ShakeHand" text, a timestamp is written first, in a
        /// form like "\r05/03/2024 14:07:09". The leading \r is dropped if the box has no lines
        /// yet, so no blank first line appears.
        /// </summary>
        public void WriteLogInRichedit(Color color, string s)
        {
            richTextBox.SelectionColor = color;

            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != -1)
            {
                FormatData f = new FormatData();

                string strTime = "\r" + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");

                if (this.richTextBox.Lines.Length == 0) strTime = strTime.Replace("\r", "");

                richTextBox.AppendText(strTime);
            }

            richTextBox.AppendText(s);
            // Puts the caret at the end and scrolls to it, so the newest text stays in view.
            // Refresh repaints at once, even while the caller keeps the UI thread busy.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            richTextBox.Refresh();
        }


        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears only the log pane; pages in pnMain are untouched.
            richTextBox.Text = string.Empty;
        }

        #endregion

        #region 窗口自己调整尺寸事件
        private void Main_ZENRATIX_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // On every resize, the top pane holding the Clear button is reset to its 52-pixel
                // minimum height. An exception raised while setting the splitter is swallowed, so
                // resizing is never interrupted.
                splitContainer3.SplitterDistance = splitContainer3.Panel1MinSize;
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
