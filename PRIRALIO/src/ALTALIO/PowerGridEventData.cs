/*
 * A user control that reads one kind of event log from a meter over a serial link and shows it in
 * a grid, with an option to export the grid to Excel. On Load it fills the labels and the
 * event-type list from the language table. Clicking the read button loads port and meter settings
 * from sys.cfg, opens a protocol session, looks up the selected event type's command row in the
 * database, and sends either a plain read or a read bounded by the two date pickers. The reply is
 * split into records by DisplayEventInGrid, which turns each record into one grid row.
 */
using System;
using System.Windows.Forms;
using Protocol;
using IniFiles;
using Excel = Microsoft.Office.Interop.Excel;
using Database;
using System.Data;
using PRIRALIO.Properties;
using System.Drawing;

namespace PRIRALIO.ALTALIO
{
    public partial class PowerGridEventData : UserControl
    {
        /// <summary>
        /// Stored as a plain Form, but cast to Main_ALTALIO whenever a line is written to the log
        /// pane.
        /// </summary>
        private Form main;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of every read and checked once per loop pass after DoEvents, so the
        /// read can return early between passes.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the Command_DLMS_Event rows that hold the ClassID and Obis for each event
        /// type.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        public PowerGridEventData(Main_ALTALIO m, bool canread)
        {
            InitializeComponent();
            main = m;
            // canread only sets the button's starting state; the read handler's finally block sets
            // it enabled again after each read.
            btnReadMeter.Enabled = canread;
        }

        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("EventData05");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            gbTimeRange.Text = lang.GetLanguage("EventTypeTimeRange");
            btnExport.Text = lang.GetLanguage("Export");

            // The order of these three items matters: the read handler turns SelectedIndex 0, 1, 2
            // into EventID "01", "02", "03", which are the same suffixes as these language keys.
            cmbEventType.Items.Add(lang.GetLanguage("EventData01"));
            cmbEventType.Items.Add(lang.GetLanguage("EventData02"));
            cmbEventType.Items.Add(lang.GetLanguage("EventData03"));


            // Selecting the first item here means SelectedIndex is never -1 when a read starts, so
            // the EventID is at least "01".
            cmbEventType.SelectedIndex = 0;

        }

