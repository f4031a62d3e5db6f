/*
 * Reads power-quality event records from a meter and shows them in a six-column grid that can be
 * exported to Excel. Clicking the read button loads serial and meter settings from sys.cfg and
 * handshakes with the meter. It then takes the ClassID and OBIS code for event ID "00" from the
 * Command_DLMS_Event table and sends either a full-read command or a date-range command built from
 * the two pickers. A non-empty reply goes to DisplayEventInGrid, which decodes it and maps event,
 * reason and phase codes to display text. Export and the next read both work on whatever rows that
 * last display left in the grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IniFiles;
using System.Data;
namespace PRIRALIO.SiglePhaseDlms
{
    /// <summary>
    /// User control hosted by a Main_SiglePhaseDlms form, whose log area receives progress and
    /// failure messages during a read.
    /// </summary>
    public class PowerQulityEventData : UserControl
    {
        /// <summary>
        /// Stored as Form although the constructor receives a Main_SiglePhaseDlms, so every log
        /// call casts it back.
        /// </summary>
        Form main;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Reset at the start of each read and checked after each DoEvents. When it is true the
        /// read returns early, and the finally block still resets the meter and closes the port.
        /// </summary>
        Boolean stop = false;

        /// <summary>
        /// Used only to look up the command row for an event ID.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.RadioButton rbAllData;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.GroupBox gbAll;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox gbTimeRange;
        private System.Windows.Forms.RadioButton rbSelectTime;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Index;
        private System.Windows.Forms.DataGridViewTextBoxColumn Time;
        private System.Windows.Forms.DataGridViewTextBoxColumn Event;
        private System.Windows.Forms.DataGridViewTextBoxColumn Reason;
        private System.Windows.Forms.DataGridViewTextBoxColumn Phase;
        private System.Windows.Forms.DataGridViewTextBoxColumn LeastTime;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;

        /// <summary>
        /// InitializeComponent must run first, because it creates the button that canread then
        /// enables or disables.
        /// </summary>
        public PowerQulityEventData(Main_SiglePhaseDlms m, Boolean canread)
        {
            InitializeComponent();
            
            main = m;
            // Only reading depends on canread. Export stays enabled.
            this.btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Replaces the designer's default texts with strings looked up by key in the Language
        /// object.
        /// </summary>
        private void GetLocalLanguage()
        {
            //Text
            this.Text = lang.GetLanguage("EventData00");
            //groupBox_Head
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
            btnExport.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// Wired to Load in InitializeComponent. Headers are found by column Name, so renaming a
        /// designer column breaks these lookups.
        /// </summary>
        private void NormalEventData_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
            //setup grid header text
          
            this.dataGridView1.Columns["Index"].HeaderText = lang.GetLanguage("Index");
            // Only these three headers are localised. Reason, Phase and LeastTime keep their
            // designer text.
            this.dataGridView1.Columns["Time"].HeaderText = lang.GetLanguage("Time");
            this.dataGridView1.Columns["Event"].HeaderText = lang.GetLanguage("Event");
            
        }

        /// <summary>
        /// Runs entirely on the UI thread. It reads the config, handshakes, reads one event table,
        /// displays it, and always tidies up in the finally block.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {                    
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // sys.cfg sits in the application's startup folder. Each read below falls back to its
            // default when the key is absent.
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            //读取串口配置
                string port     = ini.ReadStrValue("COM", "COM", "COM1");
                // A non-numeric config value throws here, before the port is opened or the try
                // entered.
                int baud        = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
                int sleeptimes  = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
                int waittimes   = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
                UInt32 loop     = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            //停止标志
                stop            = false;
            //初始化通讯协议类
                Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                // Convert.ToBoolean accepts only "True" or "False" in any case, so any other value
                // throws here, before the try block.
                p.RS485         = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                String meterno  = ini.ReadStrValue("Config", "MeterNo", "");
                String pri      = ini.ReadStrValue("Config", "PriAddr", "17");
                String addr     = ini.ReadStrValue("Config", "MeterAddr", "");
                String pwd      = ini.ReadStrValue("Config", "Password", "");
                // Every protocol setting is applied before the try block. The port is opened later
                // by ShakingHand or Read, and closed in finally.
                p.SetCom(port, baud);
                // Addresses shorter than two characters are left-padded, so "7" becomes "07".
                p.SetPara(pri.PadLeft(2, '0'), addr.PadLeft(2, '0'), meterno);
                p.Password      = pwd;
                p.EK            = null;
                // Copied from the COM section of the config (defaults 200 and 1500) and passed
                // straight to the protocol object.
                p.SleeppingTime = sleeptimes;
                p.WaittingTime  = waittimes;

                string ret = "";
                // This local FormatData shadows the field and is used only for the OBIS conversion
                // below. DisplayEventInGrid uses the field.
                FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabling the button stops DoEvents from dispatching a second click that would
                // start a nested read.
                this.btnReadMeter.Enabled = false;

                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                //握手
                if (p.ShakingHand(ref ret) == false)
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure")  + "(" + p.ReturnErrorInfo + ")\r");
                    // The handshake's ret text is used as the language key for the error dialog.
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                // getMeterCmd is reused three times: first for the SQL query, then for the
                // converted OBIS text, and finally for the meter's reply.
                string getMeterCmd = string.Empty;
                string readCmd = string.Empty;

                //抄读数据
                for (int k = 0; k < 1; k++)
                {
                    // Pumps pending window messages between steps, since the read runs on the UI
                    // thread.
                    System.Windows.Forms.Application.DoEvents();

                    if (stop)
                        return;

                    string fCode = "";
                    // The loop makes a single pass with k = 0, so fCode is always "00". It serves
                    // both as the EventID in the query and as the suffix of the log key
                    // "EventData00".
                    switch (k)
                    {
                        case 0:
                            fCode = "00";
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("EventData" + fCode) + "......");
                            break;
                    }

                    // fCode is a fixed literal, so the formatted query contains only "00".
                    getMeterCmd = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    getMeterCmd = string.Format(getMeterCmd, fCode);
                    DataTable dt = database.GetTable(getMeterCmd);
                    // If the table has no command row for this event ID, nothing is sent to the
                    // meter.
                    if (dt.Rows.Count == 0) continue;

                    // Only the first matching row is used. Its OBIS text is converted by
                    // OBISToString and then concatenated after the ClassID.
                    getMeterCmd = dt.Rows[0]["Obis"].ToString();
                    getMeterCmd = format.OBISToString(getMeterCmd);
                    readCmd = dt.Rows[0]["ClassID"].ToString(); ;
                    readCmd = readCmd + getMeterCmd + "0200";
                    // rbAllData is checked in the designer, so a full read happens unless the user
                    // picks the time-range option.
                    if (rbAllData.Checked)
                        p.MeterCmd = readCmd;
                    else
                    {
                        // Only the date, weekday, hour and minute of each picker are encoded.
                        int year = dtTimeFrom.Value.Year;
                        int month = dtTimeFrom.Value.Month;
                        int day = dtTimeFrom.Value.Day;
                        // DayOfWeek formatted with "D" gives "0" to "6" with Sunday as 0. After
                        // padding, only Sunday's "00" matches the Replace, so the week byte runs
                        // "01" for Monday to "07" for Sunday.
                        string week = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // Twelve bytes in hex. Year takes four digits (2021 gives "07E5"), then
                        // month, day, week, hour and minute take two each (December "0C", hour 23
                        // "17"). Five zero bytes follow, so the picker's seconds are never sent.
                        string dateHexFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                        // Encoded the same way as the From value. For example, Saturday 25
                        // December 2021 at 23:05 gives "07E5" "0C" "19" "06" "17" "05" followed by
                        // "0000000000".
                        year = dtTimeTo.Value.Year;
                        month = dtTimeTo.Value.Month;
                        day = dtTimeTo.Value.Day;
                        week = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string dateHexTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                        // The fixed prefix and the "0100" tail are sent unchanged. Each
                        // twelve-byte date string follows its own "090C", From first and then To.
                        string RWCmd = "010204020412000809060000010000FF0F02120000090C" + dateHexFrom + "090C" + dateHexTo + "0100";
                        // A range read uses "0201" plus the range block instead of the "0200"
                        // suffix of a full read. The prefix still comes from the same ClassID and
                        // OBIS row.
                        p.MeterCmd = dt.Rows[0]["ClassID"].ToString() + getMeterCmd + "0201" + RWCmd;

                    }
                    // Read sends MeterCmd and returns the reply text, which replaces the OBIS text
                    // held in getMeterCmd.
                    getMeterCmd = p.Read();
                    // An empty or null reply is logged as a failure and the grid keeps its old
                    // rows.
                    if (getMeterCmd == "" || getMeterCmd == null)
                    {
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                    // With k = 0 the reply goes to the grid. Any other k would be logged as a
                    // success but not displayed.
                    switch (k)
                    {
                        case 0:
                            this.DisplayEventInGrid(getMeterCmd);
                            break;
                    }
                }
            }
            finally
            {
                // This runs on every exit from the try, including the return after a failed
                // handshake, so the meter is reset and the port closed.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Takes the meter's reply text. GetDetailData_DLMS turns it into records separated by
        /// '&amp;', with fields separated by ','. For example, the record "&lt;24-char
        /// time&gt;,161,2,3,45" becomes the row 1, formatted time, T2, the text for GridQutReason2,
        /// C, "45 s".
        /// </summary>
        private void DisplayEventInGrid(string s)
        {
            // Clearing first means a new read always replaces the old rows and never appends to
            // them.
            dataGridView1.Rows.Clear();
            // A "0100" reply leaves the grid empty, because it is cleared first.
            if (s == "0100") return;
            s = format.GetDetailData_DLMS(s);
            // Records are split on '&' and fields on ','.
            String[] eventlist = s.Split('&');
            // Every record adds a row, even an empty one. A decoded empty string still yields one
            // row that has an index and a blank Time cell.
            for (int i = 0; i < eventlist.Length; i++)
            {
                dataGridView1.Rows.Add();
                string[] ev = eventlist[i].Split(',');
                // j runs one past the field count. Column 0 holds the row number and field j-1
                // goes to column j, so a record may carry at most five fields for the six columns.
                for (int j = 0; j < ev.Length + 1; j++)
                {
                    if (j == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value =( i + 1).ToString();
                    else
                    {
                        // A field exactly 24 characters long is taken as a date-time and
                        // formatted. Any other length goes through the column switch.
                        if (ev[j - 1].Length != 24)
                        {
                            string s1 = "";
                            // A column with no case here, such as Time when its field is not 24
                            // characters, is set to an empty string.
                            switch (j)
                            {
                                case 2:
                                    // Event codes 160, 161 and 162 show as T1, T2 and T3. Any
                                    // other code is shown unchanged.
                                    if (ev[j - 1] == "160")
                                        s1 = "T1";
                                    else if (ev[j - 1] == "161")
                                        s1 = "T2";
                                    else if (ev[j - 1] == "162")
                                        s1 = "T3";
                                    else s1 = ev[j - 1];
                                    break;
                                case 3:
                                    // A non-numeric reason throws here. Codes 1 to 4 map to the
                                    // keys "GridQutReason1" to "GridQutReason4", and any other
                                    // code is shown raw.
                                    if (Convert.ToInt16(ev[j - 1]) >= 1 && Convert.ToInt16(ev[j - 1]) <= 4)
                                    {
                                        s1 = lang.GetLanguage("GridQutReason" + ev[j - 1]);
                                    }
                                    else s1 = ev[j - 1];
                                    break;
                                case 4:
                                    // Phase codes 1 to 3 show as A to C. Any other code is shown
                                    // unchanged.
                                    if (ev[j - 1] == "1") s1 = "A";
                                    else if (ev[j - 1] == "2") s1 = "B";
                                    else if (ev[j - 1] == "3") s1 = "C";
                                    else s1 = ev[j - 1];
                                    break;
                                // The duration is shown with " s" appended and no check that it is
                                // numeric, so "45" shows as "45 s".
                                case 5:
                                    s1 = ev[j - 1] + " s";
                                    break;
                            }
                            // s1 lands in column j, the column position that matches field j-1.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = s1;
                        }
                        else
                        {
                            // The length test comes before the column switch, so a 24-character
                            // field in any column is formatted as a date-time.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = format.FormatDateTime(ev[j - 1], true, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// SaveToExcel receives the grid itself, so the export follows the grid's columns and
        /// current rows.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports whatever the grid holds, even when it has no rows.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Disposes the designer's components container when it exists, then lets the base class
        /// dispose the child controls.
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
        /// Builds the layout: a top panel with the Read and Export buttons, a time-range group with
        /// two pickers set to "dd/MM/yyyy HH:mm", and a read-only, full-row-select grid whose six
        /// columns are named Index, Time, Event, Reason, Phase and LeastTime. It also sets
        /// rbAllData as checked and wires the Load and Click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Event = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Reason = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Phase = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LeastTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lbTo = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gbTimeRange = new System.Windows.Forms.GroupBox();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.rbSelectTime = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gbAll.SuspendLayout();
            this.panel3.SuspendLayout();
            this.gbTimeRange.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new System.Drawing.Point(20, 26);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(71, 16);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Index,
            this.Time,
            this.Event,
            this.Reason,
            this.Phase,
            this.LeastTime});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Consolas", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.NullValue = "1212";
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(961, 468);
            this.dataGridView1.TabIndex = 105;
            // 
            // Index
            // 
            this.Index.HeaderText = "No.";
            this.Index.Name = "Index";
            this.Index.ReadOnly = true;
            // 
            // Time
            // 
            this.Time.HeaderText = "发生时间";
            this.Time.Name = "Time";
            this.Time.ReadOnly = true;
            this.Time.Width = 160;
            // 
            // Event
            // 
            this.Event.HeaderText = "事件内容";
            this.Event.Name = "Event";
            this.Event.ReadOnly = true;
            this.Event.Width = 350;
            // 
            // Reason
            // 
            this.Reason.HeaderText = "原因";
            this.Reason.Name = "Reason";
            this.Reason.ReadOnly = true;
            // 
            // Phase
            // 
            this.Phase.HeaderText = "相别";
            this.Phase.Name = "Phase";
            this.Phase.ReadOnly = true;
            // 
            // LeastTime
            // 
            this.LeastTime.HeaderText = "持续时间";
            this.LeastTime.Name = "LeastTime";
            this.LeastTime.ReadOnly = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.dataGridView1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 82);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(961, 468);
            this.panel4.TabIndex = 20;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(331, 28);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(17, 12);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(967, 49);
            this.panel2.TabIndex = 0;
            // 
            // btnExport
            // 
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(114, 11);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(97, 26);
            this.btnExport.TabIndex = 25;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 11);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 26);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.panel4);
            this.gbAll.Controls.Add(this.panel3);
            this.gbAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAll.Location = new System.Drawing.Point(0, 49);
            this.gbAll.Name = "gbAll";
            this.gbAll.Size = new System.Drawing.Size(967, 553);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gbTimeRange);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 17);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(961, 65);
            this.panel3.TabIndex = 19;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTimeRange.Location = new System.Drawing.Point(0, 0);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Size = new System.Drawing.Size(961, 59);
            this.gbTimeRange.TabIndex = 114;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(364, 24);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(138, 21);
            this.dtTimeTo.TabIndex = 122;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(187, 24);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 21);
            this.dtTimeFrom.TabIndex = 121;
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(128, 26);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(35, 16);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(967, 602);
            this.panel1.TabIndex = 4;
            // 
            // PowerQulityEventData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(967, 602);
            this.Controls.Add(this.panel1);
            this.Name = "PowerQulityEventData";
            this.Text = "PowerQulityEventData";
            this.Load += new System.EventHandler(this.NormalEventData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.gbAll.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

}
