/*
 * Lets a user read, program and export a meter's CT and PT ratios over a DLMS serial link. Read
 * and Write each load port and address settings from sys.cfg, build a Protocol session and
 * handshake. They then look up command 500071 in the Command_DLMS table to form a class + OBIS +
 * attribute command, and read the reply into the four numeric boxes or write the boxes' values
 * out. A finally block then resets the meter and closes the port. Export never opens the port; it
 * packs the same command and data into lines saved through CfgFile. The CT/PT checkbox decides
 * whether the CT/PT command is used in all three actions.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;
namespace PRIRALIO.QuaviLin
{
    public partial class CTPT : UserControl
    {
        /// <summary>
        /// Held as Form, but every log call casts it to Main_QuaviLin.
        /// </summary>
        private Form main;
        /// <summary>
        /// Supplies the localized texts for captions, log lines and error dialogs by key.
        /// </summary>
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Reset to false at the start of each action and checked once per loop pass, where a true
        /// value makes the handler return early.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Source of the Command_DLMS rows that give the class ID, OBIS code, attribute, data type
        /// and write mode for a command ID.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Only the read and write buttons are gated by these rights; Export stays enabled. The
        /// owner must be a Main_QuaviLin, because logging casts main to that type.
        /// </summary>
        public CTPT(Main_QuaviLin m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Run from the Load handler, it replaces the designer captions. The log lines print
        /// ckCTPT.Text, so they show the localized name.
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

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //读取参数
            IniFiles.IniFiles sysIni = new IniFiles.IniFiles();
            // Settings come from sys.cfg in the startup folder, and the third argument is the
            // value used when a key is absent. A non-numeric baud rate or timing value makes
            // Convert throw here, before the try block has changed the cursor or button.
            sysIni.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = sysIni.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(sysIni.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(sysIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(sysIni.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNums = Convert.ToUInt32(sysIni.ReadStrValue("Config", "LoopNums", "1")); //循环次数
            stop = false;
            //初始化通讯参数
            Protocol.Protocol proto = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // RS485 must read as "True" or "False" in any letter case, or Convert.ToBoolean
            // throws.
            proto.RS485 = Convert.ToBoolean(sysIni.ReadStrValue("COM", "RS485", "False"));
            string meterno = sysIni.ReadStrValue("Config", "MeterNo", "");
            string priaddr = sysIni.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = sysIni.ReadStrValue("Config", "MeterAddr", "");
            string password = sysIni.ReadStrValue("Config", "Password", "");
            proto.SetCom(com, baudrate);
            // Both addresses are left-padded to two characters, so "1" becomes "01" and an empty
            // MeterAddr becomes "00".
            proto.SetPara(priaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
            proto.Password = password;
            proto.EK = null;
            proto.SleeppingTime = sleep;
            proto.WaittingTime = wait;
            string info = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabled for the whole exchange so a second click cannot start another session;
                // the finally block turns it back on.
                btnReadMeter.Enabled = false;
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the handshake text in info is used as a language key for the dialog.
                // The return still runs the finally block, so the port is closed.
                if (proto.ShakingHand(ref info) == false)
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proto.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(info));
                    return;
                }
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strSql = string.Empty;
                string MeterCmd = string.Empty;
                string readstr = string.Empty;
                // In unsigned arithmetic, iLoopNums - (iLoopNums - 1) is 1 for every value, 0
                // included, because 0 - 4294967295 wraps to 1. The body therefore runs once, with
                // i = 0.
                for (int i = 0; i < iLoopNums - (iLoopNums - 1); i++)
                {
                    // Lets the form repaint and process input between meter exchanges.
                    Application.DoEvents();
                    if (stop) return;
                    uint iCmdID = 0;
                    switch (i)
                    {
                        case 0:
                            //CT/PT
                            if (!ckCTPT.Checked) continue;
                            iCmdID = 500071;
                            ((Main_QuaviLin)(main)).WriteLogInRichedit(Color.Black, ckCTPT.Text + "......");
                            break;
                    }
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, iCmdID);
                    DataTable dt = database.GetTable(strSql);
                    // A missing command row skips the meter read without any log line.
                    if (dt.Rows.Count == 0) continue;
                    string unit = "";
                    int scaler = 0;
                    string strObis = dt.Rows[0]["Obis"].ToString();
                    int cmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    strObis = format.OBISToString(strObis);
                    // The meter command is the class ID, the converted OBIS text and the attribute
                    // joined into one string. The 0300 variant below swaps only the attribute.
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + strObis + dt.Rows[0]["Attribute"].ToString();
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    unit = dt.Rows[0]["DataUnits"].ToString();
                    string classID = dt.Rows[0]["ClassID"].ToString();
                    // For rows with class 0003 or 0004 and attribute 0200, attribute 0300 is read
                    // first. Its reply is split on commas into a scaler and a unit code, and these
                    // replace the database values.
                    if ((classID == "0003" || classID == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string cmd = dt.Rows[0]["ClassID"].ToString() + strObis + "0300";
                        proto.MeterCmd = cmd;
                        strSql = proto.Read();
                        // A failed read logs the error and moves on without a dialog. Nothing in
                        // the boxes changes.
                        if (strSql == "" || strSql == null)
                        {
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proto.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        strSql = format.GetDetailData_DLMS(strSql);
                        string[] data = strSql.Split(new char[] { ',' });
                        scaler = Convert.ToInt16(data[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(data[1]));
                    }
                    proto.MeterCmd = MeterCmd;
                    // strSql is reused here to hold the hex reply that the parsing below slices.
                    strSql = proto.Read();
                    if (strSql == "" || strSql == null)
                    {
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proto.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    switch (i)
                    {
                        case 0:
                            // The reply starts with 4 hex characters that are skipped. The rest
                            // holds CT primary (8 hex), CT secondary in tenths (4 hex), PT primary
                            // (8 hex) and PT secondary in tenths (4 hex). For example,
                            // "0000012C0032" gives 300 : 5.0.
                            // A raw zero is shown as 1. Assigning NumericUpDown.Value outside
                            // Minimum..Maximum throws, so a CT primary above 2000 or a short
                            // reply is reported as a failure, and the finally block still closes
                            // the port.
                            try
                            {
                                readstr = strSql.Substring(4);
                                numCT1.Value = Convert.ToInt32(readstr.Substring(0, 8), 16) == 0 ? 1 : Convert.ToInt32(readstr.Substring(0, 8), 16);
                                // The test divides by 10.0 only to check for zero; the shown value
                                // is raw / 10 in decimal, so raw 0x0032 = 50 gives 5.0.
                                numCT2.Value = Convert.ToInt32(readstr.Substring(8, 4), 16) / 10.0 == 0 ? 1 : (decimal)Convert.ToInt32(readstr.Substring(8, 4), 16) / 10;
                                numPT1.Value = Convert.ToInt32(readstr.Substring(12, 8), 16) == 0 ? 1 : Convert.ToInt32(readstr.Substring(12, 8), 16);
                                numPT2.Value = Convert.ToInt32(readstr.Substring(20, 4), 16) / 10.0 == 0 ? 1 : (decimal)Convert.ToInt32(readstr.Substring(20, 4), 16) / 10;
                            }
                            catch (ArgumentOutOfRangeException ex)
                            {
                                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")\r");
                                dlg.ErrorDlg(lang.GetLanguage("Failure") + "(" + ex.Message + ")");
                            }
                            break;
                    }
                }
            }
            finally
            {
                // The reset is sent before the port is closed, on every path out of the try,
                // including the handshake-failure return.
                proto.ResetMeter();
                proto.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // numPT2 has no minimum set, so it can be 0, and the zero test comes first to avoid a
            // decimal division by zero. PT1 1000000 over PT2 58 gives about 17241, which is
            // rejected. numCT2 has a minimum of 1, so the CT ratio needs no zero test; 2000 / 1
            // passes, and 2000 / 0.9 ≈ 2222 is rejected.
            if (numPT2.Value == 0 || numPT1.Value / numPT2.Value > 10000)
            {
                dlg.ErrorDlg(lang.GetLanguage("PTValueToMuch"));
                return;
            }
            if (numCT1.Value / numCT2.Value > 2000)
            {
                dlg.ErrorDlg(lang.GetLanguage("CTValueToMuch"));
                return;
            }
            //读取参数
            IniFiles.IniFiles sysIni = new IniFiles.IniFiles();
            sysIni.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = sysIni.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(sysIni.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(sysIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(sysIni.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNums = Convert.ToUInt32(sysIni.ReadStrValue("Config", "LoopNums", "1")); //循环次数
            stop = false;
            //初始化通讯参数
            Protocol.Protocol proto = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // The serial and address setup repeats the read handler, so any change to one should
            // be mirrored in the other.
            proto.RS485 = Convert.ToBoolean(sysIni.ReadStrValue("COM", "RS485", "False"));
            string meterno = sysIni.ReadStrValue("Config", "MeterNo", "");
            string priaddr = sysIni.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = sysIni.ReadStrValue("Config", "MeterAddr", "");
            string password = sysIni.ReadStrValue("Config", "Password", "");
            proto.SetCom(com, baudrate);
            proto.SetPara(priaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
            proto.Password = password;
            proto.EK = null;
            proto.SleeppingTime = sleep;
            proto.WaittingTime = wait;
            string info = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (proto.ShakingHand(ref info) == false)
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proto.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(info));
                    return;
                }
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strSql = string.Empty;
                string strCmd = string.Empty;
                string writestr = string.Empty;
                string userID_operator;
                bool success;
                for (int i = 0; i < iLoopNums - (iLoopNums - 1); i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    uint iCmdID = 0;
                    switch (i)
                    {
                        case 0:
                            //CT/PT
                            if (!ckCTPT.Checked) continue;
                            iCmdID = 500071;
                            ((Main_QuaviLin)(main)).WriteLogInRichedit(Color.Black, ckCTPT.Text + "......");
                            // Packs the four values as 24 hex characters. For example, CT 300 :
                            // 5.0 and PT 100 : 57.7 give 0000012C + 0032 + 00000064 + 0241. The
                            // secondaries are scaled by 10, and the int casts truncate toward
                            // zero. The boxes allow one decimal for secondaries and none for
                            // primaries, so no digits are lost.
                            writestr = ((int)numCT1.Value).ToString("X8") + ((int)(numCT2.Value * 10)).ToString("X4") + ((int)numPT1.Value).ToString("X8") + ((int)(numPT2.Value * 10)).ToString("X4");
                            break;
                    }
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, iCmdID);
                    DataTable dt = database.GetTable(strSql);
                    // A missing command row skips the write without any log line.
                    if (dt.Rows.Count == 0) continue;
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    string strObis = dt.Rows[0]["Obis"].ToString();
                    strObis = format.OBISToString(strObis);
                    strCmd = dt.Rows[0]["ClassID"].ToString() + strObis + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN from the row is handed to the protocol as the write-or-action mode
                    // for this command.
                    proto.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    proto.MeterCmd = strCmd;
                    // The row's DataType tells PackDlmsFormatData how to wrap the hex string.
                    proto.WriteData = format.PackDlmsFormatData(writestr, dataType);
                    success = proto.Write();
                    if (!success)
                    {
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proto.ReturnErrorInfo + ")\r");
                        // A failed write is logged and the loop moves on; no dialog is shown.
                        continue;
                    }
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                // After the loop, the operator name from sys.cfg is written as ASCII hex to object
                // 0.0.96.1.3.255, attribute 2, with DLMS type 9 (octet-string). This happens
                // whether or not the CT/PT write ran or succeeded. An early return on the stop
                // flag skips it.
                userID_operator = sysIni.ReadStrValue("Config", "Operator", "");
                proto.WriteOrAction = 1;
                proto.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                proto.WriteData = format.PackDlmsFormatData(format.AscToStrHex(userID_operator), 9);
                success = proto.Write();
            }
            finally
            {
                // Runs on every exit, including the handshake-failure return and an exception from
                // Write.
                proto.ResetMeter();
                proto.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        private void CTPT_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Needs no meter connection. The same ratio limits as Write are enforced before anything
        /// is saved.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            stop = false;
            if (numPT2.Value == 0 || numPT1.Value / numPT2.Value > 10000)
            {
                dlg.ErrorDlg(lang.GetLanguage("PTValueToMuch"));
                return;
            }
            if (numCT1.Value / numCT2.Value > 2000)
            {
                dlg.ErrorDlg(lang.GetLanguage("CTValueToMuch"));
                return;
            }
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList listRecord = new ArrayList();
                string strSql = string.Empty;
                string strCmd = string.Empty;
                string writestr = string.Empty;
                // The first record is a header made of "#" and the localized control title.
                listRecord.Add("#" + this.Text);
                // The loop has a fixed count of one, unlike Read and Write, which take their bound
                // from LoopNums.
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    uint iCmdID = 0;
                    switch (i)
                    {
                        case 0:
                            //CT/PT
                            if (!ckCTPT.Checked) continue;
                            iCmdID = 500071;
                            writestr = ((int)numCT1.Value).ToString("X8") + ((int)(numCT2.Value * 10)).ToString("X4") + ((int)numPT1.Value).ToString("X8") + ((int)(numPT2.Value * 10)).ToString("X4");
                            break;
                    }
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, iCmdID);
                    DataTable dt = database.GetTable(strSql);
                    // A missing command row leaves only the header in the list.
                    if (dt.Rows.Count == 0) continue;
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    string strObis = dt.Rows[0]["Obis"].ToString();
                    strObis = format.OBISToString(strObis);
                    strCmd = dt.Rows[0]["ClassID"].ToString() + strObis + dt.Rows[0]["Attribute"].ToString();
                    // Each command record has the form "#*" + class/OBIS/attribute + "*" + packed
                    // data, which is the same payload Write would send.
                    writestr = format.PackDlmsFormatData(writestr, dataType);
                    listRecord.Add("#*" + strCmd + "*" + writestr);
                }
                CfgFile cfg = new CfgFile();
                // The collected lines are handed to CfgFile.Save. The finally block then only
                // restores the cursor, since no port was opened.
                cfg.Save(listRecord);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
