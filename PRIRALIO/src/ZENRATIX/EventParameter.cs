/*
 * Lets a user pick up to twenty meter event settings with checkboxes, then read them from a meter,
 * program them into it, or export them to a configuration file. The three button handlers all walk
 * the same index 0–19. Each skips unchecked items, maps the index to a command ID, and looks that
 * ID up in the Command_DLMS table to get the class, OBIS code, attribute and data type. Reading
 * and writing open a DLMS link using settings from sys.cfg, handshake, then exchange one item at a
 * time, logging each step to the owning Main_ZENRATIX window. Scaling between on-screen values and
 * meter integers is done inline in each switch, so the switches must stay in step with each other.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;

namespace PRIRALIO.ZENRATIX
{
    public partial class EventParameter : UserControl
    {
        /// <summary>
        /// Builds the controls, keeps the owner for logging, and enables the read and write buttons
        /// according to the caller's permissions.
        /// </summary>
        public EventParameter(Main_ZENRATIX m, bool canread, bool canwrite)
        {
            InitializeComponent();
            // The owner must really be a Main_ZENRATIX, because every log call casts main back to
            // that type.
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Copies the state of ckAll onto the checkboxes in gbMeterPara.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only direct children of the group box are visited. ckAll is one of them, but setting
            // it to its own state changes nothing.
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null)
                {
                    // Checkboxes made hidden in InitializeComponent, such as the second-threshold,
                    // overload and grid-quality items, are skipped. Select-all therefore never
                    // turns on an item the user cannot see or clear.
                    if (ck.Visible == true)
                    {
                        ck.Checked = ckAll.Checked;
                    }
                }
            }
        }

        #region "变量定义"
        /// <summary>
        /// The constructor sets this from a Main_ZENRATIX, so the casts to Main_ZENRATIX used for
        /// logging succeed.
        /// </summary>
        Form main;
        /// <summary>
        /// Supplies localized text by key, both for captions and for the log messages written
        /// during reading and writing.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Each button handler declares its own FormatData local of the same name, which hides this
        /// field inside that handler.
        /// </summary>
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked at the top of each loop pass in read, write and export; read and write reset it
        /// to false before starting. When it is true the loop returns, and the finally block still
        /// runs.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Source of the Command_DLMS rows that turn a command ID into class, OBIS, attribute,
        /// scaler, unit and data type.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        #endregion

        #region "函数定义"
        /// <summary>
        /// Called from the Load handler, this replaces the Chinese captions set in
        /// InitializeComponent with text looked up by key.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("EventParameter");
            // ckAll shows the page title as its caption, the same text as this.Text, which export
            // also writes as its header line.
            ckAll.Text = lang.GetLanguage("EventParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckLowVoltageValue1.Text = lang.GetLanguage("DlmsCmd501002");
            ckLowVoltageTime.Text = lang.GetLanguage("DlmsCmd501003");
            ckOverVoltageValue1.Text = lang.GetLanguage("DlmsCmd501000");
            ckOverVoltageTime.Text = lang.GetLanguage("DlmsCmd501001");
            cbOverLoadOpen.Text = lang.GetLanguage("DlmsCmd500095");
            ckNXXDelay.Text = lang.GetLanguage("DlmsCmd501012");
            ckCurrentFXDelay.Text = lang.GetLanguage("DlmsCmd501013");
            ckCurrentBPHDelay.Text = lang.GetLanguage("DlmsCmd501014");
            ckVoltageBPHDelay.Text = lang.GetLanguage("DlmsCmd501015");
            cbOverCurrentValue.Text = lang.GetLanguage("DlmsCmd501023");
            ckGridQuityValue.Text = lang.GetLanguage("DlmsCmd501017");
            ckFJXTime.Text = lang.GetLanguage("DlmsCmd501018");
            ckLowVoltageValue2.Text = lang.GetLanguage("DlmsCmd501020");
            ckOverVoltageValue2.Text = lang.GetLanguage("DlmsCmd501021");
            ckCutPhaseValue.Text = lang.GetLanguage("DlmsCmd501022");
            ckOverLoadValue.Text = lang.GetLanguage("OverLoadThresholdLevel1");
            ckOverLoadValue2.Text = lang.GetLanguage("DlmsCmd511021");
            // This caption, and cbComOpen's on the next line, is overwritten by the two
            // assignments at the end of the method, so only those later keys take effect.
            cbOpenCurrent.Text = lang.GetLanguage("DlmsCmd511011");
            cbComOpen.Text = lang.GetLanguage("DlmsCmd500096");
            cbOverCurrentDelay.Text = lang.GetLanguage("DlmsCmd501024");
            cbBtnBypass.Text = lang.GetLanguage("DlmsCmd501040");
            //新加
            cbOpenCurrent.Text = lang.GetLanguage("DlmsCmd501026");
            cbComOpen.Text = lang.GetLanguage("DlmsCmd501041E");
        }
        #endregion

        #region "事件定义"
        /// <summary>
        /// 抄表
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Connection settings come from sys.cfg next to the executable. Defaults apply when a
            // key is missing: COM1, 1200 baud, and 200 and 1500 for the two timing values.
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = inifile.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a non-numeric setting throws before
            // the button is disabled or the port is opened.
            int baudrate = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            // Each click builds a fresh DLMS protocol object; nothing about the connection is kept
            // between clicks.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            // The key comes from the MeterNo entry and the password from Password; both default to
            // empty.
            string Key = inifile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = inifile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = inifile.ReadStrValue("Config", "MeterAddr", "");
            string Password = inifile.ReadStrValue("Config", "Password", "");

            protocol.SetCom(port, baudrate);
            // Both addresses are left-padded to two characters: the default PriAddr "17" stays
            // "17", an empty MeterAddr becomes "00", and "5" becomes "05".
            protocol.SetPara(priAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), Key);
            protocol.Password = Password;
            protocol.EK = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;


            // Receives a message key from the handshake; on failure it is translated and shown in
            // an error dialog.
            string returnMsg = "";
            FormatData format = new FormatData();
            try
            {
                // The button stays disabled until the finally block, so a second click cannot
                // start another read while DoEvents lets input through.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand")+"......");
                //设置握手
                if (!protocol.ShakingHand(ref returnMsg))
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnMsg));
                    // Returning here still runs the finally block, which resets the meter, closes
                    // the port and re-enables the button.
                    return;
                }
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // cmd is reused in turn for the query text, the OBIS text and the raw reply.
                // meterCmd keeps the full address of the value being read.
                string cmd = string.Empty;
                string meterCmd = string.Empty;
                

                // Twenty fixed slots. Each index i selects one item in both switches below: the
                // first picks the command ID and logs its caption, the second picks the control
                // that receives the value.
                for (int i = 0; i < 20; i++)
                {
                    // The loop runs on the UI thread, so pumping messages here keeps the window
                    // repainting between meter exchanges.
                    Application.DoEvents();
                    if (stop == true) return;
                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            // An unchecked item moves to the next index before any log line,
                            // database lookup or meter traffic.
                            if (ckLowVoltageValue1.Checked != true) continue;
                            cmdID = 501002;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            break;
                        case 1:
                            if (ckLowVoltageValue2.Checked != true) continue;
                            cmdID = 501020;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue2.Text + "......");
                            break;
                        case 2:
                            if (ckLowVoltageTime.Checked != true) continue;
                            cmdID = 501003;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            break;
                        case 3:
                            if (ckOverVoltageValue1.Checked != true) continue;
                            cmdID = 501000;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue1.Text + "......");
                            break;
                        case 4:
                            if (ckOverVoltageValue2.Checked != true) continue;
                            cmdID = 501021;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue2.Text + "......");
                            break;
                        case 5:
                            if (ckOverVoltageTime.Checked != true) continue;
                            cmdID = 501001;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            break;
                        case 6:
                            // The overload-disconnect checkbox is paired with numCutPhaseDelay,
                            // whose range is 1–255. Write and export use the same pairing for
                            // index 6.
                            if (cbOverLoadOpen.Checked != true) continue;
                            cmdID = 500095;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            break;
                        case 7:
                            if (ckCutPhaseValue.Checked != true) continue;
                            cmdID = 501022;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            break;
                        case 8:
                            if (ckNXXDelay.Checked != true) continue;
                            cmdID = 501012;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckNXXDelay.Text + "......");
                            break;
                        case 9:
                            if (ckCurrentFXDelay.Checked != true) continue;
                            cmdID = 501013;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            break;
                        case 10:
                            if (ckCurrentBPHDelay.Checked != true) continue;
                            cmdID = 501014;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckCurrentBPHDelay.Text + "......");
                            break;
                        case 11:
                            if (ckVoltageBPHDelay.Checked != true) continue;
                            cmdID = 501015;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckVoltageBPHDelay.Text + "......");
                            break;
                        case 12:
                            if (cbOverCurrentValue.Checked != true) continue;
                            cmdID = 501023;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            break;
                        case 13:
                            if (ckFJXTime.Checked != true) continue;
                            cmdID = 501018;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckFJXTime.Text + "......");
                            break;
                        case 14:
                            if (ckOverLoadValue.Checked != true) continue;
                            cmdID = 511010;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            break;
                        case 15:
                            if (ckOverLoadValue2.Checked != true) continue;
                            cmdID = 511021;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckOverLoadValue2.Text + "......");
                            break;
                        case 16:
                            if (cbOpenCurrent.Checked != true) continue;
                            cmdID = 501026;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbOpenCurrent.Text + "......");
                            break;
                        case 17:
                            if (cbComOpen.Checked != true) continue;
                            cmdID = 500096;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            break;
                        case 18:
                            if (cbOverCurrentDelay.Checked != true) continue;
                            cmdID = 501024;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            break;
                        case 19:
                            if (cbBtnBypass.Checked != true) continue;
                            cmdID = 501040;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbBtnBypass.Text + "......");
                            break;
                    }
                    if (cmdID == 0) continue;

                    //获取命令表中的命令，协议数据标识
                    cmd = "Select * From Command_DLMS Where CmdID={0}";
                    // cmdID is an int, so the query holds only digits, for example "Select * From
                    // Command_DLMS Where CmdID=501002".
                    cmd = string.Format(cmd, cmdID);
                    DataTable dt = database.GetTable(cmd);
                    // Without a table row there is no OBIS code to address, so the item is skipped
                    // silently and its "......" log line is left without a result.
                    if (dt.Rows.Count == 0) continue;

                    //解析命令信息
                    string unit = "";
                    int scaler = 0;
                    cmd = dt.Rows[0]["Obis"].ToString();
                    // The ID read back from the row is what the value formatter receives along
                    // with the raw reply.
                    int meterCmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    cmd = format.OBISToString(cmd);
                    // The meter address is ClassID, converted OBIS and Attribute joined as
                    // strings; it is handed to the protocol through MeterCmd before Read.
                    meterCmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    // Scaler and unit start from the table's columns and are replaced below when
                    // the meter reports its own.
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    unit = dt.Rows[0]["DataUnits"].ToString();

                    string classid = dt.Rows[0]["ClassID"].ToString();
                    // For DLMS Register (class 3) and Extended Register (class 4) objects,
                    // attribute 2 is the value and attribute 3 is scaler_unit. The scaler is
                    // therefore fetched from the meter before the value is read.
                    if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // Same class and OBIS as the value, with attribute "0300" in place of
                        // "0200".
                        string cmdtemp = dt.Rows[0]["ClassID"].ToString() + cmd + "0300";
                        protocol.MeterCmd = cmdtemp;
                        cmd = protocol.Read();
                        // A failed scaler read skips the whole item, so its value is never
                        // requested.
                        if (cmd == "" || cmd == null)
                        {
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        cmd = format.GetDetailData_DLMS(cmd);
                        // The formatted scaler_unit reply is split on commas: the first field is
                        // the scaler, the second the unit code passed to GetDlmsUnit.
                        string[] scals = cmd.Split(',');
                        scaler = Convert.ToInt16(scals[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(scals[1]));
                    }
                   
                    //获得数据
                    protocol.MeterCmd = meterCmd;
                    // Reads the value attribute itself, using the meterCmd built from the table
                    // row.
                    cmd = protocol.Read();
                    // On failure, the protocol's error text is logged in red and the loop goes on
                    // to the next index rather than stopping.
                    if (cmd == "" || cmd == null)
                    {
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    //对数据进行格式化
                    decimal ret = Convert.ToDecimal(format.GetDetailDataWithScalerAndUnit(meterCmdID, cmd, scaler, ""));
                    //将数据放入编程界面
                    switch(i)
                    {
                        // ret is the formatted value after the scaler has been applied.
                        // Convert.ToDecimal throws if the formatter returns non-numeric text,
                        // which leaves the loop through the finally block.
                        case 0:
                            // Values are held to the control's Minimum..Maximum. Assigning a
                            // NumericUpDown.Value outside it throws
                            // ArgumentOutOfRangeException, which would end the whole read.
                            numLowVoltageValue1.Value = ClampToRange(numLowVoltageValue1, ret);
                            break;
                        case 1:
                            numLowVoltageValue2.Value = ClampToRange(numLowVoltageValue2, ret);
                            break;
                        case 2:
                            numLowVoltageTime.Value = ClampToRange(numLowVoltageTime, ret);
                            break;
                        case 3:
                            numOverVoltageValue1.Value = ClampToRange(numOverVoltageValue1, ret);
                            break;
                        case 4:
                            numOverVoltageValue2.Value = ClampToRange(numOverVoltageValue2, ret);
                            break;
                        case 5:
                            numOverVoltageTime.Value = ClampToRange(numOverVoltageTime, ret);
                            break;
                        case 6:
                            // Index 6, the overload-disconnect item, lands in numCutPhaseDelay,
                            // the same control the write handler sends for this index.
                            numCutPhaseDelay.Value = ClampToRange(numCutPhaseDelay, ret);
                            break;
                        case 7:
                            numCutPhaseValue.Value = ClampToRange(numCutPhaseValue, ret);
                            break;
                        case 8:
                            numNXXDelay.Value = ClampToRange(numNXXDelay, ret);
                            break;
                        case 9:
                            numCurrentFXDelay.Value = ClampToRange(numCurrentFXDelay, ret);
                            break;
                        case 10:
                            numCurrentBPHDelay.Value = ClampToRange(numCurrentBPHDelay, ret);
                            break;
                        case 11:
                            numVoltageBPHDelay.Value = ClampToRange(numVoltageBPHDelay, ret);
                            break;
                        case 12:
                            numOverCurrentValue.Value = ClampToRange(numOverCurrentValue, ret);
                            break;
                        case 13:
                            numFJXTime.Value = ClampToRange(numFJXTime, ret);
                            break;
                        case 14:
                            // The overload items do not use ret. They format the reply again as a
                            // string so that a zero reply can be recognized before conversion.
                            string str = format.GetDetailDataWithScalerAndUnit(meterCmdID, cmd, scaler, "");
                            // A reply of "0" is treated as "10000". The result is divided by the
                            // decimal 10000.0 built here, so "25000" shows as 2.5 and "0" as 1.
                            // The write handler multiplies by 10000 to reverse this.
                            decimal ol = Convert.ToDecimal(str == "0" ? "10000" : str) / new decimal(100000, 0, 0, false, 1);
                            numOverLoadValue.Value = ClampToRange(numOverLoadValue, ol);
                            break;
                        case 15:
                            string str1 = format.GetDetailDataWithScalerAndUnit(meterCmdID, cmd, scaler, "");
                            // Same conversion as index 14, applied to the second overload
                            // threshold.
                            decimal ol2 = Convert.ToDecimal(str1 == "0" ? "10000" : str1) /  new decimal(100000, 0, 0, false, 1);
                            numOverLoadValue2.Value = ClampToRange(numOverLoadValue2, ol2);
                            break;
                        case 16:
                            nudOpenCurrent.Value = ClampToRange(nudOpenCurrent, ret);
                            break;
                        case 17:
                            nudMissNeutral.Value = ClampToRange(nudMissNeutral, ret);
                            break;
                        case 18:
                            nudOverCurrentDelay.Value = ClampToRange(nudOverCurrentDelay, ret);
                            break;
                        case 19:
                            nudBypass.Value = ClampToRange(nudBypass, ret);
                            break;
                    }
                }
            }
            finally
            {
                // Runs after success, handshake failure, a stop or an exception. The meter session
                // is reset and the port closed before the cursor and button are restored.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 对电能表进行编程
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Same sys.cfg settings and protocol setup as the read handler; the two must agree so
            // that both talk to the same meter.
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = inifile.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            string Key = inifile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = inifile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = inifile.ReadStrValue("Config", "MeterAddr", "");
            string Password = inifile.ReadStrValue("Config", "Password", "");

            protocol.SetCom(port, baudrate);
            protocol.SetPara(priAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), Key);
            protocol.Password = Password;
            protocol.EK = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;


            string returnMsg = "";
            FormatData format = new FormatData();
            try
            {
                // Disabled for the whole write so it cannot be restarted while DoEvents runs
                // inside the loop.
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                //设置握手
                if (!protocol.ShakingHand(ref returnMsg))
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnMsg));
                    // A failed handshake returns before any item or the operator record is
                    // written, and the finally block still closes the port.
                    return;
                }
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmd = string.Empty;
                string meterCmd = string.Empty;
                // Holds the decimal string of the integer to send. Each selected case rebuilds it
                // before it is packed.
                string writedata = string.Empty;

                // Indices, command IDs and paired controls match the read handler's switches.
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    // Returning on stop also skips the operator write after the loop, so that
                    // record is written only when all twenty indices have been passed.
                    if (stop == true) return;
                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckLowVoltageValue1.Checked != true) continue;
                            cmdID = 501002;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            // Voltage thresholds are sent in hundredths: 230.50 V becomes 23050.
                            // The int cast drops any further fraction, while the control itself
                            // allows only two decimals.
                            writedata = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1:
                            if (ckLowVoltageValue2.Checked != true) continue;
                            cmdID = 501020;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue2.Text + "......");
                            writedata = ((int)(numLowVoltageValue2.Value * 100)).ToString();
                            break;
                        case 2:
                            if (ckLowVoltageTime.Checked != true) continue;
                            cmdID = 501003;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            // Delays are sent as whole numbers taken directly from the control, so
                            // 30 becomes "30".
                            writedata = numLowVoltageTime.Value.ToString();
                            break;
                        case 3:
                            if (ckOverVoltageValue1.Checked != true) continue;
                            cmdID = 501000;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue1.Text + "......");
                            writedata = writedata = ((int)(numOverVoltageValue1.Value * 100)).ToString();
                            break;
                        case 4:
                            if (ckOverVoltageValue2.Checked != true) continue;
                            cmdID = 501021;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue2.Text + "......");
                            writedata = ((int)(numOverVoltageValue2.Value * 100)).ToString();
                            break;
                        case 5:
                            if (ckOverVoltageTime.Checked != true) continue;
                            cmdID = 501001;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            writedata = numOverVoltageTime.Value.ToString();
                            break;
                        case 6:
                            if (cbOverLoadOpen.Checked != true) continue;
                            cmdID = 500095;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            // As in reading, index 6 sends numCutPhaseDelay's value under command
                            // 500095.
                            writedata = numCutPhaseDelay.Value.ToString();
                            break;
                        case 7:
                            if (ckCutPhaseValue.Checked != true) continue;
                            cmdID = 501022;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            writedata = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;
                        case 8:
                            if (ckNXXDelay.Checked != true) continue;
                            cmdID = 501012;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckNXXDelay.Text + "......");
                            writedata = numNXXDelay.Value.ToString();
                            break;
                        case 9:
                            if (ckCurrentFXDelay.Checked != true) continue;
                            cmdID = 501013;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            writedata = numCurrentFXDelay.Value.ToString();
                            break;
                        case 10:
                            if (ckCurrentBPHDelay.Checked != true) continue;
                            cmdID = 501014;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckCurrentBPHDelay.Text + "......");
                            writedata = numCurrentBPHDelay.Value.ToString();
                            break;
                        case 11:
                            if (ckVoltageBPHDelay.Checked != true) continue;
                            cmdID = 501015;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckVoltageBPHDelay.Text + "......");
                            writedata = numVoltageBPHDelay.Value.ToString();
                            break;
                        case 12:
                            if (cbOverCurrentValue.Checked != true) continue;
                            cmdID = 501023;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            // The current threshold also uses hundredths: 12.34 A becomes 1234.
                            writedata = ((int)(numOverCurrentValue.Value * 100)).ToString();
                            break;
                        case 13:
                            if (ckFJXTime.Checked != true) continue;
                            cmdID = 501018;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckFJXTime.Text + "......");
                            writedata = numFJXTime.Value.ToString();
                            break;
                        case 14:
                            if (ckOverLoadValue.Checked != true) continue;
                            cmdID = 511010;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            // Overload thresholds are sent in ten-thousandths, the inverse of the
                            // read conversion. 2.5 becomes 25000, and the control's 82.8 maximum
                            // becomes 828000.
                            writedata = ((int)(numOverLoadValue.Value * 10000)).ToString();
                            break;
                        case 15:
                            if (ckOverLoadValue2.Checked != true) continue;
                            cmdID = 511021;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckOverLoadValue2.Text + "......");
                            writedata = ((int)(numOverLoadValue2.Value * 10000)).ToString();
                            break;
                        case 16:
                            if (cbOpenCurrent.Checked != true) continue;
                            cmdID = 501026;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbOpenCurrent.Text + "......");
                            // These time values are cast to int before being turned into text.
                            writedata = ((int)nudOpenCurrent.Value).ToString();
                            break;
                        case 17:
                            if (cbComOpen.Checked != true) continue;
                            cmdID = 500096;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            writedata = ((int)nudMissNeutral.Value).ToString();
                            break;
                        case 18:
                            if (cbOverCurrentDelay.Checked != true) continue;
                            cmdID = 501024;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            writedata = ((int)nudOverCurrentDelay.Value).ToString();
                            break;
                        case 19:
                            if (cbBtnBypass.Checked != true) continue;
                            cmdID = 501040;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbBtnBypass.Text + "......");
                            writedata = nudBypass.Value.ToString();
                            break;
                    }

                    //获取命令表中的命令，协议数据标识
                    cmd = "Select * From Command_DLMS Where CmdID={0}";
                    cmd = string.Format(cmd, cmdID);
                    DataTable dt = database.GetTable(cmd);
                    // Items without a table row are skipped with no result written to the log.
                    if (dt.Rows.Count == 0) continue;

                    //格式化写数据
                    int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    // The DataType column read just above decides how PackDlmsFormatData encodes
                    // writedata.
                    cmd = dt.Rows[0]["Obis"].ToString();
                    cmd = format.OBISToString(cmd);
                    meterCmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN from the row is copied into WriteOrAction for this item. The
                    // operator write after the loop sets it to 1 explicitly.
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());//write
                    protocol.MeterCmd = meterCmd;
                    // The scaled decimal string is encoded using the row's DataType before being
                    // sent.
                    protocol.WriteData = format.PackDlmsFormatData(writedata, datatype);
                    //写数据
                    bool ret = protocol.Write();
                    // A failed write logs the error and moves on, so later items are still
                    // attempted.
                    if (!ret)
                    {
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                // After the item loop, the configured Operator name is converted from ASCII to hex
                // and written as type 9 to object 0.0.96.1.3.255, class 0001, attribute 0200. This
                // happens even when no item was checked.
                string strOper = inifile.ReadStrValue("Config", "Operator", "");
                protocol.WriteOrAction = 1;
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(strOper), 9);  //9-Str
                bool flag = protocol.Write();
            }
            finally
            {
                // Same cleanup as in the read handler: reset the meter, close the port, then
                // restore the cursor and the button.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Captions are replaced at load time, after InitializeComponent has created the controls.
        /// </summary>
        private void EventParameter_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Shows numFJXTime's current value in a message box; the stop field is left unchanged.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            MessageBox.Show(numFJXTime.Value.ToString());
        }
        /// <summary>
        /// 导出
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Builds export lines from the checked items, using the same index, scaling and table
            // lookup as the write handler, without opening a port.
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Lines are collected in order: first a header "#" followed by the page title,
                // then one line per exported item.
                ArrayList arr = new ArrayList();
                string cmd = string.Empty;
                string meterCmd = string.Empty;
                string writedata = string.Empty;
                //头信息
                arr.Add("#" + this.Text);
                //数据项
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    // This handler does not reset stop, so it keeps whatever value it already had.
                    if (stop == true) return;
                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckLowVoltageValue1.Checked != true) continue;
                            cmdID = 501002;
                            writedata = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1:
                            if (ckLowVoltageValue2.Checked != true) continue;
                            cmdID = 501020;
                            writedata = ((int)(numLowVoltageValue2.Value * 100)).ToString();
                            break;
                        case 2:
                            if (ckLowVoltageTime.Checked != true) continue;
                            cmdID = 501003;
                            writedata = numLowVoltageTime.Value.ToString();
                            break;
                        case 3:
                            if (ckOverVoltageValue1.Checked != true) continue;
                            cmdID = 501000;
                            writedata = writedata = ((int)(numOverVoltageValue1.Value * 100)).ToString();
                            break;
                        case 4:
                            if (ckOverVoltageValue2.Checked != true) continue;
                            cmdID = 501021;
                            writedata = ((int)(numOverVoltageValue2.Value * 100)).ToString();
                            break;
                        case 5:
                            if (ckOverVoltageTime.Checked != true) continue;
                            cmdID = 501001;
                            writedata = numOverVoltageTime.Value.ToString();
                            break;
                        case 6:
                            if (cbOverLoadOpen.Checked != true) continue;
                            cmdID = 500095;
                            // Index 6 exports numCutPhaseDelay under command 500095, matching the
                            // write handler.
                            writedata = numCutPhaseDelay.Value.ToString();
                            break;
                        case 7:
                            if (ckCutPhaseValue.Checked != true) continue;
                            cmdID = 501022;
                            writedata = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;
                        case 8:
                            if (ckNXXDelay.Checked != true) continue;
                            cmdID = 501012;
                            writedata = numNXXDelay.Value.ToString();
                            break;
                        case 9:
                            if (ckCurrentFXDelay.Checked != true) continue;
                            cmdID = 501013;
                            writedata = numCurrentFXDelay.Value.ToString();
                            break;
                        case 10:
                            if (ckCurrentBPHDelay.Checked != true) continue;
                            cmdID = 501014;
                            writedata = numCurrentBPHDelay.Value.ToString();
                            break;
                        case 11:
                            if (ckVoltageBPHDelay.Checked != true) continue;
                            cmdID = 501015;
                            writedata = numVoltageBPHDelay.Value.ToString();
                            break;
                        case 12:
                            if (cbOverCurrentValue.Checked != true) continue;
                            cmdID = 501023;
                            writedata = ((int)(numOverCurrentValue.Value * 100)).ToString();
                            break;
                        case 13:
                            if (ckFJXTime.Checked != true) continue;
                            cmdID = 501018;
                            writedata = numFJXTime.Value.ToString();
                            break;
                        case 14:
                            if (ckOverLoadValue.Checked != true) continue;
                            cmdID = 511010;
                            writedata = ((int)(numOverLoadValue.Value * 10000)).ToString();
                            break;
                        case 15:
                            if (ckOverLoadValue2.Checked != true) continue;
                            cmdID = 511021;
                            writedata = ((int)(numOverLoadValue2.Value * 10000)).ToString();
                            break;
                        case 16:
                            if (cbOpenCurrent.Checked != true) continue;
                            cmdID = 501026;
                            writedata = ((int)nudOpenCurrent.Value).ToString();
                            break;
                        case 17:
                            if (cbComOpen.Checked != true) continue;
                            cmdID = 500096;
                            writedata = ((int)nudMissNeutral.Value).ToString();
                            break;
                        case 18:
                            if (cbOverCurrentDelay.Checked != true) continue;
                            cmdID = 501024;
                            writedata = ((int)nudOverCurrentDelay.Value).ToString();
                            break;
                        case 19:
                            if (cbBtnBypass.Checked != true) continue;
                            cmdID = 501040;
                            writedata = nudBypass.Value.ToString();
                            break;
                    }

                    cmd = "Select * From Command_DLMS Where CmdID={0}";
                    cmd = string.Format(cmd, cmdID);
                    DataTable dt = database.GetTable(cmd);
                    // Items whose command ID has no table row are left out of the file.
                    if (dt.Rows.Count == 0) continue;

                    //格式化写数据
                    int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmd = dt.Rows[0]["Obis"].ToString();
                    cmd = format.OBISToString(cmd);
                    meterCmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    // writedata is replaced by its packed DLMS form, so the file holds the same
                    // packed string the write handler would send.
                    writedata = format.PackDlmsFormatData(writedata, datatype);

                    // Each item line is "#*", then the class+OBIS+attribute string, then "*", then
                    // the packed data.
                    arr.Add("#*" + meterCmd + "*" + writedata);
                }

                CfgFile cfgFile = new CfgFile();
                // CfgFile saves the collected lines. The cursor is restored in finally whether the
                // save succeeds or throws.
                cfgFile.Save(arr);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
