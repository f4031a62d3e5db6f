/*
 * A Windows Forms panel that reads a load profile from a meter over a serial DLMS link and shows
 * it in a grid that can be exported. The read button loads the port settings, shakes hands, asks
 * for the profile's column list and builds the grid columns from it. It then asks for the
 * profile's rows, either all of them or those between two picked times, and adds each reply to the
 * grid. CreatLoadCurveGrid must run before DisplayLoadProfile_New, because it fills the per-column
 * units, scalers and status-column index that the row decoding reads. The stop button sets a flag
 * that the read loop checks between chunks.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace PRIRALIO.ThreePhaseBasic
{
    public partial class ReadLoadProfile_MD : UserControl
    {
        #region  define
        /// <summary>
        /// Owning window, stored as a Form and cast to Main_ThreePhaseBasic each time a progress
        /// line is written to its log.
        /// </summary>
        private Form main;
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by btnStop_Click and reset before each read; the read loop sees it only because it
        /// calls Application.DoEvents, which lets the click be handled.
        /// </summary>
        bool stop = false;
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Unit and scaler for each captured column, indexed by capture position (grid column minus
        /// one); filled by CreatLoadCurveGrid and read when rows are formatted.
        /// </summary>
        string[] units = new string[50];
        int[] scales = new int[50];
        /// <summary>
        /// Capture position of the column whose OBIS is 0.0.96.10.1.255; its values are shown as
        /// decoded status text. -1 means no such column.
        /// </summary>
        int colIndex = -1;
        #endregion

        //constructor function
        public ReadLoadProfile_MD(Main_ThreePhaseBasic m, bool canread)
        {
            // canread decides whether the read button starts enabled.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        //create loadprofile grid
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Columns are rebuilt for every read, so the status-column index is cleared along with
            // them.
            dataGridView1.Columns.Clear();
            colIndex = -1;

            int p = arrary.Length;
            // Grid column 0 holds the running row number, so captured column m is shown in grid
            // column m + 1.
            dataGridView1.Columns.Add("Index", "Index");

            if (arrary[0] == "")
                return;

            for (int m = 0; m < p; m++)
            {
                string col = "";
                // Each entry is "classid,obis,attribute", with the OBIS in the form that
                // StringToOBIS turns into dotted text.
                string[] stemp = arrary[m].Split(',');
                string cid = stemp[0];   //classid
                string obis = formatData.StringToOBIS(stemp[1]);   //obis
                if (obis == "0.0.96.10.1.255")
                    colIndex = m;
                string att = stemp[2].PadLeft(2, '0');   //attribute

                string strSQL = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Class id is padded to four characters and the attribute to two to match the
                // ProfileItems keys, and single quotes are doubled before the values go into the
                // SQL text.
                strSQL = string.Format(strSQL, cid.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), att.Replace("'", "''"));

                DataTable tb = database.GetTable(strSQL);
                if (tb.Rows.Count != 0)
                {
                    string unit = tb.Rows[0]["Unit"].ToString();
                    string temp = lang.GetLanguage("proFileItem" + tb.Rows[0]["Item"].ToString());

                    // A stored unit of "" or the literal text "null" gives a bare localized name;
                    // otherwise the unit is added in brackets, so "kWh" gives a header such as
                    // name(kWh).
                    if (unit == "null" || unit == "")
                        col = temp;
                    else
                        col = temp + "(" + unit + ")";
                    units[m] = tb.Rows[0]["Unit"].ToString();
                    scales[m] = Convert.ToInt16(tb.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // A column with no ProfileItems row is headed by its dotted OBIS and is shown
                    // unscaled.
                    col = obis;
                    units[m] = "";
                    scales[m] = 0;
                }
                dataGridView1.Columns.Add("Columns" + (m + 1).ToString(), col);
            }
        }

        //display load profile content
        private void DisplayLoadProfile(string data)
        {
            int colCount = 0;      //table col count
            string strRead;
            int blocks = Convert.ToInt16(data.Substring(2, 2), 16);

            if (blocks == 0)
                return;

            int nLenBit = 0;

            if (blocks > 128)
            {
                nLenBit = blocks - 128;
                blocks = Convert.ToInt16(data.Substring(4, nLenBit * 2), 16);
            }
            dataGridView1.Rows.Clear();

            string strAll = data.Substring(4 + nLenBit * 2, data.Length - 4 - nLenBit * 2);

            string strTemp = string.Empty;
            int nlen = strAll.Length / blocks;

            for (int i = 0; i < blocks; i++)
            {
                strTemp = strAll.Substring(i * nlen, nlen);

                //get detail data
                strTemp = formatData.GetDetailData_DLMS(strTemp);

                //add to grid
                dataGridView1.Rows.Add();
                string[] arrary = strTemp.Split(',');
                colCount = 0;
                for (; colCount < arrary.Length + 1; colCount++)
                {
                    if (colCount == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        if (arrary[colCount - 1].Length != 24)
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[colCount].Value = GetProfileData(arrary[colCount - 1], scales[colCount - 1], units[colCount - 1]);
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[colCount].Value = formatData.FormatDateTime(arrary[colCount - 1], true, false);
                        }
                    }
                }

                //auto move to the last row
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Runs the whole read. Every early return still passes through the finally block, which
        /// resets the meter, closes the port and restores the cursor and button.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Settings come from sys.cfg in the startup folder; each read falls back to the
            // default given here when the key is not present.
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int slept = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200")); ;
            int waitt = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            //create protocol
            Protocol.Protocol _protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            _protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string meter = ini.ReadStrValue("Config", "MeterNo", "");
            string pri = ini.ReadStrValue("Config", "PriAddr", "17");
            string maddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string fPassword = ini.ReadStrValue("Config", "Password", "");

            //set communication parameter
            _protocol.SetCom(port, baudrate);
            _protocol.SetPara(pri.PadLeft(2, '0'), maddr.PadLeft(2, '0'), meter);
            _protocol.Password = fPassword;
            _protocol.EK = null;
            _protocol.SleeppingTime = slept;
            _protocol.WaittingTime = waitt;

            string strRet = "";

            //reset
            dataGridView1.Columns.Clear();

            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                //set cursor as hourglass
                this.Cursor = Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                //handshaking 
                if (!_protocol.ShakingHand(ref strRet))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + _protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strRet));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strEvent = string.Empty;
                string strLine = string.Empty;
                string strClassID = string.Empty;
                string strObis = string.Empty;

                //get channel NO
                strEvent = "A1";
                // Event "A1" in Command_DLMS_Event gives the class id and dotted OBIS of the
                // profile object; both requests below are built from them.
                DataTable tb = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", strEvent));
                strClassID = tb.Rows[0]["ClassID"].ToString();
                strObis = tb.Rows[0]["Obis"].ToString();

                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // The dotted OBIS becomes six hex bytes, one per part, so 1.2.3.4.5.255 becomes
                // 0102030405FF.
                string[] arrayTemp = strObis.Split(new char[] { '.' });
                strObis = "";
                for (int m = 0; m < arrayTemp.Length; m++)
                    strObis += Convert.ToByte(arrayTemp[m]).ToString("X2");

                // Request for attribute 3 of the object; the reply lists the captured columns that
                // become the grid headers.
                strLine = strClassID + strObis + "0300";
                _protocol.MeterCmd = strLine;
                Application.DoEvents();
                strRet = _protocol.Read();

                // An empty or null reply means the read failed; the reason is taken from
                // ReturnErrorInfo.
                if (strRet == "" || strRet == null)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + _protocol.ReturnErrorInfo + ")\r");
                    return;
                }

                //get detail data
                strRet = formatData.GetDetailData_DLMS(strRet);

                //divide
                string[] arrary = strRet.Split(new char[] { '&' });

                //generate loadprofile format
                CreatLoadCurveGrid(arrary);
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //read data
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int colCount = arrary.Length;        //table col count

                if (rbAllData.Checked)
                {
                    // Attribute 2 with no access selector asks for every stored row.
                    strLine = strClassID + strObis + "0200";
                }
                else
                {
                    int nyear = dtTimeFrom.Value.Year;
                    int nmonth = dtTimeFrom.Value.Month;
                    int nday = dtTimeFrom.Value.Day;
                    // .NET counts Sunday as 0, so "00" becomes "07" and the week runs 01 for
                    // Monday to 07 for Sunday.
                    string strDayofWeek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Builds the 12-byte date-time as 24 hex characters: year in four digits, then
                    // month, day, weekday, hour and minute, then zeros for the rest; hour 14 and
                    // minute 30 give 0E1E. Seconds are not taken from the picker.
                    string fromtime = nyear.ToString("X4") +
                                nmonth.ToString("X2") +
                                nday.ToString("X2") +
                                strDayofWeek +
                                dtTimeFrom.Value.Hour.ToString("X2") +
                                dtTimeFrom.Value.Minute.ToString("X2") +
                                "00000000" + "00";

                    nyear = dtTimeTo.Value.Year;
                    nmonth = dtTimeTo.Value.Month;
                    nday = dtTimeTo.Value.Day;
                    strDayofWeek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string endtime = nyear.ToString("X4") +
                                nmonth.ToString("X2") +
                                nday.ToString("X2") +
                                strDayofWeek +
                                dtTimeTo.Value.Hour.ToString("X2") +
                                dtTimeTo.Value.Minute.ToString("X2") +
                                "00000000" + "00";

                    // Selective-access request: after "0201" comes a range selector naming the
                    // restricting column, then the from and to times, each tagged 090C, that is a
                    // 12-byte octet string.
                    string temp2 = "01020402041200080906" + "0000010000FF0F02120000090C" + fromtime + "090C" + endtime + "0100";
                    strLine = strClassID + strObis + "0201" + temp2;
                }
                _protocol.MeterCmd = strLine;
                Application.DoEvents();

                bool blMore = true;
                bool blNext = false;
                int nCount = 1;
                stop = false;
                while (blMore)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    // The first call asks for the start of the reply; each later call asks for the
                    // next block. ReadLoadProfile clears blMore when no blocks remain.
                    if (nCount == 1)
                        blNext = false;
                    else
                        blNext = true;
                    strRet = _protocol.ReadLoadProfile(ref blMore, blNext);

                    if (strRet == "" || strRet == null)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + _protocol.ReturnErrorInfo + ")\r");
                        return;
                    }

                    // "0100" is an empty array, meaning no rows matched, so the read ends as a
                    // success without touching the grid.
                    if (strRet == "0100")
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }

                    // nCount tells the display method whether this chunk still carries the array
                    // header.
                    DisplayLoadProfile_New(strRet, nCount);
                    nCount++;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on success, failure, stop or exception, so the port is always closed and
                // the button re-enabled.
                _protocol.ResetMeter();
                _protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Turns the status byte, given as decimal text, into its 8-bit binary form, a comma, and a
        /// label for each set flag among bits 3 to 7. Zero returns "00000000" with no comma. For 24
        /// (0x18) the result is "00011000," followed by the DST and magnetic-influence labels with
        /// no separator between them. For a value with only bits 0 to 2 set, the string ends in the
        /// comma, which the caller trims.
        /// </summary>
        private string GetMeterStatus(string v)
        {
            byte bt = Convert.ToByte(v);
            string strStatus = "";
            if (bt == 0)
            {
                return "00000000";
            }
            else
            {
                strStatus += Convert.ToString(bt, 2).PadLeft(8, '0') + ",";
                if ((bt & 0x8) == 0x8)
                    strStatus += lang.GetLanguage("DSTEnabled");
                if ((bt & 0x10) == 0x10)
                    strStatus += lang.GetLanguage("MagneticInfluence");
                if ((bt & 0x20) == 0x20)
                    strStatus += lang.GetLanguage("TerminalConverOpened");
                if ((bt & 0x40) == 0x40)
                    strStatus += lang.GetLanguage("MeterCoverOpened");
                if ((bt & 0x80) == 0x80)
                    strStatus += lang.GetLanguage("PowerFailure");
                return strStatus;
            }
        }

        /// <summary>
        /// Decodes one chunk of rows and appends them. Row numbers continue from the grid's current
        /// row count, so numbering runs on across chunks.
        /// </summary>
        private void DisplayLoadProfile_New(string data, int index)
        {
            string strTemp = "";
            // Only the first chunk begins with the array tag and element count. A count byte above
            // 128 means its low bits give how many length bytes follow: 0x82 gives 2, so 4 + 2 * 2
            // = 8 hex characters are skipped. Otherwise only the 4 characters of tag and count are
            // skipped. A count of 0 adds nothing.
            if (index == 1)
            {
                int blocks = Convert.ToInt16(data.Substring(2, 2), 16);

                if (blocks == 0)
                    return;
                if (blocks > 128)
                {
                    int nLenBit = blocks - 128;
                    data = data.Substring(4 + nLenBit * 2);
                }
                else
                    data = data.Substring(4);
            }

            //get detail data
            strTemp = formatData.GetDetailData_DLMS(data);

            //add to grid
            string[] arrary = strTemp.Split(new char[] { '&' });

            int recordIndex = 0;
            recordIndex = 0;
            for (; recordIndex < arrary.Length; recordIndex++)
            {
                int count = dataGridView1.Rows.Count;
                string str = arrary[recordIndex];
                string[] arrayCols = str.Split(new char[] { ',' });

                string[] arrayValues = new string[arrayCols.Length + 1];
                int k = 0;
                for (; k < arrayCols.Length + 1; k++)
                {
                    if (k == 0)
                        arrayValues[k] = (count + 1).ToString();
                    else
                    {
                        // A 24-character field is taken to be a 12-byte date-time and formatted as
                        // one; any other field is treated as a number and scaled.
                        if (arrayCols[k - 1].Length != 24)
                        {
                            arrayValues[k] = GetProfileData(arrayCols[k - 1], scales[k - 1], units[k - 1]);
                            // The status column is first scaled like any other, then replaced by
                            // its decoded flags, with a trailing comma removed.
                            if (colIndex != -1 && k == colIndex + 1)
                            {
                                arrayValues[k] = GetMeterStatus(arrayValues[k]);
                                arrayValues[k] = arrayValues[k].TrimEnd(',');
                            }
                        }
                        else
                        {
                            arrayValues[k] = formatData.FormatDateTime(arrayCols[k - 1], true, false);
                        }
                    }
                }
                dataGridView1.Rows.Add(arrayValues);

                //auto move to the last row
                dataGridView1.CurrentCell = dataGridView1.Rows[count].Cells[0];
            }
        }

        /// <summary>
        /// A scaler of 0 returns the text unchanged. Otherwise the value must parse as a 64-bit
        /// integer and is multiplied by 10 to the scaler: "12345" with -2 gives 123.45, and with 1
        /// gives 123450.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string strTemp = data;
            if (scaler != 0)
            {
                strTemp = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return strTemp;
        }

        /// <summary>
        /// On load, the visible texts are replaced with their localized strings.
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
        /// The grid is passed as shown to SaveToExcel. The wait cursor is put back even if the
        /// export throws.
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

        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }
    }
}
