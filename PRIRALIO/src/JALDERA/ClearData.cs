/*
 * Clears chosen meter data (energy, events, everything, tamper flags) by sending DLMS writes over
 * one serial session, or saves the same commands to a config file instead. Both paths walk the
 * four options in a fixed order. Each ticked option maps to a CmdID, which is looked up in
 * Command_DLMS. That row gives the command string (ClassID + OBIS text + Attribute) and the data
 * type used to pack the value "00". The meter path needs a successful handshake before any write,
 * and its finally block always resets the meter and closes the port. The shared stop flag is
 * cleared at the start of each operation and checked once per loop pass.
 */
namespace PRIRALIO.JALDERA
{
    using Database;
    using IniFiles;
    using Protocol;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Builds its own layout in InitializeComponent and wires every handler there, including Load.
    /// </summary>
    public class ClearData : UserControl
    {
        /// <summary>
        /// Stored as Form and cast to Main_JALDERA on each log call. The constructor only accepts a
        /// Main_JALDERA, so those casts hold.
        /// </summary>
        private Form main;
        private Panel panel1;
        private GroupBox gbMeterPara;
        private Panel panel2;
        /// <summary>
        /// Sits inside gbMeterPara with the option boxes, so the loop in ckAll_CheckedChanged also
        /// visits it.
        /// </summary>
        private CheckBox ckAll;
        private CheckBox ckClearEnergy;
        private CheckBox ckClearAll;
        private CheckBox ckClearEvent;
        private Button btnWriteMeter;
        private System.Data.DataTable tabMeterCmdGroup = new System.Data.DataTable();
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private Language lang = new Language();
        /// <summary>
        /// Set to false when a write or export starts. The loops read it after
        /// Application.DoEvents, so it can end a run between two commands but never in the middle
        /// of one.
        /// </summary>
        private bool stop = false;
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// The write click packs data with this shared instance but converts OBIS codes with its
        /// own local FormatData.
        /// </summary>
        private FormatData formatdata = new FormatData();
        private Button btnExportCfg;
        private CheckBox cbClearTamp;
        /// <summary>
        /// Dispose releases this container only when it is not null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// canwrite gates only writing to the meter. Export stays enabled.
        /// </summary>
        public ClearData(Main_JALDERA m, bool canwrite)
        {
            this.InitializeComponent();
            this.main = m;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Ticks or clears only the visible boxes, so options hidden at load stay unticked. ckAll
        /// is in the same group, but setting it to its own value does not fire the event again.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control control in this.gbMeterPara.Controls)
            {
                // Controls that are not check boxes, such as labels, give null here and are
                // skipped.
                CheckBox box = control as CheckBox;
                if ((box != null) && box.Visible)
                {
                    box.Checked = this.ckAll.Checked;
                }
            }
        }

        /// <summary>
        /// Wired to both cbClearTamp and ckClearEvent, so ticking either one only changes its
        /// Checked state and nothing else.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void GetLocalLanguage()
        {
            // The DlmsCmd keys end in the same CmdIDs that the write loop sends for each box.
            this.Text = this.lang.GetLanguage("ClearData");
            // ckAll and the screen title share the "ClearData" key. this.Text also becomes the
            // header line of an exported file.
            this.btnWriteMeter.Text = this.lang.GetLanguage("Write");
            this.ckAll.Text = this.lang.GetLanguage("ClearData");
            this.ckClearEnergy.Text = this.lang.GetLanguage("DlmsCmd900013");
            this.ckClearEvent.Text = this.lang.GetLanguage("DlmsCmd900012");
            this.ckClearAll.Text = this.lang.GetLanguage("DlmsCmd900015");
            this.cbClearTamp.Text = this.lang.GetLanguage("DlmsCmd900029");
        }

