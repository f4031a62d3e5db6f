/*
 * A WinForms user control that reads and writes thirteen meter event thresholds and delays over a
 * serial DLMS link, each item enabled by its own check box. Reading and writing follow the same
 * path: load port, timing and address settings from sys.cfg, build a Protocol for the
 * MeterProtocol chosen at Load, handshake, then walk indices 0 to 12 in order. Unchecked items are
 * skipped, and each checked item's command id is looked up in the Command_DLMS table to build the
 * class id, hex OBIS and attribute string sent to the meter. A read turns each reply into a
 * decimal that is clamped into the matching NumericUpDown, and a write scales the control's value
 * to an integer and packs it by the row's data type. Every run logs progress to the main form and
 * ends in a finally block that resets the meter and closes the port.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PRIRALIO.Utils;

namespace PRIRALIO.BRADENOR
{
    public partial class EventParameter : UserControl
    {
        /// <summary>
        /// Supplies display text by key for the captions set in GetLocalLanguage and for the log
        /// and error messages.
        /// </summary>
        Language lang = new Language();
        FormatData format = new FormatData();
        /// <summary>
        /// Owning main window, kept as a Form and cast back to Main_BN90001 each time a progress
        /// line is written to its log.
        /// </summary>
        private Form main;
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each read or write and tested before every item; once it is true
        /// the loop returns, and the finally block still runs.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the Command_DLMS rows that map each command id to class id, OBIS, attribute,
        /// scaler, unit, data type and write mode.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Meter type read from sys.cfg in the Load handler; it decides whether panel3 stays hidden
        /// and which protocol number is used.
        /// </summary>
        string MeterKind = string.Empty;
        /// <summary>
        /// Protocol number passed to every new Protocol; it stays 0 until the Load handler has run.
        /// </summary>
        int MeterProtocol = 0;


        /// <summary>
        /// canread and canwrite set the first enabled state of the read and write buttons, which
        /// exist only after InitializeComponent has run.
        /// </summary>
        public EventParameter(Main_BN90001 m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Copies the master box's state to every visible check box in pnCheck, and to those in
        /// panel3 only while panel3 is shown, so hidden items are never selected for reading or
        /// writing.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control con in pnCheck.Controls)
            {
                CheckBox ck = con as CheckBox;
                if (ck != null && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }

            if (panel3.Visible)
            {
                foreach (Control con in panel3.Controls)
                {
                    CheckBox ck = con as CheckBox;
                    if (ck != null && ck.Visible)
                        ck.Checked = ckAll.Checked;
                }
            }
        }

        /// <summary>
        /// Replaces designer captions with localized text; both loops log these captions, so the
        /// log follows the same language. The read-only item's caption gets a suffix built from a
        /// second key.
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
            ckOverLoadExValue.Text = lang.GetLanguage("DlmsCmd511013")+"("+lang.GetLanguage("ReadOnly")+")";
            cbOverCurrentDelay.Text = lang.GetLanguage("DlmsCmd501024");
            cbOverCurrentValue.Text = lang.GetLanguage("DlmsCmd501023");
            cbOverLoadOpen.Text = lang.GetLanguage("DlmsCmd500095");
            cbComOpen.Text = lang.GetLanguage("DlmsCmd500096");
            ckRatio.Text = lang.GetLanguage("DlmsCmd500122");
        }

        /// <summary>
        /// 读表
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Settings come from sys.cfg in the startup folder, and each read falls back to the
            // given default when its key is absent; a non-numeric value makes a Convert call throw
            // here, before the try block, so its finally does not run.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string cPort = ini.ReadStrValue("COM", "COM", "COM1");
            int cBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int cSleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int cWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint cLoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            // Reset before each run so a flag left over from an earlier session does not end this
            // one at once.
            stop = false;

            Protocol.Protocol pro = new Protocol.Protocol(MeterProtocol);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string CmdMeterNO = ini.ReadStrValue("Config", "MeterNo", "");
            string CmdPriAddr = ini.ReadStrValue("Config", "PriAddr", "32");
            string CmdMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            pro.SetCom(cPort, cBaudRate);
            // Addresses are padded to two characters, so a PriAddr of "5" becomes "05" and an
            // empty MeterAddr becomes "00"; longer values pass through unchanged.
            pro.SetPara(CmdPriAddr.PadLeft(2, '0'), CmdMeterAddr.PadLeft(2, '0'), CmdMeterNO);
            pro.Password = Password;
            pro.HLSkey = null;
            pro.SleeppingTime = cSleeppingTime;
            pro.WaittingTime = cWaittingTime;
            string ErrorWord = "";

            FormatData format = new FormatData();

            // From here any exception still reaches the finally block, which resets the meter,
            // closes the port, restores the cursor and re-enables the button.
            try
            {
                Cursor = Cursors.WaitCursor;
                // Disabled while the exchange runs, because DoEvents in the loop would otherwise
                // let a second click start another session on the same port.
                btnReadMeter.Enabled = false;
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake logs the protocol's error text, shows the localized ErrorWord
                // in a dialog, and returns through finally without reading any item.
                if (!pro.ShakingHand(ref ErrorWord))
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ErrorWord));
                    return;
                }
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string paracmd = string.Empty;
                // The index fixes the order in which items are read. Each case pairs one check box
                // with one command id, and an unchecked box moves straight on to the next index.
                for (int i = 0; i < 13; i++)
                {
                    // Lets the UI repaint and handle messages between items, since the whole
                    // serial exchange runs on the UI thread.
                    Application.DoEvents();
                    if (stop == true) return;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0://低压门限
                            if (ckLowVoltageValue1.Checked == false) continue;
                            cmdid = 501002;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            break;
                        case 1://判定延时
                            if (ckLowVoltageTime.Checked == false) continue;
                            cmdid = 501003;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            break;
                        case 2://过压门限
                            if (ckOverVoltageValue.Checked == false) continue;
                            cmdid = 501000;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue.Text + "......");
                            break;
                        case 3://过压判定时间
                            if (ckOverVoltageTime.Checked == false) continue;
                            cmdid = 501001;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            break;
                        case 4://电流反相判定时间
                            if (ckCurrentFXDelay.Checked == false) continue;
                            cmdid = 501013;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            break;
                        case 5://过载门限
                            if (ckOverLoadValue.Checked == false) continue;
                            cmdid = 511010;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            break;
                        case 6://过载判定时间
                            if (ckOverLoadTime.Checked == false) continue;
                            cmdid = 511011;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckOverLoadTime.Text + "......");
                            break;
                        case 7://过载判定恢复时间
                            if (ckOverLoadTime2.Checked == false) continue;
                            cmdid = 511012;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckOverLoadTime2.Text + "......");
                            break;
                        case 8://旁路状态判定时间
                            if (cbBtnBypass.Checked == false) continue;
                            cmdid = 501040;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbBtnBypass.Text + "......");
                            break;
                        case 9://有功比例阙值
                            if (ckRatio.Checked == false) continue;
                            cmdid = 500122;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckRatio.Text + "......");
                            break;
                        case 10://电流超限门限值
                            if (cbOverCurrentValue.Checked == false) continue;
                            cmdid = 501023;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            break;
                        case 11://电流超限判定时间
                            if (cbOverCurrentDelay.Checked == false) continue;
                            cmdid = 501024;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            break;
                        case 12://超负荷拉闸持续时间
                            if (cbOverLoadOpen.Checked == false) continue;
                            cmdid = 500095;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            break;
                        default: return;
                    }
                    // The command id is formatted into the query as an integer. When no row
                    // matches, the item is skipped with no Success or Failure entry, so its
                    // caption and dots stand alone on the log line.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable tb = database.GetTable(sql);
                    if (tb.Rows.Count == 0)
                    {
                        continue;
                    }
                    String Unit = "";
                    int Scaler = 0;                    
                    // The sql variable is reused from here on: it holds the OBIS text, then the
                    // hex OBIS, and later the meter's replies.
                    sql = tb.Rows[0]["Obis"].ToString();
                    int CmdID1 = Convert.ToInt32(tb.Rows[0]["CmdID"].ToString());
                    // The dotted OBIS text becomes hex, two digits per group, so "1.0.12.7.0.255"
                    // gives "01000C0700FF". A group above 255 or one that is not a number makes
                    // Convert.ToByte throw.
                    string[] tem_Obis=sql.Split('.');
                    sql = "";
                    for (int j = 0; j < tem_Obis.Length; j++)
                        sql += Convert.ToByte(tem_Obis[j]).ToString("X2");
                    // The read request is the class id, the hex OBIS and the attribute, joined as
                    // they are stored in the table.
                    paracmd = tb.Rows[0]["ClassID"].ToString() + sql + tb.Rows[0]["Attribute"].ToString();

                    // The table's scaler and unit are the defaults, kept unless the meter reports
                    // its own below.
                    Scaler = Convert.ToInt16(tb.Rows[0]["scaler"].ToString());
                    Unit = tb.Rows[0]["DataUnits"].ToString();

                    string ClassID = tb.Rows[0]["ClassID"].ToString();
                    // For rows of class 0003 or 0004 that read attribute 0200, the scaler and unit
                    // are taken from attribute 0300 of the same object. If that read returns
                    // nothing, the item is skipped before its value is requested.
                    if ((ClassID == "0003" || ClassID == "0004") && tb.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string cmd = tb.Rows[0]["ClassID"].ToString() + sql + "0300";
                        pro.MeterCmd = cmd;
                        sql = pro.Read();
                        if (sql == "" || sql == null)
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        sql = format.GetDetailData_DLMS(sql);
                        // The decoded reply is split on commas: the first part is the scaler, and
                        // the second is a unit code turned into a unit name.
                        string[] Temp = sql.Split(',');
                        Scaler = Convert.ToInt16(Temp[0]);
                        Unit = format.GetDlmsUnit(Convert.ToByte(Temp[1]));
                    }
                    pro.MeterCmd = paracmd;                                        
                    // An empty or null reply counts as failure for this item only; the loop logs
                    // it and goes on to the next index.
                    sql = pro.Read();
                    if (sql == "" || sql == null)
                    {
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // The raw reply is decoded with this item's scaler into text that must parse
                    // as a decimal, otherwise Convert.ToDecimal throws and the whole read ends
                    // through finally.
                    decimal dec = Convert.ToDecimal(format.GetDetailDataWithScalerAndUnit(CmdID1, sql, Scaler, ""));
                    switch (i)
                    {
                        case 0://低压门限
                            // Readings below the control's Minimum are raised to it, and
                            // readings above its Maximum are lowered to it.
                            numLowVoltageValue1.Value = ClampToRange(numLowVoltageValue1, dec);
                            break;
                        case 1://判定延时
                            numLowVoltageTime.Value = ClampToRange(numLowVoltageTime, dec);
                            break;
                        case 2://过压门限
                            numOverVoltageValue.Value = ClampToRange(numOverVoltageValue, dec);
                            break;
                        case 3://过压判定时间
                            numOverVoltageTime.Value = ClampToRange(numOverVoltageTime, dec);
                            break;
                        case 4://电流反相判定时间
                            numCurrentFXDelay.Value = ClampToRange(numCurrentFXDelay, dec);
                            break;
                        case 5://过载门限
                            // Reverses the ten-thousandths used when writing: a decoded 690000
                            // becomes 69, which is then clamped into the control's range of 1 to
                            // 87.
                            decimal overLoad = dec / 10000m;
                            numOverLoadValue.Value = ClampToRange(numOverLoadValue, overLoad);
                            break;
                        case 6://过载判定时间
                            numOverLoadTime.Value = ClampToRange(numOverLoadTime, dec);
                            break;
                        case 7://过载判定恢复时间
                            numOverLoadTime2.Value = ClampToRange(numOverLoadTime2, dec);
                            break;
                        case 8://旁路状态判定时间
                            nudBypass.Value = ClampToRange(nudBypass, dec);
                            break;
                        case 9://有功比例阙值
                            numRatio.Value = ClampToRange(numRatio, dec);
                            break;
                        case 10://电流超限门限值
                            numOverCurrentValue.Value = ClampToRange(numOverCurrentValue, dec);
                            break;
                        case 11://电流超限判定时间
                            nudOverCurrentDelay.Value = ClampToRange(nudOverCurrentDelay, dec);
                            break;
                        case 12://超负荷拉闸持续时间
                            numCutPhaseDelay.Value = ClampToRange(numCutPhaseDelay, dec);
                            break;
                    }
                }
            }
            finally
            {
                // Runs after success, an early return, the stop flag or an exception, so the
                // session is reset and the port closed before the button is enabled again.
                pro.ResetMeter();
                pro.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 编程
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The same sys.cfg settings and session setup as reading; only the work done for each
            // item differs.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string cPort = ini.ReadStrValue("COM", "COM", "COM1");
            int cBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int cSleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int cWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint cLoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol pro = new Protocol.Protocol(MeterProtocol);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string CmdMeterNO = ini.ReadStrValue("Config", "MeterNo", "");
            string CmdPriAddr = ini.ReadStrValue("Config", "PriAddr", "32");
            string CmdMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            pro.SetCom(cPort, cBaudRate);
            pro.SetPara(CmdPriAddr.PadLeft(2, '0'), CmdMeterAddr.PadLeft(2, '0'), CmdMeterNO);
            pro.Password = Password;
            pro.HLSkey = null;
            pro.SleeppingTime = cSleeppingTime;
            pro.WaittingTime = cWaittingTime;
            string ErrorWord = "";

            FormatData format = new FormatData();

            try
            {
                Cursor = Cursors.WaitCursor;
                // Disabled during the exchange for the same reason as the read button: DoEvents
                // would otherwise admit a second click.
                btnWriteMeter.Enabled = false;
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!pro.ShakingHand(ref ErrorWord))
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ErrorWord));
                    return;
                }
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string paracmd = string.Empty;
                string value = string.Empty;
                // Items are written in the same index order and with the same command ids as in
                // reading, so a value read and then written goes back to the same object.
                for (int i = 0; i < 13; i++)
                {
                    Application.DoEvents();
                    if (stop == true) return;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0://低压门限
                            if (ckLowVoltageValue1.Checked == false) continue;
                            cmdid = 501002;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            // Two-decimal voltages are sent in hundredths, so 207.00 becomes 20700
                            // and 207.45 becomes 20745.
                            value = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1://判定延时
                            if (ckLowVoltageTime.Checked == false) continue;
                            cmdid = 501003;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            // Whole-number fields are sent as the decimal's text; with no decimal
                            // places this is an integer string such as "30".
                            value = numLowVoltageTime.Value.ToString();
                            break;
                        case 2://过压门限
                            if (ckOverVoltageValue.Checked == false) continue;
                            cmdid = 501000;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue.Text + "......");
                            value = ((int)(numOverVoltageValue.Value * 100)).ToString();
                            break;
                        case 3://过压判定时间
                            if (ckOverVoltageTime.Checked == false) continue;
                            cmdid = 501001;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            value = numOverVoltageTime.Value.ToString();
                            break;
                        case 4://电流反相判定时间
                            if (ckCurrentFXDelay.Checked == false) continue;
                            cmdid = 501013;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            value = numCurrentFXDelay.Value.ToString();
                            break;
                        case 5://过载门限
                            if (ckOverLoadValue.Checked == false) continue;
                            cmdid = 511010;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            // The three-decimal overload value is sent in ten-thousandths, so
                            // 69.125 becomes 691250; the control's maximum of 87 gives 870000,
                            // well inside int.
                            value = ((int)(numOverLoadValue.Value * 10000)).ToString();
                            break;
                        case 6://过载判定时间
                            if (ckOverLoadTime.Checked == false) continue;
                            cmdid = 511011;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckOverLoadTime.Text + "......");
                            value = ((int)numOverLoadTime.Value).ToString();
                            break;
                        case 7://过载判定恢复时间
                            if (ckOverLoadTime2.Checked == false) continue;
                            cmdid = 511012;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckOverLoadTime2.Text + "......");
                            value = ((int)numOverLoadTime2.Value).ToString();
                            break;
                        case 8://旁路状态判定时间
                            if (cbBtnBypass.Checked == false) continue;
                            cmdid = 501040;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbBtnBypass.Text + "......");
                            // Bypass time, the ratio and the cut delay are sent unscaled, as the
                            // text of their whole-number values.
                            value =nudBypass.Value.ToString();
                            break;
                        case 9://有功比例阙值
                            if (ckRatio.Checked == false) continue;
                            cmdid = 500122;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckRatio.Text + "......");
                            value =numRatio.Value.ToString();
                            break;
                        case 10://电流超限门限值
                            if (cbOverCurrentValue.Checked == false) continue;
                            cmdid = 501023;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            // Current is sent in hundredths, so the default 70.00 becomes 7000.
                            value = ((int)(numOverCurrentValue.Value * 100)).ToString();
                            break;
                        case 11://电流超限判定时间
                            if (cbOverCurrentDelay.Checked == false) continue;
                            cmdid = 501024;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            value = ((int)nudOverCurrentDelay.Value).ToString();
                            break;
                        case 12://超负荷拉闸持续时间
                            if (cbOverLoadOpen.Checked == false) continue;
                            cmdid = 500095;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            value =numCutPhaseDelay.Value.ToString();
                            break;
                        default: return;
                    }

                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    // An id with no table row is skipped without a log result, just as in reading.
                    DataTable tb = database.GetTable(sql);
                    if (tb.Rows.Count == 0)
                    {
                        continue;
                    }

                    // DataType decides how PackDlmsFormatData encodes the value text before it is
                    // sent.
                    int Datatype = Convert.ToInt16(tb.Rows[0]["DataType"].ToString());
                    sql = tb.Rows[0]["Obis"].ToString();
                    string[] tem_Obis = sql.Split('.');
                    sql = "";
                    for (int j = 0; j < tem_Obis.Length; j++)
                        sql += Convert.ToByte(tem_Obis[j]).ToString("X2");
                    paracmd = tb.Rows[0]["ClassID"].ToString() + sql + tb.Rows[0]["Attribute"].ToString();

                    // The Write_YN column is passed as the protocol's write-or-action mode for
                    // this object.
                    pro.WriteOrAction =Convert.ToInt16(tb.Rows[0]["Write_YN"].ToString());
                    pro.MeterCmd = paracmd;
                    pro.WriteData = format.PackDlmsFormatData(value, Datatype);
                    bool b = pro.Write();
                    // A rejected write is logged and the loop goes on, so one failing item does
                    // not stop the rest.
                    if (!b)
                    {
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Runs on every exit path, so the session is reset and the port closed before the
                // write button is enabled again.
                pro.ResetMeter();
                pro.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Localizes captions, applies the font settings from sys.cfg, hides panel3 unless the
        /// meter kind contains PLC in any letter case, and resolves the protocol number that both
        /// button handlers pass to Protocol.
        /// </summary>
        private void EventParameter_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            FontSettingHelper.FontSettings(ini, this);
            if (!MeterKind.ToUpper().Contains("PLC"))
            {
                panel3.Visible = false;
            }
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
        }
       

        private void ckLowVoltageValue1_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shared Leave handler for the numeric fields; it hands the event to
        /// NumericUpDownUtils.NumericChanged.
        /// </summary>
        private void NUDValueLeave(object sender, EventArgs e)
        {
            NumericUpDownUtils.NumericChanged(sender, e);
        }

        private void NumOverVoltageTime_ValueChanged(object sender, EventArgs e)
        {

        }

        private void CkOverVoltageTime_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void Panel6_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
