/*
 * Main window of the meter tool. The constructor reads sys.cfg for fonts, the meter model and the
 * window title, then sets the localized menu texts. On load, the second menu strip is copied into
 * the left tree. Choosing a child node passes that node's Tag to LoadMdiForm, which either
 * re-shows a page already hosted in pnMain or has ShowChildForm look up the user's read and write
 * rights and build a new page. WriteLogInRichedit appends coloured text to the read-only log box
 * below the page area, and the static f gives other code a handle to the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using PRIRALIO.Properties;
using IniFiles;
using Database;

namespace PRIRALIO.jallavik
{
    /// <summary>
    /// 主界面
    /// </summary>
    public partial class Main_jallavik : Form
    {
        /// <summary>
        /// Holds the most recently constructed main form; it is null until the constructor runs.
        /// </summary>
        public static Form f = null;
        /// <summary>
        /// Font names fall back to Arial when the key is missing. A size key that is missing uses
        /// its default text (12.75 or 9). A size value that is present but fails float.TryParse
        /// falls back to 13 or 9. For example, MenuFontSize=abc gives 13f. The parse uses the
        /// current culture.
        /// </summary>
        private void FontSettings(IniFiles.IniFiles file)
        {
            string menuFontName = file.ReadStrValue("Config", "MenuFont", "Arial");
            string surfaceFontName = file.ReadStrValue("Config", "SurfaceFont", "Arial");
            float menuFontSize;
            float surfaceFontSize;
            try
            {
                if (!float.TryParse(file.ReadStrValue("Config", "MenuFontSize", "12.75"), out menuFontSize)) menuFontSize = 13f;
                if (!float.TryParse(file.ReadStrValue("Config", "SurfaceFontSize", "9"), out surfaceFontSize)) surfaceFontSize = 9f; 
            }
            catch
            {
                menuFontSize = 13f;
                surfaceFontSize = 9f;
            }
            // The form font is the surface font and the navigation tree gets the menu font. Both
            // must be set after InitializeComponent has created the controls.
            this.Font = new Font(surfaceFontName, surfaceFontSize);
            treeView1.Font = new Font(menuFontName, menuFontSize);
            // Makes the top panel of the log area twice the clear button's height, so the button
            // strip fits above the rich text box.
            splitContainer3.SplitterDistance = btnClear.Height * 2;
        }

        /// <summary>
        /// Hosts a page control inside pnMain, fills the panel and raises it above earlier pages,
        /// and sets the caption to "MeterDesc - page text". A null page is ignored. Each call adds
        /// another control, so a page is only reused later if its Name matches the key LoadMdiForm
        /// looks up.
        /// </summary>
        private void Show(Control form)
        {
            if (form == null) return;
            form.Dock = DockStyle.Fill;
            pnMain.Controls.Add(form);
            form.Show();
            form.BringToFront();
            this.Text = MeterDesc + " - " + form.Text;
        }

        /// <summary>
        /// Works out the rights, then builds the page for a menu Tag. Users whose Login.flag is
        /// above admin get both rights. Everyone else is looked up in ArtRightList by level, menu
        /// name and raw meter model, and only the first matching row is used. With no row, both
        /// rights stay false, but the page is still created.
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
                string sql = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='{2}' ";
                // Single quotes in the name and model are doubled so they stay inside the SQL
                // string literals.
                sql = string.Format(sql, Login.flag, name.Replace("'", "''"), MeterOriginal.Replace("'", "''"));
                DatabaseTool dbt = new DatabaseTool(DatabaseFunc.Kind);
                DataTable dt = dbt.GetTable(sql);

                if (dt.Rows.Count > 0)
                {
                    // Convert.ToBoolean on the column text accepts only "True" or "False" (any
                    // case). Any other stored text throws a FormatException here.
                    canRead = Convert.ToBoolean(dt.Rows[0]["CanRead"].ToString());
                    canWrite = Convert.ToBoolean(dt.Rows[0]["CanWrite"].ToString());
                }
            }

            // Read-only pages get canRead only.
            switch (name)
            {
                // 电表参数
                case "EventParameter":
                    EventParameter EventParameterForm = new EventParameter(this, canRead, canWrite);
                    Show(EventParameterForm);
                    break;

                // 电表数据
                case "BillingData":
                    BillingData BillingDataForm = new BillingData(this, canRead);
                    Show(BillingDataForm);
                    break;

                // 其他
                case "ProfileConfig_MD":
                    // The fixed string "505000" is the same suffix as the language key
                    // DlmsCmd505000, which is used for this menu item's text.
                    ProfileConfig_MD profileConfig_MDForm = new ProfileConfig_MD(this, "505000", canRead, canWrite);
                    Show(profileConfig_MDForm);
                    break;
                case "ReadLoadProfile_MD":
                    ReadLoadProfile_MD readLoadProfile_MDForm = new ReadLoadProfile_MD(this, canRead);
                    Show(readLoadProfile_MDForm);
                    break;
                case "ReadLoadProfile_Instant":
                    ReadLoadProfile_Instant readLoadProfile_InstantForm = new ReadLoadProfile_Instant(this, canRead);
                    Show(readLoadProfile_InstantForm);
                    break;
            }
        }

        #region 变量定义
        private Language lang = new Language();                             //语言
        private IniFiles.IniFiles fvis = new IniFiles.IniFiles();              //文件操作指针
        /// <summary>
        /// Display name of the meter model, mapped from MeterOriginal in the constructor. It is
        /// also the fallback for MeterDesc.
        /// </summary>
        private string MeterKind = "";
        /// <summary>
        /// Raw model string from the Config section. It is used as the MeterType filter in the
        /// rights query.
        /// </summary>
        private string MeterOriginal = "";                                  //存储物理表型号
        /// <summary>
        /// Title prefix for the window caption. LoadMdiForm re-reads it before each page is shown.
        /// </summary>
        private string MeterDesc = "";
        /// <summary>
        /// Configuration reader bound to sys.cfg in the application start folder; the constructor
        /// sets the path before any read.
        /// </summary>
        private IniFiles.IniFiles file = new IniFiles.IniFiles();
        #endregion

        /// <summary>
        /// InitializeComponent must run first, because FontSettings and GetLocalLanguage write to
        /// designer-created controls.
        /// </summary>
        public Main_jallavik()
        {
            InitializeComponent();
            f = this;

            file.IniFileName = Application.StartupPath + @"\sys.cfg";

            FontSettings(file);

            //当前语言
            GetLocalLanguage();

            // A missing MeterKind key gives an empty string, which the default case passes through
            // unchanged.
            MeterOriginal = file.ReadStrValue("Config", "MeterKind", "");           //读出原始电表类型号
            // The mapping is case-insensitive. For example, "MT302" lowers to "mt302" and becomes
            // "CKAT 315", while "XYZ" stays "XYZ".
            switch (MeterOriginal.ToLower())
            {
                case "bh10005":
                    MeterKind = "SKAT 115";
                    break;
                case "mt302":
                    MeterKind = "CKAT 315";
                    break;
                default:
                    MeterKind = MeterOriginal;                                      //其他按原本处理
                    break;
            }

            // If MeterDesc is absent, the mapped model name becomes the caption.
            MeterDesc = file.ReadStrValue("Config", "MeterDesc", MeterKind);                                                //获得表型标题
        }

        //加载子菜单
        private void menuFileUpLoad_Click(object sender, EventArgs e)
        {            
        }

        /// <summary>
        /// 判断窗口是否存在
        /// </summary>
        private bool CheckMdiFormIsExist(string ChildrenFormName)
        {
            // A failed USB key check reports the window as existing, so every caller that returns
            // on true stops without opening anything.
            if (!UsbKey.CheckUsbKey()) return true;

            // Looks for an MDI child by Name and activates the first match; it returns false if
            // none is found.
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
            // Without a valid USB key, selecting a page does nothing at all.
            if (!UsbKey.CheckUsbKey()) return;

            // The title is re-read on every selection, so a changed MeterDesc in sys.cfg shows up
            // on the next page switch.
            MeterDesc = file.ReadStrValue("Config", "MeterDesc", MeterKind);            //获得表型标题

            // A page already hosted under this name is re-docked, made visible and raised, rather
            // than rebuilt. Its rights stay as they were when it was first created.
            if (pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                Control control = pnMain.Controls[ChildrenFormName];
                control.Dock = DockStyle.Fill;
                control.Visible = true;
                control.BringToFront();
                this.Text = MeterDesc + " - " + control.Text;
            }
            else
            {
                ShowChildForm(ChildrenFormName);
            }
        }

        //读/写电表子菜单
        private void menuReadMeterFree_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadMeterFree")) return;
        }

        private void menuReadMeterByItem_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadMeterByItem")) return;
        }

        //帮助子菜单
        private void menuAbout_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 主界面加载
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            // The caption starts as the bare MeterDesc until a page is chosen.
            this.WindowState = FormWindowState.Maximized;
            this.Text = MeterDesc;

            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            ifile.IniFileName = Application.StartupPath + @"\sys.cfg";
            
            //根据用户级别设置菜单使能
            SetMenuEnable(Login.flag);

            // The tree is built once, here. Tree items disabled at this moment are left out and
            // never appear later.
            CopyMenuToTree(menuStrip2, treeView1);
        }

        /// <summary>
        /// Each top-level item becomes a root node using image 1. The foreach cast requires every
        /// top-level item to be a ToolStripMenuItem. Nodes[0] requires at least one item, otherwise
        /// it throws.
        /// </summary>
        private void CopyMenuToTree(MenuStrip menu, TreeView tree)
        {
            foreach (ToolStripMenuItem item in menu.Items)
            {
                TreeNode node = new TreeNode(item.Text);

                node.Tag = item.Tag;
                node.Name = item.Name;

                //菜单节点图标索引
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;

                tree.Nodes.Add(node);
                // Only one level below each root is copied; deeper drop-downs are not added to the
                // tree.
                CopySub(item, node);
            }

            treeView1.Nodes[0].TreeView.ExpandAll();
        }

        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (ToolStripItem i in item.DropDownItems)
            {
                // Disabled menu items are skipped, so the tree only offers what is enabled when
                // the form loads.
                if (!i.Enabled) continue;

                TreeNode nd = new TreeNode(i.Text);

                // The Tag is copied so that treeView1_AfterSelect can pass it to LoadMdiForm as
                // the page key.
                nd.Tag = i.Tag;
                nd.Name = i.Name;

                //子级菜单节点图标索引
                nd.ImageIndex = 2;
                // Child nodes show image 2 normally and image 3 when selected.
                nd.SelectedImageIndex = 3;

                node.Nodes.Add(nd);
            }
        }

        /// <summary>
        /// 取得菜单状态
        /// </summary>
        private void GetMenuItem(ToolStripMenuItem m, int level)
        {
            // Enables each submenu item, recursively, when the user level is at least its numeric
            // Tag. For example, level 1 against Tag "2" disables the item.
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        // Convert.ToInt16 turns a null Tag into 0. A non-numeric Tag such as
                        // "SuperAdmin" throws a FormatException.
                        if (level >= Convert.ToInt16(m.DropDownItems[i].Tag))
                            m.DropDownItems[i].Enabled = true;
                        else
                            m.DropDownItems[i].Enabled = false;

                        ToolStripMenuItem mItem = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItem(mItem, level);
                    }
                }
            }
        }

        /// <summary>
        /// Only the operator and rights management entries depend on the level here; all other
        /// items keep their current state.
        /// </summary>
        private void SetMenuEnable(int level)
        {
            // Levels below admin lose access to both management entries.
            if (level < Login.UserLevel.admin)
            {
                menuOperatorManager.Enabled = false;
                menuRightManager.Enabled = false;
            }
            else
            {
                menuOperatorManager.Enabled = true;
                menuRightManager.Enabled = true;
            }
        }

        /// <summary>
        /// 使能指定菜单
        /// </summary>
        private void EableSubMenu(string menuName)
        {
            // Searches only the first drop-down level of menuStrip1 and enables every item with a
            // matching Name. Nothing is ever disabled here.
            foreach (ToolStripMenuItem m in menuStrip1.Items)
            {
                if (m.HasDropDownItems)
                {
                    for (int i = 0; i < m.DropDownItems.Count; i++)
                    {
                        if (m.DropDownItems[i] is ToolStripMenuItem)
                        {
                            if (m.DropDownItems[i].Name == menuName) m.DropDownItems[i].Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据菜单使能状态设置工具条中的按钮使能状态
        /// </summary>
        private void SetToolBarButtonEnable()
        {
            // Gives each toolbar button the Enabled state of the first menuStrip1 submenu item
            // whose Name equals the button's Tag. For example, btnSetCOM has Tag "menuSetCom" and
            // follows that menu item. A button with no matching item keeps its current state.
            bool enabled = false;

            foreach (ToolBarButton bn in toolBar1.Buttons)
            {
                enabled = false;
                // Separators carry no Tag, so they are skipped before bn.Tag.ToString() is
                // reached.
                if (bn.Style == ToolBarButtonStyle.Separator) continue;
                foreach (ToolStripMenuItem m in menuStrip1.Items)
                {
                    if (m.HasDropDownItems)
                    {
                        for (int i = 0; i < m.DropDownItems.Count; i++)
                        {
                            if (m.DropDownItems[i].Name == bn.Tag.ToString())
                            {
                                bn.Enabled = m.DropDownItems[i].Enabled;
                                enabled = true;
                                break;
                            }
                        }
                    }

                    // The flag stops the scan of the remaining top-level menus once a match is
                    // found.
                    if (enabled)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 设置所有子菜单的enabled属性
        /// </summary>
        private void SetAllSubMenu(bool enable)
        {
            // Submenu items whose Tag is "0" are always enabled, whatever the argument; all the
            // others take the passed value.
            foreach (ToolStripMenuItem m in menuStrip1.Items)
            {
                if (m.HasDropDownItems)
                {
                    for (int i = 0; i < m.DropDownItems.Count; i++)
                    {
                        // Separators are skipped. This also keeps a null Tag from being
                        // dereferenced on them.
                        if (m.DropDownItems[i] is ToolStripMenuItem)
                        {
                            if (m.DropDownItems[i].Tag.ToString() == "0")
                                m.DropDownItems[i].Enabled = true;
                            else
                                m.DropDownItems[i].Enabled = enable;
                        }
                    }
                }
            }
        }

        private void menuLogin_Click(object sender, EventArgs e)
        {
        }

        private void SetMenuAndToolBarVisable()
        {
        }

        /// <summary>
        /// 根据id值，调用相应的方法，设置每个菜单项的状态
        /// </summary>
        /// <param name="m">菜单项</param>
        /// <param name="meter">表名称，如[MT302]</param>
        private void GetMenuItemVisable(ToolStripMenuItem m, string meter)
        {
            // Recursively hides every submenu item that has any non-empty value under the meter's
            // section and the item's Name in fvis. A missing or empty value makes the item
            // visible.
            if (m.DropDownItems.Count > 0)
            {
                for (int i = 0; i < m.DropDownItems.Count; i++)
                {
                    if (m.DropDownItems[i] is ToolStripMenuItem)
                    {
                        string str = fvis.ReadStrValue(meter, m.DropDownItems[i].Name, "");

                        //直接根据配置设置其他菜单项的状态值
                        if (str != "")
                            m.DropDownItems[i].Visible = false;
                        else
                            m.DropDownItems[i].Visible = true;

                        ToolStripMenuItem mItem = m.DropDownItems[i] as ToolStripMenuItem;
                        GetMenuItemVisable(mItem, meter);
                    }
                }
            }
        }

        //退出菜单
        private void menuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 设置电表类型
        /// </summary>
        private void menuSetMeterCmd_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("SetMeterCmd")) return;
        }

        /// <summary>
        /// 读表项管理
        /// </summary>
        private void menuReadItemsManagement_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadingItemsManagement")) return;
        }

        private void menuSelectMeterKind_Click(object sender, EventArgs e)
        {
        }

        private void menuSetCom_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 电表校表界面
        /// </summary>
        private void menuWriteMeterFree_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("WriteMeterFree")) return;
        }

        /// <summary>
        /// 读事件数据界面
        /// </summary>
        private void menuReadEvent_DLMS_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadEvent_DLMS")) return;
        }

        /// <summary>
        /// 显示负荷曲线数据
        /// </summary>
        private void menuReadLoadCurve_DLMS_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ReadLoadCurve_DLMS")) return;
        }

        /// <summary>
        /// 显示写表项管理界面
        /// </summary>
        private void menuWrittingItemsManagement_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("WrittingItemsManagement")) return;
        }

        /// <summary>
        /// 显示电表写入界面
        /// </summary>
        private void menuWrittingMeterByItem_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("WrittingMeterByItem")) return;
        }

        /// <summary>
        /// 设置界面语言
        /// </summary>
        private void menuSetLanguage_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 工具条
        /// </summary>
        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Dispatches by button Name to the same handlers the menus use, so the toolbar and the
            // menus behave alike.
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
            }
        }

        private void menuLoginOut_Click(object sender, EventArgs e)
        {
        }

        private void menuChangePwd_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 创建终端版本
        /// </summary>
        private void menuCreatUserVersion_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("CreatUserVersion")) return;
        }

        /// <summary>
        /// 查看通讯日志
        /// </summary>
        private void menuViewComLog_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("ViewComLog")) return;
        }

        /// <summary>
        /// 操作员管理
        /// </summary>
        private void menuOperatorManager_Click(object sender, EventArgs e)
        {
        }

        private void menuDialg_Click(object sender, EventArgs e)
        {
            // Opens the dialog modally, owned by this form. The local f hides the static field of
            // the same name.
            Dial f = new Dial();
            f.ShowDialog(this);
        }

        //正向有功总电能
        private void menuReadCurrentEnergy_Click(object sender, EventArgs e)
        {
            // Unlike the panel-hosted pages, this one opens as a maximized MDI child. It is
            // skipped when a child with the same name exists or the USB key check fails.
            if (CheckMdiFormIsExist("ReadCurrentEnergy")) return;
            ReadCurrentEnergy f = new ReadCurrentEnergy();
            f.MdiParent = this;
            f.WindowState = FormWindowState.Maximized;
            f.Show();
        }

        /// <summary>
        /// 权限管理
        /// </summary>
        private void menuRightManager_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 时段表配置
        /// </summary>
        private void menuTouConfig_Click(object sender, EventArgs e)
        {
            if (CheckMdiFormIsExist("TouConfig")) return;
        }

        /// <summary>
        /// 获得本地语言
        /// </summary>
        private void GetLocalLanguage()
        {
            //按语言名找到对应文字
            btnClear.Text = lang.GetLanguage("Clear");
            // Each text is fetched by key from the Language object.
            menuSystem.Text = lang.GetLanguage("System");
            menuLogin.Text = lang.GetLanguage("Login");
            menuLoginOut.Text = lang.GetLanguage("LoginOut");
            menuChangePwd.Text = lang.GetLanguage("ChangePwd");
            menuOperatorManager.Text = lang.GetLanguage("OperatorManager");
            menuViewComLog.Text = lang.GetLanguage("ViewComLog");
            menuExit.Text = lang.GetLanguage("Exit");
            menuSetting.Text = lang.GetLanguage("Setting");
            menuSetCom.Text = lang.GetLanguage("SetCOM");
            menuSetLanguage.Text = lang.GetLanguage("SetLanguage");
            menuSetMeterCmd.Text = lang.GetLanguage("SetMeterKind");
            menuItems.Text = lang.GetLanguage("MeterManager");
            menuReadItemsManagement.Text = lang.GetLanguage("ReadProjectManagement");
            menuWrittingItemsManagement.Text = lang.GetLanguage("WriteProjectManagement");
            menuCommunication.Text = lang.GetLanguage("Communication");
            menuDialg.Text = lang.GetLanguage("RemoteCom");
            menuReadMeterFree.Text = lang.GetLanguage("ReadMeterFree");
            menuWriteMeterFree.Text = lang.GetLanguage("WriteMeterFree");
            menuReadMeterByItem.Text = lang.GetLanguage("ReadMeterByProject");
            menuWrittingMeterByItem.Text = lang.GetLanguage("WriteMeterByProject");
            menuAbout.Text = lang.GetLanguage("About");
            menuReadLoadCurve_DLMS.Text = lang.GetLanguage("LoadCurve");
            menuReadEvent_DLMS.Text = lang.GetLanguage("EventRecord");

            //控件Tooltips
            toolBar1.Buttons["btnSetCOM"].ToolTipText = menuSetCom.Text;
            // The tooltips copy menu texts, so they must be assigned after menuSetCom and menuExit
            // have their localized text.
            toolBar1.Buttons["btnExit"].ToolTipText = menuExit.Text;

            menuRightManager.Text = lang.GetLanguage("AuthorizationManagement");//权限管理   

            //电表状态
            menu_MeterState.Text = lang.GetLanguage("MeterState");
            menu_MeterParameter.Text = lang.GetLanguage("MeterParameter");

            menu_ReadLoadProfile_MD.Text = lang.GetLanguage("ReadLoadProfile_MD");
            menu_ReadLoadProfile_Instant.Text = lang.GetLanguage("ReadLoadProfile_Instant");
            menu_ReadEnergy.Text = lang.GetLanguage("ReadCurrentEnergy");
            menu_ReadDemand.Text = lang.GetLanguage("ReadCurrentDemand");
            menu_ReadMeterInfo.Text = lang.GetLanguage("ReadMeterInfo");
            menu_ReadInstantaneousData.Text = lang.GetLanguage("ReadInstantaneousData");

            //电表参数
            menu_MeterPara.Text = lang.GetLanguage("BasicParameter");
            menu_RTC.Text = lang.GetLanguage("RTC");
            menu_MDPara.Text = lang.GetLanguage("MDPara");
            menu_EventParameter.Text = lang.GetLanguage("EventParameter");
            menu_TOU.Text = lang.GetLanguage("TouConfig");
            menu_BillingParameter.Text = lang.GetLanguage("BillingParameter");
            menu_DisplayConfig.Text = lang.GetLanguage("LCDDisplayConfig");
            tspDisplayItems.Text = lang.GetLanguage("LCDDisplayItems");
 
            //电表数据
            menu_BillingData.Text = lang.GetLanguage("BillingData");
            menu_PowerGridEventData.Text = lang.GetLanguage("EventData05");
            menu_OtherEventData.Text = lang.GetLanguage("OtherEvent");

            //其他
            menu_RelayControl.Text = lang.GetLanguage("RelayControl");
            menu_ClearData.Text = lang.GetLanguage("ClearData");

            menu_ProfileConfig_MD.Text = lang.GetLanguage("DlmsCmd505000");
            menu_ProfileConfig_Instant.Text = lang.GetLanguage("DlmsCmd505001");

            menu_ExFunction.Text = lang.GetLanguage("OtherParameter");

            menu_FirmwareUpgrate.Text = lang.GetLanguage("FirmwareUpgrade");

            menu_EventAlarmSwitch.Text = lang.GetLanguage("EventAlarmSwitch");

            menu_DailyEnergyBillingData.Text = lang.GetLanguage("DlmsCmd505010");
        }

        private void menu_ReadEnergy_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_ReadEnergy.Tag.ToString());
        }

        private void menu_ReadLoadProfile_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_ReadLoadProfile_MD.Tag.ToString());
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Level-0 nodes are the menu headings and carry no page, so only their children open
            // pages.
            if (e.Node.Level == 0) return;
            LoadMdiForm(e.Node.Tag.ToString());
        }

        private void menu_ReadDemand_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_ReadDemand.Tag.ToString());
        }

        private void menu_ReadMeterInfo_Click(object sender, EventArgs e)
        {
            LoadMdiForm(menu_ReadMeterInfo.Tag.ToString());
        }

        /// <summary>
        /// Public entry point for logging. The colour is set before appending, so it applies to the
        /// new text.
        /// </summary>
        public void WriteLogInRichedit(Color color, string s)
        {
            richTextBox.SelectionColor = color;
            // When the message contains the localized ShakeHand text, a timestamp such as
            // "05/03/2024 14:07:09" is written first. The escaped slashes keep a literal "/"
            // whatever the culture's date separator is.
            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != -1)
            {
                FormatData fd = new FormatData();
                string str = "\r" + DateTime.Now.ToString(@"dd\/MM\/yyyy") + " " + DateTime.Now.ToString("HH:mm:ss");
                // On an empty log, the leading carriage return is dropped so the first line is not
                // blank.
                if (richTextBox.Lines.Length == 0) str = str.Replace("\r", "");
                richTextBox.AppendText(str);
            }

            richTextBox.AppendText(s);
            // Moves the caret to the end and scrolls, so the latest line stays in view. Refresh
            // repaints immediately, even while the caller keeps the UI thread busy.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            richTextBox.Refresh();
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

        private void Main_jallavik_SizeChanged(object sender, EventArgs e)
        {
            // Setting the distance one pixel lower and then back forces the split container to lay
            // out its panels again after a resize, while leaving the splitter where it was.
            int distance = splitContainer2.SplitterDistance;
            splitContainer2.SplitterDistance = distance - 1;
            splitContainer2.SplitterDistance = distance;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears the whole log, including its colours, so the next handshake line starts
            // without a leading break.
            richTextBox.Text = string.Empty;
        }
    }
}
