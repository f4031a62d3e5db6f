/*
 * Reads a load profile from an electricity meter over DLMS and shows it in a grid that can be
 * exported. A Read click first loads serial and address settings from sys.cfg and handshakes. It
 * then reads attribute 3 of several registers into the scaler fields and reads the profile's
 * capture-object list, which CreatLoadCurveGrid turns into columns while filling units and scales.
 * Last, it fetches the buffer block by block. DisplayLoadProfile_New appends each block's rows and
 * uses GetProfileData to apply those scalers. Columns must exist before rows are added, because
 * row cells look up units and scales by field position. The Stop button sets a flag that the block
 * loop checks.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Database;
using Protocol;
using System.ComponentModel;
using PRIRALIO.Properties;
using IniFiles;

namespace PRIRALIO.CN8N403
{
    public class ReadLoadProfile_MD : UserControl
    {
        /// <summary>
        /// Owning form, stored as Form but always cast back to Main_CN8N403 for logging; the
        /// constructor only accepts Main_CN8N403, so those casts hold.
        /// </summary>
        private Form main;
        private Label lbTo;
        private RadioButton rbSelectTime;
        private RadioButton rbAllData;
        private Panel panel2;
        private Panel panel1;
        private DataGridView dataGridView1;
        private Button btnReadMeter;
        private Button btnExport;
        private GroupBox gbAll;
        private DateTimePicker dtTimeTo;
        private DateTimePicker dtTimeFrom;
        private Button btnStop;

        private Language lang = new Language();//多语言
        private FormatData formatData = new FormatData();//数据格式类
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by btnStop_Click and cleared just before the block loop starts; the loop's
        /// Application.DoEvents calls let the click be handled while a read is running.
        /// </summary>
        private bool stop = false;

        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Indexed by capture-object position: CreatLoadCurveGrid writes slot i for grid column
        /// i+1, and the display code reads slot j-1 for cell j. A profile with more than 50 capture
        /// objects would throw IndexOutOfRangeException here.
        /// </summary>
        string[] units = new string[50];//项的单位
        int[] scales = new int[50];//项的倍率

        /// <summary>
        /// Starting values, overwritten only when the meter answers the matching read. Because
        /// these are fields, a failed read keeps whatever the previous click stored; only a failed
        /// Pscaler read aborts the whole read.
        /// </summary>
        Int32 iVoltageScaler = -2; Int32 iCurrentScaler = -2; Int32 iPowerScaler = 0;
        Int32 Pscaler = 0;
        Int32 iDemandScaler = 0;

        Panel panel3;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// canread sets only the initial state of the Read button; the finally block in
        /// btnReadMeter_Click re-enables it after every read.
        /// </summary>
        public ReadLoadProfile_MD(Main_CN8N403 m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        #region 生成报表
        /// <summary>
        /// 按要求，生成相应的报表
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();//清空整个数据表的列

            // One entry per '&'-separated capture object; Split always yields at least one
            // element, so this is never zero.
            Int32 iCaptureProcess = arrary.Length;//需要捕捉的过程数目
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));

            // An empty first entry means the meter listed no capture objects, so the grid keeps
            // only the Index column.
            if (arrary[0] == "") return;

            //产生显示所有过程的表格列
            for (int i = 0; i < iCaptureProcess; i++)
            {
                string strCap = "";
                //cl为类，at为属性
                string[] items = arrary[i].Split(',');
                string cl = items[0]; string ob = formatData.StringToOBIS(items[1]); string at = items[2].PadLeft(2, '0');
                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                strSql = string.Format(strSql, SqlEscape(cl.PadLeft(4, '0')), SqlEscape(ob), SqlEscape(at));
                DataTable dt = database.GetTable(strSql);
                if (dt.Rows.Count != 0)
                {
                    string strUnit = dt.Rows[0]["Unit"].ToString();
                    string strItem = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    if (strUnit == "null" || strUnit == "")
                        strCap = strItem;
                    else
                    {
                        // Power units get a "k" in the header because GetProfileData divides these
                        // values by 1000; e.g. a "W" column is headed "...(kW)".
                        switch (strUnit)
                        {
                            case "w": case "W": case "var": case "VA":
                                strUnit = "k" + strUnit;
                                break;
                        }
                        strCap = strItem + "(" + strUnit + ")";
                    }
                    // Stores the raw unit, not the k-prefixed header text, because GetProfileData
                    // switches on the raw unit. Convert.ToInt16 below throws if Scaler is not
                    // numeric.
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Objects missing from ProfileItems show their OBIS text as header, with an
                    // empty unit and scaler 0, so their values pass through GetProfileData
                    // unscaled.
                    strCap = ob;
                    units[i] = "";
                    scales[i] = 0;
                }
                // Columns are named Columns1..N, so capture object i lands in cell i+1, after the
                // Index column.
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), strCap);
            }

            // Freezing Columns1 also freezes Index to its left, keeping both visible while
            // scrolling sideways.
            if (iCaptureProcess > 0) dataGridView1.Columns["Columns1"].Frozen = true;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; null is returned
        /// as null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        #region 显示循环曲线值
        /// <summary>
        /// 显示循环曲线值
        /// </summary>
        /// <param name="data"></param>
        private void DisplayLoadProfile(string data)
        {
            Int32 i = 0, j = 0, lengthBytes = 0, valueLength = 0;
            //系统样式
            i = Convert.ToInt16(data.Substring(2, 2), 16);
            if (i == 0)
                return;
            valueLength = i;
            if (i > 128)
            {
                lengthBytes = i - 128;
                valueLength = Convert.ToInt16(data.Substring(4, lengthBytes * 2), 16);
            }

            dataGridView1.Rows.Clear();
            string strValues = data.Substring(4 + lengthBytes * 2, data.Length - 4 - lengthBytes * 2);
            string strRow = string.Empty;
            Int32 iRowLength = strValues.Length / valueLength;
            for (Int32 p = 0; p < valueLength; p++)
            {
                strRow = strValues.Substring(p * iRowLength, iRowLength);
                strRow = formatData.GetDetailData_DLMS(strRow);
                dataGridView1.Rows.Add();
                string[] items = strRow.Split(',');

                j = 0;
                for (; j < items.Length + 1; j++)
                {
                    if (j == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (p + 1).ToString();
                    else
                    {
                        if (items[j - 1].Length != 24)//日期长度
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = GetProfileData(items[j - 1], scales[j - 1], units[j - 1]);
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = formatData.FormatDateTime(items[j - 1], true, false);
                        }
                    }
                }
                dataGridView1.CurrentCell = dataGridView1.Rows[p].Cells[0];
                Application.DoEvents();
            }
        }
        #endregion

        #region 抄表
        /// <summary>
        /// 抄表
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //生成查询时间的查询表达式
            if (rbSelectTime.Checked)
            {
                // The range is checked only in time mode; reading all data ignores both pickers.
                if (dtTimeFrom.Value > dtTimeTo.Value)
                {
                    dlg.ErrorDlg(lang.GetLanguage("TimeError"));
                    dtTimeFrom.Focus();
                    return;
                }
            }

            // 从配置文件中读取到设备通讯相关的参数
            IniFiles.IniFiles ff = new IniFiles.IniFiles(); ;
            // Settings come from sys.cfg in the startup folder, with the given defaults when a key
            // is absent. These conversions run outside the try block, so a non-numeric value
            // throws out of the handler.
            ff.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ff.ReadStrValue("COM", "COM", "COM1");
            int iBaud = Convert.ToInt32(ff.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(ff.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ff.ReadStrValue("COM", "WaittingTime", "1500"));

            // 定义通讯对象
            Protocol.Protocol p = new Protocol.Protocol((Int32)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ff.ReadStrValue("COM", "RS485", "False"));
            // 从配置文件中读取到通讯地址
            string meterNo = ff.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ff.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ff.ReadStrValue("Config", "MeterAddr", "");
            string passWord = ff.ReadStrValue("Config", "Password", "");

            // 设置通讯类和设备的通讯参数
            p.SetCom(port, iBaud);
            // Both addresses are padded to two characters before being passed to SetPara.
            p.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            p.Password = passWord;// 通讯密码
            p.HLSkey = null;// 加密通讯的密钥
            p.SleeppingTime = sleepingTime;
            p.WaittingTime = waittingTime;

            string strErr = "";

            // Columns are cleared before any reply arrives, so a failed read leaves an empty grid.
            dataGridView1.Columns.Clear();

            try
            {
                // The finally block restores the cursor and button, even on the early returns
                // below.
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                //1、握手
                //1.1--2进入编程模式
                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the error is logged and shown; returning still runs
                // finally, which resets the meter and closes the port.
                if (p.ShakingHand(ref strErr) == false)
                {
                    ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strErr));
                    return;
                }
                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strValue = string.Empty;
                string strCmd = string.Empty;
                string strClassId = string.Empty;
                string strObis = string.Empty;
                //读取Pscaler
                p.MeterCmd = "00030100010800FF0300";
                strValue = p.Read();
                if (strValue == "" || strValue == null)
                {
                    ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    return;
                }
                strValue = formatData.GetDetailData_DLMS(strValue);
                string[] data = strValue.Split(',');
                // The first comma field of the decoded reply is taken as the scaler; a non-numeric
                // field throws and lands in the catch below.
                Pscaler = Int32.Parse(data[0]);

                //读取iVoltageScaler
                strValue = formatData.OBISToString("1.0.32.7.0.255");
                // Command is class "0003" plus OBIS hex plus "0300"; if the meter does not answer,
                // iVoltageScaler keeps its earlier value.
                strCmd = "0003" + strValue + "0300";
                p.MeterCmd = strCmd;
                strValue = p.Read();
                if (strValue != null && strValue != string.Empty)
                {
                    strValue = formatData.GetDetailData_DLMS(strValue);
                    string[] data1 = strValue.Split(',');
                    iVoltageScaler = Int32.Parse(data1[0]);
                }

                //读取iCurrentScaler
                strValue = formatData.OBISToString("1.0.31.7.0.255");
                strCmd = "0003" + strValue + "0300";
                p.MeterCmd = strCmd;
                strValue = p.Read();
                if (strValue != null && strValue != string.Empty)
                {
                    strValue = formatData.GetDetailData_DLMS(strValue);
                    string[] data1 = strValue.Split(',');
                    iCurrentScaler = Int32.Parse(data1[0]);
                }

                //读取iPowerScaler
                strValue = formatData.OBISToString("1.0.21.7.0.255");
                strCmd = "0003" + strValue + "0300";
                p.MeterCmd = strCmd;
                strValue = p.Read();
                if (strValue != null && strValue != string.Empty)
                {
                    strValue = formatData.GetDetailData_DLMS(strValue);
                    string[] data1 = strValue.Split(',');
                    iPowerScaler = Int32.Parse(data1[0]);
                }

                //读取iDemandScaler
                strValue = formatData.OBISToString("1.0.1.6.0.255");
                // This command uses class "0004", not the "0003" of the three registers above.
                strCmd = "0004" + strValue + "0300";
                p.MeterCmd = strCmd;
                strValue = p.Read();
                if (strValue != null && strValue != string.Empty)
                {
                    strValue = formatData.GetDetailData_DLMS(strValue);
                    string[] data1 = strValue.Split(',');
                    iDemandScaler = Int32.Parse(data1[0]);
                }

                //1.4选择负荷曲线表
                string EventID = "A1";
                // The class and OBIS of the profile come from the A1 row of Command_DLMS_Event;
                // with no such row, Rows[0] throws and the catch logs it.
                DataTable dt = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", EventID));
                strClassId = dt.Rows[0]["ClassID"].ToString();
                strObis = dt.Rows[0]["Obis"].ToString();

                //1.6读捕获的过程
                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Each dotted OBIS part becomes two hex digits, e.g. "1.0.99.1.0.255" gives
                // "01006301" + "00FF"; a part above 255 makes Convert.ToByte throw.
                string[] str1 = strObis.Split('.');
                string strTemp = "";
                for (int i = 0; i < str1.Length; i++)
                    strTemp += Convert.ToByte(str1[i]).ToString("X2");
                strCmd = strClassId + strTemp + "0300";
                p.MeterCmd = strCmd;
                Application.DoEvents();
                strValue = p.Read();
                if (strValue == "" || strValue == null)
                {
                    ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    return;
                }
                strValue = formatData.GetDetailData_DLMS(strValue);
                // Capture objects in the decoded reply are separated by '&', the same split the
                // grid builder expects.
                string[] array = strValue.Split('&');

                CreatLoadCurveGrid(array);//按要求，生成相应的报表
                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //2读教表数据
                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                Int32 iCaptureProcess = array.Length;
                if (rbAllData.Checked)
                {
                    // Suffix "0200" asks for the whole buffer; time mode below uses "0201"
                    // followed by the selective-access range.
                    strCmd = strClassId + strTemp + "0200";//读的全部
                }
                else
                {
                    //2.1转换查询条件类型
                    Int32 iTimeFromYear, iTimeFromMonth, iTimeFromDay, iTimeFromDayWeek, iTimeFromHour, iTimeFromMinute;
                    iTimeFromYear = dtTimeFrom.Value.Year;
                    iTimeFromMonth = dtTimeFrom.Value.Month;
                    iTimeFromDay = dtTimeFrom.Value.Day;
                    // DayOfWeek "D" gives 0 for Sunday to 6 for Saturday. Padding and replacing
                    // "00" maps Sunday to 7, e.g. "0" becomes "00", then "07", then 7; Monday to
                    // Saturday keep 1 to 6.
                    iTimeFromDayWeek = Convert.ToInt32(dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07"));
                    iTimeFromHour = dtTimeFrom.Value.Hour;
                    iTimeFromMinute = dtTimeFrom.Value.Minute;
                    // Each field is written as hex, e.g. minute 30 gives "1E". The trailing zeros
                    // fill the rest, giving 24 hex digits, the same length the display code treats
                    // as a date-time.
                    string strTimeFromLoad = iTimeFromYear.ToString("X4") + iTimeFromMonth.ToString("X2") + iTimeFromDay.ToString("X2") + iTimeFromDayWeek.ToString("X2") + iTimeFromHour.ToString("X2") + iTimeFromMinute.ToString("X2") + "0000000000";

                    Int32 iTimeToYear,iTimeToMonth,iTimeToDay,iTimeToDayWeek,iTimeToHour,iTimeToMinute;
                    iTimeToYear = dtTimeTo.Value.Year;
                    iTimeToMonth = dtTimeTo.Value.Month;
                    iTimeToDay = dtTimeTo.Value.Day;
                    iTimeToDayWeek = Convert.ToInt32(dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07"));
                    iTimeToHour = dtTimeTo.Value.Hour;
                    iTimeToMinute = dtTimeTo.Value.Minute;
                    string strTimeToLoad = iTimeToYear.ToString("X4") + iTimeToMonth.ToString("X2") + iTimeToDay.ToString("X2") + iTimeToDayWeek.ToString("X2") + iTimeToHour.ToString("X2") + iTimeToMinute.ToString("X2") + "0000000000";
                    // The fixed hex prefix is sent unchanged. The start and end times each follow
                    // a "090C" marker, and "0100" closes the parameter block.
                    string strLoadTime = "010204020412000809060000010000FF0F02120000090C"
                                          + strTimeFromLoad//起时间
                                          + "090C"
                                          + strTimeToLoad//终止时间
                                          + "0100";
                    strCmd = strClassId + strTemp + "0201" + strLoadTime;//读的择取
                }
                p.MeterCmd = strCmd;
                Application.DoEvents();
                // ReadLoadProfile updates bMoreData through ref, so the loop runs until the meter
                // reports no further blocks. MoreInfo is false only for the first request.
                Boolean bMoreData = true;
                bool MoreInfo = false;
                int iIndex = 1;
                stop = false;
                while (bMoreData)
                {
                    Application.DoEvents();
                    // A stop request breaks before the next request, and the Success line below is
                    // still written.
                    if (stop)
                    {
                        strValue = "";
                        break;
                    }
                    if (iIndex == 1) MoreInfo = false; else MoreInfo = true;
                    strValue = p.ReadLoadProfile(ref bMoreData, MoreInfo);
                    if (strValue == "" || strValue == null)
                    {
                        ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // A bare "0100" reply means the buffer holds no entries; returning skips the
                    // Success log.
                    if (strValue == "0100") return; //没数据

                    // The block counter is passed so that only the first block has its length
                    // header stripped.
                    DisplayLoadProfile_New(strValue, iIndex);
                    iIndex++;
                }
                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            catch (Exception ee)
            {
                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ParseDataError") + ee.Message + "\r");
            }
            finally
            {
                // Runs after every path, including early returns and exceptions, so the port is
                // never left open by this handler.
                p.ResetMeter();
                p.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

        }

        private void DisplayLoadProfile_New(string data, int index)
        {
            Int32 lengthBytes = 0, valueLength = 0;
            string strTemp = "";
            //系统样式
            if (index == 1)
            {
                // Only the first block carries the length header. A length byte above 128 gives
                // the count of length bytes that follow, e.g. 0x82 = 130 means 2 more bytes, so 4
                // + 4 = 8 characters are skipped. A zero length adds nothing.
                valueLength = Convert.ToInt16(data.Substring(2, 2), 16);
                if (valueLength == 0)
                    return;
                if (valueLength > 128)
                {
                    lengthBytes = valueLength - 128;
                    data = data.Substring(4 + lengthBytes * 2);
                }
                else
                    data = data.Substring(4);
            }
            strTemp = formatData.GetDetailData_DLMS(data);
            // Records are separated by '&' and fields within a record by ','.
            string[] table = strTemp.Split('&');
            int row = 0;
            for (row =0; row<table.Length;row++)
            {
                // Numbering continues from the rows already present, so row numbers keep running
                // across blocks.
                int iRow = dataGridView1.Rows.Count;
                string record = table[row];
                string[] items = record.Split(',');
                string[] col = new string[items.Length + 1];
                for (int j=0; j < items.Length + 1; j++)
                {
                    if (j == 0)
                        col[j] = (iRow + 1).ToString();
                    else
                    {
                        // A field of exactly 24 characters is formatted as a date-time; every
                        // other field is scaled as a number using the unit and scaler of its
                        // column.
                        if (items[j - 1].Length != 24) //日期长度
                        {
                            col[j] = GetProfileData(items[j - 1], scales[j - 1], units[j - 1]);
                        }
                        else
                        {
                            col[j] = formatData.FormatDateTime(items[j - 1], true, false);
                        }
                    }
                }

                dataGridView1.Rows.Add(col);

                // Moving the current cell to the new row keeps the latest data scrolled into view.
                dataGridView1.CurrentCell = dataGridView1.Rows[iRow].Cells[0];
                
            }
        }

        //得到负荷曲线中计算后的各列的数据
        private string GetProfileData(string data, Int32 scaler, string unit)
        {
            string strValue = data;
            // Energy units (those containing "h") use Pscaler and ignore the scaler passed in. A
            // "k" divides by a further 1000. For example, raw 12345 with Pscaler -2 and "kWh"
            // gives 0.12345. The unit must not be null. Columns not found in ProfileItems get an
            // empty unit and a scaler of 0.
            if (unit.ToLower().Contains("h"))
            {
                if (unit.ToLower().Contains("k"))
                    strValue = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, Pscaler)) / 1000.0M).ToString();
                else
                    strValue = (Convert.ToInt64(data) * Math.Pow(10, Pscaler)).ToString();
            }
            else
            {
                decimal iVal = 1;
                // Power units use iPowerScaler and then divide by 1000 to match the "k" header,
                // e.g. raw 2500 with scaler 0 and "W" gives 2.5. Kilo units use iDemandScaler
                // unless iPowerScaler is -1.
                switch (unit.Trim())
                {
                    case "w":case "W":case "var":case "VA":
                        scaler = iPowerScaler;
                        iVal = 1000.0M;
                        break;
                    case "kw":case "kW":case "kvar":case "kVA":
                        scaler = iPowerScaler == -1 ? -1 : iDemandScaler;
                        iVal = 1000.0M;
                        break;
                    // Current and voltage take the meter's scalers, e.g. raw 1234 with
                    // iCurrentScaler -2 gives 12.34. The default case keeps the ProfileItems
                    // scaler passed in.
                    case "A":
                        scaler = iCurrentScaler;
                        break;
                    case "V":
                        scaler = iVoltageScaler;
                        break;
                    default:
                        break;
                }
                // Math.Pow returns a double, so the product is cast to decimal before dividing; a
                // non-integer raw value makes Convert.ToInt64 throw.
                strValue = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, scaler)) / iVal).ToString();
            }
            return strValue;
        }

        #endregion

        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            // 获取当前字体信息
            IniFiles.IniFiles ff = new IniFiles.IniFiles();
            ff.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Applies font settings from sys.cfg before the language texts are set, then sets the
            // start time one day back; the end picker keeps its own initial value.
            FontSettingHelper.FontSettings(ff, this);

            GetLocalLanguage();
            //初始化时间
            dtTimeFrom.Value = DateTime.Now.AddDays(-1);
        }


        /// <summary>
        /// 多语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // Each caption is looked up by key in the language table; the designer texts apply
            // only until this runs.
            this.Text = lang.GetLanguage("ReadLoadProfile_MD");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            btnExport.Text = lang.GetLanguage("Export");
            
            btnStop.Text = lang.GetLanguage("Stop");
            gbAll.Text = lang.GetLanguage("TimeRange");
        }
        #endregion

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // The finally block restores the cursor even if export throws, but the exception
                // itself still leaves this handler.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Takes effect only when the read loop next checks the flag, so any block request
            // already sent completes first.
            stop = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the Read, Stop and Export buttons in a top panel, the time-range group below
        /// it, and the grid filling the rest. The time-range option starts checked, so reads
        /// default to the selected period.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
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
            ((ISupportInitialize)this.dataGridView1).BeginInit();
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
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.BackgroundColor = Color.White;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Margin = new Padding(3, 4, 3, 4);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = Color.FromArgb(192, 64, 0);
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle4.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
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
            this.btnStop.Image = Resources.stop2;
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
            this.btnExport.Image = Resources.excel;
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
            this.btnReadMeter.Image = Resources.reading1;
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
            ((ISupportInitialize)this.dataGridView1).EndInit();
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
