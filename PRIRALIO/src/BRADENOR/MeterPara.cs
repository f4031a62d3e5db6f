/*
 * Reads and writes a fixed set of meter parameters over a serial link, driven by the checkboxes in
 * the group box. Each button handler reads port, timing and address settings from sys.cfg,
 * configures a new Protocol object and handshakes. It then walks a fixed list of slots, and for
 * each checked slot it looks up the command row in Command_DLMS, builds a command string from
 * ClassID, the OBIS code in hex and Attribute, and reads or writes it. Results are logged through
 * the main form and written into the matching combo box, text box or numeric field. A hidden
 * button exports two command tables to an XML file as hand-built text.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IniFiles;
using Protocol;
using Database;
using System.IO;
using Encrpty;
using PRIRALIO.Properties;

using Main_BRADENOR = PRIRALIO.BRADENOR.Main_BN90001;

namespace PRIRALIO.BRADENOR
{
    public partial class MeterPara : UserControl
    {
        /// <summary>
        /// Every log call casts main back to Main_BRADENOR, so the control must be given that form.
        /// </summary>
        private Form main;
        /// <summary>
        /// Supplies every caption and log message; several keys, such as DlmsCmd500063, use the
        /// same numbers as the cmdid values in the read and write loops.
        /// </summary>
        Language lang = new Language();

        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Each checked slot runs one select on Command_DLMS through this helper to get its
        /// ClassID, Obis, Attribute, scaler, unit and data type.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Checked once per slot, after Application.DoEvents has let pending UI events run, so
        /// setting it ends a loop before its next command; each read or write resets it to false
        /// before starting.
        /// </summary>
        bool stop = false;
        MyDlg dlg = new MyDlg();
        FormatData formatdata = new FormatData();
        /// <summary>
        /// Read from the Config section in MeterPara_Load; a value containing "PLC" in any letter
        /// case makes the forward active accumulation checkbox and combo box visible.
        /// </summary>
        string MeterKind = "";

        /// <summary>
        /// canread and canwrite only set the starting Enabled state of the two buttons; m is kept
        /// as a plain Form and cast back for every log call.
        /// </summary>
        public MeterPara(Main_BRADENOR m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Copies the state of ckAll onto the checkboxes in the group box, which include ckAll
        /// itself; the designer hides several of them, so select-all leaves those unchecked.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach(Control ctl in this.gbMeterPara .Controls ) 
            {
                if (ctl is CheckBox )
                {
                    CheckBox ck  = ctl as CheckBox;
                    // Visible reads false while a control or any parent is not displayed, so only
                    // checkboxes currently on screen are changed.
                    if (ck.Visible )
                    {
                        // When ck is ckAll, the assigned value equals its current value, so
                        // CheckedChanged does not fire again and there is no recursion.
                        ck.Checked = this.ckAll.Checked;
                    }
                }
            }
        }

        /// <summary>
        /// Applies font settings, reads MeterKind, fills captions and combo items, then sets up the
        /// calculation-method list.
        /// </summary>
        private void MeterPara_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            // The same sys.cfg in the startup folder is read again by both button handlers for
            // port, timing and address settings.
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(inifile, this);

            MeterKind = inifile.ReadStrValue("Config", "MeterKind", "");
            // Fills the combo boxes and selects index 0 in each; the button handlers read
            // SelectedIndex from these boxes.
            GetLocalLanguage();
            // Index 0 is pre-payment and index 1 post-payment; the read handler maps a returned
            // 0x55 to index 0, and the write handler sends 0x55 for index 0 and 0xAA otherwise.
            cbCalcWay.Items.Clear();
            cbCalcWay.Items.Add(lang.GetLanguage("Pre-payment"));
            cbCalcWay.Items.Add(lang.GetLanguage("Post-payment"));
            cbCalcWay.SelectedIndex = 0;

            // ToUpper lets "plc" or "Plc" match as well.
            if (MeterKind.ToUpper().Contains("PLC"))
            {
                ckCountWay_ZXYG.Visible = true;
                cbCountWay_ZXYG.Visible = true;
            }
        }

        /// <summary>
        /// Item order in each combo box is part of the meter encoding: the selected index is
        /// written directly for the ZXYG, DL, digit and pulse boxes, while cbCountWay_WG indexes 0
        /// to 3 stand for codes 0, 1, 5 and 7.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("BasicParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            ckAll.Text = lang.GetLanguage("BasicParameter");
            ckMeterNumber.Text = lang.GetLanguage("DlmsCmd500000");
            ckCountWay_ZXYG.Text = lang.GetLanguage("DlmsCmd500063");
            ckCountWay_DL.Text = lang.GetLanguage("DlmsCmd500064");
            ckCountWay_WG.Text = lang.GetLanguage("DlmsCmd500065");
            ckDigiNums.Text = lang.GetLanguage("DlmsCmd500015");
            cbDevice.Text = lang.GetLanguage("DlmsCmd500054");

            cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc1"));
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc2"));
            cbCountWay_ZXYG.SelectedIndex = 0;

            cbCountWay_DL.Items.Add(lang.GetLanguage("WayDSH"));
            cbCountWay_DL.Items.Add(lang.GetLanguage("WayJDZ"));
            cbCountWay_DL.SelectedIndex = 0;

            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay0"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay1"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay2"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay3"));
            cbCountWay_WG.SelectedIndex = 0;

            // The four items come from the designer; their selected index is the value sent to and
            // read back from the meter.
            cbDigiNums.SelectedIndex = 0;

            lbIRE.Text = lang.GetLanguage("IRE");
            lbERE.Text = lang.GetLanguage("ERE");

            // The label carries a write-only suffix because the read loop has no slot for the key;
            // only the write loop sends it, under command 512007.
            ckAesKey.Text = lang.GetLanguage("AES128Key") + "("+ lang.GetLanguage("WriteOnly")+")";
            lbPwdInfo.Text = lang.GetLanguage("Need16Password");

            ckCalcWay.Text = lang.GetLanguage("DlmsCmd513021");

            cbPulse.Text = lang.GetLanguage("DlmsCmd500097");
            cmbPulse.Items.Add(lang.GetLanguage("Active"));
            cmbPulse.Items.Add(lang.GetLanguage("Reactive"));
            cmbPulse.SelectedIndex = 0;

        }

        /// <summary>
        /// Attached to both cbPulse and ckCountWay_DL in the designer; its body is empty, so
        /// toggling either box has no side effect.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key is rejected first, then released only for digits 0 to 9 or character code
            // 8 (backspace); MaxLength 11 from the designer caps the length.
            e.Handled = true;

            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar== 8)
                e.Handled = false;
        }

        /// <summary>
        /// Opens the port, handshakes, then reads each checked parameter in slot order 0 to 7,
        /// logging each attempt and filling the matching control; the port is reset and closed in
        /// finally even after a failed handshake or an exception.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //记载cfg配置文件
            #region 获取配置文件信息
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = inifile.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a non-numeric value in sys.cfg throws
            // here without touching the cursor or the button.
            int baud = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;//若点击“停止”按钮，置stop=true
            // A new Protocol object is made on every click; it opens the port from SetCom and is
            // closed again in the finally block.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.SPODES);
            #endregion

            protocol.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = inifile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = inifile.ReadStrValue("Config", "PriAddr", "32");
            string MeterAddr = inifile.ReadStrValue("Config", "MeterAddr", "");
            string pwd = inifile.ReadStrValue("Config", "Password", "");

            protocol.SetCom(port, baud);
            // PadLeft makes each address at least two characters: "5" becomes "05", the default
            // "32" stays as is, and an empty MeterAddr becomes "00".
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = pwd;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;


            string ret = "";
            FormatData formatdata = new FormatData();
            try
            {
                
                this.Cursor = Cursors.WaitCursor;
                // Disabled for the whole session and re-enabled in finally, including after the
                // early return on handshake failure.
                btnReadMeter.Enabled = false;

                ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the error text from the protocol is logged, ret is translated for the
                // dialog, and the method returns; finally still resets the meter and closes the
                // port.
                if (!protocol.ShakingHand(ref ret))
                {
                    ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                string selectsql = string.Empty;
                string cmd = string.Empty;

                // j selects both the command here and, in the second switch, the control that
                // receives the result, so the two switches must keep the same case numbers.
                for (int j = 0; j < 8; j++)
                {
                    // Lets the UI repaint and handle clicks between meter commands, since the
                    // whole loop runs on the UI thread.
                    Application.DoEvents();
                    if (stop) return; //若点击“停止”按钮，置stop=true
                    int cmdid = 0;
                    switch (j)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked)
                                continue;
                            cmdid = 500000;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black,ckMeterNumber .Text + "......");
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked)
                                continue;
                            cmdid = 500063;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, ckCountWay_ZXYG.Text + "......");
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked)
                                continue;
                            cmdid = 500064;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, ckCountWay_DL.Text + "......");
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked)
                                continue;
                            cmdid = 500065;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, ckCountWay_WG.Text + "......");
                            break;
                        case 4:
                            if (!ckDigiNums.Checked)
                                continue;
                            cmdid = 500015;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, ckDigiNums.Text + "......");
                            break;
                        case 5:
                            if (!ckCalcWay.Checked)
                                continue;
                            cmdid = 513021;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, ckCalcWay.Text + "......");
                            break;
                        case 6:
                            if (!cbPulse.Checked)
                                continue;
                            cmdid = 500197;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, cbPulse.Text + "......");
                            break;
                        case 7:
                            if (!cbDevice.Checked)
                                continue;
                            cmdid = 500054;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, cbDevice.Text + "......");
                            break;
                    }

                    selectsql = "Select * From Command_DLMS Where CmdID={0}";
                    selectsql = string.Format(selectsql, cmdid);

                    DataTable dt = database.GetTable(selectsql);
                    // A cmdid with no row is skipped after its caption has already been logged, so
                    // that log line gets no Success or Failure ending.
                    if (dt.Rows.Count == 0) continue;
                    string ReadAttribute = "";
                    int scaler = 0;
                    // The Obis column holds dotted decimal bytes; each part becomes two hex
                    // digits, so "1.0.1.8.0.255" turns into "0100010800FF". A part above 255 or
                    // not numeric makes Convert.ToByte throw.
                    selectsql = dt.Rows[0]["Obis"].ToString();
                    int cmdNo = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString()); //命令扭转换成字符串命令号
                    string[] amr = selectsql.Split('.');
                    selectsql = "";
                    for (int k = 0; k < amr.Length; k++)
                    {
                        selectsql += Convert.ToByte(amr[k]).ToString("X2");
                    }
                    // For example ClassID "0003", the hex OBIS above and Attribute "0200" give
                    // "00030100010800FF0200".
                    cmd = dt.Rows[0]["ClassID"].ToString() + selectsql + dt.Rows[0]["Attribute"].ToString();
                    // scaler and DataUnits from the table are the defaults; the register branch
                    // below can replace both with values read from the meter.
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    ReadAttribute = dt.Rows[0]["DataUnits"].ToString();
                    string classid= dt.Rows[0]["ClassID"].ToString();

                    // For classes 0003 and 0004 the value attribute 0200 is preceded by a read of
                    // attribute 0300 (scaler_unit in DLMS register classes), whose reply is parsed
                    // as "scaler,unit code".
                    if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        protocol.MeterCmd = dt.Rows[0]["ClassID"].ToString() + selectsql + "0300";

                        ret = protocol.Read();
                        if (ret == "" || ret == null)
                        {
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                            // A failed scaler read skips the value read for this slot as well.
                            continue;
                        }
                        ret = formatdata.GetDetailData_DLMS(ret);
                        string[] tempstr = ret.Split(',');
                        scaler = Convert.ToInt16(tempstr[0]);
                        ReadAttribute = formatdata.GetDlmsUnit(Convert.ToByte(tempstr[1]));
                    }


                    protocol.MeterCmd = cmd;
                    // Read returns null or an empty string on failure; either case is logged with
                    // the protocol error and the loop moves to the next slot.
                    ret = protocol.Read();
                    if (ret == "" || ret == null) 
                    { 
                        ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r"); 
                        continue; 
                    }
                    ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r"); 

                    switch (j)
                    {
                        case 0:
                            txtMeterNo.Text = formatdata.GetDetailDataWithScalerAndUnit(cmdNo, ret, scaler, ReadAttribute);
                            break;
                        case 1:
                            // The fourth character of the reply is parsed as one decimal digit and
                            // used directly as the combo index; a shorter reply or a digit past
                            // the item count throws out of the handler after finally runs.
                            cbCountWay_ZXYG.SelectedIndex = Convert.ToInt16(ret.Substring(3, 1));
                            break;
                        case 2:
                            cbCountWay_DL.SelectedIndex = Convert.ToInt16(ret.Substring(3, 1));
                            break;
                        case 3:
                            // Codes 0, 1, 5 and 7 map to indexes 0 to 3, mirroring the write
                            // mapping; any other code leaves the current selection as it was.
                            int wireCode = Convert.ToInt16(ret.Substring(3, 1));
                            if (wireCode == 0)
                                cbCountWay_WG.SelectedIndex = 0;
                            else if (wireCode == 1)
                                cbCountWay_WG.SelectedIndex = 1;
                            else if (wireCode == 5)
                                cbCountWay_WG.SelectedIndex = 2;
                            else if (wireCode == 7)
                                cbCountWay_WG.SelectedIndex = 3;
                            break;
                        case 4:
                            cbDigiNums.SelectedIndex = Convert.ToInt16(ret.Substring(3, 1));
                            break;
                        case 5:
                            ret = formatdata.GetDetailDataWithScalerAndUnit(cmdNo, ret, scaler, "");
                            // 0x55 selects pre-payment; every other byte value selects
                            // post-payment.
                            if (Convert.ToByte(ret) ==0x55)
                                cbCalcWay.SelectedIndex = 0;
                            else
                                cbCalcWay.SelectedIndex = 1;
                            break;
                        case 6:
                            ret = formatdata.GetDetailDataWithScalerAndUnit(cmdNo, ret, scaler, "");
                            // 1 selects Reactive; any other value selects Active.
                            if (Convert.ToByte(ret) == 1)
                                cmbPulse.SelectedIndex = 1;
                            else
                                cmbPulse.SelectedIndex = 0;
                            break;
                        case 7:
                            // The first two characters are dropped and the rest is parsed as hex,
                            // so a remainder "0010" gives 16; since slot 7 runs after slot 0, this
                            // overrides the address derived when txtMeterNo was filled, and a
                            // value outside 16 to 16381 makes the NumericUpDown throw.
                            nudDevice.Value = Convert.ToInt32(ret.Substring(2), 16);
                            break;
                    }

                }
            }
            finally
            {
                // The reset is sent while the port is still open; only then is it closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }


        }

        /// <summary>
        /// Validates the key length first, then opens the port, handshakes, and writes each checked
        /// parameter in slot order 0 to 8, logging each result.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //检查输入的数据格式是否正确
            if (ckAesKey.Checked)
            {
                // The key must be exactly 16 characters; MaxLength 16 blocks longer input, so this
                // check catches shorter keys before any port is opened.
                if (txtAesKey.Text.Length != 16)
                {
                    dlg.ErrorDlg("Need16Password");
                    return;
                }
            }

            //记载cfg配置文件
            #region 获取配置文件信息
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = inifile.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;//若点击“停止”按钮，置stop=true
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.SPODES);
            #endregion

            protocol.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = inifile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = inifile.ReadStrValue("Config", "PriAddr", "32");
            string MeterAddr = inifile.ReadStrValue("Config", "MeterAddr", "");
            string pwd = inifile.ReadStrValue("Config", "Password", "");

            protocol.SetCom(port, baud);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = pwd;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;

            string ret = "";
            FormatData formatdata = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;

                ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref ret))
                {
                    ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                string selectsql = string.Empty;
                string cmd = string.Empty;
                string data = string.Empty;
                // Nine slots instead of eight: slot 5 is the AES key, so calculation method, pulse
                // and device address sit at 6, 7 and 8 here, one higher than in the read loop.
                for (int j = 0; j < 9; j++)
                {
                    Application.DoEvents();
                    if (stop) return; //若点击“停止”按钮，置stop=true
                    int cmdid = 0;
                    switch (j)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked)
                                continue;
                            cmdid = 500000;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black,ckMeterNumber .Text + "......");
                            data = formatdata.AscToStrHex(txtMeterNo.Text);
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked)
                                continue;
                            cmdid = 500063;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, ckCountWay_ZXYG.Text + "......");
                            // The selected index itself, as a decimal string, is the value packed
                            // and written.
                            data = cbCountWay_ZXYG.SelectedIndex.ToString();
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked)
                                continue;
                            cmdid = 500064;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, ckCountWay_DL.Text + "......");
                            data = cbCountWay_DL.SelectedIndex.ToString();
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked)
                                continue;
                            cmdid = 500065;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, ckCountWay_WG.Text + "......");
                            // Maps indexes 0 to 3 onto codes 0, 1, 5 and 7, the reverse of the
                            // read mapping.
                            if (cbCountWay_WG.SelectedIndex == 0)
                                data = "0";
                            else if (cbCountWay_WG.SelectedIndex == 1)
                                data = "1";
                            else if (cbCountWay_WG.SelectedIndex == 2)
                                data = "5";
                            else if (cbCountWay_WG.SelectedIndex == 3)
                                data = "7";
                            break;
                        case 4:
                            if (!ckDigiNums.Checked)
                                continue;
                            cmdid = 500015;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, ckDigiNums.Text + "......");
                            data = cbDigiNums.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (!ckAesKey.Checked)
                                continue;
                            cmdid = 512007;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, ckAesKey.Text + "......");
                            data = formatdata.AscToStrHex(txtAesKey.Text);
                            break;
                        case 6:
                            if (!ckCalcWay.Checked)
                                continue;
                            cmdid = 513021;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, ckCalcWay.Text + "......");
                            // ToString on these literals gives the decimal strings "85" and "170",
                            // and these are passed to PackDlmsFormatData.
                            if (cbCalcWay.SelectedIndex == 0)
                                data = 0x55.ToString();
                            else
                                data = 0xAA.ToString();
                            break;
                        case 7:
                            if (!cbPulse.Checked)
                                continue;
                            cmdid = 500197;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, cbPulse.Text + "......");
                            data = cmbPulse.SelectedIndex.ToString();
                            break;
                        case 8:
                            if (!cbDevice.Checked)
                                continue;
                            cmdid = 500054;
                            ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, cbDevice.Text + "......");
                            // The decimal value as text, for example "16", is packed according to
                            // the row's DataType.
                            data = nudDevice.Value.ToString();
                            break;
                       
                    }
                    selectsql = "Select * From Command_DLMS Where CmdID={0}";
                    selectsql = string.Format(selectsql, cmdid);

                    DataTable dt = database.GetTable(selectsql);
                    if (dt.Rows.Count == 0) continue;

                    // DataType from the row decides how PackDlmsFormatData encodes data for this
                    // command.
                    int dltype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    selectsql = dt.Rows[0]["Obis"].ToString();
                    string[] amr = selectsql.Split('.');
                    selectsql = "";
                    for (int k = 0; k < amr.Length; k++)
                    {
                        selectsql += Convert.ToByte(amr[k]).ToString("X2");
                    }
                    cmd = dt.Rows[0]["ClassID"].ToString() + selectsql + dt.Rows[0]["Attribute"].ToString();

                    // Write_YN from the row is converted to an integer and handed to the protocol
                    // before the command and data are set.
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = cmd;

                    protocol.WriteData = formatdata.PackDlmsFormatData(data, dltype);
                    bool success = protocol.Write();

                    // A failed write is logged with the protocol error and the next slot is tried;
                    // no dialog is shown.
                    if (!success)
                    {
                        ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    ((Main_BRADENOR)(main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                }

            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            // Pads to the 11-character maximum with leading zeros, so "123" becomes "00000000123";
            // this fires TextChanged again, and the last four digits "0123" still give address
            // 139.
            txtMeterNo.Text = txtMeterNo.Text.PadLeft(11, '0');
        }

        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Derives a device address from the last four digits of the meter number plus 16, taken
        /// modulo the maximum 16381; it also runs when the read handler fills txtMeterNo.
        /// </summary>
        private void TxtMeterNo_TextChanged(object sender, EventArgs e)
        {
            string temp = txtMeterNo.Text.Trim();
            string ret = string.Empty;
            foreach (char c in temp)
            {
                if ((Convert.ToInt32(c) >= '0' && Convert.ToInt32(c) <= '9'))
                {
                    ret += c.ToString();
                }
            }
            // Only the last four digits count: "00012345678" keeps "5678", which gives 5694.
            if (ret.Length > 4)
                ret = ret.Substring(ret.Length - 4);
            try
            {
                // With at most four digits the sum lies between 16 and 10015, inside the 16 to
                // 16381 range; an empty digit string makes decimal.Parse throw and the catch uses
                // the maximum.
                nudDevice.Value = (decimal.Parse(ret) + 16) % nudDevice.Maximum;
            }
            catch
            {
                nudDevice.Value = nudDevice.Maximum;
            }
            if (nudDevice.Value == 0)
                nudDevice.Value = nudDevice.Maximum;
        }

        /// <summary>
        /// Replaced by a new DataSet on every export click and filled by NormalDataIntoLoadSet.
        /// </summary>
        System.Data.DataSet dataSet = new System.Data.DataSet();

        /// <summary>
        /// Handles the hidden button: collects Command_DLMS and Command_DLMS_Event into dataSet and
        /// writes them to 123.xml in the startup folder, showing a message box if the export
        /// throws.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            dataSet = new System.Data.DataSet();
            dataSet.DataSetName = "TableList";

            NormalDataIntoLoadSet("Select * From Command_DLMS", "DLMS");
            NormalDataIntoLoadSet("Select * From Command_DLMS_Event", "DLMS_Event");

            try
            {
                LoadDataSetToXML(dataSet, Application.StartupPath + "/123.xml");
            }
            catch (Exception ex)
            {
                MessageBox.Show("导出错误: " + ex.Message);
            }
        }

        /// <summary>
        /// Clone copies only the schema, so rows are added one by one from ItemArray; the new table
        /// name becomes the XML element name for that table.
        /// </summary>
        private void NormalDataIntoLoadSet(string sql, string tableName)
        {
            DataTable dt = database.GetTable(sql);
            DataTable dtClone = dt.Clone();
            dtClone.TableName = tableName;
            foreach (DataRow eachDataRow in dt.Rows)
            {
                dtClone.Rows.Add(eachDataRow.ItemArray);
            }
            dataSet.Tables.Add(dtClone);
        }

        /// <summary>
        /// Builds the whole document in a StringBuilder and writes it once; FileMode.Create
        /// replaces an existing file, exceptions inside the try are swallowed, and both streams are
        /// closed in finally.
        /// </summary>
        public static void LoadDataSetToXML(System.Data.DataSet dataSet, string PathFile)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.IO.FileStream f = new System.IO.FileStream(PathFile, System.IO.FileMode.Create);
            System.IO.StreamWriter w = new System.IO.StreamWriter(f, System.Text.Encoding.UTF8);
            try
            {
                // The declared encoding matches the UTF8 encoding given to the StreamWriter.
                sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n");
                // The "TableList" name set by button1_Click wraps every table; any other name
                // writes only the tags of the first table.
                if (dataSet.DataSetName == "TableList")
                {
                    sb.Append("<TableList>\r\n");
                    foreach (System.Data.DataTable dataTable in dataSet.Tables)
                    {
                        sb.Append(DataTableToXml(dataTable) + "\r\n");
                    }
                    sb.Append("</TableList>\r\n");
                }
                else
                {
                    sb.Append("<" + dataSet.Tables[0].TableName + ">");
                    DataTableToXml(dataSet.Tables[0]);
                    sb.Append("</" + dataSet.Tables[0].TableName + ">");
                }
                w.Write(sb.ToString());
                w.Flush();
            }
            catch (System.Exception)
            {
            }
            finally
            {
                w.Close();
                f.Close();
            }
        }
        /// <summary>
        /// Emits one RecordList element per row and one element per column named after it; a value
        /// whose text is empty, as DBNull gives, becomes a self-closing element.
        /// </summary>
        public static string DataTableToXml(System.Data.DataTable dt)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("<" + dt.TableName + ">\r\n");
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                sb.Append("<RecordList>\r\n");
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    if (!string.IsNullOrEmpty(dt.Rows[j][i].ToString()))
                        sb.Append("<" + dt.Columns[i].ColumnName + ">" + dt.Rows[j][i] + "</" + dt.Columns[i].ColumnName + ">\r\n");
                    else
                        sb.Append("<" + dt.Columns[i].ColumnName + "/>\r\n");
                }
                sb.Append("</RecordList>\r\n");
            }
            sb.Append("</" + dt.TableName + ">\r\n");
            return sb.ToString();
        }
    }
}
