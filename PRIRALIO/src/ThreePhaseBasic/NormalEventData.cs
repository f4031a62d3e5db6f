/*
 * Reads event records from a meter over a serial link and shows them in a three-column grid, with
 * export to a spreadsheet. The read handler takes port, address and timing settings from sys.cfg
 * and does a handshake. It then looks up the command row for event id "01" in a database table and
 * builds either an all-data or a time-range request. The reply goes to DisplayEventInGrid, which
 * clears the grid and fills one row per record. Load translates the labels and column headers, and
 * the main form given to the constructor receives the log lines.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace PRIRALIO.ThreePhaseBasic
{
    /// <summary>
    /// Each read builds its own Protocol object and closes the port in finally, so no connection
    /// survives between clicks. The grid rows are the only result kept between reads.
    /// </summary>
    public class NormalEventData : UserControl
    {
        /// <summary>
        /// Stored as Form, but the constructor only accepts Main_ThreePhaseBasic, so the casts in
        /// btnReadMeter_Click that write log lines succeed.
        /// </summary>
        Form main;
        private RadioButton rbAllData;
        private DataGridView dataGridView1;
        private Panel panel4;
        private Label lbTo;
        private Panel panel2;
        private Button btnReadMeter;
        private GroupBox gbAll;
        private Panel panel3;
        private GroupBox gbTimeRange;
        private RadioButton rbSelectTime;
        private Panel panel1;
        private DataGridViewTextBoxColumn Index;
        private DataGridViewTextBoxColumn Time;
        private DataGridViewTextBoxColumn Event;
        private Button btnExport;
        private DateTimePicker dtTimeTo;
        private DateTimePicker dtTimeFrom;
        Language lang = new Language();
        /// <summary>
        /// Used by DisplayEventInGrid. btnReadMeter_Click declares its own local FormatData with
        /// the same name, and that local builds the request.
        /// </summary>
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked before each request inside the read loop. btnReadMeter_Click sets it back to
        /// false at the start of every read.
        /// </summary>
        Boolean stop = false;
        /// <summary>
        /// Queried with the event id to fetch the ClassID and Obis columns that make up the meter
        /// command.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private System.ComponentModel.IContainer components = null;

        public NormalEventData(Main_ThreePhaseBasic m, bool canread)
        {
            // Must run before btnReadMeter is touched, because the controls are created there.
            InitializeComponent();
            main = m;
            // Only reading depends on canread; export stays enabled.
            btnReadMeter.Enabled = canread;
     
        }

        //将页面中文本转为当地语言
        private void GetLocalLanguage()
        {
            //本地化
            this.Text = lang.GetLanguage("EventData01");
            btnReadMeter.Text = lang.GetLanguage("Read");

            rbAllData.Text = lang.GetLanguage("AllData");
            // The range radio button takes the From text and lbTo sits between the two pickers, so
            // the row reads as From, start picker, To, end picker.
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
            btnExport.Text = lang.GetLanguage("Export");

        }

        /// <summary>
        /// The columns are looked up by the Name values "Index", "Time" and "Event" set in
        /// InitializeComponent. Renaming a column there breaks these lines.
        /// </summary>
        private void NormalEventData_Load(object sender, EventArgs e)
        {
            //语言包
            GetLocalLanguage();
            // Headers are translated at load and replace the designer's default texts.
            dataGridView1.Columns["Index"].HeaderText = lang.GetLanguage("Index");
            dataGridView1.Columns["Time"].HeaderText = lang.GetLanguage("Time");
            dataGridView1.Columns["Event"].HeaderText = lang.GetLanguage("Event");
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //参数
            IniFiles.IniFiles ff = new IniFiles.IniFiles();
            ff.IniFileName = Application.StartupPath + @"\sys.cfg";
            // The settings are read again from sys.cfg in the application's startup folder at
            // every click, not cached in the control.
            string sCom = ff.ReadStrValue("COM", "COM", "COM1");
            // A non-numeric config value throws here, before the wait cursor is set.
            int iBaud = Convert.ToInt32(ff.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleeppingTime = Convert.ToInt32(ff.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaittingTime = Convert.ToInt32(ff.ReadStrValue("COM", "WaittingTime", "1500"));
            uint reading_loop_num = Convert.ToUInt32(ff.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            //参数配置
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ff.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo = ff.ReadStrValue("Config", "MeterNo", "");
            string sPriAddr = ff.ReadStrValue("Config", "PriAddr", "17");
            string sMeterAddr = ff.ReadStrValue("Config", "MeterAddr", "");
            string sPwd = ff.ReadStrValue("Config", "Password", "");

            // The port and addresses are configured before ShakingHand, which the handshake needs.
            pro.SetCom(sCom, iBaud);
            // Addresses are padded to two characters, so "5" becomes "05".
            pro.SetPara(sPriAddr.PadLeft(2, '0'), sMeterAddr.PadLeft(2, '0'), sMeterNo);
            pro.Password = sPwd;
            pro.EK = null;

            pro.SleeppingTime = iSleeppingTime;
            pro.WaittingTime = iWaittingTime;

            string sTmp = "";
            FormatData format = new FormatData();

            try
            {
                // The button stays disabled while Application.DoEvents lets clicks through, so a
                // second read cannot start inside the first.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                //shake hand
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(
                    Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake nothing is read and the grid keeps its previous rows.
                if (!pro.ShakingHand(ref sTmp))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(
                           Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r"
                        );
                    // The text filled in by the failed handshake is used as a language key for the
                    // error dialog.
                    dlg.ErrorDlg(lang.GetLanguage(sTmp));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(
                        Color.Black, lang.GetLanguage("Success") + "\r"
                    );
                string cmd = string.Empty;
                string obis = string.Empty;
                // Only i == 0 runs. Its id "01" selects both the command row and the "EventData01"
                // log text.
                for (int i = 0; i < 1; i++)
                {
                    // Lets the UI process pending messages before each read.
                    Application.DoEvents();
                    if (stop)
                        return;
                    string id = "";
                    switch (i)
                    {
                        case 0:
                            id = "01";
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(
                                 Color.Black,
                                 lang.GetLanguage("EventData" + id) + "......"
                             );
                            break;
                        default:
                            break;
                    }
                    cmd = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    cmd = string.Format(cmd, id);
                    // The loop only sets id to "01", so this selects the command row for that
                    // single event type.
                    DataTable dt = database.GetTable(cmd);
                    // If no command row exists for this id, nothing is sent and the grid is left
                    // as it was.
                    if (dt.Rows.Count == 0)
                        continue;
                    obis = dt.Rows[0]["Obis"].ToString();
                    obis = format.OBISToString(obis);
                    // The request is the row's ClassID, then the OBIS text converted by
                    // OBISToString, then the suffix.
                    cmd = dt.Rows[0]["ClassID"].ToString() + obis + "0200";
                    if (rbAllData.Checked)
                       pro.MeterCmd = cmd;
                     
                    else
                    {
                        int year = dtTimeFrom.Value.Year;
                        int month = dtTimeFrom.Value.Month;
                        int day = dtTimeFrom.Value.Day;
                        // DayOfWeek gives Sunday as 0, so "00" becomes "07" and the week runs
                        // Monday 1 to Sunday 7. For example, Sunday gives "07" and Wednesday gives
                        // "03". Values 1 to 6 are left unchanged.
                        string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // Year is 4 hex digits, and month, day, hour and minute are 2 each. For
                        // example, 2023-12-05 gives "07E70C05". With the padding the string is 24
                        // characters long, the same length DisplayEventInGrid uses to recognise a
                        // time field.
                        string from = year.ToString("X4") + month.ToString("X2") + day.ToString("X2")
                            + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2")
                            + "0000000000";

                        // The end of the range uses the same encoding as the start, taken from
                        // dtTimeTo.
                        year = dtTimeTo.Value.Year;
                        month = dtTimeTo.Value.Month;
                        day = dtTimeTo.Value.Day;
                        week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string to = year.ToString("X4") + month.ToString("X2") + day.ToString("X2")
                            + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2")
                            + "0000000000";

                        // Fixed hex text with the from and to strings inserted in that order. Only
                        // those two parts change between reads.
                        string accesselect = "010204020412000809" + "060000010000FF" +"0F02120000090C"+from+"090C"+to+"0100";
                        // A range read uses "0201" plus the selection, while an all-data read uses
                        // "0200" with no selection.
                        pro.MeterCmd = dt.Rows[0]["ClassID"].ToString() + obis + "0201" + accesselect;
                    }
                    //读表
                    sTmp = pro.Read();

                    #region 显示详细信息
                 
                    // An empty or null reply is logged as a failure and the previous grid contents
                    // stay.
                    if (sTmp == "" || sTmp == null)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(
                          Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                        // With a single pass, continue ends the loop, and finally then closes the
                        // port.
                        continue;
                    }
                    else
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(
                            Color.Black, lang.GetLanguage("Success") + "\r");
                    //解析数据并显示详细信息
                    switch (i)
                    {
                        case 0:
                            // Only the first pass has a parser, so the reply for event id "01"
                            // always goes to DisplayEventInGrid.
                            DisplayEventInGrid(sTmp);
                            break;
                        default:
                            break;
                    }
                    #endregion
                }
            }
            finally
            {
                // This runs on every exit, including a failed handshake, stop or an exception, so
                // the meter is reset, the port closed and the cursor restored.
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
                // The handler can only run while the button is enabled, so this returns it to its
                // state before the click, even when canread was false.
                btnReadMeter.Enabled = true;
            }
        }

        private void DisplayEventInGrid(string s)
        {
            // The grid is cleared first, so the reply "0100" leaves it empty.
            dataGridView1.Rows.Clear();
            // "0100" is taken as a reply with no records and is not passed to GetDetailData_DLMS.
            if (s == "0100")
                return;

                s = format.GetDetailData_DLMS(s);
                // Records are split on '&' and fields on ','. Cell 0 holds the 1-based record
                // number, and field k-1 goes to cell k.
                string[] temp = s.Split(new char[] { '&' });
                for (int i = 0; i < temp.Length; i++)
                {
                    // AllowUserToAddRows is false, so there is no placeholder new row, and
                    // Rows.Count - 1 is always the row just added.
                    dataGridView1.Rows.Add();
                    string[] tmpfrom = temp[i].Split(new char[] { ',' });
                    // The loop runs one more time than there are fields because k = 0 writes the
                    // record number. For example, the record "A,B" as the second record gives cell
                    // 0 "2", cell 1 from A and cell 2 from B.
                    for (int k = 0; k < tmpfrom.Length + 1; k++)
                    {
                        if (k == 0)
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                        else
                        {
                            // A field of any other length is treated as an event code. It is shown
                            // through the "Event"+code translation, or raw if no translation
                            // exists.
                            if (tmpfrom[k-1].Length != 24)
                            {
                                string tmp = lang.GetLanguage("Event" + tmpfrom[k - 1]);
                                if (tmp == "")
                                    tmp = tmpfrom[k - 1];
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[k].Value = tmp;
                            }
                            else
                            {
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[k].Value =
                                        format.FormatDateTime(tmpfrom[k - 1],true,false);
                            }
                        }
                    }
                }
            
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The cursor goes back to default in finally even if SaveToExcel throws.
                this.Cursor = Cursors.WaitCursor;
                // Exports the grid exactly as shown, with translated texts and formatted times.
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
        /// A top panel holds the read and export buttons. Below it, a group holds the time-range
        /// row above a docked, read-only grid. rbAllData starts checked, so reads ask for all data
        /// until rbSelectTime is chosen. The two radio buttons share gbTimeRange, so checking one
        /// clears the other. The pickers show day, month, year, hour and minute, which matches the
        /// fields the request uses.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.rbAllData = new RadioButton();
            this.dataGridView1 = new DataGridView();
            this.Index = new DataGridViewTextBoxColumn();
            this.Time = new DataGridViewTextBoxColumn();
            this.Event = new DataGridViewTextBoxColumn();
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
            this.rbAllData.Location = new Point(23, 18);
            this.rbAllData.Margin = new Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = Color.White;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.Index,
            this.Time,
            this.Event});
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Margin = new Padding(3, 4, 3, 4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = Color.FromArgb(192, 64, 0);
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle4.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(1024, 725);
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
            this.Time.Width = 200;
            // 
            // Event
            // 
            this.Event.HeaderText = "事件内容";
            this.Event.Name = "Event";
            this.Event.ReadOnly = true;
            this.Event.Width = 350;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.dataGridView1);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(3, 84);
            this.panel4.Margin = new Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(1024, 725);
            this.panel4.TabIndex = 20;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(386, 21);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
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
            this.panel2.Size = new Size(1030, 55);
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
            this.btnExport.TabIndex = 26;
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
            // gbAll
            // 
            this.gbAll.Controls.Add(this.panel4);
            this.gbAll.Controls.Add(this.panel3);
            this.gbAll.Dock = DockStyle.Fill;
            this.gbAll.Location = new Point(0, 55);
            this.gbAll.Margin = new Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new Padding(3, 4, 3, 4);
            this.gbAll.Size = new Size(1030, 813);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gbTimeRange);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(3, 20);
            this.panel3.Margin = new Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1024, 64);
            this.panel3.TabIndex = 19;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Dock = DockStyle.Top;
            this.gbTimeRange.Location = new Point(0, 0);
            this.gbTimeRange.Margin = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new Size(1024, 55);
            this.gbTimeRange.TabIndex = 114;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(423, 15);
            this.dtTimeTo.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(160, 23);
            this.dtTimeTo.TabIndex = 120;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(218, 15);
            this.dtTimeFrom.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(160, 23);
            this.dtTimeFrom.TabIndex = 119;
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new Point(149, 18);
            this.rbSelectTime.Margin = new Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1030, 868);
            this.panel1.TabIndex = 4;
            // 
            // NormalEventData
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(1030, 868);
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "NormalEventData";
            this.Text = "NormalEventData";
            this.Load += new EventHandler(this.NormalEventData_Load);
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
