/*
 * Reads a time-based load profile from a meter over a serial DLMS link and shows it in a grid. The
 * read button loads port and meter settings from sys.cfg and shakes hands. It then asks for the
 * profile's channel list and builds one column per channel, taking header, unit and scale from
 * ProfileItems. Next it requests the buffer, optionally limited to the picked time range, and
 * reads it frame by frame. Each frame becomes rows whose cells are scaled, shown as date-times or,
 * for the status channel, turned into flag texts, using the units, scales and colIndex that column
 * building left behind, so columns must be built first. The stop button sets a flag that the frame
 * loop polls, and export writes the grid to Excel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using Protocol;
using IniFiles;
namespace PRIRALIO.ZENRATIX
{
    public partial class ReadLoadProfile_Instant : UserControl
    {
        private Form main;
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by the stop button, cleared before each frame loop and checked once per frame.
        /// </summary>
        bool stop = false;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Unit text and decimal power per channel, indexed by capture position. CreatLoadCurveGrid
        /// fills them and the display methods read them, so at most 50 channels fit.
        /// </summary>
        string[] units = new string[50];
        int[] scales = new int[50];
        /// <summary>
        /// Capture position of the status channel, or -1 when the profile has none. Its grid column
        /// is one higher because column 0 holds the row number.
        /// </summary>
        int colIndex = -1;
        #region 构造函数
        public ReadLoadProfile_Instant(Main_ZENRATIX m, bool canread)
        {
            InitializeComponent();
            // Kept as a Form. Every log call casts it back to Main_ZENRATIX.
            main = (Form)m;
            // Without read rights the read button starts disabled.
            btnReadMeter.Enabled = canread;
        }
        #endregion
        #region 显示时间类型负荷记录
        /// <summary>
        /// 生成电量抄表dataGridView1的列
        /// </summary>
        /// <param name="arrary">读表返回的数据包</param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Clearing the columns also drops every row, so a new channel list always starts an
            // empty grid.
            dataGridView1.Columns.Clear();
            // Reset so that a status column found by an earlier read is not applied to this
            // profile.
            colIndex = -1;
            int arraryLength = arrary.Length;
            dataGridView1.Columns.Add("Index", "NO.");
            // An empty first entry means the meter returned no channels, so the grid keeps only
            // the NO. column.
            if (arrary[0] == "") return;
            for (int j = 0; j < arraryLength; j++)
            {
                string headerName = "";
                // Each entry holds class ID, OBIS and attribute separated by commas. StringToOBIS
                // yields the dotted form compared on the next line.
                string[] colName = arrary[j].Split(new char[] { ',' });
                string classID = colName[0];
                string obis = formatData.StringToOBIS(colName[1]);
                if (obis == "0.0.96.10.1.255")
                    colIndex = j;
                // Class ID is padded to four characters and attribute to two so they match the
                // stored ProfileItems keys. Quotes are doubled before the values go into the SQL
                // text.
                string attri = colName[2].PadLeft(2, '0');
                string itemSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                itemSql = string.Format(itemSql, classID.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attri.Replace("'", "''"));
                DataTable itemsTable = database.GetTable(itemSql);
                if (itemsTable.Rows.Count != 0)
                {
                    string unit = itemsTable.Rows[0]["Unit"].ToString();
                    string item = lang.GetLanguage(string.Format("proFileItem{0}", itemsTable.Rows[0]["Item"].ToString()));
                    string phase = FormatData.getSinglePhase(itemsTable.Rows[0]["OBIS"].ToString());
                    // A single-phase item replaces the general item name with its phase-specific
                    // text.
                    if (phase != string.Empty)
                        item = lang.GetLanguage("ItemSinglePhase" + phase);
                    // A unit stored as "null" or empty leaves the header without parentheses;
                    // otherwise a unit such as V gives "item(V)".
                    if (unit == "null" || unit == "")
                        headerName = item;
                    else
                        headerName = item + "(" + unit + ")";
                    units[j] = itemsTable.Rows[0]["Unit"].ToString();
                    // A channel with no ProfileItems row gets scale 0, so its values show
                    // unscaled.
                    scales[j] = Convert.ToInt16(itemsTable.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // A channel with no ProfileItems row shows its dotted OBIS as the header and
                    // has no unit and no scaling.
                    headerName = obis;
                    units[j] = "";
                    scales[j] = 0;
                }
                // Grid column j+1 holds channel j, which is why the display code reads scales[j-1]
                // and units[j-1].
                dataGridView1.Columns.Add("Columns" + (j + 1).ToString(), headerName);
            }
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region 串口初始化
            IniFiles.IniFiles config = new IniFiles.IniFiles();
            config.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = config.ReadStrValue("COM", "COM", "COM1");
            // Missing keys fall back to COM1, 1200 baud, 200 sleep and 1500 wait. These
            // conversions run before the try, so a non-numeric entry throws before any port
            // cleanup is set up.
            int baud = Convert.ToInt32(config.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(config.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(config.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(config.ReadStrValue("COM", "RS485", "False"));
            #endregion
            #region 抄表参数
            string MeterNo = config.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = config.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = config.ReadStrValue("Config", "MeterAddr", "");
            string Password = config.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baud);
            // Both addresses are padded to two characters, so a configured 1 becomes 01.
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.EK = null;
            protocol.SleeppingTime = sleepTime;
            protocol.WaittingTime = waitTime;
            #endregion
            string errCode = "";
            // The grid is emptied before the handshake, so a failed read leaves no old data on
            // screen.
            dataGridView1.Columns.Clear();//清除原有抄读的值
            try
            {
                Cursor = Cursors.WaitCursor;
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                #region 握手
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the early return still passes through finally, which resets the
                // meter, closes the port and re-enables the button.
                if (!protocol.ShakingHand(ref errCode))
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errCode));
                    return;
                }
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
                #region 读表数据
                string ret = string.Empty;
                string meterCmd = string.Empty;
                string classID = string.Empty;
                string obis = string.Empty;
                #region 抄定义时间类型负荷记录

                ret = "A2";
                // The event ID A2 selects the row that gives class ID and OBIS of the load profile
                // object. Rows[0] assumes that row exists.
                DataTable loadEventTable = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", ret));
                classID = loadEventTable.Rows[0]["ClassID"].ToString();
                obis = loadEventTable.Rows[0]["Obis"].ToString();
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                string[] obj = obis.Split('.');
                obis = "";
                // Each dotted OBIS part becomes two hex digits. For example 0.0.96.10.1.255
                // becomes 0000600A01FF.
                for (int i = 0; i < obj.Length; i++) obis += Convert.ToByte(obj[i]).ToString("X2");
                // Attribute suffix 0300 asks for the channel list, which sets the grid columns
                // before any data rows arrive.
                meterCmd = classID + obis + @"0300";
                protocol.MeterCmd = meterCmd;
                // Lets the log text paint before the blocking serial read.
                Application.DoEvents();
                ret = protocol.Read();
                if (ret == "" || ret == null)
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                ret = formatData.GetDetailData_DLMS(ret);
                string[] arrary = ret.Split('&');
                CreatLoadCurveGrid(arrary);
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                #region 抄负荷记录
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int arraryLength = arrary.Length;
                // Choosing all data sends suffix 0200 with no range. Otherwise 0201 is followed by
                // a range object built from both pickers.
                if (rbAllData.Checked)
                    meterCmd = classID + obis + @"0200";
                else
                {
                    int y = dtTimeFrom.Value.Year;
                    int mn = dtTimeFrom.Value.Month;
                    int d = dtTimeFrom.Value.Day;
                    // DayOfWeek gives 0 for Sunday through 6 for Saturday. After padding, Sunday's
                    // 00 becomes 07 and Monday stays 01.
                    string w = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year takes four hex digits and month, day, hour and minute take two each,
                    // followed by ten zero digits, 24 hex characters in all. Hour 14 and minute 30
                    // give 0E1E.
                    string timeFrom = (y.ToString("X4") + mn.ToString("X2") + d.ToString("X2") + w + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + @"0000000000");
                    y = dtTimeTo.Value.Year;
                    mn = dtTimeTo.Value.Month;
                    d = dtTimeTo.Value.Day;
                    w = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string timeTo = (y.ToString("X4") + mn.ToString("X2") + d.ToString("X2") + w + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + @"0000000000");
                    // The two 24-digit times are spliced into a fixed template, each after a 090C
                    // marker.
                    string dlmsObj = "010204020412000809060000010000FF0F02120000090C" + timeFrom + "090C" + timeTo + "0100";
                    meterCmd = classID + obis + @"0201" + dlmsObj;
                }
                protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                bool nextFrame = true;
                bool resend = false;
                int index = 1;
                stop = false;
                // DoEvents inside the loop is what lets btnStop_Click run and set the stop flag
                // during a read.
                while (nextFrame) //循环读取数据
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    // The protocol call gets false only for the first frame and true for each
                    // later one. It updates nextFrame itself, and a false value ends the loop.
                    if (index == 1)
                        resend = false;
                    else
                        resend = true;
                    ret = protocol.ReadLoadProfile(ref nextFrame, resend);
                    if (ret == "" || ret == null)
                    {
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // A reply of exactly 0100 is taken as the end of data with nothing to show.
                    if (ret == @"0100")
                    {
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    else
                        DisplayLoadProfile_New(ret, index);
                    index++;
                }
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
                #endregion
            }
            finally
            {
                // Runs on every exit from the try, including the early returns and exceptions, so
                // the port is always closed and the button re-enabled.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

        }

        /// <summary>
        /// 获取电表状态开关量判断
        /// </summary>
        private string GetMeterStatus(string v)
        {
            // The text is parsed as a decimal byte, so a value above 255 or with a fraction
            // throws.
            byte iValue = Convert.ToByte(v);
            string rtn = "";
            // Zero returns a single space, which the caller trims to an empty cell.
            if (iValue == 0)
                return " ";
            // Only bits 0x08 through 0x80 produce text; bits 0x01 to 0x04 are ignored. For example
            // 136 (0x88) gives the DST text followed by the power-failure text.
            if ((iValue & 0x08) == 0x08)
                rtn += lang.GetLanguage("DSTEnabled");
            if ((iValue & 0x10) == 0x10)
                rtn += lang.GetLanguage("MagneticInfluence");
            if ((iValue & 0x20) == 0x20)
                rtn += lang.GetLanguage("TerminalConverOpened");
            if ((iValue & 0x40) == 0x40)
                rtn += lang.GetLanguage("MeterCoverOpened");
            if ((iValue & 0x80) == 0x80)
                rtn += lang.GetLanguage("PowerFailure");
            return rtn;
        }

        /// <summary>
        /// 将包中读出来的值显示到控件中
        /// </summary>
        /// <param name="data">需要加载的数据</param>
        /// <param name="index">标记是第几个分帧数</param>
        private void DisplayLoadProfile_New(string data, int index)
        {
            string detailData = "";
            if (index == 1)
            {
                #region
                // Only the first frame carries a header whose length byte sits at characters 2 to
                // 3; later frames are parsed as they stand.
                int dataLen = Convert.ToInt16(data.Substring(2, 2), 16);
                if (dataLen == 0)
                    return;
                else if (dataLen > 128)
                {
                    int lenByteNum = dataLen - 128;
                    data = data.Substring(4 + lenByteNum * 2);
                }
                else
                    data = data.Substring(4);
                #endregion
            }
            detailData = formatData.GetDetailData_DLMS(data);
            string[] detailStr = detailData.Split('&');
            int i = 0;
            for (i = 0; i < detailStr.Length; i++)//多少行
            {
                // Numbering continues from the rows already in the grid, so row numbers keep
                // running across frames.
                int rowIndex = dataGridView1.Rows.Count;
                string detailRow = detailStr[i];
                string[] detailRowStr = detailRow.Split(',');
                string[] row = new string[detailRowStr.Length + 1];
                for (int j = 0; j < detailRowStr.Length + 1; j++)//多少列
                {
                    if (j == 0)
                        row[j] = (rowIndex + 1).ToString();
                    else
                    {
                        // A field of exactly 24 characters is treated as a date-time; every other
                        // value goes through scaling.
                        if (detailRowStr[j - 1].Length != 24)
                        {
                            row[j] = GetProfileData(detailRowStr[j - 1], scales[j - 1], units[j - 1]);
                            // Only the status channel's cell is turned into flag text, and only
                            // after scaling.
                            if (colIndex != -1 && j == (colIndex + 1))
                            {
                                row[j] = GetMeterStatus(row[j]);
                                // Drops a trailing comma of the joined text. A raw 0 gives " ",
                                // which ends up empty.
                                row[j] = row[j].Trim().TrimEnd(',');
                            }
                        }
                        else
                        {
                            row[j] = formatData.FormatDateTime(detailRowStr[j - 1], true, false);//datetime
                        }
                    }
                }
                this.dataGridView1.Rows.Add(row);
                // Moving the current cell keeps the newest row scrolled into view.
                dataGridView1.CurrentCell = dataGridView1.Rows[rowIndex].Cells[0];
            }
        }

        /// <summary>
        /// 将包中读出来的值显示到控件中
        /// </summary>
        /// <param name="data">需要加载的数据</param>
        private void DisplayLoadProfile(string data)
        {
            int j = 0;
            // Reads the same length byte as the first-frame header in DisplayLoadProfile_New.
            // Above 128, the next bytes give the actual entry count.
            int dataLen = Convert.ToInt16(data.Substring(2, 2), 16);
            if (dataLen == 0)
                return;
            int lenByteNum = 0;
            if (dataLen > 128)
            {
                lenByteNum = dataLen - 128;
                dataLen = Convert.ToInt16(data.Substring(4, lenByteNum * 2), 16);
            }
            dataGridView1.Rows.Clear();
            string strLoad = data.Substring(4 + lenByteNum * 2, data.Length - 4 - lenByteNum * 2);
            string detailData = string.Empty;
            // The payload is cut into dataLen equal slices. For example 300 characters with three
            // entries gives 100 characters per row.
            int s = strLoad.Length / dataLen;
            for (int i = 0; i < dataLen; i++)
            {
                detailData = strLoad.Substring(i * s, s);
                detailData = formatData.GetDetailData_DLMS(detailData);
                #region 将数据绑定到Grid中
                // Rows are indexed from 0 because the grid is cleared first, so row i is always
                // the one just added.
                dataGridView1.Rows.Add();
                string[] detailRow = detailData.Split(',');
                for (j = 0; j < detailRow.Length + 1; j++)
                {
                    if (j == 0)
                        dataGridView1.Rows[i].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        if (detailRow[j - 1].Length != 24)
                        {
                            dataGridView1.Rows[i].Cells[j].Value = GetProfileData(detailRow[j - 1], scales[j - 1], units[j - 1]);
                        }
                        else
                        {
                            dataGridView1.Rows[i].Cells[j].Value = formatData.FormatDateTime(detailRow[j - 1], true, false);//datetime
                        }
                    }
                }
                #endregion
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                Application.DoEvents();
            }
        }
        /// <summary>
        /// 获取格式化的Profile数据
        /// </summary>
        /// <param name="data">从电表读到的原始数据</param>
        /// <param name="scaler">需格式化的比例大小</param>
        /// <param name="unit">单位</param>
        /// <returns>返回转化后的大小值</returns>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string value = data;
            // A zero scaler returns the meter text unchanged, even when it is not numeric.
            if ((scaler != 0))
            {
                // The raw integer is multiplied by ten to the scaler, so 12345 with scaler -2
                // becomes 123.45 and with scaler 1 becomes 123450.
                value = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return value;
        }

        #endregion

        #region 界面加载
        private void BillingData_Load(object sender, EventArgs e)
        {
            // Runs once when the control loads, replacing the designer captions with localized
            // text.
            GetLocalLanguage();
        }


        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadLoadProfile_Instant");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.rbAllData.Text = lang.GetLanguage("AllData");
            this.rbSelectTime.Text = lang.GetLanguage("From");
            this.lbTo.Text = lang.GetLanguage("To");
            this.btnExport.Text = lang.GetLanguage("Export");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.gbTimeRange.Text = lang.GetLanguage("TimeRange");
        }
        #endregion

        #region  保存到Excel电压显示界面
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The cursor is restored in finally even if the export throws.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        private void btnStop_Click(object sender, EventArgs e)
        {
            // The read loop only sees this flag at its next pass, so the current frame finishes
            // before the loop stops.
            stop = true;
        }
    }

}
