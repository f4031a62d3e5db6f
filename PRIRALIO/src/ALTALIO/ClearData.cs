/*
 * Lets the user pick which meter data to clear and then either sends those clear commands to the
 * meter over a serial link using the DLMS protocol, or saves them to a config file. Both paths go
 * through the same four checkboxes in a fixed order. For each checked box they look up a row in
 * the Command_DLMS table, build a command from its ClassID, converted OBIS code and Attribute, and
 * pack the value "00" using the row's DataType. The write path reads its port and meter settings
 * from sys.cfg, shakes hands first, logs each step on the owning form, and ends by writing the
 * operator name. The export path only collects the same command lines and hands them to CfgFile.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using IniFiles;
using Database;
using Protocol;

namespace PRIRALIO.ALTALIO
{
    /// <summary>
    /// Panel for choosing which meter data to clear, then sending those commands over the serial
    /// link or exporting them to a config file.
    /// </summary>
    public class ClearData : UserControl
    {
        /// <summary>
        /// m must be a Main_ALTALIO, because the write path casts main to it for logging.
        /// </summary>
        public ClearData(Main_ALTALIO m, bool canwrite)
        {
            // This must run before the button is touched, because it is what creates btnWriteMeter
            // and the other controls.
            InitializeComponent();

            // The form is stored under its base type, and the write path casts it back each time
            // it logs.
            main = m;

            // This only gates writing to the meter. Export stays available.
            btnWriteMeter.Enabled = canwrite;
        }


        /// <summary>
        /// The owning form; the write path uses it only for its log pane.
        /// </summary>
        Form main;

        private Panel panel1;
        private GroupBox gbMeterPara;
        private Panel panel2;
        private CheckBox ckAll;
        private CheckBox ckClearEnergy;
        private CheckBox ckClearAll;
        private CheckBox ckClearEvent;
        private Button btnWriteMeter;
        private Button btnExportCfg;
        private CheckBox cbClearTamp;

        DataTable tabMeterCmdGroup = new DataTable();

        /// <summary>
        /// Both the write and the export paths read their Command_DLMS rows through this.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);//实例化数据库操作类
        Language lang = new Language();//实例化语言类
        /// <summary>
        /// Checked at the top of each loop pass in both paths. Only the write path sets it back to
        /// false before it starts.
        /// </summary>
        bool stop = false;
        MyDlg dlg = new MyDlg();//实例化自定义对话框
        /// <summary>
        /// The write path packs clear values with this field, but converts OBIS codes and packs the
        /// operator name with a local FormatData.
        /// </summary>
        FormatData formatdata = new FormatData();//实例化数据格式化类

        private IContainer components = null;

        /// <summary>
        /// Mirrors the master box onto the clear options, so one click selects or clears them all.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only visible boxes are set, so boxes hidden for key login stay unchecked. ckAll is
            // in this group too, but setting it to its own value raises no further CheckedChanged.
            for (int i = 0; i < gbMeterPara.Controls.Count; i++)
            {
                // The type test keeps the cast valid if a non-checkbox control is ever placed in
                // the group box.
                if (gbMeterPara.Controls[i] is CheckBox)
                    if (((CheckBox)gbMeterPara.Controls[i]).Visible)
                        ((CheckBox)gbMeterPara.Controls[i]).Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Wired to the control's Load event, so it runs once, before the user can press either
        /// button.
        /// </summary>
        private void MeterPara_Load(object sender, EventArgs e)
        {
            // Replaces the designer's fixed texts with the current language, before any option is
            // hidden.
            GetLocalLanguage();

            // With key login, energy and total clear are hidden. They stay unchecked, so the write
            // loop skips them.
            if (Login.bVerifyByKey)
            {
                ckClearEnergy.Visible = false;
                ckClearAll.Visible = false;
            }
        }

        /// <summary>
        /// 翻译
        /// </summary>
        private void GetLocalLanguage()
        {
            // The checkbox keys carry the same numbers as the command IDs in the write loop; for
            // example, the energy box uses "DlmsCmd900013" and sends 900013. These texts also
            // appear in the log as each command starts.
            this.Text = lang.GetLanguage("ClearData");

            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("ClearData");
            ckClearEnergy.Text = lang.GetLanguage("DlmsCmd900013");
            ckClearEvent.Text = lang.GetLanguage("DlmsCmd900012");
            ckClearAll.Text = lang.GetLanguage("DlmsCmd900015");
            cbClearTamp.Text = lang.GetLanguage("DlmsCmd900029");
        }

        /// <summary>
        /// Both the event and tamper checkboxes are wired to this handler, and it does nothing, so
        /// ticking them has no effect until a button is pressed.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Handled is set to true first, so a key counts as accepted only if the test below clears
        /// it.
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;

            // Only digits and backspace (char 8) pass. Every other key is swallowed.
            if (e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar == 8)
                e.Handled = false;
        }
        /// <summary>
        /// 编程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //读取各类参数
            IniFiles.IniFiles inifiles = new IniFiles.IniFiles();
            // The settings file sits in the application's startup folder. A missing key falls back
            // to the given default, for example COM1 at 1200 baud.
            inifiles.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comStr = inifiles.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a non-numeric value in sys.cfg throws
            // before the port is opened.
            int baudRate = Convert.ToInt32(inifiles.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(inifiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inifiles.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(inifiles.ReadStrValue("Config", "LoopNums", "1"));

            // Cleared so that a stop flag left over from an earlier run does not end this run at
            // once.
            stop = false;

            // Every read and write below goes through this one DLMS protocol object.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            protocol.RS485 = Convert.ToBoolean(inifiles.ReadStrValue("COM", "RS485", "False"));

            string meterno = inifiles.ReadStrValue("Config", "MeterNo", "");
            string priaddr = inifiles.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = inifiles.ReadStrValue("Config", "MeterAddr", "");
            string password = inifiles.ReadStrValue("Config", "Password", "");

            // Called before the try block, so if it throws, the finally block never runs the reset
            // and close.
            protocol.SetCom(comStr, baudRate);
            // Addresses are padded to two digits, e.g. "1" becomes "01". Longer values are left
            // unchanged.
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            // No EK is set, so the link works with the password alone.
            protocol.EK = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;
            // ShakingHand fills this in. It is then used as a language key for the error dialog.
            string returnError = "";
            FormatData format = new FormatData();

            // There is no catch, so a failed conversion or protocol error reaches the caller, but
            // only after the finally block has reset the meter and closed the port.
            try
            {
                // The wait cursor and the disabled button last for the whole exchange, and the
                // finally block puts both back.
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;

                //握手
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // If the handshake fails, no clear command is sent.
                if (!protocol.ShakingHand(ref returnError))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    // The log shows the protocol's own error text, while the dialog shows
                    // returnError translated.
                    dlg.ErrorDlg(lang.GetLanguage(returnError));
                    // Returning here still runs the finally block, so the meter is reset and the
                    // port closed.
                    return;
                }
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sqlcmd = string.Empty;
                string meterCmdNo = string.Empty;

                string writeData = string.Empty;
                string command = string.Empty;

                // Commands go out in this fixed order: energy, event, total clear, tamper flags. A
                // failed write is logged and the loop moves on to the next command.
                for (int i = 0; i < 4; i++)
                {
                    // Lets the window repaint the log between commands. The disabled button stops
                    // the user from starting a second run while this one is going.
                    Application.DoEvents();
                    // Returning here still runs the finally block, so the meter is reset and the
                    // port closed.
                    if (stop) return;

                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            //是否电量清零
                            if (ckClearEnergy.Checked == false)
                                continue;
                            // The command ID picks the Command_DLMS row, e.g. 900013 for the
                            // energy clear.
                            cmdID = 900013;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckClearEnergy.Text + "......");
                            // Each of the four clear commands sends the same value, "00"; only its
                            // packing depends on the row's DataType.
                            writeData = "00";
                            break;
                        case 1:
                            //是否事件清零
                            if (ckClearEvent.Checked == false)
                                continue;
                            cmdID = 900012;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckClearEvent.Text + "......");
                            writeData = "00";
                            break;
                        case 2:
                            //是否总清
                            if (ckClearAll.Checked == false)
                                continue;
                            cmdID = 900015;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckClearAll.Text + "......");
                            writeData = "00";
                            break;
                        case 3:
                            //清除事件标志
                            if (cbClearTamp.Checked == false)
                                continue;
                            cmdID = 900029;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbClearTamp.Text + "......");
                            writeData = "00";
                            break;
                    }

                    sqlcmd = "Select * From Command_DLMS Where CmdID={0}";
                    sqlcmd = string.Format(sqlcmd, cmdID);
                    // cmdID is an int formatted into the query, so the text of the query comes
                    // only from these four constants.
                    DataTable tabCmd = database.GetTable(sqlcmd);
                    // With no table row for this ID, nothing is sent and the "......" already
                    // logged gets no outcome.
                    if (tabCmd.Rows.Count == 0)
                        continue;

                    // The DataType column chooses the DLMS data type that PackDlmsFormatData gives
                    // the "00" value.
                    int srcType = Convert.ToInt16(tabCmd.Rows[0]["DataType"].ToString());

                    //命令
                    meterCmdNo = tabCmd.Rows[0]["Obis"].ToString();
                    // The OBIS text from the table is converted by the same routine that the fixed
                    // operator command below uses.
                    meterCmdNo = format.OBISToString(meterCmdNo);
                    // The parts are joined as stored, with nothing padded, so ClassID, OBIS and
                    // Attribute must already have the width the protocol expects.
                    command = tabCmd.Rows[0]["ClassID"].ToString() + meterCmdNo + tabCmd.Rows[0]["Attribute"].ToString();

                    // Write_YN is copied as a number into WriteOrAction. The operator write below
                    // sets 1 directly instead.
                    protocol.WriteOrAction = Convert.ToInt16(tabCmd.Rows[0]["Write_YN"].ToString());

                    //组织命令信息
                    protocol.MeterCmd = command;
                    protocol.WriteData = formatdata.PackDlmsFormatData(writeData, srcType);

                    // Sends the command set up above: MeterCmd, WriteData and WriteOrAction.
                    bool res = protocol.Write();
                    if (res == false)
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        // A failure skips only the success line, so the next checked command is
                        // still sent.
                        continue;
                    }
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                //写操作员
                string inputer = inifiles.ReadStrValue("Config", "Operator", "");
                // The operator name is written even when no box is checked or every clear failed.
                protocol.WriteOrAction = 1;
                // This uses the same layout as command: class ID, converted OBIS code, then
                // attribute.
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                // The name is turned from ASCII into a hex string before packing.
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(inputer), 9);
                bool bResult = protocol.Write();
            }
            finally
            {
                // The reset is sent while the port is still open, before it is closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Builds the same command lines as the write path but opens no port and does no handshake.
        /// Only the checkbox states and the database are used.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();

            try
            {
                // The finally block restores the cursor on every exit, including when a stop
                // returns early.
                Cursor = Cursors.WaitCursor;

                // Collects the lines in order and passes them to CfgFile when the loop ends.
                System.Collections.ArrayList list = new System.Collections.ArrayList();

                string sqlcmd = string.Empty;
                string meterCmdNo = string.Empty;

                string writeData = string.Empty;
                string command = string.Empty;

                // The first line is the panel title. Each command follows as "#*" + command + "*"
                // + packed data.
                list.Add("#" + Text);

                // Energy, event, total clear and tamper flags are listed here in the same order as
                // the write path.
                for (int i = 0; i < 4; i++)
                {
                    Application.DoEvents();
                    // Leaving here skips the save, so a stopped export writes nothing.
                    if (stop) return;

                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            //是否电量清零
                            if (ckClearEnergy.Checked == false)
                                continue;
                            cmdID = 900013;
                            writeData = "00";
                            break;
                        case 1:
                            //是否事件清零
                            if (ckClearEvent.Checked == false)
                                continue;
                            cmdID = 900012;
                            writeData = "00";
                            break;
                        case 2:
                            //是否总清
                            if (ckClearAll.Checked == false)
                                continue;
                            cmdID = 900015;
                            writeData = "00";
                            break;
                        case 3:
                            //清除事件标志
                            if (cbClearTamp.Checked == false)
                                continue;
                            cmdID = 900029;
                            writeData = "00";
                            break;
                    }

                    sqlcmd = "Select * From Command_DLMS Where CmdID={0}";
                    sqlcmd = string.Format(sqlcmd, cmdID);
                    DataTable tabCmd = database.GetTable(sqlcmd);
                    // A command with no table row gets no line in the exported file.
                    if (tabCmd.Rows.Count == 0)
                        continue;

                    int srcType = Convert.ToInt16(tabCmd.Rows[0]["DataType"].ToString());

                    //命令
                    meterCmdNo = tabCmd.Rows[0]["Obis"].ToString();
                    meterCmdNo = format.OBISToString(meterCmdNo);
                    // Built the same way as in the write path, so an exported line matches what
                    // would be sent.
                    command = tabCmd.Rows[0]["ClassID"].ToString() + meterCmdNo + tabCmd.Rows[0]["Attribute"].ToString();

                    // Export packs the same "00" value that the write path sends.
                    writeData = format.PackDlmsFormatData(writeData, srcType);

                    //组织命令信息
                    list.Add("#*" + command + "*" + writeData);
                }

                // The whole list is saved at once, and only after every checked command has been
                // looked up.
                CfgFile cfg = new CfgFile();
                cfg.Save(list);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// components is never assigned by InitializeComponent, so the base Dispose does the work
        /// of freeing the child controls.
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
        /// Builds the layout. panel2 is docked at the top and holds the two buttons; gbMeterPara
        /// fills the rest and holds the master box and the four clear options. All event handlers,
        /// including Load, are wired here. The Chinese texts set here are replaced when Load runs,
        /// but the Export button's text is never translated.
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
