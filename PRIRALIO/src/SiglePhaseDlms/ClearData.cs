/*
 * Sends DLMS clear commands chosen by check boxes to a meter, or saves them to a configuration
 * file. The write handler reads serial and address settings from sys.cfg, shakes hands, and for
 * each ticked box looks up the command's class, OBIS, attribute, data type and write mode in
 * Command_DLMS. It then writes the packed value "00" and finally stores the operator code on the
 * meter. The export handler builds the same commands in the same order without opening a port.
 * Both handlers clear the shared stop flag at the start and check it on every loop pass.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Protocol;
using Database;
using IniFiles;

namespace PRIRALIO.SiglePhaseDlms
{
    /// <summary>
    /// Screen that sends the ticked clear commands to a meter or exports them to a configuration
    /// file.
    /// </summary>
    public class ClearData : UserControl
    {
        /// <summary>
        /// Only a Main_SiglePhaseDlms is ever assigned here, so the casts in the write handler
        /// always succeed.
        /// </summary>
        private Form main;
        /// <summary>
        /// Holds the button strip panel2 and the check box group gbMeterPara.
        /// </summary>
        private Panel panel1;
        private GroupBox gbMeterPara;
        private Panel panel2;
        /// <summary>
        /// Master box. Its CheckedChanged handler copies its state to the other visible boxes in
        /// gbMeterPara.
        /// </summary>
        private CheckBox ckAll;
        private CheckBox ckClearEnergy;
        private CheckBox ckClearAll;
        private CheckBox ckClearEvent;
        private Button btnWriteMeter;
        private Button btnExportCfg;
        private CheckBox cbClearTamp;
        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Database access used by both handlers to fetch one Command_DLMS row per command id.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Supplies every caption, log text and error text through GetLanguage keys.
        /// </summary>
        private Language lang = new Language(); 
        /// <summary>
        /// Cleared when a handler starts and tested after DoEvents on each loop pass. A true value
        /// returns through the finally block.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Used by the write handler for packing and the operator write, while OBIS conversion
        /// there uses the local fData. Both are FormatData instances.
        /// </summary>
        private FormatData formatdata = new FormatData();
        /// <summary>
        /// Dispose releases this container only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// canwrite gates only writing to the meter; export stays available.
        /// </summary>
        public ClearData(Main_SiglePhaseDlms m,bool canwrite)
        {
            // Must run first, because it creates btnWriteMeter before the next line sets its
            // Enabled state.
            InitializeComponent();
            main = m;
            btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// Only visible boxes follow the master box, so boxes hidden under key login stay unticked.
        /// ckAll sits in the same group, and setting it to its own value raises no event.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control t in gbMeterPara.Controls)
            {
                // The as cast gives null for any control that is not a CheckBox, so such controls
                // are skipped rather than throwing.
                CheckBox c = t as CheckBox;
                if (c != null && c.Visible)
                {
                    c.Checked = ckAll.Checked;
                }
            }
        }
        /// <summary>
        /// Wired to the control's Load event in InitializeComponent despite its name.
        /// </summary>
        private void MeterPara_Load(object sender, EventArgs e)
        {
            // Replaces the designer captions with language texts before the boxes are shown.
            GetLocalLanguage();
            // Hidden boxes start unticked and ckAll skips them, so with key login the energy clear
            // and the total clear are never sent.
            if (Login.bVerifyByKey)
            {
                ckClearEnergy.Visible = false;
                ckClearAll.Visible = false; 
            }
        }
        /// <summary>
        /// Each command box's caption key is "DlmsCmd" plus its command id, for example
        /// ckClearEnergy uses "DlmsCmd900013" for cmdID 900013 in the loops. The export button is
        /// not set here and keeps its designer text "Export".
        /// </summary>
        private void GetLocalLanguage()
        {            
            this.Text = lang.GetLanguage("ClearData");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("ClearData");
            ckClearEnergy.Text = lang.GetLanguage("DlmsCmd900013");
            ckClearEvent.Text = lang.GetLanguage("DlmsCmd900012");
            ckClearAll.Text = lang.GetLanguage("DlmsCmd900015");
            cbClearTamp.Text = lang.GetLanguage("DlmsCmd900029");
        }
        /// <summary>
        /// Wired to CheckedChanged of ckClearEvent and cbClearTamp, but the body is empty, so
        /// ticking those boxes has no side effect.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Accepts only the digits 0 to 9 and backspace (char 8).
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Handled is set first so every key is dropped, then cleared only for the allowed
            // keys.
            e.Handled = true;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)
                e.Handled = false;
        }

        /// <summary>
        /// Reads serial settings from sys.cfg with defaults, shakes hands, sends each ticked
        /// command in a fixed order, then stores the operator name on the meter.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // sys.cfg is read from the application's startup folder. Each ReadStrValue call passes
            // the value used when the key is absent.
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strCOM = iniFile.ReadStrValue("COM", "COM", "COM1");
            // A non-numeric entry in sys.cfg makes Convert throw before the try block is entered.
            int BaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;            
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string meterno = iniFile.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");   
            string strSecAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string strPsw = iniFile.ReadStrValue("Config", "Password", "");
            pro.SetCom(strCOM, BaudRate);
            // Short addresses are padded to two digits: "1" becomes "01", and an empty MeterAddr
            // becomes "00".
            pro.SetPara(strPriAddr.PadLeft(2, '0'), strSecAddr.PadLeft(2, '0'), meterno);
            pro.Password = strPsw;
            pro.EK = null;
            pro.SleeppingTime = SleeppingTime;
            pro.WaittingTime = WaittingTime;
            // Filled by ShakingHand. On failure it is used as a language key for the error dialog.
            string strReturnMsg = "";
            FormatData fData = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabling the button blocks a second click while DoEvents pumps messages during
                // the run. The finally block enables it again.
                btnWriteMeter.Enabled = false;
                (main as Main_SiglePhaseDlms).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Returning here still goes through finally, so the meter is reset and the port
                // closed.
                if (!pro.ShakingHand(ref strReturnMsg))
                {
                    (main as Main_SiglePhaseDlms).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    // The dialog shows the translated code from the handshake, while the red log
                    // line above shows ReturnErrorInfo.
                    dlg.ErrorDlg(lang.GetLanguage(strReturnMsg));
                    return;
                }
                (main as Main_SiglePhaseDlms).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strSql = string.Empty;
                string strObisOrder = string.Empty;
                string strData = string.Empty;
                string strTemp;
                bool bResult;

                //1.电量清零
                //2.事件清零
                //3.总清
                for (int i = 0; i < 4; i++)
                {
                    // DoEvents keeps the screen responsive during serial waits. Returning on stop
                    // still runs the finally block.
                    Application.DoEvents();
                    if (stop) return;
                    // The order is fixed: energy, events, total clear, then tamper flags, and each
                    // sends "00".
                    int cmdID = 0;
                    switch (i)
                    {
                        case 0://电量清零
                            if (!ckClearEnergy.Checked)
                                continue;
                            // Command ids 900013, 900012, 900015 and 900029 select rows in
                            // Command_DLMS, and the same ids appear in the caption keys.
                            cmdID = 900013;
                            (main as Main_SiglePhaseDlms).WriteLogInRichedit(Color.Black, ckClearEnergy.Text + "......");
                            strData = "00";
                            break;
                        case 1://事件清零
                            if (!ckClearEvent.Checked)
                                continue;
                            cmdID = 900012;
                            (main as Main_SiglePhaseDlms).WriteLogInRichedit(Color.Black, ckClearEvent.Text + "......");
                            strData = "00";
                            break;
                        case 2://总清
                            if (!ckClearAll.Checked)
                                continue;
                            cmdID = 900015;
                            (main as Main_SiglePhaseDlms).WriteLogInRichedit(Color.Black, ckClearAll.Text + "......");
                            strData = "00";
                            break;
                        case 3://清事件标示
                            if (!cbClearTamp.Checked)
                                continue;
                            cmdID = 900029;
                            (main as Main_SiglePhaseDlms).WriteLogInRichedit(Color.Black, cbClearTamp.Text + "......");
                            strData = "00";
                            break;
                    }
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    // The id is an int formatted into the query, so the text holds only digits.
                    strSql = string.Format(strSql, cmdID);
                    DataTable tab = database.GetTable(strSql);
                    // A command with no row in Command_DLMS is skipped without a result, so its
                    // "......" log line is left open.
                    if (tab.Rows.Count == 0)
                    {
                        continue;
                    }
                    // A non-numeric DataType, or any other Convert failure, throws out of the
                    // handler after the finally block resets the meter and closes the port.
                    int iDatatype = Convert.ToInt16(tab.Rows[0]["DataType"].ToString());
                    strSql = tab.Rows[0]["Obis"].ToString();
                    strSql = fData.OBISToString(strSql);
                    // The command is text laid out as class id, then OBIS hex, then attribute, the
                    // same layout as the operator write below.
                    strObisOrder = tab.Rows[0]["ClassID"].ToString() + strSql + tab.Rows[0]["Attribute"].ToString();
                    // Each row sets its own write mode from Write_YN, so after the loop the mode
                    // is whatever the last sent row had.
                    pro.WriteOrAction = Convert.ToInt16(tab.Rows[0]["Write_YN"].ToString());
                    pro.MeterCmd = strObisOrder;
                    // "00" is packed according to the row's DataType, so the same data can be
                    // encoded differently per command.
                    pro.WriteData = formatdata.PackDlmsFormatData(strData, iDatatype);
                    bResult = pro.Write();
                    // A failed command is logged in red and the loop goes on, so one failure does
                    // not stop the rest.
                    if (!bResult)
                    {
                        (main as Main_SiglePhaseDlms).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    (main as Main_SiglePhaseDlms).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                
                //存操作人员
                strTemp = iniFile.ReadStrValue("Config", "Operator", "");                
                // Set explicitly because the loop may have left WriteOrAction at a row's Write_YN
                // value.
                pro.WriteOrAction = 1;                
                // The operator name goes to 0.0.96.1.3.255, class "0001", attribute "0200". It is
                // first turned into ASCII hex and packed as DLMS type 9 (octet-string). This write
                // runs even when no box is ticked or Operator is empty.
                pro.MeterCmd = "0001" + formatdata.OBISToString("0.0.96.1.3.255") + "0200";
                pro.WriteData = formatdata.PackDlmsFormatData(formatdata.AscToStrHex(strTemp), 9);
                bResult = pro.Write();

            }
            finally
            {
                // The meter is reset while the port is still open, and only then is the port
                // closed.
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Builds a "#" title line and one "#*command*data" line per ticked command, then saves
        /// them through CfgFile. No serial port is opened.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Cleared so a stop from an earlier run does not end the export at once.
            stop = false;
            FormatData fData = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Collects the output lines in order. The first line is the title, then one line
                // per command that has a database row.
                ArrayList list = new ArrayList();
                string strSql = string.Empty;
                string strObisOrder = string.Empty;
                string strData = string.Empty;                
                // this.Text is the language caption set at load, so the title line follows the
                // current language.
                list.Add("#" + this.Text);

                // Same four commands in the same order as the write loop, so saved lines follow
                // the send order.
                for (int i = 0; i < 4; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int cmdID = 0;
                    switch (i)
                    {
                        case 0://电量清零
                            if (!ckClearEnergy.Checked)
                                continue;
                            cmdID = 900013;
                            strData = "00";
                            break;
                        case 1://事件清零
                            if (!ckClearEvent.Checked)
                                continue;
                            cmdID = 900012;
                            strData = "00";
                            break;
                        case 2://总清
                            if (!ckClearAll.Checked)
                                continue;
                            cmdID = 900015;
                            strData = "00";
                            break;
                        case 3://清事件标示
                            if (!cbClearTamp.Checked)
                                continue;
                            cmdID = 900029;
                            strData = "00";
                            break;
                    }
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, cmdID);
                    DataTable tab = database.GetTable(strSql);
                    // A command with no database row is skipped silently, because export writes no
                    // log.
                    if (tab.Rows.Count == 0)
                    {
                        continue;
                    }
                    int iDatatype = Convert.ToInt16(tab.Rows[0]["DataType"].ToString());
                    strSql = tab.Rows[0]["Obis"].ToString();
                    strSql = fData.OBISToString(strSql);
                    strObisOrder = tab.Rows[0]["ClassID"].ToString() + strSql + tab.Rows[0]["Attribute"].ToString();
                    // strData is overwritten with its packed form here, but every case sets it
                    // back to "00" first, so the packing never compounds across iterations.
                    strData = fData.PackDlmsFormatData(strData, iDatatype);
                    // Lines use "*" as the separator between the command text and the packed data,
                    // after the "#" marker.
                    list.Add("#*" + strObisOrder + "*" + strData);
                }
                CfgFile cfg = new CfgFile();
                // With no box ticked, the list holds only the title line, and that is what gets
                // saved.
                cfg.Save(list);
            }
            finally
            {
                // Only the cursor needs restoring, because export opens no port and disables no
                // button.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Disposes the components container when called from Dispose, then lets the base class
        /// release the control's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: panel2 is docked at the top with the write and export buttons, and
        /// gbMeterPara fills the rest with the five check boxes. This is also where the Load,
        /// CheckedChanged and Click handlers are wired.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.gbMeterPara = new GroupBox();
            this.ckClearAll = new CheckBox();
            this.cbClearTamp = new CheckBox();
            this.ckClearEvent = new CheckBox();
            this.ckClearEnergy = new CheckBox();
            this.ckAll = new CheckBox();
            this.panel2 = new Panel();
            this.btnExportCfg = new Button();
            this.btnWriteMeter = new Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(727, 548);
            this.panel1.TabIndex = 0;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckClearAll);
            this.gbMeterPara.Controls.Add(this.cbClearTamp);
            this.gbMeterPara.Controls.Add(this.ckClearEvent);
            this.gbMeterPara.Controls.Add(this.ckClearEnergy);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = DockStyle.Fill;
            this.gbMeterPara.Location = new Point(0, 55);
            this.gbMeterPara.Margin = new Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new Size(727, 493);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // ckClearAll
            // 
            this.ckClearAll.AutoSize = true;
            this.ckClearAll.Location = new Point(72, 132);
            this.ckClearAll.Margin = new Padding(3, 4, 3, 4);
            this.ckClearAll.Name = "ckClearAll";
            this.ckClearAll.Size = new Size(51, 21);
            this.ckClearAll.TabIndex = 7;
            this.ckClearAll.Text = "总清";
            this.ckClearAll.UseVisualStyleBackColor = true;
            // 
            // cbClearTamp
            // 
            this.cbClearTamp.AutoSize = true;
            this.cbClearTamp.Location = new Point(72, 89);
            this.cbClearTamp.Margin = new Padding(3, 4, 3, 4);
            this.cbClearTamp.Name = "cbClearTamp";
            this.cbClearTamp.Size = new Size(87, 21);
            this.cbClearTamp.TabIndex = 5;
            this.cbClearTamp.Text = "清事件标示";
            this.cbClearTamp.UseVisualStyleBackColor = true;
            this.cbClearTamp.CheckedChanged += new EventHandler(this.checkBox3_CheckedChanged);
            // 
            // ckClearEvent
            // 
            this.ckClearEvent.AutoSize = true;
            this.ckClearEvent.Location = new Point(72, 46);
            this.ckClearEvent.Margin = new Padding(3, 4, 3, 4);
            this.ckClearEvent.Name = "ckClearEvent";
            this.ckClearEvent.Size = new Size(75, 21);
            this.ckClearEvent.TabIndex = 5;
            this.ckClearEvent.Text = "事件清零";
            this.ckClearEvent.UseVisualStyleBackColor = true;
            this.ckClearEvent.CheckedChanged += new EventHandler(this.checkBox3_CheckedChanged);
            // 
            // ckClearEnergy
            // 
            this.ckClearEnergy.AutoSize = true;
            this.ckClearEnergy.Location = new Point(72, 175);
            this.ckClearEnergy.Margin = new Padding(3, 4, 3, 4);
            this.ckClearEnergy.Name = "ckClearEnergy";
            this.ckClearEnergy.Size = new Size(75, 21);
            this.ckClearEnergy.TabIndex = 1;
            this.ckClearEnergy.Text = "电量清零";
            this.ckClearEnergy.UseVisualStyleBackColor = true;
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
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(727, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new Point(133, 8);
            this.btnExportCfg.Margin = new Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new Size(113, 37);
            this.btnExportCfg.TabIndex = 38;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new Point(13, 8);
            this.btnWriteMeter.Margin = new Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
            // 
            // ClearData
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ClearData";
            this.Size = new Size(727, 548);
            this.Load += new EventHandler(this.MeterPara_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
