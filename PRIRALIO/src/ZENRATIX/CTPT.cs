/*
 * A WinForms page that moves one pair of CT and PT ratios between four numeric boxes and a meter
 * over DLMS, or into a configuration file. Read and write each load serial and address settings
 * from sys.cfg, build a Protocol object and handshake. They then run a one-item loop that looks up
 * command 500071 in the Command_DLMS table and builds a class + OBIS + attribute command string.
 * Read parses the hex reply into the boxes. Write and export pack the boxes into the same 24-digit
 * hex layout; write sends it to the meter and then stores the operator name from sys.cfg, while
 * export saves it through CfgFile. The checkbox gates the item in all three paths, and each
 * handler's finally block restores the cursor, with read and write also resetting the meter and
 * closing the port.
 */
using System;
using System.Windows.Forms;
using Protocol;
using IniFiles;
using System.Collections;
using System.Data;
using System.Drawing;
using Database;

namespace PRIRALIO.ZENRATIX
{
    /// <summary>
    /// User control that reads the CT/PT ratios from the meter, writes them back, or exports them
    /// as a command line for a configuration file.
    /// </summary>
    public class CTPT : UserControl
    {
        #region 内部成员
        /// <summary>
        /// The constructor only accepts Main_ZENRATIX, so the casts used for logging hold.
        /// </summary>
        Form main;                                  //主窗口
        /// <summary>
        /// Looks up display strings by key. It also turns the error key that a failed handshake
        /// returns through ref into dialog text.
        /// </summary>
        Language lang = new Language();             //语言
        /// <summary>
        /// Each handler declares its own local FormatData named format, which hides this field
        /// inside that handler.
        /// </summary>
        FormatData format = new FormatData();       //数据处理
        /// <summary>
        /// Checked between items; the read and write handlers reset it to false when they start.
        /// </summary>
        bool stop = false;                          //通讯停止标志
        /// <summary>
        /// Shows the error messages for failed handshakes, rejected ratios and replies that cannot
        /// be parsed.
        /// </summary>
        MyDlg dlg = new MyDlg();                    //对话框
        private GroupBox gbMeterPara;
        private Button btnWriteMeter;
        private Panel panel2;
        private Button btnReadMeter;
        private Panel panel1;
        private CheckBox ckCTPT;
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
        private Button btnExportCfg;
        /// <summary>
        /// Source of the Command_DLMS rows that give a command id its ClassID, Obis, Attribute,
        /// DataType, Write_YN, scaler and DataUnits. All three handlers query it with the same id.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 初始化
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="m">主窗口</param>
        public CTPT(Main_ZENRATIX m, bool canread, bool canwrite)
        {
            // Must run first: it creates the buttons, and the two lines below would otherwise
            // dereference null fields.
            InitializeComponent();
            main = m;
            // Read and write follow the caller's permissions; export is not gated.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// 获取本地化语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // The key "CTPT" titles both the page and the checkbox. this.Text later heads the
            // exported file, and ckCTPT.Text prefixes the log lines of read and write.
            this.Text = lang.GetLanguage("CTPT");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckCTPT.Text = lang.GetLanguage("CTPT");
            lbCT.Text = lang.GetLanguage("CT");
            lbPT.Text = lang.GetLanguage("PT");
        }
        #endregion

