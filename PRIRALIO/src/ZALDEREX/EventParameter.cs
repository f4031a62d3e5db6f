/*
 * Reads and writes a fixed set of meter event thresholds and delays over DLMS, with one check box
 * and one spin box per setting. On Load the control fills its captions from the language table,
 * applies font settings from sys.cfg and hides panel3 unless the configured meter kind mentions
 * PLC. The read and write buttons each build a Protocol session from sys.cfg, shake hands, then
 * walk the same sixteen numbered slots; each checked slot is looked up by command id in the
 * Command_DLMS table to build the class, OBIS and attribute command, and its value is read into or
 * written from the matching spin box. Every step is logged to the main window, and both handlers
 * always reset the meter, close the port and restore the cursor and button in their finally
 * blocks.
 */
using System;
using System.Windows.Forms;
using IniFiles;
using Protocol;
using System.Data;
using System.Drawing;

namespace PRIRALIO.ZALDEREX
{
    public partial class EventParameter : UserControl
    {
        /// <summary>
        /// Holds the Main_ZALDEREX passed to the constructor. Each use casts it back with as to
        /// reach WriteLogInRichedit.
        /// </summary>
        private Form main;
        /// <summary>
        /// Source of every caption and log phrase; keys are plain words such as "Success" or
        /// command ids prefixed with DlmsCmd, so a setting's label shares its id with the command
        /// sent for it.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Both click handlers declare a local format that hides this field, so during a read or
        /// write they use their own FormatData instance.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Used only to show the translated handshake error when a session cannot be opened.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each read or write; the loops test it once per slot after
        /// DoEvents and return when it is true, which still runs the finally block that closes the
        /// port.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Supplies the Command_DLMS rows that map each command id to its ClassID, Obis, Attribute,
        /// scaler, DataUnits, DataType and Write_YN columns.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled from the Config/MeterKind key during Load and tested there to decide whether
        /// panel3 is hidden.
        /// </summary>
        private string MeterKind = string.Empty;

        /// <summary>
        /// canread and canwrite only set the starting Enabled state of the read and write buttons;
        /// each handler sets its button back to enabled in its finally block.
        /// </summary>
        public EventParameter(Main_ZALDEREX m, bool canread, bool canwrite)
        {
            // Must run before the button assignments below, because it is what creates
            // btnReadMeter and btnWriteMeter.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        #region 私有函数
        /// <summary>
        /// 全选事件中的复选框
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only check boxes whose Visible is true follow ckAll, so a hidden setting keeps
            // whatever state it had and is not read or written by a select-all.
            foreach (Control ctrl in pnCheck.Controls)
            {
                CheckBox ckb = ctrl as CheckBox;
                if (ckb != null && ckb.Visible)
                    ckb.Checked = ckAll.Checked;
            }
            // panel3 is touched only while it is shown; with it hidden, its boxes, such as
            // cbComOpen, are left as they were.
            if (panel3.Visible)
            {
                foreach (Control ctrl in panel3.Controls)
                {
                    CheckBox ckb = ctrl as CheckBox;
                    if (ckb != null && ckb.Visible)
                        ckb.Checked = ckAll.Checked;
                }
            }
        }

