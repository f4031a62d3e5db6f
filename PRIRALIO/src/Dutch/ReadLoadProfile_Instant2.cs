/*
 * Reads a load profile from a meter over a serial link and shows it in a grid. A Read click loads
 * the port settings from sys.cfg and does a handshake. It then reads the capture-column list,
 * which CreatLoadCurveGrid turns into grid headers and the shared units, scales and colIndex
 * arrays. Next it reads buffer packets in a loop, and each packet is appended to the grid by
 * DisplayLoadProfile_New. That order matters, because row formatting looks up each column's scale
 * and unit by position. The Stop button only sets a flag that the loop checks between packets;
 * Export writes whatever the grid currently holds.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.IO.Ports;
using IniFiles;

namespace PRIRALIO.Dutch
{
    public partial class ReadLoadProfile_Instant2 : UserControl
    {
        /// <summary>
        /// Stored as Form but cast to Main_Dutch wherever a log line is written; the constructor
        /// takes a Main_Dutch, so those casts hold.
        /// </summary>
        Form main;
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by btnStop_Click and cleared just before the packet loop starts. The click can only
        /// run while the loop is busy because the loop calls Application.DoEvents on the UI thread.
        /// </summary>
        private bool stop = false;
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Parallel to scales. Index i is the i-th capture column, not counting the NO. column, and
        /// there is room for 50 columns. Filled by CreatLoadCurveGrid and read when rows are
        /// formatted.
        /// </summary>
        private string[] units = new string[50];
        private int[] scales = new int[50];
        /// <summary>
        /// Position of the meter-status column among the capture columns, or -1 if there is none.
        /// Grid code adds 1 because grid column 0 holds the row number.
        /// </summary>
        private int colIndex = -1;

        /// <summary>
        /// canread only sets whether the Read button starts out enabled.
        /// </summary>
        public ReadLoadProfile_Instant2(Main_Dutch m, bool canread)
        {
            InitializeComponent();
            main = m;
            this.btnReadMeter.Enabled = canread;
        }
        /// <summary>
        /// Each array entry is a comma-separated "classid,obis,attribute" triple. The method
        /// rebuilds the grid columns and records each column's unit and power-of-ten scaler for
        /// later formatting.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // The columns and colIndex are reset together so a status column from an earlier read
            // does not carry over to a new column set.
            this.dataGridView1.Columns.Clear();
            colIndex = -1;
            int arraryLength = arrary.Length;

            // Added first, so grid column k always shows capture column k-1.
            this.dataGridView1.Columns.Add("Index", "NO.");
            #region 生成标题列
            // Splitting an empty reply on '&' gives one empty entry; in that case only the NO.
            // column is left.
            if (arrary[0] == "") return;
            for (int i = 0; i < arraryLength; i++)
            {
                string s = "";
                string[] childs = arrary[i].Split(',');
                string classid = childs[0];
                string obis = formatData.StringToOBIS(childs[1]);
                // A column whose OBIS is in this list is shown through GetMeterStatus. If several
                // columns match, the last one wins.
                if (obis == "0.0.96.10.1.255" || obis == "0.0.96.10.2.255" || obis == "0.0.96.10.4.255" || obis == "0.0.96.10.6.255" || obis == "0.0.96.10.8.255" || obis == "0.0.96.10.9.255")
                    colIndex = i;
                // Keys are padded to match the stored format. For example, attribute "2" becomes
                // "02" and class ID "3" becomes "0003".
                string attribute = childs[2].PadLeft(2, '0');

                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled so the values stay inside the SQL string literals.
                sql = string.Format(sql, classid.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));

                DataTable dt = database.GetTable(sql);


                // When a row is known, the header comes from the language table, either by Item or
                // by single-phase name, and the unit is appended in parentheses unless it is empty
                // or "null".
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string title = this.lang.GetLanguage("proFileItem0" + dt.Rows[0]["Item"].ToString());

                    string phase = FormatData.getSinglePhase(dt.Rows[0]["OBIS"].ToString());
                    if (phase != string.Empty)
                        title = this.lang.GetLanguage("ItemSinglePhase" + phase);

                    if (unit == "null" || unit == "")
                        s = title;
                    else
                        s = title + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // The scaler must parse as a 16-bit integer, otherwise Convert.ToInt16 throws.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // For an unknown item the header is the raw OBIS, and values are shown
                    // unscaled because the scaler is 0.
                    s = obis;
                    units[i] = "";
                    scales[i] = 0;
                }

                this.dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), s);
            }
            #endregion
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            // Missing keys fall back to the defaults shown: 1200 baud, 200 ms sleep, 1500 ms wait,
            // and RS485 false.
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";

            string portName = iniFile.ReadStrValue("COM", "COM", "");
            int baudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "Baudrate", "1200"));
            int sleepingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string priAddr = iniFile.ReadStrValue("Config", "PriAddr", "");
            string meterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            protocol.SetCom(portName, baudRate);
            protocol.SetPara(priAddr, meterAddr, "");
            // Uses the first System_Info row; an empty table throws here, before the try block.
            protocol.Password = this.database.GetTable("Select * From System_Info").Rows[0]["MeterPassword"].ToString().Trim();
            protocol.EK = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waitingTime;

            string error = "";


            // The columns are cleared before connecting, so any failure leaves an empty grid
            // rather than the old data.
            this.dataGridView1.Columns.Clear();

            try
            {
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_Dutch)this.main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // On a failed handshake the method logs, shows the error and returns. The finally
                // block still resets the meter and closes the port.
                if (!protocol.ShakingHand(ref error))
                {
                    ((Main_Dutch)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    this.dlg.ErrorDlg(lang.GetLanguage(error));
                    return;
                }
                ((Main_Dutch)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #region 读取AMR档案
                string cmdType = "";
                string cmd = "";

                cmdType = "L2";
                DataTable cmds = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", cmdType));

                // Only the first command row for EventID L2 is used.
                DataRow row = cmds.Rows[0];

                string classID = row["ClassID"].ToString();
                string obis = row["Obis"].ToString();

                ///---------上传Channel--------
                ((Main_Dutch)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                ///---------End-----------------

                string[] childs = obis.Split('.');
                obis = "";
                // Turns dotted-decimal OBIS into hex bytes, for example "0.0.1.0.0.255" into
                // "0000010000FF". A part above 255 makes Convert.ToByte throw.
                for (int i = 0; i < childs.Length; i++)
                {
                    obis = obis + Convert.ToByte(childs[i]).ToString("X2");
                }

                // This first request, with suffix 0300, returns the column list that drives
                // CreatLoadCurveGrid.
                cmd = classID + obis + "0300";
                protocol.MeterCmd = cmd;
                Application.DoEvents();

                string data = protocol.Read();

                if (data == "" || data == null)
                {
                    ((Main_Dutch)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    return;
                }

                // The decoded reply holds one '&'-separated entry per capture column.
                data = this.formatData.GetDetailData_DLMS(data);

                string[] items = data.Split('&');

                CreatLoadCurveGrid(items);
                ((Main_Dutch)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                ((Main_Dutch)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int count = items.Length;


                #region 构造通讯命令

                //---------All Data----------//
                if (this.rbAllData.Checked)
                {
                    // All-data mode sends suffix 0200 with no range body; the time-range branch
                    // below sends 0201 plus a range body.
                    cmd = classID + obis + "0200";
                }
                //---------TimeRange--------//
                else
                {
                    int year = this.dtTimeFrom.Value.Year;
                    int month = this.dtTimeFrom.Value.Month;
                    int day = this.dtTimeFrom.Value.Day;
                    // .NET numbers Sunday as 0, and the Replace turns that into "07". For example,
                    // Sunday gives "0", then "00", then "07", while Saturday stays "06".
                    string dayOfWeek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year takes four hex digits, and month, day, weekday, hour and minute take
                    // two each, followed by a fixed ten-digit tail: 24 hex characters in all. Hour
                    // 13, for example, is written "0D".
                    string from = year.ToString("X4")
                                + month.ToString("X2")
                                + day.ToString("X2")
                                + dayOfWeek
                                + this.dtTimeFrom.Value.Hour.ToString("X2")
                                + this.dtTimeFrom.Value.Minute.ToString("X2")
                                + "0000000000";

                    year = this.dtTimeTo.Value.Year;
                    month = this.dtTimeTo.Value.Month;
                    day = this.dtTimeTo.Value.Day;
                    dayOfWeek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string to = year.ToString("X4")
                                + month.ToString("X2")
                                + day.ToString("X2")
                                + dayOfWeek
                                + this.dtTimeTo.Value.Hour.ToString("X2")
                                + this.dtTimeTo.Value.Minute.ToString("X2")
                                + "0000000000";

                    // The range body is a fixed prefix, the from value, a fixed separator, the to
                    // value and a fixed tail, in that order.
                    string cosem = "010204020412000809060000010000FF0F02120000090C"
                                + from
                                + "090C"
                                + to
                                + "0100";
                    cmd = classID + obis + "0201" + cosem;
                }
                #endregion 

                protocol.MeterCmd = cmd;
                Application.DoEvents();

                // more is updated by ReadLoadProfile through ref. next is false only for the first
                // packet, so later calls ask for follow-on blocks.
                bool more = true;
                bool next = false;
                int packetCount = 1;

                stop = false;

                while (more)
                {
                    Application.DoEvents();

                    if (stop)
                    {
                        // Breaking here skips the remaining packets but still logs Success after
                        // the loop.
                        break;
                    }

                    if (packetCount == 1)
                        next = false;
                    else
                        next = true;

                    data = protocol.ReadLoadProfile(ref more, next);
                    // An empty or null reply logs a failure and returns. A reply of exactly "0100"
                    // logs Success and returns without adding rows.
                    if (data == "" || data == null)
                    {
                        ((Main_Dutch)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                        return;
                    }
                    else if (data == "0100")
                    {
                        ((Main_Dutch)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }

                    // packetCount is passed so that only the first packet has its leading header
                    // stripped.
                    DisplayLoadProfile_New(data, packetCount);
                    packetCount++;
                }
                ((Main_Dutch)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit path, including the early returns and exceptions, so the port
                // is closed and the button re-enabled.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// v is the decimal text of the status byte. Each set bit among 0x01, 0x02, 0x04, 0x08,
        /// 0x20 and 0x80 adds its text plus a comma, so 130 (0x82) gives the ClockInvalid and
        /// PowerDown texts. Zero gives "N/A,", and a byte with only 0x10 or 0x40 set gives "".
        /// </summary>
        private string GetMeterStatus(string v)
        {

            byte b = Convert.ToByte(v);

            string s = "";

            if (b == 0) return "N/A,";
            if ((b & 0x01) == 0x01)
                s += lang.GetLanguage("CriticalError") + ",";
            if ((b & 0x02) == 0x02)
                s += lang.GetLanguage("ClockInvalid") + ",";
            if ((b & 0x04) == 0x04)
                s += lang.GetLanguage("DataNotValid") + ",";
            if ((b & 0x08) == 0x08)
                s += lang.GetLanguage("DSTEnabled") + ",";
            if ((b & 0x20) == 0x20)
                s += lang.GetLanguage("ClockAdjusted") + ",";
            if ((b & 0x80) == 0x80)
                s += lang.GetLanguage("PowerDown") + ",";

            return s;
        }

        /// <summary>
        /// 显示负荷曲线
        /// </summary>
        /// <param name="data">负荷数据</param>
        /// <param name="index">数据包序号</param>
        private void DisplayLoadProfile_New(string data, int index)
        {
            string childstr = "";
            string[] childs;

            if (index == 1)
            {
                // The second byte of the first packet is a length. Above 128, its low bits count
                // the extra length bytes to skip: 0x81 gives len 1, so 4+2 characters are dropped.
                // A count of 0 means there are no records.
                int count = Convert.ToInt16(data.Substring(2, 2), 16);
                if (count == 0)
                    return;

                if (count > 128)
                {
                    int len = count - 128;
                    data = data.Substring(4 + len * 2);
                }
                else
                    data = data.Substring(4);
            }

            childstr = this.formatData.GetDetailData_DLMS(data);
            childs = childstr.Split('&');


            // Each '&' entry is one record and each ',' field is one column. rowIndex comes from
            // the existing row count, so the NO. numbers keep counting across packets.
            for (int i = 0; i < childs.Length; i++)
            {
                int rowIndex = this.dataGridView1.Rows.Count;
                string rowstr = childs[i];
                string[] cells = rowstr.Split(',');
                string[] objs = new string[cells.Length + 1];
                for (int j = 0; j < cells.Length + 1; j++)
                {
                    if (j == 0)
                        objs[j] = (rowIndex + 1).ToString();
                    else
                    {
                        // A 24-character field is taken as a date-time, the same length as the
                        // range values built in btnReadMeter_Click; any other field is scaled by
                        // its column's scaler.
                        if (cells[j - 1].Length != 24)
                        {
                            objs[j] = GetProfileData(cells[j - 1], scales[j - 1], units[j - 1]);
                            if (colIndex != -1 && j == colIndex + 1)
                            {
                                objs[j] = GetMeterStatus(objs[j]);
                                // The trailing comma is removed only when GetMeterStatus returned
                                // text, so an empty result does not go to Substring with a
                                // negative length.
                                if (objs[j].Length > 0)
                                    objs[j] = objs[j].Substring(0, objs[j].Length - 1);
                            }
                        }
                        else
                        {
                            objs[j] = this.formatData.FormatDateTime(cells[j - 1], true, false);
                        }
                    }
                }

                this.dataGridView1.Rows.Add(objs);
                // Moving CurrentCell to the newest row keeps the grid scrolled to it while packets
                // arrive.
                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[rowIndex].Cells[0];
            }
        }

        /// <summary>
        /// 显示负荷曲线
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int j = 0;

            // Reads the same length header, but when it is above 128 the following len bytes give
            // the real record count.
            int count = Convert.ToInt16(data.Substring(2, 2), 16);
            if (count == 0)
                return;

            int len = 0;
            if (count > 128)
            {
                len = count - 128;
                count = Convert.ToInt16(data.Substring(4, len * 2), 16);
            }

            this.dataGridView1.Rows.Clear();

            string cellstr = data.Substring(4 + len * 2, data.Length - 4 - len * 2);
            string str = string.Empty;
            // The body is cut into equal records; for example, 600 characters holding 5 records
            // gives 120 characters each.
            int recordLen = cellstr.Length / count;
            for (int i = 0; i < count; i++)
            {
                str = cellstr.Substring(i * recordLen, recordLen);
                str = this.formatData.GetDetailData_DLMS(str);

                this.dataGridView1.Rows.Add();
                string[] childs = str.Split(',');

                for (int c = 0; c < childs.Length + 1; c++)
                {
                    if (c == 0)
                        this.dataGridView1.Rows[i].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        if (childs[c - 1].Length != 24)
                        {
                            this.dataGridView1.Rows[i].Cells[c].Value = GetProfileData(childs[c - 1], scales[c - 1], units[c - 1]);
                        }
                        else
                        {
                            this.dataGridView1.Rows[i].Cells[c].Value = this.formatData.FormatDateTime(childs[c - 1], true, false);
                        }
                    }
                }
                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[i].Cells[0];

                // The grid repaints after each record.
                Application.DoEvents();
            }
        }

        private string GetProfileData(string data, int scaler, string unit)
        {
            string value = data;

            // A scaler of 0 returns the text unchanged. Otherwise the text must be an integer and
            // is multiplied by a power of ten, so "12345" with scaler -2 becomes 123.45.
            if (scaler != 0)
            {
                value = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }

            return value;
        }

        private void BillingData_Load(object sender, EventArgs e)
        {
            // Applies the language texts when the control loads.
            this.GetLocalLanguage();
        }

        private void GetLocalLanguage()
        {
            // These texts replace the ones set by the designer.
            this.Text = lang.GetLanguage("readInstantProfile1");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.rbAllData.Text = lang.GetLanguage("AllData");
            this.rbSelectTime.Text = lang.GetLanguage("From");
            this.lbTo.Text = lang.GetLanguage("To");
            this.btnExport.Text = lang.GetLanguage("Export");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.gbTimeRange.Text = this.lang.GetLanguage("TimeRange");
        }
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Exports the rows currently in the grid; the finally block restores the cursor
                // even if the export throws.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // The read loop sees this only at its next pass, so the packet already being read
            // still finishes.
            stop = true;
        }
    }
}
