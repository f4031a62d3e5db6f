/*
 * A WinForms user control that reads and writes a fixed set of meter event thresholds and delays
 * over DLMS. Check boxes choose which items take part, and the spin box next to each one holds its
 * value. The read and write handlers each build a protocol session from sys.cfg, do a handshake,
 * and then walk 13 item slots, skipping any slot whose box is unchecked. For each selected slot
 * they look up the command ID in the Command_DLMS table, build class ID + hex OBIS + attribute,
 * and move the value between the meter and the spin box. Progress goes to the owning main form's
 * log, and the finally block resets the meter and closes the port.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Database;
using IniFiles;
using Protocol;
using System.Data;
using PRIRALIO.Utils;

namespace PRIRALIO.jallavik
{
    public partial class EventParameter : UserControl
    {
        /// <summary>
        /// Supplies every localized string: control captions, log messages and the handshake error
        /// text passed to the error dialog.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// The owning main form. It is held as Form but cast back to Main_jallavik whenever a line
        /// is written to its log.
        /// </summary>
        Form main;

        /// <summary>
        /// Field-level formatter. The read and write handlers each declare their own local
        /// FormatData, which hides this field inside them.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// Shows a dialog when the handshake fails; failures of single items are only logged.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cancel flag checked between items in both loops. Each handler resets it to false before
        /// it starts, so a stop only affects the run in progress.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Reads the Command_DLMS table, which maps each command ID to its ClassID, Obis,
        /// Attribute, scaler, DataUnits, DataType and Write_YN columns.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Meter kind from sys.cfg, filled in during Load. It decides whether the panel3 items stay
        /// hidden.
        /// </summary>
        string MeterKind = string.Empty;

        /// <summary>
        /// canread and canwrite set the starting enabled state of the read and write buttons. Each
        /// handler turns its own button back on in its finally block.
        /// </summary>
        public EventParameter(Main_jallavik m, bool canread, bool canwrite)
        {
            InitializeComponent();
            // The constructor takes a Main_jallavik, so the casts of main to Main_jallavik in the
            // read and write handlers hold.
            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// 选中触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only the check boxes in pnCheck and panel3 are toggled. The overload boxes and
            // ckOverLoadExValue sit in gbMeterPara, and ckLostCurrentValue sits in panel6, so
            // select-all leaves them untouched. Boxes whose Visible is false, such as cbComOpen,
            // are skipped so that hidden items are never read or written by accident.
            foreach (Control c in pnCheck.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
            // panel3 holds only PLC-specific options. Its boxes are touched only while the panel
            // itself is visible.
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
        /// Replaces the designer's placeholder captions with strings from the language table.
        /// Several keys share the command ID used for the item, for example DlmsCmd501002 for the
        /// low-voltage threshold.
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
            ckLostCurrentValue.Text = lang.GetLanguage("DlmsCmd501016");
            ckGridQuityValue.Text = lang.GetLanguage("DlmsCmd501017");
            ckLostPowerDelay.Text = lang.GetLanguage("DlmsCmd501019");
            ckOverVoltageValue.Text = lang.GetLanguage("SwellThreshold");

            ckOverLoadValue.Text = lang.GetLanguage("DlmsCmd511010");
            ckOverLoadTime.Text = lang.GetLanguage("DlmsCmd511011");
            ckOverLoadTime2.Text = lang.GetLanguage("DlmsCmd511012");
            // The last-overload-excess caption gets a localized read-only suffix. Neither loop
            // reads or writes this item.
            ckOverLoadExValue.Text = lang.GetLanguage("DlmsCmd511013") + "(" + lang.GetLanguage("ReadOnly") + ")";

            cbOverCurrentDelay.Text = lang.GetLanguage("DlmsCmd501024");
            cbOverCurrentValue.Text = lang.GetLanguage("DlmsCmd501023");
            cbOverLoadOpen.Text = lang.GetLanguage("DlmsCmd500095");
            cbComOpen.Text = lang.GetLanguage("DlmsCmd500096");
        
        }

        /// <summary>
        /// 读表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // All session settings come from sys.cfg next to the executable, and each key has a
            // default. With an empty file the port is COM1 at 1200 baud, with a 200 sleep time, a
            // 1500 wait time and primary address 17.
            IniFiles.IniFiles cfg = new IniFiles.IniFiles();
            cfg.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = cfg.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws if the ini value is not numeric. The throw happens before the
            // try block, so a bad value aborts the click without touching the port.
            int baudrate = Convert.ToInt32(cfg.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(cfg.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitting = Convert.ToInt32(cfg.ReadStrValue("COM", "WaittingTime", "1500"));
            uint num = Convert.ToUInt32(cfg.ReadStrValue("Config", "LoopNums", "1"));

            // Clears any earlier stop so this run starts fresh.
            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(cfg.ReadStrValue("COM", "RS485", "False"));
            string meterno = cfg.ReadStrValue("Config", "MeterNo", "");
            string pri = cfg.ReadStrValue("Config", "PriAddr", "17");
            string addr = cfg.ReadStrValue("Config", "MeterAddr", "");
            string pass = cfg.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baudrate);
            // Both addresses are left-padded to two characters: "5" becomes "05", and an empty
            // MeterAddr becomes "00".
            p.SetPara(pri.PadLeft(2, '0'), addr.PadLeft(2, '0'), meterno);
            p.Password = pass;
            p.HLSkey = null;
            p.SleeppingTime = sleep;
            p.WaittingTime = waitting;

            string ret = "";
            FormatData format = new FormatData();
            try
            {
                // The wait cursor and the disabled button keep the user from starting a second
                // read while this one talks to the meter. The finally block undoes both, even on
                // an early return.
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
 
                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // The handshake must succeed before any item is read. On failure the error text is
                // logged, ret is shown as a localized message, and the return still runs the
                // finally block, which resets the meter and closes the port.
                if (!p.ShakingHand(ref ret))
                {
                    ((Main_jallavik)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sqlCmd = string.Empty,meterCmd=string.Empty;
                // Slots 0 to 12 each map to one check box, command ID and spin box. The second
                // switch below must use the same slot numbers as this one.
                for (int i = 0; i < 13; i++)
                {
                    // Pumps the message loop between items so the form stays responsive and a
                    // change to stop can be seen before the next meter exchange.
                    Application.DoEvents();
                    if (stop)
                        return;
                    int cmdId = 0;
                    switch(i)
                    {
                        case 0:
                            // Inside the switch, continue jumps to the next for iteration. An
                            // unchecked item therefore skips the database lookup and the meter
                            // read entirely.
                            if (!ckLowVoltageValue1.Checked)
                                continue;
                            cmdId = 501002;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            break;
                        case 1:
                            if (!ckLowVoltageTime.Checked)
                                continue;
                            cmdId = 501003;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            break;
                        case 2:
                            if (!ckOverVoltageValue.Checked)
                                continue;
                            cmdId = 501000;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue.Text + "......");
                            break;
                        case 3:
                            if (!ckOverVoltageTime.Checked)
                                continue;
                            cmdId = 501001;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            break;
                        case 4:
                            if (!ckCurrentFXDelay.Checked)
                                continue;
                            cmdId = 501013;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            break;
                        case 5:
                            if (!ckLostCurrentValue.Checked)
                                continue;
                            cmdId = 501017;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckLostCurrentValue.Text + "......");
                            break;
                        case 6:
                            if (!ckOverLoadValue.Checked)
                                continue;
                            cmdId = 511010;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            break;
                        case 7:
                            if (!ckOverLoadTime.Checked)
                                continue;
                            cmdId = 511011;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckOverLoadTime.Text + "......");
                            break;
                        case 8:
                            if (!ckOverLoadTime2.Checked)
                                continue;
                            cmdId = 511012;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckOverLoadTime2.Text + "......");
                            break;
                        case 9:
                            if (!cbOverCurrentValue.Checked)
                                continue;
                            cmdId = 501023;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            break;
                        case 10:
                            if (!cbOverCurrentDelay.Checked)
                                continue;
                            cmdId = 501024;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            break;
                        case 11:
                            if (!cbOverLoadOpen.Checked)
                                continue;
                            cmdId = 500095;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            break;
                        case 12:
                            if (!cbComOpen.Checked)
                                continue;
                            cmdId = 500096;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            break;
                    }
                    // The command ID is an int produced by the switch, so the formatted query
                    // holds only digits.
                    sqlCmd = "Select * From Command_DLMS Where CmdID={0}";
                    sqlCmd = string.Format(sqlCmd, cmdId);
                    DataTable table = database.GetTable(sqlCmd);
                    // An ID with no row in Command_DLMS is skipped silently, with nothing logged
                    // after the item caption.
                    if (table.Rows.Count == 0) continue;
                    string unit = "", obis = "";
                    int scaler = 0;
                    obis = table.Rows[0]["Obis"].ToString();
                    int nCmdID = Convert.ToInt32(table.Rows[0]["CmdID"].ToString());
                    // OBIS is stored as dotted decimal and sent as hex bytes. For example,
                    // "1.0.12.7.0.255" becomes "01000C0700FF". A part above 255 makes
                    // Convert.ToByte throw.
                    string[] obis1 = obis.Split(new char[] { '.' });
                    obis = "";
                    for (int j = 0; j < obis1.Length; j++)
                        obis += Convert.ToByte(obis1[j]).ToString("X2");
                    // The meter command is ClassID, then the 12 hex OBIS digits, then Attribute,
                    // for example "0003" + "01000C0700FF" + "0200".
                    meterCmd = table.Rows[0]["ClassID"].ToString() + obis + table.Rows[0]["Attribute"].ToString();
                    // The scaler and unit stored in the table are defaults. For register classes
                    // they are replaced below by the values the meter reports.
                    scaler = Convert.ToInt16(table.Rows[0]["scaler"].ToString());
                    unit = table.Rows[0]["DataUnits"].ToString();

                    string id = table.Rows[0]["ClassID"].ToString();
                    // For DLMS classes 3 and 4, attribute 2 is the value and attribute 3 is its
                    // scaler_unit. Before reading the value, the code reads attribute 0300 to get
                    // the meter's own scaler and unit.
                    if ((id == "0003" || id == "0004") && table.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string meterCmd2 = table.Rows[0]["ClassID"].ToString() + obis + "0300";
                        p.MeterCmd = meterCmd2;
                        ret = p.Read();
                        if (ret == "" || ret == null)
                        {
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                            continue;
                        }

                        ret = format.GetDetailData_DLMS(ret);
                        string[] arrays = ret.Split(new char[] { ',' });
                        // GetDetailData_DLMS is expected to return "scaler,unit"; for example,
                        // "-2,35" gives scaler -2 and unit byte 35, which is passed to
                        // GetDlmsUnit. If the scaler_unit read fails, the whole item is skipped,
                        // not just the scaler.
                        scaler = Convert.ToInt16(arrays[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(arrays[1]));
                    }
                    // The value read reuses the session after the optional scaler read, with
                    // MeterCmd switched back to the original attribute.
                    p.MeterCmd = meterCmd;
                     ret = p.Read();
                    // A null or empty reply counts as failure. The error is logged and the loop
                    // moves on, so one bad item does not stop the rest.
                    if (ret == "" || ret == null)
                    {
                        ((Main_jallavik)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_jallavik)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // Each value is clamped to its spin box's Minimum and Maximum before it is
                    // shown.
                    decimal value = Convert.ToDecimal(format.GetDetailDataWithScalerAndUnit(nCmdID, ret, scaler, ""));
                    switch(i)
                    {
                        case 0:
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
                        case 6:
                            // Only the overload threshold is divided by 10000 here, matching the
                            // multiply by 10000 in the write handler. For example, a raw 12340 is
                            // shown as 1.234.
                            numOverLoadValue.Value = ClampToRange(numOverLoadValue, value / 10000.0m);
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
                            numCutPhaseDelay.Value = ClampToRange(numCutPhaseDelay, value);
                            break;
                        case 12:
                            nudMissNeutral.Value = ClampToRange(nudMissNeutral, value);
                            break;
                    }
                }
            }
            finally
            {
                // Runs on every path out of the try: normal end, stop, handshake failure or an
                // exception. The meter is always reset and the port always released.
                p.ResetMeter();
                p.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

        }

        /// <summary>
        /// 写表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The write session is built from the same sys.cfg keys and defaults as the read
            // session, so both buttons talk to the same meter.
            IniFiles.IniFiles cfg = new IniFiles.IniFiles();
            cfg.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = cfg.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(cfg.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(cfg.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitting = Convert.ToInt32(cfg.ReadStrValue("COM", "WaittingTime", "1500"));
            uint num = Convert.ToUInt32(cfg.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(cfg.ReadStrValue("COM", "RS485", "False"));
            string meterno = cfg.ReadStrValue("Config", "MeterNo", "");
            string pri = cfg.ReadStrValue("Config", "PriAddr", "17");
            string addr = cfg.ReadStrValue("Config", "MeterAddr", "");
            string pass = cfg.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baudrate);
            p.SetPara(pri.PadLeft(2, '0'), addr.PadLeft(2, '0'), meterno);
            p.Password = pass;
            p.HLSkey = null;
            p.SleeppingTime = sleep;
            p.WaittingTime = waitting;

            string ret = "";
            FormatData format = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
 
                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref ret))
                {
                    ((Main_jallavik)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sqlCmd = string.Empty,meterCmd=string.Empty,writeData=string.Empty;
                // Uses the same 13 slots as the read loop, 0 through 12, each paired with one
                // check box, command ID and spin box.
                for (int i = 0; i <= 12; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    int cmdId = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckLowVoltageValue1.Checked)
                                continue;
                            cmdId = 501002;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            // Voltage and current values are sent as integer hundredths, and the
                            // cast truncates. For example, 207.00 V becomes "20700", and 70.5 A
                            // for the over-current limit becomes "7050".
                            writeData = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1:
                            if (!ckLowVoltageTime.Checked)
                                continue;
                            cmdId = 501003;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            writeData = numLowVoltageTime.Value.ToString();
                            break;
                        case 2:
                            if (!ckOverVoltageValue.Checked)
                                continue;
                            cmdId = 501000;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue.Text + "......");
                            writeData = ((int)(numOverVoltageValue.Value * 100)).ToString();
                            break;
                        case 3:
                            if (!ckOverVoltageTime.Checked)
                                continue;
                            cmdId = 501001;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            writeData = numOverVoltageTime.Value.ToString();
                            break;
                        case 4:
                            if (!ckCurrentFXDelay.Checked)
                                continue;
                            cmdId = 501013;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            writeData = numCurrentFXDelay.Value.ToString();
                            break;
                        case 5:
                            if (!ckLostCurrentValue.Checked)
                                continue;
                            cmdId = 501017;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckLostCurrentValue.Text + "......");
                            writeData = ((int)(numLostCurrentValue.Value * 100)).ToString();
                            break;
                        case 6:
                            if (!ckOverLoadValue.Checked)
                                continue;
                            cmdId = 511010;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            // The overload threshold goes out in units of 1/10000. With three
                            // decimal places, 1.234 becomes "12340", which the read handler
                            // divides back to 1.234.
                            writeData = ((int)(numOverLoadValue.Value*10000)).ToString();
                            break;
                        case 7:
                            if (!ckOverLoadTime.Checked)
                                continue;
                            cmdId = 511011;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckOverLoadTime.Text + "......");
                            // Time values are whole numbers already, so the int cast only drops
                            // the decimal formatting. For example, 30 becomes "30".
                            writeData = ((int)numOverLoadTime.Value).ToString();
                            break;
                        case 8:
                            if (!ckOverLoadTime2.Checked)
                                continue;
                            cmdId = 511012;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, ckOverLoadTime2.Text + "......");
                            writeData = ((int)numOverLoadTime2.Value).ToString();
                            break;
                        case 9:
                            if (!cbOverCurrentValue.Checked)
                                continue;
                            cmdId = 501023;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            writeData = ((int)(numOverCurrentValue.Value*100)).ToString();
                            break;
                        case 10:
                            if (!cbOverCurrentDelay.Checked)
                                continue;
                            cmdId = 501024;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            writeData = ((int) nudOverCurrentDelay.Value).ToString();
                            break;
                        case 11:
                            if (!cbOverLoadOpen.Checked)
                                continue;
                            cmdId = 500095;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            // This value is written without an int cast. numCutPhaseDelay has no
                            // decimal places, so its text is still a whole number such as "1".
                            writeData = numCutPhaseDelay.Value.ToString();
                            break;
                        case 12:
                            if (!cbComOpen.Checked)
                                continue;
                            cmdId = 500096;
                            ((Main_jallavik)main).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            writeData = ((int) nudMissNeutral.Value).ToString();
                            break;
                        default:
                            return;
                           
                   }
                    sqlCmd = "Select * From Command_DLMS Where CmdID={0}";
                    sqlCmd = string.Format(sqlCmd, cmdId);
                    DataTable table = database.GetTable(sqlCmd);
                    if (table.Rows.Count == 0) continue;
                    // DataType from the table tells PackDlmsFormatData how to encode the decimal
                    // string for the meter.
                    int dataType = Convert.ToInt16(table.Rows[0]["DataType"].ToString());
                    string obis = table.Rows[0]["Obis"].ToString();
                    string[] obis1 = obis.Split(new char[] { '.' });
                    obis = "";
                    for (int j = 0; j < obis1.Length; j++)
                        obis += Convert.ToByte(obis1[j]).ToString("X2");
                    meterCmd = table.Rows[0]["ClassID"].ToString() + obis + table.Rows[0]["Attribute"].ToString();
                    // Write_YN from the table is passed to the protocol as WriteOrAction for this
                    // item.
                    p.WriteOrAction = Convert.ToInt16(table.Rows[0]["Write_YN"].ToString());
                    p.MeterCmd = meterCmd;

                    // writeData holds the value from the matching case above. It is always
                    // reassigned before use, because unchecked slots continue before reaching this
                    // point.
                    p.WriteData = format.PackDlmsFormatData(writeData, dataType);

                    // A failed write is logged and the loop goes on to the next checked item.
                    // Nothing is rolled back, so items written earlier stay written.
                    bool result = p.Write();
                    if (!result)
                    {
                        ((Main_jallavik)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                        ((Main_jallavik)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // As in the read handler, the meter is reset and the port closed on every exit
                // path, and the write button is enabled again.
                p.ResetMeter();
                p.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Sets localized captions first, then applies font settings from sys.cfg to the whole
        /// control.
        /// </summary>
        private void EventParameter_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles cfg = new IniFiles.IniFiles();
            cfg.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = cfg.ReadStrValue("Config", "MeterKind", "");
            FontSettingHelper.FontSettings(cfg, this);
            // The check ignores case, since MeterKind is upper-cased first. For any kind whose
            // name lacks "PLC", panel3 and its options are hidden.
            if (!MeterKind.ToUpper().Contains("PLC"))
            {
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
        /// The threshold and delay spin boxes are wired in the designer to route their Leave event
        /// here. The shared handler in NumericUpDownUtils then runs against the spin box that lost
        /// focus.
        /// </summary>
        private void NUDValueLeave(object sender, EventArgs e)
        {
            NumericUpDownUtils.NumericChanged(sender, e);
        }


    }
}
