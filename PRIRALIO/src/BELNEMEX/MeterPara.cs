/*
 * Reads and writes a few basic meter settings over a serial link, with a user control showing one
 * tick box per setting. Load takes the meter kind from sys.cfg and turns it into the protocol
 * number. The read and write click handlers each load the port settings again and build a fresh
 * Protocol. Each then handshakes and, for every ticked item, looks up that item's OBIS code in the
 * Command_IEC_L table by command ID. It sends the read or write, logs the outcome in the owning
 * Main_BELNEMEX window, and always resets the meter and closes the port. The handlers share the
 * stop flag and the protocol number, which Load must have set before any click.
 */
using Database;
using IniFiles;
using PRIRALIO.SinglePhaseBasicIEC;
using Protocol;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
namespace PRIRALIO.BELNEMEX
{
    /// <summary>
    /// 表基本參數相關
    /// </summary>
    public class MeterPara : UserControl
    {
        /// <summary>
        /// Stored as Form but cast to Main_BELNEMEX for every log line; the constructor only
        /// accepts a Main_BELNEMEX, so those casts hold.
        /// </summary>
        private Form main;
        private Panel panel1;
        private GroupBox gbMeterPara;
        private Panel panel2;
        private CheckBox ckAll;
        private Button btnStop;
        private Button btnReadMeter;

        private TextBox txtMeterNo;
        private CheckBox ckMeterNumber;

        private Button btnWriteMeter;
        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Queried once per ticked item during reading and writing, to fetch the OBIS code for that
        /// item's command ID.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Turns resource keys into display text for labels and log lines, including the error key
        /// that the protocol reports through ReturnErrorInfo.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Checked before each item in the read and write loops and set back to false at the start
        /// of each click.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Shows the handshake error to the user after it has been logged.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        private FormatData formatdata = new FormatData();
        /// <summary>
        /// Stays 0 until MeterPara_Load runs; every Protocol built by the click handlers is
        /// constructed with this number.
        /// </summary>
        private int MeterProtocol = 0;
        private string MeterKind = "";
        private TextBox txtActiveConstant;
        private CheckBox cbActiveConstant;
        private TextBox txtVersion;
        private CheckBox cbProgramVersion;
        private TextBox txtReactiveConstant;
        private CheckBox cbReactiveConstant;

        /// <summary>
        /// The measurement mode box and its list are hidden by the designer, so select-all does not
        /// tick them, but both loops still handle them whenever they are ticked.
        /// </summary>
        private CheckBox ckMM;
        private ComboBox cmbMM;
        private CheckBox ckPassword;
        private TextBox txtPassword;
        private Label lbReadOnly;
        private System.ComponentModel.IContainer components = null;
        #region 

        /// <summary>
        /// canread and canwrite only enable or disable the two buttons; the protocol work does not
        /// check them again.
        /// </summary>
        public MeterPara(Main_BELNEMEX m, bool canread, bool canwrite)
        {
            // The buttons exist only after InitializeComponent, so it must run before their
            // Enabled flags are set.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        #endregion

        /// <summary>
        /// Runs on every change of the select-all box and copies its state to the item boxes in the
        /// same group.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox ck = c as CheckBox;
                // Only visible check boxes follow the select-all box, so the hidden items
                // (measurement mode, pulse constants, version) keep their own state; ckAll sits in
                // the same group but assigning its own value raises no further change event.
                if (ck != null && ck.Visible) ck.Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Runs once when the control is first loaded, before the user can press read or write.
        /// </summary>
        private void MeterPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // sys.cfg is read from the folder of the executable.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // A missing MeterKind entry yields an empty string, and that empty string is passed on
            // to the protocol lookup.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            // The protocol number comes from the meter kind in sys.cfg; each read or write builds
            // a new Protocol with it.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
        }

