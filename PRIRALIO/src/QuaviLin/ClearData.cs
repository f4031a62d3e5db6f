/*
 * Runs the meter clearing jobs for one panel. A write reads the port and address settings from
 * sys.cfg and shakes hands over DLMS. Then, for each ticked job in a fixed order, it looks up that
 * job's row in Command_DLMS, builds the class + OBIS + attribute code and sends "00" packed by the
 * row's DataType. It finishes by writing the operator name. Export builds the same codes and
 * packed data but opens no port and hands the lines to CfgFile. The stop flag and the checkboxes
 * are the only state the loops read, and each job is decided again on every pass.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Protocol;
using Database;
using IniFiles;

namespace PRIRALIO.QuaviLin
{
    /// <summary>
    /// Panel that sends the ticked clearing commands to the meter over the serial link and can
    /// export the same commands to a configuration file.
    /// </summary>
    public class ClearData : UserControl
    {
        /// <summary>
        /// Held as a plain Form but always cast to Main_QuaviLin for logging; the constructor only
        /// accepts that type, so the casts hold.
        /// </summary>
        Form main;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.CheckBox ckClearEnergy;
        private System.Windows.Forms.CheckBox ckClearAll;
        private System.Windows.Forms.CheckBox ckClearEvent;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.CheckBox cbClearTamp;
        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Queried once per ticked job, by CmdID, in both the write and the export loop.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private PRIRALIO.Language lang = new PRIRALIO.Language();
        /// <summary>
        /// Reset to false at the start of each write and export, and checked once per job after
        /// Application.DoEvents.
        /// </summary>
        bool stop = false;
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Used by the write handler for packing data, while that handler's local dataformat does
        /// the OBIS conversion; both are FormatData instances.
        /// </summary>
        FormatData formatdata = new FormatData();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// m is kept only so that progress and results can be written to its log.
        /// </summary>
        public ClearData(Main_QuaviLin m, bool canwrite)
        {
            InitializeComponent();
            this.main = m;
            // Only writing to the meter depends on canwrite; Export stays enabled either way.
            btnWriteMeter.Enabled = canwrite;
        }

        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // ckAll is itself inside gbMeterPara, but setting it to its own value raises no
            // CheckedChanged, so there is no recursion.
            foreach (Control ct in gbMeterPara.Controls)
            {
                CheckBox one = ct as CheckBox;
                if (one != null)
                {
                    // Hidden boxes are left as they are, so the jobs hidden on load stay unchecked
                    // and are never sent.
                    if (one.Visible == true)
                        one.Checked = ckAll.Checked;
                }
            }
        }

        /// <summary>
        /// Wired to the Load event in InitializeComponent, so it runs once when the control first
        /// loads.
        /// </summary>
        private void MeterPara_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
            // With key login, energy and full clear are hidden and so cannot be ticked through
            // ckAll.
            if (Login.bVerifyByKey)
            {

                ckClearEnergy.Visible = false;
                ckClearAll.Visible = false;
            }
        }

        /// <summary>
        /// The caption keys carry the same numbers as the CmdIDs the loops send. For example,
        /// DlmsCmd900013 labels the energy box, which sends CmdID 900013. Export has no key here
        /// and keeps its designer text.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ClearData");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.ckAll.Text = lang.GetLanguage("ClearData");
            this.ckClearEnergy.Text = lang.GetLanguage("DlmsCmd900013");
            this.ckClearEvent.Text = lang.GetLanguage("DlmsCmd900012");
            this.ckClearAll.Text = lang.GetLanguage("DlmsCmd900015");
            this.cbClearTamp.Text = lang.GetLanguage("DlmsCmd900029");
        }

        /// <summary>
        /// Attached to CheckedChanged of both the event and tamper boxes. It has no body, so
        /// ticking them only sets the state that the loops read later.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            // Only digits and backspace (char 8) get through.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)
                e.Handled = false;
        }

        /// <summary>
        /// The order is fixed: settings, handshake, ticked jobs, operator write, then reset and
        /// close in finally. Each job's result goes to the main log, and only a failed handshake
        /// opens a dialog.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles sysconfig = new IniFiles.IniFiles();
            sysconfig.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = sysconfig.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(sysconfig.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepptime = Convert.ToInt32(sysconfig.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(sysconfig.ReadStrValue("COM", "WaittingTime", "1500"));
            uint begin = Convert.ToUInt32(sysconfig.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            // A new protocol object is built on every click, so no connection state carries over
            // between runs.
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(sysconfig.ReadStrValue("COM", "RS485", "False"));
            string meterno = sysconfig.ReadStrValue("Config", "MeterNo", "");
            string up = sysconfig.ReadStrValue("Config", "PriAddr", "17");
            string down = sysconfig.ReadStrValue("Config", "MeterAddr", "");
            string passwd = sysconfig.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baudrate);
            // Addresses are padded to two characters: "1" becomes "01", the default "17" stays,
            // and an empty MeterAddr becomes "00".
            p.SetPara(up.PadLeft(2, '0'), down.PadLeft(2, '0'), meterno);
            p.Password = passwd;
            p.EK = null;
            p.SleeppingTime = sleepptime;
            p.WaittingTime = waittime;
            // ShakingHand fills this, and on failure it is used as the language key for the error
            // dialog.
            string ret = "";

            FormatData dataformat = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Application.DoEvents runs inside the loop, so the button is disabled here to
                // stop a second click from starting another run on the same port. finally
                // re-enables it.
                btnWriteMeter.Enabled = false;

                #region Shaking Hands
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // The handshake must succeed before any write; on failure the finally block still
                // resets the meter and closes the port.
                if (false == p.ShakingHand(ref ret))
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                #region Write Other Cmds
                string cmdline = string.Empty;
                string cmdcode = string.Empty;
                string writedata = string.Empty;
                // Jobs are sent in a fixed order: energy, events, full clear, tamper flags.
                for (int i = 0; i < 4; i++)
                {
                    // Lets the window repaint and handle input between jobs, so the stop flag can
                    // change before the next check.
                    Application.DoEvents();
                    // Returning here still runs the finally block.
                    if (stop) return;

                    // Each of the four cases sets its own id before the lookup, so the 0 default
                    // is never queried for a ticked job.
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckClearEnergy.Checked == false)
                                continue;
                            cmdid = 900013;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckClearEnergy.Text + "......");
                            // Each clear job sends the same one-byte value. Only the row's
                            // DataType changes how it is packed.
                            writedata = "00";
                            break;
                        case 1:
                            if (ckClearEvent.Checked == false)
                                continue;
                            cmdid = 900012;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckClearEvent.Text + "......");
                            writedata = "00";
                            break;
                        case 2:
                            if (ckClearAll.Checked == false)
                                continue;
                            cmdid = 900015;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckClearAll.Text + "......");
                            writedata = "00";
                            break;
                        case 3:
                            if (cbClearTamp.Checked == false)
                                continue;
                            cmdid = 900029;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbClearTamp.Text + "......");
                            writedata = "00";
                            break;
                    }
                    cmdline = "Select * From Command_DLMS Where CmdID={0}";
                    cmdline = string.Format(cmdline, cmdid);
                    // The query text is built from an int with string.Format, so only the numeric
                    // CmdID varies.
                    DataTable tab = database.GetTable(cmdline);
                    // With no command row, the job's "......" log entry gets no result after it.
                    if (tab.Rows.Count == 0)
                        continue;

                    // Convert throws if DataType is not numeric, which ends the whole run through
                    // finally.
                    int datatype = Convert.ToInt16(tab.Rows[0]["DataType"].ToString());
                    cmdline = tab.Rows[0]["Obis"].ToString();
                    cmdline = dataformat.OBISToString(cmdline);
                    // The command code is class id + OBIS in hex + attribute, the same layout as
                    // the operator write below.
                    cmdcode = tab.Rows[0]["ClassID"].ToString() + cmdline + tab.Rows[0]["Attribute"].ToString();
                    // Write_YN picks write or action per row, while the operator write below
                    // always sets 1.
                    p.WriteOrAction = Convert.ToInt16(tab.Rows[0]["Write_YN"].ToString());
                    p.MeterCmd = cmdcode;
                    // writedata stays as the raw "00" here, and the packed form goes only into
                    // p.WriteData, so a later job never packs data that is already packed.
                    p.WriteData = formatdata.PackDlmsFormatData(writedata, datatype);
                    bool bret = p.Write();
                    // A failed write is only logged, and the jobs after it are still sent.
                    if (bret == false)
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    else
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                #endregion

                // The operator is written after the loop even when nothing was ticked or some
                // writes failed, and its result is not logged.
                string sOperator = sysconfig.ReadStrValue("Config", "Operator", "");
                p.WriteOrAction = 1;
                // Class "0001", OBIS 0.0.96.1.3.255, attribute "0200".
                p.MeterCmd = "0001" + formatdata.OBISToString("0.0.96.1.3.255") + "0200";
                // The operator name is turned into hex ASCII and packed as data type 9.
                p.WriteData = formatdata.PackDlmsFormatData(formatdata.AscToStrHex(sOperator), 9);
                bool bSet = p.Write();
            }
            finally
            {
                // This runs on every exit path, including handshake failure and stop.
                p.ResetMeter();
                // ResetMeter comes before CloseCom so that the reset is sent while the port is
                // still open.
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors the write loop without a port, a handshake or log lines. The operator write is
        /// not exported, so the file holds only the ticked clear jobs.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            stop = false;
            // This one local instance does both the OBIS conversion and the packing for the
            // export.
            FormatData dataformat = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                string cmdline = string.Empty;
                string cmdcode = string.Empty;
                string writedata = string.Empty;
                // The first line holds the panel title, so if nothing is ticked the file has only
                // this header.
                list.Add("#" + this.Text);

                // Assigned only after the loop, so a return on stop leaves the run without calling
                // Save and nothing is written.
                CfgFile cfg;

                // All four jobs are exported, in the same order as they are written.
                for (int i = 0; i < 4; i++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckClearEnergy.Checked == false)
                                continue;
                            cmdid = 900013;
                            writedata = "00";
                            break;
                        case 1:
                            if (ckClearEvent.Checked == false)
                                continue;
                            cmdid = 900012;
                            writedata = "00";
                            break;
                        case 2:
                            if (ckClearAll.Checked == false)
                                continue;
                            cmdid = 900015;
                            writedata = "00";
                            break;
                        case 3:
                            if (cbClearTamp.Checked == false)
                                continue;
                            cmdid = 900029;
                            writedata = "00";
                            break;
                    }
                    cmdline = "Select * From Command_DLMS Where CmdID={0}";
                    cmdline = string.Format(cmdline, cmdid);
                    DataTable tab = database.GetTable(cmdline);
                    if (tab.Rows.Count == 0)
                        continue;

                    // As in the write loop, a non-numeric DataType throws here. finally only
                    // restores the cursor, and the file is not saved.
                    int datatype = Convert.ToInt16(tab.Rows[0]["DataType"].ToString());
                    cmdline = tab.Rows[0]["Obis"].ToString();
                    cmdline = dataformat.OBISToString(cmdline);
                    cmdcode = tab.Rows[0]["ClassID"].ToString() + cmdline + tab.Rows[0]["Attribute"].ToString();
                    // writedata is overwritten with its packed form. This is harmless because each
                    // ticked case resets it to "00" before packing. For example, energy and events
                    // ticked give two lines, each packed from "00".
                    writedata = dataformat.PackDlmsFormatData(writedata, datatype);
                    // Each line is "#*" + command code + "*" + packed data, e.g. "#*<code>*<packed
                    // 00>".
                    list.Add("#*" + cmdcode + "*" + writedata);
                }
                cfg = new CfgFile();
                cfg.Save(list);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Disposes the designer container when one exists, then lets UserControl dispose its child
        /// controls.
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
        /// panel2, docked to the top, holds the Write and Export buttons, and gbMeterPara fills the
        /// rest with the five checkboxes. Layout is suspended while the controls are added and set
        /// up, then resumed at the end. The design-time captions are replaced by GetLocalLanguage
        /// on load, except Export's.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.ckClearAll = new System.Windows.Forms.CheckBox();
            this.cbClearTamp = new System.Windows.Forms.CheckBox();
            this.ckClearEvent = new System.Windows.Forms.CheckBox();
            this.ckClearEnergy = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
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
            this.panel1.Size = new System.Drawing.Size(727, 548);
            this.panel1.TabIndex = 0;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckClearAll);
            this.gbMeterPara.Controls.Add(this.cbClearTamp);
            this.gbMeterPara.Controls.Add(this.ckClearEvent);
            this.gbMeterPara.Controls.Add(this.ckClearEnergy);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(727, 493);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // ckClearAll
            // 
            this.ckClearAll.AutoSize = true;
            this.ckClearAll.Location = new System.Drawing.Point(72, 132);
            this.ckClearAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearAll.Name = "ckClearAll";
            this.ckClearAll.Size = new System.Drawing.Size(51, 21);
            this.ckClearAll.TabIndex = 7;
            this.ckClearAll.Text = "总清";
            this.ckClearAll.UseVisualStyleBackColor = true;
            // 
            // cbClearTamp
            // 
            this.cbClearTamp.AutoSize = true;
            this.cbClearTamp.Location = new System.Drawing.Point(72, 89);
            this.cbClearTamp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbClearTamp.Name = "cbClearTamp";
            this.cbClearTamp.Size = new System.Drawing.Size(87, 21);
            this.cbClearTamp.TabIndex = 5;
            this.cbClearTamp.Text = "清事件标示";
            this.cbClearTamp.UseVisualStyleBackColor = true;
            this.cbClearTamp.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // ckClearEvent
            // 
            this.ckClearEvent.AutoSize = true;
            this.ckClearEvent.Location = new System.Drawing.Point(72, 46);
            this.ckClearEvent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearEvent.Name = "ckClearEvent";
            this.ckClearEvent.Size = new System.Drawing.Size(75, 21);
            this.ckClearEvent.TabIndex = 5;
            this.ckClearEvent.Text = "事件清零";
            this.ckClearEvent.UseVisualStyleBackColor = true;
            this.ckClearEvent.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // ckClearEnergy
            // 
            this.ckClearEnergy.AutoSize = true;
            this.ckClearEnergy.Location = new System.Drawing.Point(72, 175);
            this.ckClearEnergy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearEnergy.Name = "ckClearEnergy";
            this.ckClearEnergy.Size = new System.Drawing.Size(75, 21);
            this.ckClearEnergy.TabIndex = 1;
            this.ckClearEnergy.Text = "电量清零";
            this.ckClearEnergy.UseVisualStyleBackColor = true;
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
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(727, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(133, 8);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 38;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(13, 8);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // ClearData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ClearData";
            this.Size = new System.Drawing.Size(727, 548);
            this.Load += new System.EventHandler(this.MeterPara_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
