/*
 * Presents a set of meter event thresholds and delays that can be read from a meter, written to
 * it, or exported to a configuration file. Each of the three actions walks the same twenty items
 * in a fixed order and skips any item whose check box is cleared. For each remaining item it looks
 * up the command id in the Command_DLMS table and builds a DLMS request string from the row's
 * ClassID, Obis and Attribute columns. Reading and writing open a serial link configured from
 * sys.cfg, hand-shake, run the item loop, and reset the meter and close the port in a finally
 * block. A shared stop flag, checked once per item, lets the Stop button end any of the loops
 * early.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.EM1011
{
    public partial class EventParameter : UserControl
    {
        /// <summary>
        /// Holds the owning Main_EM1011 as a plain Form, so every log call below casts it back to
        /// Main_EM1011 to reach WriteLogInRichedit.
        /// </summary>
        Form main = null;

        /// <summary>
        /// Looks up localized strings by key; used for the captions in GetLocalLanguage and for the
        /// ShakeHand, Success and Failure log texts.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Used by the write path to pack item values and by the closing operator write; the read
        /// and export paths create their own FormatData instead.
        /// </summary>
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Shared cancel flag: read and write clear it when they start, the Stop button sets it,
        /// and all three item loops return as soon as they see it set.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Source of command metadata; each loop queries its Command_DLMS table once for every
        /// checked item.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// canread and canwrite set the starting enabled state of the Read and Write buttons; the
        /// click handlers later disable and re-enable their own button around each run.
        /// </summary>
        public EventParameter(Main_EM1011 m, bool canread, bool canwrite)
        {
            // Must run first so the buttons exist before their Enabled state is set.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Copies the master check box state onto the item check boxes in the group box.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only direct children of gbMeterPara are visited; the buttons sit in panel2 and are
            // not check boxes anyway.
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox ck = c as CheckBox;
                // Only visible boxes are changed, so hidden items keep whatever state they had,
                // and the loops keep skipping them unless they are checked some other way. ckAll
                // is itself a visible child of gbMeterPara, so it is assigned its own value, which
                // leaves it unchanged.
                if (ck != null && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Replaces the designer captions with localized text when the control loads.
        /// </summary>
        private void GetLocalLanguage()
        {
            // The control title and ckAll share one key; the export handler writes this title as
            // the first entry of the file.
            this.Text = lang.GetLanguage("EventParameter");
            this.ckAll.Text = lang.GetLanguage("EventParameter");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");

            // Most keys are "DlmsCmd" followed by the CmdID the loops use for the same box. For
            // example, ckLowVoltageValue1 uses DlmsCmd501002, and its read and write items use
            // CmdID 501002.
            this.ckLowVoltageValue1.Text = lang.GetLanguage("DlmsCmd501002");
            this.ckLowVoltageTime.Text = lang.GetLanguage("DlmsCmd501003");
            this.ckOverVoltageValue1.Text = lang.GetLanguage("DlmsCmd501000");
            this.ckOverVoltageTime.Text = lang.GetLanguage("DlmsCmd501001");
            this.ckCutPhaseDelay.Text = lang.GetLanguage("DlmsCmd501011");
            this.ckNXXDelay.Text = lang.GetLanguage("DlmsCmd501012");
            this.ckCurrentFXDelay.Text = lang.GetLanguage("DlmsCmd501013");

            this.ckNeutralDelayStart.Text = lang.GetLanguage("DlmsCmd501042");
            this.ckNeutralDelayEnd.Text = lang.GetLanguage("DlmsCmd501043");
            this.ckReverseCurrentValue.Text = lang.GetLanguage("DlmsCmd501044");
            this.ckGridQuityValue.Text = lang.GetLanguage("DlmsCmd501017");
            this.ckFJXTime.Text = lang.GetLanguage("DlmsCmd501018");
            this.ckLostPowerDelay.Text = lang.GetLanguage("DlmsCmd501019");

            this.ckLowVoltageValue2.Text = lang.GetLanguage("DlmsCmd501020");
            this.ckOverVoltageValue2.Text = lang.GetLanguage("DlmsCmd501021");
            this.ckCutPhaseValue.Text = lang.GetLanguage("DlmsCmd501022");
            // An exception to the key pattern: this box's items use CmdID 511010, but its caption
            // comes from a named key.
            this.ckOverLoadValue.Text = lang.GetLanguage("OverLoadThresholdLevel1");
            this.ckOverLoadValue2.Text = lang.GetLanguage("DlmsCmd511021");

            // cbOpenCurrent and cbMissNeutral are assigned again below, and only the later
            // assignment survives.
            this.cbOpenCurrent.Text = lang.GetLanguage("DlmsCmd511011");
            this.cbMissNeutral.Text = lang.GetLanguage("DlmsCmd511012");
            this.cbPowerOutage.Text = lang.GetLanguage("DlmsCmd500102");

            this.cbBtnBypass.Text = lang.GetLanguage("DlmsCmd501040");

            // These overwrite the captions set a few lines above, leaving keys that match CmdIDs
            // 501026 and 501041, the ids the loops use for these boxes.
            this.cbOpenCurrent.Text = lang.GetLanguage("DlmsCmd501026");
            this.cbMissNeutral.Text = lang.GetLanguage("DlmsCmd501041");
        }

        /// <summary>
        /// Reads each checked item from the meter and shows the result in its numeric box.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            // Connection settings come from sys.cfg next to the executable, with a default for
            // each missing key (COM1, 1200 baud, 200 and 1500 for the two timings). A non-numeric
            // value in the file makes Convert throw before the try block, so the handler ends
            // before any port settings are applied.
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comName = inifile.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));

            uint loopNums = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared here so that a Stop pressed during an earlier run does not end this run at
            // once.
            this.stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            string meterNo = inifile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = inifile.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = inifile.ReadStrValue("Config", "MeterAddr", "");
            string password = inifile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(comName, baudRate);
            // Both addresses are left-padded to two characters: the default "17" stays "17", "5"
            // becomes "05", and an empty MeterAddr becomes "00".
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;

            protocol.EK = null;
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waitTime;

            string errorMsg = "";

            FormatData DataTrans = new FormatData();
            // Every exit passes through the finally block, including the hand-shake failure and a
            // stop, and that block resets the meter, closes the port and restores the cursor and
            // button.
            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Nothing is read when the hand-shake fails; errorMsg serves as the language key
                // for the dialog text.
                if (!protocol.ShakingHand(ref errorMsg))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorMsg));
                    return;
                }
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strSql = string.Empty;
                string obis = string.Empty;
                decimal v = 0;
                // The loop index picks the check box and CmdID in this switch and the target box
                // in the second switch below, so the twenty cases of both switches must stay in
                // step.
                for (int m = 0; m < 20; m++)
                {
                    // The handler runs on the UI thread, so pumping messages here is what lets a
                    // Stop click set the flag between items.
                    Application.DoEvents();
                    if (this.stop)
                        return;

                    int CmdID = 0;
                    switch (m)
                    {
                        case 0:
                            // A continue inside the switch moves to the next loop index, so
                            // unchecked items are skipped with no log line and no meter traffic.
                            if (!ckLowVoltageValue1.Checked) continue;
                            CmdID = 501002;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckLowVoltageValue1.Text + "......");
                            break;
                        case 1:
                            if (!ckLowVoltageValue2.Checked) continue;
                            CmdID = 501020;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckLowVoltageValue2.Text + "......");
                            break;
                        case 2:
                            if (!ckLowVoltageTime.Checked) continue;
                            CmdID = 501003;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckLowVoltageTime.Text + "......");
                            break;
                        case 3:
                            if (!ckOverVoltageValue1.Checked) continue;
                            CmdID = 501000;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckOverVoltageValue1.Text + "......");
                            break;
                        case 4:
                            if (!ckOverVoltageValue2.Checked) continue;
                            CmdID = 501021;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckOverVoltageValue2.Text + "......");
                            break;
                        case 5:
                            if (!ckOverVoltageTime.Checked) continue;
                            CmdID = 501001;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckOverVoltageTime.Text + "......");
                            break;
                        case 6:
                            if (!ckCutPhaseDelay.Checked) continue;
                            CmdID = 501011;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckCutPhaseDelay.Text + "......");
                            break;
                        case 7:
                            if (!ckCutPhaseValue.Checked) continue;
                            CmdID = 501022;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckCutPhaseValue.Text + "......");
                            break;
                        case 8:
                            if (!ckNXXDelay.Checked) continue;
                            CmdID = 501012;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckNXXDelay.Text + "......");
                            break;
                        case 9:
                            if (!ckCurrentFXDelay.Checked) continue;
                            CmdID = 501013;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckCurrentFXDelay.Text + "......");
                            break;
                        case 10:
                            if (!ckNeutralDelayStart.Checked) continue;
                            CmdID = 501042;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckNeutralDelayStart.Text + "......");
                            break;
                        case 11:
                            if (!ckNeutralDelayEnd.Checked) continue;
                            CmdID = 501043;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckNeutralDelayEnd.Text + "......");
                            break;
                        case 12:
                            if (!ckReverseCurrentValue.Checked) continue;
                            CmdID = 501044;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckReverseCurrentValue.Text + "......");
                            break;
                        case 13:
                            if (!ckFJXTime.Checked) continue;
                            CmdID = 501018;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckFJXTime.Text + "......");
                            break;
                        case 14:
                            if (!ckOverLoadValue.Checked) continue;
                            CmdID = 511010;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckOverLoadValue.Text + "......");
                            break;
                        case 15:
                            if (!ckOverLoadValue2.Checked) continue;
                            CmdID = 511021;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckOverLoadValue2.Text + "......");
                            break;
                        case 16:
                            if (!cbOpenCurrent.Checked) continue;
                            CmdID = 501026;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.cbOpenCurrent.Text + "......");
                            break;
                        case 17:
                            if (!cbMissNeutral.Checked) continue;
                            CmdID = 501041;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.cbMissNeutral.Text + "......");
                            break;
                        case 18:
                            if (!cbPowerOutage.Checked) continue;
                            CmdID = 500102;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.cbPowerOutage.Text + "......");
                            break;
                        case 19:
                            if (!cbBtnBypass.Checked) continue;
                            CmdID = 501040;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.cbBtnBypass.Text + "......");
                            break;
                    }
                    // Every index either continues or sets a nonzero id, so this guard only
                    // matters if a case is added without one.
                    if (CmdID == 0) continue;

                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, CmdID);
                    DataTable dtCmd = database.GetTable(strSql);
                    // An id with no table row is skipped silently, leaving the item's "......" log
                    // text with no Success or Failure after it.
                    if (dtCmd.Rows.Count == 0) continue;

                    int scaler = 0;
                    string unit = "";

                    // The request string is ClassID + converted OBIS + Attribute, all taken from
                    // the same row. strSql is reused here to hold the OBIS text and later the
                    // meter reply.
                    strSql = dtCmd.Rows[0]["Obis"].ToString();
                    int dataID = Convert.ToInt32(dtCmd.Rows[0]["CmdID"].ToString());
                    strSql = DataTrans.OBISToString(strSql);
                    obis = dtCmd.Rows[0]["ClassID"].ToString() + strSql + dtCmd.Rows[0]["Attribute"].ToString();
                    // The table scaler is the default; for register-type objects it is replaced
                    // below by the value read from the meter.
                    scaler = Convert.ToInt16(dtCmd.Rows[0]["scaler"].ToString());
                    unit = dtCmd.Rows[0]["DataUnits"].ToString();
                    string classID = dtCmd.Rows[0]["ClassID"].ToString();
                    // For classes 0003 and 0004 read at attribute 0200, attribute 0300 of the same
                    // object is read first. In DLMS registers that attribute carries the scaler
                    // and unit, so the meter's own scaling overrides the table's.
                    if ((classID == "0003" || classID == "0004") && dtCmd.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // Only the attribute changes; the class and OBIS stay the same, as in
                        // "0003" + OBIS + "0300".
                        string reg_obis = dtCmd.Rows[0]["ClassID"].ToString() + strSql + "0300";
                        protocol.MeterCmd = reg_obis;
                        strSql = protocol.Read();
                        if (strSql == "" || strSql == null)
                        {
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                            // A failed scaler read skips the whole item rather than falling back
                            // to the table scaler.
                            continue;
                        }
                        strSql = DataTrans.GetDetailData_DLMS(strSql);
                        // The parsed reply is expected as "scaler,unit": the first field becomes
                        // the scaler, and the second is read as a byte code and turned into a unit
                        // string.
                        string[] s = strSql.Split(new char[] { ',' });
                        scaler = Convert.ToInt16(s[0]);
                        unit = DataTrans.GetDlmsUnit(Convert.ToByte(s[1]));
                    }
                    // The value itself is read with the row's original attribute, after the
                    // optional scaler read.
                    protocol.MeterCmd = obis;
                    strSql = protocol.Read();
                    if (strSql == "" || strSql == null)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // This conversion runs for every item, including 14 and 15, which convert
                    // their own string again below. Any reply that does not parse as a decimal
                    // therefore throws out of the loop and ends the run through the finally block.
                    v = Convert.ToDecimal(DataTrans.GetDetailDataWithScalerAndUnit(dataID, strSql, scaler, ""));
                    // Uses the same index order as the first switch. Item 12 fills
                    // numLostCurrentValue, the box the write loop sends for ckReverseCurrentValue.
                    switch (m)
                    {
                        case 0:
                            // Each value is clamped to its control's Minimum and Maximum (600,
                            // 900 or 3600 depending on the field) before it is shown, as the
                            // Value setter throws ArgumentOutOfRangeException outside them.
                            numLowVoltageValue1.Value = ClampToRange(numLowVoltageValue1, v);
                            break;
                        case 1:
                            numLowVoltageValue2.Value = ClampToRange(numLowVoltageValue2, v);
                            break;
                        case 2:
                            numLowVoltageTime.Value = ClampToRange(numLowVoltageTime, v);
                            break;
                        case 3:
                            numOverVoltageValue1.Value = ClampToRange(numOverVoltageValue1, v);
                            break;
                        case 4:
                            numOverVoltageValue2.Value = ClampToRange(numOverVoltageValue2, v);
                            break;
                        case 5:
                            numOverVoltageTime.Value = ClampToRange(numOverVoltageTime, v);
                            break;
                        case 6:
                            numCutPhaseDelay.Value = ClampToRange(numCutPhaseDelay, v);
                            break;
                        case 7:
                            numCutPhaseValue.Value = ClampToRange(numCutPhaseValue, v);
                            break;
                        case 8:
                            numNXXDelay.Value = ClampToRange(numNXXDelay, v);
                            break;
                        case 9:
                            numCurrentFXDelay.Value = ClampToRange(numCurrentFXDelay, v);
                            break;
                        case 10:
                            numNeutralDelaySart.Value = ClampToRange(numNeutralDelaySart, v);
                            break;
                        case 11:
                            numNeutralDelayEnd.Value = ClampToRange(numNeutralDelayEnd, v);
                            break;
                        case 12:
                            numLostCurrentValue.Value = ClampToRange(numLostCurrentValue, v);
                            break;
                        case 13:
                            numFJXTime.Value = ClampToRange(numFJXTime, v);
                            break;
                        case 14:
                            strSql = DataTrans.GetDetailDataWithScalerAndUnit(dataID, strSql, scaler, "");
                            // Overload values are stored scaled by 10000: a reply of "15000" shows
                            // 1.5, and a reply of "0" is treated as "10000" and shows 1.0. The
                            // box's limits are 1 and 82.8, since the decimal built from 828 with
                            // scale byte 1 in its flags is 82.8.
                            numOverLoadValue.Value = ClampToRange(numOverLoadValue, Convert.ToDecimal(strSql == "0" ? "10000" : strSql) / 10000.0M);
                            break;
                        case 15:
                            strSql = DataTrans.GetDetailDataWithScalerAndUnit(dataID, strSql, scaler, "");
                            numOverLoadValue2.Value = ClampToRange(numOverLoadValue2, Convert.ToDecimal(strSql == "0" ? "10000" : strSql) / 10000.0M);
                            break;
                        case 16:
                            nudOpenCurrent.Value = ClampToRange(nudOpenCurrent, v);
                            break;
                        case 17:
                            nudMissNeutral.Value = ClampToRange(nudMissNeutral, v);
                            break;
                        case 18:
                            nudPowerOutage.Value = ClampToRange(nudPowerOutage, v);
                            break;
                        case 19:
                            nudBypass.Value = ClampToRange(nudBypass, v);
                            break;
                    }
                }
            }
            finally
            {
                // Runs after the early returns as well as after a full pass, so the link is
                // released however the loop ended.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes each checked item's box value to the meter, then records the operator name on the
        /// meter.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The connection setup repeats the read handler step for step, reading the same
            // sys.cfg keys with the same defaults.
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comName = inifile.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));

            uint loopNums = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            string meterNo = inifile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = inifile.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = inifile.ReadStrValue("Config", "MeterAddr", "");
            string password = inifile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(comName, baudRate);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;

            protocol.EK = null;
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waitTime;

            string errorMsg = "";

            FormatData DataTrans = new FormatData();
            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed hand-shake returns before any write, including the operator write at
                // the end.
                if (!protocol.ShakingHand(ref errorMsg))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorMsg));
                    return;
                }
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strSql = string.Empty;
                string obis = string.Empty;
                // Carries each item's integer text from the switch to PackDlmsFormatData; every
                // case that does not continue overwrites it.
                string value = string.Empty;
                string operater;
                bool result;
                // Uses the same twenty-item order and CmdIDs as the read loop. Each case also
                // turns its box value into the integer text that gets packed.
                for (int m = 0; m < 20; m++)
                {
                    Application.DoEvents();
                    if (this.stop)
                        return;

                    int CmdID = 0;
                    switch (m)
                    {
                        case 0:
                            if (!ckLowVoltageValue1.Checked) continue;
                            CmdID = 501002;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckLowVoltageValue1.Text + "......");
                            // Voltage thresholds are sent in hundredths, so 220.50 V becomes
                            // 22050. The int cast drops any fraction, but the box allows only two
                            // decimals, so nothing is cut off.
                            value = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1:
                            if (!ckLowVoltageValue2.Checked) continue;
                            CmdID = 501020;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckLowVoltageValue2.Text + "......");
                            value = ((int)(numLowVoltageValue2.Value * 100)).ToString();
                            break;
                        case 2:
                            if (!ckLowVoltageTime.Checked) continue;
                            CmdID = 501003;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckLowVoltageTime.Text + "......");
                            // Delay boxes have no decimal places, so the plain decimal text is
                            // already an integer such as "60".
                            value = numLowVoltageTime.Value.ToString();
                            break;
                        case 3:
                            if (!ckOverVoltageValue1.Checked) continue;
                            CmdID = 501000;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckOverVoltageValue1.Text + "......");
                            value = ((int)(numOverVoltageValue1.Value * 100)).ToString();
                            break;
                        case 4:
                            if (!ckOverVoltageValue2.Checked) continue;
                            CmdID = 501021;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckOverVoltageValue2.Text + "......");
                            value = ((int)(numOverVoltageValue2.Value * 100)).ToString();
                            break;
                        case 5:
                            if (!ckOverVoltageTime.Checked) continue;
                            CmdID = 501001;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckOverVoltageTime.Text + "......");
                            value = numOverVoltageTime.Value.ToString();
                            break;
                        case 6:
                            if (!ckCutPhaseDelay.Checked) continue;
                            CmdID = 501011;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckCutPhaseDelay.Text + "......");
                            value = numCutPhaseDelay.Value.ToString();
                            break;
                        case 7:
                            if (!ckCutPhaseValue.Checked) continue;
                            CmdID = 501022;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckCutPhaseValue.Text + "......");
                            value = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;
                        case 8:
                            if (!ckNXXDelay.Checked) continue;
                            CmdID = 501012;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckNXXDelay.Text + "......");
                            value = numNXXDelay.Value.ToString();
                            break;
                        case 9:
                            if (!ckCurrentFXDelay.Checked) continue;
                            CmdID = 501013;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckCurrentFXDelay.Text + "......");
                            value = numCurrentFXDelay.Value.ToString();
                            break;
                        case 10:
                            if (!ckNeutralDelayStart.Checked) continue;
                            CmdID = 501042;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckNeutralDelayStart.Text + "......");
                            value = numNeutralDelaySart.Value.ToString();
                            break;
                        case 11:
                            if (!ckNeutralDelayEnd.Checked) continue;
                            CmdID = 501043;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckNeutralDelayEnd.Text + "......");
                            value = numNeutralDelayEnd.Value.ToString();
                            break;
                        case 12:
                            if (!ckReverseCurrentValue.Checked) continue;
                            CmdID = 501044;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckReverseCurrentValue.Text + "......");
                            // Item 12 sends numLostCurrentValue in hundredths, so 1.25 A becomes
                            // 125; the read loop fills the same box for this check box.
                            value = ((int)(numLostCurrentValue.Value * 100)).ToString();
                            break;
                        case 13:
                            if (!ckFJXTime.Checked) continue;
                            CmdID = 501018;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckFJXTime.Text + "......");
                            value = numFJXTime.Value.ToString();
                            break;
                        case 14:
                            if (!ckOverLoadValue.Checked) continue;
                            CmdID = 511010;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckOverLoadValue.Text + "......");
                            // Overload thresholds are sent in ten-thousandths, the inverse of the
                            // read side's divide. A value of 1.5 becomes 15000, and the 82.8
                            // maximum becomes 828000, well within int range.
                            value = ((int)(numOverLoadValue.Value * 10000)).ToString();
                            break;
                        case 15:
                            if (!ckOverLoadValue2.Checked) continue;
                            CmdID = 511021;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.ckOverLoadValue2.Text + "......");
                            value = ((int)(numOverLoadValue2.Value * 10000)).ToString();
                            break;
                        case 16:
                            if (!cbOpenCurrent.Checked) continue;
                            CmdID = 501026;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.cbOpenCurrent.Text + "......");
                            // These boxes have no decimal places, so the int cast only changes the
                            // text form; 30 stays "30".
                            value = ((int)nudOpenCurrent.Value).ToString();
                            break;
                        case 17:
                            if (!cbMissNeutral.Checked) continue;
                            CmdID = 501041;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.cbMissNeutral.Text + "......");
                            value = ((int)nudMissNeutral.Value).ToString();
                            break;
                        case 18:
                            if (!cbPowerOutage.Checked) continue;
                            CmdID = 500102;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.cbPowerOutage.Text + "......");
                            value = ((int)nudPowerOutage.Value).ToString();
                            break;
                        case 19:
                            if (!cbBtnBypass.Checked) continue;
                            CmdID = 501040;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, this.cbBtnBypass.Text + "......");
                            value = nudBypass.Value.ToString();
                            break;
                    }
                    // Every index either continues or sets both CmdID and value, so the lookup
                    // always uses a real id paired with this item's own value.
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, CmdID);
                    DataTable dtCmd = database.GetTable(strSql);
                    if (dtCmd.Rows.Count == 0) continue;

                    // The DataType column chooses how PackDlmsFormatData encodes the value text
                    // for the meter.
                    int DataType = Convert.ToInt16(dtCmd.Rows[0]["DataType"].ToString());

                    strSql = dtCmd.Rows[0]["Obis"].ToString();
                    strSql = DataTrans.OBISToString(strSql);
                    obis = dtCmd.Rows[0]["ClassID"].ToString() + strSql + dtCmd.Rows[0]["Attribute"].ToString();
                    // Write_YN from the row is stored before every write, so one item's mode never
                    // carries over to the next.
                    protocol.WriteOrAction = Convert.ToInt16(dtCmd.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = obis;
                    protocol.WriteData = format.PackDlmsFormatData(value, DataType);
                    result = protocol.Write();
                    // A failed write is logged in red and the loop moves on, so later checked
                    // items are still attempted.
                    if (!result)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // Reached whenever the loop finishes without a stop, even if no item was checked
                // or every write failed. The operator name from sys.cfg is converted to hex text
                // and written to OBIS 0.0.96.1.3.255 (class 0001, attribute 0200), packed as type
                // 9, the DLMS octet-string type.
                operater = inifile.ReadStrValue("Config", "Operator", "");
                // Set explicitly because the last item left WriteOrAction at that row's Write_YN
                // value.
                protocol.WriteOrAction = 1;
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(operater), 9);
                result = protocol.Write();
            }
            finally
            {
                // As in the read handler, this runs on every exit from the try, including the
                // early returns.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Localizes the captions once the control loads, replacing the designer texts.
        /// </summary>
        private void EventParameter_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Only sets the flag; a running loop sees it at its next item, after Application.DoEvents
        /// has let this click through.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            this.stop = true;
        }

        /// <summary>
        /// Builds a configuration file from the checked items without contacting the meter.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData DataTrans = new FormatData();
            try
            {
                // No link is opened here, so the finally block only has the cursor to restore.
                this.Cursor = Cursors.WaitCursor;

                ArrayList objList = new ArrayList();
                string strSql = string.Empty;
                string obis = string.Empty;
                string value = string.Empty;
                // The first entry is "#" plus the control's localized title, and each exported
                // item then adds one line.
                objList.Add("#" + this.Text);
                for (int m = 0; m < 20; m++)
                {
                    Application.DoEvents();
                    // Returns before saving if the shared stop flag is set, so no file is written
                    // in that case.
                    if (this.stop)
                        return;

                    int CmdID = 0;
                    // The scaling in each case matches the write handler exactly, so an exported
                    // entry holds the same packed data a write would send.
                    switch (m)
                    {
                        case 0:
                            if (!ckLowVoltageValue1.Checked) continue;
                            CmdID = 501002;
                            value = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1:
                            if (!ckLowVoltageValue2.Checked) continue;
                            CmdID = 501020;
                            value = ((int)(numLowVoltageValue2.Value * 100)).ToString();
                            break;
                        case 2:
                            if (!ckLowVoltageTime.Checked) continue;
                            CmdID = 501003;
                            value = numLowVoltageTime.Value.ToString();
                            break;
                        case 3:
                            if (!ckOverVoltageValue1.Checked) continue;
                            CmdID = 501000;
                            value = ((int)(numOverVoltageValue1.Value * 100)).ToString();
                            break;
                        case 4:
                            if (!ckOverVoltageValue2.Checked) continue;
                            CmdID = 501021;
                            value = ((int)(numOverVoltageValue2.Value * 100)).ToString();
                            break;
                        case 5:
                            if (!ckOverVoltageTime.Checked) continue;
                            CmdID = 501001;
                            value = numOverVoltageTime.Value.ToString();
                            break;
                        case 6:
                            if (!ckCutPhaseDelay.Checked) continue;
                            CmdID = 501011;
                            value = numCutPhaseDelay.Value.ToString();
                            break;
                        case 7:
                            if (!ckCutPhaseValue.Checked) continue;
                            CmdID = 501022;
                            value = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;
                        case 8:
                            if (!ckNXXDelay.Checked) continue;
                            CmdID = 501012;
                            value = numNXXDelay.Value.ToString();
                            break;
                        case 9:
                            if (!ckCurrentFXDelay.Checked) continue;
                            CmdID = 501013;
                            value = numCurrentFXDelay.Value.ToString();
                            break;
                        case 10:
                            if (!ckNeutralDelayStart.Checked) continue;
                            CmdID = 501042;
                            value = numNeutralDelaySart.Value.ToString();
                            break;
                        case 11:
                            if (!ckNeutralDelayEnd.Checked) continue;
                            CmdID = 501043;
                            value = numNeutralDelayEnd.Value.ToString();
                            break;
                        case 12:
                            if (!ckReverseCurrentValue.Checked) continue;
                            CmdID = 501044;
                            value = ((int)(numLostCurrentValue.Value * 100)).ToString();
                            break;
                        case 13:
                            if (!ckFJXTime.Checked) continue;
                            CmdID = 501018;
                            value = numFJXTime.Value.ToString();
                            break;
                        case 14:
                            if (!ckOverLoadValue.Checked) continue;
                            CmdID = 511010;
                            value = ((int)(numOverLoadValue.Value * 10000)).ToString();
                            break;
                        case 15:
                            if (!ckOverLoadValue2.Checked) continue;
                            CmdID = 511021;
                            value = ((int)(numOverLoadValue2.Value * 10000)).ToString();
                            break;
                        case 16:
                            if (!cbOpenCurrent.Checked) continue;
                            CmdID = 501026;
                            value = ((int)nudOpenCurrent.Value).ToString();
                            break;
                        case 17:
                            if (!cbMissNeutral.Checked) continue;
                            CmdID = 501041;
                            value = ((int)nudMissNeutral.Value).ToString();
                            break;
                        case 18:
                            if (!cbPowerOutage.Checked) continue;
                            CmdID = 500102;
                            value = ((int)nudPowerOutage.Value).ToString();
                            break;
                        case 19:
                            if (!cbBtnBypass.Checked) continue;
                            CmdID = 501040;
                            value = nudBypass.Value.ToString();
                            break;
                    }
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, CmdID);
                    DataTable dtCmd = database.GetTable(strSql);
                    // Items whose id has no table row are left out of the file.
                    if (dtCmd.Rows.Count == 0) continue;

                    int DataType = Convert.ToInt16(dtCmd.Rows[0]["DataType"].ToString());

                    strSql = dtCmd.Rows[0]["Obis"].ToString();
                    strSql = DataTrans.OBISToString(strSql);
                    obis = dtCmd.Rows[0]["ClassID"].ToString() + strSql + dtCmd.Rows[0]["Attribute"].ToString();
                    // value is replaced by its packed form; for example, the hundredths text
                    // "22050" is encoded according to the row's DataType before being joined to
                    // the request string.
                    value = DataTrans.PackDlmsFormatData(value, DataType);

                    // Each entry is "#*", then ClassID + OBIS + Attribute, then "*", then the
                    // packed data. The operator object written at the end of the write path is not
                    // added here.
                    objList.Add("#*" + obis + "*" + value);
                }

                // The CfgFile receives the whole list at once; if every item was unchecked, the
                // list holds only the title line.
                CfgFile cf = new CfgFile();
                cf.Save(objList);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
