/*
 * Reads a meter's load profile over a serial link using the DLMS protocol object and shows each
 * record as a row in a grid, which can then be exported to Excel. The read button drives the whole
 * sequence: it loads port and address settings from sys.cfg, shakes hands, reads a meter-wide
 * scaler into Pscaler, looks up the profile object in the event table, and reads its column list.
 * That list goes to CreatLoadCurveGrid, which builds the columns and fills the shared units,
 * scales and colIndex fields. The read then requests the records block by block and hands each
 * block to DisplayLoadProfile_New, which formats every value through GetProfileData using those
 * same fields. The column list must therefore be read before any data block, and the Stop button
 * only sets a flag that the block loop checks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Excel = Microsoft.Office.Interop.Excel;



namespace PRIRALIO.ALTALIO
{
    public class ReadLoadProfile_MD : UserControl
    {
        /// <summary>
        /// Always a Main_ALTALIO from the constructor, so the casts to it when writing to the log
        /// succeed.
        /// </summary>
        Form main;
        private Panel panel2;
        private Button btnReadMeter;
        private GroupBox gbAll;
        private Panel panel1;
        private DataGridView dataGridView1;
        private Button btnExport;
        private Button btnStop;
        private GroupBox gbTimeRange;
        private DateTimePicker dtTimeTo;
        private RadioButton rbAllData;
        private DateTimePicker dtTimeFrom;
        private RadioButton rbSelectTime;
        private Label lbTo;
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by the Stop button, cleared at the start of each read, and tested once per block in
        /// the read loop.
        /// </summary>
        Boolean stop = false;

        /// <summary>
        /// Source of the ProfileItems and Command_DLMS_Event lookups made while building columns
        /// and the profile request.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Stays 0 until a read succeeds, and keeps the value from the last read after that.
        /// GetProfileData applies it to every column whose unit contains "h".
        /// </summary>
        private int Pscaler = 0x00;
        /// <summary>
        /// Indexed by column position, not counting the Index column, so a profile can have at most
        /// 50 columns.
        /// </summary>
        string[] units = new string[50];
        /// <summary>
        /// Holds a power of ten for each column and runs parallel to units, so scales[i] and
        /// units[i] describe the same grid column i+1.
        /// </summary>
        int[] scales = new int[50];

        /// <summary>
        /// A value of -1 means no status column. Otherwise it holds the position of the
        /// 0.0.96.10.1.255 column.
        /// </summary>
        int colIndex = -1;
        /// <summary>
        /// Dispose disposes this only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 实例
        /// </summary>
        /// <param name="m">主窗体</param>
        /// <param name="canread">读表权限</param>
        public ReadLoadProfile_MD(Main_ALTALIO m, Boolean canread)
        {
            // Must come first, because the controls used on the next lines are created here.
            InitializeComponent();
            main = m;

            // Without read permission the Read button stays disabled, and nothing else starts a
            // read.
            btnReadMeter.Enabled = canread;
        }


      

        /// <summary>
        /// 生成格表
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            // Resetting here keeps a status column position from a previous profile from being
            // applied to the new one.
            colIndex = -1;
            int profileCodes = arrary.Length;

            dataGridView1.Columns.Add("Index", "Index");
            // Split never returns an empty array, so arrary[0] exists. An empty entry leaves only
            // the Index column.
            if (arrary[0] == "") return;
            // Entry i becomes grid column i+1, because column 0 is Index.
            for (int i = 0; i < profileCodes; i++)
            {
                string title = "";
                // Each entry needs at least three comma-separated fields, or indexing tmp[2]
                // throws.
                string[] tmp = arrary[i].Split(',');
                string classID = tmp[0];
                // The converted code is compared with a dotted string below and also serves as the
                // fallback title.
                string obis = formatData.StringToOBIS(tmp[1]);

                // If several entries match, the last one wins.
                if(obis =="0.0.96.10.1.255") colIndex=i;

                string attributeN = tmp[2].PadLeft(2, '0');
                string cmd = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";

                // Pads to the stored width, for example class "3" becomes "0003" and attribute "2"
                // becomes "02". Quotes are doubled so values stay inside the SQL literals.
                cmd = string.Format(cmd, classID.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attributeN.Replace("'", "''"));
                // Only the first matching row is used, and any further matches are ignored.
                DataTable table = database.GetTable(cmd);
                if (table.Rows.Count != 0)
                {
                    string unit = table.Rows[0]["Unit"].ToString();
                    // The Item value is appended to "proFileItem" to form the language key for the
                    // header.
                    string item = lang.GetLanguage("proFileItem" + table.Rows[0]["Item"].ToString());
                    // A stored "null" string counts as having no unit.
                    if (unit == "null" || unit == "") title = item;
                    else title = item + "(" + unit + ")";

                    // These come from the matching ProfileItems row; without one the column gets an
                    // empty unit and no scaling. GetProfileData expects a unit for every column it formats.
                    units[i] = table.Rows[0]["Unit"].ToString();
                    // The scaler is a power of ten and may be negative. For example, -2 turns
                    // 12345 into 123.45.
                    scales[i] = Convert.ToInt16(table.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // An entry with no ProfileItems row is titled by its OBIS code.
                    title = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                // Columns are named Columns1, Columns2 and so on, with the text built above as the
                // header.
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), title);
            }
        }
        /// <summary>
        /// 显示记录
        /// </summary>
        /// <param name="data"></param>
        private void DisplayLoadProfile(string data)
        {
            int i = 0;
            // The second byte is the record count; a value above 0x80 instead gives how many
            // length bytes follow. For example "8201F4" gives 0x82, so two bytes follow and the
            // count is 0x01F4 = 500.
            int recordNumber = Convert.ToInt16(data.Substring(2, 2), 16); //记录条数
            // With no records the method returns before clearing rows, so the grid keeps whatever
            // it showed.
            if (recordNumber == 0)  return;
            int lengthNumber = 0;
            if (recordNumber > 0x80)
            {
                lengthNumber = recordNumber - 0x80;
                recordNumber = Convert.ToInt16(data.Substring(4, lengthNumber * 2), 16);
            }
            dataGridView1.Rows.Clear();
            // Skips the four header characters plus any length bytes, so only record data remains.
            string details = data.Substring(4 + lengthNumber * 2, data.Length - 4 - lengthNumber * 2);
            string rowDatas = string.Empty;
            // Assumes every record has the same length. For example, 600 hex characters over 3
            // records gives 200 characters per row, and any remainder is dropped.
            int len = details.Length / recordNumber;  //每行数据长度
            for (int j = 0; j < recordNumber; j++)
            {
                //以记录长来解析
                rowDatas = details.Substring(j * len, len);
                // The decoded record comes back as comma-separated text, one field per column.
                rowDatas = formatData.GetDetailData_DLMS(rowDatas);
                dataGridView1.Rows.Add();
                string[] items = rowDatas.Split(',');
                // Runs one step past items because cell 0 holds the row number and cell i holds
                // items[i-1].
                for (i = 0; i < items.Length + 1; i++)
                {
                    if (i == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (j + 1).ToString();
                    else
                    {
                        // A field of exactly 24 characters is shown as a date-time; every other
                        // width is scaled as a number.
                        if (items[i - 1].Length != 24)//不是时间
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[i].Value = GetProfileData(items[i - 1], scales[i-1],units[i-1]);
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[i].Value = formatData.FormatDateTime(items[i - 1], true, false);
                        }
                    }
                }
                // Moving the current cell keeps the newest row in view.
                dataGridView1.CurrentCell = dataGridView1.Rows[j].Cells[0];
                // Lets the grid repaint and the Stop button respond during long reads.
                Application.DoEvents();
            }
        }
        /// <summary>
        /// 抄表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // The configuration file is read from the application's startup folder.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // These defaults apply when sys.cfg lacks the key.
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            // A non-numeric value throws here, before the try block is entered.
            int rate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sl = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wt = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string pri = ini.ReadStrValue("Config", "PriAddr", "17");
            string addr = ini.ReadStrValue("Config", "MeterAddr", "");
            string passw = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(com, rate);
            // Both addresses are padded to at least two characters; for example, "5" becomes "05"
            // while "17" stays as it is.
            protocol.SetPara(pri.PadLeft(2, '0'), addr.PadLeft(2, '0'), meterNo);
            protocol.Password = passw;
            protocol.EK = null;
            protocol.SleeppingTime = sl;
            protocol.WaittingTime = wt;
            string failreason = "";
            // Clearing the columns before the handshake means a failed read leaves an empty grid,
            // not the previous result.
            dataGridView1.Columns.Clear();
            try
            {
                //check meter presence
                this.Cursor = Cursors.WaitCursor;
                this.Cursor = Cursors.WaitCursor;
                // Re-enabled in the finally block, so only one read runs at a time from this
                // button.
                this.btnReadMeter.Enabled = false;
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // failreason comes back as a language key, which is translated for the error
                // dialog.
                if (!protocol.ShakingHand(ref failreason))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg((lang.GetLanguage(failreason)));

                    return;
                }
                string data = string.Empty;

                 //读表体和刻度
                protocol.MeterCmd = "00030100010800FF0300";
                // Read sends the command held in MeterCmd, so MeterCmd has to be set before each
                // call.
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    return;
                }
                data = formatData.GetDetailData_DLMS(data);
                string[] dsFormat = data.Split(',');
                // The first field of this reply scales every energy column.
                Pscaler = int.Parse(dsFormat[0]);

                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string reqData1 = string.Empty;
                string classID = string.Empty;
                string obisStringLn = string.Empty;
                string OBISData = string.Empty;
                data = "A1";
                // The row keyed "A1" supplies the class and OBIS of the profile object. With no
                // such row, Rows[0] throws.
                DataTable EventTablel = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", data));
                classID = EventTablel.Rows[0]["ClassID"].ToString();
                obisStringLn = EventTablel.Rows[0]["Obis"].ToString();

                //读通道
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Turns a dotted OBIS into hex, one byte per part. For example, "1.2.3.4.5.255"
                // becomes "0102030405FF". Each part must lie in 0–255 or Convert.ToByte throws.
                string[] tmp = obisStringLn.Split('.');
                obisStringLn = "";
                for (int k = 0; k < tmp.Length; k++)
                    obisStringLn += Convert.ToByte(tmp[k]).ToString("X2");
                // The same class and hex OBIS are reused below, with a different suffix, to
                // request the records themselves.
                reqData1 = classID + obisStringLn + "0300";
                protocol.MeterCmd = reqData1;
                Application.DoEvents();

                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    return;
                }
                data = formatData.GetDetailData_DLMS(data);

                // Each '&'-separated entry describes one column as "class,obis,attribute".
                string[] titles = data.Split('&');
                // Columns have to exist before any block is displayed, because the display code
                // indexes units and scales by column.
                CreatLoadCurveGrid(titles);
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                dsFormat = titles;

                int numberRecords = dsFormat.Length;

                // The All Data option is checked by default, so a range is sent only when the user
                // selects the time option.
                if (rbAllData.Checked)
                    reqData1 = classID + obisStringLn + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0, so it is mapped to 07 and the week runs 01..07.
                    // For values 1–7 the decimal digits match hex.
                    string dayOfWeek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00","07");
                    // The layout is year (4 hex digits), month, day, weekday, hour and minute,
                    // then ten zeros. That is 24 hex characters in all, the width the display code
                    // treats as a date-time. For example, hour 14 becomes "0E".
                    string starttime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayOfWeek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    //结束时间
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    dayOfWeek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string endtime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayOfWeek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The two encoded times are spliced between fixed request parts; the pickers
                    // give minute precision, and seconds are sent as zero.
                    string reqData = "010204020412000809060000010000FF0F02120000090C" + starttime + "090C" + endtime + "0100";
                    reqData1 = classID + obisStringLn + "0201" + reqData;
                }

                protocol.MeterCmd = reqData1;

                Application.DoEvents();
                // start is passed by ref, so ReadLoadProfile can clear it once no further block
                // follows.
                bool start = true;
                bool next = false;
                // count numbers the blocks from 1 and decides both the next flag and whether the
                // header is stripped.
                int count = 1;
                // Cleared before the loop so that a Stop click from an earlier read does not abort
                // this one.
                stop = false;
                // The loop ends when ReadLoadProfile sets start to false, when Stop is clicked, or
                // on an empty or "0100" reply.
                while (start)
                {
                    Application.DoEvents();
                    // Checked only between blocks, so the block in progress is always read to the
                    // end.
                    if (stop)
                    {
                        break;
                    }
                    // The first block is requested with next false and every later block with next
                    // true.
                    if (count == 1)
                        next = false;
                    else
                        next = true;

                    // data holds the block that was just received, in raw form.
                    data = protocol.ReadLoadProfile(ref start, next);
                    if (data == "" || data == null)
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                        return;
                    }
                    // This reply ends the read without adding rows.
                    if (data == "0100")
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // Only the first block starts with the record-count header, so
                    // DisplayLoadProfile_New strips it only when index is 1.
                    DisplayLoadProfile_New(data, count);
                    count++;
                }
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            finally
            {
                // Runs on every early return as well, including after a failed handshake, so the
                // port is always closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 处理状态码
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        private string GetMeterStatus(string v)
        {
            // Parses the text as a decimal byte; values outside 0–255 make Convert.ToByte throw.
            // Bits 0–2 get no label. For example, 72 gives "01001000," followed by the DST and
            // meter-cover labels.
            byte b = Convert.ToByte(v);
            string str="";
            // Zero gives the bit pattern alone, with no trailing comma.
            if (b == 0) return "00000000";
            else
            {
                str = str + Convert.ToString(b, 2).PadLeft(8,'0') + ",";
                // Labels are joined with no separator; for example, 24 gives the DST and
                // magnetic-field labels run together after "00011000,".
                if ((b & 8) == 8) str += lang.GetLanguage("DSTEnabled");
                if ((b & 16) == 16) str += lang.GetLanguage("MagneticInfluence");//"MAGNETIC_FIELDE";
                if ((b & 32) == 32) str += lang.GetLanguage("TerminalConverOpened");//"TERMINAL_COVER_OPENED";
                if ((b & 64) == 64) str += lang.GetLanguage("MeterCoverOpened");//"METER_COVER_OPENED";
                if ((b & 128) == 128) str += lang.GetLanguage("PowerFailure");//"POWER_FAILURE";

                return str;
            }
        }


        /// <summary>
        /// 显示记录
        /// </summary>
        /// <param name="data">记录数据</param>
        /// <param name="index">第几个数据块</param>
        private void DisplayLoadProfile_New(string data,int index)
        {
            string rowDatas = "";
            // Later blocks carry no header, so their data is decoded as it arrives.
            if (index == 1)
            {
                int recordNumber = Convert.ToInt16(data.Substring(2, 2), 16); //记录条数
                // A zero count in the first block adds no rows.
                if (recordNumber == 0) return;
                if (recordNumber > 0x80)
                {
                    int lengthNumber = recordNumber - 0x80;
                    // For example, with "8201F4…" lengthNumber is 2, so 4 + 4 = 8 characters are
                    // dropped.
                    data = data.Substring(4 + lengthNumber * 2);
                }
                else
                    data = data.Substring(4);
            }

            rowDatas = formatData.GetDetailData_DLMS(data);
            // Here the decoded text separates records with '&' and fields with ','.
            string[] items = rowDatas.Split('&');

            Int32 i = 0;
            for (i = 0; i < items.Length; i++)
            {
                // Taken before the add, so row numbers continue across blocks; if the first block
                // held 10 rows, the next block starts at 11.
                int rowCount = dataGridView1.Rows.Count;
                string row = items[i];
                string[] values = row.Split(',');
                // The array has one extra slot for the leading row-number column.
                string[] _itemValues = new String[(values.Length + 1)];
                int j = 0;
                for (j = 0; j < values.Length + 1; j++)
                {
                    if (j == 0)
                        _itemValues[j] = (rowCount + 1).ToString();
                    else
                    {
                        if (values[j - 1].Length != 24)//不是时间
                        {
                            // For the status column this scaled text is parsed again as a byte.
                            // The column's scaler must therefore leave a whole number from 0 to
                            // 255.
                            _itemValues[j] = GetProfileData(values[j - 1],scales[j-1],units[j-1]);
                            //是状态值
                            if (colIndex != -1 && j - 1  == colIndex)
                            {
                                _itemValues[j] = GetMeterStatus(_itemValues[j]);
                                // The comma stays at the end only when no bit from 3 to 7 is set,
                                // because labels are appended straight after it. For example, 3
                                // gives "00000011," and is shown as "00000011".
                                if (_itemValues[j].EndsWith(","))
                                    _itemValues[j] = _itemValues[j].Substring(0, _itemValues[j].Length - 1);
                            }
                        }
                        else
                        {
                            _itemValues[j] = formatData.FormatDateTime(values[j - 1], true, false);//是时间   绝对时间
                        }
                    }
                }
                // The array fills cells in order: the row number first, then one cell per field.
                dataGridView1.Rows.Add(_itemValues);
                // Keeps the most recently added row in view while blocks arrive.
                dataGridView1.CurrentCell = dataGridView1.Rows[rowCount].Cells[0];
            }
        }

        /// <summary>
        /// 按刻度换算负荷数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private string GetProfileData(string data,int scaler,string unit)
        {
            // All three branches start with Convert.ToInt64, so the raw text must be a whole
            // decimal number or the call throws.
            string value = data;
            // Units containing "h" use the meter-wide Pscaler, and all other units use the
            // per-column scaler. For example, raw 12345 with Pscaler -1 gives 1234.5, and a "k"
            // unit divides that by 1000 to 1.2345.
            if (unit.ToLower().Contains("h"))
            {
                // The unit check ignores case, so both "kWh" and "KWH" take the divide-by-1000
                // branch.
                if (unit.ToLower().Contains("k"))
                    value = ((decimal)(Convert.ToInt64(data) * System.Math.Pow(10, Pscaler)) / 1000.0M).ToString();
                else
                    value = (Convert.ToInt64(data) * System.Math.Pow(10, Pscaler)).ToString();
            }
            else
                value = (Convert.ToInt64(data) * System.Math.Pow(10, scaler)).ToString();

            return value;
        }
        #region 多语言
        /// <summary>
        /// 调用多语言
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BillingData_Load(object sender, EventArgs e)
        {
            // Raised by the Load event wired in InitializeComponent, so translated texts replace
            // the designer defaults before the control is shown.
            GetLocalLanguage();
        }

        /// <summary>
        /// 多语言代码
        /// </summary>
        private void GetLocalLanguage()
        {
            // Every caption comes from the language table by key, overwriting the fixed texts set
            // in InitializeComponent.
            this.Text = lang.GetLanguage("ReadLoadProfile_MD");
            btnReadMeter.Text = lang.GetLanguage("Read");

            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            btnExport.Text = lang.GetLanguage("Export");//"导 出";
            btnStop.Text = lang.GetLanguage("Stop");// "停止";

            gbTimeRange.Text = lang.GetLanguage("TimeRange");//"时间范围";
        }
        #endregion

        #region 导出Excel
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports the grid as it currently stands, including a partial result left by Stop
                // or by a failed read.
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
            // This handler can run during a read only because the read loop calls
            // Application.DoEvents; the loop then stops before asking for the next block.
            stop = true;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; base.Dispose still runs in every
            // case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a top bar with Read, Stop and Export, and below it a group holding
        /// the time-range selector and a read-only, full-row-select grid that fills the rest. All
        /// Data starts checked, and both pickers show day, month, year, hour and minute, the same
        /// fields the range request encodes.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowStyle = new DataGridViewCellStyle();
            this.panel2 = new Panel();
            this.btnStop = new Button();
            this.btnExport = new Button();
            this.btnReadMeter = new Button();
            this.dataGridView1 = new DataGridView();
            this.gbAll = new GroupBox();
            this.gbTimeRange = new GroupBox();
            this.dtTimeTo = new DateTimePicker();
            this.rbAllData = new RadioButton();
            this.dtTimeFrom = new DateTimePicker();
            this.rbSelectTime = new RadioButton();
            this.lbTo = new Label();
            this.panel1 = new Panel();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.gbTimeRange.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            this.panel2.Size = new Size(1065, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(133, 8);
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
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(253, 8);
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
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(13, 8);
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
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(3, 75);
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
            rowStyle.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowStyle.ForeColor = Color.Black;
            rowStyle.SelectionBackColor = Color.FromArgb(255, 224, 192);
            rowStyle.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(1059, 693);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.dataGridView1);
            this.gbAll.Controls.Add(this.gbTimeRange);
            this.gbAll.Dock = DockStyle.Fill;
            this.gbAll.Location = new Point(0, 55);
            this.gbAll.Margin = new Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new Padding(3, 4, 3, 4);
            this.gbAll.Size = new Size(1065, 772);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Dock = DockStyle.Top;
            this.gbTimeRange.Location = new Point(3, 20);
            this.gbTimeRange.Margin = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new Size(1059, 55);
            this.gbTimeRange.TabIndex = 116;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(465, 16);
            this.dtTimeTo.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(160, 23);
            this.dtTimeTo.TabIndex = 129;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new Point(23, 17);
            this.rbAllData.Margin = new Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(245, 16);
            this.dtTimeFrom.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(160, 23);
            this.dtTimeFrom.TabIndex = 128;
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new Point(182, 17);
            this.rbSelectTime.Margin = new Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(426, 19);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1065, 827);
            this.panel1.TabIndex = 3;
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
            this.Size = new Size(1065, 827);
            this.Load += new EventHandler(this.BillingData_Load);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
