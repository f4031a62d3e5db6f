/*
 * Reads one kind of event log from a meter through the Protocol library's DLMS mode and shows the
 * records in a four-column grid that can be exported. A read click takes serial settings and
 * addresses from sys.cfg, handshakes, looks up the event's class and OBIS code in the
 * Command_DLMS_Event table, and sends either a read-all command or a time-range command built from
 * the two date pickers. A non-empty reply goes to DisplayEventInGrid, which splits it into records
 * and turns each event code and value into translated, scaled text. Progress is written to the
 * owner's log through the stored main reference, and each read that gets past the settings ends in
 * the finally block that resets the meter and closes the port. Visible texts come from the shared
 * Language instance and are set on Load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Protocol;
using Database;

namespace PRIRALIO.SiglePhaseDlms
{
    /// <summary>
    /// Hosted by Main_SiglePhaseDlms, which passes itself in so this control can write to its log.
    /// The grid's column order decides which cell each decoded field lands in.
    /// </summary>
    public class PowerGridEventData : UserControl
    {
        Form main;
        /// <summary>
        /// The owner is stored as a Form and cast back to Main_SiglePhaseDlms for logging. canread
        /// only enables or disables the read button.
        /// </summary>
        public PowerGridEventData(Main_SiglePhaseDlms m, bool canread)
        {
            InitializeComponent();
            main = m;
            // Must follow InitializeComponent, which creates the button.
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Every label, log line and cell text is looked up here by key. The grid code treats an
        /// empty lookup result as a missing translation.
        /// </summary>
        Language lang = new Language();
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails, with the handshake's result string used
        /// as the language key.
        /// </summary>
        MyDlg dlg = new MyDlg();
        bool stop = false;
        /// <summary>
        /// Source of the per-event command rows. Only the Obis and ClassID columns of the first
        /// matching row are used.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
       
        /// <summary>
        /// Replaces the designer's default texts with translated ones. It is called from Load, so
        /// the texts are set before the control is first shown.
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
        /// Runs once when the control loads: control texts first, then the four grid headers.
        /// </summary>
        private void NormalEventData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // These column names must match the Name values set in InitializeComponent, or the
            // indexer returns null and this throws.
            dataGridView1.Columns["Index"].HeaderText = lang.GetLanguage("Index");
            dataGridView1.Columns["Time"].HeaderText = lang.GetLanguage("Time");
            dataGridView1.Columns["Event"].HeaderText = lang.GetLanguage("Event");
            dataGridView1.Columns["EventData"].HeaderText = lang.GetLanguage("Data");
        }

        /// <summary>
        /// Runs the whole read on the UI thread: settings, handshake, one pass per event kind,
        /// display, then cleanup in finally. The button stays disabled while it runs, so a click
        /// processed by DoEvents cannot start a second read on the same port.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Every setting is read from sys.cfg in the startup folder, with the third argument as
            // the fallback when a key is missing. For example, an absent BaudRate gives 1200.
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            ifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ifile.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block. A non-numeric config value throws before
            // the port is opened or the cursor is changed.
            int baudRate = Convert.ToInt32(ifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(ifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(ifile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            // Convert.ToBoolean accepts "True" or "False" in any letter case. Any other text
            // throws, and since this is still before the try block, the port is never configured.
            protocol.RS485 = Convert.ToBoolean(ifile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ifile.ReadStrValue("Config", "MeterNo", "");
            string PriAddress = ifile.ReadStrValue("Config", "PriAddr", "17");
            string CollectorAddress = ifile.ReadStrValue("Config", "MeterAddr", "");
            string Password = ifile.ReadStrValue("Config", "Password", "");

            protocol.SetCom(port, baudRate);
            // Addresses are sent as at least two characters; "7" becomes "07".
            protocol.SetPara(PriAddress.PadLeft(2, '0'), CollectorAddress.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.EK = null;
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waittingTime;

            // Filled by ShakingHand through ref. On failure its text becomes the language key for
            // the error dialog.
            String result = "";
            // This local FormatData does the OBIS conversion below. DisplayEventInGrid uses the
            // field of the same name instead.
            FormatData format = new FormatData();

            try
            {
                // The cursor and button change inside the try block so finally restores them on
                // every exit.
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // The early return on failure still passes through the finally block, so the meter
                // is reset and the port closed.
                if (!protocol.ShakingHand(ref result))
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                else
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                }
                string sql = string.Empty;
                string readAllCmd = string.Empty;
                // This loop runs once, for k = 0. "05" matches the "EventData05" title. Adding an
                // event kind needs a new case here and in the display switch below.
                for (int k = 0; k <1; k++)
                {
                    // Pumps the message queue before each pass. The stop flag, reset above so an
                    // earlier stop does not cancel a new read, is checked straight after.
                    Application.DoEvents();
                    // Returning here also passes through finally, so a stopped read still resets
                    // the meter and closes the port.
                    if (stop) return;

                    string ModuleEventID = "";
                    switch (k)
                    {
                        case 0:
                             ModuleEventID = "05";
                             ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData" + ModuleEventID) + "......");
                            break;
                        
                    }
                    // Looks up the command row for the chosen event ID. For k = 0 the query
                    // becomes EventID='05'.
                    sql = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    sql = string.Format(sql, ModuleEventID);
                    DataTable dt = database.GetTable(sql);
                    // If no command row exists for this event, nothing is read or logged, and the
                    // grid keeps its previous rows.
                    if (dt.Rows.Count == 0)
                    {
                    }
                    else
                    {
                        // The stored Obis text is converted by OBISToString into the form the
                        // command needs. sql is reused as a plain string holder here and again for
                        // the reply.
                        sql = dt.Rows[0]["Obis"].ToString();
                        sql = format.OBISToString(sql);
                        // The read-all command and the range command at 149 share the ClassID and
                        // OBIS prefix. They differ only in the suffix and the appended selector.
                        readAllCmd = dt.Rows[0]["ClassID"].ToString() + sql + "0200";

                        // rbAllData starts checked, so a read without touching the radio buttons
                        // asks for every record.
                        if (rbAllData.Checked)
                        {
                            protocol.MeterCmd = readAllCmd;
                        }
                        else
                        {
                            // Only date, weekday, hour and minute are taken from the picker.
                            // Seconds are never encoded.
                            int year = dtTimeFrom.Value.Year;
                            int month = dtTimeFrom.Value.Month;
                            int day = dtTimeFrom.Value.Day;
                            // DayOfWeek gives 0 for Sunday, so "0" pads to "00" and is rewritten
                            // to "07", while Monday to Saturday stay "01" to "06". Only Sunday can
                            // produce "00", so the Replace touches nothing else.
                            string week = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                            // Each time is 24 hex digits: year (4), month, day, weekday, hour and
                            // minute (2 each), then ten zero digits. For example, minute 45
                            // becomes "2D". Changing any field width shifts every later byte of
                            // the selector.
                            string timeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week
                                + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                            // The end time is encoded exactly like the start time, reusing the
                            // same local variables.
                            year = dtTimeTo.Value.Year;
                            month = dtTimeTo.Value.Month;
                            day = dtTimeTo.Value.Day;
                            week = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                            string timeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week
                                + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                            // Both times are spliced into this fixed selector in from-then-to
                            // order. The picker values are used as they are, with no check that
                            // the start is earlier than the end.
                            string selector = "010204020412000809060000010000FF0F02120000090C" + timeFrom + "090C" + timeTo + "0100";
                            // Unlike readAllCmd, which ends in "0200", this command ends in "0201"
                            // and then carries the selector. Both take the same ClassID and
                            // converted OBIS text from the row.
                            protocol.MeterCmd = dt.Rows[0]["ClassID"].ToString() + sql + "0201" + selector;
                        }

                        // The reply replaces the OBIS text in sql. The read uses the MeterCmd set
                        // just above.
                        sql = protocol.Read();
                        // On an empty or null reply only the failure is logged. The grid is not
                        // cleared.
                        if (sql == ""||sql==null)
                        {
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                        }
                        else
                        {
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            // Dispatches on the same k as the first switch, so each event kind
                            // gets its own display routine.
                            switch (k)
                            {
                                case 0:
                                    DisplayEventInGrid(sql);
                                    break;
                               
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including failed handshakes and exceptions thrown while
                // reading or displaying.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Turns a raw integer string into display text: the value times ten to the scaler, then a
        /// space and the trimmed unit when one is given. For example, "1234" with scaler -1 and
        /// unit "V" gives "123.4 V".
        /// </summary>
        public string GetValueWithScalerAndUnit(string data, int scaler, string unit)
        {
            String ret = "";
            // An empty value is returned as it is, so missing data shows as a blank cell instead
            // of throwing.
            if (data == "")
                return data;
            else
            {
                // Scales the raw integer by a power of ten. For example, "2500" with scaler -3
                // gives "2.5", and with scaler 0 the value is unchanged. A non-integer string
                // throws. The decimal separator follows the current culture.
                ret = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
                // An empty unit adds nothing, so no trailing space is left.
                if (unit != "")
                {
                    ret += " " + unit.Trim();
                }
                return ret;
            }
        }
        /// <summary>
        /// Fills the grid from a reply: one row per '&amp;'-separated record, numbered from 1, with
        /// the time, the translated event name and the decoded event data. Each call replaces the
        /// grid contents.
        /// </summary>
        private void DisplayEventInGrid(string s)
        {
            // Assigned in every branch of the data switch before it is written, so no text carries
            // over from the previous record.
            string strEvent = "";
            // The grid is cleared before the empty-reply check, so an empty reply leaves an empty
            // table.
            dataGridView1.Rows.Clear();
            // 查看是否有结果
            if (s == "0100") return;
            // GetDetailData_DLMS turns the raw reply into the '&' and ',' separated text split
            // below.
            s = format.GetDetailData_DLMS(s);

            // Records are separated by '&' and fields by ','. The field order is time, event code,
            // then event data.
            string[] t = s.Split('&');
            // Set in the Event column of each record and read in the data column of the same
            // record. A record that reaches the data column has at least three fields, so it has
            // always passed through the Event column first.
            int iEventCode = 0;
            
            for (int i = 0; i < t.Length; i++)
            {
                // AllowUserToAddRows is false, so the row just added is always the last one, and
                // Rows.Count - 1 addresses it.
                dataGridView1.Rows.Add();
                string[] type = t[i].Split(',');
                // The loop runs one past the field count, so column 0 gets the row number and
                // field j-1 goes to column j. A record with fewer than three fields leaves later
                // cells empty. Fields beyond the third are ignored.
                for (int j = 0; j < type.Length + 1; j++)
                {
                    switch (j)
                    {
                        case 0:
                            // Row numbers count records in reply order, starting at 1.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                            break;
                        case 1://Time
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = format.FormatDateTime(type[j - 1],true,false);
                            break;
                        case 2://Event
                            // The code is parsed in the Event column so that the data column,
                            // visited next, can decode by it. A non-numeric code throws and stops
                            // filling the grid.
                            iEventCode = Convert.ToInt16(type[j - 1]);
                            // The translation key uses the field text as received, while the
                            // switch below uses the parsed number. For example, a code field of
                            // "63" looks up "Event63".
                            String ss = lang.GetLanguage("Event" + type[j - 1]);
                            // When no translation exists, the raw event code is shown instead.
                            if (ss == "") ss = type[j - 1];
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = ss;
                            break;
                        case 3:
                            // Chooses how to show the data by the event code parsed in the
                            // previous column. Each branch joins a translated label with the raw
                            // or scaled field.
                            switch (iEventCode)
                            {
                                // Code 20 shows a translated type name keyed by the raw value
                                // instead of a number, such as "ProgramType3" for a field of "3".
                                case 20:
                                    strEvent = lang.GetLanguage("ProgramType" + type[j - 1]);
                                    break;
                                case 62:
                                case 63:     //过载事件
                                    // Scaler -3 turns a raw "2500" into "2.5 kW".
                                    strEvent = lang.GetLanguage("OverLoadValue") + "=" + GetValueWithScalerAndUnit(type[j - 1], -3, "kW");
                                    break;
                                case 64:     //断合闸事件
                                    string opCode = type[j - 1];
                                    // Several operation codes share one text. Any code outside 0
                                    // to 6 shows the "Unknow" text.
                                    if (opCode == "0") strEvent = lang.GetLanguage("remote_reconnect");
                                    else if (opCode == "1") strEvent = lang.GetLanguage("remote_disconnect");
                                    else if (opCode == "2") strEvent = lang.GetLanguage("remote_disconnect");
                                    else if (opCode == "3") strEvent = lang.GetLanguage("remote_reconnect");
                                    else if (opCode == "4") strEvent = lang.GetLanguage("manual_reconnect");
                                    else if (opCode == "5") strEvent = lang.GetLanguage("manual_disconnect");
                                    else if (opCode == "6") strEvent = lang.GetLanguage("local_disconnect");
                                    else strEvent = lang.GetLanguage("Unknow");
                                    break;
                                case 85:    //掉电事件
                                case 86:
                                    // Power-off counts are shown as received, with no scaling or
                                    // unit.
                                    strEvent = lang.GetLanguage("NoPowerTimes") + "=" + type[j - 1];
                                    break;
                                case 88:
                                case 89:
                                case 90:
                                case 91:
                                case 92:
                                case 93:
                                    // Counts for codes 88 to 93 are also shown raw.
                                    strEvent = lang.GetLanguage("Counts") + "=" + type[j - 1];
                                    break;
                                case 96:    //起始瞬时失压值
                                case 98:    //起始瞬时欠压值
                                case 100:    //起始瞬时断相值
                                    // Voltages use scaler -2, so a raw "23012" shows as "230.12
                                    // V".
                                    strEvent = lang.GetLanguage("NoPowerBeginVoltage") + "=" + GetValueWithScalerAndUnit(type[j - 1], -2, "V");
                                    break;
                                case 97:    //失压最低电压
                                case 99:    //欠压最低电压
                                case 101:    //断相最低电压
                                case 115:
                                case 117:
                                case 119:
                                    // Codes 115, 117 and 119 share the minimum-value label with
                                    // 97, 99 and 101, and all use scaler -2 with V.
                                    strEvent = lang.GetLanguage("MinValue") + "=" + GetValueWithScalerAndUnit(type[j - 1], -2, "V");
                                    break;
                                case 104:
                                case 106:
                                case 108:
                                    strEvent = lang.GetLanguage("OverPowerBeginVoltage") + "=" + GetValueWithScalerAndUnit(type[j - 1], -2, "V");
                                    break;
                                case 105:
                                case 107:
                                case 109:

                                    strEvent = lang.GetLanguage("MaxValue") + "=" + GetValueWithScalerAndUnit(type[j - 1], -2, "V");
                                    break;
                                case 114:
                                case 116:
                                case 118:
                                    strEvent = lang.GetLanguage("CutPhaseBeginVoltage") + "=" + GetValueWithScalerAndUnit(type[j - 1], -2, "V");
                                    break;
                                case 142:
                                case 143:
                                    // Scaler 0 leaves the value unchanged, so a raw "30" shows as
                                    // "30 min.".
                                    strEvent = lang.GetLanguage("LeastTime") + "=" + GetValueWithScalerAndUnit(type[j - 1], 0, "min.");
                                    break;
                                // Any code not listed leaves the data cell blank.
                                default:
                                    strEvent = "";
                                    break;
                            }
                            // A raw 65535 blanks the data cell whatever the event. It is applied
                            // after the switch so it overrides any decoded text.
                            if (type[j - 1] == "65535") strEvent = "";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = strEvent;
                            
                            break;
                    }
                }
            }

        }
        /// <summary>
        /// Exports whatever the grid holds. The wait cursor is restored in finally even if saving
        /// throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports the grid as currently shown, including translated text and blanked
                // cells.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Designer component container. It stays null unless components are added, which Dispose
        /// checks for.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes contained components only on explicit disposal, then the base control.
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
        /// Builds the layout: a top panel with the read and export buttons, then the time-range
        /// group above a fill-docked grid. The column Name values set here are the keys Load uses.
        /// The column order Index, Time, Event, EventData is the cell order DisplayEventInGrid
        /// writes to.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle alternatingRowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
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
            alternatingRowsStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            columnHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersStyle.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            columnHeadersStyle.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            columnHeadersStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            columnHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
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
            rowHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersStyle.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            rowHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersStyle.NullValue = "1212";
            rowHeadersStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            rowHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dataGridView1.RowHeadersVisible = false;
            rowsStyle.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = System.Drawing.Color.Black;
            rowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            rowsStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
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

        /// <summary>
        /// Starts checked, which makes read-all the default mode.
        /// </summary>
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
        /// <summary>
        /// Both pickers use the dd/MM/yyyy HH:mm format, which matches the minute resolution of the
        /// encoded selector.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
        /// <summary>
        /// AllowUserToOrderColumns changes only the display order, so the cell indices 0 to 3 used
        /// when filling rows keep pointing at these columns.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Index;
        private System.Windows.Forms.DataGridViewTextBoxColumn Time;
        private System.Windows.Forms.DataGridViewTextBoxColumn Event;
        private System.Windows.Forms.DataGridViewTextBoxColumn EventData;
    }
}
