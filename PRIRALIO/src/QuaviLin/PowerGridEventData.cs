/*
 * Reads one event log from a meter over a serial DLMS link and shows the decoded records in a
 * four-column grid that can be exported to Excel. The load handler sets localized captions. The
 * read handler takes port and meter settings from sys.cfg, performs a handshake, and looks up the
 * command row for event id "05" in the Command_DLMS_Event table. It then sends either an
 * all-entries request or a from/to time-range request and hands the reply to DisplayEventInGrid.
 * That method splits the reply into records and fields and fills the grid, which the export
 * handler later passes to the export tool.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.QuaviLin
{
    /// <summary>
    /// Hosted by the main window passed to the constructor, which receives the progress and failure
    /// lines written during a read.
    /// </summary>
    public class PowerGridEventData : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Stored as a plain Form and cast back to Main_QuaviLin every time a log line is written.
        /// </summary>
        private System.Windows.Forms.Form main;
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
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
        private System.Windows.Forms.DataGridViewTextBoxColumn Index;
        private System.Windows.Forms.DataGridViewTextBoxColumn Time;
        private System.Windows.Forms.DataGridViewTextBoxColumn Event;
        private System.Windows.Forms.DataGridViewTextBoxColumn EventData;


        /// <summary>
        /// Every caption, event name and data label is looked up here by key, and an empty result
        /// is treated as "no translation" in DisplayEventInGrid.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each read and checked once per loop pass, after DoEvents has let
        /// pending UI messages run.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Used only to fetch the command row (ClassID and Obis) for the selected event id.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// The canread flag only sets the button's starting state; the finally block of a read
        /// re-enables it whatever the flag was.
        /// </summary>
        public PowerGridEventData(Main_QuaviLin m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// 设置本地化语言
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("EventData05");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
            btnExport.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// Looks up grid columns by the names given in InitializeComponent, so renaming a column
        /// there breaks these lookups.
        /// </summary>
        private void NormalEventData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            dataGridView1.Columns["Index"].HeaderText = lang.GetLanguage("Index");
            dataGridView1.Columns["Time"].HeaderText = lang.GetLanguage("Time");
            dataGridView1.Columns["Event"].HeaderText = lang.GetLanguage("Event");
            dataGridView1.Columns["EventData"].HeaderText = lang.GetLanguage("Data");
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Settings file sits beside the executable; each read below supplies its own default
            // for a key that is absent.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            // A non-numeric value makes these conversions throw before the try block, so neither
            // the cursor nor the button has been changed yet.
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            pro.SetCom(COM, BaudRate);
            // PadLeft widens a one-digit address such as "7" to "07"; longer values pass through
            // unchanged.
            pro.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            pro.Password = Password;
            pro.EK = null;
            pro.SleeppingTime = SleepingTime;
            pro.WaittingTime = WaitingTime;
            string errorcode = "";
            FormatData format = new FormatData();
            // The finally block resets the meter, closes the port and restores the cursor and
            // button on every exit, including the early returns below.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the returned error code is itself used as a language key for the
                // error dialog.
                if (!pro.ShakingHand(ref errorcode))
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorcode));
                    return;
                }
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string cmd = string.Empty;

                // Runs a single pass with command 0, which the switch maps to event id "05".
                for (int command = 0; command < 1; command++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    string eventId = "";
                    switch (command)
                    {
                        case 0:
                            eventId = "05";
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData" + eventId) + "......");    
                            break;
                        default:
                            break;
                    }
                    
                   
                    sql = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    sql = string.Format(sql, eventId);
                    System.Data.DataTable dt = database.GetTable(sql);
                    // With no command row for the event id, nothing is sent and the grid keeps its
                    // old contents.
                    if (dt.Rows.Count == 0)
                        continue;
                    // The variable sql is reused: it now holds the Obis value, converted to the
                    // string form used in the command.
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    cmd = dt.Rows[0]["ClassID"].ToString() + sql + "0200";

                    // With all data chosen, the command is ClassID + Obis + "0200"; the time-range
                    // branch instead appends "0201" and a range descriptor.
                    if(rbAllData.Checked)
                    
                            
                        pro.MeterCmd = cmd;
                    else
                    {
                        int year;
                        int month;
                        int day;
                        string week;
                        year = dtTimeFrom.Value.Year;
                        month = dtTimeFrom.Value.Month;
                        day = dtTimeFrom.Value.Day;
                        // DayOfWeek "D" gives 0 for Sunday through 6 for Saturday. After padding,
                        // Sunday's "00" becomes "07", so the weekday runs 01 (Monday) to 07
                        // (Sunday).
                        week = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");

                        // Each time is 24 hex digits, or 12 bytes: 4-digit hex year, hex month,
                        // day, the weekday, hex hour and minute, then ten zeros. For example,
                        // month 12 becomes "0C" and minute 30 becomes "1E".
                        string fromtime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                        year = dtTimeTo.Value.Year;
                        month = dtTimeTo.Value.Month;
                        day = dtTimeTo.Value.Day;
                        week = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");

                        string toTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                        // The 0C in each "090C" prefix equals 12, the byte length of each time
                        // string that follows.
                        string strRequestData = "010204020412000809060000010000FF0F02120000090C" + fromtime + "090C" + toTime + "0100";
                        pro.MeterCmd = dt.Rows[0]["ClassID"].ToString() + sql + "0201" +strRequestData;
                    }

                    // The reply goes into sql as well; an empty or null reply is logged with the
                    // protocol's error text and the grid is not touched.
                    sql = pro.Read();
                    if ((sql == "") || (sql == null))
                    {
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    switch (command)
                    {
                        case 0:
                            DisplayEventInGrid(sql);
                            break;
                    }
                }
            }
            finally
            {
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

        }
        
        /// <summary>
        /// 获取数值,单位的结合式
        /// </summary>
        public string GetValueWithScalerAndUnit(string data, int scaler, string unit)
        {
            // Multiplies the integer by ten to the power of scaler and appends the trimmed unit.
            // For example, "23015" with -2 and "V" gives "230.15 V".
            string result = "";
            if (data == "")
                return data;
            // A value that is not an integer makes Convert.ToInt64 throw; an empty value has
            // already been returned unchanged.
            result = (Convert.ToInt64(data) * Math.Pow(10,scaler)).ToString();
            if (unit != "")
            {
                result += " " + unit.Trim();
            }
            return result;
            
        }

        private void DisplayEventInGrid(string s)
        {
            string temp = "";
            // The grid is cleared first, so a reply of exactly "0100" leaves it empty.
            dataGridView1.Rows.Clear();
            if (s == "0100")
                return;
            s = format.GetDetailData_DLMS(s);
            // Records are separated by '&' and fields by ','; the fields are expected to be time,
            // event code and event data.
            string[] rows = s.Split('&');
            int type = 0;
            for (int i = 0; i < rows.Length; i++)
            {
                dataGridView1.Rows.Add();
                string[] r = rows[i].Split(',');
                // The loop runs one step past the field count because cell 0 holds the row number,
                // so cell j shows field j-1. A record with fewer than three fields leaves later
                // cells blank.
                for (int j = 0; j < r.Length + 1; j++)
                {
                    switch (j)
                    {
                        case 0:
                            // Row numbers are 1-based positions in the reply, not values taken
                            // from the meter.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                            break;
                        case 1:
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = format.FormatDateTime(r[j - 1], true, false);
                            break;
                        case 2:
                            // The event code read here sets how case 3 formats the data field of
                            // the same record, since j rises in order. A non-numeric code throws.
                            type = Convert.ToInt16(r[j - 1]);
                            temp = lang.GetLanguage("Event"+r[j-1]);
                            // Falls back to the raw code when no language entry exists for "Event"
                            // plus the code.
                            if (temp == "")
                                temp = r[j - 1];
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = temp;
                            break;
                        case 3:
                            // The event code picks the label and scaling. For example, code 62
                            // with "1500" shows the OverLoadValue text then "=1.5 A", and code 96
                            // with "22050" shows "=220.5 V".
                            switch (type)
                            {
                                case 20://Program
                                    temp = lang.GetLanguage("ProgramType" + r[j - 1]);
                                    break;

                                case 62://AA过流合闸
                                case 63://继电保护脱扣合闸
                                    temp = lang.GetLanguage("OverLoadValue") + "=" + GetValueWithScalerAndUnit(r[j - 1], -3, "A");
                                    break;
                                case 64://A/B/C超负荷脱扣
                                    temp = format.GetRelayReason(r[j - 1]);
                                    break;
                                case 85://A/B/C失压起止
                                case 86://A/B/C失压时间总数
                                    temp = lang.GetLanguage("NoPowerTimes") + "=" + r[j - 1];
                                    break;
                                

                                case 88://A/B/C故障次数或分相失压次数
                                case 89:
                                case 90:
                                case 91:
                                case 92:
                                case 93:
                                    temp = lang.GetLanguage("Counts") + "=" + r[j - 1];
                                    break;
                                case 96://A/B/C相失压开始
                                case 98:
                                case 100:
                                    temp = lang.GetLanguage("NoPowerBeginVoltage") + "=" + GetValueWithScalerAndUnit(r[j - 1], -2, "V");
                                    break;
                                case 97://A/B/C相失压结束
                                case 99:
                                case 101:
                                case 115:
                                case 117:
                                case 119:
                                    temp = lang.GetLanguage("MinValue") + "=" + GetValueWithScalerAndUnit(r[j - 1], -2, "V");
                                    break;
                                case 104://A/B/C分相过压开始
                                case 106:
                                case 108:
                                    temp = lang.GetLanguage("OverPowerBeginVoltage") + "=" + GetValueWithScalerAndUnit(r[j - 1], -2, "V");
                                    break;
                                case 105://A/B/C分相过压结束
                                case 107:
                                case 109:
                                    temp = lang.GetLanguage("MaxValue") + "=" + GetValueWithScalerAndUnit(r[j - 1], -2, "V");
                                    break;
                                case 114://A/B/C相断相开始
                                case 116:
                                case 118:
                                    temp = lang.GetLanguage("CutPhaseBeginVoltage") + "=" + GetValueWithScalerAndUnit(r[j - 1], -2, "V");
                                    break;
                                case 142://A/B/C失压统计起始时间
                                case 143:
                                    temp = lang.GetLanguage("LeastTime") + "=" + GetValueWithScalerAndUnit(r[j - 1], 0, "min.");
                                    break;
                                // Codes not listed show an empty data cell.
                                default:
                                    temp = "";
                                    break;

                            }

                            // This check runs after the switch, so a raw value of "65535" blanks
                            // the cell whatever the event code.
                            if (r[j - 1] == "65535")
                                temp = "";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = temp;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The wait cursor is restored even if SaveToExcel throws.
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
        #region Контейнер компонентов

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Owned components are disposed only on an explicit dispose, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Event = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EventData = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.rbAllData.Location = new System.Drawing.Point(23, 18);
            this.rbAllData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Index,
            this.Time,
            this.Event,
            this.EventData});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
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
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(1051, 712);
            this.dataGridView1.TabIndex = 105;
            // 
            // Index
            // 
            this.Index.HeaderText = "No.";
            this.Index.Name = "Index";
            this.Index.ReadOnly = true;
            this.Index.Width = 50;
            // 
            // Time
            // 
            this.Time.HeaderText = "发生时间";
            this.Time.Name = "Time";
            this.Time.ReadOnly = true;
            this.Time.Width = 150;
            // 
            // Event
            // 
            this.Event.HeaderText = "事件内容";
            this.Event.Name = "Event";
            this.Event.ReadOnly = true;
            this.Event.Width = 300;
            // 
            // EventData
            // 
            this.EventData.HeaderText = "事件数据";
            this.EventData.Name = "EventData";
            this.EventData.ReadOnly = true;
            this.EventData.Width = 250;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.dataGridView1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 82);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1051, 712);
            this.panel4.TabIndex = 20;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(386, 21);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(20, 17);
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
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1057, 55);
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
            this.btnExport.TabIndex = 34;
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
            // gbAll
            // 
            this.gbAll.Controls.Add(this.panel4);
            this.gbAll.Controls.Add(this.panel3);
            this.gbAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAll.Location = new System.Drawing.Point(0, 55);
            this.gbAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Size = new System.Drawing.Size(1057, 798);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gbTimeRange);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 20);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1051, 62);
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
            this.gbTimeRange.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new System.Drawing.Size(1051, 55);
            this.gbTimeRange.TabIndex = 114;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(446, 15);
            this.dtTimeTo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(160, 23);
            this.dtTimeTo.TabIndex = 122;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(213, 15);
            this.dtTimeFrom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(160, 23);
            this.dtTimeFrom.TabIndex = 121;
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(149, 18);
            this.rbSelectTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(38, 21);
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
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1057, 853);
            this.panel1.TabIndex = 4;
            // 
            // PowerGridEventData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1057, 853);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "PowerGridEventData";
            this.Text = "PowerGridEventData";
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

        #endregion
    }
}
