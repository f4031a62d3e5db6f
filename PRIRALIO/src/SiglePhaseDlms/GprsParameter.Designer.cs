namespace PRIRALIO.SiglePhaseDlms
{
    partial class GprsParameter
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

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.numPort2 = new System.Windows.Forms.NumericUpDown();
            this.txtIPAddress2 = new System.Windows.Forms.TextBox();
            this.ckPort2 = new System.Windows.Forms.CheckBox();
            this.ckIPAddress2 = new System.Windows.Forms.CheckBox();
            this.txtDesKey = new System.Windows.Forms.TextBox();
            this.ckDesKey = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numHeartInterval = new System.Windows.Forms.NumericUpDown();
            this.numRewatchInterval = new System.Windows.Forms.NumericUpDown();
            this.numSleepInterval = new System.Windows.Forms.NumericUpDown();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtAPN = new System.Windows.Forms.TextBox();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.ckActive = new System.Windows.Forms.CheckBox();
            this.ckHeartInterval = new System.Windows.Forms.CheckBox();
            this.ckRewatchInterval = new System.Windows.Forms.CheckBox();
            this.ckSleepInterval = new System.Windows.Forms.CheckBox();
            this.ckMode = new System.Windows.Forms.CheckBox();
            this.ckPwd = new System.Windows.Forms.CheckBox();
            this.ckUserName = new System.Windows.Forms.CheckBox();
            this.ckAPN = new System.Windows.Forms.CheckBox();
            this.ckPort = new System.Windows.Forms.CheckBox();
            this.ckIPAddress = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPort2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeartInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRewatchInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSleepInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(871, 752);
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.numPort2);
            this.gbMeterPara.Controls.Add(this.txtIPAddress2);
            this.gbMeterPara.Controls.Add(this.ckPort2);
            this.gbMeterPara.Controls.Add(this.ckIPAddress2);
            this.gbMeterPara.Controls.Add(this.txtDesKey);
            this.gbMeterPara.Controls.Add(this.ckDesKey);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numHeartInterval);
            this.gbMeterPara.Controls.Add(this.numRewatchInterval);
            this.gbMeterPara.Controls.Add(this.numSleepInterval);
            this.gbMeterPara.Controls.Add(this.cbMode);
            this.gbMeterPara.Controls.Add(this.txtPwd);
            this.gbMeterPara.Controls.Add(this.txtUserName);
            this.gbMeterPara.Controls.Add(this.txtAPN);
            this.gbMeterPara.Controls.Add(this.numPort);
            this.gbMeterPara.Controls.Add(this.txtIPAddress);
            this.gbMeterPara.Controls.Add(this.ckActive);
            this.gbMeterPara.Controls.Add(this.ckHeartInterval);
            this.gbMeterPara.Controls.Add(this.ckRewatchInterval);
            this.gbMeterPara.Controls.Add(this.ckSleepInterval);
            this.gbMeterPara.Controls.Add(this.ckMode);
            this.gbMeterPara.Controls.Add(this.ckPwd);
            this.gbMeterPara.Controls.Add(this.ckUserName);
            this.gbMeterPara.Controls.Add(this.ckAPN);
            this.gbMeterPara.Controls.Add(this.ckPort);
            this.gbMeterPara.Controls.Add(this.ckIPAddress);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(871, 697);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            this.gbMeterPara.Enter += new System.EventHandler(this.gbMeterPara_Enter);
            // 
            // numPort2
            // 
            this.numPort2.Location = new System.Drawing.Point(281, 629);
            this.numPort2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numPort2.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numPort2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numPort2.Name = "numPort2";
            this.numPort2.Size = new System.Drawing.Size(159, 23);
            this.numPort2.TabIndex = 85;
            this.numPort2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numPort2.Visible = false;
            // 
            // txtIPAddress2
            // 
            this.txtIPAddress2.Location = new System.Drawing.Point(281, 591);
            this.txtIPAddress2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtIPAddress2.Name = "txtIPAddress2";
            this.txtIPAddress2.Size = new System.Drawing.Size(158, 23);
            this.txtIPAddress2.TabIndex = 84;
            this.txtIPAddress2.Visible = false;
            // 
            // ckPort2
            // 
            this.ckPort2.AutoSize = true;
            this.ckPort2.Location = new System.Drawing.Point(63, 630);
            this.ckPort2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckPort2.Name = "ckPort2";
            this.ckPort2.Size = new System.Drawing.Size(51, 21);
            this.ckPort2.TabIndex = 83;
            this.ckPort2.Text = "端口";
            this.ckPort2.UseVisualStyleBackColor = true;
            this.ckPort2.Visible = false;
            // 
            // ckIPAddress2
            // 
            this.ckIPAddress2.AutoSize = true;
            this.ckIPAddress2.Location = new System.Drawing.Point(63, 594);
            this.ckIPAddress2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckIPAddress2.Name = "ckIPAddress2";
            this.ckIPAddress2.Size = new System.Drawing.Size(97, 21);
            this.ckIPAddress2.TabIndex = 82;
            this.ckIPAddress2.Text = "GPRS IP地址";
            this.ckIPAddress2.UseVisualStyleBackColor = true;
            this.ckIPAddress2.Visible = false;
            // 
            // txtDesKey
            // 
            this.txtDesKey.Location = new System.Drawing.Point(281, 541);
            this.txtDesKey.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtDesKey.MaxLength = 16;
            this.txtDesKey.Name = "txtDesKey";
            this.txtDesKey.Size = new System.Drawing.Size(158, 23);
            this.txtDesKey.TabIndex = 81;
            this.txtDesKey.Visible = false;
            this.txtDesKey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDesKey_KeyPress);
            this.txtDesKey.Leave += new System.EventHandler(this.txtDesKey_Leave);
            // 
            // ckDesKey
            // 
            this.ckDesKey.AutoSize = true;
            this.ckDesKey.Location = new System.Drawing.Point(63, 544);
            this.ckDesKey.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckDesKey.Name = "ckDesKey";
            this.ckDesKey.Size = new System.Drawing.Size(98, 21);
            this.ckDesKey.TabIndex = 80;
            this.ckDesKey.Text = "DES加密密钥";
            this.ckDesKey.UseVisualStyleBackColor = true;
            this.ckDesKey.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(497, 306);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 17);
            this.label3.TabIndex = 79;
            this.label3.Text = "min.";
            this.label3.Click += new System.EventHandler(this.label3_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(497, 274);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 17);
            this.label2.TabIndex = 78;
            this.label2.Text = "min.";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(497, 244);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 17);
            this.label1.TabIndex = 77;
            this.label1.Text = "min.";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // numHeartInterval
            // 
            this.numHeartInterval.Location = new System.Drawing.Point(332, 304);
            this.numHeartInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numHeartInterval.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numHeartInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numHeartInterval.Name = "numHeartInterval";
            this.numHeartInterval.Size = new System.Drawing.Size(159, 23);
            this.numHeartInterval.TabIndex = 76;
            this.numHeartInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numHeartInterval.ValueChanged += new System.EventHandler(this.numHeartInterval_ValueChanged);
            // 
            // numRewatchInterval
            // 
            this.numRewatchInterval.Location = new System.Drawing.Point(332, 273);
            this.numRewatchInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numRewatchInterval.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numRewatchInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numRewatchInterval.Name = "numRewatchInterval";
            this.numRewatchInterval.Size = new System.Drawing.Size(159, 23);
            this.numRewatchInterval.TabIndex = 75;
            this.numRewatchInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numRewatchInterval.ValueChanged += new System.EventHandler(this.numRewatchInterval_ValueChanged);
            // 
            // numSleepInterval
            // 
            this.numSleepInterval.Location = new System.Drawing.Point(332, 242);
            this.numSleepInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numSleepInterval.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numSleepInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numSleepInterval.Name = "numSleepInterval";
            this.numSleepInterval.Size = new System.Drawing.Size(159, 23);
            this.numSleepInterval.TabIndex = 74;
            this.numSleepInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numSleepInterval.ValueChanged += new System.EventHandler(this.numSleepInterval_ValueChanged);
            // 
            // cbMode
            // 
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Location = new System.Drawing.Point(332, 54);
            this.cbMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbMode.Name = "cbMode";
            this.cbMode.Size = new System.Drawing.Size(158, 25);
            this.cbMode.TabIndex = 73;
            this.cbMode.SelectedIndexChanged += new System.EventHandler(this.cbMode_SelectedIndexChanged);
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(332, 211);
            this.txtPwd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPwd.MaxLength = 20;
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Size = new System.Drawing.Size(158, 23);
            this.txtPwd.TabIndex = 72;
            this.txtPwd.TextChanged += new System.EventHandler(this.txtPwd_TextChanged);
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(332, 180);
            this.txtUserName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtUserName.MaxLength = 20;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(158, 23);
            this.txtUserName.TabIndex = 71;
            this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
            // 
            // txtAPN
            // 
            this.txtAPN.Location = new System.Drawing.Point(332, 149);
            this.txtAPN.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAPN.MaxLength = 20;
            this.txtAPN.Name = "txtAPN";
            this.txtAPN.Size = new System.Drawing.Size(158, 23);
            this.txtAPN.TabIndex = 70;
            this.txtAPN.TextChanged += new System.EventHandler(this.txtAPN_TextChanged);
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(332, 118);
            this.numPort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numPort.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(159, 23);
            this.numPort.TabIndex = 69;
            this.numPort.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numPort.ValueChanged += new System.EventHandler(this.numPort_ValueChanged);
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.Location = new System.Drawing.Point(332, 87);
            this.txtIPAddress.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(158, 23);
            this.txtIPAddress.TabIndex = 68;
            this.txtIPAddress.TextChanged += new System.EventHandler(this.txtIPAddress_TextChanged);
            // 
            // ckActive
            // 
            this.ckActive.AutoSize = true;
            this.ckActive.Location = new System.Drawing.Point(63, 351);
            this.ckActive.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckActive.Name = "ckActive";
            this.ckActive.Size = new System.Drawing.Size(106, 21);
            this.ckActive.TabIndex = 14;
            this.ckActive.Text = "激活GPRS参数";
            this.ckActive.UseVisualStyleBackColor = true;
            this.ckActive.CheckedChanged += new System.EventHandler(this.ckActive_CheckedChanged);
            // 
            // ckHeartInterval
            // 
            this.ckHeartInterval.AutoSize = true;
            this.ckHeartInterval.Location = new System.Drawing.Point(63, 305);
            this.ckHeartInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckHeartInterval.Name = "ckHeartInterval";
            this.ckHeartInterval.Size = new System.Drawing.Size(75, 21);
            this.ckHeartInterval.TabIndex = 13;
            this.ckHeartInterval.Text = "心跳周期";
            this.ckHeartInterval.UseVisualStyleBackColor = true;
            this.ckHeartInterval.CheckedChanged += new System.EventHandler(this.ckHeartInterval_CheckedChanged);
            // 
            // ckRewatchInterval
            // 
            this.ckRewatchInterval.AutoSize = true;
            this.ckRewatchInterval.Location = new System.Drawing.Point(63, 274);
            this.ckRewatchInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRewatchInterval.Name = "ckRewatchInterval";
            this.ckRewatchInterval.Size = new System.Drawing.Size(99, 21);
            this.ckRewatchInterval.TabIndex = 12;
            this.ckRewatchInterval.Text = "重新监听间隔";
            this.ckRewatchInterval.UseVisualStyleBackColor = true;
            this.ckRewatchInterval.CheckedChanged += new System.EventHandler(this.ckRewatchInterval_CheckedChanged);
            // 
            // ckSleepInterval
            // 
            this.ckSleepInterval.AutoSize = true;
            this.ckSleepInterval.Location = new System.Drawing.Point(63, 243);
            this.ckSleepInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckSleepInterval.Name = "ckSleepInterval";
            this.ckSleepInterval.Size = new System.Drawing.Size(75, 21);
            this.ckSleepInterval.TabIndex = 11;
            this.ckSleepInterval.Text = "空闲间隔";
            this.ckSleepInterval.UseVisualStyleBackColor = true;
            this.ckSleepInterval.CheckedChanged += new System.EventHandler(this.ckSleepInterval_CheckedChanged);
            // 
            // ckMode
            // 
            this.ckMode.AutoSize = true;
            this.ckMode.Location = new System.Drawing.Point(63, 57);
            this.ckMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMode.Name = "ckMode";
            this.ckMode.Size = new System.Drawing.Size(51, 21);
            this.ckMode.TabIndex = 10;
            this.ckMode.Text = "模式";
            this.ckMode.UseVisualStyleBackColor = true;
            this.ckMode.CheckedChanged += new System.EventHandler(this.ckMode_CheckedChanged);
            // 
            // ckPwd
            // 
            this.ckPwd.AutoSize = true;
            this.ckPwd.Location = new System.Drawing.Point(63, 212);
            this.ckPwd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckPwd.Name = "ckPwd";
            this.ckPwd.Size = new System.Drawing.Size(74, 21);
            this.ckPwd.TabIndex = 9;
            this.ckPwd.Text = "PDP密码";
            this.ckPwd.UseVisualStyleBackColor = true;
            this.ckPwd.CheckedChanged += new System.EventHandler(this.ckPwd_CheckedChanged);
            // 
            // ckUserName
            // 
            this.ckUserName.AutoSize = true;
            this.ckUserName.Location = new System.Drawing.Point(63, 181);
            this.ckUserName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckUserName.Name = "ckUserName";
            this.ckUserName.Size = new System.Drawing.Size(98, 21);
            this.ckUserName.TabIndex = 7;
            this.ckUserName.Text = "PDP用户名称";
            this.ckUserName.UseVisualStyleBackColor = true;
            this.ckUserName.CheckedChanged += new System.EventHandler(this.ckUserName_CheckedChanged);
            // 
            // ckAPN
            // 
            this.ckAPN.AutoSize = true;
            this.ckAPN.Location = new System.Drawing.Point(63, 150);
            this.ckAPN.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAPN.Name = "ckAPN";
            this.ckAPN.Size = new System.Drawing.Size(52, 21);
            this.ckAPN.TabIndex = 5;
            this.ckAPN.Text = "APN";
            this.ckAPN.UseVisualStyleBackColor = true;
            this.ckAPN.CheckedChanged += new System.EventHandler(this.ckAPN_CheckedChanged);
            // 
            // ckPort
            // 
            this.ckPort.AutoSize = true;
            this.ckPort.Location = new System.Drawing.Point(63, 119);
            this.ckPort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckPort.Name = "ckPort";
            this.ckPort.Size = new System.Drawing.Size(51, 21);
            this.ckPort.TabIndex = 3;
            this.ckPort.Text = "端口";
            this.ckPort.UseVisualStyleBackColor = true;
            this.ckPort.CheckedChanged += new System.EventHandler(this.ckPort_CheckedChanged);
            // 
            // ckIPAddress
            // 
            this.ckIPAddress.AutoSize = true;
            this.ckIPAddress.Location = new System.Drawing.Point(63, 88);
            this.ckIPAddress.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckIPAddress.Name = "ckIPAddress";
            this.ckIPAddress.Size = new System.Drawing.Size(97, 21);
            this.ckIPAddress.TabIndex = 1;
            this.ckIPAddress.Text = "GPRS IP地址";
            this.ckIPAddress.UseVisualStyleBackColor = true;
            this.ckIPAddress.CheckedChanged += new System.EventHandler(this.ckIPAddress_CheckedChanged);
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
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
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnImport);
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(871, 55);
            this.panel2.TabIndex = 0;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(617, 7);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 40;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnImport
            // 
            this.btnImport.Image = global::PRIRALIO.Properties.Resources.Download;
            this.btnImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImport.Location = new System.Drawing.Point(377, 7);
            this.btnImport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(113, 37);
            this.btnImport.TabIndex = 39;
            this.btnImport.Text = "导 入";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::PRIRALIO.Properties.Resources.png_0034;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(497, 7);
            this.btnSave.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(113, 37);
            this.btnSave.TabIndex = 38;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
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
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(254, 8);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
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
            // GprsParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(871, 752);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "GprsParameter";
            this.Text = "GprsParameter";
            this.Load += new System.EventHandler(this.GprsParameter_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPort2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeartInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRewatchInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSleepInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.CheckBox ckPwd;
        private System.Windows.Forms.CheckBox ckUserName;
        private System.Windows.Forms.CheckBox ckAPN;
        private System.Windows.Forms.CheckBox ckPort;
        private System.Windows.Forms.CheckBox ckIPAddress;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.CheckBox ckMode;
        private System.Windows.Forms.CheckBox ckActive;
        private System.Windows.Forms.CheckBox ckHeartInterval;
        private System.Windows.Forms.CheckBox ckRewatchInterval;
        private System.Windows.Forms.CheckBox ckSleepInterval;
        private System.Windows.Forms.ComboBox cbMode;
        private System.Windows.Forms.TextBox txtPwd;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtAPN;
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.TextBox txtIPAddress;
        private System.Windows.Forms.NumericUpDown numHeartInterval;
        private System.Windows.Forms.NumericUpDown numRewatchInterval;
        private System.Windows.Forms.NumericUpDown numSleepInterval;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtDesKey;
        private System.Windows.Forms.CheckBox ckDesKey;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.NumericUpDown numPort2;
        private System.Windows.Forms.TextBox txtIPAddress2;
        private System.Windows.Forms.CheckBox ckPort2;
        private System.Windows.Forms.CheckBox ckIPAddress2;
        private System.Windows.Forms.Button btnExportCfg;
    }
}
