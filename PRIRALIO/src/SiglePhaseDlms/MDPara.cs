/*
 * Reads, writes and exports one DLMS maximum-demand setting: the demand interval in minutes and
 * the number of sub-periods it is split into. The three buttons follow one pattern. Each looks up
 * command 500070 in Command_DLMS, builds the command as ClassID + OBIS + Attribute, and either
 * talks to the meter or packs the data into a list for CfgFile. Connection values come from
 * sys.cfg, and progress is logged through the owning Main_SiglePhaseDlms form. The combo-box
 * handlers chain into each other, so interval, mode and slide choice always recompute the hidden
 * numSlipNumber value, which is what gets sent.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.SiglePhaseDlms
{
    public partial class MDPara : UserControl
    {
        /// <summary>
        /// Held as Form but cast to Main_SiglePhaseDlms for every log call, so the constructor
        /// argument must be that type.
        /// </summary>
        Form main;
        /// <summary>
        /// The read and write buttons are enabled from the caller's flags. The handlers re-enable
        /// their button in finally, so a button disabled here becomes enabled again after it has
        /// run once.
        /// </summary>
        public MDPara(Main_SiglePhaseDlms m,bool canread,bool canwrite )
        {
            InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        bool stop = false;
        IniFiles.IniFiles sysIni = new IniFiles.IniFiles();
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        string[] slide1 = new string[] { "1" };
        string[] slide5 = new string[] { "1", "5" };
        string[] slide10 = new string[] { "1", "2", "5", "10" };
        string[] slide15 = new string[] { "1", "3", "5", "15" };
        string[] slide30 = new string[] { "1", "2", "3", "5", "6", "10", "15", "30" };
        string[] slide60 = new string[] { "1", "2", "3", "4", "5", "6", "10", "12", "15", "20", "30", "60" };
        /// <summary>
        /// Replaces the designer's fixed captions with strings from Language, keyed by name. The
        /// export header line uses this.Text, so it must run before any export.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("MDPara");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.lbMDInterval.Text = lang.GetLanguage("MDInterval");
            this.lbSlipNumber.Text = lang.GetLanguage("SlideInterval");
            this.ckMDPara.Text = lang.GetLanguage("MDPara");
            this.lbMode.Text = lang.GetLanguage("MDMode");
        }
        /// <summary>
        /// Order matters. Setting the interval first fires cbMDInterval_SelectedIndexChanged while
        /// cmbMode is still unselected (-1), so cmbSlide is filled with "1" and index 0 is
        /// selected, giving numSlipNumber 1. Setting the mode to Block afterwards disables cmbSlide
        /// and mirrors the interval into it.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            cbMDInterval.SelectedIndex = 0;
            cmbMode.SelectedIndex = 0;
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // The port, timing and meter-address settings fall back to the literal defaults when
            // sys.cfg lacks a key. A non-numeric entry makes Convert throw before the try, so the
            // cursor and button are left untouched.
            sysIni.IniFileName = Application.StartupPath + "\\sys.cfg";
            String com = sysIni.ReadStrValue("COM", "COM", "COM1");
            int br = Convert.ToInt32(sysIni.ReadStrValue("COM", "BaudRate", "1200"));
            int st = Convert.ToInt32(sysIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int wt = Convert.ToInt32(sysIni.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 ln = Convert.ToUInt32(sysIni.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(sysIni.ReadStrValue("COM", "RS485", "False"));
            string meterno = sysIni.ReadStrValue("Config", "MeterNo", "");
            string pri = sysIni.ReadStrValue("Config", "PriAddr", "17");
            string addr = sysIni.ReadStrValue("Config", "MeterAddr", "");
            string pwd = sysIni.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, br);
            // PadLeft makes single-character addresses two characters, for example "5" becomes
            // "05".
            protocol.SetPara(pri.PadLeft(2, '0'), addr.PadLeft(2, '0'), meterno);
            protocol.Password = pwd;
            protocol.EK = null;
            protocol.SleeppingTime = st;
            protocol.WaittingTime = wt;
            string err = "";
            FormatData ft = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Returning here still runs the finally block, so ResetMeter and CloseCom are
                // called even after a failed handshake.
                if (!protocol.ShakingHand(ref err))
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string strcmd = string.Empty;
                // A single step whose only case is the demand parameter. An unchecked ckMDPara
                // skips it, so nothing is read, but the handshake has still been made.
                for (int step = 0; step < 1; step++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int key = 0;
                    switch (step)
                    {
                        case 0:
                            if (!this.ckMDPara.Checked) continue;
                            key = 500070;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, key);
                    DataTable dt = database.GetTable(sql);
                    // No row for the command id means nothing is sent for this step.
                    if (dt.Rows.Count == 0) continue;
                    string unit = "";
                    int scaler = 0;
                    sql = dt.Rows[0]["Obis"].ToString();
                    int cmdid = Convert.ToInt32(dt.Rows[0]["CmdID"]);
                    sql = ft.OBISToString(sql);
                    strcmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // unit scaler
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    unit = dt.Rows[0]["DataUnits"].ToString();
                    string[] strtmp = null;
                    string classid = dt.Rows[0]["ClassID"].ToString();
                    // Register.scaler/unit
                    if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string cmd2 = dt.Rows[0]["ClassID"].ToString() + sql + "0300";
                        protocol.MeterCmd = cmd2;
                        sql = protocol.Read();
                        if (sql == "" || sql == null)
                        {
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                            continue;
                        }
                        sql = ft.GetDetailData_DLMS(sql);
                        strtmp = sql.Split(new Char[] { ',' });
                        scaler = Convert.ToInt16(strtmp[0]);
                        unit = ft.GetDlmsUnit(Convert.ToByte(strtmp[1]));
                    }
                    protocol.MeterCmd = strcmd;
                    sql = protocol.Read();
                    // A null or empty reply counts as failure. continue moves on, which with one
                    // step ends the loop.
                    if (sql == "" || sql == null)
                    {
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    else
                    {
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        switch (step)
                        {
                            case 0:
                                // The reply is read as hex text. Characters 4-5 give the interval
                                // and 6-7 give the sub-period count. For example, "0F" gives 15,
                                // which selects item "15". If a value is not in the list, IndexOf
                                // returns -1 and clears the selection. Changing the selection
                                // rebuilds cmbSlide through its handler.
                                cbMDInterval.SelectedIndex = cbMDInterval.Items.IndexOf(Convert.ToInt16(sql.Substring(4, 2), 16).ToString());
                                // A count outside the control's 1..60 range throws here, and the
                                // catch shows the message.
                                numSlipNumber.Value = Convert.ToInt16(sql.Substring(6, 2), 16);
                                // The mode is set before cmbSlide.Text because choosing Block
                                // overwrites cmbSlide.Text with the interval.
                                if (numSlipNumber.Value != 1m) cmbMode.SelectedIndex = 1;
                                else cmbMode.SelectedIndex = 0;
                                // Slide length is interval divided by count. For example, 15 / 3 =
                                // "5". Setting Text to a listed item fires cmbSlide's handler,
                                // which recomputes the count as 15 / 5 = 3.
                                cmbSlide.Text = (int.Parse(cbMDInterval.Text) / (int)numSlipNumber.Value).ToString();
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// The write is rejected before any port is opened. Example: interval 15 with count 4 fails
        /// because 15 % 4 = 3. Count 3 passes.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            int mdinterval = Convert.ToInt16(cbMDInterval.Text);
            int numbers = (int)numSlipNumber.Value;
            // The count must divide the interval exactly and not exceed it. numbers is at least 1
            // through the control's minimum, so the modulo never divides by zero.
            if (mdinterval < numbers || 0 != mdinterval % numbers)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }
            sysIni.IniFileName = Application.StartupPath + "\\sys.cfg";
            String com = sysIni.ReadStrValue("COM", "COM", "COM1");
            int br = Convert.ToInt32(sysIni.ReadStrValue("COM", "BaudRate", "1200"));
            int st = Convert.ToInt32(sysIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int wt = Convert.ToInt32(sysIni.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 ln = Convert.ToUInt32(sysIni.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(sysIni.ReadStrValue("COM", "RS485", "False"));
            string meterno = sysIni.ReadStrValue("Config", "MeterNo", "");
            string pri = sysIni.ReadStrValue("Config", "PriAddr", "17");
            string addr = sysIni.ReadStrValue("Config", "MeterAddr", "");
            string pwd = sysIni.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, br);
            protocol.SetPara(pri.PadLeft(2, '0'), addr.PadLeft(2, '0'), meterno);
            protocol.Password = pwd;
            protocol.EK = null;
            protocol.SleeppingTime = st;
            protocol.WaittingTime = wt;
            string err = "";
            FormatData ft = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref err))
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string strcmd = string.Empty;
                string writedata = string.Empty;
                for (int step = 0; step < 1; step++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int key = 0;
                    switch (step)
                    {
                        case 0:
                            if (!this.ckMDPara.Checked) continue;
                            key = 500070;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            // Each value becomes two uppercase hex digits. Interval 15 with count
                            // 3 gives "0F03", the same layout the read path decodes from
                            // characters 4-7.
                            writedata = mdinterval.ToString("X2") + numbers.ToString("X2");
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, key);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) continue;
                    int type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = ft.OBISToString(sql);
                    strcmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // Whether the meter gets a set or an action comes from the row's Write_YN
                    // column. The encoding type comes from DataType.
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = strcmd;
                    protocol.WriteData = format.PackDlmsFormatData(writedata, type);
                    bool b = protocol.Write();
                    if (!b)
                    {
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    else ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // After the loop the operator name from sys.cfg is written as hex of its
                // characters to 0.0.96.1.3.255, class 1 attribute 2. This write happens whenever
                // the handshake succeeded, even when ckMDPara was unchecked.
                string operatorinfo = sysIni.ReadStrValue("Config", "Operator", "");
                protocol.WriteOrAction = 1;
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(operatorinfo), 9);
                bool b2 = protocol.Write();
            }
            catch (Exception ex)
            {
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Builds the same command and data as a write, without a meter connection. There is no
        /// catch here, so exceptions reach the caller after finally restores the cursor.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            stop = false;
            int mdinterval = Convert.ToInt16(cbMDInterval.Text);
            int numbers = (int)numSlipNumber.Value;
            if (mdinterval < numbers || 0 != mdinterval % numbers)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }
            FormatData ft = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                string sql = string.Empty;
                string strCmd = string.Empty;
                string strData = string.Empty;
                // The list starts with a "#" header carrying the control's localised title. Each
                // command follows as "#*" + command + "*" + packed data.
                list.Add("#" + this.Text);

                for (int step = 0; step < 1; step++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int key = 0;
                    switch (step)
                    {
                        case 0:
                            if (!this.ckMDPara.Checked) continue;
                            key = 500070;
                            strData = mdinterval.ToString("X2") + numbers.ToString("X2");
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, key);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) continue;
                    int type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = ft.OBISToString(sql);
                    strCmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // strData is overwritten with its packed form. It is reset only when step 0
                    // runs again, so a repeated export starts from the raw hex once more.
                    strData = format.PackDlmsFormatData(strData, type);
                    list.Add("#*" + strCmd + "*" + strData);
                }
                // 保存配置档
                CfgFile cfg = new CfgFile();
                cfg.Save(list);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Slide (index 1) lets the user pick a sub-period length. Block locks cmbSlide to the full
        /// interval, which through cmbSlide's handler makes the count interval / interval = 1.
        /// </summary>
        private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbMode.SelectedIndex == 1)
            {
                cmbSlide.Enabled = true;
            }
            else
            {
                cmbSlide.Enabled = false;
                cmbSlide.Text = cbMDInterval.Text;
            }
        }

        /// <summary>
        /// Lists every divisor of the interval as an allowed slide length. For example, 30 gives 1,
        /// 2, 3, 5, 6, 10, 15, 30. Block then shows the interval itself, so the count is 1. Slide
        /// picks the first item, 1, so the count equals the interval.
        /// </summary>
        private void cbMDInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbSlide.Items.Clear();
            int value = int.Parse(cbMDInterval.Text);
            for (int i = 1; i <= value; i++)
            {
                if (0 == value % i) cmbSlide.Items.Add(i.ToString());
            }
            if (cmbMode.SelectedIndex==0) cmbSlide.Text = cbMDInterval.Text;
            else cmbSlide.SelectedIndex = 0;
        }

        private void cmbSlide_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The count equals the interval divided by the chosen slide. For example, 60 / 15
                // = 4. Because the list holds only divisors, the division is exact.
                numSlipNumber.Value = int.Parse(cbMDInterval.Text) / int.Parse(cmbSlide.Text);
            }
            catch (Exception)
            {
                // An empty or unparsable box, for example while cmbSlide is being refilled, falls
                // back to a count of 1.
                numSlipNumber.Value = 1;
            }
        }
    }
}
