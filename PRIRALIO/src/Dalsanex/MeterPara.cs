/*
 * Reads and writes a handful of meter parameters over a serial link through Protocol.Protocol:
 * meter number, measurement mode, test mode (write only) and the two "no power read" values.
 * MeterPara_Load fills localized texts and the two combo lists, then reads MeterKind from sys.cfg
 * to pick the protocol number. Each Read or Write click builds a fresh Protocol object from
 * sys.cfg and performs a handshake. It then walks a fixed list of slots, skipping unchecked ones,
 * and looks up each command id in Command_IEC_L to get its Obis code. Each result is logged in the
 * main window, and the meter is always reset and the port closed afterwards. Load must run before
 * either button, because it sets MeterProtocol.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using PRIRALIO.SinglePhaseBasicIEC;
using PRIRALIO.Properties;
using Database;
using Protocol;

namespace PRIRALIO.Dalsanex
{
    public partial class MeterPara : UserControl
    {
        #region 定义变量

        /// <summary>
        /// Kept as a Form and cast to Main_Dalsanex on every log call, so those casts hold only
        /// because the constructor accepts a Main_Dalsanex.
        /// </summary>
        private Form main;                                            //声明一个'主窗口'对象

        private DataTable tabMeterCmdGroup = new DataTable();         //表计命令命令组表
        /// <summary>
        /// Used by both button handlers to turn a command id into its Obis string from the
        /// Command_IEC_L table.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);             //定义数据库的实例化对象

        private Language lang = new Language();                       //定义多种语言的实例化对象
        /// <summary>
        /// Reset to false at the start of each read or write and checked before every slot; when
        /// true the loop returns and the finally block still resets the meter and closes the port.
        /// </summary>
        private bool stop = false;
        private MyDlg dlg = new MyDlg();                              //定义错误提示框的实例化对象
        private FormatData formatdata = new FormatData();             //定义转移数据格式的实例化对象
        /// <summary>
        /// Protocol number chosen in MeterPara_Load from MeterKind; it stays 0 until Load has run,
        /// and every new Protocol object is built with it.
        /// </summary>
        private int MeterProtocol = 0;
        private string MeterKind = "";

        #endregion

        /// <summary>
        /// The main window is stored as a Form and cast back to Main_Dalsanex for every log line.
        /// canread and canwrite only enable or disable the two buttons.
        /// </summary>
        public MeterPara(Main_Dalsanex m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;

        }

        #region 窗口函数

        /// <summary>
        /// Only check boxes placed directly in gbMeterPara and currently visible follow ckAll, so
        /// the hidden version and pulse-constant boxes keep their state, and ckNoNumber and
        /// ckNoTimes, which sit inside groupBox1, are not touched by this loop.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            //如果勾选全选复选框，则选中所有的复选框；如果取消勾选全选复选框，则取消选中所有的复选框
            foreach (Control con in gbMeterPara.Controls)
            {
                CheckBox cb = con as CheckBox;
                if (cb != null && cb.Visible)
                {
                    cb.Checked = ckAll.Checked;
                }
            }
        }

        private void MeterPara_Load(object sender, EventArgs e)
        {
            // Texts and combo data sources are set up first, so the lists exist before any read
            // tries to select a value in them.
            GetLocalLanguage();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // sys.cfg is looked for in the application start-up folder; a missing MeterKind key
            // gives an empty string, which is passed on unchanged to GetProtocolNoByMeterType.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            // German mode raises the typed-digit limit from the designer's 10 to 14;
            // txtMeterNo_Leave then pads to 16 digits instead of 8.
            if (Settings.Default.bGerman) txtMeterNo.MaxLength = 14;
        }

        #region 多种语言

        private void GetLocalLanguage()
        {
            Text = lang.GetLanguage("BasicParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("BasicParameter");
            ckMeterNumber.Text = lang.GetLanguage("IECLCmd2");
            cbProgramVersion.Text = lang.GetLanguage("IECLCmd3");
            cbActiveConstant.Text = lang.GetLanguage("IECLCmd4");
            cbReactiveConstant.Text = lang.GetLanguage("IECLCmd5");
            ckMM.Text = lang.GetLanguage("Measurement Mode");
            ckMeterNumber.Text = lang.GetLanguage("IECLCmd439");
            ckTestmode.Text = lang.GetLanguage("Test Mode");
            lbWriteOnly.Text = lang.GetLanguage("WriteOnly"); ;
            groupBox1.Text = lang.GetLanguage("NoPowerRead");
            ckNoNumber.Text = lang.GetLanguage("IECLCmd501");
            ckNoTimes.Text = lang.GetLanguage("IECLCmd502");
            // Each DSTset pairs a localized display name with a code string; DisplayMember shows
            // the name, and ValueMember makes SelectedValue return the code. A read sets
            // SelectedValue to the raw reply, so only a reply equal to "01", "09" or "0D" selects
            // an item.
            List<DSTset> li1 = new List<DSTset>();
            li1.Add(new DSTset(lang.GetLanguage("MeasurementMode4"), "01"));
            li1.Add(new DSTset(lang.GetLanguage("MeasurementMode5"), "09"));
            li1.Add(new DSTset(lang.GetLanguage("MeasurementMode6"), "0D"));
            cmbMM.DataSource = li1;
            cmbMM.DisplayMember = "ChineseName";
            cmbMM.ValueMember = "Num";
            // These two codes are never written to the meter; btnWriteMeter_Click compares them to
            // choose command id 497 or 498.
            List<DSTset> li = new List<DSTset>();
            li.Add(new DSTset(lang.GetLanguage("On"), "0101"));
            li.Add(new DSTset(lang.GetLanguage("Off"), "0202"));
            cmbTestmode.DataSource = li;
            cmbTestmode.DisplayMember = "ChineseName";
            cmbTestmode.ValueMember = "Num";

        }

        #endregion

        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key is rejected first, and only the digits 0 to 9 and backspace (char 8) are
            // let through, so typing can put only digits into the meter number.
            e.Handled = true;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8) e.Handled = false;
        }

        #region 功能函数

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Clears the meter number box (when checked) before reading, so a failed read leaves
            // it empty rather than showing an old value.
            ClearData();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // These Convert calls run before the try block, so a non-numeric entry in sys.cfg
            // throws before the cursor or the button is changed.
            string ComStr = ini.ReadStrValue("COM", "COM", "COM1");
            int Baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNUmber = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol ProtocolDll = new Protocol.Protocol(MeterProtocol);
            ProtocolDll.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            ProtocolDll.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");
            ProtocolDll.SetCom(ComStr, Baud);
            // Both addresses are left-padded to two characters, so a MeterAddr of "5" is sent as
            // "05"; priAddr falls back to "17" when absent.
            ProtocolDll.SetPara(priAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            ProtocolDll.Password = Password;
            ProtocolDll.MeterAddr = MeterAddr;
            ProtocolDll.EK = null;
            ProtocolDll.SleeppingTime = SleeppingTime;
            ProtocolDll.WaittingTime = WaittingTime;
            String tmp = "";
            FormatData fd = new FormatData();
            try
            {
                // Set inside the try so the finally block restores the cursor and re-enables the
                // button on every exit, including the early return after a failed handshake.
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                //握手
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // No command is sent without a successful handshake; on failure the error text is
                // logged in red and shown in a dialog.
                if (!ProtocolDll.ShakingHand(ref tmp))
                {
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(ProtocolDll.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(ProtocolDll.ReturnErrorInfo));
                    return;
                }
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //命令组
                string sql = string.Empty;
                string reply = string.Empty;
                
                // Four read slots in fixed order: meter number, measurement mode, no-power count,
                // no-power time. Test mode has no read slot. A continue inside the switch skips to
                // the next slot.
                for (int i = 0; i < 4; i++)
                {
                    // Lets the window process pending messages between commands, so the log lines
                    // already written can appear while the loop runs.
                    Application.DoEvents();
                    if (stop)
                        return;
                    int id = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked)
                                continue;
                            id = 2;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "...");
                            break;
                        case 1:
                            if (!ckMM.Checked)
                                continue;
                            id = 391;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckMM.Text + "...");
                            break;
                        case 2:
                            if (!ckNoNumber.Checked)
                                continue;
                            id = 501;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckNoNumber.Text + "...");
                            break;
                        case 3:
                            if (!ckNoTimes.Checked)
                                continue;
                            id = 502;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckNoTimes.Text + "...");
                            break;
                    }
                    sql = "Select * From Command_IEC_L Where CmdID={0}";
                    sql = string.Format(sql, id);
                    DataTable tabCmd = database.GetTable(sql);
                    // With no table row for the id, the slot is skipped after its "..." log line
                    // was written, so that line gets neither Success nor Failure.
                    if (tabCmd.Rows.Count == 0)
                        continue;
                    ProtocolDll.MeterCmd = tabCmd.Rows[0]["Obis"].ToString();
                    // A null or empty reply counts as a failure for this slot only; the loop goes
                    // on with the next checked slot.
                    reply = ProtocolDll.Read();
                    if (reply == "" || reply == null)
                    {
                        ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(ProtocolDll.ReturnErrorInfo) + ")" + "\r");
                        continue;
                    }
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    switch (i)
                    {
                        case 0:
                            // The reply is shown exactly as received, without the padding that
                            // txtMeterNo_Leave applies.
                            txtMeterNo.Text = reply;
                            break;
                        case 1:
                            cmbMM.SelectedValue = reply;
                            break;
                        // The reply is parsed as a decimal, raised to Minimum when lower and cut
                        // to Maximum when higher. For example, a reply of "0" shows as 1.
                        case 2: {decimal d = Convert.ToDecimal(reply);nudNoNumber.Value = d < nudNoNumber.Minimum ? nudNoNumber.Minimum : (d > nudNoNumber.Maximum ? nudNoNumber.Maximum : d); break;}
                        // Same clamping as case 2 but to the range 1..60; a non-numeric reply
                        // makes Convert.ToDecimal throw, which ends the loop through the finally
                        // block.
                        case 3: {decimal d = Convert.ToDecimal(reply);nudNoTime.Value = d < nudNoTime.Minimum ? nudNoTime.Minimum : (d > nudNoTime.Maximum ? nudNoTime.Maximum : d); break;}


                    }
                }
            }
            finally
            {
                // Runs after a normal end, a failed handshake, a stop or an exception, so the port
                // is closed on each of these paths.
                ProtocolDll.ResetMeter();
                ProtocolDll.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors btnReadMeter_Click: same configuration, handshake and cleanup. It does not call
        /// ClearData, and it takes the value to send for each slot from the window into tmp2.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string ComStr = ini.ReadStrValue("COM", "COM", "COM1");
            int Baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNUmber = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol ProtocolDll = new Protocol.Protocol(MeterProtocol);
            ProtocolDll.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            ProtocolDll.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");
            ProtocolDll.SetCom(ComStr, Baud);
            ProtocolDll.SetPara(priAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            ProtocolDll.Password = Password;
            ProtocolDll.MeterAddr = MeterAddr;
            ProtocolDll.EK = null;
            ProtocolDll.SleeppingTime = SleeppingTime;
            ProtocolDll.WaittingTime = WaittingTime;
            String tmp = "";
            FormatData fd = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                //握手
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!ProtocolDll.ShakingHand(ref tmp))
                {
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(ProtocolDll.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(ProtocolDll.ReturnErrorInfo));
                    return;
                }
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //命令组
                string sql = string.Empty;
                string cmd2 = string.Empty;
                string tmp2 = string.Empty;
                bool b = false;
                // Five write slots in fixed order: meter number, measurement mode, test mode,
                // no-power count, no-power time.
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    int id = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked)
                                continue;
                            id = 2;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text+"...");
                            // Sent as shown; if the box was left, it already carries the zero
                            // padding from txtMeterNo_Leave.
                            tmp2 = txtMeterNo.Text;
                            break;
                        case 1:
                            if (!ckMM.Checked)
                                continue;
                            id = 391;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckMM.Text + "...");
                            // SelectedValue is the code of the chosen item, so picking the second
                            // entry sends "09".
                            tmp2 = cmbMM.SelectedValue.ToString();
                            break;
                        case 2:
                            if (!ckTestmode.Checked)
                                continue;
                            // Test mode picks the command id from the selection ("0101" gives 497,
                            // "0202" gives 498) and sends empty data with it.
                            if (cmbTestmode.SelectedValue.ToString() == "0101")id = 497;
                            else if (cmbTestmode.SelectedValue.ToString()== "0202")id = 498;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckTestmode.Text + "...");
                            tmp2 = "";
                            break;
                        case 3:
                            if (!ckNoNumber.Checked)
                                continue;
                            id = 501;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckNoNumber.Text + "...");
                            // Casting to int drops any fraction; with the default of no decimal
                            // places a value of 5 is sent as "5".
                            tmp2 = ((int)nudNoNumber.Value).ToString();
                            break;
                        case 4:
                            if (!ckNoTimes.Checked)
                                continue;
                            id = 502;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckNoTimes.Text + "...");
                            tmp2 = ((int)nudNoTime.Value).ToString();
                            break;

                    }
                    sql = "Select * From Command_IEC_L Where CmdID={0}";
                    sql = string.Format(sql, id);
                    DataTable tabCmd = database.GetTable(sql);
                    if (tabCmd.Rows.Count == 0)
                        continue;
                    // Only the first matching row is used; WriteData must be set before Write is
                    // called, because Write sends the current MeterCmd with it.
                    ProtocolDll.MeterCmd = tabCmd.Rows[0]["Obis"].ToString();
                    ProtocolDll.WriteData = tmp2;
                    // A failed write is logged in red and the loop moves on to the next slot
                    // instead of stopping.
                    b = ProtocolDll.Write();
                    if (!b)
                    {
                        ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(ProtocolDll.ReturnErrorInfo) + ")" + "\r");
                        continue;
                    }
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                ProtocolDll.ResetMeter();
                ProtocolDll.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Pads with leading zeros on leaving the box: "1234" becomes "00001234", or is padded to
        /// 16 digits in German mode. An empty box becomes all zeros, and text already at least that
        /// long is left as is. Setting Text from code is not limited by MaxLength, so 16 digits can
        /// stand in a box limited to 14 typed characters.
        /// </summary>
        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            if(Settings.Default.bGerman)
                txtMeterNo.Text = txtMeterNo.Text.PadLeft(16,'0');
            else
               txtMeterNo.Text=txtMeterNo.Text.PadLeft(8, '0');
        }

        #endregion

        /// <summary>
        /// The loop visits only i = 0 and 1, so it clears txtMeterNo when ckMeterNumber is checked
        /// and txtVersion when cbProgramVersion is checked. The combo box and numeric boxes keep
        /// their values.
        /// </summary>
        private void ClearData()
        {
            //清除窗口数据
            for (int i = 0; i < 2; i++)
            {
                switch (i)
                {
                    case 0:
                        if (!ckMeterNumber.Checked)
                            break;
                        txtMeterNo.Text= "";
                        break;
                    case 1:
                        if (!cbProgramVersion.Checked)
                            break;
                        txtVersion.Text ="";
                        break;
                    case 2:
                        if (!cbActiveConstant.Checked)
                            break;
                        break;
                    case 3:
                        if (!cbReactiveConstant.Checked)
                            break;
                        break;
                }

            }
        }

        /// <summary>
        /// Wired to Leave of both numeric boxes: when the typed text was erased, both the text and
        /// Value are reset to the box's Minimum, so an empty box shows 1.
        /// </summary>
        private void NumericChanged(object sender, EventArgs e)
        {
            UpDownBase nuds = sender as UpDownBase;
            NumericUpDown nud = sender as NumericUpDown;
            if (nuds.Text == "")
            {
                nuds.Text = nud.Minimum.ToString();
                nud.Value = nud.Minimum;
            }
        }

        #endregion

    }
}
