/*
 * Reads a meter's load profile over a serial DLMS session and shows it in a grid that can be
 * exported to Excel. On a read click, port and meter settings come from sys.cfg and a handshake is
 * made. The profile's channel list is then read and turned into grid columns through the
 * ProfileItems table, which also fills the units and scales arrays. The records are read next,
 * either all of them or a chosen time range, block by block, and each block is added as rows until
 * the meter reports no further block, Stop is clicked or a read fails. The reading flag blocks a
 * second read while one is running, and a finally block always resets the meter and closes the
 * port.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace PRIRALIO.ZALDEREX
{
    /// <summary>
    /// Screen that reads the meter's instant load profile into a grid. units and scales are indexed
    /// by channel position, so entry i belongs to grid column i+1.
    /// </summary>
    public class ReadLoadProfile_Instant : UserControl
    {
        /// <summary>
        /// Kept as Form but always cast back to Main_ZALDEREX to write to its log.
        /// </summary>
        private Form main;
        private Panel panel2;
        private Button btnReadMeter;
        private GroupBox gbAll;
        private Panel panel1;
        private DataGridView dataGridView1;
        private RadioButton rbAllData;
        private RadioButton rbSelectTime;
        private Label lbTo;
        private Button btnExport;
        private Button btnStop;
        private DateTimePicker dtTimeTo;
        private DateTimePicker dtTimeFrom;
        private Panel panel3;
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set only by btnStop_Click and cleared before each block loop starts, so a Stop click
        /// from an earlier read does not end a new one.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Guards against re-entry, because the DoEvents calls during a read can dispatch another
        /// click on the read button.
        /// </summary>
        private bool reading = false;
        /// <summary>
        /// Shared by the channel lookup in CreatLoadCurveGrid and the command lookup in
        /// btnReadMeter_Click.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Sized for 50 channels. CreatLoadCurveGrid writes entry i for each channel it adds.
        /// </summary>
        private string[] units = new string[50];
        private int[] scales = new int[50];
        private IContainer components = null;

        /// <summary>
        /// The constructor takes Main_ZALDEREX, so the later casts of main to that type always hold.
        /// canread only enables or disables the read button.
        /// </summary>
        public ReadLoadProfile_Instant(Main_ZALDEREX m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Each entry of arrary is one channel as "classID,obis,attribute". It adds "Index" plus
        /// one column per channel, named Columns1, Columns2, and so on in the same order.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Columns are rebuilt on every call, so columns from an earlier meter never remain.
            dataGridView1.Columns.Clear();
            int ColumnsCount = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            // An empty first entry means the meter listed no channels, so only the Index column is
            // left.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < ColumnsCount; i++)
            {
                string header = "";

                // Each entry needs at least three comma-separated fields, because fileds[2] is
                // read without a check.
                string[] fileds = arrary[i].Split(new char[] { ',' });
                string ClassID = fileds[0];
                // The converted OBIS text is both the lookup key for ProfileItems and the fallback
                // header when no row matches.
                string OBIS = formatData.StringToOBIS(fileds[1]);
                string Attribute = fileds[2].PadLeft(2, '0');

                string commandstring = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled before the values go into the SQL text. ClassID is
                // padded to 4 digits and Attribute to 2 to match the table's keys.
                commandstring = string.Format(commandstring, ClassID.PadLeft(4, '0').Replace("'", "''"), OBIS.Replace("'", "''"), Attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(commandstring);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    // The display name is a language key built from the Item column. For example,
                    // Item "5" looks up "proFileItem5".
                    string itemName = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                  
                    // The literal text "null" in the Unit field counts as no unit.
                    if (unit == "null" || unit == "")
                        header = itemName;
                    else
                        header = itemName + "(" + unit + ")";
                    // The unit is stored as read, so a "null" text is kept in units[i] even though
                    // the header leaves it out.
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // When a channel has no ProfileItems row, its header falls back to the OBIS
                    // text and its scale is reset to 0, so its values are shown raw.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    header = OBIS;
                    units[i] = "";
                    scales[i] = 0;
                }
                // The column name uses position i+1, which keeps column i+1 paired with units[i]
                // and scales[i].
                dataGridView1.Columns.Add("Columns"+(i+1).ToString(), header);
            }

            // Freezing Columns1 also holds the Index column to its left in place, so both stay
            // visible during horizontal scrolling.
            if (ColumnsCount > 0)
                dataGridView1.Columns["Columns1"].Frozen = true;
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // A second click that arrives through DoEvents while a read is running returns here
            // and does nothing.
            if (reading)
                return;
            // The settings file is sys.cfg in the startup folder. The third argument of each
            // ReadStrValue is the default used when the key is missing, for example a baud rate of
            // 1200.
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comm = (inifile.ReadStrValue("COM", "COM", "COM1"));
            // These conversions run before the try block, so a non-numeric value throws before the
            // reading flag is set.
            int baudrate = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol m = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            m.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            string meterno = inifile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = inifile.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = inifile.ReadStrValue("Config", "MeterAddr", "");
            string password = inifile.ReadStrValue("Config", "Password", "");

            m.SetCom(comm, baudrate);
            m.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
            m.Password = password;
            m.HLSkey = null;
            m.SleeppingTime = sleepTime;
            m.WaittingTime = waitTime;

            // ShakingHand fills this, and its text is then used as a language key for the error
            // dialog.
            string error = "";
            // Clearing the columns also drops the rows, so an old result never stays on screen
            // after a failed read.
            dataGridView1.Columns.Clear();
            try
            {
                // The flag is set inside the try so that the finally block always clears it.
                reading = true;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!m.ShakingHand(ref error))
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(error));
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string commandline = string.Empty;
                string classID = string.Empty;
                string obis1 = string.Empty;
                string eventCode = "A2";

                // The profile's class ID and OBIS come from the Command_DLMS_Event row whose
                // EventID is "A2". Rows[0] assumes that row exists.
                DataTable dt=database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'",eventCode));
                classID=dt.Rows[0]["ClassID"].ToString();
                obis1=dt.Rows[0]["Obis"].ToString();

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
               
                // Each dotted decimal part becomes two hex digits, e.g. "1.0.1.8.0.255" gives
                // "0100010800FF".
                string[] temp = obis1.Split(new char[] { '.' });
                obis1 = "";
                for (int i = 0; i < temp.Length; i++)
                    obis1 += Convert.ToByte(temp[i]).ToString("X2");
                // The channel request is the class ID, then the 12 hex digits of the OBIS, then
                // "0300".
                commandline = classID + obis1 + "0300";
                m.MeterCmd = commandline;
                // DoEvents keeps the form painting and lets clicks through while the serial calls
                // block the UI thread.
                Application.DoEvents();              
                string r1 = m.Read();
                // An empty or null reply is logged with ReturnErrorInfo, and the finally block
                // still closes the port.
                if (r1 == "" || r1 == null)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m.ReturnErrorInfo + ")\r");
                    return;
                }
                r1 = formatData.GetDetailData_DLMS(r1);
                // GetDetailData_DLMS returns one '&'-separated entry per channel, and each entry
                // is passed to CreatLoadCurveGrid as "classID,obis,attribute".
                string[] arrary = r1.Split(new char[] { '&' });
                // The channel read comes first because the data rows are scaled by their column
                // position.
                CreatLoadCurveGrid(arrary);

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                // "0200" asks for every record. A time range uses "0201" followed by a parameter
                // block that carries both times.
                if (rbAllData.Checked)
                    commandline = classID + obis1 + "0200";
                else
                {
                    int yer = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives 0 for Sunday, which is written as "07". Monday through
                    // Saturday stay "01" to "06".
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each time is 24 hex digits: year 4, month 2, day 2, weekday 2, hour 2,
                    // minute 2, then ten zeros. That is the same width DisplayLoadProfile_New
                    // treats as a date-time.
                    string time1 = yer.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                     // The To picker is encoded the same way as From. For example, a minute value
                     // of 30 becomes "1E".
                     yer = dtTimeTo.Value.Year;
                     month = dtTimeTo.Value.Month;
                     day = dtTimeTo.Value.Day;
                     week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string time2 = yer.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // time1 and time2 are placed at fixed positions inside this constant frame, so
                    // both must keep their 24-digit width.
                    string strParam = "010204020412000809060000010000FF0F02120000090C" + time1 + "090C" + time2 + "0100";
                    commandline = classID + obis1 + "0201" + strParam;
                }
                m.MeterCmd = commandline;
                Application.DoEvents();

                // index counts blocks from 1. DisplayLoadProfile_New uses it to strip the array
                // header from the first block only.
                bool NextBlock = true;
                bool NextBlcokOK = false;
                int index = 1;
                stop = false;
                // Leaving the loop by Stop or by NextBlock coming back false both reach the
                // success log after the loop.
                while (NextBlock)
                {
                    Application.DoEvents();
                    // stop is set by btnStop_Click. This check is reached only because DoEvents
                    // above lets that click run.
                    if (stop)
                    {
                        break;
                    }
                    // Only the first request is sent with NextBlcokOK false, and later calls ask
                    // for the next block.
                    if (index == 1)
                        NextBlcokOK = false;
                    else
                        NextBlcokOK = true;
                    // ReadLoadProfile updates NextBlock through ref. When it returns false, this
                    // block is still shown and the loop then ends.
                    string r = m.ReadLoadProfile(ref NextBlock, NextBlcokOK);                        
                    if (r == "" || r == null)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // "0100" is returned when there is nothing further to show. It ends the read
                    // without the success log.
                    if (r == "0100")
                        return;
                    // Each block adds rows to the grid and never replaces earlier ones.
                    DisplayLoadProfile_New(r, index);
                    index++;
                }

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            finally
            {
                // This runs on every exit, including the early returns, so the port is always
                // released.
                m.ResetMeter();
                // The reset runs before the port is closed, so the meter session is ended while
                // the link is still open.
                m.CloseCom();
                reading = false;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds one block of records to the grid. After GetDetailData_DLMS, records are
        /// '&amp;'-separated and fields within a record are ','-separated in channel order.
        /// </summary>
        private void DisplayLoadProfile_New(string data,int index)
        {
            string detaildata = "";

            // Only the first block carries the array header. If its length byte is above 128, the
            // low bits give how many extra length bytes to skip. For example 0x82 skips 2 bytes,
            // so data starts at hex offset 8. A length of 0 means there are no records.
            if (index == 1)
            {
                // The length byte is the second byte of the reply, at hex offset 2.
                int Lengthmajor = Convert.ToInt16(data.Substring(2, 2), 16);
                if (Lengthmajor == 0)
                    return;
                if (Lengthmajor > 128)
                {
                    int major1 = Lengthmajor - 128;
                    data = data.Substring(4 + major1 * 2);
                }
                else
                    data = data.Substring(4);
            }
            detaildata = formatData.GetDetailData_DLMS(data);
            string[] fileds = detaildata.Split(new char[] { '&' });                
            for (int i = 0; i < fileds.Length; i++)
            {
                // Row numbers come from the grid's row count, not from index, so numbering keeps
                // running across blocks.
                int rowcount = dataGridView1.Rows.Count;
                string fileds1 = fileds[i];           
                string[] values = fileds1.Split(new char[] { ',' });
                // The array has one extra slot for the Index column, so field j-1 goes to column j
                // and uses scales[j-1] and units[j-1].
                string[] values1 = new string[values.Length+1];
                for (int j = 0; j < values.Length + 1; j++)
                {
                    if (j == 0)
                        values1[j] = (rowcount + 1).ToString();
                    else
                    {
                        // A 24-digit field is a date-time. Any other field is scaled by its
                        // channel's scaler.
                        if (values[j - 1].Length != 24)
                        {
                            values1[j] = GetProfileData(values[j - 1], scales[j - 1], units[j - 1]);
                        }
                        else
                        {
                            // Date-time fields are never scaled, even when their channel has a
                            // non-zero scaler.
                            values1[j] = formatData.FormatDateTime(values[j - 1], true, false);
                        }
                    }
                }
                dataGridView1.Rows.Add(values1); 
                // Moving the current cell to the new row makes the grid scroll so the latest
                // record stays in view.
                dataGridView1.CurrentCell = dataGridView1.Rows[rowcount].Cells[0];
            }            
        }

        /// <summary>
        /// Parses a whole reply in one pass, clears the old rows, and writes cells by index, so the
        /// channel columns must already exist.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int j = 0;
            // This is the record count, not the column count. Above 128 it is in long form:
            // "0182012C..." gives 2 length bytes and 0x012C = 300 records, with values starting at
            // offset 8.
            int ColumnsCount = Convert.ToInt16(data.Substring(2, 2), 16);
            if (ColumnsCount == 0)
                return;
            int Lengthmajor = 0;
            if (ColumnsCount > 128)
            {
                Lengthmajor = ColumnsCount - 128;
                ColumnsCount = Convert.ToInt16(data.Substring(4, Lengthmajor * 2), 16);
            }
            dataGridView1.Rows.Clear();
            // For a short-form length, Lengthmajor is 0 and the values start at hex offset 4.
            string value = data.Substring(4 + Lengthmajor * 2, data.Length - 4 - Lengthmajor * 2);

            string detaildata = string.Empty;
            // The payload is split into equal slices, one per record, so all records must have the
            // same hex length.
            int length = value.Length/ColumnsCount;
            for (int i = 0; i < ColumnsCount; i++)
            {
               detaildata=value.Substring(i*length ,length);
               detaildata = formatData.GetDetailData_DLMS(detaildata);
                // The rows were cleared above, so row i is always the row just added here.
                dataGridView1.Rows.Add();
               string[] fileds = detaildata.Split(new char[] { ',' });
                for (j = 0; j < fileds.Length+1; j++)
                {
                        if (j==0)
                            dataGridView1.Rows[i].Cells[0].Value = (i + 1).ToString();
                        else
                        {
                            if (fileds[j-1].Length != 24)
                            {
                                dataGridView1.Rows[i].Cells[j].Value = GetProfileData(fileds[j-1], scales[j-1], units[j-1]);
                            }
                            else
                            {
                                dataGridView1.Rows[i].Cells[j].Value = formatData.FormatDateTime(fileds[j-1], true, false);
                            }
                        }
              }
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                // DoEvents after each record lets the grid repaint while a long reply is parsed.
                Application.DoEvents();
            }
      }

        /// <summary>
        /// A scaler of 0 returns the text untouched. Otherwise data must parse as an integer, e.g.
        /// "12345" with scaler -2 gives 123.45.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string r = data;
            if (scaler != 0)
            {
                // The product is a double, so the text uses the current culture's decimal
                // separator, for example "123,45" under a comma culture.
                r = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return r;
        }

        /// <summary>
        /// Attached to Load in InitializeComponent. Fonts are applied from sys.cfg before the texts
        /// are set, and From starts one day back.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";

            FontSettingHelper.FontSettings(inifile, this);
            GetLocalLanguage();
            // From defaults to one day back. To keeps the picker's default of the current time.
            dtTimeFrom.Value = DateTime.Now.AddDays(-1);
        }

        /// <summary>
        /// Replaces the designer's default texts with language-table entries looked up by key.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadLoadProfile_MD");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            gbAll.Text = lang.GetLanguage("TimeRange");
        }

        /// <summary>
        /// Exports whatever the grid holds at that moment, including a partial result left after
        /// Stop. The finally block restores the cursor even if SaveToExcel throws.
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

        /// <summary>
        /// The read loop checks this flag only once per block, so the block being read finishes
        /// before the loop stops.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// Disposes the designer's components container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panels dock in reverse order of addition, so panel2 sits on top, gbAll below it, and
        /// panel3 fills the rest, matching their locations 0, 55 and 115. rbSelectTime starts
        /// checked, so a time-range read is the default.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.rbAllData = new RadioButton();
            this.lbTo = new Label();
            this.rbSelectTime = new RadioButton();
            this.panel2 = new Panel();
            this.btnStop = new Button();
            this.btnExport = new Button();
            this.btnReadMeter = new Button();
            this.dtTimeTo = new DateTimePicker();
            this.dtTimeFrom = new DateTimePicker();
            this.dataGridView1 = new DataGridView();
            this.gbAll = new GroupBox();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Location = new Point(12, 24);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(365, 26);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Checked = true;
            this.rbSelectTime.Location = new Point(131, 24);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.TabStop = true;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(909, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(130, 11);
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
            this.btnExport.Location = new Point(249, 11);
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
            this.btnReadMeter.Location = new Point(11, 11);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(400, 23);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(138, 23);
            this.dtTimeTo.TabIndex = 127;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(188, 23);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(138, 23);
            this.dtTimeFrom.TabIndex = 126;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.BackgroundColor = Color.White;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = SystemColors.Control;
            columnHeaderStyle.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            columnHeaderStyle.ForeColor = Color.FromArgb(0, 0, 192);
            columnHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.NullValue = "1212";
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dataGridView1.RowHeadersVisible = false;
            rowsStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = Color.FromArgb(192, 64, 0);
            rowsStyle.SelectionBackColor = Color.FromArgb(192, 255, 255);
            rowsStyle.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(909, 469);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.dtTimeFrom);
            this.gbAll.Controls.Add(this.dtTimeTo);
            this.gbAll.Controls.Add(this.rbSelectTime);
            this.gbAll.Controls.Add(this.rbAllData);
            this.gbAll.Controls.Add(this.lbTo);
            this.gbAll.Dock = DockStyle.Top;
            this.gbAll.Location = new Point(0, 55);
            this.gbAll.Name = "gbAll";
            this.gbAll.Size = new Size(909, 60);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(909, 584);
            this.panel1.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 115);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(909, 469);
            this.panel3.TabIndex = 2;
            // 
            // ReadLoadProfile_Instant
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Name = "ReadLoadProfile_Instant";
            this.Size = new Size(909, 584);
            this.Load += new EventHandler(this.BillingData_Load);
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
