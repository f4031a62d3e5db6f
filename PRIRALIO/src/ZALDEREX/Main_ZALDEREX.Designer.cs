namespace PRIRALIO.ZALDEREX
{
    partial class Main_ZALDEREX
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main_ZALDEREX));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.pnMain = new System.Windows.Forms.Panel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.btnClear = new System.Windows.Forms.Button();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.menu_MeterState = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MeterParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadDemand = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_BillingData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadInstantaneousData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadLoadProfile_MD = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_ReadLoadProfile_Instant = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_CurAndVolEventData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_OtherEventData = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_MeterPara = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_EventParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_FirmwareUpgrate = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.menuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1344, 730);
            this.splitContainer1.SplitterDistance = 300;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.LightYellow;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Font = new System.Drawing.Font("Arial", 12.75F);
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList2;
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "01.bmp");
            this.imageList2.Images.SetKeyName(1, "root.png");
            this.imageList2.Images.SetKeyName(2, "sub.png");
            this.imageList2.Images.SetKeyName(3, "redo.png");
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.pnMain);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Size = new System.Drawing.Size(1043, 730);
            this.splitContainer2.SplitterDistance = 855;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 0;
            // 
            // pnMain
            // 
            this.pnMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMain.Name = "pnMain";
            this.pnMain.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer3.Panel1.Controls.Add(this.btnClear);
            this.splitContainer3.Panel1MinSize = 52;
            this.splitContainer3.Panel2.Controls.Add(this.richTextBox);
            this.splitContainer3.Size = new System.Drawing.Size(183, 726);
            this.splitContainer3.SplitterDistance = 72;
            this.splitContainer3.SplitterWidth = 5;
            this.splitContainer3.TabIndex = 0;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Image = global::PRIRALIO.Properties.Resources.drop;
            this.btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClear.Location = new System.Drawing.Point(15, 17);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(147, 39);
            this.btnClear.TabIndex = 1;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // richTextBox
            // 
            this.richTextBox.BackColor = System.Drawing.Color.LightYellow;
            this.richTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.TabIndex = 0;
            this.richTextBox.Text = "";
            // 
            // menuStrip2
            // 
            this.menuStrip2.AllowMerge = false;
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_MeterState,
            this.menu_MeterParameter});
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.TabIndex = 2;
            this.menuStrip2.Visible = false;
            // 
            // menu_MeterState
            // 
            this.menu_MeterState.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_ReadDemand,
            this.menu_BillingData,
            this.menu_ReadInstantaneousData,
            this.menu_ReadLoadProfile_MD,
            this.menu_ReadLoadProfile_Instant,
            this.menu_CurAndVolEventData,
            this.menu_OtherEventData});
            this.menu_MeterState.Name = "menu_MeterState";
            this.menu_MeterState.Tag = "0";
            this.menu_MeterState.Text = "MeterState";
            // 
            // menu_MeterParameter
            // 
            this.menu_MeterParameter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_MeterPara,
            this.menu_EventParameter,
            this.menu_FirmwareUpgrate});
            this.menu_MeterParameter.Name = "menu_MeterParameter";
            this.menu_MeterParameter.Tag = "0";
            this.menu_MeterParameter.Text = "MeterParameter";
            // 
            // menu_ReadDemand
            // 
            this.menu_ReadDemand.Name = "menu_ReadDemand";
            this.menu_ReadDemand.Tag = "ReadDemand";
            this.menu_ReadDemand.Text = "ReadDemand";
            // 
            // menu_BillingData
            // 
            this.menu_BillingData.Name = "menu_BillingData";
            this.menu_BillingData.Tag = "BillingData";
            this.menu_BillingData.Text = "BillingData";
            // 
            // menu_ReadInstantaneousData
            // 
            this.menu_ReadInstantaneousData.Name = "menu_ReadInstantaneousData";
            this.menu_ReadInstantaneousData.Tag = "ReadInstantaneousData";
            this.menu_ReadInstantaneousData.Text = "ReadInstantaneousData";
            // 
            // menu_ReadLoadProfile_MD
            // 
            this.menu_ReadLoadProfile_MD.Name = "menu_ReadLoadProfile_MD";
            this.menu_ReadLoadProfile_MD.Tag = "ReadLoadProfile_MD";
            this.menu_ReadLoadProfile_MD.Text = "ReadLoadProfile_MD";
            // 
            // menu_ReadLoadProfile_Instant
            // 
            this.menu_ReadLoadProfile_Instant.Name = "menu_ReadLoadProfile_Instant";
            this.menu_ReadLoadProfile_Instant.Tag = "ReadLoadProfile_Instant";
            this.menu_ReadLoadProfile_Instant.Text = "ReadLoadProfile_Instant";
            // 
            // menu_CurAndVolEventData
            // 
            this.menu_CurAndVolEventData.Name = "menu_CurAndVolEventData";
            this.menu_CurAndVolEventData.Tag = "CurAndVolEventData";
            this.menu_CurAndVolEventData.Text = "CurAndVolEventData";
            // 
            // menu_OtherEventData
            // 
            this.menu_OtherEventData.Name = "menu_OtherEventData";
            this.menu_OtherEventData.Tag = "OtherEventData";
            this.menu_OtherEventData.Text = "OtherEventData";
            // 
            // menu_MeterPara
            // 
            this.menu_MeterPara.Name = "menu_MeterPara";
            this.menu_MeterPara.Tag = "MeterPara";
            this.menu_MeterPara.Text = "MeterPara";
            // 
            // menu_EventParameter
            // 
            this.menu_EventParameter.Name = "menu_EventParameter";
            this.menu_EventParameter.Tag = "EventParameter";
            this.menu_EventParameter.Text = "EventParameter";
            // 
            // menu_FirmwareUpgrate
            // 
            this.menu_FirmwareUpgrate.Name = "menu_FirmwareUpgrate";
            this.menu_FirmwareUpgrate.Tag = "FirmwareUpgradePatch";
            this.menu_FirmwareUpgrate.Text = "FirmwareUpgrade";
            // 
            // Main_ZALDEREX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1344, 755);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip2);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Name = "Main_ZALDEREX";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Main_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel pnMain;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.RichTextBox richTextBox;
        public System.Windows.Forms.MenuStrip menuStrip2;
        private System.Windows.Forms.ToolStripMenuItem menu_MeterState;
        private System.Windows.Forms.ToolStripMenuItem menu_MeterParameter;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadDemand;
        private System.Windows.Forms.ToolStripMenuItem menu_BillingData;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadInstantaneousData;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadLoadProfile_MD;
        private System.Windows.Forms.ToolStripMenuItem menu_ReadLoadProfile_Instant;
        private System.Windows.Forms.ToolStripMenuItem menu_CurAndVolEventData;
        private System.Windows.Forms.ToolStripMenuItem menu_OtherEventData;
        private System.Windows.Forms.ToolStripMenuItem menu_MeterPara;
        private System.Windows.Forms.ToolStripMenuItem menu_EventParameter;
        private System.Windows.Forms.ToolStripMenuItem menu_FirmwareUpgrate;
    }
}
