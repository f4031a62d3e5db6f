/*
 * Reads a load profile from a meter over DLMS and shows it in a grid. btnReadMeter_Click takes
 * port and meter settings from sys.cfg, performs the handshake, looks up the profile object stored
 * under EventID 'L1', and reads its attribute 03 list of captured items. CreatLoadCurveGrid turns
 * that list into grid columns and fills the per-column units, scales and colIndex. The click
 * handler then reads attribute 02, either all of it or a date range taken from the pickers, block
 * by block into DisplayLoadProfile_New, which uses those arrays to scale and label each value. The
 * stop flag is set by the Stop button and checked between blocks, and the Export button saves the
 * grid to Excel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Database;
using Protocol;

namespace PRIRALIO.Dutch
{
    public partial class ReadLoadProfile_Instant : UserControl
    {        
        #region Define Parameters...
        /// <summary>
        /// Stored as a Form and cast to Main_Dutch wherever progress is written to its log box.
        /// </summary>
        private Form main;
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by btnStop_Click and read by the block loop in btnReadMeter_Click, so a read ends
        /// after the current block.
        /// </summary>
        private bool stop = false;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// units and scales are indexed by capture column, set by CreatLoadCurveGrid and read back
        /// when rows are built; they hold at most 50 columns.
        /// </summary>
        string[] units = new string[50];
        int[] scales = new int[50];
        /// <summary>
        /// Position of the meter status column among the captured items, or -1 when the profile has
        /// none.
        /// </summary>
        int colIndex = -1;
        #endregion

        #region Initial ...
        /// <summary>
        /// canread decides whether the Read button starts out enabled.
        /// </summary>
        public ReadLoadProfile_Instant(Main_Dutch m,bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Each entry of arrary is "classID,OBIS,attribute", as split from the attribute 03 reply,
        /// and entry i becomes grid column i+1 after the NO. column.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            colIndex = -1;
            int length = arrary.Length;

            dataGridView1.Columns.Add("Index", "NO.");
            // An empty first entry means the meter listed no items, so only the NO. column is
            // left.
            if (arrary[0] == "") return;

            for (int i = 0; i < length; i++)
            {
                string itemString = "";
                string[] arr = arrary[i].Split(',');
                string classID = arr[0];
                string obisID = formatData.StringToOBIS(arr[1]);
                // Any of these status OBIS codes marks column i for decoding by GetMeterStatus; if
                // several match, the last one wins.
                if (obisID == "0.0.96.10.1.255" || obisID == "0.0.96.10.2.255" || obisID == "0.0.96.10.4.255" || obisID == "0.0.96.10.6.255" || obisID == "0.0.96.10.8.255" || obisID == "0.0.96.10.9.255")
                    colIndex = i;
                string attribute = arr[2].PadLeft(2, '0');
                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // The class ID is padded to 4 digits and the attribute to 2 so they match the
                // stored key, and quotes are doubled to keep the literal intact.
                strSql = string.Format(strSql, classID.PadLeft(4, '0').Replace("'", "''"), obisID.Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(strSql);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string itemnameLanguageKey = lang.GetLanguage("proFileItem0" + dt.Rows[0]["Item"].ToString());
                    string singlePhase = FormatData.getSinglePhase(dt.Rows[0]["OBIS"].ToString());
                    // For an OBIS that getSinglePhase recognises, the header text comes from the
                    // single-phase key instead of the profile item key.
                    if (singlePhase!=string.Empty)
                        itemnameLanguageKey = lang.GetLanguage("ItemSinglePhase" + singlePhase);
                    // A unit stored as the text "null" or left empty adds no bracketed suffix to
                    // the header.
                    if (unit == "null" || unit == "") itemString = itemnameLanguageKey;
                    else itemString = itemnameLanguageKey + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Items missing from ProfileItems are headed by their OBIS text, and their
                    // values are shown unscaled.
                    itemString = obisID;
                    units[i] = "";
                    scales[i] = 0;
                }

                dataGridView1.Columns.Add("Columns"+(i+1).ToString(), itemString);
            }
        }

        #endregion

        #region Events...
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COMPort = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            // Each click builds a fresh protocol object, so changes to sys.cfg take effect on the
            // next read.
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Pwd = ini.ReadStrValue("Config", "Password", "");

            p.SetCom(COMPort, BaudRate);
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            p.Password = Pwd;
            p.EK = null;
            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;

            string infor = "";
            dataGridView1.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage( "ShakeHand") + "......");
                // Nothing is read unless the handshake succeeds; the finally block still resets
                // the meter and closes the port.
                if (!p.ShakingHand( ref infor))
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(infor));
                    return;
                }
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");               
                
                string tmpCmd = string.Empty;
                string tmpStr = string.Empty;
                string classID = string.Empty;
                string obis = string.Empty;
                tmpStr = "L1";
                DataTable dtCommand = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", tmpStr));
                classID = dtCommand.Rows[0]["ClassID"].ToString();
                obis = dtCommand.Rows[0]["Obis"].ToString();
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // The dotted OBIS is rewritten as hex bytes, so 0.0.96.10.1.255 becomes
                // 0000600A01FF; obis keeps this form for the later data request.
                string[] strArray = obis.Split('.');
                obis = "";
                for (int ii = 0; ii < strArray.Length; ii++)
                    obis += Convert.ToByte(strArray[ii]).ToString("X2");
                // Attribute 03 with a trailing 00 reads the item list used to build the columns
                // before any data arrives.
                tmpCmd = classID + obis + "03" + "00";
                p.MeterCmd = tmpCmd;
                System.Windows.Forms.Application.DoEvents();
                string data = p.Read();
                if (data == "" || data == null)
                {

                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    return;
                }
                data = formatData.GetDetailData_DLMS(data);
                string[] arrayChannel = data.Split('&');
                // Columns have to exist, and units, scales and colIndex have to be filled, before
                // DisplayLoadProfile_New adds any row.
                CreatLoadCurveGrid(arrayChannel); 
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int length = arrayChannel.Length;           
               
                if (rbAllData.Checked)
                    tmpCmd = classID + obis + "02" + "00";                    
                else
                {
                    // Each date-time is written as 12 bytes: a 4-digit hex year, then month, day,
                    // weekday, hour and minute, then ten zero digits, giving the 24-character
                    // length that the display code treats as a date.
                    int Y = dtTimeFrom.Value.Year;
                    int M = dtTimeFrom.Value.Month;
                    int D = dtTimeFrom.Value.Day;
                    // DayOfWeek gives 0 for Sunday, which becomes "00" and then "07", while Monday
                    // stays "01".
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string cmdSelect1 = Y.ToString("X4") + M.ToString("X2") + D.ToString("X2") + week
                           + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    Y = dtTimeTo.Value.Year;
                    M = dtTimeTo.Value.Month;
                    D = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string cmdSelect2 = Y.ToString("X4") + M.ToString("X2") + D.ToString("X2") + week
                            + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // Selective-access block whose two 12-byte (0C) octet strings carry the From
                    // and To times from the pickers.
                    string cmdSelect =
                        "01" + "02" + "04" + "02"
                        + "04" + "12" + "0008" + "09" + "06" + "0000010000FF" + "0F" + "02" + "12" + "0000" + "09" + "0C"
                        + cmdSelect1
                        + "09" + "0C"
                        + cmdSelect2                       
                        + "0100";
                    tmpCmd = classID + obis + "0201" + cmdSelect;
                }

                p.MeterCmd = tmpCmd;
                System.Windows.Forms.Application.DoEvents();
                // ReadLoadProfile clears readMore through ref when no more blocks follow,
                // which ends the loop.
                bool readMore = true;
                // The first request goes out with nextReadFlag false, and every later block is
                // requested with it true.
                bool nextReadFlag = false;
                int iIndex = 1;
                stop = false;
                while (readMore)
                {
                    // DoEvents lets a Stop click run between blocks, and the loop checks the flag
                    // before the next request.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    if (iIndex == 1)
                        nextReadFlag = false;
                    else
                        nextReadFlag = true;
                    data = p.ReadLoadProfile(ref readMore, nextReadFlag);
                    if (data == "" || data == null)
                    {
                        
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // A reply of exactly "0100" is taken as the end of the data and logged as
                    // success.
                    if (data == "0100")
                    {
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");     
                        return;
                    }
                    DisplayLoadProfile_New(data, iIndex);
                    iIndex++;
                }
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");            
            }
            finally
            {
                // Runs on every exit path, including early returns, so the port is closed and the
                // button re-enabled.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// v is parsed as a decimal byte, and each set bit adds a comma-ended label, so 33 (0x21)
        /// gives CriticalError,ClockAdjusted, and bits 0x10 and 0x40 add nothing.
        /// </summary>
        private string GetMeterStatus(string v)
        {
            byte status = Convert.ToByte(v);
            string strstatus = "";
            if (status == 0) return "N/A,";
            if ((status & 0x01) == 0x01) strstatus += lang.GetLanguage("CriticalError") + ",";
            if ((status & 0x02) == 0x02) strstatus += lang.GetLanguage("ClockInvalid") + ",";
            if ((status & 0x04) == 0x04) strstatus += lang.GetLanguage("DataNotValid") + ",";
            if ((status & 0x08) == 0x08) strstatus += lang.GetLanguage("DSTEnabled") + ",";
            if ((status & 0x20) == 0x20) strstatus += lang.GetLanguage("ClockAdjusted") + ",";
            if ((status & 0x80) == 0x80) strstatus += lang.GetLanguage("PowerDown") + ",";
            return strstatus;
        }
        /// <summary>
        /// index is the block number, and only block 1 begins with the element count header that is
        /// skipped here.
        /// </summary>
        private void DisplayLoadProfile_New(string data, int index)
        {
            #region Display DataGridView...
            string detailData = "";
            string[] arrayPr;
            if (index == 1)
            {
                Int16 count = Convert.ToInt16(data.Substring(2, 2), 16);
                if (count == 0) return;
                // A count byte above 128 is a length prefix giving how many count bytes follow, so
                // 0x82 skips two more bytes, that is 4 + 2*2 characters from the start.
                if (count > 128)
                {
                    int hexNum = count - 128;
                    data = data.Substring(4 + hexNum * 2);
                }
                else
                    data = data.Substring(4);
            }
            detailData = this.formatData.GetDetailData_DLMS(data);
            arrayPr = detailData.Split('&');        

            for (int tmpRow = 0; tmpRow < arrayPr.Length; tmpRow++)
            {
                // The row number comes from the grid's row count, so numbering continues across
                // blocks.
                int iRow = dataGridView1.Rows.Count;
                string temp = arrayPr[tmpRow];
                string[] strArray = temp.Split(',');
                string[] strString = new string[strArray.Length+1];
                for (int m = 0; m < strArray.Length+1; m++)
                {
                    if (m == 0)
                        strString[m] = (iRow + 1).ToString();
                    else
                    {
                        // A 24-character value is shown as a date-time, and any other value goes
                        // through GetProfileData using the scale of its column.
                        if (strArray[m - 1].Length != 24)
                        {
                            strString[m] = GetProfileData(strArray[m - 1], scales[m - 1], units[m - 1]);
                            if (colIndex != -1 && m == colIndex + 1)
                            {
                                // The status text ends with a comma, which is cut off here; "N/A,"
                                // becomes "N/A".
                                strString[m] = GetMeterStatus(strString[m]);
                                if (strString[m].Length > 0)
                                    strString[m] = strString[m].Substring(0, strString[m].Length - 1);
                            }
                        }
                        else
                        {
                            strString[m] = this.formatData.FormatDateTime(strArray[m - 1], true, false);
                        }
                    }
                }
                dataGridView1.Rows.Add(strString);
                // Moving the current cell to the new row scrolls the grid to follow the rows as
                // they arrive.
                dataGridView1.CurrentCell = dataGridView1.Rows[iRow].Cells[0];
            }
            #endregion
        }
        /// <summary>
        /// Reads the count header the same way, then cuts the rest into Entries slices of equal
        /// length, so 90 characters with 3 entries gives 30 characters per row.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            #region Display DataGridView...
            int i = 0, j = 0;
            int Entries = Convert.ToInt16(data.Substring(2, 2), 16);
            if (Entries == 0) return;
            int hexNum = 0;
            if (Entries > 128)
            {
                hexNum = Entries - 128;
                Entries = Convert.ToInt16(data.Substring(4, hexNum * 2), 16);
            }
            // Clears earlier rows, so each call shows only this reply.
            dataGridView1.Rows.Clear();
            string strTemp = data.Substring(4 + hexNum * 2, data.Length - 4 - hexNum * 2);
            string strData = string.Empty;
            int TmpLength = strTemp.Length / Entries;
            for (i = 0; i < Entries; i++)
            {
                strData = strTemp.Substring(i * TmpLength, TmpLength);
                strData = formatData.GetDetailData_DLMS(strData);
                dataGridView1.Rows.Add();
                string[] strArray = strData.Split(',');
                for (j = 0; j < strArray.Length + 1; j++)
                {
                    if (j == 0)
                        dataGridView1.Rows[i].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        if (strArray[j - 1].Length != 24)
                        {
                            dataGridView1.Rows[i].Cells[j].Value = GetProfileData(strArray[j - 1], scales[j - 1], units[j - 1]);
                        }
                        else
                        {
                            dataGridView1.Rows[i].Cells[j].Value = formatData.FormatDateTime(strArray[j - 1], true, false);
                        }
                    }
                }
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                System.Windows.Forms.Application.DoEvents();
            }
            #endregion
        }
        /// <summary>
        /// With scaler 0 the text is returned unchanged; otherwise the value is parsed as Int64 and
        /// multiplied by 10^scaler, so "12345" with -2 becomes 123.45.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string str = data;
            if (scaler != 0)
            {
                str = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return str;
        }
        #endregion

        #region Language
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }
        /// <summary>
        /// Replaces the designer's fixed captions with text from the language table when the
        /// control loads.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("readInstantProfile1");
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
                // The cursor is restored in finally even if the save throws.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

       
    }
}
