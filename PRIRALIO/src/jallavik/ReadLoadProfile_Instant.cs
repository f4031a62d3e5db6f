/*
 * Reads a load profile from a meter over a serial DLMS link and shows it in a grid that can be
 * exported. btnReadMeter_Click loads port and meter settings from sys.cfg and shakes hands with
 * the meter. It then looks up the class ID and OBIS code for event "A2" and reads the
 * capture-object list, from which CreatLoadCurveGrid builds the columns and fills the per-column
 * units and scales arrays. Next it reads the buffer, either all of it or a date range, block by
 * block, and passes each block to DisplayLoadProfile_New. The stop flag set by btnStop_Click is
 * checked between blocks.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Protocol;
namespace PRIRALIO.jallavik
{
    public partial class ReadLoadProfile_Instant : UserControl
    {
        #region 自定义变量
        /// <summary>
        /// Held as Form and cast back to Main_jallavik wherever progress is written to its log.
        /// </summary>
        Form main;
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by btnStop_Click and reset at the start of each buffer read; it is only checked
        /// between blocks.
        /// </summary>
        bool stop = false;
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Indexed by capture-object position: entry i belongs to grid column i + 1, because column
        /// 0 holds the row number.
        /// </summary>
        string[] units = new string[50];
        int[] scales = new int[50];
        #endregion

        #region 初始化
        /// <summary>
        /// canread sets only the initial state of the read button; the finally block of
        /// btnReadMeter_Click re-enables it after every read.
        /// </summary>
        public ReadLoadProfile_Instant(Main_jallavik m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            
        }
        /// <summary>
        /// Each entry is "classid,obis,attribute" from the meter's capture-object list; the Index
        /// column is always added, and an empty first entry stops after it.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            int columnCout = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            if (arrary[0] == "") return;
            for (int i = 0; i < columnCout; i++)
            {
                string columName = "";
                string[] temp = arrary[i].Split(',');
                string classid = temp[0];
                string obis = formatData.StringToOBIS(temp[1]);
                string att = temp[2].PadLeft(2, '0');
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // ProfileItems stores class IDs padded to 4 characters and attributes padded to 2,
                // so the meter values are padded the same way before matching.
                sql = string.Format(sql, EscapeSql(classid.PadLeft(4, '0')), EscapeSql(obis), EscapeSql(att));
                DataTable table=database.GetTable(sql);
                if (table.Rows.Count != 0)
                {
                    string unit = table.Rows[0]["Unit"].ToString();
                    string language = lang.GetLanguage("proFileItem" + table.Rows[0]["Item"].ToString());
                    // A unit stored as the text "null" or left empty gives a header with only the
                    // localized item name; otherwise the unit is appended in parentheses.
                    if (unit == "null" || unit == "")
                        columName = language;
                    else
                        columName = language + "(" + unit + ")";

                    // Columns not found in ProfileItems get an empty unit and a scale of 0, which
                    // leaves the raw value unchanged.
                    units[i] = table.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(table.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Unmatched objects are headed by their formatted OBIS text.
                    columName = obis;
                    units[i] = "";
                    scales[i] = 0;
                }                
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), columName);
            }
            // Freezing the first data column keeps it visible while scrolling horizontally.
            if (columnCout > 0)
                dataGridView1.Columns["Columns1"].Frozen = true;
        }
        private static string EscapeSql(string value)
        {
            // Doubling single quotes lets the value sit inside a quoted SQL literal; a null value
            // is returned as null.
            return value == null ? value : value.Replace("'", "''");
        }
        #endregion

        #region 抄表过程
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inc = new IniFiles.IniFiles();
            inc.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Settings are parsed before the try block, so a non-numeric value throws before the
            // cursor or button is changed.
            string mPortName = inc.ReadStrValue("COM", "COM", "COM1");
            int mBaudrate = Convert.ToInt32(inc.ReadStrValue("COM", "BaudRate", "1200"));
            int mSleepingTime = Convert.ToInt32(inc.ReadStrValue("COM", "SleeppingTime", "200"));
            int mWaittingTime = Convert.ToInt32(inc.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol m = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            m.RS485 = Convert.ToBoolean(inc.ReadStrValue("COM", "RS485", "False"));
            string mMeterNo = inc.ReadStrValue("Config", "MeterNo", "");
            string mPriAddr = inc.ReadStrValue("Config", "PriAddr", "17");
            string mMeterAddr = inc.ReadStrValue("Config", "MeterAddr", "");
          string  password = inc.ReadStrValue("Config", "Password", "");
            m.SetCom(mPortName, mBaudrate);
            m.SetPara(mPriAddr.PadLeft(2, '0'), mMeterAddr.PadLeft(2, '0'), mMeterNo);
            m.Password = password;
            m.HLSkey = null;
            m.SleeppingTime = mSleepingTime;
            m.WaittingTime = mWaittingTime;
            string res = "";

            dataGridView1.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                
                // On handshake failure the error is logged and shown, and the finally block still
                // resets the meter and closes the port.
                if (!m.ShakingHand(ref res))
                {
                    ((Main_jallavik)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(res));
                    return;
                }
                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #region 获取配置数据

                string eventid = string.Empty;
                string cmd = string.Empty;
                string classid = string.Empty;
                string obis = string.Empty;

                eventid = "A2";
                DataTable table = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", eventid));

                // Throws if the Command_DLMS_Event table has no row for the event.
                classid = table.Rows[0]["ClassID"].ToString();
                obis = table.Rows[0]["Obis"].ToString();
                #endregion

                #region 获取通道数量
                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                string[] tem = obis.Split('.');
                obis = "";
                // Each dotted decimal part of the OBIS code becomes two hex digits, for example
                // "99" gives "63" and "255" gives "FF".
                for (int i = 0; i < tem.Length; i++)
                    obis += Convert.ToByte(tem[i]).ToString("X2");
                // The reply to this command is the capture-object list that defines the grid
                // columns, so it must be read before any data rows.
                cmd = classid + obis + "0300";
                m.MeterCmd = cmd;
                Application.DoEvents();
                res = m.Read();
                if (res == "" || res == null)
                {
                    ((Main_jallavik)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m.ReturnErrorInfo + ")\r");
                    return;
                }

                res = formatData.GetDetailData_DLMS(res);

                string[] captureObjects = res.Split('&');

                CreatLoadCurveGrid(captureObjects);
                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
                #region 获取数据

                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int count = captureObjects.Length;
                if (rbAllData.Checked)
                    cmd = classid + obis + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives 0 for Sunday, and the Replace turns that "00" into "07";
                    // Monday gives "01".
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // The timestamp is 24 hex digits: a 4-digit year, then month, day, weekday,
                    // hour and minute at 2 digits each, then ten zeros. For example, minute 30
                    // becomes "1E".
                    string start = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";


                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string end = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // Start and end are each inserted after "090C" into a fixed prefix, and "0201"
                    // replaces the "0200" used for the full buffer.
                    string str = "010204020412000809060000010000FF0F02120000090C" + start + "090C" + end + "0100";
                    cmd = classid + obis + "0201" + str;
                }
                m.MeterCmd = cmd;
                Application.DoEvents();
                bool next = true;
                bool read = false;
                int total = 1;
                stop = false;
                while (next)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    // The first ReadLoadProfile call passes false and every later call passes
                    // true; the call also updates next through ref to say whether more blocks
                    // follow.
                    if (total == 1)
                        read = false;
                    else
                        read = true;
                    res = m.ReadLoadProfile(ref next, read);
                    if (res == "" || res == null)
                    {
                        ((Main_jallavik)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // A reply of exactly "0100" ends the read without adding rows or logging
                    // success.
                    if (res == "0100")
                        return;
                    DisplayLoadProfile_New(res,total);
                    total++;
                }

                ((Main_jallavik)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

            }
            finally
            {
                // Runs on every exit path, including the early returns, so the meter is reset and
                // the port closed even after failures.
                m.ResetMeter();
                m.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Only the first block carries the length prefix; later blocks are decoded directly. Row
        /// numbers continue from the current row count, so numbering runs on across blocks.
        /// </summary>
        private void DisplayLoadProfile_New(string data,int index)
        {
            
                string newData = "";
                if (index == 1)
                {
                    // The byte at characters 2–3 is either the count or, above 128, the number of
                    // extra length bytes to skip. For example, "82" gives 130, so m = 2 and
                    // decoding starts at character 8.
                    int count = Convert.ToInt16(data.Substring(2, 2), 16);
                    if (count == 0) return;
                    if (count > 128)
                    {
                        int m = count - 128;
                        data = data.Substring(4 + m * 2);
                    }
                    else
                        data = data.Substring(4);
                }
                newData = formatData.GetDetailData_DLMS(data);
                string[] temp = newData.Split('&');
                for (int i = 0; i < temp.Length; i++)
                {
                    int tolal = dataGridView1.Rows.Count;
                    string d = temp[i];
                    string[] strs = d.Split(',');
                    string[] cells = new string[strs.Length + 1];
                    for (int j = 0; j < strs.Length + 1; j++)
                    {
                        if (j == 0)
                        {
                            cells[j] = (tolal+1).ToString();
                            continue;
                        }
                        // A 24-hex-digit field is treated as a date-time; any other field is
                        // scaled using the scaler of its column.
                        if (strs[j - 1].Length == 24)
                        {
                            cells[j] = formatData.FormatDateTime(strs[j - 1], true, false);
                        }
                        else
                        {
                            cells[j]=GetProfileData(strs[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                    dataGridView1.Rows.Add(cells);
                    // Moving the current cell to the new row scrolls the grid to the latest
                    // record.
                    dataGridView1.CurrentCell = dataGridView1.Rows[tolal].Cells[0];
                }
            
        }
        /// <summary>
        /// Decodes a whole buffer at once. It clears the grid and splits the remaining hex into
        /// count equal slices; for example, 400 characters with count 4 gives 100 characters each.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int position = 0;
            int count = Convert.ToInt16(data.Substring(2, 2), 16);
            if (count == 0) return;
            int m = 0;
            if (count > 128)
            { m = count - 128; count = Convert.ToInt16(data.Substring(4, m * 2), 16); }
            dataGridView1.Rows.Clear();
            string rowDatal = data.Substring(4 + m * 2, data.Length - 4 - m * 2);
            string newData = string.Empty;
            int length = rowDatal.Length / count;
            for (int i = 0; i < count; i++)
            {
                newData = rowDatal.Substring(i * length, length);
                newData = formatData.GetDetailData_DLMS(newData);
                dataGridView1.Rows.Add();
                string[] temp = newData.Split(',');
                for (position = 0; position < temp.Length + 1; position++)
                {
                    if (position == 0)
                        dataGridView1.Rows[i].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        if (temp[position - 1].Length == 24)
                        {
                            dataGridView1.Rows[i].Cells[position].Value = formatData.FormatDateTime(temp[position - 1], true, false);
                        }
                        else
                        {
                            dataGridView1.Rows[i].Cells[position].Value = GetProfileData(temp[position - 1], scales[position - 1], units[position - 1]);

                        }
                    }

                }
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                // Lets the grid repaint after each row.
                Application.DoEvents();  
            }
        }
        /// <summary>
        /// The value is multiplied by 10 to the power of the scaler; for example, "1234" with
        /// scaler -2 gives 12.34. With scaler 0 the raw string is returned, and otherwise the data
        /// must parse as a whole number.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string val = data;
            if (scaler != 0)
            {
                val = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return val;
        }
        #endregion

        #region 窗口事件
        private void BillingData_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles inc = new IniFiles.IniFiles();
            inc.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Font settings come from the same sys.cfg used for the port settings, and the
            // localized texts then replace the designer captions.
            FontSettingHelper.FontSettings(inc,this);
            GetLocalLanguage();
            //默认从昨天到今天
            dtTimeFrom.Value = DateTime.Now.AddDays(-1);
        }
        #endregion

        #region 多语言
        void GetLocalLanguage()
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
        #endregion

        #region 导出
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is restored in the finally block even if saving throws.
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        #endregion

        #region 停止
        private void btnStop_Click(object sender, EventArgs e)
        {
            // A read already sent is not interrupted; the loop sees the flag after its next
            // DoEvents, then breaks and logs success.
            stop = true;
        }
        #endregion
    }
}
