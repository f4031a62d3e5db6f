/*
 * Reads and writes four meter display settings over a serial link: decimal digits, power-outage
 * display mode, scroll time and key-display time. Each button handler builds a Protocol from
 * sys.cfg, shakes hands, then loops over the checked items. For each item it looks up the Obis
 * code for a command ID in Command_IEC_L, reads or writes it, and logs to the owning
 * Main_Dalsanex. The Load handler must run first: it sets MeterKind and MeterProtocol, which
 * choose the protocol and two of the command IDs, and it binds the lists the two combo boxes read
 * and write through.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Protocol;
using IniFiles;
using PRIRALIO.Properties;

namespace PRIRALIO.Dalsanex {
    public partial class DisplayConfig : UserControl {
        #region .........变量声明区............

        private Language lang = new Language();
        private FormatData format = new FormatData();
        /// <summary>
        /// Message boxes for errors and for the continue-or-stop prompt after a failed item.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        private Form main;
        /// <summary>
        /// Both handlers reset this to false before starting and check it once per item, after
        /// Application.DoEvents, returning early if it is true.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the Command_IEC_L rows that map a command ID to the Obis code sent to the
        /// meter.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Meter type from sys.cfg, set in DisplayConfig_Load; compared case-insensitively with
        /// "mt302" to choose command IDs for the two time settings.
        /// </summary>
        private string MeterKind = "";
        private DataTable tabDislpayGroup = new DataTable();
        /// <summary>
        /// Protocol number passed to every new Protocol; it stays 0 until DisplayConfig_Load runs.
        /// </summary>
        private int MeterProtocol = 0;

        #endregion

        #region .........事件处理区.............
        /// <summary>
        /// m is kept as a Form but cast back to Main_Dalsanex for every log call, so the owner has
        /// to stay a Main_Dalsanex.
        /// </summary>
        public DisplayConfig(Main_Dalsanex m, bool canread, bool canwrite) {
            // Must run before the button Enabled lines, because the designer creates the buttons
            // here.
            InitializeComponent();
            main = m;
            //按照用户权限可用界面上的按钮
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }
        private void btnReadMeter_Click(object sender, EventArgs e) {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            //定义变量
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on a non-numeric entry; this happens before the try block, so
            // the button and cursor are not yet changed.
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;
            // A new Protocol is built for each click, so no port or session state carries over
            // between reads.
            Protocol.Protocol p = new Protocol.Protocol(this.MeterProtocol);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Pwd = ini.ReadStrValue("Config", "Password", "");
            p.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");
            //注意串口是否已经打开
            p.SetCom(COM, BaudRate);
            // Both addresses are zero-padded to at least two characters, e.g. "5" becomes "05";
            // longer values pass unchanged.
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            p.Password = Pwd;
            p.MeterAddr = MeterAddr;
            p.EK = null; //默认密钥
            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;
            //定义变量
            string ret = "";
            FormatData format = new FormatData();
            // Every return inside this try, whether from a failed handshake, a stop or a declined
            // prompt, still runs the finally block, which resets the meter, closes the port and
            // re-enables the button.
            try {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                //显示握手信息
                ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref ret)) {
                    ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(p.ReturnErrorInfo));
                    return;
                }
                ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string num = string.Empty;
                string ret1 = string.Empty;
                // Item i maps to a checkbox: 0 decimal digits, 1 outage display, 2 scroll time, 3
                // key-display time; unchecked items are skipped before any logging or meter
                // traffic.
                for (int i = 0; i < 4; i++) {
                    // Lets pending UI messages run between items.
                    Application.DoEvents();
                    if (stop) return;
                    int cmdID = 0;
                    switch (i) {
                        case 0: if (!this.ckDigiNums.Checked) { continue; } else {
                                cmdID = 393;
                                ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "...");
                            } break;
                        case 1: if (!this.ckDisplay.Checked) { continue; } else {
                                cmdID = 394;
                                ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Black, ckDisplay.Text + "...");
                            } break;
                        case 2: if (!this.cklunxian.Checked) { continue; } else {
                                // For MeterKind "MT302", ToLower matches and ID 406 is used; any
                                // other kind, including an empty one, uses 464.
                                if (this.MeterKind.ToLower() == "mt302") cmdID = 406; else cmdID = 464;
                                ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Black, cklunxian.Text + "...");
                            } break;
                        case 3: if (!this.ckJianxian.Checked) { continue; } else {
                                if (this.MeterKind.ToLower() == "mt302") cmdID = 407; else cmdID = 474;
                                ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Black, ckJianxian.Text + "...");

                            } break;
                    }
                    sql = "Select * From Command_IEC_L Where CmdID={0}";
                    sql = string.Format(sql, cmdID);
                    DataTable table = this.database.GetTable(sql);
                    // With no command row, the item is skipped without a success or failure entry
                    // after its "..." log text.
                    if (table.Rows.Count == 0) {
                        continue;
                    }
                    p.MeterCmd = table.Rows[0]["Obis"].ToString();
                    // The variable that held the query text is reused for the meter's reply.
                    sql = p.Read();
                    if (sql == "" || sql==null) {
                        ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        // Unless the owner is set to continue on failure, the user chooses between
                        // going to the next item and ending the whole read.
                        if (!((Main_Dalsanex)this.main).contiueOnFailure) {
                            bool ret2 = this.dlg.ConfirmDlg("操作是否继续？");
                            if (!ret2) { return; }
                        }
                        continue;
                    }
                    switch (i) {
                        // The combo is bound with ValueMember "Num", so the reply selects the
                        // entry whose Num equals the reply string.
                        case 0: this.cbDigiNums.SelectedValue = sql; break;
                        case 1: this.cmbDisplay.SelectedValue = sql; break;
                        // The reply is parsed as an integer and has to lie within the control's
                        // range of 1 to 99; any other reply counts as failure for this item only.
                        case 2: { int lx; if (!int.TryParse(sql, out lx) || lx < this.numLXTime.Minimum || lx > this.numLXTime.Maximum) { ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "\r"); continue; } this.numLXTime.Value = lx; } break;
                        case 3: { int kp; if (!int.TryParse(sql, out kp) || kp < this.nudKeyPress.Minimum || kp > this.nudKeyPress.Maximum) { ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "\r"); continue; } this.nudKeyPress.Value = kp; } break;
                    }
					((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
				}
            } finally {
                // Runs even when the handshake fails, so the meter reset and port close are
                // attempted on every exit path.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }
        private void btnWriteMeter_Click(object sender, EventArgs e) {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            //定义变量
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // Same setup as the read handler; the two differ only in what each item does after its
            // Obis code is found.
            this.stop = false;
            Protocol.Protocol p = new Protocol.Protocol(this.MeterProtocol);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Pwd = ini.ReadStrValue("Config", "Password", "");
            p.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");
            //注意串口是否已经打开
            p.SetCom(COM, BaudRate);
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            p.Password = Pwd;
            p.MeterAddr = MeterAddr;
            p.EK = null; //默认密钥
            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;
            //定义变量
            string ret = "";
            FormatData format = new FormatData();
            try {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                //显示握手信息
                ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "...");
                if (!p.ShakingHand(ref ret)) {
                    ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(p.ReturnErrorInfo));
                    return;
                }
                ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string num = string.Empty;
                string ret1 = string.Empty;
                // Declared outside the loop; each checked item sets it before use, so a skipped
                // item never sends a stale value.
                string value = string.Empty;
                for (int i = 0; i < 4; i++) {
                    Application.DoEvents();
                    if (stop) return;
                    int cmdID = 0;
                    switch (i) {
                        case 0: if (!this.ckDigiNums.Checked) { continue; } else {
                                cmdID = 393;
                                ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Black, this.ckDigiNums.Text + "...");
                                // SelectedValue is the bound Num of the chosen entry; Load selects
                                // index 0 first, so a selection exists.
                                value = this.cbDigiNums.SelectedValue.ToString();
                            } break;
                        case 1: if (!this.ckDisplay.Checked) { continue; } else {
                                cmdID = 394;
                                ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Black, this.ckDisplay.Text + "...");
                                value = this.cmbDisplay.SelectedValue.ToString();
                            } break;
                        case 2: if (!this.cklunxian.Checked) { continue; } else {
                                if (this.MeterKind.ToLower() == "mt302") cmdID = 406; else cmdID = 464;
                                ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Black, this.cklunxian.Text + "...");
                                // The whole-second value is padded to two digits, e.g. 5 becomes
                                // "05"; the 1 to 99 range keeps it at two digits.
                                value = this.numLXTime.Value.ToString().PadLeft(2, '0');
                            } break;
                        case 3: if (!this.ckJianxian.Checked) { continue; } else {
                                if (this.MeterKind.ToLower() == "mt302") cmdID = 407; else cmdID = 474;
                                ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Black, this.ckJianxian.Text + "...");
                                value = this.nudKeyPress.Value.ToString().PadLeft(2, '0');
                            } break;
                    }
                    sql = "Select * From Command_IEC_L Where CmdID={0}";
                    sql = string.Format(sql, cmdID);
                    DataTable table = this.database.GetTable(sql);
                    // A missing command row skips the item silently, as in the read handler.
                    if (table.Rows.Count == 0) {
                        continue;
                    }
                    p.MeterCmd = table.Rows[0]["Obis"].ToString();
                    // WriteData has to be set before Write, since the command and value are taken
                    // from the Protocol's properties.
                    p.WriteData = value;
                    bool ret2 = p.Write();
                    if (!ret2) {
                        ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        if (!((Main_Dalsanex)this.main).contiueOnFailure) {
                            bool ret22 = this.dlg.ConfirmDlg("操作是否继续？");
                            if (!ret22) { return; }
                        }
                        continue;
                    } else {
                        ((Main_Dalsanex)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    }
                }
            } finally {
                // Cleanup matches the read handler, but re-enables the write button.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }
        private void DisplayConfig_Load(object sender, EventArgs e) {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            // Maps the configured meter type to the protocol number both handlers pass to
            // Protocol.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            //语言转换
            GetLocalLanguage();
            // Must follow GetLocalLanguage: the bound list replaces the designer's two items, so
            // index 0 becomes the first bound entry, "8+0".
            cbDigiNums.SelectedIndex = 0;
        }
        private void ckAll_CheckedChanged(object sender, EventArgs e) {
            // Only visible checkboxes are set, so the designer-hidden ckDisplay is left alone.
            // ckAll itself is visited, but it is given its current value, so it raises no further
            // CheckedChanged.
            foreach (Control item in gbAll.Controls) {
                //判断对象类型
                if (item is CheckBox && item.Visible && item != null) {
                    ((CheckBox)item).Checked = this.ckAll.Checked;
                }
            }
        }
        #endregion

        #region .........功能函数区.............
        /// <summary>
        /// Sets the localized texts, then binds the two combo boxes to fixed lists. The read and
        /// write handlers exchange values with the meter through these bindings.
        /// </summary>
        private void GetLocalLanguage() {
            //窗体名称
            this.Text = lang.GetLanguage("LCDDisplayConfig");
            // ckAll shows the same caption as the control.
            ckAll.Text = this.Text;
            ckDigiNums.Text = lang.GetLanguage("IECLCmd335");
            cklunxian.Text = lang.GetLanguage("IECLCmd406");
            ckJianxian.Text = lang.GetLanguage("IECLCmd407");
            //按钮的文字
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            lbdisplay.Text = lang.GetLanguage("Power Outage Display Mode");
            this.textBox1.Text = lang.GetLanguage("Manual Mode");
            
            // Each entry pairs a label such as "7+1" with a two-character code such as "71"; the
            // combo shows ChineseName and uses Num as its value.
            List<SinglePhaseBasicIEC.DSTset> ds = new List<SinglePhaseBasicIEC.DSTset>();
            ds.Add(new SinglePhaseBasicIEC.DSTset("8+0", "80"));
            ds.Add(new SinglePhaseBasicIEC.DSTset("7+1", "71"));
            ds.Add(new SinglePhaseBasicIEC.DSTset("6+2", "62"));
            ds.Add(new SinglePhaseBasicIEC.DSTset("5+3", "53"));

            // DisplayMember and ValueMember are set after DataSource; until then the combo may
            // briefly show the entries' default text.
            this.cbDigiNums.DataSource = ds;
            this.cbDigiNums.DisplayMember = "ChineseName";
            this.cbDigiNums.ValueMember = "Num";

            List<SinglePhaseBasicIEC.DSTset> ds2 = new List<SinglePhaseBasicIEC.DSTset>();
            // Codes "00" to "02" are matched against read replies and sent on write for the outage
            // display mode, whose controls are hidden in the designer.
            ds2.Add(new SinglePhaseBasicIEC.DSTset("Manual Mode", "00"));
            ds2.Add(new SinglePhaseBasicIEC.DSTset("Display On", "01"));
            ds2.Add(new SinglePhaseBasicIEC.DSTset("Display Off", "02"));

            this.cmbDisplay.DataSource = ds2;
            this.cmbDisplay.DisplayMember = "ChineseName";
            this.cmbDisplay.ValueMember = "Num";

        }
        #endregion
    }
}
