using System.Windows.Forms;

namespace PRIRALIO.SinglePhaseBasic
{
    partial class TOU
    {
        private System.ComponentModel.IContainer components = null;

        private FlowLayoutPanel pnTop;
        private Button btnOpen, btnSave, btnReadMeter, btnWrite, btnExportCfg, btnInitUI;
        private CheckBox ckTOU, ckDaylightSaving;
        private GroupBox groupBox1, gbSelect, gbActiveTou, groupBox3;
        private Label lbTouName;
        private TextBox txtTOUName;
        private RadioButton rbCurrentTou, rbBakTou, rbActiveTouNow, rbActiveTouTime;
        private DateTimePicker dtActiveTouClock;
        private Panel panel1;
        private ComboBox cmbTarriffSwitch, cmb240V;
        private TabControl tabControl1;
        private TabPage tabPage1, tabPage2, tabPage3, tabPage4, tabPage5;
        // Day profiles
        private Label lbDayProfileNumber, lbNums, lbTou;
        private NumericUpDown numDayProfileNum;
        private ComboBox cbNums;
        private Button btnAddDayProfile, btnDelDayProfile;
        private DataGridView Grid_DayProfile, dataGridView1;
        private DataGridViewTextBoxColumn DayProfile_Index, DayProfile_Data, DayProfile_WData, Index, TimeDay;
        private DataGridViewButtonColumn DayProfile_Edit;
        private DataGridViewComboBoxColumn TariffDay;
        // Weeks
        private Label lbWeek1, lbWeek2, lbWeek3, lbWeek4, lbWeek5, lbWeek6, lbWeek7;
        private ComboBox cbTou1, cbTou2, cbTou3, cbTou4, cbTou5, cbTou6, cbTou7, TempComboBox_Week;
        private Button btnWeekProfile_Add, btnWeekProfile_Delete;
        private DataGridView Grid_WeekProfile;
        // Seasons
        private Label lbBeginDate, lbWeekTou;
        private DateTimePicker dtSeasonDate;
        private ComboBox cbWeek, TempComboBox_Season;
        private Button btnSeasonProfile_Add, btnSeasonProfile_Delete;
        private DataGridView Grid_SeasonProfile;
        // Holidays
        private Label lbFixHoliday, lbSpeHoliday, lbTou1, lbTou2;
        private DateTimePicker dtFixHoliday, dtSpeHoliday;
        private ComboBox cbDT_FixHoliday, cbDT_SpeHoliday, TempComboBox_FixHoliday, TempComboBox_SpeHoliday;
        private Button btnFixHoliday_Add, btnFixHoliday_Delete, btnSpeHoliday_Add, btnSpeHoliday_Delete;
        private DataGridView gridFixDay, gridSpeDay;
        private ContextMenuStrip cmsFixDay, cmsSpeDay, cmsDST;
        private ToolStripMenuItem deleteAllToolStripMenuItem, toolStripMenuItem1, newToolStripMenuItem, deleteToolStripMenuItem;
        // Daylight saving
        private Label label2, label3, label14, label15;
        private TextBox txtStartYear;
        private ComboBox cmbFF;
        private DateTimePicker dateTimePicker1, dateTimePicker2;
        private Button btnAdd;
        private DataGridView dataGridView2;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();

            this.btnOpen = new Button { Name = "btnOpen", AutoSize = true };
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            this.btnSave = new Button { Name = "btnSave", AutoSize = true };
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnReadMeter = new Button { Name = "btnReadMeter", AutoSize = true };
            this.btnWrite = new Button { Name = "btnWrite", AutoSize = true };
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            this.btnExportCfg = new Button { Name = "btnExportCfg", AutoSize = true };
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            this.btnInitUI = new Button { Name = "btnInitUI", AutoSize = true };
            this.btnInitUI.Click += new System.EventHandler(this.btnInitUI_Click);
            this.ckTOU = new CheckBox { Name = "ckTOU", AutoSize = true, Checked = true };
            this.ckDaylightSaving = new CheckBox { Name = "ckDaylightSaving", AutoSize = true };

