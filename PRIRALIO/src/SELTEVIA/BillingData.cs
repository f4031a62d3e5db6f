/*
 * Lets the user read billing records from a meter over a DLMS serial link, shows them in a grid
 * and exports that grid. A read handshakes, fetches a meter-wide scaler and asks for the chosen
 * record's capture-object list. It then builds the grid from that list, filling the shared units
 * and scales arrays, and finally reads the records into that grid. The grid must be built before
 * DisplayBilling runs, because the display code indexes the existing rows, columns and arrays by
 * capture-object position. The chosen record type decides the layout: one column per entry, or one
 * row per entry.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace PRIRALIO.SELTEVIA
{
    public partial class BillingData : UserControl
    {
        /// <summary>
        /// Cast to PRIRALIO_SELTEVIA wherever log text is written.
        /// </summary>
        private Form main;
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        private MyDlg dlg = new MyDlg();
        private bool stop = false;

        /// <summary>
        /// Lookups of profile item names, units and scalers, and of each event's class and OBIS,
        /// all go through this one database handle.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Read from sys.cfg on load; used only to decide whether the total demand option is shown.
        /// </summary>
        String MeterKind = "";

        /// <summary>
        /// These arrays are indexed by capture-object position, up to 255 entries. A position whose
        /// table lookup misses gets an empty unit and scaler 0.
        /// </summary>
        string[] units = new string[255];
        int[] scales = new int[255];

        /// <summary>
        /// True when each billing entry gets its own column and capture objects are rows. It is set
        /// on each read from the chosen record type and passed to both the grid builder and the
        /// display step, so the two agree.
        /// </summary>
        bool isColumnShowPrevious = true;
        /// <summary>
        /// Meter-wide scaler read at the start of each read; GetProfileData applies it instead of
        /// the per-item scaler to any unit containing "h".
        /// </summary>
        int Pscaler = 0;

        /// <summary>
        /// canread sets only the read button's starting enabled state; m is kept as the target for
        /// log text.
        /// </summary>
        public BillingData(PRIRALIO_SELTEVIA m, bool canread)
        {
            InitializeComponent();

            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Builds the layout where capture objects are rows: two fixed columns, then one row per
        /// entry of arrary, each entry being "class,obis,attribute". Entry position i fills
        /// units[i] and scales[i], which DisplayLoadProfile later reads by the same position. An
        /// empty first entry leaves only the two header columns.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            int length = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));
            dataGridView1.Columns["Object"].Frozen = true;

            if (arrary[0] == "")
                return;

            for (int i = 0; i < length; i++)
            {
                string itemName = "";
                string[] tmpstr = arrary[i].Split(',');
                string Classid = tmpstr[0];
                string obis = formatData.StringToOBIS(tmpstr[1]);
                string Att = tmpstr[2].PadLeft(2, '0');
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Class ID is left-padded to four digits and attribute to two to match the stored
                // keys, e.g. class "7" and attribute "2" become "0007" and "02". Quotes are
                // doubled so each value stays inside its SQL literal.
                sql = string.Format(sql, Classid.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), Att.Replace("'", "''"));
                DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string unitstr = dt.Rows[0]["Unit"].ToString();
                    string name = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // A unit stored as the text "null" counts as no unit, so the header shows just
                    // the translated name.
                    if (unitstr == "null" || unitstr == "")
                        itemName = name;
                    else
                        itemName = name + "(" + unitstr + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // The scaler is a power of ten, e.g. -2 turns 12345 into 123.45 in
                    // GetProfileData.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // An unknown object keeps its formatted OBIS as the header, with no unit and
                    // scaler 0, so its values are shown unscaled.
                    itemName = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                // Rows are added one at a time, so row i matches capture position i.
                dataGridView1.Rows.Add(1);
                dataGridView1.Rows[i].Cells[0].Value = (i + 1);
                dataGridView1.Rows[i].Cells[1].Value = itemName;
            }
        }

        /// <summary>
        /// Builds the transposed layout used for the J4 and J8 records: fixed index and description
        /// columns, then one column per capture object named Data0, Data1 and so on, tagged with
        /// its OBIS. Units and scales are filled as in CreatLoadCurveGrid, so column 2 + i pairs
        /// with units[i] and scales[i]. Rows are cleared too, since entries will be added as rows.
        /// </summary>
        private void CreatGridPreviousOnRows(string[] arrary)
        {
            dataGridView1.Rows.Clear();
            dataGridView1.Columns.Clear();
            int length = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Description", lang.GetLanguage("DataExplain"));
            dataGridView1.Columns["Description"].Frozen = true;
            int index = 2;

            if (arrary[0] == "")
                return;

            for (int i = 0; i < length; i++)
            {
                string itemName = "";
                string[] tmpstr = arrary[i].Split(',');
                string Classid = tmpstr[0];
                string obis = formatData.StringToOBIS(tmpstr[1]);
                string Att = tmpstr[2].PadLeft(2, '0');
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                sql = string.Format(sql, Classid.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), Att.Replace("'", "''"));
                DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string unitstr = dt.Rows[0]["Unit"].ToString();
                    string name = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    if (unitstr == "null" || unitstr == "")
                        itemName = name;
                    else
                        itemName = name + "(" + unitstr + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    itemName = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                // Columns.Add returns the new column's position, which is then used to set its
                // tag.
                index = dataGridView1.Columns.Add("Data" + i.ToString(), itemName);
                dataGridView1.Columns[index].Tag = obis;
            }
        }

        /// <summary>
        /// Picks the grid builder that matches the layout DisplayBilling will use.
        /// </summary>
        private void CreatCurveGrid(string[] arrary, bool isPreviousAsColHeadText)
        {
            if (isPreviousAsColHeadText)
                CreatLoadCurveGrid(arrary);
            else
                CreatGridPreviousOnRows(arrary);
        }

        /// <summary>
        /// Runs one full read, logging each step to the main form. Any failed step returns early,
        /// and the finally block still releases the port and restores the button and cursor.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + @"\sys.cfg";
            // Serial settings come from sys.cfg beside the executable, with a default for each
            // missing key, e.g. 1200 baud.
            string com = inif.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittintTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));

            string meterNo = inif.ReadStrValue("Config", "MeterNo", "");
            string priAddr = inif.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = inif.ReadStrValue("Config", "MeterAddr", "");
            string passWord = inif.ReadStrValue("Config", "Password", "");

            protocol.SetCom(com, baudRate);
            // Addresses are left-padded to two digits, so the default "17" stays as is and "5"
            // becomes "05".
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = passWord;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waittintTime;

            string str = "";

            // This clears the previous result before any meter traffic, so a failed read shows an
            // empty grid.
            // The current cell goes back to the first column: Mono's grid keeps its horizontal scroll
            // position when the columns are cleared and would paint a column that no longer exists.
            if (dataGridView1.Rows.Count > 0)
                dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
            dataGridView1.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the handshake leaves a language key in str, which is translated for
                // the error dialog.
                if (protocol.ShakingHand(ref str) == false)
                {
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(str));
                    return;
                }

                str = string.Empty;


                // This request follows the class + OBIS + attribute + "00" layout built further
                // down; the first comma-separated field of its decoded reply becomes Pscaler.
                protocol.MeterCmd = "00030100010800FF0300";
                str = protocol.Read();

                if (str == "" || str == null)
                {
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }

                str = formatData.GetDetailData_DLMS(str);
                string[] ssdatas = str.Split(',');
                // Stored before the grid is built, so every value shown for this read uses this
                // meter's scaler.
                Pscaler = int.Parse(ssdatas[0]);
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                str = string.Empty;

                string cmd = string.Empty;
                string classid = string.Empty;
                string obis = string.Empty;

                // The event ID comes from the kind radio buttons. Daily energy has no test of its
                // own and is the fallback, so J4 is read whenever none of the other three is
                // checked.
                if (rbEnergy.Checked)
                    str = "J1";
                else if (rbDemand_ZX.Checked)
                    str = "J2";
                else if (rbTotalDemand.Checked)
                    str = "J8";
                else
                    str = "J4";

                // J4 and J8 records use the layout with one row per entry; J1 and J2 put each
                // entry in a column.
                isColumnShowPrevious = !(str == "J4" || str == "J8");

                DataTable dt = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", str));
                classid = dt.Rows[0]["ClassID"].ToString();
                obis = dt.Rows[0]["Obis"].ToString();

                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // The stored OBIS is dotted decimal, and each part becomes two hex digits, e.g.
                // "1.0.1.2.0.254" becomes "0100010200FE".
                string[] tmp = obis.Split('.');
                obis = "";
                for (int i = 0; i < tmp.Length; i++)
                    obis += Convert.ToByte(tmp[i]).ToString("X2");

                // Attribute 03 of the record object returns its capture objects, which are split
                // on '&' into one "class,obis,attribute" entry per field of the record.
                cmd = classid + obis + "0300";
                protocol.MeterCmd = cmd;

                // DoEvents lets the log text paint before the blocking read.
                Application.DoEvents();
                str = protocol.Read();
                if (str == "" || str == null)
                {
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }

                str = formatData.GetDetailData_DLMS(str);
                string[] strs = str.Split('&');
                CreatCurveGrid(strs, isColumnShowPrevious);

                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                // All data reads attribute 02 with no selection. A time range uses selective
                // access "0201", followed by parameters that hold both bounds.
                if (rbAllData.Checked)
                    cmd = classid + obis + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0, so "00" is replaced by "07", while Monday to
                    // Saturday stay "01" to "06".
                    string week = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each bound is 24 hex digits: the year in four, then month, day, weekday,
                    // hour and minute in two each, then ten zeros; e.g. 13:05 adds "0D05". Seconds
                    // are never sent, and "090C" precedes each bound, 0C being its 12-byte length.
                    string timeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string timeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    string selectPara = "010204020412000809060000010000FF0F02120000090C" + timeFrom + "090C" + timeTo + "0100";
                    cmd = classid + obis + "0201" + selectPara;
                }
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                str = protocol.Read();
                if (str == "" || str == null)
                {
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // A reply of "0100" carries no entries, so the grid is left as built from the
                // capture list.
                if (str == "0100")
                    return;

                DisplayBilling(str, isColumnShowPrevious);
            }
            finally
            {
                // Runs on every return above as well, so the meter is reset and the port closed
                // even after a failed step.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Fills the grid with the same layout that CreatCurveGrid built for this read.
        /// </summary>
        private void DisplayBilling(string data, bool isPreviusHeadtext)
        {
            if (isPreviusHeadtext)
                DisplayLoadProfile(data);
            else
                DisplayLoadProfileWithRowInput(data);
        }

        /// <summary>
        /// Decodes the record array and adds one column per entry, filling the rows
        /// CreatLoadCurveGrid made, by capture position. The byte after the first gives the entry
        /// count. Above 128 it is a long form: the excess tells how many following bytes hold the
        /// count, e.g. "0182" then "0100" gives 130, two count bytes, 256 entries. The rest is cut
        /// into count equal slices, read from the last, so the reply's final entry becomes
        /// "Previous 1".
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int index = 0;
            int count = System.Convert.ToInt16(data.Substring(2, 2), 16);
            // An empty array adds no columns.
            if (count == 0)
                return;
            int countbyte = 0;
            if (count > 128)
            {
                countbyte = count - 128;
                count = System.Convert.ToInt16(data.Substring(4, countbyte * 2), 16);
            }
            string str = data.Substring(4 + countbyte * 2, data.Length - (4 + countbyte * 2));
            string s = string.Empty;
            int length = str.Length / count;
            for (int i = 0; i < count; i++)
            {
                s = str.Substring((count - i - 1) * length, length);
                s = formatData.GetDetailData_DLMS(s);
                dataGridView1.Columns.Add("Data" + (i + 1).ToString(), lang.GetLanguage("Previous") + " " + (i + 1).ToString());
                string[] strs = s.Split(',');
                index = 0;
                for (; index < strs.Length; index++)
                {
                    // A 24-digit field is a 12-byte date-time and is shown formatted; any other
                    // field is a number scaled by its position's unit and scaler.
                    if (strs[index].Length != 24)
                        dataGridView1.Rows[index].Cells[dataGridView1.Columns.Count - 1].Value = GetProfileData(strs[index], scales[index], units[index]);
                    else
                        dataGridView1.Rows[index].Cells[dataGridView1.Columns.Count - 1].Value = formatData.FormatDateTime(strs[index], true, false);
                }
                // Moving the current cell to the newest column scrolls it into view, and DoEvents
                // repaints it while later entries are still being decoded.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[dataGridView1.Columns.Count - 1];
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Same decoding as DisplayLoadProfile, but each entry becomes a new row, numbered from 1
        /// and labelled "Previous" with its reversed position. Field index goes to column 2 +
        /// index, matching the Data columns from CreatGridPreviousOnRows.
        /// </summary>
        private void DisplayLoadProfileWithRowInput(string data)
        {
            int index = 0;
            int count = System.Convert.ToInt16(data.Substring(2, 2), 16);
            if (count == 0)
                return;
            int countbyte = 0;
            if (count > 128)
            {
                countbyte = count - 128;
                count = System.Convert.ToInt16(data.Substring(4, countbyte * 2), 16);
            }
            string str = data.Substring(4 + countbyte * 2, data.Length - (4 + countbyte * 2));
            string s = string.Empty;
            int length = str.Length / count;
            int currentRowIndex = 0;
            for (int i = 0; i < count; i++)
            {
                s = str.Substring((count - i - 1) * length, length);
                s = formatData.GetDetailData_DLMS(s);
                string[] strs = s.Split(',');
                currentRowIndex = dataGridView1.Rows.Add();
                dataGridView1.Rows[currentRowIndex].Cells[0].Value = (currentRowIndex + 1);
                dataGridView1.Rows[currentRowIndex].Cells[1].Value = lang.GetLanguage("Previous") + " " + (i + 1).ToString();
                index = 0;
                for (; index < strs.Length; index++)
                {
                    if (strs[index].Length != 24)
                        dataGridView1.Rows[currentRowIndex].Cells[2 + index].Value = GetProfileData(strs[index], scales[index], units[index]);
                    else
                        dataGridView1.Rows[currentRowIndex].Cells[2 + index].Value = formatData.FormatDateTime(strs[index], true, false);
                }
                dataGridView1.CurrentCell = dataGridView1.Rows[currentRowIndex].Cells[0];
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Scales one numeric field to display text. Units containing "h" use the meter-wide
        /// Pscaler and ignore scaler; if the unit also contains "k", the result is divided by 1000,
        /// e.g. "12345" with Pscaler -2 and "kWh" gives 123.45, then 0.12345. Any other unit,
        /// including none, uses the item scaler, e.g. "2305" with scaler -1 gives 230.5. data must
        /// parse as a whole number.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string returnstr = data;
            if (unit.ToLower().Contains("h"))
                if (unit.ToLower().Contains("k"))
                    returnstr = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, Pscaler)) / 1000.0M).ToString();
                else
                    returnstr = (Convert.ToInt64(data) * Math.Pow(10, Pscaler)).ToString();
            else
                returnstr = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            return returnstr;
        }

        /// <summary>
        /// Sets translated texts and fonts, and shows the total demand option only when the meter
        /// kind contains "PLC" in any case; that option is the only way J8 can be chosen.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + @"\sys.cfg";
            MeterKind = inif.ReadStrValue("Config", "MeterKind", "");
            FontSettingHelper.FontSettings(inif, this);

            if (MeterKind.ToUpper().Contains("PLC"))
            {
                rbTotalDemand.Visible = true;
            }
        }

        /// <summary>
        /// Replaces the designer's placeholder texts with translations for the current language.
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
            rbDemand_ZX.Text = lang.GetLanguage("LoadProfileJ0");
            rbTotalDemand.Text = lang.GetLanguage("LoadProfileJ8");
            rbEnergy_Day.Text = lang.GetLanguage("LoadProfileJ4");
            btnExport.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// Hands the grid as currently shown to the Excel export; the cursor is restored even if
        /// the export throws.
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
    }
}
