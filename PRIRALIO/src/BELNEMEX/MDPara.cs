/*
 * Reads and programs a meter's maximum-demand settings from a Windows Forms panel: demand period,
 * sliding window time, demand reset count and reset switch. MDPara_Load binds the option lists and
 * reads the meter type from sys.cfg. Each button handler then builds a fresh Protocol object from
 * the current port and address settings, does a handshake and runs four fixed steps. Each step
 * looks up its OBIS code in Command_IEC_L by command id, and the outcome is logged through the
 * owning Main_BELNEMEX window. The mode and period handlers bind the window combo to the full list
 * in block mode, or in slide mode to the window lengths that divide the period evenly. Load must
 * run before either button, because MeterProtocol is set only there.
 */
using System;

using System.Data;
using System.Drawing;
using System.Windows.Forms;


using IniFiles;

using PRIRALIO.SinglePhaseBasicIEC;
using PRIRALIO.Properties;
using System.Collections.Generic;

namespace PRIRALIO.BELNEMEX
{
    /// <summary>
    /// Panel that reads and programs the maximum-demand settings. Each item is read or written only
    /// when its check box is ticked, and every step's outcome is logged in the main window.
    /// </summary>
    public class MDPara : UserControl
    {
        #region 定义相关方法和变量
        /// <summary>
        /// Captions for mode, window and period. The texts of label3 and label4 also start the log
        /// lines for the period and window steps.
        /// </summary>
        private Label label5;
        private Label label4;
        private Label label3;
        #endregion

        /// <summary>
        /// The owning window. It is assigned only in the constructor from a Main_BELNEMEX argument,
        /// and is cast back to that type at every log call.
        /// </summary>
        private Form main;

        /// <summary>
        /// Looks up display text for keys such as "Read", "Failure" or the error names returned by
        /// the protocol object.
        /// </summary>
        private Language lang = new Language();
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog after a failed handshake.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Reset to false when a read or write starts. The step loops return as soon as it is true.
        /// </summary>
        bool stop = false;

        /// <summary>
        /// Source of the Command_IEC_L rows that map each command id to the OBIS code sent to the
        /// meter.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Both are set in MDPara_Load. MeterProtocol selects the protocol for every Protocol
        /// object the buttons create.
        /// </summary>
        string MeterKind = "";
        int MeterProtocol = 0;

        private CheckBox ckMDPara;
        private GroupBox gbMeterPara;
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        private Label label1;
        private Label label2;
        private ComboBox cmbSWT;
        private ComboBox cmbDP;
        private ComboBox cmbDemondMode;

        /// <summary>
        /// Period choices bound to cmbDP. Each entry's Num code, such as "05", is matched against
        /// replies and sent on write.
        /// </summary>
        List<DSTset> listAll = new List<DSTset>();
        /// <summary>
        /// Window list used in block mode. The lists that follow are the slide-mode lists, one for
        /// each period, returned by GetRigthListSource.
        /// </summary>
        List<DSTset> SWTALL = new List<DSTset>();
        List<DSTset> SWT60 = new List<DSTset>();
        List<DSTset> SWT45 = new List<DSTset>();
        List<DSTset> SWT30 = new List<DSTset>();
        List<DSTset> SWT15 = new List<DSTset>();
        List<DSTset> SWT10 = new List<DSTset>();
        List<DSTset> SWT5 = new List<DSTset>();
        List<DSTset> SWT1 = new List<DSTset>();
        /// <summary>
        /// Mode choices: Block "00" at index 0 and Slide "01" at index 1.
        /// cmbDemondMode_SelectedIndexChanged tests the index, and the other handlers test the
        /// code.
        /// </summary>
        List<DSTset> listDM = new List<DSTset>();

        private CheckBox ckDP;
        private CheckBox ckSWT;
        private CheckBox ckPeriod;