            this.lbTouName = new Label { Name = "lbTouName", AutoSize = true, Location = new System.Drawing.Point(8, 22) };
            this.txtTOUName = new TextBox { Name = "txtTOUName", Location = new System.Drawing.Point(8, 40), Width = 150 };
            this.groupBox1 = new GroupBox { Name = "groupBox1", Size = new System.Drawing.Size(170, 70) };
            this.groupBox1.Controls.AddRange(new Control[] { this.lbTouName, this.txtTOUName });

            this.rbCurrentTou = new RadioButton { Name = "rbCurrentTou", AutoSize = true, Location = new System.Drawing.Point(8, 20) };
            this.rbBakTou = new RadioButton { Name = "rbBakTou", AutoSize = true, Location = new System.Drawing.Point(8, 42), Checked = true };
            this.rbBakTou.CheckedChanged += new System.EventHandler(this.rbBakTou_CheckedChanged);
            this.gbSelect = new GroupBox { Name = "gbSelect", Size = new System.Drawing.Size(170, 70) };
            this.gbSelect.Controls.AddRange(new Control[] { this.rbCurrentTou, this.rbBakTou });

            this.rbActiveTouNow = new RadioButton { Name = "rbActiveTouNow", AutoSize = true, Location = new System.Drawing.Point(8, 20), Checked = true };
            this.rbActiveTouNow.CheckedChanged += new System.EventHandler(this.rbActiveTouNow_CheckedChanged);
            this.rbActiveTouTime = new RadioButton { Name = "rbActiveTouTime", AutoSize = true, Location = new System.Drawing.Point(8, 42) };
            this.dtActiveTouClock = new DateTimePicker { Name = "dtActiveTouClock", Location = new System.Drawing.Point(150, 40), Width = 150, Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss" };
            this.gbActiveTou = new GroupBox { Name = "gbActiveTou", Size = new System.Drawing.Size(310, 70) };
            this.gbActiveTou.Controls.AddRange(new Control[] { this.rbActiveTouNow, this.rbActiveTouTime, this.dtActiveTouClock });
            this.gbActiveTou.Enter += new System.EventHandler(this.gbActiveTou_Enter);

            this.cmbTarriffSwitch = new ComboBox { Name = "cmbTarriffSwitch", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(8, 20), Width = 120 };
            this.cmb240V = new ComboBox { Name = "cmb240V", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(8, 42), Width = 120 };
            this.groupBox3 = new GroupBox { Name = "groupBox3", Size = new System.Drawing.Size(140, 70) };
            this.groupBox3.Controls.AddRange(new Control[] { this.cmbTarriffSwitch, this.cmb240V });
            this.panel1 = new Panel { Name = "panel1", Size = new System.Drawing.Size(145, 72), Visible = false };
            this.panel1.Controls.Add(this.groupBox3);

            this.pnTop = new FlowLayoutPanel { Name = "pnTop", Dock = DockStyle.Top, AutoSize = true };
            this.pnTop.Controls.AddRange(new Control[] { this.btnOpen, this.btnSave, this.btnReadMeter, this.btnWrite, this.btnExportCfg, this.btnInitUI,
                this.ckTOU, this.ckDaylightSaving, this.groupBox1, this.gbSelect, this.gbActiveTou, this.panel1 });

            // Day profiles: the list of profiles, and below it the editor of one profile's spans.
            this.lbDayProfileNumber = new Label { Name = "lbDayProfileNumber", AutoSize = true };
            this.numDayProfileNum = new NumericUpDown { Name = "numDayProfileNum", Width = 50 };
            this.numDayProfileNum.ValueChanged += new System.EventHandler(this.numDayProfileNum_ValueChanged);
            this.numDayProfileNum.Enter += new System.EventHandler(this.numDayProfileNum_Enter);
            this.lbNums = new Label { Name = "lbNums", AutoSize = true };
            this.cbNums = new ComboBox { Name = "cbNums", DropDownStyle = ComboBoxStyle.DropDownList, Width = 60 };
            this.cbNums.SelectedIndexChanged += new System.EventHandler(this.cbNums_SelectedIndexChanged);
            this.btnAddDayProfile = new Button { Name = "btnAddDayProfile", AutoSize = true };
            this.btnAddDayProfile.Click += new System.EventHandler(this.btnAddDayProfile_Click);
            this.btnDelDayProfile = new Button { Name = "btnDelDayProfile", AutoSize = true };
            this.btnDelDayProfile.Click += new System.EventHandler(this.btnDelDayProfile_Click);
            this.lbTou = new Label { Name = "lbTou", AutoSize = true };
            this.DayProfile_Index = new DataGridViewTextBoxColumn { Name = "DayProfile_Index", ReadOnly = true, Width = 60 };
            this.DayProfile_Data = new DataGridViewTextBoxColumn { Name = "DayProfile_Data", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
            this.DayProfile_Edit = new DataGridViewButtonColumn { Name = "DayProfile_Edit", Width = 60 };
            this.DayProfile_WData = new DataGridViewTextBoxColumn { Name = "DayProfile_WData", Visible = false };
            this.Grid_DayProfile = NewGrid("Grid_DayProfile", DockStyle.Fill);
            this.Grid_DayProfile.Columns.AddRange(new DataGridViewColumn[] { this.DayProfile_Index, this.DayProfile_Data, this.DayProfile_Edit, this.DayProfile_WData });
            this.Grid_DayProfile.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.Grid_DayProfile.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.Grid_DayProfile.CellContentClick += new DataGridViewCellEventHandler(this.Grid_DayProfile_CellContentClick);
            this.Index = new DataGridViewTextBoxColumn { Name = "Index", ReadOnly = true, Width = 60 };
            this.TimeDay = new DataGridViewTextBoxColumn { Name = "TimeDay", Width = 100 };
            this.TariffDay = new DataGridViewComboBoxColumn { Name = "TariffDay", Width = 100 };
            this.dataGridView1 = NewGrid("dataGridView1", DockStyle.Right);
            this.dataGridView1.Width = 300;
            this.dataGridView1.ReadOnly = false;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.Index, this.TimeDay, this.TariffDay });
            this.dataGridView1.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.tabPage1 = new TabPage { Name = "tabPage1" };
            this.tabPage1.Controls.AddRange(new Control[] { this.Grid_DayProfile, this.dataGridView1,
                Flow(this.lbDayProfileNumber, this.numDayProfileNum, this.lbNums, this.cbNums, this.btnAddDayProfile, this.btnDelDayProfile, this.lbTou) });

