/*
 * Reads a meter's load profile over a DLMS serial session and shows it in a grid that can be
 * exported to Excel. A Read click loads port and meter settings from sys.cfg, handshakes, and
 * reads scalers into fields. It then reads the profile's capture list to build the columns, which
 * fills units and scales, and fetches buffer blocks until the meter reports the last one or Stop
 * is pressed. Each block is added by DisplayLoadProfile_New, which scales values through
 * GetProfileData using those fields, so the columns and scalers must be set before any block is
 * shown. Progress and errors go to the owning form's log.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Database;
using IniFiles;
using myProtocol = Protocol.Protocol;

namespace PRIRALIO.SELTEVIA
{
    public partial class ReadLoadProfile_MD : UserControl
    {
        /// <summary>
        /// Cast to PRIRALIO_SELTEVIA for every log line, so it must hold that type.
        /// </summary>
        Form main = null;
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// stop is set by the Stop button and polled by the read loop between blocks. reading
        /// blocks a second Read click, which DoEvents lets through while a read is running.
        /// </summary>
        bool stop = false;
        bool reading = false;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Index i belongs to grid column i+1, because column 0 is the row index. A column with no
        /// ProfileItems match gets an empty unit and scaler 0.
        /// </summary>
        string[] units = new string[50];//记录列名对应的单位；
        /// <summary>
        /// Filled from the ProfileItems Scaler column; GetProfileData uses it only for units that
        /// none of its unit rules replace.
        /// </summary>
        int[] scales = new int[50];//记录列名对应的倍率；
        //总加倍率
        int Pscaler = 0;
        //表达倍率
        int iVoltageScaler = -2;
        /// <summary>
        /// These defaults hold until a read returns the matching scaler. Values read are kept in
        /// the fields, so a later read whose optional scaler request fails reuses the earlier
        /// value.
        /// </summary>
        int iCurrentScaler = -2;
        int iPowerScaler = 0;
        int iDemandScaler = 0;

        /// <summary>
        /// canread only enables or disables the Read button; Stop and Export stay usable.
        /// </summary>
        public ReadLoadProfile_MD(PRIRALIO_SELTEVIA m, bool canread)
        {
            InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
        }


        /// <summary>
        /// 创建数据的DataGridView表含表头
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Column 0 is always the Index column, even when the capture list is empty.
            dataGridView1.Columns.Clear();

            int columnsCount = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            // An empty first entry means the meter returned no capture objects, so the grid keeps
            // only the Index column.
            if (arrary[0] == "") return;

            for (int i = 0; i < columnsCount; i++)
            {
                string columnsName = "";
                // Each entry must hold at least class ID, OBIS and attribute separated by commas.
                // The list may have at most 50 entries, the size of units and scales.
                string[] valueArrary = arrary[i].Split(',');
                string classID = valueArrary[0];
                string obis = formatData.StringToOBIS(valueArrary[1]);
                string attribute = valueArrary[2].PadLeft(2, '0');

                string sql = @"Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // ClassID is padded to four digits and the attribute to two (attribute 2 becomes
                // "02"), so they match the stored key format. Quotes are doubled before the values
                // go into the SQL text.
                sql = string.Format(sql, classID.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable table = database.GetTable(sql);

                if (table.Rows.Count != 0)
                {

                    string unit = table.Rows[0]["Unit"].ToString();
                    string itemlang = lang.GetLanguage("proFileItem_Single" + table.Rows[0]["Item"].ToString());
                    // A missing single-item translation is detected either as empty or as the
                    // lookup key echoed back, and then the general proFileItem key is tried.
                    if (string.IsNullOrEmpty(itemlang) || itemlang.Equals("proFileItem_Single" + table.Rows[0]["Item"].ToString()))
                        itemlang = lang.GetLanguage("proFileItem" + table.Rows[0]["Item"].ToString());
                    // A stored unit of the text "null" is treated like no unit, so the header gets
                    // no empty brackets.
                    if (unit == "null" || unit == "")
                        columnsName = itemlang;
                    else
                        columnsName = itemlang + "(" + unit + ")";
                    // Kept at i so data field i, shown in column i+1, is scaled with its own unit
                    // and scaler.
                    units[i] = table.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(table.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // With no ProfileItems match the header is the formatted OBIS text, and the
                    // empty unit sends the value through GetProfileData's default case with scaler
                    // 0, which leaves it unscaled.
                    columnsName = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                // Column names Columns1..ColumnsN let the freeze step below find the first data
                // column by name.
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), columnsName);

            }
            //冻结第一列 编号列
            if (columnsCount > 0)
                dataGridView1.Columns["Columns1"].Frozen = true;
        }

        void DisplayLoadProfile(string data)
        {
            int j = 0;
            int count = Convert.ToInt16(data.Substring(2, 2), 16);

            if (count == 0)
                return;
            //判断长度
            int lengthCount = 0;
            if (count > 128)
            {
                lengthCount = count - 128;
                count = Convert.ToInt16(data.Substring(4, lengthCount * 2), 16);
            }
            dataGridView1.Rows.Clear();
            string subData = data.Substring(4 + lengthCount * 2, data.Length - 4 - lengthCount * 2);
            string detailData = string.Empty;

            int step = subData.Length / count;
            for (int i = 0; i < count; i++)
            {

                detailData = subData.Substring(i * step, step);
                detailData = formatData.GetDetailData_DLMS(detailData);
                dataGridView1.Rows.Add();
                string[] arr = detailData.Split(',');
                for (j = 0; j < arr.Length + 1; j++)
                {
                    if (j == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        if (arr[j - 1].Length != 24)
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = GetProfileData(arr[j - 1], scales[j - 1], units[j - 1]);
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = formatData.FormatDateTime(arr[j - 1], true, false);
                        }
                    }
                }
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                Application.DoEvents();
            }

        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Second clicks are ignored while a read is running; the finally block clears reading.
            if (reading)
                return;
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            // Missing keys fall back to COM1, 1200 baud, 200 and 1500 for the two timings, and
            // primary address 17.
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";

            string sComName = iniFile.ReadStrValue("COM", "COM", "COM1");
            int ibaud = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int iwaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));

            myProtocol mProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            mProtocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string meterno = iniFile.ReadStrValue("Config", "MeterNo", "");
            string primaddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFile.ReadStrValue("Config", "Password", "");

            mProtocol.SetCom(sComName, ibaud);
            mProtocol.SetPara(primaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);

            mProtocol.Password = password;
            // No HLS key is set, so the session relies on the configured password.
            mProtocol.HLSkey = null;
            mProtocol.SleeppingTime = iSleeppingTime;
            mProtocol.WaittingTime = iwaittingTime;

            string str = "";
            // Columns are cleared first, so a failed read leaves an empty grid rather than stale
            // data under old headers.
            dataGridView1.Columns.Clear();
            reading = true;
            try
            {
                //工作状态
                this.Cursor = Cursors.WaitCursor;
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure str holds a language key for the error dialog. The return still runs
                // the finally block, which resets the meter and closes the port.
                if (!mProtocol.ShakingHand(ref str))
                {

                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mProtocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(str));
                    return;
                }
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string value = string.Empty;
                string obis = string.Empty;
                string cmd = string.Empty;
                string className = string.Empty;

                //首先获取总加组系数
                mProtocol.MeterCmd = "00030100010800FF0300";
                // Same layout as the commands built below: four hex digits of class ID, the OBIS
                // bytes, then attribute and a trailing byte. This read is required; without it the
                // read stops.
                value = mProtocol.Read();
                if (value == "" || value == null)
                {
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mProtocol.ReturnErrorInfo + ")\r");
                    return;
                }
                value = formatData.GetDetailData_DLMS(value);
                string[] Pscalers = value.Split(',');
                // The first comma-separated field of the parsed reply is taken as the scaler; a
                // non-integer there throws to the catch below.
                Pscaler = int.Parse(Pscalers[0]);

                //获取表达系数
                value = formatData.OBISToString("1.0.32.7.0.255");
                cmd = "0003" + value + "0300";
                mProtocol.MeterCmd = cmd;
                value = mProtocol.Read();
                // The voltage, current, power and demand scalers are optional: an empty reply
                // keeps the current field value.
                if ((value != null) && (value != string.Empty))
                {
                    value = formatData.GetDetailData_DLMS(value);
                    string[] Vscalers = value.Split(',');
                    iVoltageScaler = int.Parse(Vscalers[0]);

                }

                value = formatData.OBISToString("1.0.31.7.0.255");
                cmd = "0003" + value + "0300";
                mProtocol.MeterCmd = cmd;
                value = mProtocol.Read();
                if ((value != null) && (value != string.Empty))
                {
                    value = formatData.GetDetailData_DLMS(value);
                    string[] Iscalers = value.Split(',');
                    iCurrentScaler = int.Parse(Iscalers[0]);
                }

                value = formatData.OBISToString("1.0.21.7.0.255");
                cmd = "0003" + value + "0300";
                mProtocol.MeterCmd = cmd;
                value = mProtocol.Read();
                if ((value != null) && (value != string.Empty))
                {
                    value = formatData.GetDetailData_DLMS(value);
                    string[] Powerscalers = value.Split(',');
                    iPowerScaler = int.Parse(Powerscalers[0]);
                }
                value = formatData.OBISToString("1.0.1.6.0.255");
                // Demand is read as class 0004, unlike the three class 0003 reads above.
                cmd = "0004" + value + "0300";
                mProtocol.MeterCmd = cmd;
                value = mProtocol.Read();
                if ((value != null) && (value != string.Empty))
                {
                    value = formatData.GetDetailData_DLMS(value);
                    string[] Demandscalers = value.Split(',');
                    iDemandScaler = int.Parse(Demandscalers[0]);
                }

                string eventID = "A1";
                // Class ID and OBIS of the profile come from the event table; with no A1 row,
                // Rows[0] throws and the catch logs it.
                DataTable tb = database.GetTable(string.Format(@"Select * From Command_DLMS_Event Where EventID='{0}'", eventID));
                className = tb.Rows[0]["ClassID"].ToString();
                obis = tb.Rows[0]["Obis"].ToString();

                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Dotted decimal OBIS becomes hex bytes, for example "1.0.99.1.0.255" becomes
                // "0100630100FF". A part above 255 throws.
                string[] arry = obis.Split('.');
                obis = "";
                for (int i = 0; i < arry.Length; i++)
                    obis += Convert.ToByte(arry[i]).ToString("X2");

                // Attribute 3 returns the capture list; the parsed reply separates objects with
                // '&', and each object is split on commas by CreatLoadCurveGrid.
                cmd = className + obis + "0300";
                mProtocol.MeterCmd = cmd;
                System.Windows.Forms.Application.DoEvents();
                value = mProtocol.Read();
                if (value == "" || value == null)
                {
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mProtocol.ReturnErrorInfo + ")\r");
                    return;
                }
                value = formatData.GetDetailData_DLMS(value);
                // Building the columns here also fills units and scales, which every later block
                // depends on.
                string[] BsidArray = value.Split('&');
                CreatLoadCurveGrid(BsidArray);
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                //构建读取数据命令
                if (rbAllData.Checked)
                    cmd = className + obis + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0, which is written as 07 so days run 01 (Monday)
                    // to 07 (Sunday).
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                    week = week.Replace("00", "07");
                    // Year takes four hex digits and month, day, weekday, hour and minute two
                    // each, so 13:30 adds "0D1E". The ten zeros complete 24 hex digits, the same
                    // length DisplayLoadProfile_New treats as a date-time.
                    string from = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                    week = week.Replace("00", "07");
                    string to = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    //  030a04020412000809060000010000FF0F02120000090C07D9070F01001E000080000009 0C07D90711013B000080000001 0100
                    string selectPara = "010204020412000809060000010000FF0F02120000090C" + from + "090C" + to + "0100";
                    // The trailing byte is 00 when no selection follows and 01 when range
                    // parameters are appended. In the range parameters, 090C before each bound
                    // marks a 12-byte octet string.
                    cmd = className + obis + "0201" + selectPara;
                }
                mProtocol.MeterCmd = cmd;
                System.Windows.Forms.Application.DoEvents();
                bool flag = true;
                bool isNext = false;
                int j = 1;
                // Cleared here so an earlier Stop press does not end this read at once.
                stop = false;
                while (flag)
                {
                    // Pumping messages here lets a Stop click take effect, but only between
                    // blocks, not during one.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    // Only the first request starts the read; later ones ask for the next block,
                    // and ReadLoadProfile sets flag false when no more follow.
                    if (j == 1)
                        isNext = false;
                    else
                        isNext = true;
                    value = mProtocol.ReadLoadProfile(ref flag, isNext);

                    if (value == "" || value == null)
                    {
                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mProtocol.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // A reply of "0100" ends the read without the success log.
                    if (value == "0100")
                        return;

                    DisplayLoadProfile_New(value, j);
                    j++;
                }
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            catch (Exception ex)
            {
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ParseDataError") + ex.Message + "\r");

            }
            finally
            {
                // Runs on every exit path, including early returns and exceptions, so the port is
                // always closed and reading is cleared.
                mProtocol.ResetMeter();
                mProtocol.CloseCom();
                this.Cursor = Cursors.Default;
                reading = false;
            }
        }
        /// <summary>
        /// Appends one block of profile rows and keeps numbering from the rows already in the grid,
        /// so numbers run on across blocks.
        /// </summary>
        void DisplayLoadProfile_New(string data, int index)
        {
            string BillingValue = "";
            //尝试删除响应数据中的数据总数
            if (index == 1)
            {
                // Only the first block starts with the array header. Hex chars 2-3 hold the entry
                // count; a count of 0 shows nothing.
                int count = Convert.ToInt16(data.Substring(2, 2), 16);
                if (count == 0)
                    return;

                // A count above 128 gives the number of following length bytes: "82" means 2
                // bytes, so 4 + 2*2 = 8 hex chars are skipped.
                if (count > 128)
                {
                    int lengthCount = count - 128;
                    data = data.Substring(4 + lengthCount * 2);
                }
                else
                    data = data.Substring(4);
            }
            BillingValue = formatData.GetDetailData_DLMS(data);
            // Each '&' part is one profile entry and each comma field one captured value, in the
            // capture-list order.
            string[] temp = BillingValue.Split('&');
            for (int i = 0; i < temp.Length; i++)
            {
                // The current row count gives the new row's position and, plus one, its number.
                int j = dataGridView1.Rows.Count;
                string tempStr = temp[i];
                string[] tempArr = tempStr.Split(',');
                string[] values = new string[tempArr.Length + 1];
                for (int k = 0; k < tempArr.Length + 1; k++)
                {
                    if (k == 0)
                        values[k] = (j + 1).ToString();
                    else
                    {
                        // A 24-hex-digit field is taken as a date-time; any other field must be an
                        // integer string for GetProfileData.
                        if (tempArr[k - 1].Length != 24)
                        {
                            values[k] = GetProfileData(tempArr[k - 1], scales[k - 1], units[k - 1]);
                        }
                        else
                        {
                            values[k] = formatData.FormatDateTime(tempArr[k - 1], true, false);
                        }
                    }
                }
                dataGridView1.Rows.Add(values);
                // Moving the current cell to the new row scrolls the grid as rows arrive.
                dataGridView1.CurrentCell = dataGridView1.Rows[j].Cells[0];

            }
        }

        /// <summary>
        /// Returns the value as text after applying a power-of-ten scaler and, for kilo units,
        /// dividing by 1000.
        /// </summary>
        string GetProfileData(string data, int scaler, string unit)
        {
            string result = data;

            // Any unit containing 'h' (kWh, varh) counts as energy and uses the total scaler
            // Pscaler instead of the per-column one. Example: data 12345, Pscaler -2, unit kWh
            // gives 123.45 / 1000 = 0.12345.
            if (unit.ToLower().Contains("h"))
            {
                if (unit.ToLower().Contains("k"))
                    result = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, Pscaler)) / 1000.0m).ToString();
                else
                    result = (Convert.ToInt64(data) * Math.Pow(10, Pscaler)).ToString();
            }
            else
            {
                decimal divisor = 1;
                switch (unit.Trim())
                {
                    case "w":
                    case "W":
                    case "var":
                    case "VA":
                        scaler = iPowerScaler;
                        divisor = 1000.0m;
                        break;
                    case "kw":
                    case "kW":
                    case "kvar":
                    case "kVA":
                        // kW, kvar and kVA use -1 when the power scaler is -1 and the demand
                        // scaler otherwise; all four power units here are divided by 1000.
                        scaler = iPowerScaler == -1 ? -1 : iDemandScaler;
                        divisor = 1000.0m;
                        break;
                    case "A":
                        scaler = iCurrentScaler;
                        break;
                    case "V":
                        scaler = iVoltageScaler;
                        break;
                    // Any other unit keeps the scaler passed in with divisor 1. Example: 2305 with
                    // unit V and voltage scaler -1 gives 230.5.
                    default:
                        break;
                }
                result = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, scaler)) / divisor).ToString();
            }
            return result;
        }


        private void BillingData_Load(object sender, EventArgs e)
        {

            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(iniFile, this);
            GetLocalLanguage();

            // Only the start is set, to one day before now; the end picker keeps its default.
            dtTimeFrom.Value = DateTime.Now.AddDays(-1);
        }

        private void GetLocalLanguage()
        {
            // Replaces the designer texts with translations for the current language.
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
                // The finally block restores the cursor even if the export throws.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Read by the loop in btnReadMeter_Click only after its next DoEvents, so a block
            // request already sent still completes.
            stop = true;
        }


    }
}
