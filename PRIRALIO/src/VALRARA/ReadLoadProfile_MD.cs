/*
 * Reads a load profile from a meter over a serial DLMS link and shows it in a grid that can be
 * exported to Excel. A click on the read button takes port and meter settings from sys.cfg, shakes
 * hands, and reads several scaler values into fields. It then reads the channel list, which
 * CreatLoadCurveGrid turns into grid columns while it fills the units and scales arrays. Records
 * are then fetched frame by frame, and DisplayLoadProfile_New appends them as rows through
 * GetProfileData, which relies on those arrays and scaler fields being set first. The stop button
 * sets a flag that the frame loop checks between frames.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace PRIRALIO.VALRARA
{
    public class ReadLoadProfile_MD : UserControl
    {
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Kept as Form and cast back to Main_VALRARA at every log call, so the constructor must
        /// receive that type.
        /// </summary>
        Form main;
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// Parallel arrays indexed by channel position, written by CreatLoadCurveGrid and read when
        /// a value lands in grid column i+1; they keep old entries from a previous read when the
        /// new channel list is shorter.
        /// </summary>
        string[] units = new string[50];
        int[] scales = new int[50];
        /// <summary>
        /// Scaler defaults used by GetProfileData; each read that fails leaves the current value,
        /// so a failed read on a later click keeps the value from the earlier click.
        /// </summary>
        int iVoltageScaler = -2;
        int iCurrentScaler = -2;
        int iPowerScaler = 0;
        int iDemandScaler = 0;
        int Pscaler = 0;
        /// <summary>
        /// Set by btnStop_Click and cleared at the start of each frame loop.
        /// </summary>
        bool stop = false;

        public ReadLoadProfile_MD(Main_VALRARA m, bool canread)
        {
            InitializeComponent();

            // Stored as Form and cast back to Main_VALRARA for logging.
            main = m;
            // The button starts disabled when canread is false, but the finally block of a read
            // enables it again.
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; for example O'x
        /// becomes O''x, and null is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Each element is a comma-separated channel entry (class ID, OBIS, attribute, ...) in the
        /// decoded reply. The method rebuilds the columns as Index plus one column per channel and
        /// records each channel's unit and scale for later value conversion.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            int iDataCount = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));

            // An empty first entry means no channels, so the grid keeps only the Index column and
            // units and scales are not touched.
            if (arrary[0] == "") return;

            for (int i = 0; i < iDataCount; i++)
            {
                string strColumn = "";
                string[] strSubData = arrary[i].Split(',');

                String strClassID = strSubData[0];
                String strOBIS = formatData.StringToOBIS(strSubData[1]);
                // Padded to match the stored key format: attribute "2" becomes "02", and class ID
                // "3" becomes "0003" below.
                String strAttribute = strSubData[2].PadLeft(2, '0');

                string strSQL = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                strSQL = string.Format(strSQL, EscapeSql(strClassID.PadLeft(4, '0')), EscapeSql(strOBIS), EscapeSql(strAttribute));

                DataTable theDT = database.GetTable(strSQL);
                if (theDT.Rows.Count != 0)
                {
                    string strUnit = theDT.Rows[0]["Unit"].ToString();
                    string strDesp = lang.GetLanguage("proFileItem" + theDT.Rows[0]["Item"].ToString());
                    if (strUnit == "null" || strUnit == "")
                        strColumn = strDesp;
                    else
                    {
                        // Only the header gets the "k" prefix, because GetProfileData divides
                        // these units by 1000; W with a raw value of 15000 is shown as 15 under a
                        // kW header.
                        switch (strUnit)
                        {
                            case "w":
                            case "W":
                            case "var":
                            case "VA":
                                strUnit = "k" + strUnit;
                                break;
                        }
                        strColumn = strDesp + "(" + strUnit + ")";
                    }

                    //记录功能单位和量纲
                    units[i] = theDT.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(theDT.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // An unknown channel is headed by its OBIS text, gets scale 0 and an empty
                    // unit, so its values fall through GetProfileData's switch unchanged.
                    strColumn = strOBIS;
                    units[i] = "";
                    scales[i] = 0;
                }

                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), strColumn);
            }

            // Keeps the first data column visible while scrolling sideways; the iDataCount check
            // is always true here because the array is non-empty.
            if (iDataCount > 0) dataGridView1.Columns["Columns1"].Frozen = true;
        }

        private void DisplayLoadProfile(string data)
        {
            int j = 0;

            int iReadCount = Convert.ToInt16(data.Substring(2, 2), 16);		//需要读取记录数

            if (iReadCount == 0) return;

            int iLen = 0;

            if (iReadCount > 128)
            {

                iLen = iReadCount - 128;					//长度类型字节
                iReadCount = Convert.ToInt16(data.Substring(4, iLen * 2), 16);		//需要读取记录数
            }

            dataGridView1.Rows.Clear();
            string value = data.Substring(iLen * 2 + 4, data.Length - iLen * 2 - 4);

            String DataString = String.Empty;
            int RecordLen = value.Length / iReadCount;

            for (int p = 0; p < iReadCount; p++)
            {
                DataString = value.Substring(p * RecordLen, RecordLen);
                DataString = formatData.GetDetailData_DLMS(DataString);
                dataGridView1.Rows.Add();
                string[] eventvalue = DataString.Split(',');
                for (j = 0; j < eventvalue.Length + 1; j++)
                {
                    if (j == 0) dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (p + 1).ToString();
                    else
                    {
                        if (eventvalue[j - 1].Length == 24)	//日期时间型数据
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = formatData.FormatDateTime(eventvalue[j - 1], true, false);
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = GetProfileData(eventvalue[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }

                dataGridView1.CurrentCell = dataGridView1.Rows[p].Cells[0];
                Application.DoEvents();
            }

        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Port settings come from sys.cfg beside the executable; a missing key uses the
            // default given, and a non-numeric value makes Convert.ToInt32 throw before the try
            // block.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strComPort = ini.ReadStrValue("COM", "COM", "COM1");
            Int32 intBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            Int32 intSleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            Int32 intWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol Comm = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);//DLMS协议
            Comm.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            String MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            String MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            String Password = ini.ReadStrValue("Config", "Password", "");

            Comm.SetCom(strComPort, intBaudRate);
            Comm.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            Comm.Password = Password;
            Comm.HLSkey = null;
            Comm.SleeppingTime = intSleeppingTime;
            Comm.WaittingTime = intWaittingTime;

            string strError = "";
            dataGridView1.Columns.Clear();

            // Any exception below, including parse errors and a missing database row, is written
            // to the log; the finally block always resets the meter, closes the port and restores
            // the UI.
            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                if (!Comm.ShakingHand(ref strError))
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Comm.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strError));
                    return;
                }

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                //读量纲
                String strData = string.Empty;
                String strCmd = string.Empty;
                String strClassID = string.Empty;
                String strOBIS = string.Empty;

                // This first reply is required: an empty reply ends the read, unlike the scaler
                // reads after it, which keep their defaults on failure. Its first decoded field
                // becomes Pscaler, used for energy units.
                Comm.MeterCmd = "00030100010800FF0300";
                strData = Comm.Read();
                if (strData == "" || strData == null)//通讯失败
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Comm.ReturnErrorInfo + ")" + "\r");
                    return;
                }
                strData = formatData.GetDetailData_DLMS(strData);
                string[] strScaler = strData.Split(',');
                Pscaler = int.Parse(strScaler[0]);

                //电压量纲
                strData = formatData.OBISToString("1.0.32.7.0.255");
                strCmd = "0003" + strData + "0300";
                Comm.MeterCmd = strCmd;
                strData = Comm.Read();
                if (strData != null && strData != string.Empty)//读取成功
                {
                    strData = formatData.GetDetailData_DLMS(strData);
                    string[] sVScaler = strData.Split(',');
                    iVoltageScaler = int.Parse(sVScaler[0]);
                }

                //电流量纲
                strData = formatData.OBISToString("1.0.31.7.0.255");
                strCmd = "0003" + strData + "0300";
                Comm.MeterCmd = strCmd;
                strData = Comm.Read();
                if (strData != null && strData != string.Empty)//读取成功
                {
                    strData = formatData.GetDetailData_DLMS(strData);
                    string[] sCScaler = strData.Split(',');
                    iCurrentScaler = int.Parse(sCScaler[0]);
                }

                //有功功率量纲
                strData = formatData.OBISToString("1.0.21.7.0.255");
                strCmd = "0003" + strData + "0300";
                Comm.MeterCmd = strCmd;
                strData = Comm.Read();
                if (strData != null && strData != string.Empty)//读取成功
                {
                    strData = formatData.GetDetailData_DLMS(strData);
                    string[] sPScaler = strData.Split(',');
                    iPowerScaler = int.Parse(sPScaler[0]);
                }

                // Its first decoded field becomes iDemandScaler, used for the kW, kvar and kVA
                // units in GetProfileData.
                strData = formatData.OBISToString("1.0.1.6.0.255");
                strCmd = "0004" + strData + "0300";
                Comm.MeterCmd = strCmd;
                strData = Comm.Read();
                if (strData != null && strData != string.Empty)//读取成功
                {
                    strData = formatData.GetDetailData_DLMS(strData);
                    string[] sDScaler = strData.Split(',');
                    iDemandScaler = int.Parse(sDScaler[0]);
                }

                //通道
                String EventID = "A1";
                // The channel definition comes from the database row with EventID A1; no row makes
                // Rows[0] throw into the catch below.
                DataTable dtEventDefine = database.GetTable(String.Format("Select * From Command_DLMS_Event Where EventID='{0}'", EventID));
                strClassID = dtEventDefine.Rows[0]["ClassID"].ToString();
                strOBIS = dtEventDefine.Rows[0]["Obis"].ToString();
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                String[] OBIS = strOBIS.Split('.');
                strOBIS = "";
                // Turns dotted decimal OBIS into hex byte pairs, for example "0.0.1.0.0.255"
                // becomes "0000010000FF".
                for (int i = 0; i < OBIS.Length; i++) strOBIS += (Convert.ToByte(OBIS[i]).ToString("X2"));
                strCmd = strClassID + strOBIS + "0300";
                Comm.MeterCmd = strCmd;
                Application.DoEvents();
                strData = Comm.Read();
                if (strData == "" || strData == null)//通讯失败
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Comm.ReturnErrorInfo + ")" + "\r");
                    return;
                }
                strData = formatData.GetDetailData_DLMS(strData);
                String[] arrayData = strData.Split('&');
                // The grid and the units and scales arrays must be built before any record is
                // shown, since every value is converted by column position.
                CreatLoadCurveGrid(arrayData);
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //载入事件
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                // Assigned but not read afterwards.
                int iCount = arrayData.Length;

                if (rbAllData.Checked) strCmd = strClassID + (strOBIS + "0200");
                else
                {
                    int iyear = dtTimeFrom.Value.Year;
                    int iMonth = dtTimeFrom.Value.Month;
                    int iday = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0, which the two-digit "00" turns into "07";
                    // Monday stays "01".
                    String iweek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year as four hex digits, then month, day, weekday, hour and minute as two
                    // digits each (minute 45 gives "2D"), with seconds and the rest filled with
                    // fixed zero digits.
                    String sDate1 = iyear.ToString("X4") + iMonth.ToString("X2") + iday.ToString("X2") + iweek
                      + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "00000000" + "00";

                    iyear = dtTimeTo.Value.Year;
                    iMonth = dtTimeTo.Value.Month;
                    iday = dtTimeTo.Value.Day;
                    iweek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    String sDate2 = iyear.ToString("X4") + iMonth.ToString("X2") + iday.ToString("X2") + iweek
                     + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "00000000" + "00";

                    // Both encoded date-times are spliced into a fixed parameter string after the
                    // "090C" markers.
                    String eventPara = "010204020412000809060000010000FF0F02120000090C" + sDate1 + "090C" + sDate2 + "0100";
                    strCmd = strClassID + (strOBIS + "0201" + eventPara);
                }

                Comm.MeterCmd = strCmd;
                Application.DoEvents();

                bool Continue = true;
                bool isNext = false;
                int frameNo = 1;
                stop = false;
                while (Continue)
                {
                    // DoEvents lets a Stop click run btnStop_Click, so the flag is only seen
                    // between frames, never in the middle of one.
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }

                    // The first request differs from follow-up requests; ReadLoadProfile sets
                    // Continue to false when no more frames follow.
                    if (frameNo == 1) isNext = false;
                    else isNext = true;

                    strData = Comm.ReadLoadProfile(ref Continue, isNext);
                    if (strData == "" || strData == null)//通讯失败
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Comm.ReturnErrorInfo + ")" + "\r");
                        return;
                    }
                    // A reply equal to this literal ends the read without the success log line;
                    // the finally block still runs.
                    if (strData == "0100") return;
                    // frameNo is 1 only for the first block, which tells DisplayLoadProfile_New to
                    // strip the header.
                    DisplayLoadProfile_New(strData, frameNo);
                    frameNo++;
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            catch (Exception ex)
            {
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ParseDataError") + ex.Message + "\r");
            }
            finally
            {
                Comm.ResetMeter();
                Comm.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Appends one frame of records to the grid. For the first frame, character pair 2-3 holds
        /// the record count: 0 means no rows, above 128 the excess counts extra length bytes to
        /// skip. For example, "82" gives 130, so iLen is 2 and 8 characters are cut; otherwise 4
        /// are cut. Later frames are decoded whole.
        /// </summary>
        private void DisplayLoadProfile_New(string data, int index)
        {
            string strData = "";
            if (index == 1)
            {
                int iReadCount = Convert.ToInt16(data.Substring(2, 2), 16);
                if (iReadCount == 0)
                    return;

                if (iReadCount > 128)
                {
                    int iLen = iReadCount - 128;
                    data = data.Substring(4 + iLen * 2);
                }
                else data = data.Substring(4);
            }

            strData = formatData.GetDetailData_DLMS(data);
            // Records are split on '&' and fields on ','; each field p is converted with the unit
            // and scale of channel p-1.
            String[] arrayData = strData.Split('&');

            int j = 0;
            for (j = 0; j < arrayData.Length; j++)
            {
                int row = dataGridView1.Rows.Count;
                String value = arrayData[j];
                string[] eventvalue = value.Split(',');
                string[] dgvRecord = new string[eventvalue.Length + 1];
                for (int p = 0; p < eventvalue.Length + 1; p++)
                {
                    // Numbering uses the grid's row count, so row numbers keep running across
                    // frames.
                    if (p == 0) dgvRecord[p] = (row + 1).ToString();
                    else
                    {
                        // A 24-character field is treated as a date-time and formatted; anything
                        // else must be an integer, or Convert.ToInt64 in GetProfileData throws.
                        if (eventvalue[p - 1].Length == 24)	//日期时间型数据
                        {
                            dgvRecord[p] = formatData.FormatDateTime(eventvalue[p - 1], true, false);
                        }
                        else
                        {
                            dgvRecord[p] = GetProfileData(eventvalue[p - 1], scales[p - 1], units[p - 1]);
                        }
                    }
                }
                dataGridView1.Rows.Add(dgvRecord);
                dataGridView1.CurrentCell = dataGridView1.Rows[row].Cells[0];
            }
        }

        /// <summary>
        /// Turns a raw integer into a scaled decimal string. A unit containing "h" uses Pscaler and
        /// ignores the channel scale, and divides by 1000 when it also contains "k": "12345" with
        /// Pscaler -2 and kWh gives 0.12345. Other units use a scaler chosen below, or the
        /// channel's own scale when none matches.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string strRes = data;
            if (unit.ToLower().Contains("h"))
                if (unit.ToLower().Contains("k"))
                    strRes = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, Pscaler)) / (1000.0M)).ToString();
                else
                    strRes = ((Convert.ToInt64(data) * Math.Pow(10, Pscaler))).ToString();
            else
            {
                decimal factor = 1;
                switch (unit.Trim())
                {
                    case "w":
                    case "W":
                    case "var":
                    case "VA":
                        scaler = iPowerScaler;
                        factor = 1000.0M;
                        break;
                    case "kw":
                    case "kW":
                    case "kvar":
                    case "kVA":
                        // A power scaler of -1 forces -1 here too; otherwise the demand scaler is
                        // used.
                        scaler = iPowerScaler == -1 ? -1 : iDemandScaler;
                        factor = 1000.0M;
                        break;
                    case "A":
                        scaler = iCurrentScaler;
                        break;
                    case "V":
                        // For example, 2305 with iVoltageScaler -1 gives 230.5.
                        scaler = iVoltageScaler;
                        break;
                }
                // The product is a double cast to decimal, so the output carries that double's
                // precision.
                strRes = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, scaler)) / factor).ToString();
            }
            return strRes;
        }

        private void BillingData_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini, this);
            GetLocalLanguage();
            // The start picker opens one day back, while the end picker keeps its value from when
            // it was created.
            dtTimeFrom.Value = DateTime.Now.AddDays(-1);
        }

        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadLoadProfile_MD");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            gbAll.Text = lang.GetLanguage("TimeRange");
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The cursor is restored even if the export throws, but the exception itself is
                // not caught here.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only read by the frame loop in btnReadMeter_Click, after the frame being read has
            // been finished.
            stop = true;
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a top button bar, a time-range group below it and the grid filling the rest.
        /// Time-range mode is selected by default, and the Load event is wired to BillingData_Load.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowStyle = new DataGridViewCellStyle();
            this.rbAllData = new RadioButton();
            this.lbTo = new Label();
            this.rbSelectTime = new RadioButton();
            this.panel2 = new Panel();
            this.dtTimeTo = new DateTimePicker();
            this.dtTimeFrom = new DateTimePicker();
            this.dataGridView1 = new DataGridView();
            this.gbAll = new GroupBox();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.btnStop = new Button();
            this.btnExport = new Button();
            this.btnReadMeter = new Button();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Location = new Point(12, 24);
            this.rbAllData.Margin = new Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(365, 26);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Checked = true;
            this.rbSelectTime.Location = new Point(131, 24);
            this.rbSelectTime.Margin = new Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.TabStop = true;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(953, 55);
            this.panel2.TabIndex = 0;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(400, 23);
            this.dtTimeTo.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(160, 23);
            this.dtTimeTo.TabIndex = 127;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(188, 23);
            this.dtTimeFrom.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(160, 23);
            this.dtTimeFrom.TabIndex = 126;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.BackgroundColor = Color.White;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = SystemColors.Control;
            columnHeaderStyle.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            columnHeaderStyle.ForeColor = Color.FromArgb(0, 0, 192);
            columnHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Margin = new Padding(3, 4, 3, 4);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.NullValue = "1212";
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dataGridView1.RowHeadersVisible = false;
            rowStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowStyle.ForeColor = Color.FromArgb(192, 64, 0);
            rowStyle.SelectionBackColor = Color.FromArgb(192, 255, 255);
            rowStyle.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(953, 519);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.dtTimeTo);
            this.gbAll.Controls.Add(this.rbAllData);
            this.gbAll.Controls.Add(this.dtTimeFrom);
            this.gbAll.Controls.Add(this.rbSelectTime);
            this.gbAll.Controls.Add(this.lbTo);
            this.gbAll.Dock = DockStyle.Top;
            this.gbAll.Location = new Point(0, 55);
            this.gbAll.Margin = new Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new Padding(3, 4, 3, 4);
            this.gbAll.Size = new Size(953, 60);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(953, 634);
            this.panel1.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 115);
            this.panel3.Margin = new Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(953, 519);
            this.panel3.TabIndex = 2;
            // 
            // btnStop
            // 
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(130, 11);
            this.btnStop.Margin = new Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(113, 37);
            this.btnStop.TabIndex = 115;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(249, 11);
            this.btnExport.Margin = new Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(113, 37);
            this.btnExport.TabIndex = 114;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 11);
            this.btnReadMeter.Margin = new Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // ReadLoadProfile_MD
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ReadLoadProfile_MD";
            this.Size = new Size(953, 634);
            this.Load += new EventHandler(this.BillingData_Load);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Panel panel2;
        private Button btnReadMeter;
        private GroupBox gbAll;
        private Panel panel1;
        private DataGridView dataGridView1;
        private RadioButton rbAllData;
        private RadioButton rbSelectTime;
        private Label lbTo;
        private Button btnExport;
        private Button btnStop;
        private DateTimePicker dtTimeTo;
        private DateTimePicker dtTimeFrom;
        private Panel panel3;
    }
}
