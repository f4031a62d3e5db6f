/*
 * A user control for a meter's CT and PT ratios. It reads the four values from the meter over
 * DLMS, writes them back, or exports them to a configuration file. Read and write each load serial
 * and address settings from sys.cfg, shake hands, and look up command 500071 in the Command_DLMS
 * table to build the meter command. Each pass then releases the meter and port in a finally block.
 * Export builds the same command and packed data without connecting and saves them as text lines.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Protocol;

namespace PRIRALIO.ThreePhaseBasic
{
    public partial class CTPT : UserControl
    {
        #region 变量及类
        /// <summary>
        /// The owning form, always a Main_ThreePhaseBasic. It is cast back to that type each time a
        /// line is written to its log.
        /// </summary>
        Form main;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// The read, write and export loops return early when this is true. Read and write clear it
        /// before they connect; export does not.
        /// </summary>
        bool stop = false;
        //为了方便管理数据库，只用此工具类，用于产生dataset对象

        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        #endregion

        /// <summary>
        /// canread and canwrite set the starting Enabled state of the read and write buttons. Each
        /// click handler sets its own button back to enabled in its finally block.
        /// </summary>
        public CTPT(Main_ThreePhaseBasic m, bool canread, bool canwrite)
        {
            InitializeComponent();

            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        #region 本地函数
        //获取本地语言
        private void GetLocalLanguage()
        {
            // Replaces the designer texts with localized strings. ckCTPT.Text is also used as the
            // item name in log lines, so the log shows the localized label.
            this.Text = lang.GetLanguage("CTPT");

            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            ckCTPT.Text=lang.GetLanguage("CTPT");
            lbCT.Text=lang.GetLanguage("CT");
            lbPT.Text=lang.GetLanguage("PT");
        }

        #endregion

        #region 用户时间响应函数
        //读参数
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ReadIni = new IniFiles.IniFiles();
            // Settings come from sys.cfg in the application folder, with a default for each
            // missing key. A value that is not numeric throws from Convert before the try block,
            // so no port has been opened yet.
            ReadIni.IniFileName = Application.StartupPath + "\\sys.cfg";

            string strCom = ReadIni.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(ReadIni.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleeppingTime = Convert.ToInt32(ReadIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaittingTime = Convert.ToInt32(ReadIni.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNums = Convert.ToUInt32(ReadIni.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            // Each click creates a new protocol object, so no session state carries over between
            // operations.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ReadIni.ReadStrValue("COM", "RS485", "False"));
            string meterno = ReadIni.ReadStrValue("Config", "MeterNo", "");
            string pri_addr = ReadIni.ReadStrValue("Config", "PriAddr", "17");
            string meter_addr = ReadIni.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ReadIni.ReadStrValue("Config", "Password", "");

            protocol.SetCom(strCom, iBaudRate);
            // Addresses are left-padded to two characters, for example "5" becomes "05" and an
            // empty address becomes "00".
            protocol.SetPara(pri_addr.PadLeft(2, '0'), meter_addr.PadLeft(2, '0'), meterno);
            protocol.Password = pwd;
            protocol.EK = null;
            protocol.SleeppingTime = iSleeppingTime;
            protocol.WaittingTime = iWaittingTime;

            string outkey = "";

            FormatData format = new FormatData();
            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, outkey names a language key for the dialog text. The return still
                // goes through finally, which resets the meter and closes the port.
                if (!protocol.ShakingHand(ref outkey))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");

                    dlg.ErrorDlg(lang.GetLanguage(outkey));
                    return;
                }
                else
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string Obis = string.Empty;
                string MeterCmd = string.Empty;

                // There is a single command index. When the checkbox is clear, the loop continues
                // without reading, but the handshake has already been done.
                for (int k = 0; k < 1; k++)//总命令条数
                {
                    Application.DoEvents();
                    if (stop) return;

                    int iCmdID = 0;

                    switch (k)
                    {
                        case 0:

                            // Only a checked box selects command 500071. With iCmdID left at 0,
                            // the query below would find no matching row.
                            if (ckCTPT.Checked)
                            {
                                iCmdID = 500071;
                                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckCTPT.Text + "......");
                            }
                            else
                                continue;

                            break;
                        default:
                            break;
                    }

                    Obis = "Select * From Command_DLMS Where CmdID={0}";
                    Obis = String.Format(Obis, iCmdID);
                    DataTable dataTable = database.GetTable(Obis);
                    // With no matching row, nothing is read and nothing is logged for this item.
                    if (dataTable.Rows.Count == 0) continue;

                    string sDataUnit = "";
                    int scaler = 0;
                    Obis = dataTable.Rows[0]["Obis"].ToString();
                    int cmdid = Convert.ToInt32(dataTable.Rows[0]["CmdID"].ToString());

                    Obis = format.OBISToString(Obis);
                    // The meter command is the ClassID text, then the OBIS code converted by
                    // OBISToString, then the Attribute text, joined with no separators.
                    MeterCmd = dataTable.Rows[0]["ClassID"].ToString() + Obis + dataTable.Rows[0]["Attribute"].ToString();
                    scaler = Convert.ToInt16(dataTable.Rows[0]["scaler"].ToString());
                    sDataUnit = dataTable.Rows[0]["DataUnits"].ToString();

                    string sClassID = dataTable.Rows[0]["ClassID"].ToString();

                    // In DLMS, attribute 2 of a Register (class 3) or Extended Register (class 4)
                    // is the value, and attribute 3 is its scaler_unit. That attribute is read
                    // first, and the parsed reply is split into scaler (field 0) and unit code
                    // (field 1). If this read fails, the value read is skipped as well.
                    if ((sClassID == "0003" || sClassID == "0004") && dataTable.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string accessCmd = dataTable.Rows[0]["ClassID"].ToString() + Obis + "0300";

                        protocol.MeterCmd = accessCmd;
                        Obis = protocol.Read();
                        if (Obis == "" || Obis == null)
                        {
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");

                            continue;
                        }

                        Obis = format.GetDetailData_DLMS(Obis);
                        string[] Seg = Obis.Split(',');
                        scaler = Convert.ToInt16(Seg[0]);
                        sDataUnit = format.GetDlmsUnit(Convert.ToByte(Seg[1]));
                    }

                    protocol.MeterCmd = MeterCmd;

                    // Read returns the reply as text. An empty or null reply counts as failure and
                    // is logged with the protocol's error text.
                    Obis = protocol.Read();
                    if (Obis == "" || Obis == null)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");

                        continue;
                    }
                    else
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    string data;

                    switch (k)
                    {
                        case 0:

                            // The reply is hex text. The first 4 characters are skipped, then four
                            // fields follow: CT primary (8 chars), CT secondary in tenths (4), PT
                            // primary (8) and PT secondary in tenths (4). A raw zero is shown as
                            // 1. A value outside a control's Minimum or Maximum, or a short reply,
                            // is reported as a failure.
                            try
                            {
                                data = Obis.Substring(4);
                                // Worked example: if data starts "000003E8000A", CT primary is
                                // 0x3E8 = 1000 and CT secondary is 0x0A = 10, shown as 1.0.
                                numCT1.Value = Convert.ToInt32(data.Substring(0, 8), 16) == 0 ? 1 : Convert.ToInt32(data.Substring(0, 8), 16);
                                numCT2.Value = Convert.ToInt32(data.Substring(8, 4), 16) / (decimal)10 == 0 ? 1 : Convert.ToInt32(data.Substring(8, 4), 16) / (decimal)10;

                                numPT1.Value = Convert.ToInt32(data.Substring(12, 8), 16) == 0 ? 1 : Convert.ToInt32(data.Substring(12, 8), 16);
                                numPT2.Value = Convert.ToInt32(data.Substring(20, 4), 16) / (decimal)10 == 0 ? 1 : Convert.ToInt32(data.Substring(20, 4), 16) / (decimal)10;
                            }
                            catch (ArgumentOutOfRangeException ex)
                            {
                                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")\r");
                                dlg.ErrorDlg(lang.GetLanguage("Failure") + "(" + ex.Message + ")");
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            finally
            {
                // This runs on every exit from the try block, including the handshake failure, the
                // stop return and exceptions other than the one caught above.
                protocol.ResetMeter();
                protocol.CloseCom();


                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        //写参数
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The checks run before any connection is made. The PT ratio must not exceed 10000,
            // and a zero PT secondary is rejected first, so the division never sees zero. For
            // example, 10000 over 0.5 gives 20000 and is refused. numCT2 has a Minimum of 1, so
            // the CT division has a non-zero divisor.
            if (numPT2.Value == 0 || numPT1.Value / numPT2.Value > 10000)
            {
                dlg.ErrorDlg(lang.GetLanguage("PTValueToMuch"));
                return;
            }

            // For example, a CT primary of 2000 over a secondary of 0.5 is 4000, which is over the
            // 2000 limit and is refused.
            if (numCT1.Value / numCT2.Value > 2000)
            {
                dlg.ErrorDlg(lang.GetLanguage("CTValueToMuch"));
                return;
            }

            IniFiles.IniFiles ReadIni = new IniFiles.IniFiles();
            ReadIni.IniFileName = Application.StartupPath + "\\sys.cfg";

            string strCom = ReadIni.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(ReadIni.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleeppingTime = Convert.ToInt32(ReadIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaittingTime = Convert.ToInt32(ReadIni.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNums = Convert.ToUInt32(ReadIni.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ReadIni.ReadStrValue("COM", "RS485", "False"));
            string meterno = ReadIni.ReadStrValue("Config", "MeterNo", "");
            string pri_addr = ReadIni.ReadStrValue("Config", "PriAddr", "17");
            string meter_addr = ReadIni.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ReadIni.ReadStrValue("Config", "Password", "");

            protocol.SetCom(strCom, iBaudRate);
            protocol.SetPara(pri_addr.PadLeft(2, '0'), meter_addr.PadLeft(2, '0'), meterno);
            protocol.Password = pwd;
            protocol.EK = null;
            protocol.SleeppingTime = iSleeppingTime;
            protocol.WaittingTime = iWaittingTime;

            string outkey = "";

            FormatData format = new FormatData();
            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref outkey))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");

                    dlg.ErrorDlg(lang.GetLanguage(outkey));
                    return;
                }
                else
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string Obis = string.Empty;
                string MeterCmd=string.Empty;
                string Data = string.Empty;

                for (int k = 0; k < 1; k++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    int iCmdID = 0;

                    switch (k)
                    {
                        case 0:

                            if (ckCTPT.Checked)
                            {
                                iCmdID = 500071;
                                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckCTPT.Text + "......");
                                // The payload uses the same layout the read handler parses: 8 hex
                                // digits for CT primary, 4 for CT secondary times ten, 8 for PT
                                // primary and 4 for PT secondary times ten. For example, CT
                                // 1000/5.0 and PT 58/100.0 give "000003E8" "0032" "0000003A"
                                // "03E8". Both secondaries have one decimal place, so multiplying
                                // by ten gives a whole number.
                                Data = ((int)numCT1.Value).ToString("X8") + ((int)(numCT2.Value * 10)).ToString("X4") + ((int)numPT1.Value).ToString("X8") + ((int)(numPT2.Value*10)).ToString("X4");
                            }
                            else
                                continue;

                            break;
                        default:
                            break;
                    }

                    Obis = "Select * From Command_DLMS Where CmdID={0}";
                    Obis = String.Format(Obis, iCmdID);
                    DataTable dataTable = database.GetTable(Obis);
                    // The DataType column tells PackDlmsFormatData how to wrap the hex payload.
                    if (dataTable.Rows.Count == 0) continue;

                    int ItemDataType = Convert.ToInt16(dataTable.Rows[0]["DataType"].ToString());
                    Obis = dataTable.Rows[0]["Obis"].ToString();

                    Obis = format.OBISToString(Obis);
                    MeterCmd = dataTable.Rows[0]["ClassID"].ToString() + Obis + dataTable.Rows[0]["Attribute"].ToString();
                    
                    // The Write_YN column decides WriteOrAction for this command. The operator
                    // write below sets it to 1 itself.
                    protocol.WriteOrAction = (int)Convert.ToInt16(dataTable.Rows[0]["Write_YN"].ToString());

                    protocol.MeterCmd = MeterCmd;
                    protocol.WriteData = format.PackDlmsFormatData(Data, ItemDataType);

                    bool result = protocol.Write();
                    if (!result)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");

                        // A failed write is logged and the loop moves on. It does not stop the
                        // operator write that follows.
                        continue;
                    }

                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                // After the loop, the operator name from sys.cfg is written to OBIS
                // 0.0.96.1.3.255, class 1, attribute 2. The name's ASCII is turned into hex and
                // packed as data type 9, which is octet-string in DLMS. This happens even when the
                // box was clear or the CT/PT write failed.
                string sOperator = ReadIni.ReadStrValue("Config", "Operator", "");
                protocol.WriteOrAction = 1;
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(sOperator), 9);
                bool bWriteResult = protocol.Write();
            }
            finally
            {
                // Always resets the meter and closes the port, whether the method returned early,
                // finished or threw.
                protocol.ResetMeter();
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        //窗体成载入时发生
        private void CTPT_Load(object sender, EventArgs e)
        {
            // Runs once when the control loads, so the localized texts replace the designer
            // defaults before the user acts.
            GetLocalLanguage();
        }
        //导出
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // These are the same ratio limits as in the write handler, so an exported file holds
            // only values that the write handler would also accept.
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

                ArrayList AL = new ArrayList();
                string Obis = string.Empty;
                string MeterCmd = string.Empty;
                string Data = string.Empty;

                // The first line is a header made of "#" and the localized title. Each command
                // then adds a line of the form "#*" + meter command + "*" + packed data.
                AL.Add("#" + this.Text);

                for (int k = 0; k < 1; k++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    int iCmdID = 0;

                    switch (k)
                    {
                        case 0:

                            if (ckCTPT.Checked)
                            {
                                iCmdID = 500071;
                                // This builds the same 24-hex-digit payload as the write handler.
                                // Here it is packed in place and written to the file rather than
                                // sent to the meter.
                                Data = ((int)numCT1.Value).ToString("X8") + ((int)(numCT2.Value * 10)).ToString("X4") + ((int)numPT1.Value).ToString("X8") + ((int)(numPT2.Value * 10)).ToString("X4");
                            }
                            else
                                continue;

                            break;
                        default:
                            break;
                    }

                    Obis = "Select * From Command_DLMS Where CmdID={0}";
                    Obis = String.Format(Obis, iCmdID);
                    DataTable dataTable = database.GetTable(Obis);
                    if (dataTable.Rows.Count == 0) continue;

                    int ItemDataType = Convert.ToInt16(dataTable.Rows[0]["DataType"].ToString());
                    Obis = dataTable.Rows[0]["Obis"].ToString();

                    Obis = format.OBISToString(Obis);
                    MeterCmd = dataTable.Rows[0]["ClassID"].ToString() + Obis + dataTable.Rows[0]["Attribute"].ToString();
                    Data = format.PackDlmsFormatData(Data, ItemDataType);

                    AL.Add("#*" + MeterCmd + "*" + Data);
                }

                CfgFile _file = new CfgFile();
                // Nothing is saved if an exception leaves the try block, or if the loop returns
                // early because stop is set; only the cursor is restored.
                _file.Save(AL);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion
    }
}
