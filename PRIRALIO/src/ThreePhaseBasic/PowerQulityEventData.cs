/*
 * Reads power-quality event records from a meter and shows them in a grid, with export to Excel.
 * The read handler loads serial and meter settings from sys.cfg, configures a DLMS Protocol object
 * and handshakes. It then takes the event's ClassID and Obis from the Command_DLMS_Event table and
 * builds either an all-records request or a time-range request from the two pickers. A non-empty
 * reply goes to DisplayEventInGrid, which splits it into rows and columns. Progress and failures
 * are written through the owning Main_ThreePhaseBasic form's log.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using IniFiles;

namespace PRIRALIO.ThreePhaseBasic
{
    public partial class PowerQulityEventData : UserControl
    {
        /// <summary>
        /// The owner is stored as a plain Form and cast back to Main_ThreePhaseBasic at each log
        /// call. canread only sets the read button's starting state, because the read handler's
        /// finally block re-enables the button after every read.
        /// </summary>
        public PowerQulityEventData(Main_ThreePhaseBasic m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Replaces the designer's fixed captions with texts looked up by key in the language file.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("EventData00");//"电能质量事件"
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");//"所有数据"
            rbSelectTime.Text = lang.GetLanguage("From");//"从"
            lbTo.Text = lang.GetLanguage("To");//"到"
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
            btnExport.Text = lang.GetLanguage("Export");
        }

        Form main;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Reset to false at the start of each read and checked on each loop pass, right after
        /// DoEvents; when it is set the handler returns, and the finally block still cleans up.
        /// </summary>
        bool stop = false;

        //存储数据库对象
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Only the first three column headers are relabelled here; Reason, Phase and LeastTime
        /// keep their designer header text.
        /// </summary>
        private void NormalEventData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            dataGridView1.Columns["Index"].HeaderText = lang.GetLanguage("Index");//"No."
            dataGridView1.Columns["Time"].HeaderText = lang.GetLanguage("Time");//"发生时间"
            dataGridView1.Columns["Event"].HeaderText = lang.GetLanguage("Event");//"事件内容"
        }

        /// <summary>
        /// Each value has a default when the key is absent, such as COM1 at 1200 baud. The numeric
        /// settings go through Convert, which throws on non-numeric text before the try block is
        /// entered, so such an error skips the cleanup in finally.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string serialName = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(serialName, baudRate);
            // PadLeft only widens short values, for example "1" becomes "01", an empty address
            // becomes "00", and longer strings are passed unchanged.
            p.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            p.Password = password;
            p.EK = null;
            p.SleeppingTime = sleeppingTime;
            p.WaittingTime = waittingTime;
            string result = "";

            FormatData format = new FormatData();

            // The finally block runs on every exit, including the early returns after a failed
            // handshake or a stop, so the meter is reset, the port is closed and the cursor and
            // button are restored.
            try
            {
                btnReadMeter.Enabled = false;
                //修改指针类型
                this.Cursor = Cursors.WaitCursor;

                //握手
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref result))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    // ShakingHand fills result through ref, and that value is used as the language
                    // key for the error dialog.
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmd2 = string.Empty;
                string cmd3 = string.Empty;
                // The loop makes a single pass with i = 0; both switch statements are keyed on i
                // to choose the event ID and how the reply is displayed.
                for (int i = 0; i < 1; i++)//逐条事件读取
                {
                    Application.DoEvents();
                    if (stop) return;

                    string eventID = "";
                    switch (i)
                    {
                        case 0:
                            eventID = "00";//查询事件类对象属性
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData" + eventID) + "......");
                            break;
                    }
                    cmd3 = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    cmd3 = string.Format(cmd3, eventID);
                    // If there is no command row for this event ID, nothing is sent and the loop
                    // moves to its next pass.
                    DataTable dt1 = database.GetTable(cmd3);

                    //如果没有该命令转到下一条
                    if (dt1.Rows.Count == 0) continue;

                    cmd3 = dt1.Rows[0]["Obis"].ToString();
                    cmd3 = format.OBISToString(cmd3);
                    // The all-records request is ClassID, then the converted OBIS string, then the
                    // suffix "0200"; the time-range branch uses "0201" followed by a selector
                    // instead.
                    cmd2 = dt1.Rows[0]["ClassID"].ToString() + cmd3 + "0200";

                    if (rbAllData.Checked)
                        p.MeterCmd = cmd2;
                    else
                    {
                        int year = dtTimeFrom.Value.Year;
                        int month = dtTimeFrom.Value.Month;
                        int day = dtTimeFrom.Value.Day;
                        // DayOfWeek counts Sunday as 0, so after padding Sunday gives "00", which
                        // is replaced by "07", while Tuesday stays "02".
                        string dayOfWeek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // Each part is hex: for example, year 2024 gives "07E8", month 3 gives
                        // "03", day 15 gives "0F" and hour 13 gives "0D". The ten trailing zeros
                        // bring the string to 24 hex characters, which is 12 bytes and matches the
                        // "0C" length that precedes it in cmd4.
                        string dateTimeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayOfWeek +
                            dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                        year = dtTimeTo.Value.Year;
                        month = dtTimeTo.Value.Month;
                        day = dtTimeTo.Value.Day;
                        dayOfWeek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string dateTimeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayOfWeek +
                            dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                        // The constant segments are sent exactly as written; only dateTimeFrom and
                        // dateTimeTo change, and each is preceded by "09" and "0C".
                        string cmd4 = "0102" + "0402" + "0412" + "00" + "08090600000100" + "00" + "FF0F" +
                            "02" + "12" + "0000" + "09" + "0C" + dateTimeFrom + "09" + "0C" + dateTimeTo + "0100";
                        p.MeterCmd = dt1.Rows[0]["ClassID"].ToString() + cmd3 + "0201" + cmd4;
                    }

                    // An empty or null reply is logged with ReturnErrorInfo, and that event is
                    // skipped without touching the grid.
                    result = p.Read();

                    if (result == "" || result == null)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    switch (i)
                    {
                        case 0:
                            DisplayEventInGrid(result);
                            break;

                    }
                }
            }
            finally
            {
                p.ResetMeter();//把表计设置为监控模式
                p.CloseCom();

                //修改指针类型
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// The grid is always cleared first, so a "0100" reply leaves it empty. Otherwise
        /// GetDetailData_DLMS produces records separated by '&amp;' with fields separated by ','.
        /// Column 0 holds the 1-based record number, and field k goes into column k+1, so the inner
        /// loop runs one step past the field count.
        /// </summary>
        private void DisplayEventInGrid(string s)
        {
            dataGridView1.Rows.Clear();

            //清空
            if (s == "0100") return;

            s = format.GetDetailData_DLMS(s);

            string[] str1 = s.Split('&');
            for (int i = 0; i < str1.Length; i++)
            {
                dataGridView1.Rows.Add();
                string[] str2 = str1[i].Split(',');
                for (int j = 0; j < str2.Length + 1; j++)
                {
                    if (j == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        // Any field exactly 24 characters long is shown as a date-time, whatever
                        // its column. Shorter or longer fields are mapped by column, and a column
                        // with no case, such as column 1, is left blank.
                        if (str2[j - 1].Length != 24)
                        {
                            string cellValue = "";
                            switch (j)
                            {
                                case 2://电能质量事件类型
                                    // Only the codes 160, 161 and 162 are renamed to T1, T2 and
                                    // T3; any other code is shown as it is.
                                    if (str2[j - 1] == "160")
                                        cellValue = "T1";
                                    else if (str2[j - 1] == "161")
                                        cellValue = "T2";
                                    else if (str2[j - 1] == "162")
                                        cellValue = "T3";
                                    else
                                        cellValue = str2[j - 1];
                                    break;
                                case 3://原因
                                    // Numeric reasons 1 to 4 become the texts GridQutReason1 to
                                    // GridQutReason4; other numbers are shown raw. Convert.ToInt16
                                    // throws if the field is not a number.
                                    if (Convert.ToInt16(str2[j - 1]) >= 1 && Convert.ToInt16(str2[j - 1]) <= 4)
                                    {
                                        cellValue = lang.GetLanguage("GridQutReason" + str2[j - 1]); //原因
                                    }
                                    else
                                        cellValue = str2[j - 1];
                                    break;
                                case 4://相别
                                    // Phase codes 1, 2 and 3 are shown as A, B and C; any other
                                    // value is shown unchanged.
                                    if (str2[j - 1] == "1")
                                        cellValue = "A";
                                    else if (str2[j - 1] == "2")
                                        cellValue = "B";
                                    else if (str2[j - 1] == "3")
                                        cellValue = "C";
                                    else
                                        cellValue = str2[j - 1];
                                    break;
                                case 5://持续时间
                                    // The duration is shown as received with a seconds unit added,
                                    // for example "12" becomes "12 s".
                                    cellValue = str2[j - 1] + " s";
                                    break;

                            }
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = cellValue;
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = format.FormatDateTime(str2[j - 1], true, false);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Passes the grid as it is currently displayed to the Excel exporter; the finally block
        /// restores the cursor even if the export throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                //修改指针类型
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                //修改指针类型
                this.Cursor = Cursors.Default;
            }
        }

    }
}
