namespace PRIRALIO.ZENRATIX
{
    partial class DisplayConfig
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.lbTo = new System.Windows.Forms.Label();
            this.cmbTest = new System.Windows.Forms.ComboBox();
            this.cbTest = new System.Windows.Forms.CheckBox();
            this.cmbPower = new System.Windows.Forms.ComboBox();
            this.cbPower = new System.Windows.Forms.CheckBox();
            this.cmbCur = new System.Windows.Forms.ComboBox();
            this.cbCur = new System.Windows.Forms.CheckBox();
            this.cmbVol = new System.Windows.Forms.ComboBox();
            this.cbVol = new System.Windows.Forms.CheckBox();
            this.lbDisplaySample = new System.Windows.Forms.Label();
            this.lbSample = new System.Windows.Forms.Label();
            this.lbUnit = new System.Windows.Forms.Label();
            this.cbUnit = new System.Windows.Forms.ComboBox();
            this.cbDigiNums = new System.Windows.Forms.ComboBox();
            this.ckDigiNums = new System.Windows.Forms.CheckBox();
            this.cbBackLightSpan = new System.Windows.Forms.CheckBox();
            this.cbBackLight = new System.Windows.Forms.CheckBox();
            this.cbKeyPress = new System.Windows.Forms.CheckBox();
            this.ckLXTime = new System.Windows.Forms.CheckBox();
            this.NudBackLight = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.nudKeyPress = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numLXTime = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.cbBacklightS = new System.Windows.Forms.CheckBox();
            this.cmbBrightness = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            this.gbAll.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudBackLight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeyPress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLXTime)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(134, 8);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(951, 771);
            this.panel1.TabIndex = 2;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.panel4);
            this.gbAll.Controls.Add(this.panel3);
            this.gbAll.Controls.Add(this.ckAll);
            this.gbAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAll.Location = new System.Drawing.Point(0, 55);
            this.gbAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Size = new System.Drawing.Size(951, 716);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 526);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(945, 186);
            this.panel4.TabIndex = 20;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cmbBrightness);
            this.panel3.Controls.Add(this.cbBacklightS);
            this.panel3.Controls.Add(this.dtTimeTo);
            this.panel3.Controls.Add(this.dtTimeFrom);
            this.panel3.Controls.Add(this.lbTo);
            this.panel3.Controls.Add(this.cmbTest);
            this.panel3.Controls.Add(this.cbTest);
            this.panel3.Controls.Add(this.cmbPower);
            this.panel3.Controls.Add(this.cbPower);
            this.panel3.Controls.Add(this.cmbCur);
            this.panel3.Controls.Add(this.cbCur);
            this.panel3.Controls.Add(this.cmbVol);
            this.panel3.Controls.Add(this.cbVol);
            this.panel3.Controls.Add(this.lbDisplaySample);
            this.panel3.Controls.Add(this.lbSample);
            this.panel3.Controls.Add(this.lbUnit);
            this.panel3.Controls.Add(this.cbUnit);
            this.panel3.Controls.Add(this.cbDigiNums);
            this.panel3.Controls.Add(this.ckDigiNums);
            this.panel3.Controls.Add(this.cbBackLightSpan);
            this.panel3.Controls.Add(this.cbBackLight);
            this.panel3.Controls.Add(this.cbKeyPress);
            this.panel3.Controls.Add(this.ckLXTime);
            this.panel3.Controls.Add(this.NudBackLight);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.nudKeyPress);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.numLXTime);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 20);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(945, 506);
            this.panel3.TabIndex = 19;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "    HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(432, 197);
            this.dtTimeTo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.ShowUpDown = true;
            this.dtTimeTo.Size = new System.Drawing.Size(100, 23);
            this.dtTimeTo.TabIndex = 132;
            this.dtTimeTo.Value = new System.DateTime(2017, 3, 10, 23, 0, 0, 0);
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "    HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(269, 197);
            this.dtTimeFrom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.ShowUpDown = true;
            this.dtTimeFrom.Size = new System.Drawing.Size(100, 23);
            this.dtTimeFrom.TabIndex = 131;
            this.dtTimeFrom.Value = new System.DateTime(2017, 3, 10, 18, 0, 0, 0);
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(384, 201);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(20, 17);
            this.lbTo.TabIndex = 130;
            this.lbTo.Text = "到";
            // 
            // cmbTest
            // 
            this.cmbTest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTest.FormattingEnabled = true;
            this.cmbTest.Items.AddRange(new object[] {
            "Disable",
            "Enable"});
            this.cmbTest.Location = new System.Drawing.Point(764, 444);
            this.cmbTest.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbTest.Name = "cmbTest";
            this.cmbTest.Size = new System.Drawing.Size(128, 25);
            this.cmbTest.TabIndex = 30;
            this.cmbTest.Visible = false;
            // 
            // cbTest
            // 
            this.cbTest.AutoSize = true;
            this.cbTest.Location = new System.Drawing.Point(552, 449);
            this.cbTest.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbTest.Name = "cbTest";
            this.cbTest.Size = new System.Drawing.Size(136, 21);
            this.cbTest.TabIndex = 29;
            this.cbTest.Text = "Test Display Mode";
            this.cbTest.UseVisualStyleBackColor = true;
            this.cbTest.Visible = false;
            // 
            // cmbPower
            // 
            this.cmbPower.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPower.FormattingEnabled = true;
            this.cmbPower.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.cmbPower.Location = new System.Drawing.Point(764, 400);
            this.cmbPower.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbPower.Name = "cmbPower";
            this.cmbPower.Size = new System.Drawing.Size(128, 25);
            this.cmbPower.TabIndex = 28;
            this.cmbPower.Visible = false;
            // 
            // cbPower
            // 
            this.cbPower.AutoSize = true;
            this.cbPower.Location = new System.Drawing.Point(552, 405);
            this.cbPower.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbPower.Name = "cbPower";
            this.cbPower.Size = new System.Drawing.Size(113, 21);
            this.cbPower.TabIndex = 27;
            this.cbPower.Text = "Power Decimal";
            this.cbPower.UseVisualStyleBackColor = true;
            this.cbPower.Visible = false;
            // 
            // cmbCur
            // 
            this.cmbCur.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCur.FormattingEnabled = true;
            this.cmbCur.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.cmbCur.Location = new System.Drawing.Point(764, 356);
            this.cmbCur.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbCur.Name = "cmbCur";
            this.cmbCur.Size = new System.Drawing.Size(128, 25);
            this.cmbCur.TabIndex = 26;
            this.cmbCur.Visible = false;
            // 
            // cbCur
            // 
            this.cbCur.AutoSize = true;
            this.cbCur.Location = new System.Drawing.Point(552, 361);
            this.cbCur.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCur.Name = "cbCur";
            this.cbCur.Size = new System.Drawing.Size(120, 21);
            this.cbCur.TabIndex = 25;
            this.cbCur.Text = "Current Decimal";
            this.cbCur.UseVisualStyleBackColor = true;
            this.cbCur.Visible = false;
            // 
            // cmbVol
            // 
            this.cmbVol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVol.FormattingEnabled = true;
            this.cmbVol.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.cmbVol.Location = new System.Drawing.Point(764, 312);
            this.cmbVol.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbVol.Name = "cmbVol";
            this.cmbVol.Size = new System.Drawing.Size(128, 25);
            this.cmbVol.TabIndex = 24;
            this.cmbVol.Visible = false;
            // 
            // cbVol
            // 
            this.cbVol.AutoSize = true;
            this.cbVol.Location = new System.Drawing.Point(552, 317);
            this.cbVol.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbVol.Name = "cbVol";
            this.cbVol.Size = new System.Drawing.Size(122, 21);
            this.cbVol.TabIndex = 23;
            this.cbVol.Text = "Voltage Decimal";
            this.cbVol.UseVisualStyleBackColor = true;
            this.cbVol.Visible = false;
            // 
            // lbDisplaySample
            // 
            this.lbDisplaySample.AutoSize = true;
            this.lbDisplaySample.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbDisplaySample.Location = new System.Drawing.Point(594, 30);
            this.lbDisplaySample.Name = "lbDisplaySample";
            this.lbDisplaySample.Size = new System.Drawing.Size(12, 12);
            this.lbDisplaySample.TabIndex = 22;
            this.lbDisplaySample.Text = "0";
            this.lbDisplaySample.Visible = false;
            // 
            // lbSample
            // 
            this.lbSample.AutoSize = true;
            this.lbSample.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSample.Location = new System.Drawing.Point(534, 30);
            this.lbSample.Name = "lbSample";
            this.lbSample.Size = new System.Drawing.Size(54, 12);
            this.lbSample.TabIndex = 21;
            this.lbSample.Text = "Sample:";
            this.lbSample.Visible = false;
            // 
            // lbUnit
            // 
            this.lbUnit.AutoSize = true;
            this.lbUnit.Location = new System.Drawing.Point(384, 27);
            this.lbUnit.Name = "lbUnit";
            this.lbUnit.Size = new System.Drawing.Size(31, 17);
            this.lbUnit.TabIndex = 20;
            this.lbUnit.Text = "Unit";
            // 
            // cbUnit
            // 
            this.cbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUnit.Enabled = false;
            this.cbUnit.FormattingEnabled = true;
            this.cbUnit.Items.AddRange(new object[] {
            "kWh",
            "MWh"});
            this.cbUnit.Location = new System.Drawing.Point(432, 23);
            this.cbUnit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbUnit.Name = "cbUnit";
            this.cbUnit.Size = new System.Drawing.Size(67, 25);
            this.cbUnit.TabIndex = 19;
            this.cbUnit.SelectedIndexChanged += new System.EventHandler(this.cbDigiNums_SelectedIndexChanged);
            // 
            // cbDigiNums
            // 
            this.cbDigiNums.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDigiNums.FormattingEnabled = true;
            this.cbDigiNums.Items.AddRange(new object[] {
            "8+0",
            "7+1",
            "6+2",
            "5+3"});
            this.cbDigiNums.Location = new System.Drawing.Point(269, 23);
            this.cbDigiNums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbDigiNums.Name = "cbDigiNums";
            this.cbDigiNums.Size = new System.Drawing.Size(100, 25);
            this.cbDigiNums.TabIndex = 12;
            this.cbDigiNums.SelectedIndexChanged += new System.EventHandler(this.cbDigiNums_SelectedIndexChanged);
            // 
            // ckDigiNums
            // 
            this.ckDigiNums.AutoSize = true;
            this.ckDigiNums.Location = new System.Drawing.Point(45, 26);
            this.ckDigiNums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckDigiNums.Name = "ckDigiNums";
            this.ckDigiNums.Size = new System.Drawing.Size(109, 21);
            this.ckDigiNums.TabIndex = 11;
            this.ckDigiNums.Text = "EnergyDisplay";
            this.ckDigiNums.UseVisualStyleBackColor = true;
            // 
            // cbBackLightSpan
            // 
            this.cbBackLightSpan.AutoSize = true;
            this.cbBackLightSpan.Location = new System.Drawing.Point(45, 201);
            this.cbBackLightSpan.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbBackLightSpan.Name = "cbBackLightSpan";
            this.cbBackLightSpan.Size = new System.Drawing.Size(111, 21);
            this.cbBackLightSpan.TabIndex = 13;
            this.cbBackLightSpan.Text = "背光长亮时间段";
            this.cbBackLightSpan.UseVisualStyleBackColor = true;
            // 
            // cbBackLight
            // 
            this.cbBackLight.AutoSize = true;
            this.cbBackLight.Location = new System.Drawing.Point(45, 156);
            this.cbBackLight.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbBackLight.Name = "cbBackLight";
            this.cbBackLight.Size = new System.Drawing.Size(75, 21);
            this.cbBackLight.TabIndex = 13;
            this.cbBackLight.Text = "背光时间";
            this.cbBackLight.UseVisualStyleBackColor = true;
            // 
            // cbKeyPress
            // 
            this.cbKeyPress.AutoSize = true;
            this.cbKeyPress.Location = new System.Drawing.Point(45, 113);
            this.cbKeyPress.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbKeyPress.Name = "cbKeyPress";
            this.cbKeyPress.Size = new System.Drawing.Size(75, 21);
            this.cbKeyPress.TabIndex = 13;
            this.cbKeyPress.Text = "键显时间";
            this.cbKeyPress.UseVisualStyleBackColor = true;
            // 
            // ckLXTime
            // 
            this.ckLXTime.AutoSize = true;
            this.ckLXTime.Location = new System.Drawing.Point(45, 70);
            this.ckLXTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLXTime.Name = "ckLXTime";
            this.ckLXTime.Size = new System.Drawing.Size(75, 21);
            this.ckLXTime.TabIndex = 13;
            this.ckLXTime.Text = "轮显时间";
            this.ckLXTime.UseVisualStyleBackColor = true;
            // 
            // NudBackLight
            // 
            this.NudBackLight.Location = new System.Drawing.Point(269, 153);
            this.NudBackLight.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.NudBackLight.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.NudBackLight.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NudBackLight.Name = "NudBackLight";
            this.NudBackLight.Size = new System.Drawing.Size(100, 23);
            this.NudBackLight.TabIndex = 14;
            this.NudBackLight.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(384, 157);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 17);
            this.label2.TabIndex = 15;
            this.label2.Text = "Sec.";
            // 
            // nudKeyPress
            // 
            this.nudKeyPress.Location = new System.Drawing.Point(269, 110);
            this.nudKeyPress.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudKeyPress.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.nudKeyPress.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudKeyPress.Name = "nudKeyPress";
            this.nudKeyPress.Size = new System.Drawing.Size(100, 23);
            this.nudKeyPress.TabIndex = 14;
            this.nudKeyPress.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(384, 114);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 17);
            this.label3.TabIndex = 15;
            this.label3.Text = "Sec.";
            // 
            // numLXTime
            // 
            this.numLXTime.Location = new System.Drawing.Point(269, 67);
            this.numLXTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLXTime.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numLXTime.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numLXTime.Name = "numLXTime";
            this.numLXTime.Size = new System.Drawing.Size(100, 23);
            this.numLXTime.TabIndex = 14;
            this.numLXTime.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(384, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 17);
            this.label1.TabIndex = 15;
            this.label1.Text = "Sec.";
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = System.Drawing.Color.Blue;
            this.ckAll.Location = new System.Drawing.Point(14, 4);
            this.ckAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(87, 16);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "checkBox1";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnImport);
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(951, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnImport
            // 
            this.btnImport.Image = global::PRIRALIO.Properties.Resources.Download;
            this.btnImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImport.Location = new System.Drawing.Point(258, 8);
            this.btnImport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(113, 37);
            this.btnImport.TabIndex = 42;
            this.btnImport.Text = "导 入";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Visible = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::PRIRALIO.Properties.Resources.png_0034;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(378, 8);
            this.btnSave.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(113, 37);
            this.btnSave.TabIndex = 41;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Visible = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(498, 8);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 40;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Visible = false;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(14, 8);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // cbBacklightS
            // 
            this.cbBacklightS.AutoSize = true;
            this.cbBacklightS.Location = new System.Drawing.Point(45, 252);
            this.cbBacklightS.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbBacklightS.Name = "cbBacklightS";
            this.cbBacklightS.Size = new System.Drawing.Size(145, 21);
            this.cbBacklightS.TabIndex = 133;
            this.cbBacklightS.Text = "backlight brightness";
            this.cbBacklightS.UseVisualStyleBackColor = true;
            // 
            // cmbBrightness
            // 
            this.cmbBrightness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBrightness.FormattingEnabled = true;
            this.cmbBrightness.Location = new System.Drawing.Point(269, 250);
            this.cmbBrightness.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbBrightness.Name = "cmbBrightness";
            this.cmbBrightness.Size = new System.Drawing.Size(100, 25);
            this.cmbBrightness.TabIndex = 134;
            // 
            // DisplayConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "DisplayConfig";
            this.Size = new System.Drawing.Size(951, 771);
            this.Load += new System.EventHandler(this.DisplayConfig_Load);
            this.panel1.ResumeLayout(false);
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudBackLight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeyPress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLXTime)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbAll;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numLXTime;
        private System.Windows.Forms.CheckBox ckLXTime;
        private System.Windows.Forms.ComboBox cbDigiNums;
        private System.Windows.Forms.CheckBox ckDigiNums;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lbUnit;
        private System.Windows.Forms.ComboBox cbUnit;
        private System.Windows.Forms.Label lbDisplaySample;
        private System.Windows.Forms.Label lbSample;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ComboBox cmbTest;
        private System.Windows.Forms.CheckBox cbTest;
        private System.Windows.Forms.ComboBox cmbPower;
        private System.Windows.Forms.CheckBox cbPower;
        private System.Windows.Forms.ComboBox cmbCur;
        private System.Windows.Forms.CheckBox cbCur;
        private System.Windows.Forms.ComboBox cmbVol;
        private System.Windows.Forms.CheckBox cbVol;
        private System.Windows.Forms.CheckBox cbBackLightSpan;
        private System.Windows.Forms.CheckBox cbBackLight;
        private System.Windows.Forms.NumericUpDown NudBackLight;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.CheckBox cbKeyPress;
        private System.Windows.Forms.NumericUpDown nudKeyPress;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbBrightness;
        private System.Windows.Forms.CheckBox cbBacklightS;

    }
}
