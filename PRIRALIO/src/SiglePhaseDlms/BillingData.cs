/*
 * Reads a billing profile from a meter over DLMS on a serial port and shows it in a grid that can
 * be exported. A click on the read button loads settings from sys.cfg, does the handshake, and
 * looks up the class and OBIS of the chosen kind in the Command_DLMS_Event table. It then issues
 * up to three reads in a fixed order. The captured-item list builds the rows and fills the shared
 * units and scales arrays, the current values fill one column, and the records fill one column
 * each. ShowData and DisplayLoadProfile index those arrays by row, so they are only correct after
 * CreatLoadCurveGrid has run for the same read.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace PRIRALIO.SiglePhaseDlms
{
    /// <summary>
    /// Reads one billing profile over DLMS. First it reads the item list, which becomes the rows,
    /// then optional current values, then stored records as Previous1..n columns.
    /// </summary>
    public class BillingData : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Stored as Form, but every log call casts it to Main_SiglePhaseDlms. The constructor only
        /// accepts that type, so the casts hold.
        /// </summary>
        private Form main;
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
        /// <summary>
        /// Every caption, header and log message in this control uses this instance, and the text
        /// shown is whatever GetLanguage returns for each key.
        /// </summary>
        Language lang = new Language();
        FormatData formatData = new FormatData();
        /// <summary>
        /// Used only for the error dialog after a failed handshake.
        /// </summary>
        MyDlg dlg = new MyDlg();
        bool stop = false;
        /// <summary>
        /// Serves both lookups in this control: ProfileItems for row names, units and scalers, and
        /// Command_DLMS_Event for the class and OBIS of the chosen kind.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// units and scales are indexed by grid row. CreatLoadCurveGrid fills them, and ShowData
        /// and DisplayLoadProfile read them. There are at most 256 rows.
        /// </summary>
        string[] units = new string[256];
        int[] scales = new int[256];

        public BillingData(Main_SiglePhaseDlms m, bool canread)
        {
            // Must come before the next line, since it creates btnReadMeter.
            this.InitializeComponent();
            this.main = m;
            // canread decides whether reading is allowed. Export stays available.
            this.btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Takes the items split at '&amp;' from the attribute 03 reply, where each item is comma
        /// text of class ID, OBIS and attribute. Item i becomes row i, numbered from 1, and its
        /// unit and scaler go to units[i] and scales[i]. An item with fewer than three fields
        /// throws, and the caller's outer catch logs it.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Removing every column also drops the old rows, so the row indexes below start again
            // from 0.
            this.dataGridView1.Columns.Clear();
            int cols = arrary.Length;

            this.dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            this.dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));

            // Splitting an empty reply yields one empty item, so the grid keeps only its two
            // header columns.
            if (arrary[0] == "")
                return;

            for (int i = 0; i < cols; i++)
            {
                string item = "";
                string[] subarray = arrary[i].Split(',');
                string classid = subarray[0];
                // StringToOBIS gives the form the table stores, and the same text names the row
                // when no table entry matches.
                string obis = formatData.StringToOBIS(subarray[1]);
                string att = subarray[2].PadLeft(2, '0');

                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And "
                    + "Attribute='{2}'";
                // Quotes are doubled so each value stays inside its SQL literal. ClassID is stored
                // as 4 digits and Attribute as 2.
                sql = string.Format(sql, classid.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), att.Replace("'", "''"));
                DataTable profileDt = database.GetTable(sql);

                //读取单位和比例因子
                if (profileDt.Rows.Count != 0)
                {
                    string unit = profileDt.Rows[0]["Unit"].ToString();
                    // The row name is the translation of "proFileItem" followed by the table's
                    // Item value.
                    string itemName = lang.GetLanguage("proFileItem" + profileDt.Rows[0]["Item"].ToString());
                    // A unit stored as the text "null" is treated like no unit.
                    if (unit == "null" || unit == "")
                        item = itemName;
                    else
                        item = itemName + "(" + unit + ")";

                    units[i] = profileDt.Rows[0]["Unit"].ToString();
                    // The scaler is a power of ten, and non-numeric text throws here.
                    scales[i] = Convert.ToInt16(profileDt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // An item not in the table is named by its OBIS. Scale 0 makes GetProfileData
                    // show its value unchanged.
                    item = obis;
                    units[i] = "";
                    scales[i] = 0;
                }

                // The grid was emptied above, so the row just added has index i.
                this.dataGridView1.Rows.Add(1);
                this.dataGridView1.Rows[i].Cells[0].Value = i + 1;
                this.dataGridView1.Rows[i].Cells[1].Value = item;
            }
        }

        /// <summary>
        /// Fills a Current column from the attribute 02 reply for the radio button's Tag OBIS. An
        /// empty reply adds no column, and the header text "Current" is not translated.
        /// </summary>
        private void ShowData(string data)
        {
            string str = string.Empty;
            FormatData formatData = new FormatData();

            if (data == "")
                return;
            // Adding the column after the rows exist gives every row a cell in it.
            dataGridView1.Columns.Add("Data0", "Current");
            // The current-value reply has no entry for the first grid row, so that row shows N/A.
            // Reply item i goes in row i+1 and uses that row's scale and unit.
            dataGridView1.Rows[0].Cells["Data0"].Value = "N/A";

            str = formatData.GetDetailData_DLMS(data);
            string[] arrary = str.Split(',');
            // Row i+1 must exist, so the reply may hold at most one item fewer than the grid has
            // rows. An index past the end throws into the caller's inner catch.
            for (int i = 0; i < arrary.Length; i++)
            {
                // A 24-hex-char item is a 12-byte date-time and is formatted as a time. Any other
                // item is scaled as a number.
                if (arrary[i].Length == 24)
                    dataGridView1.Rows[i + 1].Cells["Data0"].Value = formatData.FormatDateTime(arrary[i], true, false);
                else
                    dataGridView1.Rows[i + 1].Cells["Data0"].Value = GetProfileData(arrary[i], scales[i + 1], units[i + 1]);
            }
        }

        /// <summary>
        /// Runs the whole read on the UI thread, step by step: settings, handshake, item list,
        /// optional current values, then records. Each failed step logs and returns, and the
        /// finally block closes the link.
        /// </summary>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            // Settings come from sys.cfg in the startup folder, with defaults such as COM1 at 1200
            // baud. The numeric ones throw on non-numeric text, and this happens before the try
            // block.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol DLMS = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            DLMS.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string PriAddr = ini.ReadStrValue("Config", "MeterNo", "");
            string DevAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            DLMS.SetCom(COM, BaudRate);
            // Both addresses are padded to two characters, so "5" becomes "05". The third argument
            // is passed as read.
            DLMS.SetPara(DevAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), PriAddr);
            DLMS.Password = Password;
            DLMS.EK = null;
            DLMS.SleeppingTime = SleeppingTime;
            DLMS.WaittingTime = WaittingTime;
            string sResult = "";
            // The grid is cleared before the handshake, so a failed read leaves an empty table and
            // not stale results.
            this.dataGridView1.Columns.Clear();
            try
            {
                // The button stays disabled until the finally block, so the DoEvents calls below
                // cannot start a second read.
                Cursor = Cursors.WaitCursor;
                Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;

                //发起呼叫报文
                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // ShakingHand fills sResult. On success the value is not used.
                if (DLMS.ShakingHand(ref sResult) == false)
                {
                    ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + DLMS.ReturnErrorInfo + ")\r");
                    // On failure sResult holds a language key, which is shown translated.
                    dlg.ErrorDlg(lang.GetLanguage(sResult));
                    return;
                }
                else
                    ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string data = string.Empty;
                string strCmd = string.Empty;
                string classid = string.Empty;
                string obis = string.Empty;
                // data first holds the event ID for the checked radio button. With the designer
                // defaults rbEnergy is checked, which gives J1.
                if (rbEnergy.Checked)
                    data = "J1";
                else if (rbDemand_ZX.Checked)
                    data = "J2";
                else if (rbDemand_FX.Checked)
                    data = "J3";
                else if (rbTotalDemand.Checked)
                    data = "J8";
                else if (rbApparentDemand.Checked)
                    data = "J6";
                // If no row has the event ID, Rows[0] throws and the outer catch logs it.
                DataTable dt = database.GetTable(string.Format(
                    "Select * From Command_DLMS_Event Where EventID='{0}'", data));
                classid = dt.Rows[0]["ClassID"].ToString();
                obis = dt.Rows[0]["Obis"].ToString();

                //选择抄读项
                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Items") + "......");
                // Each dotted part must fit a byte, 0 to 255, or Convert.ToByte throws.
                string[] arObis = obis.Split('.');
                obis = "";
                // "1.0.1.8.0.254" becomes "0100010800FE". The later commands reuse this hex form
                // of obis, so this conversion must come first.
                for (int m = 0; m < arObis.Length; m++)
                    obis += Convert.ToByte(arObis[m]).ToString("X2");
                // Attribute 03 returns the list of captured items that becomes the grid rows.
                // Attribute 02 is read later for the records.
                strCmd = classid + obis + "0300";

                // Read returns the reply text. DoEvents before it lets the wait cursor and the log
                // text repaint.
                DLMS.MeterCmd = strCmd;
                Application.DoEvents();
                data = DLMS.Read();

                if (data == "" || data == null)
                {
                    ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + DLMS.ReturnErrorInfo + ")\r");
                    return;
                }

                // GetDetailData_DLMS turns the raw hex into text items joined by '&', one per
                // captured item and so one per grid row.
                data = formatData.GetDetailData_DLMS(data);
                string[] arrStr = data.Split('&');
                this.CreatLoadCurveGrid(arrStr);
                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //读取当前
                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // Current values are read only when Login.bVerifyByKey is false. Exceptions inside
                // are swallowed and the billing read goes on. An empty reply still returns from
                // the whole method.
                if (Login.bVerifyByKey == false)
                {
                    try
                    {
                        // Each radio button's Tag holds dotted OBIS text, for example
                        // "1.0.1.8.0.254" for rbEnergy. OBISToString converts it for a class 0001
                        // attribute 02 read.
                        if (rbEnergy.Checked)
                            strCmd = rbEnergy.Tag.ToString();
                        else if (rbDemand_ZX.Checked)
                            strCmd = rbDemand_ZX.Tag.ToString();
                        else if (rbDemand_FX.Checked)
                            strCmd = rbDemand_FX.Tag.ToString();
                        else if (rbTotalDemand.Checked)
                            strCmd = rbTotalDemand.Tag.ToString();
                        else if (rbApparentDemand.Checked)
                            strCmd = rbApparentDemand.Tag.ToString();
                        if (strCmd.Length > 0)
                        {
                            Application.DoEvents();
                            DLMS.MeterCmd = "0001" + formatData.OBISToString(strCmd) + "0200";
                            data = DLMS.Read();

                            if (data == "" || data == null)
                            {
                                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + DLMS.ReturnErrorInfo + ")\r");
                                return;
                            }
                            this.ShowData(data);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // All data reads attribute 02 followed by "00". A time range sends "01" instead,
                // followed by the range bytes built below. With the designer defaults rbAllData is
                // checked and the range controls are hidden.
                if (rbAllData.Checked)
                    strCmd = classid + obis + "0200";
                else
                {
                    int nYear = dtTimeFrom.Value.Year;
                    int nMonth = dtTimeFrom.Value.Month;
                    int nDay = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0, and "00" becomes "07", so the day runs 1 for
                    // Monday to 7 for Sunday. Any other day keeps its value, for example Monday is
                    // "01".
                    int nWeek = Convert.ToInt16(dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07"));
                    int nHour = dtTimeFrom.Value.Hour;
                    int nMinute = dtTimeFrom.Value.Minute;
                    // This builds the 12-byte date-time as 24 hex chars: a 2-byte year, then
                    // month, day, weekday, hour and minute. The trailing five zero bytes fill the
                    // rest. Example: 14:30 adds "0E1E".
                    string strFrom = nYear.ToString("X4") + nMonth.ToString("X2") + nDay.ToString("X2") + nWeek.ToString("X2")
                        + nHour.ToString("X2") + nMinute.ToString("X2") + "0000000000";

                    // The end time is encoded the same way, so month 12 gives "0C" and minute 5
                    // gives "05".
                    nYear = dtTimeTo.Value.Year;
                    nMonth = dtTimeTo.Value.Month;
                    nDay = dtTimeTo.Value.Day;
                    nWeek = Convert.ToInt16(dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07"));
                    nHour = dtTimeTo.Value.Hour;
                    nMinute = dtTimeTo.Value.Minute;
                    string strTo = nYear.ToString("X4") + nMonth.ToString("X2") + nDay.ToString("X2") + nWeek.ToString("X2")
                        + nHour.ToString("X2") + nMinute.ToString("X2") + "0000000000";
                    // strFrom and strTo each follow a "090C" prefix, and the bytes around them
                    // stay fixed.
                    string sAttachedData = "010204020412000809060000010000FF0F02120000090C" + strFrom + "090C" + strTo + "0100";

                    strCmd = classid + obis + "0201" + sAttachedData;
                }

                // Both forms of strCmd reuse the class ID and hex OBIS from the item-list read, so
                // the records line up with the rows built there.
                DLMS.MeterCmd = strCmd;
                Application.DoEvents();
                data = DLMS.Read();

                if (data == "" || data == null)
                {
                    ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + DLMS.ReturnErrorInfo + ")\r");
                    return;
                }

                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // A "0100" reply holds no records, so one Previous1 column of N/A is shown and no
                // parsing is done.
                if (data == "0100")
                {
                    // Added after any Current column, so Previous1 is the last column and every
                    // row gets N/A in it.
                    dataGridView1.Columns.Add("Data1", lang.GetLanguage("Previous1"));
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        dataGridView1.Rows[i].Cells[dataGridView1.Columns.Count - 1].Value = "N/A";
                    }
                    return;
                }


                this.DisplayLoadProfile(data);
            }
            catch (Exception ex)
            {
                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")\r");
            }
            finally
            {
                // This runs on every exit after setup, including the early returns, so the port is
                // released.
                DLMS.ResetMeter();
                DLMS.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Adds one Previous column per stored record to the rows built by CreatLoadCurveGrid. A
        /// count of 0 adds nothing.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int rows = 0;
            // Byte 0 of the reply is skipped. Byte 1 is the record count, and above 0x80 it gives
            // how many bytes follow that hold the count. Example: "0182000C…" gives len 2 and
            // count 0x000C = 12, so records start at char 8.
            int count = Convert.ToInt16(data.Substring(2, 2), 16);
            if (count == 0)
                return;

            int len = 0;
            if (count > 0x80)
            {
                len = count - 0x80;
                count = Convert.ToInt16(data.Substring(4, len * 2), 16);
            }

            // The record data starts after the leading byte, the count byte and any extra count
            // bytes.
            string strData = data.Substring(4 + len * 2, data.Length - 4 - len * 2);
            string strSource = string.Empty;
            // Every record is assumed to be the same length. Example: 3 records in 300 hex chars
            // gives 100 chars each.
            int nPer = strData.Length / count;
            for (int i = 0; i < count; i++)
            {
                // Slices are taken from the end of the reply, so the last record becomes column
                // Previous1.
                strSource = strData.Substring((count - i - 1) * nPer, nPer);

                strSource = formatData.GetDetailData_DLMS(strSource);
                // The new column is always last, so Columns.Count - 1 below addresses it whether
                // or not a Current column came first.
                this.dataGridView1.Columns.Add("Data" + (i + 1).ToString(), lang.GetLanguage("Previous") + (i + 1).ToString());

                string[] columns = strSource.Split(',');  //每一列数据
                // Field j of a record goes to row j with scales[j] and units[j], without the
                // one-row offset ShowData uses. A record with more fields than the grid has rows
                // throws into the caller's outer catch.
                for (rows = 0; rows < columns.Length; rows++)
                {
                    if (columns[rows].Length == 24)
                        this.dataGridView1.Rows[rows].Cells[dataGridView1.Columns.Count - 1].Value
                            = formatData.FormatDateTime(columns[rows], true, false);
                    else
                        this.dataGridView1.Rows[rows].Cells[dataGridView1.Columns.Count - 1].Value
                            = GetProfileData(columns[rows], scales[rows], units[rows]);
                }
                // Selecting the newest cell scrolls the grid to it. DoEvents then repaints after
                // each column.
                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[this.dataGridView1.Columns.Count - 1];
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Turns one item into display text using the scaler from its row's table entry. The
        /// product is a double, so the text follows double formatting.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string value = data;
            // Scaler 0 returns the raw text. Otherwise the value is multiplied by 10^scaler, for
            // example "12345" with -2 gives 123.45. Non-integer text throws.
            if (scaler != 0)
                value = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            return value;
        }

        /// <summary>
        /// Captions are set on Load, so the designer's built-in text is replaced before the control
        /// is first shown.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// The radio captions use the key LoadProfile plus the same event IDs J1, J2, J3, J8 and J6
        /// that btnReadMeter_Click looks up.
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
            this.rbDemand_FX.Text = lang.GetLanguage("LoadProfileJ3");
            this.rbTotalDemand.Text = lang.GetLanguage("LoadProfileJ8");
            this.rbApparentDemand.Text = lang.GetLanguage("LoadProfileJ6");
            this.btnExport.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// Exports whatever the grid holds, even an empty or partial result. The finally block
        /// restores the cursor, and an exception still passes to the caller.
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
        /// Disposes the designer container when one exists, then lets the base control dispose its
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region 
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Builds the layout: the two buttons on top, the settings on the left and a read-only grid
        /// filling the rest. The radio buttons' Tags hold the OBIS text read for current values.
        /// rbApparentDemand, rbDemand_FX and the time-range controls start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gbTimeRange = new System.Windows.Forms.GroupBox();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.lbTo = new System.Windows.Forms.Label();
            this.rbSelectTime = new System.Windows.Forms.RadioButton();
            this.gbKind = new System.Windows.Forms.GroupBox();
            this.rbApparentDemand = new System.Windows.Forms.RadioButton();
            this.rbTotalDemand = new System.Windows.Forms.RadioButton();
            this.rbDemand_FX = new System.Windows.Forms.RadioButton();
            this.rbDemand_ZX = new System.Windows.Forms.RadioButton();
            this.rbEnergy = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3.SuspendLayout();
            this.gbTimeRange.SuspendLayout();
            this.gbKind.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gbTimeRange);
            this.panel3.Controls.Add(this.gbKind);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(3, 20);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(311, 748);
            this.panel3.TabIndex = 19;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Location = new System.Drawing.Point(10, 168);
            this.gbTimeRange.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new System.Drawing.Size(294, 159);
            this.gbTimeRange.TabIndex = 115;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(80, 105);
            this.dtTimeTo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(192, 23);
            this.dtTimeTo.TabIndex = 116;
            this.dtTimeTo.Visible = false;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(80, 68);
            this.dtTimeFrom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(192, 23);
            this.dtTimeFrom.TabIndex = 115;
            this.dtTimeFrom.Visible = false;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new System.Drawing.Point(13, 32);
            this.rbAllData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(31, 110);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            this.lbTo.Visible = false;
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(13, 70);
            this.rbSelectTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            this.rbSelectTime.Visible = false;
            // 
            // gbKind
            // 
            this.gbKind.Controls.Add(this.rbApparentDemand);
            this.gbKind.Controls.Add(this.rbTotalDemand);
            this.gbKind.Controls.Add(this.rbDemand_FX);
            this.gbKind.Controls.Add(this.rbDemand_ZX);
            this.gbKind.Controls.Add(this.rbEnergy);
            this.gbKind.Location = new System.Drawing.Point(10, 0);
            this.gbKind.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbKind.Name = "gbKind";
            this.gbKind.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbKind.Size = new System.Drawing.Size(294, 152);
            this.gbKind.TabIndex = 113;
            this.gbKind.TabStop = false;
            this.gbKind.Text = "groupBox1";
            // 
            // rbApparentDemand
            // 
            this.rbApparentDemand.AutoSize = true;
            this.rbApparentDemand.Location = new System.Drawing.Point(13, 139);
            this.rbApparentDemand.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbApparentDemand.Name = "rbApparentDemand";
            this.rbApparentDemand.Size = new System.Drawing.Size(74, 21);
            this.rbApparentDemand.TabIndex = 8;
            this.rbApparentDemand.Tag = "1.0.9.6.0.254";
            this.rbApparentDemand.Text = "视在需量";
            this.rbApparentDemand.UseVisualStyleBackColor = true;
            this.rbApparentDemand.Visible = false;
            // 
            // rbTotalDemand
            // 
            this.rbTotalDemand.AutoSize = true;
            this.rbTotalDemand.Location = new System.Drawing.Point(13, 108);
            this.rbTotalDemand.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbTotalDemand.Name = "rbTotalDemand";
            this.rbTotalDemand.Size = new System.Drawing.Size(98, 21);
            this.rbTotalDemand.TabIndex = 8;
            this.rbTotalDemand.Tag = "1.0.1.2.0.254";
            this.rbTotalDemand.Text = "累计最大需量";
            this.rbTotalDemand.UseVisualStyleBackColor = true;
            // 
            // rbDemand_FX
            // 
            this.rbDemand_FX.AutoSize = true;
            this.rbDemand_FX.Location = new System.Drawing.Point(150, 139);
            this.rbDemand_FX.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbDemand_FX.Name = "rbDemand_FX";
            this.rbDemand_FX.Size = new System.Drawing.Size(122, 21);
            this.rbDemand_FX.TabIndex = 2;
            this.rbDemand_FX.Tag = "1.0.3.6.0.254";
            this.rbDemand_FX.Text = "无功需量结算数据";
            this.rbDemand_FX.UseVisualStyleBackColor = true;
            this.rbDemand_FX.Visible = false;
            // 
            // rbDemand_ZX
            // 
            this.rbDemand_ZX.AutoSize = true;
            this.rbDemand_ZX.Location = new System.Drawing.Point(13, 68);
            this.rbDemand_ZX.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbDemand_ZX.Name = "rbDemand_ZX";
            this.rbDemand_ZX.Size = new System.Drawing.Size(122, 21);
            this.rbDemand_ZX.TabIndex = 1;
            this.rbDemand_ZX.Tag = "1.0.1.6.0.254";
            this.rbDemand_ZX.Text = "有功需量结算数据";
            this.rbDemand_ZX.UseVisualStyleBackColor = true;
            // 
            // rbEnergy
            // 
            this.rbEnergy.AutoSize = true;
            this.rbEnergy.Checked = true;
            this.rbEnergy.Location = new System.Drawing.Point(13, 28);
            this.rbEnergy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbEnergy.Name = "rbEnergy";
            this.rbEnergy.Size = new System.Drawing.Size(110, 21);
            this.rbEnergy.TabIndex = 0;
            this.rbEnergy.TabStop = true;
            this.rbEnergy.Tag = "1.0.1.8.0.254";
            this.rbEnergy.Text = "电量月结算数据";
            this.rbEnergy.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1060, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExport
            // 
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(133, 8);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(113, 37);
            this.btnExport.TabIndex = 116;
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
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(314, 20);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView1.MultiSelect = false;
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
            this.dataGridView1.Size = new System.Drawing.Size(743, 748);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.dataGridView1);
            this.gbAll.Controls.Add(this.panel3);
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
            // BillingData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "BillingData";
            this.Size = new System.Drawing.Size(1060, 827);
            this.Load += new System.EventHandler(this.BillingData_Load);
            this.panel3.ResumeLayout(false);
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.gbKind.ResumeLayout(false);
            this.gbKind.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
