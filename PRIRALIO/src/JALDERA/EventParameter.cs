/*
 * Reads, writes and exports up to twenty event thresholds and delays of a meter, using DLMS and
 * serial settings from sys.cfg. The three button handlers walk the same fixed index order 0..19.
 * In that order each index pairs one check box, one numeric control and one command ID, and the ID
 * is looked up in Command_DLMS to build a class, OBIS and attribute command string. Read does a
 * handshake, reads each ticked item and puts the scaled value into its control; for class 3 and 4
 * objects it first fetches the scaler from the meter. Write scales each control value to an
 * integer, packs it by the row's DataType, sends it, and then writes the Operator text from
 * sys.cfg. Export packs the same values into text lines and hands them to CfgFile. The field stop
 * is cleared at the start of each handler and checked once per index, and every label text comes
 * from the Language lookup run at Load.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using PRIRALIO.Properties;
using IniFiles;
using Protocol;

namespace PRIRALIO.JALDERA
{
    /// <summary>
    /// Panel for the event thresholds and delays of one meter. Each ticked item maps to a CmdID in
    /// Command_DLMS, and that row supplies the OBIS, class, attribute, data type and scaler. Read
    /// fills the controls from the meter, Write sends the control values, and Export saves the same
    /// packed values to a configuration file.
    /// </summary>
    public class EventParameter : UserControl
    {
        #region 声明全局
        /// <summary>
        /// Owning window, used only for logging: each handler writes a progress line before an item
        /// and a Success or Failure line after it.
        /// </summary>
        private Form main;
        /// <summary>
        /// Turns language keys into display text for labels, log lines and error dialogs. Read and
        /// write also pass it the key that a failed handshake returns.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Not used by the button handlers, which each declare a local FormatData named format that
        /// hides this field.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the translated handshake error in a dialog, in both read and write.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked at the start of every loop pass in read, write and export, and a true value ends
        /// the run at once. Each of those handlers sets it to false before its loop.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Runs each Command_DLMS lookup, one query per ticked item, made inside the loops.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Designer container. InitializeComponent here does not assign it, so it stays null and
        /// Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 控件
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numLowVoltageTime;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Parent of every item check box, numeric control and unit label, which is why
        /// ckAll_CheckedChanged finds the boxes by walking its Controls.
        /// </summary>
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.CheckBox ckLostCurrentValue;
        private System.Windows.Forms.CheckBox ckVoltageBPHDelay;
        private System.Windows.Forms.CheckBox ckCurrentBPHDelay;
        private System.Windows.Forms.CheckBox ckCurrentFXDelay;
        private System.Windows.Forms.CheckBox ckNXXDelay;
        private System.Windows.Forms.CheckBox ckCutPhaseDelay;
        private System.Windows.Forms.CheckBox ckOverVoltageTime;
        private System.Windows.Forms.CheckBox ckOverVoltageValue1;
        private System.Windows.Forms.CheckBox ckLowVoltageTime;
        private System.Windows.Forms.CheckBox ckLowVoltageValue1;
        /// <summary>
        /// Select-all box. It also sits in gbMeterPara, so its own handler meets it while walking
        /// that collection.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.CheckBox ckLostPowerDelay;
        private System.Windows.Forms.CheckBox ckFJXTime;
        private System.Windows.Forms.CheckBox ckGridQuityValue;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numLostCurrentValue;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numVoltageBPHDelay;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numCurrentBPHDelay;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numCurrentFXDelay;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numNXXDelay;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numCutPhaseDelay;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numOverVoltageTime;
        private System.Windows.Forms.NumericUpDown numOverVoltageValue1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numLowVoltageValue1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numLostPowerDelay;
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
        private System.Windows.Forms.Label label18;
        /// <summary>
        /// Index 17, command 501041. It is hidden in the designer together with its box and unit
        /// label.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudMissNeutral;
        private System.Windows.Forms.CheckBox cbMissNeutral;
        private System.Windows.Forms.Label label19;
        /// <summary>
        /// Index 16, command 501026, a 1..900 value with an s unit label. It is visible.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudOpenCurrent;
        private System.Windows.Forms.CheckBox cbOpenCurrent;
        private System.Windows.Forms.Label label20;
        /// <summary>
        /// Index 14: the meter value is 10000 times the shown value, which runs from 1.000 to
        /// 82.800 with three decimals. It is hidden in the designer, so ckAll never ticks its box.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numOverLoadValue;
        private System.Windows.Forms.CheckBox ckOverLoadValue;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.Label label21;
        /// <summary>
        /// Index 18, command 500102, range 1..3600, the widest range of the time items. It is
        /// hidden in the designer.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudPowerOutage;
        private System.Windows.Forms.CheckBox cbPowerOutage;
        private System.Windows.Forms.Label label22;
        /// <summary>
        /// Index 19, command 501040, a 1..900 s value. It is visible, so ckAll ticks its box.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudBypass;
        private System.Windows.Forms.CheckBox cbBtnBypass;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        #endregion

        #region 构造函数初始化
        /// <summary>
        /// main is stored as a Form but is cast back to Main_JALDERA for logging, which holds
        /// because the constructor takes that type. canread and canwrite only enable or disable the
        /// two buttons.
        /// </summary>
        public EventParameter(Main_JALDERA m, bool canread, bool canwrite)
        {
            // Must run first, because the buttons assigned below are created inside it.
            InitializeComponent();
            main = m;
            // A button disabled here stays disabled: its handler is then never entered, so the
            // finally block that sets Enabled to true never runs for it.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        #endregion

        #region 全选

        /// <summary>
        /// Only visible boxes are toggled, so items whose boxes are hidden in the designer are
        /// never selected by "all". ckAll is itself a child of gbMeterPara, but setting it to its
        /// own state raises no second CheckedChanged.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only the group box's direct children are visited. Every item box is added straight
            // to gbMeterPara, so none is nested deeper.
            foreach (Control control in gbMeterPara.Controls)
            {
                // Labels and numeric controls give null here and are passed over.
                CheckBox ckBox = control as CheckBox;
                // With the designer settings, 11 item boxes are visible, for indices 0, 2, 3, 5,
                // 6, 7, 8, 9, 13, 16 and 19, plus ckAll itself. The hidden item boxes are left as
                // they are.
                if (ckBox != null && ckBox.Visible)
                    ckBox.Checked = ckAll.Checked;
            }
        }

        #endregion

        #region 语言转换
        /// <summary>
        /// Label keys follow the pattern DlmsCmd plus the command ID sent for that box.
        /// ckOverLoadValue uses a named key instead of its command 511010.
        /// </summary>
        private void GetLocalLanguage()
        {
            // The control's Text is also the header line that export writes, so whatever this key
            // yields appears at the top of each exported file.
            this.Text                   = lang.GetLanguage("EventParameter");
            // ckAll shows the same caption as the panel title.
            ckAll.Text                  = lang.GetLanguage("EventParameter");
            // Stop, Read and Write use plain keys, unlike the item boxes below.
            btnStop.Text                = lang.GetLanguage("Stop");
            btnReadMeter.Text           = lang.GetLanguage("Read");
            btnWriteMeter.Text          = lang.GetLanguage("Write");
            // Index 0: the key suffix equals the command that read, write and export send for this
            // box, so the key and the command ID change together.
            ckLowVoltageValue1.Text     = lang.GetLanguage("DlmsCmd501002");
            ckLowVoltageTime.Text       = lang.GetLanguage("DlmsCmd501003");
            ckOverVoltageValue1.Text    = lang.GetLanguage("DlmsCmd501000");
            ckOverVoltageTime.Text      = lang.GetLanguage("DlmsCmd501001");
            ckCutPhaseDelay.Text        = lang.GetLanguage("DlmsCmd501011");
            ckNXXDelay.Text             = lang.GetLanguage("DlmsCmd501012");
            ckCurrentFXDelay.Text       = lang.GetLanguage("DlmsCmd501013");
            ckCurrentBPHDelay.Text      = lang.GetLanguage("DlmsCmd501014");
            ckVoltageBPHDelay.Text      = lang.GetLanguage("DlmsCmd501015");
            ckLostCurrentValue.Text     = lang.GetLanguage("DlmsCmd501016");
            ckGridQuityValue.Text       = lang.GetLanguage("DlmsCmd501017");
            ckFJXTime.Text              = lang.GetLanguage("DlmsCmd501018");
            ckLostPowerDelay.Text       = lang.GetLanguage("DlmsCmd501019");
            ckLowVoltageValue2.Text     = lang.GetLanguage("DlmsCmd501020");
            ckOverVoltageValue2.Text    = lang.GetLanguage("DlmsCmd501021");
            ckCutPhaseValue.Text        = lang.GetLanguage("DlmsCmd501022");
            ckOverLoadValue.Text        = lang.GetLanguage("OverLoadThresholdLevel1");
            ckOverLoadValue2.Text       = lang.GetLanguage("DlmsCmd511021");

            cbOpenCurrent.Text          = lang.GetLanguage("DlmsCmd511011");
            cbMissNeutral.Text          = lang.GetLanguage("DlmsCmd511012");
            // Indices 18 and 19, keyed by commands 500102 and 501040, the same IDs their cases
            // use.
            cbPowerOutage.Text          = lang.GetLanguage("DlmsCmd500102");
            cbBtnBypass.Text            = lang.GetLanguage("DlmsCmd501040");

            // These two later assignments replace the texts set a few lines above. The boxes end
            // up labelled with 501026 and 501041, the command IDs that read and write actually use
            // for them.
            cbOpenCurrent.Text          = lang.GetLanguage("DlmsCmd501026");
            cbMissNeutral.Text          = lang.GetLanguage("DlmsCmd501041");
        }
        #endregion

        #region 抄表

        /// <summary>
        /// Reads every ticked item from the meter and shows the results in the numeric controls. It
        /// loads the port and address settings from sys.cfg, does a handshake, and then for each
        /// index looks up the command row, builds the command string and reads it. A failed read of
        /// one item only logs and moves on, while an exception ends the whole run. In every case
        /// the finally block resets the meter, closes the port, restores the cursor and enables the
        /// button again.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //读配置文件
            IniFiles.IniFiles Inifile = new IniFiles.IniFiles();
            // Settings come from sys.cfg next to the executable. The defaults apply only when a
            // key is missing. A value that is present but not numeric makes Convert throw before
            // the try block, so the wait cursor is never set.
            Inifile.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // Missing keys fall back to COM1 and 1200 baud, and SetCom receives both below.
            string strCom = Inifile.ReadStrValue("COM", "COM", "COM1");
            int intBaud = Convert.ToInt32(Inifile.ReadStrValue("COM", "BaudRate", "1200"));
            // The two timing values are handed to the Protocol object unchanged. Their units
            // belong to Protocol.
            int intSleepTime = Convert.ToInt32(Inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int intWaittingTime = Convert.ToInt32(Inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(Inifile.ReadStrValue("Config", "LoopNums", "1"));

            
            // Cleared at the start of each run so that an earlier stop does not end this one at
            // once.
            stop = false;
            //连接串口

            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts True or False in any letter case. Other text throws here,
            // before SetCom is called and before the try.
            meter.RS485 = Convert.ToBoolean(Inifile.ReadStrValue("COM", "RS485", "False"));

            string strMeterNo = Inifile.ReadStrValue("Config", "MeterNo", "");
            // The defaults are PriAddr 17 and an empty MeterAddr and MeterNo.
            string strPriAddr = Inifile.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = Inifile.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = Inifile.ReadStrValue("Config", "Password", "");
            meter.SetCom(strCom, intBaud);
            // Both addresses are left-padded to two digits: "5" becomes "05", "17" is unchanged
            // and an empty value becomes "00".
            meter.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            meter.Password = strPassword;
            meter.EK = null;
            meter.SleeppingTime = intSleepTime;
            meter.WaittingTime = intWaittingTime;
            // ShakingHand sets this to a language key on failure.
            string strError = "";

            // This local instance hides the format field for the rest of the method.
            FormatData format = new FormatData();
            // The cursor and button changes happen inside the try, so once the try is entered the
            // finally block always undoes them.
            try
            {
                //开始执行命令
                this.Cursor = Cursors.WaitCursor;
                // DoEvents processes clicks during the run, and a disabled button raises no Click,
                // so a second read cannot start inside this one.
                btnReadMeter.Enabled = false;
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // strError comes back as a language key, and the dialog shows its translation.
                // Returning here passes through the finally block.
                if (!meter.ShakingHand(ref strError))
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strError));
                    return;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // strSql is reused: first the query text, then the OBIS text, then each meter
                // reply.
                string strSql = string.Empty;
                string strMeterCmd = string.Empty;
                // Holds the raw formatted text for indices 14 and 15, where a "0" check is needed.
                string strValue = string.Empty;
                // One pass per item index 0..19, in this fixed order. The index chooses both the
                // command and, in the second switch, the control that receives the result. An
                // unticked item continues before anything is sent.
                for (int i = 0; i < 20; i++)
                {
                    // Lets queued UI messages run between meter commands, because the whole
                    // exchange happens on the UI thread.
                    Application.DoEvents();
                    // Returning here still runs the finally block, so the meter is reset and the
                    // port closed.
                    if (stop)
                        return;
                    // Zero means no command. Each case that passes its tick test sets a non-zero
                    // ID before its break.
                    int intCmdID = 0;
                    switch (i)
                    {
                        // Index 0: first low-voltage threshold, command 501002. The log prefix is
                        // the box's text, and the matching Success or Failure is appended when the
                        // read ends.
                        case 0:

                            if (!ckLowVoltageValue1.Checked)
                                continue;

                            intCmdID = 501002;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            break;
                        case 1:
                            if (!ckLowVoltageValue2.Checked)
                                continue;

                            // Index 1, command 501020. Its box is hidden, so with the designer
                            // settings this case always continues.
                            intCmdID = 501020;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue2.Text + "......");
                            break;
                        case 2:
                            if (!ckLowVoltageTime.Checked)
                                continue;

                            intCmdID = 501003;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            break;

                        case 3:
                            if (!ckOverVoltageValue1.Checked)
                                continue;

                            intCmdID = 501000;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue1.Text + "......");
                            break;
                        case 4:
                            if (!ckOverVoltageValue2.Checked)
                                continue;

                            // Index 4, whose box is hidden like index 1's.
                            intCmdID = 501021;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue2.Text + "......");
                            break;
                        case 5:
                            if (!ckOverVoltageTime.Checked)
                                continue;

                            intCmdID = 501001;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            break;

                        case 6:
                            if (!ckCutPhaseDelay.Checked)
                                continue;

                            intCmdID = 501011;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckCutPhaseDelay.Text + "......");
                            break;
                        case 7:
                            if (!ckCutPhaseValue.Checked)
                                continue;

                            intCmdID = 501022;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            break;
                        case 8:
                            if (!ckNXXDelay.Checked)
                                continue;

                            intCmdID = 501012;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckNXXDelay.Text + "......");
                            break;
                        case 9:
                            if (!ckCurrentFXDelay.Checked)
                                continue;

                            intCmdID = 501013;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            break;
                        case 10:
                            if (!ckCurrentBPHDelay.Checked)
                                continue;

                            // Indices 10, 11 and 12 all have hidden boxes, so with the designer
                            // settings they always continue.
                            intCmdID = 501014;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckCurrentBPHDelay.Text + "......");
                            break;
                        case 11:
                            if (!ckVoltageBPHDelay.Checked)
                                continue;

                            intCmdID = 501015;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckVoltageBPHDelay.Text + "......");
                            break;
                        case 12:
                            if (!ckLostCurrentValue.Checked)
                                continue;

                            intCmdID = 501016;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckLostCurrentValue.Text + "......");
                            break;
                        case 13:
                            if (!ckFJXTime.Checked)
                                continue;

                            intCmdID = 501018;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckFJXTime.Text + "......");
                            break;

                        case 14:
                            if (!ckOverLoadValue.Checked)
                                continue;

                            // Index 14, command 511010. Its display text comes from the
                            // OverLoadThresholdLevel1 key.
                            intCmdID = 511010;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            break;
                        case 15:

                            if (!ckOverLoadValue2.Checked)
                                continue;

                            intCmdID = 511021;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckOverLoadValue2.Text + "......");
                            break;
                        case 16:
                            if (!cbOpenCurrent.Checked)
                                continue;

                            // Index 16 reads command 501026, the same ID its label key names after
                            // GetLocalLanguage.
                            intCmdID = 501026;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbOpenCurrent.Text + "......");
                            break;
                        case 17:
                            if (!cbMissNeutral.Checked)
                                continue;

                            intCmdID = 501041;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbMissNeutral.Text + "......");
                            break;
                        case 18:
                            if (!cbPowerOutage.Checked)
                                continue;

                            // Index 18, a hidden box whose control has the range 1..3600.
                            intCmdID = 500102;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbPowerOutage.Text + "......");
                            break;
                        case 19:
                            if (!cbBtnBypass.Checked)
                                continue;

                            // Index 19, the bypass time and the last item in the order.
                            intCmdID = 501040;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbBtnBypass.Text + "......");
                            break;

                    }

                    // For i in 0..19 every case either continues or sets an ID, so this test only
                    // matters for a case added without one.
                    if (intCmdID == 0)
                        continue;

                    // The query text is rebuilt on every pass, because the previous reply
                    // overwrote strSql.
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    // The ID is an int, so the text is digits only, for example Select * From
                    // Command_DLMS Where CmdID=501002.
                    strSql = string.Format(strSql, intCmdID);
                    // Only the first row is used below if several rows share the ID.
                    DataTable dt = database.GetTable(strSql);
                    // A command ID with no row in Command_DLMS is skipped without a result being
                    // logged.
                    if (dt.Rows.Count == 0)
                        continue;
                    string strUnit = "";
                    int intscaler = 0;
                    //拼OBIS
                    strSql = dt.Rows[0]["Obis"].ToString();
                    // Taken from the row, so it equals intCmdID. It is passed to the formatter
                    // with each reply.
                    int iCmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    // strSql keeps the converted OBIS until the scaler read below overwrites it
                    // with a reply.
                    strSql = format.OBISToString(strSql);
                    // The meter command is the class ID, then the OBIS in the form OBISToString
                    // gives, then the attribute, all as one string.
                    strMeterCmd = dt.Rows[0]["ClassID"].ToString() + strSql + dt.Rows[0]["Attribute"].ToString();
                    // A non-numeric or empty scaler column makes Convert.ToInt16 throw. That ends
                    // the whole read, and the finally block cleans up.
                    intscaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    strUnit = dt.Rows[0]["DataUnits"].ToString();
                    string strClassID = dt.Rows[0]["ClassID"].ToString();
                    // Set once per item after the value read. Indices 14 and 15 do not use it and
                    // parse the raw text themselves.
                    decimal dValue;
                    // Only class 0003 and 0004 objects read at attribute 0200 take this path. The
                    // ClassID column must hold the four-digit, zero-padded text for the comparison
                    // to match. Other classes keep the scaler and unit from the database row.
                    if ((strClassID == "0003" || strClassID == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // Reads attribute 0300 of the same class and OBIS first, so the scaler
                        // comes from the meter and not from the database row. A failed read here
                        // skips the item before the value itself is asked for.
                        string strtemp = dt.Rows[0]["ClassID"].ToString() + strSql + "0300";
                        meter.MeterCmd = strtemp;
                        // From here on strSql holds the reply. The value command is already built
                        // into strMeterCmd, so the read below does not depend on strSql.
                        strSql = meter.Read();
                        if (strSql == "" || strSql == null)
                        {
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")" + "\r");
                            // On an empty or null reply the item is logged as failed and its
                            // control keeps its previous value.
                            continue;
                        }
                        // Decodes the raw reply into comma-separated text.
                        strSql = format.GetDetailData_DLMS(strSql);
                        // The first field may be negative; a field such as "-2" parses to -2 with
                        // Convert.ToInt16.
                        string[] strList = strSql.Split(',');
                        // The decoded reply is a comma list whose first field is the scaler and
                        // whose second is a unit byte. This overwrites the scaler taken from the
                        // database row just above.
                        intscaler = Convert.ToInt16(strList[0]);
                        // Convert.ToByte reads the second field as decimal text. A reply with only
                        // one field throws IndexOutOfRangeException and ends the read through the
                        // finally block.
                        strUnit = format.GetDlmsUnit(Convert.ToByte(strList[1]));
                    }
                    // Set after the scaler read, which left MeterCmd holding the 0300 command.
                    meter.MeterCmd = strMeterCmd;
                    strSql = meter.Read();
                    // An empty or null reply logs Failure with the protocol's error text and
                    // leaves the control unchanged.
                    if (strSql == "" || strSql == null)
                    {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // The unit argument is empty, so only the scaler shapes the number. The result
                    // is parsed with Convert.ToDecimal, which follows the current culture's
                    // decimal separator.
                    dValue = Convert.ToDecimal(format.GetDetailDataWithScalerAndUnit(iCmdID,
                                                                                     strSql, intscaler,
                                                                                     ""));

                    // These case numbers must match the first switch in this method, so that the
                    // value read for command i lands in the control that was ticked for i.
                    switch (i)
                    {
                        case 0:

                            // A reading below the control's Minimum is raised to Minimum and one
                            // above its Maximum is lowered to Maximum, so the assignment does not
                            // throw. For example, 0 read for a 1..900 s delay shows as 1.
                            numLowVoltageValue1.Value = ClampToRange(numLowVoltageValue1, dValue);
                            break;
                        case 1:
                            numLowVoltageValue2.Value = ClampToRange(numLowVoltageValue2, dValue);
                            break;
                        case 2:
                            numLowVoltageTime.Value = ClampToRange(numLowVoltageTime, dValue);
                            break;

                        case 3:
                            numOverVoltageValue1.Value = ClampToRange(numOverVoltageValue1, dValue);
                            break;
                        case 4:
                            numOverVoltageValue2.Value = ClampToRange(numOverVoltageValue2, dValue);
                            break;
                        case 5:
                            numOverVoltageTime.Value = ClampToRange(numOverVoltageTime, dValue);
                            break;

                        case 6:
                            numCutPhaseDelay.Value = ClampToRange(numCutPhaseDelay, dValue);
                            break;
                        case 7:
                            // Here the scaler decides the decimal places, whereas the write path
                            // multiplies by 100 itself before sending.
                            numCutPhaseValue.Value = ClampToRange(numCutPhaseValue, dValue);
                            break;
                        case 8:
                            numNXXDelay.Value = ClampToRange(numNXXDelay, dValue);
                            break;
                        case 9:
                            numCurrentFXDelay.Value = ClampToRange(numCurrentFXDelay, dValue);
                            break;
                        case 10:
                            numCurrentBPHDelay.Value = ClampToRange(numCurrentBPHDelay, dValue);
                            break;
                        case 11:
                            numVoltageBPHDelay.Value = ClampToRange(numVoltageBPHDelay, dValue);
                            break;
                        case 12:
                            numLostCurrentValue.Value = ClampToRange(numLostCurrentValue, dValue);
                            break;
                        case 13:
                            numFJXTime.Value = ClampToRange(numFJXTime, dValue);
                            break;
                        case 14:
                            // The string form is taken again here, because the "0" check below
                            // needs the raw text and not the decimal.
                            strValue = format.GetDetailDataWithScalerAndUnit(iCmdID,
                                                                             strSql, intscaler,
                                                                             "");

                            // The meter value is in units of 1/10000 of the shown value, so
                            // "123450" shows as 12.345. A reply of "0" is replaced by "10000",
                            // which gives 1.000, the control's Minimum, because assigning 0 would
                            // throw.
                            numOverLoadValue.Value = ClampToRange(numOverLoadValue, Convert.ToDecimal(strValue=="0"?"10000":strValue) / 10000);
                            break;
                        case 15:
                            strValue = format.GetDetailDataWithScalerAndUnit(iCmdID,
                                                                             strSql, intscaler,
                                                                             "");

                            // Same 1/10000 scale and "0" replacement as index 14.
                            numOverLoadValue2.Value = ClampToRange(numOverLoadValue2, Convert.ToDecimal(strValue == "0" ? "10000" : strValue) / 10000);
                            break;

                        case 16:
                            // Index 16: seconds, range 1..900.
                            nudOpenCurrent.Value = ClampToRange(nudOpenCurrent, dValue);
                            break;
                        case 17:
                            nudMissNeutral.Value = ClampToRange(nudMissNeutral, dValue);
                            break;
                        case 18:
                            // Index 18: range 1..3600.
                            nudPowerOutage.Value = ClampToRange(nudPowerOutage, dValue);
                            break;
                        case 19:
                            // Index 19 is the last item. After it the loop ends and the finally
                            // block runs.
                            nudBypass.Value = ClampToRange(nudBypass, dValue);
                            break;
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including a failed handshake, a stop and an exception
                // from parsing or from a control's range.
                meter.ResetMeter();
                meter.CloseCom();
                this.Cursor = Cursors.Default;
                // Enabled again here even when a stop, a failed handshake or an exception ended
                // the run.
                btnReadMeter.Enabled = true;
            }
        }

        #endregion

        #region 编程

        /// <summary>
        /// Same connection setup and handshake as the read path. Each ticked item is packed by the
        /// DataType of its database row and written on its own, so a failed item is logged and the
        /// next one is still tried.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //读配置文件
            IniFiles.IniFiles Inifile = new IniFiles.IniFiles();
            // Same sys.cfg and keys as the read path. A non-numeric value throws before the try.
            Inifile.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string strCom = Inifile.ReadStrValue("COM", "COM", "COM1");
            int intBaud = Convert.ToInt32(Inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int intSleepTime = Convert.ToInt32(Inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int intWaittingTime = Convert.ToInt32(Inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(Inifile.ReadStrValue("Config", "LoopNums", "1"));

            // Cleared so that an earlier stop does not end this run at once.
            stop = false;
            //连接串口

            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            // Parsed as in the read path: text other than True or False throws before SetCom.
            meter.RS485 = Convert.ToBoolean(Inifile.ReadStrValue("COM", "RS485", "False"));

            string strMeterNo = Inifile.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = Inifile.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = Inifile.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = Inifile.ReadStrValue("Config", "Password", "");
            meter.SetCom(strCom, intBaud);
            // Same two-digit padding: "5" becomes "05", and an empty MeterAddr becomes "00".
            meter.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            meter.Password = strPassword;
            meter.EK = null;
            meter.SleeppingTime = intSleepTime;
            meter.WaittingTime = intWaittingTime;
            string strError = "";

            // This local FormatData hides the field, as in the read path.
            FormatData format = new FormatData();
            try
            {
                //开始执行命令
                this.Cursor = Cursors.WaitCursor;
                // Disabled for the run, so that DoEvents in the loop cannot start a second write.
                btnWriteMeter.Enabled = false;
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake logs, shows the translated error and returns through the
                // finally block. Nothing is written, not even the Operator value.
                if (!meter.ShakingHand(ref strError))
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strError));
                    return;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strSql = string.Empty;
                string strMeterCmd = string.Empty;
                // Holds the scaled value text of the current item, which the row's DataType packs
                // below.
                string strTemp = string.Empty;
                // Same fixed order 0..19 as the read path, and each item is written on its own.
                for (int i = 0; i < 20; i++)
                {
                    // Lets UI messages run between writes, as in the read path.
                    Application.DoEvents();
                    if (stop)
                        return;
                    int intCmdID = 0;
                    // The indices and command IDs here match btnReadMeter_Click and
                    // btnExportCfg_Click, so one item means the same command in all three.
                    switch (i)
                    {
                        case 0:

                            if (!ckLowVoltageValue1.Checked)
                                continue;

                            intCmdID = 501002;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            // Voltage thresholds go to the meter in hundredths: 220.50 V is sent
                            // as 22050. The int cast drops any further fraction, and the 600 V
                            // maximum sends 60000.
                            strTemp = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1:
                            if (!ckLowVoltageValue2.Checked)
                                continue;

                            intCmdID = 501020;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue2.Text + "......");
                            // Hundredths again: 0 to 600.00 gives 0 to 60000.
                            strTemp = ((int)(numLowVoltageValue2.Value * 100)).ToString();
                            break;

                        case 2:
                            if (!ckLowVoltageTime.Checked)
                                continue;

                            intCmdID = 501003;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            // Time values have no decimal places in their controls, so the text is
                            // a plain integer such as "60".
                            strTemp = numLowVoltageTime.Value.ToString();
                            break;
                        case 3:
                            if (!ckOverVoltageValue1.Checked)
                                continue;

                            intCmdID = 501000;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue1.Text + "......");
                            // Over-voltage threshold 1 in hundredths, for example 253.00 gives
                            // 25300.
                            strTemp = strTemp = ((int)(numOverVoltageValue1.Value * 100)).ToString();
                            break;
                        case 4:

                            if (!ckOverVoltageValue2.Checked)
                                continue;

                            intCmdID = 501021;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue2.Text + "......");
                            // Hidden item in hundredths like index 3. Its range of 1..600 gives
                            // 100 to 60000.
                            strTemp = ((int)(numOverVoltageValue2.Value * 100)).ToString();
                            break;
                        case 5:

                            if (!ckOverVoltageTime.Checked)
                                continue;

                            intCmdID = 501001;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            // Delay in whole seconds, range 1..900.
                            strTemp = numOverVoltageTime.Value.ToString();
                            break;

                        case 6:
                            if (!ckCutPhaseDelay.Checked)
                                continue;

                            intCmdID = 501011;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckCutPhaseDelay.Text + "......");
                            // Sent as Value.ToString(), so the text is exactly what the control
                            // holds.
                            strTemp = numCutPhaseDelay.Value.ToString();
                            break;
                        case 7:

                            if (!ckCutPhaseValue.Checked)
                                continue;

                            intCmdID = 501022;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            // The cut-phase threshold also goes in hundredths. Its range is
                            // 0..600, so 0 can be sent here.
                            strTemp = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;

                        case 8:
                            if (!ckNXXDelay.Checked)
                                continue;

                            intCmdID = 501012;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckNXXDelay.Text + "......");
                            strTemp = numNXXDelay.Value.ToString();
                            break;
                        case 9:
                            if (!ckCurrentFXDelay.Checked)
                                continue;

                            intCmdID = 501013;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            strTemp = numCurrentFXDelay.Value.ToString();
                            break;
                        case 10:
                            if (!ckCurrentBPHDelay.Checked)
                                continue;

                            intCmdID = 501014;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckCurrentBPHDelay.Text + "......");
                            strTemp = numCurrentBPHDelay.Value.ToString();
                            break;

                        case 11:
                            if (!ckVoltageBPHDelay.Checked)
                                continue;

                            intCmdID = 501015;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckVoltageBPHDelay.Text + "......");
                            strTemp = numVoltageBPHDelay.Value.ToString();
                            break;

                        case 12:
                            if (!ckLostCurrentValue.Checked)
                                continue;

                            intCmdID = 501016;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckLostCurrentValue.Text + "......");
                            // Also in hundredths, like the voltage thresholds: 1.25 is sent as
                            // 125.
                            strTemp = ((int)(numLostCurrentValue.Value * 100)).ToString();
                            break;
                        case 13:
                            if (!ckFJXTime.Checked)
                                continue;

                            intCmdID = 501018;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckFJXTime.Text + "......");
                            // Delay in seconds from numFJXTime, range 1..900.
                            strTemp = numFJXTime.Value.ToString();
                            break;
                        case 14:

                            if (!ckOverLoadValue.Checked)
                                continue;

                            intCmdID = 511010;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            // The same 1/10000 scale as the read path: 12.345 is sent as 123450.
                            // The control's maximum of 82.8 gives 828000.
                            strTemp = ((int)(numOverLoadValue.Value * 10000)).ToString();
                            break;
                        case 15:

                            if (!ckOverLoadValue2.Checked)
                                continue;

                            intCmdID = 511021;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckOverLoadValue2.Text + "......");
                            // Hidden item with the same scale as index 14: 1.5 gives 15000.
                            strTemp = ((int)(numOverLoadValue2.Value * 10000)).ToString();
                            break;

                        case 16:

                            if (!cbOpenCurrent.Checked)
                                continue;

                            intCmdID = 501026;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbOpenCurrent.Text + "......");
                            // Cast to int and then to text, so 45 gives "45".
                            strTemp = ((int)nudOpenCurrent.Value).ToString();
                            break;

                        case 17:

                            if (!cbMissNeutral.Checked)
                                continue;

                            intCmdID = 501041;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbMissNeutral.Text + "......");
                            strTemp = ((int)nudMissNeutral.Value).ToString();
                            break;

                        case 18:

                            if (!cbPowerOutage.Checked)
                                continue;

                            intCmdID = 500102;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbPowerOutage.Text + "......");
                            // The range is 1..3600, so the text runs from "1" to "3600".
                            strTemp = ((int)nudPowerOutage.Value).ToString();
                            break;

                        case 19:

                            if (!cbBtnBypass.Checked)
                                continue;

                            intCmdID = 501040;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbBtnBypass.Text + "......");
                            strTemp = nudBypass.Value.ToString();
                            break;

                    }

                    // Every index that reaches this point has set intCmdID, because an unticked
                    // case continues before the query.
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    // The ID text is digits only, as in the read path.
                    strSql = string.Format(strSql, intCmdID);
                    DataTable dt = database.GetTable(strSql);
                    // An ID missing from Command_DLMS skips the item, and its log line keeps the
                    // item name with no result after it.
                    if (dt.Rows.Count == 0)
                        continue;
                    // DataType selects how PackDlmsFormatData encodes strTemp. A wrong type in the
                    // table changes the bytes sent without any error here.
                    int intdataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    //拼OBIS
                    strSql = dt.Rows[0]["Obis"].ToString();
                    // The OBIS is converted the same way as in the read path, so a written object
                    // matches the one read.
                    strSql = format.OBISToString(strSql);
                    // Class ID, OBIS and attribute are joined in that order, for example class
                    // 0003 plus the OBIS plus 0200.
                    strMeterCmd = dt.Rows[0]["ClassID"].ToString() + strSql + dt.Rows[0]["Attribute"].ToString();

                    // The Write_YN column sets whether the meter receives a write or an action for
                    // this object.
                    meter.WriteOrAction = (int)Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    meter.MeterCmd = strMeterCmd;
                    // strTemp is packed here. No value from an earlier index can carry over,
                    // because every case that reaches this point sets strTemp.
                    meter.WriteData = format.PackDlmsFormatData(strTemp, intdataType);

                    //写命令
                    bool bRet = meter.Write();
                    // A failed write logs Failure with the protocol's error text and moves on to
                    // the next item.
                    if (!bRet)
                    {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }


                // Runs once after the loop, whether or not any item was ticked or written. A stop
                // return inside the loop skips it. The Operator value from sys.cfg is turned into
                // hex text from its ASCII and packed as type 9 for object 0.0.96.1.3.255,
                // attribute 0200.
                strTemp = Inifile.ReadStrValue("Config", "Operator", "");
                // This write uses a fixed WriteOrAction of 1 and not the Write_YN column used for
                // the items.
                meter.WriteOrAction = 1;
                // Built directly and not from Command_DLMS, so this object needs no table row.
                meter.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                meter.WriteData = format.PackDlmsFormatData(format.AscToStrHex(strTemp), 9);

                //写命令
                bool bReta = meter.Write();
            }
            finally
            {
                // Same cleanup as the read path. A failed write of a single item never reaches
                // here early, because the loop only continues.
                meter.ResetMeter();
                // The port is closed after the reset, on every exit path.
                meter.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        #endregion

        #region 窗口加载
        /// <summary>
        /// The labels are set at Load and not in the constructor. The header line of an export
        /// depends on this having run.
        /// </summary>
        private void EventParameter_Load(object sender, EventArgs e)
        {
            // Runs once when the control first loads, after the constructor has built the
            // controls.
            GetLocalLanguage();
        }
        #endregion


        /// <summary>
        /// Shows the current value of numFJXTime as text in a message box. The button is hidden in
        /// the designer.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            MessageBox.Show(numFJXTime.Value.ToString());
        }

        /// <summary>
        /// Builds the file from the control values and not from a meter, with the same scaling and
        /// packing as the write path. A file therefore holds exactly what Write would send for the
        /// same boxes.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Cleared before the loop, as in the read and write paths.
            stop = false;
            // This local FormatData hides the field, as in the other handlers.
            FormatData format = new FormatData();
            try
            {
                // No meter connection is opened here, so the cursor is the only state the finally
                // block restores.
                this.Cursor = Cursors.WaitCursor;
                // Lines are collected in order: the header first, then one line per exported item.
                ArrayList myAle = new ArrayList();
                string strSql = string.Empty;
                string strMeterCmd = string.Empty;
                string strValue = string.Empty;

                // The header line is the panel's localized title, set by GetLocalLanguage when the
                // control loads.
                myAle.Add("#" + this.Text);

                // Same 0..19 order and command IDs as the read and write paths.
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    // A stop here returns before Save, so no file is written. The finally block
                    // still restores the cursor.
                    if (stop)
                        return;
                    int intCmdID = 0;
                    switch (i)
                    {
                        case 0:

                            if (!ckLowVoltageValue1.Checked)
                                continue;

                            intCmdID = 501002;
                            // Hundredths, as in the write path: 230.00 V is stored as 23000.
                            strValue = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1:
                            if (!ckLowVoltageValue2.Checked)
                                continue;

                            intCmdID = 501020;
                            strValue = ((int)(numLowVoltageValue2.Value * 100)).ToString();
                            break;

                        case 2:
                            if (!ckLowVoltageTime.Checked)
                                continue;

                            intCmdID = 501003;
                            // Delay text as the control holds it, for example "60".
                            strValue = numLowVoltageTime.Value.ToString();
                            break;
                        case 3:
                            if (!ckOverVoltageValue1.Checked)
                                continue;

                            intCmdID = 501000;
                            strValue = ((int)(numOverVoltageValue1.Value * 100)).ToString();
                            break;
                        case 4:

                            if (!ckOverVoltageValue2.Checked)
                                continue;

                            intCmdID = 501021;
                            strValue = ((int)(numOverVoltageValue2.Value * 100)).ToString();
                            break;
                        case 5:

                            if (!ckOverVoltageTime.Checked)
                                continue;

                            intCmdID = 501001;
                            strValue = numOverVoltageTime.Value.ToString();
                            break;

                        case 6:
                            if (!ckCutPhaseDelay.Checked)
                                continue;

                            intCmdID = 501011;
                            strValue = numCutPhaseDelay.Value.ToString();
                            break;

                        case 7:

                            if (!ckCutPhaseValue.Checked)
                                continue;

                            intCmdID = 501022;
                            // Cut-phase threshold in hundredths: 100.00 gives 10000.
                            strValue = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;

                        case 8:
                            if (!ckNXXDelay.Checked)
                                continue;

                            intCmdID = 501012;
                            strValue = numNXXDelay.Value.ToString();
                            break;
                        case 9:
                            if (!ckCurrentFXDelay.Checked)
                                continue;

                            intCmdID = 501013;
                            strValue = numCurrentFXDelay.Value.ToString();
                            break;
                        case 10:
                            if (!ckCurrentBPHDelay.Checked)
                                continue;

                            intCmdID = 501014;
                            strValue = numCurrentBPHDelay.Value.ToString();
                            break;

                        case 11:
                            if (!ckVoltageBPHDelay.Checked)
                                continue;

                            intCmdID = 501015;
                            strValue = numVoltageBPHDelay.Value.ToString();
                            break;

                        case 12:
                            if (!ckLostCurrentValue.Checked)
                                continue;

                            intCmdID = 501016;
                            // Hidden item in hundredths: 1.25 gives 125.
                            strValue = ((int)(numLostCurrentValue.Value * 100)).ToString();
                            break;
                        case 13:
                            if (!ckFJXTime.Checked)
                                continue;

                            intCmdID = 501018;
                            strValue = numFJXTime.Value.ToString();
                            break;


                        case 14:
                            if (!ckOverLoadValue.Checked)
                                continue;

                            intCmdID = 511010;
                            // The 1/10000 scale, as in the write path: 1.000 is stored as 10000.
                            strValue = ((int)(numOverLoadValue.Value * 10000)).ToString();
                            break;
                        case 15:

                            if (!ckOverLoadValue2.Checked)
                                continue;

                            intCmdID = 511021;
                            strValue = ((int)(numOverLoadValue2.Value * 10000)).ToString();
                            break;
                        case 16:

                            if (!cbOpenCurrent.Checked)
                                continue;

                            intCmdID = 501026;
                            strValue = ((int)nudOpenCurrent.Value).ToString();
                            break;

                        case 17:

                            if (!cbMissNeutral.Checked)
                                continue;

                            intCmdID = 501041;
                            strValue = ((int)nudMissNeutral.Value).ToString();
                            break;

                        case 18:

                            if (!cbPowerOutage.Checked)
                                continue;

                            intCmdID = 500102;
                            // Range 1..3600, as in the write path.
                            strValue = ((int)nudPowerOutage.Value).ToString();
                            break;

                        case 19:

                            if (!cbBtnBypass.Checked)
                                continue;

                            intCmdID = 501040;
                            strValue = nudBypass.Value.ToString();
                            break;

                    }

                    // Every index that gets here has set intCmdID, because an unticked case
                    // continues first.
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, intCmdID);
                    DataTable dt = database.GetTable(strSql);
                    // An unknown ID is left out of the file with no log line, since export writes
                    // nothing to the log.
                    if (dt.Rows.Count == 0)
                        continue;
                    // Read from the same column as in the write path, so both encode the value the
                    // same way.
                    int intdataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    //拼OBIS
                    strSql = dt.Rows[0]["Obis"].ToString();
                    strSql = format.OBISToString(strSql);
                    // The same class, OBIS and attribute string that the write path sets as
                    // MeterCmd, for example 0003 plus the OBIS plus 0200 for a class 3 object at
                    // attribute 0200.
                    strMeterCmd = dt.Rows[0]["ClassID"].ToString() + strSql + dt.Rows[0]["Attribute"].ToString();

                    // The value is stored already packed by the row's DataType, not as the text
                    // shown in the control.
                    strValue = format.PackDlmsFormatData(strValue, intdataType);

                    // Each entry has the form "#*", then class ID, OBIS and attribute, then "*",
                    // then the packed value. Items are in index order, and unticked or unknown
                    // items are left out.
                    myAle.Add("#*" + strMeterCmd + "*" + strValue);
                }

                // Created after the loop, so a stop inside the loop never reaches it.
                CfgFile Cfgfile = new CfgFile();


                // An export with no ticked items still saves a file holding only the header line.
                Cfgfile.Save(myAle);


            }
            finally
            {
                // Restored whether the loop finished, stopped or threw.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Releases designer components only when disposing is true, then lets the base class free
        /// the window handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is false when the call comes from a finalizer, and then only the base
            // class runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// Ranges set here bound what a write can send. Voltage thresholds are 0..600 or 1..600
        /// with 2 decimals, and most delays are 1..900 s. nudPowerOutage is 1..3600 and
        /// numLostPowerDelay is 0..99999. In decimal(new int[] { 828, 0, 0, 65536 }) the last word
        /// sets a scale of 1, so both overload maximums are 82.8, shown with 3 decimals.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.numLowVoltageTime = new System.Windows.Forms.NumericUpDown();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.nudBypass = new System.Windows.Forms.NumericUpDown();
            this.cbBtnBypass = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.numOverLoadValue2 = new System.Windows.Forms.NumericUpDown();
            this.ckOverLoadValue2 = new System.Windows.Forms.CheckBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.nudPowerOutage = new System.Windows.Forms.NumericUpDown();
            this.nudMissNeutral = new System.Windows.Forms.NumericUpDown();
            this.cbPowerOutage = new System.Windows.Forms.CheckBox();
            this.cbMissNeutral = new System.Windows.Forms.CheckBox();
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
            this.label12 = new System.Windows.Forms.Label();
            this.numLostPowerDelay = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.numFJXTime = new System.Windows.Forms.NumericUpDown();
            this.numGridQuityValue = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numLostCurrentValue = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.numVoltageBPHDelay = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.numCurrentBPHDelay = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numCurrentFXDelay = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numNXXDelay = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.numCutPhaseDelay = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.numOverVoltageTime = new System.Windows.Forms.NumericUpDown();
            this.numOverVoltageValue1 = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.numLowVoltageValue1 = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.ckLostPowerDelay = new System.Windows.Forms.CheckBox();
            this.ckFJXTime = new System.Windows.Forms.CheckBox();
            this.ckGridQuityValue = new System.Windows.Forms.CheckBox();
            this.ckLostCurrentValue = new System.Windows.Forms.CheckBox();
            this.ckVoltageBPHDelay = new System.Windows.Forms.CheckBox();
            this.ckCurrentBPHDelay = new System.Windows.Forms.CheckBox();
            this.ckCurrentFXDelay = new System.Windows.Forms.CheckBox();
            this.ckNXXDelay = new System.Windows.Forms.CheckBox();
            this.ckCutPhaseDelay = new System.Windows.Forms.CheckBox();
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
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageTime)).BeginInit();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBypass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPowerOutage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMissNeutral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOpenCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageValue2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageValue2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLostPowerDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFJXTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridQuityValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLostCurrentValue)).BeginInit();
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
            this.numLowVoltageTime.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numLowVoltageTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numLowVoltageTime.Name = "numLowVoltageTime";
            this.numLowVoltageTime.Size = new System.Drawing.Size(159, 23);
            this.numLowVoltageTime.TabIndex = 69;
            this.numLowVoltageTime.Value = new decimal(new int[] { 1, 0, 0, 0 });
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
            this.gbMeterPara.Controls.Add(this.label25);
            this.gbMeterPara.Controls.Add(this.label24);
            this.gbMeterPara.Controls.Add(this.label23);
            this.gbMeterPara.Controls.Add(this.label22);
            this.gbMeterPara.Controls.Add(this.nudBypass);
            this.gbMeterPara.Controls.Add(this.cbBtnBypass);
            this.gbMeterPara.Controls.Add(this.label17);
            this.gbMeterPara.Controls.Add(this.numOverLoadValue2);
            this.gbMeterPara.Controls.Add(this.ckOverLoadValue2);
            this.gbMeterPara.Controls.Add(this.label21);
            this.gbMeterPara.Controls.Add(this.label18);
            this.gbMeterPara.Controls.Add(this.nudPowerOutage);
            this.gbMeterPara.Controls.Add(this.nudMissNeutral);
            this.gbMeterPara.Controls.Add(this.cbPowerOutage);
            this.gbMeterPara.Controls.Add(this.cbMissNeutral);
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
            this.gbMeterPara.Controls.Add(this.label12);
            this.gbMeterPara.Controls.Add(this.numLostPowerDelay);
            this.gbMeterPara.Controls.Add(this.label13);
            this.gbMeterPara.Controls.Add(this.numFJXTime);
            this.gbMeterPara.Controls.Add(this.numGridQuityValue);
            this.gbMeterPara.Controls.Add(this.label11);
            this.gbMeterPara.Controls.Add(this.numLostCurrentValue);
            this.gbMeterPara.Controls.Add(this.label10);
            this.gbMeterPara.Controls.Add(this.label9);
            this.gbMeterPara.Controls.Add(this.numVoltageBPHDelay);
            this.gbMeterPara.Controls.Add(this.label8);
            this.gbMeterPara.Controls.Add(this.numCurrentBPHDelay);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.numCurrentFXDelay);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.numNXXDelay);
            this.gbMeterPara.Controls.Add(this.label7);
            this.gbMeterPara.Controls.Add(this.numCutPhaseDelay);
            this.gbMeterPara.Controls.Add(this.label6);
            this.gbMeterPara.Controls.Add(this.numOverVoltageTime);
            this.gbMeterPara.Controls.Add(this.numOverVoltageValue1);
            this.gbMeterPara.Controls.Add(this.label5);
            this.gbMeterPara.Controls.Add(this.numLowVoltageValue1);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.ckLostPowerDelay);
            this.gbMeterPara.Controls.Add(this.ckFJXTime);
            this.gbMeterPara.Controls.Add(this.ckGridQuityValue);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numLowVoltageTime);
            this.gbMeterPara.Controls.Add(this.ckLostCurrentValue);
            this.gbMeterPara.Controls.Add(this.ckVoltageBPHDelay);
            this.gbMeterPara.Controls.Add(this.ckCurrentBPHDelay);
            this.gbMeterPara.Controls.Add(this.ckCurrentFXDelay);
            this.gbMeterPara.Controls.Add(this.ckNXXDelay);
            this.gbMeterPara.Controls.Add(this.ckCutPhaseDelay);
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
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(565, 320);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(14, 17);
            this.label22.TabIndex = 171;
            this.label22.Text = "s";
            // 
            // nudBypass
            // 
            this.nudBypass.Location = new System.Drawing.Point(400, 318);
            this.nudBypass.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudBypass.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.nudBypass.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudBypass.Name = "nudBypass";
            this.nudBypass.Size = new System.Drawing.Size(159, 23);
            this.nudBypass.TabIndex = 170;
            this.nudBypass.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cbBtnBypass
            // 
            this.cbBtnBypass.AutoSize = true;
            this.cbBtnBypass.Location = new System.Drawing.Point(85, 319);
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
            this.numOverLoadValue2.Maximum = new decimal(new int[] { 828, 0, 0, 65536 });
            this.numOverLoadValue2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverLoadValue2.Name = "numOverLoadValue2";
            this.numOverLoadValue2.Size = new System.Drawing.Size(159, 23);
            this.numOverLoadValue2.TabIndex = 167;
            this.numOverLoadValue2.Value = new decimal(new int[] { 1, 0, 0, 0 });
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
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(1094, 695);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(29, 17);
            this.label21.TabIndex = 165;
            this.label21.Text = "min";
            this.label21.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(1114, 448);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(14, 17);
            this.label18.TabIndex = 165;
            this.label18.Text = "s";
            this.label18.Visible = false;
            // 
            // nudPowerOutage
            // 
            this.nudPowerOutage.Location = new System.Drawing.Point(929, 689);
            this.nudPowerOutage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudPowerOutage.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.nudPowerOutage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudPowerOutage.Name = "nudPowerOutage";
            this.nudPowerOutage.Size = new System.Drawing.Size(159, 23);
            this.nudPowerOutage.TabIndex = 164;
            this.nudPowerOutage.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudPowerOutage.Visible = false;
            // 
            // nudMissNeutral
            // 
            this.nudMissNeutral.Location = new System.Drawing.Point(949, 442);
            this.nudMissNeutral.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudMissNeutral.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.nudMissNeutral.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudMissNeutral.Name = "nudMissNeutral";
            this.nudMissNeutral.Size = new System.Drawing.Size(159, 23);
            this.nudMissNeutral.TabIndex = 164;
            this.nudMissNeutral.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudMissNeutral.Visible = false;
            // 
            // cbPowerOutage
            // 
            this.cbPowerOutage.AutoSize = true;
            this.cbPowerOutage.Location = new System.Drawing.Point(636, 692);
            this.cbPowerOutage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbPowerOutage.Name = "cbPowerOutage";
            this.cbPowerOutage.Size = new System.Drawing.Size(75, 21);
            this.cbPowerOutage.TabIndex = 163;
            this.cbPowerOutage.Text = "掉电时间";
            this.cbPowerOutage.UseVisualStyleBackColor = true;
            this.cbPowerOutage.Visible = false;
            // 
            // cbMissNeutral
            // 
            this.cbMissNeutral.AutoSize = true;
            this.cbMissNeutral.Location = new System.Drawing.Point(634, 443);
            this.cbMissNeutral.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbMissNeutral.Name = "cbMissNeutral";
            this.cbMissNeutral.Size = new System.Drawing.Size(87, 21);
            this.cbMissNeutral.TabIndex = 163;
            this.cbMissNeutral.Text = "缺零线判断";
            this.cbMissNeutral.UseVisualStyleBackColor = true;
            this.cbMissNeutral.Visible = false;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(565, 354);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(14, 17);
            this.label19.TabIndex = 162;
            this.label19.Text = "s";
            // 
            // nudOpenCurrent
            // 
            this.nudOpenCurrent.Location = new System.Drawing.Point(400, 349);
            this.nudOpenCurrent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudOpenCurrent.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.nudOpenCurrent.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudOpenCurrent.Name = "nudOpenCurrent";
            this.nudOpenCurrent.Size = new System.Drawing.Size(159, 23);
            this.nudOpenCurrent.TabIndex = 161;
            this.nudOpenCurrent.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cbOpenCurrent
            // 
            this.cbOpenCurrent.AutoSize = true;
            this.cbOpenCurrent.Location = new System.Drawing.Point(85, 350);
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
            this.numOverLoadValue.Maximum = new decimal(new int[] { 828, 0, 0, 65536 });
            this.numOverLoadValue.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverLoadValue.Name = "numOverLoadValue";
            this.numOverLoadValue.Size = new System.Drawing.Size(159, 23);
            this.numOverLoadValue.TabIndex = 158;
            this.numOverLoadValue.Value = new decimal(new int[] { 1, 0, 0, 0 });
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
            this.numCutPhaseValue.Location = new System.Drawing.Point(400, 226);
            this.numCutPhaseValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCutPhaseValue.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numCutPhaseValue.Name = "numCutPhaseValue";
            this.numCutPhaseValue.Size = new System.Drawing.Size(159, 23);
            this.numCutPhaseValue.TabIndex = 115;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(565, 228);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(16, 17);
            this.label16.TabIndex = 114;
            this.label16.Text = "V";
            // 
            // ckCutPhaseValue
            // 
            this.ckCutPhaseValue.AutoSize = true;
            this.ckCutPhaseValue.Location = new System.Drawing.Point(85, 227);
            this.ckCutPhaseValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCutPhaseValue.Name = "ckCutPhaseValue";
            this.ckCutPhaseValue.Size = new System.Drawing.Size(99, 21);
            this.ckCutPhaseValue.TabIndex = 113;
            this.ckCutPhaseValue.Text = "断相判断阀值";
            this.ckCutPhaseValue.UseVisualStyleBackColor = true;
            // 
            // numOverVoltageValue2
            // 
            this.numOverVoltageValue2.DecimalPlaces = 2;
            this.numOverVoltageValue2.Location = new System.Drawing.Point(930, 533);
            this.numOverVoltageValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverVoltageValue2.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numOverVoltageValue2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverVoltageValue2.Name = "numOverVoltageValue2";
            this.numOverVoltageValue2.Size = new System.Drawing.Size(159, 23);
            this.numOverVoltageValue2.TabIndex = 112;
            this.numOverVoltageValue2.Value = new decimal(new int[] { 1, 0, 0, 0 });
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
            this.numLowVoltageValue2.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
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
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(1094, 741);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(14, 17);
            this.label12.TabIndex = 106;
            this.label12.Text = "s";
            this.label12.Visible = false;
            // 
            // numLostPowerDelay
            // 
            this.numLostPowerDelay.Location = new System.Drawing.Point(929, 734);
            this.numLostPowerDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLostPowerDelay.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numLostPowerDelay.Name = "numLostPowerDelay";
            this.numLostPowerDelay.Size = new System.Drawing.Size(159, 23);
            this.numLostPowerDelay.TabIndex = 105;
            this.numLostPowerDelay.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(565, 382);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(14, 17);
            this.label13.TabIndex = 104;
            this.label13.Text = "s";
            // 
            // numFJXTime
            // 
            this.numFJXTime.Location = new System.Drawing.Point(400, 380);
            this.numFJXTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numFJXTime.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numFJXTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numFJXTime.Name = "numFJXTime";
            this.numFJXTime.Size = new System.Drawing.Size(159, 23);
            this.numFJXTime.TabIndex = 103;
            this.numFJXTime.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numGridQuityValue
            // 
            this.numGridQuityValue.DecimalPlaces = 2;
            this.numGridQuityValue.Location = new System.Drawing.Point(929, 772);
            this.numGridQuityValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numGridQuityValue.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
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
            // numLostCurrentValue
            // 
            this.numLostCurrentValue.DecimalPlaces = 2;
            this.numLostCurrentValue.Location = new System.Drawing.Point(929, 485);
            this.numLostCurrentValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLostCurrentValue.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numLostCurrentValue.Name = "numLostCurrentValue";
            this.numLostCurrentValue.Size = new System.Drawing.Size(159, 23);
            this.numLostCurrentValue.TabIndex = 100;
            this.numLostCurrentValue.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(1094, 487);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(16, 17);
            this.label10.TabIndex = 99;
            this.label10.Text = "A";
            this.label10.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(1114, 408);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(14, 17);
            this.label9.TabIndex = 98;
            this.label9.Text = "s";
            this.label9.Visible = false;
            // 
            // numVoltageBPHDelay
            // 
            this.numVoltageBPHDelay.Location = new System.Drawing.Point(949, 406);
            this.numVoltageBPHDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numVoltageBPHDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numVoltageBPHDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numVoltageBPHDelay.Name = "numVoltageBPHDelay";
            this.numVoltageBPHDelay.Size = new System.Drawing.Size(159, 23);
            this.numVoltageBPHDelay.TabIndex = 97;
            this.numVoltageBPHDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numVoltageBPHDelay.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(1114, 377);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(14, 17);
            this.label8.TabIndex = 96;
            this.label8.Text = "s";
            this.label8.Visible = false;
            // 
            // numCurrentBPHDelay
            // 
            this.numCurrentBPHDelay.Location = new System.Drawing.Point(949, 375);
            this.numCurrentBPHDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCurrentBPHDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numCurrentBPHDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentBPHDelay.Name = "numCurrentBPHDelay";
            this.numCurrentBPHDelay.Size = new System.Drawing.Size(159, 23);
            this.numCurrentBPHDelay.TabIndex = 95;
            this.numCurrentBPHDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentBPHDelay.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(565, 445);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 17);
            this.label3.TabIndex = 94;
            this.label3.Text = "s";
            // 
            // numCurrentFXDelay
            // 
            this.numCurrentFXDelay.Location = new System.Drawing.Point(400, 443);
            this.numCurrentFXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCurrentFXDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numCurrentFXDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentFXDelay.Name = "numCurrentFXDelay";
            this.numCurrentFXDelay.Size = new System.Drawing.Size(159, 23);
            this.numCurrentFXDelay.TabIndex = 93;
            this.numCurrentFXDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(565, 414);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 17);
            this.label2.TabIndex = 92;
            this.label2.Text = "s";
            // 
            // numNXXDelay
            // 
            this.numNXXDelay.Location = new System.Drawing.Point(400, 412);
            this.numNXXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numNXXDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numNXXDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numNXXDelay.Name = "numNXXDelay";
            this.numNXXDelay.Size = new System.Drawing.Size(159, 23);
            this.numNXXDelay.TabIndex = 91;
            this.numNXXDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(565, 259);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 17);
            this.label7.TabIndex = 90;
            this.label7.Text = "s";
            // 
            // numCutPhaseDelay
            // 
            this.numCutPhaseDelay.Location = new System.Drawing.Point(400, 257);
            this.numCutPhaseDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCutPhaseDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numCutPhaseDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCutPhaseDelay.Name = "numCutPhaseDelay";
            this.numCutPhaseDelay.Size = new System.Drawing.Size(159, 23);
            this.numCutPhaseDelay.TabIndex = 89;
            this.numCutPhaseDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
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
            this.numOverVoltageTime.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numOverVoltageTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverVoltageTime.Name = "numOverVoltageTime";
            this.numOverVoltageTime.Size = new System.Drawing.Size(159, 23);
            this.numOverVoltageTime.TabIndex = 87;
            this.numOverVoltageTime.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numOverVoltageValue1
            // 
            this.numOverVoltageValue1.DecimalPlaces = 2;
            this.numOverVoltageValue1.Location = new System.Drawing.Point(400, 136);
            this.numOverVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverVoltageValue1.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numOverVoltageValue1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverVoltageValue1.Name = "numOverVoltageValue1";
            this.numOverVoltageValue1.Size = new System.Drawing.Size(159, 23);
            this.numOverVoltageValue1.TabIndex = 86;
            this.numOverVoltageValue1.Value = new decimal(new int[] { 1, 0, 0, 0 });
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
            this.numLowVoltageValue1.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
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
            // ckLostPowerDelay
            // 
            this.ckLostPowerDelay.AutoSize = true;
            this.ckLostPowerDelay.Location = new System.Drawing.Point(636, 736);
            this.ckLostPowerDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLostPowerDelay.Name = "ckLostPowerDelay";
            this.ckLostPowerDelay.Size = new System.Drawing.Size(135, 21);
            this.ckLostPowerDelay.TabIndex = 82;
            this.ckLostPowerDelay.Text = "电网长掉电判断延迟";
            this.ckLostPowerDelay.UseVisualStyleBackColor = true;
            this.ckLostPowerDelay.Visible = false;
            // 
            // ckFJXTime
            // 
            this.ckFJXTime.AutoSize = true;
            this.ckFJXTime.Location = new System.Drawing.Point(85, 381);
            this.ckFJXTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckFJXTime.Name = "ckFJXTime";
            this.ckFJXTime.Size = new System.Drawing.Size(111, 21);
            this.ckFJXTime.TabIndex = 81;
            this.ckFJXTime.Text = "反极性判断时间";
            this.ckFJXTime.UseVisualStyleBackColor = true;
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
            // ckLostCurrentValue
            // 
            this.ckLostCurrentValue.AutoSize = true;
            this.ckLostCurrentValue.Location = new System.Drawing.Point(636, 486);
            this.ckLostCurrentValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLostCurrentValue.Name = "ckLostCurrentValue";
            this.ckLostCurrentValue.Size = new System.Drawing.Size(99, 21);
            this.ckLostCurrentValue.TabIndex = 14;
            this.ckLostCurrentValue.Text = "失流判断阀值";
            this.ckLostCurrentValue.UseVisualStyleBackColor = true;
            this.ckLostCurrentValue.Visible = false;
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
            this.ckCurrentFXDelay.Location = new System.Drawing.Point(85, 444);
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
            this.ckNXXDelay.Location = new System.Drawing.Point(85, 413);
            this.ckNXXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckNXXDelay.Name = "ckNXXDelay";
            this.ckNXXDelay.Size = new System.Drawing.Size(111, 21);
            this.ckNXXDelay.TabIndex = 10;
            this.ckNXXDelay.Text = "逆相序判断时间";
            this.ckNXXDelay.UseVisualStyleBackColor = true;
            // 
            // ckCutPhaseDelay
            // 
            this.ckCutPhaseDelay.AutoSize = true;
            this.ckCutPhaseDelay.Location = new System.Drawing.Point(85, 258);
            this.ckCutPhaseDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCutPhaseDelay.Name = "ckCutPhaseDelay";
            this.ckCutPhaseDelay.Size = new System.Drawing.Size(123, 21);
            this.ckCutPhaseDelay.TabIndex = 9;
            this.ckCutPhaseDelay.Text = "断相判断延时时间";
            this.ckCutPhaseDelay.UseVisualStyleBackColor = true;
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
            this.btnExportCfg.Image = Resources.save;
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
            this.btnWriteMeter.Image = Resources.png_1130;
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
            this.btnStop.Image = Resources.stop2;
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
            this.btnReadMeter.Image = Resources.reading1;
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
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.ForeColor = System.Drawing.Color.Black;
            this.label25.Location = new System.Drawing.Point(82, 284);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(503, 17);
            this.label25.TabIndex = 172;
            this.label25.Text = "___________________________________________________________________________________________________";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // EventParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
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
            ((System.ComponentModel.ISupportInitialize)(this.nudPowerOutage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMissNeutral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOpenCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageValue2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageValue2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLostPowerDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFJXTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridQuityValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLostCurrentValue)).EndInit();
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
    }
}
