/*
 * Reads the power-quality event list from a meter and shows it in a six-column grid. A read takes
 * the port and meter settings from sys.cfg and opens a DLMS session. It handshakes, then builds
 * one request from the command table row for EventID "00", either as a plain request or with a
 * start and end time taken from the two pickers. It passes the reply to DisplayEventInGrid, which
 * splits it into rows and turns codes into text. The panel's Load handler localizes the texts, and
 * the export button saves the current grid contents to Excel.
 */
namespace PRIRALIO.ZENRATIX
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Database;
    using IniFiles;
    using Protocol;

    /// <summary>
    /// A panel that reads power-quality events from a meter over the serial line, lists them in a
    /// grid and exports the grid.
    /// </summary>
    public class PowerQulityEventData : UserControl
    {
        /// <summary>
        /// Held as a Form and cast back to Main_ZENRATIX at every log call, so all status lines go
        /// to the main window's log box.
        /// </summary>
        private Form main;
        private RadioButton rbAllData;
        private Language lang;
        private FormatData format;
        private DataGridView dataGridView1;
        private Panel panel4;
        private Label lbTo;
        private Panel panel2;
        /// <summary>
        /// Set back to false at the start of each read and checked before each request; when it is
        /// true the read returns early, and the finally block still runs.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Used only to look up the request's class ID and OBIS code in the Command_DLMS_Event
        /// table by EventID.
        /// </summary>
        private DatabaseTool database;
        private Button btnReadMeter;
        private GroupBox gbAll;
        private Panel panel3;
        private MyDlg dlg;
        private GroupBox gbTimeRange;
        private RadioButton rbSelectTime;
        private Panel panel1;
        private DataGridViewTextBoxColumn Index;
        private DataGridViewTextBoxColumn Time;
        private DataGridViewTextBoxColumn Event;
        private DataGridViewTextBoxColumn Reason;
        private DataGridViewTextBoxColumn Phase;
        private DataGridViewTextBoxColumn LeastTime;
        private Button btnExport;
        private DateTimePicker dtTimeTo;
        private DateTimePicker dtTimeFrom;
        private IContainer components = null;

        /// <summary>
        /// m is stored as a Form and cast back to Main_ZENRATIX for logging, so it must be that
        /// type. canread only gates reading; export stays available.
        /// </summary>
        public PowerQulityEventData(Main_ZENRATIX m, bool canread)
        {
            this.lang = new Language();
            this.format = new FormatData();
            this.dlg = new MyDlg();
            this.database = new DatabaseTool(DatabaseFunc.Kind);
            // InitializeComponent must run before the button is touched below, because
            // btnReadMeter is created there; setting Enabled first would throw a
            // NullReferenceException.
            this.InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Exports whatever the grid holds at the time, which may be rows left from an earlier read
        /// or an empty grid.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The finally block restores the cursor even if the export throws.
                base.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(this.dataGridView1);
            }
            finally
            {
                base.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads the configured port and meter settings, handshakes, sends one event request (all
        /// events or a time range) and fills the grid from the reply.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles iniFiles = new IniFiles();
            // The file is read from the application's start-up folder, and each value is requested
            // with the fallback passed as the third argument, such as "COM1" or "1200".
            iniFiles.IniFileName = Application.StartupPath + @"\sys.cfg";
            string Com = iniFiles.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block. A non-numeric config value throws before
            // the port is opened, so the cursor is never changed.
            int Baud = Convert.ToInt32(iniFiles.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(iniFiles.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;
            Protocol protocol = new Protocol((int)Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts only "True" or "False" in any letter case; other text
            // throws here, also before the try block.
            protocol.RS485 = Convert.ToBoolean(iniFiles.ReadStrValue("COM", "RS485", "False"));
            string meterID = iniFiles.ReadStrValue("Config", "MeterNo", "");
            string priAddr = iniFiles.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = iniFiles.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFiles.ReadStrValue("Config", "Password", "");
            protocol.SetCom(Com, Baud);
            // Pads a one-digit address, so "1" becomes "01" and an empty address becomes "00".
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterID);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waittingTime;
            string errCode = "";
            // This local FormatData is used only for the OBIS conversion; the field of the same
            // name is used when filling the grid.
            FormatData format = new FormatData();
            try
            {
                // The button is disabled because Application.DoEvents below can process another
                // click, which would otherwise start a second read on the same port.
                btnReadMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                ((Main_ZENRATIX)this.main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // On failure errCode is used as a language key for the error dialog, and no
                // request is sent.
                if (!protocol.ShakingHand(ref errCode))
                {
                    ((Main_ZENRATIX)this.main).WriteLogInRichedit(System.Drawing.Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(errCode));
                }
                else
                {
                    ((Main_ZENRATIX)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    string cmd = string.Empty;
                    string strPara = string.Empty;
                    // Only i = 0 runs, so dataId is always "00" and exactly one request is sent;
                    // the switches on i tie that pass to its log label and to DisplayEventInGrid.
                    for (int i = 0; i < 1; i++)
                    {
                        // Lets pending UI messages run before each request, so a set stop flag can
                        // end the read.
                        Application.DoEvents();
                        if (this.stop)
                        {
                            // Returning here still runs the finally block, which resets the meter
                            // and closes the port.
                            return;
                        }
                        string dataId = "";
                        switch (i)
                        {
                            case 0:
                                dataId = "00";
                                ((Main_ZENRATIX)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("EventData" + dataId) + "......");
                                break;
                        }
                        cmd = "Select * From Command_DLMS_Event Where EventID='{0}'";
                        cmd = string.Format(cmd, dataId);
                        // The query is built only from the fixed dataId, so no user text reaches
                        // it.
                        DataTable tbCmd = this.database.GetTable(cmd);
                        // If no command row exists for this EventID, nothing is sent and the grid
                        // is left unchanged.
                        if (tbCmd.Rows.Count == 0)
                        {
                            continue;
                        }
                        cmd = tbCmd.Rows[0]["Obis"].ToString();
                        cmd = format.OBISToString(cmd);
                        // The all-data request is the class ID, the converted OBIS code and "0200"
                        // joined with no separators.
                        strPara = tbCmd.Rows[0]["ClassID"].ToString() + cmd + "0200";
                        // Both radio buttons sit in gbTimeRange, so one excludes the other;
                        // rbAllData starts checked, and any other state sends the time-range
                        // request.
                        if (this.rbAllData.Checked)
                        {
                            protocol.MeterCmd = strPara;
                        }
                        else
                        {
                            // For example, 15 March 2024 gives "07E8" for the year with X4, then
                            // "03" for the month and "0F" for the day.
                            int timeYear = dtTimeFrom.Value.Year;
                            int timeMonth = dtTimeFrom.Value.Month;
                            int timeDay = dtTimeFrom.Value.Day;
                            // DayOfWeek gives Sunday as 0, so "00" becomes "07" while Monday to
                            // Saturday stay "01" to "06". The replace can only match Sunday
                            // because the padded value is always two digits.
                            string timeweek = ((byte)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                            // Builds the start time as 24 hex characters (12 bytes): year in four
                            // digits, then month, day, weekday, hour and minute in two each, then
                            // ten zeros. For example, hour 14 gives "0E" and minute 30 gives "1E".
                            // Seconds are never sent.
                            string bgnTime = timeYear.ToString("X4") + timeMonth.ToString("X2") + timeDay.ToString("X2") + timeweek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                            // The end time is built exactly like the start time, only from
                            // dtTimeTo.
                            timeYear = dtTimeTo.Value.Year;
                            timeMonth = dtTimeTo.Value.Month;
                            timeDay = dtTimeTo.Value.Day;
                            timeweek = ((byte)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                            string endTime = timeYear.ToString("X4") + timeMonth.ToString("X2") + timeDay.ToString("X2") + timeweek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                            // Each of the two times is placed right after "090C". Both must stay
                            // exactly 24 hex characters, or the request will be misaligned.
                            string timeRange = "010204020412000809060000010000FF0F02120000090C" + bgnTime + "090C" + endTime + "0100";
                            // Same class and OBIS as the all-data request, but "0201" takes the
                            // place of "0200" and is followed by the time-range selector.
                            protocol.MeterCmd = tbCmd.Rows[0]["ClassID"].ToString() + cmd + "0201" + timeRange;
                        }
                        // Read sends MeterCmd and returns the reply as a string; cmd is reused to
                        // hold it.
                        cmd = protocol.Read();
                        // On an empty reply the grid keeps whatever it showed before.
                        if (cmd == "" || cmd == null)
                        {
                            ((Main_ZENRATIX)this.main).WriteLogInRichedit(System.Drawing.Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        }
                        else
                        {
                            ((Main_ZENRATIX)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("Success") + "\r");
                            switch (i)
                            {
                                case 0:
                                    this.DisplayEventInGrid(cmd);
                                    break;
                            }
                        }
                    }
                }
            }
            finally
            {
                // This runs after a failed handshake or an exception too.
                protocol.ResetMeter();
                protocol.CloseCom();
                // The cursor and the button are restored last, after the meter has been reset and
                // the port closed.
                base.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Replaces the grid contents with the events in a raw reply. GetDetailData_DLMS turns the
        /// reply into '&amp;'-separated events of ','-separated fields. Each field goes to one
        /// column and is turned from a code into display text.
        /// </summary>
        private void DisplayEventInGrid(string s)
        {
            // The grid is cleared before the check below, so a "0100" reply shows an empty list
            // instead of the previous events.
            this.dataGridView1.Rows.Clear();
            // This reply is treated as "no events recorded".
            if (s == "0100")
            {
                return;
            }
            s = this.format.GetDetailData_DLMS(s);
            // Events are separated by '&' and fields by ','. Every piece, even an empty one, adds
            // a row.
            string[] strEvents = s.Split(new char[] { '&' });
            for (int i = 0; i < strEvents.Length; i++)
            {
                string[] strDetails = strEvents[i].Split(new char[] { ',' });
                // AllowUserToAddRows is false, so the grid has no blank new-row at the end, and
                // Rows.Count - 1 is always the row just added.
                this.dataGridView1.Rows.Add();
                // Column 0 holds the row number, and field k goes to column k+1. An event with
                // more than five fields runs past the six grid columns.
                for (int j = 0; j < strDetails.Length + 1; j++)
                {
                    if (j == 0)
                    {
                        // Row numbers start at 1.
                        this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                    }
                    else if (strDetails[j - 1].Length != 0x18)
                    {
                        string strCell = "";
                        // Column 1 (Time) has no case, so a field there that is not 24 characters
                        // long is written as an empty string.
                        switch (j)
                        {
                            case 2:
                                // Codes 160 to 162 are shown as T1 to T3. Any other value is shown
                                // raw.
                                if (strDetails[j - 1] == "160")
                                {
                                    strCell = "T1";
                                }
                                else if (strDetails[j - 1] == "161")
                                {
                                    strCell = "T2";
                                }
                                else if (strDetails[j - 1] == "162")
                                {
                                    strCell = "T3";
                                }
                                else
                                {
                                    strCell = strDetails[j - 1];
                                }
                                break;

                            case 3:
                                {
                                    // Convert.ToInt16 throws on a non-numeric reason. Codes 1 to 4
                                    // map to text keys (for example, "2" looks up
                                    // "GridQutReason2"), and any other number is shown as it is.
                                    if ((Convert.ToInt16(strDetails[j - 1]) < 1) || (Convert.ToInt16(strDetails[j - 1]) > 4))
                                    {
                                        strCell = strDetails[j - 1];
                                        // This break leaves the switch, skipping the text lookup.
                                        break;
                                    }
                                    strCell = this.lang.GetLanguage("GridQutReason" + strDetails[j - 1]);
                                    break;
                                }
                            case 4:
                                // Phases 1 to 3 are shown as A to C. Any other value is shown raw.
                                if (strDetails[j - 1] == "1")
                                {
                                    strCell = "A";
                                }
                                else if (strDetails[j - 1] == "2")
                                {
                                    strCell = "B";
                                }
                                else if (strDetails[j - 1] == "3")
                                {
                                    strCell = "C";
                                }
                                else
                                {
                                    strCell = strDetails[j - 1];
                                }
                                break;

                            case 5:
                                // Durations are shown in seconds, so "45" becomes "45 s".
                                strCell = strDetails[j - 1] + " s";
                                break;
                        }
                        this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[j].Value = strCell;
                    }
                    else
                    {
                        // Any field exactly 24 characters long is shown as a date-time, whichever
                        // column it lands in.
                        this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[j].Value = this.format.FormatDateTime(strDetails[j - 1], true, false);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the panel's, buttons' and labels' texts from language keys; the keys match the ones
        /// the read logs use, such as "EventData00".
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = this.lang.GetLanguage("EventData00");
            this.btnReadMeter.Text = this.lang.GetLanguage("Read");
            this.rbAllData.Text = this.lang.GetLanguage("AllData");
            this.rbSelectTime.Text = this.lang.GetLanguage("From");
            this.lbTo.Text = this.lang.GetLanguage("To");
            this.gbTimeRange.Text = this.lang.GetLanguage("TimeRange");
            this.btnExport.Text = this.lang.GetLanguage("Export");
        }

        /// <summary>
        /// Only Index, Time and Event get localized headers here. Reason, Phase and LeastTime keep
        /// the designer text.
        /// </summary>
        private void NormalEventData_Load(object sender, EventArgs e)
        {
            // Runs on the Load event, so texts are localized after InitializeComponent has created
            // every control.
            this.GetLocalLanguage();
            this.dataGridView1.Columns["Index"].HeaderText = this.lang.GetLanguage("Index");
            this.dataGridView1.Columns["Time"].HeaderText = this.lang.GetLanguage("Time");
            this.dataGridView1.Columns["Event"].HeaderText = this.lang.GetLanguage("Event");
        }

        /// <summary>
        /// Only the components container is disposed here; the child controls are released by the
        /// base UserControl.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The grid's columns are added in the order Index, Time, Event, Reason,
        /// Phase, LeastTime, and DisplayEventInGrid writes cells by that index 0 to 5. Users may
        /// reorder the columns on screen, but Cells[j] still addresses the column by its index, not
        /// its display position. In panel1, gbAll (Fill) is added before panel2 (Top). This order
        /// lets the top bar dock first and the group box take the remaining space. The pickers show
        /// minutes but no seconds, which fits requests that never send seconds.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            this.rbAllData = new RadioButton();
            this.dataGridView1 = new DataGridView();
            this.Index = new DataGridViewTextBoxColumn();
            this.Time = new DataGridViewTextBoxColumn();
            this.Event = new DataGridViewTextBoxColumn();
            this.Reason = new DataGridViewTextBoxColumn();
            this.Phase = new DataGridViewTextBoxColumn();
            this.LeastTime = new DataGridViewTextBoxColumn();
            this.panel4 = new Panel();
            this.lbTo = new Label();
            this.panel2 = new Panel();
            this.btnExport = new Button();
            this.btnReadMeter = new Button();
            this.gbAll = new GroupBox();
            this.panel3 = new Panel();
            this.gbTimeRange = new GroupBox();
            this.dtTimeTo = new DateTimePicker();
            this.dtTimeFrom = new DateTimePicker();
            this.rbSelectTime = new RadioButton();
            this.panel1 = new Panel();
            ((ISupportInitialize)this.dataGridView1).BeginInit();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gbAll.SuspendLayout();
            this.panel3.SuspendLayout();
            this.gbTimeRange.SuspendLayout();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new Point(20, 0x1a);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(0x47, 0x10);
            this.rbAllData.TabIndex = 0x6a;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
            this.dataGridView1.BackgroundColor = Color.White;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Consolas", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(0, 0, 0xc0);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(0xc0, 0xc0, 0xff);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.Index, this.Time, this.Event, this.Reason, this.Phase, this.LeastTime });
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new Font("Consolas", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.NullValue = "1212";
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(0xc0, 0xc0, 0xff);
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new Font("Consolas", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            dataGridViewCellStyle5.ForeColor = Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = Color.FromArgb(0xff, 0xe0, 0xc0);
            dataGridViewCellStyle5.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView1.RowTemplate.Height = 0x17;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(0x3c1, 0x1d4);
            this.dataGridView1.TabIndex = 0x69;
            this.Index.HeaderText = "No.";
            this.Index.Name = "Index";
            this.Index.ReadOnly = true;
            this.Time.HeaderText = "发生时间";
            this.Time.Name = "Time";
            this.Time.ReadOnly = true;
            this.Time.Width = 160;
            this.Event.HeaderText = "事件内容";
            this.Event.Name = "Event";
            this.Event.ReadOnly = true;
            this.Event.Width = 350;
            this.Reason.HeaderText = "原因";
            this.Reason.Name = "Reason";
            this.Reason.ReadOnly = true;
            this.Phase.HeaderText = "相别";
            this.Phase.Name = "Phase";
            this.Phase.ReadOnly = true;
            this.LeastTime.HeaderText = "持续时间";
            this.LeastTime.Name = "LeastTime";
            this.LeastTime.ReadOnly = true;
            this.panel4.Controls.Add(this.dataGridView1);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(3, 0x52);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(0x3c1, 0x1d4);
            this.panel4.TabIndex = 20;
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(0x14b, 0x1c);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(0x11, 0x0c);
            this.lbTo.TabIndex = 0x6d;
            this.lbTo.Text = "到";
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x3c7, 0x31);
            this.panel2.TabIndex = 0;
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(0x72, 11);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(0x61, 0x1a);
            this.btnExport.TabIndex = 0x19;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 11);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(0x61, 0x1a);
            this.btnReadMeter.TabIndex = 0x18;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            this.gbAll.Controls.Add(this.panel4);
            this.gbAll.Controls.Add(this.panel3);
            this.gbAll.Dock = DockStyle.Fill;
            this.gbAll.Location = new Point(0, 0x31);
            this.gbAll.Name = "gbAll";
            this.gbAll.Size = new Size(0x3c7, 0x229);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            this.panel3.Controls.Add(this.gbTimeRange);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(3, 0x11);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(0x3c1, 0x41);
            this.panel3.TabIndex = 0x13;
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Dock = DockStyle.Top;
            this.gbTimeRange.Location = new Point(0, 0);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Size = new Size(0x3c1, 0x3b);
            this.gbTimeRange.TabIndex = 114;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(0x16c, 0x18);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(0x8a, 0x15);
            this.dtTimeTo.TabIndex = 0x7a;
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(0xbb, 0x18);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(0x8a, 0x15);
            this.dtTimeFrom.TabIndex = 121;
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new Point(0x80, 0x1a);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(0x23, 0x10);
            this.rbSelectTime.TabIndex = 0x6b;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x3c7, 0x25a);
            this.panel1.TabIndex = 4;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.ClientSize = new Size(0x3c7, 0x25a);
            base.Controls.Add(this.panel1);
            base.Name = "PowerQulityEventData";
            this.Text = "PowerQulityEventData";
            base.Load += new EventHandler(this.NormalEventData_Load);
            ((ISupportInitialize)this.dataGridView1).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.gbAll.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
