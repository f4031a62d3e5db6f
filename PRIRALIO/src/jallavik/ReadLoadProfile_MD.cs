/*
 * Reads a DLMS load profile from a meter over a serial port, shows it in a grid and can export it.
 * A Read click loads port and address settings from sys.cfg, performs a handshake, looks up the
 * class id and OBIS for event A1 in the database, and asks the meter for the column layout.
 * CreatLoadCurveGrid turns that layout into grid columns and fills the shared units and scales
 * arrays. The handler then requests either the whole buffer or a date range and pulls reply blocks
 * in a loop until the meter reports no more data or Stop is clicked. DisplayLoadProfile_New turns
 * each block into rows, reading those arrays by column position, so the layout must be read before
 * any block is shown.
 */
using System;
using System.Windows.Forms;
using IniFiles;
using NetComm;
using Database;
using System.Data.OleDb;
using System.Data;
using System.Drawing;
using PRIRALIO.jallavik;
namespace PRIRALIO.jallavik
{
    /// <summary>
    /// The designer-built controls live in this class, and InitializeComponent below creates them
    /// and wires the Read, Export, Stop and Load handlers.
    /// </summary>
    public class ReadLoadProfile_MD : UserControl
    {
        /// <summary>
        /// The constructor accepts only a Main_jallavik, so the casts back to that type when
        /// writing log lines always hold.
        /// </summary>
        Form main;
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
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Stop sets this flag and the block loop in the read handler polls it. Both run on the UI
        /// thread, so the loop sees the change only after an Application.DoEvents call.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Serves the ProfileItems lookups that name and scale columns and the Command_DLMS_Event
        /// lookup that supplies the class id and OBIS.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// CreatLoadCurveGrid fills both arrays. The display methods read them at grid column index
        /// minus one, because column 0 holds the row number.
        /// </summary>
        string[] units = new string[50];
        int[] scales = new int[50];
        /// <summary>
        /// InitializeComponent never assigns this field, so Dispose skips it and only the base
        /// disposal runs.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ReadLoadProfile_MD(Main_jallavik m, bool canread)
        {
            InitializeComponent();
            main = m;
            // When canread is false, reading stays disabled, but export and stop still work.
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Each entry is "classid,obis,attribute", and entry i becomes grid column i+1 with
        /// units[i] and scales[i].
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Clearing first lets every read rebuild the layout from scratch. The read handler has
            // already cleared the columns before the handshake.
            dataGridView1.Columns.Clear();
            int length = arrary.Length;

            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            // Splitting an empty reply yields one empty entry, which leaves only the Index column.
            if (arrary[0] == "")
                return;

            // Each entry must split into at least three comma fields, or the index access throws
            // and the read handler's catch logs it. More than 50 entries would go past the ends of
            // units and scales.
            for (int i = 0; i < length; i++)
            {
                string str = "";
                string[] attrTmp = arrary[i].Split(',');
                string classid = attrTmp[0];
                // The converted OBIS serves as the lookup key and also as the column header when
                // no ProfileItems row matches.
                string obis = formatData.StringToOBIS(attrTmp[1]);
                string att = attrTmp[2].PadLeft(2, '0');

                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes are doubled so the values stay SQL literals, with the class id padded to
                // 4 digits and the attribute to 2.
                sql = string.Format(sql, classid.PadLeft(4, '0').Replace("'", "''"), (obis ?? "").Replace("'", "''"), att.Replace("'", "''"));
                DataTable t = database.GetTable(sql);
                if (t.Rows.Count != 0)
                {
                    string u =t.Rows[0]["Unit"].ToString();
                    // The single-item key is tried first. The general proFileItem key at the next
                    // step is the fallback.
                    string item = lang.GetLanguage("proFileItem_Single" + t.Rows[0]["Item"].ToString());
                    // A lookup that returns empty or the key unchanged counts as missing and falls
                    // back to the general key.
                    if (string.IsNullOrEmpty(item)||item.Equals("proFileItem_Single" + t.Rows[0]["Item"].ToString()))
                        item = lang.GetLanguage("proFileItem" + t.Rows[0]["Item"].ToString());
                    if (u == "null" || u == "")
                        str = item;
                    else
                        str = item + "(" + u + ")";
                    // An unmatched column gets an empty unit and a scale of 0. Both arrays hold
                    // 50 entries.
                    units[i] = t.Rows[0]["Unit"].ToString();
                    // Scaler may be negative. For example, -3 later turns 1234 into 1.234. Text
                    // that isn't a number makes Convert.ToInt16 throw.
                    scales[i] = Convert.ToInt16(t.Rows[0]["Scaler"].ToString());

                }
                else
                {
                    str = obis;
                    units[i] = "";
                    scales[i] = 0;
                }

                // Columns are named Columns1, Columns2 and so on, and the Frozen lookup below
                // depends on that naming.
                dataGridView1.Columns.Add("Columns"+(i+1).ToString(), str);
            }
            // Freezing Columns1 also freezes Index to its left, so both stay visible while
            // scrolling sideways.
            if (length > 0)
                dataGridView1.Columns["Columns1"].Frozen = true;
        }

