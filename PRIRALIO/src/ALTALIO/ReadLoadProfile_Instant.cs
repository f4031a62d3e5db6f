/*
 * Reads a meter's instant load profile over a serial DLMS link and shows it in a grid. A Read
 * click loads port and address settings from sys.cfg, shakes hands, and takes the profile's class
 * ID and OBIS from the Command_DLMS_Event row for event A2. It first reads attribute 3, the
 * captured-object list, and CreatLoadCurveGrid turns that list into columns, looking up titles,
 * units and scalers in ProfileItems. It then reads attribute 2, either the whole buffer or a
 * chosen time range, block by block, and DisplayLoadProfile_New appends each block as rows. The
 * units, scales and colIndex fields must be filled by the grid build before any block is shown,
 * and a Stop click sets a flag that the loop checks between blocks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;



namespace PRIRALIO.ALTALIO
{
    /// <summary>
    /// 类作用:负荷曲线（瞬时）
    /// </summary>
    public class ReadLoadProfile_Instant : UserControl
    {
        /// <summary>
        /// Holds the owning form, which is cast to Main_ALTALIO for every log write; the
        /// constructor takes a Main_ALTALIO, so the cast holds.
        /// </summary>
        private Form main = null;
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Set by btnStop_Click and cleared and polled by the read loop. Both run on the UI thread,
        /// and the Stop click is able to run because the loop calls DoEvents.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Used for the ProfileItems lookups when columns are built and for the Command_DLMS_Event
        /// row that names the profile.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Indexed by grid column, so at most 50 captured columns fit. A column with no
        /// ProfileItems row keeps scale 0 and is shown raw.
        /// </summary>
        private string[] units = new string[50];
        /// <summary>
        /// Runs in step with units. Entry i belongs to data field i, which is grid column i + 1,
        /// since grid column 0 holds the row number.
        /// </summary>
        private int[] scales = new int[50];
        /// <summary>
        /// Column of the status OBIS; its values go through GetMeterStatus.
        /// </summary>
        private int colIndex = -1;

        /// <summary>
        /// canread decides whether this screen may talk to the meter at all.
        /// </summary>
        public ReadLoadProfile_Instant(Main_ALTALIO m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// 根据事件配置信息组织datagridview
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // All column-dependent state is reset together. Otherwise a list with fewer columns
            // than the previous read would keep old units, scalers or a stale status column.
            dataGridView1.Columns.Clear();
            colIndex = -1;
            Array.Clear(units, 0, units.Length);
            Array.Clear(scales, 0, scales.Length);
            int dataColumn = arrary.Length;
            dataGridView1.Columns.Add("Index", "NO.");
            // An empty first entry means the meter listed no columns, and only the number column
            // is kept.
            if (arrary[0] == "") return;
            for (int i = 0; i < dataColumn; i++)
            {
                string title = "";
                // Each entry is split on commas into class ID, OBIS and attribute. An entry with
                // fewer than three fields throws at the indexing below.
                string[] strValue = arrary[i].Split(new char[] { ',' });
                string ClassID = strValue[0];
                string OBIS = formatData.StringToOBIS(strValue[1]);
                // colIndex holds the data index, not the grid column; the display code adds 1. If
                // several entries match, the last one wins.
                if (OBIS == "0.0.96.10.1.255")
                    colIndex = i;
                string attribute = strValue[2].PadLeft(2, '0');

                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";

                // Class ID and attribute are padded to match the stored text, and quotes are
                // doubled for the SQL literal.
                sql = string.Format(sql, ClassID.PadLeft(4, '0').Replace("'", "''"), OBIS.Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable dtShow = database.GetTable(sql);
                if (dtShow.Rows.Count != 0)
                {
                    string unit = dtShow.Rows[0]["Unit"].ToString();
                    // The title text comes from the language table, keyed by "proFileItem"
                    // followed by the stored Item value.
                    string cnTitle = lang.GetLanguage("proFileItem" + dtShow.Rows[0]["Item"].ToString());
                    // A stored unit of the literal text "null" is treated like an empty unit, so
                    // no brackets are added.
                    if (unit == "null" || unit == "")
                        title = cnTitle;
                    else
                        title = cnTitle + "(" + unit + ")";
                    units[i] = dtShow.Rows[0]["Unit"].ToString();
                    // The scaler is stored as text, for example "-2". Text that is not a 16-bit
                    // integer throws and stops the grid build part way.
                    scales[i] = Convert.ToInt16(dtShow.Rows[0]["Scaler"].ToString());
                }
                else
                    title = OBIS;
                // Column names count from 1, matching grid index i + 1, while the unmatched case
                // uses the raw dotted OBIS as the header.
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), title);
            }
        }

        /// <summary>
        /// 读取电表负荷曲线数据
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Settings are read from sys.cfg beside the executable. Each missing key falls back to
            // the default given as the third argument.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            string sCom = ini.ReadStrValue("COM", "COM", "COM1");
            // These values are parsed before the try block. A non-numeric entry therefore throws
            // here, before the port is set up or the button is disabled.
            int iBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol pc = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pc.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo = ini.ReadStrValue("Config", "MeterNo", "");//通讯地址      
            string sPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");//主站地址
            string sMeterAdd = ini.ReadStrValue("Config", "MeterAddr", "");//表地址
            string sPwd = ini.ReadStrValue("Config", "Password", "");//唛头密码

            // Port, addresses, password and timing are all set before ShakingHand, which is the
            // first exchange. The addresses are left-padded to at least two characters.
            pc.SetCom(sCom, iBaudRate);
            pc.SetPara(sPriAddr.PadLeft(2, '0'), sMeterAdd.PadLeft(2, '0'), sMeterNo);
            pc.Password = sPwd;
            pc.EK = null;
            pc.SleeppingTime = iSleeptime;
            pc.WaittingTime = iWaittime;

            // Receives a key from ShakingHand on failure, and that key is translated for the error
            // dialog.
            string value = "";
            // Cleared before the handshake, so a failed read leaves an empty table rather than old
            // rows.
            dataGridView1.Columns.Clear();
            try
            {

                this.Cursor = Cursors.WaitCursor;
                this.Cursor = Cursors.WaitCursor;
                // Disabled for the whole read, so a second click cannot start a nested read while
                // DoEvents is pumping messages.
                this.btnReadMeter.Enabled = false;
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!pc.ShakingHand(ref value))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pc.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(value));
                    return;
                }
                else
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                //获取负荷曲线A数据

                string newdata = string.Empty;
                string cmd = string.Empty;
                string classId = string.Empty;
                string obis = string.Empty;
                newdata = "A2";
                // Only the first matching row is used. If there is no row, Rows[0] throws, and the
                // finally block still resets the meter and closes the port.
                DataTable eventTable = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", newdata));
                classId = eventTable.Rows[0]["ClassID"].ToString();
                obis = eventTable.Rows[0]["Obis"].ToString();
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // The stored OBIS is dotted decimal, while the command needs it as hex bytes.
                string[] tmp = obis.Split(new char[] { '.' });
                obis = "";
                // Turns dotted OBIS into hex bytes. Example: "0.0.96.10.1.255" gives
                // "0000600A01FF". A part above 255 makes Convert.ToByte throw.
                for (int i = 0; i < tmp.Length; i++)
                    obis += Convert.ToByte(tmp[i]).ToString("X2");

                // Attribute 3 is read first to get the column list that builds the grid. The data
                // read below uses attribute 2, with "0201" adding the time range.
                cmd = classId + obis + "0300";
                pc.MeterCmd = cmd;
                // Lets the log text repaint before the read blocks the UI thread.
                Application.DoEvents();
                newdata = pc.Read();
                // An empty or null reply counts as failure. The return still passes through the
                // finally block.
                if (newdata == "" || newdata == null)
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pc.ReturnErrorInfo + ")\r");
                    return;
                }
                // The decoded reply is split on '&' into one entry per captured object, which is
                // the form CreatLoadCurveGrid expects.
                newdata = formatData.GetDetailData_DLMS(newdata);
                string[] detaildata = newdata.Split(new char[] { '&' });
                //组织负荷曲线A datagridview
                CreatLoadCurveGrid(detaildata);

                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                //获取负荷曲线瞬时数据
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int count = detaildata.Length;

                // With the default "all data" choice, the bare attribute-2 request asks for the
                // whole buffer, with no selector.
                if (rbAllData.Checked)
                    cmd = classId + obis + "0200";
                else
                {
                    // The From picker is read by date part. Its year must fit in four hex digits
                    // for the 24-character date to hold.
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0; this maps it to "07" so days run 01 (Monday) to
                    // 07 (Sunday). Only "00" can match, since every value is padded to two digits.
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // 12-byte date-time: 2-byte year, then month, day, weekday, hour and minute,
                    // then five zero bytes for seconds, hundredths, deviation and status. Example:
                    // 2024-03-05 14:30 (Tuesday) gives "07E8" "03" "05" "02" "0E" "1E"
                    // "0000000000".
                    string startTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    // The end date is encoded in the same way as the start, from the To picker.
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string endTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // Only the two dates vary. The "090C" before each one marks it as a 12-byte
                    // octet string, so both dates must stay exactly 24 hex chars.
                    string fullCmd = "010204020412000809060000010000FF0F02120000090C" + startTime + "090C" + endTime + "0100";
                    cmd = classId + obis + "0201" + fullCmd;
                }

                pc.MeterCmd = cmd;
                Application.DoEvents();

                // Starting true makes the loop run at least once. ReadLoadProfile updates it
                // through ref.
                bool flag = true;
                bool block = false;
                // index counts blocks from 1. The first call passes block false, and each later
                // call passes true.
                int index = 1;
                // Cleared here so a Stop click from an earlier read does not cancel this one.
                stop = false;
                while (flag)
                {
                    // DoEvents lets a Stop click run; the flag is checked before each request, so
                    // the request in progress still finishes.
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    //组织负荷曲线瞬时数据datagridview
                    if (index == 1)
                        block = false;
                    else
                        block = true;
                    // ReadLoadProfile clears flag when no more blocks follow, which ends the loop.
                    newdata = pc.ReadLoadProfile(ref flag, block);

                    // A failure here returns at once, so rows added from earlier blocks stay in
                    // the grid.
                    if (newdata == "" || newdata == null)
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pc.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // "0100" is an empty array (tag 01, count 00), so the read succeeds with no
                    // rows.
                    if (newdata == "0100")
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }

                    // index tells the display code whether this is the first block, the only one
                    // that carries the array header.
                    DisplayLoadProfile_New(newdata, index);

                    index++;

                }
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // This runs on every exit after setup, including a failed handshake and the early
                // returns in the loop, so the port is always closed.
                pc.ResetMeter();
                // The meter is reset before the port is closed, because the reset still needs the
                // open link.
                pc.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }

        }

        /// <summary>
        /// 获取电表状态从一个字节转为字符串
        /// </summary>
        private string GetMeterStatus(string v)
        {
            // v is parsed as decimal text, as GetProfileData returns it for an unscaled column.
            // Text outside 0 to 255, or with a fraction, throws.
            byte iv = Convert.ToByte(v);
            string ds = "";

            // Zero, or a value with only bits 0 to 2 set, gives a single space, never an empty
            // string.
            if (iv == 0)
                return " ";
            // Texts for the set flags are joined with no separator, in bit order 3 to 7. Example:
            // 144 (0x90) gives the MagneticInfluence text followed by the PowerFailure text.
            if ((iv & 0x08) == 8)
                ds = ds + lang.GetLanguage("DSTEnabled");
            if ((iv & 0x10) == 0x10)
                ds = ds + lang.GetLanguage("MagneticInfluence");
            if ((iv & 0x20) == 0x20)
                ds = ds + lang.GetLanguage("TerminalConverOpened");
            if ((iv & 0x40) == 0x40)
                ds = ds + lang.GetLanguage("MeterCoverOpened");
            if ((iv & 0x80) == 0x80)
                ds = ds + lang.GetLanguage("PowerFailure");
            if (ds == "")
                return " ";
            return ds;
        }

        /// <summary>
        /// 显示负荷曲线
        /// <remarks>集成版本</remarks>
        /// </summary>
        /// <param name="data"></param>
        private void DisplayLoadProfile_New(string data, int index)
        {
            string dstr = "";

            // Only the first block carries the array tag and element count in front of the
            // records; later blocks are passed on as they are.
            if (index == 1)
            {
                //将12 8E E2 7C 00 00 E2 7C 00 00 00 01 00 00 FF 0F 02 12 09 0C 07 DD 0A 03 02 1E 00 FF 84 00 00 09 0C 07 DD 09 05 05 13 10 FF 88 00 00 01 00 
                //截为12 09 0C 07 DD 0A 03 02 1E 00 FF 84 00 00 09 0C 07 DD 09 05 05 13 10 FF 88 00 00 01 00
                int bb = Convert.ToInt16(data.Substring(2, 2), 16);
                // A count of zero means the meter holds no records, so no rows are added.
                if (bb == 0) return;

                // Exactly 0x80 is not above 128, so it takes the else branch and only the two
                // header bytes are dropped.
                if (bb > 128)
                {
                    int cc = bb - 128;
                    // The second byte is a length; above 0x80 its low bits count extra length
                    // bytes that follow, and those are skipped too. Example: bb = 0x82 gives cc =
                    // 2, so the records start at hex char 4 + 4 = 8.
                    data = data.Substring(4 + +cc * 2);
                }
                else
                    data = data.Substring(4);
            }


            // The records left after the header are decoded together. '&' separates records and
            // ',' separates the fields within a record.
            dstr = formatData.GetDetailData_DLMS(data);

            string[] strs = dstr.Split(new char[] { '&' });
            int CC = 0;


            for (CC = 0; CC < strs.Length; CC++)
            {
                // Numbering comes from the current row count, so it carries on across blocks; the
                // CurrentCell assignment below scrolls to the newest row.
                int rowIndex = dataGridView1.Rows.Count;
                string str = strs[CC];
                string[] str2 = str.Split(new char[] { ',' });

                // Has one slot more than the fields, for the number column. Fields must not
                // outnumber the grid columns or the 50-entry scale table.
                string[] strCs = new string[str2.Length + 1];

                for (int j = 0; j < str2.Length + 1; j++)
                {
                    if (j == 0)
                        strCs[j] = (rowIndex + 1).ToString();
                    else
                    {
                        // 24 hex chars is a 12-byte date-time and is shown as a time; any other
                        // length is treated as a number and scaled.
                        if (str2[j - 1].Length != 24)
                        {
                            // Field position j - 1 matches capture entry j - 1, so each field gets
                            // the scaler and unit that CreatLoadCurveGrid stored for its column.
                            strCs[j] = GetProfileData(str2[j - 1], scales[j - 1], units[j - 1]);
                            //状态显示特殊处理
                            if (colIndex != -1 && j == colIndex + 1)
                            {
                                strCs[j] = GetMeterStatus(strCs[j]);
                                // Drops the last character; the " " returned when no flag is set
                                // becomes an empty cell.
                                strCs[j] = strCs[j].Substring(0, strCs[j].Length - 1);
                            }
                        }

                        else
                        {
                            // A 24-character field is a 12-byte date-time and is shown as text
                            // through FormatDateTime rather than scaled.
                            strCs[j] = formatData.FormatDateTime(str2[j - 1], true, false);
                        }
                    }

                }
                // Rows.Add fills cells from left to right, so strCs[0] lands in the number column.
                dataGridView1.Rows.Add(strCs);
                dataGridView1.CurrentCell = dataGridView1.Rows[rowIndex].Cells[0];
            }
        }

        /// <summary>
        /// 显示负荷曲线
        /// </summary>
        /// <param name="data"></param>
        private void DisplayLoadProfile(string data)
        {
            int i = 0;


            // Reads the element count from the second byte of the array header, with the same
            // short and long length rules as DisplayLoadProfile_New.
            int length = Convert.ToInt16(data.Substring(2, 2), 16);
            if (length == 0) return;

            int iLength = 0;
            if (length > 128)
            {
                iLength = length - 128;
                // In the long form, the count comes from the following iLength bytes. Example:
                // header "0182" then "0100" gives iLength 2 and a count of 256.
                length = Convert.ToInt16(data.Substring(4, iLength * 2), 16);
            }


            // Unlike DisplayLoadProfile_New, this clears all rows first, so the row index equals
            // iCount below.
            dataGridView1.Rows.Clear();

            string rtn = data.Substring(4 + iLength * 2, data.Length - 4 - iLength * 2);
            string dstr = string.Empty;
            // Each record is taken as an equal share of the remaining hex. Example: 4 records in
            // 200 characters gives 50 characters each, and integer division drops any remainder.
            int ss = rtn.Length / length;


            for (int iCount = 0; iCount < length; iCount++)
            {
                dstr = rtn.Substring(iCount * ss, ss);
                dstr = formatData.GetDetailData_DLMS(dstr);
                // An empty row is added first, and its cells are then filled by index.
                dataGridView1.Rows.Add();
                string[] str2 = dstr.Split(new char[] { ',' });

                for (i = 0; i < str2.Length + 1; i++)
                {
                    if (i == 0)
                        dataGridView1.Rows[iCount].Cells[0].Value = (iCount + 1).ToString();
                    else
                    {
                        if (str2[i - 1].Length != 24)
                        {
                            dataGridView1.Rows[iCount].Cells[i].Value = GetProfileData(str2[i - 1], scales[i - 1], units[i - 1]);
                        }
                        else
                        {
                            dataGridView1.Rows[iCount].Cells[i].Value = formatData.FormatDateTime(str2[i - 1], true, false);
                        }

                    }
                }
                dataGridView1.CurrentCell = dataGridView1.Rows[iCount].Cells[0];
                // Repaints after each row, so the grid fills in view and the scroll to the newest
                // row shows.
                Application.DoEvents();
            }
        }



        /// <summary>
        /// 计算profile item值，单位转换
        /// </summary>
        /// <param name="data"></param>
        /// <param name="scaler"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string value = data;
            // Scaler is a power of ten. Example: "12345" with scaler -2 gives 123.45. With scaler
            // 0 the text passes through unparsed; otherwise it must be an integer or ToInt64
            // throws.
            if (scaler != 0)
            {
                // The product is a double, so ToString uses the current culture's decimal
                // separator.
                value = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return value;
        }


        /// <summary>
        /// 窗体初始化界面
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            //语言初始化
            GetLocalLanguage();
        }

        /// <summary>
        /// 语言初始化
        /// </summary>
        private void GetLocalLanguage()
        {
            // Replaces the Chinese designer texts with translations. It is called from the Load
            // handler, so it runs when the control first loads.
            this.Text = lang.GetLanguage("ReadLoadProfile_Instant");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
        }
        /// <summary>
        /// 导出到excel
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports the grid as it is shown, including the number column and the formatted
                // cells.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 停止读取
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the read loop stops at its next check.
            stop = true;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container when one exists; base.Dispose takes care of the child
        /// controls.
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
        /// Builds the layout. panel1 fills the control and holds the top button bar, panel2, and
        /// gbAll. gbAll holds panel4, with the time-range group docked at its top and the grid
        /// filling the rest. It also wires the three button handlers and the Load handler.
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
            this.panel4 = new Panel();
            this.dataGridView1 = new DataGridView();
            this.gbTimeRange = new GroupBox();
            this.dtTimeTo = new DateTimePicker();
            this.rbAllData = new RadioButton();
            this.dtTimeFrom = new DateTimePicker();
            this.rbSelectTime = new RadioButton();
            this.lbTo = new Label();
            this.gbAll = new GroupBox();
            this.panel1 = new Panel();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbTimeRange.SuspendLayout();
            this.gbAll.SuspendLayout();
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
            this.panel2.Size = new Size(1060, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(133, 8);
            this.btnStop.Margin = new Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(113, 37);
            this.btnStop.TabIndex = 114;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(253, 8);
            this.btnExport.Margin = new Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(113, 37);
            this.btnExport.TabIndex = 113;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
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
            // panel4
            // 
            this.panel4.Controls.Add(this.dataGridView1);
            this.panel4.Controls.Add(this.gbTimeRange);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(3, 20);
            this.panel4.Margin = new Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(1054, 748);
            this.panel4.TabIndex = 20;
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
            this.dataGridView1.Location = new Point(0, 55);
            this.dataGridView1.Margin = new Padding(3, 4, 3, 4);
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
            this.dataGridView1.Size = new Size(1054, 693);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Dock = DockStyle.Top;
            this.gbTimeRange.Location = new Point(0, 0);
            this.gbTimeRange.Margin = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new Size(1054, 55);
            this.gbTimeRange.TabIndex = 117;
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
            // gbAll
            // 
            this.gbAll.Controls.Add(this.panel4);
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
            // ReadLoadProfile_Instant
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ReadLoadProfile_Instant";
            this.Size = new Size(1060, 827);
            this.Load += new EventHandler(this.BillingData_Load);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.gbAll.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Created in InitializeComponent. rbAllData is checked at start, and the two date pickers
        /// are read only when it is unchecked.
        /// </summary>
        private Panel panel2;
        private Button btnReadMeter;
        private Panel panel4;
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

    }
}
