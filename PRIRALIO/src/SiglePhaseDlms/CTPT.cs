/*
 * Reads, writes and exports a meter's CT and PT ratios over DLMS. The read and write handlers load
 * link settings from sys.cfg, set up a Protocol object and handshake. They then look up command
 * 500071 in Command_DLMS to build the class + OBIS + attribute string before reading or writing.
 * Their finally blocks reset the meter, close the port and restore the cursor and button. Export
 * builds the same packed data from the form, with no serial link, and hands it to CfgFile. All
 * three act on the ratios only when ckCTPT is checked, and each resets the shared stop field, then
 * checks it once per loop pass.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PRIRALIO;
namespace PRIRALIO.SiglePhaseDlms
{
    public partial class CTPT : UserControl
    {
        /// <summary>
        /// Keeps the owning form in the designer's Form-typed main field; the handlers cast it back
        /// to Main_SiglePhaseDlms to write their log lines. canread and canwrite set the initial
        /// Enabled state of the read and write buttons.
        /// </summary>
        public CTPT(Main_SiglePhaseDlms m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// Replaces the designer's fixed texts with lookups from lang. ckCTPT.Text also becomes the
        /// log caption of each read or write step, so its translation shows in the log.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("CTPT");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            ckCTPT.Text = lang.GetLanguage("CTPT");
            lbCT.Text = lang.GetLanguage("CT");
            lbPT.Text = lang.GetLanguage("PT");
        }
        /// <summary>
        /// Reads the CT/PT setting from the meter and shows the four parts in the numeric controls.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Each value falls back to its default when sys.cfg lacks the key, for example port
            // COM1 at 1200 baud with a 1500 waiting time.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string Port = ini.ReadStrValue("COM", "COM", "COM1");
            int Baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint Loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol comp = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            comp.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            comp.SetCom(Port, Baud);
            // Both addresses are left-padded to two characters: "5" becomes "05" and an empty
            // MeterAddr becomes "00", while the default "17" is unchanged.
            comp.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            comp.Password = Password;
            comp.EK = null;
            comp.SleeppingTime = SleeppingTime;
            comp.WaittingTime = WaittingTime;

            string errCode = "";
            FormatData format = new FormatData();
            try
            {
                // The busy cursor and disabled button are undone in the finally block, so an early
                // return after a failed handshake still restores them.
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure errCode is itself used as the lookup key for the error
                // dialog text; the return still runs the finally block, which resets the meter and
                // closes the port.
                if (comp.ShakingHand(ref errCode) == false)
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + comp.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errCode));
                    return;
                }
                else ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strCMD = string.Empty;
                string MeterCmd = string.Empty;
                #region 抄CTPT 50007 1
                // The loop runs once, for j = 0; the switch on j picks the command ID and caption
                // for that pass.
                for (byte j = 0; j < 1; j++)
                {
                    // Lets the UI handle pending messages between steps.
                    Application.DoEvents();
                    if (stop) return;
                    uint iProgID = 0;
                    switch (j)
                    {
                        case 0:
                            // An unchecked box skips the pass, so nothing is read, though the
                            // handshake and the finally block still happen.
                            if (!ckCTPT.Checked) continue;
                            iProgID = 500071;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckCTPT.Text + "......");
                            break;
                    }
                    strCMD = @"Select * From Command_DLMS Where CmdID={0}";
                    strCMD = string.Format(strCMD, iProgID);
                    DataTable dtRmeter = database.GetTable(strCMD);
                    // A command ID with no row in Command_DLMS is skipped silently.
                    if (dtRmeter.Rows.Count == 0) continue;//没有定义该命令

                    string strValue = "";
                    int iscaler = 0;
                    strCMD = dtRmeter.Rows[0]["Obis"].ToString();
                    int meterCmdID = Convert.ToInt32(dtRmeter.Rows[0]["CmdID"].ToString());
                    strCMD = format.OBISToString(strCMD);
                    // The command string is the ClassID, the converted OBIS and the Attribute
                    // joined, for example "0003" + OBIS + "0200".
                    MeterCmd = dtRmeter.Rows[0]["ClassID"].ToString() + strCMD + dtRmeter.Rows[0]["Attribute"].ToString(); //类01 obis 属性02
                    iscaler = Convert.ToInt16(dtRmeter.Rows[0]["scaler"].ToString());//外部比例因子
                    strValue = dtRmeter.Rows[0]["DataUnits"].ToString();
                    string classid = dtRmeter.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 objects read at attribute 0200, attribute 0300 is
                    // read first. Its detail data, split on commas, gives the scaler in the first
                    // part and a unit code in the second, and these replace the table's scaler and
                    // DataUnits.
                    if (classid == "0003" || classid == "0004")   //外部比例因子
                    {
                        if (dtRmeter.Rows[0]["Attribute"].ToString() == "0200")
                        {
                            string Cmd = dtRmeter.Rows[0]["ClassID"].ToString() + strCMD + "0300";
                            comp.MeterCmd = Cmd;
                            strCMD = comp.Read();
                            // An empty or null reply counts as failure; the item is logged red and
                            // skipped, with no dialog.
                            if (strCMD == "" || strCMD == null)
                            {
                                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + comp.ReturnErrorInfo + ")\r");
                                continue;
                            }
                            else
                            {
                                strCMD = format.GetDetailData_DLMS(strCMD);
                                string[] Exponent = strCMD.Split(',');
                                iscaler = Convert.ToInt16(Exponent[0]);
                                strValue = format.GetDlmsUnit(Convert.ToByte(Exponent[1]));
                            }
                        }
                    }
                    comp.MeterCmd = MeterCmd;
                    // The main read reuses comp, so MeterCmd must be set back to the attribute
                    // command after the scaler read.
                    strCMD = comp.Read();
                    if (strCMD == "" || strCMD == null)
                    {
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + comp.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    switch (j)
                    {
                        case 0:
                            {
                                // The reply is hex text. The first four characters are skipped,
                                // then CT primary (8 digits), CT secondary (4 digits, tenths), PT
                                // primary (8 digits) and PT secondary (4 digits, tenths). For
                                // example, "000003E8" gives 1000 and "0032" gives 5.0. A zero
                                // field becomes 1, because numCT1 and numCT2 have a minimum of 1.
                                // A value outside a control's range, for example a CT primary
                                // above 2000, or a short reply is reported as a failure.
                                try
                                {
                                    string ct = strCMD.Substring(4); ;
                                    numCT1.Value = Convert.ToInt32(ct.Substring(0, 8), 16) == 0 ? 1 : Convert.ToInt32(ct.Substring(0, 8), 16);
                                    numCT2.Value = (decimal)(Convert.ToInt32(ct.Substring(8, 4), 16) / 10.0) == 0 ? 1 : Convert.ToInt32(ct.Substring(8, 4), 16) / 10m;
                                    numPT1.Value = Convert.ToInt32(ct.Substring(12, 8), 16) == 0 ? 1 : Convert.ToInt32(ct.Substring(12, 8), 16);
                                    numPT2.Value = (decimal)(Convert.ToInt32(ct.Substring(20, 4), 16) / 10.0) == 0 ? 1 : Convert.ToInt32(ct.Substring(20, 4), 16) / 10m;
                                }
                                catch (ArgumentOutOfRangeException ex)
                                {
                                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")\r");
                                    dlg.ErrorDlg(lang.GetLanguage("Failure") + "(" + ex.Message + ")");
                                }
                            }
                            break;
                    }
                }
                #endregion
            }
            finally
            {
                // Runs on every exit path, including the stop check and the handshake failure
                // return.
                comp.ResetMeter();
                comp.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Validates the form values, then writes the CT/PT setting and, after it, the operator
        /// code to the meter.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // A zero PT secondary is rejected before it is used as a divisor. The PT ratio must
            // not exceed 10000; for example 100000 / 58 is about 1724 and passes.
            if (numPT2.Value == 0 || numPT1.Value / numPT2.Value > 10000) { dlg.ErrorDlg(lang.GetLanguage("PTValueToMuch")); return; }
            // The CT ratio must not exceed 2000; for example 2000 / 1 equals 2000 and passes,
            // because the test is strictly greater.
            if (numCT1.Value / numCT2.Value > 2000) { dlg.ErrorDlg(lang.GetLanguage("CTValueToMuch")); return; }
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string Port = ini.ReadStrValue("COM", "COM", "COM1");
            int Baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint Loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol comp = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            comp.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            comp.SetCom(Port, Baud);
            comp.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            comp.Password = Password;
            comp.EK = null;
            comp.SleeppingTime = SleeppingTime;
            comp.WaittingTime = WaittingTime;

            string errCode = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;

                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (comp.ShakingHand(ref errCode) == false)
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + comp.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errCode));
                    return;
                }
                else ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strCMD = string.Empty;
                string MeterCmd = string.Empty;
                string WriteData = string.Empty;
                #region 编程CTPT 50007 1
                for (byte j = 0; j < 1; j++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    uint iProgID = 0;
                    switch (j)
                    {
                        case 0:
                            if (!ckCTPT.Checked) continue;
                            iProgID = 500071;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckCTPT.Text + "......");
                            // Packs 24 hex digits in the layout the read handler parses: CT
                            // primary in 8 digits, CT secondary times ten in 4, PT primary in 8
                            // and PT secondary times ten in 4. For example 1000, 5.0, 58 and 57.7
                            // give "000003E8", "0032", "0000003A" and "0241". The int casts
                            // truncate any fraction.
                            WriteData = ((int)numCT1.Value).ToString("X8") + ((int)(numCT2.Value * 10)).ToString("X4") + ((int)numPT1.Value).ToString("X8") + ((int)(numPT2.Value * 10)).ToString("X4");
                            break;
                    }
                    strCMD = @"Select * From Command_DLMS Where CmdID={0}";
                    strCMD = string.Format(strCMD, iProgID);
                    DataTable dtRmeter = database.GetTable(strCMD);
                    if (dtRmeter.Rows.Count == 0) continue;//没有定义该命令

                    // The row's DataType tells PackDlmsFormatData how to wrap the hex string.
                    int DataType = Convert.ToInt16(dtRmeter.Rows[0]["DataType"].ToString());
                    strCMD = dtRmeter.Rows[0]["Obis"].ToString();
                    strCMD = format.OBISToString(strCMD);
                    MeterCmd = dtRmeter.Rows[0]["ClassID"].ToString() + strCMD + dtRmeter.Rows[0]["Attribute"].ToString(); //类01 obis 属性02
                    // The row's Write_YN value selects write or action for comp.Write.
                    comp.WriteOrAction = Convert.ToInt16(dtRmeter.Rows[0]["Write_YN"].ToString());

                    comp.MeterCmd = MeterCmd;
                    comp.WriteData = format.PackDlmsFormatData(WriteData, DataType);
                    // A failed write is logged red and the loop moves on; no dialog is shown.
                    bool ret = comp.Write();
                    if (ret == false)
                    {
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + comp.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                #endregion
                // After the loop, the operator code from sys.cfg is written whenever the handshake
                // succeeded, even when ckCTPT is unchecked. It is written as ASCII converted to
                // hex to class 0001, OBIS 0.0.96.1.3.255, attribute 0200, packed with type 0x09,
                // the DLMS octet-string tag. A stop return inside the loop skips this step.
                string Operator = ini.ReadStrValue("Config", "Operator", "");//写操作者代码
                comp.WriteOrAction = 1;
                comp.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                comp.WriteData = format.PackDlmsFormatData(format.AscToStrHex(Operator), 0x09);
                bool _ret = comp.Write();
            }
            finally
            {
                comp.ResetMeter();
                comp.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Translation runs on Load, after InitializeComponent has created the controls.
        /// </summary>
        private void CTPT_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Builds the same command and packed data as the write handler, but adds them to a list
        /// for CfgFile instead of sending them.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            stop = false;
            // Uses the same PT and CT limits as the write handler, so an export never holds values
            // that a write would reject.
            if (numPT2.Value == 0 || numPT1.Value / numPT2.Value > 10000) { dlg.ErrorDlg(lang.GetLanguage("PTValueToMuch")); return; }
            if (numCT1.Value / numCT2.Value > 2000) { dlg.ErrorDlg(lang.GetLanguage("CTValueToMuch")); return; }
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ArrayList lstcfginfo = new ArrayList();
                string strCMD = string.Empty;
                string MeterCmd = string.Empty;
                string WriteData = string.Empty;
                // The first entry is "#" followed by the control's translated title.
                lstcfginfo.Add("#" + this.Text);
                #region 导出配置CTPT 50007 1
                for (byte j = 0; j < 1; j++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    uint iProgID = 0;
                    switch (j)
                    {
                        case 0:
                            if (!ckCTPT.Checked) continue;
                            iProgID = 500071;
                            // Uses the same 24-digit layout as the write handler.
                            WriteData = ((int)numCT1.Value).ToString("X8") + ((int)(numCT2.Value * 10)).ToString("X4") + ((int)numPT1.Value).ToString("X8") + ((int)(numPT2.Value * 10)).ToString("X4");
                            break;
                    }
                    strCMD = @"Select * From Command_DLMS Where CmdID={0}";
                    strCMD = string.Format(strCMD, iProgID);
                    DataTable dtRmeter = database.GetTable(strCMD);
                    if (dtRmeter.Rows.Count == 0) continue;//没有定义该命令

                    int DataType = Convert.ToInt16(dtRmeter.Rows[0]["DataType"].ToString());
                    strCMD = dtRmeter.Rows[0]["Obis"].ToString();
                    strCMD = format.OBISToString(strCMD);
                    MeterCmd = dtRmeter.Rows[0]["ClassID"].ToString() + strCMD + dtRmeter.Rows[0]["Attribute"].ToString(); //类01 obis 属性02
                    // WriteData is overwritten with its packed form, and each entry takes the form
                    // "#*" + command + "*" + packed data.
                    WriteData = format.PackDlmsFormatData(WriteData, DataType);
                    lstcfginfo.Add("#*" + MeterCmd + "*" + WriteData);
                }
                #endregion
                // The list is passed to Save even when the box is unchecked or the command row is
                // missing, in which case it holds only the title line.
                CfgFile cfg = new CfgFile();
                cfg.Save(lstcfginfo);
            }
            finally
            {
                // Only the cursor needs restoring here, since export opens no port and disables no
                // button.
                this.Cursor = Cursors.Default;
            }
        }
    }
}
