/*
 * Reads and programs a fixed list of event thresholds and delays on a meter, each shown in its own
 * NumericUpDown, over one DLMS serial session per button press. Both button handlers take port,
 * timing and address settings from sys.cfg and handshake. They then walk the item indexes in order
 * and look up each checked item's Command_DLMS row to build the command string. Reading turns each
 * reply into a decimal, using the meter's own scaler for register items, and clamps it into the
 * control. Writing turns the control value into integer text in the meter's units and packs it by
 * the row's DataType. A session that reaches the try block ends with a meter reset and port close,
 * and the Load handler sets captions and fonts and keeps panel3 hidden unless the meter kind
 * contains PLC.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using Protocol;
using IniFiles;

namespace PRIRALIO.VALRARA
{
    /// <summary>
    /// Panel that reads and writes event thresholds and delays. Each loop index 0 to 15 ties one
    /// checkbox to one command ID, looked up in Command_DLMS, and one NumericUpDown. The read and
    /// write handlers must keep the same index-to-item mapping.
    /// </summary>
    public class EventParameter : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Held as Form, but both handlers cast it to Main_VALRARA to write the log, so the
        /// constructor's parameter type is what makes those casts hold.
        /// </summary>
        private Form main;
        private Panel panel1;
        private GroupBox gbMeterPara;
        private CheckBox ckAll;
        private Panel panel2;
        private Button btnWriteMeter;
        private Button btnStop;
        private Button btnReadMeter;
        /// <summary>
        /// Shown in kW with three decimal places. The write handler multiplies by 10000 and the
        /// read handler divides by 10000, so those two factors must change together.
        /// </summary>
        private NumericUpDown numOverLoadValue;
        private CheckBox ckOverLoadValue;
        private Label label11;
        private Label label12;
        private NumericUpDown numOverLoadTime;
        private CheckBox ckOverLoadTime;
        private Label label17;
        private NumericUpDown numOverLoadTime2;
        private CheckBox ckOverLoadTime2;
        /// <summary>
        /// A read-only box with no loop index, so neither handler fills or sends it.
        /// </summary>
        private TextBox txtOverLoadExValue;
        private Label label18;
        /// <summary>
        /// Gets a read-only caption but has no case in either loop, so checking it sends nothing to
        /// the meter.
        /// </summary>
        private CheckBox ckOverLoadExValue;
        private NumericUpDown numOverVoltageValue;
        private Label label15;
        private CheckBox ckOverVoltageValue;
        private Label label6;
        private NumericUpDown numOverVoltageTime;
        private CheckBox ckOverVoltageTime;
        /// <summary>
        /// Holds the extra items, each hidden by the designer. ckAll only walks this panel while it
        /// is shown.
        /// </summary>
        private Panel panel3;
        private CheckBox ckLowVoltageValue1;
        private Label label3;
        private CheckBox ckLowVoltageTime;
        private NumericUpDown numCurrentFXDelay;
        private NumericUpDown numLowVoltageTime;
        private CheckBox ckCurrentFXDelay;
        private Label label1;
        private Label label22;
        private Label label4;
        /// <summary>
        /// nudBypass and its checkbox cbBtnBypass get a caption but no loop index, so neither
        /// handler reads or writes them.
        /// </summary>
        private NumericUpDown nudBypass;
        private NumericUpDown numLowVoltageValue1;
        private CheckBox cbBtnBypass;
        private NumericUpDown numLostCurrentValue;
        private CheckBox ckLostCurrentValue;
        /// <summary>
        /// ckLostPowerDelay and ckGridQuityValue likewise get captions but have no case in either
        /// loop.
        /// </summary>
        private CheckBox ckLostPowerDelay;
        private CheckBox ckGridQuityValue;
        private Label label2;
        private Panel panel4;
        private Panel panel6;
        /// <summary>
        /// Holds the main checkboxes that ckAll toggles. The over-current value, over-current delay
        /// and over-load-open boxes in it start hidden, so as the designer leaves them ckAll
        /// reaches only the other eleven.
        /// </summary>
        private Panel pnCheck;
        private Label label21;
        private NumericUpDown nudOverCurrentDelay;
        private NumericUpDown numOverCurrentValue;
        private Label label10;
        private CheckBox cbOverCurrentDelay;
        private CheckBox cbOverCurrentValue;
        /// <summary>
        /// cbComOpen is item 12 in both loops, but the value it selects is held in nudMissNeutral,
        /// not in a control of its own name.
        /// </summary>
        private CheckBox cbComOpen;
        private CheckBox cbOverLoadOpen;
        private Label label26;
        private Label label5;
        private NumericUpDown nudMissNeutral;
        private NumericUpDown numCutPhaseDelay;
        private CheckBox ckCutPhaseValue;
        private NumericUpDown numCutPhaseValue;
        private Label label16;
        private CheckBox ckCutPhaseDelay;
        private Label label7;
        /// <summary>
        /// Item 11's value. Its range of 1 to 255 means a read above 255 is shown as 255.
        /// </summary>
        private NumericUpDown nudOverLoadOpen;
        private Label label8;
        /// <summary>
        /// The designer sets no Maximum here, so the NumericUpDown default of 100 caps this ratio.
        /// It sits next to a percent label.
        /// </summary>
        private NumericUpDown numRatio;
        private CheckBox ckRatio;
        private Language lang = new Language();
        /// <summary>
        /// The shared formatter that the write handler uses to pack values.
        /// </summary>
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Reset to false at the start of each read or write. Checked once per item, right after
        /// DoEvents, so a stop takes effect only between items, never during a meter exchange.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Queried once per checked item to find its Command_DLMS row. The database kind comes from
        /// DatabaseFunc.Kind.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled by the Load handler from sys.cfg and only tested there for the text PLC.
        /// </summary>
        string MeterKind = string.Empty;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// canread and canwrite only set whether the two buttons are enabled. The handlers
        /// themselves do not check them.
        /// </summary>
        public EventParameter(Main_VALRARA m, bool canread, bool canwrite)
        {
            // This must run first, because the lines below set properties on buttons that it
            // creates.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Only checkboxes whose Visible is true follow ckAll, so hidden items are never selected
        /// by it. panel3 is walked only while it is shown.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only direct children of pnCheck are visited. A checkbox nested in a further
            // container would not be reached.
            foreach (Control control in pnCheck.Controls)
            {
                // The as cast turns labels and other non-checkbox controls into null, so they are
                // skipped without throwing.
                CheckBox box = control as CheckBox;
                if ((box != null) && box.Visible)
                {
                    box.Checked = ckAll.Checked;
                }
            }
            if (panel3.Visible)
            {
                // As the designer leaves them, every checkbox in panel3 is hidden, so this loop
                // finds no visible box to change.
                foreach (Control control in panel3.Controls)
                {
                    CheckBox box = control as CheckBox;
                    if ((box != null) && box.Visible)
                    {
                        box.Checked = ckAll.Checked;
                    }
                }
            }
        }

        /// <summary>
        /// The checkbox captions set here are also the text that both handlers write to the log
        /// before each item, so changing a language key changes the log text too.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("EventParameter");
            ckAll.Text = lang.GetLanguage("EventParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckLowVoltageValue1.Text = lang.GetLanguage("DlmsCmd501002");
            ckLowVoltageTime.Text = lang.GetLanguage("DlmsCmd501003");
            cbBtnBypass.Text = lang.GetLanguage("DlmsCmd501040");
            ckCurrentFXDelay.Text = lang.GetLanguage("DlmsCmd501013");
            ckOverVoltageTime.Text = lang.GetLanguage("DlmsCmd501001");
            ckCutPhaseDelay.Text = lang.GetLanguage("DlmsCmd501011");
            ckLostCurrentValue.Text = lang.GetLanguage("DlmsCmd501016");
            ckGridQuityValue.Text = lang.GetLanguage("DlmsCmd501017");
            ckLostPowerDelay.Text = lang.GetLanguage("DlmsCmd501019");
            // The over-voltage threshold uses the SwellThreshold key. Most other item captions use
            // DlmsCmd followed by a command number.
            ckOverVoltageValue.Text = lang.GetLanguage("SwellThreshold");
            ckCutPhaseValue.Text = lang.GetLanguage("DlmsCmd501022");
            ckOverLoadValue.Text = lang.GetLanguage("DlmsCmd511010");
            ckOverLoadTime.Text = lang.GetLanguage("DlmsCmd511011");
            ckOverLoadTime2.Text = lang.GetLanguage("DlmsCmd511012");
            // This item is marked read-only in its caption. It has no case in either loop.
            ckOverLoadExValue.Text = lang.GetLanguage("DlmsCmd511013") + "(" + lang.GetLanguage("ReadOnly") + ")";
            cbOverCurrentDelay.Text = lang.GetLanguage("DlmsCmd501024");
            cbOverCurrentValue.Text = lang.GetLanguage("DlmsCmd501023");
            cbOverLoadOpen.Text = lang.GetLanguage("DlmsCmd500095");
            cbComOpen.Text = lang.GetLanguage("DlmsCmd500096");
            ckRatio.Text = lang.GetLanguage("DlmsCmd500122");
        }

        /// <summary>
        /// Reads every checked item in index order over one session: handshake, then one or two
        /// reads per item, then reset and close.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // sys.cfg in the startup folder is read again on every click, so edits to it apply to
            // the next read without reloading the panel.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strCom = ini.ReadStrValue("COM", "COM", "COM1");
            // Missing keys fall back to COM1, 1200 baud, 200 and 1500. Non-numeric text makes
            // Convert throw here, before the try block, so the cursor and the finally block are
            // not involved yet.
            int nBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nRepeatTimes = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Any text other than True or False, in any letter case, makes Convert.ToBoolean throw
            // here, before the try block.
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            // When these keys are missing, MeterNo, MeterAddr and Password default to empty text
            // and PriAddr defaults to 17.
            string strMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string strSecAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = ini.ReadStrValue("Config", "Password", "");
            // Port and addressing are set before the try block, and the handshake inside it
            // depends on them.
            protocol.SetCom(strCom, nBaudRate);
            // Addresses are left-padded to two digits, for example "5" becomes "05". Longer values
            // pass unchanged.
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strSecAddr.PadLeft(2, '0'), strMeterNo);
            protocol.Password = strPassword;
            // The HLS key is cleared, so the password from sys.cfg is the only credential handed
            // to the protocol object here.
            protocol.HLSkey = null;
            protocol.SleeppingTime = nSleepTime;
            protocol.WaittingTime = nWaittingTime;
            string s = "";
            // This local hides the format field of the same name, so the read loop decodes with
            // its own FormatData instance while the write handler uses the field.
            FormatData format = new FormatData();
            // The finally block runs on every exit: handshake failure, stop, a skipped last item,
            // or an exception from Convert or a control.
            try
            {
                // The cursor and button changes sit inside the try block, so the finally block
                // restores them on every exit. Only the read button is disabled.
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                //握手
                ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, s holds a key that is translated for the error dialog.
                // ReturnErrorInfo goes to the log instead.
                if (!protocol.ShakingHand(ref s))
                {
                    ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(s));
                    return;
                }
                ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // strSQL is reused in turn for the query text, the OBIS hex and each meter reply.
                // strText keeps the full value command across those reuses.
                string strSQL = string.Empty;
                string strText = string.Empty;
                // The index order is both the order of meter traffic and the order of log lines.
                // The second switch below reuses i to pick the target control, so a new item needs
                // a case in both switches.
                for (int i = 0; i < 16; i++)
                {
                    // Lets the log repaint and pending UI events run between items. This is the
                    // only point where a stop can be seen.
                    Application.DoEvents();
                    if (stop)
                        return;

                    // Every case below either sets cmdid or continues, so the query never runs
                    // with 0.
                    int cmdid = 0;
                    switch (i)
                    {
                        // Each case either skips its item with continue, before any log line or
                        // meter traffic, or logs its caption and picks the command ID. The Success
                        // or Failure text is later appended to that same log line.
                        case 0://失压判断阀值
                            if (!ckLowVoltageValue1.Checked)
                                continue;
                            cmdid = 501002;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            break;
                        case 1://失压判断延迟
                            if (!ckLowVoltageTime.Checked)
                                continue;
                            cmdid = 501003;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            break;
                        case 2://过压判断阀值
                            if (!ckOverVoltageValue.Checked)
                                continue;
                            cmdid = 501000;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckOverVoltageValue.Text + "......");
                            break;
                        case 3://过压判断延迟
                            if (!ckOverVoltageTime.Checked)
                                continue;
                            cmdid = 501001;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            break;
                        case 4://电流反向判断时间
                            if (!ckCurrentFXDelay.Checked)
                                continue;
                            cmdid = 501013;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            break;
                        case 5://失流阀值判断阀值
                            if (!ckLostCurrentValue.Checked)
                                continue;
                            cmdid = 501017;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckLostCurrentValue.Text + "......");
                            break;

                        case 6://过载判断阀值
                            if (!ckOverLoadValue.Checked)
                                continue;
                            cmdid = 511010;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            break;
                        case 7://过载发生持续时间
                            if (!ckOverLoadTime.Checked)
                                continue;
                            cmdid = 511011;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckOverLoadTime.Text + "......");
                            break;
                        case 8://过载恢复持续时间
                            if (!ckOverLoadTime2.Checked)
                                continue;
                            cmdid = 511012;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckOverLoadTime2.Text + "......");
                            break;

                        case 9://电流超限判断阀值
                            if (!cbOverCurrentValue.Checked)
                                continue;
                            cmdid = 501023;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            break;
                        case 10://电流超限判断延迟
                            if (!cbOverCurrentDelay.Checked)
                                continue;
                            cmdid = 501024;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            break;
                        case 11://超负荷拉闸持续时间
                            if (!cbOverLoadOpen.Checked)
                                continue;
                            cmdid = 500095;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            break;
                        case 12://缺零线拉闸持续时间
                            if (!cbComOpen.Checked)
                                continue;
                            cmdid = 500096;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            break;

                        case 13://断相判断延时时间
                            if (!ckCutPhaseDelay.Checked)
                                continue;
                            cmdid = 501011;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckCutPhaseDelay.Text + "......");
                            break;
                        case 14://断相判断阀值
                            if (!ckCutPhaseValue.Checked)
                                continue;
                            cmdid = 501022;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            break;
                        case 15://有功、无功功耗比值
                            if (!ckRatio.Checked)
                                continue;
                            cmdid = 500122;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckRatio.Text + "......");
                            break;
                    }
                    // cmdid is an integer formatted into the query. If no row matches, the item is
                    // skipped and its log line gets no Success or Failure suffix.
                    strSQL = "Select * From Command_DLMS Where CmdID={0}";
                    strSQL = string.Format(strSQL, cmdid);
                    DataTable tableDLMS = database.GetTable(strSQL);
                    if (tableDLMS.Rows.Count == 0)
                    {

                    }
                    else
                    {
                        string sUnit = "";
                        int scaler = 0;
                        // OBIS is stored dotted-decimal and sent as hex bytes. For example,
                        // "1.0.99.1.0.255" becomes "0100630100FF". Any part outside 0 to 255 makes
                        // Convert.ToByte throw.
                        strSQL = tableDLMS.Rows[0]["Obis"].ToString();//获取dlms
                        // The formatter below receives the row's CmdID rather than the loop's
                        // cmdid. The two are equal because the query matched on it.
                        int id = Convert.ToInt32(tableDLMS.Rows[0]["CmdID"].ToString());
                        string[] sz = strSQL.Split('.');
                        strSQL = "";
                        for (int j = 0; j < sz.Length; j++)
                            strSQL = strSQL + Convert.ToByte(sz[j]).ToString("X2");
                        // Command string = ClassID + OBIS hex + Attribute. For example, "0003" +
                        // "0100630100FF" + "0200".
                        strText = tableDLMS.Rows[0]["ClassID"].ToString() + strSQL + tableDLMS.Rows[0]["Attribute"].ToString();
                        // Scaler and unit from the database are only defaults. For register-type
                        // rows they are replaced by the meter's own values below.
                        scaler = Convert.ToInt16(tableDLMS.Rows[0]["scaler"].ToString());
                        sUnit = tableDLMS.Rows[0]["DataUnits"].ToString();
                        // This value is compared below as four-digit text, so the ClassID column
                        // must hold padded values such as "0003".
                        string sClassID = tableDLMS.Rows[0]["ClassID"].ToString();

                        // For COSEM class 3 (Register) and 4 (Extended register), attribute 2 is
                        // the value and attribute 3 is scaler_unit. The meter's scaler is fetched
                        // first so the value read next is scaled by what the meter reports.
                        if ((sClassID == "0003" || sClassID == "0004") && (tableDLMS.Rows[0]["Attribute"].ToString() == "0200"))
                        {
                            // strSQL still holds the OBIS hex here. The read on the next line
                            // overwrites it with the reply, which is why strText was built first.
                            protocol.MeterCmd = tableDLMS.Rows[0]["ClassID"].ToString() + strSQL + "0300";
                            strSQL = protocol.Read();
                            // An empty or null reply counts as failure. The item is skipped
                            // without reading attribute 2, so the control keeps its old value.
                            if (strSQL == "" || strSQL == null)
                            {
                                ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                                continue;
                            }
                            strSQL = format.GetDetailData_DLMS(strSQL);
                            // The decoded scaler_unit arrives as "scaler,unit". Index 0 is the
                            // signed scaler and index 1 the unit code.
                            string[] sss = strSQL.Split(',');
                            // Convert.ToInt16 accepts a negative text such as "-2". The unit code
                            // on the next line must parse as a byte, 0 to 255, or Convert.ToByte
                            // throws and the session ends through the finally block.
                            scaler = Convert.ToInt16(sss[0]);
                            sUnit = format.GetDlmsUnit(Convert.ToByte(sss[1]));
                        }
                        // MeterCmd still points at attribute 3 after the scaler read, so it must
                        // be set back to the value attribute before reading.
                        protocol.MeterCmd = strText;
                        // Returns the raw reply text. An empty or null result is treated as
                        // failure.
                        strSQL = protocol.Read();
                        if (strSQL == "" || strSQL == null)
                        {
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            // A failed value read leaves the control with its previous value and
                            // moves on to the next index.
                            continue;
                        }
                        else
                        {
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        }
                        // The unit argument is passed empty, so the text returned to
                        // Convert.ToDecimal is a plain number.
                        decimal decValue = Convert.ToDecimal(format.GetDetailDataWithScalerAndUnit(id, strSQL, scaler, ""));
                        // The target control is picked by i alone, so a checkbox and its control
                        // are paired only by index. Item 6 is the only one rescaled in this
                        // switch. Any other conversion comes from the scaler passed to the
                        // formatter above.
                        switch (i)
                        {
                            case 0:
                                // Readings below the control's Minimum are raised to it. For
                                // example, 0 shows as 1 where Minimum is 1. For this control
                                // Minimum is 0, so nothing is raised.
                                // Readings above its Maximum are shown as the Maximum.
                                numLowVoltageValue1.Value = ClampToRange(numLowVoltageValue1, decValue);
                                break;
                            case 1:
                                // Range 1 to 900: a reading of 0 shows as 1 and a reading of 1200
                                // shows as 900.
                                numLowVoltageTime.Value = ClampToRange(numLowVoltageTime, decValue);
                                break;
                            case 2:
                                numOverVoltageValue.Value = ClampToRange(numOverVoltageValue, decValue);
                                break;
                            case 3:
                                // This control stops at 60, so any delay read above 60 is shown as
                                // 60.
                                numOverVoltageTime.Value = ClampToRange(numOverVoltageTime, decValue);
                                break;
                            case 4:
                                numCurrentFXDelay.Value = ClampToRange(numCurrentFXDelay, decValue);
                                break;
                            case 5:
                                numLostCurrentValue.Value = ClampToRange(numLostCurrentValue, decValue);
                                break;
                            case 6:
                                // Reverses the ×10000 applied on write. A raw 690000 shows as
                                // 69.000 kW.
                                numOverLoadValue.Value = ClampToRange(numOverLoadValue, decValue / 10000.0m);
                                break;
                            case 7:
                                numOverLoadTime.Value = ClampToRange(numOverLoadTime, decValue);
                                break;
                            case 8:
                                numOverLoadTime2.Value = ClampToRange(numOverLoadTime2, decValue);
                                break;
                            case 9:
                                // Maximum 80 and no Minimum: a reading of 95.5 shows as 80, and 0
                                // stays 0.
                                numOverCurrentValue.Value = ClampToRange(numOverCurrentValue, decValue);
                                break;
                            case 10:
                                nudOverCurrentDelay.Value = ClampToRange(nudOverCurrentDelay, decValue);
                                break;
                            case 11:
                                nudOverLoadOpen.Value = ClampToRange(nudOverLoadOpen, decValue);
                                break;
                            case 12:
                                // Range 1 to 255, the same as nudOverLoadOpen.
                                nudMissNeutral.Value = ClampToRange(nudMissNeutral, decValue);
                                break;
                            case 13:
                                numCutPhaseDelay.Value = ClampToRange(numCutPhaseDelay, decValue);
                                break;
                            case 14:
                                numCutPhaseValue.Value = ClampToRange(numCutPhaseValue, decValue);
                                break;
                            case 15:
                                // Capped by the default Maximum of 100, with a Minimum of 1.
                                numRatio.Value = ClampToRange(numRatio, decValue);
                                break;
                        }

                    }
                }
            }
            finally
            {
                // Runs even when the handshake failed, so the meter is reset and the port closed
                // on every path.
                protocol.ResetMeter();
                // CloseCom follows ResetMeter, so the reset is sent while the port is still open.
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes every checked item in index order. A failed write is logged and the loop goes on,
        /// so a partial write can leave some items changed and others not.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // This setup matches the read handler's, with the same sys.cfg keys and defaults, so
            // both sessions address the same meter.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strCom = ini.ReadStrValue("COM", "COM", "COM1");
            int nBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nRepeatTimes = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string strSecAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(strCom, nBaudRate);
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strSecAddr.PadLeft(2, '0'), strMeterNo);
            protocol.Password = strPassword;
            protocol.HLSkey = null;
            protocol.SleeppingTime = nSleepTime;
            protocol.WaittingTime = nWaittingTime;
            // As in the read path, s receives the error key shown in the dialog if the handshake
            // fails.
            string s = "";
            // The packing below uses the class field format, not this local.
            FormatData localFormat = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Only the write button is disabled during the session. The finally block
                // re-enables it.
                this.btnWriteMeter.Enabled = false;
                //握手
                ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake returns before any item is written, but the finally block
                // still resets the meter and closes the port.
                if (!protocol.ShakingHand(ref s))
                {
                    ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(s));
                    return;
                }
                ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strSQL = string.Empty;
                string strText = string.Empty;
                // Holds the value text for the current item. Every case that does not continue
                // sets it before the database lookup.
                string str = string.Empty;
                // Same index mapping as in the read handler. Keep both loops in step when adding
                // or moving items.
                for (int i = 0; i < 16; i++)
                {
                    // The same between-items point as in the read handler.
                    Application.DoEvents();
                    if (stop)
                        return;

                    int cmdid = 0;
                    switch (i)
                    {
                        case 0://失压判断阀值
                            if (!ckLowVoltageValue1.Checked)
                                continue;
                            cmdid = 501002;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            // Volts go to the meter in hundredths, with the fraction truncated.
                            // 207.00 V becomes "20700" and 207.50 V becomes "20750".
                            str = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1://失压判断延迟
                            if (!ckLowVoltageTime.Checked)
                                continue;
                            cmdid = 501003;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            // Delay values are sent as shown in the control, with no scaling.
                            str = numLowVoltageTime.Value.ToString();
                            break;
                        case 2://过压判断阀值
                            if (!ckOverVoltageValue.Checked)
                                continue;
                            cmdid = 501000;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckOverVoltageValue.Text + "......");
                            // The designer default of 253 is sent as "25300". The range of 1 to
                            // 600 gives at most "60000", which fits in an int.
                            str = ((int)(numOverVoltageValue.Value * 100)).ToString();
                            break;
                        case 3://过压判断延迟
                            if (!ckOverVoltageTime.Checked)
                                continue;
                            cmdid = 501001;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            // Capped at 60 by the designer, so at most "60" is sent.
                            str = numOverVoltageTime.Value.ToString();
                            break;
                        case 4://电流反向判断时间
                            if (!ckCurrentFXDelay.Checked)
                                continue;
                            cmdid = 501013;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            // Range 1 to 900, sent as whole-number text such as the default "30".
                            str = numCurrentFXDelay.Value.ToString();
                            break;
                        case 5://失流阀值判断阀值
                            if (!ckLostCurrentValue.Checked)
                                continue;
                            cmdid = 501017;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckLostCurrentValue.Text + "......");
                            // Hundredths, like the voltage thresholds. 1.25 becomes "125".
                            str = ((int)(numLostCurrentValue.Value * 100)).ToString();
                            break;

                        case 6://过载判断阀值
                            if (!ckOverLoadValue.Checked)
                                continue;
                            cmdid = 511010;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            // Sent as ten-thousandths of a kW. 69 becomes "690000". The designer
                            // Maximum of 82.8 gives "828000". The read handler divides by 10000 to
                            // match.
                            str = ((int)(numOverLoadValue.Value * 10000)).ToString();
                            break;
                        case 7://过载发生持续时间
                            if (!ckOverLoadTime.Checked)
                                continue;
                            cmdid = 511011;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckOverLoadTime.Text + "......");
                            // The cast drops any fraction, so 30.7 is sent as "30".
                            str = ((int)numOverLoadTime.Value).ToString();
                            break;
                        case 8://过载恢复持续时间
                            if (!ckOverLoadTime2.Checked)
                                continue;
                            cmdid = 511012;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckOverLoadTime2.Text + "......");
                            str = ((int)numOverLoadTime2.Value).ToString();
                            break;

                        case 9://电流超限判断阀值
                            if (!cbOverCurrentValue.Checked)
                                continue;
                            cmdid = 501023;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            // Hundredths, truncated. 70.00 becomes "7000".
                            str = ((int)(numOverCurrentValue.Value * 100)).ToString();
                            break;
                        case 10://电流超限判断延迟
                            if (!cbOverCurrentDelay.Checked)
                                continue;
                            cmdid = 501024;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            // Range 1 to 255, so at most "255" is sent.
                            str = ((int)nudOverCurrentDelay.Value).ToString();
                            break;
                        case 11://超负荷拉闸持续时间
                            if (!cbOverLoadOpen.Checked)
                                continue;
                            cmdid = 500095;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            // There is no cast here. The control has no decimal places in the
                            // designer, so the text is a whole number such as "1".
                            str = nudOverLoadOpen.Value.ToString();
                            break;
                        case 12://缺零线拉闸持续时间
                            if (!cbComOpen.Checked)
                                continue;
                            cmdid = 500096;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            // cbComOpen selects this item, but the value is taken from
                            // nudMissNeutral.
                            str = ((int)nudMissNeutral.Value).ToString();
                            break;

                        case 13://断相判断延时时间
                            if (!ckCutPhaseDelay.Checked)
                                continue;
                            cmdid = 501011;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckCutPhaseDelay.Text + "......");
                            // Sent as shown, for example the designer default "30".
                            str = numCutPhaseDelay.Value.ToString();
                            break;
                        case 14://断相判断阀值
                            if (!ckCutPhaseValue.Checked)
                                continue;
                            cmdid = 501022;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            // Hundredths, truncated. 115.00 V becomes "11500".
                            str = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;
                        case 15://有功、无功功耗比值
                            if (!ckRatio.Checked)
                                continue;
                            cmdid = 500122;
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, ckRatio.Text + "......");
                            // The control's default range of 1 to 100 applies. The designer value
                            // 50 is sent as "50".
                            str = numRatio.Value.ToString();
                            break;

                        default:
                            return;
                    }
                    strSQL = "Select * From Command_DLMS Where CmdID={0}";
                    strSQL = string.Format(strSQL, cmdid);
                    DataTable tableDLMS = database.GetTable(strSQL);
                    // An unmatched cmdid writes nothing and leaves the logged caption without a
                    // Success or Failure suffix, as in the read path.
                    if (tableDLMS.Rows.Count == 0)
                    {

                    }
                    else
                    {
                        // DataType from the row decides how PackDlmsFormatData encodes str. The
                        // same number string can go out as a different wire type per command.
                        int dataType = Convert.ToInt16(tableDLMS.Rows[0]["DataType"].ToString());
                        // strSQL switches here from the query text to the row's dotted OBIS, and
                        // then to its hex form.
                        strSQL = tableDLMS.Rows[0]["Obis"].ToString();//获取dlms

                        // Same dotted-decimal to hex conversion as in the read path. Each part
                        // must fit in a byte.
                        string[] sz = strSQL.Split('.');
                        strSQL = "";
                        // A part that is non-numeric or outside 0 to 255 makes Convert.ToByte
                        // throw. That ends the whole session through the finally block.
                        for (int j = 0; j < sz.Length; j++)
                            strSQL = strSQL + Convert.ToByte(sz[j]).ToString("X2");
                        // ClassID, OBIS hex and Attribute are joined unchanged, so the row's
                        // Attribute must already be four hex digits such as "0200".
                        strText = tableDLMS.Rows[0]["ClassID"].ToString() + strSQL + tableDLMS.Rows[0]["Attribute"].ToString();
                        // Set per item from the row's Write_YN column, because consecutive items
                        // may differ.
                        protocol.WriteOrAction = Convert.ToInt16(tableDLMS.Rows[0]["Write_YN"].ToString());
                        // MeterCmd, WriteOrAction and WriteData are all set again for each item,
                        // so none of them carries over from the previous item.
                        protocol.MeterCmd = strText;
                        // str holds the integer text built in the switch above. It must already be
                        // in the meter's units, since no scaler is applied here.
                        protocol.WriteData = format.PackDlmsFormatData(str, dataType);
                        // A failure is logged with ReturnErrorInfo and the loop continues with the
                        // next item. Nothing already written is undone.
                        if (!protocol.Write())
                        {
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        else
                        {
                            ((Main_VALRARA)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        }
                    }
                }
            }
            finally
            {
                // The reset and close run after any write attempt, including one stopped partway.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Captions are set before the font helper runs. The meter kind decides whether panel3 can
        /// be part of the session.
        /// </summary>
        private void EventParameter_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // A missing key gives empty text, which does not contain PLC, so panel3 stays hidden.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            PRIRALIO.FontSettingHelper.FontSettings(ini, this);
            // The match is on "PLC" anywhere in the meter kind, in any case. For other kinds
            // panel3 stays hidden, and ckAll then leaves its boxes alone.
            if (!MeterKind.ToUpper().Contains("PLC"))
            {
                panel3.Visible = false;
            }
        }

        /// <summary>
        /// Wired to btnStop, which the designer leaves hidden.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to ckLowVoltageValue1.CheckedChanged in the designer.
        /// </summary>
        private void ckLowVoltageValue1_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shared Leave handler wired to most NumericUpDowns here. The work is done by
        /// NumericUpDownUtils.NumericChanged.
        /// </summary>
        private void NUDValueLeave(object sender, EventArgs e)
        {
            // Wired to the Leave event of fourteen controls. numLostCurrentValue, nudMissNeutral
            // and nudBypass are not wired to it.
            PRIRALIO.Utils.NumericUpDownUtils.NumericChanged(sender, e);
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent here never assigns components, so it stays null and only
            // base.Dispose does any work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.nudOverLoadOpen = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label26 = new System.Windows.Forms.Label();
            this.cbComOpen = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.numLostCurrentValue = new System.Windows.Forms.NumericUpDown();
            this.nudMissNeutral = new System.Windows.Forms.NumericUpDown();
            this.ckLostCurrentValue = new System.Windows.Forms.CheckBox();
            this.ckLostPowerDelay = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtOverLoadExValue = new System.Windows.Forms.TextBox();
            this.ckOverLoadExValue = new System.Windows.Forms.CheckBox();
            this.ckGridQuityValue = new System.Windows.Forms.CheckBox();
            this.nudBypass = new System.Windows.Forms.NumericUpDown();
            this.cbBtnBypass = new System.Windows.Forms.CheckBox();
            this.numRatio = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.numCutPhaseValue = new System.Windows.Forms.NumericUpDown();
            this.numLowVoltageValue1 = new System.Windows.Forms.NumericUpDown();
            this.numCurrentFXDelay = new System.Windows.Forms.NumericUpDown();
            this.numCutPhaseDelay = new System.Windows.Forms.NumericUpDown();
            this.numOverLoadTime2 = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.numOverLoadTime = new System.Windows.Forms.NumericUpDown();
            this.numLowVoltageTime = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numOverVoltageTime = new System.Windows.Forms.NumericUpDown();
            this.label21 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.nudOverCurrentDelay = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.numOverLoadValue = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.numOverCurrentValue = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numOverVoltageValue = new System.Windows.Forms.NumericUpDown();
            this.pnCheck = new System.Windows.Forms.Panel();
            this.ckRatio = new System.Windows.Forms.CheckBox();
            this.ckCutPhaseDelay = new System.Windows.Forms.CheckBox();
            this.ckCutPhaseValue = new System.Windows.Forms.CheckBox();
            this.cbOverLoadOpen = new System.Windows.Forms.CheckBox();
            this.ckLowVoltageValue1 = new System.Windows.Forms.CheckBox();
            this.ckLowVoltageTime = new System.Windows.Forms.CheckBox();
            this.ckOverVoltageValue = new System.Windows.Forms.CheckBox();
            this.ckOverVoltageTime = new System.Windows.Forms.CheckBox();
            this.ckCurrentFXDelay = new System.Windows.Forms.CheckBox();
            this.ckOverLoadValue = new System.Windows.Forms.CheckBox();
            this.ckOverLoadTime = new System.Windows.Forms.CheckBox();
            this.ckOverLoadTime2 = new System.Windows.Forms.CheckBox();
            this.cbOverCurrentValue = new System.Windows.Forms.CheckBox();
            this.cbOverCurrentDelay = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOverLoadOpen)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLostCurrentValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMissNeutral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBypass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRatio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageValue1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentFXDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadTime2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOverCurrentDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverCurrentValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageValue)).BeginInit();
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
            this.panel1.Size = new System.Drawing.Size(784, 622);
            this.panel1.TabIndex = 2;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Controls.Add(this.panel4);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(784, 567);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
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
            // panel4
            // 
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.pnCheck);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(3, 19);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(778, 482);
            this.panel4.TabIndex = 184;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.nudOverLoadOpen);
            this.panel6.Controls.Add(this.label8);
            this.panel6.Controls.Add(this.panel3);
            this.panel6.Controls.Add(this.numRatio);
            this.panel6.Controls.Add(this.label5);
            this.panel6.Controls.Add(this.label7);
            this.panel6.Controls.Add(this.label16);
            this.panel6.Controls.Add(this.numCutPhaseValue);
            this.panel6.Controls.Add(this.numLowVoltageValue1);
            this.panel6.Controls.Add(this.numCurrentFXDelay);
            this.panel6.Controls.Add(this.numCutPhaseDelay);
            this.panel6.Controls.Add(this.numOverLoadTime2);
            this.panel6.Controls.Add(this.label4);
            this.panel6.Controls.Add(this.label12);
            this.panel6.Controls.Add(this.numOverLoadTime);
            this.panel6.Controls.Add(this.numLowVoltageTime);
            this.panel6.Controls.Add(this.label6);
            this.panel6.Controls.Add(this.label3);
            this.panel6.Controls.Add(this.numOverVoltageTime);
            this.panel6.Controls.Add(this.label21);
            this.panel6.Controls.Add(this.label17);
            this.panel6.Controls.Add(this.nudOverCurrentDelay);
            this.panel6.Controls.Add(this.label15);
            this.panel6.Controls.Add(this.numOverLoadValue);
            this.panel6.Controls.Add(this.label1);
            this.panel6.Controls.Add(this.label10);
            this.panel6.Controls.Add(this.numOverCurrentValue);
            this.panel6.Controls.Add(this.label11);
            this.panel6.Controls.Add(this.numOverVoltageValue);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(332, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(446, 482);
            this.panel6.TabIndex = 1;
            // 
            // nudOverLoadOpen
            // 
            this.nudOverLoadOpen.Location = new System.Drawing.Point(17, 432);
            this.nudOverLoadOpen.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudOverLoadOpen.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudOverLoadOpen.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudOverLoadOpen.Name = "nudOverLoadOpen";
            this.nudOverLoadOpen.Size = new System.Drawing.Size(152, 23);
            this.nudOverLoadOpen.TabIndex = 186;
            this.nudOverLoadOpen.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudOverLoadOpen.Visible = false;
            this.nudOverLoadOpen.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(185, 342);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(19, 17);
            this.label8.TabIndex = 191;
            this.label8.Text = "%";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label26);
            this.panel3.Controls.Add(this.cbComOpen);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label22);
            this.panel3.Controls.Add(this.numLostCurrentValue);
            this.panel3.Controls.Add(this.nudMissNeutral);
            this.panel3.Controls.Add(this.ckLostCurrentValue);
            this.panel3.Controls.Add(this.ckLostPowerDelay);
            this.panel3.Controls.Add(this.label18);
            this.panel3.Controls.Add(this.txtOverLoadExValue);
            this.panel3.Controls.Add(this.ckOverLoadExValue);
            this.panel3.Controls.Add(this.ckGridQuityValue);
            this.panel3.Controls.Add(this.nudBypass);
            this.panel3.Controls.Add(this.cbBtnBypass);
            this.panel3.Location = new System.Drawing.Point(254, 30);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(372, 201);
            this.panel3.TabIndex = 178;
            this.panel3.Visible = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(257, 65);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(31, 17);
            this.label26.TabIndex = 184;
            this.label26.Text = "Sec.";
            this.label26.Visible = false;
            // 
            // cbComOpen
            // 
            this.cbComOpen.AutoSize = true;
            this.cbComOpen.Location = new System.Drawing.Point(10, 65);
            this.cbComOpen.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbComOpen.Name = "cbComOpen";
            this.cbComOpen.Size = new System.Drawing.Size(87, 21);
            this.cbComOpen.TabIndex = 179;
            this.cbComOpen.Text = "缺零线判断";
            this.cbComOpen.UseVisualStyleBackColor = true;
            this.cbComOpen.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(302, 125);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 17);
            this.label2.TabIndex = 183;
            this.label2.Text = "A";
            this.label2.Visible = false;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(233, 98);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(14, 17);
            this.label22.TabIndex = 174;
            this.label22.Text = "s";
            this.label22.Visible = false;
            // 
            // numLostCurrentValue
            // 
            this.numLostCurrentValue.DecimalPlaces = 2;
            this.numLostCurrentValue.Location = new System.Drawing.Point(160, 121);
            this.numLostCurrentValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLostCurrentValue.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numLostCurrentValue.Name = "numLostCurrentValue";
            this.numLostCurrentValue.Size = new System.Drawing.Size(136, 23);
            this.numLostCurrentValue.TabIndex = 180;
            this.numLostCurrentValue.Visible = false;
            // 
            // nudMissNeutral
            // 
            this.nudMissNeutral.Location = new System.Drawing.Point(99, 63);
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
            this.nudMissNeutral.Size = new System.Drawing.Size(152, 23);
            this.nudMissNeutral.TabIndex = 183;
            this.nudMissNeutral.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudMissNeutral.Visible = false;
            // 
            // ckLostCurrentValue
            // 
            this.ckLostCurrentValue.AutoSize = true;
            this.ckLostCurrentValue.Location = new System.Drawing.Point(10, 124);
            this.ckLostCurrentValue.Name = "ckLostCurrentValue";
            this.ckLostCurrentValue.Size = new System.Drawing.Size(123, 21);
            this.ckLostCurrentValue.TabIndex = 179;
            this.ckLostCurrentValue.Text = "失流阀值判断阀值";
            this.ckLostCurrentValue.UseVisualStyleBackColor = true;
            this.ckLostCurrentValue.Visible = false;
            // 
            // ckLostPowerDelay
            // 
            this.ckLostPowerDelay.AutoSize = true;
            this.ckLostPowerDelay.Location = new System.Drawing.Point(10, 40);
            this.ckLostPowerDelay.Name = "ckLostPowerDelay";
            this.ckLostPowerDelay.Size = new System.Drawing.Size(135, 21);
            this.ckLostPowerDelay.TabIndex = 182;
            this.ckLostPowerDelay.Text = "电网长掉电判断延迟";
            this.ckLostPowerDelay.UseVisualStyleBackColor = true;
            this.ckLostPowerDelay.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(302, 166);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(31, 17);
            this.label18.TabIndex = 127;
            this.label18.Text = "kVA";
            this.label18.Visible = false;
            // 
            // txtOverLoadExValue
            // 
            this.txtOverLoadExValue.Location = new System.Drawing.Point(160, 163);
            this.txtOverLoadExValue.Name = "txtOverLoadExValue";
            this.txtOverLoadExValue.ReadOnly = true;
            this.txtOverLoadExValue.Size = new System.Drawing.Size(136, 23);
            this.txtOverLoadExValue.TabIndex = 128;
            this.txtOverLoadExValue.Visible = false;
            // 
            // ckOverLoadExValue
            // 
            this.ckOverLoadExValue.AutoSize = true;
            this.ckOverLoadExValue.Location = new System.Drawing.Point(10, 163);
            this.ckOverLoadExValue.Name = "ckOverLoadExValue";
            this.ckOverLoadExValue.Size = new System.Drawing.Size(147, 21);
            this.ckOverLoadExValue.TabIndex = 125;
            this.ckOverLoadExValue.Text = "最近一次过载超出数值";
            this.ckOverLoadExValue.UseVisualStyleBackColor = true;
            this.ckOverLoadExValue.Visible = false;
            // 
            // ckGridQuityValue
            // 
            this.ckGridQuityValue.AutoSize = true;
            this.ckGridQuityValue.Location = new System.Drawing.Point(10, 18);
            this.ckGridQuityValue.Name = "ckGridQuityValue";
            this.ckGridQuityValue.Size = new System.Drawing.Size(123, 21);
            this.ckGridQuityValue.TabIndex = 181;
            this.ckGridQuityValue.Text = "电网质量判断阀值";
            this.ckGridQuityValue.UseVisualStyleBackColor = true;
            this.ckGridQuityValue.Visible = false;
            // 
            // nudBypass
            // 
            this.nudBypass.Location = new System.Drawing.Point(91, 94);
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
            this.nudBypass.Size = new System.Drawing.Size(136, 23);
            this.nudBypass.TabIndex = 173;
            this.nudBypass.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudBypass.Visible = false;
            // 
            // cbBtnBypass
            // 
            this.cbBtnBypass.AutoSize = true;
            this.cbBtnBypass.Location = new System.Drawing.Point(10, 94);
            this.cbBtnBypass.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbBtnBypass.Name = "cbBtnBypass";
            this.cbBtnBypass.Size = new System.Drawing.Size(75, 21);
            this.cbBtnBypass.TabIndex = 172;
            this.cbBtnBypass.Text = "旁路时间";
            this.cbBtnBypass.UseVisualStyleBackColor = true;
            this.cbBtnBypass.Visible = false;
            // 
            // numRatio
            // 
            this.numRatio.Location = new System.Drawing.Point(17, 339);
            this.numRatio.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numRatio.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRatio.Name = "numRatio";
            this.numRatio.Size = new System.Drawing.Size(152, 23);
            this.numRatio.TabIndex = 190;
            this.numRatio.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numRatio.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(185, 435);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 17);
            this.label5.TabIndex = 185;
            this.label5.Text = "min.";
            this.label5.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(185, 311);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 17);
            this.label7.TabIndex = 189;
            this.label7.Text = "s";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(185, 280);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(16, 17);
            this.label16.TabIndex = 187;
            this.label16.Text = "V";
            // 
            // numCutPhaseValue
            // 
            this.numCutPhaseValue.DecimalPlaces = 2;
            this.numCutPhaseValue.Location = new System.Drawing.Point(17, 277);
            this.numCutPhaseValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCutPhaseValue.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numCutPhaseValue.Name = "numCutPhaseValue";
            this.numCutPhaseValue.Size = new System.Drawing.Size(152, 23);
            this.numCutPhaseValue.TabIndex = 186;
            this.numCutPhaseValue.Value = new decimal(new int[] {
            115,
            0,
            0,
            0});
            this.numCutPhaseValue.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // numLowVoltageValue1
            // 
            this.numLowVoltageValue1.DecimalPlaces = 2;
            this.numLowVoltageValue1.Location = new System.Drawing.Point(17, 29);
            this.numLowVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLowVoltageValue1.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numLowVoltageValue1.Name = "numLowVoltageValue1";
            this.numLowVoltageValue1.Size = new System.Drawing.Size(152, 23);
            this.numLowVoltageValue1.TabIndex = 140;
            this.numLowVoltageValue1.Value = new decimal(new int[] {
            207,
            0,
            0,
            0});
            this.numLowVoltageValue1.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // numCurrentFXDelay
            // 
            this.numCurrentFXDelay.Location = new System.Drawing.Point(17, 153);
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
            this.numCurrentFXDelay.Size = new System.Drawing.Size(152, 23);
            this.numCurrentFXDelay.TabIndex = 176;
            this.numCurrentFXDelay.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numCurrentFXDelay.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // numCutPhaseDelay
            // 
            this.numCutPhaseDelay.Location = new System.Drawing.Point(17, 308);
            this.numCutPhaseDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCutPhaseDelay.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numCutPhaseDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCutPhaseDelay.Name = "numCutPhaseDelay";
            this.numCutPhaseDelay.Size = new System.Drawing.Size(152, 23);
            this.numCutPhaseDelay.TabIndex = 182;
            this.numCutPhaseDelay.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numCutPhaseDelay.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // numOverLoadTime2
            // 
            this.numOverLoadTime2.Location = new System.Drawing.Point(17, 246);
            this.numOverLoadTime2.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numOverLoadTime2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverLoadTime2.Name = "numOverLoadTime2";
            this.numOverLoadTime2.Size = new System.Drawing.Size(152, 23);
            this.numOverLoadTime2.TabIndex = 123;
            this.numOverLoadTime2.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numOverLoadTime2.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(185, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 17);
            this.label4.TabIndex = 139;
            this.label4.Text = "V";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(185, 218);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(14, 17);
            this.label12.TabIndex = 121;
            this.label12.Text = "s";
            // 
            // numOverLoadTime
            // 
            this.numOverLoadTime.Location = new System.Drawing.Point(17, 215);
            this.numOverLoadTime.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numOverLoadTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverLoadTime.Name = "numOverLoadTime";
            this.numOverLoadTime.Size = new System.Drawing.Size(152, 23);
            this.numOverLoadTime.TabIndex = 120;
            this.numOverLoadTime.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numOverLoadTime.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // numLowVoltageTime
            // 
            this.numLowVoltageTime.Location = new System.Drawing.Point(17, 60);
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
            this.numLowVoltageTime.Size = new System.Drawing.Size(152, 23);
            this.numLowVoltageTime.TabIndex = 137;
            this.numLowVoltageTime.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numLowVoltageTime.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(185, 125);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 17);
            this.label6.TabIndex = 131;
            this.label6.Text = "s";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(185, 156);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 17);
            this.label3.TabIndex = 177;
            this.label3.Text = "s";
            // 
            // numOverVoltageTime
            // 
            this.numOverVoltageTime.Location = new System.Drawing.Point(17, 122);
            this.numOverVoltageTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numOverVoltageTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverVoltageTime.Name = "numOverVoltageTime";
            this.numOverVoltageTime.Size = new System.Drawing.Size(152, 23);
            this.numOverVoltageTime.TabIndex = 130;
            this.numOverVoltageTime.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numOverVoltageTime.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(185, 404);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(29, 17);
            this.label21.TabIndex = 181;
            this.label21.Text = "min";
            this.label21.Visible = false;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(185, 249);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(14, 17);
            this.label17.TabIndex = 124;
            this.label17.Text = "s";
            // 
            // nudOverCurrentDelay
            // 
            this.nudOverCurrentDelay.Location = new System.Drawing.Point(17, 401);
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
            this.nudOverCurrentDelay.Size = new System.Drawing.Size(152, 23);
            this.nudOverCurrentDelay.TabIndex = 180;
            this.nudOverCurrentDelay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudOverCurrentDelay.Visible = false;
            this.nudOverCurrentDelay.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(185, 94);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(16, 17);
            this.label15.TabIndex = 133;
            this.label15.Text = "V";
            // 
            // numOverLoadValue
            // 
            this.numOverLoadValue.DecimalPlaces = 3;
            this.numOverLoadValue.Location = new System.Drawing.Point(17, 184);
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
            this.numOverLoadValue.Size = new System.Drawing.Size(152, 23);
            this.numOverLoadValue.TabIndex = 117;
            this.numOverLoadValue.Value = new decimal(new int[] {
            69,
            0,
            0,
            0});
            this.numOverLoadValue.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(185, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 17);
            this.label1.TabIndex = 138;
            this.label1.Text = "s";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(185, 373);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(16, 17);
            this.label10.TabIndex = 178;
            this.label10.Text = "A";
            this.label10.Visible = false;
            // 
            // numOverCurrentValue
            // 
            this.numOverCurrentValue.DecimalPlaces = 2;
            this.numOverCurrentValue.Location = new System.Drawing.Point(17, 370);
            this.numOverCurrentValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverCurrentValue.Maximum = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.numOverCurrentValue.Name = "numOverCurrentValue";
            this.numOverCurrentValue.Size = new System.Drawing.Size(152, 23);
            this.numOverCurrentValue.TabIndex = 179;
            this.numOverCurrentValue.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            this.numOverCurrentValue.Visible = false;
            this.numOverCurrentValue.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(185, 187);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(27, 17);
            this.label11.TabIndex = 118;
            this.label11.Text = "kW";
            // 
            // numOverVoltageValue
            // 
            this.numOverVoltageValue.DecimalPlaces = 2;
            this.numOverVoltageValue.Location = new System.Drawing.Point(17, 91);
            this.numOverVoltageValue.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numOverVoltageValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverVoltageValue.Name = "numOverVoltageValue";
            this.numOverVoltageValue.Size = new System.Drawing.Size(152, 23);
            this.numOverVoltageValue.TabIndex = 134;
            this.numOverVoltageValue.Value = new decimal(new int[] {
            253,
            0,
            0,
            0});
            this.numOverVoltageValue.Leave += new System.EventHandler(this.NUDValueLeave);
            // 
            // pnCheck
            // 
            this.pnCheck.AutoScroll = true;
            this.pnCheck.AutoSize = true;
            this.pnCheck.Controls.Add(this.ckRatio);
            this.pnCheck.Controls.Add(this.ckCutPhaseDelay);
            this.pnCheck.Controls.Add(this.ckCutPhaseValue);
            this.pnCheck.Controls.Add(this.cbOverLoadOpen);
            this.pnCheck.Controls.Add(this.ckLowVoltageValue1);
            this.pnCheck.Controls.Add(this.ckLowVoltageTime);
            this.pnCheck.Controls.Add(this.ckOverVoltageValue);
            this.pnCheck.Controls.Add(this.ckOverVoltageTime);
            this.pnCheck.Controls.Add(this.ckCurrentFXDelay);
            this.pnCheck.Controls.Add(this.ckOverLoadValue);
            this.pnCheck.Controls.Add(this.ckOverLoadTime);
            this.pnCheck.Controls.Add(this.ckOverLoadTime2);
            this.pnCheck.Controls.Add(this.cbOverCurrentValue);
            this.pnCheck.Controls.Add(this.cbOverCurrentDelay);
            this.pnCheck.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnCheck.Location = new System.Drawing.Point(0, 0);
            this.pnCheck.Name = "pnCheck";
            this.pnCheck.Size = new System.Drawing.Size(332, 482);
            this.pnCheck.TabIndex = 0;
            // 
            // ckRatio
            // 
            this.ckRatio.AutoSize = true;
            this.ckRatio.Location = new System.Drawing.Point(24, 340);
            this.ckRatio.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRatio.Name = "ckRatio";
            this.ckRatio.Size = new System.Drawing.Size(305, 21);
            this.ckRatio.TabIndex = 188;
            this.ckRatio.Text = "Ratio of active and reactive power consumption";
            this.ckRatio.UseVisualStyleBackColor = true;
            // 
            // ckCutPhaseDelay
            // 
            this.ckCutPhaseDelay.AutoSize = true;
            this.ckCutPhaseDelay.Location = new System.Drawing.Point(24, 309);
            this.ckCutPhaseDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCutPhaseDelay.Name = "ckCutPhaseDelay";
            this.ckCutPhaseDelay.Size = new System.Drawing.Size(123, 21);
            this.ckCutPhaseDelay.TabIndex = 187;
            this.ckCutPhaseDelay.Text = "断相判断延时时间";
            this.ckCutPhaseDelay.UseVisualStyleBackColor = true;
            // 
            // ckCutPhaseValue
            // 
            this.ckCutPhaseValue.AutoSize = true;
            this.ckCutPhaseValue.Location = new System.Drawing.Point(24, 278);
            this.ckCutPhaseValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCutPhaseValue.Name = "ckCutPhaseValue";
            this.ckCutPhaseValue.Size = new System.Drawing.Size(99, 21);
            this.ckCutPhaseValue.TabIndex = 186;
            this.ckCutPhaseValue.Text = "断相判断阀值";
            this.ckCutPhaseValue.UseVisualStyleBackColor = true;
            // 
            // cbOverLoadOpen
            // 
            this.cbOverLoadOpen.AutoSize = true;
            this.cbOverLoadOpen.Location = new System.Drawing.Point(24, 433);
            this.cbOverLoadOpen.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOverLoadOpen.Name = "cbOverLoadOpen";
            this.cbOverLoadOpen.Size = new System.Drawing.Size(135, 21);
            this.cbOverLoadOpen.TabIndex = 178;
            this.cbOverLoadOpen.Text = "超负荷拉闸持续时间";
            this.cbOverLoadOpen.UseVisualStyleBackColor = true;
            this.cbOverLoadOpen.Visible = false;
            // 
            // ckLowVoltageValue1
            // 
            this.ckLowVoltageValue1.AutoSize = true;
            this.ckLowVoltageValue1.Location = new System.Drawing.Point(24, 30);
            this.ckLowVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLowVoltageValue1.Name = "ckLowVoltageValue1";
            this.ckLowVoltageValue1.Size = new System.Drawing.Size(99, 21);
            this.ckLowVoltageValue1.TabIndex = 135;
            this.ckLowVoltageValue1.Text = "失压判断阀值";
            this.ckLowVoltageValue1.UseVisualStyleBackColor = true;
            this.ckLowVoltageValue1.CheckedChanged += new System.EventHandler(this.ckLowVoltageValue1_CheckedChanged);
            // 
            // ckLowVoltageTime
            // 
            this.ckLowVoltageTime.AutoSize = true;
            this.ckLowVoltageTime.Location = new System.Drawing.Point(24, 61);
            this.ckLowVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLowVoltageTime.Name = "ckLowVoltageTime";
            this.ckLowVoltageTime.Size = new System.Drawing.Size(99, 21);
            this.ckLowVoltageTime.TabIndex = 136;
            this.ckLowVoltageTime.Text = "失压判断延迟";
            this.ckLowVoltageTime.UseVisualStyleBackColor = true;
            // 
            // ckOverVoltageValue
            // 
            this.ckOverVoltageValue.AutoSize = true;
            this.ckOverVoltageValue.Location = new System.Drawing.Point(24, 92);
            this.ckOverVoltageValue.Name = "ckOverVoltageValue";
            this.ckOverVoltageValue.Size = new System.Drawing.Size(99, 21);
            this.ckOverVoltageValue.TabIndex = 132;
            this.ckOverVoltageValue.Text = "过压判断阀值";
            this.ckOverVoltageValue.UseVisualStyleBackColor = true;
            // 
            // ckOverVoltageTime
            // 
            this.ckOverVoltageTime.AutoSize = true;
            this.ckOverVoltageTime.Location = new System.Drawing.Point(24, 123);
            this.ckOverVoltageTime.Name = "ckOverVoltageTime";
            this.ckOverVoltageTime.Size = new System.Drawing.Size(99, 21);
            this.ckOverVoltageTime.TabIndex = 129;
            this.ckOverVoltageTime.Text = "过压判断延迟";
            this.ckOverVoltageTime.UseVisualStyleBackColor = true;
            // 
            // ckCurrentFXDelay
            // 
            this.ckCurrentFXDelay.AutoSize = true;
            this.ckCurrentFXDelay.Location = new System.Drawing.Point(24, 154);
            this.ckCurrentFXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCurrentFXDelay.Name = "ckCurrentFXDelay";
            this.ckCurrentFXDelay.Size = new System.Drawing.Size(123, 21);
            this.ckCurrentFXDelay.TabIndex = 175;
            this.ckCurrentFXDelay.Text = "电流反向判断时间";
            this.ckCurrentFXDelay.UseVisualStyleBackColor = true;
            // 
            // ckOverLoadValue
            // 
            this.ckOverLoadValue.AutoSize = true;
            this.ckOverLoadValue.Location = new System.Drawing.Point(24, 185);
            this.ckOverLoadValue.Name = "ckOverLoadValue";
            this.ckOverLoadValue.Size = new System.Drawing.Size(99, 21);
            this.ckOverLoadValue.TabIndex = 116;
            this.ckOverLoadValue.Text = "过载判断阀值";
            this.ckOverLoadValue.UseVisualStyleBackColor = true;
            // 
            // ckOverLoadTime
            // 
            this.ckOverLoadTime.AutoSize = true;
            this.ckOverLoadTime.Location = new System.Drawing.Point(24, 216);
            this.ckOverLoadTime.Name = "ckOverLoadTime";
            this.ckOverLoadTime.Size = new System.Drawing.Size(123, 21);
            this.ckOverLoadTime.TabIndex = 119;
            this.ckOverLoadTime.Text = "过载进入判断时间";
            this.ckOverLoadTime.UseVisualStyleBackColor = true;
            // 
            // ckOverLoadTime2
            // 
            this.ckOverLoadTime2.AutoSize = true;
            this.ckOverLoadTime2.Location = new System.Drawing.Point(24, 247);
            this.ckOverLoadTime2.Name = "ckOverLoadTime2";
            this.ckOverLoadTime2.Size = new System.Drawing.Size(123, 21);
            this.ckOverLoadTime2.TabIndex = 122;
            this.ckOverLoadTime2.Text = "过载恢复判断时间";
            this.ckOverLoadTime2.UseVisualStyleBackColor = true;
            // 
            // cbOverCurrentValue
            // 
            this.cbOverCurrentValue.AutoSize = true;
            this.cbOverCurrentValue.Location = new System.Drawing.Point(24, 371);
            this.cbOverCurrentValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOverCurrentValue.Name = "cbOverCurrentValue";
            this.cbOverCurrentValue.Size = new System.Drawing.Size(75, 21);
            this.cbOverCurrentValue.TabIndex = 176;
            this.cbOverCurrentValue.Text = "电流超限";
            this.cbOverCurrentValue.UseVisualStyleBackColor = true;
            this.cbOverCurrentValue.Visible = false;
            // 
            // cbOverCurrentDelay
            // 
            this.cbOverCurrentDelay.AutoSize = true;
            this.cbOverCurrentDelay.Location = new System.Drawing.Point(24, 402);
            this.cbOverCurrentDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOverCurrentDelay.Name = "cbOverCurrentDelay";
            this.cbOverCurrentDelay.Size = new System.Drawing.Size(123, 21);
            this.cbOverCurrentDelay.TabIndex = 177;
            this.cbOverCurrentDelay.Text = "电流超限判断时间";
            this.cbOverCurrentDelay.UseVisualStyleBackColor = true;
            this.cbOverCurrentDelay.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(784, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(130, 11);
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
            this.btnStop.Location = new System.Drawing.Point(249, 11);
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
            this.btnReadMeter.Location = new System.Drawing.Point(11, 11);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // EventParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "EventParameter";
            this.Size = new System.Drawing.Size(784, 622);
            this.Load += new System.EventHandler(this.EventParameter_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOverLoadOpen)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLostCurrentValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMissNeutral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBypass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRatio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageValue1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentFXDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadTime2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOverCurrentDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverCurrentValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageValue)).EndInit();
            this.pnCheck.ResumeLayout(false);
            this.pnCheck.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
