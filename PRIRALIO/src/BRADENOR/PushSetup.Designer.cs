namespace PRIRALIO.BRADENOR
{
    partial class PushSetup
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmbPushExe = new System.Windows.Forms.ComboBox();
            this.cmbPushScript = new System.Windows.Forms.ComboBox();
            this.cbScript = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbExecute = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cbPushObject = new System.Windows.Forms.CheckBox();
            this.nudDelay = new System.Windows.Forms.NumericUpDown();
            this.cbDestination = new System.Windows.Forms.CheckBox();
            this.nudRetry = new System.Windows.Forms.NumericUpDown();
            this.cbWindow = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbRandom = new System.Windows.Forms.CheckBox();
            this.nudRandom = new System.Windows.Forms.NumericUpDown();
            this.cbRetry = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbDelay = new System.Windows.Forms.CheckBox();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.cmbPushSetup = new System.Windows.Forms.ComboBox();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.cmbPushObject = new System.Windows.Forms.ComboBox();
            this.lbTo = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.tbIPPort = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cmbCallHome = new System.Windows.Forms.ComboBox();
            this.cbCallHome = new System.Windows.Forms.CheckBox();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRetry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRandom)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cmbPushExe);
            this.groupBox3.Controls.Add(this.cmbPushScript);
            this.groupBox3.Controls.Add(this.cbScript);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Location = new System.Drawing.Point(38, 518);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox3.Size = new System.Drawing.Size(615, 93);
            this.groupBox3.TabIndex = 143;
            this.groupBox3.TabStop = false;
            this.groupBox3.Visible = false;
            // 
            // cmbPushExe
            // 
            this.cmbPushExe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPushExe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbPushExe.FormattingEnabled = true;
            this.cmbPushExe.Items.AddRange(new object[] {
            "Call home (0x0001, 0.9.25.9.0.255)",
            "Push setup 1 (0x0002, 0.10.25.9.0.255)",
            "Push setup 2 (0x0002, 0.11.25.9.0.255)"});
            this.cmbPushExe.Location = new System.Drawing.Point(192, 59);
            this.cmbPushExe.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbPushExe.Name = "cmbPushExe";
            this.cmbPushExe.Size = new System.Drawing.Size(362, 25);
            this.cmbPushExe.TabIndex = 16;
            // 
            // cmbPushScript
            // 
            this.cmbPushScript.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPushScript.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbPushScript.FormattingEnabled = true;
            this.cmbPushScript.Items.AddRange(new object[] {
            "Call home (0x0001, 0.9.25.9.0.255)",
            "Push setup 1 (0x0002, 0.10.25.9.0.255)",
            "Push setup 2 (0x0002, 0.11.25.9.0.255)"});
            this.cmbPushScript.Location = new System.Drawing.Point(192, 29);
            this.cmbPushScript.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbPushScript.Name = "cmbPushScript";
            this.cmbPushScript.Size = new System.Drawing.Size(362, 25);
            this.cmbPushScript.TabIndex = 14;
            // 
            // cbScript
            // 
            this.cbScript.AutoSize = true;
            this.cbScript.Location = new System.Drawing.Point(15, 31);
            this.cbScript.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbScript.Name = "cbScript";
            this.cbScript.Size = new System.Drawing.Size(60, 21);
            this.cbScript.TabIndex = 13;
            this.cbScript.Text = "Script";
            this.cbScript.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Blue;
            this.label8.Location = new System.Drawing.Point(6, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(105, 17);
            this.label8.TabIndex = 11;
            this.label8.Text = "Push Script table";
            // 
            // cbExecute
            // 
            this.cbExecute.AutoSize = true;
            this.cbExecute.Location = new System.Drawing.Point(53, 456);
            this.cbExecute.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbExecute.Name = "cbExecute";
            this.cbExecute.Size = new System.Drawing.Size(54, 21);
            this.cbExecute.TabIndex = 15;
            this.cbExecute.Text = "Push";
            this.cbExecute.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.cbPushObject);
            this.groupBox2.Controls.Add(this.nudDelay);
            this.groupBox2.Controls.Add(this.cbDestination);
            this.groupBox2.Controls.Add(this.nudRetry);
            this.groupBox2.Controls.Add(this.cbWindow);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.cbRandom);
            this.groupBox2.Controls.Add(this.nudRandom);
            this.groupBox2.Controls.Add(this.cbRetry);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.cbDelay);
            this.groupBox2.Controls.Add(this.dtTimeTo);
            this.groupBox2.Controls.Add(this.cmbPushSetup);
            this.groupBox2.Controls.Add(this.dtTimeFrom);
            this.groupBox2.Controls.Add(this.cmbPushObject);
            this.groupBox2.Controls.Add(this.lbTo);
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.Location = new System.Drawing.Point(38, 83);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Size = new System.Drawing.Size(615, 307);
            this.groupBox2.TabIndex = 142;
            this.groupBox2.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(135, 17);
            this.label1.TabIndex = 10;
            this.label1.Text = "Operation Push Setup";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(566, 271);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(31, 17);
            this.label7.TabIndex = 141;
            this.label7.Text = "Sec.";
            // 
            // cbPushObject
            // 
            this.cbPushObject.AutoSize = true;
            this.cbPushObject.Location = new System.Drawing.Point(15, 45);
            this.cbPushObject.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbPushObject.Name = "cbPushObject";
            this.cbPushObject.Size = new System.Drawing.Size(96, 21);
            this.cbPushObject.TabIndex = 9;
            this.cbPushObject.Text = "Push Object";
            this.cbPushObject.UseVisualStyleBackColor = true;
            // 
            // nudDelay
            // 
            this.nudDelay.Location = new System.Drawing.Point(358, 270);
            this.nudDelay.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nudDelay.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.nudDelay.Name = "nudDelay";
            this.nudDelay.Size = new System.Drawing.Size(201, 23);
            this.nudDelay.TabIndex = 140;
            this.nudDelay.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // cbDestination
            // 
            this.cbDestination.AutoSize = true;
            this.cbDestination.Location = new System.Drawing.Point(15, 83);
            this.cbDestination.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbDestination.Name = "cbDestination";
            this.cbDestination.Size = new System.Drawing.Size(169, 21);
            this.cbDestination.TabIndex = 9;
            this.cbDestination.Text = "Destination And Method";
            this.cbDestination.UseVisualStyleBackColor = true;
            // 
            // nudRetry
            // 
            this.nudRetry.Location = new System.Drawing.Point(358, 240);
            this.nudRetry.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nudRetry.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudRetry.Name = "nudRetry";
            this.nudRetry.Size = new System.Drawing.Size(201, 23);
            this.nudRetry.TabIndex = 139;
            this.nudRetry.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // cbWindow
            // 
            this.cbWindow.AutoSize = true;
            this.cbWindow.Location = new System.Drawing.Point(15, 185);
            this.cbWindow.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbWindow.Name = "cbWindow";
            this.cbWindow.Size = new System.Drawing.Size(168, 21);
            this.cbWindow.TabIndex = 9;
            this.cbWindow.Text = "Communication Window";
            this.cbWindow.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(566, 212);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(31, 17);
            this.label6.TabIndex = 138;
            this.label6.Text = "Sec.";
            // 
            // cbRandom
            // 
            this.cbRandom.AutoSize = true;
            this.cbRandom.Location = new System.Drawing.Point(15, 211);
            this.cbRandom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbRandom.Name = "cbRandom";
            this.cbRandom.Size = new System.Drawing.Size(192, 21);
            this.cbRandom.TabIndex = 9;
            this.cbRandom.Text = "Randomization Start Interval";
            this.cbRandom.UseVisualStyleBackColor = true;
            // 
            // nudRandom
            // 
            this.nudRandom.Location = new System.Drawing.Point(358, 210);
            this.nudRandom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.nudRandom.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudRandom.Name = "nudRandom";
            this.nudRandom.Size = new System.Drawing.Size(201, 23);
            this.nudRandom.TabIndex = 137;
            this.nudRandom.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // cbRetry
            // 
            this.cbRetry.AutoSize = true;
            this.cbRetry.Location = new System.Drawing.Point(15, 241);
            this.cbRetry.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbRetry.Name = "cbRetry";
            this.cbRetry.Size = new System.Drawing.Size(137, 21);
            this.cbRetry.TabIndex = 9;
            this.cbRetry.Text = "Number Of Retries";
            this.cbRetry.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(304, 182);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(36, 17);
            this.label5.TabIndex = 136;
            this.label5.Text = "from";
            // 
            // cbDelay
            // 
            this.cbDelay.AutoSize = true;
            this.cbDelay.Location = new System.Drawing.Point(15, 270);
            this.cbDelay.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbDelay.Name = "cbDelay";
            this.cbDelay.Size = new System.Drawing.Size(122, 21);
            this.cbDelay.TabIndex = 9;
            this.cbDelay.Text = "Repetition Delay";
            this.cbDelay.UseVisualStyleBackColor = true;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "    HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(483, 181);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.ShowUpDown = true;
            this.dtTimeTo.Size = new System.Drawing.Size(77, 23);
            this.dtTimeTo.TabIndex = 135;
            this.dtTimeTo.Value = new System.DateTime(2017, 3, 10, 18, 0, 0, 0);
            // 
            // cmbPushSetup
            // 
            this.cmbPushSetup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPushSetup.Font = new System.Drawing.Font("Calibri", 12F);
            this.cmbPushSetup.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbPushSetup.FormattingEnabled = true;
            this.cmbPushSetup.Items.AddRange(new object[] {
            "Tamper alarm push setup",
            "Power quality alarm push setup",
            "Disconnect control alarm push setup",
            "Standard alarm push setup",
            "Meter registration push",
            "push 1 setup",
            "push 2 setup"});
            this.cmbPushSetup.Location = new System.Drawing.Point(192, 0);
            this.cmbPushSetup.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbPushSetup.Name = "cmbPushSetup";
            this.cmbPushSetup.Size = new System.Drawing.Size(368, 27);
            this.cmbPushSetup.TabIndex = 11;
            this.cmbPushSetup.SelectedIndexChanged += new System.EventHandler(this.CmbPushSetup_SelectedIndexChanged);
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "    HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(358, 181);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.ShowUpDown = true;
            this.dtTimeFrom.Size = new System.Drawing.Size(77, 23);
            this.dtTimeFrom.TabIndex = 134;
            this.dtTimeFrom.Value = new System.DateTime(2017, 3, 10, 8, 0, 0, 0);
            // 
            // cmbPushObject
            // 
            this.cmbPushObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPushObject.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbPushObject.FormattingEnabled = true;
            this.cmbPushObject.Items.AddRange(new object[] {
            "Load Profile1",
            "Load Profile2",
            "Billing Profile1",
            "Billing Profile2",
            "Tamper Event Log",
            "Power Quality Event Log",
            "Disconnect control Event Log",
            "Standard Event Log",
            "Electricity register snapshot profile"});
            this.cmbPushObject.Location = new System.Drawing.Point(358, 43);
            this.cmbPushObject.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbPushObject.Name = "cmbPushObject";
            this.cmbPushObject.Size = new System.Drawing.Size(201, 25);
            this.cmbPushObject.TabIndex = 12;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(448, 182);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(20, 17);
            this.lbTo.TabIndex = 133;
            this.lbTo.Text = "to";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBox3);
            this.groupBox1.Controls.Add(this.tbIPPort);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(203, 68);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Size = new System.Drawing.Size(372, 105);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(155, 74);
            this.textBox3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(202, 23);
            this.textBox3.TabIndex = 14;
            this.textBox3.Text = "A-XDR encoded xDLMS APDU";
            // 
            // tbIPPort
            // 
            this.tbIPPort.Location = new System.Drawing.Point(155, 44);
            this.tbIPPort.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tbIPPort.Name = "tbIPPort";
            this.tbIPPort.Size = new System.Drawing.Size(202, 23);
            this.tbIPPort.TabIndex = 14;
            this.tbIPPort.Text = "203.0.113.10,4060";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(155, 14);
            this.textBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(202, 23);
            this.textBox1.TabIndex = 14;
            this.textBox1.Text = "TCP";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 17);
            this.label4.TabIndex = 13;
            this.label4.Text = "Message type";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 17);
            this.label3.TabIndex = 13;
            this.label3.Text = "Destination";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(138, 17);
            this.label2.TabIndex = 13;
            this.label2.Text = "Transport service type";
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.ckAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckAll.Location = new System.Drawing.Point(16, 59);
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
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1004, 55);
            this.panel2.TabIndex = 0;
            // 
            // cmbCallHome
            // 
            this.cmbCallHome.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCallHome.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbCallHome.FormattingEnabled = true;
            this.cmbCallHome.Items.AddRange(new object[] {
            "disable",
            "enable"});
            this.cmbCallHome.Location = new System.Drawing.Point(353, 403);
            this.cmbCallHome.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbCallHome.Name = "cmbCallHome";
            this.cmbCallHome.Size = new System.Drawing.Size(245, 25);
            this.cmbCallHome.TabIndex = 145;
            // 
            // cbCallHome
            // 
            this.cbCallHome.AutoSize = true;
            this.cbCallHome.Location = new System.Drawing.Point(54, 406);
            this.cbCallHome.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbCallHome.Name = "cbCallHome";
            this.cbCallHome.Size = new System.Drawing.Size(172, 21);
            this.cbCallHome.TabIndex = 144;
            this.cbCallHome.Text = "Meter registration switch";
            this.cbCallHome.UseVisualStyleBackColor = true;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(130, 11);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnStop
            // 
            this.btnStop.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(249, 11);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            // PushSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.cmbCallHome);
            this.Controls.Add(this.cbExecute);
            this.Controls.Add(this.cbCallHome);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.ckAll);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Name = "PushSetup";
            this.Size = new System.Drawing.Size(1004, 627);
            this.Load += new System.EventHandler(this.PushSetup_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRetry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRandom)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.ComboBox cmbPushSetup;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbDelay;
        private System.Windows.Forms.CheckBox cbRetry;
        private System.Windows.Forms.CheckBox cbRandom;
        private System.Windows.Forms.CheckBox cbWindow;
        private System.Windows.Forms.CheckBox cbDestination;
        private System.Windows.Forms.CheckBox cbPushObject;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox tbIPPort;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbPushObject;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudDelay;
        private System.Windows.Forms.NumericUpDown nudRetry;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nudRandom;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox cmbPushScript;
        private System.Windows.Forms.CheckBox cbScript;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cbExecute;
        private System.Windows.Forms.ComboBox cmbPushExe;
        private System.Windows.Forms.ComboBox cmbCallHome;
        private System.Windows.Forms.CheckBox cbCallHome;
    }
}
