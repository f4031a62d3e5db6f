/*
 * Builds a panel that reads and writes a few meter settings over a serial DLMS link: three
 * passwords, two keys, a factory-mode switch, nine calibration reference values and a
 * neutral-current calibration item. Both button handlers take the same path: they read port and
 * address settings from sys.cfg beside the executable, configure a Protocol object and shake
 * hands. Then, for each selected item, they look up its row in Command_DLMS to build the class +
 * OBIS + attribute command before reading or writing. Progress goes to the owning main form's log,
 * and each handler ends in a finally block that resets the meter and closes the port.
 */
using Main_ZENREVIK = PRIRALIO.ZENRATIX.Main_ZENRATIX;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;

namespace PRIRALIO.ZENREVIK
{
    public partial class Exfunction : UserControl
    {
        #region 变量
        /// <summary>
        /// Kept as Form and cast to Main_ZENREVIK at every log call; the constructor is the only
        /// place it is assigned.
        /// </summary>
        Form main;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each button handler and checked once per loop item, so a handler
        /// leaves between items and never in the middle of a meter exchange.
        /// </summary>
        bool stop = false;

        //数据库访问委员
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        #endregion

        #region 函数
        /// <summary>
        /// The constructor only takes Main_ZENREVIK, so the later casts of main to Main_ZENREVIK for
        /// logging always hold.
        /// </summary>
        public Exfunction(Main_ZENREVIK m)
        {
            InitializeComponent();
            main = m;
        }

        /// <summary>
        /// 得到当时语言参数
        /// </summary>
        private void GetLocalLanguage()
        {
            // Only fixed captions are replaced here; the calibration labels and cbNuetral keep the
            // text set in the designer.
            this.Text = lang.GetLanguage("OtherParameter");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("OtherParameter");
            cbPW16.Text = lang.GetLanguage("EncryptPW0");
            cbPW17.Text = lang.GetLanguage("EncryptPW1"); ;
            cbPW19.Text = lang.GetLanguage("EncryptPW2");
            cbPwdEK.Text = lang.GetLanguage("EK");
            cbPwdAK.Text = lang.GetLanguage("AK");            
            ckMeterMode.Text = lang.GetLanguage("DlmsCmd500083");
        }
        #endregion

        #region 事件
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            // Index 0 is the disable entry and index 1 the enable entry. The read handler sets
            // SelectedIndex straight from the meter's value, and the write handler sends
            // SelectedIndex back, so this order must match the meter's encoding.
            cbMeterModeList.Items.Add(lang.GetLanguage("Disnable"));
            cbMeterModeList.Items.Add(lang.GetLanguage("Enable"));
            cbMeterModeList.SelectedIndex = 0;

            // In key-verification mode the factory-mode, calibration and neutral controls are
            // hidden. ckAll_CheckedChanged skips hidden check boxes, so selecting all cannot tick
            // them.
            if (Login.bVerifyByKey)
            {
                ckMeterMode.Visible = false;
                cbMeterModeList.Visible = false;
                gbCalibration.Visible = false;
                cbNuetral.Visible = false;
            }
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Reading is switched off entirely in key-verification mode.
            if (Login.bVerifyByKey) return;

            IniFiles.IniFiles systemini = new IniFiles.IniFiles();
            systemini.IniFileName = Application.StartupPath + "\\sys.cfg";

