/*
 * Reads a load profile from a meter over a serial link with the DLMS protocol and shows it in a
 * grid that can be exported to Excel. btnReadMeter_Click takes port and meter settings from
 * sys.cfg and performs the handshake. It then reads the column list of the profile object found
 * under EventID A1 in the database, and CreatLoadCurveGrid turns that list into grid columns. Next
 * it reads the profile data frame by frame and passes each frame to DisplayLoadProfile_New, which
 * appends rows. The units, scales and colIndex fields are filled by CreatLoadCurveGrid and used
 * while displaying, so the columns must be built before any data frame is shown. The stop flag is
 * set by the Stop button and checked between frames.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Protocol;
using IniFiles;
using PRIRALIO.Properties;
using PRIRALIO.Dutch;


namespace PRIRALIO.Dutch
{
    public partial class ReadLoadProfile_MD : UserControl
    {
        /// <summary>
        /// Holds the Main_Dutch passed to the constructor and is cast back to Main_Dutch each time
        /// the log box is written.
        /// </summary>
        Form main = null;
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by btnStop_Click and checked at the top of each frame loop pass; the click can only
        /// run because the loop calls Application.DoEvents on the UI thread.
        /// </summary>
        bool stop = false;
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// units and scales are indexed by the position of a column entry (data column index minus
        /// one) and have room for 50 entries; a longer column list would throw when it is stored.
        /// </summary>
        string[] units = new string[50];
        int[] scales = new int[50];

        /// <summary>
        /// A zero-based index into the column list; the matching grid column is colIndex + 1
        /// because column 0 holds the row number. A value of -1 means no status column.
        /// </summary>
        int colIndex = -1;//Status 所在列

        /// <summary>
        /// canread only sets whether the read button starts out enabled.
        /// </summary>
        public ReadLoadProfile_MD(Main_Dutch m, bool canread)
        {
            //能否要读表
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        #region "创建DataGirdView负荷曲线列表头,返回列单位"
        /// <summary>
        /// Each array entry is a "classID,obis,attribute" string. The method rebuilds every column:
        /// it adds Index first, then one column per entry, named from the ProfileItems table or,
        /// when no row matches, from the OBIS text with no unit and scale 0.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            colIndex = -1;
            int count = arrary.Length;
            dataGridView1.Columns.Add("Index", "Index");
            // A single empty entry, which is what splitting an empty reply gives, leaves only the
            // Index column.
            if (arrary[0] == "") return;

            for (int calcCount = 0; calcCount < count; calcCount++)
            {
                string dataInfo = "";

                //object array
                string[] caption = arrary[calcCount].Split(',');
                string classID = caption[0];
                string obis = formatData.StringToOBIS(caption[1]);
                // If several status OBIS codes appear, the last one wins.
                if ((obis == "0.0.96.10.1.255") || (obis == "0.0.96.10.2.255")
                           || (obis == "0.0.96.10.4.255") || (obis == "0.0.96.10.6.255")
                           || (obis == "0.0.96.10.8.255") || (obis == "0.0.96.10.9.255"))
                { colIndex = calcCount; }//Status 占用的列Index,后按此显示不同Status

                // Padding matches the stored key format: attribute "2" becomes "02" and classID
                // "7" becomes "0007".
                string attr = caption[2].PadLeft(2, '0');

                string cmd = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled so the values stay inside the SQL string literals.
                cmd = string.Format(cmd, classID.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attr.Replace("'", "''"));
                DataTable itemTable = database.GetTable(cmd);
                if (itemTable.Rows.Count != 0)
                {
                    string unit = itemTable.Rows[0]["Unit"].ToString();//eg:"W" w，kwh

                    string itemName = lang.GetLanguage("proFileItem" + itemTable.Rows[0]["Item"].ToString());
                    // A non-empty phase result replaces the item name with the per-phase text.
                    string phase = FormatData.getSinglePhase(itemTable.Rows[0]["OBIS"].ToString());
                    if (phase != string.Empty)
                        itemName = lang.GetLanguage("ItemSinglePhase" + phase);

                    if (unit == "null" || unit == "") dataInfo = itemName;
                    else dataInfo = itemName + "(" + unit + ")";
                    units[calcCount] = itemTable.Rows[0]["Unit"].ToString();
                    // The Scaler column must hold an integer that fits in Int16; otherwise Convert
                    // throws.
                    scales[calcCount] = Convert.ToInt16(itemTable.Rows[0]["Scaler"].ToString());
                }
                else { dataInfo = obis; units[calcCount] = ""; scales[calcCount] = 0; }
                // Columns are named Columns1, Columns2 and so on, so that entry calcCount lands in
                // grid column calcCount + 1.
                dataGridView1.Columns.Add("Columns" + (calcCount + 1).ToString(), dataInfo);
            }
        }
        #endregion

        /// <summary>
        /// Takes the entry count from hex characters 2–3. If that count is above 128, the low bits
        /// give the number of following bytes that hold the real count; for example "0182 0123…"
        /// gives 0x82 → 2 bytes → 291 entries. It clears the grid and cuts the rest into equal
        /// slices, one per entry, so every entry must have the same hex length.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int row = 0;
            int numb = Convert.ToInt16(data.Substring(2, 2), 16);
            if (numb == 0) return;

            int eachChar = 0;
            if (numb > 128)
            {
                eachChar = numb - 128;
                numb = Convert.ToInt16(data.Substring(4, eachChar * 2), 16);
            }

            dataGridView1.Rows.Clear();

            string dataString = data.Substring(4 + eachChar * 2, data.Length - 4 - eachChar * 2);
            string tmp = string.Empty;
            int eachLength = dataString.Length / numb;
            for (int i = 0; i < numb; i++)
            {
                tmp = dataString.Substring(i * eachLength, eachLength);
                tmp = formatData.GetDetailData_DLMS(tmp);

                dataGridView1.Rows.Add();
                string[] array = tmp.Split(',');
                //显示数据
                for (row = 0; row < array.Length + 1; row++)
                {
                    if (row == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        // A 24-hex-character value (12 bytes) is shown as a date-time; anything
                        // else is scaled as a number.
                        if (array[row - 1].Length != 24)
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[row].Value = GetProfileData(array[row - 1],
                                                                             scales[row - 1], units[row - 1]);
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[row].Value =
                                formatData.FormatDateTime(array[row - 1], true, false);
                        }
                    }
                }

                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                // DoEvents repaints the grid after each row so progress is visible.
                Application.DoEvents();
            }
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Settings are read from sys.cfg in the program folder; each key falls back to the
            // default given here.
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));//端口清洗时间
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));//端口等待数据时间
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);//DLMS
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baudrate);
            // Both addresses are padded to at least two characters, so the default primary address
            // stays "17".
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = sleeptime;//端口清洗时间
            protocol.WaittingTime = waittime;//端口等待数据时间


            string meterReadData = "";
            dataGridView1.Columns.Clear();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the error text goes to the log and the handshake output is looked up
                // as a language key for the dialog.
                if (!protocol.ShakingHand(ref meterReadData))
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(meterReadData));
                    return;
                }
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //////////////////////////////////////////////////////
                string dataItem = string.Empty;
                string cmdCode = string.Empty;
                //读通道信息
                string eventID = string.Empty;
                string classID = string.Empty;
                string obis = string.Empty;
                eventID = "A1";
                // If no row has EventID A1, Rows[0] throws, and the finally block still closes the
                // port.
                DataTable dt = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", eventID));
                classID = dt.Rows[0]["ClassID"].ToString();
                obis = dt.Rows[0]["Obis"].ToString();

                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");

                //生成Obis码
                string[] array = obis.Split('.');
                obis = "";
                for (int calccount = 0; calccount < array.Length; calccount++)
                    obis = obis + Convert.ToByte(array[calccount]).ToString("X2");
                //Get Channel
                cmdCode = classID + obis + "0300";
                //Get Channel
                protocol.MeterCmd = cmdCode;
                Application.DoEvents();
                meterReadData = protocol.Read();
                if (meterReadData == "" || meterReadData == null)
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }

                // The decoded reply separates entries with '&' and fields within an entry with
                // ','.
                meterReadData = formatData.GetDetailData_DLMS(meterReadData);

                string[] recData = meterReadData.Split('&');
                CreatLoadCurveGrid(recData);

                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                int length = recData.Length;

                // Attribute 02 with "00" reads all data; "01" adds selective-access data built
                // from the two pickers.
                if (rbAllData.Checked)
                    cmdCode = classID + obis + "0200";
                else
                {
                    int timeFormY = dtTimeFrom.Value.Year;
                    int timeFormM = dtTimeFrom.Value.Month;
                    int timeFormD = dtTimeFrom.Value.Day;
                    // DayOfWeek gives 0 for Sunday, so "00" is changed to "07"; Monday through
                    // Saturday stay "01" to "06".
                    string timeFormW = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Builds a 12-byte date-time: year (4 hex digits), month, day, weekday, hour
                    // and minute, then five zero bytes. For example, 13:05 adds "0D05" before the
                    // zeros.
                    string timeForm = timeFormY.ToString("X4") + timeFormM.ToString("X2") + timeFormD.ToString("X2") + timeFormW + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    int timeToY = dtTimeTo.Value.Year;
                    int timeToM = dtTimeTo.Value.Month;
                    int timeToD = dtTimeTo.Value.Day;
                    string timeToW = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string timeTo = timeToY.ToString("X4") + timeToM.ToString("X2") + timeToD.ToString("X2") + timeToW + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // The fixed prefix is followed by the from and to date-times, each preceded by
                    // 090C.
                    string compositeData = "010204020412000809060000010000FF0F02120000090C" + timeForm + "090C" + timeTo + "0100";
                    cmdCode = classID + obis + "0201" + compositeData;
                }

                protocol.MeterCmd = cmdCode;
                Application.DoEvents();

                // ReadLoadProfile updates isReadMore through ref; only the first call passes
                // isNext false.
                bool isReadMore = true;
                bool isNext = false;
                int frameNo = 1;
                // Cleared here so that a Stop click from an earlier read does not end this one.
                stop = false;
                while (isReadMore)
                {
                    Application.DoEvents();
                    if (stop) break;

                    if (frameNo == 1) isNext = false;
                    else isNext = true;

                    meterReadData = protocol.ReadLoadProfile(ref isReadMore, isNext);
                    if (meterReadData == "" || meterReadData == null)
                    {
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        // Returning inside try still runs the finally block, which resets the
                        // meter and closes the port.
                        return;
                    }

                    // A reply of exactly "0100" ends the read as a success without adding rows.
                    if (meterReadData == "0100")
                    {
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }

                    //开始显示
                    DisplayLoadProfile_New(meterReadData, frameNo);
                    frameNo++;
                }

                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit, including errors and Stop, so the port is closed and the
                // button is enabled again.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        #region "Status 显示"
        /// <summary>
        /// Takes a decimal byte string and adds one localized text plus a comma for each known set
        /// bit. For example, "33" (0x21) gives CriticalError and ClockAdjusted. Zero gives "N/A,".
        /// Bits 0x10 and 0x40 add nothing, so a value with only those bits gives an empty string. A
        /// value above 255 throws.
        /// </summary>
        string GetMeterStatus(string v)
        {
            byte status = Convert.ToByte(v);
            string statusTxt = "";

            if (status == 0)
                return "N/A,";

            if ((status & 0x01) == 0x01)
                statusTxt += lang.GetLanguage("CriticalError") + ",";
            if ((status & 0x02) == 0x02)
                statusTxt += lang.GetLanguage("ClockInvalid") + ",";
            if ((status & 0x04) == 0x04)
                statusTxt += lang.GetLanguage("DataNotValid") + ",";
            if ((status & 0x08) == 0x08)
                statusTxt += lang.GetLanguage("DSTEnabled") + ",";
            if ((status & 0x20) == 0x20)
                statusTxt += lang.GetLanguage("ClockAdjusted") + ",";
            if ((status & 0x80) == 0x80)
                statusTxt += lang.GetLanguage("PowerDown") + ",";

            return statusTxt;
        }
        #endregion

        /// <summary>
        /// Only the first frame starts with a length header, which is skipped (long form when above
        /// 128). Later frames are decoded whole. Rows are appended, never cleared, and numbered
        /// from the current row count, so numbering continues across frames.
        /// </summary>
        private void DisplayLoadProfile_New(string data, int index)
        {
            string txt = "";

            if (index == 1)
            {
                int numb = Convert.ToInt16(data.Substring(2, 2), 16);
                // A first frame that reports zero entries adds no rows.
                if (numb == 0) return;

                if (numb > 128)
                {
                    int eachChar = numb - 128;
                    data = data.Substring(4 + eachChar * 2);
                }
                else
                    data = data.Substring(4);
            }
            txt = formatData.GetDetailData_DLMS(data);

            string[] dataArr = txt.Split('&');

            //显示

            for (int i = 0; i < dataArr.Length; i++)
            {
                // The row count before the add is the new row's index and its number minus one.
                int j = dataGridView1.Rows.Count;

                string oneData = dataArr[i];

                string[] array = oneData.Split(',');

                string[] arrShow = new string[array.Length + 1];

                //显示数据
                for (int row = 0; row < array.Length + 1; row++)
                {
                    if (row == 0) arrShow[row] = (j + 1).ToString();
                    else
                    {
                        if (array[row - 1].Length != 24)
                        {
                            arrShow[row] = GetProfileData(array[row - 1], scales[row - 1], units[row - 1]);

                            // Only the status column is turned into text, and the trailing comma
                            // is removed.
                            if (colIndex != -1 && (row == colIndex + 1))//prole item 是 Status
                            {
                                arrShow[row] = GetMeterStatus(arrShow[row]);
                                if (arrShow[row].Length > 0)
                                    arrShow[row] = arrShow[row].Substring(0, arrShow[row].Length - 1);
                            }
                        }
                        else
                        {
                            arrShow[row] = formatData.FormatDateTime(array[row - 1], true, false);
                        }
                    }
                }

                dataGridView1.Rows.Add(arrShow);

                // Moves the current cell to the new row so the grid scrolls with the data.
                dataGridView1.CurrentCell = dataGridView1.Rows[j].Cells[0];

            }
        }

        /// <summary>
        /// Multiplies the integer value by 10 to the power of scaler; for example "1234" with
        /// scaler -2 gives "12.34". Scaler 0 returns the text unchanged. A non-integer value with a
        /// non-zero scaler throws.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string txt = data;
            if (scaler != 0)
            {
                txt = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return txt;
        }

        /// <summary>
        /// Sets the localized texts when the control loads.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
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
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
        }

        /// <summary>
        /// Writes the grid's current contents; the cursor is restored even if the export throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally { this.Cursor = Cursors.Default; }
        }

        /// <summary>
        /// Only sets the flag; the read stops at the next loop pass, after the current frame has
        /// been fetched and shown.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }
    }
}