        /// <summary>
        /// Standard WinForms dispose: the container is released only on an explicit dispose, then
        /// the base control cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The options are laid out top to bottom as events (y 46), tamper (89), clear-all (132)
        /// and energy (175). This differs from the loop order used to send them, which is energy,
        /// events, clear-all, tamper.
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
            base.SuspendLayout();
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(727, 548);
            this.panel1.TabIndex = 0;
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
            this.ckClearAll.AutoSize = true;
            this.ckClearAll.Location = new System.Drawing.Point(72, 132);
            this.ckClearAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearAll.Name = "ckClearAll";
            this.ckClearAll.Size = new System.Drawing.Size(51, 21);
            this.ckClearAll.TabIndex = 7;
            this.ckClearAll.Text = "总清";
            this.ckClearAll.UseVisualStyleBackColor = true;
            this.cbClearTamp.AutoSize = true;
            this.cbClearTamp.Location = new System.Drawing.Point(72, 89);
            this.cbClearTamp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbClearTamp.Name = "cbClearTamp";
            this.cbClearTamp.Size = new System.Drawing.Size(87, 21);
            this.cbClearTamp.TabIndex = 5;
            this.cbClearTamp.Text = "清事件标示";
            this.cbClearTamp.UseVisualStyleBackColor = true;
            this.cbClearTamp.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            this.ckClearEvent.AutoSize = true;
            this.ckClearEvent.Location = new System.Drawing.Point(72, 46);
            this.ckClearEvent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearEvent.Name = "ckClearEvent";
            this.ckClearEvent.Size = new System.Drawing.Size(75, 21);
            this.ckClearEvent.TabIndex = 5;
            this.ckClearEvent.Text = "事件清零";
            this.ckClearEvent.UseVisualStyleBackColor = true;
            this.ckClearEvent.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            this.ckClearEnergy.AutoSize = true;
            this.ckClearEnergy.Location = new System.Drawing.Point(72, 175);
            this.ckClearEnergy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearEnergy.Name = "ckClearEnergy";
            this.ckClearEnergy.Size = new System.Drawing.Size(75, 21);
            this.ckClearEnergy.TabIndex = 1;
            this.ckClearEnergy.Text = "电量清零";
            this.ckClearEnergy.UseVisualStyleBackColor = true;
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Consolas", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.ckAll.ForeColor = SystemColors.ActiveCaption;
            this.ckAll.Location = new System.Drawing.Point(14, 4);
            this.ckAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(87, 16);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "checkBox1";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(727, 55);
            this.panel2.TabIndex = 0;
            this.btnExportCfg.Image = Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(133, 8);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 38;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            this.btnWriteMeter.Image = Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(13, 8);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 0x1f;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 17f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            base.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            base.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            base.Name = "ClearData";
            base.Size = new System.Drawing.Size(727, 548);
            base.Load += new System.EventHandler(this.MeterPara_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel2.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Hides the energy and clear-all options under key verification. A hidden box keeps its
        /// unticked state, so the write loop skips it.
        /// </summary>
        private void MeterPara_Load(object sender, EventArgs e)
        {
            // Captions are set before the visibility check, so hidden boxes still get their
            // translated text.
            this.GetLocalLanguage();
            if (Login.bVerifyByKey)
            {
                this.ckClearEnergy.Visible = false;
                this.ckClearAll.Visible = false;
            }
        }

        /// <summary>
        /// Accepts only the digits 0-9 and backspace. Every other key is swallowed.
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks the key as handled first, then releases it only for allowed keys. For example,
            // '7' and backspace get through, while 'a' is dropped.
            e.Handled = true;
            if (((e.KeyChar >= '0') && (e.KeyChar <= '9')) || (e.KeyChar == '\b'))
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Runs every ticked clear command over one serial session, then stamps the operator name
        /// on the meter. Settings come from sys.cfg beside the executable, with defaults such as
        /// COM1 and 1200 baud.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles files = new IniFiles();
            files.IniFileName = Application.StartupPath + @"\sys.cfg";
            string str = files.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(files.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(files.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(files.ReadStrValue("COM", "WaittingTime", "1500"));
            uint num5 = Convert.ToUInt32(files.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;
            // A new Protocol object is made on every click, so no session state carries over from
            // one click to the next.
            global::Protocol.Protocol protocol = new global::Protocol.Protocol((int)global::Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(files.ReadStrValue("COM", "RS485", "False"));
            string str2 = files.ReadStrValue("Config", "MeterNo", "");
            string str3 = files.ReadStrValue("Config", "PriAddr", "17");
            string str4 = files.ReadStrValue("Config", "MeterAddr", "");
            string str5 = files.ReadStrValue("Config", "Password", "");
            // Port settings are applied before the addresses and timing. The handshake below uses
            // all of them.
            protocol.SetCom(str, baud);
            // Addresses are zero-padded to two characters. "17" stays "17", "5" becomes "05", and
            // an empty value becomes "00".
            protocol.SetPara(str3.PadLeft(2, '0'), str4.PadLeft(2, '0'), str2);
            protocol.Password = str5;
            protocol.EK = null;
            protocol.SleeppingTime = sleepTime;
            protocol.WaittingTime = waittingTime;
            // ShakingHand fills this through ref. On failure the value is used as a language key
            // for the error dialog.
            string info = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabling the button stops a second click from re-entering this handler through
                // the Application.DoEvents calls in the loop.
                this.btnWriteMeter.Enabled = false;
                ((Main_JALDERA) this.main).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // On failure nothing is written. The dialog text is the translation of whatever
                // key the handshake returned in info.
                if (!protocol.ShakingHand(ref info))
                {
                    ((Main_JALDERA) this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(info));
                }
                else
                {
                    ((Main_JALDERA) this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    // str6 holds first the SQL text and then the OBIS text. str7 is the full meter
                    // command and str8 is the raw value to pack.
                    string str6 = string.Empty;
                    string str7 = string.Empty;
                    string str8 = string.Empty;
                    // Fixed order: energy, events, clear-all, tamper. Each index maps to one
                    // checkbox and one CmdID.
                    for (int i = 0; i < 4; i++)
                    {
                        Application.DoEvents();
                        if (this.stop)
                        {
                            // Leaves before the operator write, but the finally block still resets
                            // the meter and closes the port.
                            return;
                        }
                        // Always replaced, because each index 0 to 3 has its own case. An unticked
                        // option leaves through continue before the query.
                        int num9 = 0;
                        switch (i)
                        {
                            case 0:
                                if (!this.ckClearEnergy.Checked)
                                {
                                    // In C# this continue skips to the next loop pass, so unticked
                                    // options never query the database.
                                    continue;
                                }
                                num9 = 900013;
                                ((Main_JALDERA) this.main).WriteLogInRichedit(Color.Black, this.ckClearEnergy.Text + "......");
                                // Every clear option sends the same raw value. Only the CmdID and
                                // that row's data type differ between them.
                                str8 = "00";
                                break;

                            case 1:
                                if (!this.ckClearEvent.Checked)
                                {
                                    continue;
                                }
                                num9 = 900012;
                                ((Main_JALDERA) this.main).WriteLogInRichedit(Color.Black, this.ckClearEvent.Text + "......");
                                str8 = "00";
                                break;

                            case 2:
                                if (!this.ckClearAll.Checked)
                                {
                                    continue;
                                }
                                num9 = 900015;
                                ((Main_JALDERA) this.main).WriteLogInRichedit(Color.Black, this.ckClearAll.Text + "......");
                                str8 = "00";
                                break;

                            case 3:
                                if (!this.cbClearTamp.Checked)
                                {
                                    continue;
                                }
                                num9 = 900029;
                                ((Main_JALDERA) this.main).WriteLogInRichedit(Color.Black, this.cbClearTamp.Text + "......");
                                str8 = "00";
                                break;
                        }
                        // The CmdID is an int, so the formatted query is a fixed form such as
                        // "Select * From Command_DLMS Where CmdID=900013".
                        str6 = "Select * From Command_DLMS Where CmdID={0}";
                        str6 = string.Format(str6, num9);
                        DataTable table = this.database.GetTable(str6);
                        // With no row for the CmdID, the option's "......" line gets no Success or
                        // Failure after it.
                        if (table.Rows.Count != 0)
                        {
                            // If DataType, Write_YN or a missing column cannot be converted, the
                            // exception skips the remaining options. It passes through the finally
                            // block, which still resets the meter and closes the port.
                            int num10 = Convert.ToInt16(table.Rows[0]["DataType"].ToString());
                            str6 = table.Rows[0]["Obis"].ToString();
                            str6 = format.OBISToString(str6);
                            // The meter command is ClassID, then the OBIS string, then Attribute,
                            // all read from the same row.
                            str7 = table.Rows[0]["ClassID"].ToString() + str6 + table.Rows[0]["Attribute"].ToString();
                            // Write_YN decides between a write and an action. It is set again for
                            // each command.
                            protocol.WriteOrAction = Convert.ToInt16(table.Rows[0]["Write_YN"].ToString());
                            protocol.MeterCmd = str7;
                            // Every clear command carries the value "00", packed to the row's
                            // DataType.
                            protocol.WriteData = this.formatdata.PackDlmsFormatData(str8, num10);
                            // A failed write is only logged in red. The loop goes on to the next
                            // ticked option, and the operator write still runs.
                            bool written = protocol.Write();
                            if (!written)
                            {
                                ((Main_JALDERA) this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            }
                            else
                            {
                                ((Main_JALDERA) this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                            }
                        }
                    }
                    // Runs even when no box is ticked, so every successful handshake records the
                    // operator on the meter.
                    string operatorName = files.ReadStrValue("Config", "Operator", "");
                    // Fixed to 1 here rather than taken from Write_YN, because this command has no
                    // Command_DLMS row.
                    protocol.WriteOrAction = 1;
                    // Same layout as the table-driven commands: class "0001", the OBIS code, then
                    // attribute "0200".
                    protocol.MeterCmd = "0001" + this.formatdata.OBISToString("0.0.96.1.3.255") + "0200";
                    // The operator name is sent as hex text, packed as DLMS data type 9.
                    protocol.WriteData = this.formatdata.PackDlmsFormatData(this.formatdata.AscToStrHex(operatorName), 9);
                    // Its result is not checked, so the log shows no Success or Failure line for
                    // the operator write.
                    protocol.Write();
                }
            }
            finally
            {
                // Runs on every exit path: handshake failure, an early return or an exception. The
                // meter is reset and the port closed each time.
                protocol.ResetMeter();
                // The meter is reset before the port closes, so the reset goes out over the
                // still-open port.
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                // Always set back to true, even though the constructor may have disabled it. The
                // handler can only run if the button was enabled.
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes the chosen commands to a config file instead of sending them. The header line is
        /// "#" plus the screen title, and each command line is "#*&lt;command&gt;*&lt;packed
        /// data&gt;".
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Cleared here as in the write path, so a stop from an earlier run can't end this
            // export.
            stop = false;
            FormatData data = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Lines are stored in the order they will appear in the file, header first.
                System.Collections.ArrayList wrData = new System.Collections.ArrayList();
                string sql = string.Empty;
                string str2 = string.Empty;
                string str3 = string.Empty;
                wrData.Add("#" + this.Text);
                // Energy, events, clear-all and tamper, in the same order as they are written.
                for (int i = 0; i < 4; i++)
                {
                    // Lets pending UI messages run between options. Export never opens a port or
                    // writes to the meter log.
                    Application.DoEvents();
                    if (this.stop)
                    {
                        return;
                    }
                    // Always set by one of the four cases, or the pass is skipped through
                    // continue.
                    int cmdId = 0;
                    switch (i)
                    {
                        case 0:
                            if (!this.ckClearEnergy.Checked)
                            {
                                continue;
                            }
                            cmdId = 900013;
                            str3 = "00";
                            break;

                        case 1:
                            if (!this.ckClearEvent.Checked)
                            {
                                continue;
                            }
                            cmdId = 900012;
                            str3 = "00";
                            break;

                        case 2:
                            if (!this.ckClearAll.Checked)
                            {
                                continue;
                            }
                            cmdId = 900015;
                            str3 = "00";
                            break;

                        case 3:
                            if (!this.cbClearTamp.Checked)
                            {
                                continue;
                            }
                            cmdId = 900029;
                            str3 = "00";
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdId);
                    // No row for the CmdID means that option is left out of the file with no
                    // message.
                    DataTable table = this.database.GetTable(sql);
                    if (table.Rows.Count != 0)
                    {
                        int dataType = Convert.ToInt16(table.Rows[0]["DataType"].ToString());
                        sql = table.Rows[0]["Obis"].ToString();
                        sql = data.OBISToString(sql);
                        // Built the same way as the meter write, so a file line names the same
                        // command the write button would send.
                        str2 = table.Rows[0]["ClassID"].ToString() + sql + table.Rows[0]["Attribute"].ToString();
                        // str3 is set back to "00" in each case before packing, so every pass
                        // packs the raw value once.
                        str3 = data.PackDlmsFormatData(str3, dataType);
                        // The line holds only the command and the packed data. The Write_YN flag
                        // the meter write uses is not saved.
                        wrData.Add("#*" + str2 + "*" + str3);
                    }
                }
                // Save is called even when no option is ticked. In that case the list holds only
                // the header line.
                new CfgFile().Save(wrData);
            }
            finally
            {
                // Only the cursor needs restoring here. Export opens no port, and its button is
                // never disabled.
                this.Cursor = Cursors.Default;
            }
        }
    }
}
