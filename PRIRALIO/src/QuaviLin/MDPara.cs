/*
 * Reads, writes and exports a meter's demand period and sub-interval count over DLMS. The period,
 * mode and sub-interval combo boxes drive one another through their change handlers, and the
 * hidden count box ends up holding period divided by sub-interval, which read, write and export
 * use. Read and write each build a Protocol from sys.cfg and shake hands. They then look up
 * command 500070 in Command_DLMS for its class, OBIS and attribute, act on that attribute, and
 * finish with a meter reset and a port close. After a successful handshake, write also stores the
 * operator name from sys.cfg on the meter. Export packs the same bytes that write sends, without
 * opening a port.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace PRIRALIO.QuaviLin
{
    /// <summary>
    /// Panel for reading, writing and exporting the demand period and its sub-interval count. Read
    /// and write each open their own serial session from sys.cfg and always close it before
    /// returning.
    /// </summary>
    public class MDPara : UserControl
    {
        /// <summary>
        /// Held as a Form, but the constructor only accepts Main_QuaviLin, so every cast to
        /// Main_QuaviLin for logging holds.
        /// </summary>
        Form main=null;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Each handler clears this before its loop and checks it between parameter groups; a set
        /// flag ends the run early.
        /// </summary>
        bool stop=false;
        /// <summary>
        /// One DatabaseTool serves every Command_DLMS lookup on this panel.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Divisors of each offered period, the same values cbMDInterval_SelectedIndexChanged
        /// builds into cmbSlide.
        /// </summary>
        string[] slide1 = new string[1] { "1" };
        string[] slide5 = new string[2] { "1", "5" };
        string[] slide10 = new string[4] { "1", "2", "5","10" };
        string[] slide15 = new string[4] { "1", "3", "5","15" };
        string[] slide30 = new string[8] { "1","2", "3","5","6","10","15","30" };
        string[] slide60 = new string[12] { "1","2","3","4","5","6","10","12","15","20","30","60" };

        /// <summary>
        /// canread and canwrite only gate the meter buttons; export stays enabled.
        /// </summary>
        public MDPara(Main_QuaviLin m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }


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
        /// Trace at load: selecting period "1" rebuilds cmbSlide as just "1". No mode is selected
        /// yet, so index 0 is picked and the count becomes 1 / 1 = 1. Block mode then disables
        /// cmbSlide and sets its text to "1".
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // Interval goes first so cmbSlide already holds that period's divisors when the mode
            // handler sets its text.
            cbMDInterval.SelectedIndex = 0;
            cmbMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills the period, count, mode and sub-interval controls from the meter's demand
        /// parameter attribute.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles cfg = new IniFiles.IniFiles();
            cfg.IniFileName = Application.StartupPath + @"\sys.cfg";
            string com = cfg.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try, so a non-numeric entry in sys.cfg throws
            // before the port is opened.
            int baudrate = Convert.ToInt32(cfg.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(cfg.ReadStrValue("COM", "SleeppingTime", "200"));
            int wattingtime = Convert.ToInt32(cfg.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(cfg.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            // A fresh Protocol per click, so no session state carries over between reads and
            // writes.
            Protocol.Protocol prot = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            prot.RS485 = Convert.ToBoolean(cfg.ReadStrValue("COM", "RS485", "False"));          
            string meterno = cfg.ReadStrValue("Config", "MeterNo", "");
            string priaddr = cfg.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = cfg.ReadStrValue("Config", "MeterAddr", "");
            string pd= cfg.ReadStrValue("Config", "Password", ""); 
            // Port and addressing are set before the handshake, which uses them.
            prot.SetCom(com, baudrate);
            // Addresses are padded to at least two characters, e.g. "1" becomes "01".
            prot.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'),meterno);
            prot.Password = pd;
            prot.EK = null;
            prot.SleeppingTime = sleepingtime;
            prot.WaittingTime = wattingtime;
            string rtn = "";
            FormatData fd = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure rtn is used as the language key for the error dialog; the finally
                // block still resets the meter and closes the port.
                if (!prot.ShakingHand(ref rtn))
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(rtn));
                    return;
                }
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // sql is reused below for the query, then the OBIS text, then each meter reply.
                string sql = string.Empty; 
                string Command = string.Empty;             
                // One pass per parameter group, and only group 0 exists; an unchecked box skips
                // it.
                for (int c = 0; c < 1; c++)
                {
                    // Lets the UI process input between groups; a set stop flag ends the run and
                    // the finally block still runs.
                    Application.DoEvents();
                    if (stop) return;
                    int commid = 0;
                    switch (c)
                    {
                        case 0:
                            if (!ckMDPara.Checked) continue;
                            // The CmdID is only a key into Command_DLMS; the row supplies the
                            // class, OBIS, attribute, scaler and unit.
                            commid = 500070;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            break;
                    }
                     
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, commid);
                    DataTable dt = database.GetTable(sql);
                    // A CmdID with no row in Command_DLMS skips the group without logging
                    // anything.
                    if (dt.Rows.Count == 0) continue;
                    string unit = "";
                    int scaler = 0;
                    sql = dt.Rows[0]["Obis"].ToString();
                    int _commid = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    sql = fd.OBISToString(sql);
                    // The meter command is the class ID, converted OBIS and attribute joined as
                    // text, the same layout write and export build.
                    Command = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString()); //添加0组中的小数位数
                    unit = dt.Rows[0]["DataUnits"].ToString(); //添加0组中的单位
                    string classid = dt.Rows[0]["ClassID"].ToString();
                    // For class 3 and 4 values (attribute 0200), scaler and unit come from
                    // attribute 0300 on the meter and replace the database defaults.
                    if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string mdCommand = dt.Rows[0]["ClassID"].ToString() + sql + "0300";
                        prot.MeterCmd = mdCommand;
                        // Read returns the reply as text; an empty or null result means failure
                        // and ReturnErrorInfo holds the reason.
                        sql = prot.Read();
                        if (sql == "" || sql == null)
                        {
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        sql = fd.GetDetailData_DLMS(sql);
                        // A reply with no comma throws at ss[1]; the catch below shows the message
                        // and the finally still closes the port.
                        string[] ss = sql.Split(',');
                        scaler = Convert.ToInt16(ss[0]);
                        unit = fd.GetDlmsUnit(Convert.ToByte(ss[1]));
                    }
                    prot.MeterCmd = Command;
                    // This raw reply is not passed through a scaler or unit decoder; case 0 below
                    // slices it as hex directly.
                    sql = prot.Read();
                    if (sql == "" || sql == null)
                    {
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                    {
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    switch(c)
                    {
                        case 0:
                            // Hex characters 4-5 are the period and 6-7 the count, e.g. "...0F03"
                            // gives 15 minutes and 3. A period missing from the list leaves the
                            // box unselected.
                            cbMDInterval.SelectedIndex = cbMDInterval.Items.IndexOf((Convert.ToInt16(sql.Substring(4, 2), 16)).ToString());
                            // Set after the period, because the period's change handler rebuilds
                            // cmbSlide and can overwrite the count. A reply shorter than 8
                            // characters, or a count outside 1-60, throws and reaches the catch.
                            numSlipNumber.Value = Convert.ToInt16(sql.Substring(6, 2), 16);
                            // A count of 1 means block mode; any other count means sliding mode.
                            if (numSlipNumber.Value != 1.0m) cmbMode.SelectedIndex = 1;
                            else cmbMode.SelectedIndex = 0;

                            // Runs after the mode change, which sets cmbSlide to the whole period
                            // in block mode. Sub-interval = period / count, e.g. 30 / 6 = 5
                            // minutes.
                            cmbSlide.Text = (int.Parse(cbMDInterval.Text) / (int)numSlipNumber.Value).ToString();
                            // Setting the text raises cmbSlide's handler, which recomputes the
                            // count. With 15 and 4 the text becomes "3" and the count becomes 15 /
                            // 3 = 5. If the period was not found, the empty text makes int.Parse
                            // throw into the catch.
                            break;
                      

                    }     
                }
            }
            catch (Exception ex)
            {
                // Read errors go to a message box, while write errors are logged to the main
                // window.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs on every exit path, including the early returns after a failed handshake or
                // a stop.
                prot.ResetMeter();
                prot.CloseCom(); 
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

        }

        /// <summary>
        /// Validates period and count, then writes them as two bytes, then writes the operator
        /// name.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        { 
            // This runs before the try, so an empty period text throws out of the handler with no
            // port opened.
            int interval = Convert.ToInt16(cbMDInterval.Text);
            // The count comes from the hidden box, which the sub-interval handler keeps equal to
            // period / sub-interval.
            int number = (int)numSlipNumber.Value;
            // The count must divide the period, e.g. 15 with 3 is accepted (5-minute steps) but 15
            // with 4 is rejected. The count is never below 1, so the modulo cannot divide by zero.
            if (interval< number ||  interval%number!=0)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }
            IniFiles.IniFiles cfg = new IniFiles.IniFiles();
            cfg.IniFileName = Application.StartupPath + @"\sys.cfg";
            string com = cfg.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(cfg.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(cfg.ReadStrValue("COM", "SleeppingTime", "200"));
            int wattingtime = Convert.ToInt32(cfg.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(cfg.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol prot = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            prot.RS485 = Convert.ToBoolean(cfg.ReadStrValue("COM", "RS485", "False"));           
            string meterno = cfg.ReadStrValue("Config", "MeterNo", "");
            string priaddr = cfg.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = cfg.ReadStrValue("Config", "MeterAddr", "");
            string pd = cfg.ReadStrValue("Config", "Password", "");            
            prot.SetCom(com, baudrate);
            prot.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            prot.Password = pd;
            prot.EK = null;
            prot.SleeppingTime = sleepingtime;
            prot.WaittingTime = wattingtime;
            string rtn = "";
            FormatData fd = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!prot.ShakingHand(ref rtn))
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(rtn));
                    return;
                }
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string command = string.Empty;
                string writedata = string.Empty;
                for (int c = 0; c < 1; c++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int commid = 0;
                    switch (c)
                    {
                        case 0:
                            if (!ckMDPara.Checked) continue;
                            commid = 500070;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            // Two hex bytes, period then count, e.g. 15 and 3 give "0F03". Both
                            // are at most 60, so X2 always gives two digits.
                            writedata = interval.ToString("X2") + number.ToString("X2");
                            break;
                    }

                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, commid);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) continue;
                    // DataType from the row tells PackDlmsFormatData how to wrap the two-byte hex
                    // string.
                    int DataType =  Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = fd.OBISToString(sql);
                    command = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();    
                    // The Write_YN column decides whether the meter receives a write or an action.
                    prot.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    prot.MeterCmd = command;
                    prot.WriteData = format.PackDlmsFormatData(writedata, DataType); 
                    bool b = prot.Write();
                    // A failed write is logged only; with a single group the loop ends either way.
                    if (!b)
                    {
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                    }
                    else ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");  
                }

                #region 写入操作员 0.0.96.1.3.255
                // Writes the operator name from sys.cfg as data type 9. This runs even when the
                // box is unchecked or the write above failed, and its result is not logged.
                string Operator = cfg.ReadStrValue("Config", "Operator", "");
                prot.WriteOrAction = 1;
                // Same class + OBIS + attribute layout as the database-built commands, here with
                // fixed class "0001" and attribute "0200".
                prot.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                prot.WriteData = format.PackDlmsFormatData(format.AscToStrHex(Operator), 9);
                bool flag = prot.Write(); 
                #endregion
            }
            catch (Exception ex)
            {
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                // Reset comes before close so it still goes out over the open port.
                prot.ResetMeter();
                prot.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Builds configuration lines for the demand parameters without touching the meter.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            stop = false;
            // Parsed before the try, so an empty period throws before the cursor changes.
            int interval = Convert.ToInt16(cbMDInterval.Text);
            int number = (int)numSlipNumber.Value;
            // Same divisibility rule as writing, so an exported file only holds values the meter
            // write would also accept.
            if (interval < number || interval % number != 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            } 
            FormatData fd = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                // Lines are collected in order: header first, then one line per checked group.
                ArrayList converlist = new ArrayList();
                string sql = string.Empty;
                string signstr = string.Empty;
                string writedata = string.Empty;
                // The first line is a "#" header with the panel title. Each command follows as
                // "#*" + class/OBIS/attribute + "*" + packed data.
                converlist.Add("#" + this.Text);
                for (int c = 0; c < 1; c++)
                {
                    Application.DoEvents();
                    // Stopping here skips the save; the finally only restores the cursor.
                    if (stop) return;
                    int commid = 0;
                    switch (c)
                    {
                        case 0:
                            // With the box unchecked, only the header line reaches the saved list.
                            if (!ckMDPara.Checked) continue;
                            commid = 500070;
                            writedata = interval.ToString("X2") + number.ToString("X2");
                            break;
                    }

                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, commid);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) continue;
                    int DataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = fd.OBISToString(sql);
                    signstr = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();

                    // Packed with the same data type as a meter write, so the file carries the
                    // bytes the meter would receive.
                    writedata= fd.PackDlmsFormatData(writedata, DataType);                
                    converlist.Add(("#*" + signstr + "*" + writedata));
                }

                // The list is saved even when it holds only the header.
                CfgFile cfgFile = new CfgFile();
                cfgFile.Save(converlist);
            }
            finally
            {
                // There is no catch here, so an exception reaches the caller once the cursor is
                // reset.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Block mode fixes the sub-interval at the whole period. Through cmbSlide's handler this
        /// makes the count period / period = 1.
        /// </summary>
        private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 is "Slide" and index 0 is "Block", in the designer's item order.
            if (cmbMode.SelectedIndex == 1)
            {
                cmbSlide.Enabled = true;
            }
            else
            {
                cmbSlide.Enabled = false;
                // On a DropDownList, setting text that matches an item selects it, which raises
                // cmbSlide's handler.
                cmbSlide.Text = cbMDInterval.Text;
            }
        }

        /// <summary>
        /// Rebuilds the sub-interval choices as the divisors of the period, e.g. 15 gives 1, 3, 5,
        /// 15. Sliding mode then picks the first (1 minute), so the count equals the period.
        /// </summary>
        private void cbMDInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the list empties cmbSlide's text, which is the case its handler catches.
            cmbSlide.Items.Clear();
            int interval = int.Parse(cbMDInterval.Text);
            // Trial division up to the period: 60 gives 12 divisors, and 1 gives only "1".
            for (int i = 1; i <= interval; i++)
            {
                if (interval % i == 0)
                    cmbSlide.Items.Add(i.ToString());
            }
            // An unselected mode (-1, as during the first load) takes the else branch and selects
            // "1".
            if(cmbMode.SelectedIndex==0) cmbSlide.Text =  cbMDInterval.Text;
            else cmbSlide.SelectedIndex = 0; 
        }

        /// <summary>
        /// Keeps the hidden count in step with the chosen sub-interval.
        /// </summary>
        private void cmbSlide_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Count = period / sub-interval, e.g. 60 / 15 = 4.
                numSlipNumber.Value = int.Parse(cbMDInterval.Text) / int.Parse(cmbSlide.Text);
            }
            catch (Exception)
            {
                // While the list is being cleared or rebuilt the text can be empty. Parsing then
                // fails and the count falls back to 1.
                numSlipNumber.Value = 1;
            }
        }

        /// <summary>
        /// Designer container released in Dispose; nothing in InitializeComponent adds to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the container; the base call always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and hooks the change handlers. No selection is set here, so none of
        /// them run until Load picks the first period and mode.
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
            this.cbMDInterval.Items.AddRange(new object[] { "1", "5", "10", "15", "30", "60" });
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
            this.cmbMode.Items.AddRange(new object[] { "Block", "Slide" });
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
            this.cmbSlide.Items.AddRange(new object[] { "1", "5", "10", "15", "30", "60" });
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

        /// <summary>
        /// Gates the only parameter group in read, write and export; when it is unchecked those
        /// loops skip straight past it.
        /// </summary>
        private System.Windows.Forms.CheckBox ckMDPara;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Enabled by the constructor's canwrite flag, disabled during a write, re-enabled in its
        /// finally.
        /// </summary>
        private System.Windows.Forms.Button btnWriteMeter;
        /// <summary>
        /// Hidden. Holds the count derived from cmbSlide, limited to 1-60, and read and write use
        /// it directly.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numSlipNumber;
        private System.Windows.Forms.Label lbSlipNumber;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Offered periods of 1, 5, 10, 15, 30 and 60 minutes; read selects by matching the decoded
        /// period against these strings.
        /// </summary>
        private System.Windows.Forms.ComboBox cbMDInterval;
        private System.Windows.Forms.Label lbMDInterval;
        /// <summary>
        /// Not gated by the constructor flags, unlike read and write.
        /// </summary>
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.Label lbMode;
        /// <summary>
        /// Index 0 Block, index 1 Slide; read chooses the index from whether the count is 1.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbMode;
        /// <summary>
        /// Designer items are replaced by the divisors of the selected period whenever the period
        /// changes.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbSlide;
        private System.Windows.Forms.Label label2;
    }
}