        #region 事件
        /// <summary>
        /// 读CT/PT参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region 参数处理
            //通讯参数处理
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Settings come from sys.cfg in the startup folder, with the defaults shown. A
            // non-numeric value throws here, before the try, so the finally block does not run.
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + @"\sys.cfg";
            // sys.cfg is read again on every click, so edits to it apply to the next read or write
            // without reopening the page.
            string strCom = ini.ReadStrValue("COM", "COM", "COM1");               //串口
            int iBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));   //波特率
            int iSleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));  //休眠时间
            int iWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));   //等待时间
            uint iLoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));       //示值、需量循环次数

            //初始化
            stop = false;

            //协议init
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts "True" or "False" in any letter case; any other text
            // throws here, before the try.
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False")); //RS485标志

            string strMeterNo = ini.ReadStrValue("Config", "MeterNo", "");        //表号
            string strPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");      //上位机地址
            // With the empty default, the padding below turns this address into "00".
            string strMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");    //西门子表地址
            string strPassword = ini.ReadStrValue("Config", "Password", "");      //密码

            p.SetCom(strCom, iBaudRate);                                                        //协议设置通讯参数 端口号及波特率
            // PadLeft only guarantees at least two characters: "5" becomes "05", and longer
            // addresses pass through unchanged.
            p.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);    //协议设置基本参数
            p.Password = strPassword;                                                           //协议设置密码
            p.EK = null;                                                                        //协议设置EK(备用参数)
            p.SleeppingTime = iSleeppingTime;                                                   //连续发送数据包的间隔时间
            p.WaittingTime = iWaittingTime;                                                     //等待请求数据响应的实践时间

            #endregion
            // Receives ShakingHand's error key through ref; the dialog looks it up as a language
            // key, while the log line shows p.ReturnErrorInfo instead.
            string strError = "";
            FormatData format = new FormatData();
            try
            {
                // Disabling the button keeps a second click from re-entering this handler while
                // DoEvents pumps messages in the loop. The finally block re-enables it.
                btnReadMeter.Enabled = false;
                //鼠标光标
                this.Cursor = Cursors.WaitCursor;

                //握手
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // On failure, strError is used as a language key for the dialog text.
                if (!p.ShakingHand(ref strError))
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strError));
                    return;
                }
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //置循环结束变量
                string strRead = string.Empty;
                // strRead is reused: first for the SQL text, then for each meter reply.
                string strCmd = string.Empty;
                // Only m = 0 is handled. Adding an item means raising the bound and adding a case
                // to every switch in read, write and export.
                for (int m = 0; m < 1; ++m)
                {
                    // Lets pending UI messages run between items, then honours the stop flag.
                    Application.DoEvents();
                    if (stop)
                        return;

                    int i = 0;
                    // For m = 0 with the box ticked, i becomes 500071. The continue inside the
                    // case applies to the for loop, so with one item an unticked box simply ends
                    // the loop.
                    switch (m)
                    {
                        case 0:
                            // An unticked box skips the meter command, but the handshake has
                            // already happened.
                            if (!ckCTPT.Checked)
                                continue;
                            // Row key in Command_DLMS for the CT/PT command. Read, write and
                            // export must all use the same id.
                            i = 500071;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, this.ckCTPT.Text + "......");
                            break;
                    }

                    // The id is formatted into the SQL as a number, giving "Select * From
                    // Command_DLMS Where CmdID=500071". Only the first matching row is used below.
                    strRead = "Select * From Command_DLMS Where CmdID={0}";
                    strRead = string.Format(strRead, i);
                    DataTable dtParas = database.GetTable(strRead);
                    // A missing row skips the item without logging anything.
                    if (dtParas.Rows.Count == 0)
                        continue;

                    string strUnit = "";
                    int iScaler = 0;
                    string strObis = dtParas.Rows[0]["Obis"].ToString();
                    int iCmdID = Convert.ToInt32(dtParas.Rows[0]["CmdID"].ToString());
                    // OBISToString converts the stored OBIS text into the form appended to the
                    // command. The write handler uses the same call on a fixed OBIS for the
                    // operator name.
                    strObis = format.OBISToString(strObis);
                    // Command text is ClassID + OBIS hex + Attribute.
                    strCmd = dtParas.Rows[0]["ClassID"].ToString() + strObis + dtParas.Rows[0]["Attribute"].ToString();
                    // Convert.ToInt16 throws on an empty or non-numeric scaler cell; the exception
                    // leaves the handler after the finally block has run.
                    iScaler = Convert.ToInt16(dtParas.Rows[0]["scaler"].ToString());
                    strUnit = dtParas.Rows[0]["DataUnits"].ToString();
                    string strTmpClass = dtParas.Rows[0]["ClassID"].ToString();
                    // For class 0003/0004 attribute 0200, attribute 0300 is read first. Its scaler
                    // and unit replace the values taken from the table row.
                    if ((strTmpClass == "0003" || strTmpClass == "0004")
                        && dtParas.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // In DLMS/COSEM, attribute 3 of classes 3 and 4 is the scaler_unit
                        // structure. That is why it is fetched before the value in attribute 2.
                        string strTmp = dtParas.Rows[0]["ClassID"].ToString() + strObis + "0300";
                        // Read uses whatever MeterCmd currently holds. The command is therefore
                        // swapped here and swapped back before the value read.
                        p.MeterCmd = strTmp;
                        strRead = p.Read();
                        // An empty or null reply logs a failure and skips the item.
                        if (strRead == "" || strRead == null)
                        {
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                            continue;
                        }
                        // If the detail text has no comma, strArray has one element and
                        // strArray[1] throws IndexOutOfRangeException. No catch here takes it, so
                        // it leaves the handler after the finally block.
                        strRead = format.GetDetailData_DLMS(strRead);
                        string[] strArray = strRead.Split(new char[] { ',' });
                        // The detail data is comma separated: the scaler comes first, then the
                        // unit code.
                        iScaler = Convert.ToInt16(strArray[0]);
                        strUnit = format.GetDlmsUnit(Convert.ToByte(strArray[1]));
                    }

                    // Restores the value command, because the scaler branch above left MeterCmd
                    // pointing at attribute 0300.
                    p.MeterCmd = strCmd;
                    strRead = p.Read();
                    if (strRead == "" || strRead == null)
                    {
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    switch (m)
                    {
                        case 0:
                            // The reply is hex text; the first 4 characters are skipped, then come
                            // 8 digits of CT primary, 4 of CT secondary ×10, 8 of PT primary and 4
                            // of PT secondary ×10. For example,
                            // "000003E8"+"0032"+"00002710"+"03E8" gives CT 1000:5.0 and PT
                            // 10000:100.0. A zero field is shown as 1. A value outside a control's
                            // Minimum/Maximum, or a short reply, is reported as a failure.
                            try
                            {
                                string str = strRead.Substring(4);
                                // The fields are assigned in order, so if a later one fails, the
                                // earlier boxes already show the new values. A non-hex digit
                                // raises FormatException, which the catch below does not take.
                                numCT1.Value = Convert.ToInt32(str.Substring(0, 8), 16) == 0 ? 1 : Convert.ToInt32(str.Substring(0, 8), 16);
                                // numCT2 has Minimum 1. A field of "0005" gives 0.5, which is not
                                // zero and so is not replaced. Assigning it throws
                                // ArgumentOutOfRangeException, which the catch below handles.
                                numCT2.Value = (decimal)Convert.ToInt32(str.Substring(8, 4), 16) / 10 == 0 ? 1 : (decimal)Convert.ToInt32(str.Substring(8, 4), 16) / 10;
                                numPT1.Value = Convert.ToInt32(str.Substring(12, 8), 16) == 0 ? 1 : Convert.ToInt32(str.Substring(12, 8), 16);
                                // numPT2 has Maximum 5000. "C350" gives 50000 / 10 = 5000 and is
                                // accepted, while "C351" gives 5000.1 and is rejected.
                                numPT2.Value = (decimal)Convert.ToInt32(str.Substring(20, 4), 16) / 10 == 0 ? 1 : (decimal)Convert.ToInt32(str.Substring(20, 4), 16) / 10;
                            }
                            catch (ArgumentOutOfRangeException ex)
                            {
                                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")\r");
                                // The same message goes to the log and to the dialog, and the loop
                                // then ends normally.
                                dlg.ErrorDlg(lang.GetLanguage("Failure") + "(" + ex.Message + ")");
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            finally
            {
                // Runs after every exit from the try, including a handshake failure, an unticked
                // checkbox or the stop flag, so the meter is always reset and the port closed.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 写CT/PT参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            #region 检查
            // Ratio limits are PT primary/secondary at most 10000 and CT at most 2000. For
            // example, 10000 V : 100.0 V is 100. Export applies the same checks.
            if (this.numPT2.Value == 0 || this.numPT1.Value / this.numPT2.Value > 10000)
            {
                // numPT2 has Minimum 0, so the == 0 test runs first and || skips the division. For
                // example, 1000000 V : 58.0 V gives about 17241, which exceeds 10000 and lands
                // here.
                dlg.ErrorDlg(lang.GetLanguage("PTValueToMuch"));
                return;
            }
            // No zero test is needed here because numCT2's Minimum is 1.
            if (this.numCT1.Value / this.numCT2.Value > 2000)
            {
                dlg.ErrorDlg(lang.GetLanguage("CTValueToMuch"));
                return;
            }
            #endregion

            #region 参数处理
            //通讯参数处理
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // The checks above run before sys.cfg is read or any port settings are made, so a
            // rejected ratio never reaches the meter.
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + @"\sys.cfg";
            string strCom = ini.ReadStrValue("COM", "COM", "COM1");               //串口
            int iBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));   //波特率
            int iSleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));  //休眠时间
            int iWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));   //等待时间
            uint iLoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));       //示值、需量循环次数

            //初始化
            stop = false;

            //协议init
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False")); //RS485标志

            string strMeterNo = ini.ReadStrValue("Config", "MeterNo", "");        //表号
            string strPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");      //上位机地址
            string strMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");    //西门子表地址
            string strPassword = ini.ReadStrValue("Config", "Password", "");      //密码

            p.SetCom(strCom, iBaudRate);                                                        //协议设置通讯参数 端口号及波特率
            p.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);    //协议设置基本参数
            p.Password = strPassword;                                                           //协议设置密码
            p.EK = null;                                                                        //协议设置EK(备用参数)
            p.SleeppingTime = iSleeppingTime;                                                   //连续发送数据包的间隔时间
            p.WaittingTime = iWaittingTime;                                                     //等待请求数据响应的实践时间
            #endregion

            string strError = "";
            FormatData format = new FormatData();
            try
            {
                // As in read, this blocks re-entry while DoEvents runs; the finally block restores
                // the button.
                btnWriteMeter.Enabled = false;
                //鼠标光标
                this.Cursor = Cursors.WaitCursor;

                //握手
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                if (!p.ShakingHand(ref strError))
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strError));
                    return;
                }
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //置循环结束变量
                string strRead = string.Empty;
                string strCmd = string.Empty;
                // strWrite stays empty when the box is unticked, but then the continue ends the
                // loop before it is packed.
                string strWrite = string.Empty;
                bool rslt;
                
                for (int m = 0; m < 1; ++m)
                {
                    Application.DoEvents();
                    // A return here or after a failed handshake skips the operator write after the
                    // loop; the finally block still runs.
                    if (stop)
                        return;

                    int i = 0;
                    switch (m)
                    {
                        case 0:
                            if (!ckCTPT.Checked)
                                continue;
                            i = 500071;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, this.ckCTPT.Text + "......");
                            // Same layout as the read parser: 8+4+8+4 hex digits, with each
                            // secondary scaled ×10. For example, CT 1000:5.0 gives
                            // "000003E8"+"0032". The secondaries have one decimal place, so ×10 is
                            // whole. Their maxima (500.0 and 5000.0) give 5000 and 50000, which
                            // still fit in 4 hex digits.
                            strWrite = ((int)this.numCT1.Value).ToString("X8") +
                                       ((int)(this.numCT2.Value * 10)).ToString("X4") +
                                       ((int)this.numPT1.Value).ToString("X8") +
                                       ((int)(this.numPT2.Value * 10)).ToString("X4");
                            break;
                    }

                    strRead = "Select * From Command_DLMS Where CmdID={0}";
                    strRead = string.Format(strRead, i);
                    DataTable dtParas = database.GetTable(strRead);
                    if (dtParas.Rows.Count == 0)
                        continue;

                    int iDataType = Convert.ToInt16(dtParas.Rows[0]["DataType"].ToString());
                    string strObis = dtParas.Rows[0]["Obis"].ToString();
                    strObis = format.OBISToString(strObis);
                    strCmd = dtParas.Rows[0]["ClassID"].ToString() + strObis + dtParas.Rows[0]["Attribute"].ToString();
                    // The Write_YN column of the row chooses between a write and an action.
                    p.WriteOrAction = Convert.ToInt16(dtParas.Rows[0]["Write_YN"].ToString());
                    p.MeterCmd = strCmd;
                    // DataType from the same row decides how the hex payload is packed.
                    p.WriteData = format.PackDlmsFormatData(strWrite, iDataType);
                    // Write sends the MeterCmd, WriteOrAction and WriteData set just above, so all
                    // three must be set before this call.
                    rslt = p.Write();
                    if (!rslt)
                    {
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                        // A failed CT/PT write is only logged, with no dialog, and execution still
                        // reaches the operator write below.
                        continue;
                    }
                    else
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    switch (m)
                    {
                        case 0:
                            break;
                        default:
                            break;
                    }
                }

                #region 修改抄表操作员
                //修改抄表操作员
                string strOperator = ini.ReadStrValue("Config", "Operator", "");        //操作员
                // This runs after the loop whether or not the checkbox was ticked or the CT/PT
                // write succeeded. The operator name is written as ASCII hex.
                p.WriteOrAction = 1;
                // Fixed command: class 0001, attribute 0200 on this OBIS code. It does not come
                // from the table.
                p.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                p.WriteData = format.PackDlmsFormatData(format.AscToStrHex(strOperator), 9);
                // WriteOrAction is set to 1 explicitly because the loop may have left it at the
                // row's Write_YN value.
                rslt = p.Write();
                #endregion
            }
            finally
            {
                // Runs after the operator write or any early return, so the port is closed on
                // every path out of the try.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CTPT_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        #endregion

        /// <summary>
        /// 导出参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            #region 检查
            if (this.numPT2.Value == 0 || this.numPT1.Value / this.numPT2.Value > 10000)
            {
                dlg.ErrorDlg(lang.GetLanguage("PTValueToMuch"));
                return;
            }
            if (this.numCT1.Value / this.numCT2.Value > 2000)
            {
                dlg.ErrorDlg(lang.GetLanguage("CTValueToMuch"));
                return;
            }
            #endregion

            // Export uses no serial port and no sys.cfg; it needs only the database row and the
            // current box values.
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Holds the output lines in order: the header first, then one line per enabled
                // item.
                ArrayList arrCfg = new ArrayList();
                string strSql = string.Empty;
                string strCmd = string.Empty;
                string strData = string.Empty;

                // The first line holds the page title. Each item follows as "#*command*packed
                // data".
                arrCfg.Add("#" + this.Text);

                for (int m = 0; m < 1; ++m)
                {
                    Application.DoEvents();
                    // Export does not reset stop, so it sees whatever value the last read or write
                    // left.
                    if (stop)
                        return;

                    int i = 0;
                    switch (m)
                    {
                        case 0:
                            if (!ckCTPT.Checked)
                                continue;
                            i = 500071;
                            // With the designer defaults (CT 1 : 1.0, PT 58 : 58.0) this gives
                            // "00000001" + "000A" + "0000003A" + "0244", because 58 × 10 = 580 =
                            // 0x244.
                            strData = ((int)this.numCT1.Value).ToString("X8") +
                                      ((int)(this.numCT2.Value * 10)).ToString("X4") +
                                      ((int)this.numPT1.Value).ToString("X8") +
                                      ((int)(this.numPT2.Value * 10)).ToString("X4");
                            break;
                    }

                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, i);
                    DataTable dtParas = database.GetTable(strSql);
                    if (dtParas.Rows.Count == 0)
                        continue;

                    int iDataType = Convert.ToInt16(dtParas.Rows[0]["DataType"].ToString());
                    string strObis = dtParas.Rows[0]["Obis"].ToString();
                    strObis = format.OBISToString(strObis);
                    strCmd = dtParas.Rows[0]["ClassID"].ToString() + strObis + dtParas.Rows[0]["Attribute"].ToString();
                    // Packed the same way as in the write handler, so the file carries the payload
                    // the meter would receive.
                    strData = format.PackDlmsFormatData(strData, iDataType);
                    // The line reads "#*" + ClassID + OBIS hex + Attribute + "*" + packed data,
                    // with the same command string the write handler would send.
                    arrCfg.Add("#*" + strCmd + "*" + strData);
                }

                CfgFile file = new CfgFile();
                // With the box unticked, the list passed here holds only the header line.
                file.Save(arrCfg);
            }
            finally
            {
                // Only the cursor needs restoring, because export never disables a button or opens
                // a port.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it is set. The child controls are released by
            // base.Dispose through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// Builds the page. panel2 is docked at the top with the three buttons, and gbMeterPara
        /// fills the rest with a CT row and a PT row, each a primary box, a colon label and a
        /// secondary box with one decimal place. The ranges set here bound the values the handlers
        /// see: numCT1 1–2000, numCT2 1–500, numPT1 0–1000000 and numPT2 0–5000. ckCTPT's Checked
        /// is left false, so read, write and export all skip the item until the user ticks it.
        /// BeginInit and EndInit defer the numeric boxes' range checks until all their properties
        /// are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.ckCTPT = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numPT2 = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numPT1 = new System.Windows.Forms.NumericUpDown();
            this.lbPT = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numCT2 = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numCT1 = new System.Windows.Forms.NumericUpDown();
            this.lbCT = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPT2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPT1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCT2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCT1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckCTPT);
            this.gbMeterPara.Controls.Add(this.label7);
            this.gbMeterPara.Controls.Add(this.label6);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.numPT2);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.numPT1);
            this.gbMeterPara.Controls.Add(this.lbPT);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.numCT2);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numCT1);
            this.gbMeterPara.Controls.Add(this.lbCT);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 49);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(769, 474);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // ckCTPT
            // 
            this.ckCTPT.AutoSize = true;
            this.ckCTPT.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckCTPT.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckCTPT.Location = new System.Drawing.Point(12, 3);
            this.ckCTPT.Name = "ckCTPT";
            this.ckCTPT.Size = new System.Drawing.Size(59, 16);
            this.ckCTPT.TabIndex = 85;
            this.ckCTPT.Text = "CT/PT";
            this.ckCTPT.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(157, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 22);
            this.label7.TabIndex = 84;
            this.label7.Text = ":";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(157, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 22);
            this.label6.TabIndex = 83;
            this.label6.Text = ":";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(264, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 82;
            this.label3.Text = "V";
            // 
            // numPT2
            // 
            this.numPT2.DecimalPlaces = 1;
            this.numPT2.Location = new System.Drawing.Point(184, 74);
            this.numPT2.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numPT2.Name = "numPT2";
            this.numPT2.Size = new System.Drawing.Size(75, 21);
            this.numPT2.TabIndex = 81;
            this.numPT2.Value = new decimal(new int[] {
            58,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(139, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 80;
            this.label4.Text = "V";
            // 
            // numPT1
            // 
            this.numPT1.Location = new System.Drawing.Point(60, 74);
            this.numPT1.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numPT1.Name = "numPT1";
            this.numPT1.Size = new System.Drawing.Size(75, 21);
            this.numPT1.TabIndex = 79;
            this.numPT1.Value = new decimal(new int[] {
            58,
            0,
            0,
            0});
            // 
            // lbPT
            // 
            this.lbPT.AutoSize = true;
            this.lbPT.Location = new System.Drawing.Point(25, 78);
            this.lbPT.Name = "lbPT";
            this.lbPT.Size = new System.Drawing.Size(17, 12);
            this.lbPT.TabIndex = 78;
            this.lbPT.Text = "PT";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(264, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 77;
            this.label2.Text = "A";
            // 
            // numCT2
            // 
            this.numCT2.DecimalPlaces = 1;
            this.numCT2.Location = new System.Drawing.Point(184, 42);
            this.numCT2.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numCT2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCT2.Name = "numCT2";
            this.numCT2.Size = new System.Drawing.Size(75, 21);
            this.numCT2.TabIndex = 76;
            this.numCT2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(139, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 75;
            this.label1.Text = "A";
            // 
            // numCT1
            // 
            this.numCT1.Location = new System.Drawing.Point(60, 42);
            this.numCT1.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numCT1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCT1.Name = "numCT1";
            this.numCT1.Size = new System.Drawing.Size(75, 21);
            this.numCT1.TabIndex = 74;
            this.numCT1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lbCT
            // 
            this.lbCT.AutoSize = true;
            this.lbCT.Location = new System.Drawing.Point(25, 46);
            this.lbCT.Name = "lbCT";
            this.lbCT.Size = new System.Drawing.Size(17, 12);
            this.lbCT.TabIndex = 73;
            this.lbCT.Text = "CT";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(769, 49);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(218, 11);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 26);
            this.btnExportCfg.TabIndex = 39;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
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
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(12, 12);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 26);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(769, 523);
            this.panel1.TabIndex = 2;
            // 
            // CTPT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(769, 523);
            this.Controls.Add(this.panel1);
            this.Name = "CTPT";
            this.Text = "CT/PT";
            this.Load += new System.EventHandler(this.CTPT_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPT2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPT1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCT2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCT1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
