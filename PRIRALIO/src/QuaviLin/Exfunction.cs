/*
 * A user control that reads and writes a few DLMS meter settings over a serial link: keypad
 * passwords, EK and AK keys, a mode flag, nine calibration values and a neutral-current
 * calibration. Both button handlers follow the same path. They load port and address settings from
 * sys.cfg, build a Protocol object and handshake, then step through a fixed index loop. There,
 * ticked checkboxes choose a command ID, which is looked up in the Command_DLMS table to get
 * class, OBIS and attribute before a read or write is issued. Each step is logged to the main
 * window. Login.bVerifyByKey hides parts of the UI on load and gates both handlers.
 */
using PRIRALIO.Properties;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.QuaviLin
{
    public partial class Exfunction : UserControl
    {
        /// <summary>
        /// The main window is held as a Form but the constructor only takes Main_QuaviLin, so the
        /// casts used for logging always hold.
        /// </summary>
        private Form main;
        /// <summary>
        /// Resolves UI text keys, and also turns the handshake result code into the error dialog
        /// text.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog after a failed handshake.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked at the top of each loop pass, right after DoEvents; both handlers reset it to
        /// false before they start.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Queried once per selected command to fetch its Command_DLMS row.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Keeps the main window so the handlers can write to its log.
        /// </summary>
        public Exfunction(Main_QuaviLin m)
        {
            InitializeComponent();
            main = m;
        }

        /// <summary>
        /// Replaces the designer texts with language-table entries; ckAll ends up with the same
        /// caption as the control's Text.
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

        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // The item order is the encoding: index 0 is the disable entry and index 1 the enable
            // entry. The read handler sets SelectedIndex from the meter value, and the write
            // handler sends SelectedIndex as the value.
            cbMeterModeList.Items.Add(lang.GetLanguage("Disnable"));
            cbMeterModeList.Items.Add(lang.GetLanguage("Enable"));
            cbMeterModeList.SelectedIndex = 0;
            // In key-verification mode these controls are hidden, and ckAll then skips them
            // because it only ticks visible boxes.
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
            // In key-verification mode nothing is read and the port is never opened.
            if (Login.bVerifyByKey)
                return;
            // Port, baud rate and timing come from sys.cfg beside the executable; the defaults
            // shown apply when a key is absent, and a non-numeric value makes Convert throw before
            // the try block.
            IniFiles.IniFiles sysIni = new IniFiles.IniFiles();
            sysIni.IniFileName = Application.StartupPath + "\\sys.cfg";
            string c = sysIni.ReadStrValue("COM", "COM", "COM1");
            int b = Convert.ToInt32(sysIni.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleep = Convert.ToInt32(sysIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWait = Convert.ToInt32(sysIni.ReadStrValue("COM", "WaittingTime", "1500"));

            uint nLoops = Convert.ToUInt32(sysIni.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol proc = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            proc.RS485 = Convert.ToBoolean(sysIni.ReadStrValue("COM", "RS485", "False"));
            string meterNo = sysIni.ReadStrValue("Config", "MeterNo", "");
            string pAddr = sysIni.ReadStrValue("Config", "PriAddr", "17");
            string mAddr = sysIni.ReadStrValue("Config", "MeterAddr", "");
            string password = sysIni.ReadStrValue("Config", "Password", "");
            proc.SetCom(c, b);
            // Both addresses are left-padded to two characters, so "5" becomes "05"; the meter
            // number is passed unchanged.
            proc.SetPara(pAddr.PadLeft(2, '0'), mAddr.PadLeft(2, '0'), meterNo);
            proc.Password = password;
            proc.EK = null;
            proc.SleeppingTime = nSleep;
            proc.WaittingTime = nWait;
            string sRst = "";
            FormatData format = new FormatData();
            // The finally block resets the meter, closes the port and restores the cursor and
            // button on every exit, including the early returns.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the protocol error is logged, sRst is translated for the
                // dialog, and the handler returns.
                if (!proc.ShakingHand(ref sRst))
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proc.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(sRst));
                    return;
                }
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strSQL = string.Empty;
                string cmd17 = string.Empty;
                string result = string.Empty;
                int c1 = 0;
                // Only index 0 is read; adding a read means raising the bound and adding a case to
                // both switch statements below.
                for (; c1 < 1; c1++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    int cmdid = 0;
                    switch (c1)
                    {
                        case 0:
                            //dlms模式设置读取
                            if (!ckMeterMode.Checked)
                                continue;
                            cmdid = 500083;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckMeterMode.Text + "......");
                            break;
                    }
                    strSQL = "Select * From Command_DLMS Where CmdID={0}";
                    strSQL = string.Format(strSQL, cmdid);
                    DataTable dt = database.GetTable(strSQL);
                    // A command ID with no table row is skipped without any log entry.
                    if (dt.Rows.Count == 0)
                        continue;

                    string unit = "";
                    short Scaler = 0;

                    string myObis = dt.Rows[0]["Obis"].ToString();
                    int cmdId = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    myObis = format.OBISToString(myObis);
                    // The meter command is class ID, converted OBIS and attribute concatenated in
                    // that order.
                    cmd17 = dt.Rows[0]["ClassID"].ToString() + myObis + dt.Rows[0]["Attribute"].ToString();
                    Scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    unit = dt.Rows[0]["DataUnits"].ToString();

                    string classid = dt.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 with attribute 0200, attribute 0300 is read first.
                    // Its parsed "scaler,unit" pair replaces the table's values. For example,
                    // "-2,35" gives Scaler -2 and the unit that GetDlmsUnit returns for 35.
                    if ((classid == "0003" || classid == "0004") &&
                        dt.Rows[0]["Attribute"].ToString() == "0200")//03类，04类，0300读一次
                    {
                        string sTmpCmd = dt.Rows[0]["ClassID"].ToString() + myObis + "0300";
                        proc.MeterCmd = sTmpCmd;

                        result = proc.Read();
                        // A null or empty reply counts as failure: it is logged and the loop moves
                        // to the next index.
                        if (result == "" || result == null)
                        {
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proc.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        result = format.GetDetailData_DLMS(result);
                        string[] strArr = result.Split(',');
                        Scaler = Convert.ToInt16(strArr[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(strArr[1]));
                    }
                    proc.MeterCmd = cmd17;
                    result = proc.Read();
                    if (result == "" || result == null)
                    {
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proc.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // The raw reply is scaled and labelled before the second switch applies it to
                    // the control for this index.
                    result = format.GetDetailDataWithScalerAndUnit(cmdId, result, Scaler, unit);
                    switch (c1)
                    {
                        case 0:
                            // The formatted value is converted to a byte and used directly as the
                            // list index.
                            cbMeterModeList.SelectedIndex = Convert.ToByte(result);
                            break;
                    }
                }
            }
            finally
            {
                proc.ResetMeter();
                proc.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Strips trailing "00" byte pairs, then reverses the remaining two-character pairs. For
        /// example, "3132000000" becomes "3132" and then "3231".
        /// </summary>
        string ConvertString(string s)
        {
            string str = string.Empty;
            while (s.Substring(s.Length - 2) == "00")
                s = s.Substring(0, s.Length - 2);
            for (int i = 0; i < s.Length / 2; i++)
                str = s.Substring(i * 2, 2) + str;
            return str;
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // In key-verification mode only an administrator may write; otherwise any logged-in
            // level reaches the port setup.
            if (Login.bVerifyByKey)
            {
                if (Login.flag != Login.UserLevel.admin)
                {
                    MessageBox.Show("Only administrator can modify password!");
                    return;
                }
            }

            IniFiles.IniFiles sysIni = new IniFiles.IniFiles();
            sysIni.IniFileName = Application.StartupPath + "\\sys.cfg";
            string c = sysIni.ReadStrValue("COM", "COM", "COM1");
            int b = Convert.ToInt32(sysIni.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleep = Convert.ToInt32(sysIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWait = Convert.ToInt32(sysIni.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoops = Convert.ToUInt32(sysIni.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol proc = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            proc.RS485 = Convert.ToBoolean(sysIni.ReadStrValue("COM", "RS485", "False"));
            string meterNo = sysIni.ReadStrValue("Config", "MeterNo", "");
            string pAddr = sysIni.ReadStrValue("Config", "PriAddr", "17");
            string mAddr = sysIni.ReadStrValue("Config", "MeterAddr", "");
            string password = sysIni.ReadStrValue("Config", "Password", "");
            proc.SetCom(c, b);
            proc.SetPara(pAddr.PadLeft(2, '0'), mAddr.PadLeft(2, '0'), meterNo);
            proc.Password = password;
            proc.EK = null;
            proc.SleeppingTime = nSleep;
            proc.WaittingTime = nWait;
            string sRst = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!proc.ShakingHand(ref sRst))
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proc.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(sRst));
                    return;
                }
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strSQL = string.Empty;
                string cmd17 = string.Empty;
                string val = string.Empty;
                string result = string.Empty;
                int c1 = 0;
                // Indices 0 to 8 are walked in order, so several ticked items are written one
                // after another on a single connection.
                for (; c1 < 9; c1++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    int cmdid = 0;
                    switch (c1)
                    {
                        case 0:
                            //键盘密钥——电表维护类
                            if (!cbPW17.Checked)
                                continue;
                            // The text must be exactly 8 characters, matching the box's MaxLength.
                            // A shorter entry is logged in red and skipped while the other items
                            // still run.
                            if (tbPwd17.Text.Length != 8)
                            {
                                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, cbPW17.Text + ":" + lang.GetLanguage("Need8Password") + "\r\n");
                                continue;
                            }
                            cmdid = 500008;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbPW17.Text + "......");
                            // The ASCII text is converted to a hex string before packing.
                            val = format.AscToStrHex(tbPwd17.Text);
                            break;
                        case 1:
                            //编程密钥EK——安全类
                            if (!cbPwdEK.Checked)
                                continue;
                            // EK must be exactly 16 characters, the box's MaxLength.
                            if (tbPwdEK.Text.Length != 16)
                            {
                                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, cbPwdEK.Text + ":" + lang.GetLanguage("Need16Password") + "\r\n");
                                continue;
                            }
                            cmdid = 512007;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbPwdEK.Text + "......");
                            val = format.AscToStrHex(tbPwdEK.Text);
                            break;
                        case 2:
                            //认证密钥AK——安全类
                            if (!cbPwdAK.Checked)
                                continue;
                            if (tbPwdAK.Text.Length != 16)
                            {
                                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, cbPwdAK.Text + ":" + lang.GetLanguage("Need16Password") + "\r\n");
                                continue;
                            }
                            cmdid = 512008;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbPwdAK.Text + "......");
                            // For AK, a fixed hex prefix is placed in front of the key's hex text
                            // before the whole string is packed.
                            val = "020216020910" + format.AscToStrHex(tbPwdAK.Text);
                            break;
                        case 3:
                            //dlms模式设置
                            if (!ckMeterMode.Checked)
                                continue;
                            cmdid = 500083;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckMeterMode.Text + "......");
                            // Sends the index as decimal text, so "0" or "1" for the two list
                            // entries.
                            val = cbMeterModeList.SelectedIndex.ToString();
                            break;
                        case 4:
                            //校准
                            if (!cbCalibration.Checked)
                                continue;
                            cmdid = 900028;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbCalibration.Text + "......");
                            // Voltages are scaled by 100, currents by 1000 and powers by 10, then
                            // truncated to int and packed as type 6. For example, 230.45 V gives
                            // 23045, 5.125 A gives 5125 and 1150.5 W gives 11505. The nine parts
                            // are joined with "&" and later packed again with the table's data
                            // type.
                            val = format.PackDlmsFormatData((((int)(numericUpDown1.Value * 100)).ToString()), 6) + "&";
                            val += format.PackDlmsFormatData((((int)(numericUpDown2.Value * 100)).ToString()), 6) + "&";
                            val += format.PackDlmsFormatData((((int)(numericUpDown3.Value * 100)).ToString()), 6) + "&";
                            val += format.PackDlmsFormatData((((int)(numericUpDown4.Value * 1000)).ToString()), 6) + "&";
                            val += format.PackDlmsFormatData((((int)(numericUpDown5.Value * 1000)).ToString()), 6) + "&";
                            val += format.PackDlmsFormatData((((int)(numericUpDown6.Value * 1000)).ToString()), 6) + "&";
                            val += format.PackDlmsFormatData((((int)(numericUpDown7.Value * 10)).ToString()), 6) + "&";
                            val += format.PackDlmsFormatData((((int)(numericUpDown8.Value * 10)).ToString()), 6) + "&";
                            val += format.PackDlmsFormatData((((int)(numericUpDown9.Value * 10)).ToString()), 6);
                            break;
                        case 5:
                            //中线电流校准
                            if (!cbNuetral.Checked)
                                continue;
                            cmdid = 501035;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbNuetral.Text + "......");
                            // The neutral calibration always sends the same fixed value; no input
                            // from the form is used.
                            val = "00000000";
                            break;
                        case 7:
                            //键盘密钥16	——电表维护
                            if (!cbPW16.Checked)
                                continue;
                            if (tbPwd16.Text.Length != 8)
                            {
                                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, cbPW16.Text + ":" + lang.GetLanguage("Need8Password") + "\r\n");
                                continue;
                            }
                            cmdid = 512009;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbPW16.Text + "......");
                            val = format.AscToStrHex(tbPwd16.Text);
                            break;
                        case 8:
                            //键盘密钥19——电表维护
                            if (!cbPW19.Checked)
                                continue;
                            if (tbPwd19.Text.Length != 8)
                            {
                                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, cbPW19.Text + ":" + lang.GetLanguage("Need8Password") + "\r\n");
                                continue;
                            }
                            cmdid = 512010;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbPW19.Text + "......");
                            val = format.AscToStrHex(tbPwd19.Text);
                            break;
                    }
                    strSQL = "Select * From Command_DLMS Where CmdID={0}";
                    strSQL = string.Format(strSQL, cmdid);
                    DataTable dt = database.GetTable(strSQL);
                    if (dt.Rows.Count == 0)
                        continue;
                    // The row's DataType drives the final packing, and its Write_YN column is
                    // passed as WriteOrAction for this command.
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    string myObis = dt.Rows[0]["Obis"].ToString();
                    myObis = format.OBISToString(myObis);
                    cmd17 = dt.Rows[0]["ClassID"].ToString() + myObis + dt.Rows[0]["Attribute"].ToString();
                    proc.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    proc.MeterCmd = cmd17;
                    proc.WriteData = format.PackDlmsFormatData(val, dataType);

                    // A failed write is logged and the loop goes on to the next index without
                    // retrying.
                    bool flag = proc.Write();
                    if (!flag)
                    {
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proc.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // After the loop, the operator name from sys.cfg is written to a fixed object on
                // every run that got past the handshake and was not stopped, whatever boxes were
                // ticked.
                string operString = sysIni.ReadStrValue("Config", "Operator", "");
                proc.WriteOrAction = 1;
                proc.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                proc.WriteData = format.PackDlmsFormatData(format.AscToStrHex(operString), 9);
                bool retFlag = proc.Write();
            }
            finally
            {
                proc.ResetMeter();
                proc.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// ckAll is itself a visible CheckBox in gbMeterPara; setting it to its own state changes
        /// nothing, so the loop does not retrigger this handler.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control cl in gbMeterPara.Controls)
            {
                CheckBox ck = cl as CheckBox;
                if (ck != null && ck.Visible == true)
                    ck.Checked = ckAll.Checked;
            }
            // cbCalibration sits inside gbCalibration rather than directly in gbMeterPara, so the
            // loop above does not reach it.
            if (gbCalibration.Visible == true)
                cbCalibration.Checked = ckAll.Checked;
            if (cbNuetral.Visible == true)
                cbNuetral.Checked = ckAll.Checked;
        }
        /// <summary>
        /// Turns a hex string into 50 characters, or 25 byte pairs, and reverses the pair order.
        /// With a "-" present, the first character is dropped and "01" is prepended to the rest
        /// padded to 48. For example, "-1A" becomes "01" followed by 46 zeros and "1A", which
        /// reverses to "1A", 46 zeros and "01". Characters past the 50th are ignored.
        /// </summary>
        private string GetMyBytesString(string hexString)
        {
            byte[] myBytes = new byte[25];
            if (hexString.IndexOf("-") != -1)
            {
                hexString = "01" + (hexString.Substring(1)).PadLeft(48, '0');
            }
            else
            {
                hexString = hexString.PadLeft(50, '0');
            }
            string rstStr = "";
            for (int i = 0; i < 25; i++)
            {
                rstStr = hexString.Substring(i * 2, 2) + rstStr;
            }
            return rstStr;
        }
    }
}
