/*
 * Lets the user read a meter's demand interval and slip number over DLMS, write them to the meter,
 * or export them to a cfg file. All three button handlers look up command 500070 in the
 * Command_DLMS table and build the meter command from ClassID, OBIS hex and Attribute. Read and
 * write open a serial session configured from sys.cfg, handshake first, and reset and close the
 * port in their finally blocks. The two values are written as one two-byte hex string, interval
 * first. The combo boxes keep the hidden slip-number spinner in step: the interval list drives the
 * slide list, the slide choice sets slip number = interval / slide, and Block mode forces slide =
 * interval so the slip number is 1.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Collections;
using IniFiles;
using Database;
using Protocol;

namespace PRIRALIO.ZENRATIX
{
    public partial class MDPara : UserControl
    {
        Form main;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        //停止发送
        bool stop = false;
        /// <summary>
        /// All three button handlers query this for the Command_DLMS row of the demand parameters.
        /// The row supplies ClassID, Obis and Attribute, plus DataType and Write_YN for writes and
        /// export.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        //滑差
        string[] slide1 = { "1" };
        string[] slide5 = { "1", "5" };
        string[] slide10 = { "1", "2", "5", "10" };
        string[] slide15 = { "1", "3", "5", "15" };
        string[] slide30 = { "1", "2", "3", "5", "6", "10", "15", "30" };
        string[] slide60 = { "1", "2", "3", "4", "5", "6", "10", "12", "15", "20", "30", "60" };

        /// <summary>
        /// `main` is later cast to Main_ZENRATIX for logging. The read and write buttons follow the
        /// caller's permissions, but export is always enabled.
        /// </summary>
        public MDPara(Main_ZENRATIX m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// 本地化系统语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // btnExportCfg_Click reuses this.Text as the header line of the exported file.
            this.Text = lang.GetLanguage("MDPara");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            lbMDInterval.Text = lang.GetLanguage("MDInterval");
            lbSlipNumber.Text = lang.GetLanguage("SlideInterval");
            ckMDPara.Text = lang.GetLanguage("MDPara");
            lbMode.Text = lang.GetLanguage("MDMode");
            
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // The interval is set first. That fires cbMDInterval_SelectedIndexChanged, which fills
            // cmbSlide with the divisors of 1; with no mode selected yet it picks the first slide
            // item, so the slip number becomes 1 / 1 = 1. Setting the mode afterwards disables
            // cmbSlide and copies the interval into it, which only finds a match once the list is
            // filled.
            cbMDInterval.SelectedIndex = 0;
            cmbMode.SelectedIndex = 0;
        }

        /// <summary>
        /// 抄表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Every connection setting comes from sys.cfg in the start-up folder, with the shown
            // defaults when a key is absent. A non-numeric value makes Convert throw here, outside
            // the try below.
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comm = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingtime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNs = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));


            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string Addr1 = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string Addr2 = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(comm, baudrate);
            // Both addresses are left-padded to at least two characters, so the default PriAddr
            // "17" stays unchanged and a MeterAddr of "5" becomes "05".
            protocol.SetPara(Addr1.PadLeft(2, '0'), Addr2.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.EK = null;
            protocol.SleeppingTime = sleeppingtime;
            protocol.WaittingTime = waittingtime;
            string info = "";
            FormatData format = new FormatData();
            try
            {
                // The button stays disabled until finally re-enables it, so the DoEvents call in
                // the loop cannot let a second click start another session.
                btnReadMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the return still runs the finally block, so the port is
                // reset and closed and the button comes back.
                if (!protocol.ShakingHand(ref info))
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(info));
                    return;
                }
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string MeterCmd = string.Empty;
                // The loop makes a single pass (c = 0). The switch picks the command ID for that
                // pass and skips the pass entirely when the checkbox is unchecked, leaving only
                // the handshake done.
                for (uint c = 0; c < 1; c++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    uint i = 0;
                    //最大需量时间
                    switch (c)
                    {
                        case 0:
                            if (!ckMDPara.Checked)
                                continue;
                            i = 500070;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, i);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0)
                        continue;
                    string detail = "";
                    int scaler = 0;
                    sql = dt.Rows[0]["Obis"].ToString();
                    int id = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    sql = format.OBISToString(sql);
                    // The command string is ClassID, then the OBIS code as converted by
                    // OBISToString, then the attribute, joined with no separators.
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    detail = dt.Rows[0]["DataUnits"].ToString();
                    string classid = dt.Rows[0]["ClassID"].ToString();
                    // For class 3 or 4 objects read at attribute 0200, attribute 0300 is read
                    // first. GetDetailData_DLMS returns a comma-separated pair: the first item is
                    // taken as the scaler and the second as the unit code passed to GetDlmsUnit.
                    // If this read fails, continue skips the value read as well.
                    if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        //读取长度和单位
                        string mt = dt.Rows[0]["ClassID"].ToString() + sql + "0300";
                        protocol.MeterCmd = mt;
                        sql = protocol.Read();
                        if (sql == "" || sql == null)
                        {
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        else
                        {
                            sql = format.GetDetailData_DLMS(sql);
                            string[] temp = sql.Split(new char[] { ',' });

                            scaler = Convert.ToInt16(temp[0]);
                            detail = format.GetDlmsUnit(Convert.ToByte(temp[1]));
                        }

                    }
                    protocol.MeterCmd = MeterCmd;
                    sql = protocol.Read();
                    if (sql == "" || sql == null)
                    {
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    }
                    else
                    {
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        switch (c)
                        {
                            // The reply is hex text. Characters 4–5 give the interval and 6–7 the
                            // slip number; for example "0F" and "03" give interval 15 and slip
                            // number 3, so the mode becomes Slide. An interval not in the list
                            // yields index -1 and leaves cbMDInterval empty, and the division
                            // below then throws into the catch.
                            case 0:
                                //时间
                                cbMDInterval.SelectedIndex = cbMDInterval.Items.IndexOf(Convert.ToInt16(sql.Substring(4, 2), 16).ToString());
                                // The spinner's designer range is 1 to 60, so a byte of 0 or above
                                // 60 throws here.
                                numSlipNumber.Value = Convert.ToInt16(sql.Substring(6, 2), 16);
                                if (numSlipNumber.Value != 1)
                                    cmbMode.SelectedIndex = 1;
                                else
                                    cmbMode.SelectedIndex = 0;
                                // Setting cmbSlide.Text selects the matching divisor and fires
                                // cmbSlide_SelectedIndexChanged, which recomputes slip number =
                                // interval / slide. When the slip number divides the interval, the
                                // spinner ends equal to the value read: 60 and 4 give slide 15,
                                // and 60 / 15 = 4 again.
                                cmbSlide.Text = (int.Parse(cbMDInterval.Text) / (int)numSlipNumber.Value).ToString();
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Read errors go to a message box, whereas the write handler logs them to the main
                // window.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // This runs on every exit from the try, including the early returns, so the meter
                // session is reset and the port closed before the button is re-enabled.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 编程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            int MDInterval = Convert.ToInt16(cbMDInterval.Text);
            int SlipNumber = (int)numSlipNumber.Value;
            // The interval must be a whole multiple of the slip number. 15 with 3 passes, 15 with
            // 4 fails (15 % 4 = 3), and 5 with 10 fails the first test.
            if (MDInterval < SlipNumber || MDInterval % SlipNumber != 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }

            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comm = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingtime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNs = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string Addr1 = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string Addr2 = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(comm, baudrate);
            protocol.SetPara(Addr1.PadLeft(2, '0'), Addr2.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.EK = null;
            protocol.SleeppingTime = sleeppingtime;
            protocol.WaittingTime = waittingtime;
            string info = "";
            FormatData format = new FormatData();
            try
            {
                btnWriteMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // As in the read handler, a failed handshake returns through finally, which resets
                // and closes the port.
                if (!protocol.ShakingHand(ref info))
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(info));
                    return;
                }
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string meterCmd = string.Empty;
                string data = string.Empty;
                bool blnSuccess;
                for (uint c = 0; c < 1; c++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    uint i = 0;
                    //最大需量时间M1
                    switch (c)
                    {
                        case 0:
                            if (!ckMDPara.Checked)
                                continue;
                            i = 500070;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            // The data is two bytes as upper-case hex, interval first: 15 minutes
                            // with slip number 3 gives "0F03". PackDlmsFormatData then wraps it
                            // according to the row's DataType.
                            data = MDInterval.ToString("X2") + SlipNumber.ToString("X2");
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, i);
                    DataTable dta = database.GetTable(sql);
                    if (dta.Rows.Count == 0)
                        continue;
                    int dataType = Convert.ToInt16(dta.Rows[0]["DataType"].ToString());
                    sql = dta.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    meterCmd = dta.Rows[0]["ClassID"].ToString() + sql + dta.Rows[0]["Attribute"].ToString();
                    // Write_YN from the row is passed through as WriteOrAction, while the operator
                    // write below sets 1 for a plain write.
                    protocol.WriteOrAction = Convert.ToInt16(dta.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = meterCmd;
                    protocol.WriteData = format.PackDlmsFormatData(data, dataType);
                    blnSuccess = protocol.Write();
                    if (blnSuccess == false)
                    {
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                //设置为已编程
                string op = iniFile.ReadStrValue("Config", "Operator", "");
                // This runs after the loop whenever the handshake succeeded, even if the checkbox
                // was unchecked or the parameter write failed. The Operator name from sys.cfg is
                // converted to ASCII hex and written to attribute 2 of class 1 object
                // 0.0.96.1.3.255, packed with type code 10.
                protocol.WriteOrAction = 1; //1:WRITE
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(op), 10);
                bool mc = protocol.Write();
            }
            catch (Exception ex)
            {
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 导出cfg文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            int MDInterval = Convert.ToInt16(cbMDInterval.Text);
            int SlipNumber = (int)numSlipNumber.Value;
            if (MDInterval < SlipNumber || MDInterval % SlipNumber != 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }
            // No port is opened here: the export builds the same packed command as the write and
            // hands it to CfgFile, without the operator write.
            FormatData format = new FormatData();

            try
            {
                Cursor = Cursors.WaitCursor;
                ArrayList alCommand = new ArrayList();
                string sql = string.Empty;
                string meterCmd = string.Empty;
                string data = string.Empty;
                // The first entry is "#" plus the localized control title. Each command follows as
                // "#*" + command + "*" + packed data, so with the checkbox unchecked the file
                // holds only the header.
                alCommand.Add("#" + this.Text);
                for (uint c = 0; c < 1; c++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    uint i = 0;
                    //最大需量
                    switch (c)
                    {
                        case 0:
                            if (!ckMDPara.Checked)
                                continue;
                            i = 500070;
                            data = MDInterval.ToString("X2") + SlipNumber.ToString("X2");
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, i);
                    DataTable dta = database.GetTable(sql);
                    if (dta.Rows.Count == 0)
                        continue;

                    int dataType = Convert.ToInt16(dta.Rows[0]["DataType"].ToString());
                    sql = dta.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    meterCmd = dta.Rows[0]["ClassID"].ToString() + sql + dta.Rows[0]["Attribute"].ToString();
                    data = format.PackDlmsFormatData(data, dataType);
                    alCommand.Add("#*" + meterCmd + "*" + data);
                }

                CfgFile cfgFile = new CfgFile();
                // There is no catch in this handler, so a database or save exception leaves it
                // after finally restores the cursor.
                cfgFile.Save(alCommand);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }

        private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 is Slide. In Block mode the slide is forced to the whole interval; because
            // cmbSlide is a drop-down list, this selects the matching item and sets the slip
            // number to interval / interval = 1.
            if (cmbMode.SelectedIndex == 1)
                cmbSlide.Enabled = true;
            else
            {
                cmbSlide.Enabled = false;
                cmbSlide.Text = cbMDInterval.Text;
            }
        }

        private void cbMDInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This refills cmbSlide with every divisor of the interval, replacing the fixed
            // designer items, so each choice divides the interval evenly. For 30 the list is 1, 2,
            // 3, 5, 6, 10, 15, 30.
            cmbSlide.Items.Clear();
            int mdinterval = int.Parse(cbMDInterval.Text);
            for (int i = 1; i <= mdinterval; i++)
            {
                if (mdinterval % i == 0)
                    cmbSlide.Items.Add(i.ToString());
            }
            // Block mode keeps slide = interval. Otherwise the first divisor, 1, is chosen, which
            // makes the slip number equal the interval itself, e.g. 30.
            if (cmbMode.SelectedIndex == 0)
                cmbSlide.Text = cbMDInterval.Text;
            else
                cmbSlide.SelectedIndex = 0;
        }

        private void cmbSlide_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The slip number is interval / slide, e.g. 60 / 15 = 4. The slide list holds only
                // divisors of an interval of at most 60, so the result fits the spinner's 1–60
                // range. If either text fails to parse, for example when it is empty, the value
                // falls back to 1.
                numSlipNumber.Value = int.Parse(cbMDInterval.Text) / int.Parse(cmbSlide.Text);
            }
            catch (Exception)
            {
                numSlipNumber.Value = 1;
            }
        }
    }

}
