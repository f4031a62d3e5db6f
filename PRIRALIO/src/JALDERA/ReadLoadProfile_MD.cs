/*
 * Reads a meter's load profile over DLMS and shows it in a grid. A Read click loads port and meter
 * settings from sys.cfg, performs a handshake, looks up the profile's class and OBIS in
 * Command_DLMS_Event, and reads attribute 3. CreatLoadCurveGrid turns that reply into grid columns
 * and fills the shared units, scales and colIndex fields. The click then requests attribute 2,
 * either the whole buffer or the picked time range, and pulls blocks in a loop. Each block goes to
 * DisplayLoadProfile_New, which scales values with GetProfileData and decodes the status column
 * with GetMeterStatus. Stop sets a flag that the loop checks between blocks, and Export passes the
 * grid to ExportFileTool.
 */
using System;
using System.Windows.Forms;

using Database;
using IniFiles;
using System.Data;
using System.Data.OleDb;
 
 
using System.Drawing;


namespace PRIRALIO.JALDERA
{
    /// <summary>
    /// 抄表数据控件
    /// </summary>
    public class ReadLoadProfile_MD : UserControl
    {
        /// <summary>
        /// main is only used after a cast to Main_JALDERA, to write log lines, so it must hold that
        /// type; the constructor only accepts one.
        /// </summary>
        Form main;
        /// <summary>
        /// Controls created by InitializeComponent; a read uses the grid, the All Data radio button
        /// and both date pickers.
        /// </summary>
        private Panel panel2;
        private Button btnReadMeter;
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
        /// <summary>
        /// Gives local text for log messages, column headers, status flags and control captions.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Splits DLMS replies into '&amp;'-separated entries of ','-separated items, and converts
        /// OBIS and date-time values to display text.
        /// </summary>
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// btnStop_Click sets this flag, and the read loop polls it between blocks.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Used for both the ProfileItems and the Command_DLMS_Event lookups.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// These are filled by CreatLoadCurveGrid and read per column when rows are shown. Entries
        /// for unmatched columns stay null and 0.
        /// </summary>
        string[] units = new string[50];
        int[] scales = new int[50];
        /// <summary>
        /// Capture position of the status object, or -1 when the profile has none.
        /// CreatLoadCurveGrid resets it on every rebuild.
        /// </summary>
        int colIndex = -1;
        /// <summary>
        /// Dispose releases this container. It stays null because InitializeComponent never assigns
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// canread sets whether the Read button starts enabled.
        /// </summary>
        public ReadLoadProfile_MD(Main_JALDERA m, bool canread)
        {
            // This call must come first because it creates btnReadMeter, which the next lines use.
            InitializeComponent();
            this.main = m;
            btnReadMeter.Enabled = canread;
        }
        /// <summary>
        /// 创建负荷曲线表格列
        /// </summary>
        /// <param name="arrary">对象列表</param>
        private void CreatLoadCurveGrid(string [] arrary)
        {
            // Every call starts from scratch, so no column mapping from an earlier profile
            // survives into the new one.
            dataGridView1.Columns.Clear();
            colIndex = -1;
            Array.Clear(units, 0, units.Length);
            Array.Clear(scales, 0, scales.Length);
            int count = arrary.Length;
            // Column 0 holds row numbers, so capture object i always lands in column i+1.
            dataGridView1.Columns.Add("Index", "Index");
            // Splitting an empty reply yields one empty string, which means no capture objects.
            // The grid then keeps only the Index column.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < count; i++)
            {
                string text = "";
                // Each entry holds class, OBIS and attribute. An entry with fewer than three
                // fields throws.
                string[] items = arrary[i].Split(',');
                string classid = items[0];
                // The dotted OBIS is compared with the status object and used as the header when
                // no ProfileItems row matches.
                string obis = formatData.StringToOBIS(items[1]);
                // This records the capture position of the status object, which
                // DisplayLoadProfile_New decodes with GetMeterStatus.
                if (obis == "0.0.96.10.1.255")
                    colIndex = i;
                string attr =items[2].PadLeft(2, '0');
                string sqlstr = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // ClassID is padded to 4 chars and Attribute to 2 to match the keys in
                // ProfileItems. Quotes are doubled to keep each value inside its SQL literal.
                sqlstr = string.Format(sqlstr, classid.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attr.Replace("'", "''"));
                DataTable dt = database.GetTable(sqlstr);
                // Only the first matching row is used, and the column header, unit and scaler come
                // from it.
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string item = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // A unit stored as the text "null" is treated like an empty unit, so no
                    // brackets are shown.
                    if (unit == "null" || unit == "")
                        text = item;
                    else
                        text = item + "(" + unit + ")";
                    // Units and scales are indexed by capture position. Because the arrays hold 50
                    // entries, a 51st column throws.
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // Convert.ToInt16 throws if Scaler is empty or not numeric.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                    text = obis;
                // Columns are added in capture order, which is the order of the items in each
                // buffer row.
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), text);
            }
        }
        /// <summary>
        /// Shows a whole buffer reply at once. It strips the array header, cuts the rest into one
        /// slice per entry and rebuilds the rows starting from number 1. Unlike
        /// DisplayLoadProfile_New, it does not decode the status column.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int index = 0;
            // 93 is not used; kept short.
            int entries = Convert.ToInt16(data.Substring(2, 2), 16);
            if (entries == 0)
                return;
            int correct = 0;

            if (entries > 0x80)
            {
                // Above 0x80, correct is the count of length bytes, e.g. 0x82 gives 2, and the
                // entry count is then read from the next 4 hex chars.
                correct = entries-0x80;
                entries = Convert.ToInt16(data.Substring(4, correct*2), 16);
                
            }
            
            dataGridView1.Rows.Clear();
            // The element data starts after the tag, the count byte and any length bytes.
            string datalist = data.Substring(4 + correct * 2, data.Length - 4-correct * 2);
            string Datum = string.Empty;
            // Integer division drops any remainder, so a reply with unequal entries gets
            // mis-sliced.
            int itemlen = datalist.Length / entries;
            for (int i = 0; i < entries; i++)
            {
                Datum = datalist.Substring(i * itemlen, itemlen);
                Datum =  formatData.GetDetailData_DLMS(Datum);
                dataGridView1.Rows.Add();               
                string[] items = Datum.Split(',');
                index = 0;
                for (; index < items.Length + 1; index++)
                {
                    if (index == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        if (items[index-1].Length != 24)
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[index].Value = GetProfileData(items[index - 1], scales[index - 1], units[index - 1]);
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[index].Value = formatData.FormatDateTime(items[index - 1], true, false);
                        }
                    }
                }
                // The rows were cleared above, so row i is the row that was just added.
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                // Lets the grid repaint after each row.
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Runs the whole read on the UI thread. The DoEvents calls keep the form responsive and
        /// let Stop be clicked.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + @"\sys.cfg";
            String comStr = inif.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            // Settings fall back to defaults when absent: COM1, 1200 baud, 200 and 1500 for the
            // timing values, primary address 17, and RS485 off.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);  
            protocol.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False")); 
            string meterno = inif.ReadStrValue("Config", "MeterNo", "");
            string priaddr = inif.ReadStrValue("Config", "PriAddr", "17");
            string addr = inif.ReadStrValue("Config", "MeterAddr", "");
            string pass = inif.ReadStrValue("Config", "Password", "");
            protocol.SetCom(comStr, baudRate);
            // Both addresses are padded to at least two characters, e.g. "7" becomes "07".
            protocol.SetPara(priaddr.PadLeft(2, '0'), addr.PadLeft(2, '0'),meterno);
            protocol.Password = pass;
            protocol.EK = null;
            protocol.SleeppingTime = sleepTime;
            protocol.WaittingTime = waitTime;
            string errMsg = "";
            // Columns are cleared before the handshake, so a failed read leaves the grid without
            // columns.
            dataGridView1.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabling Read keeps a second click from starting another read while DoEvents
                // runs.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                //握手
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref errMsg))
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    // The handshake's errMsg is used as a language key for the error dialog text.
                    dlg.ErrorDlg(lang.GetLanguage(errMsg));
                    return;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string data = string.Empty;
                string cmd = string.Empty;
                string classID = string.Empty;
                string obis = string.Empty;
                //读取负荷曲线
                string prfid = "A1";
                string sqlstr = string.Format("Select * From Command_DLMS_Event Where EventID='{0}'",prfid);
                DataTable dt = database.GetTable(sqlstr);
                // This assumes Command_DLMS_Event has a row for EventID 'A1'.
                classID = dt.Rows[0]["ClassID"].ToString();
                obis = dt.Rows[0]["Obis"].ToString();
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Dotted decimal OBIS becomes 12 hex chars. For example, "1.0.99.1.0.255" becomes
                // "0100630100FF". Each part must be 0 to 255.
                string[] obisarray = obis.Split('.');
                obis = "";
                for (int i = 0; i < obisarray.Length; i++)
                    obis += Convert.ToByte(obisarray[i]).ToString("X2");
                // Attribute 3 is read first because its reply lists the captured columns. The grid
                // columns, units and scales must exist before any buffer row is added.
                cmd = classID + obis + "0300";
                // MeterCmd is class + OBIS hex + attribute + selector. Read sends it and returns
                // empty or null on failure.
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    return;
                }
                data = formatData.GetDetailData_DLMS(data);
                // Each '&'-separated part describes one capture object.
                string[] rows = data.Split('&');
                CreatLoadCurveGrid(rows);
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");    
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // "0200" asks for attribute 2 without parameters; the time-range path uses "0201"
                // and appends param.
                if (rbAllData.Checked)
                    cmd = classID + obis + "0200";
                else
                {
                    // Only the date, hour and minute are taken from the pickers, so any seconds
                    // are not sent.
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek numbers Sunday as 0. Here it is sent as 07, while Monday to
                    // Saturday stay 01 to 06.
                    string dayOfWeek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // The year is 4 hex chars, for example 2024 gives "07E8". The ten trailing
                    // zeros complete the 24 hex chars that the "09 0C" prefix in param announces.
                    string fromdatetime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayOfWeek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    
                    // The To time is built the same way and follows the second 09 0C prefix in
                    // param.
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    dayOfWeek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string todatetime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayOfWeek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // Both date-times must be exactly 24 hex chars, or the 0x0C lengths in this
                    // descriptor no longer match.
                    string param = "01" + "02" + "04" + "02" + "04" + "12" + "0008" + "09" + "06" + "0000010000FF" + "0F" + "02" +"12"+"0000"+"09"+"0C" + fromdatetime + "09" + "0C" + todatetime + "01"+"00";
                    cmd = classID + obis + "0201" + param;
                }
                protocol.MeterCmd = cmd;

                
                Application.DoEvents();
                // ReadLoadProfile sets blflag to false after the last block; count numbers the
                // blocks from 1.
                bool blflag = true;
                bool block = false;
                int count = 1;
                // Stop is cleared here so that a press during an earlier read does not end this
                // one at once.
                stop = false;
                while (blflag)
                {
                    // DoEvents lets a Stop click run btnStop_Click before the next block is
                    // requested.
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                        
                    // Only the first request is a plain read. Every later call asks for the next
                    // block, and ReadLoadProfile clears blflag after the last one.
                    if (count == 1)
                        block = false;
                    else
                        block = true;
                    // block is false only for the first request, so later calls fetch the
                    // following blocks.
                    data = protocol.ReadLoadProfile(ref blflag, block);
                    if (data == "" || data == null)
                    {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                        return;
                    }
                    // A "0100" reply means an empty result, so the read ends as a success with no
                    // rows.
                    if (data == "0100")
                    {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }   
                    // Passing the block number lets the display step treat block 1 differently.
                    DisplayLoadProfile_New(data, count);                  
                    count++;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r"); 
            }
            finally
            {
                // The finally block also runs on the early returns after a failed handshake or
                // empty reply, so the meter is reset and the port closed on every path.
                protocol.ResetMeter();
                // Closing the port here frees it for the next read, even when the read failed.
                protocol.CloseCom(); //释放端口
                this.Cursor = Cursors.Default;
                // The button is re-enabled on every exit.
                btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Turns the status byte into text for the status column. Convert.ToByte throws on text
        /// above 255 or with a fraction.
        /// </summary>
        private string GetMeterStatus(string v)
        {
            // The status cell must hold an integer from 0 to 255, so its column needs a scaler of
            // 0.
            byte sta = Convert.ToByte(v);
            string desc = "";
            // The zero case has no comma, so the caller's trim leaves "00000000" unchanged.
            if (sta == 0)
                return "00000000";
            else
            {
                // The value starts as an 8-bit binary string with a comma, and labels follow for
                // bits 3 to 7 only. For example, 72 (0x48) gives "01001000," plus the DST and
                // meter-cover labels. The comma stays unless no labelled bit is set.
                desc = desc + Convert.ToString(sta, 2).PadLeft(8, '0') + ",";
                // Bits 0 to 2 appear only in the binary prefix, since no label is added for them.
                if ((sta & 8) == 8)
                    desc += lang.GetLanguage("DSTEnabled");       
                if ((sta & 16) == 16)
                    desc += lang.GetLanguage("MagneticInfluence");        
                if ((sta & 32) == 32)
                    desc += lang.GetLanguage("TerminalConverOpened");       
                if ((sta & 64) == 64)
                    desc += lang.GetLanguage("MeterCoverOpened");        
                if ((sta & 128) == 128)
                    desc += lang.GetLanguage("PowerFailure");               
                return desc;
            }
        }
        /// <summary>
        /// Appends one block's rows without clearing the grid, so rows from every block collect
        /// under the columns built from attribute 3.
        /// </summary>
        private void DisplayLoadProfile_New(string data, int index)
        {
            string profile = "";
            if (index == 1)
            {

                // Only the first block starts with the array tag and element count. Later blocks
                // carry the element list directly, so their header must not be stripped.
                int entries = Convert.ToInt16(data.Substring(2, 2), 16);
                // A zero count in the first block means there are no rows to show.
                if (entries == 0)
                    return;
                // A count byte above 0x80 gives the number of length bytes that follow. For
                // example, header "0182012C" has byte 0x82, so correct is 2, the count is 0x012C =
                // 300, and the elements start at hex offset 8.
                if (entries > 0x80)
                {
                    int correct = entries - 0x80;
                    data = data.Substring(4 + correct * 2);

                }
                else
                    data = data.Substring(4);
            }
            
            // The remaining data is split into one entry per buffer row, each a ','-separated list
            // of captured items.
            profile = formatData.GetDetailData_DLMS(data);
            string[] rows = profile.Split('&');
            int j = 0;

            for (j = 0; j < rows.Length; j++)
            {
                // The count is read before the row is added. This keeps the row number continuous
                // across blocks, and it is the new row's index used for CurrentCell below.
                int count = dataGridView1.Rows.Count;
                string instance = rows[j];
                string[] items = instance.Split(',');
                // Cell 0 is the row number, and cells 1 to n hold the items. Items past the 50th
                // would index past units and scales.
                string[] cells = new string[items.Length + 1];
                int k = 0;
                for (; k < items.Length + 1; k++)
                {
                    if (k == 0)
                        cells[k] = (count + 1).ToString();
                    else
                    {
                        // A 24-hex-char item is 12 bytes and is shown as a date-time. Any other
                        // length is a number scaled by its capture column.
                        if (items[k-1].Length != 24)
                        {
                            cells[k] = GetProfileData(items[k-1], scales[k-1], units[k-1]);
                            // colIndex+1 is used because column 0 is the row number.
                            if (colIndex != -1)
                                if(k == colIndex+1)
                                {
                                    cells[k] = GetMeterStatus(cells[k]);
                                    // For example, 3 gives "00000011," because no labelled bit is
                                    // set, and the trim leaves "00000011".
                                    if (cells[k].EndsWith(","))
                                        cells[k] = cells[k].Substring(0,cells[k].Length-1);
                                }
                        }
                        else
                        {
                            cells[k] = formatData.FormatDateTime(items[k-1], true, false);
                        }
                    }
                }
                dataGridView1.Rows.Add(cells);
                // count is the index of the row just added.
                dataGridView1.CurrentCell = dataGridView1.Rows[count].Cells[0];
            }
        }

        /// <summary>
        /// Returns the raw text when the scaler is 0, which also keeps date, status and non-numeric
        /// items unconverted.
        /// </summary>
        private string GetProfileData(string data, int scaler, string  unit)
        {
            string text = data;
            if (scaler != 0)
            {
                // The result is value × 10^scaler. For example, "12345" with scaler -2 gives
                // 123.45. The data must be an integer string whenever the scaler is non-zero.
                text = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return text;
        }
        /// <summary>
        /// Load handler wired in InitializeComponent; it replaces the designer captions with local
        /// text.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        private void GetLocalLanguage()
        {
            // Every caption is looked up by a fixed key, so a missing key shows whatever
            // GetLanguage returns for it.
            this.Text = lang.GetLanguage("ReadLoadProfile_MD");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");  
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
        }
        /// <summary>
        /// The wait cursor is restored in finally, even if the export throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(this.dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// This only sets the flag. The read loop sees it on its next pass, after the current block
        /// is shown.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// Releases the component container, then the base control and its child controls.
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
        /// Builds the layout. A top panel holds Read, Stop and Export, and below it the time-range
        /// row is docked above a read-only, full-row-select grid whose columns size to their cells.
        /// It wires the three button clicks and the Load handler. All Data starts checked, so a
        /// read fetches the whole buffer unless From is chosen.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel2 = new Panel();
            this.btnStop = new Button();
            this.btnExport = new Button();
            this.btnReadMeter = new Button();
            this.dataGridView1 = new DataGridView();
            this.gbAll = new GroupBox();
            this.gbTimeRange = new GroupBox();
            this.dtTimeTo = new DateTimePicker();
            this.rbAllData = new RadioButton();
            this.dtTimeFrom = new DateTimePicker();
            this.rbSelectTime = new RadioButton();
            this.lbTo = new Label();
            this.panel1 = new Panel();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.gbTimeRange.SuspendLayout();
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
            this.panel2.Size = new Size(1065, 55);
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
            this.btnStop.TabIndex = 115;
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
            this.btnExport.TabIndex = 114;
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
            this.dataGridView1.Location = new Point(3, 75);
            this.dataGridView1.Margin = new Padding(3, 4, 3, 4);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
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
            rowsStyle.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = Color.Black;
            rowsStyle.SelectionBackColor = Color.FromArgb(255, 224, 192);
            rowsStyle.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(1059, 693);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.dataGridView1);
            this.gbAll.Controls.Add(this.gbTimeRange);
            this.gbAll.Dock = DockStyle.Fill;
            this.gbAll.Location = new Point(0, 55);
            this.gbAll.Margin = new Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new Padding(3, 4, 3, 4);
            this.gbAll.Size = new Size(1065, 772);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Dock = DockStyle.Top;
            this.gbTimeRange.Location = new Point(3, 20);
            this.gbTimeRange.Margin = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new Size(1059, 55);
            this.gbTimeRange.TabIndex = 116;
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
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1065, 827);
            this.panel1.TabIndex = 3;
            // 
            // ReadLoadProfile_MD
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ReadLoadProfile_MD";
            this.Size = new Size(1065, 827);
            this.Load += new EventHandler(this.BillingData_Load);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