        private void NormalEventData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // Columns are looked up by the names set in the designer, so renaming a column there
            // breaks these lines.
            dataGridView1.Columns["Index"].HeaderText = lang.GetLanguage("Index");
            dataGridView1.Columns["Time"].HeaderText = lang.GetLanguage("Time");
            dataGridView1.Columns["Event"].HeaderText = lang.GetLanguage("Event");
            dataGridView1.Columns["EventData"].HeaderText = lang.GetLanguage("Data");
        }

        /// <summary>
        /// 读取电表数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Each setting has a default, so a missing sys.cfg or key still gives a usable value.
            // A value that is present but not numeric makes the Convert calls throw before the
            // port is opened.
            string comPort = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopCount = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol stTool = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            stTool.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string pri_addr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meter_addr = ini.ReadStrValue("Config", "MeterAddr", "");
            string psw = ini.ReadStrValue("Config", "Password", "");

            stTool.SetCom(comPort, baudRate);
            // Both addresses are left-padded to at least two characters, so a configured "5" is
            // sent as "05".
            stTool.SetPara(pri_addr.PadLeft(2, '0'), meter_addr.PadLeft(2, '0'), meterno);
            stTool.Password = psw;
            stTool.EK = null;
            stTool.SleeppingTime = sleeptime;
            stTool.WaittingTime = waitingtime;
            string factory = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;

                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake, factory is used as a language key for the error dialog
                // and the method returns. The finally block still resets the meter and closes the
                // port.
                if (!stTool.ShakingHand(ref factory))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + stTool.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(factory));
                    return;
                }
                else
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string readdata = string.Empty, cmd = string.Empty;

                // The loop runs a single pass (i is always 0), so only the event type chosen in
                // the combo box is read.
                for (int i = 0; i < 1; i++)
                {
                    // DoEvents lets the UI repaint during the read, and lets other events run,
                    // before the stop flag is checked.
                    Application.DoEvents();
                    if (stop) return;

                    string id = "";
                    switch (i)
                    {
                        case 0:
                            // Example: the third list item has SelectedIndex 2, which gives id
                            // "03". The same id picks both the log text key "EventData03" and the
                            // database row.
                            id = (cmbEventType.SelectedIndex + 1).ToString().PadLeft(2, '0');
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData" + id) + "......");
                            break;
                        default:
                            break;
                    }
                    cmd = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    cmd = string.Format(cmd, id);
                    DataTable dt = database.GetTable(cmd);
                    // If no command row exists for this EventID, nothing is sent and the grid
                    // keeps its previous contents.
                    if (dt.Rows.Count == 0)
                        continue;
                    cmd = dt.Rows[0]["Obis"].ToString();
                    cmd = format.OBISToString(cmd);
                    // Builds the request from the row's ClassID text, the converted OBIS text and
                    // the suffix "0200". This string is sent as-is when "all data" is selected.
                    readdata = dt.Rows[0]["ClassID"].ToString() + cmd + "0200";

                    if (rbAllData.Checked)
                        stTool.MeterCmd = readdata;
                    else
                    {
                        int tmpYear = dtTimeFrom.Value.Year;
                        int tmpMonth = dtTimeFrom.Value.Month;
                        int tmpDay = dtTimeFrom.Value.Day;
                        // DayOfWeek gives 0 for Sunday through 6 for Saturday, padded to two
                        // digits. Only Sunday's "00" is replaced, so the week field runs "01" to
                        // "07" with Sunday as "07".
                        string tmpWeek = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // Each timestamp is 24 hex digits. Example: Sunday 2023-05-14 13:45 gives
                        // "07E7" + "05" + "0E" + "07" + "0D" + "2D" + "0000000000". Seconds are
                        // always sent as zero.
                        string tmpFromDateTime = tmpYear.ToString("X4") +
                            tmpMonth.ToString("X2") +
                            tmpDay.ToString("X2") +
                            tmpWeek +
                            dtTimeFrom.Value.Hour.ToString("X2") +
                            dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";


                        tmpYear = dtTimeTo.Value.Year;
                        tmpMonth = dtTimeTo.Value.Month;
                        tmpDay = dtTimeTo.Value.Day;
                        tmpWeek = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string tmpToDateTime = tmpYear.ToString("X4") +
                            tmpMonth.ToString("X2") +
                            tmpDay.ToString("X2") +
                            tmpWeek +
                            dtTimeTo.Value.Hour.ToString("X2") +
                            dtTimeTo.Value.Minute.ToString("X2") + "0000000000";



                        // The two timestamps are placed inside a fixed hex prefix, a separator and
                        // a trailing "0100". The picker values are used as they are, with no check
                        // that the From time is earlier than the To time.
                        string tmp = "010204020412000809060000010000FF0F02120000090C" + tmpFromDateTime +
                            "090C" + tmpToDateTime + "0100";

                        // A ranged read uses the suffix "0201" followed by the range block,
                        // instead of the plain "0200".
                        stTool.MeterCmd = dt.Rows[0]["ClassID"].ToString() + cmd + "0201" + tmp;

                    }
                    readdata = stTool.Read();

                    // A null or empty reply is logged as a failure and the grid is not touched.
                    // Any other reply replaces the grid contents.
                    if (readdata == null || readdata == "")
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + stTool.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        switch (i)
                        {
                            default:
                                DisplayEventInGrid(readdata);
                                break;
                        }
                    }

                }
            }
            finally
            {
                // Runs on every exit path, including the early handshake return and any exception.
                // It resets the meter, closes the port and restores the cursor and the button.
                stTool.ResetMeter();
                stTool.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Multiplies the integer value by 10 raised to scaler and appends the trimmed unit after a
        /// space. Example: "23015", -2, "V" gives "230.15 V". An empty string is returned
        /// unchanged, and text that is not an integer makes Convert.ToInt64 throw.
        /// </summary>
        public string GetValueWithScalerAndUnit(string data, int scaler, string unit)
        {
            string returnValue = "";
            if (data == "") return data;

            returnValue = ((Convert.ToInt64(data)) * Math.Pow(10, scaler)).ToString();
            if (unit != "")
            {
                returnValue = returnValue + " " + unit.Trim();
            }
            return returnValue;

        }
        /// <summary>
        /// Fills the grid from a decoded reply. Records are separated by '&amp;' and fields by ','.
        /// The fields are, in order, time, event code, then one extra value. Extra fields beyond
        /// these three are ignored.
        /// </summary>
        private void DisplayEventInGrid(string s)
        {
            string tmp = "";
            // The grid is cleared first, so a reply of exactly "0100" leaves an empty grid.
            dataGridView1.Rows.Clear();
            if (s == "0100") return;
            s = format.GetDetailData_DLMS(s);
            string[] datas = s.Split('&');
            int eventid = 0;
            for (int i = 0; i < datas.Length; i++)
            {
                dataGridView1.Rows.Add();
                string[] data = datas[i].Split(',');
                // j runs one past the field count because column 0 holds the row number and column
                // j shows field j-1. A record with fewer fields fills fewer columns and does not
                // index past its end.
                for (int j = 0; j < data.Length + 1; j++)
                {
                    switch (j)
                    {
                        case 0:
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                            break;
                        case 1:
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = format.FormatDateTime(data[j - 1], true, false);
                            break;
                        case 2:
                            // eventid is saved from the second field because column 3 is formatted
                            // according to it. This only works because fields are handled in
                            // order.
                            eventid = Convert.ToInt16(data[j - 1]);
                            string eventstring = lang.GetLanguage("Event" + data[j - 1]);
                            // If there is no translation for "Event" plus the code, the raw code
                            // is shown instead.
                            if (eventstring == "") eventstring = data[j - 1];
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = eventstring;

                            break;
                        case 3:
                            switch (eventid)
                            {
                                case 21:
                                    if (data[j - 1] == "1")
                                        tmp = "auto demand reset";
                                    else if (data[j - 1] == "2")
                                        tmp = "manual demand reset";
                                    else
                                        tmp = "";
                                    break;
                                case 24:
                                case 25:
                                    if (data[j - 1] == "16")
                                        tmp = "reader";
                                    else if (data[j - 1] == "17")
                                        tmp = "programmer";
                                    else if (data[j - 1] == "18")
                                        tmp = "admin";
                                    else if (data[j - 1] == "19")
                                        tmp = "manager";

                                    else
                                        tmp = "";
                                    break;
                                case 20:
                                    tmp = lang.GetLanguage("ProgramType" + data[j - 1]);
                                    break;
                                case 62:
                                case 63:
                                    // Scaler -3 turns the raw value into amperes. For example,
                                    // 12500 becomes 12.5 A.
                                    tmp = lang.GetLanguage("OverLoadValue") + "=" + GetValueWithScalerAndUnit(data[j - 1], -3, "A");
                                    break;
                                case 64:
                                    tmp = format.GetRelayReason(data[j - 1]);
                                    break;
                                case 85:
                                case 86:
                                    tmp = lang.GetLanguage("NoPowerTimes") + "=" + data[j - 1];
                                    break;

                                case 88:
                                case 90:
                                case 92:
                                case 89:
                                case 91:
                                case 93:
                                    tmp = lang.GetLanguage("Counts") + "=" + data[j - 1];
                                    break;
                                case 96:
                                case 98:
                                case 100:
                                    // Voltage fields use scaler -2. For example, 22000 becomes 220
                                    // V.
                                    tmp = lang.GetLanguage("NoPowerBeginVoltage") + "=" + GetValueWithScalerAndUnit(data[j - 1], -2, "V");
                                    break;
                                case 97:
                                case 99:
                                case 101:
                                case 115:
                                case 117:
                                case 119:
                                    tmp = lang.GetLanguage("MinValue") + "=" + GetValueWithScalerAndUnit(data[j - 1], -2, "V");
                                    break;
                                case 104:
                                case 106:
                                case 108:
                                    tmp = lang.GetLanguage("OverPowerBeginVoltage") + "=" + GetValueWithScalerAndUnit(data[j - 1], -2, "V");
                                    break;
                                case 105:
                                case 107:
                                case 109:
                                    tmp = lang.GetLanguage("MaxValue") + "=" + GetValueWithScalerAndUnit(data[j - 1], -2, "V");
                                    break;
                                case 114:
                                case 116:
                                case 118:
                                    tmp = lang.GetLanguage("CutPhaseBeginVoltage") + "=" + GetValueWithScalerAndUnit(data[j - 1], -2, "V");
                                    break;
                                case 142:
                                case 143:
                                    // Scaler 0 leaves the number unchanged and only appends the
                                    // unit.
                                    tmp = lang.GetLanguage("LeastTime") + "=" + GetValueWithScalerAndUnit(data[j - 1], 0, "min.");
                                    break;
                                default:
                                    tmp = "";
                                    break;
                            }
                            // A raw value of "65535" always blanks the data cell, whatever text
                            // the event code produced.
                            if (data[j - 1] == "65535") tmp = "";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = tmp;
                            break;
                    }
                }

            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {


            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The grid is passed as it is shown, so the export holds whatever the last read
                // left in it, which may be nothing.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