            // Weeks: one day profile a weekday.
            this.lbWeek1 = new Label { Name = "lbWeek1", AutoSize = true };
            this.lbWeek2 = new Label { Name = "lbWeek2", AutoSize = true };
            this.lbWeek3 = new Label { Name = "lbWeek3", AutoSize = true };
            this.lbWeek4 = new Label { Name = "lbWeek4", AutoSize = true };
            this.lbWeek5 = new Label { Name = "lbWeek5", AutoSize = true };
            this.lbWeek6 = new Label { Name = "lbWeek6", AutoSize = true };
            this.lbWeek7 = new Label { Name = "lbWeek7", AutoSize = true };
            this.cbTou1 = NewCombo("cbTou1");
            this.cbTou2 = NewCombo("cbTou2");
            this.cbTou3 = NewCombo("cbTou3");
            this.cbTou4 = NewCombo("cbTou4");
            this.cbTou5 = NewCombo("cbTou5");
            this.cbTou6 = NewCombo("cbTou6");
            this.cbTou7 = NewCombo("cbTou7");
            this.btnWeekProfile_Add = new Button { Name = "btnWeekProfile_Add", AutoSize = true };
            this.btnWeekProfile_Add.Click += new System.EventHandler(this.btnWeekProfile_Add_Click);
            this.btnWeekProfile_Delete = new Button { Name = "btnWeekProfile_Delete", AutoSize = true, Enabled = false };
            this.btnWeekProfile_Delete.Click += new System.EventHandler(this.btnWeekProfile_Delete_Click);
            this.Grid_WeekProfile = NewGrid("Grid_WeekProfile", DockStyle.Fill);
            for (int i = 0; i < 8; i++) this.Grid_WeekProfile.Columns.Add("Week" + i, "");
            this.Grid_WeekProfile.RowsAdded += new DataGridViewRowsAddedEventHandler(this.Grid_WeekProfile_RowsAdded);
            this.Grid_WeekProfile.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.Grid_WeekProfile_RowsRemoved);
            this.Grid_WeekProfile.CellEnter += new DataGridViewCellEventHandler(this.Grid_WeekProfile_CellEnter);
            this.Grid_WeekProfile.CellLeave += new DataGridViewCellEventHandler(this.Grid_WeekProfile_CellLeave);
            this.TempComboBox_Week = NewCombo("TempComboBox_Week");
            this.TempComboBox_Week.Visible = false;
            this.TempComboBox_Week.SelectedIndexChanged += new System.EventHandler(this.TempComboBox_Week_SelectedIndexChanged);
            this.tabPage2 = new TabPage { Name = "tabPage2" };
            this.tabPage2.Controls.AddRange(new Control[] { this.Grid_WeekProfile,
                Flow(this.lbWeek1, this.cbTou1, this.lbWeek2, this.cbTou2, this.lbWeek3, this.cbTou3, this.lbWeek4, this.cbTou4, this.lbWeek5, this.cbTou5,
                    this.lbWeek6, this.cbTou6, this.lbWeek7, this.cbTou7, this.btnWeekProfile_Add, this.btnWeekProfile_Delete) });

