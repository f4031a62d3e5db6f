/*
 * Reads and writes relay settings on a DLMS meter from a WinForms panel. Each button click loads
 * link settings from sys.cfg, configures a SPODES Protocol object, handshakes, then walks a fixed
 * numbered sequence of items and skips the unchecked ones. For each item a cmdID selects a
 * Command_DLMS row, whose ClassID, dotted OBIS and Attribute are joined into a hex meter command.
 * Reads convert the reply through FormatData into a control, and writes encode control values
 * using the row's DataType. Progress goes to the owning Main_BRADENOR's log, and the stop flag is
 * cleared at the start of each session and checked between items.
 */
using System;
using Protocol;
using System.Windows.Forms;
using IniFiles;
using System.Drawing;
using Encrpty;
using System.Data;
using Database;

using Main_BRADENOR = PRIRALIO.BRADENOR.Main_BN90001;

namespace PRIRALIO.BRADENOR
{
    /// <summary>
    /// Panel that reads and writes relay settings of a DLMS meter over the configured serial link.
    /// Each command's OBIS, class and attribute come from the Command_DLMS table.
    /// </summary>
    public class RelayControl : UserControl
        {
            /// <summary>
            /// Declared as a plain Form but assigned only in the constructor, from a Main_BRADENOR.
            /// Each log call casts it back with as, which gives null for any other form type.
            /// </summary>
            private System.Windows.Forms.Form main;
            private System.Windows.Forms.Button btnReadMeter;
            private System.Windows.Forms.Button btnWriteMeter;
            private System.Windows.Forms.Panel panel1;
            private System.Windows.Forms.GroupBox gbMeterPara;
            private System.Windows.Forms.CheckBox ckAll;
            private System.Windows.Forms.Panel panel2;
            private System.Windows.Forms.CheckBox ckRelayCurrentState;
            private System.Windows.Forms.TextBox txtRelayCurrentState;
            private System.Windows.Forms.TextBox txtRelayControlState;
            private System.Windows.Forms.CheckBox ckRelayControlState;
            private System.Windows.Forms.CheckBox ckRelayAction;
            private System.Windows.Forms.RadioButton rbDisConnect;
            private System.Windows.Forms.RadioButton rbConnect;
            private System.Windows.Forms.ComboBox cbDisconnForOpenCover;
            private System.Windows.Forms.CheckBox ckDisconnForOpenCover;
            private System.Windows.Forms.Label lbMark;
            private System.Windows.Forms.TextBox txtRelayDisconReason;
            private System.Windows.Forms.CheckBox ckRelayDisconReason;
            private System.Windows.Forms.Panel panel3;
            private System.Windows.Forms.Panel panel5;
            private System.Windows.Forms.Panel pnCheck;
            private System.Windows.Forms.Label label1;
            /// <summary>
            /// The range set for these three controls in InitializeComponent bounds both what Read
            /// can show and what Write sends: 1 to 255 for the two delays, and 0 to 600 with two
            /// decimals for the over-current value.
            /// </summary>
            private System.Windows.Forms.NumericUpDown numCutPhaseDelay;
            private System.Windows.Forms.Label label2;
            private System.Windows.Forms.NumericUpDown nudOverCurrentDelay;
            private System.Windows.Forms.NumericUpDown numOverCurrentValue;
            private System.Windows.Forms.Label label10;
            private System.Windows.Forms.CheckBox cbOverLoadOpen;
            private System.Windows.Forms.CheckBox cbOverCurrentDelay;
            private System.Windows.Forms.CheckBox cbOverCurrentValue;
            /// <summary>
            /// Nothing in this class assigns components, so Dispose releases it only if some other
            /// code does.
            /// </summary>
            private System.ComponentModel.IContainer components = null;

            /// <summary>
            /// main is always a Main_BRADENOR, which the log calls below depend on when they cast
            /// it. The two flags only enable the buttons.
            /// </summary>
            public RelayControl(Main_BRADENOR m, bool canread, bool canwrite)
            {
                // InitializeComponent must run first, because the buttons and every other control
                // are created inside it.
                InitializeComponent();
                main = m;

                // The flags are applied once here. Each session's finally block re-enables its own
                // button, which is only reachable by a click while the button was enabled.
                btnReadMeter.Enabled = canread;
                btnWriteMeter.Enabled = canwrite;
            }

            /// <summary>
            /// This instance serves captions, dialog text and log words for the control's whole
            /// life.
            /// </summary>
            private Language lang = new Language();
            /// <summary>
            /// The button handlers each create a local FormatData with the same name, which hides
            /// this field inside them.
            /// </summary>
            FormatData format = new FormatData();
            MyDlg dlg = new MyDlg();
            /// <summary>
            /// Cleared at the start of each read or write. The loops return as soon as it is true.
            /// </summary>
            bool stop = false;

            /// <summary>
            /// DatabaseFunc.Kind is read once, when the control is constructed. Every Command_DLMS
            /// lookup below goes through this instance.
            /// </summary>
            DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

