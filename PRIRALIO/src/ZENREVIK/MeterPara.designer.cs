using Main_ZENREVIK = PRIRALIO.ZENRATIX.Main_ZENRATIX;
namespace PRIRALIO.ZENREVIK {
    public class MeterPara : System.Windows.Forms.UserControl {
        private System.Windows.Forms.Form main;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.TextBox txtMeterNo;
        private System.Windows.Forms.CheckBox ckMeterNumber;
        private System.Windows.Forms.CheckBox ckCountWay_ZXYG;
        private System.Windows.Forms.ComboBox cbDigiNums;
        private System.Windows.Forms.CheckBox ckDigiNums;
        private System.Windows.Forms.ComboBox cbCountWay_WG;
        private System.Windows.Forms.CheckBox ckCountWay_WG;
        private System.Windows.Forms.ComboBox cbCountWay_DL;
        private System.Windows.Forms.CheckBox ckCountWay_DL;
        private System.Windows.Forms.ComboBox cbCountWay_ZXYG;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Label lbERE;
        private System.Windows.Forms.Label lbIRE;
        private System.Windows.Forms.TextBox txtAesKey;
        private System.Windows.Forms.CheckBox ckAesKey;
        private System.Windows.Forms.Label lbPwdInfo;
        private System.Windows.Forms.ComboBox cbMeterType;
        private System.Windows.Forms.CheckBox ckMeterType;
        private System.Windows.Forms.TextBox tbAdd;
        private System.Windows.Forms.CheckBox cbAdd;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.CheckBox cbUserName;
        private System.Windows.Forms.TextBox tbID;
        private System.Windows.Forms.CheckBox cbID;
        private System.Windows.Forms.NumericUpDown nudConstant;
        private System.Windows.Forms.CheckBox cbConstant;
        private System.Data.DataTable tabMeterCmdGroup = new System.Data.DataTable();
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private Language lang = new Language();
        private bool stop = false;
        private MyDlg dlg = new MyDlg();
        private FormatData formatdata = new FormatData();
        private System.ComponentModel.IContainer components = null;

