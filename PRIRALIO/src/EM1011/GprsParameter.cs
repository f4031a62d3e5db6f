/*
 * Reads, writes, saves, imports and exports a meter's GPRS settings over DLMS. Read and write each
 * open a fresh Protocol session using the COM and address settings in sys.cfg, handshake, and then
 * walk a fixed sequence of parameters, acting only on those whose checkbox is ticked. Each
 * parameter's command ID is looked up in the Command_DLMS table to get its class, OBIS, attribute,
 * scaler, unit and data type. Read fills the controls from the meter's replies; write packs the
 * control values and sends them; export builds the same packed values into a line list for CfgFile
 * without contacting the meter. The shared stop flag is set by the Stop button and polled between
 * steps, and it ends any of these loops early. Save and Import carry the field values through a
 * .gprs INI file tagged with the MeterKind read from sys.cfg at load.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;

namespace PRIRALIO.EM1011
{
    public partial class GprsParameter : UserControl
    {
        /// <summary>
        /// Owning main window, kept as a plain Form and cast back to Main_EM1011 each time progress
        /// is written to its rich-edit log.
        /// </summary>
        Form main;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by btnStop_Click and reset to false at the start of each read, write or export. The
        /// loops poll it after Application.DoEvents, once per parameter step.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Source of the Command_DLMS rows that map each numeric command ID to class ID, OBIS,
        /// attribute, scaler, unit, data type and Write_YN.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled from sys.cfg in GprsParameter_Load. Save stores it in the .gprs file, and Import
        /// refuses any file whose stored kind differs from it, an absent value included.
        /// </summary>
        string MeterKind = "";

        /// <summary>
        /// canread and canwrite only set the initial enabled state of the Read and Write buttons; m
        /// is stored for logging.
        /// </summary>
        public GprsParameter(Main_EM1011 m, bool canread, bool canwrite)
        {
            InitializeComponent();

            main = m;

            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        public bool checkIpAddress(string ipAddr)
        {
            System.Text.RegularExpressions.Regex RegIpAddr = new System.Text.RegularExpressions.Regex(@"^((1??\d{1,2}|2[0-4]\d|25[0-5])\.){3}(1??\d{1,2}|2[0-4]\d|25[0-5])$");

            if (RegIpAddr.Match(ipAddr).Success)
            {
                return true;
            }
            else
            {
                dlg.ErrorDlg(lang.GetLanguage("WrongIPAdress"));
                return false;
            }
        }

        /// <summary>
        /// Sets every caption from the language table and fills cbMode. It is called once, from
        /// GprsParameter_Load, and the Items.Add calls append, so a second call would list each
        /// mode twice. The IP and port captions join the command text with a Main or Backup suffix
        /// to tell the two address pairs apart.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("GprsParameter");
            this.ckAll.Text = lang.GetLanguage("GprsParameter");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.ckIPAddress.Text = lang.GetLanguage("DlmsCmd510000") + lang.GetLanguage("Main");
            this.ckPort.Text = lang.GetLanguage("DlmsCmd510001") + lang.GetLanguage("Main");
            this.ckAPN.Text = lang.GetLanguage("DlmsCmd510002");
            this.ckUserName.Text = lang.GetLanguage("DlmsCmd510003");
            this.ckPwd.Text = lang.GetLanguage("DlmsCmd510004");
            this.ckMode.Text = lang.GetLanguage("DlmsCmd510005");
            this.ckSleepInterval.Text = lang.GetLanguage("DlmsCmd510006");
            this.ckRewatchInterval.Text = lang.GetLanguage("DlmsCmd510007");
            this.ckHeartInterval.Text = lang.GetLanguage("DlmsCmd510008");
            this.ckActive.Text = lang.GetLanguage("DlmsCmd510009") + "(" + lang.GetLanguage("WriteOnly") + ")";
            // Item order matters: write and export send index 0 as 3 and index 1 as 2, and read
            // maps a reply of 3 back to index 0.
            this.cbMode.Items.Add(lang.GetLanguage("ServerMode"));
            this.cbMode.Items.Add(lang.GetLanguage("ClientMode"));
            this.ckDesKey.Text = lang.GetLanguage("DlmsCmd510010");
            this.btnImport.Text = lang.GetLanguage("Import");
            this.btnSave.Text = lang.GetLanguage("Save");
            this.ckIPAddress2.Text = lang.GetLanguage("DlmsCmd510000") + lang.GetLanguage("Backup");
            this.ckPort2.Text = lang.GetLanguage("DlmsCmd510001") + lang.GetLanguage("Backup");

            // Needs the two items added just above; on an empty list this assignment would throw.
            this.cbMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads the ticked parameters from the meter in a fixed order and puts each decoded reply
        /// into its control. A failed handshake logs the error, shows a dialog and returns. A
        /// failure on a single parameter is logged in red, and the loop moves on to the next one.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // sys.cfg defaults apply when a key is missing: COM1, 1200 baud, 200 and 1500 for the
            // two timings, primary address 17.
            String Port = ini.ReadStrValue("COM", "COM", "COM1");
            Int32 BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            Int32 SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            Int32 WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            // A new DLMS protocol object is built on each click, so no session state survives
            // between reads.
            Protocol.Protocol MeterObj = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            MeterObj.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PrimaryAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string SecondAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string PSW = ini.ReadStrValue("Config", "Password", "");
            MeterObj.SetCom(Port, BaudRate);
            // Both addresses are left-padded to at least two characters, so "5" becomes "05";
            // longer values pass unchanged.
            MeterObj.SetPara(PrimaryAddr.PadLeft(2, '0'), SecondAddr.PadLeft(2, '0'), MeterNo);
            MeterObj.Password = PSW;
            MeterObj.EK = null;
            MeterObj.SleeppingTime = SleeppingTime;
            MeterObj.WaittingTime = WaittingTime;

            String ret = "";
            FormatData FormatObj = new FormatData();

            // The finally block resets and closes the port and restores the cursor and button on
            // every exit path, including the early returns for a failed handshake or a Stop
            // request.
            try
            {
                this.btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure ret holds a key that is looked up in the language table for the error
                // dialog.
                if (!MeterObj.ShakingHand(ref ret))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterObj.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                String Obis = String.Empty;
                String ParaCmd = String.Empty;

                // Twelve steps, one per readable parameter, in this order: mode, IP, port, backup
                // IP, backup port, APN, user, password, the three intervals, DES key. The activate
                // step exists only in the write and export loops.
                for (int j = 0; j < 12; ++j)
                {
                    // DoEvents lets a Stop click be handled in the middle of the loop, so the
                    // check below can see the flag.
                    Application.DoEvents();
                    if (stop)
                    {
                        return;
                    }

                    Int32 CmdID = 0;
                    switch (j)
                    {
                        case 0:
                            // An unticked parameter skips the table lookup and the meter read
                            // entirely, and nothing is logged for it.
                            if (!ckMode.Checked) continue;
                            CmdID = 510005;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckMode.Text + "......");
                            break;
                        case 1:
                            if (!ckIPAddress.Checked) continue;
                            CmdID = 510000;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckIPAddress.Text + "......");
                            break;
                        case 2:
                            if (!ckPort.Checked) continue;
                            CmdID = 510001;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckPort.Text + "......");
                            break;

                        case 3:
                            if (!ckIPAddress2.Checked) continue;
                            CmdID = 510011;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckIPAddress2.Text + "......");
                            break;
                        case 4:
                            if (!ckPort2.Checked) continue;
                            CmdID = 510012;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckPort2.Text + "......");
                            break;

                        case 5:
                            if (!ckAPN.Checked) continue;
                            CmdID = 510002;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckAPN.Text + "......");
                            break;
                        case 6:
                            if (!ckUserName.Checked) continue;
                            CmdID = 510003;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckUserName.Text + "......");
                            break;
                        case 7:
                            if (!ckPwd.Checked) continue;
                            CmdID = 510004;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckPwd.Text + "......");
                            break;
                        case 8:
                            if (!ckSleepInterval.Checked) continue;
                            CmdID = 510006;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckSleepInterval.Text + "......");
                            break;
                        case 9:
                            if (!ckRewatchInterval.Checked) continue;
                            CmdID = 510007;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckRewatchInterval.Text + "......");
                            break;
                        case 10:
                            if (!ckHeartInterval.Checked) continue;
                            CmdID = 510008;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckHeartInterval.Text + "......");
                            break;
                        case 11:
                            if (!ckDesKey.Checked) continue;
                            CmdID = 510010;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckDesKey.Text + "......");
                            break;
                    }

                    // Each step's command ID selects one row. If the table has no such row, the
                    // parameter is skipped after its caption has been logged, with no result line
                    // after it.
                    String sSql = "Select * From Command_DLMS Where CmdID={0}";
                    sSql = String.Format(sSql, CmdID);
                    DataTable dtTable = database.GetTable(sSql);
                    if (dtTable.Rows.Count == 0)
                    {
                        continue;
                    }

                    string str = "";
                    int scaler = 0;

                    Obis = dtTable.Rows[0]["Obis"].ToString();
                    Int32 cmdId = Convert.ToInt32(dtTable.Rows[0]["CmdID"].ToString());
                    Obis = FormatObj.OBISToString(Obis);
                    // The read command is the class ID, the converted OBIS and the attribute
                    // joined as strings. Write and export build the command in the same layout.
                    ParaCmd = dtTable.Rows[0]["ClassID"].ToString() + Obis + dtTable.Rows[0]["Attribute"].ToString();
                    scaler = Convert.ToInt16(dtTable.Rows[0]["scaler"].ToString());
                    str = dtTable.Rows[0]["DataUnits"].ToString();

                    string classID = dtTable.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 rows with attribute 0200, the table's scaler and unit
                    // are replaced by the ones the meter reports in attribute 0300 of the same
                    // object, which is read first. If that read fails, the whole parameter is
                    // skipped.
                    if ((classID == "0003" || classID == "0004") && dtTable.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        String cmd = dtTable.Rows[0]["ClassID"].ToString() + Obis + "0300";
                        MeterObj.MeterCmd = cmd;
                        ret = MeterObj.Read();
                        if (ret == "" || ret == null)
                        {
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterObj.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        else
                        {
                            ret = FormatObj.GetDetailData_DLMS(ret);
                            // The decoded 0300 reply is split at commas: field 0 is the scaler and
                            // field 1 is a unit byte turned into text by GetDlmsUnit.
                            string[] sArray = ret.Split(new char[] { ',' });
                            scaler = Convert.ToInt16(sArray[0]);
                            str = FormatObj.GetDlmsUnit(Convert.ToByte(sArray[1]));
                        }
                    }

                    MeterObj.MeterCmd = ParaCmd;
                    ret = MeterObj.Read();
                    if (ret == "" || ret == null)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterObj.ReturnErrorInfo + ")\r");
                        continue;
                    }

                    ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    decimal numValue = 0.0M;
                    switch (j)
                    {
                        case 0:
                            // The reply is compared from index 3 onward with "3", the value write
                            // sends for index 0. A match selects index 0; any other reply selects
                            // index 1.
                            if (ret.Substring(3) == "3") cbMode.SelectedIndex = 0;
                            else cbMode.SelectedIndex = 1;
                            break;
                        case 1:
                            this.txtIPAddress.Text = FormatObj.GetDetailDataWithScalerAndUnit(cmdId, ret, scaler, str);
                            break;
                        case 2:
                            // A reported port of 0 is shown as 1, because numPort's minimum is 1
                            // and NumericUpDown.Value rejects values outside Minimum..Maximum.
                            this.numPort.Value = Convert.ToUInt32(FormatObj.GetDetailDataWithScalerAndUnit(cmdId, ret, scaler, str)) == 0 ? 1 : Convert.ToUInt32(FormatObj.GetDetailDataWithScalerAndUnit(cmdId, ret, scaler, str));
                            break;

                        case 3:
                            this.txtIPAddress2.Text = FormatObj.GetDetailDataWithScalerAndUnit(cmdId, ret, scaler, str);
                            break;
                        case 4:
                            // Same rule for the backup port: a reported 0 becomes 1.
                            this.numPort2.Value = Convert.ToUInt32(FormatObj.GetDetailDataWithScalerAndUnit(cmdId, ret, scaler, str)) == 0 ? 1 : Convert.ToUInt32(FormatObj.GetDetailDataWithScalerAndUnit(cmdId, ret, scaler, str));
                            break;


                        case 5:
                            this.txtAPN.Text = FormatObj.GetDetailDataWithScalerAndUnit(cmdId, ret, scaler, str);
                            break;
                        case 6:
                            this.txtUserName.Text = FormatObj.GetDetailDataWithScalerAndUnit(cmdId, ret, scaler, str);
                            break;
                        case 7:
                            this.txtPwd.Text = FormatObj.GetDetailDataWithScalerAndUnit(cmdId, ret, scaler, str);
                            break;
                        case 8:
                            // Intervals are decoded with an empty unit so the text parses as a
                            // byte (0-255, the controls' maximum). A 0 is then raised to the
                            // control's minimum of 1.
                            numValue = Convert.ToByte(FormatObj.GetDetailDataWithScalerAndUnit(cmdId, ret, scaler, ""));
                            this.numSleepInterval.Value = numValue < this.numSleepInterval.Minimum ? this.numSleepInterval.Minimum : numValue;
                            break;
                        case 9:
                            numValue = Convert.ToByte(FormatObj.GetDetailDataWithScalerAndUnit(cmdId, ret, scaler, ""));
                            this.numRewatchInterval.Value = numValue < this.numRewatchInterval.Minimum ? this.numRewatchInterval.Minimum : numValue;
                            break;
                        case 10:
                            numValue = Convert.ToByte(FormatObj.GetDetailDataWithScalerAndUnit(cmdId, ret, scaler, ""));
                            this.numHeartInterval.Value = numValue < this.numHeartInterval.Minimum ? this.numHeartInterval.Minimum : numValue;
                            break;
                        case 11:
                            this.txtDesKey.Text = FormatObj.GetDetailDataWithScalerAndUnit(cmdId, ret, scaler, str);
                            break;
                    }
                }

            }
            finally
            {
                MeterObj.ResetMeter();
                MeterObj.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Localises the captions first, then caches MeterKind from sys.cfg for Save and Import.
        /// </summary>
        private void GprsParameter_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
            var ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
        }

        /// <summary>
        /// Copies the master checkbox state onto every visible checkbox in the group, ckActive
        /// included, while the hidden DES key and backup address boxes keep their state. ckAll is
        /// itself in this collection, but assigning it its own value raises no second change event.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control pPanel in gbMeterPara.Controls)
            {
                CheckBox cb = pPanel as CheckBox;
                if ((cb != null) && (cb.Visible))
                    cb.Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Writes the ticked parameters to the meter in the same order as the read, adds the
        /// activate command as a final step, and then stamps the operator name from sys.cfg. An
        /// invalid main IP address ends the handler before any port is opened.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (ckIPAddress.Checked)
            {
                if (!this.checkIpAddress(txtIPAddress.Text)) return;
            }

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // When sys.cfg selects TCP/IP, the activate box is unticked with a notice, so step 12
            // below is skipped for this run.
            if (Convert.ToBoolean(ini.ReadStrValue("Config", "TCPIP", "false")) && ckActive.Checked)
            {
                dlg.InfoDlg(lang.GetLanguage("CanNotActive"));
                ckActive.Checked = false;
            }

            String Port = ini.ReadStrValue("COM", "COM", "COM1");
            Int32 BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            Int32 SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            Int32 WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            // A new protocol object and session are set up exactly as in btnReadMeter_Click.
            stop = false;
            Protocol.Protocol MeterObj = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            MeterObj.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PrimaryAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string SecondAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string PSW = ini.ReadStrValue("Config", "Password", "");
            MeterObj.SetCom(Port, BaudRate);
            MeterObj.SetPara(PrimaryAddr.PadLeft(2, '0'), SecondAddr.PadLeft(2, '0'), MeterNo);
            MeterObj.Password = PSW;
            MeterObj.EK = null;
            MeterObj.SleeppingTime = SleeppingTime;
            MeterObj.WaittingTime = WaittingTime;

            String ret = "";
            FormatData FormatObj = new FormatData();

            try
            {
                this.btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!MeterObj.ShakingHand(ref ret))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterObj.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }

                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                String Obis = String.Empty;
                String ParaCmd = String.Empty;
                String Value = String.Empty;
                string str;
                bool bret;

                // Thirteen steps: the twelve read parameters in the same order, then activate as
                // step 12.
                for (int j = 0; j < 13; ++j)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        return;
                    }

                    Int32 CmdID = 0;
                    switch (j)
                    {
                        case 0:
                            if (!ckMode.Checked) continue;
                            CmdID = 510005;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckMode.Text + "......");
                            // Index 0 gives "1", which is replaced with "3"; index 1 gives "2".
                            Value = (this.cbMode.SelectedIndex + 1).ToString();
                            if (Value == "1") Value = "3";
                            break;
                        case 1:
                            if (!ckIPAddress.Checked) continue;
                            CmdID = 510000;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckIPAddress.Text + "......");
                            string[] ipArray = this.txtIPAddress.Text.Split(new char[] { '.' });
                            Value = "";
                            for (int i = 0; i < 4; ++i) Value += Convert.ToByte(ipArray[i]).ToString("X2");
                            Value = Convert.ToUInt32(Value, 16).ToString();
                            break;
                        case 2:
                            if (!ckPort.Checked) continue;
                            CmdID = 510001;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckPort.Text + "......");
                            Value = this.numPort.Value.ToString();
                            break;

                        case 3:
                            if (!ckIPAddress2.Checked) continue;
                            CmdID = 510011;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckIPAddress2.Text + "......");
                            // The backup address is converted the same way as the main one,
                            // without going through checkIpAddress first.
                            ipArray = this.txtIPAddress2.Text.Split(new char[] { '.' });
                            Value = "";
                            for (int i = 0; i < 4; ++i) Value += Convert.ToByte(ipArray[i]).ToString("X2");
                            Value = Convert.ToUInt32(Value, 16).ToString();
                            break;
                        case 4:
                            if (!ckPort2.Checked) continue;
                            CmdID = 510012;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckPort2.Text + "......");
                            Value = this.numPort2.Value.ToString();
                            break;

                        case 5:
                            if (!ckAPN.Checked) continue;
                            CmdID = 510002;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckAPN.Text + "......");
                            // Text parameters pass through AscToStrHex before being packed by the
                            // row's data type below.
                            Value = format.AscToStrHex(txtAPN.Text);
                            break;
                        case 6:
                            if (!ckUserName.Checked) continue;
                            CmdID = 510003;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckUserName.Text + "......");
                            Value = format.AscToStrHex(txtUserName.Text);
                            break;
                        case 7:
                            if (!ckPwd.Checked) continue;
                            CmdID = 510004;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckPwd.Text + "......");
                            Value = format.AscToStrHex(txtPwd.Text);
                            break;
                        case 8:
                            if (!ckSleepInterval.Checked) continue;
                            CmdID = 510006;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckSleepInterval.Text + "......");
                            Value = this.numSleepInterval.Value.ToString();
                            break;
                        case 9:
                            if (!ckRewatchInterval.Checked) continue;
                            CmdID = 510007;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckRewatchInterval.Text + "......");
                            Value = this.numRewatchInterval.Value.ToString();
                            break;
                        case 10:
                            if (!ckHeartInterval.Checked) continue;
                            CmdID = 510008;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckHeartInterval.Text + "......");
                            Value = this.numHeartInterval.Value.ToString();
                            break;
                        case 11:
                            if (!ckDesKey.Checked) continue;
                            CmdID = 510010;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckDesKey.Text + "......");
                            Value = FormatObj.AscToStrHex(this.txtDesKey.Text);
                            break;
                        case 12:
                            if (!ckActive.Checked) continue;
                            CmdID = 510009;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckActive.Text + "......");
                            // Activate always sends the fixed value 00; whether the step runs
                            // depends only on ckActive.
                            Value = "00";
                            break;
                    }

                    String sSql = "Select * From Command_DLMS Where CmdID={0}";
                    sSql = String.Format(sSql, CmdID);
                    DataTable dtTable = database.GetTable(sSql);
                    if (dtTable.Rows.Count == 0)
                    {
                        continue;
                    }

                    Obis = dtTable.Rows[0]["Obis"].ToString();
                    Obis = FormatObj.OBISToString(Obis);
                    ParaCmd = dtTable.Rows[0]["ClassID"].ToString() + Obis + dtTable.Rows[0]["Attribute"].ToString();
                    // The row's Write_YN column is passed through as WriteOrAction, and its
                    // DataType column decides how PackDlmsFormatData encodes Value.
                    MeterObj.WriteOrAction = Convert.ToInt16(dtTable.Rows[0]["Write_YN"].ToString());

                    MeterObj.MeterCmd = ParaCmd;
                    MeterObj.WriteData = FormatObj.PackDlmsFormatData(Value, Convert.ToInt16(dtTable.Rows[0]["DataType"].ToString()));

                    bret = MeterObj.Write();
                    // A failed write is logged and the loop continues with the next parameter;
                    // writes that already succeeded stay in effect.
                    if (!bret)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterObj.ReturnErrorInfo + ")\r");
                        continue;
                    }

                    ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                // Reached only when the loop ran to the end without Stop. The operator name from
                // sys.cfg is written to class 0001, OBIS 0.0.96.1.3.255, attribute 0200, as
                // AscToStrHex text packed with data type 9 and WriteOrAction forced to 1. This
                // write's result is not logged.
                str = ini.ReadStrValue("Config", "Operator", "");

                MeterObj.WriteOrAction = 1;
                MeterObj.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                MeterObj.WriteData = format.PackDlmsFormatData(format.AscToStrHex(str), 9);
                bret = MeterObj.Write();

            }
            finally
            {
                MeterObj.ResetMeter();
                MeterObj.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }

        private void ckPwd_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckUserName_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckAPN_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckPort_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckIPAddress_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void ckMode_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckSleepInterval_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckRewatchInterval_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckHeartInterval_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckActive_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void txtIPAddress_TextChanged(object sender, EventArgs e)
        {

        }

        private void numPort_ValueChanged(object sender, EventArgs e)
        {

        }

        private void txtAPN_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtUserName_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtPwd_TextChanged(object sender, EventArgs e)
        {

        }

        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void numSleepInterval_ValueChanged(object sender, EventArgs e)
        {

        }

        private void numRewatchInterval_ValueChanged(object sender, EventArgs e)
        {

        }

        private void numHeartInterval_ValueChanged(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only sets the flag. The running loop sees it at its next step and returns, and its
        /// finally block then closes the port. A read or write already under way is not
        /// interrupted.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// Upper-cases each key, then lets through only 0-9, A-F and Backspace (char 8); any other
        /// key stays swallowed because Handled is left true. Together with MaxLength 16, typed
        /// input is limited to sixteen hex digits.
        /// </summary>
        private void txtDesKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true; e.KeyChar = Convert.ToChar(e.KeyChar.ToString().ToUpper());
            if (((e.KeyChar >= '0') && (e.KeyChar <= '9')) || ((e.KeyChar >= 'A') && (e.KeyChar <= 'F')) || (e.KeyChar == (char)8))
                e.Handled = false;
        }

        private void txtDesKey_Leave(object sender, EventArgs e)
        {
            // Left-pads with zeros to sixteen characters when focus leaves the field, so "ABC"
            // becomes "0000000000000ABC"; a full sixteen-character key is left unchanged.
            txtDesKey.Text = txtDesKey.Text.PadLeft(16, '0');
        }

        /// <summary>
        /// Loads field values from a chosen .gprs INI file into the controls, reading the CONFIG
        /// section written by btnSave_Click. Checkbox states and the DES key are not part of the
        /// file, so they keep their current values.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog d = new OpenFileDialog();
            d.Filter = "GPRS configuration file(*.gprs)|*.gprs";
            if (d.ShowDialog() != DialogResult.OK) return;

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = d.FileName;

            string Kind = ini.ReadStrValue("CONFIG", "MeterKind", "");
            // Compared exactly, so a file saved while sys.cfg named another meter kind, or one
            // with no MeterKind key, is rejected before any control changes.
            if (Kind != MeterKind)
            {
                dlg.ErrorDlg(lang.GetLanguage("MeterNotMatch"));
                return;
            }

            // The stored index must be 0 or 1, the two items added by GetLocalLanguage.
            cbMode.SelectedIndex = Convert.ToInt16(ini.ReadStrValue("CONFIG", "cbMode", "0"));
            txtIPAddress.Text = ini.ReadStrValue("CONFIG", "txtIPAddress", "");
            // Numeric values go straight into NumericUpDown.Value, so each stored number has to
            // lie within that control's Minimum..Maximum.
            numPort.Value = Convert.ToInt32(ini.ReadStrValue("CONFIG", "numPort", "0"));
            txtAPN.Text = ini.ReadStrValue("CONFIG", "txtAPN", "");
            txtUserName.Text = ini.ReadStrValue("CONFIG", "txtUserName", "");
            txtPwd.Text = ini.ReadStrValue("CONFIG", "txtPwd", "");
            numSleepInterval.Value = Convert.ToInt16(ini.ReadStrValue("CONFIG", "numSleepInterval", "0"));
            numRewatchInterval.Value = Convert.ToInt16(ini.ReadStrValue("CONFIG", "numRewatchInterval", "0"));
            numHeartInterval.Value = Convert.ToInt16(ini.ReadStrValue("CONFIG", "numHeartInterval", "0"));
            txtIPAddress2.Text = ini.ReadStrValue("CONFIG", "txtIPAddress2", "");
            numPort2.Value = Convert.ToInt32(ini.ReadStrValue("CONFIG", "numPort2", "0"));
        }

        /// <summary>
        /// Writes MeterKind and the current field values to the chosen .gprs file under CONFIG, the
        /// section btnImport_Click reads. The DES key and the checkbox states are not stored. The
        /// confirmation dialog appears after the last write.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog d = new SaveFileDialog();
            d.Filter = "GPRS configuration file(*.gprs)|*.gprs";
            if (d.ShowDialog() != DialogResult.OK) return;

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = d.FileName;

            ini.WriteStrValue("CONFIG", "MeterKind", MeterKind);
            ini.WriteStrValue("CONFIG", "cbMode", cbMode.SelectedIndex.ToString());
            ini.WriteStrValue("CONFIG", "txtIPAddress", txtIPAddress.Text);
            ini.WriteStrValue("CONFIG", "numPort", numPort.Value.ToString());
            ini.WriteStrValue("CONFIG", "txtIPAddress2", txtIPAddress2.Text);
            ini.WriteStrValue("CONFIG", "numPort2", numPort2.Value.ToString());
            ini.WriteStrValue("CONFIG", "txtAPN", txtAPN.Text);
            ini.WriteStrValue("CONFIG", "txtUserName", txtUserName.Text);
            ini.WriteStrValue("CONFIG", "txtPwd", txtPwd.Text);
            ini.WriteStrValue("CONFIG", "numSleepInterval", numSleepInterval.Value.ToString());
            ini.WriteStrValue("CONFIG", "numRewatchInterval", numRewatchInterval.Value.ToString());
            ini.WriteStrValue("CONFIG", "numHeartInterval", numHeartInterval.Value.ToString());
            dlg.InfoDlg(lang.GetLanguage("SaveProjectOk"));
        }

        /// <summary>
        /// Builds the same packed values as btnWriteMeter_Click for the ticked parameters, but
        /// collects them as text lines and hands them to CfgFile.Save instead of contacting the
        /// meter. The IP check and the TCP/IP activate rule are applied first, and nothing is
        /// written to the main window's log.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            if (ckIPAddress.Checked)
            {
                if (!this.checkIpAddress(txtIPAddress.Text)) return;
            }

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            if (Convert.ToBoolean(ini.ReadStrValue("Config", "TCPIP", "false")) && ckActive.Checked)
            {
                dlg.InfoDlg(lang.GetLanguage("CanNotActive"));
                ckActive.Checked = false;
            }

            FormatData FormatObj = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;

                System.Collections.ArrayList content = new System.Collections.ArrayList();
                String sSql = String.Empty;
                String Obis = String.Empty;
                String Value = String.Empty;
                // The first line is "#" plus the control's title. Each exported parameter then
                // adds "#*", the class/OBIS/attribute command, "*" and the packed value.
                content.Add("#" + this.Text);

                // Reset here so Stop can end an export. The early return skips CfgFile.Save, so a
                // stopped export saves nothing.
                stop = false;

                for (int j = 0; j < 13; ++j)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        return;
                    }

                    Int32 CmdID = 0;
                    switch (j)
                    {
                        case 0:
                            if (!ckMode.Checked) continue;
                            CmdID = 510005;
                            // Same mode mapping as the write: index 0 is exported as 3 and index 1
                            // as 2.
                            Value = (this.cbMode.SelectedIndex + 1).ToString();
                            if (Value == "1") Value = "3";
                            break;
                        case 1:
                            if (!ckIPAddress.Checked) continue;
                            CmdID = 510000;
                            // Octets are turned into one decimal 32-bit value exactly as in
                            // btnWriteMeter_Click.
                            string[] ipArray = this.txtIPAddress.Text.Split(new char[] { '.' });
                            Value = "";
                            for (int i = 0; i < 4; ++i) Value += Convert.ToByte(ipArray[i]).ToString("X2");
                            Value = Convert.ToUInt32(Value, 16).ToString();
                            break;
                        case 2:
                            if (!ckPort.Checked) continue;
                            CmdID = 510001;
                            Value = this.numPort.Value.ToString();
                            break;

                        case 3:
                            if (!ckIPAddress2.Checked) continue;
                            CmdID = 510011;
                            ipArray = this.txtIPAddress2.Text.Split(new char[] { '.' });
                            Value = "";
                            for (int i = 0; i < 4; ++i) Value += Convert.ToByte(ipArray[i]).ToString("X2");
                            Value = Convert.ToUInt32(Value, 16).ToString();
                            break;
                        case 4:
                            if (!ckPort2.Checked) continue;
                            CmdID = 510012;
                            Value = this.numPort2.Value.ToString();
                            break;


                        case 5:
                            if (!ckAPN.Checked) continue;
                            CmdID = 510002;
                            Value = FormatObj.AscToStrHex(txtAPN.Text);
                            break;
                        case 6:
                            if (!ckUserName.Checked) continue;
                            CmdID = 510003;
                            Value = FormatObj.AscToStrHex(txtUserName.Text);
                            break;
                        case 7:
                            if (!ckPwd.Checked) continue;
                            CmdID = 510004;
                            Value = FormatObj.AscToStrHex(txtPwd.Text);
                            break;
                        case 8:
                            if (!ckSleepInterval.Checked) continue;
                            CmdID = 510006;
                            Value = this.numSleepInterval.Value.ToString();
                            break;
                        case 9:
                            if (!ckRewatchInterval.Checked) continue;
                            CmdID = 510007;
                            Value = this.numRewatchInterval.Value.ToString();
                            break;
                        case 10:
                            if (!ckHeartInterval.Checked) continue;
                            CmdID = 510008;
                            Value = this.numHeartInterval.Value.ToString();
                            break;
                        case 11:
                            if (!ckDesKey.Checked) continue;
                            CmdID = 510010;
                            Value = FormatObj.AscToStrHex(this.txtDesKey.Text);
                            break;
                        case 12:
                            if (!ckActive.Checked) continue;
                            CmdID = 510009;
                            Value = "00";
                            break;
                    }

                    sSql = "Select * From Command_DLMS Where CmdID={0}";
                    sSql = String.Format(sSql, CmdID);
                    DataTable dtTable = database.GetTable(sSql);
                    // A command ID with no table row is left out of the export with no notice.
                    if (dtTable.Rows.Count == 0)
                    {
                        continue;
                    }

                    int datatype = Convert.ToInt16(dtTable.Rows[0]["DataType"].ToString());
                    Obis = dtTable.Rows[0]["Obis"].ToString();
                    Obis = FormatObj.OBISToString(Obis);
                    string cmd = dtTable.Rows[0]["ClassID"].ToString() + Obis + dtTable.Rows[0]["Attribute"].ToString();
                    // Packing uses the row's DataType, as the write does, so each exported line
                    // carries the value the write would send for the same command.
                    Value = FormatObj.PackDlmsFormatData(Value, datatype);
                    content.Add("#*" + cmd + "*" + Value);
                }

                CfgFile cfgFile = new CfgFile();
                cfgFile.Save(content);
            }
            finally { this.Cursor = Cursors.Default; }
        }
    }
}
