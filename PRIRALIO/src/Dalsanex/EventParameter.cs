/*
 * Reads, writes and exports a meter's event thresholds and delays from a Windows Forms screen.
 * Read and write load port, address and password settings from sys.cfg on each click. Each builds
 * a Protocol session for the protocol number found at load, handshakes, then walks the seven items
 * by a fixed index, sending a command code for each checked one and logging every step to the main
 * form. Read parses replies into the numeric boxes, and write sends each box as three digits.
 * Export needs no meter: it looks each checked item up in the Command_DLMS table and packs it into
 * a configuration line. Load must run before a read or write so that the protocol number is set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using System.Text.RegularExpressions;
using Protocol;
using Database;
using NetComm;

namespace PRIRALIO.Dalsanex
{
    /// <summary>
    /// Screen for reading, writing and exporting a meter's event thresholds and delays. The seven
    /// visible items go to the meter by command code over the serial link. The export also covers
    /// hidden items as DLMS entries.
    /// </summary>
    public class EventParameter : UserControl
    {
        /// <summary>
        /// Declared as Form but always cast to Main_Dalsanex for logging. The constructor only
        /// accepts a Main_Dalsanex, so those casts hold for any instance built through it.
        /// </summary>
        Form main;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Zero until EventParameter_Load sets it. Read and write pass it to the Protocol
        /// constructor.
        /// </summary>
        int MeterProtocol = 0;
        string MeterKind = "";
        /// <summary>
        /// Reset to false at the start of each read and write, and checked once per item in the
        /// read and export loops.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Queried only by the export, once for each checked item.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private Regex r = new Regex("^{0-9}{1,}$"); 

        /// <summary>
        /// Read and write buttons are enabled according to the flags given by the caller. The main
        /// form is kept so that log lines can be written to its text box.
        /// </summary>
        public EventParameter(Main_Dalsanex m,bool canread,bool canwrite)
        {
            // Must come first, because it creates the buttons that the next two lines enable or
            // disable.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Wired to the control's Load event in InitializeComponent, so it runs once the control is
        /// first shown.
        /// </summary>
        private void EventParameter_Load(object sender,EventArgs e)
        {
            // Captions are set before the config is read, so a missing or bad sys.cfg entry still
            // leaves the screen labelled.
            GetLocalLanguage();
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = iniFile.ReadStrValue("Config", "MeterKind", "");
            // The protocol number is taken from MeterKind only once, at load. A meter kind changed
            // later in sys.cfg is used only after the screen is opened again.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
        }

        /// <summary>
        /// Only visible check boxes in the group follow "select all". Hidden items stay as they
        /// were, so the export does not pick them up through this box.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            //*选中当前分组框上的所有可见CheckBox
            foreach (Control c in gbMeterPara.Controls)
                if ((c as CheckBox)!=null && (c as CheckBox).Visible)
                (c as CheckBox).Checked = this.ckAll.Checked;
        }

        /// <summary>
        /// Item captions use the keys "EventParameter0" to "EventParameter6". The log lines reuse
        /// these captions, so the log follows the chosen language.
        /// </summary>
        private void GetLocalLanguage()
        {
            // The title and the select-all box share one language key, so they always show the
            // same text.
            this.Text = lang.GetLanguage("EventParameter");
            ckAll.Text = lang.GetLanguage("EventParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            // The caption keys do not follow the read loop's order. EventParameter0 labels the
            // over-voltage value, while the read handles the low-voltage value first, so a key's
            // number is not the item's index k.
            ckOverVoltageValue1.Text = lang.GetLanguage("EventParameter0");
            ckOverVoltageTime.Text = lang.GetLanguage("EventParameter1");
            ckLowVoltageValue1.Text = lang.GetLanguage("EventParameter2");
            ckLowVoltageTime.Text = lang.GetLanguage("EventParameter3");
            // The absence items take keys 4 to 6, which here match their index k in the read and
            // write loops.
            ckAbsenceVoltage.Text = lang.GetLanguage("EventParameter4");
            ckAbsenceTime.Text = lang.GetLanguage("EventParameter5");
            ckAbsenceCurrent.Text = lang.GetLanguage("EventParameter6");
        }

        /// <summary>
        /// Reads each checked item from the meter into its numeric box. It opens a session,
        /// handshakes, then queries the items one by one.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Port and meter settings are read from sys.cfg on each click, so edits to the file
            // apply to the next read without reopening the screen.
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Each setting falls back to the default given here when the key is missing from the
            // file.
            string COM = iniFile.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on text that is not a whole number. That happens before the
            // try block, so no cursor change or port use has taken place yet.
            int BaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            // Both timings are passed to the protocol object unchanged, with no conversion here.
            int SleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            // The protocol number comes from the meter kind read at load, not from this click's
            // sys.cfg read.
            Protocol.Protocol p = new Protocol.Protocol(this.MeterProtocol);
            // Convert.ToBoolean accepts "True" or "False" in any letter case, and any other text
            // throws before the session starts.
            p.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string pwd = iniFile.ReadStrValue("Config", "Password", "");
            // Kept separate from Password below, and passed through without change.
            p.Password_IEC62056 = iniFile.ReadStrValue("Config", "Password_IEC62056", "");
            p.SetCom(COM, BaudRate);
            // Both addresses are padded to at least two characters. For example, "5" becomes "05",
            // while the default "17" is unchanged.
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            // Read passes the full configured password, unlike the write, which passes only six of
            // its characters.
            p.Password = pwd;
            // Cleared for every new session, so no key is carried over from an earlier object.
            p.EK = null;
            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;

            // Filled through ref by ShakingHand with the handshake reply.
            string Answer = "";
            FormatData format = new FormatData();

            // Everything from the handshake onward sits inside this try, so the finally block runs
            // on every path from here.
            try
            {
                // The wait cursor stays on for the whole exchange. It is restored in the finally
                // block below.
                this.Cursor = Cursors.WaitCursor;
                // Disabled for the whole read. The loop calls DoEvents, and without this a second
                // click could start another read on the same port.
                this.btnReadMeter.Enabled = false;
                ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Every command depends on a successful handshake. On failure the error is both
                // logged and shown in a dialog before leaving.
                if (p.ShakingHand(ref Answer) == false)
                {
                    ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    // The dialog is shown after the red log line, so the log already holds the
                    // reason when the user sees the error.
                    dlg.ErrorDlg(lang.GetLanguage(p.ReturnErrorInfo));
                    return;
                }
                ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //*抄读表中参数
                string Result = string.Empty;
                string Obis = string.Empty;

                // The items are always handled in the order low-voltage value, low-voltage delay,
                // over-voltage value, over-voltage delay, absence voltage, absence delay, absence
                // current. Unchecked items are skipped.
                for (int k = 0; k < 7; k++)
                {
                    // Lets the window repaint and handle input between slow serial exchanges,
                    // since the loop runs on the UI thread.
                    Application.DoEvents();
                    if (this.stop == true)
                        return;
                    // Every k from 0 to 6 matches a case below, so cmd is always set before it is
                    // sent.
                    string cmd = string.Empty;
                    switch (k)
                    {
                        case 0:
                            // This continue applies to the for loop, not the switch, so nothing is
                            // sent and no log line is written for an unchecked item.
                            if (!ckLowVoltageValue1.Checked)
                                continue;
                            // The codes "1111" to "1117" are the same ones the write uses for the
                            // same items. Keep both methods in step when one changes.
                            cmd = "1111";
                            ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "...");
                            break;

                        case 1:
                            // Same pattern as case 0: an unchecked box skips the whole item.
                            if (!ckLowVoltageTime.Checked)
                                continue;
                            cmd = "1112";
                            ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "...");
                            break;

                        case 2:
                            if (!ckOverVoltageValue1.Checked)
                                continue;
                            cmd = "1113";
                            ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, ckOverVoltageValue1.Text + "...");
                            break;

                        case 3:
                            if (!ckOverVoltageTime.Checked)
                                continue;
                            cmd = "1114";
                            ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "...");
                            break;

                        case 4:
                            // Absence items use codes 1115 to 1117, right after the four voltage
                            // items.
                            if (!ckAbsenceVoltage.Checked)
                                continue;
                            cmd = "1115";
                            ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, ckAbsenceVoltage.Text + "...");
                            break;

                        case 5:
                            if (!ckAbsenceTime.Checked)
                                continue;
                            cmd = "1116";
                            ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, ckAbsenceTime.Text + "...");
                            break;

                        case 6:
                            // ckAbsenceCurrent is hidden and is skipped by select-all, so this
                            // item is read only when code has checked it.
                            if (!ckAbsenceCurrent.Checked)
                                continue;
                            cmd = "1117";
                            ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, ckAbsenceCurrent.Text + "...");
                            break;
                    }
                    // The command code must be set before Read, since Read takes no arguments and
                    // uses the object's current command.
                    p.MeterCmd = cmd;
                    // Read returns the meter's reply as text; success is judged only by the checks
                    // on the next line.
                    Result = p.Read();
                    // The first empty, null or "Not Support" reply ends the whole read. Items
                    // after it are not attempted, and the finally block still closes the session.
                    if (Result == "" || Result == null || Result == "Not Support")
                    {
                        ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        // Leaves through the finally block, so the port is closed and the button
                        // re-enabled.
                        return;
                    }
                    ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // This inner try covers only the number conversion and the assignment, so a
                    // bad reply skips just this one item.
                    try
                    {
                        // A reply that is not a number throws here. The catch below then skips it,
                        // the control keeps its previous value and the loop goes on to the next
                        // item.
                        decimal ConvertResult = Convert.ToDecimal(Result);
                        // This second switch maps k to the same item as the first one did, so a
                        // reply always lands in the box whose check box chose it.
                        switch (k)
                        {
                            case 0:
                                // A reading outside the control's Minimum..Maximum is held to that
                                // range, because assigning a Value outside it makes the
                                // NumericUpDown setter throw.
                                numLowVoltageValue1.Value = ClampToRange(numLowVoltageValue1, ConvertResult);
                                break;
                            case 1:
                                numLowVoltageTime.Value = ClampToRange(numLowVoltageTime, ConvertResult);
                                break;
                            case 2:
                                numOverVoltageValue1.Value = ClampToRange(numOverVoltageValue1, ConvertResult);
                                break;
                            case 3:
                                numOverVoltageTime.Value = ClampToRange(numOverVoltageTime, ConvertResult);
                                break;
                            case 4:
                                // This box has the range 50 to 500, so a reply of 30 is shown as
                                // 50 and a reply of 620 as 500.
                                nudAbsenceVoltage.Value = ClampToRange(nudAbsenceVoltage, ConvertResult);
                                break;
                            case 5:
                                nudAbsenceTime.Value = ClampToRange(nudAbsenceTime, ConvertResult);
                                break;
                            case 6:
                                // nudAbsenceCurrent is hidden as well, so a value read into it is
                                // not visible to the user.
                                nudAbsenceCurrent.Value = ClampToRange(nudAbsenceCurrent, ConvertResult);
                                break;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                // This runs on every exit, including the early returns after a failed handshake or
                // read, so the port is closed and the cursor restored each time.
                p.ResetMeter();
                // The meter is reset while the port is still open, and only then is the port
                // closed.
                p.CloseCom();
                Cursor = Cursors.Default;
                // Re-enabled on every exit, including a failed handshake or an early return from
                // the loop.
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes each checked item's value to the meter, using the same session setup and item
        /// order as the read.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // As in the read, settings come fresh from sys.cfg on each click.
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Same keys and defaults as the read, so both buttons always talk to the same port and
            // meter.
            string COM = iniFile.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            // Reset here, though the write loop below never checks it.
            stop = false;
            Protocol.Protocol p = new Protocol.Protocol(this.MeterProtocol);
            p.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string pwd = iniFile.ReadStrValue("Config", "Password", "");
            // Substring(2, 6) below needs at least eight characters. A shorter password is logged
            // as a failure before the port is touched.
            if (pwd.Length < 8)
            {
                ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                // Returns before the try block, so no port is opened and the finally block does
                // not run.
                return;
            }
            // Keeps six characters starting at index 2. For example, "12345678" becomes "345678",
            // and in "1234567890" the last two characters are dropped as well.
            pwd = pwd.Substring(2, 6);
            p.Password_IEC62056 = iniFile.ReadStrValue("Config", "Password_IEC62056", "");
            p.SetCom(COM, BaudRate);
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            p.Password = pwd;
            // Set in addition to the padded address given to SetPara. Here the address text is
            // passed as configured, without padding.
            p.MeterAddr = MeterAddr;
            p.EK = null;
            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;

            string Answer = "";
            FormatData format = new FormatData();


            // From here on the finally block closes the port, whether the handshake fails or the
            // loop ends.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake stops the write before any item is sent.
                if (p.ShakingHand(ref Answer) == false)
                {
                    ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(p.ReturnErrorInfo));
                    return;
                }
                ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //*写表中参数
                string Result = string.Empty;
                string Obis = string.Empty;
                // Declared outside the loop. Every checked case sets both Cmd and value before
                // they are sent, so no value from an earlier item is reused.
                string value = string.Empty, Cmd = string.Empty;

                // This loop neither calls DoEvents nor checks stop, so it handles every checked
                // item without giving the UI a turn.
                for (int k = 0; k < 7; k++)
                {
                    switch (k)
                    {
                        case 0:
                            // As in the read, this continue skips the rest of the loop body, so
                            // nothing is sent for this item.
                            if (!ckLowVoltageValue1.Checked)
                                continue;
                            // Same code as the read for this item, see the read loop.
                            Cmd = "1111";
                            ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "...");
                            // Each threshold goes out as exactly three digits. The cast drops any
                            // fraction, PadLeft fills short numbers and Substring keeps three. 5
                            // becomes "005", 0 becomes "000" and 230 stays "230". The Maximum of
                            // these controls is 999 or lower, so the cut never shortens a value.
                            value = ((Int32)numLowVoltageValue1.Value).ToString().PadLeft(3, '0').Substring(0, 3);
                            break;

                        case 1:
                            if (!ckLowVoltageTime.Checked)
                                continue;
                            Cmd = "1112";
                            ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "...");
                            // Delays use the same three-digit format. For example, 45 becomes
                            // "045", and this box's largest value 999 stays "999".
                            value = ((Int32)numLowVoltageTime.Value).ToString().PadLeft(3, '0').Substring(0, 3);
                            break;

                        case 2:
                            if (!ckOverVoltageValue1.Checked)
                                continue;
                            Cmd = "1113";
                            ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, ckOverVoltageValue1.Text + "...");
                            // This box's range is 50 to 500, so it sends values from "050" to
                            // "500".
                            value = ((Int32)numOverVoltageValue1.Value).ToString().PadLeft(3, '0').Substring(0, 3);
                            break;

                        case 3:
                            if (!ckOverVoltageTime.Checked)
                                continue;
                            Cmd = "1114";
                            ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "...");
                            value = ((Int32)numOverVoltageTime.Value).ToString().PadLeft(3, '0').Substring(0, 3);
                            break;

                        case 4:
                            if (!ckAbsenceVoltage.Checked)
                                continue;
                            Cmd = "1115";
                            ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, ckAbsenceVoltage.Text + "...");
                            // Same 50 to 500 range as the over-voltage value, so the lowest value
                            // sent is "050".
                            value = ((Int32)nudAbsenceVoltage.Value).ToString().PadLeft(3, '0').Substring(0, 3);
                            break;

                        case 5:
                            if (!ckAbsenceTime.Checked)
                                continue;
                            Cmd = "1116";
                            ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, ckAbsenceTime.Text + "...");
                            value = ((Int32)nudAbsenceTime.Value).ToString().PadLeft(3, '0').Substring(0, 3);
                            break;

                        case 6:
                            if (!ckAbsenceCurrent.Checked)
                                continue;
                            Cmd = "1117";
                            ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, ckAbsenceCurrent.Text + "...");
                            // Sent only when the hidden ckAbsenceCurrent has been checked in code,
                            // since select-all skips it.
                            value = ((Int32)nudAbsenceCurrent.Value).ToString().PadLeft(3, '0').Substring(0, 3);
                            break;
                    }
                    // Both the command and the data must be set before Write, which reads them
                    // from the object.
                    p.MeterCmd = Cmd;
                    p.WriteData = value;
                    // Unlike the read, a failed write is only logged. The loop continues, so one
                    // rejected item does not stop the rest.
                    bool ret = p.Write();
                    // A false result is logged with the protocol's error text, and the loop goes
                    // on to the next item.
                    if (ret == false)
                        ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    else
                        ((Main_Dalsanex)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // This runs on every exit, including a failed handshake, so the port is closed and
                // the cursor restored.
                p.ResetMeter();
                // Same order as in the read: reset the meter, then close the port. Unlike the
                // read, no button state is restored here.
                p.CloseCom();
                Cursor = Cursors.Default;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            MessageBox.Show(numFJXTime.Value.ToString());
        }

        /// <summary>
        /// Builds DLMS configuration lines from the checked items and the Command_DLMS table, then
        /// hands them to CfgFile. No meter connection is made.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            // This finally only restores the cursor. A database or save error still reaches the
            // caller, and then no file is written.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Holds plain strings in order: the header line first, then one line for each
                // exported item.
                ArrayList content = new ArrayList();
                string sqlSelect = string.Empty, Obis = string.Empty, value = string.Empty;
                // The first line names the screen so the file shows where its entries came from.
                content.Add("#" + this.Text);

                // The export covers twenty items, more than the seven the read and write handle.
                // Items whose check box is hidden are skipped unless they were checked in code.
                for (int k = 0; k < 20; k++)
                {
                    // Yields to the UI on each of the twenty passes, checked or not.
                    Application.DoEvents();
                    // Export does not reset stop, so it sees the value left by the last read or
                    // write.
                    if (this.stop == true)
                        return;
                    // Every k from 0 to 19 matches a case, so cmdID is always replaced before the
                    // lookup.
                    int cmdID = 0;
                    switch (k)
                    {
                        case 0:
                            if (!ckLowVoltageValue1.Checked)
                                continue;
                            // The command IDs are keys into Command_DLMS. The row found there, not
                            // this code, decides the OBIS entry and the data type.
                            cmdID = 501002;
                            // Voltage thresholds are exported in hundredths of a volt. For
                            // example, 230.5 V times 100 gives 23050. The cast drops anything
                            // finer than two places.
                            value = ((Int32)(numLowVoltageValue1.Value * 100)).ToString();
                            break;

                        case 1:
                            if (!ckLowVoltageValue2.Checked)
                                continue;
                            cmdID = 501020;
                            // This hidden box allows up to 600 with two decimals, so it exports
                            // values up to 60000.
                            value = ((Int32)(numLowVoltageValue2.Value * 100)).ToString();
                            break;

                        case 2:
                            if (!ckLowVoltageTime.Checked)
                                continue;
                            cmdID = 501003;
                            // Delays are exported as entered, with no scaling.
                            value = numLowVoltageTime.Value.ToString();
                            break;

                        case 3:
                            if (!ckOverVoltageValue1.Checked)
                                continue;
                            // This box's range is 50 to 500 V, which exports as 5000 to 50000.
                            cmdID = 501000;
                            value = value = ((Int32)(numOverVoltageValue1.Value * 100)).ToString();
                            break;

                        case 4:
                            if (!ckOverVoltageValue2.Checked)
                                continue;
                            cmdID = 501021;
                            value = ((Int32)(numOverVoltageValue2.Value * 100)).ToString();
                            break;

                        case 5:
                            if (!ckOverVoltageTime.Checked)
                                continue;
                            cmdID = 501001;
                            // Exported as the decimal's own text, unlike the voltages, which are
                            // scaled and cast to Int32 first.
                            value = numOverVoltageTime.Value.ToString();
                            break;

                        case 6:
                            if (!cbOverLoadOpen.Checked)
                                continue;
                            cmdID = 500095;
                            value = numCutPhaseDelay.Value.ToString();
                            break;

                        case 7:
                            if (!ckCutPhaseValue.Checked)
                                continue;
                            cmdID = 501022;
                            // This hidden box allows 0 to 600 V with two decimals. For example,
                            // 12.34 V exports as 1234.
                            value = ((Int32)(numCutPhaseValue.Value * 100)).ToString();
                            break;

                        case 8:
                            if (!ckNXXDelay.Checked)
                                continue;
                            cmdID = 501012;
                            value = numNXXDelay.Value.ToString();
                            break;

                        case 9:
                            if (!ckCurrentFXDelay.Checked)
                                continue;
                            cmdID = 501013;
                            value = numCurrentFXDelay.Value.ToString();
                            break;

                        case 10:
                            if (!ckCurrentBPHDelay.Checked)
                                continue;
                            cmdID = 501014;
                            value = numCurrentBPHDelay.Value.ToString();
                            break;

                        case 11:
                            if (!ckVoltageBPHDelay.Checked)
                                continue;
                            cmdID = 501015;
                            value = numVoltageBPHDelay.Value.ToString();
                            break;

                        case 12:
                            if (!cbOverCurrentValue.Checked)
                                continue;
                            cmdID = 501023;
                            // Current is scaled like voltage, by 100. For example, 12.34 exports
                            // as 1234.
                            value = ((Int32)(numOverCurrentValue.Value * 100)).ToString();
                            break;

                        case 13:
                            if (!ckFJXTime.Checked)
                                continue;
                            cmdID = 501018;
                            value = numFJXTime.Value.ToString();
                            break;

                        case 14:
                            if (!ckOverLoadValue.Checked)
                                continue;
                            cmdID = 511010;
                            // Overload thresholds are exported in units of 1/10000 kW. For
                            // example, 1.234 kW gives 12340, and the largest allowed 82.8 kW gives
                            // 828000, which still fits in an Int32.
                            value = ((Int32)(numOverLoadValue.Value * 10000)).ToString();
                            break;

                        case 15:
                            if (!ckOverLoadValue2.Checked)
                                continue;
                            cmdID = 511021;
                            // Scaled like the first overload value, by 10000, within the same
                            // range of 1 to 82.8.
                            value = ((Int32)(numOverLoadValue2.Value * 10000)).ToString();
                            break;
                        case 16:
                            if (!cbOpenCurrent.Checked)
                                continue;
                            cmdID = 501026;
                            // Cast to Int32 before being turned into text, while the delays above
                            // use the decimal's own text.
                            value = ((Int32)(nudOpenCurrent.Value)).ToString();
                            break;
                        case 17:
                            if (!cbComOpen.Checked)
                                continue;
                            cmdID = 500096;
                            value = ((Int32)(nudMissNeutral.Value)).ToString();
                            break;
                        case 18:
                            if (!cbOverCurrentDelay.Checked)
                                continue;
                            cmdID = 501024;
                            value = ((Int32)(nudOverCurrentDelay.Value)).ToString();
                            break;
                        case 19:
                            if (!cbBtnBypass.Checked)
                                continue;
                            cmdID = 501040;
                            // Exported as the decimal's own text with no scaling; this box's range
                            // is 1 to 900.
                            value = nudBypass.Value.ToString();
                            break;
                    }

                    // The format string is rebuilt on each pass, because sqlSelect is reused below
                    // to hold the OBIS text.
                    sqlSelect = "Select * From Command_DLMS Where CmdID={0}";
                    sqlSelect = string.Format(sqlSelect, cmdID);
                    // One query is made for each checked item, so twenty checked items mean twenty
                    // table reads.
                    DataTable dt = database.GetTable(sqlSelect);
                    // A command ID with no row in Command_DLMS produces no line in the file, and
                    // no message is shown.
                    if (dt.Rows.Count == 0)
                        continue;

                    // The DataType column must hold a whole number that fits in an Int16, or
                    // Convert.ToInt16 throws. The export then ends with no file saved.
                    int DataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    // The raw OBIS column is passed through OBISToString before it is used in the
                    // key.
                    sqlSelect = dt.Rows[0]["Obis"].ToString();
                    sqlSelect = format.OBISToString(sqlSelect);
                    // The entry key is the ClassID, then the converted OBIS text, then the
                    // Attribute, joined with no separator, all taken from the same database row.
                    Obis = dt.Rows[0]["ClassID"].ToString() + sqlSelect + dt.Rows[0]["Attribute"].ToString();
                    // The DataType column of the row decides how the plain number string is
                    // packed, so the same value can be encoded differently per command.
                    value = format.PackDlmsFormatData(value, DataType);
                    // Each entry has the form "#*" + key + "*" + packed value, one per selected
                    // item, in the order of k.
                    content.Add("#*" + Obis + "*" + value);
                }
                // With nothing selected, the list still holds the header line, so a file with only
                // "#" + title is saved.
                CfgFile cfgfile = new CfgFile();
                // Save receives the whole list at once, so the export produces either all the
                // selected lines or nothing.
                cfgfile.Save(content);
            }
            finally
            {
                // Runs even when the loop returns early on stop, and in that case no file is
                // saved.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Handles Leave on the numeric boxes. A box left empty shows nothing while keeping its old
        /// Value, so both the text and the Value are reset to the Minimum to keep what is shown and
        /// what is sent the same. The sender must be a NumericUpDown.
        /// </summary>
        private void NumericChanged(object sender, EventArgs e)
        {
            // Both casts refer to the same object. The UpDownBase view supplies Text, and the
            // NumericUpDown view supplies Minimum and Value.
            UpDownBase c =  sender as  UpDownBase;
            NumericUpDown nud = sender as NumericUpDown;
            // Only an empty text is handled. Any other text is left to the control's own parsing.
            if (c.Text == "")
            {
                // The text is set before the Value, so both show the Minimum. For example, an
                // emptied low-voltage box shows 50 and holds 50.
                c.Text = nud.Minimum.ToString();
                nud.Value = nud.Minimum;
            }
        }

        /// <summary>
        /// Rejects the '.' key and tells the user that only whole numbers are accepted, since the
        /// write sends the value as an integer.
        /// </summary>
        private void numLowVoltageValue1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only this one key is blocked. Digits, editing keys and any other characters pass
            // through to the control.
            if (e.KeyChar == 46)
            {
                dlg.ErrorDlg(lang.GetLanguage("integer"));
                // Marking the key handled keeps it out of the box after the dialog closes.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Filled only by the designer when it adds non-control components, and disposed below.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only when disposing is true, that is, on an explicit
            // Dispose rather than finalisation.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// Builds every control, sets its range and visibility, and wires the handlers. The numeric
        /// boxes are wrapped in BeginInit and EndInit, so Minimum, Maximum and Value can be set in
        /// any order without range errors part way.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.numLowVoltageTime = new System.Windows.Forms.NumericUpDown();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.nudAbsenceCurrent = new System.Windows.Forms.NumericUpDown();
            this.nudAbsenceTime = new System.Windows.Forms.NumericUpDown();
            this.nudAbsenceVoltage = new System.Windows.Forms.NumericUpDown();
            this.ckAbsenceCurrent = new System.Windows.Forms.CheckBox();
            this.ckAbsenceTime = new System.Windows.Forms.CheckBox();
            this.ckAbsenceVoltage = new System.Windows.Forms.CheckBox();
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
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageTime)).BeginInit();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAbsenceCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAbsenceTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAbsenceVoltage)).BeginInit();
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
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(575, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 15);
            this.label1.TabIndex = 77;
            this.label1.Text = "s";
            // 
            // numLowVoltageTime
            // 
            this.numLowVoltageTime.Location = new System.Drawing.Point(412, 57);
            this.numLowVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLowVoltageTime.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numLowVoltageTime.Name = "numLowVoltageTime";
            this.numLowVoltageTime.Size = new System.Drawing.Size(159, 21);
            this.numLowVoltageTime.TabIndex = 69;
            this.numLowVoltageTime.Leave += new System.EventHandler(this.NumericChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1165, 844);
            this.panel1.TabIndex = 2;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.BackColor = System.Drawing.SystemColors.Control;
            this.gbMeterPara.Controls.Add(this.label27);
            this.gbMeterPara.Controls.Add(this.label18);
            this.gbMeterPara.Controls.Add(this.label7);
            this.gbMeterPara.Controls.Add(this.nudAbsenceCurrent);
            this.gbMeterPara.Controls.Add(this.nudAbsenceTime);
            this.gbMeterPara.Controls.Add(this.nudAbsenceVoltage);
            this.gbMeterPara.Controls.Add(this.ckAbsenceCurrent);
            this.gbMeterPara.Controls.Add(this.ckAbsenceTime);
            this.gbMeterPara.Controls.Add(this.ckAbsenceVoltage);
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
            this.gbMeterPara.Location = new System.Drawing.Point(0, 49);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(1165, 795);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(575, 227);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(25, 15);
            this.label27.TabIndex = 181;
            this.label27.Text = "mA";
            this.label27.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(575, 202);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(14, 15);
            this.label18.TabIndex = 180;
            this.label18.Text = "s";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(575, 179);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 15);
            this.label7.TabIndex = 179;
            this.label7.Text = "V";
            // 
            // nudAbsenceCurrent
            // 
            this.nudAbsenceCurrent.Location = new System.Drawing.Point(412, 225);
            this.nudAbsenceCurrent.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.nudAbsenceCurrent.Name = "nudAbsenceCurrent";
            this.nudAbsenceCurrent.Size = new System.Drawing.Size(157, 21);
            this.nudAbsenceCurrent.TabIndex = 178;
            this.nudAbsenceCurrent.Visible = false;
            this.nudAbsenceCurrent.Leave += new System.EventHandler(this.NumericChanged);
            // 
            // nudAbsenceTime
            // 
            this.nudAbsenceTime.Location = new System.Drawing.Point(412, 199);
            this.nudAbsenceTime.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.nudAbsenceTime.Name = "nudAbsenceTime";
            this.nudAbsenceTime.Size = new System.Drawing.Size(157, 21);
            this.nudAbsenceTime.TabIndex = 177;
            this.nudAbsenceTime.Leave += new System.EventHandler(this.NumericChanged);
            // 
            // nudAbsenceVoltage
            // 
            this.nudAbsenceVoltage.Location = new System.Drawing.Point(412, 176);
            this.nudAbsenceVoltage.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.nudAbsenceVoltage.Minimum = new decimal(new int[] { 50, 0, 0, 0 });
            this.nudAbsenceVoltage.Name = "nudAbsenceVoltage";
            this.nudAbsenceVoltage.Size = new System.Drawing.Size(157, 21);
            this.nudAbsenceVoltage.TabIndex = 176;
            this.nudAbsenceVoltage.Value = new decimal(new int[] { 50, 0, 0, 0 });
            this.nudAbsenceVoltage.Leave += new System.EventHandler(this.NumericChanged);
            // 
            // ckAbsenceCurrent
            // 
            this.ckAbsenceCurrent.AutoSize = true;
            this.ckAbsenceCurrent.Location = new System.Drawing.Point(62, 226);
            this.ckAbsenceCurrent.Name = "ckAbsenceCurrent";
            this.ckAbsenceCurrent.Size = new System.Drawing.Size(98, 19);
            this.ckAbsenceCurrent.TabIndex = 175;
            this.ckAbsenceCurrent.Text = "断相电流阀值";
            this.ckAbsenceCurrent.UseVisualStyleBackColor = true;
            this.ckAbsenceCurrent.Visible = false;
            // 
            // ckAbsenceTime
            // 
            this.ckAbsenceTime.AutoSize = true;
            this.ckAbsenceTime.Location = new System.Drawing.Point(62, 200);
            this.ckAbsenceTime.Name = "ckAbsenceTime";
            this.ckAbsenceTime.Size = new System.Drawing.Size(98, 19);
            this.ckAbsenceTime.TabIndex = 174;
            this.ckAbsenceTime.Text = "断相判断延迟";
            this.ckAbsenceTime.UseVisualStyleBackColor = true;
            // 
            // ckAbsenceVoltage
            // 
            this.ckAbsenceVoltage.AutoSize = true;
            this.ckAbsenceVoltage.Location = new System.Drawing.Point(62, 176);
            this.ckAbsenceVoltage.Name = "ckAbsenceVoltage";
            this.ckAbsenceVoltage.Size = new System.Drawing.Size(98, 19);
            this.ckAbsenceVoltage.TabIndex = 173;
            this.ckAbsenceVoltage.Text = "断相电压阀值";
            this.ckAbsenceVoltage.UseVisualStyleBackColor = true;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.ForeColor = System.Drawing.Color.Black;
            this.label25.Location = new System.Drawing.Point(69, 454);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(700, 15);
            this.label25.TabIndex = 172;
            this.label25.Text = "___________________________________________________________________________________________________";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label25.Visible = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Location = new System.Drawing.Point(24, 151);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(826, 15);
            this.label24.TabIndex = 172;
            this.label24.Text = "_____________________________________________________________________________________________________________________";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.ForeColor = System.Drawing.Color.Black;
            this.label23.Location = new System.Drawing.Point(24, 80);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(826, 15);
            this.label23.TabIndex = 172;
            this.label23.Text = "_____________________________________________________________________________________________________________________";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(552, 370);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(14, 15);
            this.label22.TabIndex = 171;
            this.label22.Text = "s";
            this.label22.Visible = false;
            // 
            // nudBypass
            // 
            this.nudBypass.Location = new System.Drawing.Point(387, 368);
            this.nudBypass.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudBypass.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.nudBypass.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudBypass.Name = "nudBypass";
            this.nudBypass.Size = new System.Drawing.Size(159, 21);
            this.nudBypass.TabIndex = 170;
            this.nudBypass.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudBypass.Visible = false;
            // 
            // cbBtnBypass
            // 
            this.cbBtnBypass.AutoSize = true;
            this.cbBtnBypass.Location = new System.Drawing.Point(72, 369);
            this.cbBtnBypass.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbBtnBypass.Name = "cbBtnBypass";
            this.cbBtnBypass.Size = new System.Drawing.Size(74, 19);
            this.cbBtnBypass.TabIndex = 169;
            this.cbBtnBypass.Text = "旁路时间";
            this.cbBtnBypass.UseVisualStyleBackColor = true;
            this.cbBtnBypass.Visible = false;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(1113, 283);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(24, 15);
            this.label17.TabIndex = 168;
            this.label17.Text = "kW";
            this.label17.Visible = false;
            // 
            // numOverLoadValue2
            // 
            this.numOverLoadValue2.DecimalPlaces = 3;
            this.numOverLoadValue2.Location = new System.Drawing.Point(948, 278);
            this.numOverLoadValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverLoadValue2.Maximum = new decimal(new int[] { 828, 0, 0, 65536 });
            this.numOverLoadValue2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverLoadValue2.Name = "numOverLoadValue2";
            this.numOverLoadValue2.Size = new System.Drawing.Size(159, 21);
            this.numOverLoadValue2.TabIndex = 167;
            this.numOverLoadValue2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverLoadValue2.Visible = false;
            // 
            // ckOverLoadValue2
            // 
            this.ckOverLoadValue2.AutoSize = true;
            this.ckOverLoadValue2.Location = new System.Drawing.Point(655, 281);
            this.ckOverLoadValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverLoadValue2.Name = "ckOverLoadValue2";
            this.ckOverLoadValue2.Size = new System.Drawing.Size(105, 19);
            this.ckOverLoadValue2.TabIndex = 166;
            this.ckOverLoadValue2.Text = "过载判断阀值2";
            this.ckOverLoadValue2.UseVisualStyleBackColor = true;
            this.ckOverLoadValue2.Visible = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(552, 570);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(28, 15);
            this.label26.TabIndex = 165;
            this.label26.Text = "min";
            this.label26.Visible = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(552, 543);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(28, 15);
            this.label12.TabIndex = 165;
            this.label12.Text = "min";
            this.label12.Visible = false;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(552, 518);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(28, 15);
            this.label21.TabIndex = 165;
            this.label21.Text = "min";
            this.label21.Visible = false;
            // 
            // nudOverCurrentDelay
            // 
            this.nudOverCurrentDelay.Location = new System.Drawing.Point(387, 513);
            this.nudOverCurrentDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudOverCurrentDelay.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudOverCurrentDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudOverCurrentDelay.Name = "nudOverCurrentDelay";
            this.nudOverCurrentDelay.Size = new System.Drawing.Size(159, 21);
            this.nudOverCurrentDelay.TabIndex = 164;
            this.nudOverCurrentDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudOverCurrentDelay.Visible = false;
            // 
            // nudMissNeutral
            // 
            this.nudMissNeutral.Location = new System.Drawing.Point(387, 568);
            this.nudMissNeutral.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudMissNeutral.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudMissNeutral.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudMissNeutral.Name = "nudMissNeutral";
            this.nudMissNeutral.Size = new System.Drawing.Size(159, 21);
            this.nudMissNeutral.TabIndex = 164;
            this.nudMissNeutral.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudMissNeutral.Visible = false;
            // 
            // cbOverCurrentDelay
            // 
            this.cbOverCurrentDelay.AutoSize = true;
            this.cbOverCurrentDelay.Location = new System.Drawing.Point(72, 514);
            this.cbOverCurrentDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOverCurrentDelay.Name = "cbOverCurrentDelay";
            this.cbOverCurrentDelay.Size = new System.Drawing.Size(122, 19);
            this.cbOverCurrentDelay.TabIndex = 163;
            this.cbOverCurrentDelay.Text = "电流超限判断时间";
            this.cbOverCurrentDelay.UseVisualStyleBackColor = true;
            this.cbOverCurrentDelay.Visible = false;
            // 
            // cbComOpen
            // 
            this.cbComOpen.AutoSize = true;
            this.cbComOpen.Location = new System.Drawing.Point(72, 569);
            this.cbComOpen.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbComOpen.Name = "cbComOpen";
            this.cbComOpen.Size = new System.Drawing.Size(86, 19);
            this.cbComOpen.TabIndex = 163;
            this.cbComOpen.Text = "缺零线判断";
            this.cbComOpen.UseVisualStyleBackColor = true;
            this.cbComOpen.Visible = false;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(552, 400);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(14, 15);
            this.label19.TabIndex = 162;
            this.label19.Text = "s";
            this.label19.Visible = false;
            // 
            // nudOpenCurrent
            // 
            this.nudOpenCurrent.Location = new System.Drawing.Point(387, 395);
            this.nudOpenCurrent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudOpenCurrent.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.nudOpenCurrent.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudOpenCurrent.Name = "nudOpenCurrent";
            this.nudOpenCurrent.Size = new System.Drawing.Size(159, 21);
            this.nudOpenCurrent.TabIndex = 161;
            this.nudOpenCurrent.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudOpenCurrent.Visible = false;
            // 
            // cbOpenCurrent
            // 
            this.cbOpenCurrent.AutoSize = true;
            this.cbOpenCurrent.Location = new System.Drawing.Point(72, 396);
            this.cbOpenCurrent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOpenCurrent.Name = "cbOpenCurrent";
            this.cbOpenCurrent.Size = new System.Drawing.Size(74, 19);
            this.cbOpenCurrent.TabIndex = 160;
            this.cbOpenCurrent.Text = "失流判断";
            this.cbOpenCurrent.UseVisualStyleBackColor = true;
            this.cbOpenCurrent.Visible = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(1113, 250);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(24, 15);
            this.label20.TabIndex = 159;
            this.label20.Text = "kW";
            this.label20.Visible = false;
            // 
            // numOverLoadValue
            // 
            this.numOverLoadValue.DecimalPlaces = 3;
            this.numOverLoadValue.Location = new System.Drawing.Point(948, 244);
            this.numOverLoadValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverLoadValue.Maximum = new decimal(new int[] { 828, 0, 0, 65536 });
            this.numOverLoadValue.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverLoadValue.Name = "numOverLoadValue";
            this.numOverLoadValue.Size = new System.Drawing.Size(159, 21);
            this.numOverLoadValue.TabIndex = 158;
            this.numOverLoadValue.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverLoadValue.Visible = false;
            // 
            // ckOverLoadValue
            // 
            this.ckOverLoadValue.AutoSize = true;
            this.ckOverLoadValue.Location = new System.Drawing.Point(655, 247);
            this.ckOverLoadValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverLoadValue.Name = "ckOverLoadValue";
            this.ckOverLoadValue.Size = new System.Drawing.Size(105, 19);
            this.ckOverLoadValue.TabIndex = 157;
            this.ckOverLoadValue.Text = "过载判断阀值1";
            this.ckOverLoadValue.UseVisualStyleBackColor = true;
            this.ckOverLoadValue.Visible = false;
            // 
            // numCutPhaseValue
            // 
            this.numCutPhaseValue.DecimalPlaces = 2;
            this.numCutPhaseValue.Location = new System.Drawing.Point(956, 40);
            this.numCutPhaseValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCutPhaseValue.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numCutPhaseValue.Name = "numCutPhaseValue";
            this.numCutPhaseValue.Size = new System.Drawing.Size(159, 21);
            this.numCutPhaseValue.TabIndex = 115;
            this.numCutPhaseValue.Visible = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(1119, 40);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(14, 15);
            this.label16.TabIndex = 114;
            this.label16.Text = "V";
            this.label16.Visible = false;
            // 
            // ckCutPhaseValue
            // 
            this.ckCutPhaseValue.AutoSize = true;
            this.ckCutPhaseValue.Location = new System.Drawing.Point(662, 41);
            this.ckCutPhaseValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCutPhaseValue.Name = "ckCutPhaseValue";
            this.ckCutPhaseValue.Size = new System.Drawing.Size(98, 19);
            this.ckCutPhaseValue.TabIndex = 113;
            this.ckCutPhaseValue.Text = "断相判断阀值";
            this.ckCutPhaseValue.UseVisualStyleBackColor = true;
            this.ckCutPhaseValue.Visible = false;
            // 
            // numOverVoltageValue2
            // 
            this.numOverVoltageValue2.DecimalPlaces = 2;
            this.numOverVoltageValue2.Location = new System.Drawing.Point(949, 188);
            this.numOverVoltageValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverVoltageValue2.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numOverVoltageValue2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverVoltageValue2.Name = "numOverVoltageValue2";
            this.numOverVoltageValue2.Size = new System.Drawing.Size(159, 21);
            this.numOverVoltageValue2.TabIndex = 112;
            this.numOverVoltageValue2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverVoltageValue2.Visible = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(1114, 190);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(14, 15);
            this.label15.TabIndex = 111;
            this.label15.Text = "V";
            this.label15.Visible = false;
            // 
            // ckOverVoltageValue2
            // 
            this.ckOverVoltageValue2.AutoSize = true;
            this.ckOverVoltageValue2.Location = new System.Drawing.Point(655, 189);
            this.ckOverVoltageValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverVoltageValue2.Name = "ckOverVoltageValue2";
            this.ckOverVoltageValue2.Size = new System.Drawing.Size(105, 19);
            this.ckOverVoltageValue2.TabIndex = 110;
            this.ckOverVoltageValue2.Text = "过压判断阀值2";
            this.ckOverVoltageValue2.UseVisualStyleBackColor = true;
            this.ckOverVoltageValue2.Visible = false;
            // 
            // numLowVoltageValue2
            // 
            this.numLowVoltageValue2.DecimalPlaces = 2;
            this.numLowVoltageValue2.Location = new System.Drawing.Point(949, 214);
            this.numLowVoltageValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLowVoltageValue2.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numLowVoltageValue2.Name = "numLowVoltageValue2";
            this.numLowVoltageValue2.Size = new System.Drawing.Size(159, 21);
            this.numLowVoltageValue2.TabIndex = 109;
            this.numLowVoltageValue2.Visible = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(1114, 215);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(14, 15);
            this.label14.TabIndex = 108;
            this.label14.Text = "V";
            this.label14.Visible = false;
            // 
            // ckLowVoltageValue2
            // 
            this.ckLowVoltageValue2.AutoSize = true;
            this.ckLowVoltageValue2.Location = new System.Drawing.Point(655, 214);
            this.ckLowVoltageValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLowVoltageValue2.Name = "ckLowVoltageValue2";
            this.ckLowVoltageValue2.Size = new System.Drawing.Size(105, 19);
            this.ckLowVoltageValue2.TabIndex = 107;
            this.ckLowVoltageValue2.Text = "失压判断阀值2";
            this.ckLowVoltageValue2.UseVisualStyleBackColor = true;
            this.ckLowVoltageValue2.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(1121, 65);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(14, 15);
            this.label13.TabIndex = 104;
            this.label13.Text = "s";
            this.label13.Visible = false;
            // 
            // numFJXTime
            // 
            this.numFJXTime.Location = new System.Drawing.Point(956, 64);
            this.numFJXTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numFJXTime.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numFJXTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numFJXTime.Name = "numFJXTime";
            this.numFJXTime.Size = new System.Drawing.Size(159, 21);
            this.numFJXTime.TabIndex = 103;
            this.numFJXTime.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numFJXTime.Visible = false;
            // 
            // numGridQuityValue
            // 
            this.numGridQuityValue.DecimalPlaces = 2;
            this.numGridQuityValue.Location = new System.Drawing.Point(947, 305);
            this.numGridQuityValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numGridQuityValue.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numGridQuityValue.Name = "numGridQuityValue";
            this.numGridQuityValue.Size = new System.Drawing.Size(159, 21);
            this.numGridQuityValue.TabIndex = 102;
            this.numGridQuityValue.Visible = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(1114, 311);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(14, 15);
            this.label11.TabIndex = 101;
            this.label11.Text = "V";
            this.label11.Visible = false;
            // 
            // numOverCurrentValue
            // 
            this.numOverCurrentValue.DecimalPlaces = 2;
            this.numOverCurrentValue.Location = new System.Drawing.Point(387, 485);
            this.numOverCurrentValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverCurrentValue.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numOverCurrentValue.Name = "numOverCurrentValue";
            this.numOverCurrentValue.Size = new System.Drawing.Size(159, 21);
            this.numOverCurrentValue.TabIndex = 100;
            this.numOverCurrentValue.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(552, 487);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(14, 15);
            this.label10.TabIndex = 99;
            this.label10.Text = "A";
            this.label10.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(1119, 146);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(14, 15);
            this.label9.TabIndex = 98;
            this.label9.Text = "s";
            this.label9.Visible = false;
            // 
            // numVoltageBPHDelay
            // 
            this.numVoltageBPHDelay.Location = new System.Drawing.Point(954, 144);
            this.numVoltageBPHDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numVoltageBPHDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numVoltageBPHDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numVoltageBPHDelay.Name = "numVoltageBPHDelay";
            this.numVoltageBPHDelay.Size = new System.Drawing.Size(159, 21);
            this.numVoltageBPHDelay.TabIndex = 97;
            this.numVoltageBPHDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numVoltageBPHDelay.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(1119, 118);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(14, 15);
            this.label8.TabIndex = 96;
            this.label8.Text = "s";
            this.label8.Visible = false;
            // 
            // numCurrentBPHDelay
            // 
            this.numCurrentBPHDelay.Location = new System.Drawing.Point(954, 116);
            this.numCurrentBPHDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCurrentBPHDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numCurrentBPHDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentBPHDelay.Name = "numCurrentBPHDelay";
            this.numCurrentBPHDelay.Size = new System.Drawing.Size(159, 21);
            this.numCurrentBPHDelay.TabIndex = 95;
            this.numCurrentBPHDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentBPHDelay.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(552, 425);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 15);
            this.label3.TabIndex = 94;
            this.label3.Text = "s";
            this.label3.Visible = false;
            // 
            // numCurrentFXDelay
            // 
            this.numCurrentFXDelay.Location = new System.Drawing.Point(387, 424);
            this.numCurrentFXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCurrentFXDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numCurrentFXDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentFXDelay.Name = "numCurrentFXDelay";
            this.numCurrentFXDelay.Size = new System.Drawing.Size(159, 21);
            this.numCurrentFXDelay.TabIndex = 93;
            this.numCurrentFXDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentFXDelay.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1121, 94);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 15);
            this.label2.TabIndex = 92;
            this.label2.Text = "s";
            this.label2.Visible = false;
            // 
            // numNXXDelay
            // 
            this.numNXXDelay.Location = new System.Drawing.Point(956, 92);
            this.numNXXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numNXXDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numNXXDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numNXXDelay.Name = "numNXXDelay";
            this.numNXXDelay.Size = new System.Drawing.Size(159, 21);
            this.numNXXDelay.TabIndex = 91;
            this.numNXXDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numNXXDelay.Visible = false;
            // 
            // numCutPhaseDelay
            // 
            this.numCutPhaseDelay.Location = new System.Drawing.Point(387, 540);
            this.numCutPhaseDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCutPhaseDelay.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numCutPhaseDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCutPhaseDelay.Name = "numCutPhaseDelay";
            this.numCutPhaseDelay.Size = new System.Drawing.Size(159, 21);
            this.numCutPhaseDelay.TabIndex = 89;
            this.numCutPhaseDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCutPhaseDelay.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(575, 129);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 15);
            this.label6.TabIndex = 88;
            this.label6.Text = "s";
            // 
            // numOverVoltageTime
            // 
            this.numOverVoltageTime.Location = new System.Drawing.Point(412, 127);
            this.numOverVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverVoltageTime.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numOverVoltageTime.Name = "numOverVoltageTime";
            this.numOverVoltageTime.Size = new System.Drawing.Size(159, 21);
            this.numOverVoltageTime.TabIndex = 87;
            this.numOverVoltageTime.Leave += new System.EventHandler(this.NumericChanged);
            // 
            // numOverVoltageValue1
            // 
            this.numOverVoltageValue1.Location = new System.Drawing.Point(412, 101);
            this.numOverVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverVoltageValue1.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.numOverVoltageValue1.Minimum = new decimal(new int[] { 50, 0, 0, 0 });
            this.numOverVoltageValue1.Name = "numOverVoltageValue1";
            this.numOverVoltageValue1.Size = new System.Drawing.Size(159, 21);
            this.numOverVoltageValue1.TabIndex = 86;
            this.numOverVoltageValue1.Value = new decimal(new int[] { 50, 0, 0, 0 });
            this.numOverVoltageValue1.Leave += new System.EventHandler(this.NumericChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(573, 103);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 15);
            this.label5.TabIndex = 85;
            this.label5.Text = "V";
            // 
            // numLowVoltageValue1
            // 
            this.numLowVoltageValue1.Location = new System.Drawing.Point(412, 32);
            this.numLowVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLowVoltageValue1.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.numLowVoltageValue1.Minimum = new decimal(new int[] { 50, 0, 0, 0 });
            this.numLowVoltageValue1.Name = "numLowVoltageValue1";
            this.numLowVoltageValue1.Size = new System.Drawing.Size(159, 21);
            this.numLowVoltageValue1.TabIndex = 84;
            this.numLowVoltageValue1.Value = new decimal(new int[] { 50, 0, 0, 0 });
            this.numLowVoltageValue1.Leave += new System.EventHandler(this.NumericChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(575, 34);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(14, 15);
            this.label4.TabIndex = 83;
            this.label4.Text = "V";
            // 
            // ckFJXTime
            // 
            this.ckFJXTime.AutoSize = true;
            this.ckFJXTime.Location = new System.Drawing.Point(662, 64);
            this.ckFJXTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckFJXTime.Name = "ckFJXTime";
            this.ckFJXTime.Size = new System.Drawing.Size(110, 19);
            this.ckFJXTime.TabIndex = 81;
            this.ckFJXTime.Text = "反极性判断时间";
            this.ckFJXTime.UseVisualStyleBackColor = true;
            this.ckFJXTime.Visible = false;
            // 
            // ckGridQuityValue
            // 
            this.ckGridQuityValue.AutoSize = true;
            this.ckGridQuityValue.Location = new System.Drawing.Point(655, 310);
            this.ckGridQuityValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckGridQuityValue.Name = "ckGridQuityValue";
            this.ckGridQuityValue.Size = new System.Drawing.Size(122, 19);
            this.ckGridQuityValue.TabIndex = 80;
            this.ckGridQuityValue.Text = "电网质量判断阀值";
            this.ckGridQuityValue.UseVisualStyleBackColor = true;
            this.ckGridQuityValue.Visible = false;
            // 
            // cbOverCurrentValue
            // 
            this.cbOverCurrentValue.AutoSize = true;
            this.cbOverCurrentValue.Location = new System.Drawing.Point(72, 486);
            this.cbOverCurrentValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOverCurrentValue.Name = "cbOverCurrentValue";
            this.cbOverCurrentValue.Size = new System.Drawing.Size(74, 19);
            this.cbOverCurrentValue.TabIndex = 14;
            this.cbOverCurrentValue.Text = "电流超限";
            this.cbOverCurrentValue.UseVisualStyleBackColor = true;
            this.cbOverCurrentValue.Visible = false;
            // 
            // ckVoltageBPHDelay
            // 
            this.ckVoltageBPHDelay.AutoSize = true;
            this.ckVoltageBPHDelay.Location = new System.Drawing.Point(662, 142);
            this.ckVoltageBPHDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckVoltageBPHDelay.Name = "ckVoltageBPHDelay";
            this.ckVoltageBPHDelay.Size = new System.Drawing.Size(134, 19);
            this.ckVoltageBPHDelay.TabIndex = 13;
            this.ckVoltageBPHDelay.Text = "电压不平衡判断时间";
            this.ckVoltageBPHDelay.UseVisualStyleBackColor = true;
            this.ckVoltageBPHDelay.Visible = false;
            // 
            // ckCurrentBPHDelay
            // 
            this.ckCurrentBPHDelay.AutoSize = true;
            this.ckCurrentBPHDelay.Location = new System.Drawing.Point(660, 117);
            this.ckCurrentBPHDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCurrentBPHDelay.Name = "ckCurrentBPHDelay";
            this.ckCurrentBPHDelay.Size = new System.Drawing.Size(134, 19);
            this.ckCurrentBPHDelay.TabIndex = 12;
            this.ckCurrentBPHDelay.Text = "电流不平衡判断时间";
            this.ckCurrentBPHDelay.UseVisualStyleBackColor = true;
            this.ckCurrentBPHDelay.Visible = false;
            // 
            // ckCurrentFXDelay
            // 
            this.ckCurrentFXDelay.AutoSize = true;
            this.ckCurrentFXDelay.Location = new System.Drawing.Point(72, 424);
            this.ckCurrentFXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCurrentFXDelay.Name = "ckCurrentFXDelay";
            this.ckCurrentFXDelay.Size = new System.Drawing.Size(122, 19);
            this.ckCurrentFXDelay.TabIndex = 11;
            this.ckCurrentFXDelay.Text = "电流反向判断时间";
            this.ckCurrentFXDelay.UseVisualStyleBackColor = true;
            this.ckCurrentFXDelay.Visible = false;
            // 
            // ckNXXDelay
            // 
            this.ckNXXDelay.AutoSize = true;
            this.ckNXXDelay.Location = new System.Drawing.Point(662, 93);
            this.ckNXXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckNXXDelay.Name = "ckNXXDelay";
            this.ckNXXDelay.Size = new System.Drawing.Size(110, 19);
            this.ckNXXDelay.TabIndex = 10;
            this.ckNXXDelay.Text = "逆相序判断时间";
            this.ckNXXDelay.UseVisualStyleBackColor = true;
            this.ckNXXDelay.Visible = false;
            // 
            // cbOverLoadOpen
            // 
            this.cbOverLoadOpen.AutoSize = true;
            this.cbOverLoadOpen.Location = new System.Drawing.Point(72, 541);
            this.cbOverLoadOpen.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOverLoadOpen.Name = "cbOverLoadOpen";
            this.cbOverLoadOpen.Size = new System.Drawing.Size(134, 19);
            this.cbOverLoadOpen.TabIndex = 9;
            this.cbOverLoadOpen.Text = "超负荷拉闸持续时间";
            this.cbOverLoadOpen.UseVisualStyleBackColor = true;
            this.cbOverLoadOpen.Visible = false;
            // 
            // ckOverVoltageTime
            // 
            this.ckOverVoltageTime.AutoSize = true;
            this.ckOverVoltageTime.Location = new System.Drawing.Point(62, 128);
            this.ckOverVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverVoltageTime.Name = "ckOverVoltageTime";
            this.ckOverVoltageTime.Size = new System.Drawing.Size(98, 19);
            this.ckOverVoltageTime.TabIndex = 7;
            this.ckOverVoltageTime.Text = "过压判断延迟";
            this.ckOverVoltageTime.UseVisualStyleBackColor = true;
            // 
            // ckOverVoltageValue1
            // 
            this.ckOverVoltageValue1.AutoSize = true;
            this.ckOverVoltageValue1.Location = new System.Drawing.Point(62, 102);
            this.ckOverVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverVoltageValue1.Name = "ckOverVoltageValue1";
            this.ckOverVoltageValue1.Size = new System.Drawing.Size(98, 19);
            this.ckOverVoltageValue1.TabIndex = 5;
            this.ckOverVoltageValue1.Text = "过压判断阀值";
            this.ckOverVoltageValue1.UseVisualStyleBackColor = true;
            // 
            // ckLowVoltageTime
            // 
            this.ckLowVoltageTime.AutoSize = true;
            this.ckLowVoltageTime.Location = new System.Drawing.Point(62, 58);
            this.ckLowVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLowVoltageTime.Name = "ckLowVoltageTime";
            this.ckLowVoltageTime.Size = new System.Drawing.Size(98, 19);
            this.ckLowVoltageTime.TabIndex = 3;
            this.ckLowVoltageTime.Text = "失压判断延迟";
            this.ckLowVoltageTime.UseVisualStyleBackColor = true;
            // 
            // ckLowVoltageValue1
            // 
            this.ckLowVoltageValue1.AutoSize = true;
            this.ckLowVoltageValue1.Location = new System.Drawing.Point(62, 33);
            this.ckLowVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLowVoltageValue1.Name = "ckLowVoltageValue1";
            this.ckLowVoltageValue1.Size = new System.Drawing.Size(98, 19);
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
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1165, 49);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(254, 6);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 33);
            this.btnExportCfg.TabIndex = 38;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(134, 7);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 33);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(594, 7);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 33);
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
            this.btnReadMeter.Location = new System.Drawing.Point(14, 7);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 33);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // EventParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "EventParameter";
            this.Size = new System.Drawing.Size(1165, 844);
            this.Tag = "EventParameter";
            this.Load += new System.EventHandler(this.EventParameter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageTime)).EndInit();
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAbsenceCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAbsenceTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAbsenceVoltage)).EndInit();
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
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Range 0 to 999, so the write's three-digit format never cuts it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numLowVoltageTime;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The select-all loop scans only this group box's direct children, so every item check box
        /// must be added here to follow it.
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
        /// ckAll sits inside gbMeterPara, so the select-all loop also sets it to its own state.
        /// That causes no change and no second CheckedChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.CheckBox ckFJXTime;
        private System.Windows.Forms.CheckBox ckGridQuityValue;
        private System.Windows.Forms.Label label4;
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
        private System.Windows.Forms.NumericUpDown numCutPhaseDelay;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numOverVoltageTime;
        /// <summary>
        /// Range 50 to 500 with no decimals, so the write sends "050" to "500" and the export 5000
        /// to 50000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numOverVoltageValue1;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Range 50 to 500, the same as the over-voltage value. A value read from the meter outside
        /// this range is held to it.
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
        private System.Windows.Forms.NumericUpDown numOverLoadValue2;
        private System.Windows.Forms.CheckBox ckOverLoadValue2;
        private System.Windows.Forms.NumericUpDown nudMissNeutral;
        private System.Windows.Forms.CheckBox cbComOpen;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown nudOpenCurrent;
        private System.Windows.Forms.CheckBox cbOpenCurrent;
        private System.Windows.Forms.Label label20;
        /// <summary>
        /// Three decimal places with a range of 1 to 82.8, which exports as 10000 to 828000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numOverLoadValue;
        private System.Windows.Forms.CheckBox ckOverLoadValue;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.NumericUpDown nudOverCurrentDelay;
        private System.Windows.Forms.CheckBox cbOverCurrentDelay;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.NumericUpDown nudBypass;
        private System.Windows.Forms.CheckBox cbBtnBypass;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label12;
        /// <summary>
        /// Visible and handled by read, write and export. Its box, nudAbsenceTime, has the range 0
        /// to 999.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAbsenceTime;
        private System.Windows.Forms.CheckBox ckAbsenceVoltage;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudAbsenceCurrent;
        private System.Windows.Forms.NumericUpDown nudAbsenceTime;
        /// <summary>
        /// Range 50 to 500. Its Leave handler resets an emptied box to 50.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudAbsenceVoltage;
        /// <summary>
        /// Hidden, like its box and unit label, so select-all never checks it and only code can
        /// include it in a read, write or export.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAbsenceCurrent;
    }
}
