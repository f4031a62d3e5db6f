/*
 * Reads a load profile from a DLMS meter over a serial port and shows it in a grid. A Read click
 * loads port and meter settings from sys.cfg and performs a handshake. It then requests the
 * profile's column list and builds grid headers, using units and scalers from the ProfileItems
 * table. Next it requests the data, either the whole buffer or a From/To range, and appends rows
 * frame by frame until the protocol ends the read, Stop is clicked or a read fails. The units,
 * scales and colIndex fields are shared: CreatLoadCurveGrid fills them and the display methods
 * read them, so the header step must come first.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Protocol;
using Database;
using IniFiles;
using UsbKeyApp;
using Dial;

namespace PRIRALIO.SiglePhaseDlms
{
    /// <summary>
    /// A user control hosted by Main_SiglePhaseDlms. Progress and errors go to that form's log
    /// through a cast, and failures also raise a dialog.
    /// </summary>
    public class ReadLoadProfile_MD : UserControl
    {
        #region 变量
        /// <summary>
        /// Kept as a Form but cast back to Main_SiglePhaseDlms for every log call, so the owner
        /// must really be that type.
        /// </summary>
        private Form main;
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Set by the Stop button and polled between data frames in btnReadMeter_Click. It is reset
        /// just before the data loop starts.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Used for the Command_DLMS_Event lookup that locates the profile object and for the
        /// ProfileItems lookups that name and scale the columns.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// These two arrays are indexed by profile column position. A profile with more than 50
        /// columns throws in CreatLoadCurveGrid.
        /// </summary>
        private string[] units = new string[50];
        private int[] scales = new int[50];
        /// <summary>
        /// Position in the column list of object 0.0.96.10.1.255, or -1 if that object is not
        /// captured. DisplayLoadProfile_New renders that column as status flags through
        /// GetMeterStatus.
        /// </summary>
        private int colIndex = -1;
        #endregion

        #region 控件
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
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// The owner is stored as a plain Form. Labels are localized later, in the Load handler
        /// rather than here.
        /// </summary>
        public ReadLoadProfile_MD(Main_SiglePhaseDlms m, bool canread)
        {
            InitializeComponent();
            main = m;
            // When canread is false, the user cannot start a read from this control.
            btnReadMeter.Enabled = canread;
        }

        #region 显示LP
        /// <summary>
        /// Each entry of arrary describes one captured object as "class,obis,attribute". The method
        /// resets the grid and the per-column arrays, then adds the Index column and one column per
        /// entry. Each header is the localized item name plus unit from ProfileItems, or the dotted
        /// OBIS text when no row matches.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            colIndex = -1;
            Array.Clear(units, 0, units.Length);
            Array.Clear(scales, 0, scales.Length);
            int j = arrary.Length;

            dataGridView1.Columns.Add("Index", "Index");//第1列
            // If the reply is empty, only the Index column is left.
            if (arrary[0] == "") return;
            for (int i = 0; i < j; i++)
            {
                string s = "";
                string[] temp = arrary[i].Split(',');
                string classID = temp[0];
                // StringToOBIS gives the dotted form that is compared with the status object and
                // used in the table lookup.
                string Obis = formatData.StringToOBIS(temp[1]);
                if (Obis == "0.0.96.10.1.255")
                    colIndex = i;
                string att = temp[2].PadLeft(2, '0');
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Class ID is padded to 4 characters and attribute to 2 to match the table. Single
                // quotes are doubled so the values stay inside the SQL literals.
                sql = String.Format(sql, classID.PadLeft(4, '0').Replace("'", "''"), (Obis ?? "").Replace("'", "''"), att.Replace("'", "''"));
                DataTable db = database.GetTable(sql);
                // When no row matches, units[i] stays null and scales[i] stays 0, so
                // GetProfileData passes this column's values through unscaled.
                if (db.Rows.Count != 0)
                {
                    string unit = db.Rows[0]["Unit"].ToString();
                    string item = lang.GetLanguage("proFileItem" + db.Rows[0]["Item"].ToString());
                    // When getSinglePhase gives a non-empty key for the stored OBIS, the
                    // single-phase name replaces the generic item name.
                    string obis = FormatData.getSinglePhase(db.Rows[0]["OBIS"].ToString());
                    if (obis != string.Empty)
                        item = lang.GetLanguage("ItemSinglePhase" + obis);
                    // The text "null" in the Unit column is treated the same as no unit.
                    if (unit == "null" || unit == "")
                        s = item;
                    else
                        s = item + "(" + unit + ")";
                    units[i] = db.Rows[0]["Unit"].ToString();
                    // The scaler is a power-of-ten exponent. GetProfileData applies it to every
                    // value in this column.
                    scales[i] = Convert.ToInt16(db.Rows[0]["Scaler"].ToString());
                }
                else
                    s = Obis;
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), s);
            }
        }

        /// <summary>
        /// Fills the grid from one complete array reply. It reads the record count, cuts the
        /// remaining hex into equal slices and writes each parsed record as a row, replacing any
        /// rows already present.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int i = 0;
            // The second byte is a count in BER form. At 128 or below it is the record count.
            // Above 128 its low part gives how many length bytes follow. For example, "0182000A…"
            // gives m = 0x82 = 130, so two bytes follow and 0x000A = 10 records.
            int m = Convert.ToInt16(data.Substring(2, 2), 16);
            // A zero count returns before Rows.Clear, so rows from an earlier call stay visible.
            if (m == 0)
                return;
            int lenLen = 0;     //表示长度数据字节数
            if (m > 128)
            {
                lenLen = m - 128;   //长度字节数
                m = Convert.ToInt16(data.Substring(4, lenLen * 2), 16);
            }
            dataGridView1.Rows.Clear();
            //总数据串
            string totalstr = data.Substring(4 + lenLen * 2, data.Length - 4 - lenLen * 2);
            string tempStr = string.Empty;
            // Every record is assumed to take the same number of hex characters. For example, 400
            // characters over 4 records gives 100 characters each.
            int len = totalstr.Length / m;
            for (int k = 0; k < m; k++)
            {
                tempStr = totalstr.Substring(k * len, len);
                // GetDetailData_DLMS turns one record's hex into comma-separated field values.
                tempStr = formatData.GetDetailData_DLMS(tempStr);
                dataGridView1.Rows.Add();
                string[] dataArray = tempStr.Split(',');
                // Grid column 0 holds the row number, so field i-1 goes into column i.
                for (i = 0; i < dataArray.Length + 1; i++)
                {
                    if (i == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (k + 1).ToString();
                    else
                    {
                        // A field of exactly 24 hex characters is shown as a date-time. Every
                        // other field is scaled as a number.
                        if (dataArray[i - 1].Length != 24)
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[i].Value = GetProfileData(dataArray[i - 1], scales[i - 1], units[i - 1]);//int
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[i].Value = formatData.FormatDateTime(dataArray[i - 1], true, false);//时间
                        }
                    }
                }
                // Moving the current cell scrolls the grid to the newest row. DoEvents then
                // repaints it while reading.
                dataGridView1.CurrentCell = dataGridView1.Rows[k].Cells[0];
                Application.DoEvents();
            }
        }
        #endregion

        #region Reading Method
        /// <summary>
        /// Runs the whole exchange on the UI thread in three stages: handshake, column list, then
        /// data frames. Every early return still passes through the finally block, which resets the
        /// meter, closes the port, restores the cursor and re-enables Read.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region Connect to meter
            IniFiles.IniFiles readFile = new IniFiles.IniFiles();
            readFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = readFile.ReadStrValue("COM", "COM", "COM1");
            // These settings come from sys.cfg in the startup folder, with defaults. Non-numeric
            // text throws here, before the try block.
            int baud = Convert.ToInt32(readFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTime = Convert.ToInt32(readFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WatiTime = Convert.ToInt32(readFile.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol REG = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            REG.RS485 = Convert.ToBoolean(readFile.ReadStrValue("COM", "RS485", "False"));
            string meterNumber = readFile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = readFile.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = readFile.ReadStrValue("Config", "MeterAddr", "");
            string passWord = readFile.ReadStrValue("Config", "Password", "");
            REG.SetCom(com, baud);
            // Both addresses are padded to at least two characters.
            REG.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNumber);
            REG.Password = passWord;
            REG.EK = null;
            REG.SleeppingTime = SleepTime;
            REG.WaittingTime = WatiTime;
            string message = "";
            // Headers from an earlier read are dropped before connecting, so they are already gone
            // if this read fails.
            dataGridView1.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                #region Shake Hand
                ((Main_SiglePhaseDlms)(object)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the protocol's error text is logged and the localized message is
                // shown in a dialog. The return then runs the finally block.
                if (!REG.ShakingHand(ref message))
                {
                    ((Main_SiglePhaseDlms)(object)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + REG.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(message));
                    return;
                }
                else
                {
                    ((Main_SiglePhaseDlms)(object)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                #endregion
                string cmd = string.Empty;
                string meterCmd = string.Empty;
                string classID = string.Empty;
                string obis = string.Empty;
                #region 设置要读取的LP
                // A1 is the event ID whose table row gives the class ID and OBIS of the profile
                // object to read.
                cmd = "A1";

                // The table must hold a row for this event ID. Otherwise Rows[0] throws.
                DataTable tb1 = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", cmd));
                classID = tb1.Rows[0]["ClassID"].ToString();
                obis = tb1.Rows[0]["Obis"].ToString();
                ((Main_SiglePhaseDlms)(object)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Turns the dotted OBIS into hex, two characters per part. For example,
                // "1.0.99.1.0.255" becomes "0100630100FF". Any part above 255 throws in
                // Convert.ToByte.
                string[] strTempObis = obis.Split('.');
                obis = "";
                for (int i = 0; i < strTempObis.Length; i++)
                    obis += Convert.ToByte(strTempObis[i]).ToString("X2");
                // This first request returns the column list that CreatLoadCurveGrid turns into
                // headers. The data request below reuses classID and obis, so it must follow.
                meterCmd = classID + obis + "0300";
                REG.MeterCmd = meterCmd;
                Application.DoEvents();
                cmd = REG.Read();
                if (cmd == "" || cmd == null)
                {
                    ((Main_SiglePhaseDlms)(object)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + REG.ReturnErrorInfo + ")\r");
                    return;
                }
                // The parsed column list separates captured objects with '&' and the fields of
                // each object with ','.
                cmd = formatData.GetDetailData_DLMS(cmd);
                string[] strArrary = cmd.Split('&');
                // Columns must exist before any data row is added, because units, scales and
                // colIndex are filled here.
                CreatLoadCurveGrid(strArrary);
                ((Main_SiglePhaseDlms)(object)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
                #region Read Load Profile
                ((Main_SiglePhaseDlms)(object)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                // With All data checked the plain data request is sent. Otherwise a selective
                // request is built from the two pickers.
                if (rbAllData.Checked)      //获取所有数据
                    meterCmd = classID + obis + "0200";
                else//获取时间段之内的数据
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0, so "00" is replaced by "07". Weekdays then run
                    // 01 to 07.
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each part is written in hex. A minute of 45 becomes "2D", and the year takes
                    // four hex digits. The trailing zeros fill the remaining fields.
                    string sTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week +
                        dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // sTime and eTime each come to 24 hex characters (4+2+2+2+2+2+10). This is the
                    // same length the display methods treat as a date-time field.
                    string eTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week +
                        dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The two times are spliced between a fixed prefix and suffix. The From and To
                    // pickers are used in that order as given.
                    string ss = "010204020412000809060000010000FF0F02120000090C" + sTime + "090C" + eTime + "0100";
                    meterCmd = classID + obis + "0201" + ss;
                }
                REG.MeterCmd = meterCmd;
                Application.DoEvents();
                bool bWhile = true;
                bool Contnuie = false;
                // numFrame counts frames from 1. It tells ReadLoadProfile whether to continue the
                // request and tells DisplayLoadProfile_New whether to strip the leading header.
                int numFrame = 1;
                // Cleared here so a Stop click from an earlier read does not end this one at once.
                stop = false;
                while (bWhile)
                {
                    // Pumping messages lets a Stop click run and set stop. The flag is checked
                    // only between frames, so the frame in progress still completes.
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }

                    // Only the first call starts the request. Later calls pass true to continue
                    // it. The loop ends when ReadLoadProfile clears bWhile through ref.
                    if (numFrame == 1)
                        Contnuie = false;
                    else
                        Contnuie = true;
                    cmd = REG.ReadLoadProfile(ref bWhile, Contnuie);
                    // A failure in a later frame returns at once, and rows from earlier frames
                    // stay in the grid.
                    if (cmd == "" || cmd == null)
                    {
                        ((Main_SiglePhaseDlms)(object)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + REG.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // A reply of exactly "0100" is logged as success and ends the read without
                    // adding rows.
                    if (cmd == "0100")
                    {
                        ((Main_SiglePhaseDlms)(object)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // Each frame's records are appended after the existing rows, so the grid grows
                    // across frames.
                    DisplayLoadProfile_New(cmd, numFrame);
                    numFrame++;
                }
                #endregion
                ((Main_SiglePhaseDlms)(object)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                REG.ResetMeter();
                REG.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
            #endregion
        }

        private string GetMeterStatus(string v)
        {
            // v is decimal text of one byte; a value above 255 throws. The result is the 8-bit
            // binary form, a comma, then the names of the set flags, each followed by a comma. For
            // example, 72 gives "01001000," followed by DSTEnabled and MeterCoverOpened. Bits 0 to
            // 2 are not named.
            byte stateByte = Convert.ToByte(v);
            string s = "";
            if (stateByte == 0)
                return "00000000,";
            s = s + Convert.ToString(stateByte, 2).PadLeft(8, '0') + ",";
            if ((stateByte & 8) == 8)
                s = s + lang.GetLanguage("DSTEnabled") + ",";
            if ((stateByte & 16) == 16)
                s = s + lang.GetLanguage("MagneticInfluence") + ",";
            if ((stateByte & 32) == 32)
                s = s + lang.GetLanguage("TerminalConverOpened") + ",";
            if ((stateByte & 64) == 64)
                s = s + lang.GetLanguage("MeterCoverOpened") + ",";
            if ((stateByte & 128) == 128)
                s = s + lang.GetLanguage("PowerFailure") + ",";
            return s;
        }

        /// <summary>
        /// Appends one frame's records without clearing the grid. After parsing, records are split
        /// on '&amp;' and fields on ','. Field i-1 goes into cell i, using the same 24-character
        /// date-time test as DisplayLoadProfile. Each row is built as an object array and added in
        /// one call.
        /// </summary>
        private void DisplayLoadProfile_New(string data, int index)
        {
            int i = 0;
            string tempStr = "";
            string[] dataArray;
            int j = 0;
            #region 处理数据
            // Only the first frame has its leading tag and count bytes stripped. Later frames go
            // to the parser unchanged.
            if (index == 1)//去掉总的数据
            {
                // Same BER count decoding as DisplayLoadProfile, but here it only serves to skip
                // the length bytes. Records are split by '&', not by the count. A zero count on
                // the first frame adds nothing.
                int m = Convert.ToInt16(data.Substring(2, 2), 16);
                if (m == 0)
                    return;
                int lenLen = 0;     //表示长度数据字节数
                if (m > 128)
                {
                    lenLen = m - 128;   //长度字节数
                    data = data.Substring(4 + lenLen * 2);
                }
                else
                    data = data.Substring(4);
            }
            #endregion

            tempStr = formatData.GetDetailData_DLMS(data);
            dataArray = tempStr.Split('&');
            #region 存入DATATABLE
            j = 0;
            for (j = 0; j < dataArray.Length; j++)
            {
                // Row numbers carry on from the rows already in the grid, so numbering continues
                // across frames.
                int rowIndex = dataGridView1.Rows.Count;
                string dataTemp = dataArray[j];
                string[] dataTemp2 = dataTemp.Split(',');

                object[] dataobj = new object[dataTemp2.Length + 1];
                for (i = 0; i < dataTemp2.Length + 1; i++)
                {
                    if (i == 0)
                        dataobj[i] = (rowIndex + 1).ToString();
                    else
                    {
                        if (dataTemp2[i - 1].Length != 24)
                        {
                            // The scaler and unit for field i-1 come from the arrays filled by
                            // CreatLoadCurveGrid for the same column position.
                            dataobj[i] = GetProfileData(dataTemp2[i - 1], scales[i - 1], units[i - 1]);
                            // Grid columns are shifted by one because of the Index column, so the
                            // status field sits at colIndex+1.
                            if (colIndex != -1 && i == (colIndex+1))
                            {
                                // The status field is first scaled by GetProfileData and then
                                // passed as text to GetMeterStatus, which expects decimal text of
                                // a single byte.
                                dataobj[i] = GetMeterStatus(dataobj[i].ToString());
                                // Removes the final character. For status 0 this leaves
                                // "00000000".
                                dataobj[i] = dataobj[i].ToString().Substring(0, dataobj[i].ToString().Length - 1); 
                            }
                        }
                        else
                        {
                            dataobj[i] = formatData.FormatDateTime(dataTemp2[i - 1],true,false);
                        }
                    }
                }
                dataGridView1.Rows.Add(dataobj);
                dataGridView1.CurrentCell = dataGridView1.Rows[rowIndex].Cells[0];
            }
            #endregion
        }
        #endregion

        #region 其它方法
        /// <summary>
        /// 获取数据
        /// 根据scaler来区分:小于0.则有小数
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="scaler">标度</param>
        /// <param name="unit">单位</param>
        /// <returns>格式化后的数据</returns>
        private string GetProfileData(string data, int scaler, string unit)
        {
            // Non-integer text throws when a scaler is set. Since the product is a double, its
            // text uses the current culture's decimal separator.
            string temp = data;
            if (scaler != 0)
            {
                // The raw value must be integer text. For example, 12345 with scaler -2 gives
                // 123.45. A scaler of 0 returns the text unchanged.
                temp = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return temp;
        }
        #endregion

        #region 窗体加载
        /// <summary>
        /// Handles the control's Load event. It only applies localized captions.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Replaces the designer's captions with text from Language. Grid headers are set
        /// separately by CreatLoadCurveGrid during a read.
        /// </summary>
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
        #endregion

        #region 导出文件
        /// <summary>
        /// Passes the grid as it is currently filled to the export helper. The cursor is restored
        /// even if the export throws.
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
        #endregion

        #region 停止
        /// <summary>
        /// Only raises the flag. The read loop sees it after its next DoEvents and breaks, then
        /// logs Success, and its finally block closes the port.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }
        #endregion

        #region 组件设计器生成的代码
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a top panel with the Read, Stop and Export buttons, then a group with
        /// the time-range bar above a read-only, full-row-select grid. All data starts checked, so
        /// reads request the whole buffer unless From is chosen.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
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
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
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
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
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
            rowsStyle.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = Color.Black;
            rowsStyle.SelectionBackColor = Color.FromArgb(255, 224, 192);
            rowsStyle.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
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
        #endregion
    }
}
