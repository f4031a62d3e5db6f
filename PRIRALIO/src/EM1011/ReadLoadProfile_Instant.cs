/*
 * Reads a load profile from a meter and lists its records in a grid whose columns are built from
 * the meter's own channel list. btnReadMeter_Click sets up a DLMS Protocol object from sys.cfg,
 * shakes hands, and finds the class ID and OBIS code for entry "A2" in Command_DLMS_Event. It
 * first requests the channel list, which CreatLoadCurveGrid turns into columns while recording
 * each channel's unit and scaler from ProfileItems. It then requests all data or a time range and
 * pulls the reply block by block through ReadLoadProfile, handing each block to
 * DisplayLoadProfile_New, which scales numbers, formats timestamps and decodes the status channel
 * with GetMeterStatus. The units, scales and colIndex fields carry the channel layout into the
 * display code, so columns must be built before any block is shown.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using Protocol;
using IniFiles;

namespace PRIRALIO.EM1011
{
    /// <summary>
    /// 负荷曲线
    /// </summary>
    public class ReadLoadProfile_Instant : UserControl
    {
        Form main;
        private Panel panel2;
        private Button btnReadMeter;
        private Panel panel4;
        private GroupBox gbAll;
        private Panel panel1;
        private DataGridView dataGridView1;
        private Button btnExport;
        private Button btnStop;
        private GroupBox gbTimeRange;
        private DateTimePicker dtTimeTo;
        private RadioButton rbAllData;
        private DateTimePicker dtTimeFrom;
        private RadioButton rbSelectTime;
        private Label lbTo;
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by btnStop_Click and cleared and tested by the block loop in btnReadMeter_Click.
        /// </summary>
        bool stop = false;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Per-channel unit text and scaler, indexed by channel position and filled by
        /// CreatLoadCurveGrid; entries past the current channel count keep values from an earlier
        /// read or their defaults, null and 0.
        /// </summary>
        string[] units = new string[50];
        int[] scales = new int[50];
        /// <summary>
        /// Channel index of the status value, or -1 when the channel list has none; reset whenever
        /// the columns are rebuilt.
        /// </summary>
        private int colIndex=-1;
        private IContainer components = null;
        /// <summary>
        /// main is always a Main_EM1011, so the casts used for logging hold.
        /// </summary>
        public ReadLoadProfile_Instant(Main_EM1011 m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }
        /// <summary>
        /// Builds one column per channel entry "classID,obis,attribute" after the NO. column,
        /// headed by the localized ProfileItems name and unit, and stores the channel's unit and
        /// scaler for the display code.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // colIndex is reset so a status channel found in an earlier read is not applied to
            // this channel list.
            dataGridView1.Columns.Clear();
            colIndex = -1;

            int len = arrary.Length;
            dataGridView1.Columns.Add("Index", "NO.");
            // An empty channel list leaves only the NO. column.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < len; i++)
            {
                string headText = "";
                // Each entry needs at least three comma-separated parts; fewer makes temp[1] or
                // temp[2] throw IndexOutOfRangeException.
                string[] temp = arrary[i].Split(',');
                string classID = temp[0];
                // StringToOBIS gives the dotted form that is compared with the status code and
                // used in the ProfileItems query.
                string obis = formatData.StringToOBIS(temp[1]);
                // Remembers which channel holds the status value, so its cells can be decoded into
                // flag texts.
                if (obis == "0.0.96.10.1.255") colIndex = i;
                // The attribute is padded to two digits, so "2" is looked up as "02".
                string attribute = temp[2].PadLeft(2, '0');
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // ClassID is padded to 4 digits to match the table. Single quotes are doubled so
                // each value stays inside its SQL literal.
                sql = string.Format(sql, classID.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable tab = database.GetTable(sql);
                if (tab.Rows.Count != 0)
                {
                    string unit = tab.Rows[0]["Unit"].ToString();
                    // The header name comes from the language table under "proFileItem" plus the
                    // Item field.
                    string varName = lang.GetLanguage("proFileItem" + tab.Rows[0]["Item"].ToString());
                    // A unit stored as the text "null" is treated the same as no unit.
                    if (unit == "null" || unit == "")
                        headText = varName;
                    else
                        headText = varName + "(" + unit + ")";
                    units[i] = tab.Rows[0]["Unit"].ToString();
                    // Throws if the Scaler field is empty or outside the Int16 range.
                    scales[i] = Convert.ToInt16(tab.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // A channel with no ProfileItems row is headed by its dotted OBIS code and its
                    // values are shown unscaled.
                    headText = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                // Columns are named Columns1, Columns2 and so on, so column i + 1 belongs to
                // channel i.
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), headText);
            }
        }


        /// <summary>
        /// Performs the whole read on the UI thread, using Application.DoEvents so the Stop button
        /// and repaints are handled between steps.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comno = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint timeout = Convert.ToUInt32(ini.ReadStrValue("COM", "TimeOut", "3000"));
            byte timespan = Convert.ToByte(ini.ReadStrValue("COM", "TimeSpan", "50"));
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(comno, baudrate);
            // The primary and meter addresses are padded to at least two characters.
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = sleepingtime;
            protocol.WaittingTime = waittingtime;
            string str = "";
            // The old columns go before the handshake, so the grid is already empty if the read
            // then fails.
            dataGridView1.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                Cursor = Cursors.WaitCursor;
                //握手
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Nothing is read unless the handshake succeeds. On failure, str holds the
                // language key for the error dialog.
                if (!protocol.ShakingHand(ref str))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(str));
                    return;
                }
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string data = string.Empty;
                string meterCmd = string.Empty;
                string classID = string.Empty;
                string obis = string.Empty;
                // Entry "A2" in Command_DLMS_Event supplies the class ID and dotted OBIS code used
                // by both requests below.
                data = "A2";
                DataTable tab0 = database.GetTable(string.Format(
                    "Select * From Command_DLMS_Event Where EventID='{0}'", data));
                // Throws if Command_DLMS_Event has no row for A2.
                classID = tab0.Rows[0]["ClassID"].ToString();
                obis = tab0.Rows[0]["Obis"].ToString();
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Each dotted decimal part becomes two hex digits; for example "0.0.96.10.1.255"
                // becomes "0000600A01FF". A part above 255 or not a number throws.
                string[] temp = obis.Split('.');
                obis = "";
                for (int i = 0; i < temp.Length; i++)
                    obis += Convert.ToByte(temp[i]).ToString("X2");
                // The first request ends in "0300" and its reply is treated as the channel list;
                // the data requests below reuse classID and obis with "0200" or "0201".
                meterCmd = classID + obis + "0300";  //通道
                protocol.MeterCmd = meterCmd;
                Application.DoEvents();

                data = protocol.Read();
                // An empty or null channel reply ends the read before any columns are built.
                if (data == "" || data == null)
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                // The parsed reply holds one '&'-separated entry per channel, which
                // CreatLoadCurveGrid then splits on ','.
                data = formatData.GetDetailData_DLMS(data);
                string[] arrchannel = data.Split('&');
                // Columns are rebuilt from this channel reply before any data rows are added,
                // because each row's cells follow the channel order.
                CreatLoadCurveGrid(arrchannel);
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                int count = arrchannel.Length;
                if (rbAllData.Checked)
                {
                    meterCmd = classID + obis + "0200"; //所有数据
                }
                else
                {
                    DateTime fromTime = dtTimeFrom.Value;
                    int year = fromTime.Year;
                    int month = fromTime.Month;
                    int day = fromTime.Day;
                    // DayOfWeek counts Sunday as 0. Sunday is sent as "07" and the other days as
                    // "01" to "06".
                    string week = ((int)fromTime.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Example: 2024-03-05 14:30 on a Tuesday gives "07E8" "03" "05" "02" "0E"
                    // "1E", followed by ten zeros. That is 24 hex chars in total.
                    string startTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") +
                        week + fromTime.Hour.ToString("X2") + fromTime.Minute.ToString("X2") + "0000000000";
                    DateTime toTime = dtTimeTo.Value;
                    year = toTime.Year;
                    month = toTime.Month;
                    day = toTime.Day;
                    week = ((int)toTime.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string endTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") +
                        week + toTime.Hour.ToString("X2") + toTime.Minute.ToString("X2") + "0000000000";
                    // The fixed prefix, the two times each after "090C" and the trailing "0100"
                    // form the range parameter, the same layout PowerGridEventData sends.
                    string strParam = "010204020412000809060000010000FF0F02120000090C"
                        + startTime + "090C" + endTime + "0100";
                    meterCmd = classID + obis + "0201" + strParam;
                }
                protocol.MeterCmd = meterCmd;
                Application.DoEvents();


                // nextBlock is passed by reference to ReadLoadProfile, which sets it; the loop
                // runs until it comes back false or a stop, a failed read or a "0100" reply ends
                // it.
                bool nextBlock = true;
                bool mark = false;
                int count2 = 1;
                // The flag is cleared for each new read, so an earlier Stop click does not end
                // this one.
                stop = false;
                // Stop is checked once per block, after DoEvents has let the click through. A
                // block already being read is finished first.
                while (nextBlock)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        break;
                    }
                    // The first request is sent with mark false and every later block with mark
                    // true. DisplayLoadProfile_New depends on count2 == 1 to strip the header.
                    if (count2 == 1)
                        mark = false;
                    else
                        mark = true;
                    data = protocol.ReadLoadProfile(ref nextBlock, mark);
                    if (data == "" || data == null)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        // Returning inside try still runs the finally block, so the meter is reset
                        // and the port closed on every exit.
                        return;
                    }
                    // A "0100" reply ends the read as a success, with no more rows added.
                    if (data == "0100")
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // count2 counts blocks from 1 and is passed to DisplayLoadProfile_New as its
                    // index.
                    DisplayLoadProfile_New(data, count2);
                    count2++;
                }
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs after a failed handshake, a failed read, a stop, or an exception alike.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Decodes bits 3 to 7 of the status byte into texts in bit order, each ending in a comma.
        /// Bits 0 to 2 are ignored. The value is parsed as a decimal string, so anything above 255
        /// or non-integer throws.
        /// </summary>
        private string GetMeterStatus(string v)
        {
            // Convert.ToByte parses decimal text, so the status field must already be a plain
            // number such as "136".
            Byte bt = Convert.ToByte(v);
            string strret = "";
            // Example: 136 has bits 3 and 7 set, giving the DSTEnabled text then the PowerFailure
            // text, each followed by a comma.
            if (bt == 0)
                return " ";
            if ((bt & (byte)Math.Pow(2, 3)) == Math.Pow(2, 3))
                strret += lang.GetLanguage("DSTEnabled") + ",";
            if ((bt & (byte)Math.Pow(2, 4)) == Math.Pow(2, 4))
                strret += lang.GetLanguage("MagneticInfluence") + ",";
            if ((bt & (byte)Math.Pow(2, 5)) == Math.Pow(2, 5))
                strret += lang.GetLanguage("TerminalConverOpened") + ",";
            if ((bt & (byte)Math.Pow(2, 6)) == Math.Pow(2, 6))
                strret += lang.GetLanguage("MeterCoverOpened") + ",";
            if ((bt & (byte)Math.Pow(2, 7)) == Math.Pow(2, 7))
                strret += lang.GetLanguage("PowerFailure") + ",";
            return strret;
        }

        /// <summary>
        /// Appends one grid row per record in a block; index 1 marks the first block, whose header
        /// is removed before parsing.
        /// </summary>
        private void DisplayLoadProfile_New(string data, int index)
        {
            var strTemp = "";
            if (index == 1)
            {
                // Only the first block starts with a header. The length byte at hex offset 2 is
                // used directly when it is up to 128. Above 128, its value minus 128 gives the
                // number of extra length bytes to skip. Example: "82" is 130, so b = 2 and the
                // records start at hex char 4 + 2*2 = 8. A zero length means there are no records,
                // so nothing is shown.
                byte a = Convert.ToByte(data.Substring(2, 2), 16);
                if (a == 0) return;
                if (a > 128)
                {
                    int b = a - 128;
                    data = data.Substring(4 + b * 2);
                }
                else data = data.Substring(4);
            }
            // The remaining text is parsed into '&'-separated records with ','-separated fields,
            // one field per channel in column order.
            strTemp = formatData.GetDetailData_DLMS(data);
            string[] list = strTemp.Split('&');
            for (int i = 0; i < list.Length; i++)
            {
                // Row numbers continue from the rows already in the grid, so numbering runs on
                // across blocks.
                int rowCount = dataGridView1.Rows.Count;
                //添加数据
                string strcurvenote = list[i];
                string[] otherTemp = strcurvenote.Split(',');
                // The row array is one longer than the field list because element 0 holds the row
                // number.
                string[] tempTwo = new string[otherTemp.Length + 1];
                for (int j = 0; j < otherTemp.Length + 1; j++)
                {
                    if (j == 0)
                        tempTwo[j] = (rowCount + 1).ToString();
                    else
                    {
                        // A field exactly 24 hex chars long (12 bytes, the same size as
                        // startTime/endTime) is shown as a date/time. Every other field is scaled
                        // as a number.
                        if (otherTemp[j - 1].Length != 24)
                        {
                            // scales and units are indexed by channel position, so more than 50
                            // channels overflows them. A channel with no ProfileItems row keeps
                            // scale 0, so its raw value is shown unchanged.
                            tempTwo[j] = GetProfileData(otherTemp[j - 1], scales[j - 1], units[j - 1]);
                            // The grid column is j, but the channel index is j - 1 because column
                            // 0 holds the row number.
                            if (colIndex != -1 && j == colIndex + 1)
                            {
                                tempTwo[j] = GetMeterStatus(tempTwo[j]);
                                // Drops the last character of the decoded text. A zero status
                                // returns " ", which becomes empty here.
                                if (tempTwo[j].Length > 0)
                                    tempTwo[j] = tempTwo[j].Substring(0, tempTwo[j].Length - 1);
                            }
                        }
                        else
                        {
                            tempTwo[j] = formatData.FormatDateTime(otherTemp[j - 1], true, false);
                        }
                    }
                }
                // Rows.Add with an array fills cells by position, so field k lands in column k + 1
                // under its channel's header.
                dataGridView1.Rows.Add(tempTwo);
                // Moves the current cell to the newest row so the grid scrolls as blocks arrive.
                dataGridView1.CurrentCell = dataGridView1.Rows[rowCount].Cells[0];
            }
        }

        /// <summary>
        /// Fills the grid from a whole reply at once: the byte at hex offset 2 gives the record
        /// count a, or when above 128 the count is read from the next b bytes; the rest is cut into
        /// a equal slices, each one row numbered from 1. Example: a reply starting "01820104" gives
        /// b = 2 and a = 0x0104 = 260.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int j = 0;
            int a = Convert.ToInt16(data.Substring(2, 2), 16);
            if (a == 0) return;
            int b = 0;
            if (a > 128)
            {
                b = a - 128;
                a = Convert.ToInt16(data.Substring(4, b * 2), 16);
            }
            // The grid is cleared only after a zero count has been ruled out, so a reply with no
            // records keeps the previous rows.
            dataGridView1.Rows.Clear();
            string temp = data.Substring(4 + b * 2, data.Length - 4 - b * 2);
            string str = string.Empty;
            // Integer division: when the text does not divide evenly by a, the remainder is
            // dropped.
            int length = temp.Length / a;
            for (int i = 0; i < a; i++)
            {
                str = temp.Substring(i * length, length);
                str = formatData.GetDetailData_DLMS(str);
                dataGridView1.Rows.Add();
                //添加数据
                string[] temp2 = str.Split(',');
                for (j = 0; j < temp2.Length + 1; j++)
                {
                    if (j == 0)
                        dataGridView1.Rows[i].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        if (temp2[j - 1].Length != 24)
                        {
                            dataGridView1.Rows[i].Cells[j].Value = GetProfileData(temp2[j - 1], scales[j - 1], units[j - 1]);
                        }
                        else
                        {
                            dataGridView1.Rows[i].Cells[j].Value = formatData.FormatDateTime(temp2[j - 1], true, false);
                        }
                    }
                }
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                // DoEvents after each row lets the grid repaint while rows are still being added.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Applied to every field that is not a 24-character timestamp, with the scaler stored for
        /// that field's channel.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string retstr = data;
            if (scaler != 0)
            {
                // Example: data "12345" with scaler -3 gives 12.345. A scaler of 0 returns the
                // text unchanged, without parsing.
                retstr = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return retstr;
        }

        /// <summary>
        /// Wired to the Load event in InitializeComponent, so captions are localized when the
        /// control first loads.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Replaces the designer's default captions with texts looked up by key.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadLoadProfile_Instant");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
        }

        /// <summary>
        /// Exports the rows currently in the grid, which may be only part of the profile if a read
        /// was stopped or failed midway.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Read by the block loop in btnReadMeter_Click. It takes effect only at the next
            // block.
            stop = true;
        }

        /// <summary>
        /// Disposes the components container when one exists, then lets the base control release
        /// the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a top panel with Read, Stop and Export buttons above the time-range
        /// box and the grid. It wires the three button clicks and the Load event, starts with
        /// rbAllData checked, and formats both pickers as "dd/MM/yyyy HH:mm", in step with the
        /// range request, which sends only date, hour and minute.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.panel2 = new Panel();
            this.btnStop = new Button();
            this.btnExport = new Button();
            this.btnReadMeter = new Button();
            this.panel4 = new Panel();
            this.dataGridView1 = new DataGridView();
            this.gbTimeRange = new GroupBox();
            this.dtTimeTo = new DateTimePicker();
            this.rbAllData = new RadioButton();
            this.dtTimeFrom = new DateTimePicker();
            this.rbSelectTime = new RadioButton();
            this.lbTo = new Label();
            this.gbAll = new GroupBox();
            this.panel1 = new Panel();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            ((ISupportInitialize)this.dataGridView1).BeginInit();
            this.gbTimeRange.SuspendLayout();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1060, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(133, 8);
            this.btnStop.Margin = new Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(113, 37);
            this.btnStop.TabIndex = 114;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(253, 8);
            this.btnExport.Margin = new Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(113, 37);
            this.btnExport.TabIndex = 113;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(13, 8);
            this.btnReadMeter.Margin = new Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.dataGridView1);
            this.panel4.Controls.Add(this.gbTimeRange);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(3, 20);
            this.panel4.Margin = new Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(1054, 748);
            this.panel4.TabIndex = 20;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.BackgroundColor = Color.White;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 55);
            this.dataGridView1.Margin = new Padding(3, 4, 3, 4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(255, 224, 192);
            dataGridViewCellStyle4.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(1054, 693);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Dock = DockStyle.Top;
            this.gbTimeRange.Location = new Point(0, 0);
            this.gbTimeRange.Margin = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new Size(1054, 55);
            this.gbTimeRange.TabIndex = 117;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(465, 16);
            this.dtTimeTo.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(160, 23);
            this.dtTimeTo.TabIndex = 129;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new Point(23, 17);
            this.rbAllData.Margin = new Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(245, 16);
            this.dtTimeFrom.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(160, 23);
            this.dtTimeFrom.TabIndex = 128;
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new Point(182, 17);
            this.rbSelectTime.Margin = new Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(426, 19);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.panel4);
            this.gbAll.Dock = DockStyle.Fill;
            this.gbAll.Location = new Point(0, 55);
            this.gbAll.Margin = new Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new Padding(3, 4, 3, 4);
            this.gbAll.Size = new Size(1060, 772);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1060, 827);
            this.panel1.TabIndex = 3;
            // 
            // ReadLoadProfile_Instant
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ReadLoadProfile_Instant";
            this.Size = new Size(1060, 827);
            this.Load += new EventHandler(this.BillingData_Load);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((ISupportInitialize)this.dataGridView1).EndInit();
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.gbAll.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
