using System;
using System.Drawing;
using System.Windows.Forms;

using Database;
using IniFiles;
using Protocol;
using myControl;

namespace PRIRALIO.CN8N503
{
	public partial class MeterPara : UserControl
	{
        private System.ComponentModel.IContainer components = null;
       	
        #region 窗体设计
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
            this.panel3 = new System.Windows.Forms.Panel();
            this.ckMeterNumber = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMeterNo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ckCountWay_ZXYG = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.q1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.q1ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.q2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.q2ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.q3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.q3ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.q4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.q4ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.q1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.q1ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.q2ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.q2ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.q3ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.q3ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.q4ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.q4ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.myTreeView1 = new MyTreeView();
            this.cbCountWay_WG = new System.Windows.Forms.ComboBox();
            this.ckCountWay_WG = new System.Windows.Forms.CheckBox();
            this.cbCountWay_ZXYG = new System.Windows.Forms.ComboBox();
            this.nudDevice = new System.Windows.Forms.NumericUpDown();
            this.cbPulse = new System.Windows.Forms.CheckBox();
            this.cbDevice = new System.Windows.Forms.CheckBox();
            this.cmbPulse = new System.Windows.Forms.ComboBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.ckCalcWay = new System.Windows.Forms.CheckBox();
            this.ckCountWay_DL = new System.Windows.Forms.CheckBox();
            this.cbCountWay_DL = new System.Windows.Forms.ComboBox();
            this.ckDigiNums = new System.Windows.Forms.CheckBox();
            this.lbIRE = new System.Windows.Forms.Label();
            this.lbPwdInfo = new System.Windows.Forms.Label();
            this.cbCalcWay = new System.Windows.Forms.ComboBox();
            this.lbERE = new System.Windows.Forms.Label();
            this.cbDigiNums = new System.Windows.Forms.ComboBox();
            this.ckAesKey = new System.Windows.Forms.CheckBox();
            this.txtAesKey = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDevice)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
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
            this.panel1.Size = new System.Drawing.Size(770, 712);
            this.panel1.TabIndex = 0;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.panel3);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(770, 657);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.AutoSize = true;
            this.panel3.Controls.Add(this.ckMeterNumber);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.txtMeterNo);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.ckCountWay_ZXYG);
            this.panel3.Controls.Add(this.groupBox2);
            this.panel3.Controls.Add(this.cbCountWay_ZXYG);
            this.panel3.Controls.Add(this.nudDevice);
            this.panel3.Controls.Add(this.cbPulse);
            this.panel3.Controls.Add(this.cbDevice);
            this.panel3.Controls.Add(this.cmbPulse);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 20);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(764, 633);
            this.panel3.TabIndex = 163;
            // 
            // ckMeterNumber
            // 
            this.ckMeterNumber.AutoSize = true;
            this.ckMeterNumber.Location = new System.Drawing.Point(33, 18);
            this.ckMeterNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMeterNumber.Name = "ckMeterNumber";
            this.ckMeterNumber.Size = new System.Drawing.Size(114, 21);
            this.ckMeterNumber.TabIndex = 1;
            this.ckMeterNumber.Text = "Meter Number";
            this.ckMeterNumber.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(393, 228);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 17);
            this.label2.TabIndex = 162;
            this.label2.Text = "label2";
            this.label2.Visible = false;
            // 
            // txtMeterNo
            // 
            this.txtMeterNo.Location = new System.Drawing.Point(68, 47);
            this.txtMeterNo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtMeterNo.MaxLength = 13;
            this.txtMeterNo.Name = "txtMeterNo";
            this.txtMeterNo.Size = new System.Drawing.Size(303, 23);
            this.txtMeterNo.TabIndex = 2;
            this.txtMeterNo.TextChanged += new System.EventHandler(this.TxtMeterNo_TextChanged);
            this.txtMeterNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeterNo_KeyPress);
            this.txtMeterNo.Leave += new System.EventHandler(this.txtMeterNo_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(393, 202);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 17);
            this.label1.TabIndex = 161;
            this.label1.Text = "label1";
            this.label1.Visible = false;
            // 
            // ckCountWay_ZXYG
            // 
            this.ckCountWay_ZXYG.AutoSize = true;
            this.ckCountWay_ZXYG.Location = new System.Drawing.Point(33, 138);
            this.ckCountWay_ZXYG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCountWay_ZXYG.Name = "ckCountWay_ZXYG";
            this.ckCountWay_ZXYG.Size = new System.Drawing.Size(123, 21);
            this.ckCountWay_ZXYG.TabIndex = 3;
            this.ckCountWay_ZXYG.Text = "正向有功累计方式";
            this.ckCountWay_ZXYG.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.splitContainer1);
            this.groupBox2.Controls.Add(this.ckCountWay_WG);
            this.groupBox2.Location = new System.Drawing.Point(31, 198);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(356, 215);
            this.groupBox2.TabIndex = 160;
            this.groupBox2.TabStop = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(3, 19);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(350, 193);
            this.splitContainer1.SplitterDistance = 33;
            this.splitContainer1.TabIndex = 53;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.menuStrip1);
            this.splitContainer2.Panel1.Controls.Add(this.myTreeView1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.cbCountWay_WG);
            this.splitContainer2.Panel2Collapsed = true;
            this.splitContainer2.Size = new System.Drawing.Size(313, 193);
            this.splitContainer2.SplitterDistance = 288;
            this.splitContainer2.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(302, 25);
            this.menuStrip1.TabIndex = 56;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.q1ToolStripMenuItem,
            this.q1ToolStripMenuItem2,
            this.q2ToolStripMenuItem,
            this.q2ToolStripMenuItem2,
            this.q3ToolStripMenuItem,
            this.q3ToolStripMenuItem2,
            this.q4ToolStripMenuItem,
            this.q4ToolStripMenuItem2});
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(60, 21);
            this.importToolStripMenuItem.Tag = "I";
            this.importToolStripMenuItem.Text = "Import";
            // 
            // q1ToolStripMenuItem
            // 
            this.q1ToolStripMenuItem.Name = "q1ToolStripMenuItem";
            this.q1ToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.q1ToolStripMenuItem.Tag = "I00F";
            this.q1ToolStripMenuItem.Text = "+Q1";
            // 
            // q1ToolStripMenuItem2
            // 
            this.q1ToolStripMenuItem2.Enabled = false;
            this.q1ToolStripMenuItem2.Name = "q1ToolStripMenuItem2";
            this.q1ToolStripMenuItem2.Size = new System.Drawing.Size(102, 22);
            this.q1ToolStripMenuItem2.Tag = "I01F";
            this.q1ToolStripMenuItem2.Text = "-Q1";
            this.q1ToolStripMenuItem2.Visible = false;
            // 
            // q2ToolStripMenuItem
            // 
            this.q2ToolStripMenuItem.Name = "q2ToolStripMenuItem";
            this.q2ToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.q2ToolStripMenuItem.Tag = "I01F";
            this.q2ToolStripMenuItem.Text = "+Q2";
            // 
            // q2ToolStripMenuItem2
            // 
            this.q2ToolStripMenuItem2.Enabled = false;
            this.q2ToolStripMenuItem2.Name = "q2ToolStripMenuItem2";
            this.q2ToolStripMenuItem2.Size = new System.Drawing.Size(102, 22);
            this.q2ToolStripMenuItem2.Tag = "I03F";
            this.q2ToolStripMenuItem2.Text = "-Q2";
            this.q2ToolStripMenuItem2.Visible = false;
            // 
            // q3ToolStripMenuItem
            // 
            this.q3ToolStripMenuItem.Name = "q3ToolStripMenuItem";
            this.q3ToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.q3ToolStripMenuItem.Tag = "I02F";
            this.q3ToolStripMenuItem.Text = "+Q3";
            // 
            // q3ToolStripMenuItem2
            // 
            this.q3ToolStripMenuItem2.Enabled = false;
            this.q3ToolStripMenuItem2.Name = "q3ToolStripMenuItem2";
            this.q3ToolStripMenuItem2.Size = new System.Drawing.Size(102, 22);
            this.q3ToolStripMenuItem2.Tag = "I05F";
            this.q3ToolStripMenuItem2.Text = "-Q3";
            this.q3ToolStripMenuItem2.Visible = false;
            // 
            // q4ToolStripMenuItem
            // 
            this.q4ToolStripMenuItem.Name = "q4ToolStripMenuItem";
            this.q4ToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.q4ToolStripMenuItem.Tag = "I03F";
            this.q4ToolStripMenuItem.Text = "+Q4";
            // 
            // q4ToolStripMenuItem2
            // 
            this.q4ToolStripMenuItem2.Enabled = false;
            this.q4ToolStripMenuItem2.Name = "q4ToolStripMenuItem2";
            this.q4ToolStripMenuItem2.Size = new System.Drawing.Size(102, 22);
            this.q4ToolStripMenuItem2.Tag = "I07F";
            this.q4ToolStripMenuItem2.Text = "-Q4";
            this.q4ToolStripMenuItem2.Visible = false;
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.q1ToolStripMenuItem1,
            this.q1ToolStripMenuItem3,
            this.q2ToolStripMenuItem1,
            this.q2ToolStripMenuItem3,
            this.q3ToolStripMenuItem1,
            this.q3ToolStripMenuItem3,
            this.q4ToolStripMenuItem1,
            this.q4ToolStripMenuItem3});
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(58, 21);
            this.exportToolStripMenuItem.Tag = "E";
            this.exportToolStripMenuItem.Text = "Export";
            // 
            // q1ToolStripMenuItem1
            // 
            this.q1ToolStripMenuItem1.Name = "q1ToolStripMenuItem1";
            this.q1ToolStripMenuItem1.Size = new System.Drawing.Size(102, 22);
            this.q1ToolStripMenuItem1.Tag = "E04F";
            this.q1ToolStripMenuItem1.Text = "+Q1";
            // 
            // q1ToolStripMenuItem3
            // 
            this.q1ToolStripMenuItem3.Enabled = false;
            this.q1ToolStripMenuItem3.Name = "q1ToolStripMenuItem3";
            this.q1ToolStripMenuItem3.Size = new System.Drawing.Size(102, 22);
            this.q1ToolStripMenuItem3.Tag = "E01F";
            this.q1ToolStripMenuItem3.Text = "-Q1";
            this.q1ToolStripMenuItem3.Visible = false;
            // 
            // q2ToolStripMenuItem1
            // 
            this.q2ToolStripMenuItem1.Name = "q2ToolStripMenuItem1";
            this.q2ToolStripMenuItem1.Size = new System.Drawing.Size(102, 22);
            this.q2ToolStripMenuItem1.Tag = "E05F";
            this.q2ToolStripMenuItem1.Text = "+Q2";
            // 
            // q2ToolStripMenuItem3
            // 
            this.q2ToolStripMenuItem3.Enabled = false;
            this.q2ToolStripMenuItem3.Name = "q2ToolStripMenuItem3";
            this.q2ToolStripMenuItem3.Size = new System.Drawing.Size(102, 22);
            this.q2ToolStripMenuItem3.Tag = "E03F";
            this.q2ToolStripMenuItem3.Text = "-Q2";
            this.q2ToolStripMenuItem3.Visible = false;
            // 
            // q3ToolStripMenuItem1
            // 
            this.q3ToolStripMenuItem1.Name = "q3ToolStripMenuItem1";
            this.q3ToolStripMenuItem1.Size = new System.Drawing.Size(102, 22);
            this.q3ToolStripMenuItem1.Tag = "E06F";
            this.q3ToolStripMenuItem1.Text = "+Q3";
            // 
            // q3ToolStripMenuItem3
            // 
            this.q3ToolStripMenuItem3.Enabled = false;
            this.q3ToolStripMenuItem3.Name = "q3ToolStripMenuItem3";
            this.q3ToolStripMenuItem3.Size = new System.Drawing.Size(102, 22);
            this.q3ToolStripMenuItem3.Tag = "E05F";
            this.q3ToolStripMenuItem3.Text = "-Q3";
            this.q3ToolStripMenuItem3.Visible = false;
            // 
            // q4ToolStripMenuItem1
            // 
            this.q4ToolStripMenuItem1.Name = "q4ToolStripMenuItem1";
            this.q4ToolStripMenuItem1.Size = new System.Drawing.Size(102, 22);
            this.q4ToolStripMenuItem1.Tag = "E07F";
            this.q4ToolStripMenuItem1.Text = "+Q4";
            // 
            // q4ToolStripMenuItem3
            // 
            this.q4ToolStripMenuItem3.Enabled = false;
            this.q4ToolStripMenuItem3.Name = "q4ToolStripMenuItem3";
            this.q4ToolStripMenuItem3.Size = new System.Drawing.Size(102, 22);
            this.q4ToolStripMenuItem3.Tag = "E07F";
            this.q4ToolStripMenuItem3.Text = "-Q4";
            this.q4ToolStripMenuItem3.Visible = false;
            // 
            // myTreeView1
            // 
            this.myTreeView1.CheckBoxes = true;
            this.myTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTreeView1.Location = new System.Drawing.Point(0, 0);
            this.myTreeView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.myTreeView1.Name = "myTreeView1";
            this.myTreeView1.Size = new System.Drawing.Size(313, 193);
            this.myTreeView1.TabIndex = 7;
            this.myTreeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.myTreeView1_AfterCheck);
            // 
            // cbCountWay_WG
            // 
            this.cbCountWay_WG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountWay_WG.FormattingEnabled = true;
            this.cbCountWay_WG.Location = new System.Drawing.Point(8, 21);
            this.cbCountWay_WG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCountWay_WG.Name = "cbCountWay_WG";
            this.cbCountWay_WG.Size = new System.Drawing.Size(236, 25);
            this.cbCountWay_WG.TabIndex = 8;
            this.cbCountWay_WG.Visible = false;
            // 
            // ckCountWay_WG
            // 
            this.ckCountWay_WG.AutoSize = true;
            this.ckCountWay_WG.Location = new System.Drawing.Point(9, 0);
            this.ckCountWay_WG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCountWay_WG.Name = "ckCountWay_WG";
            this.ckCountWay_WG.Size = new System.Drawing.Size(99, 21);
            this.ckCountWay_WG.TabIndex = 7;
            this.ckCountWay_WG.Text = "无功累计方式";
            this.ckCountWay_WG.UseVisualStyleBackColor = true;
            // 
            // cbCountWay_ZXYG
            // 
            this.cbCountWay_ZXYG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountWay_ZXYG.FormattingEnabled = true;
            this.cbCountWay_ZXYG.Location = new System.Drawing.Point(68, 166);
            this.cbCountWay_ZXYG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCountWay_ZXYG.Name = "cbCountWay_ZXYG";
            this.cbCountWay_ZXYG.Size = new System.Drawing.Size(303, 25);
            this.cbCountWay_ZXYG.TabIndex = 4;
            // 
            // nudDevice
            // 
            this.nudDevice.Location = new System.Drawing.Point(68, 107);
            this.nudDevice.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudDevice.Maximum = new decimal(new int[] {
            16381,
            0,
            0,
            0});
            this.nudDevice.Minimum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.nudDevice.Name = "nudDevice";
            this.nudDevice.Size = new System.Drawing.Size(303, 23);
            this.nudDevice.TabIndex = 159;
            this.nudDevice.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            // 
            // cbPulse
            // 
            this.cbPulse.AutoSize = true;
            this.cbPulse.Location = new System.Drawing.Point(33, 420);
            this.cbPulse.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbPulse.Name = "cbPulse";
            this.cbPulse.Size = new System.Drawing.Size(99, 21);
            this.cbPulse.TabIndex = 5;
            this.cbPulse.Text = "电量累计方式";
            this.cbPulse.UseVisualStyleBackColor = true;
            this.cbPulse.Visible = false;
            this.cbPulse.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // cbDevice
            // 
            this.cbDevice.AutoSize = true;
            this.cbDevice.Location = new System.Drawing.Point(33, 78);
            this.cbDevice.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbDevice.Name = "cbDevice";
            this.cbDevice.Size = new System.Drawing.Size(117, 21);
            this.cbDevice.TabIndex = 158;
            this.cbDevice.Text = "Device Address";
            this.cbDevice.UseVisualStyleBackColor = true;
            // 
            // cmbPulse
            // 
            this.cmbPulse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPulse.FormattingEnabled = true;
            this.cmbPulse.Location = new System.Drawing.Point(68, 449);
            this.cmbPulse.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbPulse.Name = "cmbPulse";
            this.cmbPulse.Size = new System.Drawing.Size(303, 25);
            this.cmbPulse.TabIndex = 6;
            this.cmbPulse.Visible = false;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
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
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(770, 55);
            this.panel2.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.ckCalcWay);
            this.panel4.Controls.Add(this.ckCountWay_DL);
            this.panel4.Controls.Add(this.cbCountWay_DL);
            this.panel4.Controls.Add(this.ckDigiNums);
            this.panel4.Controls.Add(this.lbIRE);
            this.panel4.Controls.Add(this.lbPwdInfo);
            this.panel4.Controls.Add(this.cbCalcWay);
            this.panel4.Controls.Add(this.lbERE);
            this.panel4.Controls.Add(this.cbDigiNums);
            this.panel4.Controls.Add(this.ckAesKey);
            this.panel4.Controls.Add(this.txtAesKey);
            this.panel4.Location = new System.Drawing.Point(524, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(217, 193);
            this.panel4.TabIndex = 164;
            this.panel4.Visible = false;
            // 
            // ckCalcWay
            // 
            this.ckCalcWay.AutoSize = true;
            this.ckCalcWay.Location = new System.Drawing.Point(15, 48);
            this.ckCalcWay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCalcWay.Name = "ckCalcWay";
            this.ckCalcWay.Size = new System.Drawing.Size(75, 21);
            this.ckCalcWay.TabIndex = 156;
            this.ckCalcWay.Text = "计费方法";
            this.ckCalcWay.UseVisualStyleBackColor = true;
            this.ckCalcWay.Visible = false;
            // 
            // ckCountWay_DL
            // 
            this.ckCountWay_DL.AutoSize = true;
            this.ckCountWay_DL.Location = new System.Drawing.Point(16, 93);
            this.ckCountWay_DL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCountWay_DL.Name = "ckCountWay_DL";
            this.ckCountWay_DL.Size = new System.Drawing.Size(99, 21);
            this.ckCountWay_DL.TabIndex = 5;
            this.ckCountWay_DL.Text = "电量累计方式";
            this.ckCountWay_DL.UseVisualStyleBackColor = true;
            this.ckCountWay_DL.Visible = false;
            this.ckCountWay_DL.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // cbCountWay_DL
            // 
            this.cbCountWay_DL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountWay_DL.FormattingEnabled = true;
            this.cbCountWay_DL.Location = new System.Drawing.Point(149, 91);
            this.cbCountWay_DL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCountWay_DL.Name = "cbCountWay_DL";
            this.cbCountWay_DL.Size = new System.Drawing.Size(226, 25);
            this.cbCountWay_DL.TabIndex = 6;
            this.cbCountWay_DL.Visible = false;
            // 
            // ckDigiNums
            // 
            this.ckDigiNums.AutoSize = true;
            this.ckDigiNums.Location = new System.Drawing.Point(39, 156);
            this.ckDigiNums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckDigiNums.Name = "ckDigiNums";
            this.ckDigiNums.Size = new System.Drawing.Size(75, 21);
            this.ckDigiNums.TabIndex = 9;
            this.ckDigiNums.Text = "小数位数";
            this.ckDigiNums.UseVisualStyleBackColor = true;
            this.ckDigiNums.Visible = false;
            // 
            // lbIRE
            // 
            this.lbIRE.AutoSize = true;
            this.lbIRE.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lbIRE.Location = new System.Drawing.Point(61, 27);
            this.lbIRE.Name = "lbIRE";
            this.lbIRE.Size = new System.Drawing.Size(43, 17);
            this.lbIRE.TabIndex = 11;
            this.lbIRE.Text = "label1";
            this.lbIRE.Visible = false;
            // 
            // lbPwdInfo
            // 
            this.lbPwdInfo.AutoSize = true;
            this.lbPwdInfo.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lbPwdInfo.Location = new System.Drawing.Point(159, 25);
            this.lbPwdInfo.Name = "lbPwdInfo";
            this.lbPwdInfo.Size = new System.Drawing.Size(43, 17);
            this.lbPwdInfo.TabIndex = 23;
            this.lbPwdInfo.Text = "label2";
            this.lbPwdInfo.Visible = false;
            // 
            // cbCalcWay
            // 
            this.cbCalcWay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCalcWay.FormattingEnabled = true;
            this.cbCalcWay.Location = new System.Drawing.Point(148, 46);
            this.cbCalcWay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCalcWay.Name = "cbCalcWay";
            this.cbCalcWay.Size = new System.Drawing.Size(226, 25);
            this.cbCalcWay.TabIndex = 157;
            this.cbCalcWay.Visible = false;
            // 
            // lbERE
            // 
            this.lbERE.AutoSize = true;
            this.lbERE.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lbERE.Location = new System.Drawing.Point(110, 27);
            this.lbERE.Name = "lbERE";
            this.lbERE.Size = new System.Drawing.Size(43, 17);
            this.lbERE.TabIndex = 12;
            this.lbERE.Text = "label2";
            this.lbERE.Visible = false;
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
            this.cbDigiNums.Location = new System.Drawing.Point(148, 156);
            this.cbDigiNums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbDigiNums.Name = "cbDigiNums";
            this.cbDigiNums.Size = new System.Drawing.Size(226, 25);
            this.cbDigiNums.TabIndex = 10;
            this.cbDigiNums.Visible = false;
            // 
            // ckAesKey
            // 
            this.ckAesKey.AutoSize = true;
            this.ckAesKey.Location = new System.Drawing.Point(39, 127);
            this.ckAesKey.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAesKey.Name = "ckAesKey";
            this.ckAesKey.Size = new System.Drawing.Size(51, 21);
            this.ckAesKey.TabIndex = 21;
            this.ckAesKey.Text = "密钥";
            this.ckAesKey.UseVisualStyleBackColor = true;
            this.ckAesKey.Visible = false;
            // 
            // txtAesKey
            // 
            this.txtAesKey.Location = new System.Drawing.Point(148, 124);
            this.txtAesKey.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAesKey.MaxLength = 16;
            this.txtAesKey.Name = "txtAesKey";
            this.txtAesKey.Size = new System.Drawing.Size(226, 23);
            this.txtAesKey.TabIndex = 22;
            this.txtAesKey.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(368, 15);
            this.button1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(87, 33);
            this.button1.TabIndex = 32;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(130, 11);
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
            this.btnStop.Location = new System.Drawing.Point(249, 11);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 11);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // MeterPara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MeterPara";
            this.Size = new System.Drawing.Size(770, 712);
            this.Load += new System.EventHandler(this.MeterPara_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDevice)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.TextBox txtMeterNo;
        private System.Windows.Forms.CheckBox ckMeterNumber;
        private System.Windows.Forms.CheckBox ckCountWay_ZXYG;
        private System.Windows.Forms.ComboBox cbDigiNums;
        private System.Windows.Forms.CheckBox ckDigiNums;
        private System.Windows.Forms.ComboBox cbCountWay_WG;
        private System.Windows.Forms.CheckBox ckCountWay_WG;
        private System.Windows.Forms.ComboBox cbCountWay_DL;
        private System.Windows.Forms.CheckBox ckCountWay_DL;
        private System.Windows.Forms.ComboBox cbCountWay_ZXYG;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Label lbERE;
        private System.Windows.Forms.Label lbIRE;
        private System.Windows.Forms.TextBox txtAesKey;
        private System.Windows.Forms.CheckBox ckAesKey;
        private System.Windows.Forms.Label lbPwdInfo;
        private System.Windows.Forms.ComboBox cbCalcWay;
        private System.Windows.Forms.CheckBox ckCalcWay;
        private System.Windows.Forms.ComboBox cmbPulse;
        private System.Windows.Forms.CheckBox cbPulse;
        private System.Windows.Forms.NumericUpDown nudDevice;
        private System.Windows.Forms.CheckBox cbDevice;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private MyTreeView myTreeView1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem q1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem q1ToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem q2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem q2ToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem q3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem q3ToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem q4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem q4ToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem q1ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem q1ToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem q2ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem q2ToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem q3ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem q3ToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem q4ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem q4ToolStripMenuItem3;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
	}
}
