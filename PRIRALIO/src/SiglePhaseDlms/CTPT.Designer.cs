namespace PRIRALIO.SiglePhaseDlms
{
    partial class CTPT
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
        /// 使用代码编辑器修订此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.ckCTPT = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numPT2 = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numPT1 = new System.Windows.Forms.NumericUpDown();
            this.lbPT = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numCT2 = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numCT1 = new System.Windows.Forms.NumericUpDown();
            this.lbCT = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPT2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPT1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCT2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCT1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckCTPT);
            this.gbMeterPara.Controls.Add(this.label7);
            this.gbMeterPara.Controls.Add(this.label6);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.numPT2);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.numPT1);
            this.gbMeterPara.Controls.Add(this.lbPT);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.numCT2);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numCT1);
            this.gbMeterPara.Controls.Add(this.lbCT);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 49);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(769, 474);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // ckCTPT
            // 
            this.ckCTPT.AutoSize = true;
            this.ckCTPT.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckCTPT.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckCTPT.Location = new System.Drawing.Point(12, 3);
            this.ckCTPT.Name = "ckCTPT";
            this.ckCTPT.Size = new System.Drawing.Size(59, 16);
            this.ckCTPT.TabIndex = 85;
            this.ckCTPT.Text = "CT/PT";
            this.ckCTPT.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(157, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 22);
            this.label7.TabIndex = 84;
            this.label7.Text = ":";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(157, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 22);
            this.label6.TabIndex = 83;
            this.label6.Text = ":";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(264, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 82;
            this.label3.Text = "V";
            // 
            // numPT2
            // 
            this.numPT2.DecimalPlaces = 1;
            this.numPT2.Location = new System.Drawing.Point(184, 74);
            this.numPT2.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numPT2.Name = "numPT2";
            this.numPT2.Size = new System.Drawing.Size(75, 21);
            this.numPT2.TabIndex = 81;
            this.numPT2.Value = new decimal(new int[] {
            58,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(139, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 80;
            this.label4.Text = "V";
            // 
            // numPT1
            // 
            this.numPT1.Location = new System.Drawing.Point(60, 74);
            this.numPT1.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numPT1.Name = "numPT1";
            this.numPT1.Size = new System.Drawing.Size(75, 21);
            this.numPT1.TabIndex = 79;
            this.numPT1.Value = new decimal(new int[] {
            58,
            0,
            0,
            0});
            // 
            // lbPT
            // 
            this.lbPT.AutoSize = true;
            this.lbPT.Location = new System.Drawing.Point(25, 78);
            this.lbPT.Name = "lbPT";
            this.lbPT.Size = new System.Drawing.Size(17, 12);
            this.lbPT.TabIndex = 78;
            this.lbPT.Text = "PT";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(264, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 77;
            this.label2.Text = "A";
            // 
            // numCT2
            // 
            this.numCT2.DecimalPlaces = 1;
            this.numCT2.Location = new System.Drawing.Point(184, 42);
            this.numCT2.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numCT2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCT2.Name = "numCT2";
            this.numCT2.Size = new System.Drawing.Size(75, 21);
            this.numCT2.TabIndex = 76;
            this.numCT2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(139, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 75;
            this.label1.Text = "A";
            // 
            // numCT1
            // 
            this.numCT1.Location = new System.Drawing.Point(60, 42);
            this.numCT1.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numCT1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCT1.Name = "numCT1";
            this.numCT1.Size = new System.Drawing.Size(75, 21);
            this.numCT1.TabIndex = 74;
            this.numCT1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lbCT
            // 
            this.lbCT.AutoSize = true;
            this.lbCT.Location = new System.Drawing.Point(25, 46);
            this.lbCT.Name = "lbCT";
            this.lbCT.Size = new System.Drawing.Size(17, 12);
            this.lbCT.TabIndex = 73;
            this.lbCT.Text = "CT";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(769, 49);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(218, 11);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 26);
            this.btnExportCfg.TabIndex = 39;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(115, 12);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 26);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(12, 12);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 26);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(769, 523);
            this.panel1.TabIndex = 2;
            // 
            // CTPT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(769, 523);
            this.Controls.Add(this.panel1);
            this.Name = "CTPT";
            this.Text = "CT/PT";
            this.Load += new System.EventHandler(this.CTPT_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPT2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPT1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCT2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCT1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Form main;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;

        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        private System.Windows.Forms.Panel panel1;
        private bool stop = false;
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numPT2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numPT1;
        private System.Windows.Forms.Label lbPT;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numCT2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numCT1;
        private System.Windows.Forms.Label lbCT;
        private System.Windows.Forms.CheckBox ckCTPT;
        private System.Windows.Forms.Button btnExportCfg;
    }
}
