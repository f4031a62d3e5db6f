/*
 * Reads, writes and exports event-detection settings of a DLMS meter through one settings page.
 * Each handler walks index 0 to 19 and skips unticked items. For each ticked item it finds the
 * item's Command_DLMS row by command id and builds a command string from the class id, the
 * converted OBIS code and the attribute. Read and write take their link settings from sys.cfg,
 * open a Protocol session, shake hands, exchange one request per item, and reset the meter and
 * close the port in a finally block. Export sends nothing to the meter: it packs the same values
 * into lines for CfgFile. The three loops share the stop field, and progress is logged through the
 * main form's WriteLogInRichedit.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.SiglePhaseDlms
{
    /// <summary>
    /// This is the settings page for event-detection parameters. Each item pairs a check box and a
    /// NumericUpDown with a command id in Command_DLMS, and the read, write and export handlers
    /// walk the same 20 items in the same order.
    /// </summary>
    public class EventParameter : UserControl
    {
        #region 属性

        /// <summary>
        /// main is typed as Form, but every use casts it to Main_SiglePhaseDlms. The constructor
        /// only accepts that type, so the casts hold.
        /// </summary>
        private Form main;
        /// <summary>
        /// Every visible text and every log message is looked up by key here, both on Load and
        /// inside the meter handlers.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// The read, write and export handlers each declare a local FormatData that is also named
        /// format, so this field is hidden inside those three methods.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog after a failed handshake, with the language text for the key that
        /// ShakingHand returns.
        /// </summary>
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// Each loop pass tests this flag right after Application.DoEvents, so a change made during
        /// a pass ends the loop at the start of the next index.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Supplies the Command_DLMS rows that map each command id to its class, OBIS code,
        /// attribute, scaler and data type for all three handlers.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        #endregion

        /// <summary>
        /// This stays null unless designer code adds components to it, and Dispose checks for that
        /// before releasing it.
        /// </summary>
        private IContainer components = null;
        private Label label1;
        private NumericUpDown numLowVoltageTime;
        private Panel panel1;
        private GroupBox gbMeterPara;
        private CheckBox ckLostCurrentValue;
        private CheckBox ckVoltageBPHDelay;
        private CheckBox ckCurrentBPHDelay;
        private CheckBox ckCurrentFXDelay;
        private CheckBox ckNXXDelay;
        private CheckBox ckCutPhaseDelay;
        private CheckBox ckOverVoltageTime;
        private CheckBox ckOverVoltageValue1;
        private CheckBox ckLowVoltageTime;
        private CheckBox ckLowVoltageValue1;
        private CheckBox ckAll;
        private Panel panel2;
        private Button btnWriteMeter;
        private Button btnStop;
        private Button btnReadMeter;
        private CheckBox ckLostPowerDelay;
        private CheckBox ckFJXTime;
        private CheckBox ckGridQuityValue;
        private Label label4;
        private NumericUpDown numLostCurrentValue;
        private Label label10;
        private Label label9;
        private NumericUpDown numVoltageBPHDelay;
        private Label label8;
        private NumericUpDown numCurrentBPHDelay;
        private Label label3;
        private NumericUpDown numCurrentFXDelay;
        private Label label2;
        private NumericUpDown numNXXDelay;
        private Label label7;
        private NumericUpDown numCutPhaseDelay;
        private Label label6;
        private NumericUpDown numOverVoltageTime;
        private NumericUpDown numOverVoltageValue1;
        private Label label5;
        private NumericUpDown numLowVoltageValue1;
        private Label label12;
        private NumericUpDown numLostPowerDelay;
        private Label label13;
        private NumericUpDown numFJXTime;
        private NumericUpDown numGridQuityValue;
        private Label label11;
        private NumericUpDown numLowVoltageValue2;
        private Label label14;
        private CheckBox ckLowVoltageValue2;
        private NumericUpDown numOverVoltageValue2;
        private Label label15;
        private CheckBox ckOverVoltageValue2;
        private NumericUpDown numCutPhaseValue;
        private Label label16;
        private CheckBox ckCutPhaseValue;
        private Label label17;
        private NumericUpDown numOverLoadValue2;
        private CheckBox ckOverLoadValue2;
        private Label label18;
        /// <summary>
        /// Holds the value for command 501041, which is loop index 17. Its range is 1 to 900 and it
        /// is hidden in the designer.
        /// </summary>
        private NumericUpDown nudMissNeutral;
        private CheckBox cbMissNeutral;
        private Label label19;
        /// <summary>
        /// Holds the value for command 501026, which is loop index 16. It is sent as whole-number
        /// text with a range of 1 to 900.
        /// </summary>
        private NumericUpDown nudOpenCurrent;
        private CheckBox cbOpenCurrent;
        private Label label20;
        /// <summary>
        /// Overload threshold 1 is shown with three decimals between 1 and 82.8; the decimal bits
        /// 828 with scale 1 encode 82.8. On the meter side it is the shown value times 10000.
        /// </summary>
        private NumericUpDown numOverLoadValue;
        private CheckBox ckOverLoadValue;
        /// <summary>
        /// Export runs without a meter link, so the constructor flags never disable this button.
        /// </summary>
        private Button btnExportCfg;
        private Label label21;
        private NumericUpDown nudPowerOutage;
        private CheckBox cbPowerOutage;
        private Label label22;
        private NumericUpDown nudBypass;
        /// <summary>
        /// Ticks item 19, command 501040, whose delay is held in nudBypass.
        /// </summary>
        private CheckBox cbBtnBypass;
        private Label label25;
        private Label label24;
        private Label label23;
        /// <summary>
        /// Holds the threshold sent for command 501044, with two decimals from 0 to 600 and the
        /// unit A shown by label26.
        /// </summary>
        private NumericUpDown numericUpDown1;
        private Label label26;
        private Label label27;
        private NumericUpDown numNeutralDelayEnd;
        private Label label28;
        private NumericUpDown numNeutralDelaySart;
        private CheckBox ckReverseCurrentValue;
        private CheckBox ckNeutralDelayEnd;
        private CheckBox ckNeutralDelayStart;

        /// <summary>
        /// canread and canwrite only enable the two meter buttons; export stays available either
        /// way.
        /// </summary>
        public EventParameter(Main_SiglePhaseDlms m, bool canread, bool canwrite)
        {
            // InitializeComponent creates the buttons, so it has to run before the Enabled
            // assignments below, which would otherwise hit null fields.
            InitializeComponent();

            // The reference is kept so that every handler can write progress lines to the main
            // form's log.
            main = m;
            // A button disabled here stays disabled. Each handler sets its button back to true
            // only in its own finally block, which runs only after a click.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Only visible check boxes follow select-all. A check box hidden in the designer therefore
        /// stays unticked, and its case in the read, write and export loops is skipped unless its
        /// Visible is changed.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // ckAll itself is in this collection as well. Assigning it its own current state
            // raises no further CheckedChanged, because CheckBox raises that event only when the
            // value changes.
            foreach (Control c in gbMeterPara.Controls)
            {
                // The as-cast gives null for the labels and NumericUpDown controls in the group,
                // and the null test passes over them.
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// This runs on Load and replaces the designer texts. cbOpenCurrent and cbMissNeutral are
        /// assigned twice, and the last pair of keys is what shows.
        /// </summary>
        private void GetLocalLanguage()
        {

            // The page title and the select-all box share one key.
            Text = lang.GetLanguage("EventParameter");
            ckAll.Text = lang.GetLanguage("EventParameter");

            // btnExportCfg is not set here, so it keeps its designer text.
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            // Most item check boxes use the key DlmsCmd followed by the command id that their loop
            // index sends. For example, ckLowVoltageValue1 shows DlmsCmd501002, and index 0
            // requests 501002.
            ckLowVoltageValue1.Text = lang.GetLanguage("DlmsCmd501002");
            ckLowVoltageTime.Text = lang.GetLanguage("DlmsCmd501003");
            ckOverVoltageValue1.Text = lang.GetLanguage("DlmsCmd501000");
            ckOverVoltageTime.Text = lang.GetLanguage("DlmsCmd501001");
            ckCutPhaseDelay.Text = lang.GetLanguage("DlmsCmd501011");
            ckNXXDelay.Text = lang.GetLanguage("DlmsCmd501012");
            ckCurrentFXDelay.Text = lang.GetLanguage("DlmsCmd501013");
            ckNeutralDelayStart.Text = lang.GetLanguage("DlmsCmd501042");
            ckNeutralDelayEnd.Text = lang.GetLanguage("DlmsCmd501043");
            ckReverseCurrentValue.Text = lang.GetLanguage("DlmsCmd501044");
            ckGridQuityValue.Text = lang.GetLanguage("DlmsCmd501017");
            ckFJXTime.Text = lang.GetLanguage("DlmsCmd501018");
            ckLostPowerDelay.Text = lang.GetLanguage("DlmsCmd501019");
            ckLowVoltageValue2.Text = lang.GetLanguage("DlmsCmd501020");
            ckOverVoltageValue2.Text = lang.GetLanguage("DlmsCmd501021");
            ckCutPhaseValue.Text = lang.GetLanguage("DlmsCmd501022");
            // This box breaks the DlmsCmd pattern: its key is OverLoadThresholdLevel1, while index
            // 14 sends command 511010.
            ckOverLoadValue.Text = lang.GetLanguage("OverLoadThresholdLevel1");
            ckOverLoadValue2.Text = lang.GetLanguage("DlmsCmd511021");
            cbOpenCurrent.Text = lang.GetLanguage("DlmsCmd511011");
            cbMissNeutral.Text = lang.GetLanguage("DlmsCmd511012");
            cbPowerOutage.Text = lang.GetLanguage("DlmsCmd500102");
            cbBtnBypass.Text = lang.GetLanguage("DlmsCmd501040");
            // These last keys match the command ids that indices 16 and 17 send, 501026 and
            // 501041.
            cbOpenCurrent.Text = lang.GetLanguage("DlmsCmd501026");
            cbMissNeutral.Text = lang.GetLanguage("DlmsCmd501041");
        }

       /// <summary>
       /// 抄表操作
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {

            //读取参数文件sys.cfg
            IniFiles.IniFiles ifs = new IniFiles.IniFiles();
            // The file is read from the program's start folder. In each ReadStrValue call the
            // third argument is the value used when the key is missing.
            ifs.IniFileName = Application.StartupPath + "\\sys.cfg";
            // The port name falls back to COM1, and the baud rate below falls back to 1200.
            string sPort = ifs.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the protocol object is created; a non-numeric entry in
            // sys.cfg throws here, with nothing to close.
            int baud = Convert.ToInt32(ifs.ReadStrValue("COM", "BaudRate", "1200"));
            // ss and wt are handed to the protocol below as SleeppingTime and WaittingTime, with
            // defaults of 200 and 1500.
            int ss = Convert.ToInt32(ifs.ReadStrValue("COM", "SleeppingTime", "200"));  //休眠
            int wt = Convert.ToInt32(ifs.ReadStrValue("COM", "WaittingTime", "1500"));
            uint cts = Convert.ToUInt32(ifs.ReadStrValue("Config", "LoopNums", "1"));

            // stop is cleared at the start of each meter read or write.
            stop = false;
            // A new Protocol is built on every click, so no link state carries over from one read
            // or write to the next.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts only "True" or "False" in any letter case; anything else
            // throws FormatException.
            protocol.RS485 = Convert.ToBoolean(ifs.ReadStrValue("COM", "RS485", "False"));
            // The meter number, addresses and password come from the Config section, and the
            // primary address defaults to "17".
            string meterNo = ifs.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ifs.ReadStrValue("Config", "PriAddr", "17");
            string sAddr = ifs.ReadStrValue("Config", "MeterAddr", "");
            string password = ifs.ReadStrValue("Config", "Password", "");
            //设置协议参数
            protocol.SetCom(sPort, baud);
            // PadLeft widens a single character to two, so "7" becomes "07"; longer strings such
            // as the default "17" pass through unchanged.
            protocol.SetPara(priAddr.PadLeft(2, '0'), sAddr.PadLeft(2, '0'), meterNo);                                  //设置协议参数
            // The password is set after SetPara and before ShakingHand, which uses the session
            // settings.
            protocol.Password = password;                 //密码
            protocol.EK = null;  //密钥
            protocol.SleeppingTime = ss;
            protocol.WaittingTime = wt;

            string readString = "";
            // This local instance does all the OBIS, reply and unit conversions in this handler.
            FormatData format = new FormatData();
            // Everything after the port settings runs inside this try, so the meter is always
            // reset, the port closed and the cursor restored.
            try
            {
                // The wait cursor is set inside the try so that the finally block puts the default
                // cursor back on every exit.
                Cursor = Cursors.WaitCursor;
                // Disabling the button stops a click handled during a DoEvents call in the loop
                // from starting a second read while this one is still running.
                btnReadMeter.Enabled = false;
                #region//握手

                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // On failure, readString is used as a language key for the error dialog.
                if (!protocol.ShakingHand(ref readString))
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(readString));
                    return;
                }
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #endregion

                // sql is reused for three things in turn: the query text, then the converted OBIS
                // string, then each meter reply.
                string sql = string.Empty;
                string obis = string.Empty;

                // The index i is an item's slot in parallel switches here, in the result switch
                // below, and in the write and export loops. The same i must map to the same check
                // box, command id and control in all of them, or a value lands in the wrong
                // control.
                for (int i = 0; i < 20; i++)
                {
                    // DoEvents lets the form repaint and handle clicks between meter exchanges.
                    // The stop flag is checked right after it, and returning from here still runs
                    // the finally block.
                    Application.DoEvents();
                    if (stop)
                        return;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            // An unticked item jumps to the next index before anything is logged,
                            // so the log lists only items that were actually requested.
                            if (!ckLowVoltageValue1.Checked)//失压判断阈值
                                continue;
                            cmdid = 501002;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            break;
                        case 1:
                            if (!ckLowVoltageValue2.Checked)//失压判断阈值2
                                continue;
                            // Index 1 sends 501020 even though that id is larger than the next
                            // index's. The index order, not the command id order, is what the
                            // result switch below relies on.
                            cmdid = 501020;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue2.Text + "......");
                            break;
                        case 2:
                            if (!ckLowVoltageTime.Checked)//失压判断延迟
                                continue;
                            cmdid = 501003;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            break;
                        case 3:
                            if (!ckOverVoltageValue1.Checked)//过压判断阀值
                                continue;
                            cmdid = 501000;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue1.Text + "......");
                            break;
                        case 4:
                            if (!ckOverVoltageValue2.Checked)//过压判断阀值
                                continue;
                            cmdid = 501021;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue2.Text + "......");
                            break;
                        case 5:
                            if (!ckOverVoltageTime.Checked)//过压判断延迟
                                continue;
                            cmdid = 501001;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            break;
                        case 6:
                            if (!ckCutPhaseDelay.Checked)//断相判断延迟
                                continue;
                            cmdid = 501011;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckCutPhaseDelay.Text + "......");
                            break;
                        case 7:
                            if (!ckCutPhaseValue.Checked)//断相判断电压阈值
                                continue;
                            cmdid = 501022;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            break;
                        case 8:
                            if (!ckNXXDelay.Checked)//逆相序判断
                                continue;
                            cmdid = 501012;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckNXXDelay.Text + "......");
                            break;
                        case 9:
                            if (!ckCurrentFXDelay.Checked)//电流反向判断
                                continue;
                            cmdid = 501013;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            break;
                        case 10:
                            if (!ckNeutralDelayStart.Checked)//零线干扰开始判断延时
                                continue;
                            cmdid = 501042;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckNeutralDelayStart.Text + "......");
                            break;
                        case 11:
                            if (!ckNeutralDelayEnd.Checked)//零线干扰结束判断延时
                                continue;
                            cmdid = 501043;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckNeutralDelayEnd.Text + "......");
                            break;
                        case 12:
                            if (!ckReverseCurrentValue.Checked)//电流反向判断阈值
                                continue;
                            cmdid = 501044;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckReverseCurrentValue.Text + "......");
                            break;
                        case 13:
                            if (!ckFJXTime.Checked)//反极性判断时间
                                continue;
                            cmdid = 501018;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckFJXTime.Text + "......");
                            break;
                        case 14:
                            if (!ckOverLoadValue.Checked)//过载判断阈值1
                                continue;
                            // The command id here is 511010, which does not follow the DlmsCmd key
                            // used for the box text.
                            cmdid = 511010;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            break;
                        case 15:
                            if (!ckOverLoadValue2.Checked)//过载判断阈值2
                                continue;
                            cmdid = 511021;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckOverLoadValue2.Text + "......");
                            break;
                        case 16:
                            if (!cbOpenCurrent.Checked)//失流判断
                                continue;
                            cmdid = 501026;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbOpenCurrent.Text + "......");
                            break;
                        case 17:
                            if (!cbMissNeutral.Checked)//缺零线判断
                                continue;
                            cmdid = 501041;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbMissNeutral.Text + "......");
                            break;
                        case 18:
                            if (!cbPowerOutage.Checked)//掉电时间
                                continue;
                            cmdid = 500102;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbPowerOutage.Text + "......");
                            break;
                        case 19:
                            if (!cbBtnBypass.Checked)//旁路时间
                                continue;
                            cmdid = 501040;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbBtnBypass.Text + "......");
                            break;
                    }
                    // The read switch has no default, so this guard skips any index without a
                    // case.
                    if (cmdid == 0)
                        continue;

                    //从数据表中取出具体数据项的OBIS串及描述
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    // cmdid is an int set by the switch, so the query text holds only its digits,
                    // for example "Select * From Command_DLMS Where CmdID=501002".
                    sql = string.Format(sql, cmdid);
                    // Only Rows[0] is used below. If several rows share a CmdID, the first row
                    // returned is the one that counts.
                    DataTable TempDlms = database.GetTable(sql);
                    // With no Command_DLMS row, the item is skipped with only its "......" logged,
                    // and no Success or Failure after it.
                    if (TempDlms.Rows.Count == 0)
                        continue;
                    // unit and scaler are reset for each item, so a value from the previous item
                    // cannot carry over.
                    string unit = "";
                    int scaler = 0;
                    sql = TempDlms.Rows[0]["Obis"].ToString();
                    // The id is read back from the row and passed to
                    // GetDetailDataWithScalerAndUnit, which receives it with every reply.
                    int commandId = Convert.ToInt32(TempDlms.Rows[0]["CmdID"].ToString());
                    // The Obis column goes through the same OBISToString that the write handler
                    // uses to address the operator object from "0.0.96.1.3.255".
                    sql = format.OBISToString(sql);
                    // The command string is ClassID, then the converted OBIS code, then Attribute,
                    // joined with no separator. The write and export loops build it the same way.
                    obis = TempDlms.Rows[0]["ClassID"].ToString() + sql + TempDlms.Rows[0]["Attribute"].ToString();//UIL
                    // A scaler cell that is not a valid Int16 throws at this point, and the whole
                    // read ends through the finally block.
                    scaler = Convert.ToInt16(TempDlms.Rows[0]["scaler"].ToString());
                    unit = TempDlms.Rows[0]["DataUnits"].ToString();

                    // ClassID is compared as text, so the check matches only the four-digit padded
                    // form such as "0003". A row that stores "3" goes straight to the value read.
                    string classId = TempDlms.Rows[0]["ClassID"].ToString();
                    // For a DLMS Register (class 3) or Extended Register (class 4), attribute 2
                    // holds the raw value and attribute 3 holds its scaler and unit. Reading
                    // attribute 3 first replaces the scaler and unit from Command_DLMS with the
                    // meter's own, so the value is scaled by what the meter reports.
                    if ((classId == "0003" || classId == "0004") && TempDlms.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // The same object is addressed, only with attribute 0300 in place of 0200.
                        string tempCmd = TempDlms.Rows[0]["ClassID"].ToString() + sql + "0300";

                        // MeterCmd is set before each Read because Read sends whatever command the
                        // property holds at that moment.
                        protocol.MeterCmd = tempCmd;

                        // Read returns the reply as text; an empty or null result is treated as a
                        // failed exchange.
                        sql = protocol.Read();
                        if (sql == "" || sql == null)
                        {
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            // If the scaler and unit read fails, the value read for this item is
                            // skipped too, so the control keeps what it showed before.
                            continue;
                        }
                        // GetDetailData_DLMS turns the attribute 3 reply into comma-separated
                        // fields, with the scaler first and the unit code second.
                        sql = format.GetDetailData_DLMS(sql);
                        // The reply is split on commas: index 0 must parse as Int16 and index 1 as
                        // a byte, or Convert throws and ends the whole read.
                        string[] tempString = sql.Split(',');

                        // These override the table's scaler and unit for this item only; the next
                        // item takes them from its own row again.
                        scaler = Convert.ToInt16(tempString[0]);
                        // GetDlmsUnit turns the unit byte into its text form.
                        unit = format.GetDlmsUnit(Convert.ToByte(tempString[1]));

                    }
                    // The command is set back to the value attribute from the row, replacing the
                    // attribute 0300 command used just above.
                    protocol.MeterCmd = obis;
                    sql = protocol.Read();
                    if (sql == "" || sql == null)
                    {
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    }
                    else
                    {
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        // Convert.ToDecimal parses the returned text with the current culture; a
                        // non-numeric result throws and ends the read.
                        decimal xx= Convert.ToDecimal(format.GetDetailDataWithScalerAndUnit(commandId, sql, scaler, ""));
                        
                    
                        // This switches on the same i as the request switch above, so each result
                        // goes to the control of the item just read.
                        switch (i)
                        {
                            case 0:
                                // A meter value is clamped to the control's Minimum..Maximum,
                                // since the NumericUpDown.Value setter throws outside it.
                                numLowVoltageValue1.Value = ClampToRange(numLowVoltageValue1, xx);
                                break;
                            case 1:
                                // The second under-voltage threshold uses the same path as index
                                // 0; only the target control differs.
                                numLowVoltageValue2.Value = ClampToRange(numLowVoltageValue2, xx);
                                break;
                            case 2:
                                numLowVoltageTime.Value = ClampToRange(numLowVoltageTime, xx);
                                break;
                            case 3:
                                numOverVoltageValue1.Value = ClampToRange(numOverVoltageValue1, xx);
                                break;
                            case 4:
                                numOverVoltageValue2.Value = ClampToRange(numOverVoltageValue2, xx);
                                break;
                            case 5:
                                numOverVoltageTime.Value = ClampToRange(numOverVoltageTime, xx);
                                break;
                            case 6:
                                numCutPhaseDelay.Value = ClampToRange(numCutPhaseDelay, xx);
                                break;
                            case 7:
                                numCutPhaseValue.Value = ClampToRange(numCutPhaseValue, xx);
                                break;
                            case 8:
                                numNXXDelay.Value = ClampToRange(numNXXDelay, xx);
                                break;
                            case 9:
                                numCurrentFXDelay.Value = ClampToRange(numCurrentFXDelay, xx);
                                break;
                            case 10:
                                numNeutralDelaySart.Value = ClampToRange(numNeutralDelaySart, xx);
                                break;
                            case 11:
                                numNeutralDelayEnd.Value = ClampToRange(numNeutralDelayEnd, xx);
                                break;
                            case 12:
                                // Item 501044 is kept in numericUpDown1 in the read, write
                                // and export loops alike.
                                numericUpDown1.Value = ClampToRange(numericUpDown1, xx);
                                break;
                            case 13:
                                numFJXTime.Value = ClampToRange(numFJXTime, xx);
                                break;
                           
                            case 14:
                                // For indices 14 and 15, the scaled text is fetched again as a
                                // string so that empty or "0" can be replaced before parsing. xx
                                // is not used in these two cases.
                                string overLoad1 = format.GetDetailDataWithScalerAndUnit(commandId, sql, scaler, "");
                                // The overload threshold is held scaled by 10000. Null, empty or
                                // "0" is taken as 10000, so the control shows 1, its Minimum.
                                // "25000" shows 2.5; a reply outside the 1 to 82.8 range is
                                // clamped to it.
                                numOverLoadValue.Value = ClampToRange(numOverLoadValue, Convert.ToDecimal(overLoad1==null||overLoad1 ==""||overLoad1=="0" ? "10000" : overLoad1)/10000);
                                break;
                            case 15:
                                string overLoad2= format.GetDetailDataWithScalerAndUnit(commandId, sql, scaler, "");
                                // The same rule applies to overload threshold 2: "0" shows 1, and
                                // "50000" shows 5.
                                numOverLoadValue2.Value = ClampToRange(numOverLoadValue2, Convert.ToDecimal(overLoad2==null||overLoad2 ==""||overLoad2=="0" ? "10000" : overLoad2)/10000);
                                break;
                            case 16:
                                // The remaining delay controls accept 1 to 900, so a meter value
                                // of 0 is shown as 1.
                                nudOpenCurrent.Value = ClampToRange(nudOpenCurrent, xx);
                                break;
                            case 17:
                                nudMissNeutral.Value = ClampToRange(nudMissNeutral, xx);
                                break;
                            case 18:
                                // nudPowerOutage accepts up to 3600, while the other delay
                                // controls shown here stop at 900.
                                nudPowerOutage.Value = ClampToRange(nudPowerOutage, xx);
                                break;
                            case 19:
                                nudBypass.Value = ClampToRange(nudBypass, xx);
                                break;
                        }
                    }
                }
            }
            finally
            {
                // This runs on every exit, including a failed handshake, a stop and an exception,
                // so the link is released before another read or write starts.
                protocol.ResetMeter();
                protocol.CloseCom();

                Cursor = Cursors.Default;
                // This re-enables the button that was disabled at the top of the try, including
                // after an exception.
                btnReadMeter.Enabled = true;

            }
        }

        /// <summary>
        /// 编程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //读取参数文件sys.cfg
            IniFiles.IniFiles ifs = new IniFiles.IniFiles();
            // The write handler reads the same sys.cfg keys, with the same defaults, as the read
            // handler, so both talk to the same meter setup.
            ifs.IniFileName = Application.StartupPath + "\\sys.cfg";
            string sPort = ifs.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ifs.ReadStrValue("COM", "BaudRate", "1200"));
            int ss = Convert.ToInt32(ifs.ReadStrValue("COM", "SleeppingTime", "200"));  //休眠
            int wt = Convert.ToInt32(ifs.ReadStrValue("COM", "WaittingTime", "1500"));
            uint cts = Convert.ToUInt32(ifs.ReadStrValue("Config", "LoopNums", "1"));
            // stop is cleared before the handshake, so a value left from an earlier run cannot end
            // this write at index 0.
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ifs.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ifs.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ifs.ReadStrValue("Config", "PriAddr", "17");
            string sAddr = ifs.ReadStrValue("Config", "MeterAddr", "");
            string password = ifs.ReadStrValue("Config", "Password", "");
            //设置协议参数
            protocol.SetCom(sPort, baud);
            // Addresses are padded in the same way as in the read handler.
            protocol.SetPara(priAddr.PadLeft(2, '0'), sAddr.PadLeft(2, '0'), meterNo);                                  //设置协议参数
            protocol.Password = password;                 //密码
            protocol.EK = null;  //密钥
            protocol.SleeppingTime = ss;
            protocol.WaittingTime = wt;

            // detail plays the role that readString plays in the read handler: on a failed
            // handshake it holds the language key for the error dialog.
            string detail = "";
            FormatData format = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                // Disabling the button stops a click handled during DoEvents from starting a
                // second write while this one is running.
                btnWriteMeter.Enabled = false;

                #region//握手

                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // A failed handshake returns before any item or the operator record is written,
                // and the finally block still resets the meter and closes the port.
                if (!protocol.ShakingHand(ref detail))
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(detail));
                    return;
                }
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #endregion

                // sql is reused here for the query text and then the converted OBIS string.
                string sql = string.Empty;
                string obis = string.Empty;
                // value has no initializer, so the default branch that continues is what lets the
                // compiler see it assigned before PackDlmsFormatData. Without that branch, the use
                // below becomes a definite-assignment error.
                string value;
                bool rtrn;
                // Indices and command ids match the read loop one for one, so an item read at
                // index i is written back from the same control.
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    int cmdid = 0;

                    switch (i)
                    {
                        case 0:
                            // An unticked item continues before value is set, so an earlier item's
                            // value is never sent for it.
                            if (!ckLowVoltageValue1.Checked)//失压判断阈值
                                continue;
                            cmdid = 501002;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            // Voltage thresholds are sent in hundredths, so 230.50 V becomes
                            // "23050". The export loop uses the same factor and must stay in step
                            // with this one.
                            value = Convert.ToInt32(numLowVoltageValue1.Value * 100).ToString();
                            break;
                        case 1:
                            if (!ckLowVoltageValue2.Checked)//失压判断阈值2
                                continue;
                            cmdid = 501020;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue2.Text + "......");
                            // Example: 198.75 in the control is sent as "19875".
                            value = Convert.ToInt32(numLowVoltageValue2.Value * 100).ToString();
                            break;
                        case 2:
                            if (!ckLowVoltageTime.Checked)//失压判断延迟
                                continue;
                            cmdid = 501003;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            // Delays are sent unscaled, as the whole seconds shown by the "s"
                            // labels beside them.
                            value = numLowVoltageTime.Value.ToString();
                            break;
                        case 3:
                            if (!ckOverVoltageValue1.Checked)//过压判断阀值
                                continue;
                            cmdid = 501000;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue1.Text + "......");
                            // The over-voltage threshold is scaled by 100, the same as the
                            // under-voltage thresholds; 253.00 becomes "25300".
                            value = value=Convert.ToInt32(numOverVoltageValue1.Value * 100).ToString();
                            break;
                        case 4:
                            if (!ckOverVoltageValue2.Checked)//过压判断阀值
                                continue;
                            cmdid = 501021;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue2.Text + "......");
                            value = Convert.ToInt32(numOverVoltageValue2.Value * 100).ToString();
                            break;
                        case 5:
                            if (!ckOverVoltageTime.Checked)//过压判断延迟
                                continue;
                            cmdid = 501001;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            // The over-voltage delay is sent as shown, for example "60" for 60
                            // seconds.
                            value = numOverVoltageTime.Value.ToString();
                            break;
                        case 6:
                            if (!ckCutPhaseDelay.Checked)//断相判断延迟
                                continue;
                            cmdid = 501011;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckCutPhaseDelay.Text + "......");
                            value = numCutPhaseDelay.Value.ToString();
                            break;
                        case 7:
                            if (!ckCutPhaseValue.Checked)//断相判断电压阈值
                                continue;
                            cmdid = 501022;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            // The cut-phase voltage threshold uses the same hundredths scaling as
                            // the other voltage thresholds.
                            value = Convert.ToInt32(numCutPhaseValue.Value * 100).ToString();
                            break;
                        case 8:
                            if (!ckNXXDelay.Checked)//逆相序判断
                                continue;
                            cmdid = 501012;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckNXXDelay.Text + "......");
                            value = numNXXDelay.Value.ToString();
                            break;
                        case 9:
                            if (!ckCurrentFXDelay.Checked)//电流反向判断
                                continue;
                            cmdid = 501013;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            value = numCurrentFXDelay.Value.ToString();
                            break;
                        case 10:
                            if (!ckNeutralDelayStart.Checked)//零线干扰开始判断延时
                                continue;
                            cmdid = 501042;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckNeutralDelayStart.Text + "......");
                            // The neutral start and end delays are sent as shown, each limited to
                            // 1 to 900 by its control.
                            value = numNeutralDelaySart.Value.ToString();
                            break;
                        case 11:
                            if (!ckNeutralDelayEnd.Checked)//零线干扰结束判断延时
                                continue;
                            cmdid = 501043;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckNeutralDelayEnd.Text + "......");
                            value = numNeutralDelayEnd.Value.ToString();
                            break;
                        case 12:
                            if (!ckReverseCurrentValue.Checked)//电流反向判断阈值
                                continue;
                            cmdid = 501044;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckReverseCurrentValue.Text + "......");
                            // The reverse-current threshold is sent in hundredths as well, so 1.25
                            // A becomes "125".
                            value = Convert.ToInt32(numericUpDown1.Value * 100).ToString();
                            break;
                        case 13:
                            if (!ckFJXTime.Checked)//反极性判断时间
                                continue;
                            cmdid = 501018;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckFJXTime.Text + "......");
                            value = numFJXTime.Value.ToString();
                            break;
                        case 14:
                            if (!ckOverLoadValue.Checked)//过载判断阈值1
                                continue;
                            cmdid = 511010;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            // This is the inverse of the read path: 2.5 in the control is sent as
                            // "25000". Convert.ToInt32 rounds to the nearest integer, ties to
                            // even, which only matters for a value with more than three decimals.
                            value = Convert.ToInt32(numOverLoadValue.Value * 10000).ToString();
                            break;
                        case 15:
                            if (!ckOverLoadValue2.Checked)//过载判断阈值2
                                continue;
                            cmdid = 511021;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckOverLoadValue2.Text + "......");
                            // Overload threshold 2 uses the same factor of 10000 as threshold 1;
                            // its Maximum of 82.8 gives at most "828000".
                            value = Convert.ToInt32(numOverLoadValue2.Value * 10000).ToString();
                            break;
                        case 16:
                            if (!cbOpenCurrent.Checked)//失流判断
                                continue;
                            cmdid = 501026;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbOpenCurrent.Text + "......");
                            // Convert.ToInt32 gives plain integer text such as "30" whatever scale
                            // the decimal carries. Value.ToString() keeps that scale, so 30.0m
                            // would print as "30.0".
                            value = Convert.ToInt32(nudOpenCurrent.Value).ToString();
                            break;
                        case 17:
                            if (!cbMissNeutral.Checked)//缺零线判断
                                continue;
                            cmdid = 501041;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbMissNeutral.Text + "......");
                            value = Convert.ToInt32(nudMissNeutral.Value).ToString();
                            break;
                        case 18:
                            if (!cbPowerOutage.Checked)//掉电时间
                                continue;
                            cmdid = 500102;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbPowerOutage.Text + "......");
                            value = Convert.ToInt32(nudPowerOutage.Value).ToString();
                            break;
                        case 19:
                            if (!cbBtnBypass.Checked)//旁路时间
                                continue;
                            cmdid = 501040;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbBtnBypass.Text + "......");
                            // The bypass delay is sent with Value.ToString(), so its text keeps
                            // whatever scale the control's decimal holds.
                            value = nudBypass.Value.ToString();
                            break;
                        default:
                            continue;
                    }

                    //从数据表中取出具体数据项的OBIS串及描述
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    // The query is built in the same way as in the read handler, from the integer
                    // command id.
                    sql = string.Format(sql, cmdid);

                    DataTable TempDlms = database.GetTable(sql);
                    // When no row exists, only the item's "......" is logged, with no Success or
                    // Failure after it.
                    if (TempDlms.Rows.Count == 0)
                        continue;
                    // DataType from the same row decides how PackDlmsFormatData encodes the value,
                    // so the table, not this switch, sets the encoding.
                    int datatype = Convert.ToInt16(TempDlms.Rows[0]["DataType"].ToString());
                    sql = TempDlms.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    // The command string is put together in the same way as in the read handler,
                    // from the row's ClassID, converted Obis and Attribute.
                    obis = TempDlms.Rows[0]["ClassID"].ToString() + sql + TempDlms.Rows[0]["Attribute"].ToString();//UIL

                    // Write_YN from the row goes into WriteOrAction, so the table also decides the
                    // request kind for each item. The operator write below sets it to 1 itself.
                    protocol.WriteOrAction = Convert.ToInt16(TempDlms.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = obis;
                    // The text in value is turned into DLMS-encoded data of the row's type before
                    // it is sent.
                    protocol.WriteData = format.PackDlmsFormatData(value, datatype);
                    // A failed write is logged, and the loop goes on with the next ticked item.
                    // Items already written stay written.
                    rtrn = protocol.Write();

                    // rtrn carries only the success of this item's write, and it is checked right
                    // away for the log line.
                    if (!rtrn)
                    {
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    }
                    else
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                //更新操作
                string operatorCode = ifs.ReadStrValue("Config", "Operator", "");
                // After the items, the operator name from sys.cfg is written as ASCII hex to the
                // Data object 0.0.96.1.3.255, attribute 2, with DLMS type 9 (octet-string). This
                // runs even when every item was skipped or failed, but not after a stop, which
                // returns first.
                protocol.WriteOrAction = 1;
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(operatorCode), 9);
                bool bl = protocol.Write();
            }
            finally
            {
                // ResetMeter is sent before CloseCom, in the same order as in the read handler,
                // because the reset needs the port open.
                protocol.ResetMeter();
                protocol.CloseCom();

                Cursor = Cursors.Default;
                // This re-enables the write button that was disabled at the top of the try.
                btnWriteMeter.Enabled = true;

            }
        }

        private void EventParameter_Load(object sender, EventArgs e)
        {
            // The texts are loaded on Load, after the constructor has built the controls, so every
            // control already exists when its text is set.
            GetLocalLanguage();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            MessageBox.Show(numFJXTime.Value.ToString());

        }

        /// <summary>
        /// This builds a configuration file from the ticked items, with the same scaling and
        /// encoding as the write path, without opening a port. It is not tied to the canread or
        /// canwrite flags.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            stop = false;

            // This local FormatData is used for the OBIS conversion and for packing in this
            // handler.
            FormatData format = new FormatData();
            try
            {
                // Only the cursor changes here. No button is disabled, because export makes no
                // exchange with the meter that a second click could disturb.
                Cursor = Cursors.WaitCursor;

                // Lines are collected in the order they are added, with the header first and then
                // one line for each exported item.
                ArrayList tempCfg = new ArrayList();

                string sql = string.Empty;
                string obis = string.Empty;

                // The file's first line is "#" plus this control's Text, which GetLocalLanguage
                // sets on Load.
                tempCfg.Add("#" + this.Text);

                // value starts with an initializer, so unlike in the write loop the switch below
                // needs no default branch for definite assignment.
                string value = string.Empty;
                // The same twenty indices as read and write are visited here, so an exported file
                // lists items in the same order the meter handlers use.
                for (int i = 0; i < 20; i++)
                {


                    Application.DoEvents();
                    // stop is cleared at the start of this handler, so a value left by the last
                    // read or write does not end it.
                    if (stop)
                        return;
                    int cmdid = 0;


                    switch (i)
                    {
                        case 0:
                            if (!ckLowVoltageValue1.Checked)//失压判断阈值
                                continue;
                            cmdid = 501002;
                            // The scaling matches the write handler's case 0, so an exported value
                            // equals what Write would send.
                            value = Convert.ToInt32(numLowVoltageValue1.Value * 100).ToString();
                            break;
                        case 1:
                            if (!ckLowVoltageValue2.Checked)//失压判断阈值2
                                continue;
                            cmdid = 501020;
                            value = Convert.ToInt32(numLowVoltageValue2.Value * 100).ToString();
                            break;
                        case 2:
                            if (!ckLowVoltageTime.Checked)//失压判断延迟
                                continue;
                            cmdid = 501003;
                            value = numLowVoltageTime.Value.ToString();
                            break;
                        case 3:
                            if (!ckOverVoltageValue1.Checked)//过压判断阀值
                                continue;
                            cmdid = 501000;
                            value = value = Convert.ToInt32(numOverVoltageValue1.Value * 100).ToString();
                            break;
                        case 4:
                            if (!ckOverVoltageValue2.Checked)//过压判断阀值
                                continue;
                            cmdid = 501021;
                            value = Convert.ToInt32(numOverVoltageValue2.Value * 100).ToString();
                            break;
                        case 5:
                            if (!ckOverVoltageTime.Checked)//过压判断延迟
                                continue;
                            cmdid = 501001;
                            value = numOverVoltageTime.Value.ToString();
                            break;
                        case 6:
                            if (!ckCutPhaseDelay.Checked)//断相判断延迟
                                continue;
                            cmdid = 501011;
                            value = numCutPhaseDelay.Value.ToString();
                            break;
                        case 7:
                            if (!ckCutPhaseValue.Checked)//断相判断电压阈值
                                continue;
                            cmdid = 501022;
                            value = Convert.ToInt32(numCutPhaseValue.Value * 100).ToString();
                            break;
                        case 8:
                            if (!ckNXXDelay.Checked)//逆相序判断
                                continue;
                            cmdid = 501012;
                            value = numNXXDelay.Value.ToString();
                            break;
                        case 9:
                            if (!ckCurrentFXDelay.Checked)//电流反向判断
                                continue;
                            cmdid = 501013;
                            value = numCurrentFXDelay.Value.ToString();
                            break;
                        case 10:
                            if (!ckNeutralDelayStart.Checked)//零线干扰开始判断延时
                                continue;
                            cmdid = 501042;
                            value = numNeutralDelaySart.Value.ToString();
                            break;
                        case 11:
                            if (!ckNeutralDelayEnd.Checked)//零线干扰结束判断延时
                                continue;
                            cmdid = 501043;
                            value = numNeutralDelayEnd.Value.ToString();
                            break;
                        case 12:
                            if (!ckReverseCurrentValue.Checked)//电流反向判断阈值
                                continue;
                            cmdid = 501044;
                            value = Convert.ToInt32(numericUpDown1.Value * 100).ToString();
                            break;
                        case 13:
                            if (!ckFJXTime.Checked)//反极性判断时间
                                continue;
                            cmdid = 501018;
                            value = numFJXTime.Value.ToString();
                            break;
                        case 14:
                            if (!ckOverLoadValue.Checked)//过载判断阈值1
                                continue;
                            cmdid = 511010;
                            // The overload threshold is multiplied by 10000, just as in the write
                            // handler, so 2.5 is exported as "25000".
                            value = Convert.ToInt32(numOverLoadValue.Value * 10000).ToString();
                            break;
                        case 15:
                            if (!ckOverLoadValue2.Checked)//过载判断阈值2
                                continue;
                            cmdid = 511021;
                            value = Convert.ToInt32(numOverLoadValue2.Value * 10000).ToString();
                            break;
                        case 16:
                            if (!cbOpenCurrent.Checked)//失流判断
                                continue;
                            cmdid = 501026;
                            value = Convert.ToInt32(nudOpenCurrent.Value).ToString();
                            break;
                        case 17:
                            if (!cbMissNeutral.Checked)//缺零线判断
                                continue;
                            cmdid = 501041;
                            value = Convert.ToInt32(nudMissNeutral.Value).ToString();
                            break;
                        case 18:
                            if (!cbPowerOutage.Checked)//掉电时间
                                continue;
                            cmdid = 500102;
                            value = Convert.ToInt32(nudPowerOutage.Value).ToString();
                            break;
                        case 19:
                            if (!cbBtnBypass.Checked)//旁路时间
                                continue;
                            cmdid = 501040;
                            value = nudBypass.Value.ToString();
                            break;

                    }

                    //从数据表中取出具体数据项的OBIS串及描述
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    // The lookup is the same as in the write handler, so export and write read one
                    // Command_DLMS row per item.
                    sql = string.Format(sql, cmdid);

                    DataTable TempDlms = database.GetTable(sql);
                    // A missing Command_DLMS row leaves the item out of the file without notice.
                    if (TempDlms.Rows.Count == 0)
                        continue;
                    // DataType picks the encoding in the same way as in the write handler, so the
                    // packed text matches what Write would send.
                    int datatype = Convert.ToInt16(TempDlms.Rows[0]["DataType"].ToString());
                    sql = TempDlms.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    // The command string is built exactly as in read and write, from ClassID, the
                    // converted Obis and Attribute joined with no separator.
                    obis = TempDlms.Rows[0]["ClassID"].ToString() + sql + TempDlms.Rows[0]["Attribute"].ToString();//UIL
                    // value is replaced by its packed DLMS form, so each line holds "#*", the
                    // command string, "*" and the encoded data. Write_YN is not exported.
                    value = format.PackDlmsFormatData(value, datatype);

                    // For a row with class 0003 and attribute 0200, the line is "#*0003", then the
                    // converted OBIS, then "0200*", then the packed value.
                    tempCfg.Add("#*" + obis + "*" + value);
                }

                // A new CfgFile is created for each export, and Save receives the whole list at
                // once.
                CfgFile cfgFile = new CfgFile();

                // With nothing ticked, the list still holds the header line, so Save receives
                // exactly one line.
                cfgFile.Save(tempCfg);
            }
            finally
            {
                // The cursor is restored even when a conversion, the database lookup or Save
                // throws.
                Cursor = Cursors.Default;

            }

        }

        protected override void Dispose(bool disposing)
        {
            // disposing is true only when Dispose is called directly, not from a finalizer, so
            // managed components are released only in that case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base UserControl then disposes the child controls, including the panels and
            // everything inside them.
            base.Dispose(disposing);
        }

        /// <summary>
        /// This is designer code. The Minimum and Maximum set here bound what a read may put into
        /// each control, and BeginInit and EndInit hold off range checks until Minimum, Maximum and
        /// Value are all set.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.numLowVoltageTime = new NumericUpDown();
            this.panel1 = new Panel();
            this.gbMeterPara = new GroupBox();
            this.label25 = new Label();
            this.label24 = new Label();
            this.label23 = new Label();
            this.label22 = new Label();
            this.nudBypass = new NumericUpDown();
            this.cbBtnBypass = new CheckBox();
            this.label17 = new Label();
            this.numOverLoadValue2 = new NumericUpDown();
            this.ckOverLoadValue2 = new CheckBox();
            this.label21 = new Label();
            this.label18 = new Label();
            this.nudPowerOutage = new NumericUpDown();
            this.nudMissNeutral = new NumericUpDown();
            this.cbPowerOutage = new CheckBox();
            this.cbMissNeutral = new CheckBox();
            this.label19 = new Label();
            this.nudOpenCurrent = new NumericUpDown();
            this.cbOpenCurrent = new CheckBox();
            this.label20 = new Label();
            this.numOverLoadValue = new NumericUpDown();
            this.ckOverLoadValue = new CheckBox();
            this.numCutPhaseValue = new NumericUpDown();
            this.label16 = new Label();
            this.ckCutPhaseValue = new CheckBox();
            this.numOverVoltageValue2 = new NumericUpDown();
            this.label15 = new Label();
            this.ckOverVoltageValue2 = new CheckBox();
            this.numLowVoltageValue2 = new NumericUpDown();
            this.label14 = new Label();
            this.ckLowVoltageValue2 = new CheckBox();
            this.label12 = new Label();
            this.numLostPowerDelay = new NumericUpDown();
            this.label13 = new Label();
            this.numFJXTime = new NumericUpDown();
            this.numGridQuityValue = new NumericUpDown();
            this.label11 = new Label();
            this.numLostCurrentValue = new NumericUpDown();
            this.label10 = new Label();
            this.label9 = new Label();
            this.numVoltageBPHDelay = new NumericUpDown();
            this.label8 = new Label();
            this.numCurrentBPHDelay = new NumericUpDown();
            this.label3 = new Label();
            this.numCurrentFXDelay = new NumericUpDown();
            this.label2 = new Label();
            this.numNXXDelay = new NumericUpDown();
            this.label7 = new Label();
            this.numCutPhaseDelay = new NumericUpDown();
            this.label6 = new Label();
            this.numOverVoltageTime = new NumericUpDown();
            this.numOverVoltageValue1 = new NumericUpDown();
            this.label5 = new Label();
            this.numLowVoltageValue1 = new NumericUpDown();
            this.label4 = new Label();
            this.ckLostPowerDelay = new CheckBox();
            this.ckFJXTime = new CheckBox();
            this.ckGridQuityValue = new CheckBox();
            this.ckLostCurrentValue = new CheckBox();
            this.ckVoltageBPHDelay = new CheckBox();
            this.ckCurrentBPHDelay = new CheckBox();
            this.ckCurrentFXDelay = new CheckBox();
            this.ckNXXDelay = new CheckBox();
            this.ckCutPhaseDelay = new CheckBox();
            this.ckOverVoltageTime = new CheckBox();
            this.ckOverVoltageValue1 = new CheckBox();
            this.ckLowVoltageTime = new CheckBox();
            this.ckLowVoltageValue1 = new CheckBox();
            this.ckAll = new CheckBox();
            this.panel2 = new Panel();
            this.btnExportCfg = new Button();
            this.btnWriteMeter = new Button();
            this.btnStop = new Button();
            this.btnReadMeter = new Button();
            this.numericUpDown1 = new NumericUpDown();
            this.label26 = new Label();
            this.label27 = new Label();
            this.numNeutralDelayEnd = new NumericUpDown();
            this.label28 = new Label();
            this.numNeutralDelaySart = new NumericUpDown();
            this.ckReverseCurrentValue = new CheckBox();
            this.ckNeutralDelayEnd = new CheckBox();
            this.ckNeutralDelayStart = new CheckBox();
            ((ISupportInitialize)(this.numLowVoltageTime)).BeginInit();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            ((ISupportInitialize)(this.nudBypass)).BeginInit();
            ((ISupportInitialize)(this.numOverLoadValue2)).BeginInit();
            ((ISupportInitialize)(this.nudPowerOutage)).BeginInit();
            ((ISupportInitialize)(this.nudMissNeutral)).BeginInit();
            ((ISupportInitialize)(this.nudOpenCurrent)).BeginInit();
            ((ISupportInitialize)(this.numOverLoadValue)).BeginInit();
            ((ISupportInitialize)(this.numCutPhaseValue)).BeginInit();
            ((ISupportInitialize)(this.numOverVoltageValue2)).BeginInit();
            ((ISupportInitialize)(this.numLowVoltageValue2)).BeginInit();
            ((ISupportInitialize)(this.numLostPowerDelay)).BeginInit();
            ((ISupportInitialize)(this.numFJXTime)).BeginInit();
            ((ISupportInitialize)(this.numGridQuityValue)).BeginInit();
            ((ISupportInitialize)(this.numLostCurrentValue)).BeginInit();
            ((ISupportInitialize)(this.numVoltageBPHDelay)).BeginInit();
            ((ISupportInitialize)(this.numCurrentBPHDelay)).BeginInit();
            ((ISupportInitialize)(this.numCurrentFXDelay)).BeginInit();
            ((ISupportInitialize)(this.numNXXDelay)).BeginInit();
            ((ISupportInitialize)(this.numCutPhaseDelay)).BeginInit();
            ((ISupportInitialize)(this.numOverVoltageTime)).BeginInit();
            ((ISupportInitialize)(this.numOverVoltageValue1)).BeginInit();
            ((ISupportInitialize)(this.numLowVoltageValue1)).BeginInit();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((ISupportInitialize)(this.numNeutralDelayEnd)).BeginInit();
            ((ISupportInitialize)(this.numNeutralDelaySart)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(565, 80);
            this.label1.Name = "label1";
            this.label1.Size = new Size(14, 17);
            this.label1.TabIndex = 77;
            this.label1.Text = "s";
            // 
            // numLowVoltageTime
            // 
            this.numLowVoltageTime.Location = new Point(400, 78);
            this.numLowVoltageTime.Margin = new Padding(3, 4, 3, 4);
            this.numLowVoltageTime.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numLowVoltageTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numLowVoltageTime.Name = "numLowVoltageTime";
            this.numLowVoltageTime.Size = new Size(159, 23);
            this.numLowVoltageTime.TabIndex = 69;
            this.numLowVoltageTime.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1165, 956);
            this.panel1.TabIndex = 2;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.numericUpDown1);
            this.gbMeterPara.Controls.Add(this.label26);
            this.gbMeterPara.Controls.Add(this.label27);
            this.gbMeterPara.Controls.Add(this.numNeutralDelayEnd);
            this.gbMeterPara.Controls.Add(this.label28);
            this.gbMeterPara.Controls.Add(this.numNeutralDelaySart);
            this.gbMeterPara.Controls.Add(this.ckReverseCurrentValue);
            this.gbMeterPara.Controls.Add(this.ckNeutralDelayEnd);
            this.gbMeterPara.Controls.Add(this.ckNeutralDelayStart);
            this.gbMeterPara.Controls.Add(this.label25);
            this.gbMeterPara.Controls.Add(this.label24);
            this.gbMeterPara.Controls.Add(this.label23);
            this.gbMeterPara.Controls.Add(this.label22);
            this.gbMeterPara.Controls.Add(this.nudBypass);
            this.gbMeterPara.Controls.Add(this.cbBtnBypass);
            this.gbMeterPara.Controls.Add(this.label17);
            this.gbMeterPara.Controls.Add(this.numOverLoadValue2);
            this.gbMeterPara.Controls.Add(this.ckOverLoadValue2);
            this.gbMeterPara.Controls.Add(this.label21);
            this.gbMeterPara.Controls.Add(this.label18);
            this.gbMeterPara.Controls.Add(this.nudPowerOutage);
            this.gbMeterPara.Controls.Add(this.nudMissNeutral);
            this.gbMeterPara.Controls.Add(this.cbPowerOutage);
            this.gbMeterPara.Controls.Add(this.cbMissNeutral);
            this.gbMeterPara.Controls.Add(this.label19);
            this.gbMeterPara.Controls.Add(this.nudOpenCurrent);
            this.gbMeterPara.Controls.Add(this.cbOpenCurrent);
            this.gbMeterPara.Controls.Add(this.label20);
            this.gbMeterPara.Controls.Add(this.numOverLoadValue);
            this.gbMeterPara.Controls.Add(this.ckOverLoadValue);
            this.gbMeterPara.Controls.Add(this.numCutPhaseValue);
            this.gbMeterPara.Controls.Add(this.label16);
            this.gbMeterPara.Controls.Add(this.ckCutPhaseValue);
            this.gbMeterPara.Controls.Add(this.numOverVoltageValue2);
            this.gbMeterPara.Controls.Add(this.label15);
            this.gbMeterPara.Controls.Add(this.ckOverVoltageValue2);
            this.gbMeterPara.Controls.Add(this.numLowVoltageValue2);
            this.gbMeterPara.Controls.Add(this.label14);
            this.gbMeterPara.Controls.Add(this.ckLowVoltageValue2);
            this.gbMeterPara.Controls.Add(this.label12);
            this.gbMeterPara.Controls.Add(this.numLostPowerDelay);
            this.gbMeterPara.Controls.Add(this.label13);
            this.gbMeterPara.Controls.Add(this.numFJXTime);
            this.gbMeterPara.Controls.Add(this.numGridQuityValue);
            this.gbMeterPara.Controls.Add(this.label11);
            this.gbMeterPara.Controls.Add(this.numLostCurrentValue);
            this.gbMeterPara.Controls.Add(this.label10);
            this.gbMeterPara.Controls.Add(this.label9);
            this.gbMeterPara.Controls.Add(this.numVoltageBPHDelay);
            this.gbMeterPara.Controls.Add(this.label8);
            this.gbMeterPara.Controls.Add(this.numCurrentBPHDelay);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.numCurrentFXDelay);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.numNXXDelay);
            this.gbMeterPara.Controls.Add(this.label7);
            this.gbMeterPara.Controls.Add(this.numCutPhaseDelay);
            this.gbMeterPara.Controls.Add(this.label6);
            this.gbMeterPara.Controls.Add(this.numOverVoltageTime);
            this.gbMeterPara.Controls.Add(this.numOverVoltageValue1);
            this.gbMeterPara.Controls.Add(this.label5);
            this.gbMeterPara.Controls.Add(this.numLowVoltageValue1);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.ckLostPowerDelay);
            this.gbMeterPara.Controls.Add(this.ckFJXTime);
            this.gbMeterPara.Controls.Add(this.ckGridQuityValue);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numLowVoltageTime);
            this.gbMeterPara.Controls.Add(this.ckLostCurrentValue);
            this.gbMeterPara.Controls.Add(this.ckVoltageBPHDelay);
            this.gbMeterPara.Controls.Add(this.ckCurrentBPHDelay);
            this.gbMeterPara.Controls.Add(this.ckCurrentFXDelay);
            this.gbMeterPara.Controls.Add(this.ckNXXDelay);
            this.gbMeterPara.Controls.Add(this.ckCutPhaseDelay);
            this.gbMeterPara.Controls.Add(this.ckOverVoltageTime);
            this.gbMeterPara.Controls.Add(this.ckOverVoltageValue1);
            this.gbMeterPara.Controls.Add(this.ckLowVoltageTime);
            this.gbMeterPara.Controls.Add(this.ckLowVoltageValue1);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = DockStyle.Fill;
            this.gbMeterPara.Location = new Point(0, 55);
            this.gbMeterPara.Margin = new Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new Size(1165, 901);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.ForeColor = Color.Black;
            this.label25.Location = new Point(82, 428);
            this.label25.Name = "label25";
            this.label25.Size = new Size(503, 17);
            this.label25.TabIndex = 172;
            this.label25.Text = "___________________________________________________________________________________________________";
            this.label25.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.ForeColor = Color.Black;
            this.label24.Location = new Point(80, 194);
            this.label24.Name = "label24";
            this.label24.Size = new Size(503, 17);
            this.label24.TabIndex = 172;
            this.label24.Text = "___________________________________________________________________________________________________";
            this.label24.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.ForeColor = Color.Black;
            this.label23.Location = new Point(80, 104);
            this.label23.Name = "label23";
            this.label23.Size = new Size(503, 17);
            this.label23.TabIndex = 172;
            this.label23.Text = "___________________________________________________________________________________________________";
            this.label23.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new Point(565, 227);
            this.label22.Name = "label22";
            this.label22.Size = new Size(14, 17);
            this.label22.TabIndex = 171;
            this.label22.Text = "s";
            // 
            // nudBypass
            // 
            this.nudBypass.Location = new Point(400, 225);
            this.nudBypass.Margin = new Padding(3, 4, 3, 4);
            this.nudBypass.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.nudBypass.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudBypass.Name = "nudBypass";
            this.nudBypass.Size = new Size(159, 23);
            this.nudBypass.TabIndex = 170;
            this.nudBypass.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cbBtnBypass
            // 
            this.cbBtnBypass.AutoSize = true;
            this.cbBtnBypass.Location = new Point(85, 226);
            this.cbBtnBypass.Margin = new Padding(3, 4, 3, 4);
            this.cbBtnBypass.Name = "cbBtnBypass";
            this.cbBtnBypass.Size = new Size(75, 21);
            this.cbBtnBypass.TabIndex = 169;
            this.cbBtnBypass.Text = "旁路时间";
            this.cbBtnBypass.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(1094, 641);
            this.label17.Name = "label17";
            this.label17.Size = new Size(27, 17);
            this.label17.TabIndex = 168;
            this.label17.Text = "kW";
            this.label17.Visible = false;
            // 
            // numOverLoadValue2
            // 
            this.numOverLoadValue2.DecimalPlaces = 3;
            this.numOverLoadValue2.Location = new Point(929, 635);
            this.numOverLoadValue2.Margin = new Padding(3, 4, 3, 4);
            this.numOverLoadValue2.Maximum = new decimal(new int[] { 828, 0, 0, 65536 });
            this.numOverLoadValue2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverLoadValue2.Name = "numOverLoadValue2";
            this.numOverLoadValue2.Size = new Size(159, 23);
            this.numOverLoadValue2.TabIndex = 167;
            this.numOverLoadValue2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverLoadValue2.Visible = false;
            // 
            // ckOverLoadValue2
            // 
            this.ckOverLoadValue2.AutoSize = true;
            this.ckOverLoadValue2.Location = new Point(636, 638);
            this.ckOverLoadValue2.Margin = new Padding(3, 4, 3, 4);
            this.ckOverLoadValue2.Name = "ckOverLoadValue2";
            this.ckOverLoadValue2.Size = new Size(106, 21);
            this.ckOverLoadValue2.TabIndex = 166;
            this.ckOverLoadValue2.Text = "过载判断阀值2";
            this.ckOverLoadValue2.UseVisualStyleBackColor = true;
            this.ckOverLoadValue2.Visible = false;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new Point(1094, 695);
            this.label21.Name = "label21";
            this.label21.Size = new Size(29, 17);
            this.label21.TabIndex = 165;
            this.label21.Text = "min";
            this.label21.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new Point(1114, 448);
            this.label18.Name = "label18";
            this.label18.Size = new Size(14, 17);
            this.label18.TabIndex = 165;
            this.label18.Text = "s";
            this.label18.Visible = false;
            // 
            // nudPowerOutage
            // 
            this.nudPowerOutage.Location = new Point(929, 689);
            this.nudPowerOutage.Margin = new Padding(3, 4, 3, 4);
            this.nudPowerOutage.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.nudPowerOutage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudPowerOutage.Name = "nudPowerOutage";
            this.nudPowerOutage.Size = new Size(159, 23);
            this.nudPowerOutage.TabIndex = 164;
            this.nudPowerOutage.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudPowerOutage.Visible = false;
            // 
            // nudMissNeutral
            // 
            this.nudMissNeutral.Location = new Point(949, 442);
            this.nudMissNeutral.Margin = new Padding(3, 4, 3, 4);
            this.nudMissNeutral.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.nudMissNeutral.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudMissNeutral.Name = "nudMissNeutral";
            this.nudMissNeutral.Size = new Size(159, 23);
            this.nudMissNeutral.TabIndex = 164;
            this.nudMissNeutral.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudMissNeutral.Visible = false;
            // 
            // cbPowerOutage
            // 
            this.cbPowerOutage.AutoSize = true;
            this.cbPowerOutage.Location = new Point(636, 692);
            this.cbPowerOutage.Margin = new Padding(3, 4, 3, 4);
            this.cbPowerOutage.Name = "cbPowerOutage";
            this.cbPowerOutage.Size = new Size(75, 21);
            this.cbPowerOutage.TabIndex = 163;
            this.cbPowerOutage.Text = "掉电时间";
            this.cbPowerOutage.UseVisualStyleBackColor = true;
            this.cbPowerOutage.Visible = false;
            // 
            // cbMissNeutral
            // 
            this.cbMissNeutral.AutoSize = true;
            this.cbMissNeutral.Location = new Point(634, 443);
            this.cbMissNeutral.Margin = new Padding(3, 4, 3, 4);
            this.cbMissNeutral.Name = "cbMissNeutral";
            this.cbMissNeutral.Size = new Size(87, 21);
            this.cbMissNeutral.TabIndex = 163;
            this.cbMissNeutral.Text = "缺零线判断";
            this.cbMissNeutral.UseVisualStyleBackColor = true;
            this.cbMissNeutral.Visible = false;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new Point(565, 262);
            this.label19.Name = "label19";
            this.label19.Size = new Size(14, 17);
            this.label19.TabIndex = 162;
            this.label19.Text = "s";
            // 
            // nudOpenCurrent
            // 
            this.nudOpenCurrent.Location = new Point(400, 260);
            this.nudOpenCurrent.Margin = new Padding(3, 4, 3, 4);
            this.nudOpenCurrent.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.nudOpenCurrent.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudOpenCurrent.Name = "nudOpenCurrent";
            this.nudOpenCurrent.Size = new Size(159, 23);
            this.nudOpenCurrent.TabIndex = 161;
            this.nudOpenCurrent.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cbOpenCurrent
            // 
            this.cbOpenCurrent.AutoSize = true;
            this.cbOpenCurrent.Location = new Point(85, 261);
            this.cbOpenCurrent.Margin = new Padding(3, 4, 3, 4);
            this.cbOpenCurrent.Name = "cbOpenCurrent";
            this.cbOpenCurrent.Size = new Size(75, 21);
            this.cbOpenCurrent.TabIndex = 160;
            this.cbOpenCurrent.Text = "失流判断";
            this.cbOpenCurrent.UseVisualStyleBackColor = true;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new Point(1094, 603);
            this.label20.Name = "label20";
            this.label20.Size = new Size(27, 17);
            this.label20.TabIndex = 159;
            this.label20.Text = "kW";
            this.label20.Visible = false;
            // 
            // numOverLoadValue
            // 
            this.numOverLoadValue.DecimalPlaces = 3;
            this.numOverLoadValue.Location = new Point(929, 597);
            this.numOverLoadValue.Margin = new Padding(3, 4, 3, 4);
            this.numOverLoadValue.Maximum = new decimal(new int[] { 828, 0, 0, 65536 });
            this.numOverLoadValue.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverLoadValue.Name = "numOverLoadValue";
            this.numOverLoadValue.Size = new Size(159, 23);
            this.numOverLoadValue.TabIndex = 158;
            this.numOverLoadValue.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverLoadValue.Visible = false;
            // 
            // ckOverLoadValue
            // 
            this.ckOverLoadValue.AutoSize = true;
            this.ckOverLoadValue.Location = new Point(636, 600);
            this.ckOverLoadValue.Margin = new Padding(3, 4, 3, 4);
            this.ckOverLoadValue.Name = "ckOverLoadValue";
            this.ckOverLoadValue.Size = new Size(106, 21);
            this.ckOverLoadValue.TabIndex = 157;
            this.ckOverLoadValue.Text = "过载判断阀值1";
            this.ckOverLoadValue.UseVisualStyleBackColor = true;
            this.ckOverLoadValue.Visible = false;
            // 
            // numCutPhaseValue
            // 
            this.numCutPhaseValue.DecimalPlaces = 2;
            this.numCutPhaseValue.Location = new Point(951, 249);
            this.numCutPhaseValue.Margin = new Padding(3, 4, 3, 4);
            this.numCutPhaseValue.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numCutPhaseValue.Name = "numCutPhaseValue";
            this.numCutPhaseValue.Size = new Size(159, 23);
            this.numCutPhaseValue.TabIndex = 115;
            this.numCutPhaseValue.Visible = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(1116, 251);
            this.label16.Name = "label16";
            this.label16.Size = new Size(16, 17);
            this.label16.TabIndex = 114;
            this.label16.Text = "V";
            this.label16.Visible = false;
            // 
            // ckCutPhaseValue
            // 
            this.ckCutPhaseValue.AutoSize = true;
            this.ckCutPhaseValue.Location = new Point(636, 250);
            this.ckCutPhaseValue.Margin = new Padding(3, 4, 3, 4);
            this.ckCutPhaseValue.Name = "ckCutPhaseValue";
            this.ckCutPhaseValue.Size = new Size(99, 21);
            this.ckCutPhaseValue.TabIndex = 113;
            this.ckCutPhaseValue.Text = "断相判断阀值";
            this.ckCutPhaseValue.UseVisualStyleBackColor = true;
            this.ckCutPhaseValue.Visible = false;
            // 
            // numOverVoltageValue2
            // 
            this.numOverVoltageValue2.DecimalPlaces = 2;
            this.numOverVoltageValue2.Location = new Point(930, 533);
            this.numOverVoltageValue2.Margin = new Padding(3, 4, 3, 4);
            this.numOverVoltageValue2.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numOverVoltageValue2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverVoltageValue2.Name = "numOverVoltageValue2";
            this.numOverVoltageValue2.Size = new Size(159, 23);
            this.numOverVoltageValue2.TabIndex = 112;
            this.numOverVoltageValue2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverVoltageValue2.Visible = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(1095, 535);
            this.label15.Name = "label15";
            this.label15.Size = new Size(16, 17);
            this.label15.TabIndex = 111;
            this.label15.Text = "V";
            this.label15.Visible = false;
            // 
            // ckOverVoltageValue2
            // 
            this.ckOverVoltageValue2.AutoSize = true;
            this.ckOverVoltageValue2.Location = new Point(636, 534);
            this.ckOverVoltageValue2.Margin = new Padding(3, 4, 3, 4);
            this.ckOverVoltageValue2.Name = "ckOverVoltageValue2";
            this.ckOverVoltageValue2.Size = new Size(106, 21);
            this.ckOverVoltageValue2.TabIndex = 110;
            this.ckOverVoltageValue2.Text = "过压判断阀值2";
            this.ckOverVoltageValue2.UseVisualStyleBackColor = true;
            this.ckOverVoltageValue2.Visible = false;
            // 
            // numLowVoltageValue2
            // 
            this.numLowVoltageValue2.DecimalPlaces = 2;
            this.numLowVoltageValue2.Location = new Point(930, 562);
            this.numLowVoltageValue2.Margin = new Padding(3, 4, 3, 4);
            this.numLowVoltageValue2.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numLowVoltageValue2.Name = "numLowVoltageValue2";
            this.numLowVoltageValue2.Size = new Size(159, 23);
            this.numLowVoltageValue2.TabIndex = 109;
            this.numLowVoltageValue2.Visible = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(1095, 564);
            this.label14.Name = "label14";
            this.label14.Size = new Size(16, 17);
            this.label14.TabIndex = 108;
            this.label14.Text = "V";
            this.label14.Visible = false;
            // 
            // ckLowVoltageValue2
            // 
            this.ckLowVoltageValue2.AutoSize = true;
            this.ckLowVoltageValue2.Location = new Point(636, 563);
            this.ckLowVoltageValue2.Margin = new Padding(3, 4, 3, 4);
            this.ckLowVoltageValue2.Name = "ckLowVoltageValue2";
            this.ckLowVoltageValue2.Size = new Size(106, 21);
            this.ckLowVoltageValue2.TabIndex = 107;
            this.ckLowVoltageValue2.Text = "失压判断阀值2";
            this.ckLowVoltageValue2.UseVisualStyleBackColor = true;
            this.ckLowVoltageValue2.Visible = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(1094, 741);
            this.label12.Name = "label12";
            this.label12.Size = new Size(14, 17);
            this.label12.TabIndex = 106;
            this.label12.Text = "s";
            this.label12.Visible = false;
            // 
            // numLostPowerDelay
            // 
            this.numLostPowerDelay.Location = new Point(929, 734);
            this.numLostPowerDelay.Margin = new Padding(3, 4, 3, 4);
            this.numLostPowerDelay.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numLostPowerDelay.Name = "numLostPowerDelay";
            this.numLostPowerDelay.Size = new Size(159, 23);
            this.numLostPowerDelay.TabIndex = 105;
            this.numLostPowerDelay.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(1116, 317);
            this.label13.Name = "label13";
            this.label13.Size = new Size(14, 17);
            this.label13.TabIndex = 104;
            this.label13.Text = "s";
            this.label13.Visible = false;
            // 
            // numFJXTime
            // 
            this.numFJXTime.Location = new Point(951, 315);
            this.numFJXTime.Margin = new Padding(3, 4, 3, 4);
            this.numFJXTime.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numFJXTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numFJXTime.Name = "numFJXTime";
            this.numFJXTime.Size = new Size(159, 23);
            this.numFJXTime.TabIndex = 103;
            this.numFJXTime.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numFJXTime.Visible = false;
            // 
            // numGridQuityValue
            // 
            this.numGridQuityValue.DecimalPlaces = 2;
            this.numGridQuityValue.Location = new Point(929, 772);
            this.numGridQuityValue.Margin = new Padding(3, 4, 3, 4);
            this.numGridQuityValue.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numGridQuityValue.Name = "numGridQuityValue";
            this.numGridQuityValue.Size = new Size(159, 23);
            this.numGridQuityValue.TabIndex = 102;
            this.numGridQuityValue.Visible = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(1094, 780);
            this.label11.Name = "label11";
            this.label11.Size = new Size(16, 17);
            this.label11.TabIndex = 101;
            this.label11.Text = "V";
            this.label11.Visible = false;
            // 
            // numLostCurrentValue
            // 
            this.numLostCurrentValue.DecimalPlaces = 2;
            this.numLostCurrentValue.Location = new Point(929, 485);
            this.numLostCurrentValue.Margin = new Padding(3, 4, 3, 4);
            this.numLostCurrentValue.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numLostCurrentValue.Name = "numLostCurrentValue";
            this.numLostCurrentValue.Size = new Size(159, 23);
            this.numLostCurrentValue.TabIndex = 100;
            this.numLostCurrentValue.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(1094, 487);
            this.label10.Name = "label10";
            this.label10.Size = new Size(16, 17);
            this.label10.TabIndex = 99;
            this.label10.Text = "A";
            this.label10.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(1114, 408);
            this.label9.Name = "label9";
            this.label9.Size = new Size(14, 17);
            this.label9.TabIndex = 98;
            this.label9.Text = "s";
            this.label9.Visible = false;
            // 
            // numVoltageBPHDelay
            // 
            this.numVoltageBPHDelay.Location = new Point(949, 406);
            this.numVoltageBPHDelay.Margin = new Padding(3, 4, 3, 4);
            this.numVoltageBPHDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numVoltageBPHDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numVoltageBPHDelay.Name = "numVoltageBPHDelay";
            this.numVoltageBPHDelay.Size = new Size(159, 23);
            this.numVoltageBPHDelay.TabIndex = 97;
            this.numVoltageBPHDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numVoltageBPHDelay.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(1114, 377);
            this.label8.Name = "label8";
            this.label8.Size = new Size(14, 17);
            this.label8.TabIndex = 96;
            this.label8.Text = "s";
            this.label8.Visible = false;
            // 
            // numCurrentBPHDelay
            // 
            this.numCurrentBPHDelay.Location = new Point(949, 375);
            this.numCurrentBPHDelay.Margin = new Padding(3, 4, 3, 4);
            this.numCurrentBPHDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numCurrentBPHDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentBPHDelay.Name = "numCurrentBPHDelay";
            this.numCurrentBPHDelay.Size = new Size(159, 23);
            this.numCurrentBPHDelay.TabIndex = 95;
            this.numCurrentBPHDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentBPHDelay.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(565, 297);
            this.label3.Name = "label3";
            this.label3.Size = new Size(14, 17);
            this.label3.TabIndex = 94;
            this.label3.Text = "s";
            // 
            // numCurrentFXDelay
            // 
            this.numCurrentFXDelay.Location = new Point(400, 295);
            this.numCurrentFXDelay.Margin = new Padding(3, 4, 3, 4);
            this.numCurrentFXDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numCurrentFXDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentFXDelay.Name = "numCurrentFXDelay";
            this.numCurrentFXDelay.Size = new Size(159, 23);
            this.numCurrentFXDelay.TabIndex = 93;
            this.numCurrentFXDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(1116, 349);
            this.label2.Name = "label2";
            this.label2.Size = new Size(14, 17);
            this.label2.TabIndex = 92;
            this.label2.Text = "s";
            this.label2.Visible = false;
            // 
            // numNXXDelay
            // 
            this.numNXXDelay.Location = new Point(951, 347);
            this.numNXXDelay.Margin = new Padding(3, 4, 3, 4);
            this.numNXXDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numNXXDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numNXXDelay.Name = "numNXXDelay";
            this.numNXXDelay.Size = new Size(159, 23);
            this.numNXXDelay.TabIndex = 91;
            this.numNXXDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numNXXDelay.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(1116, 282);
            this.label7.Name = "label7";
            this.label7.Size = new Size(14, 17);
            this.label7.TabIndex = 90;
            this.label7.Text = "s";
            this.label7.Visible = false;
            // 
            // numCutPhaseDelay
            // 
            this.numCutPhaseDelay.Location = new Point(951, 280);
            this.numCutPhaseDelay.Margin = new Padding(3, 4, 3, 4);
            this.numCutPhaseDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numCutPhaseDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCutPhaseDelay.Name = "numCutPhaseDelay";
            this.numCutPhaseDelay.Size = new Size(159, 23);
            this.numCutPhaseDelay.TabIndex = 89;
            this.numCutPhaseDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCutPhaseDelay.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(565, 169);
            this.label6.Name = "label6";
            this.label6.Size = new Size(14, 17);
            this.label6.TabIndex = 88;
            this.label6.Text = "s";
            // 
            // numOverVoltageTime
            // 
            this.numOverVoltageTime.Location = new Point(400, 167);
            this.numOverVoltageTime.Margin = new Padding(3, 4, 3, 4);
            this.numOverVoltageTime.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numOverVoltageTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverVoltageTime.Name = "numOverVoltageTime";
            this.numOverVoltageTime.Size = new Size(159, 23);
            this.numOverVoltageTime.TabIndex = 87;
            this.numOverVoltageTime.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numOverVoltageValue1
            // 
            this.numOverVoltageValue1.DecimalPlaces = 2;
            this.numOverVoltageValue1.Location = new Point(400, 136);
            this.numOverVoltageValue1.Margin = new Padding(3, 4, 3, 4);
            this.numOverVoltageValue1.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numOverVoltageValue1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverVoltageValue1.Name = "numOverVoltageValue1";
            this.numOverVoltageValue1.Size = new Size(159, 23);
            this.numOverVoltageValue1.TabIndex = 86;
            this.numOverVoltageValue1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(565, 138);
            this.label5.Name = "label5";
            this.label5.Size = new Size(16, 17);
            this.label5.TabIndex = 85;
            this.label5.Text = "V";
            // 
            // numLowVoltageValue1
            // 
            this.numLowVoltageValue1.DecimalPlaces = 2;
            this.numLowVoltageValue1.Location = new Point(400, 47);
            this.numLowVoltageValue1.Margin = new Padding(3, 4, 3, 4);
            this.numLowVoltageValue1.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numLowVoltageValue1.Name = "numLowVoltageValue1";
            this.numLowVoltageValue1.Size = new Size(159, 23);
            this.numLowVoltageValue1.TabIndex = 84;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(565, 49);
            this.label4.Name = "label4";
            this.label4.Size = new Size(16, 17);
            this.label4.TabIndex = 83;
            this.label4.Text = "V";
            // 
            // ckLostPowerDelay
            // 
            this.ckLostPowerDelay.AutoSize = true;
            this.ckLostPowerDelay.Location = new Point(636, 736);
            this.ckLostPowerDelay.Margin = new Padding(3, 4, 3, 4);
            this.ckLostPowerDelay.Name = "ckLostPowerDelay";
            this.ckLostPowerDelay.Size = new Size(135, 21);
            this.ckLostPowerDelay.TabIndex = 82;
            this.ckLostPowerDelay.Text = "电网长掉电判断延迟";
            this.ckLostPowerDelay.UseVisualStyleBackColor = true;
            this.ckLostPowerDelay.Visible = false;
            // 
            // ckFJXTime
            // 
            this.ckFJXTime.AutoSize = true;
            this.ckFJXTime.Location = new Point(636, 316);
            this.ckFJXTime.Margin = new Padding(3, 4, 3, 4);
            this.ckFJXTime.Name = "ckFJXTime";
            this.ckFJXTime.Size = new Size(111, 21);
            this.ckFJXTime.TabIndex = 81;
            this.ckFJXTime.Text = "反极性判断时间";
            this.ckFJXTime.UseVisualStyleBackColor = true;
            this.ckFJXTime.Visible = false;
            // 
            // ckGridQuityValue
            // 
            this.ckGridQuityValue.AutoSize = true;
            this.ckGridQuityValue.Location = new Point(636, 774);
            this.ckGridQuityValue.Margin = new Padding(3, 4, 3, 4);
            this.ckGridQuityValue.Name = "ckGridQuityValue";
            this.ckGridQuityValue.Size = new Size(123, 21);
            this.ckGridQuityValue.TabIndex = 80;
            this.ckGridQuityValue.Text = "电网质量判断阀值";
            this.ckGridQuityValue.UseVisualStyleBackColor = true;
            this.ckGridQuityValue.Visible = false;
            // 
            // ckLostCurrentValue
            // 
            this.ckLostCurrentValue.AutoSize = true;
            this.ckLostCurrentValue.Location = new Point(636, 486);
            this.ckLostCurrentValue.Margin = new Padding(3, 4, 3, 4);
            this.ckLostCurrentValue.Name = "ckLostCurrentValue";
            this.ckLostCurrentValue.Size = new Size(99, 21);
            this.ckLostCurrentValue.TabIndex = 14;
            this.ckLostCurrentValue.Text = "失流判断阀值";
            this.ckLostCurrentValue.UseVisualStyleBackColor = true;
            this.ckLostCurrentValue.Visible = false;
            // 
            // ckVoltageBPHDelay
            // 
            this.ckVoltageBPHDelay.AutoSize = true;
            this.ckVoltageBPHDelay.Location = new Point(634, 407);
            this.ckVoltageBPHDelay.Margin = new Padding(3, 4, 3, 4);
            this.ckVoltageBPHDelay.Name = "ckVoltageBPHDelay";
            this.ckVoltageBPHDelay.Size = new Size(135, 21);
            this.ckVoltageBPHDelay.TabIndex = 13;
            this.ckVoltageBPHDelay.Text = "电压不平衡判断时间";
            this.ckVoltageBPHDelay.UseVisualStyleBackColor = true;
            this.ckVoltageBPHDelay.Visible = false;
            // 
            // ckCurrentBPHDelay
            // 
            this.ckCurrentBPHDelay.AutoSize = true;
            this.ckCurrentBPHDelay.Location = new Point(634, 376);
            this.ckCurrentBPHDelay.Margin = new Padding(3, 4, 3, 4);
            this.ckCurrentBPHDelay.Name = "ckCurrentBPHDelay";
            this.ckCurrentBPHDelay.Size = new Size(135, 21);
            this.ckCurrentBPHDelay.TabIndex = 12;
            this.ckCurrentBPHDelay.Text = "电流不平衡判断时间";
            this.ckCurrentBPHDelay.UseVisualStyleBackColor = true;
            this.ckCurrentBPHDelay.Visible = false;
            // 
            // ckCurrentFXDelay
            // 
            this.ckCurrentFXDelay.AutoSize = true;
            this.ckCurrentFXDelay.Location = new Point(85, 296);
            this.ckCurrentFXDelay.Margin = new Padding(3, 4, 3, 4);
            this.ckCurrentFXDelay.Name = "ckCurrentFXDelay";
            this.ckCurrentFXDelay.Size = new Size(123, 21);
            this.ckCurrentFXDelay.TabIndex = 11;
            this.ckCurrentFXDelay.Text = "电流反向判断时间";
            this.ckCurrentFXDelay.UseVisualStyleBackColor = true;
            // 
            // ckNXXDelay
            // 
            this.ckNXXDelay.AutoSize = true;
            this.ckNXXDelay.Location = new Point(636, 348);
            this.ckNXXDelay.Margin = new Padding(3, 4, 3, 4);
            this.ckNXXDelay.Name = "ckNXXDelay";
            this.ckNXXDelay.Size = new Size(111, 21);
            this.ckNXXDelay.TabIndex = 10;
            this.ckNXXDelay.Text = "逆相序判断时间";
            this.ckNXXDelay.UseVisualStyleBackColor = true;
            this.ckNXXDelay.Visible = false;
            // 
            // ckCutPhaseDelay
            // 
            this.ckCutPhaseDelay.AutoSize = true;
            this.ckCutPhaseDelay.Location = new Point(636, 281);
            this.ckCutPhaseDelay.Margin = new Padding(3, 4, 3, 4);
            this.ckCutPhaseDelay.Name = "ckCutPhaseDelay";
            this.ckCutPhaseDelay.Size = new Size(123, 21);
            this.ckCutPhaseDelay.TabIndex = 9;
            this.ckCutPhaseDelay.Text = "断相判断延时时间";
            this.ckCutPhaseDelay.UseVisualStyleBackColor = true;
            this.ckCutPhaseDelay.Visible = false;
            // 
            // ckOverVoltageTime
            // 
            this.ckOverVoltageTime.AutoSize = true;
            this.ckOverVoltageTime.Location = new Point(85, 168);
            this.ckOverVoltageTime.Margin = new Padding(3, 4, 3, 4);
            this.ckOverVoltageTime.Name = "ckOverVoltageTime";
            this.ckOverVoltageTime.Size = new Size(99, 21);
            this.ckOverVoltageTime.TabIndex = 7;
            this.ckOverVoltageTime.Text = "过压判断延迟";
            this.ckOverVoltageTime.UseVisualStyleBackColor = true;
            // 
            // ckOverVoltageValue1
            // 
            this.ckOverVoltageValue1.AutoSize = true;
            this.ckOverVoltageValue1.Location = new Point(85, 137);
            this.ckOverVoltageValue1.Margin = new Padding(3, 4, 3, 4);
            this.ckOverVoltageValue1.Name = "ckOverVoltageValue1";
            this.ckOverVoltageValue1.Size = new Size(99, 21);
            this.ckOverVoltageValue1.TabIndex = 5;
            this.ckOverVoltageValue1.Text = "过压判断阀值";
            this.ckOverVoltageValue1.UseVisualStyleBackColor = true;
            // 
            // ckLowVoltageTime
            // 
            this.ckLowVoltageTime.AutoSize = true;
            this.ckLowVoltageTime.Location = new Point(85, 79);
            this.ckLowVoltageTime.Margin = new Padding(3, 4, 3, 4);
            this.ckLowVoltageTime.Name = "ckLowVoltageTime";
            this.ckLowVoltageTime.Size = new Size(99, 21);
            this.ckLowVoltageTime.TabIndex = 3;
            this.ckLowVoltageTime.Text = "失压判断延迟";
            this.ckLowVoltageTime.UseVisualStyleBackColor = true;
            // 
            // ckLowVoltageValue1
            // 
            this.ckLowVoltageValue1.AutoSize = true;
            this.ckLowVoltageValue1.Location = new Point(85, 48);
            this.ckLowVoltageValue1.Margin = new Padding(3, 4, 3, 4);
            this.ckLowVoltageValue1.Name = "ckLowVoltageValue1";
            this.ckLowVoltageValue1.Size = new Size(99, 21);
            this.ckLowVoltageValue1.TabIndex = 1;
            this.ckLowVoltageValue1.Text = "失压判断阀值";
            this.ckLowVoltageValue1.UseVisualStyleBackColor = true;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new Font("Consolas", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = SystemColors.ActiveCaption;
            this.ckAll.Location = new Point(14, 4);
            this.ckAll.Margin = new Padding(3, 4, 3, 4);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new Size(87, 16);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "checkBox1";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new EventHandler(this.ckAll_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1165, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new Point(254, 7);
            this.btnExportCfg.Margin = new Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new Size(113, 37);
            this.btnExportCfg.TabIndex = 38;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new Point(134, 8);
            this.btnWriteMeter.Margin = new Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(594, 8);
            this.btnStop.Margin = new Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(113, 37);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(14, 8);
            this.btnReadMeter.Margin = new Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.DecimalPlaces = 2;
            this.numericUpDown1.Location = new Point(400, 329);
            this.numericUpDown1.Margin = new Padding(3, 4, 3, 4);
            this.numericUpDown1.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new Size(159, 23);
            this.numericUpDown1.TabIndex = 181;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new Point(565, 331);
            this.label26.Name = "label26";
            this.label26.Size = new Size(16, 17);
            this.label26.TabIndex = 180;
            this.label26.Text = "A";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new Point(565, 401);
            this.label27.Name = "label27";
            this.label27.Size = new Size(14, 17);
            this.label27.TabIndex = 179;
            this.label27.Text = "s";
            // 
            // numNeutralDelayEnd
            // 
            this.numNeutralDelayEnd.Location = new Point(400, 399);
            this.numNeutralDelayEnd.Margin = new Padding(3, 4, 3, 4);
            this.numNeutralDelayEnd.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numNeutralDelayEnd.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numNeutralDelayEnd.Name = "numNeutralDelayEnd";
            this.numNeutralDelayEnd.Size = new Size(159, 23);
            this.numNeutralDelayEnd.TabIndex = 178;
            this.numNeutralDelayEnd.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new Point(565, 366);
            this.label28.Name = "label28";
            this.label28.Size = new Size(14, 17);
            this.label28.TabIndex = 177;
            this.label28.Text = "s";
            // 
            // numNeutralDelaySart
            // 
            this.numNeutralDelaySart.Location = new Point(400, 364);
            this.numNeutralDelaySart.Margin = new Padding(3, 4, 3, 4);
            this.numNeutralDelaySart.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numNeutralDelaySart.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numNeutralDelaySart.Name = "numNeutralDelaySart";
            this.numNeutralDelaySart.Size = new Size(159, 23);
            this.numNeutralDelaySart.TabIndex = 176;
            this.numNeutralDelaySart.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ckReverseCurrentValue
            // 
            this.ckReverseCurrentValue.AutoSize = true;
            this.ckReverseCurrentValue.Location = new Point(85, 330);
            this.ckReverseCurrentValue.Margin = new Padding(3, 4, 3, 4);
            this.ckReverseCurrentValue.Name = "ckReverseCurrentValue";
            this.ckReverseCurrentValue.Size = new Size(123, 21);
            this.ckReverseCurrentValue.TabIndex = 175;
            this.ckReverseCurrentValue.Text = "电流反向判断阀值";
            this.ckReverseCurrentValue.UseVisualStyleBackColor = true;
            // 
            // ckNeutralDelayEnd
            // 
            this.ckNeutralDelayEnd.AutoSize = true;
            this.ckNeutralDelayEnd.Location = new Point(85, 400);
            this.ckNeutralDelayEnd.Margin = new Padding(3, 4, 3, 4);
            this.ckNeutralDelayEnd.Name = "ckNeutralDelayEnd";
            this.ckNeutralDelayEnd.Size = new Size(147, 21);
            this.ckNeutralDelayEnd.TabIndex = 174;
            this.ckNeutralDelayEnd.Text = "零线干扰结束判断延时";
            this.ckNeutralDelayEnd.UseVisualStyleBackColor = true;
            // 
            // ckNeutralDelayStart
            // 
            this.ckNeutralDelayStart.AutoSize = true;
            this.ckNeutralDelayStart.Location = new Point(85, 365);
            this.ckNeutralDelayStart.Margin = new Padding(3, 4, 3, 4);
            this.ckNeutralDelayStart.Name = "ckNeutralDelayStart";
            this.ckNeutralDelayStart.Size = new Size(147, 21);
            this.ckNeutralDelayStart.TabIndex = 173;
            this.ckNeutralDelayStart.Text = "零线干扰开始判断延时";
            this.ckNeutralDelayStart.UseVisualStyleBackColor = true;
            // 
            // EventParameter
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "EventParameter";
            this.Size = new Size(1165, 956);
            this.Load += new EventHandler(this.EventParameter_Load);
            ((ISupportInitialize)(this.numLowVoltageTime)).EndInit();
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((ISupportInitialize)(this.nudBypass)).EndInit();
            ((ISupportInitialize)(this.numOverLoadValue2)).EndInit();
            ((ISupportInitialize)(this.nudPowerOutage)).EndInit();
            ((ISupportInitialize)(this.nudMissNeutral)).EndInit();
            ((ISupportInitialize)(this.nudOpenCurrent)).EndInit();
            ((ISupportInitialize)(this.numOverLoadValue)).EndInit();
            ((ISupportInitialize)(this.numCutPhaseValue)).EndInit();
            ((ISupportInitialize)(this.numOverVoltageValue2)).EndInit();
            ((ISupportInitialize)(this.numLowVoltageValue2)).EndInit();
            ((ISupportInitialize)(this.numLostPowerDelay)).EndInit();
            ((ISupportInitialize)(this.numFJXTime)).EndInit();
            ((ISupportInitialize)(this.numGridQuityValue)).EndInit();
            ((ISupportInitialize)(this.numLostCurrentValue)).EndInit();
            ((ISupportInitialize)(this.numVoltageBPHDelay)).EndInit();
            ((ISupportInitialize)(this.numCurrentBPHDelay)).EndInit();
            ((ISupportInitialize)(this.numCurrentFXDelay)).EndInit();
            ((ISupportInitialize)(this.numNXXDelay)).EndInit();
            ((ISupportInitialize)(this.numCutPhaseDelay)).EndInit();
            ((ISupportInitialize)(this.numOverVoltageTime)).EndInit();
            ((ISupportInitialize)(this.numOverVoltageValue1)).EndInit();
            ((ISupportInitialize)(this.numLowVoltageValue1)).EndInit();
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((ISupportInitialize)(this.numNeutralDelayEnd)).EndInit();
            ((ISupportInitialize)(this.numNeutralDelaySart)).EndInit();
            this.ResumeLayout(false);

        }
    }

}
