/*
 * A user control that reads, writes and exports one DLMS demand setting: the demand interval in
 * minutes and how many sliding sub-periods it holds. Read and write each load serial settings from
 * sys.cfg, build a DLMS Protocol object, handshake, then look up command 500070 in the
 * Command_DLMS table to form the class-ID + OBIS + attribute string for the meter. Export builds
 * the same string and packed data but saves them through CfgFile instead of opening a port. The
 * three combo-box handlers keep cmbSlide filled with divisors of the interval and keep
 * numSlipNumber equal to interval divided by slide length.
 */
using Main_ZENREVIK = PRIRALIO.ZENRATIX.Main_ZENRATIX;
using System;
using System.Windows.Forms;
using IniFiles;
using Protocol;
using System.Data;

namespace PRIRALIO.ZENREVIK
{
    public partial class MDPara : UserControl
    {
        /// <summary>
        /// Stored as a Form but always cast back to Main_ZENREVIK for logging; the constructor only
        /// accepts that type, so the casts hold.
        /// </summary>
        private Form main = null;

        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Reset to false at the start of read and write; each loop pass checks it after DoEvents
        /// and returns early when true.
        /// </summary>
        private bool stop = false;

        /// <summary>
        /// Source of the Command_DLMS rows that supply ClassID, Obis, Attribute, DataType, Write_YN
        /// and scaler for each command ID.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        #region 变量
        /// <summary>
        /// Each array lists the divisors of the interval in its name, the same sets
        /// cbMDInterval_SelectedIndexChanged computes at run time (e.g. 30 gives 1, 2, 3, 5, 6, 10,
        /// 15, 30).
        /// </summary>
        private string[] slide1 = new string[] { "1" };
        private string[] slide5 = new string[] { "1", "5" };
        private string[] slide10 = new string[] { "1", "2", "5", "10" };
        private string[] slide15 = new string[] { "1", "3", "5", "15" };
        private string[] slide30 = new string[] { "1", "2", "3", "5", "6", "10", "15", "30" };
        private string[] slide60 = new string[] { "1", "2", "3", "4", "5", "6", "10", "12", "15", "20", "30", "60" };
        #endregion

        /// <summary>
        /// canread and canwrite only gate the read and write buttons; the export button stays
        /// enabled either way.
        /// </summary>
        public MDPara(Main_ZENREVIK m ,bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        private void GetLocalLanguage()
        {
            // The localized Text also becomes the "#" header line of an exported configuration.
            this.Text = lang.GetLanguage("MDPara");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            lbMDInterval.Text = lang.GetLanguage("MDInterval");
            lbSlipNumber.Text = lang.GetLanguage("SlideInterval");
            ckMDPara.Text = lang.GetLanguage("MDPara");
            lbMode.Text = lang.GetLanguage("MDMode");
        }

        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            // Order matters: cmbMode is still -1 here, so the interval handler takes its else
            // branch, fills cmbSlide with "1" and selects it, which sets numSlipNumber to 1/1 = 1;
            // setting cmbMode to Block next disables cmbSlide.
            cbMDInterval.SelectedIndex = 0;
            cmbMode.SelectedIndex = 0;
        }

        //抄表
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region 通信参数
            // Serial settings come from sys.cfg beside the executable; each key has a default, and
            // a non-numeric value makes Convert throw before the try block, so no port is touched.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            #endregion

            #region 协议
            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meter.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");

            meter.SetCom(com, baud);
            // Addresses are left-padded to two characters, so a stored "5" is sent as "05" while
            // the default "17" is unchanged.
            meter.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            meter.Password = password;
            meter.EK = null;
            meter.SleeppingTime = sleepingtime;
            meter.WaittingTime = waittingtime;
            #endregion

            #region 变量
            string str = "";
            FormatData format = new FormatData();

            

            #endregion

