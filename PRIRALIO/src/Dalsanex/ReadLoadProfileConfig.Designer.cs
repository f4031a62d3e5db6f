namespace PRIRALIO.Dalsanex
{
    partial class ReadLoadProfileConfig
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
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.myTreeView1 = new MyTreeView();
            this.ckLoadConfigSetting = new System.Windows.Forms.CheckBox();
            this.ckInterval = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbInterval = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.loadProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importActiveDemandkWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportActiveDemandkWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importReactiveDemandkvarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportReactiveDemandkvarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importActiveEnergykWhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportActiveEnergykWhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importReactiveEnergykvarhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportReactiveEnergykvarhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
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
            this.panel1.Size = new System.Drawing.Size(988, 708);
            this.panel1.TabIndex = 3;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.myTreeView1);
            this.gbMeterPara.Controls.Add(this.ckLoadConfigSetting);
            this.gbMeterPara.Controls.Add(this.ckInterval);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.cmbInterval);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.menuStrip1);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 61);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(988, 647);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Location = new System.Drawing.Point(7, 0);
            this.ckAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(85, 19);
            this.ckAll.TabIndex = 10;
            this.ckAll.Text = "checkBox1";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(497, 301);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 15);
            this.label4.TabIndex = 9;
            this.label4.Text = "label4";
            this.label4.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(495, 262);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 15);
            this.label3.TabIndex = 8;
            this.label3.Text = "label3";
            this.label3.Visible = false;
            // 
            // myTreeView1
            // 
            this.myTreeView1.CheckBoxes = true;
            this.myTreeView1.Location = new System.Drawing.Point(75, 130);
            this.myTreeView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.myTreeView1.Name = "myTreeView1";
            this.myTreeView1.Size = new System.Drawing.Size(349, 206);
            this.myTreeView1.TabIndex = 6;
            this.myTreeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.myTreeView1_AfterCheck);
            // 
            // ckLoadConfigSetting
            // 
            this.ckLoadConfigSetting.AutoSize = true;
            this.ckLoadConfigSetting.Location = new System.Drawing.Point(56, 102);
            this.ckLoadConfigSetting.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLoadConfigSetting.Name = "ckLoadConfigSetting";
            this.ckLoadConfigSetting.Size = new System.Drawing.Size(310, 19);
            this.ckLoadConfigSetting.TabIndex = 4;
            this.ckLoadConfigSetting.Tag = "Setting Configurations for Electric Meter Load Profile";
            this.ckLoadConfigSetting.Text = "Setting Configurations for Electric Meter Load Profile";
            this.ckLoadConfigSetting.UseVisualStyleBackColor = true;
            // 
            // ckInterval
            // 
            this.ckInterval.AutoSize = true;
            this.ckInterval.Location = new System.Drawing.Point(56, 46);
            this.ckInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckInterval.Name = "ckInterval";
            this.ckInterval.Size = new System.Drawing.Size(15, 14);
            this.ckInterval.TabIndex = 0;
            this.ckInterval.Tag = "Electric Meter Load Profile Interval";
            this.ckInterval.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(344, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 15);
            this.label2.TabIndex = 3;
            this.label2.Text = "mins";
            // 
            // cmbInterval
            // 
            this.cmbInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInterval.FormattingEnabled = true;
            this.cmbInterval.Location = new System.Drawing.Point(166, 70);
            this.cmbInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbInterval.Name = "cmbInterval";
            this.cmbInterval.Size = new System.Drawing.Size(171, 23);
            this.cmbInterval.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(85, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Interval";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadProfileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(3, 21);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(981, 31);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // loadProfileToolStripMenuItem
            // 
            this.loadProfileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importActiveDemandkWToolStripMenuItem,
            this.exportActiveDemandkWToolStripMenuItem,
            this.importReactiveDemandkvarToolStripMenuItem,
            this.exportReactiveDemandkvarToolStripMenuItem,
            this.importActiveEnergykWhToolStripMenuItem,
            this.exportActiveEnergykWhToolStripMenuItem,
            this.importReactiveEnergykvarhToolStripMenuItem,
            this.exportReactiveEnergykvarhToolStripMenuItem});
            this.loadProfileToolStripMenuItem.Name = "loadProfileToolStripMenuItem";
            this.loadProfileToolStripMenuItem.Size = new System.Drawing.Size(86, 27);
            this.loadProfileToolStripMenuItem.Tag = "L";
            this.loadProfileToolStripMenuItem.Text = "LoadProfile";
            // 
            // importActiveDemandkWToolStripMenuItem
            // 
            this.importActiveDemandkWToolStripMenuItem.Name = "importActiveDemandkWToolStripMenuItem";
            this.importActiveDemandkWToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.importActiveDemandkWToolStripMenuItem.Tag = "L0F";
            this.importActiveDemandkWToolStripMenuItem.Text = "Import active demand(kW)";
            // 
            // exportActiveDemandkWToolStripMenuItem
            // 
            this.exportActiveDemandkWToolStripMenuItem.Name = "exportActiveDemandkWToolStripMenuItem";
            this.exportActiveDemandkWToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.exportActiveDemandkWToolStripMenuItem.Tag = "L1F";
            this.exportActiveDemandkWToolStripMenuItem.Text = "Export active demand(kW)";
            // 
            // importReactiveDemandkvarToolStripMenuItem
            // 
            this.importReactiveDemandkvarToolStripMenuItem.Name = "importReactiveDemandkvarToolStripMenuItem";
            this.importReactiveDemandkvarToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.importReactiveDemandkvarToolStripMenuItem.Tag = "L2F";
            this.importReactiveDemandkvarToolStripMenuItem.Text = "Import reactive demand(kvar)";
            // 
            // exportReactiveDemandkvarToolStripMenuItem
            // 
            this.exportReactiveDemandkvarToolStripMenuItem.Name = "exportReactiveDemandkvarToolStripMenuItem";
            this.exportReactiveDemandkvarToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.exportReactiveDemandkvarToolStripMenuItem.Tag = "L3F";
            this.exportReactiveDemandkvarToolStripMenuItem.Text = "Export reactive demand(kvar)";
            // 
            // importActiveEnergykWhToolStripMenuItem
            // 
            this.importActiveEnergykWhToolStripMenuItem.Name = "importActiveEnergykWhToolStripMenuItem";
            this.importActiveEnergykWhToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.importActiveEnergykWhToolStripMenuItem.Tag = "L4F";
            this.importActiveEnergykWhToolStripMenuItem.Text = "Import active energy(kWh)";
            // 
            // exportActiveEnergykWhToolStripMenuItem
            // 
            this.exportActiveEnergykWhToolStripMenuItem.Name = "exportActiveEnergykWhToolStripMenuItem";
            this.exportActiveEnergykWhToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.exportActiveEnergykWhToolStripMenuItem.Tag = "L5F";
            this.exportActiveEnergykWhToolStripMenuItem.Text = "Export active energy(kWh)";
            // 
            // importReactiveEnergykvarhToolStripMenuItem
            // 
            this.importReactiveEnergykvarhToolStripMenuItem.Name = "importReactiveEnergykvarhToolStripMenuItem";
            this.importReactiveEnergykvarhToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.importReactiveEnergykvarhToolStripMenuItem.Tag = "L6F";
            this.importReactiveEnergykvarhToolStripMenuItem.Text = "Import reactive energy(kvarh)";
            // 
            // exportReactiveEnergykvarhToolStripMenuItem
            // 
            this.exportReactiveEnergykvarhToolStripMenuItem.Name = "exportReactiveEnergykvarhToolStripMenuItem";
            this.exportReactiveEnergykvarhToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.exportReactiveEnergykvarhToolStripMenuItem.Tag = "L7F";
            this.exportReactiveEnergykvarhToolStripMenuItem.Text = "Export reactive energy(kvarh)";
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
            this.panel2.Size = new System.Drawing.Size(988, 61);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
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
            // ReadLoadProfileConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ReadLoadProfileConfig";
            this.Size = new System.Drawing.Size(988, 708);
            this.Load += new System.EventHandler(this.ReadLoadProfileConfig_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.Menu_Load.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckInterval;
        private System.Windows.Forms.ComboBox cmbInterval;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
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
        private System.Windows.Forms.ToolStripMenuItem loadProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importActiveDemandkWToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportActiveDemandkWToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importReactiveDemandkvarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportReactiveDemandkvarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importActiveEnergykWhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportActiveEnergykWhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importReactiveEnergykvarhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportReactiveEnergykvarhToolStripMenuItem;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox ckAll;
    }
}
