/*
 * Reads and writes a fixed set of meter event parameters over DLMS, using a serial port configured
 * from sys.cfg, and reports each step in the main form's log. Both button handlers follow the same
 * path: load the port and address settings, handshake, then walk sixteen numbered slots. Each slot
 * ties one checkbox, one command ID and one input box together. For each checked slot the command
 * ID is looked up in the Command_DLMS table to build the meter identifier, and the port is reset
 * and closed in a finally block. The read and write loops share the slot numbering, so any change
 * to a slot must be made in both.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using Protocol;
using IniFiles;
using PRIRALIO.Properties;
using PRIRALIO.Utils;

namespace PRIRALIO.CN8N503
{
    public partial class EventParameter : UserControl
    {
        /// <summary>
        /// Kept as Form and cast back to Main_CN8N503 for every log call. The constructor only
        /// accepts a Main_CN8N503, so those casts hold.
        /// </summary>
        Form main = null;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked at the top of each read or write loop iteration after DoEvents. Both handlers
        /// set it to false before opening the port, so an earlier run's value never ends a new one.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Source of the Command_DLMS rows that turn a command ID into class ID, OBIS code,
        /// attribute, scaler, unit, data type and write mode.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled from sys.cfg on Load and used only to decide whether panel3 stays hidden.
        /// </summary>
        private string MeterKind = string.Empty;

        /// <summary>
        /// InitializeComponent must run first so the buttons exist before their Enabled state is
        /// set from the caller's permissions.
        /// </summary>
        public EventParameter(Main_CN8N503 m,bool canread,bool canwrite)
        {
            InitializeComponent();

            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Copies the master box's state to the option boxes that the read and write loops test.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control item in pnCheck.Controls)
            {
                CheckBox box = item as CheckBox;
                // Only visible boxes follow the master box, so hidden options keep their current
                // state. Visible reports false when the box or any parent container is hidden.
                if (box != null && box.Visible) box.Checked = ckAll.Checked;
            }

            // panel3 holds extra options, and its boxes are toggled only while the panel itself is
            // shown.
            if (panel3.Visible)
            {
                foreach (Control item in panel3.Controls)
                {
                    CheckBox box = item as CheckBox;
                    if (box != null && box.Visible) box.Checked = ckAll.Checked;
                }
            }

        }

        /// <summary>
        /// Replaces the designer captions with text from the language table. The loops log these
        /// same captions as progress text, so they appear in the log in the selected language.
        /// </summary>
        private void GetLocalLanguage()
        {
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
            ckOverLoadTime.Text = lang.GetLanguage("DlmsCmd511011"); ;
            ckOverLoadTime2.Text = lang.GetLanguage("DlmsCmd511012");
            // The read-only suffix matches the read-only text box beside this option.
            ckOverLoadExValue.Text = lang.GetLanguage("DlmsCmd511013") + "(" + lang.GetLanguage("ReadOnly") + ")";
            cbOverCurrentDelay.Text = lang.GetLanguage("DlmsCmd501024");
            cbOverCurrentValue.Text = lang.GetLanguage("DlmsCmd501023");
            cbOverLoadOpen.Text = lang.GetLanguage("DlmsCmd500095");
            cbComOpen.Text = lang.GetLanguage("DlmsCmd500096");
            ckRatio.Text = lang.GetLanguage("DlmsCmd500122");
        }

        /// <summary>
        /// Reads every checked slot from the meter and loads the scaled result into that slot's
        /// input box. A failure on one slot is logged, and the loop moves on to the next slot.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //参数初始化
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // The settings file is looked up next to the executable. Each key has a default, so a
            // missing BaudRate gives 1200. A value that is present but not a number makes Convert
            // throw before the port is opened.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitting = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint times = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            //打开通讯端口
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string pri = ini.ReadStrValue("Config", "PriAddr", "17");
            string add = ini.ReadStrValue("Config", "MeterAddr", "");
            string pw = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baud);
            // PadLeft pads short addresses to two characters: "5" becomes "05", while "17" and
            // longer values pass through unchanged.
            protocol.SetPara(pri.PadLeft(2, '0'), add.PadLeft(2, '0'), meterno);
            protocol.Password = pw;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waitting;

            try
            {
                // The wait cursor and the disabled button stay until the finally block, which
                // keeps the button from starting a second session while this one runs.
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                //握手
                string errorinfo = "";
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // On failure, the protocol's error text is logged and errorinfo is shown
                // translated in a dialog. The return still passes through finally, so the meter is
                // reset and the port is closed.
                if (!protocol.ShakingHand(ref errorinfo))
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorinfo));
                    return;
                }
                else ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //抄表过程
                string mstrRDCmd = string.Empty;
                string DataIdentify = string.Empty;
                // Slots 0 to 15 each map to one checkbox and one command ID here, and to one input
                // box in the second switch. The write loop uses the same numbering.
                for (int j = 0; j < 16; j++)
                {
                    // DoEvents lets the UI process pending messages between meter exchanges.
                    // Returning here still runs the finally cleanup.
                    System.Windows.Forms.Application.DoEvents(); if (stop) { return; }
                    int cmdid = 0;
                    switch (j)
                    {
                        case 0:
                            // An unchecked slot is skipped before anything is logged or sent to
                            // the meter.
                            if (!ckLowVoltageValue1.Checked) continue;
                            cmdid = 501002;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            break;
                        case 1:
                            if (!ckLowVoltageTime.Checked) continue;
                            cmdid = 501003;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            break;
                        case 2:
                            if (!ckOverVoltageValue.Checked) continue;
                            cmdid = 501000;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue.Text + "......");
                            break;
                        case 3:
                            if (!ckOverVoltageTime.Checked) continue;
                            cmdid = 501001;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            break;
                        case 4:
                            if (!ckCurrentFXDelay.Checked) continue;
                            cmdid = 501013;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            break;
                        case 5:
                            if (!ckLostCurrentValue.Checked) continue;
                            cmdid = 501017;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckLostCurrentValue.Text + "......");
                            break;
                        case 6:
                            if (!ckOverLoadValue.Checked) continue;
                            cmdid = 511010;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            break;
                        case 7:
                            if (!ckOverLoadTime.Checked) continue;
                            cmdid = 511011;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckOverLoadTime.Text + "......");
                            break;
                        case 8:
                            if (!ckOverLoadTime2.Checked) continue;
                            cmdid = 511012;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckOverLoadTime2.Text + "......");
                            break;
                        case 9:
                            if (!cbOverCurrentValue.Checked) continue;
                            cmdid = 501023;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            break;
                        case 10:
                            if (!cbOverCurrentDelay.Checked) continue;
                            cmdid = 501024;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            break;
                        case 11:
                            if (!cbOverLoadOpen.Checked) continue;
                            cmdid = 500095;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            break;
                        case 12:
                            if (!cbComOpen.Checked) continue;
                            // This slot's value is shown in nudMissNeutral (see the second
                            // switch), not in a box named after cbComOpen.
                            cmdid = 500096;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            break;
                        case 13:
                            if (!ckCutPhaseDelay.Checked) continue;
                            cmdid = 501011;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckCutPhaseDelay.Text + "......");
                            break;
                        case 14:
                            if (!ckCutPhaseValue.Checked) continue;
                            cmdid = 501022;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            break;
                        case 15:
                            if (!ckRatio.Checked) continue;
                            cmdid = 500122;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckRatio.Text + "......");
                            break;
                    }

                    // Every case that reaches this point has set cmdid, because unchecked slots
                    // leave the iteration through continue.
                    mstrRDCmd = "Select * From Command_DLMS Where CmdID={0}";
                    mstrRDCmd = string.Format(mstrRDCmd, cmdid);
                    DataTable rdt = database.GetTable(mstrRDCmd);
                    // A command ID with no table row is skipped. The progress text already logged
                    // for it then gets no Success or Failure after it.
                    if (rdt.Rows.Count == 0) continue;

                    string unit = "";
                    int scaler = 0;
                    // The OBIS text is dotted decimal bytes, each written as two hex digits:
                    // "1.0.12.31.0.255" becomes "01000C1F00FF". A part above 255 or not numeric
                    // makes Convert.ToByte throw out of the handler.
                    mstrRDCmd = rdt.Rows[0]["Obis"].ToString();
                    int cmdid1 = Convert.ToInt32(rdt.Rows[0]["CmdID"].ToString());
                    string[] strs = mstrRDCmd.Split('.');
                    mstrRDCmd = "";
                    for (int k = 0; k < strs.Length; k++) mstrRDCmd += Convert.ToByte(strs[k]).ToString("X2");
                    // The meter identifier is the class ID, the OBIS hex and the attribute joined
                    // as text, e.g. "0003" + "01000C1F00FF" + "0200".
                    DataIdentify = rdt.Rows[0]["ClassID"].ToString() + mstrRDCmd + rdt.Rows[0]["Attribute"].ToString();

                    // The table's scaler and unit are the defaults. For register objects, the
                    // block below replaces them with the meter's own values.
                    scaler = Convert.ToInt16(rdt.Rows[0]["scaler"].ToString());
                    unit = rdt.Rows[0]["DataUnits"].ToString();

                    string cid = rdt.Rows[0]["ClassID"].ToString();
                    // In DLMS, classes 3 (Register) and 4 (Extended Register) keep the value in
                    // attribute 2 and the scaler_unit in attribute 3. When attribute 2 is
                    // requested, the scaler and unit are first read from the meter.
                    if ((cid == "0003" || cid == "0004") && rdt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // This is the same identifier with the attribute replaced by 0300, so it
                        // targets the scaler_unit of the same object.
                        string rdid = rdt.Rows[0]["ClassID"].ToString() + mstrRDCmd + "0300";
                        protocol.MeterCmd = rdid;
                        mstrRDCmd = protocol.Read();
                        // If the scaler read fails, the whole slot is skipped and its value
                        // attribute is never requested.
                        if (mstrRDCmd == "" || mstrRDCmd == null)
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }

                        mstrRDCmd = format.GetDetailData_DLMS(mstrRDCmd);
                        // The decoded scaler_unit is "scaler,unitcode". The first field becomes
                        // the signed scaler, and the second is read as a byte and mapped to a unit
                        // name.
                        string[] strfs = mstrRDCmd.Split(new char[] { ',' });
                        scaler = Convert.ToInt16(strfs[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(strfs[1]));
                    }

                    // The value itself is read with the identifier built from the table's
                    // attribute.
                    protocol.MeterCmd = DataIdentify;
                    mstrRDCmd = protocol.Read();
                    if (mstrRDCmd == "" || mstrRDCmd == null)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    }
                    else
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        // f is the value with the scaler applied. Setting a NumericUpDown Value
                        // outside Minimum..Maximum throws ArgumentOutOfRangeException, so each
                        // case raises f to Minimum and lowers it to Maximum first.
                        decimal f =Convert.ToDecimal(format.GetDetailDataWithScalerAndUnit(cmdid1, mstrRDCmd, scaler, ""));
                        switch (j)
                        {
                            case 0:
                                this.numLowVoltageValue1.Value = ClampToRange(this.numLowVoltageValue1, f);
                                break;
                            case 1:
                                this.numLowVoltageTime.Value = ClampToRange(this.numLowVoltageTime, f);
                                break;
                            case 2:
                                this.numOverVoltageValue.Value = ClampToRange(this.numOverVoltageValue, f);
                                break;
                            case 3:
                                this.numOverVoltageTime.Value = ClampToRange(this.numOverVoltageTime, f);
                                break;
                            case 4:
                                this.numCurrentFXDelay.Value = ClampToRange(this.numCurrentFXDelay, f);
                                break;
                            case 5:
                                this.numLostCurrentValue.Value = ClampToRange(this.numLostCurrentValue, f);
                                break;
                            case 6:
                                // The overload threshold arrives 10000 times larger than the box
                                // shows: f = 690000 displays as 69.000. The write loop multiplies
                                // by 10000 to match.
                                this.numOverLoadValue.Value = ClampToRange(this.numOverLoadValue, f / 10000.0M);
                                break;
                            case 7:
                                this.numOverLoadTime.Value = ClampToRange(this.numOverLoadTime, f);
                                break;
                            case 8:
                                this.numOverLoadTime2.Value = ClampToRange(this.numOverLoadTime2, f);
                                break;
                            case 9:
                                this.numOverCurrentValue.Value = ClampToRange(this.numOverCurrentValue, f);
                                break;
                            case 10:
                                this.nudOverCurrentDelay.Value = ClampToRange(this.nudOverCurrentDelay, f);
                                break;
                            case 11:
                                this.nudOverLoadOpen.Value = ClampToRange(this.nudOverLoadOpen, f);
                                break;
                            case 12:
                                // Slot 12 is selected by cbComOpen but fills nudMissNeutral.
                                this.nudMissNeutral.Value = ClampToRange(this.nudMissNeutral, f);
                                break;
                            case 13:
                                this.numCutPhaseDelay.Value = ClampToRange(this.numCutPhaseDelay, f);
                                break;
                            case 14:
                                this.numCutPhaseValue.Value = ClampToRange(this.numCutPhaseValue, f);
                                break;
                            case 15:
                                this.numRatio.Value = ClampToRange(this.numRatio, f);
                                break;
                        }
                    }
                }

            }
            finally
            {
                // This runs after a normal end, an early return for a handshake failure or the
                // stop flag, or an exception. It resets the meter session, closes the port, and
                // restores the cursor and the Read button.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes every checked slot's input value to the meter as an integer string, which
        /// PackDlmsFormatData encodes by the table's data type. Failures are logged per slot, and
        /// the loop continues.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //参数初始化
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitting = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint times = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            //打开通讯端口
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string pri = ini.ReadStrValue("Config", "PriAddr", "17");
            string add = ini.ReadStrValue("Config", "MeterAddr", "");
            string pw = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baud);
            protocol.SetPara(pri.PadLeft(2, '0'), add.PadLeft(2, '0'), meterno);
            protocol.Password = pw;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waitting;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;

                //握手
                string errorinfo = "";
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                if (!protocol.ShakingHand(ref errorinfo))
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorinfo));
                    return;
                }
                else ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //编程过程
                string mstrRDCmd = string.Empty;
                string DataIdentify = string.Empty;
                // Holds the decimal text of the raw value for the current slot. Each case sets it
                // before the table lookup uses it.
                string wdata = string.Empty;

                for (int j = 0; j < 16; j++)
                {
                    System.Windows.Forms.Application.DoEvents(); if (stop) { return; }
                    int cmdid = 0;
                    switch (j)
                    {
                        case 0:
                            if (!ckLowVoltageValue1.Checked) continue;
                            cmdid = 501002;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            // Voltage thresholds are sent in hundredths: 207.00 becomes 20700. The
                            // int cast truncates anything finer, so 207.005 would also give 20700.
                            wdata = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1:
                            if (!ckLowVoltageTime.Checked) continue;
                            cmdid = 501003;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            // Delay slots send the box value unscaled, so a box showing 30 sends
                            // "30".
                            wdata =numLowVoltageTime.Value.ToString();
                            break;
                        case 2:
                            if (!ckOverVoltageValue.Checked) continue;
                            cmdid = 501000;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue.Text + "......");
                            wdata = ((int)(numOverVoltageValue.Value * 100)).ToString();
                            break;
                        case 3:
                            if (!ckOverVoltageTime.Checked) continue;
                            cmdid = 501001;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            wdata = numOverVoltageTime.Value.ToString();
                            break;
                        case 4:
                            if (!ckCurrentFXDelay.Checked) continue;
                            cmdid = 501013;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            wdata = numCurrentFXDelay.Value.ToString();
                            break;
                        case 5:
                            if (!ckLostCurrentValue.Checked) continue;
                            cmdid = 501017;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckLostCurrentValue.Text + "......");
                            // This uses the same hundredths scaling as the voltage slots: 1.50
                            // becomes 150.
                            wdata = ((int)(numLostCurrentValue.Value * 100)).ToString();
                            break;
                        case 6:
                            if (!ckOverLoadValue.Checked) continue;
                            cmdid = 511010;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");                        
                            // This is the inverse of the read side's divide by 10000: 69.000
                            // becomes 690000, and the box maximum of 82.8 becomes 828000.
                            wdata = ((int)(numOverLoadValue.Value * 10000)).ToString();
                            break;
                        case 7:
                            if (!ckOverLoadTime.Checked) continue;
                            cmdid = 511011;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckOverLoadTime.Text + "......");
                            // The explicit int cast drops any fractional part before the value is
                            // turned into text.
                            wdata = ((int)numOverLoadTime.Value).ToString();
                            break;
                        case 8:
                            if (!ckOverLoadTime2.Checked) continue;
                            cmdid = 511012;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckOverLoadTime2.Text + "......");                        
                            wdata = ((int)numOverLoadTime2.Value).ToString();
                            break;
                        case 9:
                            if (!cbOverCurrentValue.Checked) continue;
                            cmdid = 501023;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            // Current is sent in hundredths: the default 70.00 becomes 7000.
                            wdata = ((int)(numOverCurrentValue.Value * 100)).ToString();
                            break;
                        case 10:
                            if (!cbOverCurrentDelay.Checked) continue;
                            cmdid = 501024;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            wdata = ((int)(nudOverCurrentDelay.Value)).ToString();
                            break;
                        case 11:
                            if (!cbOverLoadOpen.Checked) continue;
                            cmdid = 500095;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            // Sent as the box value with no scaling and no int cast.
                            wdata = nudOverLoadOpen.Value.ToString();
                            break;
                        case 12:
                            if (!cbComOpen.Checked) continue;
                            cmdid = 500096;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            // Slot 12 is selected by cbComOpen but writes the value of
                            // nudMissNeutral.
                            wdata = ((int)(nudMissNeutral.Value)).ToString();
                            break;
                        case 13:
                            if (!ckCutPhaseDelay.Checked) continue;
                            cmdid = 501011;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckCutPhaseDelay.Text + "......");
                            wdata = numCutPhaseDelay.Value.ToString();
                            break;
                        case 14:
                            if (!ckCutPhaseValue.Checked) continue;
                            cmdid = 501022;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            // The cut-phase threshold is also sent in hundredths: 115.00 becomes
                            // 11500.
                            wdata = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;
                        case 15:
                            if (!ckRatio.Checked) continue;
                            cmdid = 500122;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ckRatio.Text + "......");
                            wdata = numRatio.Value.ToString();
                            break;
                        default: return;
                    }

                    // Unlike the read loop, no scaler is fetched from the meter here. The scaling
                    // in the switch above is fixed per slot.
                    mstrRDCmd = "Select * From Command_DLMS Where CmdID={0}";
                    mstrRDCmd = string.Format(mstrRDCmd, cmdid);
                    DataTable rdt = database.GetTable(mstrRDCmd);
                    if (rdt.Rows.Count == 0) continue;

                    // DataType tells PackDlmsFormatData how to encode wdata. Convert.ToInt16
                    // throws if the column is not numeric.
                    int dt = Convert.ToInt16(rdt.Rows[0]["DataType"].ToString());
                    mstrRDCmd = rdt.Rows[0]["Obis"].ToString();
                    string[] strs = mstrRDCmd.Split('.');
                    mstrRDCmd = "";
                    // This builds the same OBIS hex as the read loop: each dotted decimal part
                    // becomes two hex digits.
                    for (int k = 0; k < strs.Length; k++) mstrRDCmd += Convert.ToByte(strs[k]).ToString("X2");
                    DataIdentify = rdt.Rows[0]["ClassID"].ToString() + mstrRDCmd + rdt.Rows[0]["Attribute"].ToString();

                    // Write_YN is passed as WriteOrAction before Write is called, so the table row
                    // decides how the protocol sends this command.
                    protocol.WriteOrAction = Convert.ToInt16(rdt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = DataIdentify;
                    protocol.WriteData = format.PackDlmsFormatData(wdata, dt);
                    // A failed write is logged with the protocol's error text, and the loop goes
                    // on to the next slot.
                    bool bok = protocol.Write();
                    if (!bok)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    }
                    else ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // This is the same cleanup as in the read handler, so the port is closed and the
                // Write button comes back on every exit path.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }

        }

        private void EventParameter_Load(object sender, EventArgs e)
        {
            // Captions are set before FontSettings runs on the control, so font changes apply to
            // the translated text.
            this.GetLocalLanguage();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // An empty default means that a missing MeterKind key counts as a non-PLC meter.
            MeterKind = ini.ReadStrValue("Config","MeterKind","");
            FontSettingHelper.FontSettings(ini, this);//设置字体

            // ToUpper makes the check ignore case, so "plc" also matches. This block only hides
            // panel3; the designer also starts it hidden.
            if (!MeterKind.ToUpper().Contains("PLC"))
            {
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
        /// Every input box's Leave event uses this one handler, which passes the sender on to
        /// NumericUpDownUtils.NumericChanged.
        /// </summary>
        private void NUDValueLeave(object sender, EventArgs e)
        {
            NumericUpDownUtils.NumericChanged(sender, e);
        }


    }
}
