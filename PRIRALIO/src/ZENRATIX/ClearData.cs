/*
 * A user control lets the operator tick which clear commands to send to a meter (energy, events,
 * total, tamper flag), then either write them over the configured serial port or export them to a
 * config file. Both buttons walk the same four choices in the same order. For each one they look
 * up ClassID, OBIS, Attribute and DataType in the Command_DLMS table and pack the fixed value "00"
 * by that DataType. The write path handshakes first, sends each ticked command, then stores the
 * operator name in the meter, and in every case ends by resetting the meter and closing the port.
 * On load, key-based login hides two of the boxes, which also keeps them out of "select all".
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Protocol;
using IniFiles;

namespace PRIRALIO.ZENRATIX
{
    /// <summary>
    /// 表计数据清零
    /// </summary>
    public class ClearData : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Stored as a Form but cast back to Main_ZENRATIX for every log line; the constructor only
        /// accepts that type, so the casts hold.
        /// </summary>
        private System.Windows.Forms.Form main;//主函数
        /// <summary>
        /// One database helper per control, shared by the write and export loops for their
        /// Command_DLMS lookups.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private DataTable tabMeterCmdGroup = new DataTable();
        private System.ComponentModel.IContainer components = null;
        private Language lang = new Language();
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.CheckBox ckClearEnergy;
        /// <summary>
        /// Checked at the top of every loop pass in both buttons; a true value ends the loop early.
        /// The write button resets it to false before it starts.
        /// </summary>
        private bool stop = false;
        private CheckBox ckClearAll;
        private CheckBox ckClearEvent;
        private Button btnWriteMeter;
        private Button btnExportCfg;
        private CheckBox cbClearTamp;
        /// <summary>
        /// Shows the handshake failure dialog in the write path.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Packs write data in the write path, while OBIS conversion there uses a local FormatData;
        /// export uses its local instance for both.
        /// </summary>
        private FormatData formatdata = new FormatData();

        public ClearData(Main_ZENRATIX m,bool canwrite)
        {
            // Must run first, because it creates btnWriteMeter, which the next lines use.
            InitializeComponent();
            main = m;//主函数传递给主菜单
            // Without write permission, only export stays available.
            this.btnWriteMeter.Enabled = canwrite;
        }

        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.Control ctrl in gbMeterPara.Controls)
            {
                CheckBox rdo = ctrl as CheckBox;
                // ckAll sits in the same group box and gets its own value back, which raises no
                // CheckedChanged, so the handler does not re-enter.
                if (rdo != null)
                {
                    // Only visible boxes follow "select all", so boxes hidden by key login stay
                    // unticked and their commands are never sent.
                    if (rdo.Visible == true) rdo.Checked = ckAll.Checked;
                }
            }
        }

        private void MeterPara_Load(object sender, EventArgs e)
        {
            // Runs before the boxes are hidden, so the language texts replace the designer
            // defaults on every box, hidden or not.
            GetLocalLanguage();

            // With key-based login, the energy clear and total clear are hidden from the operator.
            if (Login.bVerifyByKey)
            {
                this.ckClearEnergy.Visible = false;
                this.ckClearAll.Visible = false; 
            }
        }

        private void GetLocalLanguage()
        {
            // The control title and the "select all" box share this key. Export later writes the
            // title as its header line.
            this.Text = lang.GetLanguage("ClearData");


            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.ckAll.Text = lang.GetLanguage("ClearData");
            // The keys are "DlmsCmd" plus the command ID that each box sends, for example
            // DlmsCmd900013 for the energy clear.
            this.ckClearEnergy.Text = lang.GetLanguage("DlmsCmd900013");
            this.ckClearEvent.Text = lang.GetLanguage("DlmsCmd900012");
            this.ckClearAll.Text = lang.GetLanguage("DlmsCmd900015");
            this.cbClearTamp.Text = lang.GetLanguage("DlmsCmd900029");
        }

        /// <summary>
        /// The designer wires the event and tamper boxes to this handler. Its body is empty, so
        /// ticking them only changes Checked.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 行编辑框按键事件发生
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            // Only digits and backspace (char 8) are accepted; every other key is swallowed.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8) e.Handled = false;
        }

        /// <summary>
        /// 编程按钮按下
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // All port, address and password settings come from sys.cfg in the startup folder. The
            // third argument is the default used when a key is missing.
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string sComPort = inifile.ReadStrValue("COM", "COM", "COM1");
            // These conversions throw on a non-numeric config value, before the handshake, and
            // outside the try/finally below.
            int BaudRate = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));
            // Clears any earlier stop request so it does not cancel this new run.
            stop = false;           
            //建立Protocol组件
            Protocol.Protocol Protocol = new Protocol.Protocol(3);
            // Convert.ToBoolean accepts only "True" or "False" text, in any case, so other text
            // throws here, before the try block.
            Protocol.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = inifile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = inifile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = inifile.ReadStrValue("Config", "MeterAddr", "");
            string Password = inifile.ReadStrValue("Config", "Password", "");
            // The port and addresses are set before the handshake, which uses them.
            Protocol.SetCom(sComPort, BaudRate);

            // Addresses are padded to two characters, so "1" becomes "01" and an empty MeterAddr
            // becomes "00".
            Protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            Protocol.Password = Password;
            Protocol.EK = null;

            Protocol.SleeppingTime = SleeppingTime;
            Protocol.WaittingTime = WaittingTime;

            string errInfo = "";
            FormatData format = new FormatData();
            try
            {
                // The loop below calls DoEvents, which could let a second click re-enter this
                // method. Disabling the button blocks that until finally enables it again.
                btnWriteMeter.Enabled = false;

                this.Cursor = Cursors.WaitCursor;
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + @"......");
                // A failed handshake returns early, yet the finally block still resets the meter
                // and closes the port.
                if (Protocol.ShakingHand(ref errInfo) == false)
                {
                    //登录失败，则显示检测失败
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + @"(" + Protocol.ReturnErrorInfo + ")\r");
                    // The error text returned by ShakingHand is used as a language key for the
                    // dialog.
                    dlg.ErrorDlg(lang.GetLanguage(errInfo));
                    return;
                }
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //数据分解
                string sql = string.Empty;
                string meterItem = string.Empty;
                string writedata = string.Empty;               

                // The index fixes the order in which commands reach the meter: energy, events,
                // all, tamper. An unticked box skips its command before any database lookup.
                for (int i = 0; i < 4; i++)
                {
                    // Lets the UI repaint between meter writes, since this runs on the UI thread.
                    System.Windows.Forms.Application.DoEvents();
                    // Returning here still runs finally, so the meter is reset and the port closed
                    // even on a stopped run.
                    if (stop == true) return;       //当点击取消时，停止接收
                    // Each case either continues or assigns an ID, so 0 is never queried.
                    int cmdID = 0;
                    switch (i)
                    {
                        // The energy box goes first in the send order, even though the designer
                        // places it lowest in the group box.
                        case 0:
                            if (ckClearEnergy.Checked == false) continue;
                            cmdID = 900013;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckClearEnergy.Text + @"......");
                            writedata = "00";
                            break;
                        case 1:
                            if (ckClearEvent.Checked == false) continue;
                            cmdID = 900012;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckClearEvent.Text + @"......");
                            writedata = "00";
                            break;
                        case 2:
                            if (ckClearAll.Checked == false) continue;
                            cmdID = 900015;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckClearAll.Text + @"......");
                            writedata = "00";
                            break;
                        case 3:
                            if (cbClearTamp.Checked == false) continue;
                            cmdID = 900029;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbClearTamp.Text + @"......");
                            writedata = "00";
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    // cmdID is an int formatted into the query. For example, 900013 gives "Select
                    // * From Command_DLMS Where CmdID=900013".
                    sql = string.Format(sql, cmdID);
                    DataTable datatable = database.GetTable(sql);
                    // A command ID with no row in Command_DLMS is skipped, and nothing is sent for
                    // it.
                    if (datatable.Rows.Count == 0) continue;

                    short datatype = Convert.ToInt16(datatable.Rows[0]["DataType"].ToString());
                    sql = datatable.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    // The meter item is ClassID, then the converted OBIS text, then Attribute,
                    // joined as stored in the table.
                    meterItem = datatable.Rows[0]["ClassID"].ToString() + sql + datatable.Rows[0]["Attribute"].ToString();
                    // Write_YN from the row is passed on as WriteOrAction for this command, so
                    // each command row picks its own mode.
                    Protocol.WriteOrAction = Convert.ToInt16((datatable.Rows[0]["Write_YN"].ToString()));
                    Protocol.MeterCmd = meterItem;
                    // The fixed value "00" is packed according to the row's DataType. A
                    // non-numeric DataType makes Convert.ToInt16 above throw.
                    Protocol.WriteData = formatdata.PackDlmsFormatData(writedata, datatype);

                    // A failed write is only logged. The loop goes on to the next ticked command,
                    // and the operator write below still runs.
                    bool retVal = Protocol.Write();
                    if (retVal == false)
                    {
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + @"(" + Protocol.ReturnErrorInfo + ")\r");
                    }
                    else ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }

                // The operator name comes from sys.cfg, not from the login, and is read only after
                // all clear commands are done.
                string sOper = inifile.ReadStrValue("Config", "Operator", "");
                // Set explicitly because the loop leaves the Write_YN value of whichever command
                // row it handled last.
                Protocol.WriteOrAction = 1;

                // Records the operator in the meter after the clear commands, whether or not they
                // succeeded. It writes class 0001, attribute 0200 of OBIS 0.0.96.1.3.255, and
                // sends the name as ASCII hex with DLMS data type 9 (octet-string).
                Protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                Protocol.WriteData = formatdata.PackDlmsFormatData(format.AscToStrHex(sOper), 9);
                // This result is not logged, so the operator write shows nothing in the log either
                // way.
                bool retVal1 = Protocol.Write();
                

            }
            finally
            {
                //复位表计
                Protocol.ResetMeter();
                //关闭通讯端口
                Protocol.CloseCom();

                // Runs after success, an early return or an exception, so the cursor and button
                // are always restored.
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 按钮按下，导出配置文件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // No port is opened and nothing is sent. Export only turns the same ticked choices
            // into text lines.
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Collects the header and one line per command, in send order, and is handed to
                // CfgFile at the end.
                ArrayList list = new ArrayList();               

                //数据分解
                string sql = string.Empty;
                string meterItem = string.Empty;
                string writedata = string.Empty;

                // The header uses the translated title set in GetLocalLanguage, so the exported
                // file carries the label in the current language.
                list.Add("#" + this.Text);

                // All four choices are read here, in the same order as the write loop.
                for (int i = 0; i < 4; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop == true) return;       //当点击取消时，停止接收
                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckClearEnergy.Checked == false) continue;
                            cmdID = 900013;
                            writedata = "00";
                            break;
                        case 1:
                            if (ckClearEvent.Checked == false) continue;
                            cmdID = 900012;
                            writedata = "00";
                            break;
                        case 2:
                            if (ckClearAll.Checked == false) continue;
                            cmdID = 900015;
                            writedata = "00";
                            break;
                        case 3:
                            if (cbClearTamp.Checked == false) continue;
                            cmdID = 900029;
                            writedata = "00";
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdID);
                    DataTable datatable = database.GetTable(sql);
                    // A command with no table row writes no line, so the file holds only the
                    // commands it found.
                    if (datatable.Rows.Count == 0) continue;

                    short datatype = Convert.ToInt16(datatable.Rows[0]["DataType"].ToString());
                    sql = datatable.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    meterItem = datatable.Rows[0]["ClassID"].ToString() + sql + datatable.Rows[0]["Attribute"].ToString();
                    // writedata is overwritten with its packed form. Each case resets it to "00"
                    // before packing, so one command's packed value never feeds the next.
                    writedata = format.PackDlmsFormatData(writedata, datatype);
                    // Each command becomes one line, "#*" + class/OBIS/attribute + "*" + packed
                    // data, after the "#" + page title header.
                    list.Add("#*" + meterItem + "*" + writedata);

                }
                // The list is saved only after the loop completes. An exception or a stop leaves
                // nothing saved.
                CfgFile cfgfile = new CfgFile();
                cfgfile.Save(list);
            }
            finally
            {

                // Only the cursor is restored here. An exception from the lookup, conversion or
                // save still goes up to the caller.
                this.Cursor = Cursors.Default;
            }
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null because InitializeComponent never assigns it, so this branch
            // is skipped and only the base dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base UserControl dispose also disposes the child controls added in
            // InitializeComponent.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.ckClearAll = new System.Windows.Forms.CheckBox();
            this.cbClearTamp = new System.Windows.Forms.CheckBox();
            this.ckClearEvent = new System.Windows.Forms.CheckBox();
            this.ckClearEnergy = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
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
            this.panel1.Size = new System.Drawing.Size(727, 548);
            this.panel1.TabIndex = 0;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckClearAll);
            this.gbMeterPara.Controls.Add(this.cbClearTamp);
            this.gbMeterPara.Controls.Add(this.ckClearEvent);
            this.gbMeterPara.Controls.Add(this.ckClearEnergy);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(727, 493);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // ckClearAll
            // 
            this.ckClearAll.AutoSize = true;
            this.ckClearAll.Location = new System.Drawing.Point(72, 132);
            this.ckClearAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearAll.Name = "ckClearAll";
            this.ckClearAll.Size = new System.Drawing.Size(51, 21);
            this.ckClearAll.TabIndex = 7;
            this.ckClearAll.Text = "总清";
            this.ckClearAll.UseVisualStyleBackColor = true;
            // 
            // cbClearTamp
            // 
            this.cbClearTamp.AutoSize = true;
            this.cbClearTamp.Location = new System.Drawing.Point(72, 89);
            this.cbClearTamp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbClearTamp.Name = "cbClearTamp";
            this.cbClearTamp.Size = new System.Drawing.Size(87, 21);
            this.cbClearTamp.TabIndex = 5;
            this.cbClearTamp.Text = "清事件标示";
            this.cbClearTamp.UseVisualStyleBackColor = true;
            this.cbClearTamp.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // ckClearEvent
            // 
            this.ckClearEvent.AutoSize = true;
            this.ckClearEvent.Location = new System.Drawing.Point(72, 46);
            this.ckClearEvent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearEvent.Name = "ckClearEvent";
            this.ckClearEvent.Size = new System.Drawing.Size(75, 21);
            this.ckClearEvent.TabIndex = 5;
            this.ckClearEvent.Text = "事件清零";
            this.ckClearEvent.UseVisualStyleBackColor = true;
            this.ckClearEvent.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // ckClearEnergy
            // 
            this.ckClearEnergy.AutoSize = true;
            this.ckClearEnergy.Location = new System.Drawing.Point(72, 175);
            this.ckClearEnergy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckClearEnergy.Name = "ckClearEnergy";
            this.ckClearEnergy.Size = new System.Drawing.Size(75, 21);
            this.ckClearEnergy.TabIndex = 1;
            this.ckClearEnergy.Text = "电量清零";
            this.ckClearEnergy.UseVisualStyleBackColor = true;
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
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(727, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(133, 8);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 38;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(13, 8);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // ClearData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ClearData";
            this.Size = new System.Drawing.Size(727, 548);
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
