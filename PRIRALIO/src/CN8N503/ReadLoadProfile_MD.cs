/*
 * Reads a meter's load profile over DLMS through a serial port and shows it in a grid. The read
 * button handler loads port and address settings from sys.cfg and handshakes. It then reads the
 * energy, voltage, current, power and demand scalers into fields, and reads the profile's capture
 * objects so that CreatLoadCurveGrid can build columns and fill the shared units and scales
 * arrays. Next it requests either every entry or a date range, and pulls blocks in a loop;
 * DisplayLoadProfile_New appends each block, converting values through GetProfileData. Columns
 * must exist before rows arrive, because conversion looks up units and scales by column position.
 * The stop button sets a flag checked between blocks, and export passes the grid to
 * ExportFileTool.SaveToExcel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Protocol;


namespace PRIRALIO.CN8N503
{
    public partial class ReadLoadProfile_MD : UserControl
    {
        /// <summary>
        /// Owning form; the read handler casts it to Main_CN8N503 every time it writes a log line.
        /// </summary>
        Form main = null;
        Language lang = new Language();
        FormatData formatData = new FormatData();

        MyDlg dlg = new MyDlg();

        /// <summary>
        /// Set by btnStop_Click and reset to false just before the block loop starts, so a press
        /// before that loop has no effect on the next read.
        /// </summary>
        bool stop = false;

        /// <summary>
        /// Queried for ProfileItems rows (column headers, units, scalers) and for the
        /// Command_DLMS_Event row that names the profile object.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Entry i describes capture object i, which is shown in grid column i+1; the arrays are
        /// sized for 50 capture objects and keep old values until CreatLoadCurveGrid overwrites
        /// them.
        /// </summary>
        string[] units = new string[50];
        int[] scales = new int[50];
        /// <summary>
        /// Scaler applied to energy values (units containing "h"); it is set from the first read
        /// after the handshake.
        /// </summary>
        int Pscaler = 0;
        /// <summary>
        /// These defaults stay in force whenever the matching read returns nothing; e.g. with
        /// iVoltageScaler -2 a raw 23012 is shown as 230.12.
        /// </summary>
        int iVoltageScaler=-2, iCurrentScaler=-2, iPowerScaler=0, iDemandScaler=0;


        /// <summary>
        /// 抄表
        /// </summary>
        /// <param name="m"></param>
        public ReadLoadProfile_MD(Main_CN8N503 m, bool canread)
        {
            InitializeComponent();

            main = m;

            // canread decides whether reading is possible at all; the read handler disables the
            // button while it runs and re-enables it in its finally block.
            btnReadMeter.Enabled = canread;
        }



        /// <summary>
        /// 创建表格
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Column 0 always holds the row number; capture object i becomes column
            // "Columns"+(i+1).
            dataGridView1.Columns.Clear();

            int count = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));

            // An empty first entry (for example, splitting an empty reply) leaves only the Index
            // column and returns without touching units or scales.
            if (arrary[0] == "")
                return;

            for (int i = 0; i < count; i++)
            {
                string tempStr = "";
                
                // Each entry is expected as "classid,obis,attribute"; the OBIS is converted with
                // StringToOBIS to match the format stored in ProfileItems.
                string[] str = arrary[i].Split(',');
                string classid = str[0];                
                string tempObis = formatData.StringToOBIS(str[1]);
                string attribute = str[2].PadLeft(2, '0');

                //遍历Profile对象各项，获取
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Class id is padded to four digits and attribute to two ("3" becomes "0003", "2"
                // becomes "02"), and single quotes are doubled before the values go into the SQL
                // text.
                sql = string.Format(sql, classid.PadLeft(4, '0').Replace("'", "''"), tempObis.Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable table = database.GetTable(sql);

                if (table.Rows.Count != 0)
                {

                    // The k prefix is added only to the header text; units[i] keeps the stored
                    // unit, so GetProfileData divides W, var and VA values by 1000 to match a
                    // header such as "Item(kW)".
                    string unit = table.Rows[0]["Unit"].ToString();
                    string item = lang.GetLanguage("proFileItem" + table.Rows[0]["Item"].ToString());

                    if (unit == "null" || unit == "")
                        tempStr = item;
                    else
                    {
                        switch (unit)
                        {
                            case "w":
                            case "W":
                            case "var":
                            case "VA":
                                unit = "k" + unit;
                                break;
                            default:
                                break;
                        }
                        tempStr = item + "(" + unit + ")";
                    }
                    units[i] = table.Rows[0]["Unit"].ToString();
                    // This scaler is used only for units that GetProfileData does not override,
                    // i.e. anything other than energy, power, current and voltage.
                    scales[i] = Convert.ToInt16(table.Rows[0]["Scaler"].ToString());
                   
                }
                else
                {
                    // Unknown capture objects show their OBIS as header; with unit "" and scale 0
                    // their values pass through GetProfileData unchanged apart from integer
                    // parsing.
                    tempStr = tempObis;
                    units[i] = "";
                    scales[i] = 0;
                }

                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), tempStr);
            }

            // Freezing Columns1 also freezes the Index column to its left, so both stay visible
            // while scrolling horizontally.
            if (count > 0)
                dataGridView1.Columns["Columns1"].Frozen = true;
            

        }

        /// <summary>
        /// 解释负荷数据
        /// </summary>
        /// <param name="data"></param>
        private void DisplayLoadProfile(string data)
        {
            int j = 0;

            // Hex chars 2–3 give the entry count; a value above 0x80 instead says how many
            // following bytes hold the count. E.g. "0182000A…" gives di 2 and count 0x000A = 10,
            // and rows start at char 8.
            int desc = Convert.ToInt16(data.Substring(2, 2), 16);//解释条数

            if (desc == 0)
                return;

            int di = 0;//数据标识符长度
            if (desc > 0x80)
            {
                di = desc - 0x80;
                desc = Convert.ToInt16(data.Substring(4, di * 2), 16);
            }

            // The remaining hex is cut into desc equal slices, so every entry must have the same
            // encoded length; e.g. 400 chars with 10 entries gives 40 chars each.
            dataGridView1.Rows.Clear();
            string newData = data.Substring(4 + di * 2, data.Length - 4 - di * 2);

            string profileData = string.Empty;

            int length = newData.Length / desc;
            for (int i = 0; i < desc; i++)
            {
                profileData = newData.Substring(i * length, length);

                profileData = formatData.GetDetailData_DLMS(profileData);

                dataGridView1.Rows.Add();
                string[] arrary = profileData.Split(',');
                // Index 0 gets the row number; a field of exactly 24 hex chars (12 bytes) is
                // formatted as a date-time, and any other field is scaled by its column's unit.
                for (j = 0; j < arrary.Length + 1; j++)
                {
                    if (j == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        if (!(arrary[j - 1].Length == 24))
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = GetProfileData(arrary[j - 1], scales[j - 1], units[j - 1]);                            
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = formatData.FormatDateTime(arrary[j - 1], true, false);
                        }
                    }

                }
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                // Lets the grid repaint after each row while the loop keeps the UI thread busy.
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
            //读取负荷纪律
            IniFiles.IniFiles INI = new IniFiles.IniFiles();
            // Settings come from sys.cfg beside the executable, with defaults COM1, 1200 baud, 200
            // ms sleep and 1500 ms wait; these conversions run before the try block, so its catch
            // does not cover a non-numeric entry.
            INI.IniFileName = Application.StartupPath + "\\sys.cfg";

            string com = INI.ReadStrValue("COM", "COM", "COM1");//通讯端口
            int baudRate = Convert.ToInt32(INI.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(INI.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitting = Convert.ToInt32(INI.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);          

            protocol.RS485 = Convert.ToBoolean(INI.ReadStrValue("COM", "RS485", "False"));

            string metterNo = INI.ReadStrValue("Config", "MeterNo", "");
            string priAdd = INI.ReadStrValue("Config", "PriAddr", "17");
            string meterAdd = INI.ReadStrValue("Config", "MeterAddr", "");
            string psw = INI.ReadStrValue("Config", "Password", "");

            protocol.SetCom(com, baudRate);
            // Both addresses are padded to two characters; the primary address defaults to "17".
            protocol.SetPara(priAdd.PadLeft(2, '0'), meterAdd.PadLeft(2, '0'), metterNo);
            protocol.Password = psw;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = waitting;

            string result = "";

            // Columns are cleared before connecting, so a failed read leaves an empty grid rather
            // than old data.
            dataGridView1.Columns.Clear();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // On failure the error is logged and shown; because the return is inside try, the
                // finally block still resets the meter and closes the port.
                if (!protocol.ShakingHand(ref result))
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");  
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");   

                #region Scaler
                string data = string.Empty;
                string meterCmd = string.Empty;
                string classid = string.Empty;
                string obis = string.Empty;

               

                // Same layout as the commands built below: class id, six OBIS bytes, attribute,
                // then a 00 byte for no selective access. Only this scaler is required; an empty
                // reply aborts the read, while the four reads that follow are optional.
                protocol.MeterCmd = "00030100010800FF0300";
                data = protocol.Read();

                if (data == "" || data == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    return;
                }
                data = formatData.GetDetailData_DLMS(data);
                string[] scalerStr = data.Split(',');

                // The first comma-separated field of the decoded reply is taken as the scaler; a
                // parse failure lands in the catch block.
                Pscaler = int.Parse(scalerStr[0]);

                data = formatData.OBISToString("1.0.32.7.0.255");
                meterCmd = "0003" + data + "0300";
                protocol.MeterCmd = meterCmd;
                data = protocol.Read();
                if (data != null && data != string.Empty)
                {
                    data = formatData.GetDetailData_DLMS(data);
                    string[] voltageStr = data.Split(',');
                    iVoltageScaler = int.Parse(voltageStr[0]);
                }
                data = formatData.OBISToString("1.0.31.7.0.255");
                meterCmd = "0003" + data + "0300";
                protocol.MeterCmd = meterCmd;
                data = protocol.Read();
                if (data != null && data != string.Empty)
                {
                    data = formatData.GetDetailData_DLMS(data);
                    string[] currentStr = data.Split(',');
                    iCurrentScaler = int.Parse(currentStr[0]);
                }
                data = formatData.OBISToString("1.0.21.7.0.255");
                meterCmd = "0003" + data + "0300";
                protocol.MeterCmd = meterCmd;
                data = protocol.Read();
                if (data != null && data != string.Empty)
                {
                    data = formatData.GetDetailData_DLMS(data);
                    string[] powerStr = data.Split(',');
                    iPowerScaler = int.Parse(powerStr[0]);
                }
                data = formatData.OBISToString("1.0.1.6.0.255");
                meterCmd = "0004" + data + "0300";
                protocol.MeterCmd = meterCmd;
                data = protocol.Read();
                if (data != null && data != string.Empty)
                {
                    data = formatData.GetDetailData_DLMS(data);
                    string[] demandStr = data.Split(',');
                    iDemandScaler = int.Parse(demandStr[0]);
                }
                #endregion
                // Event id used to look up the profile's class id and dotted OBIS; if no row
                // matches, Rows[0] throws and the catch logs it.
                data = "A1";

                DataTable table = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", data));

                classid = table.Rows[0]["ClassID"].ToString();
                obis = table.Rows[0]["Obis"].ToString();

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");

                // Dotted decimal OBIS becomes hex, one byte per part; e.g. "1.0.2.3.0.255" becomes
                // "0100020300FF".
                string[] array = obis.Split('.');
                obis = "";
                for (int i = 0; i < array.Length; i++)
                    obis += Convert.ToByte(array[i]).ToString("X2");

                // Attribute 3 returns the capture-object list; after decoding, entries are
                // separated by '&' and each one becomes a column.
                meterCmd = classid + obis + "0300";
                protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");  
                    return;
                }
                data = formatData.GetDetailData_DLMS(data);

                string[] showChannel = data.Split('&');
                CreatLoadCurveGrid(showChannel);
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");  
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");  

                // Profile
                int bookCount = showChannel.Length;

                // Attribute 2 with a 00 selector reads every entry; otherwise selector 01 is
                // followed by a range built from the two pickers.
                if (rbAllData.Checked)
                    meterCmd = classid + obis + "0200";
                else
                {
                    int iYear = dtTimeFrom.Value.Year;
                    int iMonth = dtTimeFrom.Value.Month;
                    int iDT = dtTimeFrom.Value.Day;
                    // Weekday is written as a two-digit number with Sunday changed from 00 to 07;
                    // Monday stays "01".
                    string iWeek = ((DayOfWeek)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                    // A 12-byte date-time: 2-byte year, then month, day, weekday, hour and minute
                    // bytes, then five zero bytes for seconds, hundredths, deviation and status.
                    // E.g. month 12 gives "0C" and hour 13 gives "0D".
                    string sindate = iYear.ToString("X4") + iMonth.ToString("X2") + iDT.ToString("X2") + iWeek + dtTimeFrom.Value.Hour.ToString("X2")
                        + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000" ;

                    iYear = dtTimeTo.Value.Year;
                    iMonth = dtTimeTo.Value.Month;
                    iDT = dtTimeTo.Value.Day;
                    iWeek = ((DayOfWeek)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                    string eindate = iYear.ToString("X4") + iMonth.ToString("X2") + iDT.ToString("X2") + iWeek + dtTimeTo.Value.Hour.ToString("X2")
                        + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";


                    // Each boundary is inserted after "090C", which precedes exactly the 24 hex
                    // chars built above.
                    string rangeDescri = "010204020412000809060000010000FF0F02120000090C" + sindate + "090C" + eindate + "0100";
                    meterCmd = classid + obis + "0201" + rangeDescri;

                }
                protocol.MeterCmd = meterCmd;
                Application.DoEvents();

                // The first call passes first=false and every later call passes true;
                // ReadLoadProfile sets hasNext to end the loop.
                bool hasNext = true;
                bool first = false;
                int icount = 1;
                stop = false;

                while (hasNext)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }

                    if (icount == 1)
                        first = false;
                    else
                        first = true;

                    // An empty reply logs a failure and aborts, while "0100" returns silently
                    // without a success line; rows already added stay in the grid.
                    data = protocol.ReadLoadProfile(ref hasNext, first);

                    if (data == "" || data == null)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");  
                        return;
                    }
                    if (data == "0100")
                    {
                        return;
                    }

                    // 解释数据
                    DisplayLoadProfile_New(data, icount);
                    // icount tells DisplayLoadProfile_New to strip the array header only from the
                    // first block.
                    icount++;
                }


                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");  
            }
            catch (Exception ex)
            {
               ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ParseDataError") + ex.Message + "\r");  
            }
            finally
            {
                // Runs on every exit from try, including the early returns, so the port is always
                // closed and the button re-enabled.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

        }

        /// <summary>
        /// 解释负荷数据
        /// </summary>
        /// <param name="data"></param>
        private void DisplayLoadProfile_New(string data, int index)
        {
            string temp = "";


            // Only the first block carries the header, and its count byte is skipped; above 0x80
            // the extra length bytes go too (e.g. "0182…" drops 8 chars). A count of 0 adds no
            // rows.
            if (index == 1)
            {
                int desc = Convert.ToInt16(data.Substring(2, 2), 16);//解释条数
                if (desc == 0)
                    return;
                if (desc > 0x80)
                {
                    int di = desc - 0x80;
                    data = data.Substring(4 + di * 2);
                }
                else
                    data = data.Substring(4);
            }

            // Decoded entries are separated by '&', and fields within an entry by ','.
            temp = formatData.GetDetailData_DLMS(data);

            string[] arrayAll = temp.Split('&');

            for (int loop = 0; loop < arrayAll.Length; loop++)
            {
                // Numbering continues from rows already present, so after a block of 96 rows the
                // next block starts at 97.
                int iIndex = dataGridView1.Rows.Count;
                string item = arrayAll[loop];
                string[] arrary = item.Split(',');

                string[] sRow = new string[arrary.Length + 1];

                for (int j = 0; j < arrary.Length + 1; j++)
                {
                    if (j == 0)
                        sRow[j] = (iIndex + 1).ToString();
                    else
                    {
                        // Same rule as DisplayLoadProfile: 24-char fields are date-times,
                        // everything else is scaled by its column's unit and scaler.
                        if (!(arrary[j - 1].Length == 24))
                        {
                            sRow[j] = GetProfileData(arrary[j - 1], scales[j - 1], units[j - 1]);
                        }
                        else
                        {
                            sRow[j] = formatData.FormatDateTime(arrary[j - 1], true, false);
                        }
                    }

                }
                dataGridView1.Rows.Add(sRow);
                // Moving the current cell scrolls the grid to the newest row.
                dataGridView1.CurrentCell = dataGridView1.Rows[iIndex].Cells[0];
            }


        }

        /// <summary>
        /// 获取负荷数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="scaler"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        private string GetProfileData(string data, int scaler, string unit)
        {
            // data must parse as Int64; the unit picks which scaler applies and whether to divide
            // by 1000.
            string temp = data;
            // Energy units use Pscaler, and units that also contain k are divided by 1000; e.g.
            // raw 12345 with Pscaler 0 shows as 12.345 for kWh.
            if (unit.ToLower().Contains("h"))
                if (unit.ToLower().Contains("k"))
                    temp = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, (double)Pscaler)) / 1000.0m).ToString();
                else
                    temp = (Convert.ToInt64(data) * Math.Pow(10, (double)Pscaler)).ToString();
            else
            {
                decimal scale1 = (decimal)1;
                // Power units use iPowerScaler divided by 1000, so raw 1500 W with scaler 0 shows
                // 1.5 to match the kW header. Current and voltage use their own fields, and any
                // other unit keeps the ProfileItems scaler passed in.
                switch (unit.Trim())
                {
                    case "w":
                    case "W":
                    case "var":
                    case "VA":
                        scaler = iPowerScaler;
                        scale1 = 1000.0m;
                        break;
                    case "kw":
                    case "kW":
                    case "kvar":
                    case "kVA":
                        // Demand units follow iDemandScaler unless iPowerScaler is -1, in which
                        // case -1 is used.
                        scaler = iPowerScaler == -1 ? -1 : iDemandScaler;
                        scale1 = 1000.0m;
                        break;
                    case "A":
                        scaler = iCurrentScaler;
                        break;
                    case "V":
                        scaler = iVoltageScaler;
                        break;
                }
                temp = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, scaler)) / scale1).ToString();
            }

            return temp;
        }

       

        /// <summary>
        /// Applies font settings from sys.cfg, replaces designer text with localized text, and sets
        /// the start of the range one day back; the end picker keeps its default of the current
        /// time.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles INI = new IniFiles.IniFiles();
            INI.IniFileName = Application.StartupPath + "\\sys.cfg";

            FontSettingHelper.FontSettings(INI, this);
            
            GetLocalLanguage();

            dtTimeFrom.Value = DateTime.Now.AddDays(-1);
        }

        /// <summary>
        /// Each visible caption is replaced by the text for its language key.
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

      

        /// <summary>
        /// 导出到Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The cursor is restored in finally even if export throws; the exception itself is
                // not caught here.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only raises the flag; the read loop checks it after its DoEvents call, so the block
            // in progress finishes first.
            stop = true;
        }

       
    }
}
