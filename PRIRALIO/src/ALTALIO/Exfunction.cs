/*
 * Reads and writes a small set of DLMS meter settings over a serial link: three passwords, two
 * keys, a factory-mode flag, a nine-value calibration set and a neutral-current calibration. Both
 * buttons follow the same path. They read port and address settings from sys.cfg and handshake.
 * Then, for each checked item, they look up its Command_DLMS row to build the class, OBIS and
 * attribute command and exchange it with the meter. Progress and failures go to the owning main
 * window's log, and a finally block resets the meter and closes the port. Visibility set at load
 * under key login decides what select-all touches and what gets written.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace PRIRALIO.ALTALIO
{
    /// <summary>
    /// Summary description for Exfunction.
    /// </summary>
    public class Exfunction : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// This is kept as Form and cast back to Main_ALTALIO for every log call.
        /// </summary>
        private Form main;
        /// <summary>
        /// Supplies every caption, log word and dialog text by key, including the key for the
        /// handshake reply.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Both button handlers declare a local FormatData with the same name, so inside them that
        /// local is used, not this field.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog after a failed handshake, with text looked up from the handshake
        /// reply.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each read or write and checked before each item, so a true value
        /// ends the run while finally still closes the port.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the Command_DLMS rows that map an item's CmdID to its class, OBIS, attribute,
        /// scaler, unit, data type and write mode.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAll;
        /// <summary>
        /// Its direct children are what ckAll toggles. gbCalibration is one of them, but as a
        /// GroupBox its own checkbox is not reached by that loop.
        /// </summary>
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        /// <summary>
        /// Its SelectedIndex is both the factory-mode value written and the value set from a read,
        /// so item order carries meaning.
        /// </summary>
        private System.Windows.Forms.ComboBox cbMeterModeList;
        private System.Windows.Forms.CheckBox ckMeterMode;
        /// <summary>
        /// MaxLength 16 limits the EK text, and a write needs exactly 16 characters.
        /// </summary>
        private System.Windows.Forms.TextBox tbPwdEK;
        private System.Windows.Forms.CheckBox cbPwdEK;
        private System.Windows.Forms.TextBox tbPwdAK;
        /// <summary>
        /// MaxLength 8 limits this password, and a write needs exactly 8 characters.
        /// </summary>
        private System.Windows.Forms.TextBox tbPwd17;
        private System.Windows.Forms.CheckBox cbPW17;
        private System.Windows.Forms.CheckBox cbPwdAK;
        private System.Windows.Forms.GroupBox gbCalibration;
        private System.Windows.Forms.CheckBox cbCalibration;
        /// <summary>
        /// numericUpDown1 to 9 hold phase A, B and C voltage (1–3, two decimals), current (4–6,
        /// three decimals) and power (7–9, one decimal), each from 0 to 9999.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDown9;
        private System.Windows.Forms.NumericUpDown numericUpDown8;
        private System.Windows.Forms.NumericUpDown numericUpDown7;
        private System.Windows.Forms.NumericUpDown numericUpDown6;
        private System.Windows.Forms.NumericUpDown numericUpDown5;
        private System.Windows.Forms.NumericUpDown numericUpDown4;
        private System.Windows.Forms.NumericUpDown numericUpDown3;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// A direct child of gbMeterPara, unlike cbCalibration, so the ckAll loop reaches it too.
        /// </summary>
        private System.Windows.Forms.CheckBox cbNuetral;
        /// <summary>
        /// Both this box and cbPW16 start hidden in the designer, so ckAll leaves cbPW16 unchanged
        /// while it stays hidden.
        /// </summary>
        private System.Windows.Forms.TextBox tbPwd16;
        private System.Windows.Forms.CheckBox cbPW16;
        private System.Windows.Forms.TextBox tbPwd19;
        private System.Windows.Forms.CheckBox cbPW19;
        /// <summary>
        /// Stays null because the designer code shown never assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent runs first so every control exists before the Load handler sets
        /// captions and fills the list.
        /// </summary>
        public Exfunction(Main_ALTALIO m)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Every later log call casts this back to Main_ALTALIO, so a null owner makes the
            // first log call throw.
            this.main = m;
        }

        #region 赋值本地语言

        /// <summary>
        /// Replaces designer captions with text from lang. cbCalibration, cbNuetral and the labels
        /// keep their designer text.
        /// </summary>
        private void GetLocalLanguage()
        {
            //ui
            this.Text = lang.GetLanguage("OtherParameter");

            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            // The select-all box shows the same text as the panel title rather than its designer
            // caption.
            ckAll.Text = lang.GetLanguage("OtherParameter");
            //
            cbPW16.Text = lang.GetLanguage("EncryptPW0");
            cbPW17.Text = lang.GetLanguage("EncryptPW1");
            cbPW19.Text = lang.GetLanguage("EncryptPW2");
            cbPwdEK.Text = lang.GetLanguage("EK");
            cbPwdAK.Text = lang.GetLanguage("AK");
            // This caption is also the log prefix for the factory-mode item in both read and
            // write.
            ckMeterMode.Text = lang.GetLanguage("DlmsCmd500083");
        }
        #endregion

        /// <summary>
        /// Runs when the control loads, so captions, the mode list and key-login hiding are all in
        /// place before either button can be pressed.
        /// </summary>
        private void MDPara_Load(object sender, System.EventArgs e)
        {
            GetLocalLanguage();
            // Index 0 means disabled and 1 means enabled. The index itself is what is written
            // (case 3) and read back, so the order of these adds must not change.
            cbMeterModeList.Items.Add(lang.GetLanguage("Disnable"));
            cbMeterModeList.Items.Add(lang.GetLanguage("Enable"));
            // Starting at index 0 means a factory-mode write with no prior read sends "0".
            cbMeterModeList.SelectedIndex = 0;
            // Under key login the factory-mode, calibration and neutral items are hidden. ckAll
            // skips hidden boxes, so these stay unchecked and the write loop skips them.
            if (Login.bVerifyByKey)
            {
                // Hiding both the checkbox and its list keeps a key-login user from seeing or
                // choosing the factory-mode value.
                ckMeterMode.Visible = false;
                cbMeterModeList.Visible = false;
                gbCalibration.Visible = false;
                cbNuetral.Visible = false;
            }
        }

        /// <summary>
        /// Reads only the factory-mode flag back into cbMeterModeList. It looks up CmdID 500083,
        /// reads scaler and unit first when the row is class 3 or 4 attribute 2, then reads the
        /// value and selects the list index from it.
        /// </summary>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            // Reading is disabled entirely under key login; the only readable item is hidden then
            // anyway.
            if (Login.bVerifyByKey) return;

            #region 打开通讯口

            // Settings come from sys.cfg beside the executable, with defaults COM1, 1200 baud, 200
            // and 1500. A non-numeric entry throws here, before the try, so the cleanup in finally
            // does not run.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // The path is rebuilt on each click, so changes to sys.cfg take effect on the next
            // read.
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + @"\sys.cfg";
            string sCom = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            // LoopNums is parsed like the other numbers, so a non-numeric entry throws here before
            // the try as well.
            uint loopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            // A new Protocol is made per click, so no link state carries over between reads and
            // writes.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(sCom, baud);
            // Addresses are padded to at least two characters, for example "5" becomes "05".
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
            // Password comes from sys.cfg and is empty when the entry is absent.
            protocol.Password = pwd;
            // This session runs without an encryption key.
            protocol.EK = null;
            // Both timings pass from sys.cfg to the protocol with no range check.
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waittingTime;
            string reply = "";
            // This local hides the field of the same name for the rest of the method.
            FormatData format = new FormatData();

            #endregion

            try
            {
                // Cursor and button change inside the try so finally restores them on every exit.
                // The disabled button also blocks a second click while DoEvents pumps messages.
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake returns, but the finally block still resets the meter and
                // closes the port.
                if (!protocol.ShakingHand(ref reply))//握手
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    // The handshake reply serves as a language key for the dialog text.
                    dlg.ErrorDlg(lang.GetLanguage(reply));
                    return;
                }
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #region
                // res is reused: first the table's OBIS, then its string form, then raw meter
                // replies and finally the formatted value.
                string sql = string.Empty, cmdId = string.Empty, res = string.Empty;

                // The loop has a single pass; only factory mode (case 0) is read.
                for (int i = 0; i < 1; i++)
                {
                    // DoEvents keeps the panel responsive between meter exchanges. Returning on
                    // stop still runs finally.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;

                    // Each matched case sets this before the lookup below uses it.
                    int cmdIDInt = 0;
                    switch (i)
                    {
                        case 0:
                            // Unchecked items skip both the database lookup and the meter traffic.
                            if (!ckMeterMode.Checked) continue;
                            cmdIDInt = 500083;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckMeterMode.Text + "......");
                            break;
                    }

                    // CmdID is an int formatted into the query, so only digits reach the SQL text.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdIDInt);
                    DataTable dt = database.GetTable(sql);
                    // If the CmdID has no row, the item is skipped and nothing follows its
                    // "......" log line.
                    if (dt.Rows.Count == 0) continue;

                    string unit = ""; int scaler = 0;
                    // The OBIS column is turned into the command's string form before it is joined
                    // with class and attribute.
                    res = dt.Rows[0]["Obis"].ToString();
                    int cmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    res = format.OBISToString(res);
                    // The meter command is ClassID, then OBIS string, then Attribute, for example
                    // "0003" + OBIS + "0200" for a register value.
                    cmdId = dt.Rows[0]["ClassID"].ToString() + res + dt.Rows[0]["Attribute"].ToString();
                    // An empty or non-numeric scaler column throws here, and finally still runs.
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    unit = dt.Rows[0]["DataUnits"].ToString();
                    string classId = dt.Rows[0]["ClassID"].ToString();
                    string attribute = dt.Rows[0]["Attribute"].ToString();
                    // For class 3/4 attribute 2 (the value), attribute 3 holds scaler and unit.
                    // They are read first and override the table's scaler and DataUnits.
                    if ((classId == "0003" || classId == "0004") && attribute == "0200")//获取比例因子
                    {
                        // Same class and OBIS with attribute "0300" addresses the scaler-and-unit
                        // pair for this value.
                        string scalerCmd = dt.Rows[0]["ClassID"].ToString() + res + "0300";
                        protocol.MeterCmd = scalerCmd;
                        res = protocol.Read();
                        if (res == "" || res == null)
                        {
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            // continue also skips the value read, so a failed scaler read logs one
                            // failure for the whole item.
                            continue;
                        }
                        res = format.GetDetailData_DLMS(res);
                        // The scaler reply is expected as "scaler,unit".
                        string[] tmp = res.Split(new char[] { ',' });
                        scaler = Convert.ToInt16(tmp[0]);
                        // A reply without a comma has no tmp[1] and throws; finally still resets
                        // and closes.
                        unit = format.GetDlmsUnit(Convert.ToByte(tmp[1]));
                    }
                    // MeterCmd is reassigned after the scaler read, so the value read goes to the
                    // original attribute.
                    protocol.MeterCmd = cmdId;
                    res = protocol.Read();
                    if (res == "" || res == null)
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // The value is formatted with the scaler and unit chosen above, whether they
                    // came from the table or from attribute 3.
                    res = format.GetDetailDataWithScalerAndUnit(cmdID, res, scaler, unit);
                    switch (i)
                    {
                        case 0:
                            // Only "0" or "1" is valid, because the list holds just two items.
                            // Anything else throws, and the finally block still resets the meter
                            // and closes the port.
                            cbMeterModeList.SelectedIndex = Convert.ToByte(res);
                            break;
                    }
                }
                #endregion
            }
            finally
            {
                // This runs on every exit after the try begins, including early returns and
                // exceptions.
                protocol.ResetMeter();
                protocol.CloseCom();
                // Cursor and button are restored after the port is released.
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Strips trailing "00" pairs, then reverses byte order: "34120000" gives "3412", then
        /// "1234". An odd final character is dropped. Input shorter than two characters, or all
        /// "00", throws ArgumentOutOfRangeException.
        /// </summary>
        private string ConvertString(string s)
        {
            string res = string.Empty;
            while (s.Substring(s.Length - 2) == "00") s = s.Substring(0, s.Length - 2);
            // Each pass prepends the next pair, so "3412" builds "34", then "12" + "34" = "1234".
            for (int i = 0; i < s.Length / 2; i++) res = s.Substring(2 * i, 2) + res;
            return res;
        }

        /// <summary>
        /// Writes each checked, valid item in case order, then writes the operator name from
        /// sys.cfg. Each case gives a CmdID and a raw value. The shared tail then looks up the row,
        /// builds the command, sets the write mode, packs the value with the row's DataType and
        /// writes it.
        /// </summary>
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            // With key login, only Login.flag 3 may write. Without key login, there is no role
            // check.
            if (Login.bVerifyByKey)
            {
                // The refusal message is fixed English text and does not go through lang.
                if (Login.flag != Login.UserLevel.admin)
                {
                    System.Windows.Forms.MessageBox.Show("Only administrator can modify password!");
                    return;
                }
            }

            #region 打开通讯口

            // Setup matches the read handler. Parse errors here also throw before the try, so no
            // port cleanup runs.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + @"\sys.cfg";
            string sCom = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            // LoopNums is parsed here too, so a bad value blocks the write before the try.
            uint loopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(sCom, baud);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
            protocol.Password = pwd;
            protocol.EK = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waittingTime;
            string reply = "";
            // This local hides the field of the same name within the method.
            FormatData format = new FormatData();

            #endregion

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabled inside the try so finally re-enables it after any exit.
                this.btnWriteMeter.Enabled = false;

                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref reply))//握手
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(reply));
                    return;
                }
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #region 初始化
                // value is set by each matched case before the shared tail packs it.
                string sql = string.Empty, value = string.Empty;
                string meterCmd = string.Empty;

                // Items are written in case order, one meter write per checked item.
                for (int i = 0; i < 9; i++)
                {
                    // Messages are pumped before each item so the log and stop can update between
                    // meter writes.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;

                    int cmdIDInt = 0;
                    switch (i)
                    {
                        case 0:
                            // An unchecked item skips both the database lookup and the meter
                            // write.
                            if (!cbPW17.Checked) continue;
                            // The box's MaxLength is 8, so this rejects only shorter input. The
                            // item is logged and skipped, and the remaining items still run.
                            if (tbPwd17.Text.Length != 8)
                            {
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, cbPW17.Text + ":" +lang.GetLanguage("Need8Password") + "\r\n");
                                continue;
                            }
                            cmdIDInt = 500008;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbPW17.Text + "......");
                            // The password text is converted from ASCII to hex. The text box
                            // itself is left unchanged.
                            value = format.AscToStrHex(tbPwd17.Text);
                            break;
                        case 1:
                            if (!cbPwdEK.Checked) continue;
                            // MaxLength is 16, so only short keys reach this branch.
                            if (tbPwdEK.Text.Length != 16)
                            {
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, cbPwdEK.Text + ":" + lang.GetLanguage("Need16Password") + "\r\n");
                                continue;
                            }
                            // The EK key is written under CmdID 512007 as hex of its 16 ASCII
                            // characters.
                            cmdIDInt = 512007;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbPwdEK.Text + "......");
                            value = format.AscToStrHex(tbPwdEK.Text);
                            break;
                        case 2:
                            if (!cbPwdAK.Checked) continue;
                            // Same 16-character rule as EK, checked on the typed text before any
                            // prefix is added.
                            if (tbPwdAK.Text.Length != 16)
                            {
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, cbPwdAK.Text + ":" + lang.GetLanguage("Need16Password") + "\r\n");
                                continue;
                            }
                            cmdIDInt = 512008;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbPwdAK.Text + "......");
                            // The fixed prefix goes before the key hex. The 16-character check
                            // applies to the key text only.
                            value = "020216020910" + format.AscToStrHex(tbPwdAK.Text);
                            break;

                        case 3:
                            // Hidden under key login, so this box then stays unchecked and the
                            // item is skipped.
                            if (!ckMeterMode.Checked) continue;
                            cmdIDInt = 500083;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckMeterMode.Text + "......");
                            // The written value is "0" or "1", matching the order of the list
                            // items.
                            value = cbMeterModeList.SelectedIndex.ToString();
                            break;
                        case 4:
                            // Hidden with its group under key login, so ckAll does not check it
                            // then.
                            if (!cbCalibration.Checked) continue;
                            cmdIDInt = 900028;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbCalibration.Text + "......");
                            // Each value is scaled to match its control's decimal places, so the
                            // int cast drops nothing: volts ×100, amps ×1000, watts ×10. For
                            // example 230.00 V gives 23000, 5.000 A gives 5000 and 1150.0 W gives
                            // 11500. The nine fields are joined with '&' in A, B, C order:
                            // voltage, then current, then power.
                            value = format.PackDlmsFormatData(((int)(numericUpDown1.Value * 100)).ToString(), 6) + "&";
                            // Each field is packed on its own with data type 6 before the '&'
                            // join.
                            value += format.PackDlmsFormatData(((int)(numericUpDown2.Value * 100)).ToString(), 6) + "&";
                            value += format.PackDlmsFormatData(((int)(numericUpDown3.Value * 100)).ToString(), 6) + "&";
                            value += format.PackDlmsFormatData(((int)(numericUpDown4.Value * 1000)).ToString(), 6) + "&";
                            value += format.PackDlmsFormatData(((int)(numericUpDown5.Value * 1000)).ToString(), 6) + "&";
                            value += format.PackDlmsFormatData(((int)(numericUpDown6.Value * 1000)).ToString(), 6) + "&";
                            value += format.PackDlmsFormatData(((int)(numericUpDown7.Value * 10)).ToString(), 6) + "&";
                            value += format.PackDlmsFormatData(((int)(numericUpDown8.Value * 10)).ToString(), 6) + "&";
                            // The last field has no trailing '&', so nine fields give eight
                            // separators.
                            value += format.PackDlmsFormatData(((int)(numericUpDown9.Value * 10)).ToString(), 6);
                            break;
                        case 5:
                            // Hidden under key login, so this write only runs for password login.
                            if (!cbNuetral.Checked) continue;
                            cmdIDInt = 501035;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbNuetral.Text + "......");
                            // Neutral calibration always sends this fixed value; no operator input
                            // is involved.
                            value = "00000000";
                            break;

                        case 7:
                            // cbPW16 starts hidden in the designer, so this item runs only if the
                            // box is checked while hidden.
                            if (!cbPW16.Checked) continue;
                            if (tbPwd16.Text.Length != 8)
                            {
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, cbPW16.Text + ":" + lang.GetLanguage("Need8Password") + "\r\n");
                                continue;
                            }
                            // Password 16 is written under CmdID 512009 with the same 8-character
                            // rule as the others.
                            cmdIDInt = 512009;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbPW16.Text + "......");
                            value = format.AscToStrHex(tbPwd16.Text);
                            break;
                        case 8:
                            if (!cbPW19.Checked) continue;
                            if (tbPwd19.Text.Length != 8)
                            {
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, cbPW19.Text + ":" + lang.GetLanguage("Need8Password") + "\r\n");
                                continue;
                            }
                            // Password 19 is written under CmdID 512010.
                            cmdIDInt = 512010;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbPW19.Text + "......");
                            value = format.AscToStrHex(tbPwd19.Text);
                            break;
                    }

                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdIDInt);
                    // The same CmdID lookup as the read handler supplies class, OBIS, attribute,
                    // data type and write mode.
                    DataTable dt = database.GetTable(sql);
                    // A CmdID missing from Command_DLMS is skipped after its "......" log line,
                    // with no result logged.
                    if (dt.Rows.Count == 0) continue;

                    // A non-numeric DataType column throws here, and finally still resets and
                    // closes.
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    string obis = dt.Rows[0]["Obis"].ToString();
                    obis = format.OBISToString(obis);
                    meterCmd = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN from the table decides how the protocol sends this item.
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = meterCmd;
                    // The value is packed with the row's DataType. For calibration, the '&'-joined
                    // string is packed again as a whole after each field was packed on its own.
                    protocol.WriteData = format.PackDlmsFormatData(value, dataType);
                    // Write reports success only, and ReturnErrorInfo gives the reason logged on
                    // failure.
                    bool flag = protocol.Write();
                    if (!flag)
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        // A failed item is logged and the loop moves on. Items already written
                        // stay written.
                        continue;
                    }
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                //Operator
                string op = ini.ReadStrValue("Config", "Operator", "");
                // This is set here directly because the loop left WriteOrAction at the last row's
                // Write_YN.
                protocol.WriteOrAction = 1;
                // The operator from sys.cfg is written to class 1, OBIS 0.0.96.1.3.255, attribute
                // 2. This happens after the loop, even when every item was skipped or failed.
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                // The operator name is converted from ASCII to hex and packed as data type 9
                // before the write.
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(op), 9);
                bool flag2 = protocol.Write();
                #endregion
            }
            finally
            {
                // The meter is reset and the port closed on every exit, including failed
                // handshakes.
                protocol.ResetMeter();
                protocol.CloseCom();
                // Cursor and button are restored after the port is closed.
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Copies ckAll's state to every visible checkbox it reaches. Hidden items keep their
        /// state, so key-login restrictions hold through select-all.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, System.EventArgs e)
        {
            // This only walks direct children of gbMeterPara. cbCalibration sits inside
            // gbCalibration, so it is set separately below. ckAll is also visited, but setting it
            // to its own value does not raise CheckedChanged again.
            foreach (Control c in gbMeterPara.Controls)
            {
                // The as-cast yields null for labels, text boxes, the combo box and the inner
                // group box, so only checkboxes change.
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible) ck.Checked = this.ckAll.Checked;
            }
            // Hidden groups keep their state when ckAll changes.
            if (gbCalibration.Visible) cbCalibration.Checked = this.ckAll.Checked;
            // cbNuetral is also a direct child of gbMeterPara, so when visible the loop has
            // already given it this same value.
            if (cbNuetral.Visible) cbNuetral.Checked = this.ckAll.Checked;
        }

        /// <summary>
        /// Left-pads the hex to 25 bytes (50 chars) and reverses the byte order. With a '-' the
        /// first character is dropped and "01" becomes the top byte. For example "-1A" becomes 01
        /// 00…00 1A and then 1A 00…00 01. Only the first 50 characters are used.
        /// </summary>
        private string GetMyBytesString(string hexString) //将16进制字符串按字节反转
        {
            byte[] s = new byte[25];
            if (hexString.IndexOf("-") != -1)
            {
                hexString = "01" + hexString.Substring(1).PadLeft(48, '0');
            }
            else
            {
                hexString = hexString.PadLeft(50, '0');
            }
            // tmp collects pairs in reverse by prepending, like ConvertString but over a fixed 25
            // pairs with no zero stripping.
            string tmp = "";
            for (int i = 0; i < 25; i++)
            {
                // Each step takes the i-th two-character pair and puts it in front, so the first
                // pair ends last.
                tmp = hexString.Substring(2 * i, 2) + tmp;
            }
            return tmp;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // With components null, only the base call runs, and it disposes the child controls
            // added to Controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.tbPwd16 = new System.Windows.Forms.TextBox();
            this.cbPW16 = new System.Windows.Forms.CheckBox();
            this.gbCalibration = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbCalibration = new System.Windows.Forms.CheckBox();
            this.numericUpDown9 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown8 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown7 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown6 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown5 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.tbPwdAK = new System.Windows.Forms.TextBox();
            this.tbPwd19 = new System.Windows.Forms.TextBox();
            this.tbPwd17 = new System.Windows.Forms.TextBox();
            this.cbPW19 = new System.Windows.Forms.CheckBox();
            this.tbPwdEK = new System.Windows.Forms.TextBox();
            this.cbPW17 = new System.Windows.Forms.CheckBox();
            this.cbPwdAK = new System.Windows.Forms.CheckBox();
            this.cbPwdEK = new System.Windows.Forms.CheckBox();
            this.cbMeterModeList = new System.Windows.Forms.ComboBox();
            this.cbNuetral = new System.Windows.Forms.CheckBox();
            this.ckMeterMode = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            this.gbCalibration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckAll.Location = new System.Drawing.Point(12, 3);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(76, 16);
            this.ckAll.TabIndex = 85;
            this.ckAll.Text = "选择所有";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.tbPwd16);
            this.gbMeterPara.Controls.Add(this.cbPW16);
            this.gbMeterPara.Controls.Add(this.gbCalibration);
            this.gbMeterPara.Controls.Add(this.tbPwdAK);
            this.gbMeterPara.Controls.Add(this.tbPwd19);
            this.gbMeterPara.Controls.Add(this.tbPwd17);
            this.gbMeterPara.Controls.Add(this.cbPW19);
            this.gbMeterPara.Controls.Add(this.tbPwdEK);
            this.gbMeterPara.Controls.Add(this.cbPW17);
            this.gbMeterPara.Controls.Add(this.cbPwdAK);
            this.gbMeterPara.Controls.Add(this.cbPwdEK);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Controls.Add(this.cbMeterModeList);
            this.gbMeterPara.Controls.Add(this.cbNuetral);
            this.gbMeterPara.Controls.Add(this.ckMeterMode);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(995, 771);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // tbPwd16
            // 
            this.tbPwd16.Location = new System.Drawing.Point(396, 563);
            this.tbPwd16.MaxLength = 8;
            this.tbPwd16.Name = "tbPwd16";
            this.tbPwd16.Size = new System.Drawing.Size(235, 23);
            this.tbPwd16.TabIndex = 89;
            this.tbPwd16.Visible = false;
            // 
            // cbPW16
            // 
            this.cbPW16.AutoSize = true;
            this.cbPW16.Location = new System.Drawing.Point(69, 565);
            this.cbPW16.Name = "cbPW16";
            this.cbPW16.Size = new System.Drawing.Size(58, 21);
            this.cbPW16.TabIndex = 88;
            this.cbPW16.Text = "pw16";
            this.cbPW16.UseVisualStyleBackColor = true;
            this.cbPW16.Visible = false;
            // 
            // gbCalibration
            // 
            this.gbCalibration.Controls.Add(this.label9);
            this.gbCalibration.Controls.Add(this.label8);
            this.gbCalibration.Controls.Add(this.label7);
            this.gbCalibration.Controls.Add(this.label6);
            this.gbCalibration.Controls.Add(this.label5);
            this.gbCalibration.Controls.Add(this.label4);
            this.gbCalibration.Controls.Add(this.label3);
            this.gbCalibration.Controls.Add(this.label2);
            this.gbCalibration.Controls.Add(this.label1);
            this.gbCalibration.Controls.Add(this.cbCalibration);
            this.gbCalibration.Controls.Add(this.numericUpDown9);
            this.gbCalibration.Controls.Add(this.numericUpDown8);
            this.gbCalibration.Controls.Add(this.numericUpDown7);
            this.gbCalibration.Controls.Add(this.numericUpDown6);
            this.gbCalibration.Controls.Add(this.numericUpDown5);
            this.gbCalibration.Controls.Add(this.numericUpDown4);
            this.gbCalibration.Controls.Add(this.numericUpDown3);
            this.gbCalibration.Controls.Add(this.numericUpDown2);
            this.gbCalibration.Controls.Add(this.numericUpDown1);
            this.gbCalibration.Location = new System.Drawing.Point(49, 189);
            this.gbCalibration.Name = "gbCalibration";
            this.gbCalibration.Size = new System.Drawing.Size(266, 309);
            this.gbCalibration.TabIndex = 87;
            this.gbCalibration.TabStop = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(18, 272);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 17);
            this.label9.TabIndex = 87;
            this.label9.Text = "Power-C[W]";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(18, 241);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 17);
            this.label8.TabIndex = 87;
            this.label8.Text = "Power-B[W]";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(18, 210);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 17);
            this.label7.TabIndex = 87;
            this.label7.Text = "Power-A[W]";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 179);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 17);
            this.label6.TabIndex = 87;
            this.label6.Text = "In-C[A]";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 148);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 17);
            this.label5.TabIndex = 87;
            this.label5.Text = "In-B[A]";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 117);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 17);
            this.label4.TabIndex = 87;
            this.label4.Text = "In-A[A]";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 17);
            this.label3.TabIndex = 87;
            this.label3.Text = "Un-C[V]";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 17);
            this.label2.TabIndex = 87;
            this.label2.Text = "Un-B[V]";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 17);
            this.label1.TabIndex = 87;
            this.label1.Text = "Un-A[V]";
            // 
            // cbCalibration
            // 
            this.cbCalibration.AutoSize = true;
            this.cbCalibration.Location = new System.Drawing.Point(21, 0);
            this.cbCalibration.Name = "cbCalibration";
            this.cbCalibration.Size = new System.Drawing.Size(121, 21);
            this.cbCalibration.TabIndex = 4;
            this.cbCalibration.Text = "Calibration(0.5L)";
            this.cbCalibration.UseVisualStyleBackColor = true;
            // 
            // numericUpDown9
            // 
            this.numericUpDown9.DecimalPlaces = 1;
            this.numericUpDown9.Location = new System.Drawing.Point(115, 270);
            this.numericUpDown9.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown9.Name = "numericUpDown9";
            this.numericUpDown9.Size = new System.Drawing.Size(118, 23);
            this.numericUpDown9.TabIndex = 86;
            // 
            // numericUpDown8
            // 
            this.numericUpDown8.DecimalPlaces = 1;
            this.numericUpDown8.Location = new System.Drawing.Point(115, 239);
            this.numericUpDown8.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown8.Name = "numericUpDown8";
            this.numericUpDown8.Size = new System.Drawing.Size(118, 23);
            this.numericUpDown8.TabIndex = 86;
            // 
            // numericUpDown7
            // 
            this.numericUpDown7.DecimalPlaces = 1;
            this.numericUpDown7.Location = new System.Drawing.Point(115, 208);
            this.numericUpDown7.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown7.Name = "numericUpDown7";
            this.numericUpDown7.Size = new System.Drawing.Size(118, 23);
            this.numericUpDown7.TabIndex = 86;
            // 
            // numericUpDown6
            // 
            this.numericUpDown6.DecimalPlaces = 3;
            this.numericUpDown6.Location = new System.Drawing.Point(115, 177);
            this.numericUpDown6.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown6.Name = "numericUpDown6";
            this.numericUpDown6.Size = new System.Drawing.Size(118, 23);
            this.numericUpDown6.TabIndex = 86;
            // 
            // numericUpDown5
            // 
            this.numericUpDown5.DecimalPlaces = 3;
            this.numericUpDown5.Location = new System.Drawing.Point(115, 146);
            this.numericUpDown5.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown5.Name = "numericUpDown5";
            this.numericUpDown5.Size = new System.Drawing.Size(118, 23);
            this.numericUpDown5.TabIndex = 86;
            // 
            // numericUpDown4
            // 
            this.numericUpDown4.DecimalPlaces = 3;
            this.numericUpDown4.Location = new System.Drawing.Point(115, 115);
            this.numericUpDown4.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown4.Name = "numericUpDown4";
            this.numericUpDown4.Size = new System.Drawing.Size(118, 23);
            this.numericUpDown4.TabIndex = 86;
            // 
            // numericUpDown3
            // 
            this.numericUpDown3.DecimalPlaces = 2;
            this.numericUpDown3.Location = new System.Drawing.Point(115, 84);
            this.numericUpDown3.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown3.Name = "numericUpDown3";
            this.numericUpDown3.Size = new System.Drawing.Size(118, 23);
            this.numericUpDown3.TabIndex = 86;
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.DecimalPlaces = 2;
            this.numericUpDown2.Location = new System.Drawing.Point(115, 53);
            this.numericUpDown2.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size(118, 23);
            this.numericUpDown2.TabIndex = 86;
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.DecimalPlaces = 2;
            this.numericUpDown1.Location = new System.Drawing.Point(115, 22);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(118, 23);
            this.numericUpDown1.TabIndex = 86;
            // 
            // tbPwdAK
            // 
            this.tbPwdAK.Location = new System.Drawing.Point(396, 124);
            this.tbPwdAK.MaxLength = 16;
            this.tbPwdAK.Name = "tbPwdAK";
            this.tbPwdAK.Size = new System.Drawing.Size(235, 23);
            this.tbPwdAK.TabIndex = 20;
            // 
            // tbPwd19
            // 
            this.tbPwd19.Location = new System.Drawing.Point(396, 62);
            this.tbPwd19.MaxLength = 8;
            this.tbPwd19.Name = "tbPwd19";
            this.tbPwd19.Size = new System.Drawing.Size(235, 23);
            this.tbPwd19.TabIndex = 20;
            // 
            // tbPwd17
            // 
            this.tbPwd17.Location = new System.Drawing.Point(396, 31);
            this.tbPwd17.MaxLength = 8;
            this.tbPwd17.Name = "tbPwd17";
            this.tbPwd17.Size = new System.Drawing.Size(235, 23);
            this.tbPwd17.TabIndex = 20;
            // 
            // cbPW19
            // 
            this.cbPW19.AutoSize = true;
            this.cbPW19.Location = new System.Drawing.Point(69, 66);
            this.cbPW19.Name = "cbPW19";
            this.cbPW19.Size = new System.Drawing.Size(58, 21);
            this.cbPW19.TabIndex = 2;
            this.cbPW19.Text = "pw19";
            this.cbPW19.UseVisualStyleBackColor = true;
            // 
            // tbPwdEK
            // 
            this.tbPwdEK.Location = new System.Drawing.Point(396, 93);
            this.tbPwdEK.MaxLength = 16;
            this.tbPwdEK.Name = "tbPwdEK";
            this.tbPwdEK.Size = new System.Drawing.Size(235, 23);
            this.tbPwdEK.TabIndex = 20;
            // 
            // cbPW17
            // 
            this.cbPW17.AutoSize = true;
            this.cbPW17.Location = new System.Drawing.Point(69, 34);
            this.cbPW17.Name = "cbPW17";
            this.cbPW17.Size = new System.Drawing.Size(58, 21);
            this.cbPW17.TabIndex = 2;
            this.cbPW17.Text = "pw17";
            this.cbPW17.UseVisualStyleBackColor = true;
            // 
            // cbPwdAK
            // 
            this.cbPwdAK.AutoSize = true;
            this.cbPwdAK.Location = new System.Drawing.Point(69, 130);
            this.cbPwdAK.Name = "cbPwdAK";
            this.cbPwdAK.Size = new System.Drawing.Size(75, 21);
            this.cbPwdAK.TabIndex = 2;
            this.cbPwdAK.Text = "密钥(AK)";
            this.cbPwdAK.UseVisualStyleBackColor = true;
            // 
            // cbPwdEK
            // 
            this.cbPwdEK.AutoSize = true;
            this.cbPwdEK.Location = new System.Drawing.Point(69, 98);
            this.cbPwdEK.Name = "cbPwdEK";
            this.cbPwdEK.Size = new System.Drawing.Size(74, 21);
            this.cbPwdEK.TabIndex = 2;
            this.cbPwdEK.Text = "密钥(EK)";
            this.cbPwdEK.UseVisualStyleBackColor = true;
            // 
            // cbMeterModeList
            // 
            this.cbMeterModeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMeterModeList.FormattingEnabled = true;
            this.cbMeterModeList.Location = new System.Drawing.Point(396, 155);
            this.cbMeterModeList.Name = "cbMeterModeList";
            this.cbMeterModeList.Size = new System.Drawing.Size(235, 25);
            this.cbMeterModeList.TabIndex = 5;
            // 
            // cbNuetral
            // 
            this.cbNuetral.AutoSize = true;
            this.cbNuetral.Location = new System.Drawing.Point(69, 507);
            this.cbNuetral.Name = "cbNuetral";
            this.cbNuetral.Size = new System.Drawing.Size(184, 21);
            this.cbNuetral.TabIndex = 4;
            this.cbNuetral.Text = "Calibration Nuetral Current";
            this.cbNuetral.UseVisualStyleBackColor = true;
            // 
            // ckMeterMode
            // 
            this.ckMeterMode.AutoSize = true;
            this.ckMeterMode.Location = new System.Drawing.Point(69, 162);
            this.ckMeterMode.Name = "ckMeterMode";
            this.ckMeterMode.Size = new System.Drawing.Size(108, 21);
            this.ckMeterMode.TabIndex = 4;
            this.ckMeterMode.Text = "Factory Mode";
            this.ckMeterMode.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(995, 826);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(995, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(133, 8);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(13, 8);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // Exfunction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "Exfunction";
            this.Size = new System.Drawing.Size(995, 826);
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.gbCalibration.ResumeLayout(false);
            this.gbCalibration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
