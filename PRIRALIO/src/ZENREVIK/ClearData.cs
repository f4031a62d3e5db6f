/*
 * Lets an operator tick up to four meter clear commands (energy, event, clear-all and tamper flag)
 * and either export them as configuration lines or send them to a meter over DLMS. Both button
 * handlers walk the same four cases in the same order. Each ticked case looks up its CmdID in the
 * Command_DLMS table, builds a command key from ClassID, OBIS and Attribute, and packs the value
 * "00" by the row's DataType. The write path first handshakes with the meter using settings from
 * sys.cfg, sends each command, then writes the operator name, and always resets the meter and
 * closes the port. A shared stop flag is checked before each command and ends either loop early.
 */
using Main_ZENREVIK = PRIRALIO.ZENRATIX.Main_ZENRATIX;
namespace PRIRALIO.ZENREVIK
{
    using Database;
    using IniFiles;
    using PRIRALIO;
    using Protocol;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class ClearData : UserControl
    {
        private Button btnExportCfg;
        private Button btnWriteMeter;
        private CheckBox cbClearTamp;
        private CheckBox ckAll;
        private CheckBox ckClearAll;
        private CheckBox ckClearEnergy;
        private CheckBox ckClearEvent;
        /// <summary>
        /// Stays null unless something assigns it, and Dispose only releases it when it is set.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Shared by both handlers to read command rows from Command_DLMS.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Used by the write path to pack data and OBIS codes. The export path uses its own local
        /// FormatData instead.
        /// </summary>
        private FormatData formatdata = new FormatData();
        private GroupBox gbMeterPara;
        /// <summary>
        /// Held as a plain Form. Each log call casts it back to the main window type passed to the
        /// constructor, so the cast relies on that constructor argument.
        /// </summary>
        private Form main;
        private Language lang = new Language();
        private Panel panel1;
        private Panel panel2;
        /// <summary>
        /// Reset to false when a write starts and checked once per loop pass in both handlers. A
        /// true value makes the handler return before the next command.
        /// </summary>
        private bool stop = false;
        private DataTable tabMeterCmdGroup = new DataTable();

        /// <summary>
        /// The owner window is kept only for logging progress of meter writes.
        /// </summary>
        public ClearData(Main_ZENREVIK m, bool canwrite)
        {
            this.InitializeComponent();
            this.main = m;
            // Only writing to the meter is gated. Export stays enabled.
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Builds a list of text lines and hands it to CfgFile. Nothing is sent to the meter. The
        /// cursor shows busy until the finally block restores it.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                base.Cursor = Cursors.WaitCursor;
                // Holds the header line followed by one line for each ticked command that has a
                // table row.
                ArrayList list = new ArrayList();
                string str = string.Empty;
                string str2 = string.Empty;
                string str3 = string.Empty;
                // The title comes from GetLocalLanguage at load, so the header follows the current
                // language.
                list.Add("#" + this.Text);
                // Energy, event, clear-all and tamper flags have cases here, in the same order as
                // the write.
                for (int num = 0; num < 4; num++)
                {
                    Application.DoEvents();
                    if (this.stop)
                    {
                        // Returning here skips the save, so a stopped export writes no file. The
                        // finally block still restores the cursor.
                        return;
                    }
                    int cmdID = 0;
                    switch (num)
                    {
                        case 0:
                            if (!this.ckClearEnergy.Checked)
                            {
                                continue;
                            }
                            // Each case sets str3 back to "00" before packing. Packing overwrites
                            // str3, so without this reset the next command would pack the previous
                            // packed value again.
                            cmdID = 900013;
                            str3 = "00";
                            break;

                        case 1:
                            if (!this.ckClearEvent.Checked)
                            {
                                continue;
                            }
                            cmdID = 900012;
                            str3 = "00";
                            break;

                        case 2:
                            if (!this.ckClearAll.Checked)
                            {
                                continue;
                            }
                            cmdID = 900015;
                            str3 = "00";
                            break;

                        case 3:
                            if (!this.cbClearTamp.Checked)
                            {
                                continue;
                            }
                            cmdID = 900029;
                            str3 = "00";
                            break;
                    }
                    // cmdID is an int, so the formatted query is, for example, "Select * From
                    // Command_DLMS Where CmdID=900013".
                    str = "Select * From Command_DLMS Where CmdID={0}";
                    str = string.Format(str, cmdID);
                    DataTable table = this.database.GetTable(str);
                    // A CmdID with no row in Command_DLMS is skipped silently. On the write path
                    // its label is then logged with no Success or Failure after it.
                    if (table.Rows.Count != 0)
                    {
                        // Convert throws on a non-numeric DataType. Nothing here catches it, and
                        // the finally block only restores the cursor.
                        int dataType = Convert.ToInt16(table.Rows[0]["DataType"].ToString());
                        str = table.Rows[0]["Obis"].ToString();
                        // The raw Obis column is converted by OBISToString before it becomes part
                        // of the command key.
                        str = format.OBISToString(str);
                        // The command key is ClassID, then the OBIS string, then Attribute,
                        // concatenated with no separator. The write path builds the same key.
                        str2 = table.Rows[0]["ClassID"].ToString() + str + table.Rows[0]["Attribute"].ToString();
                        str3 = format.PackDlmsFormatData(str3, dataType);
                        // Each exported line has the form "#*<command>*<packed data>". The first
                        // line, "#" plus the panel title, is the header.
                        list.Add("#*" + str2 + "*" + str3);
                    }
                }
                // If no box is ticked, the list holds only the header line and is still saved.
                new CfgFile().Save(list);
            }
            finally
            {
                base.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Sends the ticked clear commands to the meter in one session. The steps run in this
        /// order: read settings, handshake, send each command, write the operator record, then
        /// reset the meter and close the port.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles iniFiles = new IniFiles();
            // Serial and meter settings come from sys.cfg in the startup folder. The third
            // argument of each read is the default used when the key is absent.
            iniFiles.IniFileName = Application.StartupPath + @"\sys.cfg";
            string com = iniFiles.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block. A non-numeric value throws before the
            // button is disabled or the cursor is changed.
            int baudRate = Convert.ToInt32(iniFiles.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "WaittingTime", "1500"));
            uint num6 = Convert.ToUInt32(iniFiles.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;
            Protocol protocol = new Protocol((int)Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts only "True" or "False", ignoring case. Any other text
            // throws.
            protocol.RS485 = Convert.ToBoolean(iniFiles.ReadStrValue("COM", "RS485", "False"));
            string str2 = iniFiles.ReadStrValue("Config", "MeterNo", "");
            string str3 = iniFiles.ReadStrValue("Config", "PriAddr", "17");
            string str4 = iniFiles.ReadStrValue("Config", "MeterAddr", "");
            string str5 = iniFiles.ReadStrValue("Config", "Password", "");
            // SetPara gets the padded PriAddr, then the padded MeterAddr, then the meter number as
            // read.
            protocol.SetCom(com, baudRate);
            // Addresses are padded to two digits, so "5" becomes "05" and an empty MeterAddr
            // becomes "00".
            protocol.SetPara(str3.PadLeft(2, '0'), str4.PadLeft(2, '0'), str2);
            protocol.Password = str5;
            protocol.EK = null;
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waittingTime;
            // ShakingHand fills this through its ref parameter.
            string errorInfo = "";
            FormatData format = new FormatData();
            try
            {
                // Disabled for the whole session so the button cannot start a second write. The
                // finally block turns it back on.
                btnWriteMeter.Enabled = false;
                base.Cursor = Cursors.WaitCursor;
                ((Main_ZENREVIK)this.main).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure nothing is written, but the finally block still runs.
                if (!protocol.ShakingHand(ref errorInfo))
                {
                    ((Main_ZENREVIK)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    // The dialog looks up errorInfo as a language key. The log line above shows
                    // protocol.ReturnErrorInfo instead.
                    this.dlg.ErrorDlg(this.lang.GetLanguage(errorInfo));
                }
                else
                {
                    ((Main_ZENREVIK)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    string str6 = string.Empty;
                    string str7 = string.Empty;
                    string str8 = string.Empty;
                    for (int i = 0; i < 4; i++)
                    {
                        // DoEvents keeps the UI responsive between meter commands. It also lets
                        // clicks run while this loop is still active.
                        Application.DoEvents();
                        if (this.stop)
                        {
                            return;
                        }
                        int cmdID = 0;
                        switch (i)
                        {
                            case 0:
                                if (!this.ckClearEnergy.Checked)
                                {
                                    continue;
                                }
                                // Each case logs the box's label before the write. Success or
                                // Failure is appended to the same log line once the write returns.
                                cmdID = 900013;
                                ((Main_ZENREVIK)this.main).WriteLogInRichedit(Color.Black, this.ckClearEnergy.Text + "......");
                                str8 = "00";
                                break;

                            case 1:
                                if (!this.ckClearEvent.Checked)
                                {
                                    continue;
                                }
                                cmdID = 900012;
                                ((Main_ZENREVIK)this.main).WriteLogInRichedit(Color.Black, this.ckClearEvent.Text + "......");
                                str8 = "00";
                                break;

                            case 2:
                                if (!this.ckClearAll.Checked)
                                {
                                    continue;
                                }
                                cmdID = 900015;
                                ((Main_ZENREVIK)this.main).WriteLogInRichedit(Color.Black, this.ckClearAll.Text + "......");
                                str8 = "00";
                                break;

                            case 3:
                                if (!this.cbClearTamp.Checked)
                                {
                                    continue;
                                }
                                cmdID = 900029;
                                ((Main_ZENREVIK)this.main).WriteLogInRichedit(Color.Black, this.cbClearTamp.Text + "......");
                                str8 = "00";
                                break;
                        }
                        str6 = "Select * From Command_DLMS Where CmdID={0}";
                        str6 = string.Format(str6, cmdID);
                        DataTable table = this.database.GetTable(str6);
                        if (table.Rows.Count != 0)
                        {
                            // Same lookup and key building as the export path, so a given CmdID
                            // produces the same command key in the file and on the wire.
                            int num7 = Convert.ToInt16(table.Rows[0]["DataType"].ToString());
                            str6 = table.Rows[0]["Obis"].ToString();
                            str6 = format.OBISToString(str6);
                            str7 = table.Rows[0]["ClassID"].ToString() + str6 + table.Rows[0]["Attribute"].ToString();
                            // Write_YN from the command row decides whether the Write call is a
                            // set or an action.
                            protocol.WriteOrAction = Convert.ToInt16(table.Rows[0]["Write_YN"].ToString());
                            protocol.MeterCmd = str7;
                            // str8 is set to "00" in every case, so each command sends the packed
                            // form of "00" for its own DataType.
                            protocol.WriteData = this.formatdata.PackDlmsFormatData(str8, num7);
                            // A failed write is logged in red, and the loop goes on to the next
                            // ticked command.
                            if (!protocol.Write())
                            {
                                ((Main_ZENREVIK)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            }
                            else
                            {
                                ((Main_ZENREVIK)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                            }
                        }
                    }
                    // Runs after the clear loop whether or not any box was ticked or any write
                    // failed, so the operator is recorded on every successful handshake. It is
                    // skipped only when the stop flag returns early.
                    string str9 = iniFiles.ReadStrValue("Config", "Operator", "");
                    // Fixed to 1 here, so the value Write_YN left from the last command row does
                    // not carry over to the operator write.
                    protocol.WriteOrAction = 1;
                    // Class 0001, the OBIS code as packed by OBISToString, and attribute 0200 form
                    // the target for the operator record.
                    protocol.MeterCmd = "0001" + this.formatdata.OBISToString("0.0.96.1.3.255") + "0200";
                    // The operator name is converted to ASCII hex and packed as DLMS type 9. An
                    // empty Operator value is still written.
                    protocol.WriteData = this.formatdata.PackDlmsFormatData(this.formatdata.AscToStrHex(str9), 9);
                    // The result of this write is not checked or logged.
                    protocol.Write();
                }
            }
            finally
            {
                // The finally block also runs after a failed handshake or an early return on the
                // stop flag, so the meter is reset and the port closed on every path.
                protocol.ResetMeter();
                protocol.CloseCom();
                // The cursor and button are restored last, after the port has been closed.
                base.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Copies the select-all state to every visible check box in the group.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // ckAll is itself in this group, so the loop sets it to its own value. That causes no
            // change, so CheckedChanged does not fire again.
            foreach (Control control in this.gbMeterPara.Controls)
            {
                CheckBox box = control as CheckBox;
                // Boxes hidden at load are left unticked, so select-all never sends their
                // commands.
                if ((box != null) && box.Visible)
                {
                    box.Checked = this.ckAll.Checked;
                }
            }
        }

        /// <summary>
        /// Wired to the event and tamper boxes. It does nothing, so ticking them only changes the
        /// Checked state that the loops read.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Standard designer disposal. The container is released only on an explicit dispose, not
        /// from a finalizer.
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
        /// Replaces the designer texts with localized ones. Must run before an export, because the
        /// export header reads this.Text.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = this.lang.GetLanguage("ClearData");
            this.btnWriteMeter.Text = this.lang.GetLanguage("Write");
            // The select-all box shares the panel title key.
            this.ckAll.Text = this.lang.GetLanguage("ClearData");
            // The language keys are "DlmsCmd" plus the same CmdID that each box sends.
            this.ckClearEnergy.Text = this.lang.GetLanguage("DlmsCmd900013");
            this.ckClearEvent.Text = this.lang.GetLanguage("DlmsCmd900012");
            this.ckClearAll.Text = this.lang.GetLanguage("DlmsCmd900015");
            this.cbClearTamp.Text = this.lang.GetLanguage("DlmsCmd900029");
        }

        /// <summary>
        /// Designer layout. All four command boxes and ckAll sit inside gbMeterPara, which is the
        /// collection the select-all handler walks. The box labels set here are replaced at load.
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
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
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
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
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

        /// <summary>
        /// Wired to Load, so localization and hiding happen once, before the user can tick
        /// anything.
        /// </summary>
        private void MeterPara_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
            // With key verification, energy clear and clear-all are hidden. Since they can no
            // longer be ticked, both loops skip them.
            if (Login.bVerifyByKey)
            {
                this.ckClearEnergy.Visible = false;
                this.ckClearAll.Visible = false;
            }
        }

        /// <summary>
        /// Filters key presses to allow digits and backspace only.
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and backspace get through. Every other key is suppressed.
            e.Handled = true;
            if (((e.KeyChar >= '0') && (e.KeyChar <= '9')) || (e.KeyChar == '\b'))
            {
                e.Handled = false;
            }
        }
    }
}
