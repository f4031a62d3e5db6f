/*
 * A UserControl that reads billing data from a meter over a serial DLMS link and shows it in a
 * grid with one row per captured item and one column per stored entry. A read click loads the port
 * and meter settings from sys.cfg and opens the link with a handshake. The selected kind gives a
 * class ID and OBIS, which the code looks up in Command_DLMS_Event. The code then reads the
 * profile's item list and builds the rows through CreatLoadCurveGrid, which also fills the shared
 * units and scales arrays. It may add a current-value column through ShowData, then reads the
 * stored entries, either all of them or a date range, and hands them to DisplayLoadProfile. The
 * rows must be built before any values are shown, because both display methods index rows, units
 * and scales by item position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
namespace PRIRALIO.Dutch
{
    public class BillingData : UserControl
    {  
        /// <summary>
        /// Stored as a Form, but every log call casts it to Main_Dutch.
        /// </summary>
        private Form main;
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Used only to show the error dialog after a failed handshake.
        /// </summary>
        private MyDlg dlg = new MyDlg();

        private bool stop = false;

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.GroupBox gbAll;
        private System.Windows.Forms.Panel panel1;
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
        private RadioButton rdbDaily;

        /// <summary>
        /// Source of the ProfileItems and Command_DLMS_Event lookups done during a read.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// m must be a Main_Dutch, since the log calls cast main to it. canread only sets whether
        /// the read button is enabled.
        /// </summary>
        public BillingData(Main_Dutch m, bool canread)
        {
            // Has to run first, because it creates btnReadMeter and the other controls used below.
            InitializeComponent();

            main = m;

            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Written by CreatLoadCurveGrid and read by ShowData and DisplayLoadProfile, all through
        /// the same item index. Slots past the current item count keep values from earlier reads,
        /// because only indexes below the count are overwritten. An item index of 256 or more would
        /// throw.
        /// </summary>
        private string[] units = new string[256];
        private int[] scales = new int[256];


        /// <summary>
        /// Rebuilds the grid with one row per capture item. Each entry is "classID,OBIS,attribute".
        /// The class ID is padded to 4 characters and the attribute to 2 to match the ProfileItems
        /// keys.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Clearing the columns also removes every row, so rows are added again from index 0
            // and row i lines up with item i.
            dataGridView1.Columns.Clear();

            int count = arrary.Length;

            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));

            // An empty first entry leaves only the two header columns and no rows.
            if (arrary[0] == "") return;

            for (int i = 0; i < count; i++)
            {
                string itemName = "";

                // An entry with fewer than three comma-separated parts throws here. The exception
                // reaches the read handler's outer catch and is logged as a failure.
                string[] arraryOBIS = arrary[i].Split(',');

                string classID = arraryOBIS[0];
                string OBIS = formatData.StringToOBIS(arraryOBIS[1]);
                string attr = arraryOBIS[2].PadLeft(2, '0');

                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";

                // Single quotes are doubled because the values are spliced into the SQL text.
                sql = string.Format(sql, classID.PadLeft(4, '0').Replace("'", "''"), (OBIS ?? "").Replace("'", "''"), attr.Replace("'", "''"));

                // Each item is looked up on its own, so n items cost n queries.
                DataTable dt = database.GetTable(sql);

                if (dt.Rows.Count != 0)
                {
                    string unitID = dt.Rows[0]["Unit"].ToString();

                    string itemN = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());

                    // A unit stored as the literal text "null" or as empty adds no unit suffix.
                    if (unitID == "null" || unitID == "") itemName = itemN; else itemName = itemN + "(" + unitID + ")";

                    // units and scales are indexed by item position and hold 256 slots.
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // A Scaler that is not numeric throws and ends the whole read through the
                    // outer catch.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());

                }
                else
                {
                    // An item missing from ProfileItems is labelled with its OBIS text.
                    itemName = OBIS;
                    units[i] = "";
                    scales[i] = 0;
                }


                // Adds one row. Because the grid was emptied above, that new row is always at
                // index i.
                dataGridView1.Rows.Add(1);
                dataGridView1.Rows[i].Cells[0].Value = i + 1;
                dataGridView1.Rows[i].Cells[1].Value = itemName;
            }
        }

        /// <summary>
        /// Fills a "Current" column from a separate register read. Row 0 is set to "N/A", and value
        /// j goes to row j + 1 with scale and unit slot j + 1. So the reply is taken to cover every
        /// item except the first.
        /// </summary>
        private void ShowData(string data)
        {
            string itemData = string.Empty;

            // This local shadows the field of the same name. Both are only used for parsing here.
            FormatData formatData = new FormatData();

            // An empty reply adds no column and leaves the grid as CreatLoadCurveGrid built it.
            if (data == "") return;

            dataGridView1.Columns.Add("Data0", "Current");

            // Needs at least one row. If the grid has none, this throws, and the caller's inner
            // try drops the exception.
            dataGridView1.Rows[0].Cells["Data0"].Value = "N/A";

            itemData = formatData.GetDetailData_DLMS(data);

            string[] LPDatas = itemData.Split(',');


            for (int j = 0; j < LPDatas.Length; j++)
            {
                // If the reply has as many values as there are rows, or more, Rows[j + 1] runs
                // past the end and throws. The caller then discards the whole current column fill.
                if (LPDatas[j].Length != 24) dataGridView1.Rows[j + 1].Cells["Data0"].Value = GetProfileData(LPDatas[j], scales[j + 1], units[j + 1]);
                else dataGridView1.Rows[j + 1].Cells["Data0"].Value = formatData.FormatDateTime(LPDatas[j], true, false);
            }
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini =new IniFiles.IniFiles();
            // Settings come from sys.cfg in the application folder. Each key missing from it falls
            // back to the default shown.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM","COM", "COM1");
            // These conversions run before the try block, so a non-numeric setting throws out of
            // the click handler without being logged or closing a port.
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));   //程序休眠时间(毫秒)
            int wait = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterId = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(com, baud);
            // The primary and meter addresses are padded to two characters. For example, "1"
            // becomes "01".
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterId);
            protocol.Password = pwd;
            protocol.EK = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = wait;

            string lineCode = "";

            // Cleared before anything is read, so a failed handshake or read leaves an empty grid
            // rather than the old results.
            dataGridView1.Columns.Clear();

            try
            {
                btnReadMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;

                this.Cursor = Cursors.WaitCursor;

                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // ShakingHand fills lineCode, which is then used as the language key for the error
                // dialog text.
                if (!protocol.ShakingHand(ref lineCode))
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");

                    dlg.ErrorDlg(lang.GetLanguage(lineCode));
                    // This return still passes through the finally block, which resets the meter,
                    // closes the port and re-enables the button.
                    return;
                }

                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string data = string.Empty;

                string des = string.Empty;

                string classID = string.Empty;
                string OBIS = string.Empty;

                // The selected kind picks the Command_DLMS_Event row that supplies class ID and
                // OBIS. rdbDaily has no Tag, so it gets no current-value column from the Tag
                // branch below.
                if (rbEnergy.Checked) data = "J1";
                else if (rbDemand_ZX.Checked) data = "J2";
                else if (rbDemand_FX.Checked) data = "J3";
                else if (rbTotalDemand.Checked) data = "J8";
                else if (rbApparentDemand.Checked) data = "J6";
                else if (rdbDaily.Checked) data = "A2";

                // If the chosen EventID has no row, Rows[0] throws, and the outer catch logs it as
                // a failure.
                DataTable dtTemp = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", data));

                classID = dtTemp.Rows[0]["ClassID"].ToString();

                OBIS = dtTemp.Rows[0]["Obis"].ToString();

                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Items") + "......");

                // Converts dotted decimal OBIS to hex, one byte per part. For example,
                // "1.0.1.8.0.254" becomes "0100010800FE". A part above 255 throws, and the outer
                // catch handles it.
                string[] subOBIS = OBIS.Split('.');

                OBIS = "";

                for (int j = 0; j < subOBIS.Length; j++)
                {
                    OBIS += Convert.ToByte(subOBIS[j]).ToString("X2");
                }

                // Reads attribute 3 of the profile object. Its reply is split on '&' into the item
                // definitions that build the grid rows.
                des = classID + OBIS + "0300";

                protocol.MeterCmd = des;

                // Lets the log text paint before the blocking meter read.
                Application.DoEvents();

                // Read blocks until the meter answers or the protocol's wait time runs out. An
                // empty or null reply is treated as a failed read.
                data = protocol.Read();

                if (data == "" || data == null)
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }

                data = formatData.GetDetailData_DLMS(data);

                string[] items = data.Split('&');

                // Has to come before ShowData and DisplayLoadProfile, because it creates the rows
                // and fills the units and scales those methods index into.
                CreatLoadCurveGrid(items);  //动态添加数据列

                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                // The current-value read runs only when Login.bVerifyByKey is false. Any exception
                // in it is swallowed, so the buffer read still follows. A failed read here,
                // though, returns from the whole handler.
                if (!Login.bVerifyByKey)
                {
                    try
                    {
                        des = string.Empty;
                        if (rbEnergy.Checked)
                            des = this.rbEnergy.Tag.ToString();
                        else if (rbDemand_ZX.Checked)
                            des = this.rbDemand_ZX.Tag.ToString();
                        else if (rbDemand_FX.Checked)
                            des = this.rbDemand_FX.Tag.ToString();
                        else if (rbTotalDemand.Checked)
                            des = this.rbTotalDemand.Tag.ToString();
                        else if (rbApparentDemand.Checked)
                            des = this.rbApparentDemand.Tag.ToString();
                        if (des.Length > 0)
                        {
                            Application.DoEvents();
                            // This command is laid out like the others: the class ID "0001", the
                            // OBIS in hex, then "0200". Here the OBIS comes from the radio
                            // button's Tag, not from the database.
                            protocol.MeterCmd = "0001" + formatData.OBISToString(des) + "0200";
                            data = protocol.Read();
                            if (data == "" || data == null)
                            {
                                ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                                // Only the read failure returns. A parsing exception inside
                                // ShowData is caught by the inner catch, and the buffer read
                                // continues.
                                return;
                            }
                            ShowData(data);
                        }
                    }
                    catch (Exception)
                    { }
                }

                // Without a time range, the buffer is read as a whole, with no selector added.
                if (rbAllData.Checked) des = classID + OBIS + "0200";   //详细数据读取命令
                else
                {
                    // Year is four hex digits; month, day and day of week are two.
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0, so "00" becomes "07", making Monday 1 through
                    // Sunday 7.
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                    // For example, Tuesday 5 March 2024 14:30 gives "07E8" "03" "05" "02" "0E"
                    // "1E" plus ten zeros, 24 characters in all.
                    string TimeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week
                    + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    // The "To" time is encoded the same way as the "From" time. Nothing checks
                    // that it comes later.
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string TimeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week
                     + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";


                    string selectString = "010204020412000809060000010000FF0F02120000090C" + TimeFrom+ "090C"+TimeTo+ "0100";
                    // Unlike the whole-buffer command, which ends with "0200", this one ends with
                    // "0201" and appends the range selector built from both time strings.
                    des = classID + OBIS + "0201" + selectString;
                }

                //读取detail data数据
                protocol.MeterCmd = des;

                Application.DoEvents();

                // The entry read can be long, and the UI thread is blocked until it returns.
                data = protocol.Read();

                if (data == "" || data == null)
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }

                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // A reply of exactly "0100" is treated as no records. One "Previous1" column of
                // "N/A" is shown instead of parsing.
                if (data == "0100")
                {

                    dataGridView1.Columns.Add("Data1", lang.GetLanguage("Previous1"));

                    // Every item row gets "N/A" in the single column added just above.
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        dataGridView1.Rows[i].Cells[dataGridView1.Columns.Count - 1].Value = "N/A";
                    }
                }
                else
                {
                    // Replies other than "0100" are parsed as a counted list of entries. Malformed
                    // hex there throws into the outer catch, and any columns already added stay in
                    // the grid.
                    DisplayLoadProfile(data);
                }
            }
            catch (Exception ex)
            {
                ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")\r");
            }
            finally
            {
                // Runs on every exit, including the early returns after a failed handshake or
                // read, so the meter is reset and the port closed each time.
                protocol.ResetMeter();
                // The meter is reset before the port is closed, so the reset can still go out over
                // the open link.
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                // The button is always re-enabled here, even if the handshake or a read failed.
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Parses a buffer reply as hex text. The first byte is skipped and the second is the entry
        /// count. A count above 128 is long form: the low part gives how many following bytes hold
        /// the real count. For example, with 0x82 as that byte, byteNum is 2, and the next four hex
        /// characters (e.g. "000C") give 12 entries.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int i = 0;

            // Characters 2 and 3 of the reply hold the count byte in hex. For example, "0103..."
            // gives 3 entries.
            int num = System.Convert.ToInt16(data.Substring(2, 2), 16);

            // With zero entries, no value columns are added, and the grid shows only the item
            // names.
            if (num == 0) return;

            int byteNum = 0;

            if (num > 128)
            {
                byteNum = num - 128;
                // The long-form count is parsed as a 16-bit value from byteNum bytes of hex text.
                num = System.Convert.ToInt16(data.Substring(4, byteNum * 2), 16);
            }

            // Everything after the count bytes is entry data. With byteNum 0, that is the text
            // from character 4 onward.
            string dataProfile = data.Substring(4 + byteNum * 2, data.Length - 4 - byteNum * 2);

            string currentData = string.Empty;

            // Assumes every entry has the same length. The remaining text is split evenly by the
            // count.
            int lnOne = dataProfile.Length / num;

            for (int k = 0; k < num; k++)
            {
                // Walks entries from last to first, so "Previous1" always shows the final entry in
                // the buffer. With num 3, k = 0 takes the entry at offset 2 * lnOne.
                currentData = dataProfile.Substring((num - k - 1) * lnOne, lnOne);

                // Each entry is decoded on its own into comma-separated values, one for each
                // captured item.
                currentData = formatData.GetDetailData_DLMS(currentData);

                // Columns are named Data1, Data2 and so on. Their headers read Previous1,
                // Previous2 and so on, with Previous1 holding the last entry.
                dataGridView1.Columns.Add("Data" + (k + 1).ToString(), lang.GetLanguage("Previous") + (k + 1).ToString());

                string[] LPDatas = currentData.Split(',');

                i = 0;
                // If an entry has more values than there are grid rows, Rows[i] throws, the outer
                // catch logs it, and the columns already added stay.
                for (; i < LPDatas.Length; i++)
                {
                    // Row i, scales[i] and units[i] all refer to capture item i as laid out by
                    // CreatLoadCurveGrid. Entries exactly 24 characters long are shown as
                    // date-times rather than scaled numbers.
                    if (LPDatas[i].Length != 24) dataGridView1.Rows[i].Cells[dataGridView1.Columns.Count - 1].Value = GetProfileData(LPDatas[i], scales[i], units[i]);
                    else dataGridView1.Rows[i].Cells[dataGridView1.Columns.Count - 1].Value = formatData.FormatDateTime(LPDatas[i], true, false);
                }

                // Moves the current cell to the newest column, and DoEvents repaints it, so
                // columns appear one by one while a long buffer is processed.
                dataGridView1.CurrentCell = this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[dataGridView1.Columns.Count-1];
                Application.DoEvents();
            }
        }

        /// <summary>
        /// The unit argument plays no part in the returned text. Units appear only in the item-name
        /// column.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string itemData = data;
            // Applies the scaler as a power of ten. For example, "12345" with scaler -2 gives
            // 123.45. With scaler 0 the text is returned unchanged, even if it is not numeric.
            if (scaler != 0) itemData = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();

            return itemData;
        }

        private void BillingData_Load(object sender, EventArgs e)
        {
            // Replaces the designer's fixed texts with the current language before the control is
            // shown.
            GetLocalLanguage();
        }
        private void GetLocalLanguage()
        {
            // Each control text is looked up by key. The same "BillingData" key serves both the
            // control title and the kind group box.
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
            // The time-range radio buttons and the date pickers get only label texts. Their
            // checked state and values come from the designer.
            rdbDaily.Text =  lang.GetLanguage("DailyBilling");
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // There is no catch, so an export error propagates to the caller. The finally block
            // still restores the cursor.
            try
            {
                Cursor = Cursors.WaitCursor;
                // Exports whatever the grid holds at that moment, including "N/A" cells and the
                // item-name column.
                PRIRALIO.ExportFileTool.SaveToExcel(dataGridView1);

            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer's components container only on an explicit dispose. The base call
            // then disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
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
            this.rdbDaily = new System.Windows.Forms.RadioButton();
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
            // 
            // gbKind
            // 
            this.gbKind.Controls.Add(this.rdbDaily);
            this.gbKind.Controls.Add(this.rbApparentDemand);
            this.gbKind.Controls.Add(this.rbTotalDemand);
            this.gbKind.Controls.Add(this.rbDemand_FX);
            this.gbKind.Controls.Add(this.rbDemand_ZX);
            this.gbKind.Controls.Add(this.rbEnergy);
            this.gbKind.Location = new System.Drawing.Point(10, 0);
            this.gbKind.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbKind.Name = "gbKind";
            this.gbKind.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbKind.Size = new System.Drawing.Size(294, 156);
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
            this.rbTotalDemand.Visible = false;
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
            this.rbDemand_ZX.Location = new System.Drawing.Point(150, 108);
            this.rbDemand_ZX.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbDemand_ZX.Name = "rbDemand_ZX";
            this.rbDemand_ZX.Size = new System.Drawing.Size(122, 21);
            this.rbDemand_ZX.TabIndex = 1;
            this.rbDemand_ZX.Tag = "1.0.1.6.0.254";
            this.rbDemand_ZX.Text = "有功需量结算数据";
            this.rbDemand_ZX.UseVisualStyleBackColor = true;
            this.rbDemand_ZX.Visible = false;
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
            // rdbDaily
            // 
            this.rdbDaily.AutoSize = true;
            this.rdbDaily.Location = new System.Drawing.Point(13, 69);
            this.rdbDaily.Name = "rdbDaily";
            this.rdbDaily.Size = new System.Drawing.Size(124, 21);
            this.rdbDaily.TabIndex = 9;
            this.rdbDaily.TabStop = true;
            this.rdbDaily.Text = "Daily Billing Data";
            this.rdbDaily.UseVisualStyleBackColor = true;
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
