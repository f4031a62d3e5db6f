/*
 * A user control that reads, writes and exports a meter's demand settings over DLMS: the demand
 * interval in minutes and the number of sub-periods it is split into. The interval and mode combo
 * boxes drive the slide-period list, and the slide period drives the hidden numSlipNumber, which
 * holds the sub-period count that all three buttons use. Read and write each take their serial,
 * address and password settings from sys.cfg next to the executable, handshake, look up the
 * command row for CmdID 500070 in Command_DLMS, and always reset the meter and close the port at
 * the end. Export builds the same command and payload without any port and hands the lines to
 * CfgFile.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.JALDERA
{
    public partial class MDPara : UserControl
    {
        #region Private Members
        /// <summary>
        /// The owning main form; every log line goes through its WriteLogInRichedit, so it must be
        /// a Main_JALDERA.
        /// </summary>
        Form main;
        //设置本地语言
        Language lang = new Language();
        //字符转换类对象
        FormatData format = new FormatData();
        //对话框对象
        MyDlg dlg = new MyDlg();
        //停止抄表标志
        bool stop = false;
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Each array holds every divisor of the interval in its name, the same lists that
        /// cbMDInterval_SelectedIndexChanged builds at run time.
        /// </summary>
        string[] slide1 = new string[] { "1" };
        string[] slide5 = new string[] { "1", "5" };
        string[] slide10 = new string[] { "1", "2", "5", "10" };
        string[] slide15 = new string[] { "1", "3", "5", "15" };
        string[] slide30 = new string[] { "1", "2", "3", "5", "6", "10", "15", "30" };
        string[] slide60 = new string[] { "1", "2", "3", "4", "5", "6", "10", "12", "15", "20", "30", "60" };

        #endregion

        #region 方法
        /// <summary>
        /// canread and canwrite set the starting enabled state of the read and write buttons.
        /// </summary>
        public MDPara(Main_JALDERA m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        //初始化界面
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("MDPara");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            lbMDInterval.Text = lang.GetLanguage("MDInterval");
            lbSlipNumber.Text = lang.GetLanguage("SlideInterval");
            ckMDPara.Text = lang.GetLanguage("MDPara");
            lbMode.Text=lang.GetLanguage("MDMode");
        }

        private void MDPara_Load(object sender, EventArgs e)
        {
            // Setting cbMDInterval first fires its handler while cmbMode still has no selection,
            // so cmbSlide is filled with "1", selected, and numSlipNumber becomes 1/1 = 1. Setting
            // cmbMode to Block afterwards disables cmbSlide and keeps it at the interval.
            GetLocalLanguage();
            cbMDInterval.SelectedIndex = 0;
            cmbMode.SelectedIndex = 0;
        }

        //读取电表
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles DCU7cfg = new IniFiles.IniFiles();
            DCU7cfg.IniFileName = System.Windows.Forms.Application.StartupPath + @"\sys.cfg";

            // The third argument of each read is the default used when sys.cfg has no such key;
            // the Convert calls throw if a stored value is not a number.
            string COMstr = DCU7cfg.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(DCU7cfg.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(DCU7cfg.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(DCU7cfg.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(DCU7cfg.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol P_Protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            P_Protocol.RS485 = Convert.ToBoolean(DCU7cfg.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = DCU7cfg.ReadStrValue("Config", "MeterNo", "");
            string operationPassword = DCU7cfg.ReadStrValue("Config", "OperationPassword", "");
            string adminPassword = DCU7cfg.ReadStrValue("Config", "AdminPassword", "");

            P_Protocol.SetCom(COMstr, BaudRate);
            // Both addresses are left-padded to two characters, so a stored "5" is sent as "05";
            // PriAddr defaults to "17".
            P_Protocol.SetPara(DCU7cfg.ReadStrValue("Config", "PriAddr", "17").PadLeft(2, '0'), DCU7cfg.ReadStrValue("Config", "MeterAddr", "").PadLeft(2, '0'), MeterNo);
            P_Protocol.Password = operationPassword;
            P_Protocol.EK = null;
            P_Protocol.SleeppingTime = SleeppingTime;
            P_Protocol.WaittingTime = WaittingTime;

            string res = "";
            FormatData formats = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the method returns inside try, so the finally block still
                // resets the meter, closes the port and re-enables the button.
                if (!P_Protocol.ShakingHand(ref res))
                {
                    (main as Main_JALDERA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + P_Protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(res));
                    return;
                }
                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmdString = string.Empty;
                string strMeterCmd = string.Empty;
                string MeterData = string.Empty;

                //读取需量参数，包括需量周期、滑差时间、滑差个数
                for (int i = 0; i < 1; i++)
                {
                    // Lets the window process pending messages between items while the serial
                    // exchange blocks the UI thread.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop)
                        return;

                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!this.ckMDPara.Checked)
                                break;
                            cmdID = 500070;//需量周期
                            (main as Main_JALDERA).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            break;
                    }

                    // The command is looked up by CmdID; with no matching row the item is skipped
                    // and nothing is sent.
                    cmdString = "Select * From Command_DLMS Where CmdID={0}";
                    cmdString = string.Format(cmdString, cmdID);
                    DataTable myDt = database.GetTable(cmdString);
                    if (myDt.Rows.Count == 0)
                        continue;

                    string unit = "";
                    int scaler = 0;
                    cmdString = myDt.Rows[0]["Obis"].ToString();
                    int id = Convert.ToInt32(myDt.Rows[0]["CmdID"].ToString());
                    cmdString = formats.OBISToString(cmdString);
                    // The meter command is the class id, the OBIS code as converted by
                    // OBISToString, and the attribute, joined into one string.
                    strMeterCmd = myDt.Rows[0]["ClassID"].ToString() + cmdString + myDt.Rows[0]["Attribute"].ToString();
                    scaler = Convert.ToInt16(myDt.Rows[0]["scaler"].ToString());
                    unit = myDt.Rows[0]["DataUnits"].ToString();

                    string classID = myDt.Rows[0]["ClassID"].ToString();
                    // For DLMS Register (0003) and Extended Register (0004) objects read through
                    // attribute 2, attribute 3 (scaler_unit) is read first, and its scaler and
                    // unit replace the ones stored in the database row.
                    if ((classID == "0003" || classID == "0004") && myDt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string unitCmd = myDt.Rows[0]["ClassID"].ToString() + cmdString + "0300";
                        P_Protocol.MeterCmd = unitCmd;
                        cmdString = P_Protocol.Read();
                        if (cmdString == "" || cmdString == null)
                        {
                            (main as Main_JALDERA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + P_Protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        else
                        {
                            cmdString = formats.GetDetailData_DLMS(cmdString);
                            string[] str=cmdString.Split(',');
                            // GetDetailData_DLMS gives a comma-separated string whose first field
                            // is the scaler and whose second is the unit code.
                            scaler = Convert.ToInt16(str[0]);
                            unit = formats.GetDlmsUnit(Convert.ToByte(str[1]));
                        }
                    }

                    P_Protocol.MeterCmd = strMeterCmd;
                    cmdString = P_Protocol.Read();

                    if (cmdString == "" || cmdString == null)
                        (main as Main_JALDERA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + P_Protocol.ReturnErrorInfo + ")\r");
                    else
                    {
                        (main as Main_JALDERA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        switch (i)
                        {
                            case 0:
                                // The reply is read as hex: the two characters after the first
                                // four give the interval and the next two give the sub-period
                                // count. For "…0F03" this is interval 15 and count 3, so Slide
                                // mode is picked and the slide box shows 15/3 = 5. An interval not
                                // in the list gives SelectedIndex -1, and int.Parse of the empty
                                // text then throws into the catch below.
                                this.cbMDInterval.SelectedIndex = cbMDInterval.Items.IndexOf(Convert.ToInt16(cmdString.Substring(0+4,2), 16).ToString());
                                // NumericUpDown throws if the count is outside 1 to 60; the catch
                                // reports it in a message box.
                                this.numSlipNumber.Value = Convert.ToInt16(cmdString.Substring(2+4, 2), 16);
                                if (numSlipNumber.Value != 1.0M)
                                    cmbMode.SelectedIndex = 1;
                                else
                                    cmbMode.SelectedIndex = 0;
                                // Setting the text picks the matching slide item, which fires
                                // cmbSlide_SelectedIndexChanged and recomputes numSlipNumber from
                                // it; because the slide value is the interval divided by the
                                // count, it yields the same count.
                                cmbSlide.Text = (int.Parse(cbMDInterval.Text) / (int)numSlipNumber.Value).ToString();
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs on success, failure and early return, so the port never stays open after a
                // read.
                P_Protocol.ResetMeter();
                P_Protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        //编程
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            int cycle = Convert.ToInt16(cbMDInterval.Text);
            int slipNum = (int)numSlipNumber.Value; ;
            // The interval must be a whole multiple of the count: 15 with 4 is rejected because 15
            // % 4 = 3, while 15 with 3 passes. The check also stops a count larger than the
            // interval.
            if (cycle < slipNum || cycle % slipNum != 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }
            IniFiles.IniFiles DCU7cfg = new IniFiles.IniFiles();
            DCU7cfg.IniFileName = System.Windows.Forms.Application.StartupPath + @"\sys.cfg";

            string COMstr = DCU7cfg.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(DCU7cfg.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(DCU7cfg.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(DCU7cfg.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(DCU7cfg.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol P_Protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            P_Protocol.RS485 = Convert.ToBoolean(DCU7cfg.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = DCU7cfg.ReadStrValue("Config", "MeterNo", "");
            string operationPassword = DCU7cfg.ReadStrValue("Config", "OperationPassword", "");
            string adminPassword = DCU7cfg.ReadStrValue("Config", "AdminPassword", "");

            P_Protocol.SetCom(COMstr, BaudRate);
            P_Protocol.SetPara(DCU7cfg.ReadStrValue("Config", "PriAddr", "17").PadLeft(2, '0'), DCU7cfg.ReadStrValue("Config", "MeterAddr", "").PadLeft(2, '0'), MeterNo);
            P_Protocol.Password = operationPassword;
            P_Protocol.EK = null;
            P_Protocol.SleeppingTime = SleeppingTime;
            P_Protocol.WaittingTime = WaittingTime;

            string res = "";
            FormatData formats = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!P_Protocol.ShakingHand(ref res))
                {
                    (main as Main_JALDERA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + P_Protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(res));
                    return;
                }
                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmdString = string.Empty;
                string strMeterCmd = string.Empty;
                // p carries the raw payload from the switch to PackDlmsFormatData.
                string writeData = string.Empty;
                string p = string.Empty;

                //编写需量参数，包括需量周期、滑差时间、滑差个数
                for (int i = 0; i < 2; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop)
                        return;

                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!this.ckMDPara.Checked)
                                break;
                            cmdID = 500070;//需量周期
                            (main as Main_JALDERA).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            // Two hex bytes, interval then count: 15 and 3 give "0F03", the same
                            // layout the read button decodes.
                            p = cycle.ToString("X2") + slipNum.ToString("X2");
                            break;
                    }

                    cmdString = "Select * From Command_DLMS Where CmdID={0}";
                    cmdString = string.Format(cmdString, cmdID);
                    DataTable myDt = database.GetTable(cmdString);
                    if (myDt.Rows.Count == 0)
                        continue;

                    int DataType = 0;
                    DataType = Convert.ToInt16(myDt.Rows[0]["DataType"].ToString());
                    cmdString = myDt.Rows[0]["Obis"].ToString();
                    cmdString = formats.OBISToString(cmdString);
                    strMeterCmd = myDt.Rows[0]["ClassID"].ToString() + cmdString + myDt.Rows[0]["Attribute"].ToString();
                    // Write_YN in the command row decides the value given to WriteOrAction for
                    // this command.
                    P_Protocol.WriteOrAction = Convert.ToInt16(myDt.Rows[0]["Write_YN"].ToString());
                    P_Protocol.MeterCmd = strMeterCmd;

                    // The column DataType decides how PackDlmsFormatData wraps the hex payload.
                    writeData = format.PackDlmsFormatData(p, DataType);
                    P_Protocol.WriteData = writeData;
                    bool br = P_Protocol.Write();
                    if (!br)
                        (main as Main_JALDERA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + P_Protocol.ReturnErrorInfo + ")\r");
                    else
                        (main as Main_JALDERA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // After the parameters, the operator name from sys.cfg is written as ASCII hex to
                // the attribute 2 value of the Data object 0.0.96.1.3.255, packed with type 0x09,
                // which in DLMS is an octet-string.
                string strOperatorCode = DCU7cfg.ReadStrValue("Config", "Operator", "");
                P_Protocol.WriteOrAction = 1;
                P_Protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                P_Protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(strOperatorCode), 0x09);
                bool bResult = P_Protocol.Write();
            }
            catch (Exception ex)
            {
                (main as Main_JALDERA).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                P_Protocol.ResetMeter();
                P_Protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        //导出参数
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Uses the same interval and count check as the write button, so an exported file
            // never holds a pair the meter write would reject.
            stop = false;
            int cycle = Convert.ToInt16(cbMDInterval.Text);
            int slipNum = (int)numSlipNumber.Value; ;
            if (cycle < slipNum||cycle%slipNum!=0)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }
            // This local FormatData hides the field of the same name for the rest of the method.
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                string cmdString = string.Empty;
                string strMeterCmd = string.Empty;
                string p = string.Empty;

                // The first line of the file is a header made from the control's text.
                list.Add("#" + this.Text);

                //导出需量参数，包括需量周期、滑差时间、滑差个数
                for (int i = 0; i < 1; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop)
                        return;

                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            // Unlike read and write, an unchecked box skips the item here before
                            // any database lookup.
                            if (!this.ckMDPara.Checked)
                                continue;
                            cmdID = 500070;//需量周期
                            p = cycle.ToString("X2") + slipNum.ToString("X2");
                            break;
                    }

                    cmdString = "Select * From Command_DLMS Where CmdID={0}";
                    cmdString = string.Format(cmdString, cmdID);
                    DataTable myDt = database.GetTable(cmdString);
                    if (myDt.Rows.Count == 0)
                        continue;

                    int DataType = 0;
                    DataType = Convert.ToInt16(myDt.Rows[0]["DataType"].ToString());
                    cmdString = myDt.Rows[0]["Obis"].ToString();
                    cmdString = format.OBISToString(cmdString);
                    strMeterCmd = myDt.Rows[0]["ClassID"].ToString() + cmdString + myDt.Rows[0]["Attribute"].ToString(); ;//写命令
                    // Each exported line is "#*", the meter command, "*", then the packed payload,
                    // so it carries what the write button would send.
                    p = format.PackDlmsFormatData(p, DataType);//结果
                    list.Add("#*" + strMeterCmd + "*" + p);
                }

                // No catch here: a database or save error leaves the method after the finally
                // block has reset the cursor.
                CfgFile file = new CfgFile();
                file.Save(list);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        #endregion

        private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Slide mode lets the user choose a slide period. Block mode sets the slide period to
            // the whole interval, which selects that item and makes numSlipNumber 1; the interval
            // is always in its own divisor list.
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

        private void cbMDInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is rebuilt with every divisor of the interval, in rising order: 30 gives 1,
            // 2, 3, 5, 6, 10, 15 and 30.
            cmbSlide.Items.Clear();
            int numTotal = int.Parse(cbMDInterval.Text);
            for (int i = 1; i <= numTotal; i++)
            {
                if (numTotal % i == 0)
                    cmbSlide.Items.Add(i.ToString());
            }
            // In Block mode the slide equals the interval, giving a count of 1. In Slide mode the
            // first item, 1, is chosen, so the count becomes the interval itself, for example 30
            // for a 30-minute interval, which the 60 maximum of numSlipNumber allows.
            if(cmbMode.SelectedIndex==0)
                cmbSlide.Text = cbMDInterval.Text;
            else
                cmbSlide.SelectedIndex = 0;
        }

        private void cmbSlide_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Count = interval / slide period. Slide values are divisors, so the division is
                // exact: 15 / 5 = 3.
                numSlipNumber.Value = int.Parse(cbMDInterval.Text) / int.Parse(cmbSlide.Text);
            }
            catch (Exception)
            {
                // Reached when either box has no text, for example while the slide list is being
                // rebuilt; the count then falls back to 1.
                numSlipNumber.Value = 1;
            }
        }
    }
}