        /// <summary>
        /// 獲取選擇語言后切換的本語言
        /// </summary>
        private void GetLocalLanguage()
        {
            // Each call looks up one key in the active language. The list built below is rebuilt
            // from scratch, so the entries carry the current language's names.
            this.Text = lang.GetLanguage("BasicParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("BasicParameter");
            ckMeterNumber.Text = lang.GetLanguage("IECLCmd2");
            cbProgramVersion.Text = lang.GetLanguage("IECLCmd3");
            cbActiveConstant.Text = lang.GetLanguage("IECLCmd4");
            cbReactiveConstant.Text = lang.GetLanguage("IECLCmd5");
            ckMM.Text = lang.GetLanguage("Measurement Mode");
            // This replaces the text set from IECLCmd2 a few lines up, so the meter number box
            // shows the IECLCmd439 label.
            ckMeterNumber.Text = lang.GetLanguage("IECLCmd439");
            ckPassword.Text = lang.GetLanguage("ChangePwd");
            lbReadOnly.Text = lang.GetLanguage("WriteOnly");
            List<DSTset> lst = new List<DSTset>();
            lst.Add(new DSTset(lang.GetLanguage("MeasurementMode4"), "01"));
            lst.Add(new DSTset(lang.GetLanguage("MeasurementMode5"), "09"));
            lst.Add(new DSTset(lang.GetLanguage("MeasurementMode6"), "0D"));
            // The list shows ChineseName and carries Num, which is the code exchanged with the
            // meter for measurement mode.
            cmbMM.DataSource = lst;
            cmbMM.DisplayMember = "ChineseName";
            cmbMM.ValueMember = "Num";
        }

        /// <summary>
        /// Marks every key as handled first, then releases only the allowed ones, so any key not
        /// listed is dropped.
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            // Only the digits 0 to 9 (codes 48 to 57) and backspace (8) are let through; every
            // other key is swallowed.
            if ((e.KeyChar >= 48 && e.KeyChar <= 57) || e.KeyChar == 8) e.Handled = false;
        }

        /// <summary>
        /// Reads every ticked item from the meter, one request per item, after a single handshake.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Only the ticked meter number and program version boxes are blanked, so an item whose
            // read fails shows empty instead of an old value; other boxes keep their text until a
            // successful read replaces them.
            this.ClearData();

            // The port settings are read from sys.cfg again on each click, so edits to the file
            // apply to the next read without reloading the control.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            // A non-numeric value in sys.cfg throws here, before the try block, so no handshake is
            // attempted.
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared on every click so a stop from an earlier run does not end this one.
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol); //協議
            // Accepts "True" or "False" in any letter case; any other text throws.
            protocol.RS485 = Convert.ToBoolean( ini.ReadStrValue("COM", "RS485", "False"));

            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17"); //主站地址
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Pwd = ini.ReadStrValue("Config", "Password", "");
            protocol.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");//Password_IEC62056=11111111 年份;月日;時分