        #region 加载数据
        /// <summary>
        /// Sets the captions, then fills and binds every option list. The lists are appended to
        /// without being cleared, and MDPara_Load is the only caller.
        /// </summary>
        private void GetLocalLanguage()
        {
            label5.Text = lang.GetLanguage("Demand mode");
            label4.Text = lang.GetLanguage("SlidingWindowTime");
            label3.Text = lang.GetLanguage("DemandPeriod");
            this.Text = lang.GetLanguage("MDPara");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckMDPara.Text = lang.GetLanguage("MDPara");

            ckPeriod.Text = lang.GetLanguage("MDInterval");
            ckResetTimes.Text = lang.GetLanguage("ResetTimes");
            ckResetSwitch.Text = lang.GetLanguage("ResetSwitch"); 

            // The period list and the window list below (SWTALL) hold the same values in the same
            // order but are separate instances. Binding one list to two combos would make them
            // share a selection position. In block mode the window is set by copying the period's
            // index, so both lists must keep this order.
            listAll.Add(new DSTset("1", "01"));
            listAll.Add(new DSTset("5", "05"));
            listAll.Add(new DSTset("10", "10"));
            listAll.Add(new DSTset("15", "15"));
            listAll.Add(new DSTset("30", "30"));
            listAll.Add(new DSTset("45", "45"));
            listAll.Add(new DSTset("60", "60"));

            // Block must stay at index 0, because the mode handler treats index 0 as block and any
            // other index as slide.
            listDM.Add(new DSTset(lang.GetLanguage("Block"), "00"));
            listDM.Add(new DSTset(lang.GetLanguage("Slide"), "01"));

            cmbDemondMode.DataSource = listDM;
            cmbDemondMode.DisplayMember = "ChineseName";
            cmbDemondMode.ValueMember = "Num";

            SWTALL.Add(new DSTset("1", "01"));
            SWTALL.Add(new DSTset("5", "05"));
            SWTALL.Add(new DSTset("10", "10"));
            SWTALL.Add(new DSTset("15", "15"));
            SWTALL.Add(new DSTset("30", "30"));
            SWTALL.Add(new DSTset("45", "45"));
            SWTALL.Add(new DSTset("60", "60"));

            cmbDP.DataSource = listAll;
            cmbDP.DisplayMember = "ChineseName";
            cmbDP.ValueMember = "Num";

            cmbSWT.DataSource = SWTALL;
            cmbSWT.DisplayMember = "ChineseName";
            cmbSWT.ValueMember = "Num";

            // Each slide-mode list holds, in ascending order, every window length that divides its
            // period evenly. For example, SWT15 holds 1, 3, 5 and 15, and SWT10 holds 1, 2, 5 and
            // 10.
            SWT45.Add(new DSTset("1", "01"));
            SWT45.Add(new DSTset("2", "02"));
            SWT45.Add(new DSTset("3", "03"));
            SWT45.Add(new DSTset("5", "05"));
            SWT45.Add(new DSTset("9", "09"));
            SWT45.Add(new DSTset("15", "15"));
            SWT45.Add(new DSTset("45", "45"));


            SWT60.Add(new DSTset("1", "01"));
            SWT60.Add(new DSTset("2", "02"));
            SWT60.Add(new DSTset("3", "03"));
            SWT60.Add(new DSTset("4", "04"));
            SWT60.Add(new DSTset("5", "05"));
            SWT60.Add(new DSTset("6", "06"));
            SWT60.Add(new DSTset("10", "10"));
            SWT60.Add(new DSTset("12", "12"));
            SWT60.Add(new DSTset("15", "15"));
            SWT60.Add(new DSTset("20", "20"));
            SWT60.Add(new DSTset("30", "30"));
            SWT60.Add(new DSTset("60", "60"));

            SWT30.Add(new DSTset("1", "01"));
            SWT30.Add(new DSTset("2", "02"));
            SWT30.Add(new DSTset("3", "03"));
            SWT30.Add(new DSTset("5", "05"));
            SWT30.Add(new DSTset("6", "06"));
            SWT30.Add(new DSTset("10", "10"));
            SWT30.Add(new DSTset("15", "15"));
            SWT30.Add(new DSTset("30", "30"));

            SWT15.Add(new DSTset("1", "01"));
            SWT15.Add(new DSTset("3", "03"));
            SWT15.Add(new DSTset("5", "05"));
            SWT15.Add(new DSTset("15", "15"));

            SWT10.Add(new DSTset("1", "01"));
            SWT10.Add(new DSTset("2", "02"));
            SWT10.Add(new DSTset("5", "05"));
            SWT10.Add(new DSTset("10", "10"));

            SWT5.Add(new DSTset("1", "01"));
            SWT5.Add(new DSTset("5", "05"));

            SWT1.Add(new DSTset("1", "01"));

            // Kept local because only cmbRestSwitch refers to it after binding.
            List<DSTset> list = new List<DSTset>();
            // The switch codes are sent to the meter unchanged.
            list.Add(new DSTset(lang.GetLanguage("Open"), "AA"));
            list.Add(new DSTset(lang.GetLanguage("Close"), "55"));

            cmbRestSwitch.DataSource = list;
            cmbRestSwitch.DisplayMember = "ChineseName";
            cmbRestSwitch.ValueMember = "Num";
            
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// canread and canwrite only enable or disable the two buttons.
        /// </summary>
        public MDPara(Main_BELNEMEX m, bool canread, bool canwrite)
        {
            // Creates the controls and wires the Load, click and combo events. The option lists
            // are bound later, in MDPara_Load.
            InitializeComponent();

            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;

        }
        #endregion        

        #region 控件动作
        private void MDPara_Load(object sender, EventArgs e)
        {
            // Must run before the SelectedIndex assignments, because it binds the data sources
            // they index into.
            GetLocalLanguage();
            // Starts on the first entries: window "01", period "01" and Block mode.
            cmbSWT.SelectedIndex = 0;
            cmbDP.SelectedIndex = 0;
            cmbDemondMode.SelectedIndex = 0;

            // The meter type and protocol are read once at load, but the port and address settings
            // are read again on every click.
            IniFiles.IniFiles ff = new IniFiles.IniFiles();
            // sys.cfg is in the application's startup folder. Both click handlers read the same
            // file again on every click.
            ff.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ff.ReadStrValue("Config", "MeterKind", "");
            // A missing MeterKind key gives an empty string, which is passed on unchanged.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
        }

        /// <summary>
        /// Reads the ticked items from the meter into the controls, then infers the demand mode
        /// from the period and window shown.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ff = new IniFiles.IniFiles();
            ff.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Each value falls back to its default when the key is missing: COM1 at 1200 baud,
            // with 200 and 1500 for the two timing settings.
            string port = ff.ReadStrValue("COM", "COM", "COM1");
            // These conversions throw on a non-numeric setting. They run before the try block, so
            // the finally block does not run for them.
            int baud = Convert.ToInt32(ff.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingtime = Convert.ToInt32(ff.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ff.ReadStrValue("COM", "WaittingTime", "1500"));

            uint LoopNums = Convert.ToUInt32(ff.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            // A new Protocol object is built for each click and is reset and closed in the finally
            // block.
            Protocol.Protocol meter = new Protocol.Protocol(MeterProtocol);

            meter.RS485 = Convert.ToBoolean(ff.ReadStrValue("COM", "RS485", "False"));
            string meterno = ff.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ff.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ff.ReadStrValue("Config", "MeterAddr", "");
            string password = ff.ReadStrValue("Config", "Password", "");
            meter.Password_IEC62056 = ff.ReadStrValue("Config", "Password_IEC62056", "");
            meter.SetCom(port, baud);
            // Addresses are left-padded to two digits, so "5" becomes "05", while "17" and longer
            // values are unchanged. MeterAddr below is set to the unpadded string.
            meter.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            meter.Password = password;//密码
            meter.MeterAddr = meteraddr;  //表地址
            meter.EK = null;
            meter.SleeppingTime = sleeppingtime;
            meter.WaittingTime = waittingtime;

            string return_string = "";

            FormatData format = new FormatData();
            try
            {
                // The read button stays disabled while the steps run. The finally block enables it
                // again even after an early return or an exception.
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                //通讯握手
                (main as Main_BELNEMEX).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, the logged reason comes from ReturnErrorInfo and the dialog text
                // from return_string. No item is attempted.
                if (!meter.ShakingHand(ref return_string))
                {
                    (main as Main_BELNEMEX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(return_string));
                    return;
                }
                else (main as Main_BELNEMEX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string readcode = string.Empty;
                string readdata = string.Empty;
                string res = string.Empty;


                // Steps run in a fixed order: period, window, reset count, reset switch. Period
                // and window are both controlled by ckPeriod. The step number selects the command
                // row and also the control that receives the reply.
                for (int i = 0; i < 4; i++)
                {
                    // Lets queued UI messages run between items so that stop can end the loop.
                    // Returning here still runs the finally block.
                    Application.DoEvents();
                    if (stop)
                        return;

                    // A ticked step sets a nonzero cmdid in the switch below. An unticked step
                    // leaves the iteration through continue before any query runs.
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckPeriod.Checked)
                                continue;
                            // Command ids 383, 390, 475 and 476 are keys into Command_IEC_L. The
                            // OBIS code sent to the meter comes from that table's Obis column, not
                            // from this code.
                            cmdid = 383;
                            (main as Main_BELNEMEX).WriteLogInRichedit(Color.Black, label3.Text + "...");
                            break;
                        case 1:
                            if (!ckPeriod.Checked)
                                continue;
                            cmdid = 390;
                            (main as Main_BELNEMEX).WriteLogInRichedit(Color.Black, label4.Text + "...");
                            break;
                        case 2:
                            if (!ckResetTimes.Checked)
                                continue;
                            cmdid = 475;
                            (main as Main_BELNEMEX).WriteLogInRichedit(Color.Black, ckResetTimes.Text + "...");
                            break;
                        case 3:
                            if (!ckResetSwitch.Checked)
                                continue;
                            cmdid = 476;
                            (main as Main_BELNEMEX).WriteLogInRichedit(Color.Black, ckResetSwitch.Text + "...");
                            break;
                        default:
                            break;
                    }

                    // cmdid is an int, so the formatted query holds only digits, for example
                    // "Select * From Command_IEC_L Where CmdID=383".
                    readcode = "Select * From Command_IEC_L Where CmdID={0}";
                    readcode = string.Format(readcode, cmdid);

                    DataTable dt = database.GetTable(readcode);
                    // A command id with no row in Command_IEC_L skips the item without logging
                    // success or failure.
                    if (dt.Rows.Count == 0)
                        continue;
                    // Only the first row is used if several rows share a command id.
                    meter.MeterCmd = dt.Rows[0]["Obis"].ToString();
                    res = meter.Read();
                    // A null or empty reply counts as failure, and the control keeps its previous
                    // value.
                    if (res == "" || res == null)
                    {
                        (main as Main_BELNEMEX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    }
                    else
                    {
                        (main as Main_BELNEMEX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        switch (i)
                        {
                            case 0:
                                // The period is selected only when res equals one of listAll's Num
                                // codes, such as "30".
                                cmbDP.SelectedValue = res;
                                break;
                            case 1:
                                // The window list is rebound to match the period read in step 0
                                // before the value is set. SelectedValue can only select a value
                                // present in the current data source. This is why the period must
                                // be read before the window.
                                cmbSWT.DataSource = GetRigthListSource(cmbDP.SelectedValue.ToString());
                                cmbSWT.SelectedValue = res;
                                break;
                            case 2:
                                // The raw reply text is shown as-is. The box is read-only, and
                                // MaxLength limits only typing.
                                txtRestTimes.Text = res;
                                break;
                            case 3:
                                // Selects Open or Close when the reply is "AA" or "55".
                                cmbRestSwitch.SelectedValue = res;
                                break;
                        }
                    }
                }

                // The mode is not read from the meter. It is inferred: an equal period and window
                // means block ("00"), otherwise slide ("01"). Setting it raises
                // cmbDemondMode_SelectedIndexChanged, which rebinds the window combo.
                if (cmbDP.SelectedValue == cmbSWT.SelectedValue)
                {
                    cmbDemondMode.SelectedValue = "00";
                }
                else
                {
                    // The window value is saved first. Setting the mode to Slide may raise
                    // cmbDemondMode_SelectedIndexChanged, which rebinds the window list and
                    // reselects by the period's index.
                    object swt = cmbSWT.SelectedValue;
                    cmbDemondMode.SelectedValue = "01";
                    // idx is the index that the rebind left. Example: period 60 and window 15 are
                    // read while in Block mode. The rebind selects SWT60[6], "10", so idx is 6.
                    // Restoring "15" then moves the selection to index 8. If the saved value were
                    // absent, the index would fall back to 6.
                    int idx = cmbSWT.SelectedIndex;
                    if (swt != null)
                        cmbSWT.SelectedValue = swt;
                    if (cmbSWT.SelectedIndex < 0)
                        cmbSWT.SelectedIndex = idx;
                }
            }
            finally
            {
                // Runs on every exit from the try block, including a failed handshake and stop, so
                // the meter is reset and the port closed.
                meter.ResetMeter();
                meter.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }


        /// <summary>
        /// Programs the ticked items with the values selected in the combos. The meter is set up
        /// from sys.cfg exactly as in btnReadMeter_Click, and the same handshake, stop check, table
        /// lookup and cleanup in finally apply.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ff = new IniFiles.IniFiles();
            ff.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ff.ReadStrValue("COM", "COM", "COM1");
            // Same parsing as the read handler: a non-numeric setting throws before the try block,
            // so no port is opened.
            int baud = Convert.ToInt32(ff.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingtime = Convert.ToInt32(ff.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ff.ReadStrValue("COM", "WaittingTime", "1500"));

            uint LoopNums = Convert.ToUInt32(ff.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol meter = new Protocol.Protocol(MeterProtocol);
            meter.RS485 = Convert.ToBoolean(ff.ReadStrValue("COM", "RS485", "False"));
            string meterno = ff.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ff.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ff.ReadStrValue("Config", "MeterAddr", "");
            string password = ff.ReadStrValue("Config", "Password", "");
            meter.Password_IEC62056 = ff.ReadStrValue("Config", "Password_IEC62056", "");
            meter.SetCom(port, baud);
            meter.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            meter.Password = password;//密码
            meter.MeterAddr = meteraddr;  //表地址
            meter.EK = null;
            meter.SleeppingTime = sleeppingtime;
            meter.WaittingTime = waittingtime;

            string return_string = "";

            FormatData format = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                //通讯握手
                (main as Main_BELNEMEX).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake logs the error, shows the dialog and returns. The finally
                // block still resets the meter and closes the port.
                if (!meter.ShakingHand(ref return_string))
                {
                    (main as Main_BELNEMEX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(return_string));
                    return;
                }
                else (main as Main_BELNEMEX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string readcode = string.Empty;
                string readdata = string.Empty;
                string res = string.Empty;
                string snd = string.Empty;
                
                // Uses the same four steps and command ids as the read loop, except step 2. The
                // mode itself is never sent; the meter receives only the period, window and switch
                // codes.
                for (int i = 0; i < 4; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckPeriod.Checked)
                                continue;
                            cmdid = 383;
                            (main as Main_BELNEMEX).WriteLogInRichedit(Color.Black, label3.Text + "...");
                            // Each written value is the selected item's Num code, such as "15". A
                            // selection must exist, because ToString is called on SelectedValue.
                            snd = cmbDP.SelectedValue.ToString();
                            break;
                        case 1:
                            if (!ckPeriod.Checked)
                                continue;
                            cmdid = 390;
                            (main as Main_BELNEMEX).WriteLogInRichedit(Color.Black, label4.Text + "...");
                            // When block mode was set through the mode or period handlers, the
                            // window mirrors the period index, so both steps send the same code,
                            // for example "15" and "15".
                            snd = cmbSWT.SelectedValue.ToString();
                            break;
                        case 2:
                            // Reset count is read-only and is never written.
                            continue;
                        case 3:
                            if (!ckResetSwitch.Checked)
                                continue;
                            cmdid = 476;
                            (main as Main_BELNEMEX).WriteLogInRichedit(Color.Black, ckResetSwitch.Text + "...");
                            // Sends "AA" for Open or "55" for Close.
                            snd = cmbRestSwitch.SelectedValue.ToString();
                            break;
                        default:
                            break;
                    }

                    readcode = "Select * From Command_IEC_L Where CmdID={0}";
                    readcode = string.Format(readcode, cmdid);

                    DataTable dt = database.GetTable(readcode);
                    if (dt.Rows.Count == 0)
                        continue;
                    meter.MeterCmd = dt.Rows[0]["Obis"].ToString();
                    // WriteData must be set before Write. snd holds the code chosen by the current
                    // step's switch case.
                    meter.WriteData = snd;
                    bool ret = meter.Write();
                    // A false result logs the text from ReturnErrorInfo and moves on to the next
                    // step, so one failed item does not stop the others.
                    if (!ret)
                    {
                        (main as Main_BELNEMEX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    }
                    else (main as Main_BELNEMEX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

            }
            finally
            {
                meter.ResetMeter();
                meter.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// ckPeriod is inside groupBox1, not directly in gbMeterPara.Controls, so the loop misses
        /// it and it is set explicitly. The hidden ckDP and ckSWT are left unchanged.
        /// </summary>
        private void ckMDPara_CheckedChanged(object sender, EventArgs e)
        {
            // Among the direct children, this reaches ckResetTimes, ckResetSwitch and ckMDPara
            // itself. Assigning ckMDPara its own state raises no further CheckedChanged.
            foreach (Control con in gbMeterPara.Controls)
            {
                CheckBox ck = con as CheckBox;
                if (ck != null && ck.Visible)
                    ck.Checked = ckMDPara.Checked;
            }
            ckPeriod.Checked = ckMDPara.Checked;
            
        }
        #endregion

        #region 需量方式选择
        /// <summary>
        /// Raised whenever the mode index changes, including by the SelectedValue assignments at
        /// the end of btnReadMeter_Click.
        /// </summary>
        private void cmbDemondMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is Block ("00"). In this mode the window follows the period and cannot be
            // edited. In Slide mode the window list is narrowed to the current period and the
            // window can be chosen.
            if (cmbDemondMode.SelectedIndex == 0)
            {
                cmbSWT.DataSource = SWTALL;
                // SWTALL has the same order as listAll, so copying the index copies the value. For
                // example, period index 3 gives window "15".
                cmbSWT.SelectedIndex = cmbDP.SelectedIndex;
                cmbDP.Enabled = true;
                cmbSWT.Enabled = false;
            }
            else
            {
                cmbSWT.DataSource = GetRigthListSource(cmbDP.SelectedValue.ToString());
                // Selects by the period's index in a shorter list. For example, period "30" at
                // index 4 selects SWT30[4], "6", and not the period itself.
                cmbSWT.SelectedIndex = cmbDP.SelectedIndex;
                cmbDP.Enabled = true;
                cmbSWT.Enabled = true;
            }
        }
        /// <summary>
        /// Returns the window list for a two-digit period code as stored in Num, so "05" matches
        /// and "5" does not. Any other code returns null, which leaves the window combo with no
        /// items. Each list is ordered so that the period's index in listAll stays in range: period
        /// "60" is index 6, and SWT60[6] is "10".
        /// </summary>
        private List<DSTset> GetRigthListSource(string str)
        {
            // The switch on a string compares exactly and is case-sensitive, so callers pass
            // cmbDP's Num code and not its display text.
            switch (str)
            {
                case "60":
                    {
                        return SWT60;
                    }
                case "45":
                    {
                        return SWT45;
                    }
                case "30":
                    {
                        return SWT30;
                    }
                case "15":
                    {
                        return SWT15;
                    }
                case "10":
                    {
                        return SWT10;
                    }
                case "05":
                    {
                        return SWT5;
                    }
                case "01":
                    {
                        return SWT1;
                    }
            }
            return null;
        }

        private void cmbDP_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbDemondMode.SelectedValue.ToString() == "01")
            {
                cmbSWT.DataSource = GetRigthListSource(cmbDP.SelectedValue.ToString());
            }
        }

        /// <summary>
        /// This event is raised only by user selection, not by the SelectedValue assignments made
        /// while reading. In slide mode the window list is replaced. In block mode the window
        /// mirrors the period index.
        /// </summary>
        private void cmbDP_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // listDM holds only the codes "01" and "00", so exactly one of the two branches runs.
            if (cmbDemondMode.SelectedValue.ToString() == "01")
            {
                // The newly bound list starts with its first entry, "01", selected until the user
                // or the mode handler picks another.
                cmbSWT.DataSource = GetRigthListSource(cmbDP.SelectedValue.ToString());
            }
            if (cmbDemondMode.SelectedValue.ToString() == "00")
            {
                // Rebinding to SWTALL also replaces any narrowed list left from slide mode or from
                // a read.
                cmbSWT.DataSource = SWTALL;
                cmbSWT.SelectedIndex = cmbDP.SelectedIndex;
            }
        }
        #endregion

        #region 界面
        

        /// <summary>
        /// Holds the mode, period and window controls. Because ckPeriod sits here, it is not a
        /// direct child of gbMeterPara.
        /// </summary>
        private GroupBox groupBox1;
        private CheckBox ckResetSwitch;
        private CheckBox ckResetTimes;
        /// <summary>
        /// Shows the raw reset-count reply. It is read-only, and the write loop never sends it.
        /// </summary>
        private TextBox txtRestTimes;
        /// <summary>
        /// Bound to the Open "AA" and Close "55" entries in GetLocalLanguage.
        /// </summary>
        private ComboBox cmbRestSwitch;
        private Label label6;

        
        #endregion

        /// <summary>
        /// Stays null because InitializeComponent never assigns it, so Dispose passes straight to
        /// base.Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ckMDPara = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbRestSwitch = new System.Windows.Forms.ComboBox();
            this.txtRestTimes = new System.Windows.Forms.TextBox();
            this.ckResetSwitch = new System.Windows.Forms.CheckBox();
            this.ckResetTimes = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbSWT = new System.Windows.Forms.ComboBox();
            this.ckPeriod = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbDP = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbDemondMode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ckSWT = new System.Windows.Forms.CheckBox();
            this.ckDP = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckMDPara
            // 
            this.ckMDPara.AutoSize = true;
            this.ckMDPara.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckMDPara.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckMDPara.Location = new System.Drawing.Point(13, 0);
            this.ckMDPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMDPara.Name = "ckMDPara";
            this.ckMDPara.Size = new System.Drawing.Size(15, 14);
            this.ckMDPara.TabIndex = 85;
            this.ckMDPara.Tag = "需量参数";
            this.ckMDPara.UseVisualStyleBackColor = true;
            this.ckMDPara.CheckedChanged += new System.EventHandler(this.ckMDPara_CheckedChanged);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.label6);
            this.gbMeterPara.Controls.Add(this.cmbRestSwitch);
            this.gbMeterPara.Controls.Add(this.txtRestTimes);
            this.gbMeterPara.Controls.Add(this.ckResetSwitch);
            this.gbMeterPara.Controls.Add(this.ckResetTimes);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.ckSWT);
            this.gbMeterPara.Controls.Add(this.ckDP);
            this.gbMeterPara.Controls.Add(this.ckMDPara);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 61);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(709, 470);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(176, 170);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 15);
            this.label6.TabIndex = 104;
            this.label6.Text = "(Read Only)";
            // 
            // cmbRestSwitch
            // 
            this.cmbRestSwitch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRestSwitch.FormattingEnabled = true;
            this.cmbRestSwitch.Location = new System.Drawing.Point(258, 196);
            this.cmbRestSwitch.Name = "cmbRestSwitch";
            this.cmbRestSwitch.Size = new System.Drawing.Size(140, 23);
            this.cmbRestSwitch.TabIndex = 103;
            // 
            // txtRestTimes
            // 
            this.txtRestTimes.Location = new System.Drawing.Point(258, 167);
            this.txtRestTimes.MaxLength = 4;
            this.txtRestTimes.Name = "txtRestTimes";
            this.txtRestTimes.ReadOnly = true;
            this.txtRestTimes.Size = new System.Drawing.Size(140, 21);
            this.txtRestTimes.TabIndex = 102;
            // 
            // ckResetSwitch
            // 
            this.ckResetSwitch.AutoSize = true;
            this.ckResetSwitch.Location = new System.Drawing.Point(34, 198);
            this.ckResetSwitch.Name = "ckResetSwitch";
            this.ckResetSwitch.Size = new System.Drawing.Size(122, 19);
            this.ckResetSwitch.TabIndex = 101;
            this.ckResetSwitch.Text = "需量手动复位开关";
            this.ckResetSwitch.UseVisualStyleBackColor = true;
            // 
            // ckResetTimes
            // 
            this.ckResetTimes.AutoSize = true;
            this.ckResetTimes.Location = new System.Drawing.Point(34, 169);
            this.ckResetTimes.Name = "ckResetTimes";
            this.ckResetTimes.Size = new System.Drawing.Size(98, 19);
            this.ckResetTimes.TabIndex = 100;
            this.ckResetTimes.Text = "需量复位次数";
            this.ckResetTimes.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbSWT);
            this.groupBox1.Controls.Add(this.ckPeriod);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cmbDP);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cmbDemondMode);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(3, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(703, 139);
            this.groupBox1.TabIndex = 99;
            this.groupBox1.TabStop = false;
            // 
            // cmbSWT
            // 
            this.cmbSWT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSWT.FormattingEnabled = true;
            this.cmbSWT.Location = new System.Drawing.Point(216, 97);
            this.cmbSWT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbSWT.Name = "cmbSWT";
            this.cmbSWT.Size = new System.Drawing.Size(140, 23);
            this.cmbSWT.TabIndex = 91;
            // 
            // ckPeriod
            // 
            this.ckPeriod.AutoSize = true;
            this.ckPeriod.Location = new System.Drawing.Point(31, 0);
            this.ckPeriod.Name = "ckPeriod";
            this.ckPeriod.Size = new System.Drawing.Size(62, 19);
            this.ckPeriod.TabIndex = 98;
            this.ckPeriod.Text = "Period";
            this.ckPeriod.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(364, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 15);
            this.label1.TabIndex = 88;
            this.label1.Text = "min.";
            // 
            // cmbDP
            // 
            this.cmbDP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDP.FormattingEnabled = true;
            this.cmbDP.Location = new System.Drawing.Point(216, 61);
            this.cmbDP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbDP.Name = "cmbDP";
            this.cmbDP.Size = new System.Drawing.Size(140, 23);
            this.cmbDP.TabIndex = 97;
            this.cmbDP.SelectionChangeCommitted += new System.EventHandler(this.cmbDP_SelectionChangeCommitted);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(364, 101);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 15);
            this.label2.TabIndex = 92;
            this.label2.Text = "min.";
            // 
            // cmbDemondMode
            // 
            this.cmbDemondMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDemondMode.FormattingEnabled = true;
            this.cmbDemondMode.Location = new System.Drawing.Point(216, 24);
            this.cmbDemondMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbDemondMode.Name = "cmbDemondMode";
            this.cmbDemondMode.Size = new System.Drawing.Size(140, 23);
            this.cmbDemondMode.TabIndex = 96;
            this.cmbDemondMode.SelectedIndexChanged += new System.EventHandler(this.cmbDemondMode_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(52, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(94, 15);
            this.label3.TabIndex = 93;
            this.label3.Tag = "Demand Period";
            this.label3.Text = "Demand Period";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(52, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 15);
            this.label5.TabIndex = 95;
            this.label5.Tag = "Demand mode";
            this.label5.Text = "Demand mode";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(52, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(123, 15);
            this.label4.TabIndex = 94;
            this.label4.Tag = "Sliding Window Time";
            this.label4.Text = "Sliding Window Time";
            // 
            // ckSWT
            // 
            this.ckSWT.AutoSize = true;
            this.ckSWT.Location = new System.Drawing.Point(15, 345);
            this.ckSWT.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckSWT.Name = "ckSWT";
            this.ckSWT.Size = new System.Drawing.Size(142, 19);
            this.ckSWT.TabIndex = 90;
            this.ckSWT.Text = "Sliding Window Time";
            this.ckSWT.UseVisualStyleBackColor = true;
            this.ckSWT.Visible = false;
            // 
            // ckDP
            // 
            this.ckDP.AutoSize = true;
            this.ckDP.Location = new System.Drawing.Point(15, 318);
            this.ckDP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckDP.Name = "ckDP";
            this.ckDP.Size = new System.Drawing.Size(113, 19);
            this.ckDP.TabIndex = 89;
            this.ckDP.Text = "Demand Period";
            this.ckDP.UseVisualStyleBackColor = true;
            this.ckDP.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(709, 531);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(709, 61);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(134, 15);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 32);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(14, 15);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 32);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // MDPara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MDPara";
            this.Size = new System.Drawing.Size(709, 531);
            this.Tag = "MDPara";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

    
}
