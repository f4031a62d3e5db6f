/*
 * Hosts the meter tool's main window. At load the hidden menu strip's items become tree nodes
 * carrying the same Tag. Selecting a second-level node passes that Tag to LoadMdiForm. LoadMdiForm
 * either brings forward a control of that name already in pnMain, or has ShowChildForm look up the
 * user's read/write rights for MeterKind and build a new child control. Other code can log colored
 * text into the right-hand box through WriteLogInRichedit.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NetComm;
using IniFiles;
using System.Data.OleDb;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net.Sockets;

namespace PRIRALIO.JALDERA
{
    public partial class Main_JALDERA : Form
    {
      
        /// <summary>
        /// Static handle to the most recently constructed instance, set in the constructor.
        /// </summary>
        public static Form f = null;
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        /// <summary>
        /// Read by GetMenuItemVisable, where any non-empty value stored under the meter section for
        /// an item's Name hides that item.
        /// </summary>
        private IniFiles.IniFiles fvis = new IniFiles.IniFiles();//在菜单目录中隐藏无需使用的按钮菜单
        /// <summary>
        /// Stays empty until the constructor reads sys.cfg; it then limits the rights query in
        /// ShowChildForm to rows for this meter type.
        /// </summary>
        string MeterKind = "";

        public Main_JALDERA()
        {
            // Must come first, because GetLocalLanguage writes to menu items that
            // InitializeComponent creates.
            InitializeComponent();
            f = this;
            GetLocalLanguage();//加载语言配置
            //加载电表型号
            IniFiles.IniFiles ifp = new IniFiles.IniFiles();
            // The file sits in the program's startup folder; if the key is missing, MeterKind
            // becomes "".
            ifp.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ifp.ReadStrValue("Config", "MeterKind", "");
            // Written on every construction, so any earlier StandardOBIS value in sys.cfg is
            // overwritten with True.
            ifp.WriteStrValue("Config", "StandardOBIS", "True");//标准OBIS
        }

        /// <summary>
        /// 设置右侧主显示区域内容
        /// </summary>
        private void Show(Control form)
        {
            // A null control is ignored, so nothing is added and the title is left unchanged.
            if (form == null)
                return;
            form.Dock = DockStyle.Fill;
            pnMain.Controls.Add(form);

            // Each call adds a new control, and earlier ones remain in pnMain underneath;
            // BringToFront places the newest on top.
            form.Show();//后续加载控件，依次覆盖已加载的控件
            form.BringToFront();//依次从前到后置顶下一个控件    
            // The title has no brackets here, unlike the reuse path in LoadMdiForm.
            this.Text = CfgFile.MeterKindDesc + " - " + form.Text;
        }
        /// <summary>
        /// 根据权限加载子窗口
        /// </summary>
        private void ShowChildForm(string name)
        {
            // Both rights start false, so an unknown user or a missing rights row gives a view
            // with no read or write access.
            bool CanRead, CanWrite;
            #region
            CanRead = false;
            CanWrite = false;
            // Levels ordered above admin skip the database and get full rights.
            if (Login.flag > Login.UserLevel.admin)
            {
                CanRead = true;
                CanWrite = true;
            }
            else
            {
                // Single quotes in MeterKind and in the menu name are doubled before they are
                // placed in the SQL text; a null becomes "".
                string sql = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='" + (MeterKind ?? "").Replace("'", "''") + "'";
                sql = String.Format(sql, Login.flag, (name ?? "").Replace("'", "''"));
                Database.DatabaseTool dt = new Database.DatabaseTool(DatabaseFunc.Kind);
                DataTable temp = dt.GetTable(sql);
                // Only the first matching row is used.
                if (temp.Rows.Count > 0)
                {
                    // The columns are parsed from text: "True" or "False" in any case is accepted,
                    // and any other text makes Convert.ToBoolean throw.
                    CanRead = Convert.ToBoolean(temp.Rows[0]["CanRead"].ToString());
                    CanWrite = Convert.ToBoolean(temp.Rows[0]["CanWrite"].ToString());
                }
            }
            #endregion
            // Only the listed names create a view; any other name reaches default and shows
            // nothing. Example: a node tagged "TOU" or "RTC" loads no control. Read-only views
            // receive just CanRead, and ClearData receives just CanWrite.
            switch (name)
            {
                case "DataReadout":
                    DataReadout dataReadout = new DataReadout(this, CanRead);
                    Show(dataReadout);
                    break;
                case "MeterPara":
                    MeterPara meterPara = new MeterPara(this, CanRead, CanWrite);
                    Show(meterPara);
                    break;
                case "LoadControl":
                    LoadControl loadControl = new LoadControl(this, CanRead, CanWrite);
                    Show(loadControl);
                    break;
                case "CTPT":
                    CTPT ctpt = new CTPT(this, CanRead, CanWrite);
                    Show(ctpt);
                    break;
                case "MDPara":
                    MDPara md = new MDPara(this, CanRead, CanWrite);
                    Show(md);
                    break;
                case "GprsParameter":
                    GprsParameter gprs = new GprsParameter(this, CanRead, CanWrite);
                    Show(gprs);
                    break;
                case "EventParameter":
                    EventParameter ep = new EventParameter(this, CanRead, CanWrite);
                    Show(ep);
                    break;
                case "DisplayConfig":
                    DisplayConfig dp = new DisplayConfig(this, CanRead, CanWrite);
                    Show(dp);
                    break;
                case "BillingData":
                    BillingData bd = new BillingData(this, CanRead);
                    Show(bd);
                    break;
                case "RelayControl":
                    RelayControl rc = new RelayControl(this, CanRead, CanWrite);
                    Show(rc);
                    break;
                case "ClearData":
                    ClearData clear = new ClearData(this, CanWrite);
                    Show(clear);
                    break;
                case "ReadLoadProfile_MD":
                    ReadLoadProfile_MD rldm = new ReadLoadProfile_MD(this, CanRead);
                    Show(rldm);
                    break;
                case "DemandProfileReport":
                    ReadLoadProfile_MD_report report = new ReadLoadProfile_MD_report(this, CanRead);
                    Show(report);
                    break;
                case "ReadLoadProfile_Instant":
                    ReadLoadProfile_Instant rldi = new ReadLoadProfile_Instant(this, CanRead);
                    Show(rldi);
                    break;
                default: break;
                
            }
        }
        /// <summary>
        /// 从配置文件中加载中英语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // Replaces the designer texts with localized ones. Main_Load builds the tree after the
            // constructor has run, so the nodes pick up these texts.
            menu_MeterState.Text = lang.GetLanguage("MeterState");
            menu_MeterParameter.Text = lang.GetLanguage("MeterParameter");
            tsmDataReadout.Text = lang.GetLanguage("DataReadout");
            menu_ReadLoadProfile_MD.Text = lang.GetLanguage("ReadLoadProfile_MD");
            menu_ReadLoadProfile_Instant.Text = lang.GetLanguage("ReadLoadProfile_Instant");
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
            menu_ProfileConfig_Instant.Text = lang.GetLanguage("DlmsCmd505001");
            menu_ExFunction.Text = lang.GetLanguage("OtherParameter");
            menu_Firmware.Text = lang.GetLanguage("Firmware");
            menu_FirmwareUpgrate.Text = lang.GetLanguage("FirmwareUpgrade");            
        }
        /// <summary>
        /// 判断MDI子窗体是否处于打开状态
        /// </summary>
        /// <param name="ChildrenFormName">窗体名字</param>
        /// <returns></returns>
        private bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            //不描USB眨则不执行该部份代码
            if (!UsbKey.CheckUsbKey())
                return true;

            // Activates the first MDI child whose Name matches and reports true. When
            // UsbKey.CheckUsbKey fails, the method returns true without searching.
            for (int i = 0; i < this.MdiChildren.Length; i++)
            {
                if (this.MdiChildren[i].Name == ChildrenFormName)
                {
                    //获得当前焦点
                    this.MdiChildren[i].Activate(); //显示窗体
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 菜单加载
        /// </summary>
        private void LoadMdiForm(string ChildrenFormName)
        {
            //不描USB眨则不执行该部份代码
            if (!UsbKey.CheckUsbKey())
                return;

            #region 加载指定窗体
            // Looks up by control Name. If a match exists, that control is reused and keeps its
            // state and the rights it was built with.
            if (pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                Control ctrForm = pnMain.Controls[ChildrenFormName];
                ctrForm.Dock = DockStyle.Fill;
                ctrForm.Visible = true;
                ctrForm.BringToFront();//窗体前置
                this.Text = CfgFile.MeterKindDesc + " - [" + ctrForm.Text + "]";//系统标题
            }
            else//窗体对象资源不存在创建并加载窗体
            {
                ShowChildForm(ChildrenFormName);
            }
            #endregion
        }

        private void Main_Load(object sender, EventArgs e)
        {
            // Maximizing raises SizeChanged, which resets the log splitter.
            WindowState = FormWindowState.Maximized;
            this.Text = CfgFile.MeterKindDesc;
            CopyMenuToTree(menuStrip2, treeView1);//树形菜单
            // Selecting a root node fires AfterSelect, but level-0 nodes return at once, so no
            // view opens on start. This line needs the menu strip to have at least one item.
            treeView1.SelectedNode = treeView1.Nodes[0];

            FormatData.getCodeTable();
        }

        private void CopyMenuToTree(MenuStrip menu, TreeView tree)
        {
            // The loop variable is a ToolStripMenuItem, so every top-level item must be of that
            // type or the cast fails. Top-level nodes use image 1 both selected and unselected.
            foreach (ToolStripMenuItem item in menu.Items)
            {
                TreeNode node = new TreeNode(item.Text);
                node.Tag = item.Tag;
                node.Name = item.Name;
                node.ImageIndex = 1;//图标index
                node.SelectedImageIndex = 1;
                tree.Nodes.Add(node);
                CopySub(item, node);//复制子孙结点
            }
            // Expands every node in the tree, not just the first root.
            treeView1.Nodes[0].TreeView.ExpandAll();
        }

        /// <summary>
        /// Copies one level only; drop-down items nested deeper are not turned into nodes. Child
        /// nodes show image 2, and image 3 when selected.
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
        /// Enables each menu item whose Tag, read as a number, is at or below level, then recurses
        /// into it. Example: with level 2, Tag "3" disables the item and Tag "1" enables it. A null
        /// Tag converts to 0.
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
                        ToolStripMenuItem item = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItem(item, level);
                    }
                }
            }
        }
        /// <summary>
        /// Recurses like GetMenuItem but sets Visible; an item is shown again when its key is
        /// absent or empty.
        /// </summary>
        private void GetMenuItemVisable(ToolStripMenuItem m, string meter)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        string s = fvis.ReadStrValue(meter, m.DropDownItems[i].Name, "");
                        if (s != "")
                            m.DropDownItems[i].Visible = false;
                        else
                            m.DropDownItems[i].Visible = true;
                        ToolStripMenuItem item = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItemVisable(item, meter);
                    }
                }
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Root nodes only group the menu; only their children carry a Tag that names a view.
            if (e.Node.Level == 0)
                return;
            LoadMdiForm(e.Node.Tag.ToString());
        }

        /// <summary>
        /// 日志中输出
        /// </summary>
        /// <param name="color"></param>
        /// <param name="s"></param>
        public void WriteLogInRichedit(Color color, string s)
        {
            // The color applies to everything appended by this call, timestamp included.
            richTextBox.SelectionColor = color;
            // When s contains the localized handshake text, a timestamp in dd/MM/yyyy HH:mm:ss
            // form is written first. It is preceded by a carriage return unless the box is still
            // empty, so the first line does not start blank.
            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != -1)
            {
                FormatData forma = new FormatData();
                string date = "\r" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                if (richTextBox.Lines.Length == 0)
                    date = date.Replace("\r", "");
                richTextBox.AppendText(date);
            }
            richTextBox.AppendText(s);
            // Moving the caret to the end before ScrollToCaret keeps the newest text in view;
            // Refresh repaints it at once, even during a long run on the UI thread.
            richTextBox.Select(richTextBox.Text.Length, 0);//将滚动条定位到最后 
            richTextBox.ScrollToCaret();
            richTextBox.Refresh();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            richTextBox.Text = String.Empty;
        }

        private void Main_JALDERA_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Pins the log header pane to its minimum height, 52, on every resize. Any
                // exception, such as an out-of-range splitter distance when the window is tiny or
                // minimized, is swallowed so the resize still completes.
                splitContainer3.SplitterDistance = splitContainer3.Panel1MinSize;
            }
            catch (Exception)
            {
                
            }
        }

    }
}
