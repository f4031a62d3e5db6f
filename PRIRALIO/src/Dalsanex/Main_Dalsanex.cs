/*
 * Builds the main meter window, which turns its hidden second menu strip into a navigation tree
 * and shows one screen per menu tag inside the central panel. Choosing a tree node or a menu item
 * passes that item's Tag string to LoadMdiForm. LoadMdiForm either brings back a screen already
 * held in pnMain under that name, or calls ShowChildForm, which works out read and write rights
 * for the current login level and meter kind and then builds the matching screen. The meter kind
 * comes from the Config section of sys.cfg and is kept in a field that the rights query uses.
 * Other screens reach this form through the static field f and write protocol text to the log pane
 * with WriteLogInRichedit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Sql;
using System.Data.SqlClient;
using IniFiles;
using Dial;
using Protocol;
using Database;
using UsbKeyApp;

namespace PRIRALIO.Dalsanex
{
    public partial class Main_Dalsanex : Form
    {
        /// <summary>
        /// Set to the form instance in the constructor, so other code can reach the open main
        /// window, for example to write to its log pane.
        /// </summary>
        public static Form f = null;
        /// <summary>
        /// Whether a screen goes on to the next item after a failed read without asking.
        /// </summary>
        public bool contiueOnFailure = false;
        /// <summary>
        /// Supplies every localized caption, and also the handshake text that WriteLogInRichedit
        /// looks for to decide when to stamp the time.
        /// </summary>
        private Language lang = new Language();
        private IniFiles.IniFiles fvis = new IniFiles.IniFiles();
        /// <summary>
        /// Meter kind read from sys.cfg at construction and again by menuSelectMeterKind_Click;
        /// ShowChildForm puts it in the ArtRightList query, so each screen's rights depend on it.
        /// </summary>
        private string MeterKind = "";
        /// <summary>
        /// Prefixed to the window title each time a screen is shown or brought back.
        /// </summary>
        private string MeterDesc="";//当前选择的表类型名称
        public Main_Dalsanex()
        {
           
            // Must run first: GetLocalLanguage and the toolbar lookups below write to controls
            // that only exist once InitializeComponent has created them.
            InitializeComponent();
            f = this;
            GetLocalLanguage();
           
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // An empty string is kept when the key is missing, and the rights query then matches
            // only rows whose MeterType is empty.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");

            // The comparison ignores case, so "Admin" or "ADMIN" also keeps the role and user
            // buttons enabled.
            if (Login._operator.ToLower() != "admin")
            {
                toolBar1.Buttons["tbRole"].Enabled = false;
                toolBar1.Buttons["tbUser"].Enabled = false;
            }
        }

        #region 显示自动创建的表单窗体
        /// <summary>
        /// Embeds a form as a child control of pnMain instead of opening it as its own window.
        /// </summary>
        private void Show(Form form)
        {
            #region -----设置窗体状态-----
            if (form == null) return;
            // A top-level form cannot be added to another control's Controls collection; WinForms
            // throws if this is not cleared before the Add below.
            form.TopLevel = false;
            form.WindowState = FormWindowState.Maximized;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            #endregion

            #region -----加载到Win窗体-----
            pnMain.Controls.Add(form);
            form.Show();
            #endregion

            #region -----激活窗体-----
            // pnMain can hold several docked screens at once, so the new one has to be brought to
            // the front of the z-order to be the one seen.
            form.BringToFront();            
            this.Text = MeterDesc + " " + form.Text;
            #endregion
        }
        /// <summary>
        /// Creates the screen for a menu tag after working out rights; the name must be one of the
        /// case labels below, or nothing is shown.
        /// </summary>
        private void ShowChildForm(string name)
        {
            bool bRead = false;
            bool bWrite = false;

            // Any level above admin gets full read and write rights without touching the database.
            if (Login.flag > Login.UserLevel.admin)
            {
                bRead = bWrite = true;
            }
            else
            {
                #region 根据当前表型号检查可操作的菜单项
                // Apostrophes in the meter kind and the menu name are doubled, so a value such as
                // O'Brien stays inside its quoted literal; the numeric level is formatted in
                // directly.
                string sql = @"Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='" + (MeterKind ?? "").Replace("'", "''") + @"'";
                sql = string.Format(sql, Login.flag, name.Replace("'", "''"));
                DatabaseTool ds = new DatabaseTool(DatabaseFunc.Kind);
                DataTable dt = ds.GetTable(sql);
                // With no matching row both flags stay false, yet the screen is still built and
                // shown with no rights. Only the first row is used when several match.
                if (dt.Rows.Count > 0)
                {
                    // The columns are parsed through their string form, so they must read as True
                    // or False text for Convert.ToBoolean to accept them.
                    bRead = Convert.ToBoolean(dt.Rows[0]["CanRead"].ToString());
                    bWrite = Convert.ToBoolean(dt.Rows[0]["CanWrite"].ToString());
                }
                #endregion
            }

            // Many tags have empty cases and open nothing. Only MeterPara, MDPara, DisplayConfig,
            // ClearData, ReadCurrentEnergyData, ReadLoadProfileConfig, ReadDailyProfileConfig and
            // EventParameter build a screen.
            switch (name)
            {                
                case "ReadEnergy":
                    {
                    } break;
                case "ReadBillingEnergy":
                    {
                    } break;
                case "ReadDemand":
                    {
                    } break;
                case "ReadBillingDemand":
                    {
                    } break;
                case "ReadMeterInfo":
                    {
                    } break;
                case "ReadInstantaneousData":
                    {
                    } break;               
                case "MeterPara":
                    {
                        MeterPara ts = new MeterPara(this, bRead, bWrite);
                        Show(ts);
                    } break;
                case "RTC":
                    {
                    }break;
                case "MDPara":
                    {
                        MDPara ts = new MDPara(this, bRead, bWrite);
                        Show(ts);
                    } break;
                case "TOU":
                    {
                    } break;
                case "BillingParameter":
                    {
                    } break;                
                case "DisplayConfig":
                    {
                        DisplayConfig ts = new DisplayConfig(this, bRead, bWrite);
                        Show(ts);
                    } break;
                case "DisplayContent":
                    {
                    }break;
                case "ReadEventData":
                    {
                    } break;
                case "ClearData":
                    {
                        // This screen receives only the write flag, unlike the others, which
                        // receive both flags.
                        ClearData ts = new ClearData(this,bWrite);
                        Show(ts);
                    } break;
                case "ReadLoadProfile":
                    {
                    } break;
                case "ReadDailyLoadProfile":
                    {
                    } break;
                case "ReadCurrentEnergyData":
                    {
                        // This screen receives only the read flag.
                        ReadCurrentEnergyData ts = new ReadCurrentEnergyData(this, bRead);
                        Show(ts);
                    }
                    break;
                case "ReadCurrentMDData":
                    {
                    }
                    break;
                case "ReadBillingData":
                    {
                    }break;
                case "ReadLoadProfileConfig":
                    {
                        ReadLoadProfileConfig ts = new ReadLoadProfileConfig(this, bRead, bWrite);
                        Show(ts);
                    }break;
                case "ReadDailyProfileConfig":
                    {
                        ReadDailyProfileConfig ts = new ReadDailyProfileConfig(this, bRead, bWrite);
                        Show(ts);
                    } break;
                case "EventParameter":
                    {
                        EventParameter ts = new EventParameter(this, bRead, bWrite);
                        Show(ts);
                    } break;
                case "DataReadout":
                    {
                    } break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Compile-time overload resolution sends any argument typed as Form to the Form version
        /// above, so this version handles other controls; it skips the top-level and border
        /// settings, which only apply to forms.
        /// </summary>
        private void Show(Control form)
        {
            if (form == null) return;
            form.Dock = DockStyle.Fill;
            pnMain.Controls.Add(form);
            form.Show();
            form.BringToFront();
            this.Text = MeterDesc + " " + form.Text;
        }
        #endregion

        #region 加载本地语言
        /// <summary>
        /// Replaces the designer captions with text for the current language, looked up by key.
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
            // The toolbar tooltips copy the menu captions, so these lines must stay after the
            // menuSetCom and menuExit captions are set.
            this.toolBar1.Buttons["btnSetCOM"].ToolTipText = this.menuSetCom.Text;
            this.toolBar1.Buttons["btnExit"].ToolTipText = this.menuExit.Text;
            this.menuRightManager.Text = lang.GetLanguage("AuthorizationManagement");
            this.menu_MeterState.Text = lang.GetLanguage("MeterState");
            this.menu_MeterParameter.Text = lang.GetLanguage("MeterParameter");
            m.Text = lang.GetLanguage("ReadLoadProfile");            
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
            this.menu_ProfileConfig.Text = lang.GetLanguage("ReadLoadProfile");
            this.menu_DisplayContent.Text = lang.GetLanguage("LCDDisplayContent");

            currentEnergyDataToolStripMenuItem.Text = lang.GetLanguage("ReadCurrentEnergyData");
            toolStripMenuItem2.Text = lang.GetLanguage("ReadCurrentMDData");
            toolStripMenuItem1.Text = lang.GetLanguage("ReadDailyLoadProfile");
            menu_billingData.Text = lang.GetLanguage("ReadBillingData");
            menu_loadProfileConfig.Text = lang.GetLanguage("ReadLoadProfileConfig");
            menu_dailyProfileConfig.Text = lang.GetLanguage("ReadDailyProfileConfig");
            menu_eventParameter.Text = lang.GetLanguage("EventParameter");
            menu_dataReadout.Text = lang.GetLanguage("InformationReport");

            // Every caption is set before Main_Load copies the menu into the tree, so the tree
            // nodes pick up the translated text.
            this.btnClear.Text = lang.GetLanguage("Clear");


        }
        #endregion        

        #region 加载树节点页面
        /// <summary>
        /// Level-0 nodes are the category headings built from the top menu items and open nothing.
        /// A child node's Tag is the menu item's Tag, which LoadMdiForm treats as the screen name.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Level == 0) return;
            LoadMdiForm(e.Node.Tag.ToString());
        }
        /// <summary>
        /// Trims the second menu strip for the current settings and then builds the tree from what
        /// is left.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;                        
            this.Text = MeterDesc;
            SetMenuEnable(Login.flag);            
            // With the German setting the billing-demand, load-profile and current-demand readouts
            // and the load-profile, daily-profile and demand settings are removed; otherwise only
            // the data readout item is removed.
            if (PRIRALIO.Properties.Settings.Default.bGerman == true)
            {
                menu_MeterState.DropDownItems.Remove(menu_ReadBillingDemand);
                menu_MeterState.DropDownItems.Remove(m);
                menu_MeterState.DropDownItems.Remove(toolStripMenuItem2);

                menu_MeterParameter.DropDownItems.Remove(menu_loadProfileConfig);
                menu_MeterParameter.DropDownItems.Remove(menu_dailyProfileConfig);
                menu_MeterParameter.DropDownItems.Remove(menu_MDPara);
            }
            else
            {
                menu_MeterState.DropDownItems.Remove(menu_dataReadout);
            }
            // These items are removed in both cases. The removals must come before CopyMenuToTree,
            // because the tree is copied from whatever the menus still hold at that point.
            menu_MeterParameter.DropDownItems.Remove(menu_ProfileConfig);
            menu_MeterState.DropDownItems.Remove(menu_ReadHisEnergy);
            menu_MeterState.DropDownItems.Remove(menu_ReadEnergy);
            menu_MeterState.DropDownItems.Remove(menu_ReadBillingDemand);
            CopyMenuToTree(menuStrip2, treeView1);
        }
        #region 将菜单拷贝到树节点
        /// <summary>
        /// Builds the tree one level deep: each top menu item becomes a root node with image 1, and
        /// its drop-down items become children through CopySub.
        /// </summary>
        private void CopyMenuToTree(MenuStrip menu, TreeView tree)
        {
            // Casting in foreach means every top-level item of the strip must be a
            // ToolStripMenuItem, or this loop throws.
            foreach (ToolStripMenuItem item in menu.Items)
            {
                TreeNode tn = new TreeNode(item.Text);
                tn.Tag = item.Tag;
                tn.Name = item.Name;
                tn.ImageIndex = 1;
                tn.SelectedImageIndex = 1;
                tree.Nodes.Add(tn);
                CopySub(item, tn);
            }
            // Requires at least one root node; menuStrip2 always adds two, so Nodes[0] exists.
            treeView1.Nodes[0].TreeView.ExpandAll();            
        }        
        /// <summary>
        /// Copies each drop-down entry as a child node with image 2, switching to image 3 while
        /// selected; the Tag is copied so that node selection and the menu click open the same
        /// screen.
        /// </summary>
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (ToolStripItem dropitem in item.DropDownItems)
            {
                TreeNode tn = new TreeNode(dropitem.Text);
                tn.Tag = dropitem.Tag;
                tn.Name = dropitem.Name;
                tn.ImageIndex = 2;
                tn.SelectedImageIndex = 3;
                node.Nodes.Add(tn);
            }
        }
        #endregion
        #endregion

        #region 设置菜单和工具条的权限
        /// <summary>
        /// Walks a menu recursively and enables each menu item whose numeric Tag is at most the
        /// given level. For example, level 1 with Tag "2" disables the item, while Tag "0" or "1"
        /// enables it. Separators are skipped.
        /// </summary>
        private void GetMenuItem(ToolStripMenuItem m, int level)
        {
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        // Convert.ToInt16 turns a null Tag into 0, so an untagged item is always
                        // enabled; a non-numeric tag such as "SuperAdmin" would throw.
                        if (level >= Convert.ToInt16(m.DropDownItems[i].Tag))
                            m.DropDownItems[i].Enabled = true;
                        else
                            m.DropDownItems[i].Enabled = false;
                        ToolStripMenuItem t = m.DropDownItems[i] as ToolStripMenuItem;
                        // Recurses into the item's own drop-down list, so nested submenus get the
                        // same rule.
                        GetMenuItem(t, level);
                    }
                }
            }
        }
        /// <summary>
        /// Only the operator and rights managers depend on the level here; admin or higher enables
        /// both, and any lower level disables both.
        /// </summary>
        private void SetMenuEnable(int level)
        {
            if (level >= Login.UserLevel.admin)
            {
                menuOperatorManager.Enabled = true;
                menuRightManager.Enabled = true;
            }
            else
            {
                menuOperatorManager.Enabled = false;
                menuRightManager.Enabled = false;
            }
        }
        #endregion

        #region 检查窗体是否已经存在
        /// <summary>
        /// Returns true when a form with that Name is already an MDI child and activates it. It
        /// also returns true when the USB key check fails, so callers return early exactly as if
        /// the form already existed.
        /// </summary>
        private bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            if (UsbKey.CheckUsbKey() == false) return true;
            bool chk = false;
            for (int i = 0; i < this.MdiChildren.Length; i++)
            {
                if (this.MdiChildren[i].Name == ChildrenFormName)
                {
                    this.MdiChildren[i].Activate();
                    chk = true;
                    break;
                }
            }
            return chk;
        }
        #endregion

        #region LoadMdiForm 
        /// <summary>
        /// Shared entry for tree nodes and menu items that opens or reuses the screen named by a
        /// tag.
        /// </summary>
        private void LoadMdiForm(string ChildrenFormName)
        {
            // No screen opens or comes to the front unless the USB key check passes.
            if (UsbKey.CheckUsbKey() == false) return;
            // Reuse depends on the child control's Name equalling the tag. Rights are checked only
            // when a screen is first built, so a screen that is brought back keeps the rights it
            // was created with.
            if (pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                Control ctl = pnMain.Controls[ChildrenFormName];
                ctl.Dock = DockStyle.Fill;
                ctl.Visible = true;
                ctl.BringToFront();
                this.Text = MeterDesc + " " + ctl.Text;
            }
            else
            {
                ShowChildForm(ChildrenFormName);
            }
        }
        #endregion

        #region 菜单系统
        private void menuFileUpLoad_Click(object sender, EventArgs e)
        {
        }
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
            this.Close();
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
        /// Re-reads the meter kind from sys.cfg, so screens created after this call are checked
        /// against the new kind in the rights query.
        /// </summary>
        private void menuSelectMeterKind_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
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
        #endregion

        #region 菜单工具按钮点击事件
        /// <summary>
        /// Dispatches by the button's Name, so renaming a button in the designer silently breaks
        /// its action. The switch-user button runs the same handler as the login menu.
        /// </summary>
        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            switch (e.Button.Name)
            {                    
                case "btnLogin":                    
                    menuLogin_Click(sender,e);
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
                case "tbSwitchUser":
                    menuLogin_Click(sender, e);
                    break;
                default:
                    break;
            }
        }
        #endregion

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
        /// Opens the dialing form modally, owned by this window, so the main form stays blocked
        /// until it closes.
        /// </summary>
        private void menuDialg_Click(object sender, EventArgs e)
        {
            PRIRALIO.Dial ff = new PRIRALIO.Dial();
            ff.ShowDialog(this);
        }
        /// <summary>
        /// Opens the screen as a maximized MDI child, unlike the tag screens, which are embedded in
        /// pnMain.
        /// </summary>
        private void menuReadCurrentEnergy_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadCurrentEnergy")) return;
            ReadCurrentEnergy frm = new ReadCurrentEnergy();
            frm.MdiParent = this;
            frm.WindowState = FormWindowState.Maximized;
            frm.Show();
        }
        private void menuRightManager_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // The meter kind is read into a local variable that hides the field, so the field used
            // by the rights query is left unchanged.
            string MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            switch (MeterKind)
            {
                case "Single phase meter":
                    {
                    }
                    break;
            }
            
        }
        private void menuTouConfig_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("TouConfig")) return;
        }


        #region 新菜单
        //1.电表状态-----------------------------------------------
        private void menu_ReadEnergy_Click(object sender, EventArgs e)
        {
            // Each click handler below passes its item's Tag through the same path as a tree
            // selection, so the item and the node open the same screen.
            LoadMdiForm(menu_ReadEnergy.Tag.ToString());
        }
        private void menu_ReadLoadProfile_Click(object sender, EventArgs e)
        {
        }
        private void menu_ReadMeterInfo_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_ReadMeterInfo.Tag.ToString());
        }
        //2.电表参数-----------------------------------------------
        private void menu_MeterPara_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_MeterPara.Tag.ToString());
        }
        #region 配置菜单
        private void menu_ProfileConfig_Dialy_Click(object sender, EventArgs e)
        {
        }
        #endregion
        private void menu_DisplayConfig_Click(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// 抄表报文显示
        /// </summary>
        public void WriteLogInRichedit(Color color, string s)
        {
            // Setting SelectionColor with the caret at the end colours the text that the following
            // AppendText calls add.
            richTextBox.SelectionColor = color;
            // A string holding the localized handshake text marks the start of an exchange, so the
            // date and time in dd/MM/yyyy HH:mm:ss are appended in front of it.
            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != -1)
            {
                FormatData f = new FormatData();
                // The escaped slashes force a literal "/" whatever the culture's date separator
                // is; the leading carriage return starts the stamp on a new line.
                string time = "\r" + DateTime.Now.ToString("dd\\/MM\\/yyyy") + " " + DateTime.Now.ToString("HH:mm:ss");
                // When the box is empty the leading carriage return is dropped, so the log does
                // not begin with a blank line.
                if (richTextBox.Lines.Length == 0) time = time.Replace("\r", "");
                richTextBox.AppendText(time);
            }
            richTextBox.AppendText(s);
            // Putting the caret at the end and scrolling to it keeps the newest text in view.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            // Refresh repaints the box right away instead of waiting for the next paint message.
            richTextBox.Refresh();
        }
        private void btnClear_Click(object sender, EventArgs e)
        {
            //清空数据
            richTextBox.Text = string.Empty;
        }
        private void menu_ReadHisEnergy_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_ReadHisEnergy.Tag.ToString());
        }

        #region 瞬时量数据
        private void menu_ReadLoadProfile_Instant_Click(object sender, EventArgs e)
        {
            LoadMdiForm(m.Tag.ToString());
        }        
        #endregion
        private void menu_NormalEventData_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_NormalEventData.Tag.ToString());
        }
        private void Main_Dalsanex_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Sets the log-pane splitter to 65 pixels on every resize. The setter can throw
                // when the container is too small for that distance, for example while the window
                // is minimized, and that error is caught and ignored here.
                splitContainer3.SplitterDistance = 65;
            }
            catch (System.Exception)
            {
            }
        }
    }	
}