            // Seasons: the date each one starts and its week.
            this.lbBeginDate = new Label { Name = "lbBeginDate", AutoSize = true };
            this.dtSeasonDate = new DateTimePicker { Name = "dtSeasonDate", Width = 80, Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM" };
            this.lbWeekTou = new Label { Name = "lbWeekTou", AutoSize = true };
            this.cbWeek = NewCombo("cbWeek");
            this.btnSeasonProfile_Add = new Button { Name = "btnSeasonProfile_Add", AutoSize = true };
            this.btnSeasonProfile_Add.Click += new System.EventHandler(this.btnSeasonProfile_Add_Click);
            this.btnSeasonProfile_Delete = new Button { Name = "btnSeasonProfile_Delete", AutoSize = true, Enabled = false };
            this.btnSeasonProfile_Delete.Click += new System.EventHandler(this.btnSeasonProfile_Delete_Click);
            this.Grid_SeasonProfile = NewGrid("Grid_SeasonProfile", DockStyle.Fill);
            for (int i = 0; i < 3; i++) this.Grid_SeasonProfile.Columns.Add("Season" + i, "");
            this.Grid_SeasonProfile.RowsAdded += new DataGridViewRowsAddedEventHandler(this.Grid_SeasonProfile_RowsAdded);
            this.Grid_SeasonProfile.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.Grid_SeasonProfile_RowsRemoved);
            this.Grid_SeasonProfile.CellEnter += new DataGridViewCellEventHandler(this.Grid_SeasonProfile_CellEnter);
            this.Grid_SeasonProfile.CellLeave += new DataGridViewCellEventHandler(this.Grid_SeasonProfile_CellLeave);
            this.TempComboBox_Season = NewCombo("TempComboBox_Season");
            this.TempComboBox_Season.Visible = false;
            this.TempComboBox_Season.SelectedIndexChanged += new System.EventHandler(this.TempComboBox_Season_SelectedIndexChanged);
            this.tabPage3 = new TabPage { Name = "tabPage3" };
            this.tabPage3.Controls.AddRange(new Control[] { this.Grid_SeasonProfile,
                Flow(this.lbBeginDate, this.dtSeasonDate, this.lbWeekTou, this.cbWeek, this.btnSeasonProfile_Add, this.btnSeasonProfile_Delete) });

