/*
 * Reads a meter's load profile over a serial DLMS link and shows it in a grid that can be exported
 * to Excel. A read click loads port and address settings from sys.cfg and performs the handshake.
 * It then requests the profile's capture-object list and passes it to CreatLoadCurveGrid, which
 * builds the columns and fills units, scales and colIndex. Next it requests the records, either
 * all of them or a time range, and pulls them block by block until the meter reports no more, with
 * DisplayLoadProfile_New turning each block into rows. Because display reads the per-column state
 * that grid creation sets, columns must be built before any record is shown.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using IniFiles;
using Database;

namespace PRIRALIO.SiglePhaseDlms {
    /// <summary>
    /// A user control hosted by a Main_SiglePhaseDlms form, which receives the progress and failure
    /// log lines written during a read.
    /// </summary>
    public class ReadLoadProfile_Instant : System.Windows.Forms.UserControl {
        
        /// <summary>
        /// Stored as a plain Form and cast back to Main_SiglePhaseDlms each time a log line is
        /// written.
        /// </summary>
        private System.Windows.Forms.Form main;
        
        private Language lang = new Language();
        
        private FormatData formatData = new FormatData();
        
        private MyDlg dlg = new MyDlg();
        
        /// <summary>
        /// Set by the Stop button and polled between record blocks in btnReadMeter_Click.
        /// </summary>
        private bool stop = false;
        
        private System.Windows.Forms.Panel panel2;
        
        private System.Windows.Forms.Button btnReadMeter;
        
        /// <summary>
        /// Source of the ProfileItems rows used for column headers and the Command_DLMS_Event row
        /// that names the profile object.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        
        /// <summary>
        /// Unit text per capture-object position. It is filled by CreatLoadCurveGrid and read by
        /// the display methods using the same index as the record field.
        /// </summary>
        private string[] units = new string[50];
        
        /// <summary>
        /// Power-of-ten exponent per capture-object position. A slot left at 0, for example when no
        /// ProfileItems row matched, makes GetProfileData show the raw field text.
        /// </summary>
        private int[] scales = new int[50];
        
        /// <summary>
        /// Position of the capture object with OBIS 0.0.96.10.1.255, whose values are shown as
        /// status flags. The value is -1 when the list has no such object, and the last match wins
        /// if there are several.
        /// </summary>
        private int colIndex = -1;
        
        private System.Windows.Forms.Panel panel4;
        
        private System.Windows.Forms.GroupBox gbAll;
        
        private System.Windows.Forms.Panel panel1;
        
        private System.Windows.Forms.DataGridView dataGridView1;
        
        private System.Windows.Forms.Button btnExport;

        private System.Windows.Forms.Button btnStop;
        
        private System.Windows.Forms.GroupBox gbTimeRange;

        private System.Windows.Forms.DateTimePicker dtTimeTo;

        private System.Windows.Forms.RadioButton rbAllData;

        private System.Windows.Forms.DateTimePicker dtTimeFrom;

        private System.Windows.Forms.RadioButton rbSelectTime;

        private System.Windows.Forms.Label lbTo;

        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// InitializeComponent must run first, because the button whose state is set here only
        /// exists after it.
        /// </summary>
        public ReadLoadProfile_Instant(Main_SiglePhaseDlms m, bool canread) {
            this.InitializeComponent();
            this.main = m;
            // canread decides whether this control may start a meter read at all.
            this.btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Each entry is "classID,obis,attribute" for one capture object. Its position gives the
        /// column, and the units/scales slot for that column, which holds at most 50 entries.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Resetting every piece of shared column state means nothing from an earlier capture
            // list carries into this one.
            dataGridView1.Columns.Clear();
            colIndex = -1;
            Array.Clear(units, 0, units.Length);
            Array.Clear(scales, 0, scales.Length);
            int len = arrary.Length;
            this.dataGridView1.Columns.Add("Index", "NO.");
            // An empty first entry means no capture objects, so only the row-number column is
            // created.
            if (arrary[0] == "") return;
            for (int i = 0; i < len; i++)
            {
                string name = "";
                // Each entry needs at least three comma-separated parts; fewer makes the indexing
                // below throw.
                string[] temp1 = arrary[i].Split(',');
                string classID = temp1[0];
                string obis = formatData.StringToOBIS(temp1[1]);
                if (obis == "0.0.96.10.1.255") colIndex = i;
                string attr = temp1[2].PadLeft(2, '0');
                string cmdText = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Class IDs are padded to 4 digits and attributes to 2 to match the table. Quotes
                // are doubled because values are put into the SQL text.
                cmdText = string.Format(cmdText, classID.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attr.Replace("'", "''"));
                DataTable dt = database.GetTable(cmdText);
                // When a matching row exists, the header is a localized item name with its unit,
                // and the column gets that row's unit and scaler. When none exists, the header is
                // the bare OBIS text and the scale stays 0.
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string temp = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // A unit stored as the text "null" counts as no unit.
                    if (unit == "null" || unit=="") name = temp;
                    else name = temp + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // The scaler is a power of ten and must parse as a 16-bit integer.
                    scales[i] = System.Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                    name = obis;
                // Column i+1 belongs to capture object i, because column 0 is the row number. The
                // display methods rely on this offset.
                this.dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), name);
            }
        }
        /// <summary>
        /// Runs the whole read on the UI thread, pumping messages with DoEvents so the log and the
        /// Stop button stay live.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Missing keys fall back to the defaults shown. The numeric and boolean conversions
            // run before the try, so a malformed value throws before the port is configured.
            ini.IniFileName = Application.StartupPath + "\\" + "sys.cfg";
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = System.Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = System.Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = System.Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = System.Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password","");

            // Port, addressing, password and timing are all set before ShakingHand, which is the
            // first exchange with the meter.
            protocol.SetCom(port, baudrate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.EK = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = wait;

            string backString = "";
            // The grid is cleared before the handshake, so a failed read leaves no columns from an
            // earlier read.
            dataGridView1.Columns.Clear();
            try {
                this.Cursor = Cursors.WaitCursor;
                // Keeps a second read from starting while DoEvents pumps messages. The finally
                // block turns the button back on.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_SiglePhaseDlms)(this.main)).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref backString)) {
                    ((Main_SiglePhaseDlms)(this.main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    // The handshake's reply text doubles as the language key for the error dialog.
                    this.dlg.ErrorDlg(lang.GetLanguage(backString));
                    return;
                }
                ((Main_SiglePhaseDlms)(this.main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string meterCmdID = string.Empty;
                string MeterCmd = string.Empty;
               
                string classID = string.Empty;
                string obis = string.Empty;
                meterCmdID = "A2";
                // The row for event "A2" supplies the class ID and dotted OBIS of the profile
                // object that both requests target.
                DataTable dt = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", meterCmdID));
                // Throws if no row for command "A2" exists.
                classID = dt.Rows[0]["ClassID"].ToString();
                obis = dt.Rows[0]["Obis"].ToString();
                
                ((Main_SiglePhaseDlms)(this.main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Each decimal OBIS group becomes two hex digits, for example "1.0.1.8.0.255"
                // becomes "0100010800FF".
                string[] temp = obis.Split('.');
                obis = "";
                // Each group must parse as a byte, so a group above 255 throws.
                for (int i = 0; i < temp.Length; i++)
                    obis += Convert.ToByte(temp[i]).ToString("X2");
                
                // The first request asks for the capture-object list (attribute 03), which defines
                // the grid columns. It must come before the records that fill them.
                MeterCmd = classID + obis + "0300";
                
                protocol.MeterCmd = MeterCmd;
                Application.DoEvents();
                backString = protocol.Read();
                // Both an empty and a null reply count as failure. The finally block still resets
                // the meter and closes the port.
                if (backString == "" || backString == null) {
                    ((Main_SiglePhaseDlms)(this.main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                // The decoded reply holds one '&'-separated entry per capture object, which
                // CreatLoadCurveGrid turns into columns.
                backString = formatData.GetDetailData_DLMS(backString);
                string[] array = backString.Split('&');
                this.CreatLoadCurveGrid(array);
                ((Main_SiglePhaseDlms)(this.main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_SiglePhaseDlms)(this.main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int len = array.Length;

                // Attribute 02 without a selector reads every record. "0201" adds the time-range
                // selector built below.
                if (this.rbAllData.Checked)
                    MeterCmd = classID + obis + "0200";
                else {
                    // Only year, month, day, weekday, hour and minute are taken from the picker.
                    // Seconds and the remaining fields are sent as zeros.
                    int Year = dtTimeFrom.Value.Year;
                    int Month = dtTimeFrom.Value.Month;
                    int Day = dtTimeFrom.Value.Day;
                    // DayOfWeek counts Sunday as 0, so "00" becomes "07" and the week runs 01
                    // (Monday) to 07 (Sunday).
                    String DayOfWeek = ((Int32)(dtTimeFrom.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each bound is 24 hex digits: year (4), month, day, weekday, hour, minute (2
                    // each), then zero padding. For example, Friday 2024-03-15 14:30 becomes
                    // 07E8030F050E1E0000000000.
                    string fromtime = Year.ToString("X4") + Month.ToString("X2") + Day.ToString("X2") + DayOfWeek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000" + "000000";

                    Year = dtTimeTo.Value.Year;
                    Month = dtTimeTo.Value.Month;
                    Day = dtTimeTo.Value.Day;
                    DayOfWeek = ((Int32)(dtTimeTo.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string toTime = Year.ToString("X4") + Month.ToString("X2") + Day.ToString("X2") + DayOfWeek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000" + "000000";

                    // The range selector is a fixed prefix, then each bound preceded by "090C",
                    // then a fixed "0100" tail.
                    string selector = "010204020412000809060000010000FF0F02120000090C" + fromtime + "090C" + toTime + "0100";
                    MeterCmd = classID + obis + "0201" + selector;
                }
                protocol.MeterCmd = MeterCmd;
           
                    Application.DoEvents();
                    // ReadLoadProfile clears isMoreRecords through its ref argument when the last
                    // block has arrived. count is 1 only for the first block, so only that block's
                    // array header gets parsed.
                    bool isMoreRecords = true;
                    bool sendAck = false;
                    int count = 1;
                    this.stop = false;
                    // Records arrive in blocks until the meter reports no more. DoEvents lets a
                    // Stop click set the flag, which is only seen between blocks.
                    while (isMoreRecords)
                    {
                        Application.DoEvents();
                        if (this.stop)
                        {
                            break;
                        }
                        // Each call returns one block of hex reply text. A Stop click is acted on
                        // only after the current call returns.
                        backString = protocol.ReadLoadProfile(ref isMoreRecords, true);
                        if (backString == "" || backString == null)
                        {
                            ((Main_SiglePhaseDlms)(this.main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                            return;
                        }
                        // A bare "0100" reply is treated as the end of the data, with nothing to
                        // display.
                        if (backString == "0100")
                        {
                            ((Main_SiglePhaseDlms)(this.main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            return;
                        }
                        // Rows are appended after the ones already shown, so the grid fills
                        // gradually as blocks arrive.
                        this.DisplayLoadProfile_New(backString, count);
                        count++;
                    }
                
                ((Main_SiglePhaseDlms)(this.main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally {
                // Runs on every exit, including the early returns and exceptions, so the meter
                // session and port are always released.
                protocol.ResetMeter();
                // Closing comes after ResetMeter, which still needs the open port.
                protocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// v is a decimal byte string, and values above 255 throw. Zero returns a single space.
        /// Bits 3 to 7 each append one label and a comma, and bits 0 to 2 add nothing.
        /// </summary>
        private string GetMeterStatus(string v)
        {
            byte b = System.Convert.ToByte(v);
            // For example, "200" is 0xC8, with bits 3, 6 and 7 set. It yields the DSTEnabled,
            // MeterCoverOpened and PowerFailure labels, each followed by a comma, and the caller
            // trims the final comma.
            string status = "";
            if (b == 0) return " ";
            if ((b & 0x08) == 0x08) status += lang.GetLanguage("DSTEnabled") + ",";
            if ((b & 0x10) == 0x10) status += lang.GetLanguage("MagneticInfluence") + ",";
            if ((b & 0x20) == 0x20) status += lang.GetLanguage("TerminalConverOpened") + ",";
            if ((b & 0x40) == 0x40) status += lang.GetLanguage("MeterCoverOpened") + ",";
            if ((b & 0x80) == 0x80) status += lang.GetLanguage("PowerFailure") + ",";

            return status;
        }
        /// <summary>
        /// data is the hex text of one block, and index is its 1-based position in the read loop.
        /// </summary>
        private void DisplayLoadProfile_New(string data, int index)
        {
            string backString = "";
            if (index == 1)
            {
                // Only the first block of a read starts with the array header: a tag byte, then a
                // length byte at chars 2-3. A length of 0 means the meter returned no records.
                // Above 128, the low bits give how many length bytes follow and are skipped. For
                // example, 0x82 skips 2 bytes, so data starts at char 4 + 4 = 8.
                int b0 = System.Convert.ToInt16(data.Substring(2, 2), 16);
                if (b0 == 0)
                    return;
                if (b0 > 128)
                {
                    int count = b0 - 128;
                    data = data.Substring(4 + count * 2);
                }
                else
                    data = data.Substring(4);
            }
            // Each '&'-separated entry is one record, and its comma-separated fields come in
            // capture-object order.
            backString = formatData.GetDetailData_DLMS(data);
            string[] temp = backString.Split('&');
            for (int j = 0; j < temp.Length; j++)
            {
                // Row numbers continue from the rows already in the grid, so numbering runs on
                // across blocks.
                int rowindex = dataGridView1.Rows.Count;
                string s = temp[j];
                string[] items = s.Split(',');
                // One extra slot holds the row number ahead of the fields.
                string[] cells = new string[items.Length + 1];
                for (int k = 0; k < (items.Length + 1); k++)
                {
                    if (k == 0)
                        cells[k] = (rowindex + 1).ToString();
                    else
                    {
                        // A 24-hex-digit field is taken as a 12-byte date-time, the same width as
                        // the range bounds built in btnReadMeter_Click. Every other field is a
                        // number scaled per column.
                        if (items[k - 1].Length != 24)
                        {
                            // Field k-1 uses the scale and unit stored for capture object k-1, so
                            // the record's field order must match the capture list that built the
                            // columns.
                            cells[k] = GetProfileData(items[k - 1], this.scales[k - 1], this.units[k - 1]);
                            // colIndex counts capture objects from 0, while cells has the row
                            // number at 0, hence the +1.
                            if (colIndex != -1 && k == colIndex + 1)
                            {
                                // The cell already holds the scaled text, so the status column
                                // works as intended only while its scale is 0 and the text is
                                // still a decimal byte.
                                cells[k] = GetMeterStatus(cells[k]);
                                // Drops the last character of the status text, so a zero status ("
                                // ") shows as an empty cell.
                                if (cells[k].Length > 0) cells[k] = cells[k].Substring(0, cells[k].Length - 1);
                            }
                        }
                        else
                        {
                            cells[k] = formatData.FormatDateTime(items[k - 1], true, false);
                        }
                    }
                }
                // The grid is read-only and disallows user-added rows, so Rows.Count counts only
                // records, which the row numbering depends on.
                dataGridView1.Rows.Add(cells);
                // Moving the current cell keeps the newest row in view while blocks arrive.
                dataGridView1.CurrentCell = dataGridView1.Rows[rowindex].Cells[0];
            }
        }
        /// <summary>
        /// Shows a whole profile reply in one pass. It reads the row count from the array header:
        /// for "01820104…", 0x82 means two length bytes follow, giving 0x0104 = 260 rows.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int b0 = System.Convert.ToInt16(data.Substring(2, 2), 16);
            if (b0 == 0)
                return;
            int count = 0;
            if (b0 > 128)
            {
                count = b0 - 128;
                b0 = System.Convert.ToInt16(data.Substring(4, count * 2), 16);
            }
            // This variant shows one response only, replacing any rows already in the grid.
            dataGridView1.Rows.Clear();
            // Everything after the tag, length and extra length bytes is record data.
            string content = data.Substring(4 + count * 2, data.Length - 4 - count * 2);
            string detail = string.Empty;
            // All rows are assumed to be encoded with the same length. For example, 3 rows in 180
            // characters gives 60 each.
            int lenthPerRow = content.Length / b0;
            for (int i = 0; i < b0; i++)
            {
                detail = content.Substring(i * lenthPerRow, lenthPerRow);
                detail = formatData.GetDetailData_DLMS(detail);
                // Rows are added and then filled by index i. This works because the grid was
                // cleared above, and it needs columns already built by CreatLoadCurveGrid.
                this.dataGridView1.Rows.Add();
                string[] temp = detail.Split(',');
                for (int j = 0; j < (temp.Length+1); j++)
                {
                    if (j == 0)
                        dataGridView1.Rows[i].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        if (temp[j-1].Length != 24)
                        {
                            dataGridView1.Rows[i].Cells[j].Value = GetProfileData(temp[j-1], this.scales[j-1], this.units[j-1]);
                        }
                        else
                        {
                            this.dataGridView1.Rows[i].Cells[j].Value = this.formatData.FormatDateTime(temp[j-1], true, false);
                        }
                    }
                }
                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[i].Cells[0];
                // Pumping messages after each row keeps the grid repainting and the form
                // responsive during long replies.
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Scales by 10^scaler, for example "12345" with scaler -2 gives 123.45. A scaler of 0
        /// returns the text unchanged, without parsing.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string value = data;
            if (scaler != 0)
            {
                // The field must parse as a 64-bit integer or this throws. The product is a double
                // formatted with the current culture, so "12345" with scaler 1 gives "123450".
                value = ((System.Convert.ToInt64(data) * Math.Pow(10, scaler))).ToString();
            }
            return value;
        }
        /// <summary>
        /// Wired to the Load event in InitializeComponent, so localized texts replace the designer
        /// defaults before the control is first shown.
        /// </summary>
        private void BillingData_Load(object sender, System.EventArgs e)
        {
            this.GetLocalLanguage();
        }
        
        /// <summary>
        /// The date pickers and the grid keep their designer settings. Only captions are localized
        /// here.
        /// </summary>
        private void GetLocalLanguage() {
            this.Text = this.lang.GetLanguage("ReadLoadProfile_Instant");
            this.btnReadMeter.Text = this.lang.GetLanguage("Read");
            this.rbAllData.Text = this.lang.GetLanguage("AllData");
            this.rbSelectTime.Text = this.lang.GetLanguage("From");
            this.lbTo.Text = this.lang.GetLanguage("To");
            this.btnExport.Text = this.lang.GetLanguage("Export");
            this.btnStop.Text = this.lang.GetLanguage("Stop");
            this.gbTimeRange.Text = this.lang.GetLanguage("TimeRange");
        }
        
        /// <summary>
        /// Exports whatever the grid currently holds, including a partial result left by Stop or a
        /// failed block.
        /// </summary>
        private void btnExport_Click(object sender, System.EventArgs e) {
            try {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(this.dataGridView1);
            }
            finally {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only read by the loop in btnReadMeter_Click, and reset at the start of each read.
            stop = true;
        }

        /// <summary>
        /// Disposes the designer's component container before the base control releases the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if ((this.components != null)) {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Lays out a top toolbar with Read, Stop and Export, above a group holding the time-range
        /// bar and a read-only, full-row-select grid. rbAllData starts checked, so a read requests
        /// every record unless the From option is chosen.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();

            this.panel4 = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.gbTimeRange = new System.Windows.Forms.GroupBox();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.rbSelectTime = new System.Windows.Forms.RadioButton();
            this.lbTo = new System.Windows.Forms.Label();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbTimeRange.SuspendLayout();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);

            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1060, 55);
            this.panel2.TabIndex = 0;

            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(133, 8);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 114;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(253, 8);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(113, 37);
            this.btnExport.TabIndex = 113;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(13, 8);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.dataGridView1);
            this.panel4.Controls.Add(this.gbTimeRange);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 20);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1054, 748);
            this.panel4.TabIndex = 20;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 55);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(1054, 693);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTimeRange.Location = new System.Drawing.Point(0, 0);
            this.gbTimeRange.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new System.Drawing.Size(1054, 55);
            this.gbTimeRange.TabIndex = 117;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(465, 16);
            this.dtTimeTo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(160, 23);
            this.dtTimeTo.TabIndex = 129;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new System.Drawing.Point(23, 17);
            this.rbAllData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(245, 16);
            this.dtTimeFrom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(160, 23);
            this.dtTimeFrom.TabIndex = 128;
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(182, 17);
            this.rbSelectTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(426, 19);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.panel4);
            this.gbAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAll.Location = new System.Drawing.Point(0, 55);
            this.gbAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Size = new System.Drawing.Size(1060, 772);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);            
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1060, 827);
            this.panel1.TabIndex = 3;
            // 
            // ReadLoadProfile_Instant
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ReadLoadProfile_Instant";
            this.Size = new System.Drawing.Size(1060, 827);
            this.Load += new System.EventHandler(this.BillingData_Load);
            this.panel2.ResumeLayout(false);            
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.gbAll.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
