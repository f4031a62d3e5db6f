/*
 * Lets the user read, write and export one demand setting of a meter: an interval in minutes and
 * the count of sub-periods it is split into in slide mode. Three combo boxes and a hidden numeric
 * box hold the setting, and their change handlers keep the divisor list, the sub-period length and
 * the count in step; read, write and export all use the numeric count. Read and write open a DLMS
 * session with the serial and meter settings in sys.cfg. They look up command 500070 in
 * Command_DLMS to build the class, OBIS and attribute address, and exchange a two-byte value: the
 * interval first, then the count. Export packs the same value into a configuration file line
 * without sending it, and each path skips the command unless the check box is ticked.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Protocol;
using Database;
using IniFiles;
using System.Data;

namespace PRIRALIO.ALTALIO
{
    /// <summary>
    /// Maximum demand parameter page.
    /// </summary>
    public class MDPara : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Held as a plain Form and cast to Main_ALTALIO at each log call, where progress and
        /// failure lines are written.
        /// </summary>
        private Form main;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked after each DoEvents in the command loops; an early return there still runs the
        /// finally block that resets the meter and closes the port. Each read or write click sets
        /// it back to false first.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// GetTable on this object supplies the Command_DLMS row that gives the OBIS code, class,
        /// attribute and data type for a command.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CheckBox ckMDPara;
        private GroupBox gbMeterPara;
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        /// <summary>
        /// Hidden at run time; it holds the slide count that read, write and export use, and it is
        /// set from cmbSlide by cmbSlide_SelectedIndexChanged rather than by the user.
        /// </summary>
        private NumericUpDown numSlipNumber;
        private Label lbSlipNumber;
        private Label label1;
        /// <summary>
        /// Demand interval in minutes, with items from 1 to 60; changing it rebuilds the divisor
        /// list in cmbSlide.
        /// </summary>
        private ComboBox cbMDInterval;
        private Label lbMDInterval;
        private Button btnExportCfg;
        private Label lbMode;
        private ComboBox cmbMode;
        /// <summary>
        /// Shows the length of one sub-period in minutes and sits beside the SlideInterval label in
        /// place of the hidden count box.
        /// </summary>
        private ComboBox cmbSlide;
        private Label label2;
        string[] slide1 = { "1" };
        string[] slide5 = { "1", "5" };
        string[] slide10 = { "1", "2", "5", "10" };
        string[] slide15 = { "1", "3", "5", "15" };
        string[] slide30 = { "1", "2", "3", "5", "6", "10", "15", "30" };
        string[] slide60 = { "1", "2", "3", "4", "5","6","10","12","15","20","30","60" };

        /// <summary>
        /// canread and canwrite gate only the read and write buttons; export stays enabled. The
        /// form is kept as main and cast to Main_ALTALIO for logging.
        /// </summary>
        public MDPara(Main_ALTALIO m,bool canread,bool canwrite)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Looks up each caption by key; the page title set here later heads the exported file, and
        /// the check box text prefixes the log line for the command.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("MDPara");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            lbMDInterval.Text = lang.GetLanguage("MDInterval");
            lbSlipNumber.Text = lang.GetLanguage("SlideInterval");
            ckMDPara.Text = lang.GetLanguage("MDPara");
            lbMode.Text = lang.GetLanguage("MDMode");
            
        }

        /// <summary>
        /// Order matters: selecting the interval first fills cmbSlide with the divisors of 1, and
        /// because cmbMode has no selection yet the handler selects the first slide item, which
        /// sets the count to 1 / 1 = 1. Selecting Block afterwards disables cmbSlide and sets it to
        /// the interval text.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            cbMDInterval.SelectedIndex = 0;
            cmbMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads the interval and count from the meter and pushes them into the controls, letting
        /// their change handlers rebuild the slide list and the mode.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles af = new IniFiles.IniFiles();
            // Serial and meter settings come from sys.cfg beside the executable; the third
            // argument of each ReadStrValue call is used when the key is absent.
            af.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";

            string comPort = af.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(af.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepinttime = Convert.ToInt32(af.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(af.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(af.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;//重置停止标志

            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(af.ReadStrValue("COM", "RS485", "False"));
            string meterno = af.ReadStrValue("Config", "MeterNo", "");
            string priaddr = af.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = af.ReadStrValue("Config", "MeterAddr", "");
            string password = af.ReadStrValue("Config", "Password", "");
            p.SetCom(comPort, baudRate);
            // PadLeft makes both addresses at least two characters, so a configured 7 is sent as
            // 07 and an empty address as 00, while 17 passes unchanged.
            p.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            p.Password = password;
            p.EK = null;
            p.SleeppingTime = sleepinttime;
            p.WaittingTime = waittingtime;

            string msg = "";
            FormatData formatdata = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabled during the exchange so a second click cannot start another session; the
                // finally block enables it again.
                this.btnReadMeter.Enabled = false;
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the error goes to the log and to a dialog, and the return
                // still passes through finally, which resets the meter and closes the port.
                if (!p.ShakingHand(ref msg))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(msg));
                    return;
                }
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string obis = string.Empty;
                string obis2 = string.Empty;

                // Runs a single pass; the switch maps the pass number to command 500070, and
                // continue skips the read when the check box is clear.
                for (int i = 0; i < 1; i++)
                {
                    // Lets the UI repaint and handle pending events between commands, before the
                    // stop flag is checked.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop)
                    {
                        return;
                    }
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMDPara.Checked) continue;
                            cmdid = 500070;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    // With no matching row the command is skipped and nothing is logged.
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) continue;
                    string res1 = "";
                    int scaler = 0;
                    obis = dt.Rows[0]["Obis"].ToString();
                    cmdid = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    obis = formatdata.OBISToString(obis);
                    // The meter address is the class ID, the converted OBIS code and the attribute
                    // joined as hex text, the same layout used for the operator write.
                    obis2 = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    res1 = dt.Rows[0]["DataUnits"].ToString();
                    string classid = dt.Rows[0]["ClassID"].ToString();
                    // For DLMS register classes 3 and 4, reading the value attribute 2 is preceded
                    // by reading attribute 3. GetDetailData_DLMS turns that reply into a
                    // comma-separated scaler and unit, which replace the values from the table
                    // row.
                    if ((classid == "0003") || (classid == "0004"))
                    {
                        if (dt.Rows[0]["Attribute"].ToString() == "0200")
                        {
                            string temp = dt.Rows[0]["ClassID"].ToString() + obis + "0300";//scaler_unit
                            p.MeterCmd = temp;
                            sql = p.Read();
                            // An empty or null reply counts as failure: it is logged in red and
                            // the command is skipped.
                            if ((sql == "") || (sql == null))
                            {
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                                continue;
                            }
                            sql = formatdata.GetDetailData_DLMS(sql);
                            string[] temp2 = sql.Split(',');
                            scaler = Convert.ToInt16(temp2[0]);
                            res1 = formatdata.GetDlmsUnit(Convert.ToByte(temp2[1]));
                        }
                    }
                    p.MeterCmd = obis2;
                    sql = p.Read();
                    if ((sql == "") || (sql == null))
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    if (i == 0)
                    {
                        // Characters 4-5 and 6-7 of the reply are parsed as two hex bytes, the
                        // interval and the count; if those characters are 0F03, that gives 15
                        // minutes and 3. The interval is matched by text against the combo items,
                        // and selecting it rebuilds the slide list.
                        cbMDInterval.SelectedIndex = cbMDInterval.Items.IndexOf(Convert.ToInt16(sql.Substring(4, 2), 16).ToString());
                            numSlipNumber.Value = ClampToRange(numSlipNumber, Convert.ToInt16(sql.Substring(6, 2), 16));
                        // A slide count of 1 means block mode; any other count means sliding mode.
                        // The count is held within the control's 1 to 60 range.
                        if (numSlipNumber.Value != 1.0m)
                            cmbMode.SelectedIndex = 1;
                        else
                            cmbMode.SelectedIndex = 0;
                        // Shows the sub-period length as interval divided by count, e.g. 15 / 3 =
                        // 5. Selecting it runs cmbSlide_SelectedIndexChanged, which recomputes the
                        // count as 15 / 5 = 3, so a count that divides the interval survives the
                        // round trip.
                        cmbSlide.Text = (int.Parse(cbMDInterval.Text) / (int)numSlipNumber.Value).ToString();

                    }
                }
            }
            catch (Exception ee)
            {
                // Any parse or protocol exception ends the read and is shown in a message box;
                // finally still closes the port.
                MessageBox.Show(ee.Message);
            }
            finally
            {
                // Runs on every exit from the try, including the early returns for a failed
                // handshake or a set stop flag.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Sends the current interval and count to the meter, then writes the operator name from
        /// sys.cfg.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            int intMDInterval = Convert.ToInt16(cbMDInterval.Text);
            int intSlipNumber =(int)numSlipNumber.Value;
            // Rejects a count larger than the interval or one that does not divide it: 15 with 4
            // fails because 15 % 4 = 3, while 15 with 3 passes. The count box's minimum of 1 keeps
            // the modulo from dividing by zero, and the check runs before the port is opened.
            if ((intMDInterval < intSlipNumber) || (intMDInterval % intSlipNumber != 0))
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }
            IniFiles.IniFiles af = new IniFiles.IniFiles();
            af.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";

            string comPort = af.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(af.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepinttime = Convert.ToInt32(af.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(af.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(af.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;//重置停止标志
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(af.ReadStrValue("COM", "RS485", "False"));
            string meterno = af.ReadStrValue("Config", "MeterNo", "");
            string priaddr = af.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = af.ReadStrValue("Config", "MeterAddr", "");
            string password = af.ReadStrValue("Config", "Password", "");
            p.SetCom(comPort, baudRate);
            p.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            p.Password = password;
            p.EK = null;
            p.SleeppingTime = sleepinttime;
            p.WaittingTime = waittingtime;

            string msg = "";
            FormatData formatdata = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref msg))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(msg));
                    return;
                }
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string obis = string.Empty;
                string obis2 = string.Empty;
                string value = string.Empty;
                for (int i = 0; i < 1; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop)
                    {
                        return;
                    }
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMDPara.Checked) continue;
                            cmdid = 500070;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            // Packs both values as two-digit uppercase hex, interval first: 15 and
                            // 3 give 0F03, the byte order the read parses.
                            value = intMDInterval.ToString("X2") + intSlipNumber.ToString("X2");
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) continue;
                    int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    bool flag;
                    obis = dt.Rows[0]["Obis"].ToString();
                    obis = formatdata.OBISToString(obis);
                    obis2 = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    p.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    p.MeterCmd = obis2;
                    // PackDlmsFormatData wraps the hex value in the DLMS data type taken from the
                    // row's DataType column.
                    p.WriteData = format.PackDlmsFormatData(value, datatype);
                    // A failed write is logged in red, and execution still continues to the
                    // operator write.
                    flag = p.Write();
                    if (!flag)
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    }
                    else
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                #region 写操作者
                // Runs after the loop whether or not the check box was ticked. The Operator name
                // from sys.cfg is turned into hex ASCII and written to attribute 2 of class 1,
                // object 0.0.96.1.3.255, as type 9, the DLMS octet-string tag.
                string operatorstr = af.ReadStrValue("Config", "Operator", "");
                p.WriteOrAction = 1;
                p.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                p.WriteData = format.PackDlmsFormatData(format.AscToStrHex(operatorstr),9);
                bool result = p.Write();
                #endregion
            }
            catch (Exception ee)
            {
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, ee.Message + "\r");
            }
            finally
            {
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Builds the same packed value as the write path without opening the port, and saves it as
        /// text lines through CfgFile.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            int intMDInterval = Convert.ToInt16(cbMDInterval.Text);
            int intSlipNumber = (int)numSlipNumber.Value;
            if ((intMDInterval < intSlipNumber) || (intMDInterval % intSlipNumber != 0))
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }
            FormatData formatdata = new FormatData();

            // This try has no catch, so a database or save exception propagates to the caller
            // after finally restores the cursor.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList exportstr = new ArrayList();
                string sql = string.Empty;
                string obis = string.Empty;
                string obis2 = string.Empty;
                string value = string.Empty;
                // The first line is # followed by the localized page title. Each command then adds
                // #*, the class, OBIS and attribute hex, another *, and the packed value.
                exportstr.Add("#" + this.Text);
                for (int i = 0; i < 1; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop)
                    {
                        return;
                    }
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMDPara.Checked) continue;
                            cmdid = 500070;
                            value = intMDInterval.ToString("X2")+intSlipNumber.ToString("X2");
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) continue;
                    int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    obis = dt.Rows[0]["Obis"].ToString();
                    obis = formatdata.OBISToString(obis);
                    obis2 = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    value = format.PackDlmsFormatData(value, datatype);
                    exportstr.Add("#*" + obis2 + "*" + value);
                }

                CfgFile cfg = new CfgFile();
                cfg.Save(exportstr);
            }
            
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Block mode (index 0) makes the sub-period the whole interval, which through
        /// cmbSlide_SelectedIndexChanged sets the count to 1. Slide mode only enables the list, so
        /// the user can pick a shorter sub-period.
        /// </summary>
        private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbMode.SelectedIndex == 1)
            {
                cmbSlide.Enabled = true;
            }
            else
            {
                cmbSlide.Enabled = false;
                cmbSlide.Text = cbMDInterval.Text;
            }
        }

        /// <summary>
        /// Refills cmbSlide with every divisor of the interval; 15 gives 1, 3, 5 and 15. In Block
        /// mode the interval itself is selected, giving count 1. Otherwise the first item, 1
        /// minute, is selected, giving a count equal to the interval, such as 15.
        /// </summary>
        private void cbMDInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbSlide.Items.Clear();
            int mdinterval = int.Parse(cbMDInterval.Text);
            for (int i = 1; i <= mdinterval; i++)
            {
                if (mdinterval % i == 0)
                    cmbSlide.Items.Add(i.ToString());
            }
            if (cmbMode.SelectedIndex == 0)
                cmbSlide.Text = cbMDInterval.Text;
            else
                cmbSlide.SelectedIndex = 0;
        }

        /// <summary>
        /// Derives the count as interval divided by sub-period length, e.g. 30 / 5 = 6. When either
        /// text fails to parse, for example while the slide text is empty, the count falls back to
        /// 1.
        /// </summary>
        private void cmbSlide_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                numSlipNumber.Value = int.Parse(cbMDInterval.Text) / int.Parse(cmbSlide.Text);
            }
            catch (Exception)
            {
                numSlipNumber.Value = 1;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container; the base call then disposes the control and its
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckMDPara = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.numSlipNumber = new System.Windows.Forms.NumericUpDown();
            this.lbSlipNumber = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbMDInterval = new System.Windows.Forms.ComboBox();
            this.lbMDInterval = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.lbMode = new System.Windows.Forms.Label();
            this.cmbMode = new System.Windows.Forms.ComboBox();
            this.cmbSlide = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSlipNumber)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckMDPara
            // 
            this.ckMDPara.AutoSize = true;
            this.ckMDPara.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckMDPara.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckMDPara.Location = new System.Drawing.Point(14, 4);
            this.ckMDPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMDPara.Name = "ckMDPara";
            this.ckMDPara.Size = new System.Drawing.Size(76, 16);
            this.ckMDPara.TabIndex = 85;
            this.ckMDPara.Text = "需量参数";
            this.ckMDPara.UseVisualStyleBackColor = true;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.lbMode);
            this.gbMeterPara.Controls.Add(this.cmbMode);
            this.gbMeterPara.Controls.Add(this.numSlipNumber);
            this.gbMeterPara.Controls.Add(this.lbSlipNumber);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.cmbSlide);
            this.gbMeterPara.Controls.Add(this.cbMDInterval);
            this.gbMeterPara.Controls.Add(this.lbMDInterval);
            this.gbMeterPara.Controls.Add(this.ckMDPara);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(709, 547);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // numSlipNumber
            // 
            this.numSlipNumber.Location = new System.Drawing.Point(427, 136);
            this.numSlipNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numSlipNumber.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.numSlipNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numSlipNumber.Name = "numSlipNumber";
            this.numSlipNumber.Size = new System.Drawing.Size(112, 23);
            this.numSlipNumber.TabIndex = 90;
            this.numSlipNumber.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numSlipNumber.Visible = false;
            // 
            // lbSlipNumber
            // 
            this.lbSlipNumber.AutoSize = true;
            this.lbSlipNumber.Location = new System.Drawing.Point(46, 138);
            this.lbSlipNumber.Name = "lbSlipNumber";
            this.lbSlipNumber.Size = new System.Drawing.Size(56, 17);
            this.lbSlipNumber.TabIndex = 89;
            this.lbSlipNumber.Text = "滑差个数";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(352, 93);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 17);
            this.label1.TabIndex = 88;
            this.label1.Text = "min.";
            // 
            // cbMDInterval
            // 
            this.cbMDInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMDInterval.FormattingEnabled = true;
            this.cbMDInterval.Items.AddRange(new object[] {
            "1",
            "5",
            "10",
            "15",
            "30",
            "60"});
            this.cbMDInterval.Location = new System.Drawing.Point(233, 89);
            this.cbMDInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbMDInterval.Name = "cbMDInterval";
            this.cbMDInterval.Size = new System.Drawing.Size(111, 25);
            this.cbMDInterval.TabIndex = 87;
            this.cbMDInterval.SelectedIndexChanged += new System.EventHandler(this.cbMDInterval_SelectedIndexChanged);
            // 
            // lbMDInterval
            // 
            this.lbMDInterval.AutoSize = true;
            this.lbMDInterval.Location = new System.Drawing.Point(46, 93);
            this.lbMDInterval.Name = "lbMDInterval";
            this.lbMDInterval.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbMDInterval.Size = new System.Drawing.Size(56, 17);
            this.lbMDInterval.TabIndex = 86;
            this.lbMDInterval.Text = "需量周期";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(709, 602);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(709, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(254, 7);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 42;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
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
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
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
            // lbMode
            // 
            this.lbMode.AutoSize = true;
            this.lbMode.Location = new System.Drawing.Point(46, 47);
            this.lbMode.Name = "lbMode";
            this.lbMode.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbMode.Size = new System.Drawing.Size(56, 17);
            this.lbMode.TabIndex = 91;
            this.lbMode.Text = "需量方式";
            // 
            // cmbMode
            // 
            this.cmbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMode.FormattingEnabled = true;
            this.cmbMode.Items.AddRange(new object[] {
            "Block",
            "Slide"});
            this.cmbMode.Location = new System.Drawing.Point(233, 44);
            this.cmbMode.Name = "cmbMode";
            this.cmbMode.Size = new System.Drawing.Size(111, 25);
            this.cmbMode.TabIndex = 92;
            this.cmbMode.SelectedIndexChanged += new System.EventHandler(this.cmbMode_SelectedIndexChanged);
            // 
            // cmbSlide
            // 
            this.cmbSlide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSlide.FormattingEnabled = true;
            this.cmbSlide.Items.AddRange(new object[] {
            "1",
            "5",
            "10",
            "15",
            "30",
            "60"});
            this.cmbSlide.Location = new System.Drawing.Point(233, 135);
            this.cmbSlide.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbSlide.Name = "cmbSlide";
            this.cmbSlide.Size = new System.Drawing.Size(111, 25);
            this.cmbSlide.TabIndex = 87;
            this.cmbSlide.SelectedIndexChanged += new System.EventHandler(this.cmbSlide_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(352, 138);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 17);
            this.label2.TabIndex = 88;
            this.label2.Text = "min.";
            // 
            // MDPara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MDPara";
            this.Size = new System.Drawing.Size(709, 602);
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSlipNumber)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
