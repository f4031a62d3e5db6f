/*
 * Reads a billing profile from a meter over a serial DLMS link and shows it in a grid, with one
 * row per captured item and one column per value set. btnReadMeter_Click takes port, address and
 * password settings from sys.cfg, shakes hands, and looks up the chosen profile's class id and
 * OBIS in Command_DLMS_Event. It then reads the capture objects, and CreatLoadCurveGrid turns them
 * into rows while filling the shared units and scales arrays by row index. ShowData adds a Current
 * column and DisplayLoadProfile adds Previous columns, and both scale values through
 * GetProfileData using those arrays. Texts are set from Language on load, and btnExport_Click
 * passes the grid to ExportFileTool.SaveToExcel.
 */
using Database;
using IniFiles;
using Protocol;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PRIRALIO.QuaviLin
{
    public class BillingData :UserControl
    {
        #region 变量

        /// <summary>
        /// Held as a Form, but every use casts it back to Main_QuaviLin for WriteLogInRichedit. The
        /// constructor stores a Main_QuaviLin, so those casts hold.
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
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        bool stop = false;
        /// <summary>
        /// Queried for ProfileItems (item names, units, scalers) and Command_DLMS_Event (class id
        /// and OBIS of each profile).
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Index i belongs to grid row i. The arrays are never cleared, only overwritten for the
        /// rows of the current capture list, so slots past that list keep values from an earlier
        /// read.
        /// </summary>
        string[] units = new string[256]; //记录负荷曲线中的数据的单位，用于显示中添加单位
        int[] scales = new int[256]; //记录负荷曲线中的数据的比例因子，用于显示中计算实际数值
        private IContainer components = null;

       
        #endregion 变量

        #region 函数

        /// <summary>
        /// canread only sets the first state of the Read button. After any read, the finally block
        /// in btnReadMeter_Click enables it again.
        /// </summary>
        public BillingData(Main_QuaviLin m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Builds one grid row per capture object ("classid,obis,attribute"). It fills units and
        /// scales at the same index for later value display. The arrays hold at most 256 rows.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            int n = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));
            // An empty first entry leaves only the Index and Items headers with no rows. The later
            // writes into rows then throw and are caught by the caller.
            if (arrary[0] == "") return;
            for (int i = 0; i < n; i++)
            {
                string item = "";
                // Each entry needs at least three comma-separated fields (class id, OBIS,
                // attribute). A shorter entry throws IndexOutOfRangeException, which leaves the
                // rows built so far and reaches the caller's catch.
                string[] vals = arrary[i].Split(new char[] { ',' });

                string classid = vals[0];
                // A null result is matched as an empty string in the query. If no row is found, it
                // becomes the item text.
                string obis = formatData.StringToOBIS(vals[1]);
                // Padding makes the query compare padded text: attribute "2" becomes "02" and
                // class id "7" becomes "0007".
                string attrid = vals[2].PadLeft(2, '0');
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes are doubled because the values go straight into the SQL text.
                sql = string.Format(sql, classid.PadLeft(4, '0').Replace("'", "''"), (obis ?? "").Replace("'", "''"), attrid.Replace("'", "''"));
                System.Data.DataTable t = database.GetTable(sql);
                if (t.Rows.Count != 0)
                {
                    string unit = t.Rows[0]["Unit"].ToString();
                    string itm = lang.GetLanguage("proFileItem" + t.Rows[0]["Item"].ToString());
                    // A unit stored as "null" or empty shows the bare item name.
                    if (unit == "null" || unit == "") item = itm;
                    else item = itm + "(" + unit + ")";
                    units[i] = t.Rows[0]["Unit"].ToString();
                    // The Scaler column is parsed as a 16-bit integer. An empty or non-numeric
                    // value throws here, after units[i] is already set but before the row is
                    // added.
                    scales[i] = System.Convert.ToInt16(t.Rows[0]["Scaler"].ToString());
                }
                else { item = obis; units[i] = ""; scales[i] = 0; }
                // The row is added just before its cells are written, which keeps grid row i
                // aligned with units[i] and scales[i].
                dataGridView1.Rows.Add(1);
                dataGridView1.Rows[i].Cells[0].Value = i + 1;
                dataGridView1.Rows[i].Cells[1].Value = item;
            }
        }

        /// <summary>
        /// Adds a single Current column to the rows built by CreatLoadCurveGrid. An empty reply
        /// returns before the column is added, so no column appears.
        /// </summary>
        private void ShowData(string data)
        {
            string detail = string.Empty;
            FormatData bb = new FormatData();
            if (data == "") return;
            dataGridView1.Columns.Add("Data0", "Current");
            // Row 0 is set to N/A whatever the reply holds.
            dataGridView1.Rows[0].Cells["Data0"].Value = "N/A";
            // If the decoded list has more values than there are rows after row 0, Rows[i + 1]
            // throws. The caller's inner catch swallows it, and cells already written stay.
            detail = bb.GetDetailData_DLMS(data);
            string[] vals = detail.Split(new char[] { ',' });
            for (int i = 0; i < vals.Length; i++)
            {
                // Row 0 holds "N/A", so the values are shifted down one row and use scale and unit
                // index i + 1. DisplayLoadProfile, by contrast, starts at row 0.
                if (vals[i].Length != 24)
                    dataGridView1.Rows[i + 1].Cells["Data0"].Value = GetProfileData(vals[i], scales[i + 1], units[i + 1]);
                else
                    dataGridView1.Rows[i + 1].Cells["Data0"].Value = bb.FormatDateTime(vals[i], true, false);
            }
        }

        /// <summary>
        /// Order matters: handshake, then capture objects (attribute 3) to build the rows, then
        /// optionally current values, then the buffer (attribute 2). ShowData and
        /// DisplayLoadProfile only write into rows that already exist.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // sys.cfg is read from the program folder, and each missing key falls back to the
            // default shown.
            ini.IniFileName = Application.StartupPath + "\\" + "sys.cfg";
            string prot = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a non-numeric value in sys.cfg throws
            // out of the click handler without being logged. The port is also not yet opened at
            // that point.
            int bateRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(prot, bateRate);
            // Both addresses are padded to two characters ("1" becomes "01"), and the meter number
            // is passed as stored.
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waitingTime;
            string result = "";
            // The grid is emptied before the read starts, so any failure below leaves either no
            // columns or only what was built before the failure.
            dataGridView1.Columns.Clear();
            try
            {                
                this.Cursor = Cursors.WaitCursor;
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                //握手
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, result holds a key that is translated for the error dialog. The
                // return still passes through finally, which resets the meter and closes the port.
                if (!protocol.ShakingHand(ref result))
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                else
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #region 读负荷曲线
                string data = string.Empty;
                string class_id = string.Empty;
                string obis = string.Empty;
                string select = string.Empty;
                // rbEnergy starts checked, so one of these J codes is normally chosen. The code
                // picks the profile's row in Command_DLMS_Event.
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
                System.Data.DataTable t = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", data));
                // If the table has no row for the code, Rows[0] throws and the outer catch logs
                // the message.
                class_id = t.Rows[0]["ClassID"].ToString();
                obis = t.Rows[0]["Obis"].ToString();
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Items") + "......");
                //对OBIS进行转换
                string[] aaa = obis.Split(new char[] { '.' });
                obis = "";
                // Each dotted part becomes two hex digits, e.g. "1.0.99.1.0.255" → "01006301" +
                // "00FF". A part above 255 throws, and the outer catch logs it.
                for (int i = 0; i < aaa.Length; i++)
                    obis += Convert.ToByte(aaa[i]).ToString("X2");

                // Attribute 3 is appended in "0300".
                select = class_id + obis + "0300";//属性03 Capture_Objects
                protocol.MeterCmd = select;
                // DoEvents lets the log line paint before the blocking read.
                Application.DoEvents();
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    return;
                }
                // The decoded capture list is expected as '&'-separated entries, each
                // "classid,obis,attribute", which is the form CreatLoadCurveGrid splits.
                data = formatData.GetDetailData_DLMS(data);

                string[] vals = data.Split(new char[] { '&' });
                CreatLoadCurveGrid(vals);
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // Current values are read only without key verification. Errors here are swallowed
                // so the buffer read still runs, but the return on an empty reply ends the whole
                // read.
                if (!Login.bVerifyByKey)
                {
                    try
                    {
                        if (rbEnergy.Checked)
                            select = rbEnergy.Tag.ToString();
                        else if (rbDemand_ZX.Checked)
                            select = rbDemand_ZX.Tag.ToString();
                        else if (rbDemand_FX.Checked)
                            select = rbDemand_FX.Tag.ToString();
                        else if (rbTotalDemand.Checked)
                            select = rbTotalDemand.Tag.ToString();
                        else if (rbApparentDemand.Checked)
                            select = rbApparentDemand.Tag.ToString();
                        if (select.Length > 0)
                        {
                            Application.DoEvents();
                            // Class ID 0001, the OBIS code from the selected option's Tag,
                            // attribute 2.
                            protocol.MeterCmd = "0001" + formatData.OBISToString(select) + "0200";//请求数据块读取
                            data = protocol.Read();
                            if (data == "" || data == null)
                            {
                                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                                return;
                            }
                            // ShowData writes into the rows CreatLoadCurveGrid just built, so it
                            // must follow the grid step.
                            ShowData(data);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                #endregion 读负荷曲线

                #region 读负荷曲线 数据

                // All data reads attribute 2 with no parameters. A time range uses selective
                // access ("0201" + parameters).
                if (rbAllData.Checked)
                    select = class_id + obis + "0200";//属性02 
                else
                {
                    // The two pickers are not compared, so a From time later than the To time is
                    // sent as it stands.
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday = 0. "00" becomes "07", so the week runs Monday = 01
                    // to Sunday = 07. Only Sunday can produce "00".
                    string week = Convert.ToByte(dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year is 4 hex digits and month, day, hour and minute are 2 each (hour 14 →
                    // 0E, minute 30 → 1E). The trailing zeros fill the rest of the 24-character
                    // date-time.
                    string begin1 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = Convert.ToByte(dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // The end time is encoded the same way as begin1, with Sunday again mapped to
                    // "07".
                    string end = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // Both timestamps are spliced into this fixed parameter block. Each must stay
                    // exactly 24 characters or the request is malformed.
                    string para = "010204020412000809060000010000FF0F02120000090C" + begin1 + "090C" + end + "0100";
                    // "0201" asks for attribute 2 with selective access, followed by the range
                    // parameters.
                    select = class_id + obis + "0201" + para;//请求数据块读取   
                }
                protocol.MeterCmd = select;
                Application.DoEvents();
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    return;
                }
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // A "0100" reply carries no entries. One Previous1 column filled with N/A is
                // shown, and DisplayLoadProfile is skipped.
                if (data == "0100")
                {
                    // The placeholder column is added after any Current column and filled on every
                    // existing row.
                    dataGridView1.Columns.Add("Data1", lang.GetLanguage("Previous1"));
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        dataGridView1.Rows[i].Cells[dataGridView1.Columns.Count - 1].Value = "N/A";
                    }
                    return;

                }
                #endregion 读负荷曲线 数据

                // The raw reply is passed on, not a decoded one, because DisplayLoadProfile reads
                // the length header itself and decodes each entry separately.
                DisplayLoadProfile(data);

            }
            catch (Exception ee)
            {
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ee.Message + ")" + "\r");
            }
            finally
            {
                // Runs on every exit, including the early returns, so the meter is reset and the
                // port closed each time.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

        }

        /// <summary>
        /// Splits the buffer reply into n equal-width entries. It decodes each entry with
        /// GetDetailData_DLMS and adds one column per entry, named Data1 to DataN with headers
        /// Previous1 to PreviousN. The rows must already exist from CreatLoadCurveGrid. An entry
        /// with more values than rows throws to the caller's catch, which leaves the columns added
        /// so far.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int num = 0;
            // The first two characters are skipped and the next byte is the entry count. A count
            // of 0 leaves the grid with only the item names and any Current column.
            int n = Convert.ToInt16(data.Substring(2, 2), 16);
            if (n == 0)
                return;
            int facter = 0;
            // Counts above 128 use long form: the low 7 bits give how many following bytes hold
            // the real count. For example "0182000C…" gives 0x82, so facter = 2 and the count is
            // 0x000C = 12.
            if (n > 128)
            {
                facter = n - 128;
                n = Convert.ToInt16(data.Substring(4, facter * 2), 16);
            }    
            // The blocks start after the two header bytes plus any long-form length bytes. For
            // "0182000C…", facter = 2, so they start at character 8.
            string data_blocks = data.Substring(4 + facter * 2, data.Length - 4 - facter * 2);
            string vals = string.Empty;
            // Every entry is assumed to have the same width. Integer division drops any remainder
            // characters at the end.
            int g = data_blocks.Length / n;
            for (int counter = 0; counter < n; counter++)
            {
                // Entries are taken from last to first, so for 12 entries column Previous1 shows
                // entry 11 and Previous12 shows entry 0.
                vals = data_blocks.Substring(((n - counter - 1) * g), g);
                vals = formatData.GetDetailData_DLMS(vals);
                dataGridView1.Columns.Add("Data" + (counter + 1).ToString(), lang.GetLanguage("Previous") + (counter + 1).ToString());
                string[] aa = vals.Split(new char[] { ',' });
                num = 0;
                for (; num < aa.Length; num++)
                {
                    // A 24-character value is a 12-byte date-time and is formatted, not scaled.
                    // Row num pairs with scales[num] and units[num] from the capture-object list.
                    if (aa[num].Length != 24)
                        dataGridView1.Rows[num].Cells[dataGridView1.Columns.Count - 1].Value = GetProfileData(aa[num], scales[num], units[num]);
                    else
                        dataGridView1.Rows[num].Cells[dataGridView1.Columns.Count - 1].Value = formatData.FormatDateTime(aa[num], true, false);
                }
                // Moving the current cell to the newest column scrolls it into view. DoEvents
                // repaints the grid after each column.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[dataGridView1.Columns.Count - 1];
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Scales one decoded value and returns it as text. The unit argument is accepted but not
        /// added to the result. The scaled result is a double formatted with the current culture,
        /// so its decimal separator follows the system settings.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string str = data;
            // The value is raw × 10^scaler. For example "12345" with scaler -2 gives 123.45. A
            // scaler of 0 returns the text unchanged, so a non-numeric value only throws when
            // scaling applies.
            if (scaler != 0)
                str = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            return str;
        }

        #endregion 函数

        /// <summary>
        /// Texts are applied on Load, after InitializeComponent has set the designer texts.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Replaces every designer text with the language-file text for its key. gbKind and the
        /// control's own Text both use the BillingData key.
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
            btnExport.Text = lang.GetLanguage("Export");//导出
        }

        /// <summary>
        /// The cursor is restored in finally even if SaveToExcel throws. That exception is not
        /// caught here, so it leaves the handler.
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the Read, Export and Load handlers. rbEnergy and rbAllData
        /// start checked. Each profile option's Tag holds the dotted OBIS used for the Current
        /// read. rbDemand_FX and rbApparentDemand are hidden but stay in the selection chains. Both
        /// pickers use the dd/MM/yyyy HH:mm format.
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
            this.gbTimeRange.Location = new Point(10, 168);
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
            this.gbKind.Controls.Add(this.rbApparentDemand);
            this.gbKind.Controls.Add(this.rbTotalDemand);
            this.gbKind.Controls.Add(this.rbDemand_FX);
            this.gbKind.Controls.Add(this.rbDemand_ZX);
            this.gbKind.Controls.Add(this.rbEnergy);
            this.gbKind.Location = new Point(10, 0);
            this.gbKind.Margin = new Padding(3, 4, 3, 4);
            this.gbKind.Name = "gbKind";
            this.gbKind.Padding = new Padding(3, 4, 3, 4);
            this.gbKind.Size = new Size(294, 152);
            this.gbKind.TabIndex = 113;
            this.gbKind.TabStop = false;
            this.gbKind.Text = "groupBox1";
            // 
            // rbApparentDemand
            // 
            this.rbApparentDemand.AutoSize = true;
            this.rbApparentDemand.Location = new Point(13, 139);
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
            this.rbTotalDemand.Location = new Point(13, 108);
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
            this.rbDemand_FX.Location = new Point(150, 139);
            this.rbDemand_FX.Margin = new Padding(3, 4, 3, 4);
            this.rbDemand_FX.Name = "rbDemand_FX";
            this.rbDemand_FX.Size = new Size(122, 21);
            this.rbDemand_FX.TabIndex = 2;
            this.rbDemand_FX.Tag = "1.0.3.6.0.254";
            this.rbDemand_FX.Text = "无功需量结算数据";
            this.rbDemand_FX.UseVisualStyleBackColor = true;
            this.rbDemand_FX.Visible = false;
            // 
            // rbDemand_ZX
            // 
            this.rbDemand_ZX.AutoSize = true;
            this.rbDemand_ZX.Location = new Point(13, 68);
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
            this.dataGridView1.Dock = DockStyle.Top;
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
