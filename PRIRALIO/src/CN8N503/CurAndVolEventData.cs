/*
 * Provides a meter panel that reads current and voltage event records from a meter over a serial
 * DLMS link, lists them in a grid, and can write to the same event objects or export the grid to
 * Excel. The event list holds one entry per event code from 20 to 45, and an item's index plus 20
 * gives the code used both as a language key and as the key into the Command_DLMS_Event table. The
 * read and write handlers share one pattern: load the link settings from sys.cfg, handshake, walk
 * the checked events, then reset the meter and close the port in a finally block. Both loops pump
 * messages each pass so that the Stop button can set the shared stop flag.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using IniFiles;
using Protocol;
using Database;

namespace PRIRALIO.CN8N503
{
    public partial class CurAndVolEventData : UserControl
    {
        /// <summary>
        /// Holds the owning Main_CN8N503 passed to the constructor; every log call casts it back to
        /// that type to reach WriteLogInRichedit.
        /// </summary>
        Form main;
        /// <summary>
        /// Translates keys such as "Read" or "EventData20" into display text for captions, log
        /// lines and grid cells.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Field formatter used by DisplayEventInGrid; the read handler declares its own local
        /// instance with the same name.
        /// </summary>
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by the Stop button and checked at the top of each loop pass in the read and write
        /// handlers; both handlers clear it before they start.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Runs the per-event lookup query that supplies each event's ClassID and Obis columns.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// The two flags set the initial enabled state of the read and write buttons.
        /// </summary>
        public CurAndVolEventData(Main_CN8N503 m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        #region 本地语言转换
        /// <summary>
        /// Looks the grid columns up by the Name values given in the designer, so renaming a column
        /// there breaks these lines.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("CurAndVolEventData");

            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            dataGridView1.Columns["Index"].HeaderText = lang.GetLanguage("Index");
            dataGridView1.Columns["EventName"].HeaderText = lang.GetLanguage("Event");
            dataGridView1.Columns["BeginTime"].HeaderText = lang.GetLanguage("BeginTime");
            dataGridView1.Columns["EndTime"].HeaderText = lang.GetLanguage("EndTime");
            dataGridView1.Columns["Data"].HeaderText = lang.GetLanguage("Data");


            ckAll.Text = lang.GetLanguage("SelectAll");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
        }
        #endregion

        #region 加载
        /// <summary>
        /// Applies the font from sys.cfg, translates the captions, then fills the event list; the
        /// list order is what maps an item index to an event code.
        /// </summary>
        private void NormalEventData_Load(object sender, EventArgs e)
        { 
            //字体
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(iniFile, this);

            //取得本地语言，更新菜单内容
            GetLocalLanguage();

            // Adds 26 items, codes 20 through 45; PadLeft changes nothing here because each code
            // already has two digits.
            for (int i = 20; i <= 45; i++)
            {
                listEvent.Items.Add(lang.GetLanguage("EventData" + i.ToString().PadLeft(2, '0')));
            }
        }

        #endregion

        #region 抄表

        /// <summary>
        /// Reads every checked event in order and shows each reply in the grid. The grid is cleared
        /// only after a successful handshake, and a failed handshake shows an error dialog and
        /// returns early, with the finally block still running.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";

            // Each setting falls back to the shown default when the key is missing; a value that
            // is not a number makes Convert throw before any port is opened.
            string COM = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baud1 = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint total = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string passWord = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(COM, baud1);
            // Pads the addresses to at least two characters, so "5" becomes "05" while "17" is
            // passed unchanged.
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), strMeterNo);
            protocol.Password = passWord;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = wait;

            string errInfo = "";
            stop = false;

            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, errInfo is used as a language key for the error dialog.
                if (!protocol.ShakingHand(ref errInfo))//握手失败
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errInfo));
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string rd = string.Empty;
                //读电流电压事件
                string obis;
                string eventType = string.Empty;
                // Rows from an earlier read are dropped so the grid only holds the results of this
                // run.
                dataGridView1.Rows.Clear();
                for (int i = 0; i < listEvent.Items.Count; i++)
                {
                    // The loop runs on the UI thread, so pumping messages here is what lets a Stop
                    // click be handled between events.
                    Application.DoEvents();
                    // Returning here still runs the finally block, so the meter is reset and the
                    // port closed after a stop.
                    if (stop) return;

                    if (!listEvent.GetItemChecked(i)) continue;

                    // Index 0 gives "20" and the last item gives "45", matching the keys added at
                    // load.
                    string eventCode = (i + 20).ToString().PadLeft(2, '0');

                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData"+eventCode)+ "......");

                    //读取obis,class id
                    rd = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    rd = string.Format(rd, eventCode);
                    DataTable tab = database.GetTable(rd);
                    // An event with no table row is skipped without any log line.
                    if (tab.Rows.Count == 0) continue;
                    obis = tab.Rows[0]["Obis"].ToString();
                    // Turns the dotted decimal Obis into hex, two digits per part; "0.0.1.2.3.255"
                    // becomes "0000010203FF". A part that is not a number from 0 to 255 makes
                    // Convert.ToByte throw.
                    string[] str = obis.Split('.');
                    obis = "";
                    for (int j = 0; j < str.Length; j++) obis += Convert.ToByte(str[j]).ToString("X2");
                    // Command text is the table's ClassID followed by the hex Obis and a fixed
                    // suffix; this form is used when all data is requested.
                    eventType = tab.Rows[0]["ClassID"].ToString() + obis +"0200";

                    if (rbAllData.Checked)
                        protocol.MeterCmd = eventType;
                    else
                    {
                        // In range mode the command carries the two picker values instead, built
                        // from a different suffix and a fixed parameter prefix.
                        int year1 = dtTimeFrom.Value.Year;
                        int month1 = dtTimeFrom.Value.Month;
                        int day1 = dtTimeFrom.Value.Day;
                        // DayOfWeek numbers Sunday as 0, so "00" is replaced by "07" while Monday
                        // through Saturday stay "01" to "06".
                        string week1 = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // Each field is hex with a fixed width: year as four digits, month, day
                        // and hour and minute as two each, so month 12 gives "0C" and minute 30
                        // gives "1E"; ten zero characters follow the minute.
                        string from =
                            year1.ToString("X4") +
                           month1.ToString("X2") +
                           day1.ToString("X2") +
                           week1 +
                           dtTimeFrom.Value.Hour.ToString("X2") +
                           dtTimeFrom.Value.Minute.ToString("X2") +
                            "0000000000";

                        int year2 = dtTimeTo.Value.Year;
                        int month2 = dtTimeTo.Value.Month;
                        int day2 = dtTimeTo.Value.Day;
                        string week2 = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string to =
                            year2.ToString("X4") +
                           month2.ToString("X2") +
                           day2.ToString("X2") +
                           week2 +
                           dtTimeTo.Value.Hour.ToString("X2") +
                           dtTimeTo.Value.Minute.ToString("X2") +
                            "0000000000";

                        // The from and to stamps are placed after the fixed prefix, each led by
                        // "09" and "0C", and the text ends in "0100".
                        string strParam = "010204020412000809060000010000FF0F0212" + "0000" +
                            "09" + "0C" + from +
                            "09" + "0C" + to + "0100";
                        protocol.MeterCmd = tab.Rows[0]["ClassID"].ToString() + obis + "0201" + strParam;
                    }

                    // An empty or null reply is logged as a failure with the protocol's error text
                    // and the loop moves on to the next event.
                    rd = protocol.Read();

                    if (rd == "" || rd == null)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    DisplayEventInGrid(rd, eventCode);

                }

            }
            finally
            {
                // Runs on every exit path, including early returns for a failed handshake or a
                // stop, so the port is always closed and the button re-enabled.
                protocol.ResetMeter();
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 显示数据在表格里
        /// </summary>
        /// <param name="s">读取到的事件数据</param>
        /// <param name="eventCode">事件代码</param>
        private void DisplayEventInGrid(string s,string eventCode)
        {
            // A reply equal to this literal adds no rows for the event.
            if (s == "0100") return;

            // The formatted text holds one record per '&'-separated part and one field per
            // ','-separated part; only the first three fields of a record are shown.
            s = format.GetDetailData_DLMS(s);

            string[] strs = s.Split('&');

            for (int i = 0; i < strs.Length; i++)
            {
                // Only the first record of an event gets the event name, so one event's rows
                // appear as a group under a single label.
                if (i == 0)
                    dataGridView1.Rows.Add(new object[] { "",lang.GetLanguage("EventData" + eventCode)});
                else
                    dataGridView1.Rows.Add();

                // Moving the current cell to the newest row makes the grid scroll to it while rows
                // are added.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                string[] strs1 = strs[i].Split(',');
                // Runs one step more than the field count so that step 0 fills the row number and
                // steps 1 to 3 read fields 0 to 2.
                for (int j = 0; j < strs1.Length + 1; j++)
                {
                    string value = "";
                    switch (j)
                    {
                        case 0:
                            // Row numbers restart at 1 for each event, not for the whole grid.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i+1).ToString();
                            break;
                        case 1:
                        case 2:
                            // Fields 0 and 1 go to columns 2 and 3, the begin and end time
                            // columns, skipping the event name column.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[(j + 1)].Value = format.FormatDateTime(strs1[j-1], true, false);
                            break;
                        case 3:
                            // The third field goes to the data column with a label chosen by event
                            // code; codes not listed below leave that cell empty.
                            switch (eventCode)
                            { 
                                case "20":
                                    // Convert.ToUInt16 throws when the field is not a whole number
                                    // from 0 to 65535.
                                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[(j + 1)].Value = lang.GetLanguage("NoPowerTimes") + "=" + Convert.ToUInt16(strs1[j - 1]).ToString();
                                    break;
                                case "21":
                                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[(j + 1)].Value = lang.GetLanguage("NoPowerTime") + "=" + Convert.ToUInt16(strs1[j - 1]).ToString() + " min.";
                                    break;
                                case "24":
                                case "25":
                                case "26":
                                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[(j + 1)].Value = lang.GetLanguage("ReverseTimes") + "=" + Convert.ToUInt16(strs1[j - 1]).ToString();
                                    break;
                                case "42":
                                case "43":
                                case "44":
                                case "30":
                                case "31":
                                case "32":
                                case "36":
                                case "37":
                                case "38":
                                    // These codes show a minimum value and the next group a
                                    // maximum value, both scaled by 10 to the power -2 with unit
                                    // "V".
                                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[(j + 1)].Value = lang.GetLanguage("MinValue") +
                                        "=" + GetValueWithScalerAndUnit(strs1[j - 1], -2, "V");
                                    break;
                                case "33":
                                case "34":
                                case "35":
                                case "39":
                                case "40":
                                case "41":
                                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[(j + 1)].Value = lang.GetLanguage("MaxValue") +
                                        "=" + GetValueWithScalerAndUnit(strs1[j - 1], -2, "V");
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 取得继电器动作原因代码对应的文字
        /// </summary>
        /// <param name="s">十六进制的原因代码</param>
        /// <returns>原因文字</returns>
        private string GetRelayReason(string s)
        {
            string reason = "";
            // The code text is parsed as hexadecimal, so "0A" is 10 and gives the Unknow text,
            // while "06" gives manual_disconnect.
            switch (Convert.ToUInt16(s,16))
            {
                case 1:
                case 3:
                    reason = lang.GetLanguage("remote_disconnect"); 
                    break;
                case 2:
                case 4:
                    reason = lang.GetLanguage("remote_reconnect");
                    break;
                case 5:
                    reason = lang.GetLanguage("manual_reconnect");
                    break;
                case 6:
                    reason = lang.GetLanguage("manual_disconnect"); 
                    break;
                case 7:
                    reason = lang.GetLanguage("local_disconnect"); 
                    break;
                case 8:
                    reason = lang.GetLanguage("local_reconnect"); 
                    break;
                default:
                    reason = lang.GetLanguage("Unknow");
                    break;
            }
            return reason;
        }
       
        /// <summary>
        /// 获取带系数和单位的值
        /// </summary>
        /// <param name="data">值</param>
        /// <param name="scaler">系数</param>
        /// <param name="unit">值的单位</param>
        /// <returns>带系数和单位的值</returns>
        public string GetValueWithScalerAndUnit(string data, int scaler, string unit)
        {
            // Returns the input unchanged when the scaler is 0, so only a nonzero scaler needs the
            // text to parse as a whole number.
            string strValue = data;

            if (data == "") return data;

            if (scaler != 0)
            {
                // Multiplies the integer by 10 to the power of the scaler; "22000" with -2 becomes
                // 220, and the caller then gets "220 V".
                strValue = (Convert.ToInt64(data) * Math.Pow(10, (double)scaler)).ToString();
            }

            // The unit is trimmed and added after one space; an empty unit leaves the number bare.
            if (unit != "")
            {
                strValue = strValue + " " + unit.Trim();
            }
            return strValue;
        }

        #endregion

        #region 选择所有项目

        /// <summary>
        /// Checks or clears every list item to match the box; unchecking the box clears all items,
        /// including ones ticked by hand.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < listEvent.Items.Count; i++)
            {
                listEvent.SetItemChecked(i, ckAll.Checked);
            }
        }
        #endregion

        #region 停止
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Takes effect only at the next loop pass of a running read or write, not in the
            // middle of a meter call.
            stop = true;
        }

        #endregion

        #region 编程
        /// <summary>
        /// Sends the same write to every checked event, using the same settings and handshake as
        /// the read handler. The grid is cleared here as well, although no rows are added.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";

            string COM = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baud1 = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint total = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string passWord = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(COM, baud1);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), strMeterNo);
            protocol.Password = passWord;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = wait;

            string errInfo = "";
            stop = false;

            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref errInfo))//握手失败
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errInfo));
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string rd = string.Empty;
                string obis;
                string eventType = string.Empty;
                dataGridView1.Rows.Clear();
                for (int i = 0; i < listEvent.Items.Count; i++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    if (!listEvent.GetItemChecked(i)) continue;

                    string eventCode = (i + 20).ToString().PadLeft(2, '0');

                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData" + eventCode) + "......");

                    //读取obis,class id
                    rd = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    rd = string.Format(rd, eventCode);
                    DataTable tab = database.GetTable(rd);
                    if (tab.Rows.Count == 0) continue;
                    obis = tab.Rows[0]["Obis"].ToString();
                    string[] str = obis.Split('.');
                    obis = "";
                    for (int j = 0; j < str.Length; j++) obis += Convert.ToByte(str[j]).ToString("X2");
                    // The target is the ClassID plus the hex Obis with a suffix that differs from
                    // the one used for reading.
                    eventType = tab.Rows[0]["ClassID"].ToString() + obis + "01";

                    // Sets the protocol to write mode with fixed data "0F00" for each event; the
                    // values come from the code as they stand.
                    protocol.WriteOrAction = 2;
                    protocol.MeterCmd = eventType;
                    protocol.WriteData = "0F00";

                    // A failed write is logged and the loop goes on with the next checked event
                    // rather than stopping.
                    bool result = protocol.Write();
                    if (!result)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }

        }
        #endregion

        #region 导出
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports whatever the grid currently holds, so it should follow a read; the
                // finally block restores the cursor if the export throws.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion
    }
}
