/*
 * Reads billing entries from a meter over a serial DLMS session and shows them in a grid that can
 * be exported to Excel. A read click takes the port and address settings from sys.cfg and
 * handshakes. It then makes three reads in order: a meter-wide scaler into Pscaler, the chosen
 * profile's captured-object list, and the entries themselves. The object list builds the grid
 * headers and fills the units and scales arrays, and the display routines later use those arrays
 * to scale each entry value through GetProfileData. One flag, set during the read, picks both the
 * header builder and the display routine, so the two layouts always pair up.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using IniFiles;
using Protocol;
using Database;


namespace PRIRALIO.jallavik
{
    /// <summary>
    /// Progress text is written to the hosting Main_jallavik's log box, and errors are shown
    /// through MyDlg.
    /// </summary>
    public class BillingData : UserControl
    {
        #region 定义变量

        /// <summary>
        /// Holds the constructor's Main_jallavik argument. Every log call casts it back to that
        /// type.
        /// </summary>
        private Form main;
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Used only to show the localized handshake error.
        /// </summary>
        MyDlg dlg = new MyDlg();
        private bool stop = false;
        /// <summary>
        /// Looks up ProfileItems rows for column labels and Command_DLMS_Event rows for profile
        /// commands.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Filled when the control loads. Only its PLC check is used here.
        /// </summary>
        private string MeterKind = "";

        /// <summary>
        /// Both arrays are indexed by captured-object position, so at most 255 objects fit. An
        /// object with no ProfileItems row gets an empty unit and a scaler of 0.
        /// </summary>
        string[] units = new string[255];
        int[] scales = new int[255];

        /// <summary>
        /// Starts true, which matches rbEnergy (J1) being checked by default. Each read resets it
        /// from the chosen profile.
        /// </summary>
        private bool isColumnShowPrevious = true;

        /// <summary>
        /// Overwritten by step 1 of each read. GetProfileData uses it for every unit containing
        /// "h".
        /// </summary>
        private int Pscaler = 0;

        private System.ComponentModel.IContainer components = null;
        private Panel panel3;
        private Panel panel2;
        private Button btnReadMeter;
        private GroupBox gbAll;
        private Panel panel1;
        private DataGridView dataGridView1;
        private GroupBox gbKind;
        private RadioButton rbEnergy;
        private RadioButton rbEnergy_Day;
        private Button btnExport;
        private GroupBox gbTimeRange;
        private DateTimePicker dtTimeTo;
        private DateTimePicker dtTimeFrom;
        private RadioButton rbAllData;
        private Label lbTo;
        private RadioButton rbSelectTime;
        private RadioButton rbDemand_ZX;
        private RadioButton rbTotalDemand;

        #endregion

        /// <summary>
        /// main must really be a Main_jallavik, because each log call casts it to that type.
        /// </summary>
        public BillingData(Main_jallavik m, bool canread)
        {
            // Must run first, because it creates btnReadMeter, which the next line uses.
            InitializeComponent();
            main = m;
            // The read button stays disabled when the caller passes canread as false.
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// 将索引数组字符串显示到举例，用作负荷曲线列标题显示。
        /// </summary>
        /// <param name="arrary">索引数组，用“,”分割，字符串含义分别为类ID，OBIS，属性编号。如: "7,0001600003FF,02,序号,分钟,小时";</param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Clearing the columns also drops every row, so the grid starts empty.
            dataGridView1.Columns.Clear();
            int count = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));
            dataGridView1.Columns["Object"].Frozen = true;

            // An empty object list splits into one empty string, so only the two header columns
            // are made.
            if (arrary[0] == "") return;

            for (int i = 0; i < count; i++)
            {
                string txt = "";
                // Each entry needs at least three comma fields, otherwise data[2] throws. The
                // converted OBIS is both the lookup key and the fallback label.
                string[] data = arrary[i].Split(',');
                string classid = data[0];
                string obis = formatData.StringToOBIS(data[1]);
                string attribute = data[2].PadLeft(2, '0');

                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // The padding matches how ClassID and Attribute are stored, and single quotes are
                // doubled for the SQL literal.
                sql = string.Format(sql, classid.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
                System.Data.DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string name = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // A stored literal "null" is treated the same as no unit.
                    if(unit == "null" || unit == "")  txt = name;
                    else  txt = name + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // An empty or non-numeric Scaler field makes Convert.ToInt16 throw and ends
                    // the read.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // An object unknown to ProfileItems is labelled by its OBIS text.
                    txt = obis;
                    units[i] = "";
                    scales[i] = 0;
                }

                // Rows[i] is this new row only because the grid was emptied above.
                dataGridView1.Rows.Add(1);
                dataGridView1.Rows[i].Cells[0].Value = i + 1;
                // The OBIS is kept on the index cell so the row can be traced back to its object.
                dataGridView1.Rows[i].Cells[0].Tag = obis;
                dataGridView1.Rows[i].Cells[1].Value = txt;
            }
        }

        /// <summary>
        /// 将索引数组字符串显示到举例，用作负荷曲线列标题显示。
        /// </summary>
        /// <param name="arrary">索引数组，用“,”分割，字符串含义分别为类ID，OBIS，属性编号。如: "7,0001600003FF,02,序号,分钟,小时";</param>
        private void CreatGridPreviousOnRows(string[] arrary)
        {
            // Rows are cleared before columns, so no old entry rows survive into the new layout.
            dataGridView1.Rows.Clear();
            dataGridView1.Columns.Clear();
            int count = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Description", lang.GetLanguage("DataExplain"));
            dataGridView1.Columns["Description"].Frozen = true;

            int index = 2;

            // With no objects, only the Index and Description columns remain.
            if (arrary[0] == "") return;

            // Object i becomes column 2+i. DisplayLoadProfileWithRowInput writes values by that
            // same offset.
            for (int i = 0; i < count; i++)
            {
                string txt = "";
                string[] data = arrary[i].Split(',');
                string classid = data[0];
                string obis = formatData.StringToOBIS(data[1]);
                string attribute = data[2].PadLeft(2, '0');

                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                sql = string.Format(sql, classid.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
                System.Data.DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string name = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    if (unit == "null" || unit == "") txt = name;
                    else txt = name + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());

                }
                else
                {
                    txt = obis;
                    units[i] = "";
                    scales[i] = 0;
                }

                // The returned index is used to tag the new column with its OBIS.
                index = dataGridView1.Columns.Add("Data" + i.ToString(), txt);
                dataGridView1.Columns[index].Tag = obis;
            }
        }

        /// <summary>
        /// 配置时间段负荷曲线DataGridView的列标题。
        /// </summary>
        /// <param name="arrary">索引数组</param>
        private void CreatCurveGrid(string[] arrary, bool isPreviousAsColHeadText)
        {

            // True lays the captured objects out as rows, false lays them out as columns.
            if (isPreviousAsColHeadText) CreatLoadCurveGrid(arrary);
            else CreatGridPreviousOnRows(arrary);
        }


        /// <summary>
        /// Runs the whole read: configure the port, handshake, then the scaler, object-list and
        /// entry reads, each ending early on an empty reply.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // The file is read on every click, so config edits apply to the next read.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string Com = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a bad number throws before the cursor
            // or button is changed and the finally block does not run.
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int slTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", ""); //客户端地址
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17"); //服务器地址
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");  //服务器地址
            string passWord = ini.ReadStrValue("Config", "Password", "");  //密码
            p.SetCom(Com, BaudRate);
            // Both addresses are left-padded to at least two characters before they are handed to
            // the protocol.
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            p.Password = passWord;
            p.HLSkey = null;
            p.SleeppingTime = slTime;
            p.WaittingTime = waittingTime;

            string ErrorString = "";

            // The grid is emptied before the handshake, so a failed read leaves it blank.
            // The current cell goes back to the first column: Mono's grid keeps its horizontal scroll
            // position when the columns are cleared and would paint a column that no longer exists.
            if (dataGridView1.Rows.Count > 0)
                dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
            dataGridView1.Columns.Clear();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabling the button blocks a second click while this read runs. The finally
                // block turns it back on.
                btnReadMeter.Enabled = false;
                 ((Main_jallavik)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, ErrorString is used as a language key for the dialog. The return
                // still passes through finally.
                if (!p.ShakingHand(ref ErrorString))
                {
                     ((Main_jallavik)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ErrorString));
                    return; //握手		
                }

                string data = string.Empty;

                ////步骤1 读取计量系数
                p.MeterCmd = "00030100010800FF0300";
                data = p.Read();

                // An empty or null reply logs the protocol's error info and stops the read,
                // leaving the grid without columns.
                if (data == "" || data == null)
                {
                     ((Main_jallavik)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    return;
                }
                data = formatData.GetDetailData_DLMS(data);
                string[] tmpRes = data.Split(',');
                // The first field of this reply is the scaler that GetProfileData applies to every
                // energy value.
                Pscaler = int.Parse(tmpRes[0]);
                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //步骤2 读取显示值
                data = string.Empty;
                string command = string.Empty;
                string sendData = string.Empty;
                string classId = string.Empty;

                // The last else covers rbEnergy_Day, so it reads J4.
                if (rbEnergy.Checked) data = "J1";
                else if (rbDemand_ZX.Checked) data = "J2";
                else if (rbTotalDemand.Checked) data = "J8";
                else data = "J4";


                // J4 and J8 put one entry per row with the objects as columns. J1 and J2 put one
                // object per row with the entries as columns. The same flag later picks the
                // matching display routine.
                isColumnShowPrevious = (data == "J4" || data == "J8") ? false : true;

                // A Command_DLMS_Event row must exist for the chosen ID, otherwise Rows[0] throws.
                System.Data.DataTable dt = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", data));
                // ClassID is used exactly as stored. Only the OBIS is re-encoded below.
                classId = dt.Rows[0]["ClassID"].ToString();
                command = dt.Rows[0]["Obis"].ToString();              

         
                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // The stored OBIS is dotted decimal, and each part becomes two hex digits. For
                // example, "1.0.1.8.0.255" becomes "0100010800FF". A part above 255 makes
                // Convert.ToByte throw.
                string[] tmpCommand = command.Split('.');
                // command is reused to hold the hex form of the OBIS.
                command = "";
                for (int i = 0; i < tmpCommand.Length; i++)
                    command += Convert.ToByte(tmpCommand[i]).ToString("X2");

                // The same class ID and OBIS are reused below with a different suffix to read the
                // entries themselves.
                sendData = classId + command + "0300";

                p.MeterCmd = sendData;
                // DoEvents lets the log text paint before the blocking read.
                Application.DoEvents();
                // This reply is the captured-object list that builds the headers.
                data = p.Read();

                if (data == "" || data == null)
                {
                     ((Main_jallavik)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    return;
                }
                data = formatData.GetDetailData_DLMS(data);
                // Each '&' part describes one captured object as class ID, OBIS and attribute.
                // Their order fixes which row or column each value later fills.
                string[] arrData = data.Split('&');
                CreatCurveGrid(arrData, isColumnShowPrevious);

                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //步骤3 读取数据
                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");


                int dataCount = arrData.Length;

                // All-data and time-range reads share the class ID and OBIS and differ only in the
                // suffix.
                if (rbAllData.Checked) sendData = classId + command + "0200";
                else
                {
                    #region 选择时间

                    int year = dtTimeFrom.Value.Year;
                    int mon = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives 0 for Sunday. Padding gives "00".."06" and Sunday is mapped
                    // to "07", so Monday..Sunday come out as 01..07.
                    string week = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year takes two bytes and month, day, weekday, hour and minute take one each.
                    // The ten trailing zeros fill the remaining five bytes, making 12 bytes in
                    // all. For example, month 12 becomes "0C".
                    string timefrom = year.ToString("X4") + mon.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    // The end time is encoded the same way as the start time.
                    year = dtTimeTo.Value.Year;
                    mon = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string timeto = year.ToString("X4") + mon.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // Both times are placed after a fixed prefix, so each must stay exactly 12
                    // bytes or everything after it shifts.
                    string timescale = "010204020412000809060000010000FF0F02120000090C" + timefrom + "090C" + timeto + "0100";

                    // The range request is appended after the "0201" suffix.
                    sendData = classId + command + "0201" + timescale;
                    #endregion
                }

                p.MeterCmd = sendData;
                Application.DoEvents();
                data = p.Read();

                if (data == "" || data == null)
                {
                     ((Main_jallavik)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    return;
                }
                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // This exact reply is treated as having no entries, so the grid keeps only the
                // headers built in step 2.
                if (data == "0100") return;
                // The same flag that chose the header layout chooses the matching display routine.
                DisplayBilling(data, isColumnShowPrevious);
            }
            finally
            {
                // This runs on every exit, including a failed handshake or an early return, so the
                // meter is reset and the port released before the next read.
                p.ResetMeter();
                // ResetMeter comes before CloseCom, so the port is still open when the reset is
                // sent.
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        private void DisplayBilling(string data, bool isPreviusHeadtext)
        {
            if (isPreviusHeadtext) DisplayLoadProfile(data);
            else DisplayLoadProfileWithRowInput(data);
        }

        
        /// <summary>
        /// Fills the layout with one row per object: each entry adds one "Previous n" column.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int iDataCol = 0;

            // Byte two of the reply holds the entry count. A value above 128 means its low part
            // gives how many following bytes hold the real count. For example, "82" then "0105"
            // gives 261 entries.
            int entriesCount = Convert.ToInt16(data.Substring(2, 2), 16);

            // A zero count leaves only the object rows built in step 2.
            if (entriesCount == 0) return;
            int i = 0;
            if (entriesCount > 128)
            {
                i = entriesCount - 128;
                entriesCount = Convert.ToInt16(data.Substring(4, i * 2), 16);
            }

            // Skips the first four hex chars plus any extra length bytes. In the "82" example,
            // entry data starts at char 8.
            string entriesData = data.Substring(4 + i * 2, data.Length - 4 - i * 2);

            string tempStr = string.Empty;

            // Entries are cut into equal slices, so every entry must have the same encoded length.
            // For example, 480 hex chars over 4 entries gives 120 chars each.
            int rowLength = entriesData.Length / entriesCount;

            for (int j = 0; j < entriesCount; j++)
            {

                // Entries are taken from the last one backwards, so "Previous 1" is the final
                // entry in the reply.
                tempStr = entriesData.Substring((entriesCount - j - 1) * rowLength, rowLength);
                // Each raw slice is decoded into comma-separated values, one per captured object.
                tempStr = formatData.GetDetailData_DLMS(tempStr);

                // Each entry gets a new column, so Columns.Count - 1 always names that entry's
                // column below.
                dataGridView1.Columns.Add("Data" + (j + 1).ToString(), lang.GetLanguage("Previous") + " " + (j + 1).ToString());

                string[] valueArr = tempStr.Split(',');
                // Rows[iDataCol] relies on CreatLoadCurveGrid having made one row per captured
                // object, in the same order as these values.
                for (iDataCol = 0; iDataCol < valueArr.Length; iDataCol++)
                {
                    // A 24-hex-char value is shown as a 12-byte date-time. Any other value must be
                    // whole-number text for GetProfileData.
                    if (valueArr[iDataCol].Length != 24)
                        dataGridView1.Rows[iDataCol].Cells[dataGridView1.Columns.Count - 1].Value = GetProfileData(valueArr[iDataCol],scales[iDataCol], units[iDataCol]);
                    else dataGridView1.Rows[iDataCol].Cells[dataGridView1.Columns.Count - 1].Value = formatData.FormatDateTime(valueArr[iDataCol], true, false);
                }
                // Focus moves to the newest column so the grid scrolls as columns arrive.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[dataGridView1.Columns.Count - 1];
                // DoEvents paints each column as it is filled, so a long reply shows progress.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Fills the other layout with one row per entry, its values spread across the object
        /// columns. The header parsing and slicing match DisplayLoadProfile.
        /// </summary>
        private void DisplayLoadProfileWithRowInput(string data)
        {
            int iDataCol = 0;

            int entriesCount = Convert.ToInt16(data.Substring(2, 2), 16);

            if (entriesCount == 0) return;
            int i = 0;
            if (entriesCount > 128)
            {
                i = entriesCount - 128;
                entriesCount = Convert.ToInt16(data.Substring(4, i * 2), 16);
            }

            string entriesData = data.Substring(4 + i * 2, data.Length - 4 - i * 2);

            string tempStr = string.Empty;

            int rowLength = entriesData.Length / entriesCount;

            int index = 0;

            for (int j = 0; j < entriesCount; j++)
            {

                tempStr = entriesData.Substring((entriesCount - j - 1) * rowLength, rowLength);
                tempStr = formatData.GetDetailData_DLMS(tempStr);

                string[] valueArr = tempStr.Split(',');
                // Rows.Add returns the new row's index, and the Index column shows it counting
                // from 1.
                index = dataGridView1.Rows.Add();
                dataGridView1.Rows[index].Cells[0].Value = index + 1;
                // Labels run from Previous 1 upward, and Previous 1 is the last entry in the
                // reply.
                dataGridView1.Rows[index].Cells[1].Value = lang.GetLanguage("Previous") + " " + (j + 1).ToString();
                // Value n goes to column 2+n because the Index and Description columns come first.
                for (iDataCol = 0; iDataCol < valueArr.Length; iDataCol++)
                {
                    if (valueArr[iDataCol].Length != 24)
                        dataGridView1.Rows[index].Cells[2 + iDataCol].Value = GetProfileData(valueArr[iDataCol], scales[iDataCol], units[iDataCol]);
                    else dataGridView1.Rows[index].Cells[2 + iDataCol].Value = formatData.FormatDateTime(valueArr[iDataCol], true, false);
                }
                // Selecting the new row's first cell keeps the newest entry row in view.
                dataGridView1.CurrentCell = dataGridView1.Rows[index].Cells[0];
                Application.DoEvents();
            }
        }


        /// <summary>
        /// Convert.ToInt64 throws on text that is not a whole number.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            // Every branch below overwrites this value, so raw text is never returned as is.
            string result = data;
            // Energy units (containing "h") ignore the per-object scaler and use the meter-wide
            // Pscaler, and a "k" also divides by 1000. For example, 123456 with Pscaler -2 in kWh
            // gives 1234.56 / 1000 = 1.23456. Other units use the object's own scaler, so 2345
            // with scaler -1 gives 234.5.
            if (unit.ToLower().Contains("h"))
            {
                // The product is computed as a double and then cast to decimal for the division by
                // 1000. For example, 5000 with Pscaler 0 gives 5.
                if (unit.ToLower().Contains("k")) result = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, Pscaler)) / 1000.0m).ToString();
                else result = (Convert.ToInt64(data) * Math.Pow(10, Pscaler)).ToString();
            }
            else result = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            // The result is returned in the current culture's number format, since ToString is
            // called without a format.
            return result;
        }

        /// <summary>
        /// Sets the localized texts, reads MeterKind and applies the font settings from sys.cfg.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            FontSettingHelper.FontSettings(ini, this);

            // The text is upper-cased first, so "plc" in any case matches.
            if (MeterKind.ToUpper().Contains("PLC"))
            {
                rbTotalDemand.Visible = true;
            }           
        }

        /// <summary>
        /// The radio labels use LoadProfileJ1, J2, J8 and J4, the same IDs the read maps each
        /// choice to.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("BillingData");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            gbKind.Text = lang.GetLanguage("BillingData");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
            rbEnergy.Text = lang.GetLanguage("LoadProfileJ1");
            rbDemand_ZX.Text = lang.GetLanguage("LoadProfileJ2");
            rbTotalDemand.Text = lang.GetLanguage("LoadProfileJ8");     
            rbEnergy_Day.Text = lang.GetLanguage("LoadProfileJ4");
            btnExport.Text = lang.GetLanguage("Export");
        }

        
        /// <summary>
        /// Exports whatever the grid holds, including only headers after an empty or failed read.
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

        /// <summary>
        /// Only components is disposed here. base.Dispose releases the child controls.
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
        /// panel1 fills the control and holds the top button bar and gbAll. gbAll holds the kind
        /// choices, the time-range panel and the read-only full-row-select grid. The Chinese
        /// designer texts are replaced by GetLocalLanguage when the control loads.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel3 = new Panel();
            this.gbTimeRange = new GroupBox();
            this.dtTimeTo = new DateTimePicker();
            this.dtTimeFrom = new DateTimePicker();
            this.rbAllData = new RadioButton();
            this.lbTo = new Label();
            this.rbSelectTime = new RadioButton();
            this.gbKind = new GroupBox();
            this.rbTotalDemand = new RadioButton();
            this.rbDemand_ZX = new RadioButton();
            this.rbEnergy_Day = new RadioButton();
            this.rbEnergy = new RadioButton();
            this.panel2 = new Panel();
            this.btnExport = new Button();
            this.btnReadMeter = new Button();
            this.dataGridView1 = new DataGridView();
            this.gbAll = new GroupBox();
            this.panel1 = new Panel();
            this.panel3.SuspendLayout();
            this.gbTimeRange.SuspendLayout();
            this.gbKind.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gbTimeRange);
            this.panel3.Dock = DockStyle.Left;
            this.panel3.Location = new Point(3, 20);
            this.panel3.Margin = new Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(299, 748);
            this.panel3.TabIndex = 19;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Location = new Point(4, 214);
            this.gbTimeRange.Margin = new Padding(3, 4, 3, 4);
            this.gbTimeRange.MinimumSize = new Size(283, 0);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new Size(283, 140);
            this.gbTimeRange.TabIndex = 115;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(89, 91);
            this.dtTimeTo.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(160, 23);
            this.dtTimeTo.TabIndex = 116;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(89, 60);
            this.dtTimeFrom.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(160, 23);
            this.dtTimeFrom.TabIndex = 115;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new Point(23, 34);
            this.rbAllData.Margin = new Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(41, 96);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new Point(23, 63);
            this.rbSelectTime.Margin = new Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // gbKind
            // 
            this.gbKind.AutoSize = true;
            this.gbKind.Controls.Add(this.rbTotalDemand);
            this.gbKind.Controls.Add(this.rbDemand_ZX);
            this.gbKind.Controls.Add(this.rbEnergy_Day);
            this.gbKind.Controls.Add(this.rbEnergy);
            this.gbKind.Location = new Point(7, 23);
            this.gbKind.Margin = new Padding(3, 4, 3, 4);
            this.gbKind.MinimumSize = new Size(283, 0);
            this.gbKind.Name = "gbKind";
            this.gbKind.Padding = new Padding(3, 4, 3, 4);
            this.gbKind.Size = new Size(283, 206);
            this.gbKind.TabIndex = 113;
            this.gbKind.TabStop = false;
            this.gbKind.Text = "groupBox1";
            // 
            // rbTotalDemand
            // 
            this.rbTotalDemand.Location = new Point(13, 141);
            this.rbTotalDemand.Margin = new Padding(3, 6, 3, 6);
            this.rbTotalDemand.Name = "rbTotalDemand";
            this.rbTotalDemand.Size = new Size(263, 39);
            this.rbTotalDemand.TabIndex = 9;
            this.rbTotalDemand.Tag = "1.0.1.2.0.254";
            this.rbTotalDemand.Text = "累计最大需量";
            this.rbTotalDemand.UseVisualStyleBackColor = true;
            // 
            // rbDemand_ZX
            // 
            this.rbDemand_ZX.Location = new Point(13, 63);
            this.rbDemand_ZX.Margin = new Padding(3, 4, 3, 4);
            this.rbDemand_ZX.Name = "rbDemand_ZX";
            this.rbDemand_ZX.Size = new Size(263, 39);
            this.rbDemand_ZX.TabIndex = 4;
            this.rbDemand_ZX.Text = "正向有功无功需量结算数据";
            this.rbDemand_ZX.UseVisualStyleBackColor = true;
            // 
            // rbEnergy_Day
            // 
            this.rbEnergy_Day.Location = new Point(13, 102);
            this.rbEnergy_Day.Margin = new Padding(3, 4, 3, 4);
            this.rbEnergy_Day.Name = "rbEnergy_Day";
            this.rbEnergy_Day.Size = new Size(263, 39);
            this.rbEnergy_Day.TabIndex = 3;
            this.rbEnergy_Day.Text = "日电能量";
            this.rbEnergy_Day.UseVisualStyleBackColor = true;
            // 
            // rbEnergy
            // 
            this.rbEnergy.Checked = true;
            this.rbEnergy.Location = new Point(13, 24);
            this.rbEnergy.Margin = new Padding(3, 4, 3, 4);
            this.rbEnergy.Name = "rbEnergy";
            this.rbEnergy.Size = new Size(263, 39);
            this.rbEnergy.TabIndex = 0;
            this.rbEnergy.TabStop = true;
            this.rbEnergy.Text = "电量月结算数据";
            this.rbEnergy.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1060, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExport
            // 
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(130, 11);
            this.btnExport.Margin = new Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(113, 37);
            this.btnExport.TabIndex = 116;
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
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dataGridView1.ColumnHeadersHeight = 50;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(302, 20);
            this.dataGridView1.Margin = new Padding(3, 4, 3, 4);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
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
            rowsStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = Color.FromArgb(192, 64, 0);
            rowsStyle.SelectionBackColor = Color.FromArgb(192, 255, 255);
            rowsStyle.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(755, 748);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.dataGridView1);
            this.gbAll.Controls.Add(this.gbKind);
            this.gbAll.Controls.Add(this.panel3);
            this.gbAll.Dock = DockStyle.Fill;
            this.gbAll.Location = new Point(0, 55);
            this.gbAll.Margin = new Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new Padding(3, 4, 3, 4);
            this.gbAll.Size = new Size(1060, 772);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1060, 827);
            this.panel1.TabIndex = 3;
            // 
            // BillingData
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "BillingData";
            this.Size = new Size(1060, 827);
            this.Load += new EventHandler(this.BillingData_Load);
            this.panel3.ResumeLayout(false);
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.gbKind.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
