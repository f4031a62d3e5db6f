/*
 * Reads a meter's load profile over a serial DLMS link into a grid, one row per record, with
 * export to Excel. btnReadMeter_Click drives the exchange: it loads settings from sys.cfg,
 * handshakes, reads Pscaler, looks up the profile object for event A1 and reads its capture list,
 * which CreatLoadCurveGrid turns into columns and into the units, scales and colIndex state. It
 * then requests the buffer, whole or for the picked time range, and passes each block to
 * DisplayLoadProfile_New, which needs that state filled first. The Stop button sets a flag that
 * the read loop checks between blocks.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PRIRALIO.Properties;
using Database;

namespace PRIRALIO.ZENRATIX
{
    /// <summary>
    /// MT3000仪表负荷曲线读出
    /// </summary>
    public partial class ReadLoadProfile_MD : UserControl
    {
        /// <summary>
        /// Set only in the constructor, which takes a Main_ZENRATIX, so the as-casts used for
        /// logging get that same object back.
        /// </summary>
        private Form main = null;
        private Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// 终止读取标记
        /// </summary>
        private bool stop = false;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Power-of-ten scaler parsed from the first field of the first reply in
        /// btnReadMeter_Click; GetProfileData applies it to every column whose unit contains 'h',
        /// in place of that column's own scaler.
        /// </summary>
        int Pscaler = 0;
        /// <summary>
        /// Unit and scaler per capture position, filled by CreatLoadCurveGrid: slot i describes
        /// grid column i+1, since column 0 holds the row number. Sized for up to 50 capture
        /// entries.
        /// </summary>
        string[] units = new string[50];
        int[] scales = new int[50];
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="m"></param>
        /// <param name="canread"></param>
        public ReadLoadProfile_MD( Main_ZENRATIX m ,bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// -1 means there is no status column; DisplayLoadProfile_New decodes status bits only when
        /// this is set, at grid column colIndex + 1.
        /// </summary>
        int colIndex = -1;
        /// <summary>
        /// 动态生成Grid项
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Clearing the columns and resetting colIndex first means a capture list without the
            // status object leaves colIndex at -1, not at an earlier read's position.
            dataGridView1.Columns.Clear();
            colIndex = -1;
            int count = arrary.Length;
            dataGridView1.Columns.Add("Index", "Index");
            // An empty first entry, as from an empty reply split on '&', leaves only the Index
            // column.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < count; i++)
            {
                string headName = "";
                // Each entry is 'classId,obisHex,attribute'; temparray[1] becomes dotted OBIS text
                // so it can be matched against the status object and the ProfileItems table.
                string[] temparray = arrary[i].Split( ',' );
                string classId = temparray[0];
                string obis = formatData.StringToOBIS(temparray[1]);
                // colIndex is the zero-based capture position of the status object. It is
                // reset at the start of this method.
                if (obis == "0.0.96.10.1.255")
                    colIndex = i;
                string attribute = temparray[2].PadLeft(2, '0');

                string strsql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'"; 
                // Class ID is padded to 4 characters and attribute to 2 before lookup; single
                // quotes are doubled because the values are spliced into the SQL text.
                strsql = string.Format(strsql, classId.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));

                DataTable proItemTable = database.GetTable(strsql);

                if (proItemTable.Rows.Count != 0)
                {
                    string unit = proItemTable.Rows[0]["Unit"].ToString();
                    // Header text comes from the language table under 'proFileItem' plus the row's
                    // Item value; a Unit of 'null' or empty gives the bare name, otherwise a unit
                    // such as kWh yields 'name(kWh)'.
                    string head = lang.GetLanguage("proFileItem" + proItemTable.Rows[0]["Item"].ToString());
                    if (unit == "null" || unit == "")
                        headName = head;
                    else
                        headName = head + "(" + unit + ")";
                    // The raw Unit is stored even when it is 'null'; that string has no 'h', so
                    // GetProfileData then uses this column's own scaler.
                    units[i] = proItemTable.Rows[0]["Unit"].ToString();
                    // Convert.ToInt16 throws if Scaler is empty or not a whole number.
                    scales[i] = Convert.ToInt16(proItemTable.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Objects not found in ProfileItems are headed by their OBIS text and shown
                    // unscaled with no unit.
                    headName = obis;
                    units[i] = "";
                    scales[i] = 0;
                }

                // Columns are added in capture order, which is the field order inside each record.
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), headName);
            }
        }

        /// <summary>
        /// Fills the grid from one whole buffer reply, replacing earlier rows;
        /// DisplayLoadProfile_New is the per-block variant that appends instead.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int i = 0;
            // Characters 2–3 are the record count in hex; above 128 the low bits give how many
            // following bytes hold the real count. Example: '0182012C…' gives 0x82 = 130, so byt =
            // 2 and the count is 0x012C = 300.
            int count = Convert.ToInt16(data.Substring(2, 2), 16);
            if (count == 0)
                return;

            int byt = 0;
            if (count > 128)
            {
                byt = count - 128;
                count = Convert.ToInt16(data.Substring(4, byt*2) ,16);
            }
            dataGridView1.Rows.Clear();
            // Everything after the header is cut into count slices of equal length, so every
            // record must encode to the same number of characters; integer division drops any
            // remainder.
            string sourceData = data.Substring(4 +  byt * 2, data.Length - 4 - byt*2);
            string ss = string.Empty;
            int length = sourceData.Length / count;
            for (int ii = 0; ii < count; ii++)
            {
                ss = sourceData.Substring(ii * length, length);
                ss = formatData.GetDetailData_DLMS(ss);
                dataGridView1.Rows.Add();
                string[] tempArray = ss.Split(',');
                // i runs one past the field count because cell 0 holds the row number and field
                // i-1 goes to cell i.
                for (i = 0; i < tempArray.Length+1; i++)
                {
                    if (i == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (ii+1).ToString();
                    else
                    {
                        // A field of exactly 24 characters, the length of the time strings built
                        // in btnReadMeter_Click, is shown as a date-time; any other field is
                        // scaled as a number.
                        if (tempArray[i - 1].Length != 24)
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[i].Value = GetProfileData(tempArray[i - 1], scales[i - 1], units[i - 1]);
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[i].Value = formatData.FormatDateTime(tempArray[i - 1],true,false);
                        }
                        
                    }
                }
                // Moving the current cell scrolls to the newest row, and DoEvents repaints the
                // grid while the loop continues.
                dataGridView1.CurrentCell = dataGridView1.Rows[ii].Cells[0];
                Application.DoEvents();
            }
        }

        /// <summary>
        /// 读取负荷曲线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click( object sender, EventArgs e )
        {
            // Port, timing and meter address settings are read from sys.cfg in the application's
            // startup folder.
            IniFiles.IniFiles configIni = new IniFiles.IniFiles();
            configIni.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = configIni.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a non-numeric value throws before the
            // finally cleanup is in scope.
            int baudRate = Convert.ToInt32(configIni.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(configIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(configIni.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol clientProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            clientProtocol.RS485 = Convert.ToBoolean(configIni.ReadStrValue("COM", "RS485", "False"));

            string meterNo = configIni.ReadStrValue("Config", "MeterNo", "");
            string priAddr = configIni.ReadStrValue("Config", "PriAddr", "17");
            string addr = configIni.ReadStrValue("Config", "MeterAddr", "");
            string password = configIni.ReadStrValue("Config", "Password", "");

            clientProtocol.SetCom(com, baudRate);
            clientProtocol.SetPara(priAddr.PadLeft(2, '0'), addr.PadLeft(2, '0'), meterNo);
            clientProtocol.Password = password;
            clientProtocol.EK = null;
            clientProtocol.SleeppingTime = sleepingTime;
            clientProtocol.WaittingTime = waittingTime;

            string errInfo = "";
            // Columns are cleared before connecting, so a failed read leaves an empty grid rather
            // than the previous results.
            dataGridView1.Columns.Clear();

            try
            {
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the method returns, but the finally block still resets the
                // meter and closes the port.
                if (!clientProtocol.ShakingHand(ref errInfo))
                {
                    (main as Main_ZENRATIX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + clientProtocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errInfo));
                    return;
                }

                string reCmd = string.Empty;
                // Reads a fixed object; the first comma-separated field of the decoded reply
                // becomes Pscaler, and int.Parse throws if it is not a whole number.
                clientProtocol.MeterCmd = "00030100010800FF0300";
                reCmd = clientProtocol.Read();
                if (reCmd == "" || reCmd == null)
                {
                    (main as Main_ZENRATIX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + clientProtocol.ReturnErrorInfo + ")\r");
                    return;
                }
                else
                    reCmd = formatData.GetDetailData_DLMS(reCmd);

                string[] ObisArray = reCmd.Split(',');
                Pscaler = int.Parse(ObisArray[0]);
                (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmd = string.Empty;
                string classId = string.Empty;
                string obis = string.Empty;
                // reCmd is reused as the event ID 'A1' that selects the profile's class ID and
                // OBIS from Command_DLMS_Event; Rows[0] throws if no such row exists.
                reCmd = "A1";
                DataTable commandTable = database.GetTable( string.Format("Select * From Command_DLMS_Event Where EventID='{0}'",reCmd));
                classId = commandTable.Rows[0]["ClassID"].ToString();
                obis = commandTable.Rows[0]["Obis"].ToString();
                (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Dotted decimal OBIS is rewritten as hex bytes, e.g. '0.0.96.10.1.255' becomes
                // '0000600A01FF'; a part above 255 makes Convert.ToByte throw.
                string[] valueArray = obis.Split('.');
                obis = "";
                for (int i = 0; i < valueArray.Length; i++)
                    obis += Convert.ToByte(valueArray[i]).ToString("X2");
                // Request is class ID, hex OBIS, attribute 03, then 00; the range request below
                // replaces that 00 with 01 plus a selector. The reply lists capture entries
                // separated by '&'.
                cmd = classId + obis + "0300";
                clientProtocol.MeterCmd = cmd;
                Application.DoEvents();
                reCmd = clientProtocol.Read();

                if (reCmd == "" || reCmd == null)
                {
                    (main as Main_ZENRATIX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + clientProtocol.ReturnErrorInfo + ")\r");
                    return;
                }
                else
                    reCmd = formatData.GetDetailData_DLMS(reCmd);
                string[] attributeValues = reCmd.Split('&');
                CreatLoadCurveGrid(attributeValues);

                (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int length = attributeValues.Length;
             
                // All data asks attribute 02 with no selector; a time range asks attribute 02 with
                // a selector that carries the two picked times.
                if (rbAllData.Checked)
                    cmd = classId + obis + "0200";
                else
                {
                    // The start time is built as 24 hex characters: year in 4 digits, then month,
                    // day, weekday, hour and minute in 2 each, then ten zeros. For example hour 14
                    // and minute 30 contribute '0E1E'.
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives 0 for Sunday, so its '00' is replaced with '07'; Monday
                    // stays '01'.
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2,'0').Replace("00","07");
                    //根据时间写入时间对象的格式字符串
                    string startTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    //根据时间写入时间对象的格式字符串
                    string stopTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // Each time string is preceded by '09' '0C'; 0x0C is 12, the byte length of
                    // the 24-character time strings.
                    string selector = "0102040204" + "12000809060000010000FF0F" + "02" + "12" + "0000" + "09" + "0C" + startTime + "09" + "0C" + stopTime + "0100";
                    cmd = classId + obis + "0201" + selector;
                }
                clientProtocol.MeterCmd = cmd;
                Application.DoEvents();
                // ReadLoadProfile sets next through ref and ends the loop when no more blocks
                // follow; index counts blocks, so only the first is read with frag false and
                // parsed with its header.
                bool next = true;
                bool frag = false;
                int index = 1;

                // Reset before the loop so a Stop pressed during an earlier read does not end this
                // one at once.
                stop = false;
                while (next)
                {
                    // DoEvents lets a Stop click run; the flag is checked only here, so the block
                    // in progress is always finished first.
                    Application.DoEvents();
                    if (stop)
                    {
                        // Breaking out still logs Success below and runs the finally cleanup.
                        break;
                    }

                    if (index == 1)
                        frag = false;
                    else
                        frag = true;

                    reCmd = clientProtocol.ReadLoadProfile(ref next, frag);
         
                    if (reCmd == "" || reCmd == null)
                    {
                        (main as Main_ZENRATIX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + clientProtocol.ReturnErrorInfo + ")\r");
                        return;
                    }

                    // A reply of exactly '0100' ends the read as a success without adding rows.
                    if (reCmd == "0100")
                    {
                        (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }

                    DisplayLoadProfile_New(reCmd, index);
                    index++;
                }
                (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit, including the early returns and exceptions, so the meter is
                // reset, the port closed and the button re-enabled.
                clientProtocol.ResetMeter();
                clientProtocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Turns the status value into its 8-bit binary text, a comma, and the translated names of
        /// set bits 3–7 run together with no separator; bits 0–2 show only in the binary. Example:
        /// 72 (0x48) gives '01001000,' plus the DST and meter-cover texts.
        /// </summary>
        private string GetMeterStatus(string v)
        {
            // Convert.ToByte needs a whole number from 0 to 255, so the scaled status text must be
            // one; 0 returns eight zeros with no comma.
            byte b = Convert.ToByte(v);
            string meterStatus = "";
            if (b == 0)
                return "00000000";
            else
            {
                meterStatus += Convert.ToString(b,2).PadLeft(8,'0') + ",";
                //第4位（Bit3）代表“时区启用中”
                if ((b & 0x08) == 0x08)
                    meterStatus += lang.GetLanguage("DSTEnabled");
                //第5位（Bit4）代表“表计受磁场影响”
                if ((b & 0x10) == 0x10)
                    meterStatus += lang.GetLanguage("MagneticInfluence");
                //第6位（Bit5）代表“端子盖打开过”
                if ((b & 0x20) == 0x20)
                    meterStatus += lang.GetLanguage("TerminalConverOpened");
                //第7位（Bit6）代表“表计盖打开过”
                if ((b & 0x40) == 0x40)
                    meterStatus += lang.GetLanguage("MeterCoverOpened");
                //第8位（Bit7）代表“是否发生掉电”
                if ((b & 0x80) == 0x80)
                    meterStatus += lang.GetLanguage("PowerFailure");
                return meterStatus;
            }
        }

        /// <summary>
        /// Appends one block of buffer records to the grid; numbering continues from the current
        /// row count, so rows from later blocks follow on from earlier ones.
        /// </summary>
        private  void DisplayLoadProfile_New(string data,int index)
        {
            string formatString = "";
            // Only the first block carries the count header; it is skipped with the same
            // long-count rule as DisplayLoadProfile, and later blocks are decoded as they are.
            if (index == 1)
            {
                int count = Convert.ToInt16(data.Substring(2, 2), 16);
                if (count == 0)
                    return;

                if (count > 128)
                {
                    int byt = count - 128;
                    data = data.Substring(4 + byt * 2);
                }
                else
                    data = data.Substring(4);
            }
            
            // Decoded text separates records with '&' and fields with ','.
            formatString = formatData.GetDetailData_DLMS(data);
            string[] records = formatString.Split('&');
            int i = 0;
            for (i = 0; i < records.Length; i++)
            {
                // Read before adding, so count + 1 is this row's number and Rows[count] is the row
                // just added.
                int count = dataGridView1.Rows.Count;
                string allColumns = records[i];

                string[] columns = allColumns.Split(',');
                string[] rowValue = new string[columns.Length + 1];
                for (int j = 0; j < columns.Length + 1; j++)
                {
                    if (j == 0)
                        rowValue[j] = (count + 1).ToString();
                    else
                    {
                        if (columns[j - 1].Length != 24)
                        {
                            rowValue[j] = GetProfileData(columns[j - 1], scales[j - 1], units[j - 1]);
                            // Grid column j holds capture position j - 1, so the status object
                            // sits at colIndex + 1; its value is scaled first, then decoded, and
                            // TrimEnd drops the comma left when no named bit is set.
                            if (colIndex != -1 && j == colIndex + 1)
                            {
                                rowValue[j] = GetMeterStatus(rowValue[j]);
                                rowValue[j] = rowValue[j].TrimEnd(',');
                            }
                        }  
                        else
                        {
                            rowValue[j] = formatData.FormatDateTime(columns[j - 1], true,false);
                        }
                    }
                }
                dataGridView1.Rows.Add(rowValue);
                dataGridView1.CurrentCell = dataGridView1.Rows[count].Cells[0];
            }
        }

        /// <summary>
        /// Units containing 'h' use the shared Pscaler, and a 'k' as well divides by 1000; any
        /// other unit uses the column's scaler. Example: '12345' with Pscaler -1 and kWh gives
        /// 1234.5 / 1000 = 1.2345; '2305' with scaler -1 and unit V gives 230.5. Convert.ToInt64
        /// throws if data is not a whole number.
        /// </summary>
        private string GetProfileData(string data,int scaler,string unit)
        {
            string value=data;
            if (unit.ToLower().Contains("h"))
                if (unit.ToLower().Contains("k"))
                    value = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, Pscaler)) / 1000.0M).ToString();
                else
                    value = (Convert.ToInt64(data) * Math.Pow(10, Pscaler)).ToString();
            else                                
                value = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            return value;
        }

        /// <summary>
        /// Replaces the designer's placeholder captions with language texts when the control loads.
        /// </summary>
        private void BillingData_Load( object sender, EventArgs e )
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// 更新语言环境
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage( "ReadLoadProfile_MD" );
            btnReadMeter.Text = lang.GetLanguage( "Read" );
            rbAllData.Text = lang.GetLanguage( "AllData" );
            rbSelectTime.Text = lang.GetLanguage( "From" );
            lbTo.Text = lang.GetLanguage( "To" );
            btnExport.Text = lang.GetLanguage( "Export" );
            btnStop.Text = lang.GetLanguage( "Stop" );
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
        }

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click( object sender, EventArgs e )
        {
            try
            {
                // The wait cursor is restored in finally even if saving throws.
                Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel( dataGridView1 );
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 终止读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStop_Click( object sender, EventArgs e )
        {
            // Only raises the flag; the read loop in btnReadMeter_Click sees it on its next pass,
            // after the current block.
            stop = true;
        }
    }
}