            // Holidays: fixed ones (every year) on the left, special ones (one date) on the right.
            this.lbFixHoliday = new Label { Name = "lbFixHoliday", AutoSize = true };
            this.dtFixHoliday = new DateTimePicker { Name = "dtFixHoliday", Width = 80, Format = DateTimePickerFormat.Custom, CustomFormat = "MM/dd" };
            this.lbTou1 = new Label { Name = "lbTou1", AutoSize = true };
            this.cbDT_FixHoliday = NewCombo("cbDT_FixHoliday");
            this.btnFixHoliday_Add = new Button { Name = "btnFixHoliday_Add", AutoSize = true };
            this.btnFixHoliday_Add.Click += new System.EventHandler(this.btnFixHoliday_Add_Click);
            this.btnFixHoliday_Delete = new Button { Name = "btnFixHoliday_Delete", AutoSize = true, Enabled = false };
            this.btnFixHoliday_Delete.Click += new System.EventHandler(this.btnFixHoliday_Delete_Click);
            this.deleteAllToolStripMenuItem = new ToolStripMenuItem("Delete all") { Name = "deleteAllToolStripMenuItem" };
            this.deleteAllToolStripMenuItem.Click += new System.EventHandler(this.deleteAllToolStripMenuItem_Click);
            this.cmsFixDay = new ContextMenuStrip(this.components) { Name = "cmsFixDay" };
            this.cmsFixDay.Items.Add(this.deleteAllToolStripMenuItem);
            this.gridFixDay = NewGrid("gridFixDay", DockStyle.Fill);
            for (int i = 0; i < 3; i++) this.gridFixDay.Columns.Add("Fix" + i, "");
            this.gridFixDay.ContextMenuStrip = this.cmsFixDay;
            this.gridFixDay.RowsAdded += new DataGridViewRowsAddedEventHandler(this.gridFixDay_RowsAdded);
            this.gridFixDay.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.gridFixDay_RowsRemoved);
            this.gridFixDay.CellEnter += new DataGridViewCellEventHandler(this.gridFixDay_CellEnter);
            this.gridFixDay.CellLeave += new DataGridViewCellEventHandler(this.gridFixDay_CellLeave);
            this.TempComboBox_FixHoliday = NewCombo("TempComboBox_FixHoliday");
            this.TempComboBox_FixHoliday.Visible = false;
            this.TempComboBox_FixHoliday.SelectedIndexChanged += new System.EventHandler(this.TempComboBox_FixHoliday_SelectedIndexChanged);
            this.lbSpeHoliday = new Label { Name = "lbSpeHoliday", AutoSize = true };
            this.dtSpeHoliday = new DateTimePicker { Name = "dtSpeHoliday", Width = 90, Format = DateTimePickerFormat.Custom, CustomFormat = "MM/dd/yy" };
            this.lbTou2 = new Label { Name = "lbTou2", AutoSize = true };
            this.cbDT_SpeHoliday = NewCombo("cbDT_SpeHoliday");
            this.btnSpeHoliday_Add = new Button { Name = "btnSpeHoliday_Add", AutoSize = true };
            this.btnSpeHoliday_Add.Click += new System.EventHandler(this.btnSpeHoliday_Add_Click);
            this.btnSpeHoliday_Delete = new Button { Name = "btnSpeHoliday_Delete", AutoSize = true, Enabled = false };
            this.btnSpeHoliday_Delete.Click += new System.EventHandler(this.btnSpeHoliday_Delete_Click);
            this.toolStripMenuItem1 = new ToolStripMenuItem("Delete all") { Name = "toolStripMenuItem1" };
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            this.cmsSpeDay = new ContextMenuStrip(this.components) { Name = "cmsSpeDay" };
            this.cmsSpeDay.Items.Add(this.toolStripMenuItem1);
            this.gridSpeDay = NewGrid("gridSpeDay", DockStyle.Fill);
            for (int i = 0; i < 3; i++) this.gridSpeDay.Columns.Add("Spe" + i, "");
            this.gridSpeDay.ContextMenuStrip = this.cmsSpeDay;
            this.gridSpeDay.RowsAdded += new DataGridViewRowsAddedEventHandler(this.gridSpeDay_RowsAdded);
            this.gridSpeDay.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.gridSpeDay_RowsRemoved);
            this.gridSpeDay.CellEnter += new DataGridViewCellEventHandler(this.gridSpeDay_CellEnter);
            this.gridSpeDay.CellLeave += new DataGridViewCellEventHandler(this.gridSpeDay_CellLeave);
            this.TempComboBox_SpeHoliday = NewCombo("TempComboBox_SpeHoliday");
            this.TempComboBox_SpeHoliday.Visible = false;
            this.TempComboBox_SpeHoliday.SelectedIndexChanged += new System.EventHandler(this.TempComboBox_SpeHoliday_SelectedIndexChanged);
            SplitContainer holidays = new SplitContainer { Dock = DockStyle.Fill };
            holidays.Panel1.Controls.AddRange(new Control[] { this.gridFixDay, Flow(this.lbFixHoliday, this.dtFixHoliday, this.lbTou1, this.cbDT_FixHoliday, this.btnFixHoliday_Add, this.btnFixHoliday_Delete) });
            holidays.Panel2.Controls.AddRange(new Control[] { this.gridSpeDay, Flow(this.lbSpeHoliday, this.dtSpeHoliday, this.lbTou2, this.cbDT_SpeHoliday, this.btnSpeHoliday_Add, this.btnSpeHoliday_Delete) });
            this.tabPage4 = new TabPage { Name = "tabPage4" };
            this.tabPage4.Controls.Add(holidays);

            // Daylight saving: the year, the shift and up to ten periods.
            this.label2 = new Label { Name = "label2", AutoSize = true };
            this.txtStartYear = new TextBox { Name = "txtStartYear", Width = 50 };
            this.label3 = new Label { Name = "label3", AutoSize = true };
            this.cmbFF = new ComboBox { Name = "cmbFF", DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
            this.label14 = new Label { Name = "label14", AutoSize = true };
            this.dateTimePicker1 = new DateTimePicker { Name = "dateTimePicker1", Width = 90, Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM HH" };
            this.label15 = new Label { Name = "label15", AutoSize = true };
            this.dateTimePicker2 = new DateTimePicker { Name = "dateTimePicker2", Width = 90, Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM HH" };
            this.dateTimePicker2.Leave += new System.EventHandler(this.dateTimePicker2_Leave);
            this.btnAdd = new Button { Name = "btnAdd", AutoSize = true };
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.newToolStripMenuItem = new ToolStripMenuItem("New") { Name = "newToolStripMenuItem" };
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            this.deleteToolStripMenuItem = new ToolStripMenuItem("Delete") { Name = "deleteToolStripMenuItem" };
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            this.cmsDST = new ContextMenuStrip(this.components) { Name = "cmsDST" };
            this.cmsDST.Items.AddRange(new ToolStripItem[] { this.newToolStripMenuItem, this.deleteToolStripMenuItem });
            this.dataGridView2 = NewGrid("dataGridView2", DockStyle.Fill);
            this.dataGridView2.Columns.Add("ColIndex", "");
            this.dataGridView2.Columns.Add("DSTStart", "");
            this.dataGridView2.Columns.Add("DSTEnd", "");
            this.dataGridView2.ContextMenuStrip = this.cmsDST;
            this.tabPage5 = new TabPage { Name = "tabPage5" };
            this.tabPage5.Controls.AddRange(new Control[] { this.dataGridView2,
                Flow(this.label2, this.txtStartYear, this.label3, this.cmbFF, this.label14, this.dateTimePicker1, this.label15, this.dateTimePicker2, this.btnAdd) });

            this.tabControl1 = new TabControl { Name = "tabControl1", Dock = DockStyle.Fill };
            this.tabControl1.TabPages.AddRange(new TabPage[] { this.tabPage1, this.tabPage2, this.tabPage3, this.tabPage4, this.tabPage5 });

            this.Name = "TOU";
            this.Size = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.pnTop);
            this.Load += new System.EventHandler(this.TouConfig_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private static DataGridView NewGrid(string name, DockStyle dock)
        {
            return new DataGridView { Name = name, Dock = dock, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = true, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        }

        private static ComboBox NewCombo(string name)
        {
            return new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Width = 80 };
        }

        private static FlowLayoutPanel Flow(params Control[] controls)
        {
            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            flow.Controls.AddRange(controls);
            return flow;
        }
    }
}
