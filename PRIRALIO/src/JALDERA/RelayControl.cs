/*
 * Reads, writes and exports a meter's relay settings over DLMS. The read and write handlers each
 * load serial, address and password settings from sys.cfg, set up a new Protocol object, and
 * perform a handshake. They then walk a fixed list of command IDs, looking each one up in the
 * Command_DLMS table to build a command from ClassID, OBIS text and Attribute. Progress and
 * failures are logged through the host Main_JALDERA form. Values that are read fill the read-only
 * text boxes and the mode combo box. Export builds the same commands and packed data as the write
 * path but saves them through CfgFile instead of sending them, and all three loops share the stop
 * flag.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Protocol;
using IniFiles;
using Database;

namespace PRIRALIO.JALDERA
{
    /// <summary>
    /// A user control for a meter relay: the current and control states can be read, and the relay
    /// mode and a connect or disconnect action can be read, written or exported, depending on which
    /// boxes are ticked.
    /// </summary>
    public class RelayControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Typed as Form, so every logging call below has to cast it before calling
        /// WriteLogInRichedit.
        /// </summary>
        private Form main;
        private Button btnReadMeter;
        private Button btnWriteMeter;
        private Panel panel1;
        private GroupBox gbMeterPara;
        private CheckBox ckAll;
        private Panel panel2;
        private CheckBox ckRelayCurrentState;
        private TextBox txtRelayCurrentState;
        private ComboBox cbRelayMode;
        private CheckBox ckRelayMode;
        private TextBox txtRelayControlState;
        private CheckBox ckRelayControlState;
        private GroupBox groupBox1;
        private CheckBox ckRelayAction;
        private RadioButton rbDisConnect;
        private RadioButton rbConnect;
        private Button btnExportCfg;

        /// <summary>
        /// Resolves the language keys used for captions, log lines and the handshake error dialog.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Used by the write and export paths to pack write data and to build the operator command;
        /// OBIS conversion and reply formatting use a FormatData made per click.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the localised error when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Each click handler resets it to false, then checks it before every command; when it is
        /// true, the handler returns and its finally block still runs.
        /// </summary>
        private bool stop = false;

        /// <summary>
        /// Queried once per ticked command by CmdID; only the first returned row is used, for its
        /// ClassID, Obis, Attribute, scaler, DataUnits, DataType and Write_YN columns.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        //*************************************
        //构造函数
        public RelayControl(Main_JALDERA m, bool canread, bool canwrite)
        {
            // Must run first, so the buttons exist before their Enabled state is set below.
            InitializeComponent();

            // Later code casts this back to Main_JALDERA to log. The constructor only accepts that
            // type, so the cast holds.
            main = m;//主界面的对象引用，为了显示正在读取的数据
            // Read and write depend on the caller's rights. Export is not gated.
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// 语言化
        /// </summary>
        private void GetLocalLanguage()
        {
            // The designer captions, such as "checkBox1" on ckAll, are replaced here on Load, so
            // only these language texts are shown.
            this.Text = lang.GetLanguage("RelayControl");

            this.ckAll.Text = lang.GetLanguage("RelayControl");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            // The read-only suffix marks the two state boxes that the write and export loops never
            // consult.
            this.ckRelayCurrentState.Text = lang.GetLanguage("DlmsCmd500075") + "(" + lang.GetLanguage("ReadOnly") + ")";
            this.ckRelayControlState.Text = lang.GetLanguage("DlmsCmd500076") + "(" + lang.GetLanguage("ReadOnly") + ")";
            // No suffix here, because the mode is read, written and exported.
            this.ckRelayMode.Text = lang.GetLanguage("DlmsCmd500077");
            this.rbConnect.Text = lang.GetLanguage("DlmsCmd500079");
            this.rbDisConnect.Text = lang.GetLanguage("DlmsCmd500078");
            // Only the write and export loops look at this box; reading skips it.
            this.ckRelayAction.Text = lang.GetLanguage("OperaterRelay") + "(" + lang.GetLanguage("WriteOnly") + ")";
            // Adds seven items, RelayMode0 to RelayMode6. Index 0 is the default.
            for (int i = 0; i < 7; i++)
                this.cbRelayMode.Items.Add(lang.GetLanguage("RelayMode" + i.ToString()));
            // Each call appends seven more items; it is only called from the Load handler, so the
            // list holds exactly seven.
            this.cbRelayMode.SelectedIndex = 0;//默认模式 远程合闸允许，负荷侧控制 模式0
        }

        /// <summary>
        /// Wired to the control's Load event in InitializeComponent; it localises the captions,
        /// then picks the default action.
        /// </summary>
        private void BillingParameter_Load(object sender, System.EventArgs e)
        {
            GetLocalLanguage();
            // One radio button is always checked. Unless connect is checked, the write and export
            // paths use the disconnect command.
            this.rbConnect.Checked = true;
        }

        /// <summary>
        /// Keeps the three boxes in step with the select-all box on every change, clearing them as
        /// well as ticking them.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // The relay mode box is left out, so it must be ticked separately.
            this.ckRelayCurrentState.Checked = this.ckAll.Checked;
            this.ckRelayControlState.Checked = this.ckAll.Checked;
            this.ckRelayAction.Checked = this.ckAll.Checked;
        }

        //抄表
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //读取界面参数
            IniFiles.IniFiles cfg = new IniFiles.IniFiles();
            // A new reader is made on each click, pointed at sys.cfg in the application's startup
            // folder, so edits to the file apply to the next read.
            cfg.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = cfg.ReadStrValue("COM", "COM", "COM1");
            // Settings are parsed before the try block. A non-numeric value throws before the
            // cursor changes or anything needs closing.
            int baudrate = Convert.ToInt32(cfg.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(cfg.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(cfg.ReadStrValue("COM", "WaittingTime", "1500"));
            uint numbers = Convert.ToUInt32(cfg.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            // A new DLMS session object per click; it is fully configured here before the
            // handshake and closed in finally.
            Protocol.Protocol IEC = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            IEC.RS485 = Convert.ToBoolean(cfg.ReadStrValue("COM", "RS485", "False"));
            string meterNo = cfg.ReadStrValue("Config", "MeterNo", "");
            string priAddr = cfg.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = cfg.ReadStrValue("Config", "MeterAddr", "");
            string pwd = cfg.ReadStrValue("Config", "Password", "");
            IEC.SetCom(com, baudrate);
            // Short addresses are padded to two digits, so "7" becomes "07". Longer values pass
            // unchanged.
            IEC.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            IEC.Password = pwd;
            IEC.EK = null;
            IEC.SleeppingTime = sleep;
            IEC.WaittingTime = wait;

            string errMsg = "";
            FormatData fd = new FormatData();
            try
            {
                // Disabling the read button keeps the DoEvents calls in the loop from starting a
                // second read on the same port.
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;

                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, errMsg is used as the language key for the error dialog.
                if (!IEC.ShakingHand(ref errMsg))
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + IEC.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errMsg));
                    return;
                }
                else
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strsql = string.Empty;
                string cmd_str = string.Empty;
                // Fixed order: 0 is current state, 1 is control state, 2 is mode. Each is skipped
                // when its box is clear.
                for (int ii = 0; ii < 3; ii++)
                {
                    // Lets the UI handle events between commands. A set stop flag returns through
                    // finally.
                    Application.DoEvents();
                    if (stop)
                        return;

                    int CmdID = 0;
                    switch (ii)
                    {
                        case 0:
                            if (!this.ckRelayCurrentState.Checked)
                                continue;
                            CmdID = 500075;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, this.ckRelayCurrentState.Text + "......");
                            break;
                        case 1:
                            if (!this.ckRelayControlState.Checked)
                                continue;
                            CmdID = 500076;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, this.ckRelayControlState.Text + "......");
                            break;
                        case 2:
                            if (!this.ckRelayMode.Checked)
                                continue;
                            CmdID = 500077;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, this.ckRelayMode.Text + "......");
                            break;
                    }
                    // The CmdID is formatted straight into the query; it is always one of the
                    // three constants chosen above.
                    strsql = "Select * From Command_DLMS Where CmdID={0}";
                    strsql = string.Format(strsql, CmdID);
                    DataTable dt = database.GetTable(strsql);
                    // A command with no database row is skipped without a result line, so the log
                    // keeps only its "......" prefix.
                    if (dt.Rows.Count == 0)
                        continue;
                    string unit = "";
                    int scaler = 0;
                    // strsql is reused: it holds the query, then the OBIS text, then each meter
                    // reply.
                    strsql = dt.Rows[0]["Obis"].ToString();
                    // The row's own CmdID is what formats the reply below, so the display follows
                    // the database row.
                    int cmdid = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    strsql = fd.OBISToString(strsql);
                    // The command is ClassID, then the OBIS code as text, then Attribute, as in
                    // "0001" + OBIS + "0200" below.
                    cmd_str = dt.Rows[0]["ClassID"].ToString() + strsql + dt.Rows[0]["Attribute"].ToString();
                    // Default scaler and unit from the row, kept unless the attribute 0300 read
                    // below replaces them.
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    unit = dt.Rows[0]["DataUnits"].ToString();

                    string classid = dt.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 attribute 0200, attribute 0300 is read first. Its
                    // scaler and unit replace the ones from the database row. If that read fails,
                    // the value read is skipped too.
                    if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        //将“当前平均值”、“刚过去一周期平均值”、“上一个周期的平均值”的标度器一起读取
                        string scaler_cmd = dt.Rows[0]["ClassID"].ToString() + strsql + "0300";
                        // The scaler read and the value read go over the same session, one after
                        // the other.
                        IEC.MeterCmd = scaler_cmd;
                        strsql = IEC.Read();
                        if (strsql == "" || strsql == null)
                        {
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + IEC.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        strsql = fd.GetDetailData_DLMS(strsql);
                        // The reply is expected as "scaler,unitcode", with the scaler first and
                        // the unit code second.
                        string[] str = strsql.Split(new char[] { ',' });
                        // Example: a detail string "-1,30" gives scaler -1, and the unit becomes
                        // whatever GetDlmsUnit returns for byte 30.
                        scaler = Convert.ToInt16(str[0]);
                        unit = fd.GetDlmsUnit(Convert.ToByte(str[1]));//这里和之前处理的unit一样，只是顺序刚好调换次序。
                    }
                    // The value read uses cmd_str, built with the row's own attribute, not the
                    // 0300 command.
                    IEC.MeterCmd = cmd_str;
                    strsql = IEC.Read();
                    if (strsql == "" || strsql == null)
                    {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + IEC.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    //显示读表数据
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    switch (ii)
                    {
                        case 0:
                            // The two state replies are formatted with the scaler and unit found
                            // above; the mode reply is parsed separately.
                            this.txtRelayCurrentState.Text = fd.GetDetailDataWithScalerAndUnit(cmdid, strsql, scaler, unit);
                            break;
                        case 1:
                            this.txtRelayControlState.Text = fd.GetDetailDataWithScalerAndUnit(cmdid, strsql, scaler, unit);
                            break;
                        case 2:
                            // The mode reply is read from its fourth character on. The value read
                            // selects the item with the same index. A reply shorter than three
                            // characters throws, and the finally block still closes the port.
                            byte b = Convert.ToByte(strsql.Substring(3));
                            if (b == 0)
                                this.cbRelayMode.SelectedIndex = 0;
                            else
                                this.cbRelayMode.SelectedIndex = b;
                            break;
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including handshake failure, a stop return and
                // exceptions, so the meter is reset and the port closed.
                IEC.ResetMeter();
                IEC.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        //标准表编程
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //读取界面参数
            IniFiles.IniFiles cfg = new IniFiles.IniFiles();
            // Same settings and protocol setup as the read handler; a setting added to one should
            // be added to the other.
            cfg.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = cfg.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(cfg.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(cfg.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(cfg.ReadStrValue("COM", "WaittingTime", "1500"));
            uint numbers = Convert.ToUInt32(cfg.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol IEC = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            IEC.RS485 = Convert.ToBoolean(cfg.ReadStrValue("COM", "RS485", "False"));
            string meterNo = cfg.ReadStrValue("Config", "MeterNo", "");
            string priAddr = cfg.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = cfg.ReadStrValue("Config", "MeterAddr", "");
            string pwd = cfg.ReadStrValue("Config", "Password", "");
            IEC.SetCom(com, baudrate);
            IEC.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            IEC.Password = pwd;
            IEC.EK = null;
            IEC.SleeppingTime = sleep;
            IEC.WaittingTime = wait;

            string errMsg = "";
            FormatData fd = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabled for the whole session, for the same DoEvents reason as the read button.
                this.btnWriteMeter.Enabled = false;

                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!IEC.ShakingHand(ref errMsg))
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + IEC.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errMsg));
                    return;
                }
                else
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strsql = string.Empty;
                string cmd_str = string.Empty;
                // Holds the plain value until PackDlmsFormatData encodes it with the row's
                // DataType.
                string write_data = string.Empty;
                // Fixed order: 0 is relay mode, 1 is connect or disconnect. The mode is written
                // before the relay is switched.
                for (int ii = 0; ii < 2; ii++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    int CmdID = 0;
                    switch (ii)
                    {
                        case 0:
                            if (!this.ckRelayMode.Checked)
                                continue;
                            CmdID = 500077;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, this.ckRelayMode.Text + "......");
                            // Each item writes its own index as the mode value. Keep this in step
                            // with the export branch and the read-back mapping.
                            if (this.cbRelayMode.SelectedIndex == 0)//远程合闸允许，负荷侧控制
                                write_data = "0";
                            else
                                write_data = this.cbRelayMode.SelectedIndex.ToString();
                            break;
                        case 1:
                            if (!this.ckRelayAction.Checked)
                                continue;
                            if (this.rbConnect.Checked)
                                CmdID = 500079;
                            else
                                CmdID = 500078;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd" + CmdID.ToString()) + "......");
                            // Connect and disconnect both send "00". The chosen command ID alone
                            // decides the action.
                            write_data = "00";
                            break;
                    }
                    strsql = "Select * From Command_DLMS Where CmdID={0}";
                    strsql = string.Format(strsql, CmdID);
                    DataTable dt = database.GetTable(strsql);
                    if (dt.Rows.Count == 0)
                        continue;

                    // DataType from the command row decides how write_data is packed. For example,
                    // mode index "3" is packed with the mode row's type, and "00" with the action
                    // row's type.
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    strsql = dt.Rows[0]["Obis"].ToString();
                    strsql = fd.OBISToString(strsql);
                    cmd_str = dt.Rows[0]["ClassID"].ToString() + strsql + dt.Rows[0]["Attribute"].ToString();
                    // The Write_YN column of the command row selects write or action mode for this
                    // command.
                    IEC.WriteOrAction = (int)Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    IEC.MeterCmd = cmd_str;
                    IEC.WriteData = format.PackDlmsFormatData(write_data, dataType);
                    bool Result = IEC.Write();
                    if (!Result)
                    {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + IEC.ReturnErrorInfo + ")\r");
                        // A failed write is logged and the loop moves on, so a failed mode write
                        // does not stop the relay action from being sent.
                        continue;
                    }
                    else
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string strOpr = cfg.ReadStrValue("Config", "Operator", "");
                //抄读任何一个命令都会更改操作者
                IEC.WriteOrAction = 1;
                IEC.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                IEC.WriteData = format.PackDlmsFormatData(format.AscToStrHex(strOpr), 9);
                bool isSuccess = IEC.Write();
            }
            finally
            {
                // Runs on every exit path, so the port is closed even after a failed write or an
                // exception.
                IEC.ResetMeter();
                IEC.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Wired to the group box's Enter event; with an empty body, entering the group does
        /// nothing.
        /// </summary>
        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Export talks to no meter: no settings are read, no port is opened and no button is
        /// disabled, so finally only restores the cursor.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            stop = false;
            FormatData fd = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Collects lines in order: a header, then one line per ticked option, with the
                // mode before the action.
                ArrayList txt = new ArrayList();
                string strsql = string.Empty;
                string cmd_str = string.Empty;
                string write_data = string.Empty;
                // this.Text is the localised caption set in GetLocalLanguage, so the header
                // follows the language.
                txt.Add("#" + this.Text);
                // Same order and values as the write path, but nothing is sent to the meter.
                for (int ii = 0; ii < 2; ii++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    int CmdID = 0;
                    switch (ii)
                    {
                        case 0:
                            if (!this.ckRelayMode.Checked)
                                continue;
                            CmdID = 500077;
                            // Same mapping as the write path: each item becomes its own index.
                            if (this.cbRelayMode.SelectedIndex == 0)//远程合闸允许，负荷侧控制
                                write_data = "0";
                            else
                                write_data = this.cbRelayMode.SelectedIndex.ToString();
                            break;
                        case 1:
                            if (!this.ckRelayAction.Checked)
                                continue;
                            if (this.rbConnect.Checked)
                                CmdID = 500079;
                            else
                                CmdID = 500078;
                            // Same "00" as the write path; the command ID alone tells connect from
                            // disconnect.
                            write_data = "00";
                            break;
                    }
                    strsql = "Select * From Command_DLMS Where CmdID={0}";
                    strsql = string.Format(strsql, CmdID);
                    DataTable dt = database.GetTable(strsql);
                    if (dt.Rows.Count == 0)
                        continue;

                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    strsql = dt.Rows[0]["Obis"].ToString();
                    strsql = fd.OBISToString(strsql);
                    cmd_str = dt.Rows[0]["ClassID"].ToString() + strsql + dt.Rows[0]["Attribute"].ToString();
                    // write_data is replaced by its packed form, and that packed text is what goes
                    // into the exported line.
                    write_data = format.PackDlmsFormatData(write_data, dataType);
                    // Each exported line is "#*" + command + "*" + packed data, under a "#" +
                    // title header line.
                    txt.Add("#*" + cmd_str + "*" + write_data);
                }

                // Save gets the whole list; with no option ticked, it receives only the header
                // line.
                CfgFile cf = new CfgFile();
                cf.Save(txt);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, and only if it was
            // created; base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckRelayAction = new System.Windows.Forms.CheckBox();
            this.rbDisConnect = new System.Windows.Forms.RadioButton();
            this.rbConnect = new System.Windows.Forms.RadioButton();
            this.cbRelayMode = new System.Windows.Forms.ComboBox();
            this.ckRelayMode = new System.Windows.Forms.CheckBox();
            this.txtRelayControlState = new System.Windows.Forms.TextBox();
            this.ckRelayControlState = new System.Windows.Forms.CheckBox();
            this.txtRelayCurrentState = new System.Windows.Forms.TextBox();
            this.ckRelayCurrentState = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(988, 802);
            this.panel1.TabIndex = 3;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.cbRelayMode);
            this.gbMeterPara.Controls.Add(this.ckRelayMode);
            this.gbMeterPara.Controls.Add(this.txtRelayControlState);
            this.gbMeterPara.Controls.Add(this.ckRelayControlState);
            this.gbMeterPara.Controls.Add(this.txtRelayCurrentState);
            this.gbMeterPara.Controls.Add(this.ckRelayCurrentState);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(988, 747);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            this.gbMeterPara.Enter += new System.EventHandler(this.gbMeterPara_Enter);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckRelayAction);
            this.groupBox1.Controls.Add(this.rbDisConnect);
            this.groupBox1.Controls.Add(this.rbConnect);
            this.groupBox1.Location = new System.Drawing.Point(52, 161);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Size = new System.Drawing.Size(427, 82);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            // 
            // ckRelayAction
            // 
            this.ckRelayAction.AutoSize = true;
            this.ckRelayAction.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayAction.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayAction.Location = new System.Drawing.Point(9, 0);
            this.ckRelayAction.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayAction.Name = "ckRelayAction";
            this.ckRelayAction.Size = new System.Drawing.Size(84, 16);
            this.ckRelayAction.TabIndex = 11;
            this.ckRelayAction.Text = "继电器控制";
            this.ckRelayAction.UseVisualStyleBackColor = true;
            // 
            // rbDisConnect
            // 
            this.rbDisConnect.AutoSize = true;
            this.rbDisConnect.Location = new System.Drawing.Point(253, 37);
            this.rbDisConnect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbDisConnect.Name = "rbDisConnect";
            this.rbDisConnect.Size = new System.Drawing.Size(50, 21);
            this.rbDisConnect.TabIndex = 13;
            this.rbDisConnect.TabStop = true;
            this.rbDisConnect.Text = "断开";
            this.rbDisConnect.UseVisualStyleBackColor = true;
            // 
            // rbConnect
            // 
            this.rbConnect.AutoSize = true;
            this.rbConnect.Location = new System.Drawing.Point(63, 37);
            this.rbConnect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbConnect.Name = "rbConnect";
            this.rbConnect.Size = new System.Drawing.Size(50, 21);
            this.rbConnect.TabIndex = 12;
            this.rbConnect.TabStop = true;
            this.rbConnect.Text = "合上";
            this.rbConnect.UseVisualStyleBackColor = true;
            // 
            // cbRelayMode
            // 
            this.cbRelayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRelayMode.FormattingEnabled = true;
            this.cbRelayMode.Location = new System.Drawing.Point(307, 117);
            this.cbRelayMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbRelayMode.Name = "cbRelayMode";
            this.cbRelayMode.Size = new System.Drawing.Size(173, 25);
            this.cbRelayMode.TabIndex = 10;
            // 
            // ckRelayMode
            // 
            this.ckRelayMode.AutoSize = true;
            this.ckRelayMode.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayMode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayMode.Location = new System.Drawing.Point(61, 124);
            this.ckRelayMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayMode.Name = "ckRelayMode";
            this.ckRelayMode.Size = new System.Drawing.Size(108, 16);
            this.ckRelayMode.TabIndex = 9;
            this.ckRelayMode.Text = "继电器控制模式";
            this.ckRelayMode.UseVisualStyleBackColor = true;
            // 
            // txtRelayControlState
            // 
            this.txtRelayControlState.Location = new System.Drawing.Point(307, 78);
            this.txtRelayControlState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtRelayControlState.Name = "txtRelayControlState";
            this.txtRelayControlState.ReadOnly = true;
            this.txtRelayControlState.Size = new System.Drawing.Size(173, 23);
            this.txtRelayControlState.TabIndex = 8;
            // 
            // ckRelayControlState
            // 
            this.ckRelayControlState.AutoSize = true;
            this.ckRelayControlState.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayControlState.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayControlState.Location = new System.Drawing.Point(61, 85);
            this.ckRelayControlState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayControlState.Name = "ckRelayControlState";
            this.ckRelayControlState.Size = new System.Drawing.Size(108, 16);
            this.ckRelayControlState.TabIndex = 7;
            this.ckRelayControlState.Text = "继电器控制状态";
            this.ckRelayControlState.UseVisualStyleBackColor = true;
            // 
            // txtRelayCurrentState
            // 
            this.txtRelayCurrentState.Location = new System.Drawing.Point(307, 40);
            this.txtRelayCurrentState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtRelayCurrentState.Name = "txtRelayCurrentState";
            this.txtRelayCurrentState.ReadOnly = true;
            this.txtRelayCurrentState.Size = new System.Drawing.Size(173, 23);
            this.txtRelayCurrentState.TabIndex = 6;
            // 
            // ckRelayCurrentState
            // 
            this.ckRelayCurrentState.AutoSize = true;
            this.ckRelayCurrentState.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayCurrentState.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayCurrentState.Location = new System.Drawing.Point(61, 47);
            this.ckRelayCurrentState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayCurrentState.Name = "ckRelayCurrentState";
            this.ckRelayCurrentState.Size = new System.Drawing.Size(108, 16);
            this.ckRelayCurrentState.TabIndex = 5;
            this.ckRelayCurrentState.Text = "继电器当前状态";
            this.ckRelayCurrentState.UseVisualStyleBackColor = true;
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
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(988, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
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
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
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
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(254, 7);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 45;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // RelayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "RelayControl";
            this.Size = new System.Drawing.Size(988, 802);
            this.Load += new System.EventHandler(this.BillingParameter_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
