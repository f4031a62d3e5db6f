/*
 * Reads power-quality event records from a meter over a serial link and shows them in a six-column
 * grid that can be exported to Excel. The read button handler loads port and meter settings from
 * sys.cfg in the startup folder and sets up a DLMS protocol session. It then shakes hands, looks
 * up the event's class and OBIS code in the Command_DLMS_Event table, and sends either an all-data
 * request or a time-range request built from the two date pickers. A non-empty reply goes to
 * DisplayEventInGrid, which decodes it with FormatData and fills one row per record, turning
 * tariff, reason, phase and duration codes into display text. Progress and failures are written to
 * the hosting form's log, and the Load handler only swaps in localised captions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Protocol;

namespace PRIRALIO.ALTALIO
{
    public class PowerQulityEventData : UserControl
    {
        /// <summary>
        /// Hosting form, kept as a plain Form but cast to Main_ALTALIO at every log write, so any
        /// other form type would fail at the first cast.
        /// </summary>
        readonly Form main;
        readonly Language lang = new Language();
        /// <summary>
        /// Used by DisplayEventInGrid for decoding replies and timestamps; btnReadMeter_Click
        /// declares its own local FormatData for the OBIS conversion, which hides this field inside
        /// that method.
        /// </summary>
        readonly FormatData format = new FormatData();
        readonly MyDlg dlg = new MyDlg();

        /// <summary>
        /// Cleared at the start of each read and checked once per loop pass; when true, the read
        /// ends early through the finally block.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Source of the command row (ClassID and Obis) for each EventID requested from the meter.
        /// </summary>
        readonly Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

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
        /// Designer container, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The main form must be a Main_ALTALIO, since every log call casts it back. canread only
        /// enables or disables the read button.
        /// </summary>
        public PowerQulityEventData(Main_ALTALIO m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Replaces the designer's captions with strings looked up by key; "EventData00" is the
        /// same key the read handler builds from EventID "00" for its log line.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("EventData00");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
            btnExport.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// Wired to Load in InitializeComponent, so captions are replaced before the user can
        /// interact with the control.
        /// </summary>
        private void NormalEventData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // Only these three headers are localised. Reason, Phase and duration keep their
            // designer text.
            dataGridView1.Columns["Index"].HeaderText = lang.GetLanguage("Index");
            dataGridView1.Columns["Time"].HeaderText = lang.GetLanguage("Time");
            dataGridView1.Columns["Event"].HeaderText = lang.GetLanguage("Event");
        }

        /// <summary>
        /// Runs one complete meter session: configure the port, shake hands, send each event
        /// request, decode the reply and always reset and close the port at the end.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Port settings come from the COM section and meter identity from the Config section
            // of sys.cfg next to the executable.
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions run outside the try, so a non-numeric setting throws before the
            // wait cursor is set.
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            // A new protocol object is built for every click, so no session state carries over
            // between reads.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string addr = ini.ReadStrValue("Config", "MeterAddr", "");
            string psw = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baud);
            // Short addresses are zero-padded to two characters, for example "5" becomes "05".
            // Longer values pass through unchanged.
            protocol.SetPara(priaddr.PadLeft(2, '0'), addr.PadLeft(2, '0'), meterno);
            protocol.Password = psw;
            protocol.EK = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = wait;

            string ret = "";
            FormatData format = new FormatData();

            try
            {
                // Disabling the button matters because Application.DoEvents inside the loop
                // processes pending clicks, which could otherwise start a second read on the same
                // port.
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref ret))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    // The handshake's ref output is used as a language key for the error dialog
                    // text.
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string error = string.Empty;
                string readcmd = string.Empty;

                // Only i = 0 runs. Each index needs a matching case both in the switch that picks
                // the EventID and in the switch that picks the grid handler.
                for (int i = 0; i < 1; i++)
                {
                    // Pumps pending UI messages so the window keeps painting during the read and a
                    // changed stop flag can be seen.
                    Application.DoEvents();
                    // Returning here still runs the finally block, which resets the meter and
                    // closes the port.
                    if (stop) return;
                    string EventID = "";
                    switch (i)
                    {
                        case 0:
                            EventID = "00";
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData" + EventID) + "......");
                            break;
                    }

                    // EventID is only ever a fixed literal set by the switch above, and it fills
                    // the quoted value in the query.
                    string sqlstr = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    sqlstr = string.Format(sqlstr, EventID);
                    DataTable dtResult = database.GetTable(sqlstr);
                    // With no command row for this EventID, nothing is sent to the meter.
                    if (dtResult.Rows.Count == 0) continue;

                    // The sqlstr variable is reused to hold the OBIS code in the string form
                    // produced by OBISToString, and both request forms below embed it right after
                    // ClassID.
                    sqlstr = dtResult.Rows[0]["Obis"].ToString();
                    sqlstr = format.OBISToString(sqlstr);
                    readcmd = dtResult.Rows[0]["ClassID"].ToString() + sqlstr + "0200";

                    // The designer checks rbAllData, so a time range is sent only after the user
                    // picks rbSelectTime.
                    if (rbAllData.Checked)
                        protocol.MeterCmd = readcmd;
                    else
                    {
                        // The pickers are used as they stand; a start time later than the end time
                        // is not checked here.
                        int year = dtTimeFrom.Value.Year;
                        int month = dtTimeFrom.Value.Month;
                        int day = dtTimeFrom.Value.Day;
                        // DayOfWeek counts Sunday as 0, so Sunday's padded "00" becomes "07" while
                        // Monday to Saturday stay "01" to "06". The padding to two digits first
                        // makes the replace match only that whole value.
                        string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // Builds the start timestamp as hex: year in four digits, then month, day,
                        // weekday, hour and minute in two each, then ten zeros. For example, 14:05
                        // adds "0E05". The result must stay exactly 24 hex digits, because the
                        // fixed strings around it in selcmd are not recomputed.
                        string timefrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                        year = dtTimeTo.Value.Year;
                        month = dtTimeTo.Value.Month;
                        day = dtTimeTo.Value.Day;
                        week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // Same 24-digit layout as the start time, built from the end picker.
                        string timeto = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                        // Only timefrom and timeto vary; every other part of this selector is a
                        // fixed literal.
                        string selcmd = "010204020412000809060000010000FF0F0212" + "0000" + "090C" + timefrom + "090C" + timeto + "0100";
                        // A range read adds "0201" and the selector after the class and OBIS part.
                        // An all-data read ends in "0200" instead.
                        protocol.MeterCmd = dtResult.Rows[0]["ClassID"].ToString() + sqlstr + "0201" + selcmd;
                    }


                    // The readcmd variable is reused here to hold the meter's reply instead of the
                    // request.
                    readcmd = protocol.Read();
                    // On an empty or null reply the failure is logged and the grid keeps its
                    // previous rows.
                    if (readcmd == "" || readcmd == null)
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        // Dispatches the reply to the grid handler for the same index that chose
                        // the EventID.
                        switch (i)
                        {
                            case 0:
                                DisplayEventInGrid(readcmd);
                                break;
                        }
                    }
                }//End for
            }
            finally
            {
                // Runs on every exit, including the handshake failure, a stop and any exception.
                protocol.ResetMeter();
                protocol.CloseCom();
                // Restores the cursor and re-enables the button even after an exception, so the
                // control never stays locked.
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }//End

        /// <summary>
        /// Fills the grid from one reply. For example, a decoded record of a 24-character time,
        /// "160", "2", "1" and "30" becomes the row "1", the formatted time, "T1", the
        /// GridQutReason2 text, "B" and "30 s".
        /// </summary>
        private void DisplayEventInGrid(string s)
        {
            // The grid is cleared before the check, so a "0100" reply leaves it empty.
            dataGridView1.Rows.Clear();
            if (s == "0100") return;
            s = format.GetDetailData_DLMS(s);
            // Records are separated by '&' and fields by ','. Column 0 holds the 1-based record
            // number, and field k goes to column k + 1.
            string[] t = s.Split(new char[] { '&' });
            for (int i = 0; i < t.Length; i++)
            {
                // Addressing the new row as Rows.Count - 1 works because AllowUserToAddRows is
                // false, so no empty new-row placeholder follows it.
                dataGridView1.Rows.Add();
                string[] t1 = t[i].Split(new char[] { ',' });
                // A record may hold at most five fields, because the grid has six columns.
                for (int j = 0; j < t1.Length + 1; j++)
                {
                    if (j == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        // Any 24-character field is formatted as a timestamp, whatever column it
                        // falls in.
                        if (t1[j - 1].Length != 24)
                        {
                            string temp = "";
                            switch (j)
                            {
                                case 2:
                                    // Event codes 160, 161 and 162 are shown as T1, T2 and T3; any
                                    // other code is shown unchanged.
                                    if (t1[j - 1] == "160") temp = "T1";
                                    else if (t1[j - 1] == "161") temp = "T2";
                                    else if (t1[j - 1] == "162") temp = "T3";
                                    else temp = t1[j - 1];
                                    break;
                                case 3:
                                    // The reason field must be numeric, because Convert.ToInt16
                                    // throws otherwise. Values 1 to 4 map to language keys
                                    // GridQutReason1 to GridQutReason4.
                                    if (Convert.ToInt16(t1[j - 1]) >= 1 && Convert.ToInt16(t1[j - 1]) <= 4)
                                    {
                                        temp = lang.GetLanguage("GridQutReason" + t1[j - 1]);
                                    }
                                    else temp = t1[j - 1];
                                    break;
                                case 4:
                                    // Phase codes 1, 2 and 3 are shown as A, B and C; any other
                                    // value is shown unchanged.
                                    if (t1[j - 1] == "1") temp = "A";
                                    else if (t1[j - 1] == "2") temp = "B";
                                    else if (t1[j - 1] == "3") temp = "C";
                                    else temp = t1[j - 1];
                                    break;
                                case 5:
                                    // The duration is shown with a seconds suffix and is not
                                    // converted; "30" becomes "30 s".
                                    temp = t1[j - 1] + " s";
                                    break;
                                // A value in column 1 that is not 24 characters falls through
                                // here, so the Time cell is left blank.
                                default:
                                    break;
                            }
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = temp;
                        }
                        else
                        {
                            // Any 24-character field is converted by FormatDateTime instead of the
                            // column switch above.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = format.FormatDateTime(t1[j - 1], true, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exports the grid as it is displayed, so the file holds the translated text rather than
        /// the raw codes.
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
                // The finally block restores the cursor even if the export throws.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Disposes the designer container before the base class releases the control and its child
        /// controls.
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
        /// Builds the layout. A top panel holds the read and export buttons, a range group holds
        /// the radio buttons and date pickers, and a read-only, single-selection grid fills the
        /// rest. Its columns are named Index, Time, Event, Reason, Phase and LeastTime, which the
        /// Load handler looks up by name and DisplayEventInGrid fills by position.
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
