/*
 * Lets the user read, write, save, import and export a meter's GPRS communication settings, using
 * a panel of tick boxes that each enable one input field. Reading and writing open a DLMS session
 * on the serial port named in sys.cfg and walk a fixed, indexed list of parameters. For each
 * ticked parameter they look up its class, OBIS code, attribute and data type in the Command_DLMS
 * table, exchange the value with the meter, and log each step to the owning main window. Export
 * builds the same packed write data without a meter, and Save and Import round-trip the field
 * values through a .gprs INI file tagged with the meter kind. The shared stop flag, set by the
 * Stop button and polled between parameters, ends a read, write or export loop early.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Protocol;
using Database;
using IniFiles;
using System.Collections;

namespace PRIRALIO.SiglePhaseDlms
{
    public partial class GprsParameter : UserControl
    {
        /// <summary>
        /// The owning window, held as a plain Form and cast back to Main_SiglePhaseDlms wherever a
        /// log line is written to its rich-edit box.
        /// </summary>
        Form main;

        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cancellation flag shared by the read, write and export loops. Each loop clears it before
        /// it starts, and btnStop_Click sets it. Because the loops call Application.DoEvents, a
        /// Stop click can be processed while a loop is running.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// One Command_DLMS lookup is made through this object for each ticked parameter in the
        /// read, write and export loops.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Meter kind read from sys.cfg on Load. Save writes it into every .gprs file, and Import
        /// refuses any file whose stored kind differs from it.
        /// </summary>
        String MeterKind = "";
        /// <summary>
        /// The canread and canwrite flags only set the starting Enabled state of the Read and Write
        /// buttons.
        /// </summary>
        public GprsParameter(Main_SiglePhaseDlms m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
            
        }

        public bool checkIpAddress(string ipAddr)
        {
            Regex objReg = new Regex(@"^((1??\d{1,2}|2[0-4]\d|25[0-5])\.){3}(1??\d{1,2}|2[0-4]\d|25[0-5])$");
            if (objReg.Match(ipAddr).Success)
            {
                return true;
            }
            else
            {
                // The error dialog is shown here, so callers that get false simply return without
                // a message of their own.
                dlg.ErrorDlg(lang.GetLanguage("WrongIPAdress"));
                return false;
            }
        }

        /// <summary>
        /// Fills all captions from the Language table. It must run only once, from Load, because
        /// cbMode.Items.Add appends, and a second call would duplicate the mode entries.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("GprsParameter");
            ckAll.Text = lang.GetLanguage("GprsParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            // The main and backup address rows share one base caption, and the Main or Backup
            // suffix tells them apart.
            ckIPAddress.Text = lang.GetLanguage("DlmsCmd510000")+lang.GetLanguage("Main");
            ckPort.Text = lang.GetLanguage("DlmsCmd510001")+lang.GetLanguage("Main");
            ckAPN.Text = lang.GetLanguage("DlmsCmd510002");
            ckUserName.Text = lang.GetLanguage("DlmsCmd510003");
            ckPwd.Text = lang.GetLanguage("DlmsCmd510004");
            ckMode.Text = lang.GetLanguage("DlmsCmd510005");
            ckSleepInterval.Text = lang.GetLanguage("DlmsCmd510006");
            ckRewatchInterval.Text = lang.GetLanguage("DlmsCmd510007");
            ckHeartInterval.Text = lang.GetLanguage("DlmsCmd510008");
            // The activation box is marked write-only, and it has no step in btnReadMeter_Click.
            // Only the write and export loops handle it, at index 12.
            ckActive.Text = lang.GetLanguage("DlmsCmd510009") + "(" + lang.GetLanguage("WriteOnly") + ")";
            // The order of these entries is significant: index 0 (server) is sent to the meter as
            // 3 and index 1 (client) as 2. The read loop maps values back using the same indices.
            cbMode.Items.Add(lang.GetLanguage("ServerMode"));
            cbMode.Items.Add(lang.GetLanguage("ClientMode"));
            ckDesKey.Text = lang.GetLanguage("DlmsCmd510010");
            btnImport.Text = lang.GetLanguage("Import");
            btnSave.Text = lang.GetLanguage("Save");
            ckIPAddress2.Text = lang.GetLanguage("DlmsCmd510000") + lang.GetLanguage("Backup");
            ckPort2.Text = lang.GetLanguage("DlmsCmd510001") + lang.GetLanguage("Backup");
            // This is set only after both items exist, because SelectedIndex 0 on an empty list
            // would throw.
            cbMode.SelectedIndex = 0;
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //开始抄表
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            // All connection and addressing settings come from sys.cfg in the program folder.
            // Missing keys fall back to the defaults given in each call, such as COM1 at 1200
            // baud.
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string ComPort = iniFile.ReadStrValue("COM", "COM", "COM1");
            int dbBaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int dwSleepping = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int dwWaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            // The flag is cleared here so that a Stop click from an earlier run does not cancel
            // this read at once.
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(ComPort, dbBaudRate);
            // Both addresses are left-padded to two characters: the default "17" stays "17", "5"
            // becomes "05", and an empty MeterAddr becomes "00".
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = dwSleepping;
            protocol.WaittingTime = dwWaittingTime;
            string errInfo = "";
            FormatData format = new FormatData();
            try
            {
                // The button stays disabled and the wait cursor stays on for the whole session.
                // The finally block restores both on every exit path.
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // If the handshake fails, the meter's error text goes to the log, and the errInfo
                // key is shown translated in a dialog. The return still passes through finally,
                // which resets the meter and closes the port.
                if (!protocol.ShakingHand(ref errInfo))
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errInfo));
                    return;
                }
                else
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    String cmd = String.Empty;
                    String cmd2 = String.Empty;
                    // Indices 0–11 each stand for one parameter. This switch and the result switch
                    // below both key on i, so a parameter's case number must be the same in both.
                    for (int i = 0; i < 12; i++)
                    {
                        // Pumping messages here is what lets a Stop click or other UI input be
                        // handled between parameters. A parameter that is already being read is
                        // not interrupted.
                        Application.DoEvents();
                        if (stop) return;
                        int CmdID = 0;
                        switch (i)
                        {
                            case 0: //模式
                                // An unticked parameter is skipped before any database or meter
                                // traffic, so nothing is logged for it.
                                if (!ckMode.Checked)
                                    continue;
                                CmdID = 510005;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckMode.Text + "......");
                                break;
                            case 1: //Ip地址
                                if (!ckIPAddress.Checked)
                                    continue;
                                CmdID = 510000;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckIPAddress.Text + "......");
                                break;
                            case 2: //端口
                                if (!ckPort.Checked)
                                    continue;
                                CmdID = 510001;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckPort.Text + "......");
                                break;
                            case 3: //Ip地址2
                                if (!ckIPAddress2.Checked)
                                    continue;
                                CmdID = 510011;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckIPAddress2.Text + "......");
                                break;
                            case 4: //端口2
                                if (!ckPort2.Checked)
                                    continue;
                                CmdID = 510012;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckPort2.Text + "......");
                                break;
                            case 5: //APN
                                if (!ckAPN.Checked)
                                    continue;
                                CmdID = 510002;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckAPN.Text + "......");
                                break;
                            case 6: //UserName
                                if (!ckUserName.Checked)
                                    continue;
                                CmdID = 510003;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckUserName.Text + "......");
                                break;
                            case 7: //Pwd
                                if (!ckPwd.Checked)
                                    continue;
                                CmdID = 510004;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckPwd.Text + "......");
                                break;
                            case 8: //SleepInterval
                                if (!ckSleepInterval.Checked)
                                    continue;
                                CmdID = 510006;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckSleepInterval.Text + "......");
                                break;
                            case 9://RewatchInterval
                                if (!ckRewatchInterval.Checked)
                                    continue;
                                CmdID = 510007;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckRewatchInterval.Text + "......");
                                break;
                            case 10://HeartInterval
                                if (!ckHeartInterval.Checked)
                                    continue;
                                CmdID = 510008;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckHeartInterval.Text + "......");
                                break;
                            case 11://DeskKey
                                if (!ckDesKey.Checked)
                                    continue;
                                CmdID = 510010;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckDesKey.Text + "......");
                                break;
                        }

                        // CmdID was chosen by the switch above, and the Command_DLMS row supplies
                        // the class, OBIS, attribute, scaler and units used to build and decode
                        // the request.
                        cmd = "Select * From Command_DLMS Where CmdID={0}";
                        cmd = String.Format(cmd, CmdID);
                        System.Data.DataTable dt = database.GetTable(cmd);
                        // With no matching row the step is skipped quietly, and the progress line
                        // already written for it is left without a Success or Failure ending.
                        if (dt.Rows.Count == 0)
                            continue;

                        String strUnit = "";
                        int intScale = 0;
                        cmd = dt.Rows[0]["Obis"].ToString();
                        int cmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                        cmd = format.OBISToString(cmd);
                        // The request string is the class ID, then the converted OBIS code, then
                        // the attribute, joined with no separator.
                        cmd2 = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                        intScale = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                        strUnit = dt.Rows[0]["DataUnits"].ToString();
                        String classid = dt.Rows[0]["ClassID"].ToString();
                        // For class 3 and 4 objects, attribute 0200 is the value and attribute
                        // 0300 holds its scaler and unit. So the scaler and unit are read from the
                        // meter first, and they replace the table defaults.
                        if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                        {
                            String cmd1 = dt.Rows[0]["ClassID"].ToString() + cmd + "0300";
                            protocol.MeterCmd = cmd1;
                            cmd = protocol.Read();
                            if (cmd == "" || cmd == null)
                            {
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                                continue;
                            }
                            // The detail string is split into "scaler,unit". The first part
                            // becomes the scale, and the second is a unit code byte turned into a
                            // unit name.
                            cmd = format.GetDetailData_DLMS(cmd);
                            String[] ss = cmd.Split(',');
                            intScale = Convert.ToInt16(ss[0]);
                            strUnit = format.GetDlmsUnit(Convert.ToByte(ss[1]));
                        }
                        protocol.MeterCmd = cmd2;
                        cmd = protocol.Read();
                        // A failed read is logged in red, and the loop moves on to the next ticked
                        // parameter instead of ending the session.
                        if (cmd == "" || cmd == null)
                        {
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        // Scratch value for the three interval cases, each of which overwrites it
                        // before use.
                        Decimal dc = 0.1M;
                        switch (i)
                        {
                            case 0: //模式
                                // Text from the fourth character on is compared with "3" (server
                                // mode, item 0). Any other value selects client mode (item 1).
                                if (cmd.Substring(3) == "3")
                                    cbMode.SelectedIndex = 0;
                                else
                                    cbMode.SelectedIndex = 1;
                                break;
                            case 1: //Ip地址
                                txtIPAddress.Text = format.GetDetailDataWithScalerAndUnit(cmdID, cmd, intScale, strUnit);
                                break;
                            case 2: //端口
                                // A port of 0 from the meter is shown as 1, because
                                // numPort.Minimum is 1 and a lower Value would throw.
                                numPort.Value = Convert.ToUInt32(format.GetDetailDataWithScalerAndUnit(cmdID, cmd, intScale, strUnit)) == 0 ? 1 : Convert.ToUInt32(format.GetDetailDataWithScalerAndUnit(cmdID, cmd, intScale, strUnit));
                                break;
                            case 3: //Ip地址2
                                txtIPAddress2.Text = format.GetDetailDataWithScalerAndUnit(cmdID, cmd, intScale, strUnit);
                                break;
                            case 4: //端口2
                                numPort2.Value = Convert.ToUInt32(format.GetDetailDataWithScalerAndUnit(cmdID, cmd, intScale, strUnit));
                                break;
                            case 5: //APN
                                txtAPN.Text = format.GetDetailDataWithScalerAndUnit(cmdID, cmd, intScale, strUnit);
                                break;
                            case 6: //UserName
                                txtUserName.Text = format.GetDetailDataWithScalerAndUnit(cmdID, cmd, intScale, strUnit);
                                break;
                            case 7: //Pwd
                                txtPwd.Text = format.GetDetailDataWithScalerAndUnit(cmdID, cmd, intScale, strUnit);
                                break;
                            case 8: //SleepInterval
                                // The interval is decoded without a unit so it converts to a byte.
                                // A meter value of 0 is raised to the control's minimum of 1, and
                                // the upper limit of 255 matches the byte range.
                                dc = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(cmdID, cmd, intScale, ""));
                                numSleepInterval.Value = dc < numSleepInterval.Minimum ? numSleepInterval.Minimum : dc;
                                break;
                            case 9://RewatchInterval
                                dc = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(cmdID, cmd, intScale, ""));
                                numRewatchInterval.Value = dc < numRewatchInterval.Minimum ? numRewatchInterval.Minimum : dc;
                                break;
                            case 10://HeartInterval
                                dc = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(cmdID, cmd, intScale, ""));
                                numHeartInterval.Value = dc < numHeartInterval.Minimum ? numHeartInterval.Minimum : dc;
                                break;
                            case 11://DeskKey
                                txtDesKey.Text = format.GetDetailDataWithScalerAndUnit(cmdID, cmd, intScale, strUnit);
                                break;
                            default:
                                break;
                        } //end switch

                    }
                }

            }
            finally
            {
                // This runs after every outcome, including a Stop return or a handshake failure,
                // so the meter session is reset and the serial port released before the button
                // comes back.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        private void GprsParameter_Load(object sender, EventArgs e)
        {
            // Captions and mode items are filled before MeterKind is loaded, and neither step
            // depends on the other.
            GetLocalLanguage();
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = iniFile.ReadStrValue("Config", "MeterKind", "");
        }

        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // ckAll is itself a member of this group. Assigning its own current state to it
            // changes nothing, so the handler does not re-enter.
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox ck = c as CheckBox;
                // Boxes that are hidden, such as the backup address, backup port and key boxes set
                // invisible in the designer, are left as they are when the master box is toggled.
                if (ck != null && ck.Visible) 
                    ck.Checked = ckAll.Checked;
            }
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Each address is validated only when its box is ticked, because the octet
            // conversion further down would throw on malformed text.
            if (ckIPAddress.Checked)
            {
                if (!checkIpAddress(txtIPAddress.Text))
                    return;
            }
            if (ckIPAddress2.Checked)
            {
                if (!checkIpAddress(txtIPAddress2.Text))
                    return;
            }
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // When sys.cfg selects TCP/IP, the activation step is refused. The user is told, and
            // the box is unticked, so case 12 of the loop below is skipped.
            if (Convert.ToBoolean(iniFile.ReadStrValue("Config", "TCPIP", "false")) && ckActive.Checked)
            {
                dlg.InfoDlg(lang.GetLanguage("CanNotActive"));
                ckActive.Checked = false;
            }
            string ComPort = iniFile.ReadStrValue("COM", "COM", "COM1");
            int dbBaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int dwSleepping = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int dwWaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            // The flag is cleared so that a Stop click from an earlier run does not end this write
            // before it starts.
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(ComPort, dbBaudRate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = dwSleepping;
            protocol.WaittingTime = dwWaittingTime;
            string errInfo = "";
            FormatData format = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Same handshake handling as the read path. On failure the finally block still
                // resets the meter and closes the port.
                if (!protocol.ShakingHand(ref errInfo))
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errInfo));
                    return;
                }
                else
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    String cmd = String.Empty;
                    String cmd2 = String.Empty;
                    String dataValue = string.Empty;
                    string Operator = string.Empty;
                    // There are thirteen steps here, one more than in the read loop, because index
                    // 12 is the write-only activation. Each case sets CmdID and dataValue for the
                    // shared lookup-and-write code below.
                    for (int i = 0; i < 13; i++)
                    {
                        Application.DoEvents();
                        if (stop) return;
                        int CmdID = 0;
                        switch (i)
                        {
                            case 0: //模式
                                if (!ckMode.Checked)
                                    continue;
                                CmdID = 510005;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckMode.Text + "......");
                                // SelectedIndex 0 gives "1", which is replaced with "3", and index
                                // 1 gives "2". These are the mode values the read path decodes.
                                dataValue = (cbMode.SelectedIndex + 1).ToString();
                                if (dataValue == "1") dataValue = "3";
                                break;
                            case 1: //Ip地址
                                if (!ckIPAddress.Checked)
                                    continue;
                                CmdID = 510000;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckIPAddress.Text + "......");
                                string[] ss = txtIPAddress.Text.Split('.');
                                dataValue = "";
                                for (int num = 0; num < 4; num++)
                                    dataValue += Convert.ToByte(ss[num]).ToString("X2");
                                dataValue = Convert.ToUInt32(dataValue, 16).ToString();
                                break;
                            case 2: //端口
                                if (!ckPort.Checked)
                                    continue;
                                CmdID = 510001;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckPort.Text + "......");
                                // The decimal form of the control value, such as "8080", is passed
                                // to the packer like the interval values.
                                dataValue = numPort.Value.ToString();
                                break;
                            case 3: //Ip地址2
                                if (!ckIPAddress2.Checked)
                                    continue;
                                CmdID = 510011;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckIPAddress2.Text + "......");
                                string[] ss2 = txtIPAddress2.Text.Split('.');
                                dataValue = "";
                                for (int num = 0; num < 4; num++)
                                    dataValue += Convert.ToByte(ss2[num]).ToString("X2");
                                dataValue = Convert.ToUInt32(dataValue, 16).ToString();
                                break;
                            case 4: //端口2
                                if (!ckPort2.Checked)
                                    continue;
                                CmdID = 510012;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckPort2.Text + "......");
                                dataValue = numPort2.Value.ToString();
                                break;
                            case 5: //APN
                                if (!ckAPN.Checked)
                                    continue;
                                CmdID = 510002;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckAPN.Text + "......");
                                // The APN, user name, password and key text all go through
                                // format.AscToStrHex before PackDlmsFormatData packs them with the
                                // row's data type.
                                dataValue = format.AscToStrHex(txtAPN.Text);
                                break;
                            case 6: //UserName
                                if (!ckUserName.Checked)
                                    continue;
                                CmdID = 510003;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckUserName.Text + "......");
                                dataValue = format.AscToStrHex(txtUserName.Text);
                                break;
                            case 7: //Pwd
                                if (!ckPwd.Checked)
                                    continue;
                                CmdID = 510004;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckPwd.Text + "......");
                                dataValue = format.AscToStrHex(txtPwd.Text);
                                break;
                            case 8: //SleepInterval
                                if (!ckSleepInterval.Checked)
                                    continue;
                                CmdID = 510006;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckSleepInterval.Text + "......");
                                dataValue = numSleepInterval.Value.ToString();
                                break;
                            case 9://RewatchInterval
                                if (!ckRewatchInterval.Checked)
                                    continue;
                                CmdID = 510007;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckRewatchInterval.Text + "......");
                                dataValue = numRewatchInterval.Value.ToString();
                                break;
                            case 10://HeartInterval
                                if (!ckHeartInterval.Checked)
                                    continue;
                                CmdID = 510008;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckHeartInterval.Text + "......");
                                dataValue = numHeartInterval.Value.ToString();
                                break;
                            case 11://DeskKey
                                if (!ckDesKey.Checked)
                                    continue;
                                CmdID = 510010;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckDesKey.Text + "......");
                                dataValue = format.AscToStrHex(txtDesKey.Text);
                                break;
                            case 12://Active
                                if (!ckActive.Checked)
                                    continue;
                                CmdID = 510009;
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckActive.Text + "......");
                                // Activation always sends the fixed value "00". The row's Write_YN
                                // column decides whether it goes out as a write or an action.
                                dataValue = "00";

                                break;
                        }

                        cmd = "Select * From Command_DLMS Where CmdID={0}";
                        cmd = String.Format(cmd, CmdID);
                        System.Data.DataTable dt = database.GetTable(cmd);
                        if (dt.Rows.Count == 0)
                            continue;

                        // The DataType column tells PackDlmsFormatData how to encode dataValue for
                        // this object.
                        int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                        cmd = dt.Rows[0]["Obis"].ToString();
                        cmd = format.OBISToString(cmd);
                        cmd2 = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();

                        // WriteOrAction, MeterCmd and WriteData are reset from the current row
                        // before every write, so no value carries over from the previous
                        // parameter.
                        protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                        protocol.MeterCmd = cmd2;
                        protocol.WriteData = format.PackDlmsFormatData(dataValue, datatype);
                        // A failed write is logged in red, and the loop goes on to the remaining
                        // ticked parameters.
                        bool flag = protocol.Write();
                        if (!flag)
                        {
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        }
                        else
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    }

            
                    //写运营商名称
                    Operator = iniFile.ReadStrValue("Config", "Operator", "");
                    // After the loop, and on every write whose handshake succeeded, the Operator
                    // text from sys.cfg is written as an octet-string (DLMS type 9). It goes to
                    // attribute 2 of a class 1 object at 0.0.96.1.3.255, whatever boxes are
                    // ticked, and its result is not logged.
                    protocol.WriteOrAction = 1;
                    protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                    protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(Operator), 9);
                    bool flag1 = protocol.Write();
                }
            }
            finally
            {
                // Cleanup as on the read path: reset, close the port, and restore the cursor and
                // button on every exit.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// This and the following empty handlers are subscribed in InitializeComponent. Deleting
        /// one means removing its subscription there too, or the project will not compile.
        /// </summary>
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

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only raises the flag. The running loop notices it at its next step, and the finally
            // block of that run does the cleanup.
            stop = true;
        }

        private void txtDesKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key is rejected first and then accepted again only if it is 0–9, A–F or
            // backspace (char 8). Lowercase a–f is uppercased, so it is kept as A–F.
            e.Handled = true;
            e.KeyChar = Convert.ToChar(e.KeyChar.ToString().ToUpper());
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || 
                (e.KeyChar >= 'A' && e.KeyChar <= 'F') || 
                e.KeyChar == (char)8)
                e.Handled = false;
        }

        private void txtDesKey_Leave(object sender, EventArgs e)
        {
            // The key field is left-padded with zeros to its 16-character MaxLength when focus
            // leaves, so "1A2B" becomes "0000000000001A2B".
            txtDesKey.Text = txtDesKey.Text.PadLeft(16, '0');
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // Only *.gprs files are offered, the same filter btnSave_Click uses for writing.
            openFileDialog1.Filter = "GPRS configuration file(*.gprs)|*.gprs";
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = openFileDialog1.FileName;
            string kind = iniFile.ReadStrValue("CONFIG", "MeterKind", "");
            // The stored kind must equal the MeterKind read on Load. A file saved with an empty
            // kind therefore matches only when sys.cfg also has none.
            if (kind != MeterKind)
            {
                dlg.ErrorDlg(lang.GetLanguage("MeterNotMatch"));
                return;
            }
            // The keys read here match those written by btnSave_Click. The DES key and the
            // tick-box states are not part of the file, so they keep their current values.
            cbMode.SelectedIndex = Convert.ToInt16(iniFile.ReadStrValue("CONFIG", "cbMode", "0"));
            txtIPAddress.Text = iniFile.ReadStrValue("CONFIG", "txtIPAddress", "");
            // Numeric values are converted and assigned straight to the controls, so each must lie
            // within the control's Minimum and Maximum, or the assignment throws.
            numPort.Value = Convert.ToInt32(iniFile.ReadStrValue("CONFIG", "numPort", "0"));
            txtAPN.Text = iniFile.ReadStrValue("CONFIG", "txtAPN", "");
            txtUserName.Text = iniFile.ReadStrValue("CONFIG", "txtUserName", "");
            txtPwd.Text = iniFile.ReadStrValue("CONFIG", "txtPwd", "");
            numSleepInterval.Value = Convert.ToInt16(iniFile.ReadStrValue("CONFIG", "numSleepInterval", "0"));
            numRewatchInterval.Value = Convert.ToInt16(iniFile.ReadStrValue("CONFIG", "numRewatchInterval", "0"));
            numHeartInterval.Value = Convert.ToInt16(iniFile.ReadStrValue("CONFIG", "numHeartInterval", "0"));
            txtIPAddress2.Text = iniFile.ReadStrValue("CONFIG", "txtIPAddress2", "");
            numPort2.Value = Convert.ToInt32(iniFile.ReadStrValue("CONFIG", "numPort2", "0"));
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The user picks the target file, and cancelling leaves nothing written.
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "GPRS configuration file(*.gprs)|*.gprs";
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = saveFileDialog1.FileName;
            // The meter kind is written first so that Import can reject the file for a different
            // meter before it reads any field.
            iniFile.WriteStrValue("CONFIG", "MeterKind", MeterKind);
            // Only the values are saved. The mode is stored as the combo index (0 or 1), not as
            // the 3 or 2 value sent to the meter.
            iniFile.WriteStrValue("CONFIG", "cbMode", cbMode.SelectedIndex.ToString());
            iniFile.WriteStrValue("CONFIG", "txtIPAddress", txtIPAddress.Text);
            iniFile.WriteStrValue("CONFIG", "numPort", numPort.Value.ToString());
            iniFile.WriteStrValue("CONFIG", "txtIPAddress2", txtIPAddress2.Text);
            iniFile.WriteStrValue("CONFIG", "numPort2", numPort2.Value.ToString());
            iniFile.WriteStrValue("CONFIG", "txtAPN", txtAPN.Text);
            iniFile.WriteStrValue("CONFIG", "txtUserName", txtUserName.Text);
            iniFile.WriteStrValue("CONFIG", "txtPwd", txtPwd.Text);
            iniFile.WriteStrValue("CONFIG", "numSleepInterval", numSleepInterval.Value.ToString());
            iniFile.WriteStrValue("CONFIG", "numRewatchInterval", numRewatchInterval.Value.ToString());
            iniFile.WriteStrValue("CONFIG", "numHeartInterval", numHeartInterval.Value.ToString());
            // The confirmation is shown once all keys have been written.
            dlg.InfoDlg(lang.GetLanguage("SaveProjectOk"));

        }

        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // The same address checks as the write path, needed because the octet conversion below
            // would throw on text that does not match.
            if (ckIPAddress.Checked)
            {
                if (!checkIpAddress(txtIPAddress.Text))
                    return;
            }
            if (ckIPAddress2.Checked)
            {
                if (!checkIpAddress(txtIPAddress2.Text))
                    return;
            }
            stop = false;
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // As in the write path, a TCP/IP setup in sys.cfg unticks the activation box so it is
            // left out of the export.
            if (Convert.ToBoolean(iniFile.ReadStrValue("Config", "TCPIP", "false")) && ckActive.Checked)
            {
                dlg.InfoDlg(lang.GetLanguage("CanNotActive"));
                ckActive.Checked = false;
            }
            FormatData format = new FormatData();
            try
            {
                // Export never opens the serial port, so this finally block only has the cursor to
                // restore.
                Cursor = Cursors.WaitCursor;
                ArrayList arraylist = new ArrayList();

                String cmd = String.Empty;
                String cmd2 = String.Empty;
                String dataValue = string.Empty;
                // The first entry is a header line holding the panel's localized title after a
                // '#'.
                arraylist.Add("#" + this.Text);
                // Same thirteen-step order and the same value encoding as btnWriteMeter_Click, so
                // an exported entry carries the data a write would send for that parameter.
                for (int i = 0; i < 13; i++)
                {
                    Application.DoEvents();
                    // This checks the same stop flag as the meter runs. It is cleared at the start
                    // of the export, so an earlier Stop click does not end this one at once.
                    if (stop) return;
                    int CmdID = 0;
                    switch (i)
                    {
                        case 0: //模式
                            if (!ckMode.Checked)
                                continue;
                            CmdID = 510005;
                            dataValue = (cbMode.SelectedIndex + 1).ToString();
                            if (dataValue == "1") dataValue = "3";
                            break;
                        case 1: //Ip地址
                            if (!ckIPAddress.Checked)
                                continue;
                            CmdID = 510000;
                            string[] ss = txtIPAddress.Text.Split('.');
                            dataValue = "";
                            for (int num = 0; num < 4; num++)
                                dataValue += Convert.ToByte(ss[num]).ToString("X2");
                            dataValue = Convert.ToUInt32(dataValue, 16).ToString();
                            break;
                        case 2: //端口
                            if (!ckPort.Checked)
                                continue;
                            CmdID = 510001;
                            dataValue = numPort.Value.ToString();
                            break;
                        case 3: //Ip地址2
                            if (!ckIPAddress2.Checked)
                                continue;
                            CmdID = 510011;
                            string[] ss2 = txtIPAddress2.Text.Split('.');
                            dataValue = "";
                            for (int num = 0; num < 4; num++)
                                dataValue += Convert.ToByte(ss2[num]).ToString("X2");
                            dataValue = Convert.ToUInt32(dataValue, 16).ToString();
                            break;
                        case 4: //端口2
                            if (!ckPort2.Checked)
                                continue;
                            CmdID = 510012;
                            dataValue = numPort2.Value.ToString();
                            break;
                        case 5: //APN
                            if (!ckAPN.Checked)
                                continue;
                            CmdID = 510002;
                            dataValue = format.AscToStrHex(txtAPN.Text);
                            break;
                        case 6: //UserName
                            if (!ckUserName.Checked)
                                continue;
                            CmdID = 510003;
                            dataValue = format.AscToStrHex(txtUserName.Text);
                            break;
                        case 7: //Pwd
                            if (!ckPwd.Checked)
                                continue;
                            CmdID = 510004;
                            dataValue = format.AscToStrHex(txtPwd.Text);
                            break;
                        case 8: //SleepInterval
                            if (!ckSleepInterval.Checked)
                                continue;
                            CmdID = 510006;
                            dataValue = numSleepInterval.Value.ToString();
                            break;
                        case 9://RewatchInterval
                            if (!ckRewatchInterval.Checked)
                                continue;
                            CmdID = 510007;
                            dataValue = numRewatchInterval.Value.ToString();
                            break;
                        case 10://HeartInterval
                            if (!ckHeartInterval.Checked)
                                continue;
                            CmdID = 510008;
                            dataValue = numHeartInterval.Value.ToString();
                            break;
                        case 11://DeskKey
                            if (!ckDesKey.Checked)
                                continue;
                            CmdID = 510010;

                            dataValue = format.AscToStrHex(txtDesKey.Text);
                            break;
                        case 12://Active
                            if (!ckActive.Checked)
                                continue;
                            CmdID = 510009;
                            dataValue = "00";

                            break;
                    }

                    cmd = "Select * From Command_DLMS Where CmdID={0}";
                    cmd = String.Format(cmd, CmdID);
                    System.Data.DataTable dt = database.GetTable(cmd);
                    // A parameter with no Command_DLMS row produces no entry, and the other
                    // entries keep their relative order.
                    if (dt.Rows.Count == 0)
                        continue;

                    int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmd = dt.Rows[0]["Obis"].ToString();
                    cmd = format.OBISToString(cmd);
                    cmd2 = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    // dataValue is replaced by its packed form here, just as the write path
                    // assigns it to protocol.WriteData.
                    dataValue = format.PackDlmsFormatData(dataValue, datatype);
                    // Each entry is "#*", the class+OBIS+attribute string, "*", then the packed
                    // data, so the meter address and the payload can be split apart on the
                    // asterisks.
                    arraylist.Add("#*" + cmd2 + "*" + dataValue);
                }
                // The finished list, header first and then one line per exported parameter, is
                // handed to CfgFile.Save in one call.
                CfgFile cfgfile = new CfgFile();
                cfgfile.Save(arraylist);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }


    }
}
