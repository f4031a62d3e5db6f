/*
 * Reads a meter's load profile over a serial port, shows it in a grid, and can export it to Excel.
 * The read button takes port and meter settings from sys.cfg and shakes hands with the meter. It
 * then reads the channel list, which CreatLoadCurveGrid turns into columns while filling the
 * shared units and scales arrays. Next it requests either all records or those in the picked time
 * range, and DisplayLoadProfile_New appends each packet using those arrays. Reading stops when the
 * protocol clears its continue flag, the stop button sets the stop field, or a read fails.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Microsoft.Win32;
using PRIRALIO.CN8N503;
using Database;
using IniFiles;

namespace PRIRALIO.CN8N503
{
    public partial class ReadLoadProfile_Instant : UserControl
    {
        #region 变量定义
        /// <summary>
        /// Host form; it is cast to Main_CN8N503 each time a line is written to the log.
        /// </summary>
        private Form main;
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by btnStop_Click and polled by the packet loop in btnReadMeter_Click; the loop
        /// resets it to false before it starts.
        /// </summary>
        private bool stop = false;
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Entries are filled per channel position. A channel with no ProfileItems row gets an
        /// empty unit and scale 0.
        /// </summary>
        private string[] units = new string[50];
        /// <summary>
        /// Power-of-ten scaler per channel position, read by GetProfileData; index i matches grid
        /// column i + 1, because column 0 is the row index.
        /// </summary>
        private int[] scales = new int[50];

        #endregion
        #region 初始化
        /// <summary>
        /// The canread flag only sets the initial enabled state of the read button.
        /// </summary>
        public ReadLoadProfile_Instant(Main_CN8N503 m, bool canread)
        {
            InitializeComponent();

            main = m;
            btnReadMeter.Enabled = canread;

        }

        /// <summary>
        /// Rebuilds the grid columns from channel entries of the form "classid,obis,attribute",
        /// looking each one up in ProfileItems to get its header, unit and scaler.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            int cols = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));

            // An empty first entry means no channels were decoded, so only the Index column is
            // left.
            if(arrary[0]=="")return;

            for (int i = 0; i < cols; i++)
            {
                string sColumn = "";
                string[] subItem = arrary[i].Split(',');
                string classid = subItem[0];
                string obis =  formatData.StringToOBIS(subItem[1]);
                string attribute = subItem[2].PadLeft(2, '0');
                string strCmd = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // The class id is padded to four characters and the attribute to two, so "3"
                // becomes "0003" and "2" becomes "02" to match the stored keys; single quotes are
                // doubled before being put in the SQL text.
                strCmd = string.Format(strCmd, classid.PadLeft(4, '0').Replace("'", "''"), (obis ?? "").Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(strCmd);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string item = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // The header leaves out the bracketed unit when the stored unit is empty or
                    // the literal text "null".
                    if (unit == "null" || unit == "")
                        sColumn = item;
                    else
                        sColumn = item + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // A channel with no ProfileItems row is headed by its OBIS string, and its
                    // values are shown unscaled.
                    sColumn = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                // Column names run Columns1, Columns2, and so on, so channel i is grid column i +
                // 1.
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), sColumn);
            }
            // Freezing Columns1 keeps the first channel column in view while the user scrolls
            // sideways.
            if (cols > 0)
                dataGridView1.Columns["Columns1"].Frozen = true;
        }
        #endregion
        #region 读表按钮
        /// <summary>
        /// Runs the full read: handshake, channel list, then the data packets. The finally block
        /// resets the meter, closes the port and re-enables the button whether the try block
        /// returns early or finishes.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            
            // Each setting falls back to the default shown when sys.cfg lacks it; a non-numeric
            // baud rate or time value throws before the port is used.
            string com = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int deelay = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitting = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string meterId = iniFile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baudRate);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterId);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = deelay;
            protocol.WaittingTime = waitting;
            string errinfo = "";
            dataGridView1.Columns.Clear();
            try
            {
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure, the error text returned through errinfo is translated and
                // shown in a dialog, and nothing else is read.
                if (!protocol.ShakingHand(ref errinfo))
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errinfo));
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string revStr = string.Empty;
                string cmdStr = string.Empty;
                string classId = string.Empty;
                string obis = string.Empty; 
                revStr = "A2";
                // Class id and OBIS come from the Command_DLMS_Event row with EventID "A2"; if no
                // row exists, Rows[0] throws.
                DataTable sqlResult = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", revStr));
                classId = sqlResult.Rows[0]["ClassID"].ToString();
                obis = sqlResult.Rows[0]["Obis"].ToString();
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Turns the dotted decimal OBIS into hex, one byte per part; for example
                // "1.0.99.1.0.255" becomes "010063" + "0100FF".
                string[] arrStr = obis.Split('.');
                obis = "";
                for (int i = 0; i < arrStr.Length; i++)
                    obis += Convert.ToByte(arrStr[i]).ToString("X2");

                // The channel request and the data request both use this class id and OBIS; they
                // differ only in the suffix added after them.
                cmdStr = classId + obis + "0300";
                protocol.MeterCmd = cmdStr;
                // DoEvents lets the log and cursor changes repaint before the blocking read.
                System.Windows.Forms.Application.DoEvents();
                revStr = protocol.Read();
                if (revStr == "" || revStr == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                // The decoded reply gives one channel per '&'-separated entry.
                revStr = formatData.GetDetailData_DLMS(revStr);
                string[] channels = revStr.Split('&');
                CreatLoadCurveGrid(channels);
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                if (rbAllData.Checked)
                    cmdStr = classId + obis + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0, formatted "00" and replaced with "07"; Monday
                    // to Saturday give "01" to "06".
                    string dateofweek = ((DayOfWeek)(dtTimeFrom.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Builds the start time as hex: the year as four digits, then month, day,
                    // weekday, hour and minute as two digits each, padded with ten zeros. For
                    // example, month 12 gives "0C" and minute 30 gives "1E".
                    string longTimeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dateofweek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    dateofweek = ((DayOfWeek)(dtTimeTo.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string longTimeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dateofweek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // Wraps both encoded times in a fixed hex request block, which is sent after
                    // the "0201" suffix.
                    string subData = "01" + "02" + "04" + "020412000809060000010000FF0F02120000090C" + longTimeFrom + "090C" + longTimeTo + "0100";
                    cmdStr = classId + obis + "0201" + subData;
                }
                protocol.MeterCmd = cmdStr;
                System.Windows.Forms.Application.DoEvents();
                // ReadLoadProfile sets bLazyRead through its ref parameter, and the loop ends when
                // it comes back false.
                bool bLazyRead = true;
                bool bAgain = false;
                int nCount = 1;
                stop = false;//停止
                while (bLazyRead)
                {
                    // Pumping messages here lets a click on the stop button run and set the stop
                    // field before the next packet is read.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }  
                    // Only the first call passes bAgain as false; every later call passes true.
                    if (nCount == 1)
                        bAgain = false;
                    else
                        bAgain = true;
                    // nCount also tells DisplayLoadProfile_New whether to strip the length header,
                    // which only the first packet has.
                    revStr = protocol.ReadLoadProfile(ref bLazyRead, bAgain);
                    if (revStr == "" || revStr == null)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // A reply of exactly "0100" ends the read without the success log line.
                    if (revStr == "0100") return;
                    DisplayLoadProfile_New(revStr, nCount);
                    nCount++;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs after the failed-handshake return as well, so the meter is reset and the
                // port closed there too.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        #endregion
        #region 显示负荷曲线数据
        /// <summary>
        /// Decodes one packet into grid rows, appending after the rows already there so that later
        /// packets continue the numbering.
        /// </summary>
        private void DisplayLoadProfile_New(string data,int index)
        {
            string detailData = "";
            if (index == 1)//第一包数据
            {
                // The length byte is hex characters 2 to 3; if it is zero, the packet adds no
                // rows.
                int dataLenByte = Convert.ToInt16(data.Substring(2, 2), 16);
                if (dataLenByte == 0) return;
                // Above 0x80 the low bits give how many more length bytes follow: 0x82 means two,
                // so 4 + 2 * 2 = 8 characters are skipped. The value 0x80 itself is handled as a
                // short length.
                if (dataLenByte > 0X80)
                {
                    int lenByteNum = dataLenByte - 0X80;
                    data = data.Substring(4 + lenByteNum * 2);
                }
                else
                    data = data.Substring(4);
            }
            detailData = formatData.GetDetailData_DLMS(data);
            // Records are separated by '&' and fields within a record by ','.
            string[] arrayData = detailData.Split('&');
                for (int j = 0; j < arrayData.Length; j++)
                {
                    // Read before the add, so it serves both as the new row's number (rows + 1)
                    // and as its index.
                    int rows = dataGridView1.Rows.Count;
                    string strdata = arrayData[j];
                    string[] fields = strdata.Split(',');
                    string[] rowData = new string[fields.Length + 1];
                    for (int k = 0; k < fields.Length + 1; k++)
                    {
                        if (k == 0)
                            rowData[k] = (rows + 1).ToString();
                        else
                        {
                            // A field of exactly 24 hex characters is formatted as a date-time.
                            // Any other field is scaled using the scaler of its channel position.
                            if (fields[k - 1].Length != 24)
                            {
                                rowData[k] = GetProfileData(fields[k - 1], scales[k - 1], units[k - 1]);
                            }
                            else 
                            {
                                rowData[k] = formatData.FormatDateTime(fields[k - 1], true, false);
                            }
                        }
                    }
                    dataGridView1.Rows.Add(rowData);
                    // Moving the current cell to the new row makes the grid scroll along as rows
                    // arrive.
                    dataGridView1.CurrentCell = dataGridView1.Rows[rows].Cells[0];
                }
        }

        /// <summary>
        /// Clears the grid and decodes one whole reply, cutting the data after the length header
        /// into equal slices, one per record.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int i = 0;
            int dataLenByte = Convert.ToInt16(data.Substring(2, 2), 16);
            if (dataLenByte == 0) return;
            int lenByteNum = 0;
            if (dataLenByte > 0X80)
            {
                lenByteNum = dataLenByte - 0X80;
                // In the long form, the following lenByteNum bytes hold the record count; for
                // example, "820102" gives 0x0102 = 258.
                dataLenByte = Convert.ToInt16(data.Substring(4, lenByteNum * 2), 16);
            }
            dataGridView1.Rows.Clear();
            string strData = data.Substring(4 + lenByteNum * 2, data.Length - 4 - lenByteNum * 2);
            string detailData = string.Empty;
            // Each slice gets the same length: 400 characters over 4 records gives slices of 100.
            int subLen = strData.Length / dataLenByte;
            for (int j = 0; j < dataLenByte; j++)
            {
                detailData = strData.Substring(j * subLen, subLen);
                detailData = formatData.GetDetailData_DLMS(detailData);
                dataGridView1.Rows.Add();
                string[] fields = detailData.Split(',');
                i = 0;
                for (; i < fields.Length + 1; i++)
                {
                    if (i == 0)
                        dataGridView1.Rows[j].Cells[0].Value = (j + 1).ToString();
                    else
                    {
                        if (fields[i - 1].Length != 24)
                        {
                            dataGridView1.Rows[j].Cells[i].Value = GetProfileData(fields[i - 1], scales[i - 1], units[i - 1]);
                        }
                        else 
                        {
                            dataGridView1.Rows[j].Cells[i].Value = formatData.FormatDateTime(fields[i - 1], true, false);
                        }
                    }
                }
                dataGridView1.CurrentCell = dataGridView1.Rows[j].Cells[0];
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// A scaler of 0 returns the field text unchanged. Otherwise the field is parsed as a
        /// 64-bit integer and multiplied by 10 to the scaler, so "12345" with scaler -2 gives
        /// 123.45; non-numeric text throws.
        /// </summary>
        private string GetProfileData(string data,int scaler, string unit)
        {
            string value = data;
            if (scaler != 0)
            {
                 value = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return value;
        }
        #endregion
        #region 界面事件
        /// <summary>
        /// Applies the configured font, translates the captions, and presets the range start to one
        /// day before now.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(iniFile, this);
            GetLocalLanguage();

            // Only the start is set here; the end picker keeps whatever value it already has.
            dtTimeFrom.Value = System.DateTime.Now.AddDays(-1);
        }

        #endregion
        #region 本地语言
        /// <summary>
        /// Replaces the designer captions with text from the language table.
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
            gbAll.Text = lang.GetLanguage("TimeRange");

        }


        #endregion
        #region 导出数据
        /// <summary>
        /// Exports whatever the grid currently holds; the finally block restores the cursor even if
        /// the export throws.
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

        /// <summary>
        /// Takes effect only when the packet loop next pumps messages and checks the flag, so a
        /// read already in progress finishes first.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }
    }
}
