/*
 * Reads billing profiles from a meter over a DLMS serial link and shows them in a grid that can be
 * exported. A read loads the port and address settings from sys.cfg, performs a handshake, reads a
 * scaler, then reads the item list of the chosen profile and builds the grid from it, and only
 * then reads and fills in the records. The grid builders fill units and scales by item position,
 * and the display methods use those arrays and Pscaler, so this order of reads must stay. There
 * are two layouts: items as rows with one column per record, or one row per record with items as
 * columns.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;
using System.Drawing;

namespace PRIRALIO.VALRARA
{
    public partial class BillingData : System.Windows.Forms.UserControl
    {
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Held as a Form, but the constructor only ever stores a Main_VALRARA here, and the read
        /// path casts it back to write its log lines.
        /// </summary>
        private System.Windows.Forms.Form main;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private Button btnReadMeter;
        private System.Windows.Forms.GroupBox gbAll;
        private System.Windows.Forms.Panel panel1;
        private bool stop = false;
        /// <summary>
        /// Shared by the grid builders, which look up ProfileItems, and by the read path, which
        /// looks up Command_DLMS_Event.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private System.Windows.Forms.DataGridView dataGridView1;
        /// <summary>
        /// Filled from sys.cfg when the control loads; its only use is the case-insensitive "PLC"
        /// check that shows rbTotalDemand.
        /// </summary>
        private string MeterKind = "";

        /// <summary>
        /// These hold the unit and scaler of each item, indexed by the item's position in the list.
        /// Items not found in ProfileItems get no unit and scaler 0, and at most 255 items fit.
        /// </summary>
        private string[] units = new string[255];
        private int[] scales = new int[255];
        private RadioButton rbEnergy;
        private RadioButton rbEnergy_Day;
        private Button btnExport;
        private GroupBox gbTimeRange;
        private DateTimePicker dtTimeTo;
        private DateTimePicker dtTimeFrom;
        private RadioButton rbAllData;
        private Label lbTo;
        private RadioButton rbSelectTime;
        private RadioButton rbDemand_ZX;
        /// <summary>
        /// Picks the grid layout for both building and filling. Each read sets it from the chosen
        /// profile: true for every profile except J4 and J8.
        /// </summary>
        private bool isColumnShowPrevious = true;
        private RadioButton rbTotalDemand;
        private RadioButton rbDemand_FX;
        private GroupBox gbKind;
        /// <summary>
        /// Power-of-ten scaler taken from the first comma-separated field of the first reply in a
        /// read. GetProfileData uses it in place of the item's own scaler for any unit containing
        /// "h". It keeps its value from the last read that got that far.
        /// </summary>
        private int Pscaler = 0;

        public BillingData(Main_VALRARA m, bool canread)
        {
            this.InitializeComponent();
            this.main = m;

            // canread only enables the button at the start. The read path turns the button off
            // while it runs and its finally block turns it back on, whatever canread was.
            this.btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Builds the layout with items as rows: two columns and one row per item.
        /// DisplayLoadProfile then adds one "Previous n" column per record. Each entry of arrary is
        /// "classID,obis,attribute", as split from the profile's item-list reply.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            this.dataGridView1.Columns.Clear();
            int itemscount = arrary.Length;
            this.dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            this.dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));
            // Freezing the item name keeps it in view while the user scrolls across the record
            // columns added later.
            this.dataGridView1.Columns["Object"].Frozen = true;
            // An item list with an empty first entry leaves only the two header columns, so no
            // rows get added and units and scales keep their earlier values.
            if (arrary[0] == "") return;
            for (int i = 0; i < itemscount; i++)
            {
                string data = "";
                string[] itemstr = arrary[i].Split(',');
                string classID = itemstr[0];
                string OBIS = formatData.StringToOBIS(itemstr[1]);
                // The key is padded to the form stored in ProfileItems. Example: class "8" becomes
                // "0008" and attribute "2" becomes "02".
                string attri = itemstr[2].PadLeft(2, '0');

                string sqlfind = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Doubling each single quote keeps every value inside its SQL string literal.
                sqlfind = string.Format(sqlfind, classID.PadLeft(4, '0').Replace("'", "''"), OBIS.Replace("'", "''"), attri.Replace("'", "''"));
                
                DataTable dt = database.GetTable(sqlfind);
                if (dt.Rows.Count != 0)
                {
                    string fbUnit = dt.Rows[0]["Unit"].ToString();
                    string fbItem = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // The text "null" is handled like an empty unit, so the label has no empty
                    // brackets, e.g. "Energy" instead of "Energy(null)".
                    if (fbUnit == "null" || fbUnit == "")
                        data = fbItem;
                    else
                        data = fbItem + "(" + fbUnit + ")";

                    // Stored at position i. This is the same index the display methods use for the
                    // i-th field of each record, so an item's scale and unit match its value.
                    this.units[i] = dt.Rows[0]["Unit"].ToString();
                    this.scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // When an item is not found, the OBIS text becomes its label and its value is
                    // shown unscaled with no unit.
                    data = OBIS;
                    this.units[i] = "";
                    this.scales[i] = 0;
                }
                            
                this.dataGridView1.Rows.Add(1);
                // The Index column counts from 1, so the first item shows 1.
                this.dataGridView1.Rows[i].Cells[0].Value = i+1;
                this.dataGridView1.Rows[i].Cells[1].Value = data;
            }
        }

        /// <summary>
        /// Builds the layout with items as columns: Index and Description, then one column per item
        /// named Data0, Data1 and so on. DisplayLoadProfileWithRowInput adds one row per record.
        /// Rows are cleared too, because in this layout the records are rows.
        /// </summary>
        private void CreatGridPreviousOnRows(string[] arrary)
        {
            this.dataGridView1.Rows.Clear();
            this.dataGridView1.Columns.Clear();
            int itemscount = arrary.Length;
            this.dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            this.dataGridView1.Columns.Add("Description", lang.GetLanguage("DataExplain"));
            this.dataGridView1.Columns["Description"].Frozen = true;
            int index = 2;
            if (arrary[0] == "") return;
            for (int i = 0; i < itemscount; i++)
            {
                string data = "";
                string[] itemstr = arrary[i].Split(',');
                string classID = itemstr[0];
                string OBIS = formatData.StringToOBIS(itemstr[1]);
                string attri = itemstr[2].PadLeft(2, '0');

                string sqlfind = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                sqlfind = string.Format(sqlfind, classID.PadLeft(4, '0').Replace("'", "''"), OBIS.Replace("'", "''"), attri.Replace("'", "''"));
               
                DataTable dt = database.GetTable(sqlfind);
                if (dt.Rows.Count != 0)
                {
                    string fbUnit = dt.Rows[0]["Unit"].ToString();
                    string fbItem = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    if (fbUnit == "null" || fbUnit == "")
                        data = fbItem;
                    else
                        data = fbItem + "(" + fbUnit + ")";

                    this.units[i] = dt.Rows[0]["Unit"].ToString();
                    this.scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    data = OBIS;
                    this.units[i] = "";
                    this.scales[i] = 0;
                }
                
                // The item label becomes the header, and the OBIS string is kept in the column
                // Tag. Column position 2+i lines up with cell 2+index in the row filler.
                index = this.dataGridView1.Columns.Add("Data" + i.ToString(), data);
                this.dataGridView1.Columns[index].Tag = OBIS;
            }
        }

        /// <summary>
        /// The flag is true for the items-as-rows layout and false for items-as-columns. The
        /// matching display method must get the same flag.
        /// </summary>
        private void CreatCurveGrid(string[] arrary, bool isPreviousAsColHeadText)
        {
            if (isPreviousAsColHeadText)
                this.CreatLoadCurveGrid(arrary);
            else
                this.CreatGridPreviousOnRows(arrary);
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Each setting falls back to the default shown when sys.cfg lacks it. A non-numeric
            // BaudRate, SleeppingTime or WaittingTime text makes Convert.ToInt32 throw before any
            // port is opened.
            string com = iniFile.ReadStrValue("COM", "COM", "COM1");
            int rate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol pt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pt.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string meterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string priAdr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string meterAdr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFile.ReadStrValue("Config", "Password", "");
            pt.SetCom(com, rate);
            // The two addresses are padded to two characters, so "5" becomes "05"; the meter
            // number is passed unchanged.
            pt.SetPara(priAdr.PadLeft(2, '0'), meterAdr.PadLeft(2, '0'), meterNo);
            pt.Password = password;
            pt.HLSkey = null;
            pt.SleeppingTime = sleeppingTime;
            pt.WaittingTime = waittingTime;
            string errReturn = "";

            // The grid is cleared before the handshake, so a failed read leaves it empty instead
            // of showing the previous result.
            // The current cell goes back to the first column: Mono's grid keeps its horizontal scroll
            // position when the columns are cleared and would paint a column that no longer exists.
            if (this.dataGridView1.Rows.Count > 0)
                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[0].Cells[0];
            this.dataGridView1.Columns.Clear();
            // The finally block below resets the meter and closes the port on every exit after
            // this point, including each early return on a failed step.
            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_VALRARA)this.main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the error key from errReturn is shown in a dialog, while
                // the log line uses the protocol's own error text.
                if (pt.ShakingHand(ref errReturn) == false)
                {
                    ((Main_VALRARA)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pt.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errReturn));
                    return;
                }


               
                string readData = string.Empty;
                pt.MeterCmd = "00030100010800FF0300";
                // A null or empty reply is taken as a failed read. The log gets the protocol's
                // error text and no dialog is shown.
                readData = pt.Read();
                if (readData == "" || readData == null)
                {
                    ((Main_VALRARA)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pt.ReturnErrorInfo + ")\r");
                    return;
                }
                readData = formatData.GetDetailData_DLMS(readData);
                string[] SplitScaler = readData.Split(',');
                // Only the first field of the decoded reply is used. It sets Pscaler before any
                // record values are scaled.
                Pscaler = int.Parse(SplitScaler[0]);
                ((Main_VALRARA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                readData = string.Empty;
                string canshu = string.Empty;
                string classID = string.Empty;
                string qingqiu = string.Empty;
                // Maps the checked radio button to an event ID in Command_DLMS_Event. rbEnergy_Day
                // has no branch of its own, so it falls through to J4, as would any case where
                // none of the first four is checked.
                if (this.rbEnergy.Checked) readData = "J1";
                else if (this.rbDemand_ZX.Checked) readData = "J2";
                else if (this.rbTotalDemand.Checked) readData = "J8";
                else if (this.rbDemand_FX.Checked) readData = "J3";
                else readData = "J4";

                // J4 and J8 use the layout with one row per record; every other profile shows
                // records as columns.
                this.isColumnShowPrevious = !(readData == "J4" || readData == "J8");

                DataTable dtComm = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", readData));
                classID = dtComm.Rows[0]["ClassID"].ToString();
                canshu = dtComm.Rows[0]["Obis"].ToString();
                
                ((Main_VALRARA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                string[] strArray = canshu.Split('.');
                canshu = "";
                for (int i = 0; i < strArray.Length; i++)
                    canshu += Convert.ToByte(strArray[i]).ToString("X2");
                qingqiu = classID + canshu + "0300";
                pt.MeterCmd = qingqiu;
                // DoEvents lets the log lines written above show up before the blocking read.
                Application.DoEvents();
                readData = pt.Read();
                if (readData == "" || readData == null)
                {
                    ((Main_VALRARA)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pt.ReturnErrorInfo + ")\r");
                    return;
                }
                readData = formatData.GetDetailData_DLMS(readData);
                // The decoded item list separates items with '&' and fields within an item with
                // ','. The grid is built from it before the records are read, because filling the
                // records needs the rows or columns and the units and scales to exist already.
                string[] arry_Item = readData.Split('&');

                CreatCurveGrid(arry_Item, this.isColumnShowPrevious);
                ((Main_VALRARA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_VALRARA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
               
                int itemlength = arry_Item.Length;
                // "All data" uses the plain request. A time range uses the same object with a
                // suffix carrying the From and To values.
                if (this.rbAllData.Checked)
                    qingqiu = classID + canshu + "0200";
                else
                {
                    int year = this.dtTimeFrom.Value.Year;
                    int month = this.dtTimeFrom.Value.Month;
                    int day = this.dtTimeFrom.Value.Day;
                    string week = ((int)this.dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each time value is 24 hex characters, made of the year in four digits,
                    // month, day, FF, hour and minute, then ten zeros. Example: year 2000 gives
                    // 07D0, hour 14 gives 0E and minute 30 gives 1E. Seconds are not sent.
                    string FromPara = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + "FF" +
                                            this.dtTimeFrom.Value.Hour.ToString("X2") + this.dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = this.dtTimeTo.Value.Year;
                    month = this.dtTimeTo.Value.Month;
                    day = this.dtTimeTo.Value.Day;
                    week = ((int)this.dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string ToPara = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + "FF" +
                                            this.dtTimeTo.Value.Hour.ToString("X2") + this.dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // The From and To values are put into this fixed selector after their 090C
                    // prefixes. Only the two time values change between requests.
                    string parameter = "010204020412000809060000010000FF0F02120000090C" + FromPara + "090C" + ToPara + "0100";

                    qingqiu = classID + canshu + "0201" + parameter;
                }
                
                pt.MeterCmd = qingqiu;
                Application.DoEvents();
                readData = pt.Read();
                if (readData == "" || readData == null)
                {
                    ((Main_VALRARA)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pt.ReturnErrorInfo + ")\r");
                    return;
                }
                ((Main_VALRARA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // A reply equal to "0100" is taken as holding no records. The grid keeps the
                // layout built above with no record values.
                if (readData == "0100") return;
                this.DisplayBilling(readData, isColumnShowPrevious);
            }
            finally
            {
                // Runs after any of the early returns as well, so the port is never left open by
                // this method, and the cursor and button are always restored.
                pt.ResetMeter();
                pt.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Must get the same flag that was passed to CreatCurveGrid, because each filler writes
        /// into the cells its matching builder made.
        /// </summary>
        private void DisplayBilling(string data, bool isPreviusHeadtext)
        {
            if (isPreviusHeadtext)
                this.DisplayLoadProfile(data);
            else
                this.DisplayLoadProfileWithRowInput(data);
        }

        private void DisplayLoadProfile(string data)
        {
            int recordLen;
            int index = 0;
            // The first two hex characters are skipped. The next two hold the record count.
            int recordCount = Convert.ToInt16(data.Substring(2, 2), 16);   //不定长
            if (recordCount == 0) return;
            int headSum = 0;
            // A count byte above 128 means the real record count follows in the next (recordCount - 128)
            // bytes. Example: 0x82 gives headSum 2, so the count is read from the next 4 hex
            // characters and the records start at character 8.
            if (recordCount > 128)
            {
                headSum = recordCount - 128;
                recordCount = Convert.ToInt16(data.Substring(4, headSum * 2), 16);
            }
            string Alldata = data.Substring(4 + headSum * 2, data.Length - 4 - headSum * 2);
            string onedata = string.Empty;
            // Every record is assumed to take the same number of hex characters. Example: 3
            // records in 90 characters give recordLen 30; with 92 characters recordLen is still 30 and the
            // last 2 characters are never read.
            recordLen = Alldata.Length / recordCount;
            for (int i = 0; i < recordCount; i++)
            {
                // Records are read from the end of the data. With 3 records of length 30, i=0
                // takes characters 60 to 89 as "Previous 1" and i=2 takes characters 0 to 29.
                onedata = Alldata.Substring((recordCount - i - 1) * recordLen, recordLen);
                onedata = formatData.GetDetailData_DLMS(onedata);
                this.dataGridView1.Columns.Add("Data" + (i + 1).ToString(), lang.GetLanguage("Previous") + " " + (i + 1).ToString());
                string[] arry_data = onedata.Split(',');
                for (index = 0; index < arry_data.Length; index++)
                {
                    // A field of exactly 24 hex characters is formatted as a date-time. Any other
                    // field is treated as a number and scaled with the scale and unit of the item
                    // at the same position.
                    if (arry_data[index].Length != 24)
                        this.dataGridView1.Rows[index].Cells[this.dataGridView1.Columns.Count - 1].Value = this.GetProfileData(arry_data[index], this.scales[index], this.units[index]);
                    else
                        this.dataGridView1.Rows[index].Cells[this.dataGridView1.Columns.Count - 1].Value = this.formatData.FormatDateTime(arry_data[index], true, false);
                }
                // Moving the current cell to the newest column makes the grid scroll to it while
                // records are still being added.
                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[dataGridView1.Rows.Count-1].Cells[this.dataGridView1.Columns.Count - 1];
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Parses the same count header and reversed record order as DisplayLoadProfile, but adds
        /// one row per record instead of one column.
        /// </summary>
        private void DisplayLoadProfileWithRowInput(string data)
        {
            int recordLen;
            int index = 0;
            // The first two hex characters are skipped. The next two hold the record count. As in
            // DisplayLoadProfile, a value above 128 means the real count follows in the next
            // (value - 128) bytes.
            int recordCount = Convert.ToInt16(data.Substring(2, 2), 16);   //不定长
            if (recordCount == 0) return;
            int headSum = 0;
            if (recordCount > 128)
            {
                headSum = recordCount - 128;
                recordCount = Convert.ToInt16(data.Substring(4, headSum * 2), 16);
            }
            string Alldata = data.Substring(4 + headSum * 2, data.Length - 4 - headSum * 2);
            string onedata = string.Empty;
            // Each record is assumed to be the same length. Any remainder from the integer
            // division is never read.
            recordLen = Alldata.Length / recordCount;
            int newRowIndex = 0;
            for (int i = 0; i < recordCount; i++)
            {
                onedata = Alldata.Substring((recordCount - i - 1) * recordLen, recordLen);
                onedata = formatData.GetDetailData_DLMS(onedata);
                string[] arry_data = onedata.Split(',');
                newRowIndex = this.dataGridView1.Rows.Add();
                // The row number counts from 1, and the description labels the row "Previous n",
                // where n=1 is the last record in the data.
                this.dataGridView1.Rows[newRowIndex].Cells[0].Value = newRowIndex + 1;
                this.dataGridView1.Rows[newRowIndex].Cells[1].Value = lang.GetLanguage("Previous") + " " + (i + 1).ToString();
                for (index = 0; index < arry_data.Length; index++)
                {
                    if (arry_data[index].Length != 24)
                        this.dataGridView1.Rows[newRowIndex].Cells[2+index].Value = this.GetProfileData(arry_data[index], this.scales[index], this.units[index]);
                    else
                        this.dataGridView1.Rows[newRowIndex].Cells[2+index].Value = this.formatData.FormatDateTime(arry_data[index], true, false);
                }
                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[newRowIndex].Cells[0];
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Values whose unit contains "h" use the Pscaler read from the meter, and any with "k" as
        /// well are divided by 1000. Example: data "1500", Pscaler 0, unit "kWh" gives 1.5. Other
        /// units use their own scaler: data "25" with scaler -1 gives 2.5. Both checks ignore case.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string dataStr = data;
            if (unit.ToLower().Contains("h"))
                if (unit.ToLower().Contains("k"))
                    dataStr = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, Pscaler)) / 1000.0m).ToString();
                else
                    dataStr = (Convert.ToInt64(data) * Math.Pow(10, Pscaler)).ToString();
            else
                dataStr = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            return dataStr;
        }

        private void BillingData_Load(object sender, EventArgs e)
        {
            // Texts are set before the font settings, so the font is applied to controls that
            // already show their final text.
            GetLocalLanguage();

            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            this.MeterKind = iniFile.ReadStrValue("Config", "MeterKind", "");
            FontSettingHelper.FontSettings(iniFile, this);
            // The hidden rbTotalDemand is only shown when the meter kind contains "PLC", checked
            // without case. Otherwise J8 cannot be picked.
            if (MeterKind.ToUpper().Contains("PLC"))
            {
                rbTotalDemand.Visible = true;
            }
        }

        private void GetLocalLanguage()
        {
            this.Text = this.lang.GetLanguage("BillingData");
            this.btnReadMeter.Text = this.lang.GetLanguage("Read");
            this.rbAllData.Text = this.lang.GetLanguage("AllData");
            this.rbSelectTime.Text = this.lang.GetLanguage("From");
            this.lbTo.Text = this.lang.GetLanguage("To");
            // The group box and the control share the "BillingData" key. The LoadProfileJn keys
            // match the event IDs the read path picks for each button.
            this.gbKind.Text = this.lang.GetLanguage("BillingData");
            this.gbTimeRange.Text = this.lang.GetLanguage("TimeRange");
            this.rbEnergy.Text = this.lang.GetLanguage("LoadProfileJ1");
            this.rbDemand_ZX.Text = this.lang.GetLanguage("LoadProfileJ2");
            this.rbTotalDemand.Text = this.lang.GetLanguage("LoadProfileJ8");
            this.rbDemand_FX.Text = this.lang.GetLanguage("LoadProfileJ3");
            this.rbEnergy_Day.Text = this.lang.GetLanguage("LoadProfileJ4");
            this.btnExport.Text = this.lang.GetLanguage("Export");
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports whatever the grid shows now, in the layout from the last read. The
                // finally block restores the cursor even if the export throws.
                ExportFileTool.SaveToExcel(this.dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
