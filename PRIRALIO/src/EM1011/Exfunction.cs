/*
 * Reads and writes a few DLMS meter settings over a serial link from a WinForms user control. Each
 * button handler loads port and addressing settings from sys.cfg in the startup folder, builds a
 * DLMS Protocol object, performs a handshake, then walks fixed slots. Each ticked slot looks up
 * its command row in the Command_DLMS table, whose ClassID, OBIS and Attribute columns form the
 * meter command. Progress is logged through the owning Main_EM1011 form, and a finally block
 * resets the meter and closes the port. When Login.bVerifyByKey is set, the mode, calibration and
 * neutral controls are hidden, reading is skipped and writing is limited to administrators.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;

namespace PRIRALIO.EM1011
{
    public partial class Exfunction : UserControl
    {
        /// <summary>
        /// Stores the owner in the designer-declared Form field; later calls cast it back to
        /// Main_EM1011 for logging. InitializeComponent must run first so the controls exist before
        /// Load fires.
        /// </summary>
        public Exfunction(Main_EM1011 m)
        {
            InitializeComponent();

            main = m;
        }

        /// <summary>
        /// Replaces the designer texts with strings looked up by key in the Language table. ckAll
        /// reuses the same key as the control title. Slot log lines print these texts, so they also
        /// decide what the log shows.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("OtherParameter");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("OtherParameter");
            cbPW16.Text = lang.GetLanguage("EncryptPW0");
            cbPW17.Text = lang.GetLanguage("EncryptPW1");
            cbPW19.Text = lang.GetLanguage("EncryptPW2");
            cbPwdEK.Text = lang.GetLanguage("EK");
            cbPwdAK.Text = lang.GetLanguage("AK");
            ckMeterMode.Text = lang.GetLanguage("DlmsCmd500083");
        }

        /// <summary>
        /// Localizes the texts, then fills the mode list. The item order matters: the write handler
        /// sends SelectedIndex as the value, and the read handler sets SelectedIndex from the meter
        /// reply. Index 0 is the "Disnable" item and index 1 is "Enable". Swapping the items would
        /// invert the meaning on both paths.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            cbMeterModeList.Items.Add(lang.GetLanguage("Disnable"));
            cbMeterModeList.Items.Add(lang.GetLanguage("Enable"));
            cbMeterModeList.SelectedIndex = 0;

            // In key-verification mode these controls are hidden. ckAll_CheckedChanged skips
            // hidden boxes, so select-all cannot tick them either.
            if(Login.bVerifyByKey)
            {
                ckMeterMode.Visible = false;
                cbMeterModeList.Visible = false;

                gbCalibration.Visible = false;
                cbNuetral.Visible = false;
            }
        }

        /// <summary>
        /// Reads the meter-mode setting back into cbMeterModeList. In key-verification mode it
        /// returns at once. Config values are parsed with Convert before the try block, so a
        /// non-numeric entry throws before any port is opened.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (Login.bVerifyByKey) return;

            //读自定义参数
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            // Every missing key falls back to its default: COM1, 1200 baud, 200 sleeping, 1500
            // waiting, RS485 False and PriAddr 17.
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strCom = iniFile.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleeping = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaitting = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));

            uint loopnums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            // Cleared so an earlier stop request cannot abort this run. The loop tests it after
            // each DoEvents.
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            //初始化参数
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string strPws = iniFile.ReadStrValue("Config", "Password", "");

            protocol.SetCom(strCom, iBaudRate);
            // Addresses are left-padded to two characters: "1" becomes "01", "17" stays "17", and
            // an empty MeterAddr becomes "00".
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            protocol.Password = strPws;
            protocol.EK = null;
            protocol.SleeppingTime = iSleeping;
            protocol.WaittingTime = iWaitting;

            //开始通信
            string strDescription = "";

            FormatData format = new FormatData();


            // The finally block runs on handshake failure, on an early stop return and on an
            // exception. The meter is therefore always reset, the port closed, and the cursor and
            // button restored.
            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake logs ReturnErrorInfo in red and shows the localized
                // description in a dialog. The return still passes through finally.
                if (!protocol.ShakingHand(ref strDescription))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strDescription));
                    return;
                }
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strCmd = string.Empty;
                string sDLMSMeterCmd = string.Empty;
                string sResult = string.Empty;

                // Only slot 0, the meter mode with CmdID 500083, exists here. It is skipped unless
                // ckMeterMode is ticked.
                for (int t = 0; t < 1; t++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int iCmdID = 0;
                    switch (t)
                    {
                        case 0:
                            if (!ckMeterMode.Checked) continue;
                            iCmdID = 500083;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckMeterMode.Text + "......");
                            break;
                        default:
                            break;

                    }

                    strCmd = "Select * From Command_DLMS Where CmdID={0}";
                    strCmd = string.Format(strCmd, iCmdID);
                    DataTable dt = database.GetTable(strCmd);
                    // A CmdID with no row in Command_DLMS silently skips the slot, without a log
                    // line.
                    if (dt.Rows.Count == 0) continue;

                    string Unit = "";
                    int iScaler = 0;
                    strCmd = dt.Rows[0]["Obis"].ToString();
                    int cmdId = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    // The meter command is the ClassID text, followed by the OBIS code converted
                    // by OBISToString, followed by the Attribute text. The database scaler and
                    // unit are defaults that the next block may replace.
                    strCmd = format.OBISToString(strCmd);
                    sDLMSMeterCmd = dt.Rows[0]["ClassID"].ToString() + strCmd + dt.Rows[0]["Attribute"].ToString();
                    iScaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    Unit = dt.Rows[0]["DataUnits"].ToString();

                    string sClassID = dt.Rows[0]["ClassID"].ToString();
                    // For DLMS Register (0003) and Extended Register (0004) value reads (attribute
                    // 0200), attribute 0300 (scaler_unit) is read first. The reply is parsed into
                    // a "scaler,unit" text: the part before the comma becomes iScaler and the part
                    // after is a unit code passed to GetDlmsUnit.
                    if ((sClassID == "0003" ||
                        sClassID == "0004") &&
                        dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string sScaler = dt.Rows[0]["ClassID"].ToString() + strCmd + "0300";
                        protocol.MeterCmd = sScaler;
                        strCmd = protocol.Read();
                        // An empty or null reply counts as failure. It is logged in red and the
                        // slot is skipped; the loop does not abort.
                        if (strCmd == "" || strCmd == null)
                        {
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                            continue;
                        }
                        strCmd = format.GetDetailData_DLMS(strCmd);
                        string[] sTmp = strCmd.Split(',');
                        iScaler = Convert.ToInt16(sTmp[0]);
                        Unit = format.GetDlmsUnit(Convert.ToByte(sTmp[1]));


                    }

                    protocol.MeterCmd = sDLMSMeterCmd;
                    strCmd = protocol.Read();
                    if (strCmd == "" || strCmd == null)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // The raw reply is formatted with the scaler and unit, and the result is used
                    // directly as the list index. Text that is not a byte makes Convert.ToByte
                    // throw. A value above 1 makes SelectedIndex throw
                    // ArgumentOutOfRangeException. Either exception leaves the handler after the
                    // finally block runs.
                    sResult = format.GetDetailDataWithScalerAndUnit(cmdId, strCmd, iScaler, Unit);

                    switch (t)
                    {
                        case 0:
                            cbMeterModeList.SelectedIndex = Convert.ToByte(sResult);
                            break;
                        default:
                            continue;

                    }
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Strips trailing "00" pairs, then reverses the order of the two-character pairs. Example:
        /// "34120000" becomes "3412" and then "1234". An input shorter than two characters, or one
        /// that is all "00" pairs, ends with Substring on a too-short string, which throws.
        /// </summary>
        private string ConvertString(string s)
        {
            string reslut = string.Empty;

            while (s.Substring(s.Length - 2) == "00")
                s = s.Substring(0, s.Length - 2);

            for (int i = 0; i < s.Length / 2; i++)
                reslut = s.Substring(i * 2, 2) + reslut;

            return reslut;
        }

        /// <summary>
        /// Writes each ticked item to the meter. Outside key-verification mode there is no level
        /// check. In that mode only Login.UserLevel.admin may continue.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (Login.bVerifyByKey)
            {
                if (Login.flag != Login.UserLevel.admin)
                {
                    MessageBox.Show("Only administrator can modify password!");
                    return;
                }
            }

            //读自定义参数
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strCom = iniFile.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleeping = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaitting = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));

            uint loopnums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            //初始化参数
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string strPws = iniFile.ReadStrValue("Config", "Password", "");

            protocol.SetCom(strCom, iBaudRate);
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            protocol.Password = strPws;
            protocol.EK = null;
            protocol.SleeppingTime = iSleeping;
            protocol.WaittingTime = iWaitting;

            //开始通信
            string strDescription = "";

            FormatData format = new FormatData();

            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref strDescription))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strDescription));
                    return;
                }
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strCmd = string.Empty;
                string sDLMSMeterCmd = string.Empty;
                string strPwd = string.Empty;

                // Slots 0–5, 7 and 8 each map to one checkbox. An unticked box, or one with a
                // password of the wrong length, logs nothing or a red hint and moves to the next
                // slot.
                for (int t = 0; t < 9; t++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int iCmdID = 0;
                    switch (t)
                    {
                        case 0:
                            if (!cbPW17.Checked) continue;
                            // pw17 must be exactly 8 characters; MaxLength 8 on the text box only
                            // caps the length. The text is hex-encoded with AscToStrHex before
                            // packing.
                            if (!(tbPwd17.Text.Length == 8))
                            {
                                ((Main_EM1011)main).WriteLogInRichedit(Color.Red, cbPW17.Text + ":" + lang.GetLanguage("Need8Password") + "\r\n");
                                continue;
                            }
                            iCmdID = 500008;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, cbPW17.Text + "......");
                            strPwd = format.AscToStrHex(tbPwd17.Text);
                            break;
                        case 1:
                            if (!cbPwdEK.Checked) continue;
                            if (!(tbPwdEK.Text.Length == 16))
                            {
                                ((Main_EM1011)main).WriteLogInRichedit(Color.Red, cbPwdEK.Text + ":" + lang.GetLanguage("Need16Password") + "\r\n");
                                continue;
                            }
                            // EK and AK must be exactly 16 characters, which matches their
                            // text-box MaxLength.
                            iCmdID = 512007;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, cbPwdEK.Text + "......");
                            strPwd = format.AscToStrHex(tbPwdEK.Text);
                            break;
                        case 2:
                            if (!cbPwdAK.Checked) continue;
                            if (!(tbPwdAK.Text.Length == 16))
                            {
                                ((Main_EM1011)main).WriteLogInRichedit(Color.Red, cbPwdAK.Text + ":" + lang.GetLanguage("Need16Password") + "\r\n");
                                continue;
                            }
                            iCmdID = 512008;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, cbPwdAK.Text + "......");
                            // Unlike EK, the AK hex is preceded by the fixed prefix "020216020910"
                            // before it is packed.
                            strPwd = "020216020910" + format.AscToStrHex(tbPwdAK.Text);
                            break;
                        case 3:
                            if (!ckMeterMode.Checked) continue;
                            iCmdID = 500083;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckMeterMode.Text + "......");
                            // Sends "0" or "1", the list position, as the mode value.
                            strPwd = cbMeterModeList.SelectedIndex.ToString();
                            break;
                        case 4:
                            if (!cbCalibration.Checked) continue;
                            iCmdID = 900028;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, cbCalibration.Text + "......");
                            // The nine calibration values are turned into integers that match
                            // their DecimalPlaces: voltages ×100, currents ×1000 and powers ×10.
                            // For example, 230.15 V gives 23015, 5.123 A gives 5123 and 1150.5 W
                            // gives 11505. The largest case, 9999×1000, fits in an int. The (int)
                            // cast truncates. Each value is packed with type 6 and the nine are
                            // joined with "&" in the order A, B, C voltages, then currents, then
                            // powers.
                            strPwd = format.PackDlmsFormatData(((int)(numericUpDown1.Value * 100.0M)).ToString(), 6) + "&";
                            strPwd += format.PackDlmsFormatData(((int)(numericUpDown2.Value * 100.0M)).ToString(), 6) + "&";
                            strPwd += format.PackDlmsFormatData(((int)(numericUpDown3.Value * 100.0M)).ToString(), 6) + "&";

                            strPwd += format.PackDlmsFormatData(((int)(numericUpDown4.Value * 1000.0M)).ToString(), 6) + "&";
                            strPwd += format.PackDlmsFormatData(((int)(numericUpDown5.Value * 1000.0M)).ToString(), 6) + "&";
                            strPwd += format.PackDlmsFormatData(((int)(numericUpDown6.Value * 1000.0M)).ToString(), 6) + "&";

                            strPwd += format.PackDlmsFormatData(((int)(numericUpDown7.Value * 10.0M)).ToString(), 6) + "&";
                            strPwd += format.PackDlmsFormatData(((int)(numericUpDown8.Value * 10.0M)).ToString(), 6) + "&";
                            strPwd += format.PackDlmsFormatData(((int)(numericUpDown9.Value * 10.0M)).ToString(), 6);

                            break;
                        case 5:
                            if (!cbNuetral.Checked) continue;
                            iCmdID = 501035;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, cbNuetral.Text + "......");
                            // The neutral-current calibration sends the constant "00000000" and no
                            // user input.
                            strPwd = "00000000";
                            break;
                        case 7:
                            if (!cbPW16.Checked) continue;
                            if (!(tbPwd16.Text.Length == 8))
                            {
                                ((Main_EM1011)main).WriteLogInRichedit(Color.Red, cbPW16.Text + ":" + lang.GetLanguage("Need8Password") + "\r\n");
                                continue;
                            }

                            iCmdID = 512009;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, cbPW16.Text + "......");
                            strPwd = format.AscToStrHex(tbPwd16.Text);
                            break;
                        case 8:
                            if (!cbPW19.Checked) continue;
                            if (!(tbPwd19.Text.Length == 8))
                            {
                                ((Main_EM1011)main).WriteLogInRichedit(Color.Red, cbPW19.Text + ":" + lang.GetLanguage("Need8Password") + "\r\n");
                                continue;
                            }

                            iCmdID = 512010;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, cbPW19.Text + "......");
                            strPwd = format.AscToStrHex(tbPwd19.Text);
                            break;
                    }

                    strCmd = "Select * From Command_DLMS Where CmdID={0}";
                    strCmd = string.Format(strCmd, iCmdID);
                    DataTable dt = database.GetTable(strCmd);
                    if (dt.Rows.Count == 0) continue;

                    // The row's DataType decides how strPwd is packed. Write_YN is copied to
                    // WriteOrAction, so the row rather than this code chooses the operation.
                    int iDataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    strCmd = dt.Rows[0]["Obis"].ToString();
                    strCmd = format.OBISToString(strCmd);
                    sDLMSMeterCmd = dt.Rows[0]["ClassID"].ToString() + strCmd + dt.Rows[0]["Attribute"].ToString();
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = sDLMSMeterCmd;
                    protocol.WriteData = format.PackDlmsFormatData(strPwd, iDataType);
                    // A failed write is logged in red and the next slot is still attempted, so one
                    // failure does not stop the others.
                    bool flag = protocol.Write();
                    if (!flag)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                //写操作员
                string strOperator = iniFile.ReadStrValue("Config", "Operator", "");
                // After the slots, the Operator name from sys.cfg is written to class 0001, OBIS
                // 0.0.96.1.3.255, attribute 0200 as DLMS type 0x09. This runs even when no box was
                // ticked. It is skipped only by a handshake failure or a stop return.
                protocol.WriteOrAction = 1;
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(strOperator), 0x09);
                bool bOperator = protocol.Write();
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Copies ckAll's state to every visible checkbox placed directly in gbMeterPara. Hidden
        /// boxes such as cbPW16 are left alone. cbCalibration sits inside gbCalibration, so the
        /// loop does not reach it and it is set separately.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }

            if (gbCalibration.Visible)
                cbCalibration.Checked = ckAll.Checked;

            if (cbNuetral.Visible)
                cbNuetral.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Builds a 25-byte (50 hex character) value and reverses its byte order. "1A2B" is padded
        /// to 46 zeros plus "1A2B" and comes out as "2B1A" followed by 46 zeros. A text containing
        /// "-" loses its first character, is padded to 48 and gets the prefix "01", so "-1A" comes
        /// out as "1A", then 44 zeros, then "01". Input longer than 50 characters is cut to its
        /// first 50.
        /// </summary>
        private string GetMyBytesString(string hexString)
        {
            byte[] bResult = new byte[25];

            if (hexString.IndexOf("-") != -1)
            {
                hexString = "01" + hexString.Substring(1).PadLeft(48, '0');
            }
            else
            {
                hexString = hexString.PadLeft(50, '0');
            }

            string valueStr = "";

            for (int i = 0; i < 25; i++)
            {
                valueStr = hexString.Substring(i * 2, 2) + valueStr;
            }

            return valueStr;
        }

        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set false at the start of each run. When true, the slot loops return early, which still
        /// runs the finally cleanup.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the Command_DLMS rows both handlers query. The constructor argument is
        /// DatabaseFunc.Kind.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

    }
}
