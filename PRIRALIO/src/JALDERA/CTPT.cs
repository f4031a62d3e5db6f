/*
 * Reads, writes and exports a meter's CT and PT ratios over DLMS, taking its input only from the
 * four NumericUpDown fields and the ckCTPT check box. The read and write handlers each load serial
 * and meter settings from sys.cfg in the start-up folder and set up a new Protocol object. Each
 * then handshakes, looks up command 500071 in the Command_DLMS table to build a class + OBIS +
 * attribute command string, and resets the meter and closes the port in a finally block. The
 * export handler packs the same data as the write handler but passes it to CfgFile instead of
 * sending it. Progress goes to the owner's log through Main_JALDERA.WriteLogInRichedit, and errors
 * are shown through MyDlg.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace PRIRALIO.JALDERA {
    public partial class CTPT : UserControl {
        /// <summary>
        /// Holds the owner passed to the constructor; every log call casts it back to Main_JALDERA,
        /// so it must stay that type.
        /// </summary>
        private Form main;
        #region 控件
        private GroupBox gbMeterPara;
        private Button btnWriteMeter;
        private Panel panel2;
        private Button btnReadMeter;
        private Panel panel1;
        private Label label7;
        private Label label6;
        private Label label3;
        private NumericUpDown numPT2;
        private Label label4;
        private NumericUpDown numPT1;
        private Label lbPT;
        private Label label2;
        private NumericUpDown numCT2;
        private Label label1;
        private NumericUpDown numCT1;
        private Label lbCT;
        private CheckBox ckCTPT;
        private Button btnExportCfg;
        #endregion
        /// <summary>
        /// Shared helpers: lang turns keys into display text, dlg shows error dialogs, and database
        /// runs the Command_DLMS lookups for all three handlers.
        /// </summary>
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Each handler resets this to false on entry and checks it once per loop pass after
        /// DoEvents; when it is true the handler returns, and in read and write the finally block
        /// still resets the meter and closes the port.
        /// </summary>
        bool stop = false;
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        #region 构造函数
        /// <summary>
        /// canread and canwrite set the initial Enabled state of the read and write buttons; the
        /// export button is not affected.
        /// </summary>
        public CTPT(Main_JALDERA m, bool canread, bool canwrite) {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        #endregion
        #region 获取本地语言文件
        /// <summary>
        /// Replaces the designer texts of the caption, read and write buttons, check box and CT/PT
        /// labels with translations; since ckCTPT.Text is later written into log lines, the log
        /// shows the translated name.
        /// </summary>
        private void GetLocalLanguage() {
            this.Text = lang.GetLanguage("CTPT"); //界面名称
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckCTPT.Text = lang.GetLanguage("CTPT");
            lbCT.Text = lang.GetLanguage("CT");
            lbPT.Text = lang.GetLanguage("PT");
        }
        #endregion
        #region 抄表
        /// <summary>
        /// Fills the four fields from the meter only when ckCTPT is checked; otherwise it still
        /// handshakes, then resets the meter and closes the port.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e) {
            //获取表计参数
            IniFiles.IniFiles sys = new IniFiles.IniFiles();
            // Missing keys fall back to defaults: COM1, 1200 baud, 200 for SleeppingTime, 1500 for
            // WaittingTime, RS485 off and PriAddr "17".
            sys.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = sys.ReadStrValue("COM", "COM", "COM1");                    //串口
            int baud = Convert.ToInt32(sys.ReadStrValue("COM", "BaudRate", "1200")); //波特率
            int delay = Convert.ToInt32(sys.ReadStrValue("COM", "SleeppingTime", "200")); //延时
            int wait = Convert.ToInt32(sys.ReadStrValue("COM", "WaittingTime", "1500")); //延时
            uint ReadLoopNums = Convert.ToUInt32(sys.ReadStrValue("Config", "LoopNums", "1")); //读取次数
            stop = false;
            //创建通讯管理类
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(sys.ReadStrValue("COM", "RS485", "False")); //RS485使能
            string meterno = sys.ReadStrValue("Config", "MeterNo", "");               //表号
            string priaddr = sys.ReadStrValue("Config", "PriAddr", "17");              //上位机地址
            string meteraddr = sys.ReadStrValue("Config", "MeterAddr", "");              //表地址
            string pwd = sys.ReadStrValue("Config", "Password", "");                 //密码
            //加载参数、打开串口
            protocol.SetCom(com, baud);
            // Both addresses are left-padded to two characters: "17" stays "17", "5" becomes "05",
            // and an empty MeterAddr becomes "00".
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            protocol.Password = pwd;
            protocol.EK = null;
            protocol.SleeppingTime = delay;
            protocol.WaittingTime = wait;

            string errMsg = ""; //错误信息
            string RetMsg = "";
            FormatData format = new FormatData();

            try {
                Cursor = Cursors.WaitCursor;
                // The button stays disabled for the whole exchange; the finally block enables it
                // again on every exit path.
                btnReadMeter.Enabled = false;
                //--------------握手-----------------------------------
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......"); //设置字符颜色
                // On a failed handshake the error is logged in red, errMsg is translated and
                // shown, and the method returns; the finally block still runs ResetMeter and
                // CloseCom.
                if (!(protocol.ShakingHand(ref errMsg))) {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "("
                        + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errMsg));
                    return;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //----------如果有[发送命令]，则逐条执行-----------------------
                string cmdSql = string.Empty;   //命令组合sql
                string cmdName = string.Empty;  //命令名称
                string cmdCmd = string.Empty;   //命令
                // The loop makes a single pass with loop = 0; the continue in case 0 ends that
                // pass when the check box is cleared, so no command is sent.
                for (int loop = 0; loop < 1; loop++) {
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;
                    switch (loop) {
                        case 0:
                            if (ckCTPT.Checked) {
                                CmdID = 500071;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckCTPT.Text + "......"); //设置字符颜色
                            } else continue;
                            break;
                    }
                    cmdSql = "Select * From Command_DLMS Where CmdID={0}";
                    cmdSql = string.Format(cmdSql, CmdID);
                    DataTable table = database.GetTable(cmdSql);
                    // When the table has no row for the ID, the pass ends without a success or
                    // failure line, so the log line opened with "......" stays unfinished.
                    if (table.Rows.Count == 0) continue;

                    string DataUnit = ""; //单位
                    int DataProperty = 0; //精度
                    cmdCmd = table.Rows[0]["Obis"].ToString();
                    CmdID = Convert.ToInt32(table.Rows[0]["CmdID"].ToString());
                    cmdCmd = format.OBISToString(cmdCmd);
                    // The command string is ClassID, then the OBIS code as converted by
                    // OBISToString, then Attribute, the same shape as "0001" + OBIS + "0200" in
                    // the operator write of the write handler.
                    cmdName = table.Rows[0]["ClassID"].ToString() + cmdCmd + table.Rows[0]["Attribute"].ToString();
                    DataProperty = Convert.ToInt16(table.Rows[0]["scaler"].ToString());
                    DataUnit = table.Rows[0]["DataUnits"].ToString();
                    string calssID = table.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 rows that read attribute 0200, attribute 0300 is read
                    // first and its detail reply is split on commas: field 0 replaces the table's
                    // scaler and field 1 becomes unit text through GetDlmsUnit. If that read
                    // fails, the pass ends before the value itself is read.
                    if ((calssID == "0003" || calssID == "0004") && table.Rows[0]["Attribute"].ToString() == "0200") {
                        string cmd1 = table.Rows[0]["ClassID"].ToString() + cmdCmd + "0300";
                        protocol.MeterCmd = cmd1;
                        RetMsg = protocol.Read();
                        if (RetMsg == "" || RetMsg == null) {
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "("
                                + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        RetMsg = format.GetDetailData_DLMS(RetMsg);
                        string[] msg = RetMsg.Split(',');
                        DataProperty = Convert.ToInt16(msg[0]);
                        DataUnit = format.GetDlmsUnit(Convert.ToByte(msg[1]));
                    }
                    //------------发送命令---------------
                    protocol.MeterCmd = cmdName;
                    // A null or empty reply counts as a failure: it is logged in red with
                    // ReturnErrorInfo, the pass ends, and the four fields keep their previous
                    // values.
                    RetMsg = protocol.Read();
                    if (RetMsg == "" || RetMsg == null) {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "("
                            + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    //数据格式化并显示
                    switch (loop) {
                        case 0:
                            // The reply carries four hex fields after its first 4 characters. CT
                            // primary is 8 digits, CT secondary is 4 digits in tenths, PT primary
                            // is 8 digits, and PT secondary is 4 digits in tenths. For example,
                            // "00000064" "0032" reads as CT 100 : 5.0. A field of zero is shown as
                            // 1, because numCT1 and numCT2 have a Minimum of 1 and a NumericUpDown
                            // throws when Value is set outside Minimum..Maximum; such a value or a
                            // short reply is reported as a failure.
                            try
                            {
                                string smRet = RetMsg.Substring(4);
                                numCT1.Value = (Convert.ToInt32(smRet.Substring(0, 8), 16) == 0 ? 1 : Convert.ToInt32(smRet.Substring(0, 8), 16));
                                numCT2.Value = (Convert.ToInt32(smRet.Substring(8, 4), 16) / 10d == 0 ? 1 : Convert.ToInt32(smRet.Substring(8, 4), 16) / 10m);
                                numPT1.Value = (Convert.ToInt32(smRet.Substring(12, 8), 16) == 0 ? 1 : Convert.ToInt32(smRet.Substring(12, 8), 16));
                                numPT2.Value = (Convert.ToInt32(smRet.Substring(20, 4), 16) / 10d == 0 ? 1 : Convert.ToInt32(smRet.Substring(20, 4), 16) / 10m);
                            }
                            catch (ArgumentOutOfRangeException ex)
                            {
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")\r");
                                dlg.ErrorDlg(lang.GetLanguage("Failure") + "(" + ex.Message + ")");
                            }
                            break;
                    }
                }
            }
            finally {
                // Runs after a handshake failure, a stop, a finished loop or an exception, so the
                // meter session is reset and the port closed each time before the cursor and
                // button are restored.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        #endregion
        /// <summary>
        /// Before any port work, the ratios are checked: PT2 = 0 is rejected before the division.
        /// PT1 100000 over PT2 5.8 gives about 17241, which is above 10000 and rejected. CT 2000
        /// over 1 gives exactly 2000 and passes, because only a result above 2000 is refused.
        /// numCT2 has a Minimum of 1, so the CT division cannot divide by zero.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e) {
            if (numPT2.Value == 0 || numPT1.Value / numPT2.Value > 10000) {
                dlg.ErrorDlg(lang.GetLanguage("PTValueToMuch"));
                return;
            } 
            if(numCT1.Value / numCT2.Value > 2000){
                dlg.ErrorDlg(lang.GetLanguage("CTValueToMuch"));
                return;
            }
            //获取表计参数
            IniFiles.IniFiles sys = new IniFiles.IniFiles();
            sys.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = sys.ReadStrValue("COM", "COM", "COM1");                    //串口
            int baud = Convert.ToInt32(sys.ReadStrValue("COM", "BaudRate", "1200")); //波特率
            int delay = Convert.ToInt32(sys.ReadStrValue("COM", "SleeppingTime", "200")); //延时
            int wait = Convert.ToInt32(sys.ReadStrValue("COM", "WaittingTime", "1500")); //延时
            uint ReadLoopNums = Convert.ToUInt32(sys.ReadStrValue("Config", "LoopNums", "1")); //读取次数
            stop = false;
            //创建通讯管理类
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(sys.ReadStrValue("COM", "RS485", "False")); //RS485使能
            string meterno = sys.ReadStrValue("Config", "MeterNo", "");               //表号
            string priaddr = sys.ReadStrValue("Config", "PriAddr", "17");              //上位机地址
            string meteraddr = sys.ReadStrValue("Config", "MeterAddr", "");              //表地址
            string pwd = sys.ReadStrValue("Config", "Password", "");                 //密码
            //加载参数、打开串口
            protocol.SetCom(com, baud);
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            protocol.Password = pwd;
            protocol.EK = null;
            protocol.SleeppingTime = delay;
            protocol.WaittingTime = wait;

            string errMsg = ""; //错误信息
            string oper = "";
            FormatData format = new FormatData();

            try {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                //--------------握手-----------------------------------
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......"); //设置字符颜色
                if (!(protocol.ShakingHand(ref errMsg))) {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "("
                        + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errMsg));
                    return;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //----------如果有[发送命令]，则逐条执行-----------------------
                string cmdSql = string.Empty;   //命令组合sql
                string cmdName = string.Empty;  //命令名称
                string cmdCmd = string.Empty;   //命令
                string cmdData = string.Empty;  //发送数据
                for (int loop = 0; loop < 1; loop++) {
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;
                    switch (loop) {
                        case 0:
                            if (ckCTPT.Checked) {
                                CmdID = 500071;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckCTPT.Text + "......"); //设置字符颜色
                                // Encodes the 24 hex digits that the read handler parses: CT1 100
                                // gives "00000064", CT2 5.0 times 10 gives 50, "0032". The field
                                // maxima fit their widths: numPT2 at 5000 gives 50000, "C350",
                                // within four digits, and numPT1 at 1000000 fits in eight.
                                cmdData = ((int)numCT1.Value).ToString("X8") + ((int)(numCT2.Value * 10)).ToString("X4") +
                                    ((int)numPT1.Value).ToString("X8") + ((int)(numPT2.Value * 10)).ToString("X4");
                            } else continue;
                            break;
                    }
                    cmdSql = "Select * From Command_DLMS Where CmdID={0}";
                    cmdSql = string.Format(cmdSql, CmdID);
                    DataTable table = database.GetTable(cmdSql);
                    if (table.Rows.Count == 0) continue;
                    // DataType from the row decides how PackDlmsFormatData wraps the hex string,
                    // and Write_YN from the same row is handed to the protocol as WriteOrAction.
                    int dataType = Convert.ToInt16(table.Rows[0]["DataType"].ToString());
                    cmdCmd = table.Rows[0]["Obis"].ToString();
                    cmdCmd = format.OBISToString(cmdCmd);
                    cmdName = table.Rows[0]["ClassID"].ToString() + cmdCmd + table.Rows[0]["Attribute"].ToString();
                    //------------发送命令---------------
                    protocol.WriteOrAction = Convert.ToInt16(table.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = cmdName;
                    protocol.WriteData = format.PackDlmsFormatData(cmdData, dataType);
                    bool flag = protocol.Write();
                    // A failed write is logged but does not end the method, so the operator write
                    // after the loop is still sent.
                    if (!flag) {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "("
                            + protocol.ReturnErrorInfo + ")\r");
                    } else ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // After the loop, and even when ckCTPT is cleared, the Operator name from sys.cfg
                // is turned into hex ASCII and written with WriteOrAction 1 and data type 9 to
                // class 0001, OBIS 0.0.96.1.3.255, attribute 0200.
                oper = sys.ReadStrValue("Config", "Operator", "");
                protocol.WriteOrAction = 1;
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(oper), 9);
                bool flag4 = protocol.Write();
            }
            finally {
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Translation runs on Load, after the constructor's InitializeComponent has created the
        /// controls and set their designer texts.
        /// </summary>
        private void CTPT_Load(object sender, EventArgs e) {
            GetLocalLanguage();
        }

        #region 导出配置文件
        /// <summary>
        /// Applies the same ratio checks as the write handler, then builds a list without opening a
        /// port. The list starts with "#" plus the control caption, and each sent pass adds "#*" +
        /// command string + "*" + packed data. With the check box cleared or no table row, only the
        /// caption line reaches CfgFile.Save.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e) {
            stop = false;
            if (numPT2.Value == 0 || numPT1.Value / numPT2.Value > 10000) {
                dlg.ErrorDlg(lang.GetLanguage("PTValueToMuch"));
                return;
            }
            if (numCT1.Value / numCT2.Value > 2000) {
                dlg.ErrorDlg(lang.GetLanguage("CTValueToMuch"));
                return;
            }
            FormatData format = new FormatData();
            try {
                Cursor = Cursors.WaitCursor;
                //获取当前值
                ArrayList loadList = new ArrayList();
                string cmdSql = string.Empty;   //命令组合sql
                string cmdName = string.Empty;  //命令名称
                string cmdCmd = string.Empty;   //命令
                string cmdData = string.Empty;  //发送数据
                loadList.Add("#" + this.Text);
                CfgFile cfg;
                for (int loop = 0; loop < 1; loop++) {
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;
                    switch (loop) {
                        case 0:
                            if (ckCTPT.Checked) {
                                CmdID = 500071;
                                cmdData = ((int)numCT1.Value).ToString("X8") + ((int)(numCT2.Value * 10)).ToString("X4") + ((int)numPT1.Value).ToString("X8") + ((int)(numPT2.Value * 10)).ToString("X4");
                            }
                            else continue;
                            break;
                    }
                    cmdSql = "Select * From Command_DLMS Where CmdID={0}";
                    cmdSql = string.Format(cmdSql, CmdID);
                    DataTable table = database.GetTable(cmdSql);
                    if (table.Rows.Count == 0) continue;
                    int dataType = Convert.ToInt16(table.Rows[0]["DataType"].ToString());
                    cmdCmd = table.Rows[0]["Obis"].ToString();
                    cmdCmd = format.OBISToString(cmdCmd);
                    cmdName = table.Rows[0]["ClassID"].ToString() + cmdCmd + table.Rows[0]["Attribute"].ToString();
                    // cmdData is replaced by its packed form, so the exported line carries the
                    // same data the write handler would put in WriteData for the same field
                    // values.
                    cmdData = format.PackDlmsFormatData(cmdData, dataType);
                    //添加
                    loadList.Add("#*" + cmdName + "*" + cmdData);
                }
                cfg = new CfgFile();
                cfg.Save(loadList);
            }
            finally {
                // Only the cursor needs restoring here, since this handler never opens the serial
                // port or disables its button.
                Cursor = Cursors.Default;
            }
        }
        #endregion
    }
}
