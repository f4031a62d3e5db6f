/*
 * Reads one billing profile from a meter over the serial port set in sys.cfg and shows it in a
 * grid. btnReadMeter_Click runs the whole sequence on the UI thread: handshake, a scaler read into
 * Pscaler, a Command_DLMS_Event lookup of the chosen profile's class and OBIS, a capture-list read
 * that CreatLoadCurveGrid turns into rows, an optional current-value read shown by ShowData, then
 * the record read passed to DisplayLoadProfile. CreatLoadCurveGrid fills units and scales, and
 * Pscaler comes from the scaler read; GetProfileData uses all three, so the grid must be built
 * before any values are shown. Export saves whatever the grid holds at the time.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;

namespace PRIRALIO.ALTALIO
{
    /// <summary>
    /// User control that reads one billing profile from the meter. The grid gets one row per
    /// captured item and one column per stored record, plus an optional "Current" column.
    /// </summary>
    public class BillingData : UserControl
    {
        /// <summary>
        /// Held as a Form but always cast to Main_ALTALIO for logging; the constructor only accepts
        /// a Main_ALTALIO, so the casts succeed.
        /// </summary>
        Form main;
        private Panel panel3;
        private Panel panel2;
        private Button btnReadMeter;
        private GroupBox gbAll;
        private Panel panel1;
        private DataGridView dataGridView1;
        private GroupBox gbKind;
        private RadioButton rbDemand_FX;
        private RadioButton rbDemand_ZX;
        private RadioButton rbEnergy;
        private Button btnExport;
        private GroupBox gbTimeRange;
        private DateTimePicker dtTimeTo;
        private DateTimePicker dtTimeFrom;
        private RadioButton rbAllData;
        private Label lbTo;
        private RadioButton rbSelectTime;
        private RadioButton rbTotalDemand;
        private RadioButton rbApparentDemand;
        private RadioButton rbtnDaily;
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        bool stop = false;
        /// <summary>
        /// One database helper for the control's lifetime, used for both the ProfileItems and the
        /// Command_DLMS_Event lookups.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Indexed by grid row and filled by CreatLoadCurveGrid. A capture list longer than 256
        /// items would index past the end.
        /// </summary>
        private string[] units = new string[256];
        /// <summary>
        /// Parallel to units: scales[i] is the Scaler text of grid row i, converted with
        /// Convert.ToInt16, or 0 when ProfileItems has no match.
        /// </summary>
        private int[] scales = new int[256];
        /// <summary>
        /// Read from the meter on every read. GetProfileData applies it to every unit containing
        /// "h", in place of the row's own scaler.
        /// </summary>
        private int Pscaler = 0;
        /// <summary>
        /// Designer container; Dispose releases it when it is not null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// canread only gates reading; export stays available.
        /// </summary>
        public BillingData(Main_ALTALIO m, bool canread)
        {
            // Controls must exist before btnReadMeter can be disabled.
            InitializeComponent();
            main = m;
            // Re-enabled in the finally block of every read, but a read can only start while this
            // is true.
            btnReadMeter.Enabled = canread;

        }

        /// <summary>
        /// Doubling single quotes keeps the value inside a quoted SQL literal. Null passes through
        /// unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Used on every value put into the ProfileItems query.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Each entry is "classid,obis,attribute". Row i, units[i] and scales[i] all describe entry
        /// i, so the later display code relies on this order. An empty first entry leaves only the
        /// two header columns.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Removing the columns also drops every row, so each capture list starts from an empty
            // grid.
            dataGridView1.Columns.Clear();

            int count = arrary.Length;

            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));
            // Split on '&' of an empty reply gives one empty entry, which this catches.
            if (arrary[0] == "")return;
            for (int i = 0; i < count; i++)
            {
                string item = "";
                // Entries with fewer than three comma-separated parts throw here, out to the
                // caller's catch.
                string[] arrary1 = arrary[i].Split(',');

                string classid = arrary1[0];
                // StringToOBIS turns the entry's OBIS field into the form stored in ProfileItems.
                string obis = formatData.StringToOBIS(arrary1[1]);
                // Keys are padded to match stored rows, e.g. attribute "2" becomes "02" and class
                // "7" becomes "0007".
                string att = arrary1[2].PadLeft(2, '0');

                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                sql = string.Format(sql, EscapeSql(classid.PadLeft(4, '0')), EscapeSql(obis), EscapeSql(att));
                DataTable dr = database.GetTable(sql);
                // The first matching row wins if there are duplicates.
                if (dr.Rows.Count != 0)
                {
                    string dw = dr.Rows[0]["Unit"].ToString();
                    string it = lang.GetLanguage("proFileItem" + dr.Rows[0]["Item"].ToString());
                    // The literal text "null" counts as no unit.
                    if (dw == "null" || dw == "") item = it;
                    else item = it + "(" + dw + ")";
                    // The raw Unit text is kept, so a stored "null" stays "null" here;
                    // GetProfileData only looks for "h" and "k" in it.
                    this.units[i] = dr.Rows[0]["Unit"].ToString();
                    // A non-numeric or out-of-range Scaler text throws out of the loop, leaving
                    // the grid half built.
                    this.scales[i] = Convert.ToInt16(dr.Rows[0]["Scaler"].ToString());
                }
                else { item = obis; this.units[i] = ""; this.scales[i] = 0; }

                // Rows are appended in entry order, so Rows[i] is always the row just added.
                dataGridView1.Rows.Add(1);
                dataGridView1.Rows[i].Cells[0].Value = i + 1;
                dataGridView1.Rows[i].Cells[1].Value = item;
            }
        }

        /// <summary>
        /// Row 0 gets "N/A". Value i goes to row i+1 with that row's scaler and unit, so the grid
        /// needs one more row than there are values.
        /// </summary>
        private void ShowData(string data)
        {
            // Called only from the current-value read; a row index past the grid throws into that
            // caller's swallowing catch.
            string buffer = string.Empty;
            FormatData fd = new FormatData();
            if (data == "")
                return;

            // The header is a fixed English "Current", not a language key.
            dataGridView1.Columns.Add("Data0", "Current");
            dataGridView1.Rows[0].Cells["Data0"].Value = "N/A";
            buffer = fd.GetDetailData_DLMS(data);
            string[] arrary1 = buffer.Split(',');


            // Example: with three captured items the reply must give two values, for rows 1 and 2,
            // using scales[1] and scales[2].
            for (int i = 0; i < arrary1.Length; i++)
            {
                // A 24-character value is treated as an encoded date-time. Values containing "/"
                // are shown as they are.
                if (arrary1[i].Length == 24)
                    dataGridView1.Rows[i + 1].Cells["Data0"].Value = fd.FormatDateTime(arrary1[i], true, false);
                else if (arrary1[i].Contains("/"))
                    dataGridView1.Rows[i + 1].Cells["Data0"].Value = arrary1[i];
                else
                    dataGridView1.Rows[i + 1].Cells["Data0"].Value = GetProfileData(arrary1[i], scales[i + 1], units[i + 1]);
            }
        }

        /// <summary>
        /// Order matters: handshake, scaler, capture list, grid rows, current values, then records.
        /// Later steps write into rows created earlier. The finally block always resets the meter
        /// and closes the port.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // sys.cfg is read afresh on every click, so edits apply to the next read without a
            // restart.
            IniFiles.IniFiles IniHelp = new IniFiles.IniFiles();
            IniHelp.IniFileName = Application.StartupPath + @"\sys.cfg";

            string portName = IniHelp.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a non-numeric setting throws out of
            // the handler before the port is used.
            int baudRate = Convert.ToInt32(IniHelp.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(IniHelp.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(IniHelp.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol mt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            mt.RS485 = Convert.ToBoolean(IniHelp.ReadStrValue("COM", "RS485", "False"));
            string meterno = IniHelp.ReadStrValue("Config", "MeterNo", "");
            // PadLeft turns a one-digit address into two, e.g. "5" becomes "05"; longer values are
            // unchanged.
            string priaddr = IniHelp.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = IniHelp.ReadStrValue("Config", "MeterAddr", "");
            string meterpwd = IniHelp.ReadStrValue("Config", "Password", "");

            mt.SetCom(portName, baudRate);
            mt.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);

            mt.Password = meterpwd;
            mt.EK = null;
            mt.SleeppingTime = SleeppingTime;
            mt.WaittingTime = WaittingTime;
            // Handshake reports a language key here, shown in the error dialog.
            string error = "";
            // Cleared first so a failed read leaves an empty grid rather than columns from a
            // previous read.
            dataGridView1.Columns.Clear();
            try
            {
                Cursor = Cursors.WaitCursor;
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Returning here still runs the finally block, so the meter is reset and the port
                // closed.
                if (!mt.ShakingHand(ref error))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mt.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(error));
                    return;
                }

                string status = string.Empty;

                //Scaler

                mt.MeterCmd = "00030100010800FF0300";

                // Every Read in this method counts both null and empty as failure and returns
                // after logging ReturnErrorInfo.
                status = mt.Read();
                if (status == "" || status == null)
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mt.ReturnErrorInfo + ")\r");
                    return;
                }
                status = formatData.GetDetailData_DLMS(status);
                string[] arrary1 = status.Split(',');
                // The first decoded field becomes Pscaler. A non-integer throws and lands in the
                // outer catch.
                Pscaler = int.Parse(arrary1[0]);
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // cmd, classid and obis are reused by the later record read, so they must hold the
                // profile's values when that step runs.
                string cmd = string.Empty, classid = string.Empty, obis = string.Empty;
                // Event IDs J1, J2, J3, J8, J6 and J4 match the LoadProfile language keys used for
                // the radio buttons' texts.
                if (rbEnergy.Checked)
                    status = "J1";
                else if (rbDemand_ZX.Checked)
                    status = "J2";
                else if (rbDemand_FX.Checked)
                    status = "J3";
                else if (rbTotalDemand.Checked)
                    status = "J8";
                else if (rbApparentDemand.Checked)
                    status = "J6";
                else if (rbtnDaily.Checked)
                    status = "J4";

                // Each option sets a fixed ID, so the query needs no escaping.
                DataTable dr = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", status));
                // Throws if the event table has no row for the chosen ID.
                classid = dr.Rows[0]["ClassID"].ToString();
                obis = dr.Rows[0]["Obis"].ToString();
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Items") + "......");
                // Dotted decimal OBIS becomes hex, e.g. "1.0.1.8.0.255" gives "0100010800FF". A
                // part above 255 throws.
                string[] arrary = obis.Split('.');
                obis = "";
                // Example: "0.0.98.1.0.255" gives "000062010 0FF" without the space, twelve hex
                // characters.
                for (int i = 0; i < arrary.Length; i++)
                    obis += Convert.ToByte(arrary[i]).ToString("X2");

                // The suffix differs per request: "0300" here, "0200" for all records and "0201"
                // plus a selector for a range.
                cmd = classid + obis + "0300";

                mt.MeterCmd = cmd;
                // DoEvents lets the log text paint before the blocking read.
                Application.DoEvents();
                status = mt.Read();
                if (status == "" || status == null)
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mt.ReturnErrorInfo + ")\r");
                    return;
                }
                status = formatData.GetDetailData_DLMS(status);
                string[] arrary2 = status.Split('&');
                // Must run before ShowData and DisplayLoadProfile, which write into the rows and
                // units this creates.
                CreatLoadCurveGrid(arrary2);

                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                // Errors in this block are swallowed so the record read still runs. An empty
                // reply, though, returns from the whole method.
                if (!Login.bVerifyByKey)
                 {
                    // Current
                    try
                    {
                        // Each radio button's Tag holds a dotted OBIS used for the current-value
                        // read.
                        if (rbEnergy.Checked)
                            cmd = rbEnergy.Tag.ToString();
                        else if (rbDemand_ZX.Checked)
                            cmd = rbDemand_ZX.Tag.ToString();
                        else if (rbDemand_FX.Checked)
                            cmd = rbDemand_FX.Tag.ToString();
                        else if (rbTotalDemand.Checked)
                            cmd = rbTotalDemand.Tag.ToString();
                        else if (rbApparentDemand.Checked)
                            cmd = rbApparentDemand.Tag.ToString();

                        if (cmd.Length > 0)
                        {
                            Application.DoEvents();
                            // OBISToString turns the Tag's dotted OBIS into hex for the command.
                            mt.MeterCmd = "0001" + formatData.OBISToString(cmd) + "0200";
                            status = mt.Read();
                            if (status == "" || status == null)
                            {
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mt.ReturnErrorInfo + ")\r");
                                return;
                            }
                            // ShowData adds the "Data0" column, so the record columns that follow
                            // start after it.
                            ShowData(status);
                        }

                    }
                    catch (Exception)
                    {
                    }
                 }
                  // With all data selected the record request has no selector; otherwise the two
                  // pickers bound the range.
                  if (rbAllData.Checked)
                     cmd = classid + obis + "0200";
                 else
                   {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // Sunday (0) becomes "07", so Monday to Sunday encode as "01" to "07". Only
                    // Sunday pads to "00", so only Sunday is replaced.
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year is 4 hex digits; month, day, weekday, hour and minute are 2 each, e.g.
                    // month 12 gives "0C". Ten zeros follow, for 24 characters in all, which is
                    // the length the display code treats as a date-time.
                    string time1 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string time2 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // time1 and time2 are inserted as the start and end of the requested range.
                    string selector = "010204020412000809060000010000FF0F02120000090C" + time1 + "090C" + time2 + "0100";
                    // The selector is appended after "0201" rather than "0200" used for the
                    // all-records request.
                    cmd = classid + obis + "0201" + selector;
                 }

                mt.MeterCmd = cmd;
                Application.DoEvents();
                // One request brings back every record; DisplayLoadProfile splits it.
                status = mt.Read();
                if (status == "" || status == null)
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mt.ReturnErrorInfo + ")\r");
                    return;
                }
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // This reply is treated as holding no records. A single column of "N/A" is shown.
                if (status == "0100")
                {
                    // Only the first record column is created, with every row, index rows
                    // included, filled with "N/A".
                    dataGridView1.Columns.Add("Data1", lang.GetLanguage("Previous1"));
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        dataGridView1.Rows[i].Cells[dataGridView1.Columns.Count - 1].Value = "N/A";
                    }
                    return;
                }

                DisplayLoadProfile(status);
            }
            catch (Exception ex)
            {
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")\r");
            }
            finally
            {
                // Runs after every outcome inside the try, success, early return or exception.
                mt.ResetMeter();
                mt.CloseCom();
                Cursor = Cursors.Default;
                // Re-enabled even if the constructor had disabled reading, since reaching here
                // means a read already ran.
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// The count sits in characters 2-3. Above 128, the excess gives how many bytes hold the
        /// real count. For example 0x82 means the count is in the next four hex characters.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int columns;
            int j = 0;
            // Example: "0103..." gives 3 records, and the payload starts at character 4.
            columns = Convert.ToInt16(data.Substring(2, 2), 16);
            if (columns == 0) return;
            int lens = 0;
            if (columns > 128)
            {
                lens = columns - 128;
                // Example: "0182000A..." gives 0x82, so lens is 2 and the count is read from
                // "000A", 10 records, with the payload starting at character 8.
                columns = Convert.ToInt16(data.Substring(4, lens * 2), 16);
            }
            // Everything after the count is payload; the header characters before it are not
            // checked.
            string profile = data.Substring(4 + lens * 2, data.Length - 4 - lens * 2);

            string loadProfileC = string.Empty;

            // Assumes every record has the same encoded length, so the payload is split evenly.
            int items = profile.Length / columns;
            for (int i = 0; i < columns; i++)
            {
                // Records are taken last to first, so "Previous1" shows the last record in the
                // reply. With 3 records, i = 0 takes record 2.
                loadProfileC = profile.Substring((columns - i - 1) * items, items);
                loadProfileC = formatData.GetDetailData_DLMS(loadProfileC);
                // Columns are named "Data1", "Data2" and so on; after ShowData's "Data0" these
                // still land last, as each write uses Columns.Count - 1.
                dataGridView1.Columns.Add("Data" + (i + 1).ToString(), lang.GetLanguage("Previous") + (i + 1).ToString());
                string[] arrary1 = loadProfileC.Split(',');

                for (j = 0; j < arrary1.Length; j++)
                {
                    // Unlike ShowData, value j goes to row j with no offset.
                    if (arrary1[j].Length != 24)
                        dataGridView1.Rows[j].Cells[dataGridView1.Columns.Count - 1].Value = GetProfileData(arrary1[j], scales[j], units[j]);
                    else
                        dataGridView1.Rows[j].Cells[dataGridView1.Columns.Count - 1].Value = formatData.FormatDateTime(arrary1[j], true, false);
                }

                // Scrolls to the newest column. DoEvents repaints between records.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[dataGridView1.Columns.Count - 1];
                Application.DoEvents();

            }
        }

        /// <summary>
        /// Data must be an integer string or Convert.ToInt64 throws. For example, 12345 with
        /// Pscaler -2 and unit "kWh" gives 0.12345. 500 with a row scaler of -1 and unit "V" gives
        /// 50.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string ss = data;

            // Both tests are case-insensitive, so "VArh" and "kWh" both use Pscaler; only those
            // containing "k" are further divided by 1000.
            if (unit.ToLower().Contains("h"))
                if (unit.ToLower().Contains("k"))
                    ss = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, Pscaler)) / 1000.0m).ToString();
                else
                    ss = (Convert.ToInt64(data) * Math.Pow(10, Pscaler)).ToString();
            else
                ss = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();

            return ss;
        }


        /// <summary>
        /// Labels come from the language table at load time, replacing the designer's fixed texts.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Keys J1, J2, J3, J8 and J6 here are the same event IDs the read uses; rbtnDaily uses
        /// "DailyBilling" instead.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("BillingData");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
 
            gbKind.Text = lang.GetLanguage("BillingData");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");

            rbEnergy.Text = lang.GetLanguage("LoadProfileJ1");
            rbDemand_ZX.Text = lang.GetLanguage("LoadProfileJ2");
            rbDemand_FX.Text = lang.GetLanguage("LoadProfileJ3");
            rbTotalDemand.Text = lang.GetLanguage("LoadProfileJ8");
            rbApparentDemand.Text = lang.GetLanguage("LoadProfileJ6");
            btnExport.Text = lang.GetLanguage("Export");
            rbtnDaily.Text = lang.GetLanguage("DailyBilling");
        }

        /// <summary>
        /// Exports whatever the grid shows, including "N/A" cells or an empty grid.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Exceptions propagate, but the cursor is restored first.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Standard designer disposal: the components container is released only when disposing is
        /// true.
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
        /// Designer layout. Each kind radio button's Tag holds the dotted OBIS used for the
        /// current-value read; rbEnergy and rbAllData start checked, and rbApparentDemand is
        /// created hidden.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel3 = new Panel();
            this.gbTimeRange = new GroupBox();
            this.dtTimeTo = new DateTimePicker();
            this.dtTimeFrom = new DateTimePicker();
            this.rbAllData = new RadioButton();
            this.lbTo = new Label();
            this.rbSelectTime = new RadioButton();
            this.gbKind = new GroupBox();
            this.rbtnDaily = new RadioButton();
            this.rbApparentDemand = new RadioButton();
            this.rbTotalDemand = new RadioButton();
            this.rbDemand_FX = new RadioButton();
            this.rbDemand_ZX = new RadioButton();
            this.rbEnergy = new RadioButton();
            this.panel2 = new Panel();
            this.btnExport = new Button();
            this.btnReadMeter = new Button();
            this.dataGridView1 = new DataGridView();
            this.gbAll = new GroupBox();
            this.panel1 = new Panel();
            this.panel3.SuspendLayout();
            this.gbTimeRange.SuspendLayout();
            this.gbKind.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gbTimeRange);
            this.panel3.Controls.Add(this.gbKind);
            this.panel3.Dock = DockStyle.Left;
            this.panel3.Location = new Point(3, 20);
            this.panel3.Margin = new Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(311, 748);
            this.panel3.TabIndex = 19;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Location = new Point(10, 204);
            this.gbTimeRange.Margin = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new Size(294, 159);
            this.gbTimeRange.TabIndex = 115;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(80, 105);
            this.dtTimeTo.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(192, 23);
            this.dtTimeTo.TabIndex = 116;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(80, 68);
            this.dtTimeFrom.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(192, 23);
            this.dtTimeFrom.TabIndex = 115;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new Point(13, 32);
            this.rbAllData.Margin = new Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(31, 110);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new Point(13, 70);
            this.rbSelectTime.Margin = new Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // gbKind
            // 
            this.gbKind.Controls.Add(this.rbtnDaily);
            this.gbKind.Controls.Add(this.rbApparentDemand);
            this.gbKind.Controls.Add(this.rbTotalDemand);
            this.gbKind.Controls.Add(this.rbDemand_FX);
            this.gbKind.Controls.Add(this.rbDemand_ZX);
            this.gbKind.Controls.Add(this.rbEnergy);
            this.gbKind.Location = new Point(10, 0);
            this.gbKind.Margin = new Padding(3, 4, 3, 4);
            this.gbKind.Name = "gbKind";
            this.gbKind.Padding = new Padding(3, 4, 3, 4);
            this.gbKind.Size = new Size(294, 199);
            this.gbKind.TabIndex = 113;
            this.gbKind.TabStop = false;
            this.gbKind.Text = "groupBox1";
            // 
            // rbtnDaily
            // 
            this.rbtnDaily.AutoSize = true;
            this.rbtnDaily.Location = new Point(13, 164);
            this.rbtnDaily.Margin = new Padding(3, 4, 3, 4);
            this.rbtnDaily.Name = "rbtnDaily";
            this.rbtnDaily.Size = new Size(62, 21);
            this.rbtnDaily.TabIndex = 9;
            this.rbtnDaily.Tag = "1.0.1.2.0.254";
            this.rbtnDaily.Text = "日冻结";
            this.rbtnDaily.UseVisualStyleBackColor = true;
            // 
            // rbApparentDemand
            // 
            this.rbApparentDemand.AutoSize = true;
            this.rbApparentDemand.Location = new Point(214, 49);
            this.rbApparentDemand.Margin = new Padding(3, 4, 3, 4);
            this.rbApparentDemand.Name = "rbApparentDemand";
            this.rbApparentDemand.Size = new Size(74, 21);
            this.rbApparentDemand.TabIndex = 8;
            this.rbApparentDemand.Tag = "1.0.9.6.0.254";
            this.rbApparentDemand.Text = "视在需量";
            this.rbApparentDemand.UseVisualStyleBackColor = true;
            this.rbApparentDemand.Visible = false;
            // 
            // rbTotalDemand
            // 
            this.rbTotalDemand.AutoSize = true;
            this.rbTotalDemand.Location = new Point(13, 130);
            this.rbTotalDemand.Margin = new Padding(3, 4, 3, 4);
            this.rbTotalDemand.Name = "rbTotalDemand";
            this.rbTotalDemand.Size = new Size(98, 21);
            this.rbTotalDemand.TabIndex = 8;
            this.rbTotalDemand.Tag = "1.0.1.2.0.254";
            this.rbTotalDemand.Text = "累计最大需量";
            this.rbTotalDemand.UseVisualStyleBackColor = true;
            // 
            // rbDemand_FX
            // 
            this.rbDemand_FX.AutoSize = true;
            this.rbDemand_FX.Location = new Point(13, 96);
            this.rbDemand_FX.Margin = new Padding(3, 4, 3, 4);
            this.rbDemand_FX.Name = "rbDemand_FX";
            this.rbDemand_FX.Size = new Size(122, 21);
            this.rbDemand_FX.TabIndex = 2;
            this.rbDemand_FX.Tag = "1.0.3.6.0.254";
            this.rbDemand_FX.Text = "无功需量结算数据";
            this.rbDemand_FX.UseVisualStyleBackColor = true;
            // 
            // rbDemand_ZX
            // 
            this.rbDemand_ZX.AutoSize = true;
            this.rbDemand_ZX.Location = new Point(13, 62);
            this.rbDemand_ZX.Margin = new Padding(3, 4, 3, 4);
            this.rbDemand_ZX.Name = "rbDemand_ZX";
            this.rbDemand_ZX.Size = new Size(122, 21);
            this.rbDemand_ZX.TabIndex = 1;
            this.rbDemand_ZX.Tag = "1.0.1.6.0.254";
            this.rbDemand_ZX.Text = "有功需量结算数据";
            this.rbDemand_ZX.UseVisualStyleBackColor = true;
            // 
            // rbEnergy
            // 
            this.rbEnergy.AutoSize = true;
            this.rbEnergy.Checked = true;
            this.rbEnergy.Location = new Point(13, 28);
            this.rbEnergy.Margin = new Padding(3, 4, 3, 4);
            this.rbEnergy.Name = "rbEnergy";
            this.rbEnergy.Size = new Size(110, 21);
            this.rbEnergy.TabIndex = 0;
            this.rbEnergy.TabStop = true;
            this.rbEnergy.Tag = "1.0.1.8.0.254";
            this.rbEnergy.Text = "电量月结算数据";
            this.rbEnergy.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1060, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExport
            // 
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(133, 8);
            this.btnExport.Margin = new Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(113, 37);
            this.btnExport.TabIndex = 116;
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
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(314, 20);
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
            this.dataGridView1.Size = new Size(743, 748);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.dataGridView1);
            this.gbAll.Controls.Add(this.panel3);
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
            // BillingData
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "BillingData";
            this.Size = new Size(1060, 827);
            this.Load += new EventHandler(this.BillingData_Load);
            this.panel3.ResumeLayout(false);
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.gbKind.ResumeLayout(false);
            this.gbKind.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
