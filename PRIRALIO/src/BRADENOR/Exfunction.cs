/*
 * A WinForms user control that reads and writes a few meter settings over a serial link using rows
 * from the Command_DLMS table: a mode flag, an AES key and two 16-character keys. Load translates
 * the labels, fills the two-entry mode list and takes the protocol number from the MeterKind
 * config entry. Each button click reads port and address settings from sys.cfg, builds a new
 * Protocol object, handshakes, and walks its items in a fixed order, turning each ticked item's
 * table row into a meter command. Progress goes to the owning main form's log, and the finally
 * blocks reset the meter, close the port and restore the UI on every exit path.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;

namespace PRIRALIO.BRADENOR
{
    public class Exfunction : UserControl
    {
        /// <summary>
        /// Held as a Form, so each log call casts it back to Main_BN90001 to reach
        /// WriteLogInRichedit; the constructor only accepts that type, so the cast holds.
        /// </summary>
        Form main;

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

        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// Reset to false at the start of each click and checked once per item, right after
        /// Application.DoEvents, so the item loops can end early between items.
        /// </summary>
        bool stop = false;
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Protocol number passed to every new Protocol object; it stays 0 until MDPara_Load maps
        /// the MeterKind config value.
        /// </summary>
        int MeterProtocol = 0;

        private System.ComponentModel.IContainer components = null;

        public Exfunction(Main_BN90001 m)
        {
            InitializeComponent();
            main = m;
        }

        /// <summary>
        /// Runs from Load and replaces the designer's literal texts with translated ones, so a text
        /// set in InitializeComponent is only a placeholder.
        /// </summary>
        private void GetLocalLanguage()
        {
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

            // Item order fixes the meaning of the index: 0 is the "Disnable" entry and 1 is
            // "Enable". Both the read and the write use this index as the meter value.
            cbMeterModeList.Items.Add(lang.GetLanguage("Disnable"));
            cbMeterModeList.Items.Add(lang.GetLanguage("Enable"));
            cbMeterModeList.SelectedIndex = 0;

            // 读取配置文件.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string meterkind = ini.ReadStrValue("Config", "MeterKind", "");
            FontSettingHelper.FontSettings(ini, this);
            // Must run before either button is used, since both handlers build Protocol from
            // MeterProtocol.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(meterkind);
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // 读取配置文件.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol dlms = new Protocol.Protocol(MeterProtocol);

            dlms.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "32");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string passwd = ini.ReadStrValue("Config", "Password", "");
            
            dlms.SetCom(com, baudrate);
            // Short addresses are zero-padded to two characters, e.g. "5" becomes "05"; the
            // default primary address is "32".
            dlms.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
            dlms.Password = passwd;
            dlms.HLSkey = null;
            dlms.SleeppingTime = SleeppingTime;
            dlms.WaittingTime = WaittingTime;

            string SHResult = "";
            FormatData format = new FormatData();
            

            // The handshake and all reads sit in this try, so the finally below resets the meter
            // and closes the port even after a failed handshake or an early return.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                // 发送握手.
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // On failure SHResult holds a language key that is translated for the error
                // dialog, while ReturnErrorInfo goes to the log.
                if (!dlms.ShakingHand(ref SHResult))
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + dlms.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(SHResult));
                    return;
                }
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmd = string.Empty;
                string MeterCmd = string.Empty;

                // 抄写(读/写).
                for (int i = 0; i < 1; i++)
                {
                    // Only item 0, the mode flag, is read back; the key items are write-only in
                    // this control.
                    Application.DoEvents();
                    if (stop) return;

                    int id = 0;
                    switch (i)
                    {
                        // 功能菜单.
                        case 0:
                            {
                                // Inside the switch, continue moves on to the next loop item, so
                                // an unticked item causes no table lookup and no meter traffic.
                                if (!ckMeterMode.Checked) continue;
                                id = 500083;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckMeterMode.Text + "......");
                            }
                            break;
                    }

                    // 读取命令列表.
                    cmd = @"Select * From Command_DLMS Where CmdID={0}";
                    cmd = string.Format(cmd, id);
                    DataTable tbCmdInfo = database.GetTable(cmd);

                    // No matching row skips the item without logging Success or Failure, so the
                    // "......" line already written stays without a result.
                    if (tbCmdInfo.Rows.Count == 0) continue;

                    String dataunit = "";
                    Int32 iscaler = 0;

                    cmd = tbCmdInfo.Rows[0]["Obis"].ToString();
                    int iCmdID = Convert.ToInt32(tbCmdInfo.Rows[0]["CmdID"].ToString());
                    // Each dotted decimal OBIS part becomes two hex digits, e.g. "1.0.1.8.0.255"
                    // becomes "0100010800FF"; a part above 255 makes Convert.ToByte throw.
                    string[] sbuf = cmd.Split('.');
                    cmd = "";
                    for (int k = 0; k < sbuf.Length; k++)
                        cmd += Convert.ToByte(sbuf[k]).ToString("X2");

                    // The command is ClassID, then the six OBIS bytes in hex, then Attribute, all
                    // as one hex string.
                    MeterCmd = tbCmdInfo.Rows[0]["ClassID"].ToString() + cmd + tbCmdInfo.Rows[0]["Attribute"].ToString();

                    // The table's scaler and unit are the defaults; they are replaced below only
                    // for register-type rows.
                    iscaler = Convert.ToInt16(tbCmdInfo.Rows[0]["scaler"].ToString());
                    dataunit = tbCmdInfo.Rows[0]["DataUnits"].ToString();

                    // 寄存器类数据需再读取 Scaler 和 Unit.
                    string classId = tbCmdInfo.Rows[0]["ClassID"].ToString();
                    // For class 3 or 4 objects read at attribute 2, the same object's attribute 3
                    // is read first to get the meter's own scaler and unit.
                    if ((classId == "0003" || classId == "0004") && tbCmdInfo.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string RCScalerUnit = tbCmdInfo.Rows[0]["ClassID"].ToString() + cmd + "0300";
                        dlms.MeterCmd = RCScalerUnit;
                        cmd = dlms.Read();
                        if (cmd == "" || cmd == null)
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + dlms.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        cmd = format.GetDetailData_DLMS(cmd);

                        // GetDetailData_DLMS yields "scaler,unit"; the unit byte is mapped to its
                        // text by GetDlmsUnit.
                        string[] st = cmd.Split(',');
                        iscaler = Convert.ToInt16(st[0]);
                        dataunit = format.GetDlmsUnit(Convert.ToByte(st[1]));
                    }

                    // Data_表中数据命令读取数值.
                    dlms.MeterCmd = MeterCmd;
                    cmd = dlms.Read();

                    if (cmd == "" || cmd == null)
                    {
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + dlms.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    cmd = format.GetDetailDataWithScalerAndUnit(iCmdID, cmd, iscaler, dataunit);
                    switch (i)
                    {
                        // 功能菜单.
                        case 0:
                            // The formatted value is used directly as the list index, so only 0 or
                            // 1 fits the two entries added in Load.
                            cbMeterModeList.SelectedIndex = Convert.ToByte(cmd);
                            break;
                  }
                }
            }
            finally
            {
                dlms.ResetMeter();
                dlms.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Drops trailing "00" byte pairs, then reverses the remaining two-character pairs, e.g.
        /// "12340000" becomes "1234" and then "3412".
        /// </summary>
        private string ConvertString(string s)
        {
            string s1 = string.Empty;
            while (s.Substring(s.Length - 2) == "00")
                s = s.Substring(0, s.Length - 2);
            for (int i = 0; i < s.Length / 2; i++)
                s1 = s.Substring(2 * i, 2) + s1;
            return s1;
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // 读取配置文件.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol dlms = new Protocol.Protocol(MeterProtocol);

            dlms.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "32");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string passwd = ini.ReadStrValue("Config", "Password", "");
            
            dlms.SetCom(com, baudrate);
            dlms.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
            dlms.Password = passwd;
            dlms.HLSkey = null;
            dlms.SleeppingTime = SleeppingTime;
            dlms.WaittingTime = WaittingTime;

            string SHResult = "";
            FormatData format = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;

                // 发送握手.
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                if (!dlms.ShakingHand(ref SHResult))
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + dlms.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(SHResult));
                    return;
                }
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                
                string cmd = string.Empty;
                string MeterCmd = string.Empty;
                string SetValue = string.Empty;
                // Items run in order: mode flag, AES key, EK, AK. A failure on one item is logged
                // and the loop continues with the next.
                for (int i = 0; i < 4; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    
                    bool rlt = false;
                    int id = 0;
                    switch (i)
                    {
                        // 功能菜单.
                        case 0:
                            {
                                if (!ckMeterMode.Checked) continue;
                                id = 500083;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckMeterMode.Text + "......");

                                // The written value is the list index as text, "0" or "1", packed
                                // below using the row's DataType.
                                SetValue = cbMeterModeList.SelectedIndex.ToString();
                            }
                            break;
                        // 设置AES Key.
                        case 1:
                            {
                                if (!ckAesKey.Checked)
                                    continue;
                                id = 500008;

                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, ckAesKey.Text + "......");
                                
                                // The ASCII text is sent as hex. Its length is bounded only by the
                                // text box's MaxLength of 16.
                                SetValue = format.AscToStrHex(txtAesKey.Text);
                            }
                            break;
                        case 2:
                            {
                                if (!cbPwdEK.Checked)
                                    continue;
                                // EK and AK must be exactly 16 characters; a shorter entry is
                                // logged in red and that item is skipped before any table lookup.
                                if (tbPwdEK.Text.Length != 16)
                                {
                                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, cbPwdEK.Text + ":" + lang.GetLanguage("Need16Password") + "\r\n");
                                    continue;
                                }
                                id = 512007;

                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbPwdEK.Text + "......");
                                
                                SetValue = format.AscToStrHex(tbPwdEK.Text);
                            }
                            break;
                        case 3:
                            {
                                if (!cbPwdAK.Checked)
                                    continue;
                                if (tbPwdAK.Text.Length != 16)
                                {
                                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, cbPwdAK.Text + ":" + lang.GetLanguage("Need16Password") + "\r\n");
                                    continue;
                                }
                                id = 512008;

                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbPwdAK.Text + "......");

                                // A fixed hex prefix is placed in front of the AK's hex text
                                // before packing, unlike the EK item, which sends only the
                                // converted text.
                                SetValue = "020216020910" + format.AscToStrHex(tbPwdAK.Text);
                            }
                            break;
                    }

                    // 读取命令列表.
                    cmd = @"Select * From Command_DLMS Where CmdID={0}";
                    cmd = string.Format(cmd, id);
                    DataTable tbCmdInfo = database.GetTable(cmd);

                    if (tbCmdInfo.Rows.Count == 0) continue;

                    // DataType from the table row decides how PackDlmsFormatData encodes SetValue
                    // for the meter.
                    int dataType = Convert.ToInt16(tbCmdInfo.Rows[0]["DataType"].ToString());

                    cmd = tbCmdInfo.Rows[0]["Obis"].ToString();
                    string[] sbuf = cmd.Split('.');
                    cmd = "";
                    for (int k = 0; k < sbuf.Length; k++)
                        cmd += Convert.ToByte(sbuf[k]).ToString("X2");

                    MeterCmd = tbCmdInfo.Rows[0]["ClassID"].ToString() + cmd + tbCmdInfo.Rows[0]["Attribute"].ToString();

                    // Write_YN from the row is passed to WriteOrAction, so the table decides how
                    // Write sends this item to the meter.
                    dlms.WriteOrAction = Convert.ToInt16(tbCmdInfo.Rows[0]["Write_YN"].ToString());
                    dlms.MeterCmd = MeterCmd;
                    dlms.WriteData = format.PackDlmsFormatData(SetValue, dataType);
                    rlt = dlms.Write();
                    
                    if (!rlt)
                    {
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + dlms.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }
            }
            finally
            {
                dlms.ResetMeter();
                dlms.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Builds a 25-byte hex value and returns it with byte order reversed. Without "-" the
        /// input is left-padded to 50 digits; with it, "01" replaces the first character and the
        /// rest is padded to 48. E.g. "-1A" gives "01", 46 zeros, "1A", returned as "1A", 46 zeros,
        /// "01". Only the first 50 characters are used.
        /// </summary>
        private string GetMyBytesString(string hexString)
        {
            byte[] b = new byte[25];
            hexString = hexString.IndexOf("-") == -1 ? hexString.PadLeft(50, '0') : ("01" + hexString.Substring(1).PadLeft(48, '0'));
            string s1 = "";
            for (int i = 0; i < 25; i++)
            {
                s1 = hexString.Substring(2 * i, 2) + s1;
            }
            return s1;
        }

        /// <summary>
        /// The key boxes follow "select all" only while visible; cbPwdAK is hidden in
        /// InitializeComponent, so it is not ticked from here.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            ckMeterMode.Checked = ckAll.Checked;
            if (ckAesKey.Visible) ckAesKey.Checked = ckAll.Checked;
            if (cbPwdEK.Visible) cbPwdEK.Checked = ckAll.Checked;
            if (cbPwdAK.Visible) cbPwdAK.Checked = ckAll.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Panel2, docked at the top, holds the two buttons, and the group box fills the rest. The
        /// three key text boxes are capped at 16 characters, and the Load handler that starts the
        /// translation and setup is attached here.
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
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Controls.Add(this.tbPwdAK);
            this.gbMeterPara.Controls.Add(this.tbPwdEK);
            this.gbMeterPara.Controls.Add(this.cbPwdAK);
            this.gbMeterPara.Controls.Add(this.cbPwdEK);
            this.gbMeterPara.Controls.Add(this.txtAesKey);
            this.gbMeterPara.Controls.Add(this.ckAesKey);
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
            this.tbPwdAK.Location = new Point(72, 282);
            this.tbPwdAK.MaxLength = 16;
            this.tbPwdAK.Name = "tbPwdAK";
            this.tbPwdAK.Size = new Size(235, 23);
            this.tbPwdAK.TabIndex = 92;
            this.tbPwdAK.Visible = false;
            // 
            // tbPwdEK
            // 
            this.tbPwdEK.Location = new Point(72, 185);
            this.tbPwdEK.MaxLength = 16;
            this.tbPwdEK.Name = "tbPwdEK";
            this.tbPwdEK.Size = new Size(235, 23);
            this.tbPwdEK.TabIndex = 93;
            // 
            // cbPwdAK
            // 
            this.cbPwdAK.AutoSize = true;
            this.cbPwdAK.Location = new Point(35, 260);
            this.cbPwdAK.Name = "cbPwdAK";
            this.cbPwdAK.Size = new Size(75, 21);
            this.cbPwdAK.TabIndex = 90;
            this.cbPwdAK.Text = "密钥(AK)";
            this.cbPwdAK.UseVisualStyleBackColor = true;
            this.cbPwdAK.Visible = false;
            // 
            // cbPwdEK
            // 
            this.cbPwdEK.AutoSize = true;
            this.cbPwdEK.Location = new Point(35, 158);
            this.cbPwdEK.Name = "cbPwdEK";
            this.cbPwdEK.Size = new Size(74, 21);
            this.cbPwdEK.TabIndex = 91;
            this.cbPwdEK.Text = "密钥(EK)";
            this.cbPwdEK.UseVisualStyleBackColor = true;
            // 
            // txtAesKey
            // 
            this.txtAesKey.Location = new Point(72, 122);
            this.txtAesKey.MaxLength = 16;
            this.txtAesKey.Name = "txtAesKey";
            this.txtAesKey.Size = new Size(235, 23);
            this.txtAesKey.TabIndex = 20;
            // 
            // ckAesKey
            // 
            this.ckAesKey.AutoSize = true;
            this.ckAesKey.Location = new Point(35, 95);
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
            this.cbMeterModeList.Location = new Point(72, 58);
            this.cbMeterModeList.Name = "cbMeterModeList";
            this.cbMeterModeList.Size = new Size(235, 25);
            this.cbMeterModeList.TabIndex = 5;
            // 
            // ckMeterMode
            // 
            this.ckMeterMode.AutoSize = true;
            this.ckMeterMode.Location = new Point(35, 36);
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
