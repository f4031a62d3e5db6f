/*
 * Reads and writes up to 15 meter event thresholds and delays, each tied to a fixed command ID,
 * over one DLMS session per button press. Both buttons load port, address and timing settings from
 * sys.cfg, configure a Protocol, handshake, then walk item indexes 0 to 14 in the same order,
 * acting only on ticked items. Per item, the Command_DLMS row for the ID supplies OBIS, class and
 * attribute, which are joined into the meter command string, plus a scaler or a data type. Reading
 * scales the reply into the matching numeric box, and writing scales the box value into text for
 * PackDlmsFormatData. The stop flag, reset on each press, is checked between items, and a finally
 * block resets the meter and closes the port.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Database;
using PRIRALIO.Utils;

namespace PRIRALIO.CN8N403
{
    /// <summary>
    /// Settings page for meter event limits. Each checked item is read from or written to the meter
    /// over one serial session, and each step is logged to the main window.
    /// </summary>
    public class EventParameter : UserControl
    {
        /// <summary>
        /// Receives every log line. It is typed as Form, so each WriteLogInRichedit call casts it
        /// back to Main_CN8N403.
        /// </summary>
        private Form main;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnReadMeter;
        /// <summary>
        /// Range 1 to 82.8 with three decimals, starting at 69. It has the largest scale factor of
        /// any item in both loops.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numOverLoadValue;
        private System.Windows.Forms.CheckBox ckOverLoadValue;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        /// <summary>
        /// Whole numbers 1 to 900, starting at 30. The write casts the value to int before turning
        /// it into text.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numOverLoadTime;
        private System.Windows.Forms.CheckBox ckOverLoadTime;
        private System.Windows.Forms.Label label17;
        /// <summary>
        /// Same 1 to 900 range and starting value of 30 as numOverLoadTime.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numOverLoadTime2;
        private System.Windows.Forms.CheckBox ckOverLoadTime2;
        private System.Windows.Forms.TextBox txtOverLoadExValue;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.CheckBox ckOverLoadExValue;
        /// <summary>
        /// Range 1 to 600 with two decimals, starting at 253, so the ×100 write sends at most
        /// 60000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numOverVoltageValue;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.CheckBox ckOverVoltageValue;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Only 1 to 60, unlike the 1 to 900 of the other delay boxes. A meter reading of 120 is
        /// therefore shown as 60 after clamping.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numOverVoltageTime;
        private System.Windows.Forms.CheckBox ckOverVoltageTime;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox ckLowVoltageValue1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox ckLowVoltageTime;
        /// <summary>
        /// Range 1 to 900, starting at 30.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numCurrentFXDelay;
        /// <summary>
        /// Range 1 to 900, starting at 30. The write sends its value as text with no scaling.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numLowVoltageTime;
        private System.Windows.Forms.CheckBox ckCurrentFXDelay;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudBypass;
        /// <summary>
        /// No Minimum is set, so the range is 0 to 600 with two decimals, starting at 207. A zero
        /// read from the meter is shown as is.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numLowVoltageValue1;
        private System.Windows.Forms.CheckBox cbBtnBypass;
        /// <summary>
        /// Range 0 to 600 with two decimals. The designer creates it hidden, like the other
        /// controls in panel3.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numLostCurrentValue;
        private System.Windows.Forms.CheckBox ckLostCurrentValue;
        private System.Windows.Forms.CheckBox ckLostPowerDelay;
        private System.Windows.Forms.CheckBox ckGridQuityValue;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel6;
        /// <summary>
        /// Holds 13 item checkboxes, three of them created hidden, so the all box ticks ten of
        /// them.
        /// </summary>
        private System.Windows.Forms.Panel pnCheck;
        private System.Windows.Forms.CheckBox cbComOpen;
        private System.Windows.Forms.Label label26;
        /// <summary>
        /// Range 1 to 255, starting at 1. The write sends it as an int.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudMissNeutral;
        private System.Windows.Forms.NumericUpDown numCutPhaseDelay;
        private System.Windows.Forms.CheckBox ckCutPhaseValue;
        /// <summary>
        /// Range 0 to 600 with two decimals, starting at 115.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numCutPhaseValue;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.CheckBox ckCutPhaseDelay;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox cbOverLoadOpen;
        private System.Windows.Forms.CheckBox cbOverCurrentDelay;
        private System.Windows.Forms.CheckBox cbOverCurrentValue;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Range 1 to 255, starting at 1. The write sends Value.ToString() with no cast.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numOverLoadOpen;
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// Range 1 to 255, starting at 1. The designer creates it hidden.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudOverCurrentDelay;
        /// <summary>
        /// Range 0 to 80 with two decimals, starting at 70, so the ×100 write sends at most 8000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numOverCurrentValue;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// Supplies every caption and the handshake error text. The item captions it sets are also
        /// the labels written to the log.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Used only by the write, to pack each value by its DataType. The read parses replies
        /// through a local FormatData.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows a dialog only when the handshake fails. Failures on single items go to the log
        /// alone.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// 是否需要停止标志
        /// </summary>
        private bool stop = false;

        /// <summary>
        /// Both loops query Command_DLMS through this once for each ticked item.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Set in Load from the Config section of sys.cfg. The empty default counts as a meter kind
        /// without PLC.
        /// </summary>
        private string MeterKind = string.Empty;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only a Main_CN8N403 can be passed in, so every cast of main back to Main_CN8N403 in this
        /// class succeeds. canread and canwrite only enable or disable the two buttons.
        /// </summary>
        public EventParameter(Main_CN8N403 m, bool canread, bool canwrite)
        {
            // Must run first, because it creates the buttons whose Enabled flags are set next.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;

            
        }

        /// <summary>
        /// Copies the state of the all box only to visible checkboxes. Hidden items keep their own
        /// state and are still handled by read and write if checked.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in pnCheck.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
            // panel3's boxes are touched only while the panel is shown. See EventParameter_Load.
            if (panel3.Visible)
            {
                foreach (Control c in panel3.Controls)
                {
                    CheckBox ck = c as CheckBox;
                    if (ck != null && ck.Visible)
                        ck.Checked = ckAll.Checked;
                }
            }
        }


        /// <summary>
        /// 根据当前界面语言显示
        /// </summary>
        private void GetLocalLanguage()
        {
            // The title and the all box use the same language key, so they always show the same
            // text.
            this.Text = lang.GetLanguage("EventParameter");
            ckAll.Text = lang.GetLanguage("EventParameter");

            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            // These captions are also the prefixes the read and write loops log for each item, so
            // changing a key changes the log text too.
            ckLowVoltageValue1.Text = lang.GetLanguage("DlmsCmd501002");
            ckLowVoltageTime.Text = lang.GetLanguage("DlmsCmd501003");
            cbBtnBypass.Text = lang.GetLanguage("DlmsCmd501040"); //旁路时间

            ckCurrentFXDelay.Text = lang.GetLanguage("DlmsCmd501013");       //电流反向判断时间
            ckOverVoltageTime.Text = lang.GetLanguage("DlmsCmd501001"); //过压判断延迟
            ckCutPhaseDelay.Text = lang.GetLanguage("DlmsCmd501011");        //断相判断延时时间
            ckLostCurrentValue.Text = lang.GetLanguage("DlmsCmd501016");     //失流阀值判断阀值
            ckGridQuityValue.Text = lang.GetLanguage("DlmsCmd501017");       //电网质量判断阀值
            ckLostPowerDelay.Text = lang.GetLanguage("DlmsCmd501019");       //电网长时间掉电时间
            ckOverVoltageValue.Text = lang.GetLanguage("SwellThreshold");
            ckCutPhaseValue.Text = lang.GetLanguage("DlmsCmd501022");        //断相判断阀值
            ckOverLoadValue.Text = lang.GetLanguage("DlmsCmd511010");        //过载判断阀值
            ckOverLoadTime.Text = lang.GetLanguage("DlmsCmd511011");         //过载进入判断时间
            ckOverLoadTime2.Text = lang.GetLanguage("DlmsCmd511012");        //过载恢复判断时间
            // Marked read-only in its text; neither the read loop nor the write loop handles this
            // item.
            ckOverLoadExValue.Text = lang.GetLanguage("DlmsCmd511013") + "(" + lang.GetLanguage("ReadOnly") + ")";
            cbOverCurrentDelay.Text = lang.GetLanguage("DlmsCmd501024");//电流超限判断时间
            cbOverCurrentValue.Text = lang.GetLanguage("DlmsCmd501023");//电流超限判断阀值  (电流超限判断阀值为 XXXX A)
            cbOverLoadOpen.Text = lang.GetLanguage("DlmsCmd500095");//过载拉闸持续时间
            cbComOpen.Text = lang.GetLanguage("DlmsCmd500096");//缺零线判断延时  Z,Z=1-255 条件数据:1：表示1秒
        }

        /// <summary>
        /// Reads each ticked item from the meter in index order 0 to 14 and shows it in its box.
        /// Settings come from sys.cfg, and then one Protocol session handshakes. For each item the
        /// Command_DLMS row gives the meter command, class 3 and 4 values get their scaler first,
        /// and the reply is scaled and clamped into the box. A failed item is logged and skipped,
        /// and the remaining items still run.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string comPort = ini.ReadStrValue("COM", "COM", "COM1");
            // A setting that is not a number throws here, before the port is opened or the cursor
            // changed.
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            // Sleep and wait times are passed to the protocol unchanged, defaulting to 200 and
            // 1500.
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // stop is reset on every press, so a stop left over from an earlier run does not
            // cancel this one.
            stop = false;
            // One Protocol object serves the whole session. Each item below reuses it by changing
            // MeterCmd.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS) ;
            // Convert.ToBoolean accepts only "True" or "False" in any letter case. Any other text
            // throws.
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            // PriAddr defaults to 17, while MeterAddr defaults to empty, which the padding below
            // turns into 00.
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");

            // Port and addresses are set before the try, and ShakingHand inside the try is the
            // first call that talks to the meter.
            protocol.SetCom(comPort, baudRate);
            // Both addresses are padded to at least two digits, e.g. "1" becomes "01". The default
            // "17" is left unchanged.
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = pwd;
            // No HLS key is set; only Password is passed to the meter.
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepTime;
            protocol.WaittingTime = waitTime;

            string err = "";
            // Parses the scaler and value replies in this method.
            FormatData F = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Keeping the button disabled stops a second click, delivered through DoEvents
                // inside the loop, from starting another session.
                btnReadMeter.Enabled = false;


                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, "\r"+lang.GetLanguage("ShakeHand") + "......");
                // On failure err is used as a language key for the dialog text. The return still
                // passes through finally, so the port is closed.
                if (!protocol.ShakingHand(ref err))
                {
                    ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }
                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                // Each item reuses sql for the SQL text, then the OBIS text and hex, then the
                // meter's reply, so the order of the steps below matters.
                string sql = string.Empty;
                string meterCmd = string.Empty;

                //按命令号来读电表数据
                for (int i = 0; i < 15; i++)
                {
                    // Processes pending UI messages between items. stop is checked only here, so
                    // an item already under way always finishes.
                    Application.DoEvents();
                    // Returning here still runs finally, so the meter is reset and the port
                    // closed.
                    if (stop)
                        return;

                    // Every index 0 to 14 either sets cmdID or skips the item, so the query never
                    // runs with 0.
                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckLowVoltageValue1.Checked) continue;
                            cmdID = 501002;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            break;
                        case 1:
                            if (!ckLowVoltageTime.Checked) continue;
                            cmdID = 501003;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            break;
                        case 2:
                            if (!ckOverVoltageValue.Checked) continue;
                            cmdID = 501000;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue.Text + "......");
                            break;
                        case 3:  //过压判断延迟
                            if (!ckOverVoltageTime.Checked) continue;
                            cmdID = 501001;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");

                            break;
                        case 4:
                            if (!ckCurrentFXDelay.Checked) continue;
                            cmdID = 501013;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            break;
                        case 5:
                            if (!ckLostCurrentValue.Checked) continue;
                            cmdID = 501017;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckLostCurrentValue.Text + "......");
                            break;
                        case 6:  //过载的合集
                            if (!ckOverLoadValue.Checked) continue;
                            cmdID = 511010;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");

                            break;
                        case 7:
                            if (!ckOverLoadTime.Checked) continue;
                            cmdID = 511011;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckOverLoadTime.Text + "......");
                            break;
                        case 8:
                            if (!ckOverLoadTime2.Checked) continue;
                            cmdID = 511012;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckOverLoadTime2.Text + "......");
                            break;
                        case 9:
                            if (!cbOverCurrentValue.Checked) continue;
                            cmdID = 501023;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            break;
                        case 10:
                            if (!cbOverCurrentDelay.Checked) continue;
                            cmdID = 501024;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            break;
                        case 11:
                            if (!cbOverLoadOpen.Checked) continue;
                            cmdID = 500095;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            break;
                        case 12:
                            if (!cbComOpen.Checked) continue;
                            cmdID = 500096;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            break;
                        case 13:  //断相的合集
                            if (!ckCutPhaseDelay.Checked) continue;
                            cmdID = 501011;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckCutPhaseDelay.Text + "......");
                            break;
                        case 14:
                            if (!ckCutPhaseValue.Checked) continue;
                            cmdID = 501022;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            break;
                    }
                    // cmdID is an int from the switch and goes into the query text directly, e.g.
                    // CmdID=501002.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdID);
                    // One query per ticked item, so reading all ten visible items makes ten
                    // queries.
                    DataTable dt = database.GetTable(sql);
                    // An ID with no row in Command_DLMS is skipped without a success or failure
                    // entry, so the log line stays open after its "......".
                    if (dt.Rows.Count == 0) continue;

                    string unit = "";
                    int scaler = 0;
                    sql = dt.Rows[0]["Obis"].ToString();
                    // Equals cmdID, since the query selects on it. It is passed to the value
                    // formatter below.
                    int commandID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    // Each dotted OBIS part becomes two hex digits, e.g. "1.0.12.31.0.255" gives
                    // "01000C1F00FF". A part above 255 or one that is not a number throws here and
                    // ends the session through finally.
                    string[] obisParts = sql.Split('.');
                    sql = "";
                    for (int j = 0; j < obisParts.Length; j++)
                        sql += Convert.ToByte(obisParts[j]).ToString("X2");
                    // The command string is ClassID, then the OBIS hex, then Attribute, e.g.
                    // "0003" + "01000C1F00FF" + "0200".
                    meterCmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // The scaler column may be replaced below by the scaler read from the meter.
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());

                    // DataUnits is replaced by the meter's unit only in the scaler branch below.
                    unit = dt.Rows[0]["DataUnits"].ToString();
                    // Compared as stored text, so a ClassID of "3" instead of "0003" skips the
                    // scaler read and keeps the database scaler.
                    string ClassID = dt.Rows[0]["ClassID"].ToString();

                    // Class 3 and 4 objects read at attribute 0200 get their scaling from
                    // attribute 0300 (scaler_unit in DLMS/COSEM). That reply is parsed as
                    // "scaler,unitcode", and the scaler replaces the value from the database. If
                    // this extra read fails, the item is skipped before its value is read.
                    if ((ClassID == "0003" || ClassID == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // Built while sql still holds the OBIS hex, before the Read below
                        // overwrites sql with the reply. For example "0003" + "01000C1F00FF" +
                        // "0300".
                        string tcmd = dt.Rows[0]["ClassID"].ToString() + sql + "0300";
                        protocol.MeterCmd = tcmd;
                        sql = protocol.Read();

                        // A failed scaler read is logged in red and ends the item here, so its box
                        // keeps its old value.
                        if (sql == "" || sql == null)
                        {
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        sql=F.GetDetailData_DLMS(sql);

                        string[] tattr = sql.Split(',');
                        // A parsed reply of "-2,27" gives scaler -2 and unit code 27. A reply with
                        // no comma throws on tattr[1] and ends the session through finally.
                        scaler = Convert.ToInt16(tattr[0]); //刻度
                        unit = F.GetDlmsUnit(Convert.ToByte(tattr[1])); //单位

                    }


                    // MeterCmd is set back to the stored attribute, because the scaler read above
                    // left it at 0300.
                    protocol.MeterCmd = meterCmd;
                    // sql now becomes the raw value reply, which GetDetailDataWithScalerAndUnit
                    // parses with the scaler chosen above.
                    sql = protocol.Read();

                    if (sql == "" || sql == null)
                    {
                        ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        // A failed read leaves the box unchanged and moves on to the next item.
                        continue;
                    }
                    else
                        ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // The reply is converted once here. A reply that is not a number throws and
                    // ends the session through finally.
                    decimal value = Convert.ToDecimal(F.GetDetailDataWithScalerAndUnit(commandID, sql, scaler, ""));

                    // The indexes here must stay in step with the first switch. A reading below a
                    // box's Minimum is raised to Minimum and one above its Maximum is lowered to
                    // Maximum, as the Value setter throws ArgumentOutOfRangeException outside
                    // Minimum..Maximum.
                    switch (i)
                    {
                        case 0:
                            // A value read from the meter overwrites anything typed into the box
                            // and not yet written.
                            numLowVoltageValue1.Value = ClampToRange(numLowVoltageValue1, value);
                            break;
                        case 1:
                            numLowVoltageTime.Value = ClampToRange(numLowVoltageTime, value);
                            break;
                        case 2:
                            numOverVoltageValue.Value = ClampToRange(numOverVoltageValue, value);
                            break;
                        case 3:
                            numOverVoltageTime.Value = ClampToRange(numOverVoltageTime, value);
                            break;
                        case 4:
                            numCurrentFXDelay.Value = ClampToRange(numCurrentFXDelay, value);
                            break;
                        case 5:
                            numLostCurrentValue.Value = ClampToRange(numLostCurrentValue, value);
                            break;
                        // A raw 900000 divides to 90, which is above the 82.8 maximum, so the box
                        // shows 82.8.
                        case 6://过载
                            // Only the overload limit is divided on read. It is the counterpart of
                            // the ×10000 on write, e.g. a raw 690000 shows as 69.000.
                            numOverLoadValue.Value = ClampToRange(numOverLoadValue, value / 10000.0M);
                            break;
                        case 7:
                            numOverLoadTime.Value = ClampToRange(numOverLoadTime, value);
                            break;
                        case 8:
                            numOverLoadTime2.Value = ClampToRange(numOverLoadTime2, value);
                            break;
                        case 9:
                            numOverCurrentValue.Value = ClampToRange(numOverCurrentValue, value);
                            break;
                        case 10:
                            nudOverCurrentDelay.Value = ClampToRange(nudOverCurrentDelay, value);
                            break;
                        case 11:
                            numOverLoadOpen.Value = ClampToRange(numOverLoadOpen, value);
                            break;
                        case 12:
                            // nudMissNeutral allows 1 to 255, so a meter value of 0 is shown as 1.
                            nudMissNeutral.Value = ClampToRange(nudMissNeutral, value);
                            break;
                        case 13:
                            numCutPhaseDelay.Value = ClampToRange(numCutPhaseDelay, value);
                            break;
                        case 14:
                            numCutPhaseValue.Value = ClampToRange(numCutPhaseValue, value);
                            break;
                    }
                }

            }
            finally
            {
                // Runs on every exit: handshake failure, stop, an exception or normal end. The
                // meter is reset before the port is closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                // Enabled again whatever canread said, since the click could only run while the
                // button was enabled.
                btnReadMeter.Enabled = true;
            }

        }

        /// <summary>
        /// Writes each ticked item in index order 0 to 14, using the same settings, handshake,
        /// lookup and cleanup steps as the read. For each item the switch turns the box value into
        /// decimal text, scaled by 1, 100 or 10000, and PackDlmsFormatData encodes it by the row's
        /// DataType. Unlike the read, no scaler is read from the meter, so the factors here are
        /// fixed in code.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string comPort = ini.ReadStrValue("COM", "COM", "COM1");
            // As in the read, a setting that is not a number throws before the try, so no port is
            // opened.
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Same RS485 parse as the read: only True or False text is accepted.
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(comPort, baudRate);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = pwd;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepTime;
            protocol.WaittingTime = waitTime;

            string err = "";
            FormatData F = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The button stays disabled until finally, so a click processed by DoEvents cannot
                // start a second write.
                btnWriteMeter.Enabled = false;


                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, "\r"+lang.GetLanguage("ShakeHand") + "......");
                // Nothing is written until the handshake succeeds.
                if (!protocol.ShakingHand(ref err))
                {
                    ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    // err is used as a language key for the dialog text, as in the read.
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }
                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string sql = string.Empty;
                // meterCmd and writedate live outside the loop and are overwritten for each item.
                string meterCmd = string.Empty, writedate="";
                //按命令号来写电表数据
                for (int i = 0; i <= 14; i++)
                {
                    // stop is checked only before each item, so an item that has already been sent
                    // always gets its success or failure line.
                    Application.DoEvents();
                    if (stop)
                        return;

                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckLowVoltageValue1.Checked) continue;
                            cmdID = 501002;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            // Voltage limits are sent ×100 and truncated to an integer, e.g.
                            // 207.00 V gives "20700".
                            writedate=((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1:
                            if (!ckLowVoltageTime.Checked) continue;
                            cmdID = 501003;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            // Sent without scaling or cast, e.g. 30 gives "30".
                            writedate = numLowVoltageTime.Value.ToString();
                            break;
                        case 2:
                            if (!ckOverVoltageValue.Checked) continue;
                            cmdID = 501000;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue.Text + "......");
                            // Uses the same ×100 as the lower limit, e.g. 253.00 gives "25300".
                            writedate = ((int)(numOverVoltageValue.Value*100)).ToString();
                            break;
                        case 3:  //过压判断延迟
                            if (!ckOverVoltageTime.Checked) continue;
                            cmdID = 501001;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            // The box's 1 to 60 range limits this to at most "60".
                            writedate = numOverVoltageTime.Value.ToString();
                            break;
                        case 4:
                            if (!ckCurrentFXDelay.Checked) continue;
                            cmdID = 501013;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            writedate = numCurrentFXDelay.Value.ToString();
                            break;
                        case 5:
                            if (!ckLostCurrentValue.Checked) continue;
                            cmdID = 501017;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckLostCurrentValue.Text + "......");
                            // Sent ×100 as well, e.g. 1.50 gives "150".
                            writedate = ((int)(numLostCurrentValue.Value * 100)).ToString();
                            break;
                        case 6:  //过载的合集
                            if (!ckOverLoadValue.Checked) continue;
                            cmdID = 511010;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            // The overload limit is sent ×10000 and truncated, e.g. 69.000 gives
                            // "690000". The box allows up to 82.8, which gives 828000.
                            writedate = ((int)(numOverLoadValue.Value*10000)).ToString();
                            break;
                        case 7:
                            if (!ckOverLoadTime.Checked) continue;
                            cmdID = 511011;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckOverLoadTime.Text + "......");
                            // The int cast drops decimals. The box has none, so 30 still gives
                            // "30".
                            writedate =((int) numOverLoadTime.Value).ToString();
                            break;
                        case 8:
                            if (!ckOverLoadTime2.Checked) continue;
                            cmdID = 511012;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckOverLoadTime2.Text + "......");
                            writedate = ((int)numOverLoadTime2.Value).ToString();
                            break;
                        case 9:
                            if (!cbOverCurrentValue.Checked) continue;
                            cmdID = 501023;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            // Sent ×100, e.g. 70.00 A gives "7000".
                            writedate = ((int)(numOverCurrentValue.Value*100)).ToString();
                            break;
                        case 10:
                            if (!cbOverCurrentDelay.Checked) continue;
                            cmdID = 501024;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            // Range 1 to 255, sent as an int.
                            writedate = ((int)nudOverCurrentDelay.Value).ToString();
                            break;
                        case 11:
                            if (!cbOverLoadOpen.Checked) continue;
                            cmdID = 500095;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            // Sent with no cast. The box has no decimals, so 1 gives "1".
                            writedate = numOverLoadOpen.Value.ToString();
                            break;
                        case 12:
                            if (!cbComOpen.Checked) continue;
                            cmdID = 500096;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            writedate = ((int)nudMissNeutral.Value).ToString();
                            break;
                        case 13:  //断相的合集
                            if (!ckCutPhaseDelay.Checked) continue;
                            cmdID = 501011;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckCutPhaseDelay.Text + "......");

                            writedate = numCutPhaseDelay.Value.ToString();
                            break;
                        case 14:
                            if (!ckCutPhaseValue.Checked) continue;
                            cmdID = 501022;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            // Sent ×100, e.g. 115.00 V gives "11500".
                            writedate=((int)(numCutPhaseValue.Value*100)).ToString();
                            break;

                    }
                    // Same lookup as the read. A missing row skips the item and leaves its log
                    // line open.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdID);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) continue;

                    // The DataType column chooses how PackDlmsFormatData encodes writedate.
                    int dataTypeFromDatabase = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    sql = dt.Rows[0]["Obis"].ToString();
                    // Same dotted-to-hex conversion as the read, which throws in the same way on a
                    // part above 255.
                    string[] obisParts = sql.Split('.');
                    sql = "";
                    for (int j = 0; j < obisParts.Length; j++)
                        sql += Convert.ToByte(obisParts[j]).ToString("X2");
                    // The write uses the stored attribute directly. No 0300 scaler read happens on
                    // this path.
                    meterCmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();

                    // Write_YN is parsed as a number, so text that is not a number throws and ends
                    // the session through finally.
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = meterCmd;
                    // writedate is carried over from the switch above. Every case that reaches
                    // here sets it first, so a value from an earlier item is never sent.
                    protocol.WriteData =format.PackDlmsFormatData(writedate,dataTypeFromDatabase);

                    // Each item sets MeterCmd, WriteOrAction and WriteData before this call, so no
                    // setting from the previous item carries over.
                    bool f = protocol.Write();
                    // A failed item is logged in red and the loop goes on to the next one. The
                    // session is not stopped.
                    if (!f)
                    {
                        ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                        ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }
            }
            finally
            {
                // Same cleanup as the read: reset the meter, then close the port, whatever way the
                // loop ends.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                // Enabled again whatever canwrite said, since the click could only run while the
                // button was enabled.
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Language texts are set before the font and the meter-kind check. The meter kind read
        /// here is kept in MeterKind.
        /// </summary>
        private void EventParameter_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // Compared after ToUpper, so "xx-plc" counts as PLC. The empty default does not, and
            // panel3 is hidden.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            // The font settings come from the same sys.cfg instance that supplied the meter kind.
            FontSettingHelper.FontSettings(ini, this);

            //根据不同电表类型显示内容
            if (!MeterKind.ToUpper().Contains("PLC"))
            {
                // Without PLC in the meter kind, panel3 stays hidden, so ckAll leaves its boxes
                // alone.
                panel3.Visible = false;
               
            }

        }

        private void btnStop_Click(object sender, EventArgs e)
        {
        }

        private void ckLowVoltageValue1_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shared Leave handler for the numeric boxes that the designer wires to it.
        /// </summary>
        private void NUDValueLeave(object sender, EventArgs e)
        {
            NumericUpDownUtils.NumericChanged(sender, e);
        }

        /// <summary>
        /// Releases the designer container only on a managed dispose, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Decimal bounds use the int[] form, where the last element holds the scale in bits 16 to
        /// 23. For example, {828,0,0,65536} is 82.8 and {255,0,0,0} is 255.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.numOverLoadOpen = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.nudOverCurrentDelay = new System.Windows.Forms.NumericUpDown();
            this.numOverCurrentValue = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label26 = new System.Windows.Forms.Label();
            this.cbComOpen = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.numLostCurrentValue = new System.Windows.Forms.NumericUpDown();
            this.nudMissNeutral = new System.Windows.Forms.NumericUpDown();
            this.ckLostCurrentValue = new System.Windows.Forms.CheckBox();
            this.ckLostPowerDelay = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtOverLoadExValue = new System.Windows.Forms.TextBox();
            this.ckOverLoadExValue = new System.Windows.Forms.CheckBox();
            this.ckGridQuityValue = new System.Windows.Forms.CheckBox();
            this.nudBypass = new System.Windows.Forms.NumericUpDown();
            this.cbBtnBypass = new System.Windows.Forms.CheckBox();
            this.numCutPhaseValue = new System.Windows.Forms.NumericUpDown();
            this.numLowVoltageValue1 = new System.Windows.Forms.NumericUpDown();
            this.numCurrentFXDelay = new System.Windows.Forms.NumericUpDown();
            this.numCutPhaseDelay = new System.Windows.Forms.NumericUpDown();
            this.numOverLoadTime2 = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.numOverLoadTime = new System.Windows.Forms.NumericUpDown();
            this.numLowVoltageTime = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numOverVoltageTime = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.numOverLoadValue = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.numOverVoltageValue = new System.Windows.Forms.NumericUpDown();
            this.pnCheck = new System.Windows.Forms.Panel();
            this.cbOverLoadOpen = new System.Windows.Forms.CheckBox();
            this.cbOverCurrentDelay = new System.Windows.Forms.CheckBox();
            this.cbOverCurrentValue = new System.Windows.Forms.CheckBox();
            this.ckCutPhaseDelay = new System.Windows.Forms.CheckBox();
            this.ckCutPhaseValue = new System.Windows.Forms.CheckBox();
            this.ckLowVoltageValue1 = new System.Windows.Forms.CheckBox();
            this.ckLowVoltageTime = new System.Windows.Forms.CheckBox();
            this.ckOverVoltageValue = new System.Windows.Forms.CheckBox();
            this.ckOverVoltageTime = new System.Windows.Forms.CheckBox();
            this.ckCurrentFXDelay = new System.Windows.Forms.CheckBox();
            this.ckOverLoadValue = new System.Windows.Forms.CheckBox();
            this.ckOverLoadTime = new System.Windows.Forms.CheckBox();
            this.ckOverLoadTime2 = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadOpen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOverCurrentDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverCurrentValue)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLostCurrentValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMissNeutral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBypass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageValue1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentFXDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadTime2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageValue)).BeginInit();
            this.pnCheck.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(923, 658);
            this.panel1.TabIndex = 2;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Controls.Add(this.panel4);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(923, 603);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckAll.Location = new System.Drawing.Point(12, 3);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(87, 16);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "checkBox1";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.pnCheck);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(3, 19);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(917, 496);
            this.panel4.TabIndex = 184;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.label5);
            this.panel6.Controls.Add(this.numOverLoadOpen);
            this.panel6.Controls.Add(this.label8);
            this.panel6.Controls.Add(this.nudOverCurrentDelay);
            this.panel6.Controls.Add(this.numOverCurrentValue);
            this.panel6.Controls.Add(this.label10);
            this.panel6.Controls.Add(this.label7);
            this.panel6.Controls.Add(this.label16);
            this.panel6.Controls.Add(this.panel3);
            this.panel6.Controls.Add(this.numCutPhaseValue);
            this.panel6.Controls.Add(this.numLowVoltageValue1);
            this.panel6.Controls.Add(this.numCurrentFXDelay);
            this.panel6.Controls.Add(this.numCutPhaseDelay);
            this.panel6.Controls.Add(this.numOverLoadTime2);
            this.panel6.Controls.Add(this.label4);
            this.panel6.Controls.Add(this.label12);
            this.panel6.Controls.Add(this.numOverLoadTime);
            this.panel6.Controls.Add(this.numLowVoltageTime);
            this.panel6.Controls.Add(this.label6);
            this.panel6.Controls.Add(this.label3);
            this.panel6.Controls.Add(this.numOverVoltageTime);
            this.panel6.Controls.Add(this.label17);
            this.panel6.Controls.Add(this.label15);
            this.panel6.Controls.Add(this.numOverLoadValue);
            this.panel6.Controls.Add(this.label1);
            this.panel6.Controls.Add(this.label11);
            this.panel6.Controls.Add(this.numOverVoltageValue);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(162, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(755, 496);
            this.panel6.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(185, 428);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 17);
            this.label5.TabIndex = 203;
            this.label5.Text = "min.";
            this.label5.Visible = false;
            // 
            // numOverLoadOpen
            // 
            this.numOverLoadOpen.Location = new System.Drawing.Point(17, 425);
            this.numOverLoadOpen.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.numOverLoadOpen.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numOverLoadOpen.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverLoadOpen.Name = "numOverLoadOpen";
            this.numOverLoadOpen.Size = new System.Drawing.Size(152, 23);
            this.numOverLoadOpen.TabIndex = 202;
            this.numOverLoadOpen.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverLoadOpen.Visible = false;
            this.numOverLoadOpen.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(185, 395);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 17);
            this.label8.TabIndex = 201;
            this.label8.Text = "min";
            this.label8.Visible = false;
            // 
            // nudOverCurrentDelay
            // 
            this.nudOverCurrentDelay.Location = new System.Drawing.Point(17, 392);
            this.nudOverCurrentDelay.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.nudOverCurrentDelay.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudOverCurrentDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudOverCurrentDelay.Name = "nudOverCurrentDelay";
            this.nudOverCurrentDelay.Size = new System.Drawing.Size(152, 23);
            this.nudOverCurrentDelay.TabIndex = 200;
            this.nudOverCurrentDelay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudOverCurrentDelay.Visible = false;
            this.nudOverCurrentDelay.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // numOverCurrentValue
            // 
            this.numOverCurrentValue.DecimalPlaces = 2;
            this.numOverCurrentValue.Location = new System.Drawing.Point(17, 359);
            this.numOverCurrentValue.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.numOverCurrentValue.Maximum = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.numOverCurrentValue.Name = "numOverCurrentValue";
            this.numOverCurrentValue.Size = new System.Drawing.Size(152, 23);
            this.numOverCurrentValue.TabIndex = 199;
            this.numOverCurrentValue.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            this.numOverCurrentValue.Visible = false;
            this.numOverCurrentValue.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(185, 362);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(16, 17);
            this.label10.TabIndex = 198;
            this.label10.Text = "A";
            this.label10.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(185, 329);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 17);
            this.label7.TabIndex = 189;
            this.label7.Text = "s";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(185, 296);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(16, 17);
            this.label16.TabIndex = 187;
            this.label16.Text = "V";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label26);
            this.panel3.Controls.Add(this.cbComOpen);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label22);
            this.panel3.Controls.Add(this.numLostCurrentValue);
            this.panel3.Controls.Add(this.nudMissNeutral);
            this.panel3.Controls.Add(this.ckLostCurrentValue);
            this.panel3.Controls.Add(this.ckLostPowerDelay);
            this.panel3.Controls.Add(this.label18);
            this.panel3.Controls.Add(this.txtOverLoadExValue);
            this.panel3.Controls.Add(this.ckOverLoadExValue);
            this.panel3.Controls.Add(this.ckGridQuityValue);
            this.panel3.Controls.Add(this.nudBypass);
            this.panel3.Controls.Add(this.cbBtnBypass);
            this.panel3.Location = new System.Drawing.Point(359, 15);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(341, 199);
            this.panel3.TabIndex = 178;
            this.panel3.Visible = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(257, 65);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(31, 17);
            this.label26.TabIndex = 184;
            this.label26.Text = "Sec.";
            this.label26.Visible = false;
            // 
            // cbComOpen
            // 
            this.cbComOpen.AutoSize = true;
            this.cbComOpen.Location = new System.Drawing.Point(10, 65);
            this.cbComOpen.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbComOpen.Name = "cbComOpen";
            this.cbComOpen.Size = new System.Drawing.Size(87, 21);
            this.cbComOpen.TabIndex = 179;
            this.cbComOpen.Text = "缺零线判断";
            this.cbComOpen.UseVisualStyleBackColor = true;
            this.cbComOpen.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(281, 124);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 17);
            this.label2.TabIndex = 183;
            this.label2.Text = "A";
            this.label2.Visible = false;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(242, 98);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(14, 17);
            this.label22.TabIndex = 174;
            this.label22.Text = "s";
            this.label22.Visible = false;
            // 
            // numLostCurrentValue
            // 
            this.numLostCurrentValue.DecimalPlaces = 2;
            this.numLostCurrentValue.Location = new System.Drawing.Point(139, 127);
            this.numLostCurrentValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLostCurrentValue.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numLostCurrentValue.Name = "numLostCurrentValue";
            this.numLostCurrentValue.Size = new System.Drawing.Size(136, 23);
            this.numLostCurrentValue.TabIndex = 180;
            this.numLostCurrentValue.Visible = false;
            // 
            // nudMissNeutral
            // 
            this.nudMissNeutral.Location = new System.Drawing.Point(99, 63);
            this.nudMissNeutral.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudMissNeutral.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudMissNeutral.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudMissNeutral.Name = "nudMissNeutral";
            this.nudMissNeutral.Size = new System.Drawing.Size(152, 23);
            this.nudMissNeutral.TabIndex = 183;
            this.nudMissNeutral.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudMissNeutral.Visible = false;
            // 
            // ckLostCurrentValue
            // 
            this.ckLostCurrentValue.AutoSize = true;
            this.ckLostCurrentValue.Location = new System.Drawing.Point(10, 128);
            this.ckLostCurrentValue.Name = "ckLostCurrentValue";
            this.ckLostCurrentValue.Size = new System.Drawing.Size(123, 21);
            this.ckLostCurrentValue.TabIndex = 179;
            this.ckLostCurrentValue.Text = "失流阀值判断阀值";
            this.ckLostCurrentValue.UseVisualStyleBackColor = true;
            this.ckLostCurrentValue.Visible = false;
            // 
            // ckLostPowerDelay
            // 
            this.ckLostPowerDelay.AutoSize = true;
            this.ckLostPowerDelay.Location = new System.Drawing.Point(10, 40);
            this.ckLostPowerDelay.Name = "ckLostPowerDelay";
            this.ckLostPowerDelay.Size = new System.Drawing.Size(135, 21);
            this.ckLostPowerDelay.TabIndex = 182;
            this.ckLostPowerDelay.Text = "电网长掉电判断延迟";
            this.ckLostPowerDelay.UseVisualStyleBackColor = true;
            this.ckLostPowerDelay.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(305, 167);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(31, 17);
            this.label18.TabIndex = 127;
            this.label18.Text = "kVA";
            this.label18.Visible = false;
            // 
            // txtOverLoadExValue
            // 
            this.txtOverLoadExValue.Location = new System.Drawing.Point(163, 164);
            this.txtOverLoadExValue.Name = "txtOverLoadExValue";
            this.txtOverLoadExValue.ReadOnly = true;
            this.txtOverLoadExValue.Size = new System.Drawing.Size(136, 23);
            this.txtOverLoadExValue.TabIndex = 128;
            this.txtOverLoadExValue.Visible = false;
            // 
            // ckOverLoadExValue
            // 
            this.ckOverLoadExValue.AutoSize = true;
            this.ckOverLoadExValue.Location = new System.Drawing.Point(10, 164);
            this.ckOverLoadExValue.Name = "ckOverLoadExValue";
            this.ckOverLoadExValue.Size = new System.Drawing.Size(147, 21);
            this.ckOverLoadExValue.TabIndex = 125;
            this.ckOverLoadExValue.Text = "最近一次过载超出数值";
            this.ckOverLoadExValue.UseVisualStyleBackColor = true;
            this.ckOverLoadExValue.Visible = false;
            // 
            // ckGridQuityValue
            // 
            this.ckGridQuityValue.AutoSize = true;
            this.ckGridQuityValue.Location = new System.Drawing.Point(10, 18);
            this.ckGridQuityValue.Name = "ckGridQuityValue";
            this.ckGridQuityValue.Size = new System.Drawing.Size(123, 21);
            this.ckGridQuityValue.TabIndex = 181;
            this.ckGridQuityValue.Text = "电网质量判断阀值";
            this.ckGridQuityValue.UseVisualStyleBackColor = true;
            this.ckGridQuityValue.Visible = false;
            // 
            // nudBypass
            // 
            this.nudBypass.Location = new System.Drawing.Point(100, 94);
            this.nudBypass.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudBypass.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.nudBypass.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudBypass.Name = "nudBypass";
            this.nudBypass.Size = new System.Drawing.Size(136, 23);
            this.nudBypass.TabIndex = 173;
            this.nudBypass.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudBypass.Visible = false;
            // 
            // cbBtnBypass
            // 
            this.cbBtnBypass.AutoSize = true;
            this.cbBtnBypass.Location = new System.Drawing.Point(10, 94);
            this.cbBtnBypass.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbBtnBypass.Name = "cbBtnBypass";
            this.cbBtnBypass.Size = new System.Drawing.Size(75, 21);
            this.cbBtnBypass.TabIndex = 172;
            this.cbBtnBypass.Text = "旁路时间";
            this.cbBtnBypass.UseVisualStyleBackColor = true;
            this.cbBtnBypass.Visible = false;
            // 
            // numCutPhaseValue
            // 
            this.numCutPhaseValue.DecimalPlaces = 2;
            this.numCutPhaseValue.Location = new System.Drawing.Point(17, 293);
            this.numCutPhaseValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCutPhaseValue.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numCutPhaseValue.Name = "numCutPhaseValue";
            this.numCutPhaseValue.Size = new System.Drawing.Size(152, 23);
            this.numCutPhaseValue.TabIndex = 186;
            this.numCutPhaseValue.Value = new decimal(new int[] {
            115,
            0,
            0,
            0});
            this.numCutPhaseValue.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // numLowVoltageValue1
            // 
            this.numLowVoltageValue1.DecimalPlaces = 2;
            this.numLowVoltageValue1.Location = new System.Drawing.Point(17, 29);
            this.numLowVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLowVoltageValue1.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numLowVoltageValue1.Name = "numLowVoltageValue1";
            this.numLowVoltageValue1.Size = new System.Drawing.Size(152, 23);
            this.numLowVoltageValue1.TabIndex = 140;
            this.numLowVoltageValue1.Value = new decimal(new int[] {
            207,
            0,
            0,
            0});
            this.numLowVoltageValue1.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // numCurrentFXDelay
            // 
            this.numCurrentFXDelay.Location = new System.Drawing.Point(17, 161);
            this.numCurrentFXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCurrentFXDelay.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numCurrentFXDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCurrentFXDelay.Name = "numCurrentFXDelay";
            this.numCurrentFXDelay.Size = new System.Drawing.Size(152, 23);
            this.numCurrentFXDelay.TabIndex = 176;
            this.numCurrentFXDelay.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numCurrentFXDelay.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // numCutPhaseDelay
            // 
            this.numCutPhaseDelay.Location = new System.Drawing.Point(17, 326);
            this.numCutPhaseDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCutPhaseDelay.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numCutPhaseDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCutPhaseDelay.Name = "numCutPhaseDelay";
            this.numCutPhaseDelay.Size = new System.Drawing.Size(152, 23);
            this.numCutPhaseDelay.TabIndex = 182;
            this.numCutPhaseDelay.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numCutPhaseDelay.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // numOverLoadTime2
            // 
            this.numOverLoadTime2.Location = new System.Drawing.Point(17, 260);
            this.numOverLoadTime2.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numOverLoadTime2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverLoadTime2.Name = "numOverLoadTime2";
            this.numOverLoadTime2.Size = new System.Drawing.Size(152, 23);
            this.numOverLoadTime2.TabIndex = 123;
            this.numOverLoadTime2.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numOverLoadTime2.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(185, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 17);
            this.label4.TabIndex = 139;
            this.label4.Text = "V";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(185, 230);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(14, 17);
            this.label12.TabIndex = 121;
            this.label12.Text = "s";
            // 
            // numOverLoadTime
            // 
            this.numOverLoadTime.Location = new System.Drawing.Point(17, 227);
            this.numOverLoadTime.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numOverLoadTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverLoadTime.Name = "numOverLoadTime";
            this.numOverLoadTime.Size = new System.Drawing.Size(152, 23);
            this.numOverLoadTime.TabIndex = 120;
            this.numOverLoadTime.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numOverLoadTime.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // numLowVoltageTime
            // 
            this.numLowVoltageTime.Location = new System.Drawing.Point(17, 62);
            this.numLowVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLowVoltageTime.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numLowVoltageTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLowVoltageTime.Name = "numLowVoltageTime";
            this.numLowVoltageTime.Size = new System.Drawing.Size(152, 23);
            this.numLowVoltageTime.TabIndex = 137;
            this.numLowVoltageTime.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numLowVoltageTime.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(185, 128);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 17);
            this.label6.TabIndex = 131;
            this.label6.Text = "s";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(185, 164);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 17);
            this.label3.TabIndex = 177;
            this.label3.Text = "s";
            // 
            // numOverVoltageTime
            // 
            this.numOverVoltageTime.Location = new System.Drawing.Point(17, 128);
            this.numOverVoltageTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numOverVoltageTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverVoltageTime.Name = "numOverVoltageTime";
            this.numOverVoltageTime.Size = new System.Drawing.Size(152, 23);
            this.numOverVoltageTime.TabIndex = 130;
            this.numOverVoltageTime.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numOverVoltageTime.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(185, 263);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(14, 17);
            this.label17.TabIndex = 124;
            this.label17.Text = "s";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(185, 98);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(16, 17);
            this.label15.TabIndex = 133;
            this.label15.Text = "V";
            // 
            // numOverLoadValue
            // 
            this.numOverLoadValue.DecimalPlaces = 3;
            this.numOverLoadValue.Location = new System.Drawing.Point(17, 194);
            this.numOverLoadValue.Maximum = new decimal(new int[] {
            828,
            0,
            0,
            65536});
            this.numOverLoadValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverLoadValue.Name = "numOverLoadValue";
            this.numOverLoadValue.Size = new System.Drawing.Size(152, 23);
            this.numOverLoadValue.TabIndex = 117;
            this.numOverLoadValue.Value = new decimal(new int[] {
            69,
            0,
            0,
            0});
            this.numOverLoadValue.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(185, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 17);
            this.label1.TabIndex = 138;
            this.label1.Text = "s";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(185, 197);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(27, 17);
            this.label11.TabIndex = 118;
            this.label11.Text = "kW";
            // 
            // numOverVoltageValue
            // 
            this.numOverVoltageValue.DecimalPlaces = 2;
            this.numOverVoltageValue.Location = new System.Drawing.Point(17, 95);
            this.numOverVoltageValue.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numOverVoltageValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverVoltageValue.Name = "numOverVoltageValue";
            this.numOverVoltageValue.Size = new System.Drawing.Size(152, 23);
            this.numOverVoltageValue.TabIndex = 134;
            this.numOverVoltageValue.Value = new decimal(new int[] {
            253,
            0,
            0,
            0});
            this.numOverVoltageValue.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // pnCheck
            // 
            this.pnCheck.AutoScroll = true;
            this.pnCheck.AutoSize = true;
            this.pnCheck.Controls.Add(this.cbOverLoadOpen);
            this.pnCheck.Controls.Add(this.cbOverCurrentDelay);
            this.pnCheck.Controls.Add(this.cbOverCurrentValue);
            this.pnCheck.Controls.Add(this.ckCutPhaseDelay);
            this.pnCheck.Controls.Add(this.ckCutPhaseValue);
            this.pnCheck.Controls.Add(this.ckLowVoltageValue1);
            this.pnCheck.Controls.Add(this.ckLowVoltageTime);
            this.pnCheck.Controls.Add(this.ckOverVoltageValue);
            this.pnCheck.Controls.Add(this.ckOverVoltageTime);
            this.pnCheck.Controls.Add(this.ckCurrentFXDelay);
            this.pnCheck.Controls.Add(this.ckOverLoadValue);
            this.pnCheck.Controls.Add(this.ckOverLoadTime);
            this.pnCheck.Controls.Add(this.ckOverLoadTime2);
            this.pnCheck.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnCheck.Location = new System.Drawing.Point(0, 0);
            this.pnCheck.Name = "pnCheck";
            this.pnCheck.Size = new System.Drawing.Size(162, 496);
            this.pnCheck.TabIndex = 0;
            // 
            // cbOverLoadOpen
            // 
            this.cbOverLoadOpen.AutoSize = true;
            this.cbOverLoadOpen.Location = new System.Drawing.Point(24, 426);
            this.cbOverLoadOpen.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.cbOverLoadOpen.Name = "cbOverLoadOpen";
            this.cbOverLoadOpen.Size = new System.Drawing.Size(135, 21);
            this.cbOverLoadOpen.TabIndex = 190;
            this.cbOverLoadOpen.Text = "超负荷拉闸持续时间";
            this.cbOverLoadOpen.UseVisualStyleBackColor = true;
            this.cbOverLoadOpen.Visible = false;
            // 
            // cbOverCurrentDelay
            // 
            this.cbOverCurrentDelay.AutoSize = true;
            this.cbOverCurrentDelay.Location = new System.Drawing.Point(24, 393);
            this.cbOverCurrentDelay.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.cbOverCurrentDelay.Name = "cbOverCurrentDelay";
            this.cbOverCurrentDelay.Size = new System.Drawing.Size(123, 21);
            this.cbOverCurrentDelay.TabIndex = 189;
            this.cbOverCurrentDelay.Text = "电流超限判断时间";
            this.cbOverCurrentDelay.UseVisualStyleBackColor = true;
            this.cbOverCurrentDelay.Visible = false;
            // 
            // cbOverCurrentValue
            // 
            this.cbOverCurrentValue.AutoSize = true;
            this.cbOverCurrentValue.Location = new System.Drawing.Point(24, 360);
            this.cbOverCurrentValue.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.cbOverCurrentValue.Name = "cbOverCurrentValue";
            this.cbOverCurrentValue.Size = new System.Drawing.Size(75, 21);
            this.cbOverCurrentValue.TabIndex = 188;
            this.cbOverCurrentValue.Text = "电流超限";
            this.cbOverCurrentValue.UseVisualStyleBackColor = true;
            this.cbOverCurrentValue.Visible = false;
            // 
            // ckCutPhaseDelay
            // 
            this.ckCutPhaseDelay.AutoSize = true;
            this.ckCutPhaseDelay.Location = new System.Drawing.Point(24, 327);
            this.ckCutPhaseDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCutPhaseDelay.Name = "ckCutPhaseDelay";
            this.ckCutPhaseDelay.Size = new System.Drawing.Size(123, 21);
            this.ckCutPhaseDelay.TabIndex = 187;
            this.ckCutPhaseDelay.Text = "断相判断延时时间";
            this.ckCutPhaseDelay.UseVisualStyleBackColor = true;
            // 
            // ckCutPhaseValue
            // 
            this.ckCutPhaseValue.AutoSize = true;
            this.ckCutPhaseValue.Location = new System.Drawing.Point(24, 294);
            this.ckCutPhaseValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCutPhaseValue.Name = "ckCutPhaseValue";
            this.ckCutPhaseValue.Size = new System.Drawing.Size(99, 21);
            this.ckCutPhaseValue.TabIndex = 186;
            this.ckCutPhaseValue.Text = "断相判断阀值";
            this.ckCutPhaseValue.UseVisualStyleBackColor = true;
            // 
            // ckLowVoltageValue1
            // 
            this.ckLowVoltageValue1.AutoSize = true;
            this.ckLowVoltageValue1.Location = new System.Drawing.Point(24, 30);
            this.ckLowVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLowVoltageValue1.Name = "ckLowVoltageValue1";
            this.ckLowVoltageValue1.Size = new System.Drawing.Size(99, 21);
            this.ckLowVoltageValue1.TabIndex = 135;
            this.ckLowVoltageValue1.Text = "失压判断阀值";
            this.ckLowVoltageValue1.UseVisualStyleBackColor = true;
            this.ckLowVoltageValue1.CheckedChanged += new System.EventHandler(this.ckLowVoltageValue1_CheckedChanged);
            // 
            // ckLowVoltageTime
            // 
            this.ckLowVoltageTime.AutoSize = true;
            this.ckLowVoltageTime.Location = new System.Drawing.Point(24, 63);
            this.ckLowVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLowVoltageTime.Name = "ckLowVoltageTime";
            this.ckLowVoltageTime.Size = new System.Drawing.Size(99, 21);
            this.ckLowVoltageTime.TabIndex = 136;
            this.ckLowVoltageTime.Text = "失压判断延迟";
            this.ckLowVoltageTime.UseVisualStyleBackColor = true;
            // 
            // ckOverVoltageValue
            // 
            this.ckOverVoltageValue.AutoSize = true;
            this.ckOverVoltageValue.Location = new System.Drawing.Point(24, 96);
            this.ckOverVoltageValue.Name = "ckOverVoltageValue";
            this.ckOverVoltageValue.Size = new System.Drawing.Size(99, 21);
            this.ckOverVoltageValue.TabIndex = 132;
            this.ckOverVoltageValue.Text = "过压判断阀值";
            this.ckOverVoltageValue.UseVisualStyleBackColor = true;
            // 
            // ckOverVoltageTime
            // 
            this.ckOverVoltageTime.AutoSize = true;
            this.ckOverVoltageTime.Location = new System.Drawing.Point(24, 128);
            this.ckOverVoltageTime.Name = "ckOverVoltageTime";
            this.ckOverVoltageTime.Size = new System.Drawing.Size(99, 21);
            this.ckOverVoltageTime.TabIndex = 129;
            this.ckOverVoltageTime.Text = "过压判断延迟";
            this.ckOverVoltageTime.UseVisualStyleBackColor = true;
            // 
            // ckCurrentFXDelay
            // 
            this.ckCurrentFXDelay.AutoSize = true;
            this.ckCurrentFXDelay.Location = new System.Drawing.Point(24, 162);
            this.ckCurrentFXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCurrentFXDelay.Name = "ckCurrentFXDelay";
            this.ckCurrentFXDelay.Size = new System.Drawing.Size(123, 21);
            this.ckCurrentFXDelay.TabIndex = 175;
            this.ckCurrentFXDelay.Text = "电流反向判断时间";
            this.ckCurrentFXDelay.UseVisualStyleBackColor = true;
            // 
            // ckOverLoadValue
            // 
            this.ckOverLoadValue.AutoSize = true;
            this.ckOverLoadValue.Location = new System.Drawing.Point(24, 195);
            this.ckOverLoadValue.Name = "ckOverLoadValue";
            this.ckOverLoadValue.Size = new System.Drawing.Size(99, 21);
            this.ckOverLoadValue.TabIndex = 116;
            this.ckOverLoadValue.Text = "过载判断阀值";
            this.ckOverLoadValue.UseVisualStyleBackColor = true;
            // 
            // ckOverLoadTime
            // 
            this.ckOverLoadTime.AutoSize = true;
            this.ckOverLoadTime.Location = new System.Drawing.Point(24, 228);
            this.ckOverLoadTime.Name = "ckOverLoadTime";
            this.ckOverLoadTime.Size = new System.Drawing.Size(123, 21);
            this.ckOverLoadTime.TabIndex = 119;
            this.ckOverLoadTime.Text = "过载进入判断时间";
            this.ckOverLoadTime.UseVisualStyleBackColor = true;
            // 
            // ckOverLoadTime2
            // 
            this.ckOverLoadTime2.AutoSize = true;
            this.ckOverLoadTime2.Location = new System.Drawing.Point(24, 261);
            this.ckOverLoadTime2.Name = "ckOverLoadTime2";
            this.ckOverLoadTime2.Size = new System.Drawing.Size(123, 21);
            this.ckOverLoadTime2.TabIndex = 122;
            this.ckOverLoadTime2.Text = "过载恢复判断时间";
            this.ckOverLoadTime2.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(923, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(130, 11);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(249, 11);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 11);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // EventParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "EventParameter";
            this.Size = new System.Drawing.Size(923, 658);
            this.Load += new System.EventHandler(this.EventParameter_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadOpen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOverCurrentDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverCurrentValue)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLostCurrentValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMissNeutral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBypass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageValue1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentFXDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadTime2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageValue)).EndInit();
            this.pnCheck.ResumeLayout(false);
            this.pnCheck.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
