/*
 * Reads the load profile from a meter over a serial link using the library's DLMS mode and shows
 * it in a grid that the Export button can save to Excel. btnReadMeter_Click takes port, timing and
 * meter addressing from sys.cfg, shakes hands, and reads attribute 03 of the profile object.
 * CreatLoadCurveGrid turns that reply into grid columns and fills units, scales and colIndex. The
 * click handler then requests attribute 02, either the whole buffer or a time range, and loops
 * over reply frames, passing each to DisplayLoadProfile_New until no frames remain or the Stop
 * button sets the stop flag.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Protocol;

namespace PRIRALIO.JALDERA
{
    public partial class ReadLoadProfile_Instant : UserControl
    {
        /// <summary>
        /// Typed as Form, so each log call casts it back to Main_JALDERA; the constructor only
        /// accepts that type, so the casts hold.
        /// </summary>
        private Form main;
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Written by btnStop_Click and read by the frame loop in btnReadMeter_Click. Both run on
        /// the UI thread, and the flag is seen because the loop calls Application.DoEvents before
        /// each check.
        /// </summary>
        private bool stop = false;
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Indexed by capture-object position, with one slot per grid column after NO. There is
        /// room for 50 capture objects, and CreatLoadCurveGrid clears both arrays on every rebuild.
        /// </summary>
        string[] units = new string[50];
        int[] scales = new int[50];
        /// <summary>
        /// Position of the status capture object (OBIS 0.0.96.10.1.255), or -1 if the profile has
        /// none. The grid column that holds it is colIndex + 1.
        /// </summary>
        int colIndex = -1;

        /// <summary>
        /// canread only sets the starting state of the Read button.
        /// </summary>
        public ReadLoadProfile_Instant(Main_JALDERA m, bool canread)
        {
            InitializeComponent();
            main = m;

            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Each entry is "classID,obis,attribute". The OBIS value goes through StringToOBIS, and
        /// ClassID is padded to 4 characters and the attribute to 2 before both are looked up in
        /// ProfileItems. A matching row supplies the header text, unit and scaler. Without a match
        /// the header is the bare OBIS, and that column keeps unit null and scale 0, so its values
        /// are shown unscaled.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            colIndex = -1;
            Array.Clear(units, 0, units.Length);
            Array.Clear(scales, 0, scales.Length);

            int arraryLength = arrary.Length;
            dataGridView1.Columns.Add("Index", "NO.");

            // An empty first entry means there are no capture objects, so the grid is left with
            // only the NO. column.
            if (arrary[0] == "")
                return;

            for (int i = 0; i < arraryLength; i++)
            {
                string strItemDesc = "";

                // Fewer than three comma-separated fields here throws IndexOutOfRangeException.
                string[] strEvent = arrary[i].Split(',');
                string classID = strEvent[0];
                string obis = formatData.StringToOBIS(strEvent[1]);

                // Records the status column so DisplayLoadProfile_New can turn its raw byte into
                // flag text.
                if (obis == "0.0.96.10.1.255")
                    colIndex = i;

                string attribute = (strEvent[2]).PadLeft(2, '0');

                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled so the values stay inside the SQL string literals.
                strSql = string.Format(strSql, classID.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(strSql);

                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string obisDesc = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());

                    // The unit is added in parentheses only when the table holds something other
                    // than "" or the text "null".
                    if (unit == "null" || unit == "")
                        strItemDesc = obisDesc;
                    else
                        strItemDesc = obisDesc + "(" + unit + ")";

                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // Convert.ToInt16 throws if the Scaler cell is empty or not an integer.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                    strItemDesc = obis;

                dataGridView1.Columns.Add("Columns" + (i+1).ToString(), strItemDesc);

            }
        }


        /// <summary>
        /// 抄表部分
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Each missing key falls back to the default shown, for example COM1 at 1200 baud with
            // a 200 ms sleep and a 1500 ms wait.
            IniFiles.IniFiles iniFiles = new IniFiles.IniFiles();
            iniFiles.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = iniFiles.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(iniFiles.ReadStrValue("COM", "BaudRate", "1200"));

            int sleeppingtime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol myProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            myProtocol.RS485 = Convert.ToBoolean(iniFiles.ReadStrValue("COM", "RS485", "False"));
        

            string meterNo = iniFiles.ReadStrValue("Config", "MeterNo", "");
            string priAddr = iniFiles.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = iniFiles.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFiles.ReadStrValue("Config", "Password", "");

            myProtocol.SetCom(port, baudRate);
            myProtocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            myProtocol.Password = password;

            myProtocol.EK = null;
            myProtocol.SleeppingTime = sleeppingtime;
            myProtocol.WaittingTime = waittingtime;



            string strRes = "";
            // Cleared before the try, so a failed handshake leaves an empty grid rather than stale
            // data.
            dataGridView1.Columns.Clear();
            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                this.Cursor = Cursors.WaitCursor;

                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // On failure, the return still runs the finally block, which resets the meter,
                // closes the port and re-enables the button.
                if (!myProtocol.ShakingHand(ref strRes))
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure")
                       + "(" + myProtocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strRes));
                    return;

                }
                else
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    string classID = string.Empty;
                    string obis = string.Empty;
                    string cmd = string.Empty;
                    string result = string.Empty;

                    //命令ID
                    string currCmd = "A2";

                    // Needs a row for event A2 in Command_DLMS_Event; without one, Rows[0] throws.
                    string sql = string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", currCmd);
                    DataTable dt = database.GetTable(sql);
                    classID = dt.Rows[0]["ClassID"].ToString();
                    obis = dt.Rows[0]["Obis"].ToString();

                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");

                    // Each decimal OBIS group becomes two hex digits. For example, 0.0.96.10.1.255
                    // becomes 0000600A01FF.
                    string[] obisByte = obis.Split('.');
                    obis = "";

                    for (int i = 0; i < obisByte.Length; i++)
                        obis += Convert.ToByte(obisByte[i]).ToString("X2");

                    // The request is the class id, the hex OBIS, attribute 03 and 00 for no
                    // selective access. Its parsed reply is the '&'-separated capture-object list.
                    cmd = classID + obis + "0300";

                    myProtocol.MeterCmd = cmd;
                    Application.DoEvents();

                    result = myProtocol.Read();

                    if (result == "" || result == null)
                    {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + myProtocol.ReturnErrorInfo + ")\r");
                        return;
                    }

                    result = formatData.GetDetailData_DLMS(result);
                    

                    string[] strData = result.Split('&');
                    CreatLoadCurveGrid(strData);

                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                    int rows = strData.Length;

                    // Reading everything uses attribute 02 with 00. A time range uses 0201
                    // followed by the range parameters.
                    if (rbAllData.Checked)
                        cmd = classID + obis + "0200";
                    else
                    {
                        //时段标志 格式:yyyy mm dd dayofweek HH mm SS
                        //结尾:0000000000

                        int year = dtTimeFrom.Value.Year;
                        int month = dtTimeFrom.Value.Month;
                        int day = dtTimeFrom.Value.Day;

                        // DayOfWeek counts Sunday as 0, so "00" is rewritten to "07" and Monday to
                        // Saturday stay 01 to 06.
                        string dayofweek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                        // Hour 14 gives 0E and minute 30 gives 1E. With the 4-digit year and the
                        // 10-zero tail, each stamp is 24 hex characters, the same length
                        // DisplayLoadProfile_New uses to spot date-time values.
                        string logonTime = (year).ToString("X4") + month.ToString("X2") + day.ToString("X2")
                            + dayofweek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                        year = dtTimeTo.Value.Year;
                        month = dtTimeTo.Value.Month;
                        day = dtTimeTo.Value.Day;

                        dayofweek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                        string logoutTime = (year).ToString("X4") + month.ToString("X2") + day.ToString("X2")
                            + dayofweek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                        string para = "010204020412000809060000010000FF0F02120000090C" + logonTime + "090C" + logoutTime + "0100";

                        // Only dtTimeFrom and dtTimeTo are used here, and their order is not
                        // checked.
                        cmd = classID + obis + "0201" + para;
                    }

                    myProtocol.MeterCmd = cmd;
                    Application.DoEvents();

                    bool hasMoreFrames = true; //默认第一帧

                    bool isNextFrame = false;
                    int onFrame = 1;

                    // Reset before each read so an earlier Stop does not end this read at once.
                    stop = false;

                    // ReadLoadProfile updates hasMoreFrames through ref, and the loop ends when
                    // the meter reports no further frames.
                    while (hasMoreFrames)
                    {
                        Application.DoEvents();
                        if (stop)
                        {
                            break;
                        }

                        // Only the first request goes out with isNextFrame false.
                        if (onFrame == 1)
                            isNextFrame = false;
                        else
                            isNextFrame = true;

                        result = myProtocol.ReadLoadProfile(ref hasMoreFrames, isNextFrame);

                        if (result == "" || result == null)
                        {
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + myProtocol.ReturnErrorInfo + ")\r");
                            return;
                        }

                        // The reply "0100" is taken as an empty profile and counts as success.
                        if (result == "0100")//没有负荷数据
                        {
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            return;
                        }

                        // onFrame tells the display method whether the frame still carries the
                        // array header.
                        DisplayLoadProfile_New(result, onFrame);

                        onFrame++;
                    }

                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }


            }
            finally
            {
                // Runs on every exit path (failure, no data, Stop or normal end), so the port is
                // always released and the cursor restored.
                myProtocol.ResetMeter();
                myProtocol.CloseCom();

                btnReadMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        #region 显示曲线


        /// <summary>
        /// v is the decimal text of one byte, and bits 0x08 to 0x80 each add a localized flag
        /// followed by a comma. For example, 136 (0x88) gives the DST and power-failure texts. Bits
        /// 0x01 to 0x04 are ignored, so a value such as 1 returns "".
        /// </summary>
        private string GetMeterStatus(string v)
        {
            byte status = Convert.ToByte(v);
            string s = "";

            // The caller removes the last character, so this single space becomes an empty cell.
            if (status == 0)
                return " ";

            // Flags are added in rising bit order, each with a trailing comma that the caller
            // trims.
            if ((status & 0x08) == 0x08)
                s += lang.GetLanguage("DSTEnabled") + ",";
            if ((status & 0x10) == 0x10)
                s += lang.GetLanguage("MagneticInfluence") + ",";
            if ((status & 0x20) == 0x20)
                s += lang.GetLanguage("TerminalConverOpened") + ",";
            if ((status & 0x40) == 0x40)
                s += lang.GetLanguage("MeterCoverOpened") + ",";
            if ((status & 0x80) == 0x80)
                s += lang.GetLanguage("PowerFailure") + ",";

            return s;
        }


        /// <summary>
        /// Rows are added after the existing ones, so numbering and the grid both continue across
        /// frames. Records are split on '&amp;' and values on ','. Cell 0 is the running row
        /// number, and value k goes in column k+1 using scales[k] and units[k].
        /// </summary>
        private void DisplayLoadProfile_New(string data, int index)
        {
            string result = "";

            // Only the first frame begins with a type byte and an element count, and that header
            // must be skipped before parsing.
            if (index == 1)
            {
                int captureObje = Convert.ToInt16(data.Substring(2, 2), 16);
                if (captureObje == 0)
                    return;

                // A count byte above 0x80 gives the number of length bytes that follow. For
                // example, 0x82 means two more bytes, so 4 + 2*2 = 8 hex characters are dropped.
                if (captureObje > 0x80)//组帧
                {
                    int bytes = captureObje & 0x7F;
                    data = data.Substring(4 + bytes * 2);
                }
                else
                    data = data.Substring(4);
            }

            result = formatData.GetDetailData_DLMS(data);

            string[] strData = result.Split('&');

            for (int i = 0; i < strData.Length; i++)
            {
                // Taken before the add, so it is also the index of the row being built.
                int rowIndex = dataGridView1.Rows.Count;

                string arrTemp = strData[i];

                string[] item = arrTemp.Split(',');
                string[] cellData = new string[item.Length + 1];

                for (int l = 0; l < item.Length + 1; l++)
                {
                    if (l == 0)
                        cellData[l] = (rowIndex + 1).ToString();
                    else
                    {
                        // A 24-character value is treated as a 12-byte date-time stamp. Every
                        // other value is scaled as a number.
                        if (item[l - 1].Length != 24)
                        {
                            cellData[l] = GetProfileData(item[l - 1], scales[l-1], units[l-1]);

                            // The offset of 1 accounts for the NO. column. The flag text loses its
                            // trailing comma, or the lone space for status 0.
                            if(colIndex!=-1)
                                if (l == colIndex + 1)
                                {
                                    cellData[l] = GetMeterStatus(cellData[l]);
                                    if (cellData[l].Length > 0)
                                        cellData[l] = cellData[l].Substring(0, cellData[l].Length - 1);
                                }
                        }
                        else
                        {
                            cellData[l] = formatData.FormatDateTime(item[l - 1], true, false);
                            
                        }

                        
                    }
                }

                dataGridView1.Rows.Add(cellData);

                // Moving the current cell to the new row keeps the latest data in view.
                dataGridView1.CurrentCell = dataGridView1.Rows[rowIndex].Cells[0];
            }
        }

        /// <summary>
        /// Handles a whole buffer in one string and clears the grid first. It splits the data into
        /// captureObje slices of equal length, so it depends on every record encoding to the same
        /// number of characters, and it parses each slice separately.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int rowIndex = 0;

            int captureObje = Convert.ToInt16(data.Substring(2, 2), 16);
            if (captureObje == 0)
                return;

            int bytes = 0;

            if (captureObje > 0x80)//组帧
            {
                bytes = captureObje & 0x7F;
                captureObje = Convert.ToInt16(data.Substring(4, bytes * 2), 16);
            }

            dataGridView1.Rows.Clear();

            //数据
            string strData = data.Substring(4 + bytes * 2, data.Length - 4 - bytes * 2);
            string result = string.Empty;

            // A header count of 0 returns earlier, so this division is never by zero.
            int length = strData.Length / captureObje;

            for (int i = 0; i < captureObje; i++)
            {
                result = strData.Substring(i * length, length);
                result = formatData.GetDetailData_DLMS(result);

                dataGridView1.Rows.Add();

                string[] item = result.Split(',');

                for (int l = 0; l < item.Length + 1; l++)
                {
                    if (l == 0)
                        dataGridView1.Rows[rowIndex].Cells[0].Value = (rowIndex + 1).ToString();
                    else
                    {
                        if (item[l - 1].Length != 24)
                        {
                            dataGridView1.Rows[rowIndex].Cells[l].Value = GetProfileData(item[l - 1], scales[l-1], units[l-1]);
                        }
                        else
                        {
                            dataGridView1.Rows[rowIndex].Cells[l].Value = formatData.FormatDateTime(item[l - 1], true, false);
                        }
                    }
                }
                dataGridView1.CurrentCell = dataGridView1.Rows[rowIndex].Cells[0];

                rowIndex++;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// The scaler is a power of ten, so "12345" with scaler -2 gives 123.45. Scaler 0 returns
        /// the text unchanged, so non-numeric values pass through. Any other scaler needs an
        /// integer string, or Convert.ToInt64 throws.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string text = data;

            if (scaler != 0)
            {
                text = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }

            return text;
        }
        #endregion

        /// <summary>
        ///本地语言
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            // Runs on the Load event, replacing the designer's placeholder captions with localized
            // text.
            GetLocalLanguage();
        }
        /// <summary>
        /// 本地语言函数
        /// </summary>
        private void GetLocalLanguage()
        {

            // Each key is passed to Language.GetLanguage, and the result replaces the caption set
            // in the designer.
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
        /// The wait cursor is restored even if the save throws.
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

        /// <summary>
        /// Takes effect only when the frame loop next checks the flag. A frame read already in
        /// progress finishes first, and rows already shown stay in the grid.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }
    }
}
