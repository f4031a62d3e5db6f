/*
 * Reads and writes four meter display settings, each picked by its own checkbox and tied to a
 * command ID whose OBIS string is looked up in the Command_IEC_L table. Both button handlers build
 * a fresh Protocol from the COM and Config sections of sys.cfg, handshake, then walk indices 0 to
 * 3, skipping unticked settings, and reset the meter and close the port in a finally block.
 * Reading copies each reply into its combo box or numeric box. Writing sends those controls'
 * values back, after BeforeWrite has issued command 443. Progress and failures are logged to the
 * owning Main_FM1S, and the protocol number is fixed once at load from MeterKind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Protocol;
using Database;
using IniFiles;
using PRIRALIO.SinglePhaseBasicIEC;
using PRIRALIO;

namespace PRIRALIO.FM1S
{
    public partial class DisplayConfig : UserControl
    {
        /// <summary>
        /// Supplies the localized text for captions, log lines and error dialogs, looked up by key.
        /// </summary>
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Held as a Form, but every log call casts it back to Main_FM1S; the constructor only
        /// accepts that type, so the casts hold.
        /// </summary>
        Form main;
        /// <summary>
        /// Both handlers clear this on entry and test it after each DoEvents; when it is set, the
        /// loop returns through finally, so the meter is still reset and the port closed.
        /// </summary>
        bool stop = false;

        /// <summary>
        /// Source of the Command_IEC_L rows that map each command ID to the OBIS string sent to the
        /// meter.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Read from sys.cfg in Load; it is used only to choose MeterProtocol.
        /// </summary>
        string MeterKind = "";
        DataTable tabDislpayGroup = new DataTable();
        /// <summary>
        /// Protocol number given to each new Protocol. It is set in Load, so both buttons depend on
        /// Load having run first.
        /// </summary>
        int MeterProtocol = 0;
        /// <summary>
        /// Kept by checkNum_count, which the designer wires only to ckDigiNums and cklunxian.
        /// Ticking both gives 2 and unticking one gives 1. BeforeWrite runs command 443 only when
        /// this is above 0.
        /// </summary>
        int checkNum = 0;

        #region 窗体初始化
        /// <summary>
        /// The flags only set the initial Enabled state of the two buttons; each handler's finally
        /// block sets its own button back to enabled.
        /// </summary>
        public DisplayConfig(Main_FM1S m,bool canread,bool canwrite)
        {
            InitializeComponent();
            this.main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Order matters here: MeterProtocol must be resolved before any button is used, and
        /// GetLocalLanguage must bind cbDigiNums before its index is set.
        /// </summary>
        private void DisplayConfig_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // With no MeterKind entry, the empty default is what gets passed to
            // GetProtocolNoByMeterType.
            MeterKind = iniFile.ReadStrValue("Config", "MeterKind", "");

            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            GetLocalLanguage();
            // Setting DataSource in GetLocalLanguage replaces the designer's "7+0"/"5+2" entries,
            // so index 0 is the first bound item, "6+0".
            cbDigiNums.SelectedIndex = 0;
        }

        /// <summary>
        /// Localizes captions, then binds both combo boxes to DSTset lists, using ChineseName as
        /// the caption and Num as the value.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("LCDDisplayConfig");
            // The select-all box shows the same title as the control itself.
            ckAll.Text = this.Text;

            ckDigiNums.Text = lang.GetLanguage("IECLCmd335");

            cklunxian.Text = lang.GetLanguage("IECLCmd406");
            ckJianxian.Text = lang.GetLanguage("IECLCmd407");

            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            lbdisplay.Text = lang.GetLanguage("Power Outage Display Mode");
            textBox1.Text = lang.GetLanguage("Manual Mode");

            // The Num value of each item is what a read reply is matched against through
            // SelectedValue, and what a write sends for that item.
            List<DSTset> item = new List<DSTset>();
            item.Add(new DSTset("6+0", "60"));
            item.Add(new DSTset("5+1", "51"));
            item.Add(new DSTset("4+2", "42"));
            cbDigiNums.DataSource = item;
            cbDigiNums.DisplayMember = "ChineseName";
            cbDigiNums.ValueMember = "Num";

            // Bound to cmbDisplay, which stays hidden together with ckDisplay, as set in the
            // designer.
            List<DSTset> display = new List<DSTset>();

            display.Add(new DSTset("Manual Mode", "00"));
            display.Add(new DSTset("Display On", "01"));
            display.Add(new DSTset("Display Off", "02"));
            cmbDisplay.DataSource = display;
            cmbDisplay.DisplayMember = "ChineseName";
            cmbDisplay.ValueMember = "Num";

        }
        #endregion

        #region 抄表
        /// <summary>
        /// Handshakes, then for each ticked setting looks up its OBIS string, reads it and copies
        /// the reply into the matching control. One failed item is logged and skipped without
        /// stopping the others.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strPort = iniFile.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a malformed number in sys.cfg throws
            // before the button is disabled and before ResetMeter or CloseCom would be reached.
            int iBaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleepingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string strMeterNO = iniFile.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");//首次通信地址
            string strMeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");//表通信地址
            string strPassword = iniFile.ReadStrValue("Config", "Password", "");

            protocol.Password_IEC62056 = iniFile.ReadStrValue("Config", "Password_IEC62056", "");


            protocol.SetCom(strPort, iBaudRate);
            // Both addresses are left-padded to two digits: "5" becomes "05", an empty MeterAddr
            // becomes "00", and the default "17" is unchanged.
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNO);

            protocol.Password = strPassword;
            protocol.MeterAddr = strMeterAddr;
            protocol.EK = null;
            protocol.SleeppingTime = iSleepingTime;
            protocol.WaittingTime = iWaittingTime;

            // ShakingHand fills only this local (with an error key), not the MeterKind field. The
            // value read from sys.cfg at load is unchanged.
            string errorMsg = "";
            FormatData format = new FormatData();

            try
            {
                // The button is disabled first because the loop calls DoEvents, which would
                // otherwise let a second click re-enter this handler mid-exchange.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                //初始化MeterKind
                if (!protocol.ShakingHand(ref errorMsg))
                {
                    ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    // A failed handshake shows the error and returns, and the finally block still
                    // resets the meter and closes the port.
                    dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
                    return;
                }
                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strCmd = string.Empty;
                string strValue = string.Empty;
                int i = 0;
                {
                    // Index i picks the setting: 0 is command 393, 1 is 394, 2 is 464 and 3 is
                    // 407. Every index sets cmdId, so the query never runs with 0.
                    for (; i < 4; i++)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        // Leaving here still runs the finally block.
                        if (stop) return;
                        int cmdId = 0;
                        switch (i)
                        {
                            case 0:
                                // Only Checked is tested here. ckAll ticks visible boxes only, so
                                // the hidden ckDisplay and ckJianxian stay unticked through that
                                // path.
                                if (!this.ckDigiNums.Checked) { continue; }
                                cmdId = 393;

                                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "...");
                                break;

                            case 1:
                                if (!this.ckDisplay.Checked) { continue; }
                                cmdId = 394;
                                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, ckDisplay.Text + "...");
                                break;

                            case 2:
                                if (!this.cklunxian.Checked) { continue; }
                                cmdId = 464;
                                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, cklunxian.Text + "...");

                                break;

                            case 3:
                                if (!this.ckJianxian.Checked) { continue; }
                                cmdId = 407;
                                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, ckJianxian.Text + "...");
                                break;
                        }
                        strCmd = "Select * From Command_IEC_L Where CmdID={0}";
                        strCmd = string.Format(strCmd, cmdId);
                        DataTable tab = database.GetTable(strCmd);
                        // A missing command row skips the item silently, leaving the "..." log
                        // line without a Success or Failure ending.
                        if (tab.Rows.Count == 0)
                        {
                            continue;
                        }
                        else
                        {
                            protocol.MeterCmd = tab.Rows[0]["Obis"].ToString();

                            // Read sends the OBIS string just assigned to MeterCmd. Either null or
                            // an empty string counts as failure and is logged with
                            // ReturnErrorInfo.
                            strValue = protocol.Read();
                            if (strValue == "" || strValue == null)
                            {
                                ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                                continue;
                            }
                            else
                            {
                                switch (i)
                                {
                                    case 0:
                                        // SelectedValue is matched against each item's Num, so the
                                        // reply text must equal one of the bound values exactly.
                                        this.cbDigiNums.SelectedValue = strValue;
                                        break;
                                    case 1:
                                        this.cmbDisplay.SelectedValue = strValue; ;
                                        break;
                                    case 2:
                                        // Convert.ToInt32 throws on non-numeric text, which
                                        // leaves the handler, but the finally block still resets
                                        // the meter and closes the port. The value is clamped to
                                        // 3..99, as Value throws outside it.
                                        this.numLXTime.Value = ClampToRange(this.numLXTime, Convert.ToInt32(strValue));
                                        break;
                                    case 3:
                                        this.nudKeyPress.Value = ClampToRange(this.nudKeyPress, Convert.ToInt32(strValue));
                                        break;
                                }
                                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                            }
                        }
                    }
                }

            }
            finally
            {
                // Runs on success, early return, stop or exception, and puts the cursor and button
                // back as well.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

        }

        #endregion

        #region 编程
        /// <summary>
        /// Same setup and handshake as reading. BeforeWrite then runs once, and each ticked,
        /// visible setting is sent from its control through protocol.Write.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {

            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strPort = iniFile.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleepingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string strMeterNO = iniFile.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");//首次通信地址
            string strMeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");//表通信地址
            string strPassword = iniFile.ReadStrValue("Config", "Password", "");
            //编程密码
            protocol.Password_IEC62056 = iniFile.ReadStrValue("Config", "Password_IEC62056", "");
            protocol.SetCom(strPort, iBaudRate);
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNO);

            protocol.Password = strPassword;
            protocol.MeterAddr = strMeterAddr;
            protocol.EK = null;
            protocol.SleeppingTime = iSleepingTime;
            protocol.WaittingTime = iWaittingTime;

            string errorMsg = "";
            FormatData format = new FormatData();

            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "...");

                //初始化MeterKind
                if (!protocol.ShakingHand(ref errorMsg))
                {
                    ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
                    return;
                }
                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strCmd = string.Empty;
                string strValue = string.Empty;
                string writeData = string.Empty;
                {
                    int i = 0;
                    // BeforeWrite returns nothing, so the loop below runs whether command 443
                    // succeeded or not.
                    BeforeWrite(protocol);
                    for (; i < 4; i++) { 
                        System.Windows.Forms.Application.DoEvents();
                        if (stop) return;
                        int cmdId = 0;
                        switch (i)
                        {
                            case 0:
                                // Unlike the read loop, writes also require the box to be visible,
                                // so the hidden settings are never sent.
                                if (!this.ckDigiNums.Visible || !this.ckDigiNums.Checked) { continue; }
                                cmdId = 393;
                                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "...");
                                // Sends the Num of the selected item, not its caption.
                                writeData = this.cbDigiNums.SelectedValue.ToString();
                                break;

                            case 1:
                                if (!this.ckDisplay.Visible || !this.ckDisplay.Checked) { continue; }
                                cmdId = 394;
                                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, ckDisplay.Text + "...");
                                writeData = this.cmbDisplay.SelectedValue.ToString();
                                break;

                            case 2:
                                if (!this.cklunxian.Visible || !this.cklunxian.Checked) { continue; }
                                cmdId = 464;
                                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, cklunxian.Text + "...");
                                // The whole-number value is padded to two digits: 5 becomes "05",
                                // while 99 stays "99".
                                writeData = this.numLXTime.Value.ToString().PadLeft(2, '0');
                                break;

                            case 3:
                                if (!this.ckJianxian.Visible || !this.ckJianxian.Checked) { continue; }
                                cmdId = 407;
                                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, ckJianxian.Text + "...");
                                writeData = this.nudKeyPress.Value.ToString().PadLeft(2, '0');
                                break;
                        }

                        strCmd = "Select * From Command_IEC_L Where CmdID={0}";
                        strCmd = string.Format(strCmd, cmdId);
                        DataTable tab = database.GetTable(strCmd);
                        if (tab.Rows.Count == 0)
                        {
                            continue;
                        }
                        else
                        {
                            protocol.MeterCmd = tab.Rows[0]["Obis"].ToString();
                            // WriteData is set for each item before Write, because the protocol
                            // object is shared across the loop.
                            protocol.WriteData = writeData;

                            bool bl = protocol.Write();
                            if (!bl)
                            {
                                ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");

                                // A failed write is logged and the loop moves on to the next
                                // setting.
                                continue;
                            }
                            ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                           
                        }
                    }
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }

        }
        #endregion
       

        #region 全选国际化控件
        /// <summary>
        /// “全选”
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only visible checkboxes in gbAll follow ckAll. Setting Checked fires CheckedChanged
            // only when the state actually changes, so checkNum stays in step. With both counted
            // boxes unticked, ticking ckAll brings it to 2.
            foreach (Control c in gbAll.Controls)
            {
                if (c is CheckBox && c.Visible)
                {
                    ((CheckBox)c).Checked = ckAll.Checked;
                }
            }
        }
        /// <summary>
        /// 计数勾选个数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkNum_count(object sender, EventArgs e)
        {
            // Counts up on tick and down on untick, for whichever of the two wired boxes raised
            // the event.
            if (((CheckBox)sender).Checked)
                checkNum++;
            else
                checkNum--;
        }

        #endregion

        #region 内部命令编程
        /// <summary>
        /// Reads command 443 and reports success as a non-empty reply. The parameter s is reused to
        /// hold the query text and is passed back through ref.
        /// </summary>
        bool WriteProcessing(Protocol.Protocol protocol, ref string s)
        {
         
                int nCmdIndex = 0;
                        // The command ID is fixed; the earlier assignment of 0 is overwritten at
                        // once.
                        nCmdIndex = 443;
                string strValue = string.Empty;

                s = "Select * From Command_IEC_L Where CmdID={0}";
                s = string.Format(s, nCmdIndex);
                DataTable tab = database.GetTable(s);
                // No matching command row fails before anything is sent to the meter.
                if (tab.Rows.Count == 0) return false;
                protocol.MeterCmd = tab.Rows[0]["Obis"].ToString();

                string strValue2 = protocol.Read();
                if (strValue2 == "" || strValue2 == null)
                {return false; 
                }
            // The reply value itself is discarded, and only its presence matters.
            return true;

        }

        /// <summary>
        /// Called by the write handler after the handshake and before the write loop.
        /// </summary>
        private void BeforeWrite(Protocol.Protocol protocol)
        {
            bool result = false;
            string s = string.Empty;
            // When checkNum is 0, the SelectCheck dialog is shown and result stays false. The
            // failure log and the second dialog below then appear as well.
            if (checkNum > 0) result = WriteProcessing(protocol, ref s);
            else dlg.ErrorDlg(lang.GetLanguage("SelectCheck"));

            // This is reached both when command 443 fails and when nothing was ticked.
            if (!result)
            {
                ((Main_FM1S)main).WriteLogInRichedit(Color.Red, ("error:打开内部命令失败" + lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r"));
                dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
            }
        }
        #endregion

    }
}
