/*
 * Provides a panel that reads and writes a few meter parameters over a serial DLMS link, each
 * enabled by its own check box. Both buttons follow the same path. They read port, timing and
 * address settings from sys.cfg, build a Protocol object and handshake. Then, for each checked
 * item, they look up the item's Command_DLMS row by a fixed command ID, turn the dotted OBIS into
 * a hex command, and read or write it. Progress goes to the owning Main_VALRARA log, and a finally
 * block resets the meter and closes the port on every exit.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Protocol;

namespace PRIRALIO.VALRARA
{
    /// <summary>
    /// Controls are built in InitializeComponent, and their captions are replaced from the language
    /// table when the control loads.
    /// </summary>
    public class Exfunction : UserControl
    {
        private Form main;
        private CheckBox ckAll;
        private GroupBox gbMeterPara;
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        private ComboBox cbMeterModeList;
        private CheckBox ckMeterMode;
        private TextBox txtAesKey;
        private CheckBox ckAesKey;
        private TextBox tbPwdAK;
        private TextBox tbPwdEK;
        private CheckBox cbPwdAK;
        private CheckBox cbPwdEK;
        private Language lang = new Language();
        /// <summary>
        /// Used by the write path to convert key text with AscToStrHex and to pack values by DLMS
        /// data type; the read path uses a local FormatData instead.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the modal error message when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Both click handlers set this to false at their start and test it after DoEvents at the
        /// top of each loop pass. A true value leaves the loop early, and the finally block still
        /// closes the port.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Supplies the Command_DLMS rows that map each command ID to its ClassID, Obis, Attribute,
        /// scaler, DataUnits, DataType and Write_YN columns.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(Database.DatabaseFunc.Kind);
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// m is kept as a Form and cast back to Main_VALRARA for every log line, so it must be that
        /// type.
        /// </summary>
        public Exfunction(Main_VALRARA m)
        {
            // The controls exist before main is stored; captions and the mode list are filled
            // later, in MDPara_Load.
            InitializeComponent();
            main = m;
        }
        /// <summary>
        /// 获取本地语言设置
        /// </summary>
        private void GetLocalLanguage()
        {
            // Each caption listed here replaces the text the designer gave that control.
            this.Text = lang.GetLanguage("OtherParameter");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("OtherParameter");
            ckAesKey.Text = lang.GetLanguage("AES128Key");
            cbPwdEK.Text = lang.GetLanguage("EK");
            cbPwdAK.Text = lang.GetLanguage("AK");
            ckMeterMode.Text = lang.GetLanguage("DlmsCmd500083");
        }

        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // Item order matters. The write path sends SelectedIndex as the value, so the first
            // item is sent as "0" and the second as "1". The read path sets SelectedIndex from the
            // value it reads.
            cbMeterModeList.Items.Add(lang.GetLanguage("Disnable"));
            cbMeterModeList.Items.Add(lang.GetLanguage("Enable"));
            cbMeterModeList.SelectedIndex = 0;
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            // The settings file sits in the application's start folder; each click reopens it, so
            // edits take effect on the next read or write.
            inif.IniFileName = inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string meterkind = inif.ReadStrValue("Config", "MeterKind", "");
            // Applies font settings from the same settings file to this control and its children.
            FontSettingHelper.FontSettings(inif, this);
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Missing keys fall back to COM1, 1200 baud, 200 and 1500 for the two timings, and 1
            // loop. A non-numeric value makes the conversion throw here, before the try block, so
            // no handshake starts.
            string sPortName = inif.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int iDelay = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int iTimeOut = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNums = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            //--------------------------------
            //建立连接
            //--------------------------------
            Protocol.Protocol m_func = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts only True or False in any letter case; any other text
            // throws FormatException.
            m_func.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = inif.ReadStrValue("Config", "MeterNo", "");
            string priaddr = inif.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = inif.ReadStrValue("Config", "MeterAddr", "");
            string password = inif.ReadStrValue("Config", "Password", "");
            m_func.SetCom(sPortName, iBaudRate);
            // PadLeft only widens values shorter than two characters: PriAddr "7" becomes "07",
            // while "17" or longer values pass unchanged.
            m_func.SetPara(priaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), MeterNo);
            m_func.Password = password;
            m_func.HLSkey = null;
            m_func.SleeppingTime = iDelay;
            m_func.WaittingTime = iTimeOut;
            string errCode = "";
            FormatData formatdata = new FormatData();
            try
            {
                // The button stays disabled until the finally block, so this button cannot start a
                // second session meanwhile; DoEvents in the loop still lets other UI messages run.
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the error is logged and shown, and the return still runs
                // the finally block, which resets the meter and closes the port.
                if (!m_func.ShakingHand(ref errCode))
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m_func.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errCode));
                    return;
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //---------------------------------------
                //-----------------------------------------
                //开始循环读取
                //-----------------------------------------

                string strSql = string.Empty;
                string strObis = string.Empty;
                // Pass 0, factory mode, is the only pass. An unchecked box or a missing database
                // row ends the read with only the handshake done.
                for (int loop = 0; loop < 1; loop++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int iCmdID = 0;
                    //[1] 工厂模式
                    if (loop == 0)
                    {
                        if (!ckMeterMode.Checked) continue;
                        iCmdID = 500083;
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckMeterMode.Text + "......");
                    }
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, iCmdID);
                    // The command ID is an int formatted into the query, so the query text holds a
                    // plain number.
                    DataTable dt1 = database.GetTable(strSql);
                    if (dt1.Rows.Count == 0)
                    {
                        continue;
                    }
                    string strDataUnits = "";
                    int iScaler = 0;
                    strSql = dt1.Rows[0]["Obis"].ToString();
                    int cmdID = Convert.ToInt32(dt1.Rows[0]["CmdID"].ToString());
                    // Each dotted OBIS part becomes two hex digits, for example 1.0.1.8.0.255
                    // gives 0100010800FF. A part above 255 or not numeric throws, and the finally
                    // block still cleans up.
                    string[] sArray = strSql.Split('.');
                    strSql = "";
                    for (int j = 0; j < sArray.Length; j++)
                        strSql += Convert.ToByte(sArray[j]).ToString("X2");
                    // The command is ClassID, then hex OBIS, then Attribute; ClassID 0003, the
                    // OBIS above and Attribute 0200 give 00030100010800FF0200.
                    strObis = dt1.Rows[0]["ClassID"].ToString() + strSql + dt1.Rows[0]["Attribute"].ToString();
                    iScaler = Convert.ToInt16(dt1.Rows[0]["scaler"].ToString());
                    strDataUnits = dt1.Rows[0]["DataUnits"].ToString();

                    string classID = dt1.Rows[0]["ClassID"].ToString();
                    // For ClassID 0003 or 0004 with Attribute 0200, the database scaler and unit
                    // are replaced by values read from attribute 0300 of the same object. strSql
                    // still holds the hex OBIS at this point, which is why it can build that
                    // command.
                    if ((classID == "0003" || classID == "0004") && dt1.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        //R_rate、R_category、R_Sample从0300读值
                        m_func.MeterCmd = dt1.Rows[0]["ClassID"].ToString() + strSql + "0300";
                        strSql = m_func.Read();
                        if (strSql == "" || strSql == null)
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red,
                            lang.GetLanguage("Failure") + "(" + m_func.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        strSql = formatdata.GetDetailData_DLMS(strSql);
                        // The parsed reply is split on commas: the first part is the scaler and
                        // the second a unit code that GetDlmsUnit maps to unit text.
                        string[] sValue = strSql.Split(',');
                        iScaler = Convert.ToInt16(sValue[0]);
                        strDataUnits = formatdata.GetDlmsUnit(Convert.ToByte(sValue[1]));
                    }
                    m_func.MeterCmd = strObis;
                    strSql = m_func.Read();
                    // An empty or null reply counts as failure: the item is logged in red and
                    // skipped, and the session goes on.
                    if (strSql == "" || strSql == null)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red,
                        lang.GetLanguage("Failure") + "(" + m_func.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    //返回正确
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black,
                            lang.GetLanguage("Success") + "\r");
                    // The raw reply is converted using the command's ID, scaler and unit before it
                    // is shown.
                    strSql = formatdata.GetDetailDataWithScalerAndUnit(
                        cmdID, strSql, iScaler, strDataUnits);
                    switch (loop) 
                    { 
                        case 0:
                            // The converted text must parse as a byte and be 0 or 1, the two
                            // indexes of cbMeterModeList; any other value throws.
                            cbMeterModeList.SelectedIndex = Convert.ToByte(strSql);
                            break;
                    }
                }
            }
            finally
            {
                // Runs on every exit path (success, handshake failure, stop or exception): it
                // resets the meter, closes the port and restores the cursor and button.
                m_func.ResetMeter();
                m_func.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string sPortName = inif.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int iDelay = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int iTimeOut = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNums = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            //--------------------------------
            //建立连接
            //--------------------------------
            Protocol.Protocol m_func = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            m_func.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = inif.ReadStrValue("Config", "MeterNo", "");
            string priaddr = inif.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = inif.ReadStrValue("Config", "MeterAddr", "");
            string password = inif.ReadStrValue("Config", "Password", "");
            m_func.SetCom(sPortName, iBaudRate);
            m_func.SetPara(priaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), MeterNo);
            m_func.Password = password;
            m_func.HLSkey = null;
            m_func.SleeppingTime = iDelay;
            m_func.WaittingTime = iTimeOut;
            string errCode = "";
            FormatData formatdata = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!m_func.ShakingHand(ref errCode))
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m_func.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errCode));
                    return;
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //---------------------------------------
                //-----------------------------------------
                //开始循环写参数
                //-----------------------------------------

                string strSql = string.Empty;
                string strObis = string.Empty;
                string strWriteData = string.Empty;
                // Four fixed passes run in this order: AES key, factory mode, EK, AK. A pass whose
                // box is unchecked, or whose EK or AK text is not 16 characters, is skipped
                // without touching the meter.
                for (int loop = 0; loop < 4; loop++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int iCmdID = 0;
                    switch (loop) { 
                        //[1] Aes128密钥
                        case 0:
                            if (!ckAesKey.Checked) continue;
                            iCmdID = 500008;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckAesKey.Text + "......");
                            // Only EK and AK check length, so an AES key of any length up to the
                            // box's limit, even empty, is converted and written.
                            strWriteData = format.AscToStrHex(txtAesKey.Text);
                            break;
                        //[2] 工厂模式
                        case 1:
                            if (!ckMeterMode.Checked) continue;
                            iCmdID = 500083;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckMeterMode.Text + "......");
                            // The value written is the selected index as text, "0" or "1", not the
                            // item's caption.
                            strWriteData = cbMeterModeList.SelectedIndex.ToString();
                            break;
                        //[3] EK
                        case 2:                        
                            if (!cbPwdEK.Checked) continue;
                            // MaxLength is 16, so this rejects only shorter entries; the problem
                            // is logged and the pass is skipped.
                            if (tbPwdEK.Text.Length != 16)
                            {
                                ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, 
                                    cbPwdEK.Text + ":" + lang.GetLanguage("Need16Password") + "\r\n");
                                continue;
                            }
                            iCmdID = 512007;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, cbPwdEK.Text + "......");
                            strWriteData = format.AscToStrHex(tbPwdEK.Text);
                            break;
                        //[4] AK
                        case 3:
                            if (!cbPwdAK.Checked) continue;
                            if (tbPwdAK.Text.Length != 16)
                            {
                                ((Main_VALRARA)main).WriteLogInRichedit(Color.Red,
                                    cbPwdAK.Text + ":" + lang.GetLanguage("Need16Password") + "\r\n");
                                continue;
                            }
                            iCmdID = 512008;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, cbPwdAK.Text + "......");
                            // Unlike EK, the AK data gets a fixed hex prefix in front of the
                            // converted key before it is packed.
                            strWriteData = "020216020910" + format.AscToStrHex(tbPwdAK.Text);
                            break;
                    }
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, iCmdID);
                    DataTable dt1 = database.GetTable(strSql);
                    if (dt1.Rows.Count == 0)
                    {
                        continue;
                    }
                    //[3]设置值
                    int iDlmsType = Convert.ToInt16(dt1.Rows[0]["DataType"].ToString());
                    // The row's DataType decides how PackDlmsFormatData encodes strWriteData, and
                    // Write_YN, parsed as a number, is handed to WriteOrAction on the protocol
                    // object.
                    strSql = dt1.Rows[0]["Obis"].ToString();
                    string[] sArray = strSql.Split('.');
                    strSql = "";
                    for (int j = 0; j < sArray.Length; j++)
                        strSql += Convert.ToByte(sArray[j]).ToString("X2");
                    strObis = dt1.Rows[0]["ClassID"].ToString() + strSql + dt1.Rows[0]["Attribute"].ToString();
                    m_func.WriteOrAction = Convert.ToInt16(dt1.Rows[0]["Write_YN"].ToString());
                    //4
                    m_func.MeterCmd = strObis;
                    //5
                    m_func.WriteData = format.PackDlmsFormatData(strWriteData, iDlmsType);
                    //6
                    bool bret = m_func.Write();
                    // A failed write is only logged; the remaining checked items are still sent in
                    // the same session.
                    if (!bret)
                    {//失败
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red,
                            lang.GetLanguage("Failure") + "(" + m_func.ReturnErrorInfo + ")\r");
                    }
                    else
                        //返回正确
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black,
                            lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // This is the same cleanup as the read path; it re-enables the write button
                // whether the loop finished, stopped or threw.
                m_func.ResetMeter();
                m_func.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only visible key boxes follow ckAll, while the factory mode box always follows it,
            // so a hidden key item is never selected by ckAll.
            if (ckAesKey.Visible) ckAesKey.Checked = ckAll.Checked;
            if (cbPwdEK.Visible) cbPwdEK.Checked = ckAll.Checked;
            if (cbPwdAK.Visible) cbPwdAK.Checked = ckAll.Checked;
            ckMeterMode.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Disposes the designer container when one exists, then lets the base class dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a top panel holds the read and write buttons, and a filling group box
        /// holds the check boxes, key inputs and mode list. It also wires the Load, click and ckAll
        /// handlers, with layout suspended while controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckAll = new CheckBox();
            this.gbMeterPara = new GroupBox();
            this.tbPwdAK = new TextBox();
            this.tbPwdEK = new TextBox();
            this.cbPwdAK = new CheckBox();
            this.cbPwdEK = new CheckBox();
            this.txtAesKey = new TextBox();
            this.ckAesKey = new CheckBox();
            this.cbMeterModeList = new ComboBox();
            this.ckMeterMode = new CheckBox();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.btnWriteMeter = new Button();
            this.btnReadMeter = new Button();
            this.gbMeterPara.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = SystemColors.ActiveCaption;
            this.ckAll.Location = new Point(12, 3);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new Size(76, 16);
            this.ckAll.TabIndex = 85;
            this.ckAll.Text = "选择所有";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new EventHandler(this.ckAll_CheckedChanged);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.tbPwdAK);
            this.gbMeterPara.Controls.Add(this.tbPwdEK);
            this.gbMeterPara.Controls.Add(this.cbPwdAK);
            this.gbMeterPara.Controls.Add(this.cbPwdEK);
            this.gbMeterPara.Controls.Add(this.txtAesKey);
            this.gbMeterPara.Controls.Add(this.ckAesKey);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Controls.Add(this.cbMeterModeList);
            this.gbMeterPara.Controls.Add(this.ckMeterMode);
            this.gbMeterPara.Dock = DockStyle.Fill;
            this.gbMeterPara.Location = new Point(0, 55);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new Size(608, 561);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // tbPwdAK
            // 
            this.tbPwdAK.Location = new Point(72, 163);
            this.tbPwdAK.MaxLength = 16;
            this.tbPwdAK.Name = "tbPwdAK";
            this.tbPwdAK.Size = new Size(235, 23);
            this.tbPwdAK.TabIndex = 92;
            // 
            // tbPwdEK
            // 
            this.tbPwdEK.Location = new Point(72, 114);
            this.tbPwdEK.MaxLength = 16;
            this.tbPwdEK.Name = "tbPwdEK";
            this.tbPwdEK.Size = new Size(235, 23);
            this.tbPwdEK.TabIndex = 93;
            // 
            // cbPwdAK
            // 
            this.cbPwdAK.AutoSize = true;
            this.cbPwdAK.Location = new Point(35, 141);
            this.cbPwdAK.Name = "cbPwdAK";
            this.cbPwdAK.Size = new Size(75, 21);
            this.cbPwdAK.TabIndex = 90;
            this.cbPwdAK.Text = "密钥(AK)";
            this.cbPwdAK.UseVisualStyleBackColor = true;
            // 
            // cbPwdEK
            // 
            this.cbPwdEK.AutoSize = true;
            this.cbPwdEK.Location = new Point(35, 92);
            this.cbPwdEK.Name = "cbPwdEK";
            this.cbPwdEK.Size = new Size(74, 21);
            this.cbPwdEK.TabIndex = 91;
            this.cbPwdEK.Text = "密钥(EK)";
            this.cbPwdEK.UseVisualStyleBackColor = true;
            // 
            // txtAesKey
            // 
            this.txtAesKey.Location = new Point(72, 212);
            this.txtAesKey.MaxLength = 16;
            this.txtAesKey.Name = "txtAesKey";
            this.txtAesKey.Size = new Size(235, 23);
            this.txtAesKey.TabIndex = 20;
            // 
            // ckAesKey
            // 
            this.ckAesKey.AutoSize = true;
            this.ckAesKey.Location = new Point(35, 190);
            this.ckAesKey.Name = "ckAesKey";
            this.ckAesKey.Size = new Size(51, 21);
            this.ckAesKey.TabIndex = 2;
            this.ckAesKey.Text = "密钥";
            this.ckAesKey.UseVisualStyleBackColor = true;
            // 
            // cbMeterModeList
            // 
            this.cbMeterModeList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbMeterModeList.FormattingEnabled = true;
            this.cbMeterModeList.Location = new Point(72, 62);
            this.cbMeterModeList.Name = "cbMeterModeList";
            this.cbMeterModeList.Size = new Size(235, 25);
            this.cbMeterModeList.TabIndex = 5;
            // 
            // ckMeterMode
            // 
            this.ckMeterMode.AutoSize = true;
            this.ckMeterMode.Location = new Point(35, 40);
            this.ckMeterMode.Name = "ckMeterMode";
            this.ckMeterMode.Size = new Size(108, 21);
            this.ckMeterMode.TabIndex = 4;
            this.ckMeterMode.Text = "Factory Mode";
            this.ckMeterMode.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(608, 616);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(608, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new Point(130, 11);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 11);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // Exfunction
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Name = "Exfunction";
            this.Size = new Size(608, 616);
            this.Load += new EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
