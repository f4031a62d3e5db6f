/*
 * Reads, writes and exports a fixed set of 21 meter event settings, each tied to one checkbox, one
 * value box and one command ID. The read and write handlers build a DLMS Protocol from the COM and
 * Config sections of sys.cfg and handshake once. They then walk indices 0 to 20, look up each
 * checked item's row in Command_DLMS and address the meter with the row's ClassID, OBIS text and
 * Attribute. Read turns replies into box values with scaler handling, while write and export scale
 * box values to integers and pack them with the row's DataType. Export follows the write mapping
 * without touching a meter and saves its lines through CfgFile. All three share the stop flag, and
 * read and write log progress to the Main_ALTALIO host.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using IniFiles;
using PRIRALIO.Properties;
using Protocol;

namespace PRIRALIO.ALTALIO
{
    /// <summary>
    /// Panel for the meter's event thresholds and delays. Each item is a checkbox, a value box and
    /// a DLMS command ID looked up in Command_DLMS. An item is read, written or exported only while
    /// its checkbox is checked.
    /// </summary>
    public class EventParameter : UserControl
    {
        /// <summary>
        /// Held as Form, but set only by the constructor from a Main_ALTALIO, so the casts at every
        /// log call succeed. It is the only route by which read and write report progress and
        /// failures; the export handler never uses it.
        /// </summary>
        private Form main;
        /// <summary>
        /// Looks up display text by key. Besides labels, it turns the key left by ShakingHand into
        /// the dialog message and supplies the ShakeHand, Success and Failure words written to the
        /// log.
        /// </summary>
        private readonly Language lang = new Language();
        /// <summary>
        /// Each handler declares its own local format, which hides this field inside it. Only the
        /// write handler reaches this instance, through this.format, to pack the item data and the
        /// operator name; OBIS conversion there still uses the local one.
        /// </summary>
        private readonly FormatData format = new FormatData();
        /// <summary>
        /// Used only on a failed handshake, to show the localized error before the handler returns.
        /// </summary>
        private readonly MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked once per item at the top of every loop, right after DoEvents. The read and write
        /// handlers set it to false before their handshake; the export handler reads it without
        /// clearing it.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the Command_DLMS rows. Every selected item costs one query per run, and the
        /// row supplies ClassID, Obis, Attribute, scaler, DataUnits, DataType and Write_YN, so a
        /// wrong row changes what the meter is sent or how a reply is read.
        /// </summary>
        private readonly DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Delay box for index 2, whole numbers from 1 to 900. It is written unscaled, so 45 goes
        /// out as "45".
        /// </summary>
        private System.Windows.Forms.NumericUpDown numLowVoltageTime;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Holds every item checkbox, value box, unit label and ckAll. ckAll_CheckedChanged walks
        /// only this group's direct controls, so a checkbox moved to another container would stop
        /// following ckAll.
        /// </summary>
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.CheckBox cbOverCurrentValue;
        private System.Windows.Forms.CheckBox ckVoltageBPHDelay;
        private System.Windows.Forms.CheckBox ckCurrentBPHDelay;
        private System.Windows.Forms.CheckBox ckCurrentFXDelay;
        private System.Windows.Forms.CheckBox ckNXXDelay;
        private System.Windows.Forms.CheckBox cbOverLoadOpen;
        private System.Windows.Forms.CheckBox ckOverVoltageTime;
        private System.Windows.Forms.CheckBox ckOverVoltageValue1;
        private System.Windows.Forms.CheckBox ckLowVoltageTime;
        private System.Windows.Forms.CheckBox ckLowVoltageValue1;
        /// <summary>
        /// ckAll is itself a visible CheckBox inside gbMeterPara, so the select-all loop reaches it
        /// too; assigning it the value it already has changes nothing and raises no second
        /// CheckedChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.CheckBox ckFJXTime;
        private System.Windows.Forms.CheckBox ckGridQuityValue;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Index 12 box, 0.00 to 600.00 with two decimals. It is sent in hundredths, so 12.34 goes
        /// out as "1234".
        /// </summary>
        private System.Windows.Forms.NumericUpDown numOverCurrentValue;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numVoltageBPHDelay;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numCurrentBPHDelay;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numCurrentFXDelay;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numNXXDelay;
        /// <summary>
        /// Value for index 6 (command 500095), whole numbers from 1 to 255, sent unscaled, so 120
        /// goes out as "120".
        /// </summary>
        private System.Windows.Forms.NumericUpDown numCutPhaseDelay;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numOverVoltageTime;
        private System.Windows.Forms.NumericUpDown numOverVoltageValue1;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Index 0 box, 0.00 to 600.00. No Minimum is set, so 0.00 is allowed and goes out as "0",
        /// while 600.00 goes out as "60000".
        /// </summary>
        private System.Windows.Forms.NumericUpDown numLowVoltageValue1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown numFJXTime;
        private System.Windows.Forms.NumericUpDown numGridQuityValue;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown numLowVoltageValue2;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.CheckBox ckLowVoltageValue2;
        private System.Windows.Forms.NumericUpDown numOverVoltageValue2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.CheckBox ckOverVoltageValue2;
        private System.Windows.Forms.NumericUpDown numCutPhaseValue;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.CheckBox ckCutPhaseValue;
        private System.Windows.Forms.Label label17;
        /// <summary>
        /// Index 15 box, hidden, 1.000 to 82.8 with three decimals. Sent in ten-thousandths, so its
        /// top value 82.8 becomes "828000".
        /// </summary>
        private System.Windows.Forms.NumericUpDown numOverLoadValue2;
        private System.Windows.Forms.CheckBox ckOverLoadValue2;
        /// <summary>
        /// Index 17 value, whole numbers from 1 to 255, paired with cbComOpen in all three loops.
        /// </summary>
        private NumericUpDown nudMissNeutral;
        private CheckBox cbComOpen;
        private Label label19;
        /// <summary>
        /// Index 16 value, whole numbers from 1 to 900, sent through an int cast as plain digits.
        /// </summary>
        private NumericUpDown nudOpenCurrent;
        private CheckBox cbOpenCurrent;
        private Label label20;
        /// <summary>
        /// Index 14 box, hidden in the designer, with the same 1.000 to 82.8 range and
        /// ten-thousandths scaling as numOverLoadValue2.
        /// </summary>
        private NumericUpDown numOverLoadValue;
        private CheckBox ckOverLoadValue;
        private Button btnExportCfg;
        private Label label21;
        /// <summary>
        /// Index 18 value, whole numbers from 1 to 255.
        /// </summary>
        private NumericUpDown nudOverCurrentDelay;
        private CheckBox cbOverCurrentDelay;
        private Label label22;
        /// <summary>
        /// Index 19 value, whole numbers from 1 to 900.
        /// </summary>
        private NumericUpDown nudBypass;
        private CheckBox cbBtnBypass;
        private Label label25;
        private Label label24;
        private Label label23;
        private Label label26;
        private Label label12;
        /// <summary>
        /// Index 20 value, 0.000 to 1.000 with three decimals, starting at 1.000, which a write
        /// sends as "1000".
        /// </summary>
        private NumericUpDown nudPowerFactor;
        private CheckBox cbPF;

        /// <summary>
        /// main is kept as Form, but every use casts it to Main_ALTALIO, which the parameter type
        /// ensures. canread and canwrite gate only the read and write buttons; export stays
        /// enabled.
        /// </summary>
        public EventParameter(Main_ALTALIO m, bool canread, bool canwrite)
        {
            // Runs first because the two lines below set Enabled on buttons that it creates;
            // before it, the button fields are null.
            InitializeComponent();
            main = m;
            // A button disabled here raises no Click, so its handler never reaches the finally
            // block that sets Enabled back to true.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Attached to ckAll.CheckedChanged in InitializeComponent, so it runs on every change of
        /// ckAll, whether from a click or from code.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only visible checkboxes follow ckAll. Hidden ones keep their state, and a hidden box
            // left checked is still read, written and exported, because the loops test only
            // Checked. Visible is also false while the group itself is not shown, so toggling then
            // changes nothing.
            foreach (Control c in gbMeterPara.Controls)
            {
                // Only Checked is changed and the value boxes keep their contents, so checking all
                // and then reading overwrites every visible box whose read succeeds.
                if (c is CheckBox && c.Visible)
                    (c as CheckBox).Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Checkbox texts double as log labels, since the read and write loops log Text + "......"
        /// before each item.
        /// </summary>
        private void GetLocalLanguage()
        {
            // The panel's Text becomes the export header, because btnExportCfg_Click writes "#" +
            // Text as the first line; the header therefore follows the active language.
            Text = lang.GetLanguage("EventParameter");
            ckAll.Text = lang.GetLanguage("EventParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            // Most keys are DlmsCmd plus the same number that the loops use as that item's CmdID,
            // as with DlmsCmd501002 here and command 501002 at index 0.
            ckLowVoltageValue1.Text = lang.GetLanguage("DlmsCmd501002");
            ckLowVoltageTime.Text = lang.GetLanguage("DlmsCmd501003");
            ckOverVoltageValue1.Text = lang.GetLanguage("DlmsCmd501000");
            ckOverVoltageTime.Text = lang.GetLanguage("DlmsCmd501001");
            cbOverLoadOpen.Text = lang.GetLanguage("DlmsCmd500095");
            ckNXXDelay.Text = lang.GetLanguage("DlmsCmd501012");
            ckCurrentFXDelay.Text = lang.GetLanguage("DlmsCmd501013");
            ckCurrentBPHDelay.Text = lang.GetLanguage("DlmsCmd501014");
            ckVoltageBPHDelay.Text = lang.GetLanguage("DlmsCmd501015");
            cbOverCurrentValue.Text = lang.GetLanguage("DlmsCmd501023");
            ckGridQuityValue.Text = lang.GetLanguage("DlmsCmd501017");
            ckFJXTime.Text = lang.GetLanguage("DlmsCmd501018");
            ckLowVoltageValue2.Text = lang.GetLanguage("DlmsCmd501020");
            ckOverVoltageValue2.Text = lang.GetLanguage("DlmsCmd501021");
            ckCutPhaseValue.Text = lang.GetLanguage("DlmsCmd501022");
            ckOverLoadValue.Text = lang.GetLanguage("OverLoadThresholdLevel1");
            ckOverLoadValue2.Text = lang.GetLanguage("DlmsCmd511021");
            cbOpenCurrent.Text = lang.GetLanguage("DlmsCmd511011");
            cbComOpen.Text = lang.GetLanguage("DlmsCmd500096");
            cbOverCurrentDelay.Text = lang.GetLanguage("DlmsCmd501024");
            cbBtnBypass.Text = lang.GetLanguage("DlmsCmd501040");
            // cbOpenCurrent and cbComOpen are assigned twice. The later keys, DlmsCmd501026 and
            // DlmsCmd501041E, are what the user sees and what the log lines carry.
            cbOpenCurrent.Text = lang.GetLanguage("DlmsCmd501026");
            cbComOpen.Text = lang.GetLanguage("DlmsCmd501041E");
            cbPF.Text = lang.GetLanguage("DlmsCmd500128");
        }

        /// <summary>
        /// Handshakes once, then reads each checked item in index order into its value box. An item
        /// whose read fails is logged and its box is left unchanged.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Settings come from sys.cfg in the startup folder and are read again on every click,
            // so an edited file takes effect on the next read without a restart.
            IniFiles.IniFiles iniApp = new IniFiles.IniFiles();
            iniApp.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = iniApp.ReadStrValue("COM", "COM", "COM1");
            // Settings are read before the try. A non-numeric BaudRate, SleeppingTime,
            // WaittingTime or LoopNums in sys.cfg throws FormatException before any port is opened
            // and before the cursor changes.
            int nbaudRate = Convert.ToInt32(iniApp.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepningTime = Convert.ToInt32(iniApp.ReadStrValue("COM", "SleeppingTime", "200"));
            int watingTime = Convert.ToInt32(iniApp.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNumber = Convert.ToUInt32(iniApp.ReadStrValue("Config", "LoopNums", "1"));

            // stop is cleared per run, so a flag left set earlier does not end this run at its
            // first item.
            stop = false;

            // A new Protocol is built on each click and fully configured before ShakingHand, the
            // first call inside the try.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts "True" or "False" in any letter case; other text throws
            // FormatException here, outside the try, before the cursor or the button has changed.
            protocol.RS485 = Convert.ToBoolean(iniApp.ReadStrValue("COM", "RS485", "False"));
            string meterNo = iniApp.ReadStrValue("Config", "MeterNo", "");
            string priaddr = iniApp.ReadStrValue("Config", "PriAddr", "17");
            string addr = iniApp.ReadStrValue("Config", "MeterAddr", "");
            string pwd = iniApp.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, nbaudRate);
            // Addresses are left-padded to two characters, so "5" becomes "05" and an empty
            // MeterAddr becomes "00".
            protocol.SetPara(priaddr.PadLeft(2, '0'), addr.PadLeft(2, '0'), meterNo);
            protocol.Password = pwd;
            protocol.EK = null;
            // The SleeppingTime and WaittingTime numbers from sys.cfg are handed to the protocol
            // unchanged; this code applies no unit conversion to them.
            protocol.SleeppingTime = sleepningTime;
            protocol.WaittingTime = watingTime;

            // Starts empty and is passed by ref to ShakingHand, the only call in this handler that
            // writes it.
            string tmpstr = "";
            // This local format hides the field of the same name for the rest of the handler, so
            // every parse below uses this instance.
            FormatData format = new FormatData();

            try
            {
                // Both changes sit inside the try so that the finally block undoes them on every
                // exit. Disabling the read button also keeps a click processed during DoEvents
                // from starting a second read while this one runs.
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the dialog shows the localized text for the key left in
                // tmpstr. The return still passes through finally, so the port is reset and
                // closed.
                if (!protocol.ShakingHand(ref tmpstr))
                {
                    (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(tmpstr));
                    return;
                }
                (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");

                // cmd is reused for the SQL text, the OBIS text, the raw replies and the parsed
                // reply, in that order, so each step reads the value left by the one before it.
                string cmd = string.Empty;
                string meterCmd = string.Empty;
                // The index is the item's identity. Both switches here, the write loop and the
                // export loop all map the same index to the same checkbox, command ID and value
                // box. An item added or moved must change every one of them.
                for (int index = 0; index < 21; index++)
                {
                    // DoEvents lets the log repaint between items. It also lets queued UI events
                    // run while the port is open. stop is checked after it, and returning still
                    // runs the finally block.
                    Application.DoEvents();
                    if (this.stop)
                        return;
                    // Reset to 0 on each pass, so an ID from the previous item never carries into
                    // one whose case sets none.
                    int CmdID = 0;
                    switch (index)
                    {
                        case 0:
                            // continue inside this switch applies to the enclosing for loop, so an
                            // unchecked item skips the lookup, the meter reads and its log line.
                            if (!ckLowVoltageValue1.Checked) continue;
                            CmdID = 501002;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            break;
                        case 1:
                            if (!ckLowVoltageValue2.Checked) continue;
                            CmdID = 501020;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckLowVoltageValue2.Text + "......");
                            break;
                        case 2:
                            if (!ckLowVoltageTime.Checked) continue;
                            CmdID = 501003;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            break;
                        case 3:
                            if (!ckOverVoltageValue1.Checked) continue;
                            CmdID = 501000;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckOverVoltageValue1.Text + "......");
                            break;
                        case 4:
                            if (!ckOverVoltageValue2.Checked) continue;
                            CmdID = 501021;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckOverVoltageValue2.Text + "......");
                            break;
                        case 5:
                            if (!ckOverVoltageTime.Checked) continue;
                            CmdID = 501001;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            break;
                        case 6:
                            if (!cbOverLoadOpen.Checked) continue;
                            CmdID = 500095;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            break;
                        case 7:
                            if (!ckCutPhaseValue.Checked) continue;
                            CmdID = 501022;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            break;
                        case 8:
                            if (!ckNXXDelay.Checked) continue;
                            CmdID = 501012;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckNXXDelay.Text + "......");
                            break;
                        case 9:
                            if (!ckCurrentFXDelay.Checked) continue;
                            CmdID = 501013;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            break;
                        case 10:
                            if (!ckCurrentBPHDelay.Checked) continue;
                            CmdID = 501014;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckCurrentBPHDelay.Text + "......");
                            break;
                        case 11:
                            if (!ckVoltageBPHDelay.Checked) continue;
                            CmdID = 501015;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckVoltageBPHDelay.Text + "......");
                            break;
                        case 12:
                            if (!cbOverCurrentValue.Checked) continue;
                            CmdID = 501023;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            break;
                        case 13:
                            if (!ckFJXTime.Checked) continue;
                            CmdID = 501018;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckFJXTime.Text + "......");
                            break;
                        case 14:
                            if (!ckOverLoadValue.Checked) continue;
                            // Index 14 reads command 511010, and its box is later filled from a
                            // division by 10000 rather than straight from tmp.
                            CmdID = 511010;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            break;
                        case 15:
                            if (!ckOverLoadValue2.Checked) continue;
                            CmdID = 511021;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckOverLoadValue2.Text + "......");
                            break;
                        case 16:
                            if (!cbOpenCurrent.Checked) continue;
                            CmdID = 501026;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, cbOpenCurrent.Text + "......");
                            break;
                        case 17:
                            if (!cbComOpen.Checked) continue;
                            CmdID = 500096;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            break;
                        case 18:
                            if (!cbOverCurrentDelay.Checked) continue;
                            CmdID = 501024;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            break;
                        case 19:
                            if (!cbBtnBypass.Checked) continue;
                            CmdID = 501040;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, cbBtnBypass.Text + "......");
                            break;
                        case 20:
                            if (!cbPF.Checked) continue;
                            CmdID = 500128;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, cbPF.Text + "......");
                            break;
                    }

                    // Every case above either sets a nonzero ID or continues, so this only catches
                    // an index with no case.
                    if (CmdID == 0)
                        continue;

                    // CmdID is an int, so the formatted query holds only digits.
                    cmd = "Select * From Command_DLMS Where CmdID={0}";
                    cmd = string.Format(cmd, CmdID);
                    // One query per selected item; with all 21 items checked, that is 21 queries
                    // per run.
                    DataTable dt = database.GetTable(cmd);
                    // A CmdID missing from Command_DLMS skips the item without a result. The log
                    // line already holds its label and "......" with nothing after it.
                    if (dt.Rows.Count == 0)
                        continue;

                    string dataUnit = "";
                    int scaler = 0;
                    cmd = dt.Rows[0]["Obis"].ToString();
                    // id is the row's own CmdID, equal to the one queried, and it is passed on to
                    // GetDetailDataWithScalerAndUnit below.
                    int id = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    cmd = format.OBISToString(cmd);

                    // An item's meter address is ClassID + OBIS text + Attribute, all taken from
                    // the table row. For example, a register value is "0003" + OBIS + "0200".
                    meterCmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    // These table values stay in effect for rows outside the register case below.
                    // Convert.ToInt16 throws on a non-numeric scaler cell, and the exception
                    // leaves the loop through the finally block.
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    dataUnit = dt.Rows[0]["DataUnits"].ToString();

                    // Classes 0003 and 0004 are the DLMS Register and Extended Register. Their
                    // attribute 2 holds the raw value and attribute 3 holds the scaler and unit.
                    // For those rows the scaler and unit are read from the meter first and replace
                    // the ones from the table. If that first read fails, the whole item is
                    // skipped, value read included.
                    if ((dt.Rows[0]["ClassID"].ToString() == "0003" || dt.Rows[0]["ClassID"].ToString() == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string str = dt.Rows[0]["ClassID"].ToString() + cmd + "0300";
                        // The same protocol object serves both reads: MeterCmd points at attribute
                        // 3 here and is set back to meterCmd before the value read.
                        protocol.MeterCmd = str;
                        cmd = protocol.Read();
                        // Both null and "" count as no reply, and Failure is logged with the
                        // protocol's error text.
                        if (cmd == "" || cmd == null)
                        {
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        // GetDetailData_DLMS turns the raw attribute 3 reply into the
                        // "scaler,unit" text that is split below.
                        cmd = format.GetDetailData_DLMS(cmd);
                        string[] tmpArr = cmd.Split(',');
                        // The parsed reply holds the scaler before the comma and the unit code
                        // after it. Convert.ToInt16 keeps a negative scaler such as -2.
                        scaler = Convert.ToInt16(tmpArr[0]);
                        dataUnit = format.GetDlmsUnit(Convert.ToByte(tmpArr[1]));
                    }

                    protocol.MeterCmd = meterCmd;
                    cmd = protocol.Read();
                    if (cmd == "" || cmd == null)
                    {
                        (main as Main_ALTALIO).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }

                    (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // tmp is converted once for every index before the switch. A reply that does
                    // not convert to decimal therefore throws here, even for cases 14, 15 and 20,
                    // which parse cmd themselves.
                    var tmp = Convert.ToDecimal(format.GetDetailDataWithScalerAndUnit(id, cmd, scaler, ""));
                    // Maps the same index to its value box. Every branch passes through
                    // ClampToRange, so no read assigns a value outside a box's range.
                    switch (index)
                    {
                        case 0:
                            // A reading below Minimum shows as Minimum, so 0 on a box with
                            // Minimum 1 shows 1, and a reading above Maximum shows as Maximum, as
                            // the NumericUpDown.Value setter throws outside Minimum..Maximum.
                            numLowVoltageValue1.Value = ClampToRange(numLowVoltageValue1, tmp);
                            break;
                        case 1:
                            numLowVoltageValue2.Value = ClampToRange(numLowVoltageValue2, tmp);
                            break;
                        case 2:
                            numLowVoltageTime.Value = ClampToRange(numLowVoltageTime, tmp);
                            break;
                        case 3:
                            numOverVoltageValue1.Value = ClampToRange(numOverVoltageValue1, tmp);
                            break;
                        case 4:
                            numOverVoltageValue2.Value = ClampToRange(numOverVoltageValue2, tmp);
                            break;
                        case 5:
                            numOverVoltageTime.Value = ClampToRange(numOverVoltageTime, tmp);
                            break;
                        case 6:
                            numCutPhaseDelay.Value = ClampToRange(numCutPhaseDelay, tmp);
                            break;
                        case 7:
                            numCutPhaseValue.Value = ClampToRange(numCutPhaseValue, tmp);
                            break;
                        case 8:
                            numNXXDelay.Value = ClampToRange(numNXXDelay, tmp);
                            break;
                        case 9:
                            numCurrentFXDelay.Value = ClampToRange(numCurrentFXDelay, tmp);
                            break;
                        case 10:
                            numCurrentBPHDelay.Value = ClampToRange(numCurrentBPHDelay, tmp);
                            break;
                        case 11:
                            numVoltageBPHDelay.Value = ClampToRange(numVoltageBPHDelay, tmp);
                            break;
                        case 12:
                            numOverCurrentValue.Value = ClampToRange(numOverCurrentValue, tmp);
                            break;
                        case 13:
                            numFJXTime.Value = ClampToRange(numFJXTime, tmp);
                            break;
                        case 14:
                            cmd = format.GetDetailDataWithScalerAndUnit(id, cmd, scaler, "");
                            // The meter's integer is in ten-thousandths, so 15000 reads back as
                            // 1.5. A reply of "0" is shown as 1.000, which is also the box's
                            // Minimum, so zero never reaches the Value setter.
                            numOverLoadValue.Value = ClampToRange(numOverLoadValue, (Convert.ToDecimal((cmd == "0" ? "10000" : cmd))) / (decimal)10000.0);
                            break;
                        case 15:
                            cmd = format.GetDetailDataWithScalerAndUnit(id, cmd, scaler, "");
                            // Same conversion as index 14, for the second threshold: a reply of
                            // "25000" shows as 2.500.
                            numOverLoadValue2.Value = ClampToRange(numOverLoadValue2, (Convert.ToDecimal((cmd == "0" ? "10000" : cmd))) / (decimal)10000.0);
                            break;
                        case 16:
                            // Indices 16 to 19 take tmp as it is, with no further scaling.
                            nudOpenCurrent.Value = ClampToRange(nudOpenCurrent, tmp);
                            break;
                        case 17:
                            nudMissNeutral.Value = ClampToRange(nudMissNeutral, tmp);
                            break;
                        case 18:
                            nudOverCurrentDelay.Value = ClampToRange(nudOverCurrentDelay, tmp);
                            break;
                        case 19:
                            nudBypass.Value = ClampToRange(nudBypass, tmp);
                            break;
                        case 20:
                            // The first two characters of the raw reply are dropped and the rest
                            // is parsed as hex thousandths. A remainder of "03B6" is 950, shown as
                            // 0.950. The box allows 0.000 to 1.000, so a remainder above "03E8"
                            // shows as 1.000.
                            nudPowerFactor.Value = ClampToRange(nudPowerFactor, Convert.ToInt32(cmd.Substring(2), 16) / (decimal)1000.0);
                            break;
                    }
                }//end for
            }//end try
            finally
            {
                // This runs on every exit: success, failed handshake, stop or exception. The meter
                // session is reset and the port closed before the cursor is restored.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }


        /// <summary>
        /// Handshakes once, then writes each checked item in index order. Each success or failure
        /// is logged and the loop goes on, so a failed item does not undo earlier ones.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Settings are read and the protocol is configured exactly as in the read handler, so
            // a change to either setup belongs in both.
            IniFiles.IniFiles iniApp = new IniFiles.IniFiles();
            iniApp.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = iniApp.ReadStrValue("COM", "COM", "COM1");
            int nbaudRate = Convert.ToInt32(iniApp.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepningTime = Convert.ToInt32(iniApp.ReadStrValue("COM", "SleeppingTime", "200"));
            int watingTime = Convert.ToInt32(iniApp.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNumber = Convert.ToUInt32(iniApp.ReadStrValue("Config", "LoopNums", "1"));

            // Cleared for the same reason as in the read handler.
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniApp.ReadStrValue("COM", "RS485", "False"));
            string meterNo = iniApp.ReadStrValue("Config", "MeterNo", "");
            string priaddr = iniApp.ReadStrValue("Config", "PriAddr", "17");
            string addr = iniApp.ReadStrValue("Config", "MeterAddr", "");
            string pwd = iniApp.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, nbaudRate);
            protocol.SetPara(priaddr.PadLeft(2, '0'), addr.PadLeft(2, '0'), meterNo);
            protocol.Password = pwd;
            protocol.EK = null;
            protocol.SleeppingTime = sleepningTime;
            protocol.WaittingTime = watingTime;

            string tmpstr = "";
            FormatData format = new FormatData();

            #region writing...
            try
            {
                // As in the read handler, the cursor and this button change inside the try and are
                // restored in finally; the read button keeps its state during a write.
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake writes nothing, not even the operator record, and returns
                // through finally.
                if (!protocol.ShakingHand(ref tmpstr))
                {
                    (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(tmpstr));
                    return;
                }
                (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");

                // cmd holds the SQL text and then the OBIS text, meterCmd the full address, and
                // data the unpacked text for the current item.
                string cmd = string.Empty;
                string meterCmd = string.Empty;
                string data = string.Empty;
                // Same 21 indices in the same order as the read loop, so items are written in the
                // order they are read.
                for (int index = 0; index < 21; index++)
                {
                    Application.DoEvents();
                    if (this.stop)
                        return;
                    int CmdID = 0;
                    switch (index)
                    {
                        case 0:
                            if (!ckLowVoltageValue1.Checked) continue;
                            CmdID = 501002;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            // Thresholds with two decimals go out as hundredths, so 230.50 becomes
                            // "23050". The cast truncates anything past the hundredths.
                            data = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1:
                            if (!ckLowVoltageValue2.Checked) continue;
                            CmdID = 501020;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckLowVoltageValue2.Text + "......");
                            data = ((int)(numLowVoltageValue2.Value * 100)).ToString();
                            break;
                        case 2:
                            if (!ckLowVoltageTime.Checked) continue;
                            CmdID = 501003;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            // Time boxes are sent with no scaling: Value.ToString gives "30" for
                            // 30.
                            data = numLowVoltageTime.Value.ToString();
                            break;
                        case 3:
                            if (!ckOverVoltageValue1.Checked) continue;
                            CmdID = 501000;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckOverVoltageValue1.Text + "......");
                            data = data = ((int)(numOverVoltageValue1.Value * 100)).ToString();
                            break;
                        case 4:
                            if (!ckOverVoltageValue2.Checked) continue;
                            CmdID = 501021;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckOverVoltageValue2.Text + "......");
                            data = ((int)(numOverVoltageValue2.Value * 100)).ToString();
                            break;
                        case 5:
                            if (!ckOverVoltageTime.Checked) continue;
                            CmdID = 501001;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            data = numOverVoltageTime.Value.ToString();
                            break;
                        case 6:
                            if (!cbOverLoadOpen.Checked) continue;
                            CmdID = 500095;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            // Index 6 pairs the checkbox cbOverLoadOpen (command 500095) with the
                            // box numCutPhaseDelay. The read loop fills the same box for index 6,
                            // so the switches must stay in step.
                            data = numCutPhaseDelay.Value.ToString();
                            break;
                        case 7:
                            if (!ckCutPhaseValue.Checked) continue;
                            CmdID = 501022;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            data = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;
                        case 8:
                            if (!ckNXXDelay.Checked) continue;
                            CmdID = 501012;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckNXXDelay.Text + "......");
                            data = numNXXDelay.Value.ToString();
                            break;
                        case 9:
                            if (!ckCurrentFXDelay.Checked) continue;
                            CmdID = 501013;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            data = numCurrentFXDelay.Value.ToString();
                            break;
                        case 10:
                            if (!ckCurrentBPHDelay.Checked) continue;
                            CmdID = 501014;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckCurrentBPHDelay.Text + "......");
                            data = numCurrentBPHDelay.Value.ToString();
                            break;
                        case 11:
                            if (!ckVoltageBPHDelay.Checked) continue;
                            CmdID = 501015;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckVoltageBPHDelay.Text + "......");
                            data = numVoltageBPHDelay.Value.ToString();
                            break;
                        case 12:
                            if (!cbOverCurrentValue.Checked) continue;
                            CmdID = 501023;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            // The current threshold goes out in hundredths, like the voltages, so
                            // 5.00 becomes "500".
                            data = ((int)(numOverCurrentValue.Value * 100)).ToString();
                            break;
                        case 13:
                            if (!ckFJXTime.Checked) continue;
                            CmdID = 501018;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckFJXTime.Text + "......");
                            data = numFJXTime.Value.ToString();
                            break;
                        case 14:
                            if (!ckOverLoadValue.Checked) continue;
                            CmdID = 511010;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            // Overload thresholds go out in ten-thousandths, so 1.234 becomes
                            // "12340". This is the inverse of the division on read.
                            data = ((int)(numOverLoadValue.Value * 10000)).ToString();
                            break;
                        case 15:
                            if (!ckOverLoadValue2.Checked) continue;
                            CmdID = 511021;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckOverLoadValue2.Text + "......");
                            data = ((int)(numOverLoadValue2.Value * 10000)).ToString();
                            break;
                        case 16:
                            if (!cbOpenCurrent.Checked) continue;
                            CmdID = 501026;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, cbOpenCurrent.Text + "......");
                            // The int cast drops any fraction; these boxes hold whole numbers.
                            data = ((int)nudOpenCurrent.Value).ToString();
                            break;
                        case 17:
                            if (!cbComOpen.Checked) continue;
                            CmdID = 500096;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            // Index 17 pairs cbComOpen (command 500096) with nudMissNeutral, as in
                            // the read loop.
                            data = ((int)nudMissNeutral.Value).ToString();
                            break;
                        case 18:
                            if (!cbOverCurrentDelay.Checked) continue;
                            CmdID = 501024;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            data = ((int)nudOverCurrentDelay.Value).ToString();
                            break;
                        case 19:
                            if (!cbBtnBypass.Checked) continue;
                            CmdID = 501040;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, cbBtnBypass.Text + "......");
                            data = (nudBypass.Value).ToString();
                            break;
                        case 20:
                            if (!cbPF.Checked) continue;
                            CmdID = 500128;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, cbPF.Text + "......");
                            // Power factor goes out as thousandths in decimal text, so 0.950
                            // becomes "950". On read the same quantity is parsed from hex.
                            data = ((int)(nudPowerFactor.Value*1000)).ToString();
                            break;
                    }

                    // There is no CmdID == 0 test here; every case either sets an ID or continues,
                    // so the query always names one of the 21 IDs.
                    cmd = "Select * From Command_DLMS Where CmdID={0}";
                    cmd = string.Format(cmd, CmdID);
                    DataTable dt = database.GetTable(cmd);
                    // A missing row skips the item with no result, after its label and "......"
                    // are already in the log.
                    if (dt.Rows.Count == 0)
                        continue;

                    // DataType chooses the encoding that PackDlmsFormatData uses; a non-numeric
                    // cell throws out of the loop into finally.
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmd = dt.Rows[0]["Obis"].ToString();
                    cmd = format.OBISToString(cmd);
                    meterCmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN from the table row is copied into WriteOrAction for each item. It
                    // is set to 1 again for the operator record below.
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = meterCmd;

                    // No scaler is applied on write, so data must already be in meter units.
                    // PackDlmsFormatData packs it with the DataType of the table row.
                    protocol.WriteData = this.format.PackDlmsFormatData(data, dataType);
                    // Write returns false on failure; the loop logs the protocol's error text and
                    // moves on to the next index without retrying.
                    bool res = protocol.Write();
                    if (!res)
                    {
                        (main as Main_ALTALIO).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }//end for

                // After the items, the operator name from sys.cfg is written as ASCII hex with
                // data type 9 to the Data object 0.0.96.1.3.255, attribute 2. This runs even when
                // every item failed, because failures only continue the loop. A stop returns
                // before it.
                string operatorName = iniApp.ReadStrValue("Config", "Operator", "");

                // Forced to 1 because the loop left WriteOrAction at the last item's Write_YN.
                protocol.WriteOrAction = 1;
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                // The name is hex-encoded by AscToStrHex and packed with DataType 9, using the
                // same packer as the items.
                protocol.WriteData = this.format.PackDlmsFormatData(this.format.AscToStrHex(operatorName), 9);
                bool success = protocol.Write();
            }
            finally
            {
                // Same cleanup order as the read handler: the meter session is reset, then the
                // port is closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                // Only this handler's own button is re-enabled here.
                btnWriteMeter.Enabled = true;
            }
            #endregion
        }

        /// <summary>
        /// The designer texts are replaced here by the localized ones when the panel loads.
        /// </summary>
        private void EventParameter_Load(object sender, EventArgs e)
        {
            // Load runs once before the control is first shown, so from then on the export header
            // and every log label use the localized texts.
            GetLocalLanguage();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            MessageBox.Show(numFJXTime.Value.ToString());
        }

        /// <summary>
        /// Builds the config file from the current boxes without touching the meter. A "#" header
        /// line holds the panel's title, then each selected item adds one line "#*" + meter address
        /// + "*" + packed data. Its index mapping and scaling must match the write loop, so the
        /// file carries the same packed data a write would send.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Packing here uses this local FormatData, while the write handler packs with the
            // field.
            FormatData format = new FormatData();
            try
            {
                // Only the cursor changes; no port or handshake is involved, so an export needs no
                // meter attached.
                this.Cursor = Cursors.WaitCursor;

                // Holds the output lines as strings in the order they will be saved.
                ArrayList lines = new ArrayList();
                string cmd = string.Empty;
                string meterCmd = string.Empty;
                string data = string.Empty;
                lines.Add("#" + this.Text);
                // No log lines are written in this loop; the saved file is its only output.
                for (int index = 0; index < 21; index++)
                {
                    Application.DoEvents();
                    // A return here skips CfgFile.Save, so an export cut short saves no partial
                    // file.
                    if (this.stop)
                        return;
                    int CmdID = 0;
                    switch (index)
                    {
                        case 0:
                            if (!ckLowVoltageValue1.Checked) continue;
                            CmdID = 501002;
                            data = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1:
                            if (!ckLowVoltageValue2.Checked) continue;
                            CmdID = 501020;
                            data = ((int)(numLowVoltageValue2.Value * 100)).ToString();
                            break;
                        case 2:
                            if (!ckLowVoltageTime.Checked) continue;
                            CmdID = 501003;
                            // Time values are packed unscaled, as in the write loop.
                            data = numLowVoltageTime.Value.ToString();
                            break;
                        case 3:
                            if (!ckOverVoltageValue1.Checked) continue;
                            CmdID = 501000;
                            data = data = ((int)(numOverVoltageValue1.Value * 100)).ToString();
                            break;
                        case 4:
                            if (!ckOverVoltageValue2.Checked) continue;
                            CmdID = 501021;
                            data = ((int)(numOverVoltageValue2.Value * 100)).ToString();
                            break;
                        case 5:
                            if (!ckOverVoltageTime.Checked) continue;
                            CmdID = 501001;
                            data = numOverVoltageTime.Value.ToString();
                            break;
                        case 6:
                            if (!cbOverLoadOpen.Checked) continue;
                            CmdID = 500095;
                            data = numCutPhaseDelay.Value.ToString();
                            break;
                        case 7:
                            if (!ckCutPhaseValue.Checked) continue;
                            CmdID = 501022;
                            data = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;
                        case 8:
                            if (!ckNXXDelay.Checked) continue;
                            CmdID = 501012;
                            data = numNXXDelay.Value.ToString();
                            break;
                        case 9:
                            if (!ckCurrentFXDelay.Checked) continue;
                            CmdID = 501013;
                            data = numCurrentFXDelay.Value.ToString();
                            break;
                        case 10:
                            if (!ckCurrentBPHDelay.Checked) continue;
                            CmdID = 501014;
                            data = numCurrentBPHDelay.Value.ToString();
                            break;
                        case 11:
                            if (!ckVoltageBPHDelay.Checked) continue;
                            CmdID = 501015;
                            data = numVoltageBPHDelay.Value.ToString();
                            break;
                        case 12:
                            if (!cbOverCurrentValue.Checked) continue;
                            CmdID = 501023;
                            data = ((int)(numOverCurrentValue.Value * 100)).ToString();
                            break;
                        case 13:
                            if (!ckFJXTime.Checked) continue;
                            CmdID = 501018;
                            data = numFJXTime.Value.ToString();
                            break;
                        case 14:
                            if (!ckOverLoadValue.Checked) continue;
                            CmdID = 511010;
                            // Ten-thousandths again: 2.5 becomes "25000" before packing.
                            data = ((int)(numOverLoadValue.Value * 10000)).ToString();
                            break;
                        case 15:
                            if (!ckOverLoadValue2.Checked) continue;
                            CmdID = 511021;
                            data = ((int)(numOverLoadValue2.Value * 10000)).ToString();
                            break;
                        case 16:
                            if (!cbOpenCurrent.Checked) continue;
                            CmdID = 501026;
                            data = ((int)nudOpenCurrent.Value).ToString();
                            break;
                        case 17:
                            if (!cbComOpen.Checked) continue;
                            CmdID = 500096;
                            data = ((int)nudMissNeutral.Value).ToString();
                            break;
                        case 18:
                            if (!cbOverCurrentDelay.Checked) continue;
                            CmdID = 501024;
                            data = ((int)nudOverCurrentDelay.Value).ToString();
                            break;
                        case 19:
                            if (!cbBtnBypass.Checked) continue;
                            CmdID = 501040;
                            data = (nudBypass.Value).ToString();
                            break;
                        case 20:
                            if (!cbPF.Checked) continue;
                            CmdID = 500128;
                            // Thousandths, so 0.950 becomes "950" before packing.
                            data = ((int)(nudPowerFactor.Value*1000)).ToString();
                            break;
                    }

                    cmd = "Select * From Command_DLMS Where CmdID={0}";
                    cmd = string.Format(cmd, CmdID);
                    DataTable dt = database.GetTable(cmd);
                    // An item with no table row leaves no line in the file.
                    if (dt.Rows.Count == 0)
                        continue;

                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmd = dt.Rows[0]["Obis"].ToString();
                    cmd = format.OBISToString(cmd);
                    meterCmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();

                    // data is replaced by its packed form here. Each case assigns data again, so
                    // the next item starts from its own box value.
                    data = format.PackDlmsFormatData(data, dataType);
                    // The line starts with "#*" and uses "*" between address and data, which sets
                    // item lines apart from the "#" header.
                    lines.Add("#*" + meterCmd + "*" + data);
                }//end for

                // Save receives the whole list at once, after every item is packed; a lookup or
                // packing exception earlier means nothing is saved.
                CfgFile cfgfile = new CfgFile();
                cfgfile.Save(lines);
            }
            finally
            {
                // Runs even when Save or a lookup throws, so the wait cursor does not stay on.
                this.Cursor = Cursors.Default;
            }
        }

        #region 自动生成的代码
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
            // components only holds non-visual parts registered by the designer; child controls
            // are released through base.Dispose instead.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Called on both paths with the same flag, so the base control disposes its child
            // controls and releases its own resources.
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.numLowVoltageTime = new System.Windows.Forms.NumericUpDown();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.nudBypass = new System.Windows.Forms.NumericUpDown();
            this.cbBtnBypass = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.numOverLoadValue2 = new System.Windows.Forms.NumericUpDown();
            this.ckOverLoadValue2 = new System.Windows.Forms.CheckBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.nudOverCurrentDelay = new System.Windows.Forms.NumericUpDown();
            this.nudMissNeutral = new System.Windows.Forms.NumericUpDown();
            this.cbOverCurrentDelay = new System.Windows.Forms.CheckBox();
            this.cbComOpen = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.nudOpenCurrent = new System.Windows.Forms.NumericUpDown();
            this.cbOpenCurrent = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.numOverLoadValue = new System.Windows.Forms.NumericUpDown();
            this.ckOverLoadValue = new System.Windows.Forms.CheckBox();
            this.numCutPhaseValue = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.ckCutPhaseValue = new System.Windows.Forms.CheckBox();
            this.numOverVoltageValue2 = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.ckOverVoltageValue2 = new System.Windows.Forms.CheckBox();
            this.numLowVoltageValue2 = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.ckLowVoltageValue2 = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.numFJXTime = new System.Windows.Forms.NumericUpDown();
            this.numGridQuityValue = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numOverCurrentValue = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.numVoltageBPHDelay = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.numCurrentBPHDelay = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numCurrentFXDelay = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numNXXDelay = new System.Windows.Forms.NumericUpDown();
            this.numCutPhaseDelay = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.numOverVoltageTime = new System.Windows.Forms.NumericUpDown();
            this.numOverVoltageValue1 = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.numLowVoltageValue1 = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.ckFJXTime = new System.Windows.Forms.CheckBox();
            this.ckGridQuityValue = new System.Windows.Forms.CheckBox();
            this.cbOverCurrentValue = new System.Windows.Forms.CheckBox();
            this.ckVoltageBPHDelay = new System.Windows.Forms.CheckBox();
            this.ckCurrentBPHDelay = new System.Windows.Forms.CheckBox();
            this.ckCurrentFXDelay = new System.Windows.Forms.CheckBox();
            this.ckNXXDelay = new System.Windows.Forms.CheckBox();
            this.cbOverLoadOpen = new System.Windows.Forms.CheckBox();
            this.ckOverVoltageTime = new System.Windows.Forms.CheckBox();
            this.ckOverVoltageValue1 = new System.Windows.Forms.CheckBox();
            this.ckLowVoltageTime = new System.Windows.Forms.CheckBox();
            this.ckLowVoltageValue1 = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.nudPowerFactor = new System.Windows.Forms.NumericUpDown();
            this.cbPF = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageTime)).BeginInit();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBypass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOverCurrentDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMissNeutral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOpenCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageValue2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageValue2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFJXTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridQuityValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverCurrentValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVoltageBPHDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentBPHDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentFXDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNXXDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageValue1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageValue1)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPowerFactor)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(565, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 17);
            this.label1.TabIndex = 77;
            this.label1.Text = "s";
            // 
            // numLowVoltageTime
            // 
            this.numLowVoltageTime.Location = new System.Drawing.Point(400, 78);
            this.numLowVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLowVoltageTime.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numLowVoltageTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLowVoltageTime.Name = "numLowVoltageTime";
            this.numLowVoltageTime.Size = new System.Drawing.Size(159, 23);
            this.numLowVoltageTime.TabIndex = 69;
            this.numLowVoltageTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1165, 956);
            this.panel1.TabIndex = 2;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.nudPowerFactor);
            this.gbMeterPara.Controls.Add(this.cbPF);
            this.gbMeterPara.Controls.Add(this.label25);
            this.gbMeterPara.Controls.Add(this.label24);
            this.gbMeterPara.Controls.Add(this.label23);
            this.gbMeterPara.Controls.Add(this.label22);
            this.gbMeterPara.Controls.Add(this.nudBypass);
            this.gbMeterPara.Controls.Add(this.cbBtnBypass);
            this.gbMeterPara.Controls.Add(this.label17);
            this.gbMeterPara.Controls.Add(this.numOverLoadValue2);
            this.gbMeterPara.Controls.Add(this.ckOverLoadValue2);
            this.gbMeterPara.Controls.Add(this.label26);
            this.gbMeterPara.Controls.Add(this.label12);
            this.gbMeterPara.Controls.Add(this.label21);
            this.gbMeterPara.Controls.Add(this.nudOverCurrentDelay);
            this.gbMeterPara.Controls.Add(this.nudMissNeutral);
            this.gbMeterPara.Controls.Add(this.cbOverCurrentDelay);
            this.gbMeterPara.Controls.Add(this.cbComOpen);
            this.gbMeterPara.Controls.Add(this.label19);
            this.gbMeterPara.Controls.Add(this.nudOpenCurrent);
            this.gbMeterPara.Controls.Add(this.cbOpenCurrent);
            this.gbMeterPara.Controls.Add(this.label20);
            this.gbMeterPara.Controls.Add(this.numOverLoadValue);
            this.gbMeterPara.Controls.Add(this.ckOverLoadValue);
            this.gbMeterPara.Controls.Add(this.numCutPhaseValue);
            this.gbMeterPara.Controls.Add(this.label16);
            this.gbMeterPara.Controls.Add(this.ckCutPhaseValue);
            this.gbMeterPara.Controls.Add(this.numOverVoltageValue2);
            this.gbMeterPara.Controls.Add(this.label15);
            this.gbMeterPara.Controls.Add(this.ckOverVoltageValue2);
            this.gbMeterPara.Controls.Add(this.numLowVoltageValue2);
            this.gbMeterPara.Controls.Add(this.label14);
            this.gbMeterPara.Controls.Add(this.ckLowVoltageValue2);
            this.gbMeterPara.Controls.Add(this.label13);
            this.gbMeterPara.Controls.Add(this.numFJXTime);
            this.gbMeterPara.Controls.Add(this.numGridQuityValue);
            this.gbMeterPara.Controls.Add(this.label11);
            this.gbMeterPara.Controls.Add(this.numOverCurrentValue);
            this.gbMeterPara.Controls.Add(this.label10);
            this.gbMeterPara.Controls.Add(this.label9);
            this.gbMeterPara.Controls.Add(this.numVoltageBPHDelay);
            this.gbMeterPara.Controls.Add(this.label8);
            this.gbMeterPara.Controls.Add(this.numCurrentBPHDelay);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.numCurrentFXDelay);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.numNXXDelay);
            this.gbMeterPara.Controls.Add(this.numCutPhaseDelay);
            this.gbMeterPara.Controls.Add(this.label6);
            this.gbMeterPara.Controls.Add(this.numOverVoltageTime);
            this.gbMeterPara.Controls.Add(this.numOverVoltageValue1);
            this.gbMeterPara.Controls.Add(this.label5);
            this.gbMeterPara.Controls.Add(this.numLowVoltageValue1);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.ckFJXTime);
            this.gbMeterPara.Controls.Add(this.ckGridQuityValue);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numLowVoltageTime);
            this.gbMeterPara.Controls.Add(this.cbOverCurrentValue);
            this.gbMeterPara.Controls.Add(this.ckVoltageBPHDelay);
            this.gbMeterPara.Controls.Add(this.ckCurrentBPHDelay);
            this.gbMeterPara.Controls.Add(this.ckCurrentFXDelay);
            this.gbMeterPara.Controls.Add(this.ckNXXDelay);
            this.gbMeterPara.Controls.Add(this.cbOverLoadOpen);
            this.gbMeterPara.Controls.Add(this.ckOverVoltageTime);
            this.gbMeterPara.Controls.Add(this.ckOverVoltageValue1);
            this.gbMeterPara.Controls.Add(this.ckLowVoltageTime);
            this.gbMeterPara.Controls.Add(this.ckLowVoltageValue1);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(1165, 901);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.ForeColor = System.Drawing.Color.Black;
            this.label25.Location = new System.Drawing.Point(82, 322);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(503, 17);
            this.label25.TabIndex = 172;
            this.label25.Text = "___________________________________________________________________________________________________";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Location = new System.Drawing.Point(80, 194);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(503, 17);
            this.label24.TabIndex = 172;
            this.label24.Text = "___________________________________________________________________________________________________";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.ForeColor = System.Drawing.Color.Black;
            this.label23.Location = new System.Drawing.Point(80, 104);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(503, 17);
            this.label23.TabIndex = 172;
            this.label23.Text = "___________________________________________________________________________________________________";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(565, 227);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(14, 17);
            this.label22.TabIndex = 171;
            this.label22.Text = "s";
            // 
            // nudBypass
            // 
            this.nudBypass.Location = new System.Drawing.Point(400, 225);
            this.nudBypass.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudBypass.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.nudBypass.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudBypass.Name = "nudBypass";
            this.nudBypass.Size = new System.Drawing.Size(159, 23);
            this.nudBypass.TabIndex = 170;
            this.nudBypass.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbBtnBypass
            // 
            this.cbBtnBypass.AutoSize = true;
            this.cbBtnBypass.Location = new System.Drawing.Point(85, 226);
            this.cbBtnBypass.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbBtnBypass.Name = "cbBtnBypass";
            this.cbBtnBypass.Size = new System.Drawing.Size(75, 21);
            this.cbBtnBypass.TabIndex = 169;
            this.cbBtnBypass.Text = "旁路时间";
            this.cbBtnBypass.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(1094, 641);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(27, 17);
            this.label17.TabIndex = 168;
            this.label17.Text = "kW";
            this.label17.Visible = false;
            // 
            // numOverLoadValue2
            // 
            this.numOverLoadValue2.DecimalPlaces = 3;
            this.numOverLoadValue2.Location = new System.Drawing.Point(929, 635);
            this.numOverLoadValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverLoadValue2.Maximum = new decimal(new int[] {
            828,
            0,
            0,
            65536});
            this.numOverLoadValue2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverLoadValue2.Name = "numOverLoadValue2";
            this.numOverLoadValue2.Size = new System.Drawing.Size(159, 23);
            this.numOverLoadValue2.TabIndex = 167;
            this.numOverLoadValue2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverLoadValue2.Visible = false;
            // 
            // ckOverLoadValue2
            // 
            this.ckOverLoadValue2.AutoSize = true;
            this.ckOverLoadValue2.Location = new System.Drawing.Point(636, 638);
            this.ckOverLoadValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverLoadValue2.Name = "ckOverLoadValue2";
            this.ckOverLoadValue2.Size = new System.Drawing.Size(106, 21);
            this.ckOverLoadValue2.TabIndex = 166;
            this.ckOverLoadValue2.Text = "过载判断阀值2";
            this.ckOverLoadValue2.UseVisualStyleBackColor = true;
            this.ckOverLoadValue2.Visible = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(565, 454);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(31, 17);
            this.label26.TabIndex = 165;
            this.label26.Text = "Sec.";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(565, 423);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(31, 17);
            this.label12.TabIndex = 165;
            this.label12.Text = "Sec.";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(565, 395);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(31, 17);
            this.label21.TabIndex = 165;
            this.label21.Text = "Sec.";
            // 
            // nudOverCurrentDelay
            // 
            this.nudOverCurrentDelay.Location = new System.Drawing.Point(400, 389);
            this.nudOverCurrentDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudOverCurrentDelay.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudOverCurrentDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudOverCurrentDelay.Name = "nudOverCurrentDelay";
            this.nudOverCurrentDelay.Size = new System.Drawing.Size(159, 23);
            this.nudOverCurrentDelay.TabIndex = 164;
            this.nudOverCurrentDelay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nudMissNeutral
            // 
            this.nudMissNeutral.Location = new System.Drawing.Point(400, 452);
            this.nudMissNeutral.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudMissNeutral.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudMissNeutral.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudMissNeutral.Name = "nudMissNeutral";
            this.nudMissNeutral.Size = new System.Drawing.Size(159, 23);
            this.nudMissNeutral.TabIndex = 164;
            this.nudMissNeutral.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbOverCurrentDelay
            // 
            this.cbOverCurrentDelay.AutoSize = true;
            this.cbOverCurrentDelay.Location = new System.Drawing.Point(85, 390);
            this.cbOverCurrentDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOverCurrentDelay.Name = "cbOverCurrentDelay";
            this.cbOverCurrentDelay.Size = new System.Drawing.Size(123, 21);
            this.cbOverCurrentDelay.TabIndex = 163;
            this.cbOverCurrentDelay.Text = "电流超限判断时间";
            this.cbOverCurrentDelay.UseVisualStyleBackColor = true;
            // 
            // cbComOpen
            // 
            this.cbComOpen.AutoSize = true;
            this.cbComOpen.Location = new System.Drawing.Point(85, 453);
            this.cbComOpen.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbComOpen.Name = "cbComOpen";
            this.cbComOpen.Size = new System.Drawing.Size(87, 21);
            this.cbComOpen.TabIndex = 163;
            this.cbComOpen.Text = "缺零线判断";
            this.cbComOpen.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(565, 261);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(14, 17);
            this.label19.TabIndex = 162;
            this.label19.Text = "s";
            // 
            // nudOpenCurrent
            // 
            this.nudOpenCurrent.Location = new System.Drawing.Point(400, 256);
            this.nudOpenCurrent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudOpenCurrent.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.nudOpenCurrent.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudOpenCurrent.Name = "nudOpenCurrent";
            this.nudOpenCurrent.Size = new System.Drawing.Size(159, 23);
            this.nudOpenCurrent.TabIndex = 161;
            this.nudOpenCurrent.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbOpenCurrent
            // 
            this.cbOpenCurrent.AutoSize = true;
            this.cbOpenCurrent.Location = new System.Drawing.Point(85, 257);
            this.cbOpenCurrent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOpenCurrent.Name = "cbOpenCurrent";
            this.cbOpenCurrent.Size = new System.Drawing.Size(75, 21);
            this.cbOpenCurrent.TabIndex = 160;
            this.cbOpenCurrent.Text = "失流判断";
            this.cbOpenCurrent.UseVisualStyleBackColor = true;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(1094, 603);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(27, 17);
            this.label20.TabIndex = 159;
            this.label20.Text = "kW";
            this.label20.Visible = false;
            // 
            // numOverLoadValue
            // 
            this.numOverLoadValue.DecimalPlaces = 3;
            this.numOverLoadValue.Location = new System.Drawing.Point(929, 597);
            this.numOverLoadValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverLoadValue.Maximum = new decimal(new int[] {
            828,
            0,
            0,
            65536});
            this.numOverLoadValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverLoadValue.Name = "numOverLoadValue";
            this.numOverLoadValue.Size = new System.Drawing.Size(159, 23);
            this.numOverLoadValue.TabIndex = 158;
            this.numOverLoadValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverLoadValue.Visible = false;
            // 
            // ckOverLoadValue
            // 
            this.ckOverLoadValue.AutoSize = true;
            this.ckOverLoadValue.Location = new System.Drawing.Point(636, 600);
            this.ckOverLoadValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverLoadValue.Name = "ckOverLoadValue";
            this.ckOverLoadValue.Size = new System.Drawing.Size(106, 21);
            this.ckOverLoadValue.TabIndex = 157;
            this.ckOverLoadValue.Text = "过载判断阀值1";
            this.ckOverLoadValue.UseVisualStyleBackColor = true;
            this.ckOverLoadValue.Visible = false;
            // 
            // numCutPhaseValue
            // 
            this.numCutPhaseValue.DecimalPlaces = 2;
            this.numCutPhaseValue.Location = new System.Drawing.Point(930, 249);
            this.numCutPhaseValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCutPhaseValue.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numCutPhaseValue.Name = "numCutPhaseValue";
            this.numCutPhaseValue.Size = new System.Drawing.Size(159, 23);
            this.numCutPhaseValue.TabIndex = 115;
            this.numCutPhaseValue.Visible = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(1095, 251);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(16, 17);
            this.label16.TabIndex = 114;
            this.label16.Text = "V";
            this.label16.Visible = false;
            // 
            // ckCutPhaseValue
            // 
            this.ckCutPhaseValue.AutoSize = true;
            this.ckCutPhaseValue.Location = new System.Drawing.Point(636, 250);
            this.ckCutPhaseValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCutPhaseValue.Name = "ckCutPhaseValue";
            this.ckCutPhaseValue.Size = new System.Drawing.Size(99, 21);
            this.ckCutPhaseValue.TabIndex = 113;
            this.ckCutPhaseValue.Text = "断相判断阀值";
            this.ckCutPhaseValue.UseVisualStyleBackColor = true;
            this.ckCutPhaseValue.Visible = false;
            // 
            // numOverVoltageValue2
            // 
            this.numOverVoltageValue2.DecimalPlaces = 2;
            this.numOverVoltageValue2.Location = new System.Drawing.Point(930, 533);
            this.numOverVoltageValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverVoltageValue2.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numOverVoltageValue2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverVoltageValue2.Name = "numOverVoltageValue2";
            this.numOverVoltageValue2.Size = new System.Drawing.Size(159, 23);
            this.numOverVoltageValue2.TabIndex = 112;
            this.numOverVoltageValue2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverVoltageValue2.Visible = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(1095, 535);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(16, 17);
            this.label15.TabIndex = 111;
            this.label15.Text = "V";
            this.label15.Visible = false;
            // 
            // ckOverVoltageValue2
            // 
            this.ckOverVoltageValue2.AutoSize = true;
            this.ckOverVoltageValue2.Location = new System.Drawing.Point(636, 534);
            this.ckOverVoltageValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverVoltageValue2.Name = "ckOverVoltageValue2";
            this.ckOverVoltageValue2.Size = new System.Drawing.Size(106, 21);
            this.ckOverVoltageValue2.TabIndex = 110;
            this.ckOverVoltageValue2.Text = "过压判断阀值2";
            this.ckOverVoltageValue2.UseVisualStyleBackColor = true;
            this.ckOverVoltageValue2.Visible = false;
            // 
            // numLowVoltageValue2
            // 
            this.numLowVoltageValue2.DecimalPlaces = 2;
            this.numLowVoltageValue2.Location = new System.Drawing.Point(930, 562);
            this.numLowVoltageValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLowVoltageValue2.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numLowVoltageValue2.Name = "numLowVoltageValue2";
            this.numLowVoltageValue2.Size = new System.Drawing.Size(159, 23);
            this.numLowVoltageValue2.TabIndex = 109;
            this.numLowVoltageValue2.Visible = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(1095, 564);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(16, 17);
            this.label14.TabIndex = 108;
            this.label14.Text = "V";
            this.label14.Visible = false;
            // 
            // ckLowVoltageValue2
            // 
            this.ckLowVoltageValue2.AutoSize = true;
            this.ckLowVoltageValue2.Location = new System.Drawing.Point(636, 563);
            this.ckLowVoltageValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLowVoltageValue2.Name = "ckLowVoltageValue2";
            this.ckLowVoltageValue2.Size = new System.Drawing.Size(106, 21);
            this.ckLowVoltageValue2.TabIndex = 107;
            this.ckLowVoltageValue2.Text = "失压判断阀值2";
            this.ckLowVoltageValue2.UseVisualStyleBackColor = true;
            this.ckLowVoltageValue2.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(1095, 317);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(14, 17);
            this.label13.TabIndex = 104;
            this.label13.Text = "s";
            this.label13.Visible = false;
            // 
            // numFJXTime
            // 
            this.numFJXTime.Location = new System.Drawing.Point(930, 315);
            this.numFJXTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numFJXTime.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numFJXTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numFJXTime.Name = "numFJXTime";
            this.numFJXTime.Size = new System.Drawing.Size(159, 23);
            this.numFJXTime.TabIndex = 103;
            this.numFJXTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numFJXTime.Visible = false;
            // 
            // numGridQuityValue
            // 
            this.numGridQuityValue.DecimalPlaces = 2;
            this.numGridQuityValue.Location = new System.Drawing.Point(929, 772);
            this.numGridQuityValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numGridQuityValue.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numGridQuityValue.Name = "numGridQuityValue";
            this.numGridQuityValue.Size = new System.Drawing.Size(159, 23);
            this.numGridQuityValue.TabIndex = 102;
            this.numGridQuityValue.Visible = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(1094, 780);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(16, 17);
            this.label11.TabIndex = 101;
            this.label11.Text = "V";
            this.label11.Visible = false;
            // 
            // numOverCurrentValue
            // 
            this.numOverCurrentValue.DecimalPlaces = 2;
            this.numOverCurrentValue.Location = new System.Drawing.Point(400, 358);
            this.numOverCurrentValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverCurrentValue.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numOverCurrentValue.Name = "numOverCurrentValue";
            this.numOverCurrentValue.Size = new System.Drawing.Size(159, 23);
            this.numOverCurrentValue.TabIndex = 100;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(565, 360);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(16, 17);
            this.label10.TabIndex = 99;
            this.label10.Text = "A";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(1093, 408);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(14, 17);
            this.label9.TabIndex = 98;
            this.label9.Text = "s";
            this.label9.Visible = false;
            // 
            // numVoltageBPHDelay
            // 
            this.numVoltageBPHDelay.Location = new System.Drawing.Point(928, 406);
            this.numVoltageBPHDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numVoltageBPHDelay.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numVoltageBPHDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numVoltageBPHDelay.Name = "numVoltageBPHDelay";
            this.numVoltageBPHDelay.Size = new System.Drawing.Size(159, 23);
            this.numVoltageBPHDelay.TabIndex = 97;
            this.numVoltageBPHDelay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numVoltageBPHDelay.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(1093, 377);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(14, 17);
            this.label8.TabIndex = 96;
            this.label8.Text = "s";
            this.label8.Visible = false;
            // 
            // numCurrentBPHDelay
            // 
            this.numCurrentBPHDelay.Location = new System.Drawing.Point(928, 375);
            this.numCurrentBPHDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCurrentBPHDelay.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numCurrentBPHDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCurrentBPHDelay.Name = "numCurrentBPHDelay";
            this.numCurrentBPHDelay.Size = new System.Drawing.Size(159, 23);
            this.numCurrentBPHDelay.TabIndex = 95;
            this.numCurrentBPHDelay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCurrentBPHDelay.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(565, 290);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 17);
            this.label3.TabIndex = 94;
            this.label3.Text = "s";
            // 
            // numCurrentFXDelay
            // 
            this.numCurrentFXDelay.Location = new System.Drawing.Point(400, 288);
            this.numCurrentFXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCurrentFXDelay.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numCurrentFXDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCurrentFXDelay.Name = "numCurrentFXDelay";
            this.numCurrentFXDelay.Size = new System.Drawing.Size(159, 23);
            this.numCurrentFXDelay.TabIndex = 93;
            this.numCurrentFXDelay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1095, 349);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 17);
            this.label2.TabIndex = 92;
            this.label2.Text = "s";
            this.label2.Visible = false;
            // 
            // numNXXDelay
            // 
            this.numNXXDelay.Location = new System.Drawing.Point(930, 347);
            this.numNXXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numNXXDelay.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numNXXDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numNXXDelay.Name = "numNXXDelay";
            this.numNXXDelay.Size = new System.Drawing.Size(159, 23);
            this.numNXXDelay.TabIndex = 91;
            this.numNXXDelay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numNXXDelay.Visible = false;
            // 
            // numCutPhaseDelay
            // 
            this.numCutPhaseDelay.Location = new System.Drawing.Point(400, 420);
            this.numCutPhaseDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCutPhaseDelay.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numCutPhaseDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCutPhaseDelay.Name = "numCutPhaseDelay";
            this.numCutPhaseDelay.Size = new System.Drawing.Size(159, 23);
            this.numCutPhaseDelay.TabIndex = 89;
            this.numCutPhaseDelay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(565, 169);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 17);
            this.label6.TabIndex = 88;
            this.label6.Text = "s";
            // 
            // numOverVoltageTime
            // 
            this.numOverVoltageTime.Location = new System.Drawing.Point(400, 167);
            this.numOverVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverVoltageTime.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numOverVoltageTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverVoltageTime.Name = "numOverVoltageTime";
            this.numOverVoltageTime.Size = new System.Drawing.Size(159, 23);
            this.numOverVoltageTime.TabIndex = 87;
            this.numOverVoltageTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numOverVoltageValue1
            // 
            this.numOverVoltageValue1.DecimalPlaces = 2;
            this.numOverVoltageValue1.Location = new System.Drawing.Point(400, 136);
            this.numOverVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverVoltageValue1.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numOverVoltageValue1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverVoltageValue1.Name = "numOverVoltageValue1";
            this.numOverVoltageValue1.Size = new System.Drawing.Size(159, 23);
            this.numOverVoltageValue1.TabIndex = 86;
            this.numOverVoltageValue1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(565, 138);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(16, 17);
            this.label5.TabIndex = 85;
            this.label5.Text = "V";
            // 
            // numLowVoltageValue1
            // 
            this.numLowVoltageValue1.DecimalPlaces = 2;
            this.numLowVoltageValue1.Location = new System.Drawing.Point(400, 47);
            this.numLowVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLowVoltageValue1.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numLowVoltageValue1.Name = "numLowVoltageValue1";
            this.numLowVoltageValue1.Size = new System.Drawing.Size(159, 23);
            this.numLowVoltageValue1.TabIndex = 84;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(565, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 17);
            this.label4.TabIndex = 83;
            this.label4.Text = "V";
            // 
            // ckFJXTime
            // 
            this.ckFJXTime.AutoSize = true;
            this.ckFJXTime.Location = new System.Drawing.Point(636, 316);
            this.ckFJXTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckFJXTime.Name = "ckFJXTime";
            this.ckFJXTime.Size = new System.Drawing.Size(111, 21);
            this.ckFJXTime.TabIndex = 81;
            this.ckFJXTime.Text = "反极性判断时间";
            this.ckFJXTime.UseVisualStyleBackColor = true;
            this.ckFJXTime.Visible = false;
            // 
            // ckGridQuityValue
            // 
            this.ckGridQuityValue.AutoSize = true;
            this.ckGridQuityValue.Location = new System.Drawing.Point(636, 774);
            this.ckGridQuityValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckGridQuityValue.Name = "ckGridQuityValue";
            this.ckGridQuityValue.Size = new System.Drawing.Size(123, 21);
            this.ckGridQuityValue.TabIndex = 80;
            this.ckGridQuityValue.Text = "电网质量判断阀值";
            this.ckGridQuityValue.UseVisualStyleBackColor = true;
            this.ckGridQuityValue.Visible = false;
            // 
            // cbOverCurrentValue
            // 
            this.cbOverCurrentValue.AutoSize = true;
            this.cbOverCurrentValue.Location = new System.Drawing.Point(85, 359);
            this.cbOverCurrentValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOverCurrentValue.Name = "cbOverCurrentValue";
            this.cbOverCurrentValue.Size = new System.Drawing.Size(75, 21);
            this.cbOverCurrentValue.TabIndex = 14;
            this.cbOverCurrentValue.Text = "电流超限";
            this.cbOverCurrentValue.UseVisualStyleBackColor = true;
            // 
            // ckVoltageBPHDelay
            // 
            this.ckVoltageBPHDelay.AutoSize = true;
            this.ckVoltageBPHDelay.Location = new System.Drawing.Point(634, 407);
            this.ckVoltageBPHDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckVoltageBPHDelay.Name = "ckVoltageBPHDelay";
            this.ckVoltageBPHDelay.Size = new System.Drawing.Size(135, 21);
            this.ckVoltageBPHDelay.TabIndex = 13;
            this.ckVoltageBPHDelay.Text = "电压不平衡判断时间";
            this.ckVoltageBPHDelay.UseVisualStyleBackColor = true;
            this.ckVoltageBPHDelay.Visible = false;
            // 
            // ckCurrentBPHDelay
            // 
            this.ckCurrentBPHDelay.AutoSize = true;
            this.ckCurrentBPHDelay.Location = new System.Drawing.Point(634, 376);
            this.ckCurrentBPHDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCurrentBPHDelay.Name = "ckCurrentBPHDelay";
            this.ckCurrentBPHDelay.Size = new System.Drawing.Size(135, 21);
            this.ckCurrentBPHDelay.TabIndex = 12;
            this.ckCurrentBPHDelay.Text = "电流不平衡判断时间";
            this.ckCurrentBPHDelay.UseVisualStyleBackColor = true;
            this.ckCurrentBPHDelay.Visible = false;
            // 
            // ckCurrentFXDelay
            // 
            this.ckCurrentFXDelay.AutoSize = true;
            this.ckCurrentFXDelay.Location = new System.Drawing.Point(85, 289);
            this.ckCurrentFXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCurrentFXDelay.Name = "ckCurrentFXDelay";
            this.ckCurrentFXDelay.Size = new System.Drawing.Size(123, 21);
            this.ckCurrentFXDelay.TabIndex = 11;
            this.ckCurrentFXDelay.Text = "电流反向判断时间";
            this.ckCurrentFXDelay.UseVisualStyleBackColor = true;
            // 
            // ckNXXDelay
            // 
            this.ckNXXDelay.AutoSize = true;
            this.ckNXXDelay.Location = new System.Drawing.Point(636, 348);
            this.ckNXXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckNXXDelay.Name = "ckNXXDelay";
            this.ckNXXDelay.Size = new System.Drawing.Size(111, 21);
            this.ckNXXDelay.TabIndex = 10;
            this.ckNXXDelay.Text = "逆相序判断时间";
            this.ckNXXDelay.UseVisualStyleBackColor = true;
            this.ckNXXDelay.Visible = false;
            // 
            // cbOverLoadOpen
            // 
            this.cbOverLoadOpen.AutoSize = true;
            this.cbOverLoadOpen.Location = new System.Drawing.Point(85, 421);
            this.cbOverLoadOpen.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOverLoadOpen.Name = "cbOverLoadOpen";
            this.cbOverLoadOpen.Size = new System.Drawing.Size(135, 21);
            this.cbOverLoadOpen.TabIndex = 9;
            this.cbOverLoadOpen.Text = "超负荷拉闸持续时间";
            this.cbOverLoadOpen.UseVisualStyleBackColor = true;
            // 
            // ckOverVoltageTime
            // 
            this.ckOverVoltageTime.AutoSize = true;
            this.ckOverVoltageTime.Location = new System.Drawing.Point(85, 168);
            this.ckOverVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverVoltageTime.Name = "ckOverVoltageTime";
            this.ckOverVoltageTime.Size = new System.Drawing.Size(99, 21);
            this.ckOverVoltageTime.TabIndex = 7;
            this.ckOverVoltageTime.Text = "过压判断延迟";
            this.ckOverVoltageTime.UseVisualStyleBackColor = true;
            // 
            // ckOverVoltageValue1
            // 
            this.ckOverVoltageValue1.AutoSize = true;
            this.ckOverVoltageValue1.Location = new System.Drawing.Point(85, 137);
            this.ckOverVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverVoltageValue1.Name = "ckOverVoltageValue1";
            this.ckOverVoltageValue1.Size = new System.Drawing.Size(99, 21);
            this.ckOverVoltageValue1.TabIndex = 5;
            this.ckOverVoltageValue1.Text = "过压判断阀值";
            this.ckOverVoltageValue1.UseVisualStyleBackColor = true;
            // 
            // ckLowVoltageTime
            // 
            this.ckLowVoltageTime.AutoSize = true;
            this.ckLowVoltageTime.Location = new System.Drawing.Point(85, 79);
            this.ckLowVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLowVoltageTime.Name = "ckLowVoltageTime";
            this.ckLowVoltageTime.Size = new System.Drawing.Size(99, 21);
            this.ckLowVoltageTime.TabIndex = 3;
            this.ckLowVoltageTime.Text = "失压判断延迟";
            this.ckLowVoltageTime.UseVisualStyleBackColor = true;
            // 
            // ckLowVoltageValue1
            // 
            this.ckLowVoltageValue1.AutoSize = true;
            this.ckLowVoltageValue1.Location = new System.Drawing.Point(85, 48);
            this.ckLowVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLowVoltageValue1.Name = "ckLowVoltageValue1";
            this.ckLowVoltageValue1.Size = new System.Drawing.Size(99, 21);
            this.ckLowVoltageValue1.TabIndex = 1;
            this.ckLowVoltageValue1.Text = "失压判断阀值";
            this.ckLowVoltageValue1.UseVisualStyleBackColor = true;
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
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1165, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(254, 7);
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
            this.btnWriteMeter.Location = new System.Drawing.Point(134, 8);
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
            this.btnStop.Location = new System.Drawing.Point(594, 8);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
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
            // nudPowerFactor
            // 
            this.nudPowerFactor.DecimalPlaces = 3;
            this.nudPowerFactor.Location = new System.Drawing.Point(400, 503);
            this.nudPowerFactor.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            196608});
            this.nudPowerFactor.Name = "nudPowerFactor";
            this.nudPowerFactor.Size = new System.Drawing.Size(159, 23);
            this.nudPowerFactor.TabIndex = 174;
            this.nudPowerFactor.Value = new decimal(new int[] {
            1000,
            0,
            0,
            196608});
            // 
            // cbPF
            // 
            this.cbPF.AutoSize = true;
            this.cbPF.Location = new System.Drawing.Point(85, 505);
            this.cbPF.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbPF.Name = "cbPF";
            this.cbPF.Size = new System.Drawing.Size(75, 21);
            this.cbPF.TabIndex = 173;
            this.cbPF.Text = "功率因数";
            this.cbPF.UseVisualStyleBackColor = true;
            // 
            // EventParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "EventParameter";
            this.Size = new System.Drawing.Size(1165, 956);
            this.Load += new System.EventHandler(this.EventParameter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageTime)).EndInit();
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBypass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOverCurrentDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMissNeutral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOpenCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageValue2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageValue2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFJXTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridQuityValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverCurrentValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVoltageBPHDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentBPHDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentFXDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNXXDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageValue1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageValue1)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudPowerFactor)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
