/*
 * Reads billing profiles from a meter over a serial DLMS link, shows them in a grid and exports
 * that grid to Excel. A read click loads port and meter settings from sys.cfg, handshakes, and
 * reads a profile scaler into Pscaler. It then looks up the chosen profile's class id and OBIS in
 * the database and reads the capture-object list, which builds the grid and fills units and
 * scales. Last it reads the records, either all of them or those within the picked time range. The
 * grid builder and the record display both branch on isColumnShowPrevious, so each read builds and
 * fills the same layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using IniFiles;

using System.Security.Cryptography;

namespace PRIRALIO.BRADENOR
{
    public partial class BillingData : UserControl
    {
        /// <summary>
        /// Held as a Form; every log call casts it back to Main_BN90001, which is the only type the
        /// constructor accepts.
        /// </summary>
        private Form main;

        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        bool stop = false;

        /// <summary>
        /// Serves both lookups in this control: ProfileItems for capture-object names, units and
        /// scalers, and Command_SPODES_Event for a profile's class id and OBIS.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled once in Load from sys.cfg; only its upper-cased "PLC" test is used, to show the
        /// extra demand option.
        /// </summary>
        string MeterKind = "";
        /// <summary>
        /// Entries are indexed by capture-object position and are filled from ProfileItems when it has
        /// a matching row. A position without a row gets an empty unit and a zero scaler.
        /// </summary>
        string[] units = new string[255];       //the units of Previous i item
        /// <summary>
        /// GetProfileData uses these only for units without an "h"; values whose unit contains "h"
        /// are scaled by Pscaler instead.
        /// </summary>
        int[] scales = new int[255];            //the scales of Previous i item

        bool isColumnShowPrevious = true; //profiles History data is diplay in grid  column head text.

        #region Profile read
        /// <summary>
        /// Stores the owner for logging and lets canread decide whether the read button starts
        /// enabled.
        /// </summary>
        public BillingData(Main_BN90001 m,bool canread)
        {
            InitializeComponent();
            main = m;
            this.btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Set from the first field of the scaler reply on each read click, before any record is
        /// displayed; GetProfileData applies it to every value whose unit contains "h".
        /// </summary>
        int Pscaler = 0;

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. "a'b" becomes
        /// "a''b"; null becomes "".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds the layout where each capture object is a row (index plus description) and each
        /// record later becomes a column added by DisplayLoadProfile.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            this.dataGridView1.Columns.Clear();

            int num = arrary.Length;
            this.dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            this.dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));
            this.dataGridView1.Columns["Object"].Frozen = true;

            // An empty first entry means no capture objects, leaving only the two header columns.
            if (arrary[0] == "")
                return;

            for (int i = 0; i < num; i++)
            {
                string dataExplain = "";
                // Each entry is "classid,obis,attribute"; fewer than three fields throws on the
                // index.
                string[] item = arrary[i].Split(',');
                string classid = item[0];
                string obis = formatData.StringToOBIS(item[1]);
                string att_no = item[2].PadLeft(2, '0');
                string cmd = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Keys are padded to match the table's stored form, e.g. class id "7" becomes
                // "0007" and attribute "2" becomes "02".
                cmd = string.Format(cmd, SqlText(classid.PadLeft(4, '0')), SqlText(obis), SqlText(att_no));
                DataTable table = database.GetTable(cmd);
                if (table.Rows.Count != 0)
                {
                    string units = table.Rows[0]["Unit"].ToString();
                    string content = lang.GetLanguage("proFileItem" + table.Rows[0]["Item"].ToString());
                    // The literal text "null" is treated like an empty unit, so no parentheses are
                    // appended.
                    if (units == "null" || units == "")
                        dataExplain = content;
                    else
                        dataExplain = content + "(" + units + ")";
                    // The raw Unit text is kept, so "null" stays as is; GetProfileData sees no "h"
                    // in it and uses the per-object scaler.
                    this.units[i] = table.Rows[0]["Unit"].ToString();
                    this.scales[i] = Convert.ToInt16(table.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    dataExplain = obis;
                    this.units[i] = "";
                    this.scales[i] = 0;
                }
                // Rows[i] addresses the row just added, which holds only while the grid has no
                // rows before the loop.
                this.dataGridView1.Rows.Add(1);
                this.dataGridView1.Rows[i].Cells[0].Value = i + 1;
                this.dataGridView1.Rows[i].Cells[1].Value = dataExplain;
            }
        }
        /// <summary>
        /// Builds the other layout: each capture object becomes a column after Index and
        /// Description, and each record is later added as a row by DisplayLoadProfileWithRowInput.
        /// </summary>
        private void CreatGridPreviousOnRows(string[] arrary)
        {
            this.dataGridView1.Rows.Clear();  // Clear rows
            this.dataGridView1.Columns.Clear();
            int num = arrary.Length;
            this.dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));                 //add index column
            this.dataGridView1.Columns.Add("Description", lang.GetLanguage("DataExplain"));     //add data description column
            this.dataGridView1.Columns["Description"].Frozen = true;
            int colIndex = 2;    //the column data index 
            if (arrary[0] == "")
                return;
            for (int i = 0; i < num; i++)
            {
                string dataExplain = "";
                string[] item = arrary[i].Split(',');
                string classid = item[0];
                string obis = formatData.StringToOBIS(item[1]);
                string att_no = item[2].PadLeft(2, '0');
                string cmd = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                cmd = string.Format(cmd, SqlText(classid.PadLeft(4, '0')), SqlText(obis), SqlText(att_no));
                DataTable table = database.GetTable(cmd);
                if (table.Rows.Count != 0)
                {
                    string units = table.Rows[0]["Unit"].ToString();
                    string content = lang.GetLanguage("proFileItem" + table.Rows[0]["Item"].ToString());
                    if (units == "null" || units == "")
                        dataExplain = content;
                    else
                        dataExplain = content + "(" + units + ")";
                    this.units[i] = table.Rows[0]["Unit"].ToString();
                    this.scales[i] = Convert.ToInt16(table.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    dataExplain = obis;
                    this.units[i] = "";
                    this.scales[i] = 0;
                }
                // Columns.Add returns the new column's index; the formatted OBIS is kept in its
                // Tag.
                colIndex = this.dataGridView1.Columns.Add("Data" + i.ToString(), dataExplain);
                this.dataGridView1.Columns[colIndex].Tag = obis;
            }

        }
        /// <summary>
        /// Picks the layout from the same flag that later picks the display method, so the cells
        /// written match the columns and rows built here.
        /// </summary>
        private void CreatCurveGrid(string[] arrary, bool isPreviousAsColHeadText)
        {
            if (isPreviousAsColHeadText)
                CreatLoadCurveGrid(arrary);
            else
                CreatGridPreviousOnRows(arrary);
        }
        /// <summary>
        /// Runs one complete read: handshake, scaler read, capture-object read, record read. Each
        /// step logs its result and returns on failure, and the finally block undoes the connection
        /// and UI state.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region Read from DLMS

            // Settings come from sys.cfg in the startup folder, with the given defaults for
            // missing keys; these conversions run before the try, so the finally cleanup does not
            // cover a bad value here.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string PortName = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500")); //Waitting Time
            Protocol.Protocol dlms = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.SPODES);
            dlms.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "32");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            dlms.SetCom(PortName, BaudRate);
            dlms.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            dlms.Password = Password;
            dlms.HLSkey = null;
            dlms.SleeppingTime = SleeppingTime;
            dlms.WaittingTime = WaittingTime;

            string strRes = "";
            // Columns are cleared up front, so a failed read leaves an empty grid instead of stale
            // data.
            // The current cell goes back to the first column: Mono's grid keeps its horizontal scroll
            // position when the columns are cleared and would paint a column that no longer exists.
            if (this.dataGridView1.Rows.Count > 0)
                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[0].Cells[0];
            this.dataGridView1.Columns.Clear();
            // Every exit below, including the early returns on failure, passes through finally,
            // which resets the meter, closes the port and restores the cursor and button.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                ((Main_BN90001)this.main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake strRes is looked up in the language table for the error
                // dialog, and the log gets the protocol's error text.
                if (!dlms.ShakingHand(ref strRes))
                {
                    ((Main_BN90001)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +" ("+ dlms.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strRes));
                    return;
                }



                //read profile scale
                string dlmsResponse = string.Empty;
                // A fixed command whose formatted reply is comma-separated; only its first field
                // is kept, as Pscaler.
                dlms.MeterCmd = "00030100010800FF0300";
                dlmsResponse = dlms.Read();
                // An empty or null reply counts as failure; returning here still runs finally.
                if (dlmsResponse == "" || dlmsResponse == null)
                {
                    ((Main_BN90001)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +" ("+ dlms.ReturnErrorInfo + ")\r");
                    return;
                }
                else
                {
                    dlmsResponse = formatData.GetDetailData_DLMS(dlmsResponse);
                    string[] ProfilePara = dlmsResponse.Split(',');

                    Pscaler = int.Parse(ProfilePara[0]);
                    ((Main_BN90001)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success")+ "\r");
                }


                dlmsResponse = string.Empty;
                string dlmsCmd = string.Empty;
                string classid = string.Empty;
                string profileObis = string.Empty;
                string[] obisArr;
                // Maps the checked option to an event id: monthly energy J1, demand J2, the
                // PLC-only total demand J8, and anything else (the daily energy option) J4.
                if (rbEnergy.Checked)
                    dlmsResponse = "J1";
                else if (rbDemand_ZX.Checked)
                    dlmsResponse = "J2";
                else if (rbTotalDemand.Checked)
                    dlmsResponse = "J8";
                else
                    dlmsResponse = "J4";
                // J4 and J8 put records on rows and objects on columns; J1 and J2 put objects on
                // rows and records on columns.
                isColumnShowPrevious = (dlmsResponse == "J4" || dlmsResponse == "J8") ? false : true; //profile lists are diplay in columns from left to right 

                // Rows[0] assumes the event id has a row; a missing row throws here and the
                // finally block still runs.
                DataTable dataTable = database.GetTable(string.Format("Select * From Command_SPODES_Event Where EventID='{0}'", dlmsResponse));
                classid = dataTable.Rows[0]["ClassID"].ToString();
                profileObis = dataTable.Rows[0]["Obis"].ToString();

                ((Main_BN90001)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel")+ "......");
                // Turns the dotted decimal OBIS into hex, two digits per part, e.g.
                // "0.0.1.2.3.255" becomes "0000010203FF"; a part above 255 makes Convert.ToByte
                // throw.
                obisArr = profileObis.Split('.');
                profileObis = "";
                for (int i = 0; i < obisArr.Length; i++)
                    profileObis += (Convert.ToByte(obisArr[i])).ToString("X2");

                // The same class id and OBIS prefix is reused below with a different suffix for
                // the record read.
                dlmsCmd = classid + profileObis + "0300";
                dlms.MeterCmd = dlmsCmd;
                Application.DoEvents();
                dlmsResponse = dlms.Read();
                if (dlmsResponse == "" || dlmsResponse == null)
                {
                    ((Main_BN90001)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure")+ " ("+ dlms.ReturnErrorInfo + ")\r");
                    return;
                }
                else
                {
                    //convert to displayformat
                    dlmsResponse = formatData.GetDetailData_DLMS(dlmsResponse);
                    // The formatted capture list separates objects with '&'; the position of each
                    // object here is the index into units and scales and into the record fields.
                    string[] arrCols = dlmsResponse.Split('&');
                    CreatCurveGrid(arrCols, isColumnShowPrevious);
                    ((Main_BN90001)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success")+ "\r");


                    ((Main_BN90001)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                    int objCount = arrCols.Length;
                    // All Data sends the plain suffix; otherwise the request carries access
                    // parameters built from both pickers.
                    if (rbAllData.Checked)
                        dlmsCmd = classid + profileObis + "0200";
                    else
                    {
                        //from
                        int yy = dtTimeFrom.Value.Year;
                        int mm = dtTimeFrom.Value.Month;
                        int dd = dtTimeFrom.Value.Day;
                        // DayOfWeek gives Sunday as 0, which becomes "00" and is replaced by "07",
                        // so the weekday runs 01 (Monday) to 07 (Sunday).
                        string WeekDay = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // Each part is written in hex, e.g. month 11 is "0B", hour 13 is "0D" and
                        // minute 45 is "2D"; with the four-digit year and ten trailing zeros the
                        // stamp is 24 hex characters.
                        string Time_from = yy.ToString("X4") + mm.ToString("X2") + dd.ToString("X2") + WeekDay + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                        // to
                        yy = dtTimeTo.Value.Year;
                        mm = dtTimeTo.Value.Month;
                        dd = dtTimeTo.Value.Day;
                        WeekDay = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string Time_to = yy.ToString("X4") + mm.ToString("X2") + dd.ToString("X2") + WeekDay + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                        //Access Parameters
                        string strPara = "010204020412" + "0008" + "09060000010000FF" + "0F02" + "12" + "0000" + "09" + "0C" + Time_from + "09" + "0C" + Time_to + "0100";
                        // The two 24-character stamps are embedded in the fixed access-parameter
                        // string; the From and To order is not checked here.
                        dlmsCmd = classid + profileObis + "0201" + strPara;
                    }

                    dlms.MeterCmd = dlmsCmd;
                    Application.DoEvents();
                    dlmsResponse = dlms.Read();
                    if (dlmsResponse == "" || dlmsResponse == null)
                    {
                        ((Main_BN90001)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure")+ " ("+ dlms.ReturnErrorInfo + ")\r");
                        return;
                    }
                    else
                    {
                        ((Main_BN90001)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success")+ "\r");
                        //if no data
                        if (dlmsResponse == "0100")
                            return;

                        // A reply of exactly "0100" has returned just above as having no records;
                        // any other reply is parsed into the grid built earlier.
                        DisplayBilling(dlmsResponse, isColumnShowPrevious);
                    }
                }

            }

            finally
            {
                // Runs on every exit from the try, so the port is closed and the button re-enabled
                // even after a failure.
                dlms.ResetMeter();
                dlms.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
            #endregion
        }
        /// <summary>
        /// Display Billing Data
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isPreviusHeadtext"></param>
        private void DisplayBilling(string data, bool isPreviusHeadtext)
        {
            // Must be called with the same flag passed to CreatCurveGrid, otherwise cells are
            // written to rows or columns that were not built.
            if (isPreviusHeadtext)
                DisplayLoadProfile(data);
            else
                DisplayLoadProfileWithRowInput(data);
        }
        /// <summary>
        /// Display History scroller List where history record listed from current history from left to right
        /// Each column header,the mouse will displays hisotry record sequence
        /// </summary>
        /// <param name="data"></param>
        private void DisplayLoadProfile(string data)
        {
            // The second byte of the reply is the record count, e.g. "0103…" gives 3; a count of 0
            // leaves the grid with only the capture-object rows.
            int j = 0;
            int len = Convert.ToInt16(data.Substring(2, 2), 16);
            if (len == 0)
                return;
            int len1 = 0;
            // A count byte above 128 holds the number of following length bytes, e.g. "0181C8…"
            // gives len1 = 1 and a count of 0xC8 = 200.
            if (len > 128)
            {
                len1 = len - 128;
                len = Convert.ToInt16(data.Substring(4, len1 * 2), 16);
            }
            string data1 = data.Substring(4 + len1 * 2, data.Length - 4 - len1 * 2);
            string strRes = string.Empty;
            // Assumes all records have equal length, e.g. 3 records in 90 characters gives 30
            // each.
            int strLen = data1.Length / len;
            for (int i = 0; i < len; i++)
            {
                // Records are taken from the end, so with 3 records of 30 characters i = 0 reads
                // offset 60, i = 1 offset 30 and i = 2 offset 0; the last record is labelled
                // Previous 1.
                strRes = data1.Substring((len - i - 1) * strLen, strLen);
                strRes = formatData.GetDetailData_DLMS(strRes);

                //add col of Previous i 
                this.dataGridView1.Columns.Add("Data" + (i + 1).ToString(), lang.GetLanguage("Previous") + " " + (i + 1).ToString());

                string[] datalist = strRes.Split(',');
                for (j = 0; j < datalist.Length; j++)
                {
                    // A field of exactly 24 characters is shown as a date-time; any other field is
                    // scaled as a number by GetProfileData with the object's scaler and unit.
                    if (datalist[j].Length != 24)
                        this.dataGridView1.Rows[j].Cells[this.dataGridView1.Columns.Count - 1].Value = GetProfileData(datalist[j],scales[j], units[j]);
                    else
                        this.dataGridView1.Rows[j].Cells[this.dataGridView1.Columns.Count - 1].Value = formatData.FormatDateTime(datalist[j], true, false);
                }
                // Moving the current cell to the newest column scrolls it into view, and DoEvents
                // repaints the grid after each record.
                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[this.dataGridView1.Columns.Count - 1];
                Application.DoEvents();
            }
        }
        /// <summary>
        ///  Display scroller history result where each row stands for data item and each column stands for history data record
        /// </summary>
        /// <param name="data"></param>
        private void DisplayLoadProfileWithRowInput(string data)
        {
            // Parses the reply as DisplayLoadProfile does, but writes each record as a new row
            // whose data cells start at column 2.
            int j = 0;
            int len = Convert.ToInt16(data.Substring(2, 2), 16);
            if (len == 0)
                return;
            int len1 = 0;
            if (len > 128)
            {
                len1 = len - 128;
                len = Convert.ToInt16(data.Substring(4, len1 * 2), 16);
            }
            string data1 = data.Substring(4 + len1 * 2, data.Length - 4 - len1 * 2);
            string strRes = string.Empty;
            int strLen = data1.Length / len;
            int rowindex = 0;
            for (int i = 0; i < len; i++)
            {
                strRes = data1.Substring((len - i - 1) * strLen, strLen);
                strRes = formatData.GetDetailData_DLMS(strRes);

                string[] datalist = strRes.Split(',');
                //each scroller retrieved from meter is inputed a indepent row in grid
                rowindex = this.dataGridView1.Rows.Add();
                // The index column shows the grid row number, and the description column shows the
                // record's Previous label.
                this.dataGridView1.Rows[rowindex].Cells[0].Value = rowindex + 1;
                this.dataGridView1.Rows[rowindex].Cells[1].Value = lang.GetLanguage("Previous") + " " + (i + 1).ToString();
                for (j = 0; j < datalist.Length; j++)
                {
                    if (datalist[j].Length != 24)
                        this.dataGridView1.Rows[rowindex].Cells[2 + j].Value = GetProfileData(datalist[j], scales[j], units[j]);
                    else
                        this.dataGridView1.Rows[rowindex].Cells[2 + j].Value = formatData.FormatDateTime(datalist[j], true, false);
                }
                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[rowindex].Cells[0];
                Application.DoEvents();
            }
        }


        /// <summary>
        /// Format diplayed value with unit scalers if value is not date time
        /// </summary>
        /// <param name="data"></param>
        /// <param name="scaler"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string strData = data;
            // Units containing "h" use Pscaler, and also "k" divides by 1000, e.g. "12345" with
            // Pscaler -2 and "kWh" gives 0.12345. Other units use the object's scaler, e.g. "2305"
            // with -1 gives 230.5. A non-numeric field throws in Convert.ToInt64.
            if (unit.ToLower().Contains("h"))
            {
                if (unit.ToLower().Contains("k"))
                    strData = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, Pscaler)) / 1000.0m).ToString();
                else
                    strData = (Convert.ToInt64(data) * Math.Pow(10, Pscaler)).ToString();
            }
            else
                strData = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            return strData;
        }

        #endregion

        /// <summary>
        /// Applies localized texts and font settings, then reads MeterKind so the extra demand
        /// option can be shown.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            //FontSetting
            FontSettingHelper.FontSettings(ini, this);

            // The designer hides this option, so it appears only when MeterKind contains "PLC" in
            // any case.
            if (MeterKind.ToUpper().Contains("PLC"))
            {
                this.rbTotalDemand.Visible = true;
            }

        }
        /// <summary>
        /// Replaces designer texts with entries from the language table; the J1, J2, J8 and J4 keys
        /// match the event ids the read click selects.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("BillingData");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.rbAllData.Text = lang.GetLanguage("AllData");
            this.rbSelectTime.Text = lang.GetLanguage("From");
            this.lbTo.Text = lang.GetLanguage("To");
            this.gbKind.Text = lang.GetLanguage("BillingData");
            this.gbTimeRange.Text = lang.GetLanguage("TimeRange");
            this.rbEnergy.Text = lang.GetLanguage("LoadProfileJ1");
            this.rbDemand_ZX.Text = lang.GetLanguage("LoadProfileJ2");
            this.rbTotalDemand.Text = lang.GetLanguage("LoadProfileJ8");
            this.rbEnergy_Day.Text = lang.GetLanguage("LoadProfileJ4");
            this.btnExport.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// Exports whatever the grid currently shows; finally restores the cursor even if the
        /// export throws.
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
