/*
 * Reads a profile of records from a meter over a serial link, using the Protocol library in DLMS
 * mode, and shows them in a grid that can be exported. btnReadMeter_Click loads the port and meter
 * settings from sys.cfg and handshakes. It reads five meter information items into ExportFileTool,
 * then looks up the profile's class and OBIS in the database. It reads the profile's item list so
 * CreatLoadCurveGrid can build the columns, then requests all rows or a time range and passes each
 * returned block to DisplayLoadProfile_New. Building the columns fills units, scales and colIndex,
 * which the row display reads per column, so columns must be built before any rows are added. The
 * Stop button only sets a flag that the read loop checks between blocks.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;
using myControl;
using Dial;

namespace PRIRALIO.JALDERA
{
    public partial class ReadLoadProfile_MD_report : UserControl
    {
        /// <summary>
        /// Used only for lookups: the ProfileItems table gives column names, units and scalers, and
        /// the Command_DLMS_Event table gives the profile's class and OBIS.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        #region 定义变量
        /// <summary>
        /// Held as a Form but cast to Main_JALDERA at each log call, so the constructor's parameter
        /// type is what makes those casts succeed.
        /// </summary>
        Form main;
        FormatData formatData = new FormatData();
        Language lang = new Language();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Per-column unit and scaler, indexed by item position in the profile list, so that item j
        /// maps to grid column j+1. Both arrays are cleared on every column rebuild, which leaves a
        /// null unit and a zero scaler for items that have no database row.
        /// </summary>
        string[] units = new string[50];
        int[] scales = new int[50];
        /// <summary>
        /// Set by btnStop_Click and checked by the read loop after each Application.DoEvents call;
        /// the loop resets it to false before starting.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Guards btnReadMeter_Click against re-entry. The DoEvents calls inside the read let a
        /// second click run while a read is still in progress.
        /// </summary>
        bool reading = false;
        /// <summary>
        /// Index of the profile item whose OBIS is "0.0.96.10.1.255", or -1 when no item has it.
        /// Only that column's values go through GetMeterStatus.
        /// </summary>
        int colIndex = -1;

        #endregion

        #region 构造函数
        /// <summary>
        /// canread only sets whether the read button is enabled; export and stop stay available
        /// either way.
        /// </summary>
        public ReadLoadProfile_MD_report(Main_JALDERA m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }
        #endregion

        #region 显示分时投切记录内容
        /// <summary>
        /// Each entry in arrary has the form "classID,obis,attribute". Column 0 is the row number,
        /// and entry j becomes column j+1. The database row for the entry supplies the header text,
        /// the unit and the scaler, and when no row matches the header is just the OBIS string.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            colIndex = -1;
            Array.Clear(units, 0, units.Length);
            Array.Clear(scales, 0, scales.Length);
            int length = arrary.Length;
            dataGridView1.Columns.Add("Index", "Index");
            // An empty first entry means the meter returned no items, so the grid keeps only the
            // Index column and every unit and scaler stays cleared.
            if (arrary[0] == "")
                return;
            for (int j = 0; j < length; j++)
            {
                string columm_content = "";
                string[] str = arrary[j].Split(',');
                string ClassID = str[0];

                // The second field is converted to dotted OBIS form before it is compared and
                // queried, because the database stores OBIS in that form.
                string Obis = formatData.StringToOBIS(str[1]);
                if (Obis == "0.0.96.10.1.255")
                    colIndex = j;
                string Attribute = str[2].PadLeft(2, '0');
                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // ClassID is padded to four characters and Attribute to two to match the stored
                // key format. Single quotes are doubled because the values are placed straight
                // into the SQL text.
                strSql = String.Format(strSql, ClassID.PadLeft(4, '0').Replace("'", "''"), Obis.Replace("'", "''"), Attribute.Replace("'", "''"));
                DataTable tbl = database.GetTable(strSql);
                if (tbl.Rows.Count != 0)
                {
                    string unit = tbl.Rows[0]["Unit"].ToString();
                    string itemName = lang.GetLanguage("proFileItem" + tbl.Rows[0]["Item"].ToString());
                    if (unit == "null" || unit == "")
                        columm_content = itemName;
                    else
                        columm_content = itemName;
                    units[j] = tbl.Rows[0]["Unit"].ToString();
                    // Convert.ToInt16 throws if the Scaler field is empty or not a number, and
                    // that stops the whole column build.
                    scales[j] = Convert.ToInt16(tbl.Rows[0]["Scaler"].ToString());
                }
                else
                    columm_content = Obis;
                dataGridView1.Columns.Add("Columns" + (j + 1).ToString(), columm_content);
            }
        }
        #endregion

        #region 显示分时投切记录内容
        /// <summary>
        /// Reads the record count n from hex characters 2–3. When n is above 128, the low bits give
        /// how many following bytes hold the real count, as in a BER length. The remaining text is
        /// then split into n slices of equal length, and each slice becomes one row numbered i+1.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int a = 0;
            int n = Convert.ToInt16(data.Substring(2, 2), 16);
            if (n == 0)
                return;
            int m = 0;
            if (n > 128)
            {
                m = n - 128;
                n = Convert.ToInt16(data.Substring(4, m * 2), 16); //总共有多少条事件记录
            }
            dataGridView1.Rows.Clear();
            string strData = data.Substring(4 + m * 2, data.Length - 4 - m * 2);
            string strData2 = string.Empty;
            // Assumes every record has the same encoded length. Integer division drops any
            // remainder characters.
            int singleFrameLoadProfileLength = strData.Length / n;
            for (int i = 0; i < n; i++)
            {
                strData2 = strData.Substring(i * singleFrameLoadProfileLength, singleFrameLoadProfileLength);
                strData2 = formatData.GetDetailData_DLMS(strData2);
                dataGridView1.Rows.Add();
                string[] array = strData2.Split(',');
                for (a = 0; a < array.Length + 1; a++)
                {
                    if (a == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        // A 24-hex-character field (12 bytes) is treated as a date-time; any other
                        // field is scaled as a number.
                        if (array[a - 1].Length != 24)
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[a].Value = GetProfileData(array[a - 1], scales[a - 1], units[a - 1]);
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[a].Value = formatData.FormatDateTime(array[a - 1], true, false);
                        }
                    }
                }
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                // Pumps the message queue so the grid repaints as each row is added.
                Application.DoEvents();
            }
        }
        #endregion

        #region 抄表
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Returns silently if a read is already running.
            if (reading)
                return;
            #region 读取配置文件

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            #region 通讯参数
            // Each setting has a default used when the key is missing from sys.cfg, for example
            // 1200 baud and a 1500 waiting time.
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol Protl = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            Protl.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            #endregion

            #region 表设置参数
            string meterNO = ini.ReadStrValue("Config", "MeterNo", "");
            string primaryAddress = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddress = ini.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = ini.ReadStrValue("Config", "Password", "");

            #endregion

            #endregion

            #region 打开端口
            Protl.SetCom(port, baudRate);
            // Both addresses are left-padded to two characters before they are passed on.
            Protl.SetPara(primaryAddress.PadLeft(2, '0'), meterAddress.PadLeft(2, '0'), meterNO);
            Protl.Password = strPassword;
            Protl.EK = null;
            Protl.SleeppingTime = sleepTime;
            Protl.WaittingTime = waitingtime;
            #endregion

            #region 通讯
            string str_Rtn = "";
            // Columns are cleared before the handshake, so a failed read leaves the grid empty
            // rather than showing the previous result.
            dataGridView1.Columns.Clear();
            reading = true;
            // Every early return below still runs the finally block, which resets the meter,
            // closes the port and clears the reading flag.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.Cursor = Cursors.WaitCursor;

                #region 进入编程模式
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!Protl.ShakingHand(ref str_Rtn))
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Protl.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(str_Rtn));
                    return;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                string strRtn = string.Empty;
                string strData = string.Empty;
                string classID = string.Empty;
                string obis = string.Empty;

                #region 读表信息
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "Meter information......");

                #region 客户编号
                // Each of the five information reads sends a fixed command, returns if the reply
                // is empty, and otherwise stores the parsed text in a static ExportFileTool field.
                // The first numeric argument selects how GetDetailDataWithScalerAndUnit formats
                // the reply.
                strData = "00010000600107FF0200";
                Protl.MeterCmd = strData;
                strRtn = Protl.Read();
                if (strRtn == "" || strRtn == null)
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Protl.ReturnErrorInfo + ")\r");
                    return;
                }
                else
                    ExportFileTool.Consumer = formatData.GetDetailDataWithScalerAndUnit(500007, strRtn, 0, "");
                #endregion

                #region 资产编号
                strData = "00010000600100FF0200";
                Protl.MeterCmd = strData;
                strRtn = Protl.Read();
                if (strRtn == "" || strRtn == null)
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Protl.ReturnErrorInfo + ")\r");
                    return;
                }
                else
                    ExportFileTool.MeterNo = formatData.GetDetailDataWithScalerAndUnit(500000, strRtn, 0, "");
                #endregion

                #region 通信地址
                strData = "00010100000201FF0200";
                Protl.MeterCmd = strData;
                strRtn = Protl.Read();
                if (strRtn == "" || strRtn == null)
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Protl.ReturnErrorInfo + ")\r");
                    return;
                }
                else
                    ExportFileTool.MeterType = formatData.GetDetailDataWithScalerAndUnit(500074, strRtn, 0, "");
                #endregion

                #region 供应商
                strData = "00010000600103FF0200";
                Protl.MeterCmd = strData;
                strRtn = Protl.Read();
                if (strRtn == "" || strRtn == null)
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Protl.ReturnErrorInfo + ")\r");
                    return;
                }
                else
                    ExportFileTool.Programmer = formatData.GetDetailDataWithScalerAndUnit(500053, strRtn, 0, "");
                #endregion

                #region 时间
                strData = "00080000010000FF0200";
                Protl.MeterCmd = strData;
                strRtn = Protl.Read();
                if (strRtn == "" || strRtn == null)
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Protl.ReturnErrorInfo + ")\r");
                    return;
                }
                else
                {
                    #region 显示
                    // The first four hex characters of the reply are skipped before formatting.
                    // The formatted text is then split at its space into a date, with '/' changed
                    // to '-', and a time.
                    strRtn = formatData.FormatDateTime(strRtn.Substring(4), true, false);
                    ExportFileTool.CurrentDate = strRtn.Split(' ')[0].Replace('/', '-');
                    ExportFileTool.CurrentTime = strRtn.Split(' ')[1];
                    #endregion
                }
                #endregion

                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                #region 分时投切记录
                strRtn = "A1";
                // dt.Rows[0] throws if the table has no row for event "A1".
                DataTable dt = database.GetTable(String.Format("Select * From Command_DLMS_Event Where EventID='{0}'", strRtn));
                classID = dt.Rows[0]["ClassID"].ToString();
                obis = dt.Rows[0]["Obis"].ToString();
                #region 初始化表及日志行

                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                //显示数据项项目
                string[] tempArray = obis.Split('.');
                // Converts the dotted decimal OBIS into hex bytes, two digits each; for example
                // "0.0.96.10.1.255" becomes "0000600A01FF".
                obis = "";
                for (int t = 0; t < tempArray.Length; t++)
                    obis = obis + Convert.ToByte(tempArray[t]).ToString("X2");
                // The command is class ID plus hex OBIS plus a two-byte suffix; "0300" here
                // fetches the item list that CreatLoadCurveGrid turns into columns.
                strData = classID + obis + "0300";
                Protl.MeterCmd = strData;
                Application.DoEvents();
                strRtn = Protl.Read();
                if (strRtn == "" || strRtn == null)
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Protl.ReturnErrorInfo + ")\r");
                    return;
                }
                strRtn = formatData.GetDetailData_DLMS(strRtn);
                // Items in the parsed reply are separated by '&', and the fields inside each item
                // by ','.
                string[] str_Item = strRtn.Split('&');
                CreatLoadCurveGrid(str_Item);

                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                #endregion

                #region 读取数据
                #region 处理请求数据
                int ItemLength = str_Item.Length;
                // "0200" asks for every row; "0201" followed by clockItem asks for rows between
                // the two picker times.
                if (rbAllData.Checked)
                    strData = classID + obis + "0200";
                else
                {
                    #region 起始时间
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0. Because the value is padded to two digits, "00"
                    // becomes "07" and the other days stay "01" to "06".
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // The year is written as four hex digits and month, day, hour and minute as
                    // two each; month 12 becomes "0C" and minute 30 becomes "1E". The ten trailing
                    // zeros fill the rest of the field.
                    string timeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    #endregion

                    #region 结束时间
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string timeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    #endregion

                    string clockItem = "010204020412000809060000010000FF0F02120000090C" + timeFrom + "090C" + timeTo + "0100";
                    strData = classID + obis + "0201" + clockItem;
                }
                Protl.MeterCmd = strData;
                Application.DoEvents();
                #endregion

                #region 处理返回数据
                bool blnKeepReading = true;
                bool blnMoreData = false;
                // flag counts the returned blocks from 1. It tells ReadLoadProfile whether to
                // request the next block, and tells DisplayLoadProfile_New whether to strip the
                // leading count header.
                int flag = 1;
                stop = false;
                while (blnKeepReading)
                {
                    // Lets the Stop click and the grid repaint run between blocks. Stopping exits
                    // the loop, logs success and keeps the rows already shown.
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    if (flag == 1)
                        blnMoreData = false;
                    else
                        blnMoreData = true;
                    // ReadLoadProfile clears blnKeepReading through the ref when no further blocks
                    // remain, which ends the loop after this block is shown.
                    strRtn = Protl.ReadLoadProfile(ref blnKeepReading, blnMoreData);
                    if (strRtn == "" || strRtn == null)
                    {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Protl.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // A "0100" reply is treated as the end with nothing more to show, so the
                    // method logs success and returns.
                    if (strRtn == "0100")
                    {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    DisplayLoadProfile_New(strRtn, flag);
                    flag++;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
                #endregion
                #endregion
            }
            finally
            {
                // Runs on every exit path, including failed reads and exceptions, so the port is
                // closed and another read can start.
                Protl.ResetMeter();
                Protl.CloseCom();
                this.Cursor = Cursors.Default;
                reading = false;
            }
            #endregion
        }
        #endregion

        #region 显示电表状态
        /// <summary>
        /// Parses v as a byte. Zero returns "00000000". Any other value returns its 8-bit binary
        /// form and a comma, followed directly by the language texts for set bits 8, 16, 32, 64 and
        /// 128. For example, 40 gives "00101000," plus the DSTEnabled and TerminalConverOpened
        /// texts, while bits 1, 2 and 4 appear only in the binary digits.
        /// </summary>
        private string GetMeterStatus(string v)
        {
            byte a = Convert.ToByte(v);
            string strTemp = "";
            if (a == 0)
                return "00000000";
            else
            {
                strTemp = strTemp + Convert.ToString(a, 2).PadLeft(8, '0') + ",";
                if ((a & 8) == 8)
                    strTemp += lang.GetLanguage("DSTEnabled");
                if ((a & 16) == 16)
                    strTemp += lang.GetLanguage("MagneticInfluence");
                if ((a & 32) == 32)
                    strTemp += lang.GetLanguage("TerminalConverOpened");
                if ((a & 64) == 64)
                    strTemp += lang.GetLanguage("MeterCoverOpened");
                if ((a & 128) == 128)
                    strTemp += lang.GetLanguage("PowerFailure");
                return strTemp;
            }
        }
        #endregion

        #region 显示负荷曲线
        /// <summary>
        /// Only the first block (index 1) begins with the count header, so only that block has it
        /// stripped. For example, data starting "0182" has 0x82 = 130, so m = 2 and the first 8
        /// characters are skipped; a count of 0 shows nothing. Each '&amp;'-separated record
        /// becomes a row numbered from the current row count plus one, so numbering continues
        /// across blocks.
        /// </summary>
        private void DisplayLoadProfile_New(string data, int index)
        {
            string strData2 = "";
            if (index == 1)
            {
                int n = Convert.ToInt16(data.Substring(2, 2), 16);
                if (n == 0) return;
                if (n > 128)
                {
                    int m = n - 128;
                    data = data.Substring(4 + m * 2);
                }
                else
                    data = data.Substring(4);
            }
            strData2 = formatData.GetDetailData_DLMS(data);
            string[] array = strData2.Split('&');
            int j = 0;
            for (j = 0; j < array.Length; j++)
            {
                int rowCount = dataGridView1.Rows.Count;
                string str = array[j];
                string[] strTemp = str.Split(',');
                // Holds one cell more than the record has fields, because cell 0 is the row
                // number; field i-1 fills cell i, which lines up with the units and scales slots
                // from CreatLoadCurveGrid.
                string[] strTemp2 = new string[strTemp.Length + 1];
                int i = 0;
                for (i = 0; i < strTemp.Length + 1; i++)
                {
                    if (i == 0)
                        strTemp2[i] = (rowCount + 1).ToString();
                    else
                    {
                        if (strTemp[i - 1].Length != 24)
                        {
                            strTemp2[i] = GetProfileData(strTemp[i - 1], scales[i - 1], units[i - 1]);
                            //如果是分时投切记录，需要特殊处理表状态字
                            if (colIndex != -1 && i == colIndex + 1)
                            {
                                // The status cell is scaled first. With a zero scaler its text
                                // reaches GetMeterStatus unchanged, and when no flag text is added
                                // the trailing comma is removed here, so a value of 3 shows as
                                // "00000011".
                                strTemp2[i] = GetMeterStatus(strTemp2[i]);
                                if (strTemp2[i].EndsWith(","))
                                    strTemp2[i] = strTemp2[i].Substring(0, strTemp2[i].Length - 1);
                            }
                        }
                        else
                        {
                            strTemp2[i] = formatData.FormatDateTime(strTemp[i - 1], true, false);
                        }
                    }
                }
                dataGridView1.Rows.Add(strTemp2);
                // Moving the current cell to the new row scrolls the grid to the latest record.
                dataGridView1.CurrentCell = dataGridView1.Rows[rowCount].Cells[0];
            }
        }
        #endregion

        /// <summary>
        /// A zero scaler returns the raw text unchanged. Otherwise the integer value is multiplied
        /// by ten to the power of the scaler and shown with four decimals: "12345" with scaler -2
        /// gives "123.4500". A non-integer field with a non-zero scaler makes Convert.ToInt64
        /// throw.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string resultData = data;
            if (scaler != 0)
            {
                resultData = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString("f4");
            }
            return resultData;
        }

        #region Page_Load
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }
        #endregion

        #region GetLocalLanguage
        /// <summary>
        /// Replaces the designer texts with language lookups when the control loads, including the
        /// group box's placeholder title.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadLoadProfile_MD_report");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
        }

        #endregion

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports whatever the grid holds at that moment, including a partial result from
                // a stopped or failed read.
                ExportFileTool.SaveToExcel_Pak(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets a flag. The read stops at the loop's next check, after the current block
            // has been received and displayed.
            stop = true;
        }
    }
}
