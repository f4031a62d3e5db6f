/*
 * Reads three relay items from a meter over a serial link, writes the relay control mode and a
 * connect or disconnect command, and saves those write commands to a config file. The read and
 * write handlers follow the same path. Each loads port and meter settings from sys.cfg, sets up a
 * DLMS Protocol and handshakes. It then walks the checked items, looking up each command id in
 * Command_DLMS to build a ClassID + OBIS + Attribute command. Export builds the same commands but
 * never opens a port. The combo's item order, fixed in GetLocalLanguage at load, is what maps the
 * selected index to mode 3 or 4 in all three handlers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.ALTALIO
{
    /// <summary>
    /// This panel reads relay current state, control state and control mode from the meter. It
    /// writes the control mode and a relay connect or disconnect, and it exports the chosen write
    /// settings to a config file.
    /// </summary>
    public class RelayControl : UserControl
    {
        /// <summary>
        /// The host form is kept as Form and cast to Main_ALTALIO on each log call.
        /// </summary>
        Form main = null;
        /// <summary>
        /// Supplies every display string by key. It also turns the handshake reply code into the
        /// text shown in the error dialog.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Each click handler declares its own local FormatData named format, which hides this
        /// field inside that handler.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog only when a handshake fails. Item failures go to the host log
        /// instead.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Read and write clear this at their start. Each item loop returns as soon as it is true,
        /// and in read and write that return still runs the finally block.
        /// </summary>
        bool stop = false;

        /// <summary>
        /// The one database instance all three handlers query. Only the first row returned for a
        /// command id is used.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Released in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        /// <summary>
        /// Toggles every visible checkbox placed directly in gbMeterPara.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckRelayCurrentState;
        private System.Windows.Forms.TextBox txtRelayCurrentState;
        /// <summary>
        /// A drop-down list, so the user can only pick one of the two items added in
        /// GetLocalLanguage.
        /// </summary>
        private System.Windows.Forms.ComboBox cbRelayMode;
        private System.Windows.Forms.CheckBox ckRelayMode;
        private System.Windows.Forms.TextBox txtRelayControlState;
        private System.Windows.Forms.CheckBox ckRelayControlState;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// The read loop never looks at this box. It only drives write and export.
        /// </summary>
        private System.Windows.Forms.CheckBox ckRelayAction;
        /// <summary>
        /// Both radio buttons sit in groupBox1, so WinForms keeps at most one of them checked.
        /// </summary>
        private System.Windows.Forms.RadioButton rbDisConnect;
        private System.Windows.Forms.RadioButton rbConnect;
        private System.Windows.Forms.Button btnExportCfg;

        //外部来判断是否具有读表和写表功能
        public RelayControl(Main_ALTALIO m, bool canread, bool canwrite)
        {
            // Each button's enabled state comes from the caller and is set after the designer
            // code.
            InitializeComponent();
            // Kept as Form and cast to Main_ALTALIO at each log call, so the m passed in must be
            // that type for any later logging to work.
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Sets control texts from language keys. The ReadOnly and WriteOnly suffixes mark which
        /// button acts on each item.
        /// </summary>
        private void GetLocalLanguage()
        {
            // The panel text set here becomes the "#" header line that export writes.
            this.Text = lang.GetLanguage("RelayControl");
            ckAll.Text = lang.GetLanguage("RelayControl");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");

            // Keys are "DlmsCmd" plus the command id queried for that item, so the label and the
            // database row share one number.
            ckRelayCurrentState.Text = lang.GetLanguage("DlmsCmd500075") + "(" + lang.GetLanguage("ReadOnly") + ")";
            ckRelayControlState.Text = lang.GetLanguage("DlmsCmd500076") + "(" + lang.GetLanguage("ReadOnly") + ")";
            ckRelayMode.Text = lang.GetLanguage("DlmsCmd500077");
            rbConnect.Text = lang.GetLanguage("DlmsCmd500079");
            rbDisConnect.Text = lang.GetLanguage("DlmsCmd500078");
            ckRelayAction.Text = lang.GetLanguage("OperaterRelay") + "(" + lang.GetLanguage("WriteOnly") + ")";

            // Index 0 must stay RelayMode3 and index 1 RelayMode4, because read, write and export
            // all translate between index and mode value by position.
            cbRelayMode.Items.Add(lang.GetLanguage("RelayMode3"));
            cbRelayMode.Items.Add(lang.GetLanguage("RelayMode4"));

            // Items are appended, so calling this twice would list each mode twice.
            cbRelayMode.SelectedIndex = 0;
        }

        private void BillingParameter_Load(object sender, EventArgs e)
        {
            // Must run before a read or a write, because the SelectedIndex assignments there need
            // the two items to exist.
            GetLocalLanguage();
            // Connect is preselected so a relay action always has a direction chosen.
            rbConnect.Checked = true;
        }

        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only direct children are visited, so the radio buttons inside groupBox1 are never
            // changed here. Visible reads false while the panel itself is not shown, so a toggle
            // at that time changes no item box.
            foreach (Control c in gbMeterPara.Controls)
            {
                // ckAll sits in the same group box and is set to its own value. That raises no
                // second CheckedChanged because the value does not change.
                if (c is CheckBox && c.Visible)
                    ((CheckBox)c).Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Opens the port, handshakes, then reads each checked item in turn. It logs progress and a
        /// result for each item and fills the text box or combo that belongs to it.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // The settings file sits in the application folder. Each key that is absent falls back
            // to the default given as the third argument.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comName = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions throw on a non-numeric setting. They run before the try, so no
            // port has been opened and the cursor is unchanged.
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            // Read from the Config section with a default of 1.
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts only "True" or "False" in any case. Other text throws
            // here, still before the try.
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pass = ini.ReadStrValue("Config", "Password", "");
            // Only records the port and baud rate here. The finally block's CloseCom is paired
            // with the handshake in the try.
            protocol.SetCom(comName, baud);
            // Addresses are left-padded with zeros to two characters, so "5" becomes "05". A value
            // that is already two characters long, such as the default "17", is unchanged.
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = pass;
            protocol.EK = null;
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waittime;
            // Receives the handshake reply code. On failure that code is used as a language key
            // for the dialog.
            string r = "";
            FormatData format = new FormatData();
            try
            {
                // The wait cursor and the disabled button are both undone in the finally block.
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref r))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(r));
                    return;
                }
                else ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string cmd = string.Empty;
                // Pass 0 reads current state, pass 1 control state and pass 2 control mode. Their
                // command ids are 500075, 500076 and 500077.
                for (int i = 0; i < 3; i++)
                {
                    // Pending UI events are pumped between items so the panel stays responsive and
                    // stop can be checked.
                    System.Windows.Forms.Application.DoEvents();
                    // A return inside the try still goes through the finally block, so the meter
                    // is reset and the port closed.
                    if (stop) return;
                    int v = 0;
                    switch (i)
                    {
                        case 0:
                            {
                                // Inside the switch, continue moves to the next loop pass, so an
                                // unchecked item never reaches the query.
                                if (!ckRelayCurrentState.Checked) continue;
                                v = 500075;
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckRelayCurrentState.Text + "......");
                                break;
                            }
                        case 1:
                            {
                                if (!ckRelayControlState.Checked) continue;
                                v = 500076;
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckRelayControlState.Text + "......");
                                break;
                            }
                        case 2:
                            {
                                if (!ckRelayMode.Checked) continue;
                                v = 500077;
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckRelayMode.Text + "......");
                                break;
                            }
                    }
                    // v is always one of the three ids here, because an unchecked item has already
                    // continued. Being an int, it formats as plain digits.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, v);
                    DataTable dt = database.GetTable(sql);
                    // A command id with no database row is skipped. The progress text already
                    // logged for it gets no result.
                    if (dt.Rows.Count == 0)
                        continue;
                    string unit = "";
                    int scaler = 0;
                    // sql is reused as a scratch string, first for the OBIS text and later for
                    // each reply.
                    sql = dt.Rows[0]["Obis"].ToString();
                    // The id from the row, not v, is what the formatter receives to pick its
                    // output format.
                    int cmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    sql = format.OBISToString(sql);
                    // The command is ClassID, then the OBIS string, then Attribute, joined with no
                    // separator.
                    cmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // A non-numeric or empty scaler column throws. The finally block still runs,
                    // and the exception leaves the handler.
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    unit = dt.Rows[0]["DataUnits"].ToString();
                    string classid = dt.Rows[0]["ClassID"].ToString();

                    // For class 0003 or 0004 attribute 0200, attribute 0300 is read first. Its
                    // scaler and unit replace the ones from the database row. If that read fails,
                    // the value itself is not read either.
                    if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string f = dt.Rows[0]["ClassID"].ToString() +
                            sql + "0300";
                        protocol.MeterCmd = f;
                        // Reads attribute 0300 of the same object, the scaler-and-unit attribute,
                        // with the same class and OBIS.
                        sql = protocol.Read();
                        // An empty or null reply counts as a failure. The reason is logged and the
                        // next item is tried.
                        if (sql == "" || sql == null)
                        {
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        // The detail string is split on commas. For example "-1,30" gives scaler
                        // -1 and unit byte 30 passed to GetDlmsUnit.
                        sql = format.GetDetailData_DLMS(sql);
                        string[] vs = sql.Split(',');
                        // The detail string must hold at least two comma-separated fields: the
                        // scaler first, then the unit code as a byte.
                        scaler = Convert.ToInt16(vs[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(vs[1]));
                    }
                    // The main value read. The command was built before any scaler read, so that
                    // read does not alter it.
                    protocol.MeterCmd = cmd;
                    sql = protocol.Read();
                    if (sql == "" || sql == null)
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    switch (i)
                    {
                        case 0:
                            // Current state and control state are both shown through the same
                            // formatter, using the command id, the scaler and the unit found
                            // above.
                            txtRelayCurrentState.Text = format.GetDetailDataWithScalerAndUnit(cmdID, sql, scaler, unit); break;
                        case 1:
                            txtRelayControlState.Text = format.GetDetailDataWithScalerAndUnit(cmdID, sql, scaler, unit); break;
                        case 2:
                            // The reply is parsed from its fourth character on as a byte. A value
                            // of 3 selects index 0, and any other value selects index 1. This
                            // relies on the combo items being added in the order RelayMode3,
                            // RelayMode4.
                            byte ctrlmode = Convert.ToByte(sql.Substring(3));
                            if (ctrlmode == 3)
                                cbRelayMode.SelectedIndex = 0;
                            else cbRelayMode.SelectedIndex = 1;
                            break;
                    }
                }
            }
            finally
            {
                // This runs on every exit from the try, including a failed handshake, a stop and
                // an exception, so the meter is reset and the port is closed each time.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Handshakes, then writes the control mode and the relay action for each checked item.
        /// After that it writes the operator name, and it logs each step.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comName = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions throw before the try, as in reading, with no port opened.
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pass = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(comName, baud);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = pass;
            protocol.EK = null;
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waittime;
            string r = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref r))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(r));
                    return;
                }
                else ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string cmd = string.Empty;
                // Carried across passes, but each pass that reaches the write sets it first.
                string writeData = string.Empty;
                // Pass 0 writes the control mode (id 500077), and pass 1 sends the relay action
                // (500079 connect, 500078 disconnect).
                for (int i = 0; i < 2; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int v = 0;
                    switch (i)
                    {
                        case 0:
                            {
                                // A skipped item logs nothing, unlike a missing database row,
                                // which leaves its progress text without a result.
                                if (!ckRelayMode.Checked) continue;
                                v = 500077;
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckRelayMode.Text + "......");
                                // Index 0 writes mode 3 and index 1 writes mode 4, matching the
                                // item order set in GetLocalLanguage.
                                if (cbRelayMode.SelectedIndex == 0)
                                    writeData = "3";
                                else writeData = "4";
                                break;
                            }
                        case 1:
                            {
                                if (!ckRelayAction.Checked) continue;
                                // The label key is "DlmsCmd" plus the id, so each id used here
                                // needs a matching language entry.
                                if (rbConnect.Checked) v = 500079;
                                else v = 500078;
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd" + v.ToString()) + "......");
                                // Connect and disconnect send the same data. Only the command id,
                                // 500079 or 500078, picks the relay action.
                                writeData = "00";
                                break;
                            }
                    }
                    // Same lookup as reading. An id with no row is skipped silently.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, v);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0)
                        continue;
                    // DataType tells PackDlmsFormatData how to encode the plain value. For
                    // example, mode "3" is packed according to that row's type.
                    int type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    cmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // The command row's Write_YN column decides whether Write sends a set or an
                    // action.
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = cmd;
                    // MeterCmd and WriteData must both be set before Write, which sends the pair.
                    protocol.WriteData = format.PackDlmsFormatData(writeData, type);
                    bool f = protocol.Write();
                    // A failed write is logged and the loop moves on, so one failure does not stop
                    // the other item.
                    if (!f)
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // The operator name is written after the loop whenever the handshake succeeded and
                // stop was not seen. This happens even if no item was checked or every write
                // failed. Its outcome is not logged.
                string operate = ini.ReadStrValue("Config", "Operator", "");
                // This is set explicitly because the loop may have left WriteOrAction at the last
                // row's Write_YN value.
                protocol.WriteOrAction = 1;
                // The class 0001 command is built like the table rows: class, then OBIS string,
                // then attribute, with no separator.
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                // The operator text is sent as hex of its ASCII bytes, packed as data type 9.
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(operate), 9);
                bool ff = protocol.Write();
            }
            finally
            {
                // Same as in reading: the meter is reset and the port is closed on every exit,
                // including a failed handshake.
                protocol.ResetMeter();
                // Restores the cursor and re-enables only the write button. The read button keeps
                // the state the constructor gave it.
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes the selected control mode and relay action as lines for a config file. It uses
        /// the same ids, lookup and packing as writing, with no port or handshake.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Holds the output lines in order. The header is added first, then at most two
                // command lines.
                ArrayList cfgs = new ArrayList();
                string sql = string.Empty;
                string cmd = string.Empty; string bitsValue = string.Empty;
                cfgs.Add("#" + this.Text);
                // Export builds the same commands as writing without talking to the meter. The
                // header is "#" plus the panel text, followed by one "#*command*packed value" line
                // per checked item.
                for (int i = 0; i < 2; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    // A return here skips the save, and the finally block only restores the
                    // cursor.
                    if (stop) return;
                    int v = 0;
                    switch (i)
                    {
                        case 0:
                            {
                                if (!ckRelayMode.Checked) continue;
                                v = 500077;
                                // Same index-to-mode mapping as writing: index 0 gives "3", any
                                // other gives "4".
                                if (cbRelayMode.SelectedIndex == 0)
                                    bitsValue = "3";
                                else bitsValue = "4";
                                break;
                            }
                        case 1:
                            {
                                if (!ckRelayAction.Checked) continue;
                                // Connect exports id 500079 and disconnect 500078, and both carry
                                // the value "00".
                                if (rbConnect.Checked) v = 500079;
                                else v = 500078;
                                bitsValue = "00";
                                break;
                            }
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, v);
                    // A row missing for an id leaves that item out of the file, with no message.
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0)
                        continue;
                    int type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    cmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // bitsValue is overwritten with its packed form, and each pass sets it again
                    // before use.
                    bitsValue = format.PackDlmsFormatData(bitsValue, type);
                    // With command text C and packed value P, the line is "#*C*P".
                    cfgs.Add("#*" + cmd + "*" + bitsValue);
                }
                CfgFile cf = new CfgFile();
                // The list is saved even when no item was checked, in which case it holds only the
                // header line.
                cf.Save(cfgs);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when disposing. A finalizer call passes false
            // and goes straight to the base.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places every control and wires the Load, CheckedChanged, Click and Enter
        /// handlers. The constructor runs it before touching the buttons, since they do not exist
        /// until then.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckRelayAction = new System.Windows.Forms.CheckBox();
            this.rbDisConnect = new System.Windows.Forms.RadioButton();
            this.rbConnect = new System.Windows.Forms.RadioButton();
            this.cbRelayMode = new System.Windows.Forms.ComboBox();
            this.ckRelayMode = new System.Windows.Forms.CheckBox();
            this.txtRelayControlState = new System.Windows.Forms.TextBox();
            this.ckRelayControlState = new System.Windows.Forms.CheckBox();
            this.txtRelayCurrentState = new System.Windows.Forms.TextBox();
            this.ckRelayCurrentState = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            this.panel1.Size = new System.Drawing.Size(988, 802);
            this.panel1.TabIndex = 3;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckRelayAction);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.cbRelayMode);
            this.gbMeterPara.Controls.Add(this.ckRelayMode);
            this.gbMeterPara.Controls.Add(this.txtRelayControlState);
            this.gbMeterPara.Controls.Add(this.ckRelayControlState);
            this.gbMeterPara.Controls.Add(this.txtRelayCurrentState);
            this.gbMeterPara.Controls.Add(this.ckRelayCurrentState);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(988, 747);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            this.gbMeterPara.Enter += new System.EventHandler(this.gbMeterPara_Enter);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbDisConnect);
            this.groupBox1.Controls.Add(this.rbConnect);
            this.groupBox1.Location = new System.Drawing.Point(61, 170);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Size = new System.Drawing.Size(419, 82);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            // 
            // ckRelayAction
            // 
            this.ckRelayAction.AutoSize = true;
            this.ckRelayAction.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayAction.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayAction.Location = new System.Drawing.Point(61, 160);
            this.ckRelayAction.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayAction.Name = "ckRelayAction";
            this.ckRelayAction.Size = new System.Drawing.Size(84, 16);
            this.ckRelayAction.TabIndex = 11;
            this.ckRelayAction.Text = "继电器控制";
            this.ckRelayAction.UseVisualStyleBackColor = true;
            // 
            // rbDisConnect
            // 
            this.rbDisConnect.AutoSize = true;
            this.rbDisConnect.Location = new System.Drawing.Point(239, 37);
            this.rbDisConnect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbDisConnect.Name = "rbDisConnect";
            this.rbDisConnect.Size = new System.Drawing.Size(50, 21);
            this.rbDisConnect.TabIndex = 13;
            this.rbDisConnect.TabStop = true;
            this.rbDisConnect.Text = "断开";
            this.rbDisConnect.UseVisualStyleBackColor = true;
            // 
            // rbConnect
            // 
            this.rbConnect.AutoSize = true;
            this.rbConnect.Location = new System.Drawing.Point(49, 37);
            this.rbConnect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbConnect.Name = "rbConnect";
            this.rbConnect.Size = new System.Drawing.Size(50, 21);
            this.rbConnect.TabIndex = 12;
            this.rbConnect.TabStop = true;
            this.rbConnect.Text = "合上";
            this.rbConnect.UseVisualStyleBackColor = true;
            // 
            // cbRelayMode
            // 
            this.cbRelayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRelayMode.FormattingEnabled = true;
            this.cbRelayMode.Location = new System.Drawing.Point(307, 117);
            this.cbRelayMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbRelayMode.Name = "cbRelayMode";
            this.cbRelayMode.Size = new System.Drawing.Size(173, 25);
            this.cbRelayMode.TabIndex = 10;
            // 
            // ckRelayMode
            // 
            this.ckRelayMode.AutoSize = true;
            this.ckRelayMode.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayMode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayMode.Location = new System.Drawing.Point(61, 124);
            this.ckRelayMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayMode.Name = "ckRelayMode";
            this.ckRelayMode.Size = new System.Drawing.Size(108, 16);
            this.ckRelayMode.TabIndex = 9;
            this.ckRelayMode.Text = "继电器控制模式";
            this.ckRelayMode.UseVisualStyleBackColor = true;
            // 
            // txtRelayControlState
            // 
            this.txtRelayControlState.Location = new System.Drawing.Point(307, 78);
            this.txtRelayControlState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtRelayControlState.Name = "txtRelayControlState";
            this.txtRelayControlState.ReadOnly = true;
            this.txtRelayControlState.Size = new System.Drawing.Size(173, 23);
            this.txtRelayControlState.TabIndex = 8;
            // 
            // ckRelayControlState
            // 
            this.ckRelayControlState.AutoSize = true;
            this.ckRelayControlState.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayControlState.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayControlState.Location = new System.Drawing.Point(61, 85);
            this.ckRelayControlState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayControlState.Name = "ckRelayControlState";
            this.ckRelayControlState.Size = new System.Drawing.Size(108, 16);
            this.ckRelayControlState.TabIndex = 7;
            this.ckRelayControlState.Text = "继电器控制状态";
            this.ckRelayControlState.UseVisualStyleBackColor = true;
            // 
            // txtRelayCurrentState
            // 
            this.txtRelayCurrentState.Location = new System.Drawing.Point(307, 40);
            this.txtRelayCurrentState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtRelayCurrentState.Name = "txtRelayCurrentState";
            this.txtRelayCurrentState.ReadOnly = true;
            this.txtRelayCurrentState.Size = new System.Drawing.Size(173, 23);
            this.txtRelayCurrentState.TabIndex = 6;
            // 
            // ckRelayCurrentState
            // 
            this.ckRelayCurrentState.AutoSize = true;
            this.ckRelayCurrentState.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayCurrentState.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayCurrentState.Location = new System.Drawing.Point(61, 47);
            this.ckRelayCurrentState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayCurrentState.Name = "ckRelayCurrentState";
            this.ckRelayCurrentState.Size = new System.Drawing.Size(108, 16);
            this.ckRelayCurrentState.TabIndex = 5;
            this.ckRelayCurrentState.Text = "继电器当前状态";
            this.ckRelayCurrentState.UseVisualStyleBackColor = true;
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
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(988, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(254, 7);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 45;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = PRIRALIO.Properties.Resources.png_1130;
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
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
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
            // RelayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "RelayControl";
            this.Size = new System.Drawing.Size(988, 802);
            this.Load += new System.EventHandler(this.BillingParameter_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