            // The port is configured before the addresses and password, and both must be set
            // before ShakingHand opens the exchange.
            protocol.SetCom(COM, baudrate);
            // Both addresses are padded to at least two characters, e.g. "5" becomes "05".
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = Pwd;
            protocol.MeterAddr = meterAddr;
            // The key string is cleared for each new Protocol, so nothing from an earlier session
            // is reused.
            protocol.EK = null;//加密串初始化
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waittingTime;
            // Filled by ShakingHand through ref with the meter's handshake reply.
            string strMeterCmd = ""; //保存表地址
            FormatData fData = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The button stays disabled while DoEvents runs inside the loop, so a second click
                // cannot start another read on the same port.
                this.btnReadMeter.Enabled = false;
                ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Every item needs a successful handshake first; on failure the error is logged,
                // shown in a dialog, and nothing is read.
                if (!protocol.ShakingHand(ref strMeterCmd))
                {
                    ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
                    // Returning here still runs the finally block below, which resets the meter
                    // and closes the port.
                    return;
                }
                ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string str = string.Empty;
                string strData = string.Empty;
                // Items are handled in a fixed order: meter number (command 439), measurement mode
                // (391), password (440), active pulse constant (4).
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    // DoEvents lets the window handle clicks between items; the stop flag is
                    // checked only here, so an item already sent to the meter is finished before
                    // stopping.
                    if (this.stop) return;
                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            // This continue applies to the for loop, so an unticked item skips
                            // both the table lookup and the request.
                            if (!ckMeterNumber.Checked) continue;
                            cmdID = 439;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "...");
                            break; //電表地址
                        case 1:
                            if (!ckMM.Checked) continue;
                            cmdID = 391;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, ckMM.Text + "...");
                            break;
                        case 2:
                            if (!ckPassword.Checked) continue;
                            cmdID = 440;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, "P.01=" + ckPassword.Text + ":");
                            break;
                        case 3:
                            if (!cbActiveConstant.Checked) continue;
                            cmdID = 4;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, cbActiveConstant.Text + "......");
                            break; //有功脉冲常数
                    }
                    // The command ID is an int formatted into the query, e.g. 439 gives "Select *
                    // From Command_IEC_L Where CmdID=439".
                    str = "Select * From Command_IEC_L Where CmdID={0}";
                    str = string.Format(str, cmdID);
                    DataTable dt1 = database.GetTable(str);
                    // With no command row for this ID the item is skipped silently: its "..." log
                    // line gets no success or failure ending.
                    if (dt1.Rows.Count == 0)
                        continue;
                    // Only the first matching row is used. Its Obis text tells the protocol which
                    // register the next Read targets.
                    protocol.MeterCmd = dt1.Rows[0]["Obis"].ToString();
                    // Returns the reply as text, or empty or null when the request fails.
                    str = protocol.Read();
                    // An empty or null reply counts as a failure; the item's box keeps whatever it
                    // had and the loop moves on to the next item.
                    if (str == "" || str == null)
                    {
                        ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                        continue;
                    }
                    ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    //數據
                    switch (i)
                    {
                        case 0:
                            // Shown as 12 digits, e.g. a reply of "1234" becomes "000000001234".
                            txtMeterNo.Text = str.PadLeft(12, '0');
                            break;
                        case 1:
                            // The reply text must equal one of the bound Num codes for the list to
                            // show a matching entry.
                            cmbMM.SelectedValue = str;
                            break;
                        case 2:
                            // The reply is shown as it comes back, with no padding, unlike the
                            // meter number.
                            txtPassword.Text = str;
                            break;
                        case 3:
                            txtActiveConstant.Text = str;
                            break;
                    }
                }
            }
            finally
            {
                // Runs after a handshake failure, a stop or an exception too, so the meter is
                // reset and the serial port closed after every read attempt.
                protocol.ResetMeter();
                protocol.CloseCom();
                // The cursor and button are restored last, whatever path left the try block.
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes the ticked items from the boxes to the meter; it uses the same setup and
        /// handshake as reading but blanks no boxes first.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol); //協議
            protocol.RS485 = Convert.ToBoolean( ini.ReadStrValue("COM", "RS485", "False"));

            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17"); //主站地址
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Pwd = ini.ReadStrValue("Config", "Password", "");
            protocol.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");//Password_IEC62056=11111111 年份;月日;時分

            protocol.SetCom(COM, baudrate);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = Pwd;
            protocol.MeterAddr = meterAddr;
            protocol.EK = null;//加密串初始化
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waittingTime;
            string strMeterCmd = ""; //保存表地址
            FormatData fData = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabled for the same reason as during reading: DoEvents inside the loop would
                // otherwise accept a second click.
                this.btnWriteMeter.Enabled = false;
                ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref strMeterCmd))
                {
                    ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
                    // Leaves through the finally block, so the port is still closed after a failed
                    // handshake.
                    return;
                }
                ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string str = string.Empty;
                string strData = string.Empty;
                string txtOldValue = string.Empty; //原表中數據
                // Only three items can be written: meter number, measurement mode and password;
                // the active pulse constant is read-only here.
                for (int i = 0; i < 3; i++)
                {
                    Application.DoEvents();
                    if (this.stop) return;
                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked) continue;
                            // The meter number is written through command 2 but read through
                            // command 439; both take their OBIS code from Command_IEC_L.
                            cmdID = 2;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "...");
                            // Sent as 12 digits, matching the box's MaxLength, e.g. "123" goes out
                            // as "000000000123".
                            txtOldValue = txtMeterNo.Text.PadLeft(12, '0');
                            break;
                        case 1:
                            if (!ckMM.Checked) continue;
                            cmdID = 391;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, ckMM.Text + "...");
                            // The value is the Num of the selected list entry, one of the three
                            // codes bound in GetLocalLanguage.
                            txtOldValue = cmbMM.SelectedValue.ToString();
                            break;
                        case 2:
                            if (!ckPassword.Checked) continue;
                            cmdID = 440;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, "P.01=" + ckPassword.Text + ":");
                            // Sent as at least 6 digits, e.g. "42" goes out as "000042"; longer
                            // text is sent unchanged.
                            txtOldValue = txtPassword.Text.PadLeft(6, '0');
                            break;
                    }

                    str = "Select * From Command_IEC_L Where CmdID={0}";
                    str = string.Format(str, cmdID);
                    // Looked up per item just as in reading. A missing row skips the write with no
                    // success or failure line logged.
                    DataTable dt1 = database.GetTable(str);
                    if (dt1.Rows.Count == 0)
                        continue;
                    protocol.MeterCmd = dt1.Rows[0]["Obis"].ToString();

                    // Each item overwrites WriteData before its write, so no value carries over to
                    // the next item.
                    protocol.WriteData = txtOldValue;

                    // A failed write is logged and the loop continues with the next ticked item;
                    // nothing is retried or rolled back.
                    bool result = protocol.Write();
                    // Success or failure is judged only by the bool that Write returns. The meter
                    // is not read back to confirm the value.
                    if (result == false)
                    {
                        ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    }
                    else ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }
            }
            finally
            {
                // Same as after reading: the meter is reset and the port closed even when the loop
                // returns early or a write throws.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Runs whenever focus leaves the box, even if the text did not change; an empty box
        /// becomes "00000000".
        /// </summary>
        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            // Pads to 8 digits on leaving the box, e.g. "123" becomes "00000123"; longer entries
            // up to 12 digits are left as typed.
            txtMeterNo.Text = txtMeterNo.Text.PadLeft(8, '0');
        }

        /// <summary>
        /// 清除已經被選中的文本行的數據
        /// </summary>
        private void ClearData()
        {
            // Blanks the meter number box when its item is ticked, then the program version box
            // when its item is ticked.
            for (int i = 0; i < 2; i++)
            {
                switch (i)
                {
                    case 0:
                        if (!ckMeterNumber.Checked) continue;
                        txtMeterNo.Text = "";
                        break;
                    case 1:
                        if (!cbProgramVersion.Checked) continue;
                        txtVersion.Text = "";
                        break;
                    case 2:
                        if (!cbActiveConstant.Checked) continue;
                        break;
                    case 3:
                        if (!cbReactiveConstant.Checked) continue;
                        break;
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposal of the components container happens only on an explicit Dispose, not from
            // the finalizer path.
            if (disposing)
            {
                // The field starts as null and is disposed only if something has assigned a
                // container to it.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class then disposes the child controls and the control's own handle.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.lbReadOnly = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.ckPassword = new System.Windows.Forms.CheckBox();
            this.cmbMM = new System.Windows.Forms.ComboBox();
            this.ckMM = new System.Windows.Forms.CheckBox();
            this.txtActiveConstant = new System.Windows.Forms.TextBox();
            this.cbActiveConstant = new System.Windows.Forms.CheckBox();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.cbProgramVersion = new System.Windows.Forms.CheckBox();
            this.txtReactiveConstant = new System.Windows.Forms.TextBox();
            this.cbReactiveConstant = new System.Windows.Forms.CheckBox();
            this.txtMeterNo = new System.Windows.Forms.TextBox();
            this.ckMeterNumber = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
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
            this.panel1.Size = new System.Drawing.Size(727, 415);
            this.panel1.TabIndex = 0;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.lbReadOnly);
            this.gbMeterPara.Controls.Add(this.txtPassword);
            this.gbMeterPara.Controls.Add(this.ckPassword);
            this.gbMeterPara.Controls.Add(this.cmbMM);
            this.gbMeterPara.Controls.Add(this.ckMM);
            this.gbMeterPara.Controls.Add(this.txtActiveConstant);
            this.gbMeterPara.Controls.Add(this.cbActiveConstant);
            this.gbMeterPara.Controls.Add(this.txtVersion);
            this.gbMeterPara.Controls.Add(this.cbProgramVersion);
            this.gbMeterPara.Controls.Add(this.txtReactiveConstant);
            this.gbMeterPara.Controls.Add(this.cbReactiveConstant);
            this.gbMeterPara.Controls.Add(this.txtMeterNo);
            this.gbMeterPara.Controls.Add(this.ckMeterNumber);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 61);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(727, 354);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(255, 70);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(191, 21);
            this.txtPassword.TabIndex = 42;
            // 
            // ckPassword
            // 
            this.ckPassword.AutoSize = true;
            this.ckPassword.Location = new System.Drawing.Point(56, 73);
            this.ckPassword.Name = "ckPassword";
            this.ckPassword.Size = new System.Drawing.Size(74, 19);
            this.ckPassword.TabIndex = 41;
            this.ckPassword.Text = "设置密码";
            this.ckPassword.UseVisualStyleBackColor = true;
            // 
            // cmbMM
            // 
            this.cmbMM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMM.FormattingEnabled = true;
            this.cmbMM.Location = new System.Drawing.Point(239, 231);
            this.cmbMM.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbMM.Name = "cmbMM";
            this.cmbMM.Size = new System.Drawing.Size(191, 23);
            this.cmbMM.TabIndex = 40;
            this.cmbMM.Visible = false;
            // 
            // ckMM
            // 
            this.ckMM.AutoSize = true;
            this.ckMM.Location = new System.Drawing.Point(56, 235);
            this.ckMM.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMM.Name = "ckMM";
            this.ckMM.Size = new System.Drawing.Size(135, 19);
            this.ckMM.TabIndex = 38;
            this.ckMM.Text = "Measurement Mode";
            this.ckMM.UseVisualStyleBackColor = true;
            this.ckMM.Visible = false;
            // 
            // txtActiveConstant
            // 
            this.txtActiveConstant.Location = new System.Drawing.Point(255, 99);
            this.txtActiveConstant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtActiveConstant.MaxLength = 50;
            this.txtActiveConstant.Name = "txtActiveConstant";
            this.txtActiveConstant.Size = new System.Drawing.Size(191, 21);
            this.txtActiveConstant.TabIndex = 37;
            this.txtActiveConstant.Visible = false;
            // 
            // cbActiveConstant
            // 
            this.cbActiveConstant.AutoSize = true;
            this.cbActiveConstant.Location = new System.Drawing.Point(56, 99);
            this.cbActiveConstant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbActiveConstant.Name = "cbActiveConstant";
            this.cbActiveConstant.Size = new System.Drawing.Size(141, 19);
            this.cbActiveConstant.TabIndex = 36;
            this.cbActiveConstant.Text = "Active pulse constant";
            this.cbActiveConstant.UseVisualStyleBackColor = true;
            this.cbActiveConstant.Visible = false;
            // 
            // txtVersion
            // 
            this.txtVersion.Location = new System.Drawing.Point(322, 262);
            this.txtVersion.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtVersion.MaxLength = 7;
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new System.Drawing.Size(335, 21);
            this.txtVersion.TabIndex = 35;
            this.txtVersion.Visible = false;
            // 
            // cbProgramVersion
            // 
            this.cbProgramVersion.AutoSize = true;
            this.cbProgramVersion.Location = new System.Drawing.Point(56, 265);
            this.cbProgramVersion.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbProgramVersion.Name = "cbProgramVersion";
            this.cbProgramVersion.Size = new System.Drawing.Size(163, 19);
            this.cbProgramVersion.TabIndex = 34;
            this.cbProgramVersion.Text = "Program version number";
            this.cbProgramVersion.UseVisualStyleBackColor = true;
            this.cbProgramVersion.Visible = false;
            // 
            // txtReactiveConstant
            // 
            this.txtReactiveConstant.Location = new System.Drawing.Point(322, 291);
            this.txtReactiveConstant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtReactiveConstant.MaxLength = 8;
            this.txtReactiveConstant.Name = "txtReactiveConstant";
            this.txtReactiveConstant.Size = new System.Drawing.Size(335, 21);
            this.txtReactiveConstant.TabIndex = 33;
            this.txtReactiveConstant.Visible = false;
            // 
            // cbReactiveConstant
            // 
            this.cbReactiveConstant.AutoSize = true;
            this.cbReactiveConstant.Location = new System.Drawing.Point(56, 294);
            this.cbReactiveConstant.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbReactiveConstant.Name = "cbReactiveConstant";
            this.cbReactiveConstant.Size = new System.Drawing.Size(157, 19);
            this.cbReactiveConstant.TabIndex = 32;
            this.cbReactiveConstant.Text = "Reactive pulse constant";
            this.cbReactiveConstant.UseVisualStyleBackColor = true;
            this.cbReactiveConstant.Visible = false;
            // 
            // txtMeterNo
            // 
            this.txtMeterNo.Location = new System.Drawing.Point(255, 44);
            this.txtMeterNo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtMeterNo.MaxLength = 12;
            this.txtMeterNo.Name = "txtMeterNo";
            this.txtMeterNo.Size = new System.Drawing.Size(191, 21);
            this.txtMeterNo.TabIndex = 2;
            this.txtMeterNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeterNo_KeyPress);
            this.txtMeterNo.Leave += new System.EventHandler(this.txtMeterNo_Leave);
            // 
            // ckMeterNumber
            // 
            this.ckMeterNumber.AutoSize = true;
            this.ckMeterNumber.Location = new System.Drawing.Point(56, 46);
            this.ckMeterNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMeterNumber.Name = "ckMeterNumber";
            this.ckMeterNumber.Size = new System.Drawing.Size(104, 19);
            this.ckMeterNumber.TabIndex = 1;
            this.ckMeterNumber.Text = "Meter Number";
            this.ckMeterNumber.UseVisualStyleBackColor = true;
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
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(727, 61);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(134, 15);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 32);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(254, 15);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 32);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(14, 15);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 32);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // lbReadOnly
            // 
            this.lbReadOnly.AutoSize = true;
            this.lbReadOnly.Location = new System.Drawing.Point(185, 74);
            this.lbReadOnly.Name = "lbReadOnly";
            this.lbReadOnly.Size = new System.Drawing.Size(41, 15);
            this.lbReadOnly.TabIndex = 43;
            this.lbReadOnly.Text = "label1";
            // 
            // MeterPara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MeterPara";
            this.Size = new System.Drawing.Size(727, 415);
            this.Tag = "MeterPara";
            this.Load += new System.EventHandler(this.MeterPara_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
