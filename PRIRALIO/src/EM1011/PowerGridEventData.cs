/*
 * Reads one event log from a meter over a serial link and lists its records in a four-column grid,
 * which ExportFileTool.SaveToExcel can export. btnReadMeter_Click loads port and meter settings
 * from sys.cfg and sets up a DLMS Protocol object, then performs the handshake. It looks up the
 * class ID and OBIS code for event table "05" in Command_DLMS_Event and sends either a whole-log
 * request or a date-range request built from the two pickers. A non-empty reply goes to
 * DisplayEventInGrid, which splits it into records and turns each event code and value into
 * localized text, scaling readings with GetValueWithScalerAndUnit. Progress goes to the owning
 * Main_EM1011 window's log, and the meter is reset and the port closed however the read ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.EM1011
{
    public partial class PowerGridEventData : UserControl
    {
        /// <summary>
        /// Held as a Form but set only from the Main_EM1011 passed to the constructor, which is
        /// what lets the (Main_EM1011)main casts used for logging succeed.
        /// </summary>
        private Form main;
        private RadioButton rbAllData;
        private DataGridView dataGridView1;
        /// <summary>
        /// Headers are set by looking up columns named Index, Time, Event and EventData, while
        /// DisplayEventInGrid writes cells 0 to 3 by position, so the column order must stay
        /// number, time, event, data.
        /// </summary>
        private DataGridViewTextBoxColumn Index;
        private DataGridViewTextBoxColumn Time;
        private DataGridViewTextBoxColumn Event;
        private DataGridViewTextBoxColumn EventData;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.GroupBox gbAll;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox gbTimeRange;
        private System.Windows.Forms.RadioButton rbSelectTime;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
      

        //语言卷
        Language lang = new Language();
        //数据格式化
        FormatData format = new FormatData();   

        //对话框
        MyDlg dlg = new MyDlg();
       
        /// <summary>
        /// 停止秒抄
        /// </summary> 
       
        bool stop = false;

        // 数据库
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// canread only sets the starting state of the read button; every finished read sets it
        /// back to enabled in its finally block.
        /// </summary>
        public PowerGridEventData(Main_EM1011 m, bool canread)
        {
            // InitializeComponent has to run before btnReadMeter is touched on the following
            // lines, since it creates the controls.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;

        }

        #region Common

        /// <summary>
        /// 设置当地语言
        /// </summary>
        private void GetLocalLanguage()
        {

            // Each caption is looked up by key through Language.GetLanguage; the title uses the
            // same "EventData05" key that the read logs for table "05".
            this.Text = lang.GetLanguage("EventData05");
            btnReadMeter.Text = lang.GetLanguage("Read");

            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
            btnExport.Text = lang.GetLanguage("Export");
        }
        #endregion

        #region Event


        /// <summary>
        /// Applies the localized captions, then renames the grid headers; if a column with one of
        /// these names is missing, the name indexer returns null and the assignment throws.
        /// </summary>
        private void NormalEventData_Load(object sender, EventArgs e)
        {
           
                GetLocalLanguage();  
                //设置表头文字
                dataGridView1.Columns["Index"].HeaderText = lang.GetLanguage("Index");
                dataGridView1.Columns["Time"].HeaderText = lang.GetLanguage("Time");
                dataGridView1.Columns["Event"].HeaderText = lang.GetLanguage("Event");
                dataGridView1.Columns["EventData"].HeaderText = lang.GetLanguage("Data");
        }

        /// <summary>
        /// Runs the whole read on the UI thread: settings, handshake, table lookup, request and
        /// display, with Application.DoEvents letting window messages through between passes.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {


            //读取虚拟串口
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // The numeric settings pass through Convert, which throws for a stored value that is
            // not a whole number; this happens before the try block, so no port has been opened
            // yet.
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string vCom = ini.ReadStrValue("COM", "COM", "COM1");
            int vBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            //第一帧一弗睡眠
            int vSleepping = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            //等待充时
            int vWait = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 sLoop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            // Cleared before each read so a value left from an earlier read cannot end this one at
            // its first check.
            stop = false;

            // A new Protocol object is created per click and fully configured (port, addresses,
            // password, timings) before the handshake; ResetMeter and CloseCom in the finally
            // block release it.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string sMeterNO = ini.ReadStrValue("Config", "MeterNo", "");
            string sPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string sMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string sPwd = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(vCom, vBaudRate);
            // Addresses shorter than two characters are left-padded with zeros, so "5" becomes
            // "05"; the default primary address "17" passes unchanged.
            protocol.SetPara(sPriAddr.PadLeft(2, '0'), sMeterAddr.PadLeft(2, '0'), sMeterNO);
            protocol.Password = sPwd;
            protocol.EK = null;
            protocol.SleeppingTime = vSleepping;
            protocol.WaittingTime = vWait;


            //控制标识
            string sControl = "";
            FormatData fData = new FormatData();
            try
            {
                // The button stays disabled for the whole read, so a click handled during DoEvents
                // cannot start a second read on the same port.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake sControl holds a language key for the error dialog; the
                // return still passes through the finally block, so the meter is reset and the
                // port closed.
                if (!protocol.ShakingHand(ref sControl))
                {

                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(sControl));
                    return;
                }
                //
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string OBISNo = string.Empty;
                string command = string.Empty;


                // The loop makes a single pass with i = 0, which the switch maps to event table
                // "05"; any other i would leave dataName empty.
                for (int i = 0; i < 1; i++)
                {
                    // DoEvents lets pending window messages run before the stop flag is tested;
                    // this is the only point in the method where the flag is read.
                    Application.DoEvents();
                    if (stop) return;
                    string dataName = "";
                    switch (i)
                    {
                        case 0:
                            dataName = "05";
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData" + dataName) + "......");
                            break;
                    }
                    //取数据类和OBIS码
                    OBISNo = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    // dataName is set in code, not from user input, and selects the
                    // Command_DLMS_Event row whose Obis and ClassID fields form the request.
                    OBISNo = string.Format(OBISNo, dataName);
                    System.Data.DataTable dataTable = database.GetTable(OBISNo);
                    // With no matching row the pass is skipped without a log entry: nothing is
                    // sent and the grid keeps its previous rows.
                    if (dataTable.Rows.Count == 0)
                    {
                        continue;
                    }
                    OBISNo = dataTable.Rows[0]["Obis"].ToString();
                    OBISNo = fData.OBISToString(OBISNo);
                    // The request is the ClassID text, the OBIS text from OBISToString and a
                    // suffix; "0200" is used for all data, while the range branch below uses
                    // "0201" followed by a parameter block.
                    command = dataTable.Rows[0]["ClassID"].ToString() + OBISNo + "0200";
                    if (rbAllData.Checked)
                        protocol.MeterCmd = command;
                    else
                    {
                        int vYear = dtTimeFrom.Value.Year;
                        int vMonth = dtTimeFrom.Value.Month;
                        int vDay = dtTimeFrom.Value.Day;
                        // DayOfWeek is 0 for Sunday, so "0" padded to "00" becomes "07"; Monday to
                        // Saturday stay "01" to "06".
                        string sWeek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // Example: Sunday 2023-12-31 23:59 gives "07E7" "0C" "1F" "07" "17" "3B"
                        // plus ten zeros, 24 hex characters; the picker's seconds are not sent.
                        string vTimeFrom = vYear.ToString("X4") + vMonth.ToString("X2") + vDay.ToString("X2")
                                                  + sWeek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2")
                                                        + "0000000000";
                        vYear = dtTimeTo.Value.Year;
                        vMonth = dtTimeTo.Value.Month;
                        vDay = dtTimeTo.Value.Day;
                        sWeek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string vTimeTo = vYear.ToString("X4") + vMonth.ToString("X2") + vDay.ToString("X2")
                                                 + sWeek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2")
                                                        + "0000000000";
                        // The two 24-character times go after the fixed prefix and after "090C",
                        // and the block ends with "0100"; the prefix is the same for every range
                        // request.
                        string Datas = "010204020412000809060000010000FF0F02120000090C" + vTimeFrom + "090C" + vTimeTo + "0100";
                        protocol.MeterCmd = dataTable.Rows[0]["ClassID"].ToString() + OBISNo + "0201" + Datas;
                    }
                    // The reply text replaces OBISNo; an empty or null reply is logged as a
                    // failure and the grid is left as it was.
                    OBISNo = protocol.Read();
                    if (OBISNo == "" || OBISNo == null)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    }
                    else
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        switch (i)
                        {

                            case 0:
                                DisplayEventInGrid(OBISNo);
                                break;
                        }
                    }

                }
            }
            finally
            {
                // Runs on every exit, including the returns after a failed handshake or a stop and
                // any exception, which still propagates to the caller afterwards.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 加刻度和单位
        /// </summary>
        /// <param name="data"></param>
        /// <param name="scaler"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public string GetValueWithScalerAndUnit(string data, int scaler, string unit)
        {
            // Multiplies the integer text by 10 to the power of scaler and appends the trimmed
            // unit after a space. Example: "1234" with -3 and "kW" is 1234 × 0.001, followed by "
            // kW".
            string returnData = "";
            // Empty text comes back empty with no unit appended; text that is not a whole number
            // makes Convert.ToInt64 throw.
            if (data == "") return data;
            returnData = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            // An empty unit adds nothing, so scaler 0 with unit "" returns the integer as is.
            if (unit != "")
            {
                returnData = returnData + " " + unit.Trim();
            }
            return returnData;


        }


        /// <summary>
        /// 显示事件
        /// </summary>
        /// <param name="s"></param>
        private void DisplayEventInGrid(string s)
        {
            string returnData = "";
            // The grid is cleared before the "0100" check, so a reply with no records leaves an
            // empty grid instead of the previous read's rows.
            dataGridView1.Rows.Clear();
            if (s == "0100") return;

            // GetDetailData_DLMS yields records separated by '&' with fields separated by ','; the
            // fields are read in the order time, event code, event value.
            s = format.GetDetailData_DLMS(s);
            string[] tss = s.Split(new char[] { '&' });
            int eventID = 0;
            // Each record adds one row and its cells are written to that last row; row numbers
            // restart at 1 on every call.
            for (int i = 0; i < tss.Length; i++)
            {
                dataGridView1.Rows.Add();
                string[] sss = tss[i].Split(new char[] { ',' });
                // j runs to sss.Length so that cell j holds field j - 1 after the row number in
                // cell 0; only j = 0 to 3 are handled, so a record with fewer than three fields
                // leaves later cells empty and extra fields are not shown.
                for (int j = 0; j < sss.Length + 1; j++)
                {
                    switch (j)
                    {
                        case 0:
                            //序号
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                            break;
                        case 1:
                            //发生时间
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value =
                                format.FormatDateTime(sss[j - 1], true, false);
                            break;
                        case 2:
                            //事件内容
                            eventID = Convert.ToInt16(sss[j - 1]);
                            string eventRecord = lang.GetLanguage("Event" + sss[j - 1]);
                            // An empty lookup result for "Event" plus the code falls back to
                            // showing the raw code.
                            if (eventRecord == "") eventRecord = sss[j - 1];
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = eventRecord;
                            break;
                        case 3:
                            //事件数据
                            switch (eventID)
                            {
                                // The event code decides how the value is shown: a localized label
                                // and the value, scaled through GetValueWithScalerAndUnit where a
                                // unit applies, while codes not listed give an empty cell. Code 20
                                // shows the text keyed "ProgramType" plus the value.
                                case 20:
                                    returnData = lang.GetLanguage("ProgramType" + sss[j - 1]);
                                    break;
                                case 62:
                                    // Scaler -3 with kW: a raw value of 2500 is 2500 × 0.001,
                                    // shown as 2.5 kW.
                                    returnData =  lang.GetLanguage("OverLoadValue")+"="+GetValueWithScalerAndUnit(sss[j - 1], -3, "kW");
                               
                                    break;
                                case 63:
                                    returnData =  lang.GetLanguage("OverLoadValue") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -3, "kW");
                                    break;
                                case 64:
                                    // The parameter s is reused for this field; values 0 to 6 map
                                    // to remote, manual or local connect and disconnect texts,
                                    // with 1 and 2 both remote disconnect and 0 and 3 both remote
                                    // reconnect, and anything else gets the unknown text.
                                    s = sss[j - 1];
                                    if (s == "0")
                                        returnData = lang.GetLanguage("remote_reconnect");//远程合闸
                                    else if (s == "1")
                                        returnData = lang.GetLanguage("remote_disconnect");  //远程拉闸
                                    else if (s == "2")
                                        returnData = lang.GetLanguage("remote_disconnect");
                                    else if (s == "3")
                                        returnData = lang.GetLanguage("remote_reconnect");
                                    else if (s == "4")
                                        returnData = lang.GetLanguage("manual_reconnect");//手动合闸
                                    else if (s == "5")
                                        returnData = lang.GetLanguage("manual_disconnect");//手动拉闸
                                    else if (s == "6")
                                        returnData = lang.GetLanguage("local_disconnect");//本地拉闸 
                                    else
                                        returnData = lang.GetLanguage("Unknow");//未知
                                    break;
                                // Codes 85 and 86, and 88 to 93, show the raw count after a label,
                                // with no scaling.
                                case 85:
                                    returnData = lang.GetLanguage("NoPowerTimes")+"="+sss[j - 1];
                                    break;
                                case 86:
                                    returnData = lang.GetLanguage("NoPowerTimes") + "=" + sss[j - 1];
                                    break;
                                case 88://xiang A  
                                    returnData = lang.GetLanguage("Counts") + "=" + sss[j - 1];
                                    break;
                                case 89://xiang B
                                    returnData = lang.GetLanguage("Counts") + "=" + sss[j - 1];
                                    break;
                                case 90://xiang C
                                    returnData = lang.GetLanguage("Counts") + "=" + sss[j - 1];
                                    break;
                                case 91://xiang A
                                    returnData = lang.GetLanguage("Counts") + "=" + sss[j - 1];
                                    break;
                                case 92://xiang B
                                    returnData = lang.GetLanguage("Counts") + "=" + sss[j - 1];
                                    break;
                                case 93://xiang C
                                    returnData = lang.GetLanguage("Counts") + "=" + sss[j - 1];
                                    break;
                                case 96:
                                    // Voltages use scaler -2: a raw value of 23012 is 23012 ×
                                    // 0.01, followed by " V".
                                    returnData = lang.GetLanguage("NoPowerBeginVoltage") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 97:
                                    returnData = lang.GetLanguage("MinValue") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 98:
                                    returnData = lang.GetLanguage("NoPowerBeginVoltage") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 99:
                                    returnData = lang.GetLanguage("MinValue") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 100:
                                    returnData = lang.GetLanguage("NoPowerBeginVoltage") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 101:
                                    returnData = lang.GetLanguage("MinValue") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 104:
                                    returnData = lang.GetLanguage("OverPowerBeginVoltage") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 105:
                                    returnData = lang.GetLanguage("MaxValue") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 106:
                                    returnData = lang.GetLanguage("OverPowerBeginVoltage") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 107:
                                    returnData = lang.GetLanguage("MaxValue") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 108:
                                    returnData = lang.GetLanguage("OverPowerBeginVoltage") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 109:
                                    returnData = lang.GetLanguage("MaxValue") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 114:
                                    returnData = lang.GetLanguage("CutPhaseBeginVoltage") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 115:
                                    returnData = lang.GetLanguage("MinValue") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 116:
                                    returnData = lang.GetLanguage("CutPhaseBeginVoltage") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 117:
                                    returnData = lang.GetLanguage("MinValue") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 118:
                                    returnData = lang.GetLanguage("CutPhaseBeginVoltage") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                case 119:
                                    returnData = lang.GetLanguage("MinValue") + "=" + GetValueWithScalerAndUnit(sss[j - 1], -2, "V");
                                    break;
                                // Codes 142 and 143 use scaler 0, so the value is multiplied by 1
                                // and only " min." is appended.
                                case 142:
                                    returnData = lang.GetLanguage("LeastTime") + "=" + GetValueWithScalerAndUnit(sss[j - 1], 0, "min.");
                                    break;
                                case 143:
                                    returnData = lang.GetLanguage("LeastTime") + "=" + GetValueWithScalerAndUnit(sss[j - 1], 0, "min.");
                                    break;
                                default:
                                    returnData = "";
                                    break;
                            }
                            // A raw value of "65535" blanks the data cell whatever the event code,
                            // overriding the text built above.
                            if (sss[j - 1] == "65535") returnData = "";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = returnData;
                            break;
                    }

                }
            }
        }

      

        /// <summary>
        /// Exports whatever rows the grid currently holds; the finally block restores the cursor
        /// even if the export throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }


        #endregion     
    }
}