            /// <summary>
            /// Captions come from the language table. The DlmsCmd keys use the same IDs as the
            /// commands below.
            /// </summary>
            private void GetLocalLanguage()
            {
                // The control's own text and the select-all box share the same caption key.
                this.Text = lang.GetLanguage("RelayControl");
                this.ckAll.Text = lang.GetLanguage("RelayControl");
                this.btnReadMeter.Text = lang.GetLanguage("Read");
                this.btnWriteMeter.Text = lang.GetLanguage("Write");
                this.cbOverCurrentValue.Text = lang.GetLanguage("DlmsCmd501023") + " (" + lang.GetLanguage("CauseRelayDisconnect") + ")";
                this.cbOverCurrentDelay.Text = lang.GetLanguage("DlmsCmd501024");
                this.cbOverLoadOpen.Text = lang.GetLanguage("DlmsCmd500095");

                // The ReadOnly and WriteOnly suffixes match the loops. Items 500075, 500076 and
                // 500094 appear only in the read sequence, and the relay action appears only in
                // the write sequence.
                this.ckRelayCurrentState.Text = lang.GetLanguage("DlmsCmd500075") + " " + lang.GetLanguage("ReadOnly");
                this.ckRelayControlState.Text = lang.GetLanguage("DlmsCmd500076") + " " + lang.GetLanguage("ReadOnly");
                this.rbConnect.Text = lang.GetLanguage("DlmsCmd500079");
                this.rbDisConnect.Text = lang.GetLanguage("DlmsCmd500078");
                this.ckRelayAction.Text = lang.GetLanguage("OperaterRelay") + " " + lang.GetLanguage("WriteOnly");
                this.ckDisconnForOpenCover.Text = lang.GetLanguage("DlmsCmd501025");
                this.lbMark.Text = lang.GetLanguage("OTCMark");
                this.ckRelayDisconReason.Text = lang.GetLanguage("DlmsCmd500094") + " " + lang.GetLanguage("ReadOnly");

                // Item order is the protocol value: index 0 is sent and shown as 0, and index 1 as
                // 1.
                cbDisconnForOpenCover.Items.Add(lang.GetLanguage("Disnable"));
                cbDisconnForOpenCover.Items.Add(lang.GetLanguage("Enable"));
                // With index 0 selected, Write sends "0" for the open-cover option unless the user
                // picks the other item.
                cbDisconnForOpenCover.SelectedIndex = 0;

            }

            /// <summary>
            /// Runs on the control's Load event, so captions and fonts are applied when the control
            /// is first shown rather than in the constructor.
            /// </summary>
            private void BillingParameter_Load(object sender, EventArgs e)
            {
                GetLocalLanguage();

                // Connect is the default choice, so a relay action write sends 500079 unless
                // disconnect is selected.
                rbConnect.Checked = true;

                cbDisconnForOpenCover.Items.Clear();

                IniFiles.IniFiles iniFiles = new IniFiles.IniFiles();
                iniFiles.IniFileName = Application.StartupPath + "\\sys.cfg";
                // Font settings come from the same sys.cfg file the sessions read, and are applied
                // to this control and its children.
                FontSettingHelper.FontSettings(iniFiles, this);
            }

            /// <summary>
            /// Only checkboxes directly inside pnCheck follow ckAll. The options placed in
            /// gbMeterPara are not touched.
            /// </summary>
            private void ckAll_CheckedChanged(object sender, EventArgs e)
            {
                // Only direct children are visited. pnCheck holds four checkboxes, and the
                // disconnect-reason box among them is hidden in InitializeComponent.
                foreach (Control c in pnCheck.Controls)
                {
                    CheckBox cb = c as CheckBox;
                    if (cb != null)
                    {
                        // Hidden options, such as the disconnect-reason box, stay unchecked, so
                        // Read never runs their steps.
                        if (cb.Visible == false)
                            continue;

                        // In WinForms, Visible also reads false while any parent is hidden.
                        // Toggling the select-all box before the control is shown would therefore
                        // skip every box.
                        cb.Checked = ckAll.Checked;
                    }
                }
            }

            /// <summary>
            /// Reads each checked item in a fixed order over one session. Link settings are read
            /// from sys.cfg on every click, with the defaults shown.
            /// </summary>
            private void btnReadMeter_Click(object sender, EventArgs e)
            {
                //读取通讯参数
                IniFiles.IniFiles iniFiles = new IniFiles.IniFiles();
                iniFiles.IniFileName = Application.StartupPath + "\\sys.cfg";
                // Missing keys fall back to the defaults shown. A non-numeric entry makes
                // Convert.ToInt32 throw FormatException here, before the try block, so the cursor,
                // the button and the port are never touched.
                string COM = iniFiles.ReadStrValue("COM", "COM", "COM1");
                int BaudRage = Convert.ToInt32(iniFiles.ReadStrValue("COM", "BaudRate", "1200"));
                int SleeppingTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
                int WaittingTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "WaittingTime", "1500"));
                uint loopNums = Convert.ToUInt32(iniFiles.ReadStrValue("Config", "LoopNums", "1"));