        public MeterPara(Main_ZENREVIK m,bool canread,bool canwrite) {
            InitializeComponent();
            this.main = (System.Windows.Forms.Form)m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        private void ckAll_CheckedChanged(object sender, System.EventArgs e) {
            foreach (System.Windows.Forms.Control c in this.gbMeterPara.Controls) {
                System.Windows.Forms.CheckBox b = c as System.Windows.Forms.CheckBox;
                if (b != null && b.Visible)
                    b.Checked = this.ckAll.Checked;
            }
        }

        private void MeterPara_Load(object sender, System.EventArgs e) {
            GetLocalLanguage();
        }

        private void GetLocalLanguage() {
            this.Text = lang.GetLanguage("BasicParameter");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.ckAll.Text = lang.GetLanguage("BasicParameter");
            this.ckMeterNumber.Text = lang.GetLanguage("DlmsCmd500000");
            this.ckCountWay_ZXYG.Text = lang.GetLanguage("DlmsCmd500063");
            this.ckCountWay_DL.Text = lang.GetLanguage("DlmsCmd500064");
            this.ckCountWay_WG.Text = lang.GetLanguage("DlmsCmd500065");
            this.ckDigiNums.Text = lang.GetLanguage("DlmsCmd500015");
            this.cbConstant.Text = lang.GetLanguage("DlmsCmd500028");
            this.cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc1"));
            this.cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc2"));
            this.cbCountWay_ZXYG.SelectedIndex = 0;
            this.cbCountWay_DL.Items.Add(lang.GetLanguage("WayDSH"));
            this.cbCountWay_DL.Items.Add(lang.GetLanguage("WayJDZ"));
            this.cbCountWay_DL.SelectedIndex = 0;
            this.cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay0"));
            this.cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay1"));
            this.cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay2"));
            this.cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay3"));
            this.cbCountWay_WG.SelectedIndex = 0;
            this.cbDigiNums.SelectedIndex = 0;
            this.lbIRE.Text = lang.GetLanguage("IRE");
            this.lbERE.Text = lang.GetLanguage("ERE");
            this.ckAesKey.Text = lang.GetLanguage("AES128Key") + "(" + lang.GetLanguage("WriteOnly") + ")";
            this.lbPwdInfo.Text = lang.GetLanguage("Need16Password");
            this.cbMeterType.SelectedIndex = 0;
            this.ckMeterType.Text = lang.GetLanguage("DlmsCmd500074");
            if (PRIRALIO.Login.bVerifyByKey) {//使用加密锁时不显示以下这些会员计费功能
                this.ckCountWay_DL.Visible = false;
                this.ckCountWay_WG.Visible = false;
                this.ckCountWay_ZXYG.Visible = false;
                this.cbCountWay_DL.Visible = false;
                this.cbCountWay_WG.Visible = false;
                this.cbCountWay_ZXYG.Visible = false;
            }
        }

        private void checkBox3_CheckedChanged(object sender, System.EventArgs e) {

        }

        private void txtMeterNo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {

        }

        private void btnReadMeter_Click(object sender, System.EventArgs e) {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int bRate = System.Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = System.Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = System.Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = System.Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = System.Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(com, bRate);
            p.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            p.Password = pwd;
            p.EK = null;
            p.SleeppingTime = sleepTime; p.WaittingTime = waittingTime;
            string errorInfo = "";
            FormatData formatdata = new FormatData();
            try {
                this.btnReadMeter.Enabled = false;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref errorInfo)) {
                    (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorInfo));
                    return;
                }
                (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                string sqlSelect = string.Empty;
                string meterCmd = string.Empty;
                for (int i = 0; i < 5; i++) {//依次读取配置参数
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int cmdID = 0;
                    switch (i) {
                        case 0:
                            if (!this.ckMeterNumber.Checked) continue;
                            cmdID = 500000;
                            (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, ckMeterNumber.Text + "......");
                            break;
                        case 1:
                            if (!this.ckCountWay_ZXYG.Checked) continue;
                            cmdID = 500063;
                            (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, ckCountWay_ZXYG.Text + "......");
                            break;
                        case 3:
                            if (!this.ckCountWay_DL.Checked) continue;
                            cmdID = 500064;
                            (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, ckCountWay_DL.Text + "......");
                            break;
                        case 2:
                            if (!this.ckCountWay_WG.Checked) continue;
                            cmdID = 500065;
                            (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, ckCountWay_WG.Text + "......");
                            break;
                        case 4:
                            if (!this.cbConstant.Checked) continue;
                            cmdID = 500028;
                            (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, cbConstant.Text + "......");
                            break;
                    }
                    sqlSelect = "Select * From Command_DLMS Where CmdID={0}";
                    sqlSelect = string.Format(sqlSelect, cmdID);
                    System.Data.DataTable tb = database.GetTable(sqlSelect);
                    if (tb.Rows.Count == 0) {
                        continue;
                    }
                    string unit = "";
                    int scaler = 0;
                    sqlSelect = tb.Rows[0]["Obis"].ToString();
                    int id = System.Convert.ToInt32(tb.Rows[0]["CmdID"].ToString());
                    sqlSelect = formatdata.OBISToString(sqlSelect);
                    meterCmd = tb.Rows[0]["ClassID"].ToString() + sqlSelect + tb.Rows[0]["Attribute"].ToString();
                    scaler = System.Convert.ToInt16(tb.Rows[0]["scaler"].ToString());
                    unit = tb.Rows[0]["DataUnits"].ToString();
                    string type = tb.Rows[0]["ClassID"].ToString();
                    if ((type == "0003" || type == "0004") && tb.Rows[0]["Attribute"].ToString() == "0200") {
                        string unitMeterCmd = tb.Rows[0]["ClassID"].ToString() + sqlSelect + "0300";
                        p.MeterCmd = unitMeterCmd;
                        sqlSelect = p.Read();
                        if (sqlSelect == "" || sqlSelect == null) {
                            (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                            continue;
                        }
                        sqlSelect = formatdata.GetDetailData_DLMS(sqlSelect);
                        string[] tmp = sqlSelect.Split(',');
                        scaler = System.Convert.ToInt16(tmp[0]);
                        unit = formatdata.GetDlmsUnit(System.Convert.ToByte(tmp[1]));
                    }
                    p.MeterCmd = meterCmd;
                    sqlSelect = p.Read();
                    if (sqlSelect == "" || sqlSelect == null) {
                        (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                    switch (i) {
                        case 0:
                            this.txtMeterNo.Text = formatdata.GetDetailDataWithScalerAndUnit(id, sqlSelect, (int)scaler, unit);
                            break;
                        case 1:
                            this.cbCountWay_ZXYG.SelectedIndex = System.Convert.ToInt16(sqlSelect.Substring(3, 1));
                            break;
                        case 3:
                            this.cbCountWay_DL.SelectedIndex = System.Convert.ToInt16(sqlSelect.Substring(3, 1));
                            break;
                        case 2:
                            int t = System.Convert.ToInt16(sqlSelect.Substring(3, 1));
                            if (t == 0) this.cbCountWay_WG.SelectedIndex = 0;
                            else if (t == 1) this.cbCountWay_WG.SelectedIndex = 1;
                            else if (t == 5 && this.cbCountWay_WG.Items.Count > 2) this.cbCountWay_WG.SelectedIndex = 2;
                            else if (t == 7 && this.cbCountWay_WG.Items.Count > 3) this.cbCountWay_WG.SelectedIndex = 3;
                            break;
                        case 4:
                            int pulse = System.Convert.ToInt32(sqlSelect.Substring(2), 16);
                            if (pulse >= this.nudConstant.Minimum && pulse <= this.nudConstant.Maximum) this.nudConstant.Value = pulse;
                            break;
                    }
                }
            }
            finally {
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        private void btnWriteMeter_Click(object sender, System.EventArgs e) {
            //检查数据项是否正确
            if (ckAesKey.Checked) {
                if (!(txtAesKey.Text.Length == 16)) {
                    dlg.ErrorDlg("Need16Password");
                    return;
                }
            }
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int bRate = System.Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = System.Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = System.Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = System.Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = System.Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(com, bRate);
            p.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            p.Password = pwd;
            p.EK = null;
            p.SleeppingTime = sleepTime; p.WaittingTime = waittingTime;
            string errorInfo = "";
            FormatData formatdata = new FormatData();
            try {
                this.btnWriteMeter.Enabled = false;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref errorInfo)) {
                    (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorInfo));
                    return;
                }
                (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                string sqlSelect = string.Empty;
                string obis = string.Empty;
                string writeData = string.Empty;
                for (int i = 0; i < 7; i++) {//依次写入配置参数
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int cmdID = 0;
                    switch (i) {
                        case 0:
                            if (!this.ckMeterNumber.Checked) continue;
                            cmdID = 500000;
                            (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, ckMeterNumber.Text + "......");
                            writeData = formatdata.AscToStrHex(this.txtMeterNo.Text);
                            break;
                        case 1:
                            if (!this.ckCountWay_ZXYG.Checked) continue;
                            cmdID = 500063;
                            (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, ckCountWay_ZXYG.Text + "......");
                            writeData = this.cbCountWay_ZXYG.SelectedIndex.ToString();
                            break;
                        case 2:
                            if (!this.ckCountWay_DL.Checked) continue;
                            cmdID = 500064;
                            (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, ckCountWay_DL.Text + "......");
                            writeData = this.cbCountWay_DL.SelectedIndex.ToString();
                            break;
                        case 3:
                            if (!this.ckCountWay_WG.Checked) continue;
                            cmdID = 500065;
                            (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, ckCountWay_WG.Text + "......");
                            if (this.cbCountWay_WG.SelectedIndex == 0) writeData = "0";
                            else if (this.cbCountWay_WG.SelectedIndex == 1) writeData = "1";
                            else if (this.cbCountWay_WG.SelectedIndex == 2) writeData = "5";
                            else if (this.cbCountWay_WG.SelectedIndex == 3) writeData = "7";
                            break;
                        case 4:
                            if (!this.cbConstant.Checked) continue;
                            cmdID = 500028;
                            (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, cbConstant.Text + "......");
                            writeData = nudConstant.Value.ToString();
                            break;
                        case 5:
                            if (!this.ckAesKey.Checked) continue;
                            cmdID = 512007;
                            (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, ckAesKey.Text + "......");
                            writeData = this.formatdata.AscToStrHex(this.txtAesKey.Text);
                            break;
                        case 6:
                            if (!this.ckMeterType.Checked) continue;
                            cmdID = 500074;
                            (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, ckMeterType.Text + "......");
                            writeData = (System.Convert.ToInt32(this.cbMeterType.SelectedIndex) + 1).ToString();
                            break;
                    }
                    sqlSelect = "Select * From Command_DLMS Where CmdID={0}";
                    sqlSelect = string.Format(sqlSelect, cmdID);
                    System.Data.DataTable tb = database.GetTable(sqlSelect);
                    if (tb.Rows.Count == 0) {
                        continue;
                    }

                    int dataType = System.Convert.ToInt16(tb.Rows[0]["DataType"].ToString());
                    sqlSelect = tb.Rows[0]["Obis"].ToString();
                    sqlSelect = formatdata.OBISToString(sqlSelect);
                    obis = tb.Rows[0]["ClassID"].ToString() + sqlSelect + tb.Rows[0]["Attribute"].ToString();
                    p.WriteOrAction = System.Convert.ToInt16(tb.Rows[0]["Write_YN"].ToString());
                    p.MeterCmd = obis;
                    p.WriteData = this.formatdata.PackDlmsFormatData(writeData, dataType);
                    bool ret = p.Write();
                    if (!ret) {
                        (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    (main as Main_ZENREVIK).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                }
                //依次写入操作员代码
                string opsCode = ini.ReadStrValue("Config", "Operator", "");
                p.WriteOrAction = 1;
                p.MeterCmd = "0001" + formatdata.OBISToString("0.0.96.1.3.255") + "0200";
                p.WriteData = formatdata.PackDlmsFormatData(formatdata.AscToStrHex(opsCode), 9);
                bool rt = p.Write();
            }
            finally {
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        private void txtMeterNo_Leave(object sender, System.EventArgs e) {
            this.txtMeterNo.Text = this.txtMeterNo.Text.PadLeft(8, '0');
        }

        private void gbMeterPara_Enter(object sender, System.EventArgs e) {

        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.tbAdd = new System.Windows.Forms.TextBox();
            this.cbAdd = new System.Windows.Forms.CheckBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.cbUserName = new System.Windows.Forms.CheckBox();
            this.tbID = new System.Windows.Forms.TextBox();
            this.cbID = new System.Windows.Forms.CheckBox();
            this.cbMeterType = new System.Windows.Forms.ComboBox();
            this.ckMeterType = new System.Windows.Forms.CheckBox();
            this.lbPwdInfo = new System.Windows.Forms.Label();
            this.txtAesKey = new System.Windows.Forms.TextBox();
            this.ckAesKey = new System.Windows.Forms.CheckBox();
            this.lbERE = new System.Windows.Forms.Label();
            this.lbIRE = new System.Windows.Forms.Label();
            this.cbDigiNums = new System.Windows.Forms.ComboBox();
            this.ckDigiNums = new System.Windows.Forms.CheckBox();
            this.cbCountWay_WG = new System.Windows.Forms.ComboBox();
            this.ckCountWay_WG = new System.Windows.Forms.CheckBox();
            this.cbCountWay_DL = new System.Windows.Forms.ComboBox();
            this.ckCountWay_DL = new System.Windows.Forms.CheckBox();
            this.cbCountWay_ZXYG = new System.Windows.Forms.ComboBox();
            this.ckCountWay_ZXYG = new System.Windows.Forms.CheckBox();
            this.txtMeterNo = new System.Windows.Forms.TextBox();
            this.ckMeterNumber = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.cbConstant = new System.Windows.Forms.CheckBox();
            this.nudConstant = new System.Windows.Forms.NumericUpDown();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudConstant)).BeginInit();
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
            this.panel1.Size = new System.Drawing.Size(727, 710);
            this.panel1.TabIndex = 0;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.nudConstant);
            this.gbMeterPara.Controls.Add(this.cbConstant);
            this.gbMeterPara.Controls.Add(this.tbAdd);
            this.gbMeterPara.Controls.Add(this.cbAdd);
            this.gbMeterPara.Controls.Add(this.tbName);
            this.gbMeterPara.Controls.Add(this.cbUserName);
            this.gbMeterPara.Controls.Add(this.tbID);
            this.gbMeterPara.Controls.Add(this.cbID);
            this.gbMeterPara.Controls.Add(this.cbMeterType);
            this.gbMeterPara.Controls.Add(this.ckMeterType);
            this.gbMeterPara.Controls.Add(this.lbPwdInfo);
            this.gbMeterPara.Controls.Add(this.txtAesKey);
            this.gbMeterPara.Controls.Add(this.ckAesKey);
            this.gbMeterPara.Controls.Add(this.lbERE);
            this.gbMeterPara.Controls.Add(this.lbIRE);
            this.gbMeterPara.Controls.Add(this.cbDigiNums);
            this.gbMeterPara.Controls.Add(this.ckDigiNums);
            this.gbMeterPara.Controls.Add(this.cbCountWay_WG);
            this.gbMeterPara.Controls.Add(this.ckCountWay_WG);
            this.gbMeterPara.Controls.Add(this.cbCountWay_DL);
            this.gbMeterPara.Controls.Add(this.ckCountWay_DL);
            this.gbMeterPara.Controls.Add(this.cbCountWay_ZXYG);
            this.gbMeterPara.Controls.Add(this.ckCountWay_ZXYG);
            this.gbMeterPara.Controls.Add(this.txtMeterNo);
            this.gbMeterPara.Controls.Add(this.ckMeterNumber);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(727, 655);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            this.gbMeterPara.Enter += new System.EventHandler(this.gbMeterPara_Enter);
            // 
            // tbAdd
            // 
            this.tbAdd.Location = new System.Drawing.Point(322, 369);
            this.tbAdd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbAdd.MaxLength = 50;
            this.tbAdd.Name = "tbAdd";
            this.tbAdd.Size = new System.Drawing.Size(335, 23);
            this.tbAdd.TabIndex = 31;
            this.tbAdd.Visible = false;
            // 
            // cbAdd
            // 
            this.cbAdd.AutoSize = true;
            this.cbAdd.Location = new System.Drawing.Point(56, 372);
            this.cbAdd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbAdd.Name = "cbAdd";
            this.cbAdd.Size = new System.Drawing.Size(137, 21);
            this.cbAdd.TabIndex = 30;
            this.cbAdd.Text = "Consumer address";
            this.cbAdd.UseVisualStyleBackColor = true;
            this.cbAdd.Visible = false;
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(322, 335);
            this.tbName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbName.MaxLength = 50;
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(335, 23);
            this.tbName.TabIndex = 29;
            this.tbName.Visible = false;
            // 
            // cbUserName
            // 
            this.cbUserName.AutoSize = true;
            this.cbUserName.Location = new System.Drawing.Point(56, 338);
            this.cbUserName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbUserName.Name = "cbUserName";
            this.cbUserName.Size = new System.Drawing.Size(122, 21);
            this.cbUserName.TabIndex = 28;
            this.cbUserName.Text = "Consumer name";
            this.cbUserName.UseVisualStyleBackColor = true;
            this.cbUserName.Visible = false;
            // 
            // tbID
            // 
            this.tbID.Location = new System.Drawing.Point(322, 304);
            this.tbID.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbID.MaxLength = 50;
            this.tbID.Name = "tbID";
            this.tbID.Size = new System.Drawing.Size(335, 23);
            this.tbID.TabIndex = 27;
            this.tbID.Visible = false;
            // 
            // cbID
            // 
            this.cbID.AutoSize = true;
            this.cbID.Location = new System.Drawing.Point(56, 307);
            this.cbID.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbID.Name = "cbID";
            this.cbID.Size = new System.Drawing.Size(164, 21);
            this.cbID.TabIndex = 26;
            this.cbID.Text = "Consumer identification";
            this.cbID.UseVisualStyleBackColor = true;
            this.cbID.Visible = false;
            // 
            // cbMeterType
            // 
            this.cbMeterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMeterType.FormattingEnabled = true;
            this.cbMeterType.Items.AddRange(new object[] {
            "3P3W",
            "3P4W",
            "3P3W CT",
            "3P4W CT",
            "3P3W CT PT",
            "3P4W CT PT"});
            this.cbMeterType.Location = new System.Drawing.Point(322, 400);
            this.cbMeterType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbMeterType.Name = "cbMeterType";
            this.cbMeterType.Size = new System.Drawing.Size(335, 25);
            this.cbMeterType.TabIndex = 25;
            this.cbMeterType.Visible = false;
            // 
            // ckMeterType
            // 
            this.ckMeterType.AutoSize = true;
            this.ckMeterType.Location = new System.Drawing.Point(56, 404);
            this.ckMeterType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMeterType.Name = "ckMeterType";
            this.ckMeterType.Size = new System.Drawing.Size(75, 21);
            this.ckMeterType.TabIndex = 24;
            this.ckMeterType.Text = "电表类型";
            this.ckMeterType.UseVisualStyleBackColor = true;
            this.ckMeterType.Visible = false;
            // 
            // lbPwdInfo
            // 
            this.lbPwdInfo.AutoSize = true;
            this.lbPwdInfo.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lbPwdInfo.Location = new System.Drawing.Point(321, 554);
            this.lbPwdInfo.Name = "lbPwdInfo";
            this.lbPwdInfo.Size = new System.Drawing.Size(43, 17);
            this.lbPwdInfo.TabIndex = 23;
            this.lbPwdInfo.Text = "label2";
            this.lbPwdInfo.Visible = false;
            // 
            // txtAesKey
            // 
            this.txtAesKey.Location = new System.Drawing.Point(322, 520);
            this.txtAesKey.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAesKey.MaxLength = 16;
            this.txtAesKey.Name = "txtAesKey";
            this.txtAesKey.Size = new System.Drawing.Size(335, 23);
            this.txtAesKey.TabIndex = 22;
            this.txtAesKey.Visible = false;
            // 
            // ckAesKey
            // 
            this.ckAesKey.AutoSize = true;
            this.ckAesKey.Location = new System.Drawing.Point(56, 523);
            this.ckAesKey.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAesKey.Name = "ckAesKey";
            this.ckAesKey.Size = new System.Drawing.Size(51, 21);
            this.ckAesKey.TabIndex = 21;
            this.ckAesKey.Text = "密钥";
            this.ckAesKey.UseVisualStyleBackColor = true;
            this.ckAesKey.Visible = false;
            // 
            // lbERE
            // 
            this.lbERE.AutoSize = true;
            this.lbERE.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lbERE.Location = new System.Drawing.Point(320, 484);
            this.lbERE.Name = "lbERE";
            this.lbERE.Size = new System.Drawing.Size(43, 17);
            this.lbERE.TabIndex = 12;
            this.lbERE.Text = "label2";
            this.lbERE.Visible = false;
            // 
            // lbIRE
            // 
            this.lbIRE.AutoSize = true;
            this.lbIRE.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lbIRE.Location = new System.Drawing.Point(320, 490);
            this.lbIRE.Name = "lbIRE";
            this.lbIRE.Size = new System.Drawing.Size(43, 17);
            this.lbIRE.TabIndex = 11;
            this.lbIRE.Text = "label1";
            this.lbIRE.Visible = false;
            // 
            // cbDigiNums
            // 
            this.cbDigiNums.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDigiNums.FormattingEnabled = true;
            this.cbDigiNums.Items.AddRange(new object[] {
            "8+0",
            "7+1",
            "6+2",
            "5+3"});
            this.cbDigiNums.Location = new System.Drawing.Point(288, 586);
            this.cbDigiNums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbDigiNums.Name = "cbDigiNums";
            this.cbDigiNums.Size = new System.Drawing.Size(335, 25);
            this.cbDigiNums.TabIndex = 10;
            this.cbDigiNums.Visible = false;
            // 
            // ckDigiNums
            // 
            this.ckDigiNums.AutoSize = true;
            this.ckDigiNums.Location = new System.Drawing.Point(62, 589);
            this.ckDigiNums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckDigiNums.Name = "ckDigiNums";
            this.ckDigiNums.Size = new System.Drawing.Size(75, 21);
            this.ckDigiNums.TabIndex = 9;
            this.ckDigiNums.Text = "小数位数";
            this.ckDigiNums.UseVisualStyleBackColor = true;
            this.ckDigiNums.Visible = false;
            // 
            // cbCountWay_WG
            // 
            this.cbCountWay_WG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountWay_WG.FormattingEnabled = true;
            this.cbCountWay_WG.Location = new System.Drawing.Point(322, 156);
            this.cbCountWay_WG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCountWay_WG.Name = "cbCountWay_WG";
            this.cbCountWay_WG.Size = new System.Drawing.Size(335, 25);
            this.cbCountWay_WG.TabIndex = 8;
            // 
            // ckCountWay_WG
            // 
            this.ckCountWay_WG.AutoSize = true;
            this.ckCountWay_WG.Location = new System.Drawing.Point(56, 157);
            this.ckCountWay_WG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCountWay_WG.Name = "ckCountWay_WG";
            this.ckCountWay_WG.Size = new System.Drawing.Size(99, 21);
            this.ckCountWay_WG.TabIndex = 7;
            this.ckCountWay_WG.Text = "无功累计方式";
            this.ckCountWay_WG.UseVisualStyleBackColor = true;
            // 
            // cbCountWay_DL
            // 
            this.cbCountWay_DL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountWay_DL.FormattingEnabled = true;
            this.cbCountWay_DL.Location = new System.Drawing.Point(322, 86);
            this.cbCountWay_DL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCountWay_DL.Name = "cbCountWay_DL";
            this.cbCountWay_DL.Size = new System.Drawing.Size(335, 25);
            this.cbCountWay_DL.TabIndex = 6;
            // 
            // ckCountWay_DL
            // 
            this.ckCountWay_DL.AutoSize = true;
            this.ckCountWay_DL.Location = new System.Drawing.Point(56, 89);
            this.ckCountWay_DL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCountWay_DL.Name = "ckCountWay_DL";
            this.ckCountWay_DL.Size = new System.Drawing.Size(99, 21);
            this.ckCountWay_DL.TabIndex = 5;
            this.ckCountWay_DL.Text = "电量累计方式";
            this.ckCountWay_DL.UseVisualStyleBackColor = true;
            this.ckCountWay_DL.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // cbCountWay_ZXYG
            // 
            this.cbCountWay_ZXYG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountWay_ZXYG.FormattingEnabled = true;
            this.cbCountWay_ZXYG.Location = new System.Drawing.Point(322, 121);
            this.cbCountWay_ZXYG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCountWay_ZXYG.Name = "cbCountWay_ZXYG";
            this.cbCountWay_ZXYG.Size = new System.Drawing.Size(335, 25);
            this.cbCountWay_ZXYG.TabIndex = 4;
            // 
            // ckCountWay_ZXYG
            // 
            this.ckCountWay_ZXYG.AutoSize = true;
            this.ckCountWay_ZXYG.Location = new System.Drawing.Point(56, 123);
            this.ckCountWay_ZXYG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCountWay_ZXYG.Name = "ckCountWay_ZXYG";
            this.ckCountWay_ZXYG.Size = new System.Drawing.Size(123, 21);
            this.ckCountWay_ZXYG.TabIndex = 3;
            this.ckCountWay_ZXYG.Text = "正向有功累计方式";
            this.ckCountWay_ZXYG.UseVisualStyleBackColor = true;
            // 
            // txtMeterNo
            // 
            this.txtMeterNo.Location = new System.Drawing.Point(322, 53);
            this.txtMeterNo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtMeterNo.MaxLength = 10;
            this.txtMeterNo.Name = "txtMeterNo";
            this.txtMeterNo.Size = new System.Drawing.Size(335, 23);
            this.txtMeterNo.TabIndex = 2;
            this.txtMeterNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeterNo_KeyPress);
            this.txtMeterNo.Leave += new System.EventHandler(this.txtMeterNo_Leave);
            // 
            // ckMeterNumber
            // 
            this.ckMeterNumber.AutoSize = true;
            this.ckMeterNumber.Location = new System.Drawing.Point(56, 55);
            this.ckMeterNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMeterNumber.Name = "ckMeterNumber";
            this.ckMeterNumber.Size = new System.Drawing.Size(114, 21);
            this.ckMeterNumber.TabIndex = 1;
            this.ckMeterNumber.Text = "Meter Number";
            this.ckMeterNumber.UseVisualStyleBackColor = true;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = System.Drawing.Color.Blue;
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
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(727, 55);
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
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(254, 8);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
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
            // cbConstant
            // 
            this.cbConstant.AutoSize = true;
            this.cbConstant.Location = new System.Drawing.Point(56, 193);
            this.cbConstant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbConstant.Name = "cbConstant";
            this.cbConstant.Size = new System.Drawing.Size(75, 21);
            this.cbConstant.TabIndex = 32;
            this.cbConstant.Text = "脉冲常数";
            this.cbConstant.UseVisualStyleBackColor = true;
            // 
            // nudConstant
            // 
            this.nudConstant.Location = new System.Drawing.Point(324, 192);
            this.nudConstant.Maximum = new decimal(new int[] {
            8000,
            0,
            0,
            0});
            this.nudConstant.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudConstant.Name = "nudConstant";
            this.nudConstant.Size = new System.Drawing.Size(333, 23);
            this.nudConstant.TabIndex = 33;
            this.nudConstant.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // MeterPara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MeterPara";
            this.Size = new System.Drawing.Size(727, 710);
            this.Load += new System.EventHandler(this.MeterPara_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudConstant)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
