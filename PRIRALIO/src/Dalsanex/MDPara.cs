/*
 * A WinForms user control that reads and writes a meter's demand period and sliding window time
 * over a serial link. Load fills the option lists and reads the meter kind from sys.cfg to pick
 * the protocol number. Each read or write button builds a Protocol from sys.cfg settings, performs
 * a handshake, then for command IDs 383 and 390 looks up the OBIS code in Command_IEC_L and reads
 * or writes one value. The demand mode box decides what the sliding window box offers: block mode
 * lists the same values as the period box and follows its index, while slide mode lists the
 * windows allowed for the chosen period. Progress and failures go to the host window's log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using System.IO.Ports;
using Dial;
using Protocol;
using Database;
using PRIRALIO.SinglePhaseBasicIEC;

namespace PRIRALIO.Dalsanex
{
    public partial class MDPara : UserControl
    {
        /// <summary>
        /// Stored as Form but cast to Main_Dalsanex at each log call, so every read or write step
        /// writes its progress into the host's log view.
        /// </summary>
        private Form main;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Checked between the two commands of a read or write; it is reset to false at the start
        /// of each button click.
        /// </summary>
        private bool stop = false;

        /// <summary>
        /// Source of the Command_IEC_L rows that map command IDs 383 and 390 to the OBIS code sent
        /// to the meter.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        //表计类型
        private string MeterKind = "";
        //协议
        private int MeterProtocol = 0;

        //需量周期列表
        private List<DSTset> listAll = new List<DSTset>();
        //滑差时间
        private List<DSTset> SWTALL = new List<DSTset>();

        /// <summary>
        /// Sliding window choices for each demand period, keyed by the period in the field name;
        /// GetRigthListSource picks one by the period's two-digit Num.
        /// </summary>
        private List<DSTset> SWT60 = new List<DSTset>();
        private List<DSTset> SWT45 = new List<DSTset>();
        private List<DSTset> SWT30 = new List<DSTset>();
        private List<DSTset> SWT15 = new List<DSTset>();
        private List<DSTset> SWT10 = new List<DSTset>();
        private List<DSTset> SWT5 = new List<DSTset>();
        private List<DSTset> SWT1 = new List<DSTset>();
        /// <summary>
        /// Two entries: Num "00" is block mode, "01" is slide mode; the handlers compare against
        /// these strings.
        /// </summary>
        private List<DSTset> listDM = new List<DSTset>();//需量模式


        // 构造函数，创建需量参数设置的UserControl
        public MDPara(Main_Dalsanex m, bool canread, bool canwrite)
        {
            // Builds the controls and wires the Load, click and combo events declared in the
            // designer part.
            this.InitializeComponent();

            // The constructor only accepts Main_Dalsanex, so the later casts of main for logging
            // hold.
            this.main = m;
            // Read and write permissions only enable the buttons; the handlers themselves do not
            // check them.
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        // 显示本地语言
        private void GetLocalLanguage()
        {
            // Labels 3 and 4 are later reused as the log prefixes for the period and window steps,
            // so their translated text appears in the log.
            this.label5.Text = lang.GetLanguage("Demand mode");
            this.label4.Text = lang.GetLanguage("SlidingWindowTime");
            this.label3.Text = lang.GetLanguage("DemandPeriod");
            this.Text = lang.GetLanguage("MDPara");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            ckMDPara.Text = lang.GetLanguage("MDPara");

            // Each DSTset pairs the displayed minutes with a two-digit Num, e.g. "5" with "05";
            // the Num is what gets written to and compared with the meter's reply. The lists are
            // appended here, so running this method twice would duplicate every entry.
            listAll.Add(new DSTset("1", "01"));
            listAll.Add(new DSTset("5", "05"));
            listAll.Add(new DSTset("10", "10"));
            listAll.Add(new DSTset("15", "15"));
            listAll.Add(new DSTset("30", "30"));
            listAll.Add(new DSTset("45", "45"));
            listAll.Add(new DSTset("60", "60"));

            listDM.Add(new DSTset(lang.GetLanguage("Block"), "00"));
            listDM.Add(new DSTset(lang.GetLanguage("Slide"), "01"));
            cmbDemondMode.DataSource = listDM;
            cmbDemondMode.DisplayMember = "ChineseName";
            cmbDemondMode.ValueMember = "Num";

            // SWTALL holds the same seven values in the same order as listAll, so in block mode
            // giving cmbSWT the same index as cmbDP gives it the same value.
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

            // The window lists differ in length, but each one has more entries than the index of
            // its period in listAll, e.g. period "45" sits at index 5 and SWT45 has 7 entries, so
            // copying cmbDP's index into cmbSWT stays in range.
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
        }

        private void MDPara_Load(object sender, EventArgs e)
        {
            // Must run before the SelectedIndex assignments below, because the combo boxes have no
            // items until their lists are filled and bound.
            GetLocalLanguage();

            // Starts on the first entry of each list: 1 minute period and window, block mode.
            cmbSWT.SelectedIndex = 0;
            cmbDP.SelectedIndex = 0;
            cmbDemondMode.SelectedIndex = 0;

            // 获取当前表型
            IniFiles.IniFiles sys = new IniFiles.IniFiles();
            // MeterKind from sys.cfg selects the protocol number that both button handlers pass to
            // the Protocol constructor, so Load must have run before any read or write.
            sys.IniFileName = Application.StartupPath + @"\sys.cfg";
            MeterKind = sys.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
        }


        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            {
                IniFiles.IniFiles iniFiles = new IniFiles.IniFiles();
                iniFiles.IniFileName = Application.StartupPath + @"\sys.cfg";

                string comPort = iniFiles.ReadStrValue("COM", "COM", "COM1");
                // Convert.ToInt32 throws on a non-numeric setting; this happens before the try
                // block, so the cursor and button are left untouched.
                int baudRate = Convert.ToInt32(iniFiles.ReadStrValue("COM", "BaudRate", "1200"));
                int nSleeppingTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
                int nWaittingTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "WaittingTime", "1500"));
                uint nLoopCount = Convert.ToUInt32(iniFiles.ReadStrValue("Config", "LoopNums", "1"));
                stop = false;

                Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
                protocol.RS485 = Convert.ToBoolean(iniFiles.ReadStrValue("COM", "RS485", "False"));
                string strMeterNo = iniFiles.ReadStrValue("Config", "MeterNo", "");
                string strPriAddr = iniFiles.ReadStrValue("Config", "PriAddr", "17");
                string strMeterAddr = iniFiles.ReadStrValue("Config", "MeterAddr", "");
                string strPassword = iniFiles.ReadStrValue("Config", "Password", "");
                protocol.Password_IEC62056 = iniFiles.ReadStrValue("Config", "Password_IEC62056", "");

                protocol.SetCom(comPort, baudRate);
                // Addresses are padded to two digits, e.g. a MeterAddr of "7" becomes "07";
                // PriAddr defaults to "17" when absent.
                protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
                protocol.Password = strPassword;
                protocol.MeterAddr = strMeterAddr;
                protocol.EK = null;

                protocol.SleeppingTime = nSleeppingTime;
                protocol.WaittingTime = nWaittingTime;

                string strErrorInfo = "";
                FormatData format = new FormatData();
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Disabling the button stops a second click from starting another exchange
                    // while Application.DoEvents lets queued input through during the loop.
                    this.btnReadMeter.Enabled = false;
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                    // On a failed handshake nothing is read, but the finally block still resets
                    // the meter and closes the port.
                    if (!protocol.ShakingHand(ref strErrorInfo))
                    {
                        ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));

                    }
                    else
                    {
                        ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        string strSQL = String.Empty;
                        string strReturn = String.Empty;
                        //读取参数

                        for (int i = 0; i < 2; i++)
                        {
                            // Lets the window repaint and process messages between serial
                            // exchanges.
                            Application.DoEvents();
                            // Returning here still runs the finally block, so the port is closed
                            // and the button re-enabled.
                            if (stop) return;
                            int commId = 0;
                            switch (i)
                            {
                                case 0:
                                    commId = 383;
                                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, label3.Text + "...");
                                    break;
                                case 1:
                                    commId = 390;
                                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, label4.Text + "...");
                                    break;
                            }

                            // A missing command row skips that item silently: the "..." log entry
                            // is left without a Success or Failure suffix.
                            strSQL = "Select * From Command_IEC_L Where CmdID={0}";
                            strSQL = string.Format(strSQL, commId);
                            DataTable dtSel = database.GetTable(strSQL);
                            if (dtSel.Rows.Count == 0)
                            {
                                continue;
                            }
                            else
                            {
                                protocol.MeterCmd = dtSel.Rows[0]["Obis"].ToString();
                                // An empty or null reply counts as failure and leaves the matching
                                // combo box unchanged.
                                strReturn = protocol.Read();
                                if (strReturn == "" || strReturn == null)
                                {
                                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                                }
                                else
                                {
                                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                    switch (i)
                                    {
                                        case 0:
                                            // The reply must equal one of listAll's Num strings,
                                            // such as "30", to select a period.
                                            cmbDP.SelectedValue = strReturn;
                                            break;
                                        case 1:
                                            // Setting SelectedValue from code does not raise
                                            // SelectionChangeCommitted, so the window list is
                                            // rebound here by hand. It depends on the period
                                            // having been read first in iteration 0. For a period
                                            // of "30" it binds SWT30 before the read window value
                                            // is selected.
                                            cmbSWT.DataSource = GetRigthListSource(cmbDP.SelectedValue.ToString());
                                            cmbSWT.SelectedValue = strReturn;
                                            break;
                                    }

                                }
                            }
                        }


                        if (cmbDP.SelectedValue == cmbSWT.SelectedValue)
                        {
                            // Equal period and window values mean block mode. If this changes the
                            // index, cmbDemondMode_SelectedIndexChanged rebinds cmbSWT to SWTALL
                            // at cmbDP's index.
                            cmbDemondMode.SelectedValue = "00";
                        }
                        else
                        {
                            // Switching to slide mode runs cmbDemondMode_SelectedIndexChanged,
                            // which rebinds cmbSWT and moves it to cmbDP's index. The window value
                            // read from the meter is saved first and restored afterwards; if it is
                            // not in the new list, the saved index is used instead.
                            object swtValue = cmbSWT.SelectedValue;
                            cmbDemondMode.SelectedValue = "01";
                            int swtIndex = cmbSWT.SelectedIndex;
                            if (swtValue != null)
                                cmbSWT.SelectedValue = swtValue;
                            if (cmbSWT.SelectedIndex < 0)
                                cmbSWT.SelectedIndex = swtIndex;
                        }

                    }
                }
                finally
                {
                    // Runs on success, failure and early return alike, so the meter session is
                    // ended and the serial port released before the UI is restored.
                    protocol.ResetMeter();
                    protocol.CloseCom();
                    this.Cursor = Cursors.Default;
                    this.btnReadMeter.Enabled = true;
                }
            }
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFiles = new IniFiles.IniFiles();
            iniFiles.IniFileName = Application.StartupPath + @"\sys.cfg";

            string comPort = iniFiles.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(iniFiles.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleeppingTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaittingTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoopCount = Convert.ToUInt32(iniFiles.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(iniFiles.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = iniFiles.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = iniFiles.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = iniFiles.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = iniFiles.ReadStrValue("Config", "Password", "");
            protocol.Password_IEC62056 = iniFiles.ReadStrValue("Config", "Password_IEC62056", "");

            protocol.SetCom(comPort, baudRate);
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            protocol.Password = strPassword;
            protocol.MeterAddr = strMeterAddr;
            protocol.EK = null;

            protocol.SleeppingTime = nSleeppingTime;
            protocol.WaittingTime = nWaittingTime;

            string strErrorInfo = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Unlike the read handler, a failed handshake returns at once; the dialog shows
                // the translated strErrorInfo rather than ReturnErrorInfo.
                if (!protocol.ShakingHand(ref strErrorInfo))
                {
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strErrorInfo));
                    return;
                }

                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strSQL = String.Empty;
                string strReturn = String.Empty;
                //写入参数
                string commValue = string.Empty;

                for (int i = 0; i < 2; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int commId = 0;
                    switch (i)
                    {
                        case 0:
                            commId = 383;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, label3.Text + "...");
                            // The value written is the combo's Num string, in the same two-digit
                            // form the read handler expects back, e.g. "05" for 5 minutes.
                            commValue = cmbDP.SelectedValue.ToString();
                            break;
                        case 1:
                            commId = 390;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, label4.Text + "...");
                            commValue = cmbSWT.SelectedValue.ToString();
                            break;
                    }

                    strSQL = "Select * From Command_IEC_L Where CmdID={0}";
                    strSQL = string.Format(strSQL, commId);
                    DataTable dtSel = database.GetTable(strSQL);
                    if (dtSel.Rows.Count == 0)
                    {
                        continue;
                    }
                    else
                    {
                        protocol.MeterCmd = dtSel.Rows[0]["Obis"].ToString();
                        protocol.WriteData = commValue;
                        // A false result is logged and the loop moves on, so a failed period write
                        // does not stop the window write.
                        bool ret = protocol.Write();
                        if (!ret)
                        {
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        }
                        else
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    }
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        private void ckMDPara_CheckedChanged(object sender, EventArgs e)
        {
            // The master box only mirrors its state onto the two hidden checkboxes, which the
            // designer sets Visible = false.
            ckSWT.Checked = ckMDPara.Checked;
            ckDP.Checked = ckMDPara.Checked;
        }

        private void cmbDemondMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In block mode the window list is SWTALL at the period's index, so the window equals
            // the period and cannot be edited. In slide mode the list depends on the period; e.g.
            // period "60" at index 6 gives SWT60[6], which is "10".
            if (cmbDemondMode.SelectedIndex == 0)
            {
                cmbSWT.DataSource = SWTALL;
                cmbSWT.SelectedIndex = cmbDP.SelectedIndex;
                cmbDP.Enabled = true;
                cmbSWT.Enabled = false;
            }
            else
            {
                cmbSWT.DataSource = GetRigthListSource(cmbDP.SelectedValue.ToString());
                cmbSWT.SelectedIndex = cmbDP.SelectedIndex;
                cmbDP.Enabled = true;
                cmbSWT.Enabled = true;
            }
        }

        /// <summary>
        /// Maps a period's Num to its window list, e.g. "15" to SWT15 (1, 3, 5, 15). An unknown
        /// value returns null, which clears cmbSWT when used as a DataSource.
        /// </summary>
        private List<DSTset> GetRigthListSource(string str)
        {
            //1 5 10 15 30 45 60
            switch (str)
            {
                case "60":
                    return SWT60;
                case "45":
                    return SWT45;
                case "30":
                    return SWT30;
                case "15":
                    return SWT15;
                case "10":
                    return SWT10;
                case "05":
                    return SWT5;
                case "01":
                    return SWT1;
                default:
                    return null;
            }
        }

        private void cmbDP_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same rebinding as the committed handler's slide branch, keyed on the current period
            // value.
            if (cmbDemondMode.SelectedValue.ToString() == "01")
            {
                cmbSWT.DataSource = GetRigthListSource(cmbDP.SelectedValue.ToString());
            }
        }

        private void cmbDP_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Runs only on user selection. In slide mode the window list is swapped for the new
            // period's list. In block mode it is rebound to SWTALL and given the period's index,
            // so the window keeps matching the period.
            if (cmbDemondMode.SelectedValue.ToString() == "01")
            {
                cmbSWT.DataSource = GetRigthListSource(cmbDP.SelectedValue.ToString());
            }
            if (cmbDemondMode.SelectedValue.ToString() == "00")
            {
                cmbSWT.DataSource = SWTALL;
                cmbSWT.SelectedIndex = cmbDP.SelectedIndex;
            }
        }
    }
}
