/*
 * Reads event records from a meter over a DLMS serial link and lists them in a grid, and can also
 * send one write command per selected event. On load it fills a checked list with 26 names keyed
 * EventData20 to EventData45, so an item's position plus 20 is its event code. The read and write
 * handlers follow the same order: take settings from sys.cfg, shake hands, then do one database
 * lookup and one meter request per checked event. Between events they poll a shared stop flag, and
 * they close the port in finally. Read replies go through DisplayEventInGrid, which splits them
 * into rows and formats the data column by event code; the grid can then be exported.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Database;
using UsbKeyApp;
using PRIRALIO.Properties;
using Protocol;

namespace PRIRALIO.ZALDEREX
{
    public partial class CurAndVolEventData : UserControl
    {
        /// <summary>
        /// Owner form used only for logging; each handler casts it to Main_ZALDEREX to call
        /// WriteLogInRichedit.
        /// </summary>
        Form main;
        /// <summary>
        /// canread and canwrite only set the initial enabled state of the read and write buttons.
        /// </summary>
        public CurAndVolEventData(Main_ZALDEREX m, bool canread, bool canwrite)
        {
            InitializeComponent();

            // The handlers cast main back to Main_ZALDEREX for logging, so it must be that type.
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// Shared helpers for captions, reply parsing and error dialogs.
        /// </summary>
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cancel flag shared by the read and write loops; both clear it at start and btnStop_Click
        /// sets it.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Source of the Command_DLMS_Event table, which gives each two-digit event code the
        /// ClassID and dotted Obis used to build the meter command.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// 获取本土化语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // Captions are looked up by key; the column lookups below use the Name values the
            // designer gave the grid columns, so renaming a column there breaks these lines.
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

        /// <summary>
        /// 载入Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NormalEventData_Load(object sender, EventArgs e)
        {
            // Font settings come from sys.cfg in the startup folder, the same file the read and
            // write handlers take port and meter settings from.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini, this);   

            GetLocalLanguage();

            // Item i stands for event code i + 20, e.g. index 0 is code 20 and index 25 is code
            // 45; both handlers rebuild the code from the index this way, so the list must not be
            // sorted or reordered.
            for (int i = 20; i <= 45; i++)
            {
                listEvent.Items.Add(lang.GetLanguage("EventData" + i.ToString().PadLeft(2, '0')));
            }
        }

        /// <summary>
        /// 读取表计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Each setting has a fallback, but the Convert calls throw if the file holds a value
            // that is not a number or, for RS485, not True/False.
            string com = ini.ReadStrValue("COM", "COM", "COM1");    //取得配置文件中的串口
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));  //取得波特率
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM","SleeppingTime","200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));  //取得抄读该订户的次数
            stop = false;

            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string No = ini.ReadStrValue("Config", "MeterNo", "");
            string PA = ini.ReadStrValue("Config", "PriAddr", "17");
            string MA = ini.ReadStrValue("Config", "MeterAddr", "");
            string Pass = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baud);
            // Addresses are left-padded to two characters, so an empty MeterAddr becomes "00" and
            // a PriAddr of 5 becomes "05".
            p.SetPara(PA.PadLeft(2, '0'), MA.PadLeft(2, '0'), No);
            p.Password = Pass;
            p.HLSkey = null;
            p.SleeppingTime = sleepTime;
            p.WaittingTime = waitTime;
            string key = "";

            stop = false;
            FormatData f = new FormatData();


            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the protocol fills key, which is used as a language key for the error
                // dialog; returning here still runs finally, so the port is closed and the cursor
                // reset.
                if (!p.ShakingHand(ref key))   //握手
                {
                    (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(key));
                    return;
                }
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmdItem = string.Empty;
                string cmd = string.Empty;
                // Cleared once per read, so the grid holds only the events read in this pass.
                dataGridView1.Rows.Clear();
                for (int i = 0; i < listEvent.Items.Count; i++)
                {
                    // DoEvents lets a Stop click run and set the flag; stopping keeps rows already
                    // added and still closes the port in finally.
                    Application.DoEvents();
                    if (stop) return;
                    if (!listEvent.GetItemChecked(i)) continue;
                    string EventCode = (i + 20).ToString().PadLeft(2, '0');//事件代码

                    (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black,lang.GetLanguage("EventData"+EventCode)+ "......");

                    cmdItem = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    cmdItem = string.Format(cmdItem, EventCode);
                    DataTable dt = database.GetTable(cmdItem);
                    // A code with no row in the command table is skipped, leaving its log line
                    // with no success or failure text.
                    if (dt.Rows.Count == 0) continue;
                    cmdItem = dt.Rows[0]["Obis"].ToString();  
                    // The dotted Obis becomes hex, one byte per part, e.g. "1.2.3" becomes
                    // "010203"; a part that is empty, not a number or above 255 makes
                    // Convert.ToByte throw.
                    string[] b = cmdItem.Split('.'); cmdItem = "";
                    for (int j = 0; j < b.Length; j++) cmdItem += Convert.ToByte(b[j]).ToString("X2");
                    cmd = dt.Rows[0]["ClassID"].ToString() + cmdItem + "0200";

                    // With all data selected the command is ClassID, Obis hex and the suffix
                    // "0200"; otherwise the suffix is "0201" followed by a block that carries the
                    // chosen time range.
                    if (rbAllData.Checked)
                        p.MeterCmd = cmd;
                    else
                    {
                        int year = dtTimeFrom.Value.Year;
                        int month = dtTimeFrom.Value.Month;
                        int day = dtTimeFrom.Value.Day;
                        // DayOfWeek is 0 for Sunday to 6 for Saturday; after padding, "00" is
                        // replaced by "07", so Sunday becomes 07 and Monday stays 01.
                        string dow = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // Each bound is 24 hex characters: year as four hex digits, then month,
                        // day, weekday, hour and minute as two each, then ten zeros; month 12
                        // gives "0C" and hour 14 gives "0E". Seconds are dropped.
                        string timeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dow
                                          + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                        year = dtTimeTo.Value.Year;
                        month = dtTimeTo.Value.Month;
                        day = dtTimeTo.Value.Day;
                        dow = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string timeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dow
                                          + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                        // The prefix and tail are fixed; only timeFrom and timeTo change, each
                        // placed after "090C".
                        string parseEntry = "0102" + "04" + "02" + "04" + "1200" + "08" + "09" + "06" + "0000010000FF" + "0F" + "02" + "12" + "0000" + "09" + "0C"
                            + timeFrom + "090C" + timeTo + "01" + "00";
                        p.MeterCmd = dt.Rows[0]["ClassID"].ToString() + cmdItem + "0201" + parseEntry ;
                    }


                    // A null or empty reply is logged as a failure and the next event is tried;
                    // any other reply goes to the grid with its event code.
                    cmdItem = p.Read();
                    if (cmdItem == "" || cmdItem == null)
                    {
                        (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                        (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    DisplayEventInGrid(cmdItem,EventCode);
                }
            }
            finally
            {
                // Runs on success, stop, handshake failure or an exception, so the meter session
                // is reset and the port closed whenever the handler leaves.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 在表格中显示事件记录
        /// </summary>
        /// <param name="s"></param>
        private void DisplayEventInGrid(string s,string eventCode)
        {
            // An exact reply of "0100" adds no rows.
            if (s == "0100") return;
            s = format.GetDetailData_DLMS(s);
            // The formatted text is split into records on '&' and each record into fields on ',';
            // each record becomes one grid row.
            string[] aRecord = s.Split('&');
            for (int i = 0; i < aRecord.Length; i++)
            {
                // Only the first row of an event code shows the event name, and the No. column
                // restarts at 1 for each code.
                if (i == 0)
                    this.dataGridView1.Rows.Add("", lang.GetLanguage("EventData"+eventCode));
                else
                    this.dataGridView1.Rows.Add();
                // Moving the current cell to the new row scrolls the grid to it as rows arrive.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                string[] aEntry = aRecord[i].Split(',');
                // j runs one past the field count because j = 0 writes the row number: field 0
                // goes to BeginTime, field 1 to EndTime, field 2 to Data; later fields are ignored
                // and a shorter record leaves later columns empty.
                for (int j = 0; j < aEntry.Length + 1; j++)
                {
                    string unit = "";  //计量单位 
                    switch (j)
                    {
                        case 0:
                            this.dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                            break;
                        case 1:
                        case 2:
                            // Cell j + 1 puts j = 1 in column 2 and j = 2 in column 3, while the
                            // field read is j - 1.
                            this.dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value =format.FormatDateTime(aEntry[j-1], true, false);
                            break;
                        case 3:
                            // Codes not listed here (22, 23, 27 to 29 and 45) leave the Data cell
                            // empty.
                            switch (eventCode)
                            {
                                case "20":  //总掉电次数
                                    // Counts are parsed as decimal UInt16, so a value above 65535
                                    // or with non-digits throws, ending the whole read after its
                                    // finally block closes the port.
                                    this.dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = lang.GetLanguage("NoPowerTimes") + "=" + Convert.ToUInt16(aEntry[j-1]);
                                    break;
                                case "21":
                                    this.dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = lang.GetLanguage("NoPowerTime") + "=" + Convert.ToUInt16(aEntry[j-1]) + " min.";
                                    break;
                                case "24": case "25": case "26": //当前/最后?(N)及最近一次反向有功电能减计数总次数
                                    this.dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = lang.GetLanguage("ReverseTimes") + "=" + Convert.ToUInt16(aEntry[j-1]);
                                    break;
                                case "30": case "31": case "32": case "36": case "37": case "38": case "42": case "43": case "44":
                                    // Minimum and maximum readings are scaled by 10^-2 with unit
                                    // V.
                                    this.dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = lang.GetLanguage("MinValue") + "=" + GetValueWithScalerAndUnit(aEntry[j - 1], -2, "V");
                                    break;
                                case "33": case "34": case "35": case "39": case "40": case "41":
                                    this.dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = lang.GetLanguage("MaxValue") + "=" + GetValueWithScalerAndUnit(aEntry[j - 1], -2, "V");
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 获取继电器事件的原因
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private string GetRelayReason(string s)
        {
            string res = "";

            // The code is parsed as hexadecimal, so "0A" is 10 and, like any value outside 1 to 8,
            // gives the Unknow text; 1 and 3, and 2 and 4, share a text.
            switch (Convert.ToUInt16(s, 16))
            {
                case 1: case 3:
                    res = lang.GetLanguage("remote_disconnect");
                    break;
                case 2: case 4:
                    res = lang.GetLanguage("remote_reconnect");
                    break;
                case 5:
                    res = lang.GetLanguage("manual_reconnect");
                    break;
                case 6:
                    res = lang.GetLanguage("manual_disconnect");
                    break;
                case 7:
                    res = lang.GetLanguage("local_disconnect");
                    break;
                case 8:
                    res = lang.GetLanguage("local_reconnect");
                    break;
                default:
                    res = lang.GetLanguage("Unknow");
                    break;
            }

            return res;


        }

        //获取*10^scale的值
        public string GetValueWithScalerAndUnit(string data, int scaler, string unit)
        {

            string res = "";

            // Empty data comes back empty, with no unit.
            if (data == "") return data;
            if (scaler != 0)
            {
                // Data must be decimal integer text; it is multiplied by 10^scaler as a double,
                // e.g. "23012" with -2 gives about 230.12 in the default double format.
                res = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            if (unit != "")
            {
                // The unit is trimmed and joined with one space, giving "230.12 V" in the example
                // above.
                res = res + " " + unit.Trim();
            }

            return res;
        }


        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Sets every event item to the box's state; items changed one by one afterwards do not
            // update the box.
            for (int i = 0; i < listEvent.Items.Count; i++)
            {
                listEvent.SetItemChecked(i, ckAll.Checked);
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only raises the flag; the running loop sees it at its next event, so a request
            // already sent still finishes.
            stop = true;
        }


        /// <summary>
        /// 写表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Same port, meter and handshake setup as the read handler; the two must be changed
            // together.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");    //取得配置文件中的串口
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));  //取得波特率
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));  //取得抄读该订户的次数
            stop = false;

            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string No = ini.ReadStrValue("Config", "MeterNo", "");
            string PA = ini.ReadStrValue("Config", "PriAddr", "17");
            string MA = ini.ReadStrValue("Config", "MeterAddr", "");
            string Pass = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baud);
            p.SetPara(PA.PadLeft(2, '0'), MA.PadLeft(2, '0'), No);
            p.Password = Pass;
            p.HLSkey = null;
            p.SleeppingTime = sleepTime;
            p.WaittingTime = waitTime;
            string key = "";

            stop = false;
            FormatData f = new FormatData();


            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref key))   //握手
                {
                    (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(key));
                    return;
                }
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmdItem = string.Empty;
                string cmd = string.Empty;
                // The grid is cleared even though writing adds no rows.
                dataGridView1.Rows.Clear();
                for (int i = 0; i < listEvent.Items.Count; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    if (!listEvent.GetItemChecked(i)) continue;
                    string EventCode = (i + 20).ToString().PadLeft(2, '0');//事件代码

                    (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData" + EventCode) + "......");

                    cmdItem = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    cmdItem = string.Format(cmdItem, EventCode);
                    DataTable dt = database.GetTable(cmdItem);
                    if (dt.Rows.Count == 0) continue;
                    cmdItem = dt.Rows[0]["Obis"].ToString();
                    string[] b = cmdItem.Split('.'); cmdItem = "";
                    for (int j = 0; j < b.Length; j++) cmdItem += Convert.ToByte(b[j]).ToString("X2");
                    // The write command is ClassID, Obis hex and "01", sent with the fixed data
                    // "0F00" for each checked event; WriteOrAction is set to 2 on each pass before
                    // Write.
                    cmd = dt.Rows[0]["ClassID"].ToString() + cmdItem + "01";

                    p.WriteOrAction = 2;
                    p.MeterCmd = cmd;
                    p.WriteData = "0F00";
                    bool r = p.Write();
                    // A failed write is logged with the protocol's error text and the loop goes on
                    // to the next event.
                    if (!r)
                    {
                        (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                        (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    
                }
            }
            finally
            {
                // Resets the meter session and closes the port however the handler leaves,
                // including stop and handshake failure.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }
        

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports the rows currently in the grid; finally restores the cursor even if
                // saving throws.
                ExportFileTool.SaveToExcel(this.dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
