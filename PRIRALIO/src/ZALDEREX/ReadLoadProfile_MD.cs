/*
 * Reads a meter's load profile over a serial link and shows it in a grid, one row per record.
 * btnReadMeter_Click loads port and meter settings from sys.cfg and performs the handshake. It
 * then reads the scalers into fields and fetches the capture-object list, which CreatLoadCurveGrid
 * turns into columns plus the units and scales arrays. After that it pulls the buffer frame by
 * frame, and DisplayLoadProfile_New appends each frame, converting fields through GetProfileData.
 * The stop and reading flags are shared between the read loop and the button handlers, and the
 * Export button hands the grid to ExportFileTool.
 */
using System;
using System.Windows.Forms;
using IniFiles;
using Protocol;
using System.Data;
using System.Drawing;
using Database;

namespace PRIRALIO.ZALDEREX
{
    /// <summary>
    /// Lets the operator read a meter's load profile, all of it or a time range, into a grid with
    /// scaled, unit-labelled columns.
    /// </summary>
    public class ReadLoadProfile_MD : UserControl
    {
        /// <summary>
        /// Kept as a Form but cast to Main_ZALDEREX wherever a log line is written, so the host
        /// passed to the constructor must be that type.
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
        /// Set by btnStop_Click and cleared at the start of each frame loop; it is read only inside
        /// the loop in btnReadMeter_Click.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Stops a second read from starting. While a read runs, Application.DoEvents lets button
        /// clicks through, so the Read button can fire again mid-read.
        /// </summary>
        private bool reading = false;
        /// <summary>
        /// Source of the ProfileItems rows (headers, units and scalers) and the Command_DLMS_Event
        /// row that names the profile object.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Per capture column (index = data column - 1): unit text and scaler from ProfileItems.
        /// </summary>
        private string[] units = new string[50];
        private int[] scales = new int[50];

        /// <summary>
        /// Used when the meter gives no answer to the matching scaler read; values are kept from
        /// one read to the next.
        /// </summary>
        private int iVoltageScaler = -2;
        private int iCurrentScaler = -2;
        private int iPowerScaler = 0;
        private int iDemandScaler = 0;
        /// <summary>
        /// Overwritten on every read. A failed read of it aborts, so a stale value is never used
        /// for a new grid. GetProfileData uses it for every unit containing "h".
        /// </summary>
        private int Pscaler = 0;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// canread only enables or disables the Read button; Stop and Export stay enabled either
        /// way.
        /// </summary>
        public ReadLoadProfile_MD(Main_ZALDEREX m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Rebuilds the columns from the capture-object list: Index first, then one column per
        /// "classID,OBIS,attribute" entry. units[i] and scales[i] belong to column i+1, which the
        /// display code relies on. More than 50 entries would overrun those arrays.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            // m is also the number of data columns added, so it decides whether "Columns1" exists
            // for freezing.
            int m = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            // A single empty entry means no capture objects, so only the Index column is left.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < m; i++)
            {
                string proFileitems = "";
                // Each entry must have at least three comma fields; with fewer, items[1] or
                // items[2] throws and the read handler logs it as a parse error.
                string[] items = arrary[i].Split(',');
                string ClassID = items[0];
                // The OBIS text returned by StringToOBIS goes into the query and also becomes the
                // header when no ProfileItems row matches.
                string OBIS = formatData.StringToOBIS(items[1]);
                string Attribute = items[2].PadLeft(2, '0');
                string Sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // ClassID is padded to 4 characters and Attribute to 2 to match the ProfileItems
                // values. Quotes are doubled so the values stay inside the SQL literals.
                Sql = string.Format(Sql, ClassID.PadLeft(4, '0').Replace("'", "''"), OBIS.Replace("'", "''"), Attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(Sql);
                if (dt.Rows.Count != 0)
                {
                    string s = dt.Rows[0]["Unit"].ToString();
                    // The header name comes from the language table, keyed by "proFileItem" plus
                    // the row's Item value.
                    string s1 = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // The literal text "null" counts as no unit, the same as an empty value, so
                    // the header is the item name alone.
                    if (s == "null" || s == "")
                        proFileitems = s1;
                    else
                    {
                        switch (s)
                        {
                            case "w":
                            case "W":
                            case "var":
                            case "VA":
                                // Only the header gets the "k" prefix. units[i] keeps the stored
                                // unit, which GetProfileData uses to divide by 1000.
                                s = "k" + s;
                                break;
                        }

                        proFileitems = s1 + "(" + s + ")";
                    }
                    
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // Convert.ToInt16 throws if the stored Scaler is not a whole number; that
                    // aborts the whole read through the handler's catch.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // With an empty unit and scaler 0, GetProfileData matches no case and divides
                    // by 1. For example, a raw 42 is shown as 42.
                    proFileitems = OBIS;
                    units[i] = "";
                    scales[i] = 0;
                }
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), proFileitems);
            }
            // Freezing a column also freezes every column to its left, so Index and the first data
            // column stay visible while scrolling.
            if (m > 0)
                dataGridView1.Columns["Columns1"].Frozen = true;


        }