                // The flag is cleared before the session, so a stop left over from an earlier run
                // does not end this one at once.
                stop = false;

                Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.SPODES);
                // Convert.ToBoolean accepts only "True" or "False", in any letter case. Any other
                // text throws FormatException, still before the try block.
                p.RS485 = Convert.ToBoolean(iniFiles.ReadStrValue("COM", "RS485", "False"));

                string MeterNo = iniFiles.ReadStrValue("Config", "MeterNo", "");
                string PriAddr = iniFiles.ReadStrValue("Config", "PriAddr", "32");
                string MeterAddr = iniFiles.ReadStrValue("Config", "MeterAddr", "");
                string Password = iniFiles.ReadStrValue("Config", "Password", "");

                // The port and baud rate are set before the addresses and password. All of them
                // must be in place before ShakingHand opens the session.
                p.SetCom(COM, BaudRage);
                // Addresses are padded to two digits: "5" becomes "05" and an empty MeterAddr
                // becomes "00".
                p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
                p.Password = Password;
                p.HLSkey = null;
                p.SleeppingTime = SleeppingTime;
                p.WaittingTime = WaittingTime;
                string errInfo = "";

                // This local hides the format field, so the read loop uses a fresh FormatData
                // instance.
                FormatData format = new FormatData();

                // Every exit, including handshake failure and stop, passes through the finally
                // block.
                try
                {
                    // The read button is disabled because DoEvents below can dispatch clicks.
                    // Without this, a second read could start inside the first one. The write
                    // button keeps its state.
                    this.Cursor = Cursors.WaitCursor;
                    btnReadMeter.Enabled = false;
                    (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                    // On handshake failure, errInfo is used as a language key for the error
                    // dialog.
                    if (!p.ShakingHand(ref errInfo))
                    {
                        (main as Main_BRADENOR).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        dlg.ErrorDlg(lang.GetLanguage(errInfo));

                        return;
                    }

                    (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    //主流程
                    string txtReturn = string.Empty;
                    string Obis = string.Empty;
                    string cmd = string.Empty;

                    // num fixes the read order and the command for each step: 0 is 501025, 1 is
                    // 500075, 2 is 500076, 3 is 500094, 4 is 501023, 5 is 501024, and 6 is 500095.
                    for (int num = 0; num < 7; num++)
                    {
                        // Pumps window messages between commands so the log repaints. Other queued
                        // UI events, including clicks, can run here.
                        Application.DoEvents();
                        // Returning here still runs the finally block, so the meter is reset and
                        // the port closed.
                        if (stop == true)
                            return;

                        // Every case assigns cmdID before the lookup. A num value without a case
                        // would query CmdID 0.
                        int cmdID = 0;
                        switch (num)
                        {
                            case 0:

                                if (ckDisconnForOpenCover.Checked == false)
                                    continue;

                                cmdID = 501025;
                                (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, ckDisconnForOpenCover.Text + "......");
                                break;
                            // Setting cmdID before the check has no effect, because an unchecked
                            // item continues before it is used.
                            case 1:

                                cmdID = 500075;
                                if (ckRelayCurrentState.Checked == false)
                                    continue;

                                (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, ckRelayCurrentState.Text + "......");
                                break;
                            case 2:

                                if (ckRelayControlState.Checked == false)
                                    continue;

                                cmdID = 500076;
                                (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, ckRelayControlState.Text + "......");
                                break;
                            case 3:

                                if (ckRelayDisconReason.Checked == false)
                                    continue;

                                cmdID = 500094;
                                (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, ckRelayDisconReason.Text + "......");
                                break;
                            case 4:
                                cmdID = 501023;

                                if (cbOverCurrentValue.Checked == false)
                                    continue;

                                (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                                break;
                            case 5:
                                cmdID = 501024;

                                if (cbOverCurrentDelay.Checked == false)
                                    continue;

                                (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                                break;
                            case 6:
                                cmdID = 500095;

                                if (cbOverLoadOpen.Checked == false)
                                    continue;

                                (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                                break;
                        }

                        // Only an int is formatted into the query, so its text is always digits.
                        cmd = "Select * From Command_DLMS Where CmdID={0}";
                        cmd = string.Format(cmd, cmdID);

                        // Only Rows[0] is used below. If several rows share an ID, the first one
                        // returned wins.
                        DataTable dt = database.GetTable(cmd);
                        // An ID missing from Command_DLMS is skipped silently. Its "......" log
                        // line has already been written, with no result after it.
                        if (dt.Rows.Count == 0)
                            continue;

                        string strConvert = "";
                        int scaler = 0;

                        Obis = dt.Rows[0]["Obis"].ToString();
                        // CmdID from the row equals the loop's cmdID, because the query filters on
                        // it. This row value is what the formatter receives.
                        int CmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                        // Each dotted OBIS part becomes two hex digits, so "1.0.1.8.0.255" gives
                        // "0100010800FF". A part above 255 throws OverflowException and a
                        // non-numeric part throws FormatException. Neither is caught here; the
                        // finally block still closes the port.
                        string[] tmpArray = Obis.Split('.');
                        Obis = "";

                        for (int i = 0; i < tmpArray.Length; i++)
                            Obis += Convert.ToByte(tmpArray[i]).ToString("X2");

                        // The meter command is ClassID + OBIS hex + Attribute, taken from the
                        // table as stored. For example, "0003" + "0100010800FF" + "0200".
                        cmd = dt.Rows[0]["ClassID"].ToString() + Obis + dt.Rows[0]["Attribute"].ToString();

                        // A blank or non-numeric scaler cell makes Convert.ToInt16 throw
                        // FormatException. Nothing here catches it; only the finally block runs.
                        scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                        // This database unit text is used unless the attribute 3 read below
                        // replaces it.
                        strConvert = dt.Rows[0]["DataUnits"].ToString();

                        string classid = dt.Rows[0]["ClassID"].ToString();
                        // For class 0003 and 0004 with attribute 0200, the DLMS value is attribute
                        // 2 and its scaler and unit are attribute 3 (0300). They are read first
                        // and replace the database scaler and unit.
                        if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                        {
                            string s1 = dt.Rows[0]["ClassID"].ToString() + Obis + "0300";
                            p.MeterCmd = s1;
                            // MeterCmd here holds the attribute 3 command. It is overwritten
                            // before the value read.
                            txtReturn = p.Read();
                            // If the scaler read fails, the value read is skipped as well, so no
                            // value is shown with the wrong scaler.
                            if (txtReturn == "" || txtReturn == null)
                            {
                                (main as Main_BRADENOR).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");

                                continue;
                            }

                            txtReturn = format.GetDetailData_DLMS(txtReturn);

                            // The result must hold at least two comma-separated fields, the scaler
                            // and then the unit code. With fewer, tmp[1] throws.
                            string[] tmp = txtReturn.Split(',');

                            // For example, a converted result of "-1,33" sets the scaler to -1 and
                            // passes byte 33 to GetDlmsUnit for the unit text.
                            scaler = Convert.ToInt16(tmp[0]);

                            strConvert = format.GetDlmsUnit(Convert.ToByte(tmp[1]));

                        }

                        p.MeterCmd = cmd;
                        // An empty or null reply counts as a failure. The error is logged and the
                        // loop moves to the next step without changing any control.
                        txtReturn = p.Read();
                        if (txtReturn == "" || txtReturn == null)
                        {
                            (main as Main_BRADENOR).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                            continue;
                        }

                        (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        // The value is shared by the numeric steps 4 to 6. Each one assigns it
                        // before use.
                        decimal tmpValue = 0;

                        // This switch is keyed by the same num as the first switch, so both must
                        // keep the same index-to-command order.
                        switch (num)
                        {
                            case 0:
                                // Only 1 selects item 1; every other value selects item 0. This
                                // relies on the item order set in GetLocalLanguage.
                                byte b = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(CmdID, txtReturn, scaler, strConvert));
                                if (b == 1)
                                    cbDisconnForOpenCover.SelectedIndex = 1;
                                else
                                    cbDisconnForOpenCover.SelectedIndex = 0;

                                break;

                            case 1:

                                // The formatter output for this CmdID, with the scaler and unit
                                // applied, is shown as text without further parsing.
                                txtRelayCurrentState.Text = format.GetDetailDataWithScalerAndUnit(CmdID, txtReturn, scaler, strConvert);

                                break;
                            case 2:

                                txtRelayControlState.Text = format.GetDetailDataWithScalerAndUnit(CmdID, txtReturn, scaler, strConvert);

                                break;
                            case 3:

                                // b is declared in case 0, but switch sections share one scope, so
                                // case 3 can assign it. Convert.ToByte throws on text that is not
                                // a whole number from 0 to 255.
                                b = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(CmdID, txtReturn, scaler, strConvert));
                                // Codes not listed here, such as 0, 10 to 15 or above 16, leave
                                // the text box showing its previous content.
                                switch (b)
                                {
                                    case 1:
                                        txtRelayDisconReason.Text = lang.GetLanguage("OverLoad");
                                        break;
                                    case 2:
                                        txtRelayDisconReason.Text = lang.GetLanguage("E2Error");
                                        break;
                                    case 3:
                                        txtRelayDisconReason.Text = lang.GetLanguage("TerminalOpened");
                                        break;
                                    case 4:
                                        txtRelayDisconReason.Text = lang.GetLanguage("CreditWarning");
                                        break;
                                    case 5:
                                        txtRelayDisconReason.Text = lang.GetLanguage("ComDisconnect");
                                        break;
                                    case 6:
                                        txtRelayDisconReason.Text = lang.GetLanguage("CreditFinish");
                                        break;
                                    case 7:
                                        txtRelayDisconReason.Text = lang.GetLanguage("CreditFinish2");
                                        break;
                                    case 8:
                                        txtRelayDisconReason.Text = lang.GetLanguage("OverVoltage");
                                        break;
                                    case 9:
                                        txtRelayDisconReason.Text = lang.GetLanguage("STSRelayTest");
                                        break;
                                    case 16:
                                        txtRelayDisconReason.Text = lang.GetLanguage("Connect");
                                        break;

                                }

                                break;

                            case 4:

                                // Passing an empty unit keeps the text numeric so
                                // Convert.ToDecimal can parse it in the current culture.
                                tmpValue = Convert.ToDecimal(format.GetDetailDataWithScalerAndUnit(CmdID, txtReturn, scaler, ""));

                                // Values below Minimum are raised to it and values above Maximum,
                                // which is 600 here and 255 for the two delays, lowered to it.
                                numOverCurrentValue.Value = ClampToRange(numOverCurrentValue, tmpValue);

                                break;

                            case 5:

                                // The conversion and clamping are the same as for the over-current
                                // value, using the delay control's own range.
                                tmpValue = Convert.ToDecimal(format.GetDetailDataWithScalerAndUnit(CmdID, txtReturn, scaler, ""));

                                nudOverCurrentDelay.Value = ClampToRange(nudOverCurrentDelay, tmpValue);

                                break;

                            case 6:

                                // The same conversion is applied for the overload duration,
                                // clamped to 1 to 255.
                                tmpValue = Convert.ToDecimal(format.GetDetailDataWithScalerAndUnit(CmdID, txtReturn, scaler, ""));

                                numCutPhaseDelay.Value = ClampToRange(numCutPhaseDelay, tmpValue);

                                break;
                        }
                    }


                }
                finally
                {
                    // The meter is reset while the port is still open, then the port is closed.
                    p.ResetMeter();
                    p.CloseCom();

                    this.Cursor = Cursors.Default;
                    // The button is re-enabled on every exit path, including handshake failure and
                    // stop.
                    btnReadMeter.Enabled = true;
                }
            }

            /// <summary>
            /// Writes each checked item in a fixed order over one session, using the same link
            /// settings and teardown as the read.
            /// </summary>
            private void btnWriteMeter_Click(object sender, EventArgs e)
            {
                //读取通讯参数
                IniFiles.IniFiles iniFiles = new IniFiles.IniFiles();
                // The link setup repeats the read handler line for line. A change to a key or
                // default must be made in both handlers to keep reads and writes on the same link.
                iniFiles.IniFileName = Application.StartupPath + "\\sys.cfg";
                string COM = iniFiles.ReadStrValue("COM", "COM", "COM1");
                int BaudRage = Convert.ToInt32(iniFiles.ReadStrValue("COM", "BaudRate", "1200"));
                int SleeppingTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
                int WaittingTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "WaittingTime", "1500"));
                uint loopNums = Convert.ToUInt32(iniFiles.ReadStrValue("Config", "LoopNums", "1"));

                stop = false;

                Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.SPODES);
                p.RS485 = Convert.ToBoolean(iniFiles.ReadStrValue("COM", "RS485", "False"));

                string MeterNo = iniFiles.ReadStrValue("Config", "MeterNo", "");
                string PriAddr = iniFiles.ReadStrValue("Config", "PriAddr", "32");
                string MeterAddr = iniFiles.ReadStrValue("Config", "MeterAddr", "");
                string Password = iniFiles.ReadStrValue("Config", "Password", "");

                p.SetCom(COM, BaudRage);
                p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
                p.Password = Password;
                p.HLSkey = null;
                p.SleeppingTime = SleeppingTime;
                p.WaittingTime = WaittingTime;
                string errInfo = "";

                // As in the read handler, this local hides the format field.
                FormatData format = new FormatData();

                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Only the write button is disabled, so a read click can still be dispatched
                    // by DoEvents during a write session.
                    btnWriteMeter.Enabled = false;
                    (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                    if (!p.ShakingHand(ref errInfo))
                    {
                        (main as Main_BRADENOR).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        dlg.ErrorDlg(lang.GetLanguage(errInfo));

                        return;
                    }

                    (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    //主流程
                    string txtReturn = string.Empty;
                    string Obis = string.Empty;
                    string cmd = string.Empty;
                    // Holds the text value for the current item. Each case sets it before the item
                    // is packed.
                    string cmdData = string.Empty;

                    // Order: open-cover disconnect, relay connect or disconnect, over-current
                    // value, over-current delay, overload duration.
                    for (int num = 0; num < 5; num++)
                    {
                        Application.DoEvents();
                        if (stop == true)
                            return;

                        int cmdID = 0;
                        // Write order by num: 0 is 501025, 1 is 500079 or 500078, 2 is 501023, 3
                        // is 501024, and 4 is 500095. The cases 3 and 4 here correspond to the
                        // read loop's cases 5 and 6.
                        switch (num)
                        {
                            case 0:

                                if (ckDisconnForOpenCover.Checked == false)
                                    continue;

                                cmdID = 501025;

                                (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, ckDisconnForOpenCover.Text + "......");

                                // The selected index is written as the value: "0" or "1", or "-1"
                                // if nothing is selected.
                                cmdData = cbDisconnForOpenCover.SelectedIndex.ToString();
                                break;
                            case 1:

                                if (ckRelayAction.Checked == false)
                                    continue;

                                // Connect sends 500079 and anything else sends 500078. The log key
                                // is built from the ID, so each ID needs a "DlmsCmd" language
                                // entry.
                                if (rbConnect.Checked == true)
                                    cmdID = 500079;
                                else
                                    cmdID = 500078;

                                (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd" + cmdID.ToString()) + "......");

                                // The action carries a fixed "00" argument.
                                cmdData = "00";

                                break;
                            case 2:

                                if (cbOverCurrentValue.Checked == false)
                                    continue;

                                cmdID = 501023;

                                (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");

                                // Amps go to the meter as hundredths, truncated: 12.345 becomes
                                // "1234" and 600 becomes "60000".
                                cmdData = ((int)(numOverCurrentValue.Value * 100)).ToString();
                                break;
                            case 3:

                                if (cbOverCurrentDelay.Checked == false)
                                    continue;

                                cmdID = 501024;

                                (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");

                                // Whole minutes, 1 to 255, as set by the control's range.
                                cmdData = ((int)nudOverCurrentDelay.Value).ToString();
                                break;
                            case 4:

                                if (cbOverLoadOpen.Checked == false)
                                    continue;

                                cmdID = 500095;

                                (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");

                                // The control has no decimal places, so this is a whole number
                                // from 1 to 255.
                                cmdData = numCutPhaseDelay.Value.ToString();
                                break;
                        }

                        cmd = "Select * From Command_DLMS Where CmdID={0}";
                        cmd = string.Format(cmd, cmdID);

                        DataTable dt = database.GetTable(cmd);
                        // A missing row skips the item silently, as in the read loop, leaving its
                        // "......" log line without a result.
                        if (dt.Rows.Count == 0)
                            continue;

                        // A blank or non-numeric DataType cell throws FormatException, which ends
                        // the session through the finally block.
                        int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                        Obis = dt.Rows[0]["Obis"].ToString();
                        string[] tmpArray = Obis.Split('.');
                        Obis = "";

                        for (int i = 0; i < tmpArray.Length; i++)
                            Obis += Convert.ToByte(tmpArray[i]).ToString("X2");

                        // txtReturn is reused here to hold the meter command string, not a reply.
                        txtReturn = dt.Rows[0]["ClassID"].ToString() + Obis + dt.Rows[0]["Attribute"].ToString();

                        // Write_YN from the table decides whether the meter gets a write or an
                        // action for this command.
                        p.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                        p.MeterCmd = txtReturn;
                        // DataType from the table selects how the text value is encoded.
                        p.WriteData = format.PackDlmsFormatData(cmdData, datatype);

                        // Write uses the WriteOrAction, MeterCmd and WriteData values set just
                        // above. All three are reassigned for every item, so no value carries over
                        // from the previous one.
                        bool success = p.Write();
                        // A failed item is logged and the loop goes on, so the other selected
                        // items are still sent.
                        if (!success)
                        {
                            (main as Main_BRADENOR).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");

                            continue;
                        }

                        (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        //合闸时需额外下发强制继电器指令，客户需求
                        if(cmdID == 500079)
                        {
                            // Reached only after the connect write succeeded, because a failed
                            // write continues above.
                            p.WriteOrAction = 1;
                            // A fixed command and data pair is sent with WriteOrAction 1, outside
                            // the Command_DLMS lookup, and only after a connect.
                            p.MeterCmd = "0046000060030AFF0400";
                            p.WriteData = "1603";

                            success = p.Write();
                        }
                    }
                }
                finally
                {
                    // The teardown matches the read session: the meter is reset, then the port is
                    // closed, on every exit path after the try begins.
                    p.ResetMeter();
                    p.CloseCom();

                    this.Cursor = Cursors.Default;
                    btnWriteMeter.Enabled = true;
                }
            }

            /// <summary>
            /// Wired to the group box's Enter event. The body is empty, so focus entering the group
            /// box has no effect.
            /// </summary>
            private void gbMeterPara_Enter(object sender, EventArgs e)
            {

            }

            /// <summary>
            /// Only when disposing is true are managed components released. base.Dispose runs in
            /// both cases.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                // The base UserControl disposal also disposes the child controls added in
                // InitializeComponent.
                base.Dispose(disposing);
            }

            /// <summary>
            /// Only the relay current state, control state and relay action rows are visible. The
            /// other options stay hidden, so their steps run only if they are made visible and
            /// checked.
            /// </summary>
            private void InitializeComponent()
            {
                this.panel1 = new System.Windows.Forms.Panel();
                this.gbMeterPara = new System.Windows.Forms.GroupBox();
                this.ckAll = new System.Windows.Forms.CheckBox();
                this.panel3 = new System.Windows.Forms.Panel();
                this.panel5 = new System.Windows.Forms.Panel();
                this.label1 = new System.Windows.Forms.Label();
                this.numCutPhaseDelay = new System.Windows.Forms.NumericUpDown();
                this.label2 = new System.Windows.Forms.Label();
                this.nudOverCurrentDelay = new System.Windows.Forms.NumericUpDown();
                this.numOverCurrentValue = new System.Windows.Forms.NumericUpDown();
                this.label10 = new System.Windows.Forms.Label();
                this.txtRelayDisconReason = new System.Windows.Forms.TextBox();
                this.rbDisConnect = new System.Windows.Forms.RadioButton();
                this.txtRelayCurrentState = new System.Windows.Forms.TextBox();
                this.txtRelayControlState = new System.Windows.Forms.TextBox();
                this.rbConnect = new System.Windows.Forms.RadioButton();
                this.pnCheck = new System.Windows.Forms.Panel();
                this.cbOverLoadOpen = new System.Windows.Forms.CheckBox();
                this.cbOverCurrentDelay = new System.Windows.Forms.CheckBox();
                this.cbOverCurrentValue = new System.Windows.Forms.CheckBox();
                this.ckRelayAction = new System.Windows.Forms.CheckBox();
                this.ckRelayCurrentState = new System.Windows.Forms.CheckBox();
                this.ckRelayDisconReason = new System.Windows.Forms.CheckBox();
                this.ckRelayControlState = new System.Windows.Forms.CheckBox();
                this.lbMark = new System.Windows.Forms.Label();
                this.cbDisconnForOpenCover = new System.Windows.Forms.ComboBox();
                this.ckDisconnForOpenCover = new System.Windows.Forms.CheckBox();
                this.panel2 = new System.Windows.Forms.Panel();
                this.btnWriteMeter = new System.Windows.Forms.Button();
                this.btnReadMeter = new System.Windows.Forms.Button();
                this.panel1.SuspendLayout();
                this.gbMeterPara.SuspendLayout();
                this.panel3.SuspendLayout();
                this.panel5.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseDelay)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.nudOverCurrentDelay)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.numOverCurrentValue)).BeginInit();
                this.pnCheck.SuspendLayout();
                this.panel2.SuspendLayout();
                this.SuspendLayout();
                // 
                // panel1
                // 
                this.panel1.Controls.Add(this.gbMeterPara);
                this.panel1.Controls.Add(this.panel2);
                this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.panel1.Location = new System.Drawing.Point(0, 0);
                this.panel1.Name = "panel1";
                this.panel1.Size = new System.Drawing.Size(847, 566);
                this.panel1.TabIndex = 3;
                // 
                // gbMeterPara
                // 
                this.gbMeterPara.Controls.Add(this.cbOverLoadOpen);
                this.gbMeterPara.Controls.Add(this.cbOverCurrentDelay);
                this.gbMeterPara.Controls.Add(this.label1);
                this.gbMeterPara.Controls.Add(this.cbOverCurrentValue);
                this.gbMeterPara.Controls.Add(this.ckAll);
                this.gbMeterPara.Controls.Add(this.numCutPhaseDelay);
                this.gbMeterPara.Controls.Add(this.label2);
                this.gbMeterPara.Controls.Add(this.panel3);
                this.gbMeterPara.Controls.Add(this.nudOverCurrentDelay);
                this.gbMeterPara.Controls.Add(this.lbMark);
                this.gbMeterPara.Controls.Add(this.numOverCurrentValue);
                this.gbMeterPara.Controls.Add(this.cbDisconnForOpenCover);
                this.gbMeterPara.Controls.Add(this.label10);
                this.gbMeterPara.Controls.Add(this.ckDisconnForOpenCover);
                this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
                this.gbMeterPara.Location = new System.Drawing.Point(0, 49);
                this.gbMeterPara.Name = "gbMeterPara";
                this.gbMeterPara.Size = new System.Drawing.Size(847, 517);
                this.gbMeterPara.TabIndex = 1;
                this.gbMeterPara.TabStop = false;
                this.gbMeterPara.Enter += new System.EventHandler(this.gbMeterPara_Enter);
                // 
                // ckAll
                // 
                this.ckAll.AutoSize = true;
                this.ckAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.ckAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
                this.ckAll.Location = new System.Drawing.Point(12, 3);
                this.ckAll.Name = "ckAll";
                this.ckAll.Size = new System.Drawing.Size(87, 16);
                this.ckAll.TabIndex = 0;
                this.ckAll.Text = "checkBox1";
                this.ckAll.UseVisualStyleBackColor = true;
                this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
                // 
                // panel3
                // 
                this.panel3.AutoScroll = true;
                this.panel3.Controls.Add(this.panel5);
                this.panel3.Controls.Add(this.pnCheck);
                this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
                this.panel3.Location = new System.Drawing.Point(3, 17);
                this.panel3.Name = "panel3";
                this.panel3.Size = new System.Drawing.Size(841, 358);
                this.panel3.TabIndex = 20;
                // 
                // panel5
                // 
                this.panel5.AutoScroll = true;
                this.panel5.Controls.Add(this.txtRelayDisconReason);
                this.panel5.Controls.Add(this.rbDisConnect);
                this.panel5.Controls.Add(this.txtRelayCurrentState);
                this.panel5.Controls.Add(this.txtRelayControlState);
                this.panel5.Controls.Add(this.rbConnect);
                this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
                this.panel5.Location = new System.Drawing.Point(134, 0);
                this.panel5.Name = "panel5";
                this.panel5.Size = new System.Drawing.Size(707, 358);
                this.panel5.TabIndex = 1;
                // 
                // label1
                // 
                this.label1.AutoSize = true;
                this.label1.Location = new System.Drawing.Point(337, 477);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(29, 12);
                this.label1.TabIndex = 197;
                this.label1.Text = "min.";
                this.label1.Visible = false;
                // 
                // numCutPhaseDelay
                // 
                this.numCutPhaseDelay.Location = new System.Drawing.Point(169, 473);
                this.numCutPhaseDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                this.numCutPhaseDelay.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
                this.numCutPhaseDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
                this.numCutPhaseDelay.Name = "numCutPhaseDelay";
                this.numCutPhaseDelay.Size = new System.Drawing.Size(152, 21);
                this.numCutPhaseDelay.TabIndex = 196;
                this.numCutPhaseDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
                this.numCutPhaseDelay.Visible = false;
                // 
                // label2
                // 
                this.label2.AutoSize = true;
                this.label2.Location = new System.Drawing.Point(337, 443);
                this.label2.Name = "label2";
                this.label2.Size = new System.Drawing.Size(23, 12);
                this.label2.TabIndex = 195;
                this.label2.Text = "min";
                this.label2.Visible = false;
                // 
                // nudOverCurrentDelay
                // 
                this.nudOverCurrentDelay.Location = new System.Drawing.Point(169, 439);
                this.nudOverCurrentDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                this.nudOverCurrentDelay.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
                this.nudOverCurrentDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
                this.nudOverCurrentDelay.Name = "nudOverCurrentDelay";
                this.nudOverCurrentDelay.Size = new System.Drawing.Size(152, 21);
                this.nudOverCurrentDelay.TabIndex = 194;
                this.nudOverCurrentDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
                this.nudOverCurrentDelay.Visible = false;
                // 
                // numOverCurrentValue
                // 
                this.numOverCurrentValue.DecimalPlaces = 2;
                this.numOverCurrentValue.Location = new System.Drawing.Point(169, 405);
                this.numOverCurrentValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                this.numOverCurrentValue.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
                this.numOverCurrentValue.Name = "numOverCurrentValue";
                this.numOverCurrentValue.Size = new System.Drawing.Size(152, 21);
                this.numOverCurrentValue.TabIndex = 193;
                this.numOverCurrentValue.Visible = false;
                // 
                // label10
                // 
                this.label10.AutoSize = true;
                this.label10.Location = new System.Drawing.Point(337, 409);
                this.label10.Name = "label10";
                this.label10.Size = new System.Drawing.Size(11, 12);
                this.label10.TabIndex = 192;
                this.label10.Text = "A";
                this.label10.Visible = false;
                // 
                // txtRelayDisconReason
                // 
                this.txtRelayDisconReason.Location = new System.Drawing.Point(3, 166);
                this.txtRelayDisconReason.Name = "txtRelayDisconReason";
                this.txtRelayDisconReason.ReadOnly = true;
                this.txtRelayDisconReason.Size = new System.Drawing.Size(399, 21);
                this.txtRelayDisconReason.TabIndex = 19;
                this.txtRelayDisconReason.Visible = false;
                // 
                // rbDisConnect
                // 
                this.rbDisConnect.AutoSize = true;
                this.rbDisConnect.Location = new System.Drawing.Point(6, 134);
                this.rbDisConnect.Name = "rbDisConnect";
                this.rbDisConnect.Size = new System.Drawing.Size(47, 16);
                this.rbDisConnect.TabIndex = 13;
                this.rbDisConnect.TabStop = true;
                this.rbDisConnect.Text = "断开";
                this.rbDisConnect.UseVisualStyleBackColor = true;
                // 
                // txtRelayCurrentState
                // 
                this.txtRelayCurrentState.Location = new System.Drawing.Point(6, 35);
                this.txtRelayCurrentState.Name = "txtRelayCurrentState";
                this.txtRelayCurrentState.ReadOnly = true;
                this.txtRelayCurrentState.Size = new System.Drawing.Size(149, 21);
                this.txtRelayCurrentState.TabIndex = 6;
                // 
                // txtRelayControlState
                // 
                this.txtRelayControlState.Location = new System.Drawing.Point(6, 69);
                this.txtRelayControlState.Name = "txtRelayControlState";
                this.txtRelayControlState.ReadOnly = true;
                this.txtRelayControlState.Size = new System.Drawing.Size(149, 21);
                this.txtRelayControlState.TabIndex = 8;
                // 
                // rbConnect
                // 
                this.rbConnect.AutoSize = true;
                this.rbConnect.Location = new System.Drawing.Point(6, 105);
                this.rbConnect.Name = "rbConnect";
                this.rbConnect.Size = new System.Drawing.Size(47, 16);
                this.rbConnect.TabIndex = 12;
                this.rbConnect.TabStop = true;
                this.rbConnect.Text = "合上";
                this.rbConnect.UseVisualStyleBackColor = true;
                // 
                // pnCheck
                // 
                this.pnCheck.AutoScroll = true;
                this.pnCheck.AutoSize = true;
                this.pnCheck.Controls.Add(this.ckRelayAction);
                this.pnCheck.Controls.Add(this.ckRelayCurrentState);
                this.pnCheck.Controls.Add(this.ckRelayDisconReason);
                this.pnCheck.Controls.Add(this.ckRelayControlState);
                this.pnCheck.Dock = System.Windows.Forms.DockStyle.Left;
                this.pnCheck.Location = new System.Drawing.Point(0, 0);
                this.pnCheck.Name = "pnCheck";
                this.pnCheck.Size = new System.Drawing.Size(134, 358);
                this.pnCheck.TabIndex = 0;
                // 
                // cbOverLoadOpen
                // 
                this.cbOverLoadOpen.AutoSize = true;
                this.cbOverLoadOpen.Location = new System.Drawing.Point(49, 477);
                this.cbOverLoadOpen.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                this.cbOverLoadOpen.Name = "cbOverLoadOpen";
                this.cbOverLoadOpen.Size = new System.Drawing.Size(132, 16);
                this.cbOverLoadOpen.TabIndex = 181;
                this.cbOverLoadOpen.Text = "超负荷拉闸持续时间";
                this.cbOverLoadOpen.UseVisualStyleBackColor = true;
                this.cbOverLoadOpen.Visible = false;
                // 
                // cbOverCurrentDelay
                // 
                this.cbOverCurrentDelay.AutoSize = true;
                this.cbOverCurrentDelay.Location = new System.Drawing.Point(49, 443);
                this.cbOverCurrentDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                this.cbOverCurrentDelay.Name = "cbOverCurrentDelay";
                this.cbOverCurrentDelay.Size = new System.Drawing.Size(120, 16);
                this.cbOverCurrentDelay.TabIndex = 180;
                this.cbOverCurrentDelay.Text = "电流超限判断时间";
                this.cbOverCurrentDelay.UseVisualStyleBackColor = true;
                this.cbOverCurrentDelay.Visible = false;
                // 
                // cbOverCurrentValue
                // 
                this.cbOverCurrentValue.AutoSize = true;
                this.cbOverCurrentValue.Location = new System.Drawing.Point(49, 409);
                this.cbOverCurrentValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                this.cbOverCurrentValue.Name = "cbOverCurrentValue";
                this.cbOverCurrentValue.Size = new System.Drawing.Size(72, 16);
                this.cbOverCurrentValue.TabIndex = 179;
                this.cbOverCurrentValue.Text = "电流超限";
                this.cbOverCurrentValue.UseVisualStyleBackColor = true;
                this.cbOverCurrentValue.Visible = false;
                // 
                // ckRelayAction
                // 
                this.ckRelayAction.AutoSize = true;
                this.ckRelayAction.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.ckRelayAction.ForeColor = System.Drawing.SystemColors.ControlText;
                this.ckRelayAction.Location = new System.Drawing.Point(23, 106);
                this.ckRelayAction.Name = "ckRelayAction";
                this.ckRelayAction.Size = new System.Drawing.Size(84, 16);
                this.ckRelayAction.TabIndex = 11;
                this.ckRelayAction.Text = "继电器控制";
                this.ckRelayAction.UseVisualStyleBackColor = true;
                // 
                // ckRelayCurrentState
                // 
                this.ckRelayCurrentState.AutoSize = true;
                this.ckRelayCurrentState.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.ckRelayCurrentState.ForeColor = System.Drawing.SystemColors.ControlText;
                this.ckRelayCurrentState.Location = new System.Drawing.Point(22, 37);
                this.ckRelayCurrentState.Name = "ckRelayCurrentState";
                this.ckRelayCurrentState.Size = new System.Drawing.Size(108, 16);
                this.ckRelayCurrentState.TabIndex = 5;
                this.ckRelayCurrentState.Text = "继电器当前状态";
                this.ckRelayCurrentState.UseVisualStyleBackColor = true;
                // 
                // ckRelayDisconReason
                // 
                this.ckRelayDisconReason.AutoSize = true;
                this.ckRelayDisconReason.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.ckRelayDisconReason.ForeColor = System.Drawing.SystemColors.ControlText;
                this.ckRelayDisconReason.Location = new System.Drawing.Point(23, 169);
                this.ckRelayDisconReason.Name = "ckRelayDisconReason";
                this.ckRelayDisconReason.Size = new System.Drawing.Size(108, 16);
                this.ckRelayDisconReason.TabIndex = 18;
                this.ckRelayDisconReason.Text = "继电器拉闸原因";
                this.ckRelayDisconReason.UseVisualStyleBackColor = true;
                this.ckRelayDisconReason.Visible = false;
                // 
                // ckRelayControlState
                // 
                this.ckRelayControlState.AutoSize = true;
                this.ckRelayControlState.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.ckRelayControlState.ForeColor = System.Drawing.SystemColors.ControlText;
                this.ckRelayControlState.Location = new System.Drawing.Point(22, 70);
                this.ckRelayControlState.Name = "ckRelayControlState";
                this.ckRelayControlState.Size = new System.Drawing.Size(108, 16);
                this.ckRelayControlState.TabIndex = 7;
                this.ckRelayControlState.Text = "继电器控制状态";
                this.ckRelayControlState.UseVisualStyleBackColor = true;
                // 
                // lbMark
                // 
                this.lbMark.AutoSize = true;
                this.lbMark.ForeColor = System.Drawing.Color.Blue;
                this.lbMark.Location = new System.Drawing.Point(416, 385);
                this.lbMark.Name = "lbMark";
                this.lbMark.Size = new System.Drawing.Size(41, 12);
                this.lbMark.TabIndex = 17;
                this.lbMark.Text = "label1";
                this.lbMark.Visible = false;
                // 
                // cbDisconnForOpenCover
                // 
                this.cbDisconnForOpenCover.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cbDisconnForOpenCover.FormattingEnabled = true;
                this.cbDisconnForOpenCover.Location = new System.Drawing.Point(260, 381);
                this.cbDisconnForOpenCover.Name = "cbDisconnForOpenCover";
                this.cbDisconnForOpenCover.Size = new System.Drawing.Size(147, 20);
                this.cbDisconnForOpenCover.TabIndex = 16;
                this.cbDisconnForOpenCover.Visible = false;
                // 
                // ckDisconnForOpenCover
                // 
                this.ckDisconnForOpenCover.AutoSize = true;
                this.ckDisconnForOpenCover.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                this.ckDisconnForOpenCover.ForeColor = System.Drawing.SystemColors.ControlText;
                this.ckDisconnForOpenCover.Location = new System.Drawing.Point(49, 383);
                this.ckDisconnForOpenCover.Name = "ckDisconnForOpenCover";
                this.ckDisconnForOpenCover.Size = new System.Drawing.Size(84, 16);
                this.ckDisconnForOpenCover.TabIndex = 15;
                this.ckDisconnForOpenCover.Text = "开端盖拉闸";
                this.ckDisconnForOpenCover.UseVisualStyleBackColor = true;
                this.ckDisconnForOpenCover.Visible = false;
                // 
                // panel2
                // 
                this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.panel2.Controls.Add(this.btnWriteMeter);
                this.panel2.Controls.Add(this.btnReadMeter);
                this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
                this.panel2.Location = new System.Drawing.Point(0, 0);
                this.panel2.Name = "panel2";
                this.panel2.Size = new System.Drawing.Size(847, 49);
                this.panel2.TabIndex = 0;
                // 
                // btnWriteMeter
                // 
                this.btnWriteMeter.Image = PRIRALIO.Properties.Resources.png_1130;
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
                this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
                this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.btnReadMeter.Location = new System.Drawing.Point(12, 12);
                this.btnReadMeter.Name = "btnReadMeter";
                this.btnReadMeter.Size = new System.Drawing.Size(97, 26);
                this.btnReadMeter.TabIndex = 24;
                this.btnReadMeter.Text = "抄表";
                this.btnReadMeter.UseVisualStyleBackColor = true;
                this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
                // 
                // RelayControl
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.Color.White;
                this.Controls.Add(this.panel1);
                this.Name = "RelayControl";
                this.Size = new System.Drawing.Size(847, 566);
                this.Load += new System.EventHandler(this.BillingParameter_Load);
                this.panel1.ResumeLayout(false);
                this.gbMeterPara.ResumeLayout(false);
                this.gbMeterPara.PerformLayout();
                this.panel3.ResumeLayout(false);
                this.panel3.PerformLayout();
                this.panel5.ResumeLayout(false);
                this.panel5.PerformLayout();
                ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseDelay)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.nudOverCurrentDelay)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.numOverCurrentValue)).EndInit();
                this.pnCheck.ResumeLayout(false);
                this.pnCheck.PerformLayout();
                this.panel2.ResumeLayout(false);
                this.ResumeLayout(false);

            }

    }


    
}