        /// <summary>
        /// Shows one complete reply in a single pass and replaces any existing rows, whereas
        /// DisplayLoadProfile_New appends rows block by block.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int j = 0;

            // The second byte is the record count, and above 128 it says how many count bytes
            // follow. For example, "0182012C..." gives se = 2 and len = 0x012C = 300.
            int len = Convert.ToInt16(data.Substring(2, 2), 16);
            // This returns before Rows.Clear, so a reply with no records leaves the earlier rows
            // on screen.
            if (len == 0)
                return;

            int se = 0;
            if (len > 128)
            {
                se = len - 128;
                // With se = 1, the one byte after 0x81 holds the real count. For example, "01812C"
                // gives 0x2C = 44 records.
                len = Convert.ToInt16(data.Substring(4, se * 2), 16);          
            }

            dataGridView1.Rows.Clear();

            // Everything after the tag, the length byte and any extra count bytes is record data.
            string str =data.Substring(4 + se * 2, data.Length - 4 - se * 2);
            string detail = string.Empty;
            // Every record is taken to be the same number of hex digits, so 600 digits over 300
            // records gives 6 each.
            int l = str.Length /len;

            for (int t = 0; t < len; t++)
            {
                detail = str.Substring(t * l, l);
                detail = formatData.GetDetailData_DLMS(detail);
                // Each record adds an empty row and fills it cell by cell through the last row,
                // which is the row just added.
                dataGridView1.Rows.Add();

                string[] value = detail.Split(',');
                for (j = 0; j < value.Length + 1;j++)
                {
                    if (j == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (t + 1).ToString();
                    else
                    {
                        if (value[j-1].Length != 24)
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = GetProfileData(value[j - 1], scales[j - 1], units[j - 1]);
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = formatData.FormatDateTime(value[j - 1], true, false);     
                        }
                    }
                }
                // Rows were cleared before the loop, so row t is the row just filled, and moving
                // CurrentCell to it scrolls the grid along.
                dataGridView1.CurrentCell = dataGridView1.Rows[t].Cells[0];
                // This lets the grid repaint and queued clicks run between records.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Runs one full read: handshake, column layout, then data blocks. Every exit passes
        /// through finally, which resets the meter, closes the port and re-enables the button.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            ifile.IniFileName = Application.StartupPath + "\\sys.cfg";

            // Missing keys fall back to the defaults shown. A non-numeric value makes
            // Convert.ToInt32 throw here, outside the try, so the handler's catch doesn't log it.
            string com = ifile.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(ifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ifile.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts "True" or "False" in any case, and any other text throws.
            protocol.RS485 = Convert.ToBoolean(ifile.ReadStrValue("COM", "RS485", "False"));

            string meterno = ifile.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ifile.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ifile.ReadStrValue("Config", "MeterAddr", "");
            string pass = ifile.ReadStrValue("Config", "Password", "");
            
            protocol.SetCom(com, baudrate);
            // Both addresses are padded to two characters, so a stored "5" is sent as "05" and the
            // default "17" stays unchanged.
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            protocol.Password = pass;
            protocol.HLSkey = null;
           
            protocol.SleeppingTime = sleepingtime;
            protocol.WaittingTime = waittingtime;

            string error = "";

            // Clearing the columns also removes every row, so the grid is empty while the new read
            // runs.
            dataGridView1.Columns.Clear();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabling Read matters because the DoEvents calls below process queued clicks,
                // and a second click would otherwise start another read on the same port.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_jallavik)(main)).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the protocol fills error, and it is used as a language key for the
                // dialog text.
                if (!protocol.ShakingHand(ref error))
                {
                    ((Main_jallavik)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(error));
                    return;
                }
                ((Main_jallavik)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmd = string.Empty;
                string meterCommand = string.Empty;
                string classid = string.Empty;

                //配置读取通道1
                cmd = "A1";
                // If no row has EventID A1, Rows[0] throws and the catch below logs it as a parse
                // error.
                DataTable dt = database.GetTable(string.Format("Select * From Command_DLMS_Event where EventID='{0}'", cmd));
                classid = dt.Rows[0]["ClassID"].ToString();
                string obis = dt.Rows[0]["Obis"].ToString();

                ((Main_jallavik)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");

                // The stored OBIS is dotted decimal, and each part becomes one hex byte, so
                // "1.0.99.1.0.255" becomes "0100630100FF".
                string[] words = obis.Split('.');
                obis = "";
                for (int i = 0; i < words.Length; i++)
                    obis += Convert.ToByte(words[i]).ToString("X2");

                // Attribute 03 with access flag 00 asks for the column layout without selective
                // access.
                meterCommand = classid + obis + "0300";

                protocol.MeterCmd = meterCommand;
                Application.DoEvents();
                // cmd is reused here to hold the meter's reply, and later each block reply.
                cmd = protocol.Read();
                if (cmd == "" || cmd == null)
                {
                    ((Main_jallavik)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    return;
                }

                // The parsed text is split on '&' into entries, and each entry is later split on
                // ',' into class id, OBIS and attribute.
                cmd = formatData.GetDetailData_DLMS(cmd);
                // Each '&' entry describes one column.
                string[] captureObjects = cmd.Split('&');
                CreatLoadCurveGrid(captureObjects);
                ((Main_jallavik)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_jallavik)(main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Data") + "......");

                 if (rbAllData.Checked)
                 {
                     // Attribute 02 with flag 00 reads the whole buffer, while the range branch
                     // sends flag 01 followed by its access descriptor.
                     meterCommand = classid + obis + "0200";
                 }
                 else
                 {
                     int year = dtTimeFrom.Value.Year;
                     int month = dtTimeFrom.Value.Month;
                     int day = dtTimeFrom.Value.Day;
                     // DayOfWeek gives Sunday as 0, and its two-digit "00" becomes "07", so days
                     // run from 01 for Monday to 07 for Sunday.
                     string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                     // This builds the 12-byte DLMS date-time: 4 hex digits of year, then month,
                     // day, weekday, hour and minute, with seconds, hundredths, deviation and
                     // status zeroed. December at 23:05 yields month "0C", hour "17" and minute
                     // "05".
                     string from_str = year.ToString("X4") + month.ToString("X2") + day.ToString("X2")+week
                         + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                     year = dtTimeTo.Value.Year;
                     month = dtTimeTo.Value.Month;
                     day = dtTimeTo.Value.Day;
                     week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                     string to_str = year.ToString("X4") + month.ToString("X2") + day.ToString("X2")+week 
                         + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                     // Each bound follows 090C, which marks a 12-byte octet string, so from_str
                     // and to_str must stay exactly 24 hex digits.
                     string tmp_str = "010204020412000809060000010000FF0F02120000090C" + from_str + "090C" + to_str + "0100";

                     meterCommand = classid + obis + "0201" + tmp_str;
                 }
                 protocol.MeterCmd = meterCommand;
                 Application.DoEvents();

                 // ReadLoadProfile sets bMoreData through ref. index counts blocks, so
                 // DisplayLoadProfile_New strips the array header only from block 1.
                 bool bMoreData = true;
                 bool MoreInfo = false;
                 int index = 1;
                 // The flag is cleared here so that a Stop from an earlier read does not end this
                 // one.
                 stop = false;
                 while (bMoreData)
                 {
                     // This lets a Stop click be seen, so stopping takes effect only between
                     // blocks.
                     Application.DoEvents();
                     if (stop)
                     { break; }
                     // The first request passes false and every later one passes true, and the
                     // loop ends once ReadLoadProfile leaves bMoreData false.
                     if (index == 1) MoreInfo = false;
                     else MoreInfo = true;

                     cmd = protocol.ReadLoadProfile(ref bMoreData, MoreInfo);
                     if (cmd == "" || cmd == null)
                     {
                         ((Main_jallavik)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                         return;
                     }
                     // A reply of exactly 0100 ends the read without logging Success, and finally
                     // still releases the port.
                     if (cmd == "0100")
                         return;
                     // Each block is appended to the rows already shown, and the grid is not
                     // cleared between blocks.
                     DisplayLoadProfile_New(cmd, index);
                     index++;
                 }
                 ((Main_jallavik)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");         

            }
            catch (Exception ee)
            {
                ((Main_jallavik)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("ParseDataError") + ee.Message + "\r");
            }
            finally
            {
                // This runs on every exit, including the early returns after a failed handshake or
                // an empty reply.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Turns one reply block into grid rows without clearing the grid, so rows build up over a
        /// read. Each '&amp;' record becomes a row, and each ',' field becomes a cell after the row
        /// number.
        /// </summary>
        private void DisplayLoadProfile_New(string data, int index)
        {
            string detaildata = "";
            int k = 0;
            if (index == 1)
            {
                // Only the first block starts with the array header, a tag byte and then a length
                // byte. Above 128, the low bits count the length bytes that follow, so "0182012C"
                // skips 8 hex digits and "0105" skips 4.
                int len = Convert.ToInt16(data.Substring(2, 2), 16);
                // A count of zero in the first block means the meter holds no records, so nothing
                // is added.
                if (len == 0)
                    return;

                if (len > 128)
                {
                    int se = len - 128;
                    data = data.Substring(4 + se * 2);
                }
                else
                    data = data.Substring(4);
            }


            // Only the first block has its header removed, so later blocks reach the parser
            // unchanged.
            detaildata = formatData.GetDetailData_DLMS(data);
            string[] detail = detaildata.Split('&');
            for (k = 0; k < detail.Length; k++)
            {
                // Row numbers continue from the rows already shown, so numbering runs on across
                // blocks.
                int index2 = dataGridView1.Rows.Count;
                string tmp_str = detail[k];

                string[] value = tmp_str.Split(',');
                // One slot more than the record's fields, because slot 0 holds the row number.
                string[] data1 = new string[value.Length + 1];
                for (int j = 0; j < value.Length + 1; j++)
                {
                    if (j == 0)
                        data1[j] = (index2 + 1).ToString();
                    else
                    {
                        // A 24-digit value is a date-time, and anything else is a number scaled by
                        // its column's scaler.
                        if (value[j - 1].Length != 24)
                        {
                            data1[j] = GetProfileData(value[j - 1], scales[j - 1], units[j - 1]);
                        }
                        else
                        {
                            data1[j] = formatData.FormatDateTime(value[j - 1], true, false);
                        }
                    }
                }
                dataGridView1.Rows.Add(data1);
                // Moving the current cell to the newest row keeps the grid scrolled to the latest
                // data.
                dataGridView1.CurrentCell = dataGridView1.Rows[index2].Cells[0];

            }

        }
        /// <summary>
        /// The integer is multiplied by ten to the power of the scaler, so "12345" with scaler -2
        /// gives 123.45. Scaler 0 returns the text unchanged, and non-integer text throws, which
        /// the read handler logs as a parse error.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            // With a scaler of 0, the text passes through as it is, even if it isn't numeric.
            string ret = data;
            if (scaler != 0)
            {
                // Math.Pow gives a double, so the product is formatted with the current culture,
                // and its decimal separator follows that culture.
                ret = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return ret;
        }

        /// <summary>
        /// Applies the font settings from sys.cfg, sets the translated captions, and then moves the
        /// From picker back one day.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            ifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ifile, this);

            GetLocalLanguage();

            // The To picker keeps its default of now, so the range starts one day back.
            dtTimeFrom.Value = System.DateTime.Now.AddDays(-1);
        }

        /// <summary>
        /// Replaces the designer's default captions with text looked up by key. The control's title
        /// uses the ReadLoadProfile_MD key.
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
        /// Exports the grid as it stands, so it can run during or after a read and includes
        /// whatever rows have arrived.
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
        /// This only sets the flag. The read loop finishes the block in progress, then breaks and
        /// logs Success.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// Disposes components only when it was assigned, then lets the base class release the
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

        /// <summary>
        /// Docks the button panel at the top, the range group below it and the grid panel in the
        /// rest of the area. The time-range option starts checked, so a range read is the default.
        /// Both pickers use a custom format down to the minute, which matches the minute precision
        /// the range request sends.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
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
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Margin = new Padding(3, 4, 3, 4);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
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
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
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
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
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
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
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
