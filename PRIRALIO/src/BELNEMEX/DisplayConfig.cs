/*
 * A WinForms user control that reads and writes four LCD display settings on a meter through the
 * Protocol class. Load reads the meter kind from sys.cfg, turns it into the protocol number and
 * binds the two combo boxes to code lists. Each button rebuilds a Protocol object from sys.cfg,
 * performs the handshake, then runs four fixed steps. Each checked step looks up its row in
 * Command_IEC_L and sends that row's Obis through Read or Write. Results go to the host's log, and
 * read values also go back into the controls. Both handlers depend on MeterProtocol, which Load
 * sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Protocol;
using IniFiles;
using Database;
using PRIRALIO.SinglePhaseBasicIEC;
using PRIRALIO.BELNEMEX;

namespace PRIRALIO.BELNEMEX
{
    /// <summary>
    /// User control that reads and writes four LCD display settings over a serial link: decimal
    /// digit layout, power-outage display mode, scroll time and key-press display time.
    /// </summary>
    public class DisplayConfig : UserControl
    {
        private Form main;

        private Button btnWriteMeter;
        private GroupBox gbAll;
        private CheckBox ckAll;
        private Panel panel2;
        private Button btnReadMeter;
        private CheckBox ckDisplay;
        private ComboBox cbDigiNums;
        private CheckBox ckDigiNums;
        private ComboBox cmbDisplay;
        private Label lbdisplay;
        private TextBox textBox1;
        private Label label2;
        private Label label1;
        private NumericUpDown nudKeyPress;
        private NumericUpDown numLXTime;
        private CheckBox ckJianxian;
        private CheckBox cklunxian;

        /// <summary>
        /// Translates resource keys, including the check box captions that are passed back in when
        /// the handlers log.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the modal error dialog after a failed handshake.
        /// </summary>
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Cleared at the start of each button handler and tested before each step. When it is true
        /// the handler returns, and its finally block still resets the meter and closes the port.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Queried once per checked step for the Command_IEC_L row of that step's command id.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Read from sys.cfg in Load and used only to look up MeterProtocol.
        /// </summary>
        private string MeterKind = "";
        private DataTable tabDislpayGroup = new DataTable();

        /// <summary>
        /// Protocol number passed to every new Protocol object. It stays 0 until Load has run.
        /// </summary>
        int MeterProtocol = 0;

        private IContainer components = null;

        /// <summary>
        /// The host must be a Main_BELNEMEX, because every log call casts main back to that type.
        /// canread and canwrite only enable or disable the two buttons.
        /// </summary>
        public DisplayConfig(Main_BELNEMEX m, bool canread, bool canwrite)
        {
            // This must come first, because the buttons it enables or disables do not exist until
            // InitializeComponent creates them.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        private void DisplayConfig_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles m_IniFile = new IniFiles.IniFiles();
            // The config file is always the sys.cfg in the application's startup folder. Both
            // button handlers read the same file again.
            m_IniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = m_IniFile.ReadStrValue("Config", "MeterKind", "");
            // The protocol number is fixed at load time, so a MeterKind change in sys.cfg takes
            // effect only when the control is loaded again.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            GetLocalLanguage();
            // This has to run after GetLocalLanguage, which binds the list. Index 0 is the "8+0"
            // entry.
            cbDigiNums.SelectedIndex = 0;
        }

        /// <summary>
        /// Sets translated captions, then binds both combo boxes to lists of DSTset pairs, with the
        /// caption as the display member and the meter code as the value member.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("LCDDisplayConfig");
            // The select-all box shows the same caption as the control itself.
            ckAll.Text = this.Text;
            ckDigiNums.Text = lang.GetLanguage("IECLCmd335");// 小数位数
            cklunxian.Text = lang.GetLanguage("IECLCmd406");//轮显时间
            ckJianxian.Text = lang.GetLanguage("IECLCmd407");// 键显时间
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            lbdisplay.Text = lang.GetLanguage("Power Outage Display Mode");
            textBox1.Text = lang.GetLanguage("Manual Mode");

            // The display text gives integer+decimal digits and Num joins them. For example "7+1"
            // is sent and matched as "71".
            List<DSTset> CBBDigiNums = new List<DSTset>();
            CBBDigiNums.Add(new DSTset("8+0", "80"));
            CBBDigiNums.Add(new DSTset("7+1", "71"));
            CBBDigiNums.Add(new DSTset("6+2", "62"));
            CBBDigiNums.Add(new DSTset("5+3", "53"));
            // Binding the list replaces the two items the designer added, so only these four codes
            // can be chosen or matched.
            cbDigiNums.DataSource = CBBDigiNums;
            cbDigiNums.DisplayMember = "ChineseName";
            // SelectedValue then returns the Num string. The read handler assigns to it and the
            // write handler reads it.
            cbDigiNums.ValueMember = "Num";

            // Outage-mode codes are sent and matched as the two-character strings "00", "01" and
            // "02". These captions are shown as written and are not passed through lang.
            List<DSTset> CBBDisplay = new List<DSTset>();
            CBBDisplay.Add(new DSTset("Manual Mode", "00"));
            CBBDisplay.Add(new DSTset("Display On", "01"));
            CBBDisplay.Add(new DSTset("Display Off", "02"));
            cmbDisplay.DataSource = CBBDisplay;
            cmbDisplay.DisplayMember = "ChineseName";
            cmbDisplay.ValueMember = "Num";
        }

        /// <summary>
        /// Reads each checked setting from the meter in the fixed step order and copies valid
        /// replies into the matching controls. The port is opened and closed within this one click.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles m_IniFile = new IniFiles.IniFiles();
            m_IniFile.IniFileName = Application.StartupPath + "\\sys.cfg";

            string com = m_IniFile.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(m_IniFile.ReadStrValue("COM", "BaudRate", "1200"));
            // Convert.ToInt32 throws FormatException when the config holds a non-numeric value,
            // before the port is touched.
            int SleepTimer = Convert.ToInt32(m_IniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTimer = Convert.ToInt32(m_IniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoop = Convert.ToUInt32(m_IniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol m_Protocol = new Protocol.Protocol(MeterProtocol);
            // Convert.ToBoolean accepts only "True" or "False" in any letter case, so any other
            // text in RS485 throws before the port is used.
            m_Protocol.RS485 = Convert.ToBoolean(m_IniFile.ReadStrValue("COM", "RS485", "False"));
            string meterno = m_IniFile.ReadStrValue("Config", "MeterNo", "");
            string priaddr = m_IniFile.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = m_IniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = m_IniFile.ReadStrValue("Config", "Password", "");
            m_Protocol.Password_IEC62056 = m_IniFile.ReadStrValue("Config", "Password_IEC62056", "");
            m_Protocol.SetCom(com, baudrate);
            // A one-digit address is padded, so "5" becomes "05". An empty MeterAddr is sent as
            // "00" here, but MeterAddr itself stays unpadded.
            m_Protocol.SetPara(priaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
            m_Protocol.Password = password;
            m_Protocol.MeterAddr = meterAddr;
            m_Protocol.EK = null;
            m_Protocol.SleeppingTime = SleepTimer;
            m_Protocol.WaittingTime = WaitTimer;

            // Passed by ref to ShakingHand. Its contents are not used afterwards in this handler.
            string RevStr = "";
            FormatData format = new FormatData();

            try
            {
                // Every exit after this point goes through finally, including the handshake
                // failure, a stop and a conversion exception. That resets the meter, closes the
                // port and restores the cursor.
                this.Cursor = Cursors.WaitCursor;
                // While DoEvents pumps messages, a disabled button cannot start a second read
                // session on the same port.
                this.btnReadMeter.Enabled = false;

                ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!m_Protocol.ShakingHand(ref RevStr))
                {
                    ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_Protocol.ReturnErrorInfo) + ")\r");
                    // The error is both logged and shown in a dialog. The return still goes
                    // through finally.
                    dlg.ErrorDlg(lang.GetLanguage(m_Protocol.ReturnErrorInfo));
                    return;
                }
                ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string str = string.Empty;
                string CmdType = string.Empty;
                // The step order is fixed: 0 digit layout, 1 outage mode, 2 scroll time, 3
                // key-press time. Unchecked items are skipped.
                for (int j = 0; j < 4; j++)
                {
                    // This pumps UI messages between steps so the form repaints and stop can be
                    // checked.
                    Application.DoEvents();
                    if (stop)
                        return;

                    // Every value of j from 0 to 3 has a case, so each step either sets an id or
                    // moves on to the next j.
                    int cmdid = 0;
                    switch (j)
                    {
                        case 0:
                            if (!ckDigiNums.Checked)
                                continue;
                            // Ids 393 and 394 are used by both the read and the write handlers.
                            cmdid = 393; 
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage(ckDigiNums.Text) + "...");
                            break;
                        case 1:
                            // ckDisplay is hidden and ckAll skips hidden boxes, so this step runs
                            // only if something else checks it.
                            if (!ckDisplay.Checked)
                                continue;
                            cmdid = 394;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage(ckDisplay.Text) + "...");
                            break;
                        case 2:
                            if (!cklunxian.Checked)
                                continue;
                            // The read steps use their own command ids. Only the Obis column of
                            // the matching Command_IEC_L row is used.
                            cmdid = 464;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage(cklunxian.Text) + "...");
                            break;
                        case 3:
                            if (!ckJianxian.Checked)
                                continue;
                            cmdid = 474;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage(ckJianxian.Text) + "...");
                            break;
                    }
                    // The id is formatted in as an integer. If several rows share it, only the
                    // first row's Obis is used.
                    str = "Select * From Command_IEC_L Where CmdID={0}";
                    str = string.Format(str, cmdid);
                    DataTable tabCmd = database.GetTable(str);
                    // A missing command row skips the item silently, so its "..." log line gets no
                    // result.
                    if (tabCmd.Rows.Count == 0)
                        continue;
                    m_Protocol.MeterCmd = tabCmd.Rows[0]["Obis"].ToString();

                    // Read returns the meter's reply as a string, with no further parsing for
                    // steps 0 and 1.
                    str = m_Protocol.Read();
                    // A null or empty reply counts as failure for this item only. The remaining
                    // items are still read.
                    if (str == "" || str == null)
                    {
                        ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_Protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    switch (j)
                    {
                        case 0:
                            // The reply has to equal one of the Num codes, for example "62", for
                            // an entry to be chosen.
                            cbDigiNums.SelectedValue = str;
                            break;
                        case 1:
                            // An outage-mode reply has to equal "00", "01" or "02" to select an
                            // entry.
                            cmbDisplay.SelectedValue = str;
                            break;
                        case 2:
                            // The control accepts only 3 to 99. An out-of-range or non-numeric
                            // reply counts as failure for this item only. For example, a reply of
                            // "07" gives 7.
                            int lx;
                            if (!int.TryParse(str, out lx) || lx < numLXTime.Minimum || lx > numLXTime.Maximum)
                            {
                                ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                continue;
                            }
                            numLXTime.Value = lx;
                            break;
                        case 3:
                            int kp;
                            // Same check as step 2, against the same 3 to 99 range of the
                            // key-press box. For example, a reply of "120" is logged as a failure
                            // and the box keeps its value.
                            if (!int.TryParse(str, out kp) || kp < nudKeyPress.Minimum || kp > nudKeyPress.Maximum)
                            {
                                ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                continue;
                            }
                            nudKeyPress.Value = kp;
                            break;
                    }
                    ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

            }
            finally
            {
                // The meter is reset before the port is closed, so the reset is still sent over
                // the open link.
                m_Protocol.ResetMeter();
                m_Protocol.CloseCom();
                this.Cursor = Cursors.Default;
                // The button is enabled again unconditionally after the session ends.
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Sends each checked setting to the meter in the fixed step order. Setup and the handshake
        /// match the read handler, but data comes from the controls and results are checked by
        /// Write's return value.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles m_IniFile = new IniFiles.IniFiles();
            m_IniFile.IniFileName = Application.StartupPath + "\\sys.cfg";

            string com = m_IniFile.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(m_IniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTimer = Convert.ToInt32(m_IniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTimer = Convert.ToInt32(m_IniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoop = Convert.ToUInt32(m_IniFile.ReadStrValue("Config", "LoopNums", "1"));
            // A new session always starts with stop cleared, so a value left from an earlier
            // session has no effect.
            stop = false;

            Protocol.Protocol m_Protocol = new Protocol.Protocol(MeterProtocol);
            m_Protocol.RS485 = Convert.ToBoolean(m_IniFile.ReadStrValue("COM", "RS485", "False"));
            string meterno = m_IniFile.ReadStrValue("Config", "MeterNo", "");
            string priaddr = m_IniFile.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = m_IniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = m_IniFile.ReadStrValue("Config", "Password", "");
            m_Protocol.Password_IEC62056 = m_IniFile.ReadStrValue("Config", "Password_IEC62056", "");
            m_Protocol.SetCom(com, baudrate);
            m_Protocol.SetPara(priaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
            m_Protocol.Password = password;
            m_Protocol.MeterAddr = meterAddr;
            m_Protocol.EK = null;
            m_Protocol.SleeppingTime = SleepTimer;
            m_Protocol.WaittingTime = WaitTimer;

            string RevStr = "";
            FormatData format = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Only the write button is disabled here. Its re-enabling in finally does not
                // depend on how the loop ended.
                this.btnWriteMeter.Enabled = false;

                ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "...");
                // The handshake has to succeed before any write is attempted. On failure nothing
                // is sent and finally still runs.
                if (!m_Protocol.ShakingHand(ref RevStr))
                {
                    ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_Protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(m_Protocol.ReturnErrorInfo));
                    return;
                }
                ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string str = string.Empty;
                string CmdType = string.Empty;
                string data = string.Empty;
                // Steps run as 0 digit layout, 1 outage mode, 2 scroll time and 3 key-press time.
                // Unchecked steps skip both the database lookup and the port.
                for (int j = 0; j < 4; j++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    
                    int cmdid = 0;
                    switch (j)
                    {
                        case 0:
                            if (!ckDigiNums.Checked)
                                continue;
                            cmdid = 393;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage(ckDigiNums.Text) + "...");
                            // SelectedValue is the bound Num string, for example "53" for "5+3".
                            data = cbDigiNums.SelectedValue.ToString();
                            break;
                        case 1:
                            if (!ckDisplay.Checked)
                                continue;
                            cmdid = 394;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage(ckDisplay.Text) + "...");
                            // For example, choosing "Display Off" sends "02". The list is bound in
                            // Load, so a selection exists unless the list is empty.
                            data = cmbDisplay.SelectedValue.ToString();
                            break;
                        case 2:
                            if (!cklunxian.Checked)
                                continue;
                            // Writes use ids 406 and 407, not the ids used by the read steps. Keep
                            // both in step with the database rows.
                            cmdid = 406;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage(cklunxian.Text) + "...");
                            // The range 3 to 99 keeps this at two digits. For example, 5 is sent
                            // as "05".
                            data = numLXTime.Value.ToString().PadLeft(2, '0');
                            break;
                        case 3:
                            if (!ckJianxian.Checked)
                                continue;
                            cmdid = 407;
                            ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage(ckJianxian.Text) + "...");
                            // The default value of 10 is sent as "10". The box allows no decimal
                            // places, so its text is always an integer string.
                            data = nudKeyPress.Value.ToString().PadLeft(2, '0');
                            break;
                    }
                    str = "Select * From Command_IEC_L Where CmdID={0}";
                    str = string.Format(str, cmdid);
                    DataTable tabCmd = database.GetTable(str);
                    // A missing command row skips the write silently, and the step's "..." log
                    // line gets no result.
                    if (tabCmd.Rows.Count == 0)
                        continue;
                    m_Protocol.MeterCmd = tabCmd.Rows[0]["Obis"].ToString();
                    // data is assigned in every case that reaches here, so no value from an
                    // earlier step is sent.
                    m_Protocol.WriteData = data;
                    // Write sends MeterCmd with WriteData and reports success as a bool. The
                    // failure reason is taken from ReturnErrorInfo.
                    bool bSave = m_Protocol.Write();
                    if (!bSave)
                    {
                        ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_Protocol.ReturnErrorInfo) + ")\r");
                        // A failed write is logged and the next checked item is still written.
                        continue;
                    }
                    ((Main_BELNEMEX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

            }
            finally
            {
                // Runs after every exit from the try block: a handshake failure, a stop, an
                // exception or the end of the loop.
                m_Protocol.ResetMeter();
                m_Protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Only visible check boxes follow ckAll, so hidden items are never toggled by it. ckAll
        /// itself is in the group, but assigning it its own state raises no further CheckedChanged.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Labels, the text box and the numeric boxes are not CheckBoxes, so only check boxes
            // are changed here.
            foreach (Control ctl in gbAll.Controls)
            {
                if (ctl is CheckBox && ctl.Visible)
                {
                    ((CheckBox)ctl).Checked = ckAll.Checked;
                }
            }
        }

        /// <summary>
        /// InitializeComponent creates no container, so components stays null and only the base
        /// disposal runs.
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
        /// Creates and lays out the controls between paired SuspendLayout/ResumeLayout and
        /// BeginInit/EndInit calls. Both numeric boxes are limited to 3 to 99 with a default of 10.
        /// The outage-mode check box, combo box, label and text box are created hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbAll = new GroupBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.nudKeyPress = new NumericUpDown();
            this.numLXTime = new NumericUpDown();
            this.ckJianxian = new CheckBox();
            this.cklunxian = new CheckBox();
            this.lbdisplay = new Label();
            this.textBox1 = new TextBox();
            this.cmbDisplay = new ComboBox();
            this.ckDisplay = new CheckBox();
            this.cbDigiNums = new ComboBox();
            this.ckDigiNums = new CheckBox();
            this.ckAll = new CheckBox();
            this.panel2 = new Panel();
            this.btnWriteMeter = new Button();
            this.btnReadMeter = new Button();
            this.gbAll.SuspendLayout();
            ((ISupportInitialize)(this.nudKeyPress)).BeginInit();
            ((ISupportInitialize)(this.numLXTime)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.label2);
            this.gbAll.Controls.Add(this.label1);
            this.gbAll.Controls.Add(this.nudKeyPress);
            this.gbAll.Controls.Add(this.numLXTime);
            this.gbAll.Controls.Add(this.ckJianxian);
            this.gbAll.Controls.Add(this.cklunxian);
            this.gbAll.Controls.Add(this.lbdisplay);
            this.gbAll.Controls.Add(this.textBox1);
            this.gbAll.Controls.Add(this.cmbDisplay);
            this.gbAll.Controls.Add(this.ckDisplay);
            this.gbAll.Controls.Add(this.cbDigiNums);
            this.gbAll.Controls.Add(this.ckDigiNums);
            this.gbAll.Controls.Add(this.ckAll);
            this.gbAll.Dock = DockStyle.Fill;
            this.gbAll.Location = new Point(0, 61);
            this.gbAll.Margin = new Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new Padding(3, 4, 3, 4);
            this.gbAll.Size = new Size(951, 619);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(339, 145);
            this.label2.Name = "label2";
            this.label2.Size = new Size(31, 15);
            this.label2.TabIndex = 27;
            this.label2.Text = "Sec.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(339, 100);
            this.label1.Name = "label1";
            this.label1.Size = new Size(31, 15);
            this.label1.TabIndex = 26;
            this.label1.Text = "Sec.";
            // 
            // nudKeyPress
            // 
            this.nudKeyPress.Location = new Point(230, 143);
            this.nudKeyPress.Margin = new Padding(3, 4, 3, 4);
            this.nudKeyPress.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.nudKeyPress.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nudKeyPress.Name = "nudKeyPress";
            this.nudKeyPress.Size = new Size(103, 21);
            this.nudKeyPress.TabIndex = 25;
            this.nudKeyPress.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // numLXTime
            // 
            this.numLXTime.Location = new Point(230, 98);
            this.numLXTime.Margin = new Padding(3, 4, 3, 4);
            this.numLXTime.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numLXTime.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.numLXTime.Name = "numLXTime";
            this.numLXTime.Size = new Size(103, 21);
            this.numLXTime.TabIndex = 24;
            this.numLXTime.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // ckJianxian
            // 
            this.ckJianxian.AutoSize = true;
            this.ckJianxian.Location = new Point(31, 144);
            this.ckJianxian.Margin = new Padding(3, 4, 3, 4);
            this.ckJianxian.Name = "ckJianxian";
            this.ckJianxian.Size = new Size(74, 19);
            this.ckJianxian.TabIndex = 23;
            this.ckJianxian.Tag = "键显时间";
            this.ckJianxian.Text = "键显时间";
            this.ckJianxian.UseVisualStyleBackColor = true;
            // 
            // cklunxian
            // 
            this.cklunxian.AutoSize = true;
            this.cklunxian.Location = new Point(31, 98);
            this.cklunxian.Margin = new Padding(3, 4, 3, 4);
            this.cklunxian.Name = "cklunxian";
            this.cklunxian.Size = new Size(74, 19);
            this.cklunxian.TabIndex = 22;
            this.cklunxian.Tag = "轮显时间";
            this.cklunxian.Text = "轮显时间";
            this.cklunxian.UseVisualStyleBackColor = true;
            // 
            // lbdisplay
            // 
            this.lbdisplay.AutoSize = true;
            this.lbdisplay.Location = new Point(32, 267);
            this.lbdisplay.Name = "lbdisplay";
            this.lbdisplay.Size = new Size(162, 15);
            this.lbdisplay.TabIndex = 21;
            this.lbdisplay.Tag = "Power Outage Display Mode";
            this.lbdisplay.Text = "Power Outage Display Mode";
            this.lbdisplay.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(351, 267);
            this.textBox1.Margin = new Padding(3, 4, 3, 4);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(140, 21);
            this.textBox1.TabIndex = 20;
            this.textBox1.Text = "Manual Mode";
            this.textBox1.Visible = false;
            // 
            // cmbDisplay
            // 
            this.cmbDisplay.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDisplay.FormattingEnabled = true;
            this.cmbDisplay.Location = new Point(257, 296);
            this.cmbDisplay.Margin = new Padding(3, 4, 3, 4);
            this.cmbDisplay.Name = "cmbDisplay";
            this.cmbDisplay.Size = new Size(140, 23);
            this.cmbDisplay.TabIndex = 19;
            this.cmbDisplay.Visible = false;
            // 
            // ckDisplay
            // 
            this.ckDisplay.AutoSize = true;
            this.ckDisplay.Location = new Point(31, 301);
            this.ckDisplay.Margin = new Padding(3, 4, 3, 4);
            this.ckDisplay.Name = "ckDisplay";
            this.ckDisplay.Size = new Size(181, 19);
            this.ckDisplay.TabIndex = 18;
            this.ckDisplay.Text = "Power Outage Display Mode";
            this.ckDisplay.UseVisualStyleBackColor = true;
            this.ckDisplay.Visible = false;
            // 
            // cbDigiNums
            // 
            this.cbDigiNums.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDigiNums.FormattingEnabled = true;
            this.cbDigiNums.Items.AddRange(new object[] { "7+0", "5+2" });
            this.cbDigiNums.Location = new Point(230, 55);
            this.cbDigiNums.Margin = new Padding(3, 4, 3, 4);
            this.cbDigiNums.Name = "cbDigiNums";
            this.cbDigiNums.Size = new Size(102, 23);
            this.cbDigiNums.TabIndex = 17;
            // 
            // ckDigiNums
            // 
            this.ckDigiNums.AutoSize = true;
            this.ckDigiNums.Location = new Point(31, 55);
            this.ckDigiNums.Margin = new Padding(3, 4, 3, 4);
            this.ckDigiNums.Name = "ckDigiNums";
            this.ckDigiNums.Size = new Size(74, 19);
            this.ckDigiNums.TabIndex = 16;
            this.ckDigiNums.Tag = "小数位数";
            this.ckDigiNums.Text = "小数位数";
            this.ckDigiNums.UseVisualStyleBackColor = true;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new Font("Consolas", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = SystemColors.ActiveCaption;
            this.ckAll.Location = new Point(14, 4);
            this.ckAll.Margin = new Padding(3, 4, 3, 4);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new Size(87, 16);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "checkBox1";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new EventHandler(this.ckAll_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(951, 61);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new Point(134, 15);
            this.btnWriteMeter.Margin = new Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new Size(113, 32);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(14, 15);
            this.btnReadMeter.Margin = new Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(113, 32);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // DisplayConfig
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gbAll);
            this.Controls.Add(this.panel2);
            this.Font = new Font("Arial", 9F);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "DisplayConfig";
            this.Size = new Size(951, 680);
            this.Tag = "DisplayConfig";
            this.Load += new EventHandler(this.DisplayConfig_Load);
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            ((ISupportInitialize)(this.nudKeyPress)).EndInit();
            ((ISupportInitialize)(this.numLXTime)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