            // Defaults apply when sys.cfg lacks a key: COM1 at 1200 baud, 200 and 1500 for the two
            // timing values. A present but non-numeric value makes Convert throw before the try
            // block, so the button is not disabled and the port is not touched.
            string coms = systemini.ReadStrValue("COM", "COM", "COM1");
            int baus = Convert.ToInt32(systemini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(systemini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(systemini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptime = Convert.ToUInt32(systemini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;            

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(systemini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = systemini.ReadStrValue("Config", "MeterNo", "");
            // PadLeft(2, '0') below turns a one-digit address such as "5" into "05"; longer values
            // pass through unchanged.
            string PriAddr = systemini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = systemini.ReadStrValue("Config", "MeterAddr", "");
            string HLSPassword = systemini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(coms, baus);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = HLSPassword;
            protocol.EK = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waittingTime;

            string reString = "";
            FormatData format = new FormatData();

            try
            {
                // The button stays disabled until the finally block, so a second click cannot
                // start another exchange on the same port.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the return still runs the finally block, so the meter is
                // reset and the port closed.
                if (protocol.ShakingHand(ref reString) == false)
                {
                    ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(reString));
                    return;
                }
                else
                {
                    ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string sql = string.Empty;
                string cmd = string.Empty;

                // Only index 0, the factory-mode item, is handled. The switch further down uses
                // the same index to route the reply back to the right control.
                for (int looptimes = 0; looptimes < 1; looptimes++)//数据抄读
                {
                    // DoEvents lets pending UI messages, including a change to stop, be processed
                    // between items.
                    Application.DoEvents();
                    if (stop) { return; }

                    int commandid = 0;
                    DataTable dt;
                    string unit;
                    int decimalplace;
                    int meterCmdID;
                    string reads;
                    int intNo;

                    switch (looptimes)
                    {
                        case 0:
                            if (!ckMeterMode.Checked) continue;
                            commandid = 500083;
                            ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, ckMeterMode.Text + "......");
                            break;                       
                    }

                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = String.Format(sql, commandid);
                    dt = database.GetTable(sql);
                    // With no matching command row the item is skipped silently, with no failure
                    // line written to the log.
                    if (dt.Rows.Count == 0) continue;
                    unit = "";
                    decimalplace = 0;
                    sql = dt.Rows[0]["Obis"].ToString();
                    meterCmdID = System.Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    // The command string is ClassID, then the OBIS code converted by OBISToString,
                    // then Attribute, all taken from the same table row.
                    sql = format.OBISToString(sql);
                    cmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    decimalplace = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    unit = dt.Rows[0]["DataUnits"].ToString();

                    // For class 0003 or 0004 value reads (attribute 0200), the scaler and unit are
                    // first read from the meter's attribute 0300. These replace the scaler and
                    // DataUnits values from the table.
                    if ((dt.Rows[0]["ClassID"].ToString() == "0003" || dt.Rows[0]["ClassID"].ToString() == "0004")
                        && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string scarlerunitcmd = dt.Rows[0]["ClassID"].ToString() + sql + "0300";
                        protocol.MeterCmd = scarlerunitcmd;
                        sql = protocol.Read();
                        if (sql == "" || sql == null)
                        {
                            ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }

                        sql = format.GetDetailData_DLMS(sql);
                        string[] marks = sql.Split(',');
                        // GetDetailData_DLMS is expected to return "scaler,unitcode"; the first
                        // field becomes the decimal place count and the second is mapped to a unit
                        // name by GetDlmsUnit.
                        decimalplace = Convert.ToInt16(marks[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(marks[1]));
                    }

                    //执行抄表
                    protocol.MeterCmd = cmd;
                    sql = protocol.Read();
                    if (sql == "" || sql == null)
                    {
                        ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                    {
                        ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        sql = format.GetDetailDataWithScalerAndUnit(meterCmdID, sql, decimalplace, unit);
                        switch (looptimes)
                        {
                            case 0:
                                // The formatted reply is converted to a byte and used as the list
                                // index, so only 0 or 1 fits the two entries; any other value
                                // makes SelectedIndex throw.
                                cbMeterModeList.SelectedIndex = Convert.ToByte(sql);
                                break;                            
                        }
                    }
                }
            }
            finally
            {
                protocol.ResetMeter();
                //断开串口
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Drops trailing "00" pairs and then reverses the order of the two-character pairs.
        /// Example: "3412000000" is trimmed to "3412" and returned as "1234".
        /// </summary>
        private string ConvertString(string s)
        {
            string re = string.Empty;
            while (s.Substring(s.Length - 2) == "00")
            {
                s = s.Substring(0, s.Length - 2);
            }
            
            // Pairs are prepended one by one, so the first pair of s ends up last in re.
            for (int i = 0; i < s.Length / 2; i++) re = s.Substring(2 * i, 2) + re;
            return re;
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // In key-verification mode only the admin level may write; in any other mode no level
            // check is made.
            if (Login.bVerifyByKey)
            {
                if (Login.flag != Login.UserLevel.admin)
                {
                    MessageBox.Show("Only administrator can modify password!");
                    return;
                }
            }
            
            IniFiles.IniFiles systemini = new IniFiles.IniFiles();
            systemini.IniFileName = Application.StartupPath + "\\sys.cfg";

            string coms = systemini.ReadStrValue("COM", "COM", "COM1");
            int baus = Convert.ToInt32(systemini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(systemini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(systemini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptime = Convert.ToUInt32(systemini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;            

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(systemini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = systemini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = systemini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = systemini.ReadStrValue("Config", "MeterAddr", "");
            string HLSPassword = systemini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(coms, baus);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = HLSPassword;
            protocol.EK = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waittingTime;

            string reString = "";
            FormatData format = new FormatData();

            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (protocol.ShakingHand(ref reString) == false)
                {
                    ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(reString));
                    return;
                }
                else
                {
                    ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string sql = string.Empty;
                string obis = string.Empty;
                string cmd = string.Empty;
                string databuff = string.Empty;

                // Each index is one optional item. An unticked box or a text of the wrong length
                // skips that item with continue, and the remaining items are still written.
                for (int looptimes = 0; looptimes < 9; looptimes++)//数据抄读
                {
                    Application.DoEvents();
                    if (stop) { return; }

                    int commandid = 0;
                    switch (looptimes)
                    {
                        case 0:
                            if (!cbPW17.Checked) continue;
                            // 8 matches the MaxLength of tbPwd17, so only a text filled to the
                            // maximum is accepted; the EK and AK keys below need exactly 16.
                            if (tbPwd17.Text.Length != 8)
                            {
                                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, cbPW17.Text + ":" + lang.GetLanguage("Need8Password") + "\r\n");
                                continue;
                            }
                            commandid = 500008;
                            ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, cbPW17.Text + "......");
                            // The ASCII text is turned into a hex string by AscToStrHex, and
                            // PackDlmsFormatData then wraps it using the DataType column of the
                            // command row.
                            databuff = format.AscToStrHex(tbPwd17.Text);
                            break;
                        case 1:
                            if (!cbPwdEK.Checked) continue;
                            if (tbPwdEK.Text.Length != 16)
                            {
                                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, cbPwdEK.Text + ":" + lang.GetLanguage("Need16Password") + "\r\n");
                                continue;
                            }
                            commandid = 512007;
                            ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, cbPwdEK.Text + "......");
                            databuff = format.AscToStrHex(tbPwdEK.Text);
                            break;
                        case 2:
                            if (!cbPwdAK.Checked) continue;
                            if (tbPwdAK.Text.Length != 16)
                            {
                                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, cbPwdAK.Text + ":" + lang.GetLanguage("Need16Password") + "\r\n");
                                continue;
                            }
                            commandid = 512008;
                            ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, cbPwdAK.Text + "......");
                            // The AK value is sent with a fixed prefix in front of its hex text,
                            // unlike the EK and password items.
                            databuff = "020216020910" + format.AscToStrHex(tbPwdAK.Text);
                            break;                   
                        case 3:
                            if (!ckMeterMode.Checked) continue;
                            commandid = 500083;
                            ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, ckMeterMode.Text + "......");
                            // Sends "0" or "1", the position of the selected entry in
                            // cbMeterModeList.
                            databuff = cbMeterModeList.SelectedIndex.ToString();
                            break;
                        case 4:
                            if (!cbCalibration.Checked) continue;
                            commandid = 900028;
                            ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, cbCalibration.Text + "......");

                            // Each value is scaled to an integer by its control's decimal places:
                            // volts times 100, currents times 1000 and powers times 10. For
                            // example, 230.05 V becomes 23005 and 5.125 A becomes 5125. The (int)
                            // cast drops any fraction finer than the control's step.
                            databuff = format.PackDlmsFormatData(((int)(numericUpDown1.Value * 100)).ToString(), 6);
                            // The nine packed values are joined with "&" in the order A, B, C
                            // voltage, then current, then power. The whole string is then packed
                            // again with the row's data type below.
                            databuff = databuff + "&" + format.PackDlmsFormatData(((int)(numericUpDown2.Value * 100)).ToString(), 6);
                            databuff = databuff + "&" + format.PackDlmsFormatData(((int)(numericUpDown3.Value * 100)).ToString(), 6);

                            databuff = databuff + "&" + format.PackDlmsFormatData(((int)(numericUpDown4.Value * 1000)).ToString(), 6);
                            databuff = databuff + "&" + format.PackDlmsFormatData(((int)(numericUpDown5.Value * 1000)).ToString(), 6);
                            databuff = databuff + "&" + format.PackDlmsFormatData(((int)(numericUpDown6.Value * 1000)).ToString(), 6);

                            databuff = databuff + "&" + format.PackDlmsFormatData(((int)(numericUpDown7.Value * 10)).ToString(), 6);
                            databuff = databuff + "&" + format.PackDlmsFormatData(((int)(numericUpDown8.Value * 10)).ToString(), 6);
                            databuff = databuff + "&" + format.PackDlmsFormatData(((int)(numericUpDown9.Value * 10)).ToString(), 6);
                            break;
                        case 5:
                            if (!cbNuetral.Checked) continue;
                            commandid = 501035;
                            ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, cbNuetral.Text + "......");
                            // The neutral item sends a fixed zero value, so the check box only
                            // decides whether the action is sent.
                            databuff = "00000000";
                            break;
                        case 7:
                            if (!cbPW16.Checked) continue;
                            if (tbPwd16.Text.Length != 8)
                            {
                                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, cbPW16.Text + ":" + lang.GetLanguage("Need8Password") + "\r\n");
                                continue;
                            }
                            commandid = 512009;
                            ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, cbPW16.Text + "......");
                            databuff = format.AscToStrHex(tbPwd16.Text);
                            break;
                        case 8:
                            if (!cbPW19.Checked) continue;
                            if (tbPwd19.Text.Length != 8)
                            {
                                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, cbPW19.Text + ":" + lang.GetLanguage("Need8Password") + "\r\n");
                                continue;
                            }
                            commandid = 512010;
                            ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, cbPW19.Text + "......");
                            databuff = format.AscToStrHex(tbPwd19.Text);
                            break;
                    }

                    //读取Dlms参数
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = String.Format(sql, commandid);
                    DataTable dt = database.GetTable(sql);
                    // If the command ID has no row, the item is skipped without a failure line in
                    // the log.
                    if (dt.Rows.Count == 0) continue;
                    int datatype = System.Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    obis = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    
                    //执行抄表
                    protocol.WriteOrAction = System.Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = obis;
                    protocol.WriteData = format.PackDlmsFormatData(databuff, datatype);
                    
                    // A failed write is logged and the loop moves on, so one refused item does not
                    // stop the ones after it.
                    if (protocol.Write() == false)
                    {
                        ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");                       
                        continue;
                    }
                    else
                    {
                        ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                }

                // After the loop, the operator name from sys.cfg is written as ASCII hex with data
                // type 9 to a fixed object. This runs on every click that passes the handshake,
                // even when no item was ticked.
                string _operator = systemini.ReadStrValue("Config", "Operator", "");
                protocol.WriteOrAction = 1;
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(_operator), 9);
                bool las = protocol.Write();
            }
            finally
            {
                // Runs after a handshake failure, a stop or an exception alike, so the meter
                // session is reset and the port closed on every exit.
                protocol.ResetMeter();
                //断开串口
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        #endregion

        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only direct children of gbMeterPara are visited, and ckAll is one of them; setting
            // it to its own value leaves its state unchanged.
            foreach (Control ctr in gbMeterPara.Controls)
            {
                CheckBox ck = ctr as CheckBox;
                if (ck != null)
                {
                    // Visible is false for cbPW16 from the designer and for controls hidden in
                    // key-verification mode, so those keep their state.
                    if (ck.Visible)
                    {
                        ck.Checked = ckAll.Checked;
                    }
                }
            }

            // cbCalibration sits inside gbCalibration rather than directly in gbMeterPara, so the
            // loop above does not reach it and it is set here.
            if (gbCalibration.Visible)
            {
                cbCalibration.Checked = ckAll.Checked;
            }

            if (cbNuetral.Visible)
            {
                cbNuetral.Checked = ckAll.Checked;
            }
        }

        //转换键式
        private string GetMyBytesString(string hexString)
        {
            byte[] byt = new byte[25];

            // A value containing "-" has its first character replaced by the pair "01" and the
            // rest left-padded to 48 characters. Any other value is padded to 50. Either way the
            // result is 25 two-character pairs.
            if (hexString.IndexOf("-") != -1)
            {
                hexString = "01" + hexString.Substring(1).PadLeft(48, '0');
            }
            else
            {
                hexString = hexString.PadLeft(50, '0');
            }

            string re = "";
            // Reverses the 25 pairs. "1234" comes back as "3412" followed by 46 zeros, and "-5"
            // comes back as "05", then 23 "00" pairs, then "01".
            for (int i = 0; i < 25; i++)
            {
                re = hexString.Substring(2 * i, 2) + re;
            }
            
            return re;
        }
    }
}
