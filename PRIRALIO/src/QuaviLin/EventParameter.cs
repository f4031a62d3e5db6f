/*
 * Provides a WinForms page where an operator ticks event-detection settings and then reads them
 * from a meter, writes them to it, or saves them as command lines for a configuration file. The
 * read, write and export handlers each walk the same twenty-step index, and every index ties one
 * checkbox, one command ID and one numeric control together. Each ticked command ID is looked up
 * in the Command_DLMS table to build a command from class, OBIS code and attribute. Read and write
 * build a fresh DLMS Protocol from sys.cfg, handshake first, and reset the meter and close the
 * port on every exit. The three handlers share the stop flag, the database connection and the
 * language lookup, and the labels are set from the language file when the page loads.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Database;

namespace PRIRALIO.QuaviLin
{
    /// <summary>
    /// Settings page for meter event-detection parameters. Each ticked checkbox selects one
    /// parameter, and Command_DLMS gives its class, OBIS code, attribute, scaler and data type.
    /// Values are then read from or written to the meter over the serial protocol, or exported to a
    /// configuration file.
    /// </summary>
    public class EventParameter : UserControl
    {
        /// <summary>
        /// The constructor only accepts a Main_QuaviLin, and every progress line is sent to it.
        /// </summary>
        private Form main = null;
        private Label label1;
        private NumericUpDown numLowVoltageTime;
        private Panel panel1;
        private GroupBox gbMeterPara;
        private CheckBox cbOverCurrentValue;
        private CheckBox ckVoltageBPHDelay;
        private CheckBox ckCurrentBPHDelay;
        private CheckBox ckCurrentFXDelay;
        private CheckBox ckNXXDelay;
        private CheckBox cbOverLoadOpen;
        private CheckBox ckOverVoltageTime;
        private CheckBox ckOverVoltageValue1;
        private CheckBox ckLowVoltageTime;
        private CheckBox ckLowVoltageValue1;
        private CheckBox ckAll;
        private Panel panel2;
        private Button btnWriteMeter;
        private Button btnStop;
        private Button btnReadMeter;
        private CheckBox ckFJXTime;
        private CheckBox ckGridQuityValue;
        private Label label4;
        private NumericUpDown numOverCurrentValue;
        private Label label10;
        private Label label9;
        private NumericUpDown numVoltageBPHDelay;
        private Label label8;
        private NumericUpDown numCurrentBPHDelay;
        private Label label3;
        private NumericUpDown numCurrentFXDelay;
        private Label label2;
        private NumericUpDown numNXXDelay;
        /// <summary>
        /// numCutPhaseDelay holds the value for cbOverLoadOpen, index 6 in all three loops, while
        /// numCutPhaseValue belongs to ckCutPhaseValue at index 7.
        /// </summary>
        private NumericUpDown numCutPhaseDelay;
        private Label label6;
        private NumericUpDown numOverVoltageTime;
        private NumericUpDown numOverVoltageValue1;
        private Label label5;
        private NumericUpDown numLowVoltageValue1;
        private Label label13;
        private NumericUpDown numFJXTime;
        private NumericUpDown numGridQuityValue;
        private Label label11;
        private NumericUpDown numLowVoltageValue2;
        private Label label14;
        private CheckBox ckLowVoltageValue2;
        private NumericUpDown numOverVoltageValue2;
        private Label label15;
        private CheckBox ckOverVoltageValue2;
        private NumericUpDown numCutPhaseValue;
        private Label label16;
        private CheckBox ckCutPhaseValue;
        private Label label17;
        private NumericUpDown numOverLoadValue2;
        private CheckBox ckOverLoadValue2;
        /// <summary>
        /// nudMissNeutral is the value paired with cbComOpen at index 17, and nudOpenCurrent
        /// further down pairs with cbOpenCurrent at index 16.
        /// </summary>
        private NumericUpDown nudMissNeutral;
        private CheckBox cbComOpen;
        private Label label19;
        private NumericUpDown nudOpenCurrent;
        private CheckBox cbOpenCurrent;
        private Label label20;
        /// <summary>
        /// numOverLoadValue and numOverLoadValue2 show whole units with three decimals, but their
        /// values are scaled by 10000 on the way to and from the meter.
        /// </summary>
        private NumericUpDown numOverLoadValue;
        private CheckBox ckOverLoadValue;
        private Button btnExportCfg;
        private Label label21;
        /// <summary>
        /// nudOverCurrentDelay pairs with cbOverCurrentDelay at index 18, and nudBypass with
        /// cbBtnBypass at index 19.
        /// </summary>
        private NumericUpDown nudOverCurrentDelay;
        private CheckBox cbOverCurrentDelay;
        private Label label22;
        private NumericUpDown nudBypass;
        private CheckBox cbBtnBypass;
        private Label label25;
        private Label label24;
        private Label label23;
        private Label label26;
        private Label label12;
        /// <summary>
        /// lang supplies every label, the log words such as Success and Failure, and the dialog
        /// text looked up from a handshake error key.
        /// </summary>
        Language lang = new Language(); //需要多语言
        /// <summary>
        /// The write handler packs values through this field. The export handler declares a local
        /// FormatData with the same name, which hides it there, and the read handler uses its own
        /// local fd.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// dlg is used only for the error dialog after a failed handshake in read and write.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// stop is tested before each parameter in all three loops; only the read and write clicks
        /// reset it to false.
        /// </summary>
        bool stop = false; //是否停止
        /// <summary>
        /// This database is queried once for every ticked parameter to turn its command ID into a
        /// meter command.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// m is kept as a Form and cast back to Main_QuaviLin for every log call. canread and
        /// canwrite enable only the two meter buttons; export stays available.
        /// </summary>
        public EventParameter(Main_QuaviLin m, bool canread, bool canwrite)
        {
            // InitializeComponent must come first, since it creates the buttons that are assigned
            // just below; before it they are null.
            InitializeComponent();
            main = m;
            // A disabled button raises no Click, so with canread false neither the read handler
            // nor the finally that would set Enabled back to true ever runs. The same holds for
            // canwrite.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Only visible boxes follow ckAll, so hidden ones such as ckOverLoadValue, ckCutPhaseValue
        /// and ckNXXDelay are never ticked this way and never reach read, write or export.
        /// Control.Visible reports false while any parent is hidden, so this reaches the boxes only
        /// once the page is shown. ckAll is itself inside gbMeterPara, but giving it its own state
        /// raises no second CheckedChanged, because Checked raises the event only when the value
        /// changes.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only the direct children of gbMeterPara are visited; every checkbox on the page,
            // ckAll included, is added there in InitializeComponent.
            foreach (Control ctl in gbMeterPara.Controls)
            {
                // The as cast returns null for the labels and NumericUpDowns in the group, and
                // those are passed over.
                CheckBox ck = ctl as CheckBox;
                if (ck != null)
                {
                    if (ck.Visible)
                    {
                        // Setting Checked raises each box's CheckedChanged, but
                        // InitializeComponent wires that event only on ckAll, so nothing else runs
                        // for each box.
                        ck.Checked = ckAll.Checked;
                    }
                }
            }
        }
        /// <summary>
        /// 设置本地的语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // Called from the Load handler, so the designer texts are replaced before the page is
            // first shown. The checkbox texts set below are also the names written to the log
            // before each read or write.
            this.Text = lang.GetLanguage("EventParameter");
            ckAll.Text= lang.GetLanguage("EventParameter");
            btnStop.Text = lang.GetLanguage("Stop"); //停止         
            btnReadMeter.Text = lang.GetLanguage("Read"); //抄表
            btnWriteMeter.Text = lang.GetLanguage("Write"); //编程
            // Most keys are DlmsCmd followed by the command ID the loops send for that box, so
            // ckLowVoltageValue1 uses 501002, the ID at index 0. ckOverLoadValue and the final
            // cbComOpen key do not follow this pattern.
            ckLowVoltageValue1.Text = lang.GetLanguage("DlmsCmd501002");//失压判断阀值
            ckLowVoltageTime.Text = lang.GetLanguage("DlmsCmd501003");//失压判断延迟
            ckOverVoltageValue1.Text = lang.GetLanguage("DlmsCmd501000");//过压判断阀值
            ckOverVoltageTime.Text = lang.GetLanguage("DlmsCmd501001");//过压判断延迟
            cbOverLoadOpen.Text = lang.GetLanguage("DlmsCmd500095");//超负荷拉闸持续时间
            ckNXXDelay.Text = lang.GetLanguage("DlmsCmd501012");//逆相序判断时间
            ckCurrentFXDelay.Text = lang.GetLanguage("DlmsCmd501013");//电流反向判断时间
            ckCurrentBPHDelay.Text = lang.GetLanguage("DlmsCmd501014");//电流不平衡判断时间
            ckVoltageBPHDelay.Text = lang.GetLanguage("DlmsCmd501015"); //电压不平衡判断时间
            cbOverCurrentValue.Text = lang.GetLanguage("DlmsCmd501023"); //电流超限判断阀值
            ckGridQuityValue.Text = lang.GetLanguage("DlmsCmd501017");//电网质量判断阀值
            ckFJXTime.Text = lang.GetLanguage("DlmsCmd501018");//反极性判断时间
            ckLowVoltageValue2.Text = lang.GetLanguage("DlmsCmd501020");//失压判断阀值2
            ckOverVoltageValue2.Text = lang.GetLanguage("DlmsCmd501021");//过压判断阀值2
            ckCutPhaseValue.Text = lang.GetLanguage("DlmsCmd501022");//断相判断阀值
            ckOverLoadValue.Text = lang.GetLanguage("OverLoadThresholdLevel1");//过载判断阀值1
            ckOverLoadValue2.Text = lang.GetLanguage("DlmsCmd511021");//过载判断阀值2
            cbOpenCurrent.Text = lang.GetLanguage("DlmsCmd511011");//失流判断
            cbComOpen.Text = lang.GetLanguage("DlmsCmd500096");//缺零线判断
            cbOverCurrentDelay.Text = lang.GetLanguage("DlmsCmd501024");//电流超限判断时间
            cbBtnBypass.Text = lang.GetLanguage("DlmsCmd501040");//旁路时间
            // Because these two assignments come after the earlier ones for cbOpenCurrent and
            // cbComOpen, the labels shown on the page and in the log for indexes 16 and 17 come
            // from DlmsCmd501026 and DlmsCmd501041E.
            cbOpenCurrent.Text = lang.GetLanguage("DlmsCmd501026"); //失流电流阀值
            cbComOpen.Text = lang.GetLanguage("DlmsCmd501041E"); //三相四线无零线电流阀值
        }
        /// <summary>
        /// Reads each ticked parameter from the meter in index order and shows it in its paired
        /// control. A failed parameter read is logged and the rest still run, whereas a failed
        /// handshake ends the whole read.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
         
            // Every click reads sys.cfg afresh, so edits to the file take effect on the next read
            // without restarting the program.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
              // Connection settings come from sys.cfg beside the executable, and each ReadStrValue
              // default applies when its key is missing. btnWriteMeter_Click repeats the same
              // setup.
              ini.IniFileName = Application.StartupPath + "\\sys.cfg";
              string COMID = ini.ReadStrValue("COM", "COM", "COM1");
              int Baud  = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
              int Sleeping = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
              int Waitting = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
              uint loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
              // stop is cleared before anything else uses it, so a value left true from an earlier
              // run does not end this one at its first parameter.
              stop = false;
              // A new Protocol is built for each click, so no connection or session state carries
              // over from a previous read or write.
              Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
              // Convert.ToBoolean accepts True or False in any letter case. Any other text in the
              // RS485 key throws here, which is also before the try.
              protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
              string meterno = ini.ReadStrValue("Config", "MeterNo", "");
              // PriAddr defaults to 17, which stays 17 after the padding below because it already
              // has two characters.
              string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
              string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
              string pwd = ini.ReadStrValue("Config", "Password", "");
              protocol.SetCom(COMID, Baud);
              // Addresses are padded to two characters: "5" becomes "05", an empty MeterAddr
              // becomes "00", and longer values pass through unchanged.
              protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'),meterno);
              protocol.Password = pwd;
              protocol.EK = null;
              protocol.SleeppingTime = Sleeping;
              protocol.WaittingTime = Waitting;
              string errstr = "";
              // Decoding in the read path goes through this local fd, not through the format
              // field.
              FormatData fd = new FormatData();
            // Everything above runs outside the try. A non-numeric BaudRate, SleeppingTime,
            // WaittingTime or LoopNums in sys.cfg throws from Convert before the wait cursor is
            // set, and no finally block runs to reset the meter or close the port.
            try
            {
                // The wait cursor and the disabled button last until the finally block. Disabling
                // the button keeps a second click, delivered during DoEvents, from starting a
                // nested read on the same port.
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake returns before any parameter is read. errstr is used as a
                // language key for the dialog, and the finally block still resets the meter and
                // closes the port.
                if (!protocol.ShakingHand(ref errstr))
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errstr));
                    return;
                }             
                else
                {              
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r"); //[成功]\r
                }
                string strsql = string.Empty;
                string result = string.Empty;
                // Indexes 0 to 19 fix both the order and the pairing of checkbox, command ID and
                // control. btnWriteMeter_Click and btnExportCfg_Click use the same numbering, so a
                // parameter that is added or moved must change all three loops and the second
                // switch below.
                for(int i=0;i<20;i++)
                {
                    // DoEvents lets the page repaint and handle clicks between parameters. stop is
                    // tested right after, once per parameter.
                    Application.DoEvents();
                    // Returning here still runs the finally block, which resets the meter and
                    // closes the port.
                    if (stop) return;
                    // Every case either skips with continue or sets a real ID, so cmdid is never 0
                    // when the table is queried.
                    int cmdid = 0;
                    // This first switch only picks the command ID and writes the log line. The
                    // value is placed in its control later by a second switch on the same index.
                    switch (i)
                    {
                        case 0://失压判断阀值
                            // A continue inside the switch moves the for loop on, so an unticked
                            // box skips the log line, the query and every meter call for that
                            // index.
                            if (!ckLowVoltageValue1.Checked) continue;
                            cmdid = 501002;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            break;
                        case 1: //失压判断阀值2
                            if (!ckLowVoltageValue2.Checked) continue;
                            cmdid = 501020;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue2.Text + "......");
                            break;
                        case 2://失压判断延迟
                            if (!ckLowVoltageTime.Checked) continue;
                            cmdid = 501003;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            break;
                        case 3://过压判断阀值
                            if (!ckOverVoltageValue1.Checked) continue;
                            cmdid = 501000;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue1.Text + "......");
                            break;
                        case 4://过压判断阀值2
                            if (!ckOverVoltageValue2.Checked) continue;
                            cmdid = 501021;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue2.Text + "......");
                            break;
                        case 5://过压判断延迟
                            if (!ckOverVoltageTime.Checked) continue;
                            cmdid = 501001;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            break;
                        case 6: //超负荷拉闸持续时间
                            if (!cbOverLoadOpen.Checked) continue;
                             cmdid = 500095;
                             ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                           break;
                        case 7: //断相判断阀值
                            if (!ckCutPhaseValue.Checked) continue;
                            cmdid = 501022;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            break;
                        case 8: //逆相序判断时间
                            if (!ckNXXDelay.Checked) continue;
                           cmdid = 501012;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckNXXDelay.Text + "......");
                            break;
                        case 9: //电流反向判断时间
                            if (!ckCurrentFXDelay.Checked) continue;
                            cmdid = 501013;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            break;
                        case 10: //电流不平衡判断时间
                            if (!ckCurrentBPHDelay.Checked) continue;
                           cmdid = 501014;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckCurrentBPHDelay.Text + "......");
                            break;
                        case 11: //电压不平衡判断时间
                            if (!ckVoltageBPHDelay.Checked) continue;
                             cmdid = 501015;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckVoltageBPHDelay.Text + "......");
                            break;
                        case 12: //电流超限判断阀值
                            if (!cbOverCurrentValue.Checked) continue;
                        cmdid = 501023;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            break;
                        case 13: //反极性判断时间
                            if (!ckFJXTime.Checked) continue;
                           cmdid = 501018;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckFJXTime.Text + "......");
                            break;
                        case 14://过载判断阀值1
                            if (!ckOverLoadValue.Checked) continue;
                            cmdid = 511010;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text+ "......");
                            break;
                      
                        case 15://过载判断阀值2
                            if (!ckOverLoadValue2.Checked) continue;
                            cmdid = 511021;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckOverLoadValue2.Text + "......");
                            break;
                        case 16://失流判断
                            if (!cbOpenCurrent.Checked) continue;
                            cmdid = 501026; 
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbOpenCurrent.Text + "......");
                            break;
                        case 17://缺零线判断
                            if (!cbComOpen.Checked) continue;
                            cmdid = 500096;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            break;
                        case 18://电流超限判断时间
                            if (!cbOverCurrentDelay.Checked) continue;
                            cmdid = 501024;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            break;
                        case 19://旁路时间
                            if (!cbBtnBypass.Checked) continue;
                            cmdid = 501040;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbBtnBypass.Text + "......");
                            break;
                    }
                    // cmdid is always one of the integer constants above, so the formatted query
                    // holds no text typed by the user.
                    strsql = "Select * From Command_DLMS Where CmdID={0}";
                    // With cmdid 501002 the query becomes Select * From Command_DLMS Where
                    // CmdID=501002.
                    strsql = string.Format(strsql, cmdid);
                    // The table is queried once per ticked parameter, so twenty ticked boxes mean
                    // twenty queries in one read.
                    DataTable tb = database.GetTable(strsql);
                    // A command ID missing from Command_DLMS is skipped without logging an
                    // outcome, so the log keeps the "......" line with nothing after it.
                    if (tb.Rows.Count == 0) continue;
                    string unit = "";
                    int scaler = 0;
                    // strsql is reused here, first for the OBIS text and its string form, and
                    // later for the meter's reply.
                    strsql = tb.Rows[0]["Obis"].ToString();
                    // The row's CmdID equals the local cmdid because the query filtered on it.
                    // This is the value GetDetailDataWithScalerAndUnit receives below.
                    int CmdID = Convert.ToInt32(tb.Rows[0]["CmdID"].ToString());
                    strsql = fd.OBISToString(strsql);
                    // The meter command is the ClassID, then the OBIS code as produced by
                    // OBISToString, then the attribute, joined in that order. Writing and
                    // exporting build the same layout.
                    result = tb.Rows[0]["ClassID"].ToString() + strsql + tb.Rows[0]["Attribute"].ToString();
                    // Convert.ToInt16 throws if the scaler column is empty or not a number. The
                    // exception leaves the loop, runs the finally, and ends the whole read.
                    scaler = Convert.ToInt16(tb.Rows[0]["scaler"].ToString());
                    unit = tb.Rows[0]["DataUnits"].ToString();
                 
                    // ClassID is compared as text, so only the four-digit forms 0003 and 0004
                    // match; a stored 3 would not.
                    string ClassID = tb.Rows[0]["ClassID"].ToString();
                    // For a register (class 0003) or extended register (class 0004) value
                    // attribute, the scaler and unit are first read from attribute 3 of the same
                    // object. These meter values replace the "scaler" and "DataUnits" columns
                    // taken from the table above. If this first read fails, the continue also
                    // skips the value read for this parameter.
                    if ((ClassID == "0003" || ClassID == "0004") && tb.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // The attribute part 0200 is swapped for 0300 while the class and OBIS
                        // text stay the same, so the scaler-and-unit read targets the same object.
                        string CMDstr = tb.Rows[0]["ClassID"].ToString() + strsql + "0300";
                        protocol.MeterCmd = CMDstr;
                        strsql = protocol.Read();
                        // An empty or null reply counts as a failure: the protocol's error text is
                        // logged and this parameter is skipped.
                        if (strsql == "" || strsql == null)
                        {
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        // GetDetailData_DLMS turns the raw attribute-3 reply into text that is
                        // split on commas just below.
                        strsql = fd.GetDetailData_DLMS(strsql);
                        string[] tmpstrs = strsql.Split(',');
                        // The decoded attribute-3 reply is comma-separated. Element 0 is the
                        // scaler and element 1 is the unit code passed to GetDlmsUnit.
                        scaler = Convert.ToInt16(tmpstrs[0]);
                        // Convert.ToByte throws when the unit element is outside 0 to 255, and the
                        // index throws when the reply holds no comma. Either one ends the whole
                        // read through the finally.
                        unit = fd.GetDlmsUnit(Convert.ToByte(tmpstrs[1]));
                    }
                    // tmpvalue is assigned only after a successful reply, and every use of it sits
                    // inside that branch.
                    decimal tmpvalue;
                    // MeterCmd goes back to the value-attribute command in result, replacing the
                    // attribute-3 command that may have been set above.
                    protocol.MeterCmd = result;
                    strsql = protocol.Read();
                    // A failed value read is logged in red and the loop moves on to the next
                    // ticked parameter.
                    if (strsql == "" || strsql == null)
                    {
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                    {
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r"); //[成功]\r
                       // The number comes from GetDetailDataWithScalerAndUnit using the scaler
                       // found above, not from a fixed factor as on the write side.
                       // Convert.ToDecimal throws if the text it returns is not a number.
                       tmpvalue = Convert.ToDecimal(fd.GetDetailDataWithScalerAndUnit(CmdID, strsql, scaler, ""));
                        // Each case fills the control paired with the same index in the first
                        // switch. The index, not the field name, is what ties cbOverLoadOpen to
                        // numCutPhaseDelay and cbComOpen to nudMissNeutral.
                        switch (i)
                        {
                            case 0://失压判断阀值
                                // A value below the control's Minimum is raised to it, so a zero
                                // from the meter shows as 1 on a 1 to 900 control, and a value
                                // above Maximum is lowered to Maximum.
                                numLowVoltageValue1.Value = ClampToRange(numLowVoltageValue1, tmpvalue);
                                break;
                            case 1: //失压判断阀值2
                                // numLowVoltageValue2 runs from 0 to 600, so a zero from the meter
                                // shows as 0 here rather than being raised.
                                numLowVoltageValue2.Value = ClampToRange(numLowVoltageValue2, tmpvalue);
                                break;
                            case 2://失压判断延迟
                                numLowVoltageTime.Value = ClampToRange(numLowVoltageTime, tmpvalue);
                                break;
                            case 3://过压判断阀值
                                numOverVoltageValue1.Value = ClampToRange(numOverVoltageValue1, tmpvalue);
                                break;
                            case 4://过压判断阀值2
                                numOverVoltageValue2.Value = ClampToRange(numOverVoltageValue2, tmpvalue);
                                break;
                            case 5://过压判断延迟
                                // Times are shown as the converted number with no extra factor, so
                                // 60 stays 60 within the 1 to 900 range.
                                numOverVoltageTime.Value = ClampToRange(numOverVoltageTime, tmpvalue);
                                break;
                            case 6: //超负荷拉闸持续时间
                                // numCutPhaseDelay runs 1 to 255, so a meter value of 300 shows as
                                // 255, and writing the page back would then send 255.
                                numCutPhaseDelay.Value = ClampToRange(numCutPhaseDelay, tmpvalue);
                                break;
                            case 7: //断相判断阀值
                                numCutPhaseValue.Value = ClampToRange(numCutPhaseValue, tmpvalue);
                                break;
                            case 8: //逆相序判断时间
                                numNXXDelay.Value = ClampToRange(numNXXDelay, tmpvalue);
                                break;
                            case 9: //电流反向判断时间
                                numCurrentFXDelay.Value = ClampToRange(numCurrentFXDelay, tmpvalue);
                                break;
                            case 10: //电流不平衡判断时间
                                numCurrentBPHDelay.Value = ClampToRange(numCurrentBPHDelay, tmpvalue);
                                break;
                            case 11: //电压不平衡判断时间
                                numVoltageBPHDelay.Value = ClampToRange(numVoltageBPHDelay, tmpvalue);
                                break;
                            case 12: //电流超限判断阀值
                                // numOverCurrentValue allows 0 to 600, so a zero from the meter
                                // shows as 0, unlike on the 1 to 900 time controls.
                                numOverCurrentValue.Value = ClampToRange(numOverCurrentValue, tmpvalue);
                                break;
                            case 13: //反极性判断时间
                                numFJXTime.Value = ClampToRange(numFJXTime, tmpvalue);
                                break;
                            case 14://过载判断阀值1
                                // The same reply is converted again as text, because the "0" test
                                // below compares strings.
                                string tmpstr = fd.GetDetailDataWithScalerAndUnit(CmdID, strsql, scaler, "");
                                // The meter holds this threshold in ten-thousandths, so 5000 shows
                                // as 0.5 and 828000 as 82.8, the control's maximum. A reply of
                                // exactly "0" is shown as 1 (10000 / 10000), which is the
                                // control's minimum.
                                numOverLoadValue.Value = ClampToRange(numOverLoadValue, Convert.ToDecimal(tmpstr == "0" ? "10000" : tmpstr) / (decimal)10000.0);
                                break;
                            case 15://过载判断阀值2
                                // tmpstr was declared in case 14. All sections of a switch share
                                // one scope and it is assigned here before use, so it needs no
                                // second declaration.
                                tmpstr = fd.GetDetailDataWithScalerAndUnit(CmdID, strsql, scaler, "");
                                // Same ten-thousandths conversion as index 14: a reply of 15000
                                // shows as 1.5.
                                numOverLoadValue2.Value = ClampToRange(numOverLoadValue2, Convert.ToDecimal(tmpstr == "0" ? "10000" : tmpstr) / (decimal)10000.0);
                                break;
                            case 16://失流判断
                                nudOpenCurrent.Value = ClampToRange(nudOpenCurrent, tmpvalue);
                                break;
                            case 17://缺零线判断
                                // nudMissNeutral shows 1 to 255, so larger meter values are capped
                                // at 255.
                                nudMissNeutral.Value = ClampToRange(nudMissNeutral, tmpvalue);
                                break;
                            case 18://电流超限判断时间
                                nudOverCurrentDelay.Value = ClampToRange(nudOverCurrentDelay, tmpvalue);
                                break;
                            case 19://旁路时间
                                // nudBypass runs 1 to 900 seconds, like most time controls on the
                                // page.
                                nudBypass.Value = ClampToRange(nudBypass, tmpvalue);
                                break;
                        }                  
                    }                      
                }
           }
            finally
            {
                // This runs on every exit from the try, including handshake failure, stop and
                // exceptions. The meter is reset before the port is closed.
                protocol.ResetMeter();               
                protocol.CloseCom();
                // The cursor and button are restored even while an exception is leaving the
                // method; the exception still reaches the caller after this block.
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes each ticked parameter to the meter in index order, then writes the operator ID. A
        /// failed write is logged and the loop moves on, so one run can change only some of the
        /// selected values on the meter.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
           
            // The ini object stays in use for the whole method, because the operator ID is read
            // from it after the loop.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
              ini.IniFileName = Application.StartupPath + "\\sys.cfg";
              string COMID = ini.ReadStrValue("COM", "COM", "COM1");
              int Baud  = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
              int Sleeping = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
              int Waitting = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
              uint loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
              // Clearing stop here means a stop left over from an earlier run does not cut this
              // write short at index 0.
              stop = false;
              Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
              protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
              string meterno = ini.ReadStrValue("Config", "MeterNo", "");
              string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
              string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
              string pwd = ini.ReadStrValue("Config", "Password", "");
              protocol.SetCom(COMID, Baud);
              protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
              protocol.Password = pwd;
              protocol.EK = null;
              protocol.SleeppingTime = Sleeping;
              protocol.WaittingTime = Waitting;
              string errstr = "";
              FormatData fd = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Only the write button is disabled, which blocks a second write click during
                // DoEvents; the finally enables it again.
                btnWriteMeter.Enabled = false;
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake returns before any value is written, so the meter is left
                // unchanged. The finally still resets it and closes the port.
                if (!protocol.ShakingHand(ref errstr))
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errstr));
                    return;
                }
                else
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r"); //[成功]\r
                }
                string strsql = string.Empty;
                string result = string.Empty;
                string meterdata = string.Empty;
                string operatorID;
                bool ret;
                // This uses the same index-to-parameter mapping as the read loop. meterdata holds
                // the value as decimal text until it is packed.
                for (int i = 0; i < 20; i++)
                {
                    // Each control is read only when its index comes up, so a value edited during
                    // a run is used if its index has not yet been reached.
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0://失压判断阀值
                            if (!ckLowVoltageValue1.Checked) continue;
                            cmdid = 501002;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            // Thresholds with two decimals go out as whole hundredths: 230.50
                            // becomes "23050", and the maximum of 600 becomes 60000. The cast
                            // truncates, but the control allows only two decimal places, so
                            // nothing is lost.
                            meterdata = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1: //失压判断阀值2
                            if (!ckLowVoltageValue2.Checked) continue;
                            cmdid = 501020;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue2.Text + "......");
                            // This control has Minimum 0, so 0.00 goes out as 0 and 600.00 as
                            // 60000.
                            meterdata = ((int)(numLowVoltageValue2.Value * 100)).ToString();
                            break;
                        case 2://失压判断延迟
                            if (!ckLowVoltageTime.Checked) continue;
                            cmdid = 501003;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            // Times are sent as the control's number with no scaling, so 30
                            // seconds goes out as "30".
                            meterdata = numLowVoltageTime.Value.ToString();
                            break;
                        case 3://过压判断阀值
                            if (!ckOverVoltageValue1.Checked) continue;
                            cmdid = 501000;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue1.Text + "......");
                            // 230.00 goes out as 23000, and Minimum 1 on this control makes 100
                            // the smallest value sent.
                            meterdata = meterdata = ((int)(numOverVoltageValue1.Value * 100)).ToString();
                            break;
                        case 4://过压判断阀值2
                            if (!ckOverVoltageValue2.Checked) continue;
                            cmdid = 501021;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue2.Text + "......");
                            meterdata = ((int)(numOverVoltageValue2.Value * 100)).ToString();
                            break;
                        case 5://过压判断延迟
                            if (!ckOverVoltageTime.Checked) continue;
                            cmdid = 501001;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            // The control runs 1 to 900, so the text sent always lies between 1
                            // and 900.
                            meterdata = numOverVoltageTime.Value.ToString();
                            break;
                        case 6: //超负荷拉闸持续时间
                            if (!cbOverLoadOpen.Checked) continue;
                            cmdid = 500095;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbOverLoadOpen.Text + "......");
                            // The value for cbOverLoadOpen comes from numCutPhaseDelay; the
                            // pairing is by position, not by name.
                            meterdata = numCutPhaseDelay.Value.ToString();
                            break;
                        case 7: //断相判断阀值
                            if (!ckCutPhaseValue.Checked) continue;
                            cmdid = 501022;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            // Same hundredths scaling as the other thresholds: 57.7 becomes 5770.
                            meterdata = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;
                        case 8: //逆相序判断时间
                            if (!ckNXXDelay.Checked) continue;
                            cmdid = 501012;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckNXXDelay.Text + "......");
                            meterdata = numNXXDelay.Value.ToString();
                            break;
                        case 9: //电流反向判断时间
                            if (!ckCurrentFXDelay.Checked) continue;
                            cmdid = 501013;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            meterdata = numCurrentFXDelay.Value.ToString();
                            break;
                        case 10: //电流不平衡判断时间
                            if (!ckCurrentBPHDelay.Checked) continue;
                            cmdid = 501014;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckCurrentBPHDelay.Text + "......");
                            meterdata = numCurrentBPHDelay.Value.ToString();
                            break;
                        case 11: //电压不平衡判断时间
                            if (!ckVoltageBPHDelay.Checked) continue;
                            cmdid = 501015;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckVoltageBPHDelay.Text + "......");
                            meterdata = numVoltageBPHDelay.Value.ToString();
                            break;
                        case 12: //电流超限判断阀值
                            if (!cbOverCurrentValue.Checked) continue;
                            cmdid = 501023;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbOverCurrentValue.Text + "......");
                            // Current thresholds use the same hundredths: 5.25 A becomes 525 and
                            // 600 A becomes 60000.
                            meterdata = ((int)(numOverCurrentValue.Value * 100)).ToString();
                            break;
                        case 13: //反极性判断时间
                            if (!ckFJXTime.Checked) continue;
                            cmdid = 501018;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckFJXTime.Text + "......");
                            meterdata = numFJXTime.Value.ToString();
                            break;
                        case 14://过载判断阀值1
                            if (!ckOverLoadValue.Checked) continue;
                            cmdid = 511010;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            // This is the inverse of the read side: 1.5 goes out as 15000, and the
                            // maximum of 82.8 gives 828000, which fits in an int.
                            meterdata = ((int)(numOverLoadValue.Value * (decimal)10000.0)).ToString();
                            break;

                        case 15://过载判断阀值2
                            if (!ckOverLoadValue2.Checked) continue;
                            cmdid = 511021;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckOverLoadValue2.Text + "......");
                            // The smallest value, 1, goes out as 10000, which the read side shows
                            // again as 1.
                            meterdata = ((int)(numOverLoadValue2.Value * (decimal)10000.0)).ToString();
                            break;
                        case 16://失流判断
                            if (!cbOpenCurrent.Checked) continue;
                            cmdid = 501026;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbOpenCurrent.Text + "......");
                            // The cast to int drops any fraction. These controls have no decimal
                            // places, so 15 goes out as "15".
                            meterdata = ((int)nudOpenCurrent.Value).ToString();
                            break;
                        case 17://缺零线判断
                            if (!cbComOpen.Checked) continue;
                            cmdid = 500096;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbComOpen.Text + "......");
                            // nudMissNeutral runs 1 to 255, so the text sent lies between 1 and
                            // 255.
                            meterdata = ((int)nudMissNeutral.Value).ToString();
                            break;
                        case 18://电流超限判断时间
                            if (!cbOverCurrentDelay.Checked) continue;
                            cmdid = 501024;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbOverCurrentDelay.Text + "......");
                            meterdata = ((int)nudOverCurrentDelay.Value).ToString();
                            break;
                        case 19://旁路时间
                            if (!cbBtnBypass.Checked) continue;
                            cmdid = 501040;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbBtnBypass.Text + "......");
                            // This case sends the decimal text without the int cast used in cases
                            // 16 to 18.
                            meterdata = nudBypass.Value.ToString();
                            break;
                    }
                    strsql = "Select * From Command_DLMS Where CmdID={0}";
                    strsql = string.Format(strsql, cmdid);
                    DataTable tb = database.GetTable(strsql);
                    // A command ID that is not in Command_DLMS sends nothing and logs no outcome
                    // after the dots.
                    if (tb.Rows.Count == 0) continue;
                    // The DataType column tells PackDlmsFormatData how to encode meterdata; the
                    // export uses the same column.
                    int DataType = Convert.ToInt16(tb.Rows[0]["DataType"].ToString());
                    strsql = tb.Rows[0]["Obis"].ToString();
                    // OBIS conversion here uses the local fd, while packing below uses the format
                    // field; both are FormatData instances.
                    strsql = fd.OBISToString(strsql);
                    // For example, ClassID 0003 with attribute 0200 gives 0003, then the converted
                    // OBIS, then 0200.
                    result = tb.Rows[0]["ClassID"].ToString() + strsql + tb.Rows[0]["Attribute"].ToString();
                    // The Write_YN column of this command's row is passed on as WriteOrAction.
                    protocol.WriteOrAction = Convert.ToInt16(tb.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = result;
                    // PackDlmsFormatData receives the decimal text, such as 23050, and this row's
                    // DataType. Its result is set as WriteData for the Write call below.
                    protocol.WriteData = format.PackDlmsFormatData(meterdata,DataType);
                    // A failed write is logged and skipped, and values written in earlier
                    // iterations stay on the meter.
                    bool flag = protocol.Write();
                    if (!flag)
                    {
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r"); //[成功]\r
                }
                // This is reached once per click after the loop, whether or not any parameter was
                // ticked or written. A stop return or an exception skips it.
                operatorID = ini.ReadStrValue("Config", "Operator", "");
                protocol.WriteOrAction = 1;
                // This command is built from fixed parts rather than from Command_DLMS, and
                // WriteOrAction is set to 1 whatever the last table row held.
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255")+ "0200";
                // The operator text from sys.cfg is sent as the hex of its ASCII bytes, packed
                // with DataType 9.
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(operatorID), 9);
                ret = protocol.Write();
            }
            finally
            {
                // The meter is reset and the port closed here on every exit, including after the
                // operator write.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                // The button comes back even when an exception is propagating out of the method.
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Runs once when the page loads, after the constructor has built the controls, so the
        /// labels exist when the language texts are assigned.
        /// </summary>
        private void EventParameter_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            MessageBox.Show(numFJXTime.Value.ToString());
        }

        /// <summary>
        /// Builds the same command strings and packed values as a write, but never opens the serial
        /// port or handshakes, and hands the lines to CfgFile.Save. The meter buttons are gated by
        /// canread and canwrite, but this one is not. It clears stop first.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            stop = false;
          
            // This local FormatData hides the format field and handles both the OBIS conversion
            // and the packing in this method.
            FormatData format = new FormatData();
            try
            {
                // Only the cursor changes here; no port, handshake or meter reset is involved, so
                // the finally restores just the cursor.
                this.Cursor = Cursors.WaitCursor;              
                // lst collects the text lines in order: the header first, then one line for each
                // ticked parameter that has a table row.
                ArrayList lst = new ArrayList();
                string strsql = string.Empty;
                string result = string.Empty;
                string meterdata = string.Empty;
                // The first line is a "#" header holding the translated page title set in
                // GetLocalLanguage.
                lst.Add("#"+this.Text);
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    // Returning here skips cfg.Save, so nothing is exported.
                    if (stop) return;
                    int cmdid = 0;
                    // Unlike read and write, these cases write nothing to the log, so an export
                    // leaves the log pane unchanged.
                    switch (i)
                    {
                        case 0://失压判断阀值
                            if (!ckLowVoltageValue1.Checked) continue;
                            cmdid = 501002;                            
                            // Scaling matches the write path, so an exported line carries the same
                            // packed value a write would send; 230.50 again becomes 23050 before
                            // packing.
                            meterdata = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1: //失压判断阀值2
                            if (!ckLowVoltageValue2.Checked) continue;
                            cmdid = 501020;                          
                            meterdata = ((int)(numLowVoltageValue2.Value * 100)).ToString();
                            break;
                        case 2://失压判断延迟
                            if (!ckLowVoltageTime.Checked) continue;
                            cmdid = 501003;                          
                            meterdata = numLowVoltageTime.Value.ToString();
                            break;
                        case 3://过压判断阀值
                            if (!ckOverVoltageValue1.Checked) continue;
                            cmdid = 501000;                         
                            meterdata = meterdata = ((int)(numOverVoltageValue1.Value * 100)).ToString();
                            break;
                        case 4://过压判断阀值2
                            if (!ckOverVoltageValue2.Checked) continue;
                            cmdid = 501021;                          
                            meterdata = ((int)(numOverVoltageValue2.Value * 100)).ToString();
                            break;
                        case 5://过压判断延迟
                            if (!ckOverVoltageTime.Checked) continue;
                            cmdid = 501001;                         
                            meterdata = numOverVoltageTime.Value.ToString();
                            break;
                        case 6: //超负荷拉闸持续时间
                            if (!cbOverLoadOpen.Checked) continue;
                            cmdid = 500095;                          
                            // As in read and write, index 6 pairs cbOverLoadOpen with
                            // numCutPhaseDelay.
                            meterdata = numCutPhaseDelay.Value.ToString();
                            break;
                        case 7: //断相判断阀值
                            if (!ckCutPhaseValue.Checked) continue;
                            cmdid = 501022;                           
                            meterdata = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;
                        case 8: //逆相序判断时间
                            if (!ckNXXDelay.Checked) continue;
                            cmdid = 501012;                        
                            meterdata = numNXXDelay.Value.ToString();
                            break;
                        case 9: //电流反向判断时间
                            if (!ckCurrentFXDelay.Checked) continue;
                            cmdid = 501013;                          
                            meterdata = numCurrentFXDelay.Value.ToString();
                            break;
                        case 10: //电流不平衡判断时间
                            if (!ckCurrentBPHDelay.Checked) continue;
                            cmdid = 501014;                           
                            meterdata = numCurrentBPHDelay.Value.ToString();
                            break;
                        case 11: //电压不平衡判断时间
                            if (!ckVoltageBPHDelay.Checked) continue;
                            cmdid = 501015;                           
                            meterdata = numVoltageBPHDelay.Value.ToString();
                            break;
                        case 12: //电流超限判断阀值
                            if (!cbOverCurrentValue.Checked) continue;
                            cmdid = 501023;                            
                            meterdata = ((int)(numOverCurrentValue.Value * 100)).ToString();
                            break;
                        case 13: //反极性判断时间
                            if (!ckFJXTime.Checked) continue;
                            cmdid = 501018;                           
                            meterdata = numFJXTime.Value.ToString();
                            break;
                        case 14://过载判断阀值1
                            if (!ckOverLoadValue.Checked) continue;
                            cmdid = 511010;                          
                            // At the maximum of 82.8 this gives 828000, the same figure a write
                            // sends.
                            meterdata = ((int)(numOverLoadValue.Value * (decimal)10000.0)).ToString();
                            break;

                        case 15://过载判断阀值2
                            if (!ckOverLoadValue2.Checked) continue;
                            cmdid = 511021;                           
                            meterdata = ((int)(numOverLoadValue2.Value * (decimal)10000.0)).ToString();
                            break;
                        case 16://失流判断
                            if (!cbOpenCurrent.Checked) continue;
                            cmdid = 501026;                           
                            meterdata = ((int)nudOpenCurrent.Value).ToString();
                            break;
                        case 17://缺零线判断
                            if (!cbComOpen.Checked) continue;
                            cmdid = 500096;                            
                            meterdata = ((int)nudMissNeutral.Value).ToString();
                            break;
                        case 18://电流超限判断时间
                            if (!cbOverCurrentDelay.Checked) continue;
                            cmdid = 501024;                           
                            meterdata = ((int)nudOverCurrentDelay.Value).ToString();
                            break;
                        case 19://旁路时间
                            if (!cbBtnBypass.Checked) continue;
                            cmdid = 501040;                            
                            meterdata = nudBypass.Value.ToString();
                            break;
                    }
                    strsql = "Select * From Command_DLMS Where CmdID={0}";
                    strsql = string.Format(strsql, cmdid);
                    DataTable tb = database.GetTable(strsql);
                    // A missing row drops the parameter from the export, with no sign of it in the
                    // output.
                    if (tb.Rows.Count == 0) continue;
                    // Convert.ToInt16 throws on an empty or non-numeric DataType, which leaves
                    // through the finally without saving.
                    int DataType = Convert.ToInt16(tb.Rows[0]["DataType"].ToString());
                    strsql = tb.Rows[0]["Obis"].ToString();
                    strsql = format.OBISToString(strsql);
                    // The command text uses the same ClassID, OBIS and attribute layout as read
                    // and write, so an exported line matches what the meter would be sent.
                    result = tb.Rows[0]["ClassID"].ToString() + strsql + tb.Rows[0]["Attribute"].ToString();
                    // From here on meterdata holds the packed form instead of the decimal text.
                    meterdata = format.PackDlmsFormatData(meterdata, DataType);
                    // Each parameter becomes one line of the form "#*" + command + "*" + packed
                    // value.
                    lst.Add("#*"+result+"*"+meterdata);                 
                }
                // With no box ticked, the list holds only the header line.
                CfgFile cfg = new CfgFile();
                // Save is reached only after all twenty indexes have been visited. After an
                // exception or a stop return, Save is not called by this click.
                cfg.Save(lst);
            }
            finally
            {
         
                // Restores the cursor on every exit, including a stop return or an exception from
                // a conversion or from Save.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Standard designer disposal: components is released only when disposing is true, meaning
        /// an explicit Dispose rather than finalization. base.Dispose then disposes the child
        /// controls.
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
        /// Designer layout. The ranges here bound what the read loop can show: thresholds run 0 or
        /// 1 to 600 with two decimals; most times run 1 to 900 s; nudOverCurrentDelay,
        /// numCutPhaseDelay and nudMissNeutral run 1 to 255 min; the overload thresholds run 1 to
        /// 82.8 with three decimals.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.numLowVoltageTime = new System.Windows.Forms.NumericUpDown();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.nudBypass = new System.Windows.Forms.NumericUpDown();
            this.cbBtnBypass = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.numOverLoadValue2 = new System.Windows.Forms.NumericUpDown();
            this.ckOverLoadValue2 = new System.Windows.Forms.CheckBox();
            this.label21 = new System.Windows.Forms.Label();
            this.nudOverCurrentDelay = new System.Windows.Forms.NumericUpDown();
            this.nudMissNeutral = new System.Windows.Forms.NumericUpDown();
            this.cbOverCurrentDelay = new System.Windows.Forms.CheckBox();
            this.cbComOpen = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.nudOpenCurrent = new System.Windows.Forms.NumericUpDown();
            this.cbOpenCurrent = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.numOverLoadValue = new System.Windows.Forms.NumericUpDown();
            this.ckOverLoadValue = new System.Windows.Forms.CheckBox();
            this.numCutPhaseValue = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.ckCutPhaseValue = new System.Windows.Forms.CheckBox();
            this.numOverVoltageValue2 = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.ckOverVoltageValue2 = new System.Windows.Forms.CheckBox();
            this.numLowVoltageValue2 = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.ckLowVoltageValue2 = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.numFJXTime = new System.Windows.Forms.NumericUpDown();
            this.numGridQuityValue = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numOverCurrentValue = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.numVoltageBPHDelay = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.numCurrentBPHDelay = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numCurrentFXDelay = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numNXXDelay = new System.Windows.Forms.NumericUpDown();
            this.numCutPhaseDelay = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.numOverVoltageTime = new System.Windows.Forms.NumericUpDown();
            this.numOverVoltageValue1 = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.numLowVoltageValue1 = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.ckFJXTime = new System.Windows.Forms.CheckBox();
            this.ckGridQuityValue = new System.Windows.Forms.CheckBox();
            this.cbOverCurrentValue = new System.Windows.Forms.CheckBox();
            this.ckVoltageBPHDelay = new System.Windows.Forms.CheckBox();
            this.ckCurrentBPHDelay = new System.Windows.Forms.CheckBox();
            this.ckCurrentFXDelay = new System.Windows.Forms.CheckBox();
            this.ckNXXDelay = new System.Windows.Forms.CheckBox();
            this.cbOverLoadOpen = new System.Windows.Forms.CheckBox();
            this.ckOverVoltageTime = new System.Windows.Forms.CheckBox();
            this.ckOverVoltageValue1 = new System.Windows.Forms.CheckBox();
            this.ckLowVoltageTime = new System.Windows.Forms.CheckBox();
            this.ckLowVoltageValue1 = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageTime)).BeginInit();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBypass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOverCurrentDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMissNeutral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOpenCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageValue2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageValue2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFJXTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridQuityValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverCurrentValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVoltageBPHDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentBPHDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentFXDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNXXDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageValue1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageValue1)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(565, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 17);
            this.label1.TabIndex = 77;
            this.label1.Text = "s";
            // 
            // numLowVoltageTime
            // 
            this.numLowVoltageTime.Location = new System.Drawing.Point(400, 78);
            this.numLowVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLowVoltageTime.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numLowVoltageTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numLowVoltageTime.Name = "numLowVoltageTime";
            this.numLowVoltageTime.Size = new System.Drawing.Size(159, 23);
            this.numLowVoltageTime.TabIndex = 69;
            this.numLowVoltageTime.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1165, 956);
            this.panel1.TabIndex = 2;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.label25);
            this.gbMeterPara.Controls.Add(this.label24);
            this.gbMeterPara.Controls.Add(this.label23);
            this.gbMeterPara.Controls.Add(this.label22);
            this.gbMeterPara.Controls.Add(this.nudBypass);
            this.gbMeterPara.Controls.Add(this.cbBtnBypass);
            this.gbMeterPara.Controls.Add(this.label17);
            this.gbMeterPara.Controls.Add(this.numOverLoadValue2);
            this.gbMeterPara.Controls.Add(this.ckOverLoadValue2);
            this.gbMeterPara.Controls.Add(this.label26);
            this.gbMeterPara.Controls.Add(this.label12);
            this.gbMeterPara.Controls.Add(this.label21);
            this.gbMeterPara.Controls.Add(this.nudOverCurrentDelay);
            this.gbMeterPara.Controls.Add(this.nudMissNeutral);
            this.gbMeterPara.Controls.Add(this.cbOverCurrentDelay);
            this.gbMeterPara.Controls.Add(this.cbComOpen);
            this.gbMeterPara.Controls.Add(this.label19);
            this.gbMeterPara.Controls.Add(this.nudOpenCurrent);
            this.gbMeterPara.Controls.Add(this.cbOpenCurrent);
            this.gbMeterPara.Controls.Add(this.label20);
            this.gbMeterPara.Controls.Add(this.numOverLoadValue);
            this.gbMeterPara.Controls.Add(this.ckOverLoadValue);
            this.gbMeterPara.Controls.Add(this.numCutPhaseValue);
            this.gbMeterPara.Controls.Add(this.label16);
            this.gbMeterPara.Controls.Add(this.ckCutPhaseValue);
            this.gbMeterPara.Controls.Add(this.numOverVoltageValue2);
            this.gbMeterPara.Controls.Add(this.label15);
            this.gbMeterPara.Controls.Add(this.ckOverVoltageValue2);
            this.gbMeterPara.Controls.Add(this.numLowVoltageValue2);
            this.gbMeterPara.Controls.Add(this.label14);
            this.gbMeterPara.Controls.Add(this.ckLowVoltageValue2);
            this.gbMeterPara.Controls.Add(this.label13);
            this.gbMeterPara.Controls.Add(this.numFJXTime);
            this.gbMeterPara.Controls.Add(this.numGridQuityValue);
            this.gbMeterPara.Controls.Add(this.label11);
            this.gbMeterPara.Controls.Add(this.numOverCurrentValue);
            this.gbMeterPara.Controls.Add(this.label10);
            this.gbMeterPara.Controls.Add(this.label9);
            this.gbMeterPara.Controls.Add(this.numVoltageBPHDelay);
            this.gbMeterPara.Controls.Add(this.label8);
            this.gbMeterPara.Controls.Add(this.numCurrentBPHDelay);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.numCurrentFXDelay);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.numNXXDelay);
            this.gbMeterPara.Controls.Add(this.numCutPhaseDelay);
            this.gbMeterPara.Controls.Add(this.label6);
            this.gbMeterPara.Controls.Add(this.numOverVoltageTime);
            this.gbMeterPara.Controls.Add(this.numOverVoltageValue1);
            this.gbMeterPara.Controls.Add(this.label5);
            this.gbMeterPara.Controls.Add(this.numLowVoltageValue1);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.ckFJXTime);
            this.gbMeterPara.Controls.Add(this.ckGridQuityValue);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numLowVoltageTime);
            this.gbMeterPara.Controls.Add(this.cbOverCurrentValue);
            this.gbMeterPara.Controls.Add(this.ckVoltageBPHDelay);
            this.gbMeterPara.Controls.Add(this.ckCurrentBPHDelay);
            this.gbMeterPara.Controls.Add(this.ckCurrentFXDelay);
            this.gbMeterPara.Controls.Add(this.ckNXXDelay);
            this.gbMeterPara.Controls.Add(this.cbOverLoadOpen);
            this.gbMeterPara.Controls.Add(this.ckOverVoltageTime);
            this.gbMeterPara.Controls.Add(this.ckOverVoltageValue1);
            this.gbMeterPara.Controls.Add(this.ckLowVoltageTime);
            this.gbMeterPara.Controls.Add(this.ckLowVoltageValue1);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(1165, 901);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.ForeColor = System.Drawing.Color.Black;
            this.label25.Location = new System.Drawing.Point(82, 322);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(503, 17);
            this.label25.TabIndex = 172;
            this.label25.Text = "___________________________________________________________________________________________________";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Location = new System.Drawing.Point(80, 194);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(503, 17);
            this.label24.TabIndex = 172;
            this.label24.Text = "___________________________________________________________________________________________________";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.ForeColor = System.Drawing.Color.Black;
            this.label23.Location = new System.Drawing.Point(80, 104);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(503, 17);
            this.label23.TabIndex = 172;
            this.label23.Text = "___________________________________________________________________________________________________";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(565, 227);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(14, 17);
            this.label22.TabIndex = 171;
            this.label22.Text = "s";
            // 
            // nudBypass
            // 
            this.nudBypass.Location = new System.Drawing.Point(400, 225);
            this.nudBypass.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudBypass.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.nudBypass.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudBypass.Name = "nudBypass";
            this.nudBypass.Size = new System.Drawing.Size(159, 23);
            this.nudBypass.TabIndex = 170;
            this.nudBypass.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cbBtnBypass
            // 
            this.cbBtnBypass.AutoSize = true;
            this.cbBtnBypass.Location = new System.Drawing.Point(85, 226);
            this.cbBtnBypass.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbBtnBypass.Name = "cbBtnBypass";
            this.cbBtnBypass.Size = new System.Drawing.Size(75, 21);
            this.cbBtnBypass.TabIndex = 169;
            this.cbBtnBypass.Text = "旁路时间";
            this.cbBtnBypass.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(1094, 641);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(27, 17);
            this.label17.TabIndex = 168;
            this.label17.Text = "kW";
            this.label17.Visible = false;
            // 
            // numOverLoadValue2
            // 
            this.numOverLoadValue2.DecimalPlaces = 3;
            this.numOverLoadValue2.Location = new System.Drawing.Point(929, 635);
            this.numOverLoadValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverLoadValue2.Maximum = new decimal(new int[] { 828, 0, 0, 65536 });
            this.numOverLoadValue2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverLoadValue2.Name = "numOverLoadValue2";
            this.numOverLoadValue2.Size = new System.Drawing.Size(159, 23);
            this.numOverLoadValue2.TabIndex = 167;
            this.numOverLoadValue2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverLoadValue2.Visible = false;
            // 
            // ckOverLoadValue2
            // 
            this.ckOverLoadValue2.AutoSize = true;
            this.ckOverLoadValue2.Location = new System.Drawing.Point(636, 638);
            this.ckOverLoadValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverLoadValue2.Name = "ckOverLoadValue2";
            this.ckOverLoadValue2.Size = new System.Drawing.Size(106, 21);
            this.ckOverLoadValue2.TabIndex = 166;
            this.ckOverLoadValue2.Text = "过载判断阀值2";
            this.ckOverLoadValue2.UseVisualStyleBackColor = true;
            this.ckOverLoadValue2.Visible = false;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(565, 395);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(29, 17);
            this.label21.TabIndex = 165;
            this.label21.Text = "min";
            // 
            // nudOverCurrentDelay
            // 
            this.nudOverCurrentDelay.Location = new System.Drawing.Point(400, 389);
            this.nudOverCurrentDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudOverCurrentDelay.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudOverCurrentDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudOverCurrentDelay.Name = "nudOverCurrentDelay";
            this.nudOverCurrentDelay.Size = new System.Drawing.Size(159, 23);
            this.nudOverCurrentDelay.TabIndex = 164;
            this.nudOverCurrentDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // nudMissNeutral
            // 
            this.nudMissNeutral.Location = new System.Drawing.Point(400, 452);
            this.nudMissNeutral.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudMissNeutral.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudMissNeutral.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudMissNeutral.Name = "nudMissNeutral";
            this.nudMissNeutral.Size = new System.Drawing.Size(159, 23);
            this.nudMissNeutral.TabIndex = 164;
            this.nudMissNeutral.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cbOverCurrentDelay
            // 
            this.cbOverCurrentDelay.AutoSize = true;
            this.cbOverCurrentDelay.Location = new System.Drawing.Point(85, 390);
            this.cbOverCurrentDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOverCurrentDelay.Name = "cbOverCurrentDelay";
            this.cbOverCurrentDelay.Size = new System.Drawing.Size(123, 21);
            this.cbOverCurrentDelay.TabIndex = 163;
            this.cbOverCurrentDelay.Text = "电流超限判断时间";
            this.cbOverCurrentDelay.UseVisualStyleBackColor = true;
            // 
            // cbComOpen
            // 
            this.cbComOpen.AutoSize = true;
            this.cbComOpen.Location = new System.Drawing.Point(85, 453);
            this.cbComOpen.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbComOpen.Name = "cbComOpen";
            this.cbComOpen.Size = new System.Drawing.Size(87, 21);
            this.cbComOpen.TabIndex = 163;
            this.cbComOpen.Text = "缺零线判断";
            this.cbComOpen.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(565, 261);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(14, 17);
            this.label19.TabIndex = 162;
            this.label19.Text = "s";
            // 
            // nudOpenCurrent
            // 
            this.nudOpenCurrent.Location = new System.Drawing.Point(400, 256);
            this.nudOpenCurrent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudOpenCurrent.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.nudOpenCurrent.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudOpenCurrent.Name = "nudOpenCurrent";
            this.nudOpenCurrent.Size = new System.Drawing.Size(159, 23);
            this.nudOpenCurrent.TabIndex = 161;
            this.nudOpenCurrent.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cbOpenCurrent
            // 
            this.cbOpenCurrent.AutoSize = true;
            this.cbOpenCurrent.Location = new System.Drawing.Point(85, 257);
            this.cbOpenCurrent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOpenCurrent.Name = "cbOpenCurrent";
            this.cbOpenCurrent.Size = new System.Drawing.Size(75, 21);
            this.cbOpenCurrent.TabIndex = 160;
            this.cbOpenCurrent.Text = "失流判断";
            this.cbOpenCurrent.UseVisualStyleBackColor = true;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(1094, 603);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(27, 17);
            this.label20.TabIndex = 159;
            this.label20.Text = "kW";
            this.label20.Visible = false;
            // 
            // numOverLoadValue
            // 
            this.numOverLoadValue.DecimalPlaces = 3;
            this.numOverLoadValue.Location = new System.Drawing.Point(929, 597);
            this.numOverLoadValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverLoadValue.Maximum = new decimal(new int[] { 828, 0, 0, 65536 });
            this.numOverLoadValue.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverLoadValue.Name = "numOverLoadValue";
            this.numOverLoadValue.Size = new System.Drawing.Size(159, 23);
            this.numOverLoadValue.TabIndex = 158;
            this.numOverLoadValue.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverLoadValue.Visible = false;
            // 
            // ckOverLoadValue
            // 
            this.ckOverLoadValue.AutoSize = true;
            this.ckOverLoadValue.Location = new System.Drawing.Point(636, 600);
            this.ckOverLoadValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverLoadValue.Name = "ckOverLoadValue";
            this.ckOverLoadValue.Size = new System.Drawing.Size(106, 21);
            this.ckOverLoadValue.TabIndex = 157;
            this.ckOverLoadValue.Text = "过载判断阀值1";
            this.ckOverLoadValue.UseVisualStyleBackColor = true;
            this.ckOverLoadValue.Visible = false;
            // 
            // numCutPhaseValue
            // 
            this.numCutPhaseValue.DecimalPlaces = 2;
            this.numCutPhaseValue.Location = new System.Drawing.Point(930, 249);
            this.numCutPhaseValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCutPhaseValue.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numCutPhaseValue.Name = "numCutPhaseValue";
            this.numCutPhaseValue.Size = new System.Drawing.Size(159, 23);
            this.numCutPhaseValue.TabIndex = 115;
            this.numCutPhaseValue.Visible = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(1095, 251);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(16, 17);
            this.label16.TabIndex = 114;
            this.label16.Text = "V";
            this.label16.Visible = false;
            // 
            // ckCutPhaseValue
            // 
            this.ckCutPhaseValue.AutoSize = true;
            this.ckCutPhaseValue.Location = new System.Drawing.Point(636, 250);
            this.ckCutPhaseValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCutPhaseValue.Name = "ckCutPhaseValue";
            this.ckCutPhaseValue.Size = new System.Drawing.Size(99, 21);
            this.ckCutPhaseValue.TabIndex = 113;
            this.ckCutPhaseValue.Text = "断相判断阀值";
            this.ckCutPhaseValue.UseVisualStyleBackColor = true;
            this.ckCutPhaseValue.Visible = false;
            // 
            // numOverVoltageValue2
            // 
            this.numOverVoltageValue2.DecimalPlaces = 2;
            this.numOverVoltageValue2.Location = new System.Drawing.Point(930, 533);
            this.numOverVoltageValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverVoltageValue2.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numOverVoltageValue2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverVoltageValue2.Name = "numOverVoltageValue2";
            this.numOverVoltageValue2.Size = new System.Drawing.Size(159, 23);
            this.numOverVoltageValue2.TabIndex = 112;
            this.numOverVoltageValue2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverVoltageValue2.Visible = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(1095, 535);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(16, 17);
            this.label15.TabIndex = 111;
            this.label15.Text = "V";
            this.label15.Visible = false;
            // 
            // ckOverVoltageValue2
            // 
            this.ckOverVoltageValue2.AutoSize = true;
            this.ckOverVoltageValue2.Location = new System.Drawing.Point(636, 534);
            this.ckOverVoltageValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverVoltageValue2.Name = "ckOverVoltageValue2";
            this.ckOverVoltageValue2.Size = new System.Drawing.Size(106, 21);
            this.ckOverVoltageValue2.TabIndex = 110;
            this.ckOverVoltageValue2.Text = "过压判断阀值2";
            this.ckOverVoltageValue2.UseVisualStyleBackColor = true;
            this.ckOverVoltageValue2.Visible = false;
            // 
            // numLowVoltageValue2
            // 
            this.numLowVoltageValue2.DecimalPlaces = 2;
            this.numLowVoltageValue2.Location = new System.Drawing.Point(930, 562);
            this.numLowVoltageValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLowVoltageValue2.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numLowVoltageValue2.Name = "numLowVoltageValue2";
            this.numLowVoltageValue2.Size = new System.Drawing.Size(159, 23);
            this.numLowVoltageValue2.TabIndex = 109;
            this.numLowVoltageValue2.Visible = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(1095, 564);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(16, 17);
            this.label14.TabIndex = 108;
            this.label14.Text = "V";
            this.label14.Visible = false;
            // 
            // ckLowVoltageValue2
            // 
            this.ckLowVoltageValue2.AutoSize = true;
            this.ckLowVoltageValue2.Location = new System.Drawing.Point(636, 563);
            this.ckLowVoltageValue2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLowVoltageValue2.Name = "ckLowVoltageValue2";
            this.ckLowVoltageValue2.Size = new System.Drawing.Size(106, 21);
            this.ckLowVoltageValue2.TabIndex = 107;
            this.ckLowVoltageValue2.Text = "失压判断阀值2";
            this.ckLowVoltageValue2.UseVisualStyleBackColor = true;
            this.ckLowVoltageValue2.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(1095, 317);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(14, 17);
            this.label13.TabIndex = 104;
            this.label13.Text = "s";
            this.label13.Visible = false;
            // 
            // numFJXTime
            // 
            this.numFJXTime.Location = new System.Drawing.Point(930, 315);
            this.numFJXTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numFJXTime.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numFJXTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numFJXTime.Name = "numFJXTime";
            this.numFJXTime.Size = new System.Drawing.Size(159, 23);
            this.numFJXTime.TabIndex = 103;
            this.numFJXTime.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numFJXTime.Visible = false;
            // 
            // numGridQuityValue
            // 
            this.numGridQuityValue.DecimalPlaces = 2;
            this.numGridQuityValue.Location = new System.Drawing.Point(929, 772);
            this.numGridQuityValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numGridQuityValue.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numGridQuityValue.Name = "numGridQuityValue";
            this.numGridQuityValue.Size = new System.Drawing.Size(159, 23);
            this.numGridQuityValue.TabIndex = 102;
            this.numGridQuityValue.Visible = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(1094, 780);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(16, 17);
            this.label11.TabIndex = 101;
            this.label11.Text = "V";
            this.label11.Visible = false;
            // 
            // numOverCurrentValue
            // 
            this.numOverCurrentValue.DecimalPlaces = 2;
            this.numOverCurrentValue.Location = new System.Drawing.Point(400, 358);
            this.numOverCurrentValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverCurrentValue.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numOverCurrentValue.Name = "numOverCurrentValue";
            this.numOverCurrentValue.Size = new System.Drawing.Size(159, 23);
            this.numOverCurrentValue.TabIndex = 100;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(565, 360);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(16, 17);
            this.label10.TabIndex = 99;
            this.label10.Text = "A";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(1093, 408);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(14, 17);
            this.label9.TabIndex = 98;
            this.label9.Text = "s";
            this.label9.Visible = false;
            // 
            // numVoltageBPHDelay
            // 
            this.numVoltageBPHDelay.Location = new System.Drawing.Point(928, 406);
            this.numVoltageBPHDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numVoltageBPHDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numVoltageBPHDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numVoltageBPHDelay.Name = "numVoltageBPHDelay";
            this.numVoltageBPHDelay.Size = new System.Drawing.Size(159, 23);
            this.numVoltageBPHDelay.TabIndex = 97;
            this.numVoltageBPHDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numVoltageBPHDelay.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(1093, 377);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(14, 17);
            this.label8.TabIndex = 96;
            this.label8.Text = "s";
            this.label8.Visible = false;
            // 
            // numCurrentBPHDelay
            // 
            this.numCurrentBPHDelay.Location = new System.Drawing.Point(928, 375);
            this.numCurrentBPHDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCurrentBPHDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numCurrentBPHDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentBPHDelay.Name = "numCurrentBPHDelay";
            this.numCurrentBPHDelay.Size = new System.Drawing.Size(159, 23);
            this.numCurrentBPHDelay.TabIndex = 95;
            this.numCurrentBPHDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentBPHDelay.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(565, 290);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 17);
            this.label3.TabIndex = 94;
            this.label3.Text = "s";
            // 
            // numCurrentFXDelay
            // 
            this.numCurrentFXDelay.Location = new System.Drawing.Point(400, 288);
            this.numCurrentFXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCurrentFXDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numCurrentFXDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentFXDelay.Name = "numCurrentFXDelay";
            this.numCurrentFXDelay.Size = new System.Drawing.Size(159, 23);
            this.numCurrentFXDelay.TabIndex = 93;
            this.numCurrentFXDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1095, 349);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 17);
            this.label2.TabIndex = 92;
            this.label2.Text = "s";
            this.label2.Visible = false;
            // 
            // numNXXDelay
            // 
            this.numNXXDelay.Location = new System.Drawing.Point(930, 347);
            this.numNXXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numNXXDelay.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numNXXDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numNXXDelay.Name = "numNXXDelay";
            this.numNXXDelay.Size = new System.Drawing.Size(159, 23);
            this.numNXXDelay.TabIndex = 91;
            this.numNXXDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numNXXDelay.Visible = false;
            // 
            // numCutPhaseDelay
            // 
            this.numCutPhaseDelay.Location = new System.Drawing.Point(400, 420);
            this.numCutPhaseDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numCutPhaseDelay.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numCutPhaseDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCutPhaseDelay.Name = "numCutPhaseDelay";
            this.numCutPhaseDelay.Size = new System.Drawing.Size(159, 23);
            this.numCutPhaseDelay.TabIndex = 89;
            this.numCutPhaseDelay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(565, 169);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 17);
            this.label6.TabIndex = 88;
            this.label6.Text = "s";
            // 
            // numOverVoltageTime
            // 
            this.numOverVoltageTime.Location = new System.Drawing.Point(400, 167);
            this.numOverVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverVoltageTime.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.numOverVoltageTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverVoltageTime.Name = "numOverVoltageTime";
            this.numOverVoltageTime.Size = new System.Drawing.Size(159, 23);
            this.numOverVoltageTime.TabIndex = 87;
            this.numOverVoltageTime.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numOverVoltageValue1
            // 
            this.numOverVoltageValue1.DecimalPlaces = 2;
            this.numOverVoltageValue1.Location = new System.Drawing.Point(400, 136);
            this.numOverVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numOverVoltageValue1.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numOverVoltageValue1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverVoltageValue1.Name = "numOverVoltageValue1";
            this.numOverVoltageValue1.Size = new System.Drawing.Size(159, 23);
            this.numOverVoltageValue1.TabIndex = 86;
            this.numOverVoltageValue1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(565, 138);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(16, 17);
            this.label5.TabIndex = 85;
            this.label5.Text = "V";
            // 
            // numLowVoltageValue1
            // 
            this.numLowVoltageValue1.DecimalPlaces = 2;
            this.numLowVoltageValue1.Location = new System.Drawing.Point(400, 47);
            this.numLowVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLowVoltageValue1.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.numLowVoltageValue1.Name = "numLowVoltageValue1";
            this.numLowVoltageValue1.Size = new System.Drawing.Size(159, 23);
            this.numLowVoltageValue1.TabIndex = 84;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(565, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 17);
            this.label4.TabIndex = 83;
            this.label4.Text = "V";
            // 
            // ckFJXTime
            // 
            this.ckFJXTime.AutoSize = true;
            this.ckFJXTime.Location = new System.Drawing.Point(636, 316);
            this.ckFJXTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckFJXTime.Name = "ckFJXTime";
            this.ckFJXTime.Size = new System.Drawing.Size(111, 21);
            this.ckFJXTime.TabIndex = 81;
            this.ckFJXTime.Text = "反极性判断时间";
            this.ckFJXTime.UseVisualStyleBackColor = true;
            this.ckFJXTime.Visible = false;
            // 
            // ckGridQuityValue
            // 
            this.ckGridQuityValue.AutoSize = true;
            this.ckGridQuityValue.Location = new System.Drawing.Point(636, 774);
            this.ckGridQuityValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckGridQuityValue.Name = "ckGridQuityValue";
            this.ckGridQuityValue.Size = new System.Drawing.Size(123, 21);
            this.ckGridQuityValue.TabIndex = 80;
            this.ckGridQuityValue.Text = "电网质量判断阀值";
            this.ckGridQuityValue.UseVisualStyleBackColor = true;
            this.ckGridQuityValue.Visible = false;
            // 
            // cbOverCurrentValue
            // 
            this.cbOverCurrentValue.AutoSize = true;
            this.cbOverCurrentValue.Location = new System.Drawing.Point(85, 359);
            this.cbOverCurrentValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOverCurrentValue.Name = "cbOverCurrentValue";
            this.cbOverCurrentValue.Size = new System.Drawing.Size(75, 21);
            this.cbOverCurrentValue.TabIndex = 14;
            this.cbOverCurrentValue.Text = "电流超限";
            this.cbOverCurrentValue.UseVisualStyleBackColor = true;
            // 
            // ckVoltageBPHDelay
            // 
            this.ckVoltageBPHDelay.AutoSize = true;
            this.ckVoltageBPHDelay.Location = new System.Drawing.Point(634, 407);
            this.ckVoltageBPHDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckVoltageBPHDelay.Name = "ckVoltageBPHDelay";
            this.ckVoltageBPHDelay.Size = new System.Drawing.Size(135, 21);
            this.ckVoltageBPHDelay.TabIndex = 13;
            this.ckVoltageBPHDelay.Text = "电压不平衡判断时间";
            this.ckVoltageBPHDelay.UseVisualStyleBackColor = true;
            this.ckVoltageBPHDelay.Visible = false;
            // 
            // ckCurrentBPHDelay
            // 
            this.ckCurrentBPHDelay.AutoSize = true;
            this.ckCurrentBPHDelay.Location = new System.Drawing.Point(634, 376);
            this.ckCurrentBPHDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCurrentBPHDelay.Name = "ckCurrentBPHDelay";
            this.ckCurrentBPHDelay.Size = new System.Drawing.Size(135, 21);
            this.ckCurrentBPHDelay.TabIndex = 12;
            this.ckCurrentBPHDelay.Text = "电流不平衡判断时间";
            this.ckCurrentBPHDelay.UseVisualStyleBackColor = true;
            this.ckCurrentBPHDelay.Visible = false;
            // 
            // ckCurrentFXDelay
            // 
            this.ckCurrentFXDelay.AutoSize = true;
            this.ckCurrentFXDelay.Location = new System.Drawing.Point(85, 289);
            this.ckCurrentFXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCurrentFXDelay.Name = "ckCurrentFXDelay";
            this.ckCurrentFXDelay.Size = new System.Drawing.Size(123, 21);
            this.ckCurrentFXDelay.TabIndex = 11;
            this.ckCurrentFXDelay.Text = "电流反向判断时间";
            this.ckCurrentFXDelay.UseVisualStyleBackColor = true;
            // 
            // ckNXXDelay
            // 
            this.ckNXXDelay.AutoSize = true;
            this.ckNXXDelay.Location = new System.Drawing.Point(636, 348);
            this.ckNXXDelay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckNXXDelay.Name = "ckNXXDelay";
            this.ckNXXDelay.Size = new System.Drawing.Size(111, 21);
            this.ckNXXDelay.TabIndex = 10;
            this.ckNXXDelay.Text = "逆相序判断时间";
            this.ckNXXDelay.UseVisualStyleBackColor = true;
            this.ckNXXDelay.Visible = false;
            // 
            // cbOverLoadOpen
            // 
            this.cbOverLoadOpen.AutoSize = true;
            this.cbOverLoadOpen.Location = new System.Drawing.Point(85, 421);
            this.cbOverLoadOpen.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbOverLoadOpen.Name = "cbOverLoadOpen";
            this.cbOverLoadOpen.Size = new System.Drawing.Size(135, 21);
            this.cbOverLoadOpen.TabIndex = 9;
            this.cbOverLoadOpen.Text = "超负荷拉闸持续时间";
            this.cbOverLoadOpen.UseVisualStyleBackColor = true;
            // 
            // ckOverVoltageTime
            // 
            this.ckOverVoltageTime.AutoSize = true;
            this.ckOverVoltageTime.Location = new System.Drawing.Point(85, 168);
            this.ckOverVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverVoltageTime.Name = "ckOverVoltageTime";
            this.ckOverVoltageTime.Size = new System.Drawing.Size(99, 21);
            this.ckOverVoltageTime.TabIndex = 7;
            this.ckOverVoltageTime.Text = "过压判断延迟";
            this.ckOverVoltageTime.UseVisualStyleBackColor = true;
            // 
            // ckOverVoltageValue1
            // 
            this.ckOverVoltageValue1.AutoSize = true;
            this.ckOverVoltageValue1.Location = new System.Drawing.Point(85, 137);
            this.ckOverVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckOverVoltageValue1.Name = "ckOverVoltageValue1";
            this.ckOverVoltageValue1.Size = new System.Drawing.Size(99, 21);
            this.ckOverVoltageValue1.TabIndex = 5;
            this.ckOverVoltageValue1.Text = "过压判断阀值";
            this.ckOverVoltageValue1.UseVisualStyleBackColor = true;
            // 
            // ckLowVoltageTime
            // 
            this.ckLowVoltageTime.AutoSize = true;
            this.ckLowVoltageTime.Location = new System.Drawing.Point(85, 79);
            this.ckLowVoltageTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLowVoltageTime.Name = "ckLowVoltageTime";
            this.ckLowVoltageTime.Size = new System.Drawing.Size(99, 21);
            this.ckLowVoltageTime.TabIndex = 3;
            this.ckLowVoltageTime.Text = "失压判断延迟";
            this.ckLowVoltageTime.UseVisualStyleBackColor = true;
            // 
            // ckLowVoltageValue1
            // 
            this.ckLowVoltageValue1.AutoSize = true;
            this.ckLowVoltageValue1.Location = new System.Drawing.Point(85, 48);
            this.ckLowVoltageValue1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLowVoltageValue1.Name = "ckLowVoltageValue1";
            this.ckLowVoltageValue1.Size = new System.Drawing.Size(99, 21);
            this.ckLowVoltageValue1.TabIndex = 1;
            this.ckLowVoltageValue1.Text = "失压判断阀值";
            this.ckLowVoltageValue1.UseVisualStyleBackColor = true;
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
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1165, 55);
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
            this.btnExportCfg.TabIndex = 38;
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
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(594, 8);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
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
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(565, 423);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(29, 17);
            this.label12.TabIndex = 165;
            this.label12.Text = "min";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(565, 454);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(29, 17);
            this.label26.TabIndex = 165;
            this.label26.Text = "min";
            // 
            // EventParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "EventParameter";
            this.Size = new System.Drawing.Size(1165, 956);
            this.Load += new System.EventHandler(this.EventParameter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageTime)).EndInit();
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBypass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOverCurrentDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMissNeutral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOpenCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverLoadValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageValue2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageValue2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFJXTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGridQuityValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverCurrentValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVoltageBPHDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentBPHDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentFXDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNXXDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCutPhaseDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverVoltageValue1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLowVoltageValue1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
