/*
 * Reads a load profile from a meter over a COM port through a DLMS protocol object and shows it in
 * a grid that can be exported to Excel. A Read click takes port and meter settings from sys.cfg,
 * performs a handshake, and looks up the class and OBIS for event A2 in the database. It then asks
 * the meter first for the channel list and then for the data. CreatLoadCurveGrid turns the channel
 * list into columns and fills the units and scales arrays, which DisplayLoadProfile_New reads by
 * the same position while appending rows block by block, so the columns must be built before any
 * rows arrive. A stop flag set by the Stop button is checked between blocks, and DoEvents calls
 * let the UI thread handle clicks while the read runs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;

namespace PRIRALIO.SELTEVIA
{
    /// <summary>
    /// The whole read runs on the UI thread, so the user can only interact with the control between
    /// blocks, when Application.DoEvents is called.
    /// </summary>
    public class ReadLoadProfile_Instant : System.Windows.Forms.UserControl {

        /// <summary>
        /// Stored as a plain Form, so each log write casts it back to PRIRALIO_SELTEVIA.
        /// </summary>
        System.Windows.Forms.Form main;
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        private MyDlg dlg = new MyDlg();
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        /// <summary>
        /// Set by btnStop_Click, reset to false before each data read, and checked once per block
        /// in the read loop.
        /// </summary>
        private bool stop = false;
        private System.Windows.Forms.GroupBox gbAll;
        /// <summary>
        /// Used for two lookups: ProfileItems for column headers and scalers, and
        /// Command_DLMS_Event for the class and OBIS of the profile.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Slot n belongs to grid column n+1. A new channel list overwrites only its own slots, so
        /// slots past the current channel count keep values from an earlier read.
        /// </summary>
        private string[] units = new string[50];
        private int[] scales = new int[50];
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.RadioButton rbAllData;
        private System.Windows.Forms.RadioButton rbSelectTime;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
        private System.Windows.Forms.Panel panel3;

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// canread only enables or disables the Read button. m must be an PRIRALIO_SELTEVIA, because
        /// log writes cast main to it.
        /// </summary>
        public ReadLoadProfile_Instant(PRIRALIO_SELTEVIA m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Each entry must hold at least three comma-separated parts: class ID, OBIS and attribute.
        /// The grid ends up with an Index column plus one column per entry, named Columns1 to
        /// ColumnsN in entry order.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            int count = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            // Splitting an empty reply gives a single "", so only the Index column is created.
            if (arrary[0] == "") return;
            for (int ii = 0; ii < count; ii++)
            {
                string head = "";
                string[] s = arrary[ii].Split(',');
                string classid = s[0];
                string obis = formatData.StringToOBIS(s[1]);
                // The attribute is padded to two digits, so "2" becomes "02".
                string attribute = s[2].PadLeft(2,'0');

                string cmd = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes are doubled so the values stay inside the SQL string literals. ClassID is
                // padded to four digits to match the table.
                cmd = string.Format(cmd, classid.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable table = database.GetTable(cmd);
                // Only the first matching row is used when the table holds duplicates.
                if (table.Rows.Count != 0)
                {
                    string type_unit = table.Rows[0]["Unit"].ToString();
                    string item = lang.GetLanguage("proFileItem" + table.Rows[0]["Item"].ToString());
                    // A Unit stored as the text "null" is treated the same as no unit.
                    if (type_unit == "null" || type_unit == "")
                        head = item;
                    else
                        head = item + "(" + type_unit + ")";
                    // units and scales are indexed by channel position, which must stay below 50.
                    // They are read back by the same position when rows are filled.
                    units[ii] = table.Rows[0]["Unit"].ToString();
                    // The scaler is a power of ten applied in GetProfileData.
                    scales[ii] = Convert.ToInt16(table.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // When there is no ProfileItems row, the header falls back to the formatted
                    // OBIS. Scaler 0 makes GetProfileData pass the raw text through unchanged.
                    head = obis;
                    units[ii] = "";
                    scales[ii] = 0;
                }

                // The position ii+1 ties this column to units[ii] and scales[ii], which the row
                // code looks up by field position.
                dataGridView1.Columns.Add("Columns" + (ii + 1).ToString(), head);
            }
            // Freezing Columns1 also freezes the Index column to its left.
            if (count > 0) dataGridView1.Columns["Columns1"].Frozen = true;
        }

        /// <summary>
        /// Settings are parsed before the try block, so a non-numeric BaudRate or timing value
        /// throws before the button is disabled. After the handshake, the channel list is read
        /// first so the columns and scalers exist before the data blocks are decoded.
        /// </summary>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            IniFiles.IniFiles fs = new IniFiles.IniFiles();
            // Settings come from sys.cfg in the startup folder. The defaults given here are used
            // when a key is missing.
            fs.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = fs.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(fs.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(fs.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(fs.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol protocol;
            protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(fs.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = fs.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = fs.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = fs.ReadStrValue("Config", "MeterAddr", "");
            string password = fs.ReadStrValue("Config", "Password", "");


            // The port and meter addresses must be set before ShakingHand, which uses them.
            protocol.SetCom(port, baudrate);
            // Both addresses are padded to two characters before being handed to the protocol.
            protocol.SetPara(PriAddr.PadLeft(2,'0'), MeterAddr.PadLeft(2,'0'), MeterNo);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;
            string des = "";
            // The grid is cleared before the handshake, so a failed read leaves no columns from
            // the previous read.
            dataGridView1.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.Cursor = Cursors.WaitCursor;
                // The button stays disabled during the read because DoEvents would otherwise let a
                // second click start another read on the same port. The finally block re-enables
                // it.
                btnReadMeter.Enabled = false;
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, des receives a key that is looked up in the language table for the
                // error dialog.
                if (!protocol.ShakingHand(ref des))
                {
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(des));
                    return;
                }
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string data = string.Empty;
                string cmd = string.Empty;
                string classID = string.Empty;
                string Obis = string.Empty;

                data = "A2";
                // The table must contain a row for EventID A2; without it, Rows[0] throws.
                DataTable d1 = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", data));
                classID = d1.Rows[0]["ClassID"].ToString();
                Obis = d1.Rows[0]["Obis"].ToString();
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Each dotted decimal OBIS part becomes one hex byte. For example, "1.0.255"
                // becomes "0100FF". A part above 255 makes Convert.ToByte throw.
                string[] sss = Obis.Split('.');
                Obis = "";
                for (int ii = 0; ii < sss.Length; ii++)
                    Obis += Convert.ToByte(sss[ii]).ToString("X2");
                // The channel list and the data reads use the same class and OBIS; only the suffix
                // differs.
                cmd = classID + Obis + "0300";

                protocol.MeterCmd = cmd;
                // DoEvents lets the log text paint before the blocking Read call.
                Application.DoEvents();
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
 
                    return;
                }
                // The decoded reply is split into entries on '&', and each entry is split on ','
                // inside CreatLoadCurveGrid.
                data= formatData.GetDetailData_DLMS(data);
                string[] Head = data.Split('&');
                CreatLoadCurveGrid(Head);

                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success")+"\r");

                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // Suffix 0200 asks for the whole buffer. The time option sends 0201 followed by a
                // range selector built from both pickers.
                if (rbAllData.Checked)
                    cmd = classID + Obis + "0200";
                else//通过时间来召
                {
                    // Only year, month, day, weekday, hour and minute are taken from the picker.
                    // Seconds are ignored because the fixed zero tail takes their place.
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // Sunday is 0 in DayOfWeek, so its "00" becomes "07"; Monday to Saturday stay
                    // "01" to "06".
                    string w = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Every field is hex: a 4-digit year, then 2 digits each for month, day,
                    // weekday, hour and minute, then ten zeros. For example, month 12 is "0C" and
                    // minute 30 is "1E". The result is 24 characters long, the same length the
                    // grid code treats as a date-time.
                    string from = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + w +
                        dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    // The To time is encoded the same way as From.
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    w = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string to = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + w +
                        dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // The fixed hex prefix and separators go around the two timestamps unchanged.
                    // Only from and to vary with the pickers.
                    string range = "010204020412000809060000010000FF0F02120000090C" + from + "090C" + to + "0100";
                    cmd = classID + Obis + "0201" + range;
                }
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                // ReadLoadProfile updates this flag through ref, and the loop keeps asking for
                // blocks while it stays true.
                bool ischangeblock = true;
                bool b2=false;
                // index 1 marks the first block, whose length header DisplayLoadProfile_New
                // strips. Later values only continue the count.
                int index = 1;
                // Stop is only checked between blocks, after DoEvents lets the Stop click run. A
                // block already being read still finishes.
                stop = false;                
                while (ischangeblock)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }

                    // The first ReadLoadProfile call passes false and every later call passes
                    // true.
                    if (index == 1)
                        b2 = false;
                    else
                        b2 = true;
                    data = protocol.ReadLoadProfile(ref ischangeblock, b2);
                    if (data == "" || data == null)
                    {
                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +  "(" + protocol.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // A reply of exactly "0100" ends the read. The finally block still resets the
                    // meter and closes the port.
                    if (data == "0100") return;
                    // Each block appends rows to the grid without clearing it first, so the grid
                    // grows across blocks.
                    DisplayLoadProfile_New(data, index);
                    index++;
                }

                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            finally
            {


                // This runs on every exit, including handshake failure and early returns, so the
                // port is always closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                // The cursor and button are restored here, so every exit path, including
                // exceptions, leaves the control usable.
                this.Cursor = Cursors.Default; 
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Decodes one reply block into grid rows. Each '&amp;' entry becomes one row: its number
        /// first, then one cell per comma-separated field, in column order.
        /// </summary>
        private void DisplayLoadProfile_New(string data, int index)
        {
            string str = "";
            if (index == 1)
            {
                // Only the first block has a length header, at characters 2-3. Above 0x80, the low
                // bits count extra length bytes to skip. For example, "82" gives 130, so l = 2 and
                // 8 characters are dropped. Later blocks are decoded as they arrive.
                int num = Convert.ToInt16(data.Substring(2, 2), 16);
                // A zero length in the first block means the meter returned no records, so nothing
                // is added.
                if (num == 0) return;
                if (num > 128)//长度域大于80H表示多字节
                {
                    int l = num - 128;//原始长度
                    data = data.Substring(4 + l * 2);
                }
                else data = data.Substring(4);
            }

            str = formatData.GetDetailData_DLMS(data);

            string[] strHead = str.Split('&');
            for (int jj = 0; jj < strHead.Length; jj++)
            {
                // Numbering uses the current row count, so it continues across blocks instead of
                // restarting at 1.
                int i = dataGridView1.Rows.Count ;
                string s = strHead[jj];
                string[] ss = s.Split(',');
                // One extra slot holds the row number, so field k goes to cell k+1.
                string[] sss = new string[ss.Length + 1];
                for (int ii = 0; ii < ss.Length + 1; ii++)
                {
                    if (ii == 0)
                    {
                        sss[ii] = (i + 1).ToString();
                        continue;
                    }
                    // A 24-character field is shown as a date-time. Anything else is a value
                    // scaled by its column's scaler.
                    if (ss[ii - 1].Length != 24)
                    {
                        sss[ii] = GetProfileData(ss[ii - 1], scales[ii - 1], units[ii-1]);
                    }
                    else
                    {
                        sss[ii] = formatData.FormatDateTime(ss[ii - 1], true, false);
                    }
                }
                dataGridView1.Rows.Add(sss);
                // Making the new row current scrolls the grid so the latest record stays visible.
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
            }
        }

        /// <summary>
        /// Decodes a whole reply at once and replaces the grid rows. The record count comes from
        /// the header, and the remaining text is cut into that many equal slices.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {

            int index = 0;
            // The count may use the long form; l extra bytes then hold the real record count.
            int num = Convert.ToInt16(data.Substring(2, 2), 16);
            if (num == 0) return;
            int l = 0;
            if (num > 128)//长度域大于80H表示多字节
            {
                l = num - 128;//原始长度
                // In the long form, the l bytes after the length byte hold the count. For example,
                // "820102" gives l = 1 and count 0x01 followed by... rather, "8201" with l = 1
                // reads the next two characters as the count.
                num = Convert.ToInt16(data.Substring(4, l * 2), 16);//long类型
            }
            // Rows are cleared first, so this replaces the grid contents instead of appending.
            dataGridView1.Rows.Clear();
            string result = data.Substring(4 + l * 2, data.Length - 4 - l * 2);
            string Result = string.Empty;
            //一行的长度
            int len = result.Length / num;
            for (int ii = 0; ii < num; ii++)
            {
                Result = result.Substring(ii * len, len);
                Result = formatData.GetDetailData_DLMS(Result);
                // Rows were cleared earlier, so the row just added has index ii.
                dataGridView1.Rows.Add();
                string[] ss = Result.Split(',');
                for (index = 0; index < ss.Length + 1; index++)
                {
                    if (index == 0)
                    {
                        dataGridView1.Rows[ii].Cells[0].Value = (ii + 1).ToString();
                        continue;
                    }
                    if (ss[index - 1].Length != 24)
                    {
                        dataGridView1.Rows[ii].Cells[index].Value = GetProfileData(ss[index - 1], scales[index - 1], units[index - 1]);
                    }
                    else
                    {
                        dataGridView1.Rows[ii].Cells[index].Value = formatData.FormatDateTime(ss[index - 1], true, false);
                    }
                }
                dataGridView1.CurrentCell = dataGridView1.Rows[ii].Cells[0];
                // DoEvents after each row lets the grid repaint during a long decode.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Applies a power-of-ten scaler to an integer reading. For example, "1500" with scaler -1
        /// gives 1500 × 0.1, which prints as "150". The unit argument does not affect the result.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string des = data;
            if (scaler != 0)
            {
                // The raw value must parse as Int64. For example, "42" with scaler 1 gives "420".
                // With scaler 0, the text is returned unchanged, even if it is not numeric.
                des = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return des;
        }


        /// <summary>
        /// Wired to the control's Load event. Fonts are applied from sys.cfg before the texts are
        /// translated.
        /// </summary>
        private void BillingData_Load(object sender, System.EventArgs e)
        {
            IniFiles.IniFiles ff = new IniFiles.IniFiles();
            ff.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ff, this);

            GetLocalLanguage();          
            // From defaults to one day before now; To keeps the picker's own default.
            dtTimeFrom.Value = DateTime.Now.AddDays(-1);
        }

        /// <summary>
        /// Replaces the designer's default texts with entries from the language table.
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
        /// The cursor is reset in finally, so an exception from SaveToExcel still restores it.
        /// </summary>
        private void btnExport_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only sets the flag. The read loop sees it after its next DoEvents call, so the block in
        /// progress finishes first.
        /// </summary>
        private void btnStop_Click(object sender, System.EventArgs e)
        {
            stop = true;
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 清理所有正在使用的资源。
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
        /// Layout: the button panel and the time-range group are docked to the top, and the grid
        /// fills the rest. rbSelectTime starts checked, so a read uses the time range unless All
        /// Data is chosen.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.lbTo = new System.Windows.Forms.Label();
            this.rbSelectTime = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            //
            //rbAllData
            //
            this.rbAllData.AutoSize = true;
            this.rbAllData.Location = new System.Drawing.Point(12, 24);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            //
            //lbTo
            //
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(365, 26);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            //
            //rbSelectTime
            //
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Checked = true;
            this.rbSelectTime.Location = new System.Drawing.Point(131, 24);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.TabStop = true;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            //
            //panel2
            //
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(909, 55);
            this.panel2.TabIndex = 0;
            //
            //btnStop
            //
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(130, 11);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 114;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            //
            //btnExport
            //
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(249, 11);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(113, 37);
            this.btnExport.TabIndex = 113;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            //
            //btnReadMeter
            //
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 11);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            //
            //dtTimeTo
            //
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(400, 23);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(138, 23);
            this.dtTimeTo.TabIndex = 127;
            //
            //dtTimeFrom
            //
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(188, 23);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 23);
            this.dtTimeFrom.TabIndex = 126;
            //
            //dataGridView1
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
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(909, 469);
            this.dataGridView1.TabIndex = 105;
            //
            //gbAll
            //
            this.gbAll.Controls.Add(this.dtTimeFrom);
            this.gbAll.Controls.Add(this.dtTimeTo);
            this.gbAll.Controls.Add(this.rbSelectTime);
            this.gbAll.Controls.Add(this.rbAllData);
            this.gbAll.Controls.Add(this.lbTo);
            this.gbAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAll.Location = new System.Drawing.Point(0, 55);
            this.gbAll.Name = "gbAll";
            this.gbAll.Size = new System.Drawing.Size(909, 60);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            //
            //panel1
            //
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(909, 584);
            this.panel1.TabIndex = 3;
            //
            //panel3
            //
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 115);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(909, 469);
            this.panel3.TabIndex = 2;
            //
            //ReadLoadProfile_Instant
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "ReadLoadProfile_Instant";
            this.Size = new System.Drawing.Size(909, 584);
            this.Load += new System.EventHandler(this.BillingData_Load);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