            try
            {
                btnReadMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                ((Main_ZENREVIK)main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
               
                // On a failed handshake str holds a language key for the error dialog; the return
                // still runs the finally block, which resets the meter and closes the port.
                if (!meter.ShakingHand(ref str))
                {
                    ((Main_ZENREVIK)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(str));
                    return;
                }
                ((Main_ZENREVIK)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string obis = string.Empty;
                // Only i = 0 is visited, so the switch reduces to the single demand-parameter
                // command.
                for (int i = 0; i < 1; i++)
                {
                    // DoEvents lets the window repaint between meter exchanges, since the whole
                    // exchange runs on the UI thread.
                    Application.DoEvents();
                    if (stop) return;

                    int command = 0;

                    switch (i)
                    {
                        case 0:
                            // With the checkbox cleared, continue skips the command entirely,
                            // leaving only the handshake and cleanup.
                            if (!ckMDPara.Checked) continue;
                            command = 500070;
                            ((Main_ZENREVIK)main).WriteLogInRichedit(System.Drawing.Color.Black, ckMDPara.Text + "......"); 
                            break;
                        default:
                            break;
                    } 

                    sql = @"Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, command);
                    DataTable dt = database.GetTable(sql);
                    // A missing table row silently skips the command; nothing is logged.
                    if (dt.Rows.Count == 0) continue;

                    string unit = "";
                    int scaler = 0;

                    sql = dt.Rows[0]["Obis"].ToString();
                    int cmd = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    sql = format.OBISToString(sql);
                    // The meter command is ClassID, then the OBIS converted by OBISToString, then
                    // Attribute, concatenated in that order.
                    obis = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();

                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    unit = dt.Rows[0]["DataUnits"].ToString();
                    
                    string classid = dt.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 value reads (attribute 0200), attribute 0300 is read
                    // first and parsed as "scaler,unit"; if that read fails the value read is
                    // skipped as well.
                    if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string scalerobis = dt.Rows[0]["ClassID"].ToString() + sql + "0300";
                        meter.MeterCmd = scalerobis;
                        sql = meter.Read();
                        if (sql == "" || sql == null)
                        {
                            ((Main_ZENREVIK)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")" + "\r");
                            continue;
                        }
                        sql = format.GetDetailData_DLMS(sql);
                        string[] str1 = sql.Split(',');
                        scaler = Convert.ToInt16(str1[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(str1[1]));
                    }
                    
                    meter.MeterCmd = obis;
                    sql = meter.Read();
                    if (sql == "" || sql == null)
                    {
                        ((Main_ZENREVIK)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    ((Main_ZENREVIK)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                    switch (i)
                    {
                        case 0:
                            // Hex characters 4–5 of the reply are the interval and 6–7 the
                            // sub-period count: "0F" and "03" give interval 15 and count 3.
                            // IndexOf returns -1 when the interval is not a listed item, which
                            // clears the selection.
                            cbMDInterval.SelectedIndex = cbMDInterval.Items.IndexOf(Convert.ToInt16(sql.Substring(4, 2), 16).ToString());
                            // NumericUpDown allows 1 to 60; a count outside that range throws and
                            // ends up in the catch below.
                            numSlipNumber.Value = Convert.ToInt16(sql.Substring(6, 2), 16);
                            // Any count other than 1 means Slide mode; with 15 and 3, cmbSlide is
                            // then set to 15/3 = "5", and its handler recomputes 15/5 = 3, so the
                            // values agree.
                            if(numSlipNumber.Value != 1)
                                cmbMode.SelectedIndex = 1;
                            else
                                cmbMode.SelectedIndex = 0;
                            cmbSlide.Text = (int.Parse(cbMDInterval.Text) / (int)numSlipNumber.Value).ToString();
                            break; 
                        default:
                            break;
                    }
                }
            }
            catch (Exception err)
            {
                // Read errors appear in a message box, while write errors are written to the main
                // log.
                MessageBox.Show(err.Message);
            }
            finally
            {
                // Runs on every exit path, including the handshake-failure return and the stop
                // return.
                meter.ResetMeter();
                meter.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        //编程
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The interval must be at least the count and divisible by it: 15 with 3 passes, 15
            // with 4 (remainder 3) and 5 with 10 are rejected before any port is opened.
            int mdinterval = Convert.ToInt16(cbMDInterval.Text);
            int slipnumber = (int)numSlipNumber.Value;
            if (mdinterval < slipnumber || mdinterval % slipnumber != 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }

            #region 通信参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            #endregion

            #region 协议
            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meter.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");

            meter.SetCom(com, baud);
            meter.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            meter.Password = password;
            meter.EK = null;
            meter.SleeppingTime = sleepingtime;
            meter.WaittingTime = waittingtime;
            #endregion

            #region 变量
            string str = "";
            FormatData format = new FormatData();
            string sql = string.Empty;
            string obis = string.Empty;
            string data = string.Empty;
            #endregion

            try
            {
                btnWriteMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                ((Main_ZENREVIK)main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                if (!meter.ShakingHand(ref str))
                {
                    ((Main_ZENREVIK)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(str));
                    return;
                }
                ((Main_ZENREVIK)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    int command = 0;

                    switch (i)
                    {
                        case 0:
                            if (!ckMDPara.Checked) continue;
                            command = 500070;
                            ((Main_ZENREVIK)main).WriteLogInRichedit(System.Drawing.Color.Black, ckMDPara.Text + "......");
                            // Packs interval then count as two-digit hex, e.g. 15 and 3 become
                            // "0F03", in the same order the read path parses them.
                            data = mdinterval.ToString("X2") + slipnumber.ToString("X2");
                            break;
                        default:
                            break;
                    }

                    sql = @"Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, command);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) continue;

                    // DataType from the table tells PackDlmsFormatData how to wrap the hex payload
                    // for the meter.
                    int data_type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    obis = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();

                    // Write_YN from the table selects between a DLMS write and an action for this
                    // command.
                    meter.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    meter.MeterCmd = obis;
                    meter.WriteData =format.PackDlmsFormatData(data, data_type);
                    
                    // A failed write is logged and the loop moves on; it does not stop the
                    // operator write below.
                    bool flag = meter.Write();
                    if (!flag)
                    {
                        ((Main_ZENREVIK)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")" + "\r");
                    }
                    else
                        ((Main_ZENREVIK)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                }

                #region 写操作员
                // After the parameter loop, and even with the checkbox cleared, the operator name
                // from sys.cfg is written as ASCII hex with data type 9 to class 0001, OBIS
                // 0.0.96.1.3.255, attribute 0200.
                string user = ini.ReadStrValue("Config", "Operator", "");
                meter.WriteOrAction = 1;
                meter.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                meter.WriteData = format.PackDlmsFormatData(format.AscToStrHex(user), 9);
                bool bl = meter.Write();
                #endregion

            }
            catch (Exception err)
            {
                ((Main_ZENREVIK)main).WriteLogInRichedit(System.Drawing.Color.Red, err.Message + "\r");
            }
            finally
            {
                meter.ResetMeter();
                meter.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        //导出配置信息
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Same interval/count check as the write path, so an exported file never holds a pair
            // the write path would refuse.
            int mdinterval = Convert.ToInt16(cbMDInterval.Text);
            int slipnumber = (int)numSlipNumber.Value;
            if (mdinterval < slipnumber || mdinterval % slipnumber != 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }

            // No meter connection is made; there is no catch, so exceptions propagate to the
            // caller after the cursor is restored.
            FormatData format = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                string sql = string.Empty;
                string obis = string.Empty;
                string data = string.Empty;

                // The first entry is "#" plus the localized control title, followed by one
                // "#*command*data" line per enabled command.
                list.Add("#" + Text);
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    // stop is not reset here, so it still holds whatever value the last read or
                    // write left.
                    if (stop) return;

                    int command = 0;

                    switch (i)
                    {
                        case 0:
                            if (!ckMDPara.Checked) continue;
                            command = 500070;
                            data = mdinterval.ToString("X2") + slipnumber.ToString("X2");
                            break;
                        default:
                            break;
                    }

                    sql = @"Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, command);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) continue;

                    int data_type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    obis = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // data is replaced by its packed DLMS form, which is what the exported line
                    // carries.
                    data = format.PackDlmsFormatData(data, data_type);

                    //配置文件示例：#*0300410102*0000010000000017
                    list.Add("#*" + obis + "*" + data);
                }

                // The collected lines are handed to CfgFile.Save as one list.
                CfgFile cfg = new CfgFile();
                cfg.Save(list);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Slide (index 1) lets the user pick a sub-period length; Block locks it to the whole
        /// interval, so the slide handler yields a count of 1.
        /// </summary>
        private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbMode.SelectedIndex == 1)
            { 
                cmbSlide.Enabled = true;
            }
            else
            {
                cmbSlide.Enabled = false;
                cmbSlide.Text = cbMDInterval.Text;
            }

        }

        /// <summary>
        /// Rebuilds cmbSlide with every divisor of the interval in ascending order: 15 gives 1, 3,
        /// 5, 15 and 60 gives twelve items.
        /// </summary>
        private void cbMDInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbSlide.Items.Clear(); 
            int max = int.Parse(cbMDInterval.Text);
            for (int i = 1; i <= max; ++i)
            {
                if (max % i == 0)
                    cmbSlide.Items.Add(i.ToString());
            } 
            // In Block mode the full interval is selected; otherwise the first item "1" is
            // selected, so the count becomes the interval itself (15/1 = 15).
            if (cmbMode.SelectedIndex == 0)
                cmbSlide.Text = cbMDInterval.Text;
            else
                cmbSlide.SelectedIndex = 0;

             
        }

        /// <summary>
        /// Derives the count as interval divided by slide length, e.g. 30 and 10 give 3.
        /// </summary>
        private void cmbSlide_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                numSlipNumber.Value = int.Parse(cbMDInterval.Text) / int.Parse(cmbSlide.Text);

            }
            catch (Exception)
            {
                // Falls back to 1 when either text is empty or not a number, such as cmbSlide
                // having no selection, or when the quotient is outside the 1–60 range.
                numSlipNumber.Value = 1;
            }
        }
    }
}
