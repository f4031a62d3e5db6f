/*
 * Lets the operator tick clearing jobs for a meter and run them over a serial link, logging each
 * step in the host form. The constructor reads the meter kind from sys.cfg once and turns it into
 * a protocol number. Each click of the write button rereads the link settings and builds a fresh
 * protocol object. It then handshakes and walks the jobs in a fixed order, looking up each job's
 * command in the Command_IEC_L table. A finally block resets the meter and closes the port on
 * every exit. The check box texts are reused as log labels, so the log follows the chosen
 * language.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Database;
using System.Data;

namespace PRIRALIO.BELNEMEX
{
    /// <summary>
    /// Panel where the operator ticks clearing jobs, then sends each ticked job to the meter over
    /// the serial link and logs the result.
    /// </summary>
    public class ClearData : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Host form. It is cast to Main_BELNEMEX wherever a log line is written, and the
        /// constructor only ever stores a Main_BELNEMEX here.
        /// </summary>
        private System.Windows.Forms.Form main;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.CheckBox ckClearEnergy;
        private System.Windows.Forms.CheckBox ckClearAll;
        private System.Windows.Forms.CheckBox ckClearEvent;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.CheckBox ckHistoryC;
        private System.Windows.Forms.CheckBox ckDailyC;
        private System.Windows.Forms.CheckBox ckLoad;
        private System.Windows.Forms.CheckBox ckExitFac;
        DataTable tabMeterCmdGroup = new DataTable();
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        Language lang = new Language();
        /// <summary>
        /// Checked before each job. Every click sets it back to false, so a stop from an earlier
        /// run does not end the next one.
        /// </summary>
        bool stop = false;
        MyDlg dlg = new MyDlg();
        FormatData formatdata = new FormatData();
        /// <summary>
        /// Read once in the constructor. Editing MeterKind in sys.cfg has no effect until a new
        /// panel is created, unlike the COM settings, which are reread on every click.
        /// </summary>
        String MeterKind = "";
        /// <summary>
        /// Protocol number passed to every Protocol object this panel creates.
        /// </summary>
        int MeterProtocol=0;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// canwrite only enables the write button. The meter kind from sys.cfg fixes the protocol
        /// number for every later run.
        /// </summary>
        public ClearData(Main_BELNEMEX m,bool canwrite)
        {
            // Must run first, because btnWriteMeter is still null until the designer code has
            // built it.
            InitializeComponent();
            main = m;
            this.btnWriteMeter.Enabled = canwrite;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol=DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
        }

        /// <summary>
        /// Only visible boxes follow ckAll, so hidden jobs stay unticked. ckAll is visited too, but
        /// gets the value it already has.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // The group box holds all eight check boxes, ckAll included, so the loop reaches every
            // job box.
            foreach (Control ctr in gbMeterPara.Controls)
            {
                if (ctr is CheckBox && ((CheckBox)ctr).Visible)
                    ((CheckBox)ctr).Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Wired to the Load event in InitializeComponent, so the language texts replace the
        /// designer texts before the panel is first shown.
        /// </summary>
        private void MeterPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // In German mode the load profile job is hidden, so ckAll never ticks it.
            if (Properties.Settings.Default.bGerman)
                ckLoad.Visible = false;
        }

        /// <summary>
        /// Each text is looked up by key in the language table. Since btnWriteMeter_Click logs
        /// ckX.Text, a missing key changes both the label and the log line.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ClearData");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("ClearData");
            ckClearEnergy.Text = lang.GetLanguage("Clear Energy");
            ckClearEvent.Text = lang.GetLanguage("ClearAllEvents");
            ckClearAll.Text = lang.GetLanguage("Clear All");
            ckLoad.Text = lang.GetLanguage("Clear Load Profile");
            ckDailyC.Text = lang.GetLanguage("Clear Daily Data");
            ckHistoryC.Text = lang.GetLanguage("Clear History Data");
            ckExitFac.Text = lang.GetLanguage("Exit Factory Mode");
        }

        /// <summary>
        /// Accepts only digits 0 to 9 and Backspace. Every other key is swallowed.
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Blocks by default and then unblocks the allowed keys, so any key not listed stays
            // blocked.
            e.Handled = true;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (Char)(Keys.Back))
                e.Handled = false;
        }

        /// <summary>
        /// Reads the link and meter settings from sys.cfg, handshakes, and then runs the ticked
        /// jobs one at a time.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // sys.cfg is reread on each click, so edits made between runs apply to the next run.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            String com = ini.ReadStrValue("COM", "COM", "COM1");
            // A non-numeric setting throws here, before the try block, so no handshake is
            // attempted.
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            // A new protocol object per click keeps settings and replies from one run out of the
            // next.
            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            // Convert.ToBoolean accepts only "True" or "False", in any case. Any other value
            // throws here, before the try block, so the port is never opened.
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            String MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            // With no PriAddr entry the primary address is "17", which is already two characters,
            // so the padding below leaves it unchanged.
            String PriAddr = ini.ReadStrValue("Config", "PriAddr","17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            protocol.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");
            // The port and baud rate are set before the addresses and password that the handshake
            // uses.
            protocol.SetCom(com, BaudRate);
            // Pads addresses to at least two characters, so "7" becomes "07".
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.MeterAddr = MeterAddr;
            protocol.EK = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;
            // Filled by ShakingHand through the ref parameter.
            String recv = "";
            FormatData formatdata = new FormatData();
            try
            {
                // Disabling the button matters because DoEvents in the loop below pumps clicks.
                // Without it, a second click could start a run that overlaps this one.
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // If the handshake fails, no job is sent. The finally block still resets the meter
                // and closes the port.
                if (!protocol.ShakingHand(ref recv))
                {
                    ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
                    return;
                }
                else
                    ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // Sql holds the query text here, and for the exit factory job it is later reused
                // to hold the meter's reply.
                String Sql = string.Empty;
                String sCmdID = string.Empty;
                String sqlCmd = string.Empty;
                // Index i fixes both the order and the command: 0 events (395), 1 clear all (396),
                // 2 load profile (397), 3 daily (398), 4 history (399), 5 exit factory mode (401).
                for (int i = 0; i < 6; i++)
                {
                    // Pumps UI messages between jobs. stop is checked before each job, and a
                    // return here still runs the finally block.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop)
                        return;
                    // The switch sets cmdid for every i from 0 to 5, so the value 0 is never used
                    // in the query.
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckClearEvent.Checked)
                                continue;
                            cmdid = 395;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, ckClearEvent.Text + "...");
                            // The jobs sent with Write carry the data "00".
                            protocol.WriteData = "00";
                            break;
                        case 1:
                            if (!ckClearAll.Checked)
                                continue;
                            cmdid= 396;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, ckClearAll.Text + "...");
                            // Clear all carries no data, because it goes out as an action and not
                            // as a write.
                            protocol.WriteData = "";
                            break;
                        case 2:
                            if (!ckLoad.Checked)
                                continue;
                            cmdid = 397;
                            protocol.WriteData = "00";
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, ckLoad.Text + "...");
                            break;
                        case 3:
                            if (!ckDailyC.Checked)
                                continue;
                            cmdid = 398;
                            protocol.WriteData = "00";
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, ckDailyC.Text + "...");
                            break;
                        case 4:
                            if (!ckHistoryC.Checked)
                                continue;
                            cmdid = 399;
                            protocol.WriteData = "00";
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, ckHistoryC.Text + "...");
                            break;
                        case 5:
                            if (!ckExitFac.Checked)
                                continue;
                            cmdid = 401;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, ckExitFac.Text + "...");
                            break;
                    }
                    Sql = "Select * From Command_IEC_L Where CmdID={0}";
                    // For example, the daily job gives "Select * From Command_IEC_L Where
                    // CmdID=398".
                    Sql = String.Format(Sql, cmdid);
                    DataTable tb = database.GetTable(Sql);
                    // If no command row exists for the id, the job is skipped and no result
                    // follows its log text.
                    if (tb.Rows.Count == 0)
                        continue;                    
                    // Only the first row's Obis column is used, so duplicate rows for one CmdID
                    // make no difference.
                    protocol.MeterCmd = tb.Rows[0]["Obis"].ToString();
                    // Clear all is sent as an action (WriteOrAction = 2) with empty data, not as a
                    // plain write.
                    if (i==1)
                    {
                        protocol.WriteOrAction = 2;
                        // The result is logged, and both branches move on to the next job.
                        if (!protocol.WriteAction())
                        {
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                            continue;
                        }
                        else
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        // This keeps the clear all job from also falling through to Read or Write
                        // below.
                        continue;
                    }
                    // Exit factory mode is sent through Read. An empty or null reply ends the run,
                    // and only a "00" reply is logged as success.
                    if (i == 5)
                    {
                        // The reply string decides the outcome. Null or empty ends the whole run,
                        // so no later job is tried.
                        Sql = protocol.Read();
                        if (Sql == "" || Sql == null)
                        {
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                            return;
                        }
                        else if (Sql == "00")
                        {
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        }
                        continue;
                    }
                    // A failed write is logged and the loop goes on to the next ticked job.
                    if (!protocol.Write())
                    {
                        ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        // A failed write does not end the run. Later ticked jobs are still sent.
                        continue;
                    }
                    else
                        ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Runs on every exit: success, stop, handshake failure or exception.
                protocol.ResetMeter();
                // The port is closed after ResetMeter, so the reset still goes out over the open
                // link.
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                // The button can only be clicked when canwrite was true, so re-enabling it here
                // keeps the constructor's setting.
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Disposes the designer component container, if one was created, before the base control
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the Load, ckAll and write-button handlers. At start only
        /// ckAll, ckClearAll and ckExitFac are visible, so ckAll ticks just those two jobs unless
        /// other code shows more boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.ckExitFac = new System.Windows.Forms.CheckBox();
            this.ckHistoryC = new System.Windows.Forms.CheckBox();
            this.ckDailyC = new System.Windows.Forms.CheckBox();
            this.ckLoad = new System.Windows.Forms.CheckBox();
            this.ckClearAll = new System.Windows.Forms.CheckBox();
            this.ckClearEvent = new System.Windows.Forms.CheckBox();
            this.ckClearEnergy = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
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
            this.panel1.Size = new System.Drawing.Size(727, 484);
            this.panel1.TabIndex = 0;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckExitFac);
            this.gbMeterPara.Controls.Add(this.ckHistoryC);
            this.gbMeterPara.Controls.Add(this.ckDailyC);
            this.gbMeterPara.Controls.Add(this.ckLoad);
            this.gbMeterPara.Controls.Add(this.ckClearAll);
            this.gbMeterPara.Controls.Add(this.ckClearEvent);
            this.gbMeterPara.Controls.Add(this.ckClearEnergy);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 61);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(727, 423);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // ckExitFac
            // 
            this.ckExitFac.AutoSize = true;
            this.ckExitFac.Location = new System.Drawing.Point(72, 73);
            this.ckExitFac.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckExitFac.Name = "ckExitFac";
            this.ckExitFac.Size = new System.Drawing.Size(120, 19);
            this.ckExitFac.TabIndex = 11;
            this.ckExitFac.Text = "Exit Factory Mode";
            this.ckExitFac.UseVisualStyleBackColor = true;
            // 
            // ckHistoryC
            // 
            this.ckHistoryC.AutoSize = true;
            this.ckHistoryC.Location = new System.Drawing.Point(71, 188);
            this.ckHistoryC.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckHistoryC.Name = "ckHistoryC";
            this.ckHistoryC.Size = new System.Drawing.Size(126, 19);
            this.ckHistoryC.TabIndex = 10;
            this.ckHistoryC.Text = "Clear History Data";
            this.ckHistoryC.UseVisualStyleBackColor = true;
            this.ckHistoryC.Visible = false;
            // 
            // ckDailyC
            // 
            this.ckDailyC.AutoSize = true;
            this.ckDailyC.Location = new System.Drawing.Point(71, 154);
            this.ckDailyC.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckDailyC.Name = "ckDailyC";
            this.ckDailyC.Size = new System.Drawing.Size(115, 19);
            this.ckDailyC.TabIndex = 9;
            this.ckDailyC.Text = "Clear Daily Data";
            this.ckDailyC.UseVisualStyleBackColor = true;
            this.ckDailyC.Visible = false;
            // 
            // ckLoad
            // 
            this.ckLoad.AutoSize = true;
            this.ckLoad.Location = new System.Drawing.Point(72, 215);
            this.ckLoad.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLoad.Name = "ckLoad";
            this.ckLoad.Size = new System.Drawing.Size(125, 19);
            this.ckLoad.TabIndex = 8;
            this.ckLoad.Text = "Clear Load Profile";
            this.ckLoad.UseVisualStyleBackColor = true;
            this.ckLoad.Visible = false;
            // 
            // ckClearAll
            // 
            this.ckClearAll.AutoSize = true;
            this.ckClearAll.Location = new System.Drawing.Point(72, 46);
            this.ckClearAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearAll.Name = "ckClearAll";
            this.ckClearAll.Size = new System.Drawing.Size(50, 19);
            this.ckClearAll.TabIndex = 7;
            this.ckClearAll.Text = "总清";
            this.ckClearAll.UseVisualStyleBackColor = true;
            // 
            // ckClearEvent
            // 
            this.ckClearEvent.AutoSize = true;
            this.ckClearEvent.Location = new System.Drawing.Point(71, 120);
            this.ckClearEvent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearEvent.Name = "ckClearEvent";
            this.ckClearEvent.Size = new System.Drawing.Size(74, 19);
            this.ckClearEvent.TabIndex = 5;
            this.ckClearEvent.Text = "事件清零";
            this.ckClearEvent.UseVisualStyleBackColor = true;
            this.ckClearEvent.Visible = false;
            // 
            // ckClearEnergy
            // 
            this.ckClearEnergy.AutoSize = true;
            this.ckClearEnergy.Location = new System.Drawing.Point(72, 254);
            this.ckClearEnergy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearEnergy.Name = "ckClearEnergy";
            this.ckClearEnergy.Size = new System.Drawing.Size(74, 19);
            this.ckClearEnergy.TabIndex = 1;
            this.ckClearEnergy.Text = "电量清零";
            this.ckClearEnergy.UseVisualStyleBackColor = true;
            this.ckClearEnergy.Visible = false;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckAll.Location = new System.Drawing.Point(14, 4);
            this.ckAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(94, 16);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "Choose All";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(727, 61);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(13, 14);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 32);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // ClearData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ClearData";
            this.Size = new System.Drawing.Size(727, 484);
            this.Tag = "ClearData";
            this.Load += new System.EventHandler(this.MeterPara_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