        /// <summary>
        /// 通讯中的所有文字采用多语言方式显示
        /// </summary>
        private void GetLocalLanguage()
        {
            // The control title and the ckAll caption both use the EventParameter key, so the
            // select-all box is labelled with the page name.
            this.Text = lang.GetLanguage("EventParameter");

            ckAll.Text = lang.GetLanguage("EventParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckLowVoltageValue1.Text = lang.GetLanguage("DlmsCmd501002");
            ckLowVoltageTime.Text = lang.GetLanguage("DlmsCmd501003");
            cbBtnBypass.Text = lang.GetLanguage("DlmsCmd501040");
            ckCurrentFXDelay.Text = lang.GetLanguage("DlmsCmd501013");
            ckOverVoltageTime.Text = lang.GetLanguage("DlmsCmd501001");
            ckCutPhaseDelay.Text = lang.GetLanguage("DlmsCmd501011");
            ckLostCurrentValue.Text = lang.GetLanguage("DlmsCmd501016");
            ckGridQuityValue.Text = lang.GetLanguage("DlmsCmd501017");
            ckLostPowerDelay.Text = lang.GetLanguage("DlmsCmd501019");
            ckOverVoltageValue.Text = lang.GetLanguage("SwellThreshold");
            ckCutPhaseValue.Text = lang.GetLanguage("DlmsCmd501022");
            ckOverLoadValue.Text = lang.GetLanguage("DlmsCmd511010");
            ckOverLoadTime.Text = lang.GetLanguage("DlmsCmd511011");
            ckOverLoadTime2.Text = lang.GetLanguage("DlmsCmd511012");
            // The last-overload-excess box gets the ReadOnly phrase appended in parentheses, for
            // example "caption(read only text)".
            ckOverLoadExValue.Text = lang.GetLanguage("DlmsCmd511013") + "(" + lang.GetLanguage("ReadOnly") + ")";
            cbOverCurrentDelay.Text = lang.GetLanguage("DlmsCmd501024");
            cbOverCurrentValue.Text = lang.GetLanguage("DlmsCmd501023");
            cbOverLoadOpen.Text = lang.GetLanguage("DlmsCmd500095");
            cbComOpen.Text = lang.GetLanguage("DlmsCmd500096");
            ckRatio.Text = lang.GetLanguage("DlmsCmd500122");
        }
        #endregion

        /// <summary>
        /// Reads every checked setting from the meter in slot order and puts each reply into its
        /// spin box; a failed slot is logged in red and the loop moves on to the next one.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Missing keys fall back to COM1, 1200 baud, 200 and 1500; these Convert calls run
            // before the try, so a non-numeric value throws before the cursor or button changes.
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts only text such as "True" or "False"; any other stored
            // value throws here, again before the port is touched.
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string metno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, baud);
            // Both addresses are padded to two characters, so a stored "5" becomes "05", "17"
            // stays "17" and an empty MeterAddr becomes "00".
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), metno);
            protocol.Password = password;
            // Every session built here has HLSkey set to null; the password is the one read from
            // sys.cfg.
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waittime;

            string log = "";
            FormatData format = new FormatData();
            try
            {
                // The wait cursor and the disabled button last for the whole session; the finally
                // block restores both however the loop ends.
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the error is logged and shown in a dialog, and the method
                // returns; the finally block still resets the meter and closes the port.
                if (!protocol.ShakingHand(ref log))//连接表计
                {
                    (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(log));
                    return;
                }
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string cmdstr = string.Empty;
                // Slot numbers tie each check box to a command id here, to a spin box in the
                // second switch below and to the same pair in the write handler, so all three
                // switches must keep the same numbering.
                for (int i = 0; i < 16; i++)
                {
                    // Lets pending window messages run between meter exchanges so the form keeps
                    // repainting during a long read.
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            // A continue inside the switch goes on to the next slot of the for
                            // loop, so an unchecked setting skips the table lookup and the meter
                            // exchange.
                            if (!ckLowVoltageValue1.Checked) continue;
                            cmdid = 501002;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            break;
                        case 1:
                            if (!ckLowVoltageTime.Checked) continue;
                            cmdid = 501003;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            break;
                        case 2:
                            if (!ckOverVoltageValue.Checked) continue;
                            cmdid = 501000;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckOverVoltageValue.Text + "......");
                            break;
                        case 3:
                            if (!ckOverVoltageTime.Checked) continue;
                            cmdid = 501001;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            break;
                        case 4:
                            if (!ckCurrentFXDelay.Checked) continue;
                            cmdid = 501013;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            break;
                        case 5:
                            if (!ckLostCurrentValue.Checked) continue;
                            cmdid = 501017;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckLostCurrentValue.Text + "......");
                            break;
                        case 6:
                            if (!ckOverLoadValue.Checked) continue;
                            cmdid = 511010;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            break;
                        case 7:
                            if (!ckOverLoadTime.Checked) continue;
                            cmdid = 511011;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckOverLoadTime.Text + "......");
                            break;
                        case 8:
                            if (!ckOverLoadTime2.Checked) continue;
                            cmdid = 511012;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckOverLoadTime2.Text + "......");
                            break;
                        case 9:
                            if (!cbOverCurrentValue.Checked) continue;
                            cmdid = 501023;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            break;
                        case 10:
                            if (!cbOverCurrentDelay.Checked) continue;
                            cmdid = 501024;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            break;
                        case 11:
                            if (!cbOverLoadOpen.Checked) continue;
                            cmdid = 500095;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            break;
                        case 12:
                            if (!cbComOpen.Checked) continue;
                            cmdid = 500096;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            break;
                        case 13:
                            if (!ckCutPhaseDelay.Checked) continue;
                            cmdid = 501011;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckCutPhaseDelay.Text + "......");
                            break;
                        case 14:
                            if (!ckCutPhaseValue.Checked) continue;
                            cmdid = 501022;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            break;
                        case 15:

                            //增加比率
                            if (!ckRatio.Checked) continue;
                            cmdid = 500122;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckRatio.Text + "......");
                            break;
                    }
                    // cmdid is always an int chosen by the switch, so the query text holds only
                    // digits.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable tmptable = database.GetTable(sql);
                    // With no table row the slot is skipped; its "......" log line is left without
                    // a success or failure mark.
                    if (tmptable.Rows.Count == 0) continue;
                    string unit = "";
                    int scaler = 0;
                    // sql is reused from here on to hold the dotted OBIS text and then its hex
                    // form.
                    sql = tmptable.Rows[0]["Obis"].ToString();
                    int dlmscmdid = Convert.ToInt32(tmptable.Rows[0]["CmdID"].ToString());
                    // Each dotted part becomes one byte printed as two hex digits, so
                    // "1.0.32.7.0.255" turns into "0100200700FF"; a part that is not a number from
                    // 0 to 255 makes Convert.ToByte throw out of the loop.
                    string[] strarray = sql.Split('.');
                    sql = "";
                    for (int j = 0; j < strarray.Length; j++)
                        sql += Convert.ToByte(strarray[j]).ToString("X2");
                    // The command is ClassID, hex OBIS and Attribute joined, for example "0003" +
                    // "0100200700FF" + "0200".
                    cmdstr = tmptable.Rows[0]["ClassID"].ToString() + sql + tmptable.Rows[0]["Attribute"].ToString();

                    // The table's scaler is used unless the meter supplies one in the block below.
                    scaler = Convert.ToInt16(tmptable.Rows[0]["scaler"].ToString());
                    unit = tmptable.Rows[0]["DataUnits"].ToString();
                    string classid = tmptable.Rows[0]["ClassID"].ToString();
                    // For register classes 3 and 4 when the value attribute 0200 is read,
                    // attribute 0300 (scaler_unit) is read first with the same class and OBIS, so
                    // the meter's own scaler replaces the table's.
                    if ((classid == "0003" || classid == "0004") && tmptable.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        //电能表需要读取scaler 和 unit
                        string scalerunit = tmptable.Rows[0]["ClassID"].ToString() + sql + "0300";
                        protocol.MeterCmd = scalerunit;
                        sql = protocol.Read();
                        // If the scaler read fails the slot is logged as failed and skipped, so
                        // the value itself is never read.
                        if (sql == "" || sql == null)
                        {
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        sql = format.GetDetailData_DLMS(sql);
                        // The parsed reply is expected as "scaler,unit"; the first part overrides
                        // scaler and the second is a DLMS unit code looked up by GetDlmsUnit.
                        string[] strscaler_unit = sql.Split(',');
                        scaler = Convert.ToInt16(strscaler_unit[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(strscaler_unit[1]));
                    }
                    // MeterCmd is set again here because the scaler read above may have left the
                    // attribute-0300 command in it.
                    protocol.MeterCmd = cmdstr;
                    sql = protocol.Read();
                    if (sql == "" || sql == null)
                    {
                        (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // Parsed once. Each value is clamped to its spin box's Minimum and Maximum
                    // before it is shown, as NumericUpDown.Value throws outside them.
                    decimal deetaildata = Convert.ToDecimal(format.GetDetailDataWithScalerAndUnit(dlmscmdid, sql, scaler, ""));
                    // Uses the same slot index as the first switch to pick the spin box that
                    // receives the value.
                    switch (i)
                    {
                        case 0:
                            // A reply below the control's Minimum is shown as the Minimum. For
                            // example, 0 from the meter appears as 1 in a box whose Minimum is 1.
                            // A reply above its Maximum is shown as the Maximum.
                            numLowVoltageValue1.Value = ClampToRange(numLowVoltageValue1, deetaildata);
                            break;
                        case 1:
                            numLowVoltageTime.Value = ClampToRange(numLowVoltageTime, deetaildata);
                            break;
                        case 2:
                            numOverVoltageValue.Value = ClampToRange(numOverVoltageValue, deetaildata);
                            break;
                        case 3:
                            numOverVoltageTime.Value = ClampToRange(numOverVoltageTime, deetaildata);
                            break;
                        case 4:
                            numCurrentFXDelay.Value = ClampToRange(numCurrentFXDelay, deetaildata);
                            break;
                        case 5:
                            numLostCurrentValue.Value = ClampToRange(numLostCurrentValue, deetaildata);
                            break;
                        case 6:
                            // The write handler sends this setting multiplied by 10000, so
                            // dividing here restores it; a reply of 69000 is shown as 6.9.
                            numOverLoadValue.Value = ClampToRange(numOverLoadValue, deetaildata / 10000m);
                            break;
                        case 7:
                            numOverLoadTime.Value = ClampToRange(numOverLoadTime, deetaildata);
                            break;
                        case 8:
                            numOverLoadTime2.Value = ClampToRange(numOverLoadTime2, deetaildata);
                            break;
                        case 9:
                            numOverCurrentValue.Value = ClampToRange(numOverCurrentValue, deetaildata);
                            break;
                        case 10:
                            nudOverCurrentDelay.Value = ClampToRange(nudOverCurrentDelay, deetaildata);
                            break;
                        case 11:
                            nudOverLoadOpen.Value = ClampToRange(nudOverLoadOpen, deetaildata);
                            break;
                        case 12:
                            nudMissNeutral.Value = ClampToRange(nudMissNeutral, deetaildata);
                            break;
                        case 13:
                            numCutPhaseDelay.Value = ClampToRange(numCutPhaseDelay, deetaildata);
                            break;
                        case 14:
                            numCutPhaseValue.Value = ClampToRange(numCutPhaseValue, deetaildata);
                            break;
                        case 15:
                            numRatio.Value = ClampToRange(numRatio, deetaildata);
                            break;
                    }
                }
            }
            finally
            {
                // Runs on success, on early return after a failed handshake or stop, and on an
                // exception, so the port is never left open by this handler.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Sends the value of every checked setting to the meter in slot order; a failed write is
        /// logged in red and the remaining slots are still tried.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string metno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, baud);
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), metno);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waittime;

            string log = "";
            FormatData format = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref log))//连接表计
                {
                    (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(log));
                    return;
                }
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string cmdstr = string.Empty;
                string writedata = string.Empty;
                // Same sixteen slots and command ids as the read handler; each case also prepares
                // writedata as the text to be packed.
                for (int i = 0; i < 16; i++)
                {
                    // Gives pending window messages a turn before each write, as in the read loop.
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckLowVoltageValue1.Checked) continue;
                            cmdid = 501002;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            // Two-decimal settings are sent as whole hundredths; 207.00 becomes
                            // "20700", and the int cast drops any further fraction toward zero.
                            writedata = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1:
                            if (!ckLowVoltageTime.Checked) continue;
                            cmdid = 501003;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            // Whole-number delays are sent as the decimal's own text, for example
                            // "30", with no scaling.
                            writedata = numLowVoltageTime.Value.ToString();
                            break;
                        case 2:
                            if (!ckOverVoltageValue.Checked) continue;
                            cmdid = 501000;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckOverVoltageValue.Text + "......");
                            writedata = ((int)(numOverVoltageValue.Value * 100)).ToString();
                            break;
                        case 3:
                            if (!ckOverVoltageTime.Checked) continue;
                            cmdid = 501001;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            writedata = numOverVoltageTime.Value.ToString();
                            break;
                        case 4:
                            if (!ckCurrentFXDelay.Checked) continue;
                            cmdid = 501013;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            writedata = numCurrentFXDelay.Value.ToString();
                            break;
                        case 5:
                            if (!ckLostCurrentValue.Checked) continue;
                            cmdid = 501017;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckLostCurrentValue.Text + "......");
                            writedata = ((int)(numLostCurrentValue.Value * 100)).ToString();
                            break;
                        case 6:
                            if (!ckOverLoadValue.Checked) continue;
                            cmdid = 511010;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            // Sent in ten-thousandths to match the division by 10000 on read; 6.9
                            // becomes "69000".
                            writedata = ((int)(numOverLoadValue.Value * 10000)).ToString();
                            break;
                        case 7:
                            if (!ckOverLoadTime.Checked) continue;
                            cmdid = 511011;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckOverLoadTime.Text + "......");
                            // The int cast gives plain digits, so 30 is sent as "30".
                            writedata = ((int)numOverLoadTime.Value).ToString();
                            break;
                        case 8:
                            if (!ckOverLoadTime2.Checked) continue;
                            cmdid = 511012;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckOverLoadTime2.Text + "......");
                            writedata = ((int)numOverLoadTime2.Value).ToString();
                            break;
                        case 9:
                            if (!cbOverCurrentValue.Checked) continue;
                            cmdid = 501023;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            writedata = ((int)(numOverCurrentValue.Value * 100)).ToString();
                            break;
                        case 10:
                            if (!cbOverCurrentDelay.Checked) continue;
                            cmdid = 501024;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            writedata = ((int)nudOverCurrentDelay.Value).ToString();
                            break;
                        case 11:
                            if (!cbOverLoadOpen.Checked) continue;
                            cmdid = 500095;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            writedata = nudOverLoadOpen.Value.ToString();
                            break;
                        case 12:
                            if (!cbComOpen.Checked) continue;
                            cmdid = 500096;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            writedata = ((int)nudMissNeutral.Value).ToString();
                            break;
                        case 13:
                            if (!ckCutPhaseDelay.Checked) continue;
                            cmdid = 501011;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckCutPhaseDelay.Text + "......");
                            writedata = numCutPhaseDelay.Value.ToString();
                            break;
                        case 14:
                            if (!ckCutPhaseValue.Checked) continue;
                            cmdid = 501022;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            writedata = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;
                        case 15:
                            if (!ckRatio.Checked) continue;
                            cmdid = 500122;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckRatio.Text + "......");
                            writedata = numRatio.Value.ToString();
                            break;
                        default: return;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable tmptable = database.GetTable(sql);
                    if (tmptable.Rows.Count == 0) continue;
                    // DataType from the table tells PackDlmsFormatData how to encode writedata for
                    // this command.
                    int datatype = Convert.ToInt16(tmptable.Rows[0]["DataType"].ToString());
                    sql = tmptable.Rows[0]["Obis"].ToString();
                    string[] strarray = sql.Split('.');
                    sql = "";
                    for (int j = 0; j < strarray.Length; j++)
                        sql += Convert.ToByte(strarray[j]).ToString("X2");

                    // Built the same way as on read: ClassID, hex OBIS bytes, then Attribute.
                    cmdstr = tmptable.Rows[0]["ClassID"].ToString() + sql + tmptable.Rows[0]["Attribute"].ToString();
                    // Write_YN from the table is handed to the protocol as WriteOrAction for this
                    // command.
                    protocol.WriteOrAction = Convert.ToInt16(tmptable.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = cmdstr;
                    // writedata from the matching case is packed into the DLMS data form for the
                    // command's DataType before the write.
                    protocol.WriteData = format.PackDlmsFormatData(writedata, datatype);
                    // A false result logs the protocol's error text and moves on, so one rejected
                    // setting does not stop the later ones.
                    bool writeflag = protocol.Write();
                    if (!writeflag)
                    {
                        (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Always resets the meter, closes the port and re-enables the write button,
                // whichever way the loop ended.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Captions are translated first, then font settings from sys.cfg are applied to the whole
        /// control, then the meter kind decides whether panel3 is hidden.
        /// </summary>
        private void EventParameter_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            this.MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            // Uses the same ini object, so the font comes from the same sys.cfg file as the port
            // settings.
            FontSettingHelper.FontSettings(ini, this);
            // The test upper-cases the kind first, so "plc" or "Plc" counts as PLC; any other
            // kind, including an empty one, hides panel3.
            if (!this.MeterKind.ToUpper().Contains("PLC"))
            {
                //外置表隐藏部分控件
                this.panel3.Visible = false;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
        }

        private void ckLowVoltageValue1_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shared Leave handler for the spin boxes on the visible panels; it passes the sender and
        /// event straight to NumericUpDownUtils.NumericChanged.
        /// </summary>
        private void NUDValueLeave(object sender, EventArgs e)
        {
            PRIRALIO.Utils.NumericUpDownUtils.NumericChanged(sender, e);
        }

    }
}