        /// <summary>
        /// Shows a whole buffer in one pass: it clears the rows, reads the record count from the
        /// second byte and cuts the remaining hex into that many equal slices.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int colIndex = 0;
            int itemCount = Convert.ToInt16(data.Substring(2, 2), 16);
            if (itemCount == 0)
                return;
            int Length = 0;
            if (itemCount > 0x80)
            {
                Length = itemCount - 0x80;
                // A count byte above 0x80 means the real count is in the following bytes. For
                // example, "0181" means one more byte, so characters 4 and 5 hold the count.
                itemCount = Convert.ToInt16(data.Substring(4, Length * 2), 16);
            }
            dataGridView1.Rows.Clear();

            string orgLoadProfile = data.Substring(4 + Length * 2, data.Length - 4 - Length * 2);
            string strItem = string.Empty;
            // All records are taken to be the same length. For example, 120 characters with a
            // count of 3 give 40 characters per record. Any remainder from the division is
            // ignored.
            int len = orgLoadProfile.Length / itemCount;

            for (int i = 0; i < itemCount; i++)
            {
                strItem = orgLoadProfile.Substring(i * len, len);

                strItem = formatData.GetDetailData_DLMS(strItem);
                dataGridView1.Rows.Add();

                string[] strArray = strItem.Split(',');
                colIndex = 0;
                for (; colIndex < strArray.Length + 1; colIndex++)
                {
                    if (colIndex == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        if (strArray[colIndex - 1].Length != 24)
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[colIndex].Value = GetProfileData(strArray[colIndex - 1], scales[colIndex - 1], units[colIndex - 1]);
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[colIndex].Value = formatData.FormatDateTime(strArray[colIndex - 1], true,false);
                        }
                    }
                }
                // Moving the current cell and calling DoEvents after every record keeps the grid
                // repainting while rows are added.
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Order: handshake, scaler reads, capture-object list to build columns, then the buffer
        /// frame by frame. The finally block resets the meter and closes the port on every exit
        /// from the try, including the early returns.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Checked before any port is opened, so a repeated click returns without touching the
            // meter.
            if (reading)
                return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string commPort = ini.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on non-numeric config values. That happens before the try, so
            // the port is never opened and the finally block does not run.
            int iBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string idString = ini.ReadStrValue("Config", "MeterNo", ""); //meter NO.
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            pro.SetCom(commPort, iBaudRate);
            // Both addresses are left-padded to two characters; a value that is already two or
            // more characters is passed unchanged.
            pro.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), idString);
            pro.Password = password;
            // No high-level key is set, so only the Password is supplied for the association.
            pro.HLSkey = null;
            pro.SleeppingTime = iSleeppingTime;
            pro.WaittingTime = iWaittingTime;
            String errorMsg = "";


            // Clearing the columns also removes the rows, so each read starts from an empty grid.
            dataGridView1.Columns.Clear();
       
            try
            {   
                reading = true;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!(pro.ShakingHand(ref errorMsg)))
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorMsg));
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
               
              
                //Pscaler
                #region
                string result = string.Empty;
                string line = string.Empty;
                string objID = string.Empty;
                string strData = string.Empty;
                // The voltage, current and power scaler reads use this class; the demand read uses
                // "0004".
                string Class = "0003";

                // The command has the same layout as those built below: class, then OBIS as hex,
                // then the "0300" suffix.
                pro.MeterCmd = "00030100010800FF0300";
                result = pro.Read();
                // A failed Pscaler read aborts, since energy columns depend on it. The voltage,
                // current, power and demand reads below are optional: if the meter returns
                // nothing, they keep their earlier values.
                if (result == "" || result == null)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    return;
                }
                result = formatData.GetDetailData_DLMS(result);
                string[] scaleData = result.Split(',');
                // The first comma field of the parsed reply is taken as the scaler. A non-numeric
                // field makes int.Parse throw; the catch logs it and the finally still resets the
                // meter and closes the port.
                Pscaler = int.Parse(scaleData[0]);
                #endregion
                //iVoltageScaler
                #region
                result = formatData.OBISToString("1.0.32.7.0.255");
                line = Class + result + "0300";
                pro.MeterCmd = line;
                result = pro.Read();
                if (result != null && result != string.Empty)
                {
                    result = formatData.GetDetailData_DLMS(result);
                    string[] Voltage = result.Split(',');
                    iVoltageScaler = int.Parse(Voltage[0]);
                }
                #endregion

                //iCurrentScaler
                #region
                result = formatData.OBISToString("1.0.31.7.0.255");
                line = Class + result + "0300";
                pro.MeterCmd = line;
                result = pro.Read();
                if (result != null && result != string.Empty)
                {
                    result = formatData.GetDetailData_DLMS(result);
                    string[] Current = result.Split(',');
                    iCurrentScaler = int.Parse(Current[0]);
                }
                #endregion
                //iPowerScaler
                #region
                result = formatData.OBISToString("1.0.21.7.0.255");
                line = Class + result + "0300";
                pro.MeterCmd = line;
                result = pro.Read();
                if (result != null && result != string.Empty)
                {
                    result = formatData.GetDetailData_DLMS(result);
                    string[] ActiveMeter = result.Split(',');
                    iPowerScaler = int.Parse(ActiveMeter[0]);
                }
                #endregion
                //iDemandScaler
                #region
                result = formatData.OBISToString("1.0.1.6.0.255");
                line = "0004" + result + "0300";
                pro.MeterCmd = line;
                result = pro.Read();
                if (result != null && result != string.Empty)
                {
                    result = formatData.GetDetailData_DLMS(result);
                    string[] DemandMeter = result.Split(',');
                    iDemandScaler = int.Parse(DemandMeter[0]);
                }
                #endregion

                // If no row has EventID 'A1', Rows[0] throws and the read ends through the catch
                // before the profile is requested.
                DataTable dataProfile = database.GetTable("Select * From Command_DLMS_Event Where EventID='A1'");
                objID = dataProfile.Rows[0]["ClassID"].ToString();
                strData = dataProfile.Rows[0]["Obis"].ToString();
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                char[] cdelimiter = { '.' };
                string[] strArray = strData.Split(cdelimiter);
                strData = "";
                // Dotted decimal OBIS from the database becomes hex byte pairs. For example,
                // "1.0.32.7.0.255" gives "0100200700FF". Any part above 255 makes Convert.ToByte
                // throw.
                for (int i = 0; i < strArray.Length; i++)
                    strData += Convert.ToByte(strArray[i]).ToString("X2");
                line = objID + strData + "0300";
                pro.MeterCmd = line;
                Application.DoEvents();
                result = pro.Read();
                if (result == "" || result == null)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    return;
                }
                result = formatData.GetDetailData_DLMS(result);
                // The capture-object list comes back with entries separated by '&'; each entry
                // becomes one grid column.
                string[] strTemp = result.Split('&');
                CreatLoadCurveGrid(strTemp);
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int total = strTemp.Length;

                // Both requests use the same class and OBIS. "0200" asks for the whole buffer;
                // "0201" is followed by a fixed template holding the two range bounds.
                if (rbAllData.Checked)
                    line = objID + strData + "0200";
                else
                {
                    int yearFrom = dtTimeFrom.Value.Year;
                    int monthFrom = dtTimeFrom.Value.Month;
                    int dayFrom = dtTimeFrom.Value.Day;
                    // DayOfWeek numbers Sunday as 0, so "00" is mapped to "07": Monday to Saturday
                    // become 01 to 06 and Sunday 07.
                    string weekFrom = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year is 4 hex digits, then month, day, weekday, hour and minute are 2 each,
                    // followed by 10 zeros: 24 characters.
                    string timeFrom = yearFrom.ToString("X4") + monthFrom.ToString("X2") + dayFrom.ToString("X2") + weekFrom + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    yearFrom = dtTimeTo.Value.Year;
                    monthFrom = dtTimeTo.Value.Month;
                    dayFrom = dtTimeTo.Value.Day;
                    weekFrom = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string timeTo = yearFrom.ToString("X4") + monthFrom.ToString("X2") + dayFrom.ToString("X2") + weekFrom + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The two 24-character bounds are inserted into a fixed hex template, each
                    // right after a "090C" marker.
                    string strdata = "010204020412000809060000010000FF0F02120000090C" + timeFrom + "090C" + timeTo + "0100";

                    line = objID + strData + "0201" + strdata;

                }
                pro.MeterCmd = line;
                Application.DoEvents();
                // isLoop is handed by reference to ReadLoadProfile, and index counts the frames
                // received so far, starting at 1.
                bool isLoop = true;
                bool isNext = false;
                int index = 1;
                // Reset before the loop so a Stop click from an earlier read does not end this
                // one.
                stop = false;
                while (isLoop)
                {
                    // Lets btnStop_Click run. stop is checked only between frames, so a frame in
                    // progress completes first.
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    // ReadLoadProfile gets false on the first call and true on every later one.
                    // The loop ends when it sets isLoop to false.
                    if (index == 1)
                        isNext = false;
                    else
                        isNext = true;
                    result = pro.ReadLoadProfile(ref isLoop, isNext);
                    if (result == "" || result == null)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // A "0100" reply ends the read without the success log line.
                    if (result == "0100")
                        return;
                    // index tells DisplayLoadProfile_New whether this frame still carries the
                    // leading tag and count.
                    DisplayLoadProfile_New(result, index);
                    index++;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            catch (Exception ex)
            {
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ParseDataError") + ex.Message + "\r");
            }
            finally
            {
                // Runs after success, after every early return and after a caught exception, so
                // the meter is reset and the port closed each time. Clearing reading here allows
                // the next read.
                pro.ResetMeter();
                pro.CloseCom();
                reading = false;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Appends one received frame to the grid. Only the first frame (index 1) starts with a tag
        /// byte and an element count, which are stripped here; later frames are parsed from their
        /// first character. Records are split on '&amp;' and fields on ','. Field n goes to column
        /// n+1, after the Index column.
        /// </summary>
        private void DisplayLoadProfile_New(string data, int index)
        {
            // Holds the frame after parsing; records in it are separated by '&' and fields by ','.
            string data1 = "";
            if (index == 1)
            {
                // The count is read only to test for zero and for long-form length; the number of
                // records actually shown comes from splitting on '&'.
                int itemCount = Convert.ToInt16(data.Substring(2, 2), 16);
                if (itemCount == 0)
                    return;
                // A count byte above 0x80 gives how many length bytes follow. For example,
                // "0182..." means two more bytes, so 4 + 2*2 = 8 hex characters are skipped;
                // otherwise only the tag and count (4 characters) are.
                if (itemCount > 0x80)
                {
                    int Length = itemCount - 0x80;
                    data = data.Substring(4 + Length * 2);
                }
                else
                    data = data.Substring(4);
            }
            // Later frames reach here unchanged, so they must already begin at record data.
            data1 = formatData.GetDetailData_DLMS(data);
            string[] strTemp = data1.Split('&');
            int i = 0;

            for (i = 0; i < strTemp.Length; i++)
            {
                // Row numbers continue from the rows already shown, so numbering runs on across
                // frames.
                int count = dataGridView1.Rows.Count;

                string s1 = strTemp[i];
                string[] strArray = s1.Split(',');
                // One element longer than the fields, because element 0 holds the row number.
                string[] strArray1 = new string[strArray.Length + 1];
                int colIndex = 0;
                for (; colIndex < strArray.Length + 1; colIndex++)
                {
                    if (colIndex == 0)
                        strArray1[colIndex] = (count + 1).ToString();
                    else
                    {
                        // Exactly 24 characters is the width of a date-time field. The range
                        // bounds built in btnReadMeter_Click are 4+2+2+2+2+2+10 = 24 long. Such
                        // fields are formatted as time; every other field is scaled as a number.
                        if (strArray[colIndex - 1].Length != 24)
                        {
                            // Field n uses units and scales at index n, set by CreatLoadCurveGrid
                            // for column n+1. Without that alignment, values would be scaled with
                            // another column's unit.
                            strArray1[colIndex] = GetProfileData(strArray[colIndex - 1], scales[colIndex - 1], units[colIndex - 1]);
                        }
                        else
                        {
                            strArray1[colIndex] = formatData.FormatDateTime(strArray[colIndex - 1], true,false);
                        }
                    }
                }
                // The array fills the cells from left to right, starting with the Index column.
                dataGridView1.Rows.Add(strArray1);
                // Moving the current cell scrolls the newest row into view.
                dataGridView1.CurrentCell = dataGridView1.Rows[count].Cells[0];
            }
        }

        /// <summary>
        /// Turns a raw integer field into display text using its unit. Units containing "h" use
        /// Pscaler, not the column's own scaler. For example, raw 123456 with Pscaler -1 gives
        /// 12345.6, or 12.3456 when the unit also contains "k". A non-integer field throws, and the
        /// read handler logs that as a parse error.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string strData = data;
            // The check is case-insensitive, so units such as "kWh", "Wh" and "varh" all take this
            // branch.
            if (unit.ToLower().Contains("h"))
                if (unit.ToLower().Contains("k"))
                {
                    // The raw value times 10 to the power of Pscaler is computed as a double, then
                    // cast to decimal before dividing by 1000.
                    strData = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, Pscaler)) / 1000.0m).ToString();
                }
                else
                    strData = (Convert.ToInt64(data) * Math.Pow(10, Pscaler)).ToString();
            else
            {
                // With div at 1, units that match no case show the raw value times 10 to the power
                // of the scaler.
                decimal div = 1;
                // W, var and VA are divided by 1000 to match the "k" prefix CreatLoadCurveGrid
                // adds to their headers. For example, raw 1500 with iPowerScaler 0 shows 1.5.
                // Units not listed keep the scaler passed in from ProfileItems.
                switch (unit.Trim())
                {
                    case "w":
                    case "W":
                    case "var":
                    case "VA":
                        scaler = iPowerScaler;
                        div = 1000.0m;
                        break;
                    case "kw":
                    case "kW":
                    case "kvar":
                    case "kVA":
                        // When iPowerScaler is -1, it is used for these units too; otherwise the
                        // demand scaler applies.
                        scaler = iPowerScaler == -1 ? -1 : iDemandScaler;
                        div = 1000.0m;
                        break;
                    case "A":
                        scaler = iCurrentScaler;
                        break;
                    case "V":
                        scaler = iVoltageScaler;
                        break;
                }
                // For example, raw 23012 in V with iVoltageScaler -2 gives 230.12. Convert.ToInt64
                // throws on text or on values beyond the long range.
                strData = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, scaler)) / div).ToString();
            }
            return strData;
        }

        /// <summary>
        /// Runs on the control's Load event. It applies the fonts configured in sys.cfg before the
        /// language texts replace the designer captions.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini, this);
            GetLocalLanguage();
            // The default range starts one day before now; dtTimeTo keeps its initial value.
            dtTimeFrom.Value = DateTime.Now.AddDays(-1);
        }

        /// <summary>
        /// Every visible caption is taken from the language table, so the designer texts show only
        /// if this method is not called.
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
        /// The cursor is restored even if SaveToExcel throws. The exception itself is not caught
        /// here.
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
        /// Has no effect while no read is running, since the loop clears the flag before it starts.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the read loop checks it before requesting the next frame.
            stop = true;
        }

        /// <summary>
        /// Only components is disposed here; the child controls are released by the base class.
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
        /// Builds the layout: the button panel at the top, the range group below it and the grid
        /// filling the rest. Range mode is checked by default, and the Load and button handlers are
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.rbAllData = new RadioButton();
            this.lbTo = new Label();
            this.rbSelectTime = new RadioButton();
            this.panel2 = new Panel();
            this.dtTimeTo = new DateTimePicker();
            this.dtTimeFrom = new DateTimePicker();
            this.dataGridView1 = new DataGridView();
            this.gbAll = new GroupBox();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.btnStop = new Button();
            this.btnExport = new Button();
            this.btnReadMeter = new Button();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Location = new Point(12, 24);
            this.rbAllData.Margin = new Padding(3, 4, 3, 4);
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
            this.rbSelectTime.Margin = new Padding(3, 4, 3, 4);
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
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(953, 55);
            this.panel2.TabIndex = 0;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(400, 23);
            this.dtTimeTo.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(160, 23);
            this.dtTimeTo.TabIndex = 127;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(188, 23);
            this.dtTimeFrom.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(160, 23);
            this.dtTimeFrom.TabIndex = 126;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.BackgroundColor = Color.White;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            columnHeadersStyle.ForeColor = Color.FromArgb(0, 0, 192);
            columnHeadersStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Margin = new Padding(3, 4, 3, 4);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.NullValue = "1212";
            rowHeadersStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dataGridView1.RowHeadersVisible = false;
            rowsStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = Color.FromArgb(192, 64, 0);
            rowsStyle.SelectionBackColor = Color.FromArgb(192, 255, 255);
            rowsStyle.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(953, 519);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.dtTimeTo);
            this.gbAll.Controls.Add(this.rbAllData);
            this.gbAll.Controls.Add(this.dtTimeFrom);
            this.gbAll.Controls.Add(this.rbSelectTime);
            this.gbAll.Controls.Add(this.lbTo);
            this.gbAll.Dock = DockStyle.Top;
            this.gbAll.Location = new Point(0, 55);
            this.gbAll.Margin = new Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new Padding(3, 4, 3, 4);
            this.gbAll.Size = new Size(953, 60);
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
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(953, 634);
            this.panel1.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 115);
            this.panel3.Margin = new Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(953, 519);
            this.panel3.TabIndex = 2;
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(130, 11);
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
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(249, 11);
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
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 11);
            this.btnReadMeter.Margin = new Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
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
            this.Size = new Size(953, 634);
            this.Load += new EventHandler(this.BillingData_Load);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
