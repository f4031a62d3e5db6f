namespace PRIRALIO.SinglePhaseBasic
{
    partial class ReadDailyProfileConfig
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.ckLoadConfigSetting = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.myTreeView1 = new MyTreeView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.dailyProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.totalImportActiveEnergykWhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff1ImportActiveEnergykWhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff2ImportActiveEnergykWhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff3ImportActiveEnergykWhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff4ImportActiveEnergykWhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importActiveEnergyPhaseAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff1ImportActiveEnergyPhaseAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff2ImportActiveEnergyPhaseAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff3ImportActiveEnergyPhaseAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff4ImportActiveEnergyPhaseAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.totalImportActiveEnergyPhaseBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff1ImportActiveEnergyPhaseBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff2ImportActiveEnergyPhaseBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff3ImportActiveEnergyPhaseBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff4ImportActiveEnergyPhaseBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.totalImportActiveEnergyPhaseCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff1ImportActiveEnergyPhaseCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff2ImportActiveEnergyPhaseCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff3ImportActiveEnergyPhaseCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff4ImportActiveEnergyPhaseCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.totalExportActiveActiveEnergykWhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff1ExportActiveEnergykWhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff1ExportActiveEnergykWhToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff1ExportActiveEnergykWhToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff1ExportActiveEnergykWhToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.totalImportReactiveEnergykvarhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff1ImportReactiveEnergykvarhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff2ImportReactiveEnergykvarhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tariff3ImportReactiveEnergykvarhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.Menu_Load = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.panel7.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel6.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.Menu_Load.SuspendLayout();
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
            this.panel1.Size = new System.Drawing.Size(1067, 856);
            this.panel1.TabIndex = 3;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.panel7);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Controls.Add(this.menuStrip1);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 61);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(1067, 795);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // panel7
            // 
            this.panel7.AutoScroll = true;
            this.panel7.Controls.Add(this.splitContainer1);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(3, 43);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(1061, 748);
            this.panel7.TabIndex = 12;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel4);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel3);
            this.splitContainer1.Size = new System.Drawing.Size(1061, 748);
            this.splitContainer1.SplitterDistance = 53;
            this.splitContainer1.TabIndex = 11;
            // 
            // panel4
            // 
            this.panel4.AutoSize = true;
            this.panel4.Controls.Add(this.panel8);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1061, 53);
            this.panel4.TabIndex = 0;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.ckLoadConfigSetting);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(1061, 53);
            this.panel8.TabIndex = 5;
            // 
            // ckLoadConfigSetting
            // 
            this.ckLoadConfigSetting.AutoSize = true;
            this.ckLoadConfigSetting.Location = new System.Drawing.Point(20, 20);
            this.ckLoadConfigSetting.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLoadConfigSetting.Name = "ckLoadConfigSetting";
            this.ckLoadConfigSetting.Size = new System.Drawing.Size(302, 19);
            this.ckLoadConfigSetting.TabIndex = 4;
            this.ckLoadConfigSetting.Tag = "Setting configurations for Daily Energy Load Profile";
            this.ckLoadConfigSetting.Text = "Setting configurations for Daily Energy Load Profile";
            this.ckLoadConfigSetting.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel6);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1061, 691);
            this.panel3.TabIndex = 0;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.myTreeView1);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel6.Location = new System.Drawing.Point(20, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(449, 691);
            this.panel6.TabIndex = 11;
            // 
            // myTreeView1
            // 
            this.myTreeView1.CheckBoxes = true;
            this.myTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTreeView1.Location = new System.Drawing.Point(0, 0);
            this.myTreeView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.myTreeView1.Name = "myTreeView1";
            this.myTreeView1.Size = new System.Drawing.Size(449, 691);
            this.myTreeView1.TabIndex = 6;
            this.myTreeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.myTreeView1_AfterCheck);
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.MaximumSize = new System.Drawing.Size(20, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(20, 691);
            this.panel5.TabIndex = 1111;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(791, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 15);
            this.label4.TabIndex = 9;
            this.label4.Text = "label4";
            this.label4.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(789, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 15);
            this.label3.TabIndex = 8;
            this.label3.Text = "label3";
            this.label3.Visible = false;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Arial", 9F);
            this.ckAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckAll.Location = new System.Drawing.Point(7, -1);
            this.ckAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(85, 19);
            this.ckAll.TabIndex = 10;
            this.ckAll.Text = "checkBox1";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dailyProfileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(3, 18);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(1061, 25);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // dailyProfileToolStripMenuItem
            // 
            this.dailyProfileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.totalImportActiveEnergykWhToolStripMenuItem,
            this.tariff1ImportActiveEnergykWhToolStripMenuItem,
            this.tariff2ImportActiveEnergykWhToolStripMenuItem,
            this.tariff3ImportActiveEnergykWhToolStripMenuItem,
            this.tariff4ImportActiveEnergykWhToolStripMenuItem,
            this.importActiveEnergyPhaseAToolStripMenuItem,
            this.tariff1ImportActiveEnergyPhaseAToolStripMenuItem,
            this.tariff2ImportActiveEnergyPhaseAToolStripMenuItem,
            this.tariff3ImportActiveEnergyPhaseAToolStripMenuItem,
            this.tariff4ImportActiveEnergyPhaseAToolStripMenuItem,
            this.totalImportActiveEnergyPhaseBToolStripMenuItem,
            this.tariff1ImportActiveEnergyPhaseBToolStripMenuItem,
            this.tariff2ImportActiveEnergyPhaseBToolStripMenuItem,
            this.tariff3ImportActiveEnergyPhaseBToolStripMenuItem,
            this.tariff4ImportActiveEnergyPhaseBToolStripMenuItem,
            this.totalImportActiveEnergyPhaseCToolStripMenuItem,
            this.tariff1ImportActiveEnergyPhaseCToolStripMenuItem,
            this.tariff2ImportActiveEnergyPhaseCToolStripMenuItem,
            this.tariff3ImportActiveEnergyPhaseCToolStripMenuItem,
            this.tariff4ImportActiveEnergyPhaseCToolStripMenuItem,
            this.totalExportActiveActiveEnergykWhToolStripMenuItem,
            this.tariff1ExportActiveEnergykWhToolStripMenuItem,
            this.tariff1ExportActiveEnergykWhToolStripMenuItem1,
            this.tariff1ExportActiveEnergykWhToolStripMenuItem2,
            this.tariff1ExportActiveEnergykWhToolStripMenuItem3,
            this.totalImportReactiveEnergykvarhToolStripMenuItem,
            this.tariff1ImportReactiveEnergykvarhToolStripMenuItem,
            this.tariff2ImportReactiveEnergykvarhToolStripMenuItem,
            this.tariff3ImportReactiveEnergykvarhToolStripMenuItem,
            this.toolStripMenuItem1,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12,
            this.toolStripMenuItem13,
            this.toolStripMenuItem14});
            this.dailyProfileToolStripMenuItem.Name = "dailyProfileToolStripMenuItem";
            this.dailyProfileToolStripMenuItem.Size = new System.Drawing.Size(153, 21);
            this.dailyProfileToolStripMenuItem.Tag = "D";
            this.dailyProfileToolStripMenuItem.Text = "ReadDailyProfileConfig";
            // 
            // totalImportActiveEnergykWhToolStripMenuItem
            // 
            this.totalImportActiveEnergykWhToolStripMenuItem.Name = "totalImportActiveEnergykWhToolStripMenuItem";
            this.totalImportActiveEnergykWhToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.totalImportActiveEnergykWhToolStripMenuItem.Tag = "D00F";
            this.totalImportActiveEnergykWhToolStripMenuItem.Text = "Total import active energy(kWh)";
            // 
            // tariff1ImportActiveEnergykWhToolStripMenuItem
            // 
            this.tariff1ImportActiveEnergykWhToolStripMenuItem.Name = "tariff1ImportActiveEnergykWhToolStripMenuItem";
            this.tariff1ImportActiveEnergykWhToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff1ImportActiveEnergykWhToolStripMenuItem.Tag = "D01F";
            this.tariff1ImportActiveEnergykWhToolStripMenuItem.Text = "Tariff 1 import active energy(kWh)";
            // 
            // tariff2ImportActiveEnergykWhToolStripMenuItem
            // 
            this.tariff2ImportActiveEnergykWhToolStripMenuItem.Name = "tariff2ImportActiveEnergykWhToolStripMenuItem";
            this.tariff2ImportActiveEnergykWhToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff2ImportActiveEnergykWhToolStripMenuItem.Tag = "D02F";
            this.tariff2ImportActiveEnergykWhToolStripMenuItem.Text = "Tariff 2 import active energy(kWh)";
            // 
            // tariff3ImportActiveEnergykWhToolStripMenuItem
            // 
            this.tariff3ImportActiveEnergykWhToolStripMenuItem.Name = "tariff3ImportActiveEnergykWhToolStripMenuItem";
            this.tariff3ImportActiveEnergykWhToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff3ImportActiveEnergykWhToolStripMenuItem.Tag = "D03F";
            this.tariff3ImportActiveEnergykWhToolStripMenuItem.Text = "Tariff 3 import active energy(kWh)";
            // 
            // tariff4ImportActiveEnergykWhToolStripMenuItem
            // 
            this.tariff4ImportActiveEnergykWhToolStripMenuItem.Name = "tariff4ImportActiveEnergykWhToolStripMenuItem";
            this.tariff4ImportActiveEnergykWhToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff4ImportActiveEnergykWhToolStripMenuItem.Tag = "D04F";
            this.tariff4ImportActiveEnergykWhToolStripMenuItem.Text = "Tariff 4 import active energy(kWh)";
            // 
            // importActiveEnergyPhaseAToolStripMenuItem
            // 
            this.importActiveEnergyPhaseAToolStripMenuItem.Name = "importActiveEnergyPhaseAToolStripMenuItem";
            this.importActiveEnergyPhaseAToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.importActiveEnergyPhaseAToolStripMenuItem.Tag = "D05F";
            this.importActiveEnergyPhaseAToolStripMenuItem.Text = "Total import active energy Phase A (kWh)";
            // 
            // tariff1ImportActiveEnergyPhaseAToolStripMenuItem
            // 
            this.tariff1ImportActiveEnergyPhaseAToolStripMenuItem.Name = "tariff1ImportActiveEnergyPhaseAToolStripMenuItem";
            this.tariff1ImportActiveEnergyPhaseAToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff1ImportActiveEnergyPhaseAToolStripMenuItem.Tag = "D06F";
            this.tariff1ImportActiveEnergyPhaseAToolStripMenuItem.Text = "Tariff 1 import active energy Phase A (kWh)";
            // 
            // tariff2ImportActiveEnergyPhaseAToolStripMenuItem
            // 
            this.tariff2ImportActiveEnergyPhaseAToolStripMenuItem.Name = "tariff2ImportActiveEnergyPhaseAToolStripMenuItem";
            this.tariff2ImportActiveEnergyPhaseAToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff2ImportActiveEnergyPhaseAToolStripMenuItem.Tag = "D07F";
            this.tariff2ImportActiveEnergyPhaseAToolStripMenuItem.Text = "Tariff 2 import active energy Phase A (kWh)";
            // 
            // tariff3ImportActiveEnergyPhaseAToolStripMenuItem
            // 
            this.tariff3ImportActiveEnergyPhaseAToolStripMenuItem.Name = "tariff3ImportActiveEnergyPhaseAToolStripMenuItem";
            this.tariff3ImportActiveEnergyPhaseAToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff3ImportActiveEnergyPhaseAToolStripMenuItem.Tag = "D08F";
            this.tariff3ImportActiveEnergyPhaseAToolStripMenuItem.Text = "Tariff 3 import active energy Phase A (kWh)";
            // 
            // tariff4ImportActiveEnergyPhaseAToolStripMenuItem
            // 
            this.tariff4ImportActiveEnergyPhaseAToolStripMenuItem.Name = "tariff4ImportActiveEnergyPhaseAToolStripMenuItem";
            this.tariff4ImportActiveEnergyPhaseAToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff4ImportActiveEnergyPhaseAToolStripMenuItem.Tag = "D09F";
            this.tariff4ImportActiveEnergyPhaseAToolStripMenuItem.Text = "Tariff 4 import active energy Phase A (kWh)";
            // 
            // totalImportActiveEnergyPhaseBToolStripMenuItem
            // 
            this.totalImportActiveEnergyPhaseBToolStripMenuItem.Name = "totalImportActiveEnergyPhaseBToolStripMenuItem";
            this.totalImportActiveEnergyPhaseBToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.totalImportActiveEnergyPhaseBToolStripMenuItem.Tag = "D10F";
            this.totalImportActiveEnergyPhaseBToolStripMenuItem.Text = "Total import active energy Phase B (kWh)";
            // 
            // tariff1ImportActiveEnergyPhaseBToolStripMenuItem
            // 
            this.tariff1ImportActiveEnergyPhaseBToolStripMenuItem.Name = "tariff1ImportActiveEnergyPhaseBToolStripMenuItem";
            this.tariff1ImportActiveEnergyPhaseBToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff1ImportActiveEnergyPhaseBToolStripMenuItem.Tag = "D11F";
            this.tariff1ImportActiveEnergyPhaseBToolStripMenuItem.Text = "Tariff 1 import active energy Phase B (kWh)";
            // 
            // tariff2ImportActiveEnergyPhaseBToolStripMenuItem
            // 
            this.tariff2ImportActiveEnergyPhaseBToolStripMenuItem.Name = "tariff2ImportActiveEnergyPhaseBToolStripMenuItem";
            this.tariff2ImportActiveEnergyPhaseBToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff2ImportActiveEnergyPhaseBToolStripMenuItem.Tag = "D12F";
            this.tariff2ImportActiveEnergyPhaseBToolStripMenuItem.Text = "Tariff 2 import active energy Phase B (kWh)";
            // 
            // tariff3ImportActiveEnergyPhaseBToolStripMenuItem
            // 
            this.tariff3ImportActiveEnergyPhaseBToolStripMenuItem.Name = "tariff3ImportActiveEnergyPhaseBToolStripMenuItem";
            this.tariff3ImportActiveEnergyPhaseBToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff3ImportActiveEnergyPhaseBToolStripMenuItem.Tag = "D13F";
            this.tariff3ImportActiveEnergyPhaseBToolStripMenuItem.Text = "Tariff 3 import active energy Phase B (kWh)";
            // 
            // tariff4ImportActiveEnergyPhaseBToolStripMenuItem
            // 
            this.tariff4ImportActiveEnergyPhaseBToolStripMenuItem.Name = "tariff4ImportActiveEnergyPhaseBToolStripMenuItem";
            this.tariff4ImportActiveEnergyPhaseBToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff4ImportActiveEnergyPhaseBToolStripMenuItem.Tag = "D14F";
            this.tariff4ImportActiveEnergyPhaseBToolStripMenuItem.Text = "Tariff 4 import active energy Phase B (kWh)";
            // 
            // totalImportActiveEnergyPhaseCToolStripMenuItem
            // 
            this.totalImportActiveEnergyPhaseCToolStripMenuItem.Name = "totalImportActiveEnergyPhaseCToolStripMenuItem";
            this.totalImportActiveEnergyPhaseCToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.totalImportActiveEnergyPhaseCToolStripMenuItem.Tag = "D15F";
            this.totalImportActiveEnergyPhaseCToolStripMenuItem.Text = "total import active energy Phase C (kWh)";
            // 
            // tariff1ImportActiveEnergyPhaseCToolStripMenuItem
            // 
            this.tariff1ImportActiveEnergyPhaseCToolStripMenuItem.Name = "tariff1ImportActiveEnergyPhaseCToolStripMenuItem";
            this.tariff1ImportActiveEnergyPhaseCToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff1ImportActiveEnergyPhaseCToolStripMenuItem.Tag = "D16F";
            this.tariff1ImportActiveEnergyPhaseCToolStripMenuItem.Text = "Tariff 1 import active energy Phase C (kWh)";
            // 
            // tariff2ImportActiveEnergyPhaseCToolStripMenuItem
            // 
            this.tariff2ImportActiveEnergyPhaseCToolStripMenuItem.Name = "tariff2ImportActiveEnergyPhaseCToolStripMenuItem";
            this.tariff2ImportActiveEnergyPhaseCToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff2ImportActiveEnergyPhaseCToolStripMenuItem.Tag = "D17F";
            this.tariff2ImportActiveEnergyPhaseCToolStripMenuItem.Text = "Tariff 2 import active energy Phase C (kWh)";
            // 
            // tariff3ImportActiveEnergyPhaseCToolStripMenuItem
            // 
            this.tariff3ImportActiveEnergyPhaseCToolStripMenuItem.Name = "tariff3ImportActiveEnergyPhaseCToolStripMenuItem";
            this.tariff3ImportActiveEnergyPhaseCToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff3ImportActiveEnergyPhaseCToolStripMenuItem.Tag = "D18F";
            this.tariff3ImportActiveEnergyPhaseCToolStripMenuItem.Text = "Tariff 3 import active energy Phase C (kWh)";
            // 
            // tariff4ImportActiveEnergyPhaseCToolStripMenuItem
            // 
            this.tariff4ImportActiveEnergyPhaseCToolStripMenuItem.Name = "tariff4ImportActiveEnergyPhaseCToolStripMenuItem";
            this.tariff4ImportActiveEnergyPhaseCToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff4ImportActiveEnergyPhaseCToolStripMenuItem.Tag = "D19F";
            this.tariff4ImportActiveEnergyPhaseCToolStripMenuItem.Text = "Tariff 4 import active energy Phase C (kWh)";
            // 
            // totalExportActiveActiveEnergykWhToolStripMenuItem
            // 
            this.totalExportActiveActiveEnergykWhToolStripMenuItem.Name = "totalExportActiveActiveEnergykWhToolStripMenuItem";
            this.totalExportActiveActiveEnergykWhToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.totalExportActiveActiveEnergykWhToolStripMenuItem.Tag = "D20F";
            this.totalExportActiveActiveEnergykWhToolStripMenuItem.Text = "Total export active active energy(kWh)";
            // 
            // tariff1ExportActiveEnergykWhToolStripMenuItem
            // 
            this.tariff1ExportActiveEnergykWhToolStripMenuItem.Name = "tariff1ExportActiveEnergykWhToolStripMenuItem";
            this.tariff1ExportActiveEnergykWhToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff1ExportActiveEnergykWhToolStripMenuItem.Tag = "D21F";
            this.tariff1ExportActiveEnergykWhToolStripMenuItem.Text = "Tariff 1 export active energy(kWh)";
            // 
            // tariff1ExportActiveEnergykWhToolStripMenuItem1
            // 
            this.tariff1ExportActiveEnergykWhToolStripMenuItem1.Name = "tariff1ExportActiveEnergykWhToolStripMenuItem1";
            this.tariff1ExportActiveEnergykWhToolStripMenuItem1.Size = new System.Drawing.Size(329, 22);
            this.tariff1ExportActiveEnergykWhToolStripMenuItem1.Tag = "D22F";
            this.tariff1ExportActiveEnergykWhToolStripMenuItem1.Text = "Tariff 2 export active energy(kWh)";
            // 
            // tariff1ExportActiveEnergykWhToolStripMenuItem2
            // 
            this.tariff1ExportActiveEnergykWhToolStripMenuItem2.Name = "tariff1ExportActiveEnergykWhToolStripMenuItem2";
            this.tariff1ExportActiveEnergykWhToolStripMenuItem2.Size = new System.Drawing.Size(329, 22);
            this.tariff1ExportActiveEnergykWhToolStripMenuItem2.Tag = "D23F";
            this.tariff1ExportActiveEnergykWhToolStripMenuItem2.Text = "Tariff 3 export active energy(kWh)";
            // 
            // tariff1ExportActiveEnergykWhToolStripMenuItem3
            // 
            this.tariff1ExportActiveEnergykWhToolStripMenuItem3.Name = "tariff1ExportActiveEnergykWhToolStripMenuItem3";
            this.tariff1ExportActiveEnergykWhToolStripMenuItem3.Size = new System.Drawing.Size(329, 22);
            this.tariff1ExportActiveEnergykWhToolStripMenuItem3.Tag = "D24F";
            this.tariff1ExportActiveEnergykWhToolStripMenuItem3.Text = "Tariff 4 export active energy(kWh)";
            // 
            // totalImportReactiveEnergykvarhToolStripMenuItem
            // 
            this.totalImportReactiveEnergykvarhToolStripMenuItem.Name = "totalImportReactiveEnergykvarhToolStripMenuItem";
            this.totalImportReactiveEnergykvarhToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.totalImportReactiveEnergykvarhToolStripMenuItem.Tag = "D25F";
            this.totalImportReactiveEnergykvarhToolStripMenuItem.Text = "Total import reactive energy(kvarh)";
            // 
            // tariff1ImportReactiveEnergykvarhToolStripMenuItem
            // 
            this.tariff1ImportReactiveEnergykvarhToolStripMenuItem.Name = "tariff1ImportReactiveEnergykvarhToolStripMenuItem";
            this.tariff1ImportReactiveEnergykvarhToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff1ImportReactiveEnergykvarhToolStripMenuItem.Tag = "D26F";
            this.tariff1ImportReactiveEnergykvarhToolStripMenuItem.Text = "Tariff 1 import reactive energy(kvarh)";
            // 
            // tariff2ImportReactiveEnergykvarhToolStripMenuItem
            // 
            this.tariff2ImportReactiveEnergykvarhToolStripMenuItem.Name = "tariff2ImportReactiveEnergykvarhToolStripMenuItem";
            this.tariff2ImportReactiveEnergykvarhToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff2ImportReactiveEnergykvarhToolStripMenuItem.Tag = "D27F";
            this.tariff2ImportReactiveEnergykvarhToolStripMenuItem.Text = "Tariff 2 import reactive energy(kvarh)";
            // 
            // tariff3ImportReactiveEnergykvarhToolStripMenuItem
            // 
            this.tariff3ImportReactiveEnergykvarhToolStripMenuItem.Name = "tariff3ImportReactiveEnergykvarhToolStripMenuItem";
            this.tariff3ImportReactiveEnergykvarhToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
            this.tariff3ImportReactiveEnergykvarhToolStripMenuItem.Tag = "D28F";
            this.tariff3ImportReactiveEnergykvarhToolStripMenuItem.Text = "Tariff 3 import reactive energy(kvarh)";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(329, 22);
            this.toolStripMenuItem1.Tag = "D29F";
            this.toolStripMenuItem1.Text = "Tariff 4 import reactive energy(kvarh)";
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(329, 22);
            this.toolStripMenuItem10.Tag = "D30F";
            this.toolStripMenuItem10.Text = "Total Export Reactive energy (kvarh)";
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(329, 22);
            this.toolStripMenuItem11.Tag = "D31F";
            this.toolStripMenuItem11.Text = "Tariff 1 Export Reactive energy (kvarh)";
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(329, 22);
            this.toolStripMenuItem12.Tag = "D32F";
            this.toolStripMenuItem12.Text = "Tariff 2 Export Reactive energy (kvarh)";
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(329, 22);
            this.toolStripMenuItem13.Tag = "D33F";
            this.toolStripMenuItem13.Text = "Tariff 3 Export Reactive energy (kvarh)";
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new System.Drawing.Size(329, 22);
            this.toolStripMenuItem14.Tag = "D34F";
            this.toolStripMenuItem14.Text = "Tariff 4 Export Reactive energy (kvarh)";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1067, 61);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(134, 15);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 32);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(14, 15);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 32);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // Menu_Load
            // 
            this.Menu_Load.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9});
            this.Menu_Load.Name = "Menu_Load";
            this.Menu_Load.Size = new System.Drawing.Size(251, 180);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem2.Text = "Import active demand(kW)";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem3.Text = "Export active demand(kW)";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem4.Text = "Import reactive demand(kvar)";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem5.Text = "Export reactive demand(kvar)";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem6.Text = "Import active energy(kWh)";
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem7.Text = "Export active energy(kWh)";
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem8.Text = "Import reactive energy(kvarh)";
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem9.Text = "Export reactive energy(kvarh)";
            // 
            // timer1
            // 
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ReadDailyProfileConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ReadDailyProfileConfig";
            this.Size = new System.Drawing.Size(1067, 856);
            this.Tag = "ReadDailyProfileConfig";
            this.Load += new System.EventHandler(this.ReadDailyProfileConfig_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.Menu_Load.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckLoadConfigSetting;
        private System.Windows.Forms.ContextMenuStrip Menu_Load;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private MyTreeView myTreeView1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem dailyProfileToolStripMenuItem;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.ToolStripMenuItem totalImportActiveEnergykWhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff1ImportActiveEnergykWhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff2ImportActiveEnergykWhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff3ImportActiveEnergykWhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff4ImportActiveEnergykWhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importActiveEnergyPhaseAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff1ImportActiveEnergyPhaseAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff2ImportActiveEnergyPhaseAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff3ImportActiveEnergyPhaseAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff4ImportActiveEnergyPhaseAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem totalImportActiveEnergyPhaseBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff1ImportActiveEnergyPhaseBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff2ImportActiveEnergyPhaseBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff3ImportActiveEnergyPhaseBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff4ImportActiveEnergyPhaseBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem totalImportActiveEnergyPhaseCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff1ImportActiveEnergyPhaseCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff2ImportActiveEnergyPhaseCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff3ImportActiveEnergyPhaseCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff4ImportActiveEnergyPhaseCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem totalExportActiveActiveEnergykWhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff1ExportActiveEnergykWhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff1ExportActiveEnergykWhToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tariff1ExportActiveEnergykWhToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem tariff1ExportActiveEnergykWhToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem totalImportReactiveEnergykvarhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff1ImportReactiveEnergykvarhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff2ImportReactiveEnergykvarhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tariff3ImportReactiveEnergykvarhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel8;
    }
}
