/*
 * Lets the user view, program and export a meter's demand parameters: a demand interval in minutes
 * and a count of sub-intervals that splits it for block or sliding demand. The three combo boxes
 * feed each other. Picking an interval refills the slide list with its divisors. Picking a slide
 * value stores interval divided by slide in the hidden counter, and Block mode pins the slide to
 * the whole interval so the count is 1. Reading and writing each build a DLMS session from
 * sys.cfg, handshake, look up command 500070 in the Command_DLMS table, and reset and close the
 * port in a finally block. Export packs the same encoded value into lines handed to CfgFile.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Protocol;

namespace PRIRALIO.EM1011
{
    public partial class MDPara : UserControl
    {
        /// <summary>
        /// Stored as a Form but cast back to Main_EM1011 for every log write; the constructor only
        /// accepts a Main_EM1011, so the cast matches what was stored.
        /// </summary>
        private Form main;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each read and write and checked once per loop pass; when true,
        /// the pass returns before any meter command is sent.
        /// </summary>
        private bool stop = false;
        //定义数据库对象
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private string[] slide1 = new string[] { "1" };
        private string[] slide5 = new string[] { "1", "5" };
        private string[] slide10 = new string[] { "1", "2", "5", "10" };
        private string[] slide15 = new string[] { "1", "3", "5", "15" };
        private string[] slide30 = new string[] { "1", "2", "3", "5", "6", "10", "15", "30" };
        private string[] slide60 = new string[] { "1", "2", "3", "4", "5", "6", "10", "12", "15", "20", "30", "60" };
        /// <summary>
        /// canread and canwrite only set the initial button states; the read and write handlers set
        /// their own button back to enabled in finally.
        /// </summary>
        public MDPara(Main_EM1011 m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// 载入语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // Each key is looked up through Language; the check box shares the MDPara key with the
            // control title, and export writes that title as its header line.
            this.Text = lang.GetLanguage("MDPara");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            lbMDInterval.Text = lang.GetLanguage("MDInterval");
            lbSlipNumber.Text = lang.GetLanguage("SlideInterval");
            ckMDPara.Text = lang.GetLanguage("MDPara");
            lbMode.Text = lang.GetLanguage("MDMode");

        }
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // The interval is selected first, so its handler fires while cmbMode has no selection
            // and picks the first slide entry. Setting the mode to Block afterwards disables the
            // slide box and sets it to the whole interval, giving a count of 1.
            cbMDInterval.SelectedIndex = 0;
            cmbMode.SelectedIndex = 0;
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //读取本地参数
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            // Port, timing and meter address settings come from sys.cfg beside the executable,
            // falling back to the shown defaults when a key is absent.
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comValue = inif.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            //执行通讯
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string mn = inif.ReadStrValue("Config", "MeterNo", "");
            string pa = inif.ReadStrValue("Config", "PriAddr", "17");
            string ma = inif.ReadStrValue("Config", "MeterAddr", "");
            string pd = inif.ReadStrValue("Config", "Password", "");
            pro.SetCom(comValue, baudRate);
            // Both addresses are left-padded to two characters, so a PriAddr of 17 stays 17 and a
            // MeterAddr of 5 becomes 05.
            pro.SetPara(pa.PadLeft(2, '0'), ma.PadLeft(2, '0'), mn);
            pro.Password = pd;
            pro.EK = null;
            pro.SleeppingTime = sleeppingTime;
            pro.WaittingTime = waittingTime;

            string err = "";
            FormatData f = new FormatData();

            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                //执行握手协议
                   (main as Main_EM1011).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                    // A failed handshake logs the protocol's error, shows the translated err key
                    // and returns; the finally block still resets the meter and closes the port.
                    if (!pro.ShakingHand(ref err))
                    {
                       (main as Main_EM1011).WriteLogInRichedit(Color.Red,lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")" + "\r");
                        dlg.ErrorDlg(lang.GetLanguage(err));
                        return;
                    }
                    else
                    {
                        (main as Main_EM1011).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }

                //进行具体数据的读写
                string strSql = string.Empty;
                string strCommandCode = string.Empty;
                int i = 0;
                // Runs a single pass with i fixed at 0; continue ends that pass, so an unchecked
                // box or a missing command row ends the read with no fields changed.
                for (int j = 0; j < 1; j++)//这个for 是为了便于操作而使用的循环模板
                {
                    Application.DoEvents();
                    if (stop) return;
                    int cmd = 0;
                    switch (i)
                    {
                        case 0://MD Para
                            
                            //进行抄表
                            if (!ckMDPara.Checked) continue;
                            cmd = 500070;
                            (main as Main_EM1011).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            break;
                    }

                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, cmd);
                    DataTable dt = database.GetTable(strSql);
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }
                    string data = "";
                    int scaler = 0;
                    // The command code is ClassID, then the OBIS code as converted by
                    // OBISToString, then Attribute, joined as strings.
                    strSql = dt.Rows[0]["Obis"].ToString();
                    int c = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    strSql = f.OBISToString(strSql);
                    strCommandCode = dt.Rows[0]["ClassID"].ToString() + strSql + dt.Rows[0]["Attribute"].ToString();
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    data = dt.Rows[0]["DataUnits"].ToString();
                    string ClassID = dt.Rows[0]["ClassID"].ToString();
                    // For ClassID 0003 or 0004 read at attribute 0200, attribute 0300 is read
                    // first, and its reply, split on a comma, replaces the table's scaler and
                    // unit. A failed read here skips the value read.
                    if ((ClassID == "0003" || ClassID == "0004") && dt.Rows[0]["Attribute"].ToString()=="0200")
                    {
                        string CommandCode = dt.Rows[0]["ClassID"].ToString() + strSql + "0300";
                        pro.MeterCmd = CommandCode;
                        strSql = pro.Read();
                        if (strSql == "" || strSql == null)
                        {
                            (main as Main_EM1011).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")" + "\r");
                            continue;
                        }
                        else
                        {
                            strSql = f.GetDetailData_DLMS(strSql);
                            string[] sd = strSql.Split(new char[] { ',' });
                            scaler = Convert.ToInt16(sd[0]);
                            data = f.GetDlmsUnit(Convert.ToByte(sd[1]));
                        }
                    }
                    //设置通讯命令
                    pro.MeterCmd = strCommandCode;
                    strSql = pro.Read();
                    if (strSql == "" || strSql == null)
                    {
                        (main as Main_EM1011).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    else
                    {
                        (main as Main_EM1011).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }

                    switch (i)
                    {
                        case 0://MD Para
                            // Characters 4-5 and 6-7 of the reply are parsed as hex bytes. For 0F
                            // and 03 the interval becomes 15, the count 3, the mode Slide because
                            // the count is not 1, and the slide 15 / 3 = 5. The interval is
                            // matched as text against the list items, so a value not in the list
                            // yields index -1.
                            cbMDInterval.SelectedIndex = cbMDInterval.Items.IndexOf(Convert.ToInt16(strSql.Substring(4, 2), 16).ToString());
                            // numSlipNumber accepts 1 to 60; a value outside that range throws and
                            // is reported by the catch below.
                            numSlipNumber.Value  = Convert.ToInt16(strSql.Substring(6,2),16);
                            if (numSlipNumber.Value != (decimal)1.0) cmbMode.SelectedIndex = 1; else cmbMode.SelectedIndex = 0;
                            cmbSlide.Text = ((int.Parse(cbMDInterval.Text) / (int)numSlipNumber.Value)).ToString();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs after success, failure or the early returns above, resetting the meter
                // session, closing the port and restoring the cursor and button.
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The interval must be at least the count and divisible by it: 15 with 3 passes, while
            // 15 with 4 fails because 15 % 4 is 3. The check runs before any port is opened.
            int c = Convert.ToInt16(cbMDInterval.Text);
            int n = (int)numSlipNumber.Value;
            if (c < n || c % n != 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }
            //读取本地参数
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comValue = inif.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            //执行通讯
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string mn = inif.ReadStrValue("Config", "MeterNo", "");
            string pa = inif.ReadStrValue("Config", "PriAddr", "17");
            string ma = inif.ReadStrValue("Config", "MeterAddr", "");
            string pd = inif.ReadStrValue("Config", "Password", "");
            pro.SetCom(comValue, baudRate);
            pro.SetPara(pa.PadLeft(2, '0'), ma.PadLeft(2, '0'), mn);
            pro.Password = pd;
            pro.EK = null;
            pro.SleeppingTime = sleeppingTime;
            pro.WaittingTime = waittingTime;

            string err = "";
            FormatData f = new FormatData();

            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                //执行握手协议
                (main as Main_EM1011).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!pro.ShakingHand(ref err))
                {
                    (main as Main_EM1011).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }
                else
                {
                    (main as Main_EM1011).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                //进行具体数据的读写
                string strSql = string.Empty;
                string strCommandCode = string.Empty;
                string writeData = String.Empty;
                bool r;
                int i = 0;
                for (int j = 0; j < 1; j++)//这个for 是为了便于操作而使用的循环模板
                {
                    Application.DoEvents();
                    if (stop) return;
                    int cmd = 0;
                    switch (i)
                    {
                        case 0://MD Para
                            if (!ckMDPara.Checked) continue;
                            cmd = 500070;
                            (main as Main_EM1011).WriteLogInRichedit(Color.Black, ckMDPara.Text +"......");
                            // Interval then count, each as two hex digits, so 15 and 3 become
                            // "0F03"; both fit in two digits because the interval list tops out at
                            // 60.
                            writeData = (c.ToString("X2")+ n.ToString("X2"));
                            break;
                        
                    }
                        strSql = "Select * From Command_DLMS Where CmdID={0}";
                        strSql = string.Format(strSql, cmd);
                        DataTable dt = database.GetTable(strSql);
                        if (dt.Rows.Count == 0)
                        {
                            continue;
                        }
                        int kind = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                        strSql = dt.Rows[0]["Obis"].ToString();
                        strSql = f.OBISToString(strSql);
                        strCommandCode = dt.Rows[0]["ClassID"].ToString() + strSql + dt.Rows[0]["Attribute"].ToString();
                        // Write_YN from the command row goes to WriteOrAction, and the row's
                        // DataType selects how PackDlmsFormatData encodes writeData.
                        pro.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                        //设置通讯命令
                        pro.MeterCmd = strCommandCode;
                        pro.WriteData = format.PackDlmsFormatData(writeData, kind);
                        // A failed write is only logged in red; execution still goes on to the
                        // operator write below.
                        bool o = pro.Write();
                        if (o == false)
                        {
                            (main as Main_EM1011).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")" + "\r");

                        }
                        else
                            (main as Main_EM1011).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }
                //写操作员               
                string opera = inif.ReadStrValue("Config", "Operator", "");
                pro.WriteOrAction = 1;
                // After the loop, the Operator name from sys.cfg is converted to hex and written
                // to class 0001, OBIS 0.0.96.1.3.255, attribute 0200. This happens whether the
                // parameter write ran, failed or was skipped, and its result in r is not reported.
                pro.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                pro.WriteData = format.PackDlmsFormatData(format.AscToStrHex(opera), 9);
                r = pro.Write();                
            }
            catch (Exception ex)
            {
                (main as Main_EM1011).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        //输出cfg配置文件
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Uses the same interval and count check as the write handler before anything is
            // collected.
            int c = Convert.ToInt16(cbMDInterval.Text);
            int n = (int)numSlipNumber.Value;
            if (c < n || c % n != 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }

            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;


                // Lines for CfgFile: a "#" header with the control title, then one
                // "#*command*data" line per command. With the box unchecked, only the header is
                // saved.
                ArrayList arrayList = new ArrayList();
                string strSql = String.Empty;
                string cmdCode = String.Empty;
                string Data = string.Empty;

                //显示标题
                arrayList.Add("#" + this.Text);

                int i = 0;
                for (int j = 0; j < 1; j++)//这个for 是为了便于操作而使用的循环模板
                {
                    Application.DoEvents();
                    if (stop) return;
                    int cmd = 0;
                    switch (i)
                    {
                        case 0://MD Para
                            if (!ckMDPara.Checked) continue;
                            cmd = 500070;
                            Data = (c.ToString("X2")+ n.ToString("X2"));
                            break;
                    }
                        //从数据库取数据
                        strSql = "Select * From Command_DLMS Where CmdID={0}";
                        strSql = string.Format(strSql, cmd);
                        DataTable dt = database.GetTable(strSql);
                        if (dt.Rows.Count == 0)
                        {
                            continue;
                        }
                        int kind = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                        strSql = dt.Rows[0]["Obis"].ToString();
                        strSql = format.OBISToString(strSql);
                        cmdCode = dt.Rows[0]["ClassID"].ToString() + strSql + dt.Rows[0]["Attribute"].ToString();
                        // Data is replaced by its packed form, so the raw "0F03" for 15 and 3 is
                        // encoded by PackDlmsFormatData according to the row's DataType before it
                        // is added.
                        Data = format.PackDlmsFormatData(Data, kind);
                        arrayList.Add("#*" + cmdCode + "*" + Data);
                        
                }

                CfgFile cfg = new CfgFile();
                cfg.Save(arrayList);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Slide mode (index 1) lets the user pick a sub-interval. Block mode disables the box
            // and sets its text to the full interval, which selects that item and, through
            // cmbSlide's handler, sets the count to 1.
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

        private void cbMDInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refills the slide list with every divisor of the interval, so 30 gives 1, 2, 3, 5,
            // 6, 10, 15 and 30. Clearing first can leave cmbSlide with no text, which its handler
            // turns into a count of 1.
            cmbSlide.Items.Clear();
            int a = int.Parse(cbMDInterval.Text);
            for (int i = 1; i <= a; i++)
            {
                if (a % i == 0) cmbSlide.Items.Add(i.ToString());
            }
            // Block mode keeps the slide equal to the interval; any other mode state, including no
            // selection during load, selects the first divisor, 1.
            if (cmbMode.SelectedIndex == 0) cmbSlide.Text = cbMDInterval.Text; else cmbSlide.SelectedIndex = 0;
        }

        private void cmbSlide_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The count is interval divided by slide, e.g. 30 / 5 = 6. The integer division is
                // exact because the list holds only divisors. Empty or unparsable slide text falls
                // into the catch and resets the count to 1.
                numSlipNumber.Value = int.Parse(cbMDInterval.Text) / int.Parse(cmbSlide.Text);
            }
            catch (Exception)
            {
                numSlipNumber.Value = 1;
            }
        }
    }
}
