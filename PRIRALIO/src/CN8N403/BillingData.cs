/*
 * Reads stored billing records from a meter over DLMS and shows them in a grid that can be
 * exported to Excel. btnReadMeter_Click loads port and address settings from sys.cfg and
 * handshakes with the meter. It then reads a value whose first field becomes Pscaler, looks up the
 * chosen profile's class ID and OBIS in Command_DLMS_Event, and reads its list of captured objects
 * to build the grid. Finally it reads the record buffer, either whole or limited to a time range.
 * The grid builders fill the shared units and scales arrays, so they must run before the display
 * methods that read those arrays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace PRIRALIO.CN8N403
{
    public partial class BillingData : UserControl
    {
        /// <summary>
        /// canread only sets whether the read button starts enabled; export stays available either
        /// way.
        /// </summary>
        public BillingData(Main_CN8N403 m,bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        #region 成员变量
        /// <summary>
        /// Held as Form, so every log call casts it back to Main_CN8N403, the type the constructor
        /// accepts.
        /// </summary>
        Form main;
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        bool stop = false;
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        string MeterKind = "";
        /// <summary>
        /// Indexed by the position of a captured object in the profile's object list, so this entry
        /// lines up with grid row or column i for the same object.
        /// </summary>
        string[] units = new string[255];                  //存储曲线数据的单位
        /// <summary>
        /// Power-of-ten exponents from ProfileItems, at the same index as units; GetProfileData
        /// uses them for values whose unit has no "h".
        /// </summary>
        int[] scales = new int[255];                       //存储曲线数据的标度
        /// <summary>
        /// True puts one stored record in each column and the captured objects in rows; false puts
        /// one record in each row. It is set on each read before the grid is built and the records
        /// are displayed.
        /// </summary>
        bool isColumnShowPrevious = true;                  //上一次用列表格显示，否则用行表格显示

        /// <summary>
        /// Exponent read from the meter at the start of each read. GetProfileData applies it,
        /// rather than the per-item scaler, to any value whose unit contains "h".
        /// </summary>
        int Pscaler = 0;

        #endregion

        #region 曲线数据冻结点XX显示或行显示
        /// <summary>
        /// 建立数据冻结表格的数据栏-列头文本为“数据名称”和“冻结对象”
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            // Each entry of arrary is one captured object in the form "classid,obis,attribute",
            // split on commas below.
            int colNum = arrary.Length;
            //根据数据冻结列数创建数据栏
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));
            dataGridView1.Columns["Object"].Frozen = true;
            // An empty first entry means the meter reported no captured objects, so only the two
            // header columns are left.
            if (arrary[0] == "")
                return;
            //
            for (int i = 0; i <= colNum - 1; i++)
            {
                string name = "";
                string[] array2 = arrary[i].Split(',');
                string classid = array2[0];
                // StringToOBIS turns the meter's OBIS field into the form stored in ProfileItems,
                // which is then used both in the query and as the fallback name.
                string obis = formatData.StringToOBIS(array2[1]);
                string attribute = array2[2].PadLeft(2, '0');
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // The class ID is padded to four characters and the attribute to two, to match the
                // keys stored in ProfileItems; quotes are doubled so the values stay inside the
                // SQL string literals.
                sql = string.Format(sql, classid.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
                System.Data.DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count > 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    // The display name comes from the language table under "proFileItem" plus the
                    // item key, and the unit is added in brackets when present; for example an
                    // item text "Active energy" with unit "kWh" gives "Active energy(kWh)".
                    string col = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    if (unit == "null" || unit == "")
                        name = col;
                    else
                        name = col + "(" + unit + ")";
                    // Units and scales are indexed by captured-object position, so at most 255
                    // objects fit. When no row matches, the entries at that position are
                    // cleared.
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // Convert.ToInt16 throws on a blank or non-numeric Scaler value, and that
                    // exception leaves the method mid-build.
                    scales[i] = System.Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // With no matching ProfileItems row, the raw OBIS text names the row and the
                    // value is shown unscaled, since scale 0 multiplies by 1.
                    name = obis;
                    units[i] = "";
                    scales[i] = 0;
                }

                //创建表格的行
                dataGridView1.Rows.Add();
                // Row i is object i, which DisplayLoadProfile relies on when it writes field i of
                // each record into row i.
                dataGridView1.Rows[i].Cells[0].Value = i + 1;
                dataGridView1.Rows[i].Cells[1].Value = name; ;
            }
        }

        /// <summary>
        /// 创建数据冻结表格，行为一个冻结记录
        /// 创建数据栏用数据的名称表示
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatGridPreviousOnRows(string[] arrary)
        {
            // Rows are cleared before columns so that the grid starts empty for the new column
            // set.
            dataGridView1.Rows.Clear();
            dataGridView1.Columns.Clear();
            int colNum = arrary.Length;
            //根据数据冻结列数创建数据栏
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            // The first two columns hold the record number and its "Previous n" label; the data
            // columns for captured objects start at index 2.
            dataGridView1.Columns.Add("Description", lang.GetLanguage("DataExplain"));
            dataGridView1.Columns["Description"].Frozen = true;
            int idx = 2;
            if (arrary[0] == "")
                return;
            //
            for (int i = 0; i < colNum; i++)
            {
                string name = "";
                string[] array2 = arrary[i].Split(',');
                string classid = array2[0];
                string obis = formatData.StringToOBIS(array2[1]);
                string attribute = array2[2].PadLeft(2, '0');
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                sql = string.Format(sql, classid.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
                System.Data.DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count > 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string col = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    if (unit == "null" || unit == "")
                        name = col;
                    else
                        name = col + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = System.Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    name = obis;
                    units[i] = "";
                    scales[i] = 0;
                }

                //创建表格的栏
                idx = dataGridView1.Columns.Add("Data" + i.ToString(), name);
                // The column Tag keeps the OBIS text of the object it shows.
                dataGridView1.Columns[idx].Tag = obis;
            }
        }

        /// <summary>
        /// 建立数据冻结表格的数据栏
        /// </summary>
        /// <param name="arrary"></param>
        /// <param name="isPreviousAsColHeadText"></param>
        private void CreatCurveGrid(string[] arrary, bool isPreviousAsColHeadText)
        {
            // true gives records as columns, false gives records as rows; the display must later
            // use the same flag, which btnReadMeter_Click passes to both.
            if (isPreviousAsColHeadText)
                CreatLoadCurveGrid(arrary);
            else
                CreatGridPreviousOnRows(arrary);
        }
        #endregion

        #region 冻结XX数据并显示曲线
        
        /// <summary>
        /// 读取电能表结算数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniRead = new IniFiles.IniFiles();
            // Every setting falls back to a default when sys.cfg lacks the key, for example COM1
            // at 1200 baud.
            iniRead.IniFileName = Application.StartupPath + "\\sys.cfg";
            //读取通讯参数
            string port = iniRead.ReadStrValue("COM", "COM", "COM1");//获取要打开的通讯端口
            // These conversions run before the try block, so a non-numeric value in the file
            // throws before the cursor or the button is changed.
            int bau = System.Convert.ToInt32(iniRead.ReadStrValue("COM","BaudRate","1200"));//获取通讯波特率
            int intortime = System.Convert.ToInt32(iniRead.ReadStrValue("COM","SleeppingTime","200"));//获取通讯间隔时间
            int waittime = System.Convert.ToInt32(iniRead.ReadStrValue("COM", "WaittingTime", "1500"));//获取通讯等待时间
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            //设置RS485，不是光电载波需设定
            protocol.RS485 = System.Convert.ToBoolean(iniRead.ReadStrValue("COM", "RS485", "False"));
            //读取设置参数
            string meterNo = iniRead.ReadStrValue("Config", "MeterNo", "");
            string priAddr = iniRead.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = iniRead.ReadStrValue("Config", "MeterAddr", "");
            string password = iniRead.ReadStrValue("Config", "Password", "");
            //设置协议参数
            protocol.SetCom(port, bau);
            // Both addresses are left-padded to at least two characters before SetPara receives
            // them.
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = intortime;
            protocol.WaittingTime = waittime;


            string Msg = "";
            // The grid is cleared before reading, so a failed read leaves it empty rather than
            // showing old data.
            // The current cell goes back to the first column: Mono's grid keeps its horizontal scroll
            // position when the columns are cleared and would paint a column that no longer exists.
            if (dataGridView1.Rows.Count > 0)
                dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
            // Clearing the columns also removes every row, so the grid is empty until the object
            // list has been read.
            dataGridView1.Columns.Clear();
            try
            {
                // The button stays disabled while the meter is busy, which stops a second read
                // from starting on the same port; finally re-enables it on every exit path.
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black,"\r" + lang.GetLanguage("ShakeHand") + "......");
                //读取前先握手一次
                if (!protocol.ShakingHand(ref Msg))
                {
                    ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    // Msg is filled by ShakingHand with a key that is passed through the language
                    // table for the dialog text.
                    dlg.ErrorDlg(lang.GetLanguage(Msg));
                    return;
                }

                string result = string.Empty;
                protocol.MeterCmd = "00030100010800FF0300";
                result = protocol.Read();
                // On any early return the finally block still resets the meter and closes the
                // port.
                if (result == "" || result == null)
                {
                    ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                result = formatData.GetDetailData_DLMS(result);
                string[] sScaler = result.Split(',');
                // Only the first comma-separated field of the decoded reply is kept; int.Parse
                // throws if it is not an integer, and finally still runs.
                Pscaler = int.Parse(sScaler[0]);
                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                //读取冻结项的Object List
                result = string.Empty;
                string cmd = string.Empty;
                string classid = string.Empty;
                string obis = string.Empty;
                // Each radio button maps to an event ID in Command_DLMS_Event; J4 is the fallback
                // when none of the others is checked.
                if (rbEnergy.Checked)
                    result = "J1";        //电量结算数据
                else if (rbDemand_ZX.Checked)
                    result = "J2";
                else if (rbTotalDemand.Checked)
                    result = "J8";
                else if (rbDemand_FX.Checked)
                    result = "J3";
                else
                    result = "J4";        //日用量数据--上一次

                // Only J4 and J8 records are shown one per row; the others are shown one per
                // column.
                isColumnShowPrevious = (result == "J4" || result == "J8") ? false : true;

                

                System.Data.DataTable dt = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'",result));
                // The lookup has to return a row for the chosen ID, because Rows[0] is read
                // directly.
                classid = dt.Rows[0]["ClassID"].ToString();
                obis = dt.Rows[0]["Obis"].ToString();

                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // The dotted OBIS becomes two hex digits per part; for example "1.0.99.1.0.255"
                // gives "0100630100FF". Convert.ToByte throws for any part above 255.
                string[] sOBIS = obis.Split('.');
                obis = "";
                for (int i = 0; i < sOBIS.Length; i++)
                    obis += System.Convert.ToByte(sOBIS[i]).ToString("X2");
                // The same classid and hex OBIS are reused below for the buffer request, with a
                // different suffix.
                cmd = classid + obis + "0300";
                protocol.MeterCmd = cmd;
                // DoEvents lets the log line paint before the blocking read.
                Application.DoEvents();
                result = protocol.Read();
                if (result == "" || result == null)
                {
                    ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                result = formatData.GetDetailData_DLMS(result);
                // '&' separates the captured objects, and each piece becomes one row or column
                // through CreatCurveGrid.
                string[] columns = result.Split('&');
                CreatCurveGrid(columns, isColumnShowPrevious);
                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black,lang.GetLanguage("Data")+ "......");
                //显示曲线
                int iColumns = columns.Length;
                if (rbAllData.Checked)
                    cmd = classid + obis + "0200";
                else
                {
                    //需要从电表读出所有数据之后，用程序计算出指定时间的数据
                    //因为电表的数据取得只能冻结时间前的，如果在时间范围内的数据就读不到
                    //从窗体中取出输入的起始时间
                    int tfYear = dtTimeFrom.Value.Year;
                    int tfMonth = dtTimeFrom.Value.Month;
                    int tfDay = dtTimeFrom.Value.Day;                    
                    // DayOfWeek gives 0 for Sunday, so a two-digit "00" becomes "07" while Monday
                    // to Saturday stay "01" to "06".
                    string tfW = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // The year takes four hex digits and month, day, weekday, hour and minute take
                    // two each; with the ten-zero tail that is 24 characters. For example hour 13
                    // and minute 30 give "0D1E".
                    string tfTime = tfYear.ToString("X4") + tfMonth.ToString("X2") + tfDay.ToString("X2") + tfW +
                        dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    
                    int ttYear = dtTimeTo.Value.Year;
                    int ttMonth = dtTimeTo.Value.Month;
                    int ttDay = dtTimeTo.Value.Day;                    
                    string ttW = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string ttTime = ttYear.ToString("X4") + ttMonth.ToString("X2") + ttDay.ToString("X2") + ttW +
                        dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // The two 24-character times are placed into the fixed request text as the
                    // start and the end of the range.
                    string strTest = "010204020412000809060000010000FF0F02120000090C" + tfTime + "090C" + ttTime + "0100";
                    cmd = classid + obis + "0201" + strTest;

                }                             
                
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                result = protocol.Read();
                if (result == "" || result == null)
                {
                    ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                bool IsDataNull = false;         //数据为空标志
                // A reply of exactly "0100" is treated as holding no records, so the grid keeps
                // only the object names.
                if (result == "0100")
                    IsDataNull = true;

                

                if(!IsDataNull)
                  DisplayBilling(result, isColumnShowPrevious);
            }
            finally
            {
                // The meter is reset before the port is closed, because the reset still needs the
                // open port.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 显示动态数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isPreviusHeadtext"></param>
        private void DisplayBilling(string data, bool isPreviusHeadtext)
        {
            if (isPreviusHeadtext)
                DisplayLoadProfile(data);
            else 
                DisplayLoadProfileWithRowInput(data);
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        /// <param name="data"></param>
        private void DisplayLoadProfile(string data)
        {
            int iDataCol = 0;//数据列，用于判断数据的列位置 
            // The third and fourth hex characters hold the record count; for example "03" gives 3
            // records.
            int iHistory = System.Convert.ToInt16(data.Substring(2, 2), 16);//获取冻结次数
            if (iHistory == 0)//当历史记录为0时，请退出
                return;
            int mult = 0;
            // A count byte above 128 gives the number of following bytes that hold the real count;
            // for example "82" means 2 bytes, so "0102" read next gives 258.
            if(iHistory > 128)//判断冻结次数是不是超过128次，
            {
                mult = iHistory - 128;   //当超过128次时，计算出历史数据为低x个字节存储
                iHistory = System.Convert.ToInt16(data.Substring(4, mult*2), 16);  //获取历史记录。
            }

            // This skips the two header bytes plus any extra count bytes, leaving only the record
            // bytes.
            string historyData = data.Substring(4 + mult * 2, data.Length - 4 - mult * 2);
            /*去掉头部几字节数据*/
            string details = string.Empty;
            // Every record is assumed to have the same length; for example 120 characters and 3
            // records give 40 characters each.
            int iLength = historyData.Length / iHistory;  //获取每一条历史数据的长度
            for (int i = 0; i < iHistory; i++)
            {
                // Records are taken from the end, so with 3 records of 40 characters, i = 0 reads
                // offset 80 and becomes "Previous 1", and i = 2 reads offset 0.
                details = historyData.Substring((iHistory - i - 1) * iLength, iLength);
                details = formatData.GetDetailData_DLMS(details);
                dataGridView1.Columns.Add("Data" + (i + 1).ToString(), lang.GetLanguage("Previous") + " " + (i + 1).ToString());
                string[] detail = details.Split(',');
                for (iDataCol = 0; iDataCol < detail.Length; iDataCol++)
                {
                    // A decoded field of exactly 24 characters is shown through FormatDateTime;
                    // other fields are scaled through GetProfileData with the scale and unit for
                    // that object.
                    if (detail[iDataCol].Length != 24)
                        dataGridView1.Rows[iDataCol].Cells[dataGridView1.Columns.Count - 1].Value
                            = GetProfileData(detail[iDataCol],scales[iDataCol],units[iDataCol]);
                    else
                        dataGridView1.Rows[iDataCol].Cells[dataGridView1.Columns.Count - 1].Value
                            = formatData.FormatDateTime(detail[iDataCol], true, false);
                }
                //显示在最后一行
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[dataGridView1.Columns.Count - 1];
                // DoEvents repaints the grid between records, so long reads fill in visibly.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// 显示数据到GRID的ROW中
        /// </summary>
        /// <param name="data"></param>
        private void DisplayLoadProfileWithRowInput(string data)
        {
            int iDataCol = 0;//数据列，用于判断数据的列位置 
            // The header is parsed as in DisplayLoadProfile, with the same rule for a count byte
            // above 128.
            int iHistory = System.Convert.ToInt16(data.Substring(2, 2), 16);//获取冻结次数
            if (iHistory == 0)//当历史记录为0时，请退出
                return;
            int mult = 0;
            if (iHistory > 128)//判断冻结次数是不是超过128次，
            {
                mult = iHistory - 128;   //当超过128次时，计算出历史数据为低x个字节存储
                iHistory = System.Convert.ToInt16(data.Substring(4, mult * 2), 16);  //获取历史记录。
            }

            string historyData = data.Substring(4 + mult * 2, data.Length - 4 - mult * 2);
            string details = string.Empty;
            int iLength = historyData.Length / iHistory;  //获取每一条历史数据的长度
            int rowIndex=0;
            for (int i = 0; i < iHistory; i++)    //历史记录解析
            {
                details = historyData.Substring((iHistory - i - 1) * iLength, iLength);
                details = formatData.GetDetailData_DLMS(details);
                string[] detail = details.Split(',');
                // Rows.Add returns the new row index, and that index, plus one, becomes the record
                // number in the first cell.
                rowIndex = dataGridView1.Rows.Add();
                dataGridView1.Rows[rowIndex].Cells[0].Value = rowIndex + 1;
                dataGridView1.Rows[rowIndex].Cells[1].Value = lang.GetLanguage("Previous") + " " + (i + 1).ToString();
                for (iDataCol = 0; iDataCol < detail.Length; iDataCol++)   //每一组数据的解析
                {
                    if (detail[iDataCol].Length != 24)
                    {
                        // Field i goes to cell 2 + i, matching the column that
                        // CreatGridPreviousOnRows built for object i.
                        dataGridView1.Rows[rowIndex].Cells[2 + iDataCol].Value
                            = GetProfileData(detail[iDataCol], scales[iDataCol], units[iDataCol]);
                    }
                    else
                        dataGridView1.Rows[rowIndex].Cells[2 + iDataCol].Value
                            = formatData.FormatDateTime(detail[iDataCol], true, false);
                }
                //显示在第一行,不显示最后第一行，因为最后一行数据有可能是在进行记录的，一般要压后一点才行而且计算中若有high16位的数据补0后，计算不正确
                dataGridView1.CurrentCell = dataGridView1.Rows[rowIndex].Cells[0];
                Application.DoEvents();
            }
        }

        /// <summary>
        /// 按单位和标度换算数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="scaler"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        private string GetProfileData(string data, int scaler,string unit)
        {
            string result = data;
            // A unit with "h" uses Pscaler, and one that also has "k" is divided by 1000; for
            // example raw 12345 with Pscaler -2 and unit "kWh" gives 123.45 / 1000 = 0.12345.
            if (unit.ToLower().Contains("h"))//计费总电量 
            {
                if (unit.ToLower().Contains("k"))//千瓦单位 需要根据电表常数进行计费总电量计算 
                {
                    result = ((decimal)(System.Convert.ToInt64(data) * Math.Pow(10, Pscaler)) / 1000.0m).ToString();
                }
                else//瓦特单位
                {
                    // Without a "k", the scaled value is returned as is; for example raw 500 with
                    // Pscaler 1 gives 5000.
                    result = (System.Convert.ToInt64(data) * Math.Pow(10, Pscaler)).ToString();
                }
            }
            else
            {
                // Other units use the object's own scaler; for example raw 2305 with scaler -1
                // gives 230.5. A data value that is not an integer makes Convert.ToInt64 throw.
                result = (System.Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return result;
        }

        #endregion

        #region 界面设置

        private void BillingData_Load(object sender, EventArgs e)
        {
            // Texts are replaced from the language table first, so that the font settings apply to
            // the translated controls.
            GetLocalLanguage();
            //获取初始化参数
            IniFiles.IniFiles init = new IniFiles.IniFiles();
            init.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = init.ReadStrValue("Config", "MeterKind", "");

            //字体
            FontSettingHelper.FontSettings(init, this);
            // Only meters whose configured kind contains "PLC" offer the J8 option, which is
            // hidden by default.
            if (MeterKind.ToUpper().Contains("PLC"))
            {
                rbTotalDemand.Visible = true;
            }
        }

        /// <summary>
        /// Each control text is looked up by a key in the language table; the profile options use
        /// the keys LoadProfileJ1 to J4 and J8, which match their event IDs.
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
            rbDemand_FX.Text = lang.GetLanguage("LoadProfileJ3");
            rbEnergy_Day.Text = lang.GetLanguage("LoadProfileJ4");
            btnExport.Text = lang.GetLanguage("Export");
        }



        #endregion

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Whatever the grid shows at that moment, in its current layout, is what gets
                // exported.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                 // The cursor is restored even if the export throws.
                 this.Cursor = Cursors.Default;
            }
           
        }
    }
}
