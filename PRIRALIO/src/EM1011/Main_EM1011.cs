/*
 * Builds a navigation tree from the hidden menu strip and, when a child node is chosen, shows the
 * matching screen docked in the main panel. The screen is created with read and write rights
 * looked up for the logged-in user level and meter kind. Each child node's Tag string is copied
 * from its menu item, passed through LoadMdiForm to ShowChildForm, and selects the screen to
 * build. The constructor localizes the menu texts before Load copies them into the tree, so the
 * tree shows the localized texts. WriteLogInRichedit appends colored text to the log pane and
 * stamps handshake messages with the current time.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Diagnostics.Eventing.Reader;
using NetComm;
using Excel = Microsoft.Office.Interop.Excel;

namespace PRIRALIO.EM1011
{
    public partial class Main_EM1011 : Form
    {
        /// <summary>
        /// Set to the most recently constructed instance, so code without a reference can reach
        /// this form.
        /// </summary>
        public static Form f= null;
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Supplies the localized menu texts and the handshake text that WriteLogInRichedit looks
        /// for.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Reader for the per-meter visibility settings used by GetMenuItemVisable.
        /// </summary>
        IniFiles.IniFiles fvis = new IniFiles.IniFiles();
        /// <summary>
        /// Read from sys.cfg in the constructor; ShowChildForm matches it against MeterType in the
        /// rights query, and it defaults to an empty string.
        /// </summary>
        string MeterKind = "";
        public Main_EM1011()
        {
            InitializeComponent();
            f = this;
            
            // This must follow InitializeComponent, because it sets Text on menu items that
            // InitializeComponent creates.
            GetLocalLanguage();
            IniFiles.IniFiles fc = new IniFiles.IniFiles();
            fc.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = fc.ReadStrValue("Config", "MeterKind", "");
            // This overwrites the StandardOBIS key with True on every start, whatever value it
            // held before.
            fc.WriteStrValue("Config", "StandardOBIS", "True");
        }
        /// <summary>
        /// Docks a newly created screen in pnMain and puts it in front of any screens added
        /// earlier, then shows its text in the window title.
        /// </summary>
        private void Show(Control form)
        {
            if (form == null)
                return;

            form.Dock = DockStyle.Fill;
            pnMain.Controls.Add(form);
            form.Show();
            form.BringToFront();

            this.Text = CfgFile.MeterKindDesc + " - " + form.Text;
        }
        private void ShowChildForm(string name)
        {
            bool bRead = false;
            bool bWrite = false;
            // Users above admin level get full rights without a database lookup.
            if (Login.flag > Login.UserLevel.admin)
            {
                bRead = true;
                bWrite = true;
            }
            else 
            {
                // Single quotes in the meter kind and menu name are doubled so they cannot end the
                // SQL string literals. Login.flag is formatted in as a number.
                string SQL = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='" + (MeterKind ?? "").Replace("'", "''") + "'";
                SQL = string.Format(SQL, Login.flag, (name ?? "").Replace("'", "''"));
                Database.DatabaseTool db = new Database.DatabaseTool(DatabaseFunc.Kind);
                DataTable dt = db.GetTable(SQL);
                // With no matching row, both rights stay false, and the screen opens with neither
                // read nor write rights.
                if (dt.Rows.Count > 0)
                {
                    // The columns are converted through their string form, so they must read as
                    // "True" or "False".
                    bRead = System.Convert.ToBoolean(dt.Rows[0]["CanRead"].ToString());
                    bWrite = System.Convert.ToBoolean(dt.Rows[0]["CanWrite"].ToString());
                }
                
            }

            // Each case label must equal a menu item's Tag; an unknown name shows nothing.
            // Read-only screens get bRead only, and ExFunction gets no rights.
            switch (name)
            {
                    
                case "ReadMeterInfo":
                    ReadMeterInfo ReadMeterInfo = new ReadMeterInfo(this, bRead);
                    Show(ReadMeterInfo);
                    break;
                case "MeterPara":
                    MeterPara MeterPara = new MeterPara(this, bRead, bWrite);
                    Show(MeterPara);
                    break;
                case "LoadControl":
                    LoadControl LoadControl = new LoadControl(this, bRead, bWrite);
                    Show(LoadControl);
                    break;
                case "MDPara":
                    MDPara MDPara = new MDPara(this, bRead, bWrite);
                    Show(MDPara);
                    break;
                case "GprsParameter":
                    GprsParameter GprsParameter = new GprsParameter(this, bRead, bWrite);
                    Show(GprsParameter);
                    break;
                case "EventParameter":
                    EventParameter EventParameter = new EventParameter(this, bRead, bWrite);
                    Show(EventParameter);
                    break;
                case "BillingData":
                    BillingData BillingData = new BillingData(this,  bRead );
                    Show(BillingData);
                    break;
                case "PowerGridEventData":
                    PowerGridEventData PowerGridEventData = new PowerGridEventData(this, bRead);
                    Show(PowerGridEventData);
                    break;
                case "RelayControl":
                     RelayControl RelayControl = new RelayControl(this,  bRead, bWrite);
                    Show(RelayControl);
                    break;
                case "ReadLoadProfile_MD":
                    ReadLoadProfile_MD ReadLoadProfile_MD = new ReadLoadProfile_MD(this, bRead);
                    Show(ReadLoadProfile_MD);
                    break; 
                case "DemandProfileReport":
                    ReadLoadProfile_MD_report report = new ReadLoadProfile_MD_report(this, bRead);
                    Show(report);
                    break;
                case "ReadLoadProfile_Instant":
                    ReadLoadProfile_Instant ReadLoadProfile_Instant = new ReadLoadProfile_Instant(this, bRead);
                    Show(ReadLoadProfile_Instant);
                    break;
                case "ExFunction":
                    Exfunction Exfunction = new Exfunction(this);
                    Show(Exfunction);
                    break;
            }
            
        }
        /// <summary>
        /// 根据本地的语言加载菜单语言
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
        }


        /// <summary>
        /// 检查ChildrenForm是否已经存在，如果存在，将这个form取出来放到最前面
        /// </summary>
        /// <param name="ChildrenFormName">ChildrenForm名字</param>
        /// <returns>返回是否找到form</returns>
        private bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            // A failed USB key check returns true, so a caller that treats true as "already open"
            // opens nothing.
            if (!UsbKey.CheckUsbKey()) return true;

            // Forms are matched by Name, and the first match is activated.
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

        private void LoadMdiForm(string ChildrenFormName)
        {
            // Without a valid USB key, selecting a node does nothing.
            if (!UsbKey.CheckUsbKey()) return;
            // The lookup uses each control's Name, so an existing screen is reused only if its
            // Name equals the tag string; otherwise ShowChildForm builds a new one.
            if (pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                Control ctrl = pnMain.Controls[ChildrenFormName];
                ctrl.Dock = DockStyle.Fill;
                ctrl.Visible = true;
                ctrl.BringToFront();
                // This title puts brackets around the screen text, while Show writes it without
                // them.
                this.Text = CfgFile.MeterKindDesc + " - [" + ctrl.Text + "]";
            }
            else
            {
                ShowChildForm(ChildrenFormName);
            }
        }
        /// <summary>
        /// 窗体load事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Main_Load(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
            this.Text = CfgFile.MeterKindDesc;
            SetMenuEnable(Login.flag);
            CopyMenuToTree(menuStrip2, treeView1);            
            // Selecting a root node fires AfterSelect, which ignores level 0, so no screen opens
            // at startup.
            treeView1.SelectedNode = treeView1.Nodes[0];
            FormatData.getCodeTable();
        }

        /// <summary>
        /// COPY菜单项至树状节点
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="tree"></param>
        private void CopyMenuToTree(MenuStrip menu,TreeView tree)
        {
            //根节点
            foreach (ToolStripMenuItem item in menu.Items)
            {
                // Each top-level menu item becomes a root node. The menu strip itself is hidden,
                // so the tree is the only way to open screens.
                TreeNode node = new TreeNode(item.Text);
                node.Tag = item.Tag;//本身Tag对应的是窗体名，以此来判断哪个菜单被点击
                node.Name = item.Name;
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;

                tree.Nodes.Add(node);
                CopySub(item, node);                
            }
            //将所有的节点全部展开
            treeView1.Nodes[0].TreeView.ExpandAll();
        }
        /// <summary>
        /// 子节点
        /// </summary>
        /// <param name="item"></param>
        /// <param name="node"></param>
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            //子节点
            foreach (ToolStripItem i in item.DropDownItems)
            {
                //菜单栏的下一级联子菜单项
                TreeNode n = new TreeNode(i.Text);
                n.Tag = i.Tag;//本身Tag对应的是窗体名，以此来判断哪个菜单被点击
                n.Name = i.Name;
                // Image indexes refer to imageList2: a child node shows image 2 normally and image
                // 3 when selected.
                n.ImageIndex = 2;
                n.SelectedImageIndex = 3;
                node.Nodes.Add(n);                
            }
        }

        /// <summary>
        /// Recursively enables each menu item whose Tag, read as a number, is at most level. For
        /// example, with level 2, a Tag of "3" disables the item and a Tag of "1" enables it. A
        /// null Tag converts to 0.
        /// </summary>
        private void GetMenuItem(ToolStripMenuItem m, int level)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)//遍历同级菜单，按级别控制相应菜单的可用性
                {
                    // Entries that are not menu items, such as separators, are skipped and not
                    // recursed into.
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (level >= System.Convert.ToInt16(m.DropDownItems[i].Tag))
                            m.DropDownItems[i].Enabled = true;
                        else
                            m.DropDownItems[i].Enabled = false;


                        ToolStripMenuItem pmi = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItem(pmi, level);//遍历控件，若有下级菜单，则再次遍历下去
                    }
                }
            }
        }

        private void SetMenuEnable(int level)
        { }

        /// <summary>
        /// 根据配置设置菜单的可见性
        /// </summary>
        /// <param name="m"></param>
        /// <param name="meter"></param>
        private void GetMenuItemVisable(ToolStripMenuItem m, string meter)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)//遍历同级菜单，根据配置控制相应菜单的可见性
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        // The INI section is the meter name and the key is the item's Name; any
                        // non-empty value hides the item.
                        string s = fvis.ReadStrValue(meter, m.DropDownItems[i].Name, "");
                        if (s != "")
                            m.DropDownItems[i].Visible = false;
                        else
                            m.DropDownItems[i].Visible = true;
                        ToolStripMenuItem pmi = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItemVisable(pmi, meter);//遍历控件，若有下级菜单，则再次遍历下去
                    }
                }
            }
        }

        /// <summary>
        /// 树节点选中后执行的中Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Root nodes only group the screens and open nothing.
            if (e.Node.Level == 0) 
                return;
             // The tag string names the screen; it must match a case in ShowChildForm.
             LoadMdiForm(e.Node.Tag.ToString());
        }
        /// <summary>
        /// 写日志，握手时写上时间
        /// </summary>
        /// <param name="color"></param>
        /// <param name="s"></param>
        public void WriteLogInRichedit(Color color, string s)
        {
            // The color is set before appending, so the text appended next takes it.
            richTextBox.SelectionColor = color;
            // Only messages that contain the localized handshake text get a timestamp, in the form
            // dd/MM/yyyy HH:mm:ss, placed in front of them.
            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != -1)
            {
                FormatData fd = new FormatData();

                string dt = "\r"+System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                // On an empty log the leading carriage return is removed so the first line is not
                // blank.
                if (richTextBox.Lines.Length == 0)  //第一次刷新屏幕要屏蔽第一个换行符
                    dt = dt.Replace("\r", "");
                richTextBox.AppendText(dt);
            }
            richTextBox.AppendText(s);

            // The caret is moved to the end and scrolled into view, so the newest text stays
            // visible.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            // Refresh repaints at once, so the text appears even while the UI thread is still
            // busy.
            richTextBox.Refresh();//不建议使用update来代替Refresh方法
            
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            richTextBox.Text = string.Empty;
        }
        private void Main_EM1011_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // This keeps the button strip at its minimum height of 52 after each resize. A
                // distance that does not fit the current size, as when the window is minimized,
                // can throw; the catch ignores it and leaves the distance as it was.
                splitContainer3.SplitterDistance = splitContainer3.Panel1MinSize;
            }
            catch (Exception)
            {
            }
        }
      
    }
}
