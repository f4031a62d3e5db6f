/*
 * Lets the user view and program a selection mask for the daily energy load profile through a
 * checkable tree. After Load, a one-shot timer builds the tree from the hidden menu strip: one
 * root tagged "D", with children tagged "D00F" to "D34F", where the number is a bit index and the
 * last letter records T (ticked) or F (not ticked). myTreeView1_AfterCheck keeps the mask in
 * ConfigForLoadPro, and its 16-digit hex text in ConfigLoadStr, in step with user ticks. Reading
 * handshakes over the serial port, looks up command 405's OBIS code in the database and turns the
 * hex reply into ticks through SetCheckboxFalse and then SetChecked. Writing sends ConfigLoadStr
 * with the same command. After the handshake, data moves only when ckLoadConfigSetting is ticked,
 * and both paths reset the meter and close the port in a finally block.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using IniFiles;
using Protocol;
using Database;

namespace PRIRALIO.SinglePhaseBasic
{
    public partial class ReadDailyProfileConfig : UserControl
    {
        #region 定义变量   
            Language lang = new Language();
            FormatData format = new FormatData();
            MyDlg dlg = new MyDlg();
            /// <summary>
            /// Held as a plain Form but always cast to Main_SinglePhaseBasic before use, so its
            /// WriteLogInRichedit can show progress and results.
            /// </summary>
            Form main; //主窗口句柄
            bool stop = false;//中断读接表的关闭标志   
            DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind); //数据库类实例化
            /// <summary>
            /// Set in Load from MeterKind and passed to every Protocol instance this control
            /// creates.
            /// </summary>
            int MeterProtocol = 0; //获取表的型号对应数据库的协议号
            string MeterKind = ""; //表型号
            /// <summary>
            /// Bit mask of ticked children, where bit n is child "Dnn". It is kept as a double;
            /// with at most 35 bits the sum of powers of two stays exact, so the (long) casts lose
            /// nothing.
            /// </summary>
            double ConfigForLoadPro = 0.0;
            /// <summary>
            /// Tells SetChecked whether to tick the root. A read sets it from the reply, and
            /// ticking or unticking the root sets it directly.
            /// </summary>
            bool bConfig = false;
            /// <summary>
            /// The hex text that btnWriteMeter_Click sends, 16 digits padded with zeros, matching
            /// label3 after each user tick or read.
            /// </summary>
            string ConfigLoadStr = string.Empty;
            double ConfigForDailyPro = 0.0;
            string ConfigDailyStr = string.Empty;
            /// <summary>
            /// Filled by a read so that entry k holds "0" or "1" for bit k of the reply, lowest bit
            /// at index 0.
            /// </summary>
            string[] strObject = new string[64];
        #endregion

        #region 构造函数

        /// <summary>
        /// canread and canwrite only set the buttons' starting Enabled state; main must be a
        /// Main_SinglePhaseBasic because the log calls cast it back.
        /// </summary>
        public ReadDailyProfileConfig(Main_SinglePhaseBasic m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        #region 语言转换

        /// <summary>
        /// Texts are looked up by their English key in lang; ckAll and the control's own Text share
        /// one key.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadDailyProfileConfig");
            ckAll.Text = lang.GetLanguage("ReadDailyProfileConfig");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckLoadConfigSetting.Text = lang.GetLanguage("Setting configurations for Daily Energy Load Profile");
            
        }

        #endregion
        #endregion
        #region 载入界面

        /// <summary>
        /// Runs translation, loads meter type and fonts from sys.cfg next to the executable, and
        /// then starts the timer that builds the tree.
        /// </summary>
        private void ReadDailyProfileConfig_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles file = new IniFiles.IniFiles();
            file.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = file.ReadStrValue("Config", "MeterKind", "");
            FontSettings(file);
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            // The designer sets a 50 ms interval, so the tree is filled on the first tick after
            // Load returns, not inside Load.
            timer1.Enabled = true;

        }

        #endregion
        #region 字体设置
        /// <summary>
        /// Reads font names and sizes from the "Config" section of sys.cfg and applies them down
        /// the whole control tree. Grids get a font 2 points larger than their cell font, and every
        /// other leaf control gets the surface font.
        /// </summary>
        private void FontSettings(IniFiles.IniFiles file)
        {
            string menuFont = file.ReadStrValue("Config", "MenuFont", "Arial");
            string surfaceFont = file.ReadStrValue("Config", "SurfaceFont", "Arial");
            string dgvFont = file.ReadStrValue("Config", "DgvFont", "Arial");
            float menuFontSize, surfaceFontSize, dgvSize;
            try
            {
                // TryParse does not throw, so this catch is never reached from the parse;
                // menuFontSize is not used below.
                float.TryParse(file.ReadStrValue("Config", "MenuFontSize", "12.75"), out menuFontSize);
            }
            catch
            {
                menuFontSize = 13F;
            }
            try
            {
                // float.Parse throws on text that is not a number, and the catch then falls back
                // to 9 points; the same holds for dgvSize below.
                surfaceFontSize = float.Parse(file.ReadStrValue("Config", "SurfaceFontSize", "9"));
            }
            catch
            {
                surfaceFontSize = 9F;
            }
            try
            {
                dgvSize = float.Parse(file.ReadStrValue("Config", "DgvSize", "9"));
            }
            catch
            {
                dgvSize = 9F;
            }
            // Only panel1 sits directly on this control, so nearly all the work happens in
            // SubFontSettings.
            foreach (Control control in this.Controls)
            {
                // A control is skipped only when it is both disabled and invisible; hidden but
                // enabled controls such as label3 still get the font.
                if (!(control.Enabled || control.Visible))
                    continue;
                Panel panel = control as Panel;
                GroupBox group = control as GroupBox;
                SplitContainer split = control as SplitContainer;
                TabControl tab = control as TabControl;
                if ((panel != null) || (group != null) || (split != null) || (tab != null))
                {
                    // Containers are not given a font themselves; the recursion sets fonts on
                    // their children instead.
                    SubFontSettings(control, surfaceFont, dgvFont, surfaceFontSize, dgvSize);// 返回该控件上的控件
                }
                else
                {
                    if (control is DataGridView)
                    {
                        ((DataGridView)control).Font = new Font(dgvFont, dgvSize + 2);
                        ((DataGridView)control).RowsDefaultCellStyle.Font = new Font(dgvFont, dgvSize);
                        ((DataGridView)control).DefaultCellStyle.Font = new Font(dgvFont, dgvSize);
                    }
                    else
                        control.Font = new Font(surfaceFont, surfaceFontSize);
                }
            }
        }
        /// <summary>
        /// Recursive walk with the same rules as FontSettings. SplitContainer halves are
        /// SplitterPanel objects, which derive from Panel, so the walk passes through them into
        /// panel4 and panel3.
        /// </summary>
        private void SubFontSettings(Control controls, string SurfaceFont, string DgvFont, float SurfaceFontSize, float DgvFontSize)
        {
            foreach (Control control in controls.Controls)
            {
                if (!(control.Enabled || control.Visible))
                    continue;
                Panel panel = control as Panel;
                GroupBox group = control as GroupBox;
                SplitContainer split = control as SplitContainer;
                DataGridView dgv = control as DataGridView;
                TabControl tab = control as TabControl;
                if ((panel != null) || (group != null) || (split != null) || (tab != null))
                {
                    SubFontSettings(control, SurfaceFont, DgvFont, SurfaceFontSize, DgvFontSize);
                }
                else if (dgv != null)
                {
                    ((DataGridView)control).Font = new Font(DgvFont, DgvFontSize + 2);
                    ((DataGridView)control).RowsDefaultCellStyle.Font = new Font(DgvFont, DgvFontSize);
                    ((DataGridView)control).DefaultCellStyle.Font = new Font(DgvFont, DgvFontSize);
                }
                else
                {
                    control.Font = new Font(SurfaceFont, SurfaceFontSize);
                }
            }
        }
        #endregion
        #region "读表地址"
        /// <summary>
        /// Reads the profile configuration from the meter and shows it as ticks. The work runs in
        /// this order: settings from sys.cfg, serial setup, handshake, command lookup, read, then
        /// decoding the reply into the tree.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region "Read the parameters of LOad profile"
            #region "读表初始化"
            IniFiles.IniFiles file = new IniFiles.IniFiles();
            file.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strCOM = file.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on non-numeric settings. That happens before the try, so no
            // port is opened and the buttons are left as they were.
            int BaudRate = Convert.ToInt32(file.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(file.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(file.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoopNums = Convert.ToUInt32(file.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            // A new protocol object is built for each click, so no connection state carries over
            // between reads.
            Protocol.Protocol protocolobj = new Protocol.Protocol(MeterProtocol);
            protocolobj.RS485 = Convert.ToBoolean(file.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = file.ReadStrValue("Config", "MeterNo", "");
            string priaddr = file.ReadStrValue("Config", "PriAddr", "17");
            string Meteraddr = file.ReadStrValue("Config", "MeterAddr", "");
            string pwd = file.ReadStrValue("Config", "Password", "");
            protocolobj.Password_IEC62056 = file.ReadStrValue("Config", "Password_IEC62056", "");
            //初始化界面变量
            protocolobj.SetCom(strCOM, BaudRate);                                 //设置串口号,取得串口句柄
            //设置通信参数
            protocolobj.SetPara(priaddr.PadLeft(2, '0'), Meteraddr.PadLeft(2, '0'), MeterNo);
            //密码及表地址
            protocolobj.Password = pwd;
            // PadLeft(2, '0') in the SetPara call turns an address such as "5" into "05";
            // MeterAddr receives the unpadded value.
            protocolobj.MeterAddr = Meteraddr;
            protocolobj.EK = null;
            //串口延时时间
            protocolobj.SleeppingTime = SleeppingTime;
            //接收数据超时时间
            protocolobj.WaittingTime = WaittingTime;


            string strResult = "";
            FormatData format = new FormatData();				//格式转换类
            #endregion
            // The try has only a finally, so an exception still resets the meter, closes the port
            // and re-enables the button, and then leaves the handler.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The button is disabled for the whole exchange, which stops a second click from
                // starting a parallel read on the same port.
                btnReadMeter.Enabled = false;
                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the error goes to both the log and a dialog, and the loop
                // below is skipped.
                if (!protocolobj.ShakingHand(ref strResult))
                {
                    ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocolobj.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(protocolobj.ReturnErrorInfo));
                }
                else
                {
                    ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    #region "Start to read the data items from meter "
                    string strCmd = string.Empty;
                    int id = 0;
                    // Runs a single pass with i = 0. The switch gives that pass its command ID and
                    // log line.
                    for (int i = 0; i < 1; i++)
                    {
                        DataTable dt;
                        switch (i)
                        {
                            case 0:
                                // An unticked option skips the read entirely, but the meter reset
                                // and port close in finally still run.
                                if (!ckLoadConfigSetting.Checked)
                                    continue;
                                id = 405;
                                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Setting configurations for Daily Energy Load Profile") + "...");
                                break;
                        }
                        // id is an int, so the formatted query holds only a number.
                        strCmd = "Select * From Command_IEC_L Where CmdID={0}";
                        strCmd = string.Format(strCmd, id);
                        dt = database.GetTable(strCmd);
                        // No matching command row ends the method with no failure logged; finally
                        // still closes the port.
                        if (dt.Rows.Count == 0) return;
                        protocolobj.MeterCmd = dt.Rows[0]["Obis"].ToString();
                        // The reply is expected as hex text, because the lines below parse it in
                        // base 16.
                        strCmd = protocolobj.Read();
                        if (strCmd == "" || strCmd == null)
                        {
                            ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocolobj.ReturnErrorInfo) + ")" + "\r");
                        }
                        else
                        {
                            ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            #region 计算checkbox数值
                            if (i == 0)
                            {
                                // The root is ticked later only when the reply contains this run
                                // of nine hex digits, the value written when all 35 children are
                                // ticked.
                                if (strCmd.Contains("7FFFFFFFF"))
                                    bConfig = true;
                                else
                                    bConfig = false;
                                // A reply that is not hex, or too long for an Int64, throws here.
                                // Example: "0000000000000005" becomes 5, then "101", padded to 64
                                // characters with '1' at positions 61 and 63.
                                strCmd = Convert.ToString(Convert.ToInt64(strCmd, 16), 2).PadLeft(64, '0');
                                // Reverses the bit string so that index k is bit k: at j = 63, k =
                                // 0, strObject[0] takes the last character, the lowest bit.
                                for (int j = 0, k = 63; j < 64; j++, k--)
                                {
                                    strObject[k] = strCmd.Substring(j, 1);
                                }
                                // The tree must be cleared first, because SetChecked only adds
                                // ticks and adds to ConfigForLoadPro; without the reset, old bits
                                // would stay and the mask would double-count.
                                SetCheckboxFalse();
                                // Lets pending window messages, such as repaints of the cleared
                                // tree, run before the ticks are set again.
                                Application.DoEvents();
                                SetChecked(strObject);
                                // Convert.ToString(long, 16) gives lowercase hex: bits 0 to 7 set
                                // give "00000000000000ff". label3 is hidden, so this only mirrors
                                // the value stored in ConfigLoadStr.
                                label3.Text = Convert.ToString((long)ConfigForLoadPro, 16).PadLeft(16, '0');
                                ConfigLoadStr = label3.Text;
                            }
                            #endregion
                        }
                    }
                    #endregion

                }

            }
            finally
            {
                // Runs on every exit from the try, including the early return when no command row
                // is found.
                protocolobj.ResetMeter();
                protocolobj.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                btnReadMeter.Enabled = true;
            }
            #endregion
        }
         #region 设置checkbox的选中及数值
        /// <summary>复位所有的Checkbox的选择状态
        /// </summary>
        private void SetCheckboxFalse()
        {
            // Unticks every root and each ticked child. Ticked children get their tag rewritten to
            // the two-digit "DnnF" form, so "D7T" becomes "D07F". Unticked children keep their
            // tags. Because these changes come from code, AfterCheck leaves the mask alone.
            string strValue = "";
            int bit = 0;
            foreach (TreeNode node in myTreeView1.Nodes)
            {
                node.Checked = false;
                foreach (TreeNode node1 in node.Nodes)
                {
                    // Unticked children are skipped, so their tags are not rewritten here.
                    if (!node1.Checked)
                        continue;
                    
                    if (node1.Tag.ToString().Substring(0, 1) == "D")
                    {
                        strValue = node1.Tag.ToString();
                        // Tags written by AfterCheck use no zero padding, so single-digit bits
                        // give 3-character tags such as "D7T". Designer and SetChecked tags always
                        // have 4 characters, such as "D07F".
                        if (strValue.Length == 3)
                            bit = Convert.ToInt32(strValue.Substring(1, 1));
                        else if (strValue.Length == 4)
                            bit = Convert.ToInt32(strValue.Substring(1, 2));
                        node1.Checked = false;
                        node1.Tag = "D" + bit.ToString("D2") + "F";
                    }
                    
                }
            }
            // The mask is zeroed here as a whole, not bit by bit, so it ends at 0 whatever it held
            // before.
            ConfigForLoadPro = 0.0;
        }

        /// <summary>设置界面的checkbox被选中
        /// </summary>
        /// <param name="str">该数组不能发生改变，1为选择状态</param>
        private void SetChecked(string[] str)
        {
            // For each child whose bit is "1" in str, ticks it, adds 2^bit to ConfigForLoadPro and
            // tags it "DnnT". Bits at index 35 and above have no matching child and are ignored.
            bool bmove = false;
            double d = 0;
            string strValue = "";
            foreach (TreeNode node0 in myTreeView1.Nodes)
            {
                foreach (TreeNode node in node0.Nodes)
                {
                    // bmove ends the bit scan for this node once its own bit has been found.
                    bmove = false;
                    if (node.Tag == null)
                        continue;
                    if (node.Tag.ToString().Substring(0, 1) != "D")
                        continue;
                    for (int i = 0; i < 64; i++)
                    {
                        if (bmove)
                            break;
                        // Example: str[0] and str[2] are "1". Node "D02F" skips i = 1 and matches
                        // at i = 2, adds 4 and becomes "D02T".
                        if (str[i] == "0")
                            continue;
                        strValue = node.Tag.ToString();
                        int index = 0;

                        // Node indexes are parsed again for every set bit; the length test accepts
                        // both 3- and 4-character tags.
                        if (strValue.Length == 4)
                            index = Convert.ToInt32(strValue.Substring(1, 2));
                        else if (strValue.Length == 3)
                            index = Convert.ToInt32(strValue.Substring(1, 1));
                        if (index == i)
                        {
                            node.Checked = true;
                            d = Math.Pow(2, i);
                            ConfigForLoadPro += d;
                            node.Tag = "D" + i.ToString("D2") + "T";
                            bmove = true;
                        }
                    }
                }

                // Setting the root from code raises AfterCheck with an Unknown action, so this
                // does not tick or untick all children.
                node0.Checked = bConfig;
            }
        }
        #endregion
        #endregion
        #region "编程地址"
        /// <summary>
        /// Programs the meter with the mask now shown in the tree. Setup matches the read path,
        /// except for the password rule and the value written.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            #region "读表初始化"
            IniFiles.IniFiles file = new IniFiles.IniFiles();
            file.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strCOM = file.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(file.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(file.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(file.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoopNums = Convert.ToUInt32(file.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocolobj = new Protocol.Protocol(MeterProtocol);
            protocolobj.RS485 = Convert.ToBoolean(file.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = file.ReadStrValue("Config", "MeterNo", "");
            string priaddr = file.ReadStrValue("Config", "PriAddr", "17");
            string Meteraddr = file.ReadStrValue("Config", "MeterAddr", "");
            // The password setting must hold at least 8 characters. Substring(2, 6) drops the
            // first byte (two characters) and keeps the next six. A shorter value logs a failure
            // and nothing is written.
            string pwd = file.ReadStrValue("Config", "Password", "");
            if (pwd.Length < 8)
            {
                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                return;
            }
            pwd = pwd.Substring(2,6);//除了第一个字节
            // The IEC 62056 password is passed through unchanged, unlike the trimmed Password
            // above.
            protocolobj.Password_IEC62056 = file.ReadStrValue("Config", "Password_IEC62056", "");
            //初始化界面变量
            protocolobj.SetCom(strCOM, BaudRate);                                 //设置串口号,取得串口句柄
            //设置通信参数
            protocolobj.SetPara(priaddr.PadLeft(2, '0'), Meteraddr.PadLeft(2, '0'), MeterNo);
            //密码及表地址
            protocolobj.Password = pwd;//发送握手字节2-7个字节
            protocolobj.MeterAddr = Meteraddr;
            protocolobj.EK = null;
            //串口延时时间
            protocolobj.SleeppingTime = SleeppingTime;
            //接收数据超时时间
            protocolobj.WaittingTime = WaittingTime;


            string strResult = "";
            FormatData format = new FormatData();				//格式转换类
            #endregion
            // This handler never disables btnWriteMeter, so the finally block only restores the
            // cursor and closes the connection.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocolobj.ShakingHand(ref strResult))
                {
                    ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocolobj.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(protocolobj.ReturnErrorInfo));
                }
                else
                {
                    ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    #region "Start to write the data items from meter "
                    string strCmd = string.Empty;
                    string strValue = string.Empty;
                    string strWriteData = string.Empty;
                    int id = 0;
                    // A single pass, like the read. An unticked option skips the write, and the
                    // handshake alone has taken place.
                    for (int i = 0; i < 1; i++)
                    {
                        DataTable dt;
                        bool bWriteResult;
                        switch (i)
                        {
                            case 0:
                                if (!ckLoadConfigSetting.Checked)
                                    continue;
                                id = 405;
                                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Setting configurations for Daily Energy Load Profile") + "...");
                                #region 这里要设置checkbox中的数值
                                // ConfigLoadStr stays empty until a tree click or a read. Without
                                // either, the current mask, 0 at first, is sent. Example: bits 0 and 2
                                // set give 5, written as "0000000000000005".
                                if (ConfigLoadStr == "")
                                {
                                    ConfigLoadStr = Convert.ToString((long)ConfigForLoadPro, 16).PadLeft(16, '0');
                                }
                                // Example: after the root is ticked, the value sent is
                                // "00000007ffffffff".
                                strWriteData = ConfigLoadStr;
                                #endregion
                                break;
                        }
                        strCmd = "Select * From Command_IEC_L Where CmdID={0}";
                        strCmd = string.Format(strCmd, id);
                        // The same command row, 405, serves reads and writes; a missing row
                        // returns without logging.
                        dt = database.GetTable(strCmd);
                        if (dt.Rows.Count == 0) return;
                        protocolobj.MeterCmd = dt.Rows[0]["Obis"].ToString();
                        // Write reports success as a bool, and failures are logged with the
                        // protocol's error text.
                        protocolobj.WriteData = strWriteData;
                        //编程
                        bWriteResult = protocolobj.Write();
                        if (!bWriteResult)
                            ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocolobj.ReturnErrorInfo) + ")" + "\r");
                        else
                            ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    #endregion
                }
            }
            finally
            {
                protocolobj.ResetMeter();
                protocolobj.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            #endregion
        }
        #region 初始化treeview
        /// <summary>
        /// 初始化树形列表
        /// </summary>      
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is stopped before the tree is built, so the build runs once per Load and
            // the nodes are not added again on later ticks.
            timer1.Enabled = false;
            displayTreeView();
        }
        /// <summary>
        /// Mirrors the hidden menuStrip1 into the tree: one root per top item and one child per
        /// drop-down item. The menu strip is only a data source and is never shown.
        /// </summary>
        private void displayTreeView()
        {
            foreach (ToolStripMenuItem item0 in menuStrip1.Items)
            {
                TreeNode nodeItem = new TreeNode(item0.Text);
                // Tags are copied from the menu items, "D" for the root and "D00F" to "D34F" for
                // the children. Every child therefore starts in the F state, matching an unticked
                // box.
                nodeItem.Tag = item0.Tag;
                nodeItem.Name = item0.Name;
                nodeItem.Text = lang.GetLanguage(nodeItem.Text);
                nodeItem.ImageIndex = 1;
                nodeItem.SelectedImageIndex = 1;
                myTreeView1.Nodes.Add(nodeItem);
                CopySub(item0, nodeItem);
            }
            // Nodes[0] must exist, so the menu strip needs at least one top item; ExpandAll on its
            // TreeView opens the whole tree.
            myTreeView1.Nodes[0].TreeView.ExpandAll();

        }
        /// <summary>
        /// Only direct drop-down items are copied, so the tree is two levels deep; AfterCheck and
        /// SetChecked rely on that.
        /// </summary>
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (ToolStripItem item0 in item.DropDownItems)
            {
                TreeNode nodeItem = new TreeNode(item0.Text);
                // Text is copied before translation, so the English menu text serves as the lookup
                // key in lang.
                nodeItem.Tag = item0.Tag;
                nodeItem.Name = item0.Name;
                nodeItem.Text = lang.GetLanguage(nodeItem.Text);
                nodeItem.ImageIndex = 2;
                nodeItem.SelectedImageIndex = 3;
                node.Nodes.Add(nodeItem);
            }
        }

        #endregion
        #region 选择树形列表中的checkbox

        /// <summary>
        /// Only mouse clicks and keyboard ticks update the mask. Setting node.Checked from code,
        /// here or in SetChecked and SetCheckboxFalse, raises AfterCheck again with an Unknown
        /// action, so this guard keeps those changes from adding or removing a bit twice.
        /// </summary>
        private void myTreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
            {
                int bit = 0;
                double d = 0;
                string strValue = "";
                // Only the root carries the bare tag "D", so this branch handles a user tick or
                // untick of the whole group.
                if (e.Node.Level == 0 && e.Node.Tag.ToString() == "D")
                {
                    if (e.Node.Checked)
                    {
                        foreach (TreeNode node in e.Node.Nodes)
                        {
                            strValue = node.Tag.ToString();
                            // Children already in the T state keep their tag; the rest are ticked
                            // and moved to T.
                            if (strValue.Contains("T"))
                                continue;
                            if(strValue.Length==3)
                                bit = Convert.ToInt32(strValue.Substring(1,1));
                            else
                                bit = Convert.ToInt32(strValue.Substring(1, 2));
                            // This tick comes from code, so AfterCheck ignores it and does not add
                            // the bit again; the full mask is set at once below.
                            node.Checked = true;
                            node.Tag = "D" + bit.ToString() + "T";
                        }
                        bConfig = true;
                        // 34359738367 is 2^35 - 1: bits 0 to 34 set, one per child "D00" to "D34",
                        // and 7FFFFFFFF in hex.
                        ConfigForLoadPro = 34359738367.0;
                        ConfigLoadStr = "7FFFFFFFF".PadLeft(16, '0');
                    }
                    else if (!e.Node.Checked)
                    {
                        // Mirror of the tick branch: only children in the T state are unticked and
                        // moved to F, and the mask becomes 0.
                        foreach (TreeNode node in e.Node.Nodes)
                        {
                            strValue = node.Tag.ToString();
                            if (strValue.Contains("F"))
                                continue;
                            if (strValue.Length == 3)
                                bit = Convert.ToInt32(strValue.Substring(1, 1));
                            else
                                bit = Convert.ToInt32(strValue.Substring(1, 2));
                            node.Checked = false;
                            node.Tag = "D" + bit.ToString() + "F";
                        }
                        ConfigForLoadPro = 0.0;
                        bConfig = false;
                        ConfigLoadStr = Convert.ToString((long)ConfigForLoadPro, 16).PadLeft(16, '0');
                    }
                }
                // The root's tag "D" has length 1, so only child clicks update the mask bit by bit
                // here.
                if (e.Node.Tag.ToString().Length > 1)
                {
                    strValue = e.Node.Tag.ToString();
                    // Parses the bit from either tag form, so "D3T" and "D03F" both give 3.
                    if (strValue.Length == 3)
                        bit = Convert.ToInt32(strValue.Substring(1, 1));
                    else
                        bit = Convert.ToInt32(strValue.Substring(1, 2));
                    // Example: bit 3 gives d = 8.
                    d = Math.Pow(2, bit);
                    if (e.Node.Tag.ToString().Substring(0, 1) == "D")
                    {
                        // The tag still holds the state from before the click, so "F" means the
                        // node has just been ticked. Example: with mask 0, ticking "D03F" gives
                        // mask 8, tag "D3T" and label "0000000000000008".
                        if (e.Node.Tag.ToString().Contains("F"))
                        {
                            ConfigForLoadPro += d;
                            e.Node.Tag = "D" + bit.ToString() + "T";
                        }
                        else
                        {
                            // A "T" tag means the node has just been unticked, so its bit is
                            // subtracted and the tag goes back to F.
                            ConfigForLoadPro -= d;
                            e.Node.Tag = "D" + bit.ToString() + "F";
                        }
                        // Both the hidden label and the write value are refreshed from the new
                        // mask as lowercase, zero-padded hex.
                        label3.Text = Convert.ToString((long)ConfigForLoadPro, 16).PadLeft(16, '0');
                        ConfigLoadStr = Convert.ToString((long)ConfigForLoadPro, 16).PadLeft(16, '0');
                    }
                }

                // After any user change, the root's tick follows the mask: it is ticked only when
                // all 35 bits are set.
                if ((long)ConfigForLoadPro == 34359738367)
                {
                    foreach (TreeNode node in myTreeView1.Nodes)
                    {
                        if (node.Tag.ToString() == "D")
                        {
                            // These root changes come from code, so AfterCheck ignores them;
                            // unticking the root here leaves the other children ticked.
                            node.Checked = true;
                        }
                    }
                    label3.Text = Convert.ToString((long)ConfigForLoadPro, 16).PadLeft(16, '0');
                    ConfigLoadStr = Convert.ToString((long)ConfigForLoadPro, 16).PadLeft(16, '0');
                }
                else
                {
                    // A mask short of all 35 bits unticks the root, for example after one child is
                    // unticked by a click.
                    foreach (TreeNode node in myTreeView1.Nodes)
                    {
                        if (node.Tag.ToString() == "D")
                        {
                            node.Checked = false;
                        }
                    }
                    label3.Text = Convert.ToString((long)ConfigForLoadPro, 16).PadLeft(16, '0');
                    ConfigLoadStr = Convert.ToString((long)ConfigForLoadPro, 16).PadLeft(16, '0');
                }


            }
        }
        /// <summary>
        /// 全选CheckBox
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors into ckLoadConfigSetting, the box that controls whether read and write
            // exchange any data.
            ckLoadConfigSetting.Checked = ckAll.Checked;
        }
        #endregion
    }
}
