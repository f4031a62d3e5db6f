/*
 * Reads a DLMS meter's load profile over a serial link and shows the records in a grid that can be
 * exported. The Read button loads port and meter settings from sys.cfg, shakes hands, and stores a
 * few fixed meter values in static ExportFileTool fields. It then reads the profile's
 * capture-object list, and CreatLoadCurveGrid turns that list into grid columns while filling the
 * shared scales, units and colIndex. The records are then fetched block by block, and
 * DisplayLoadProfile_New decodes each block using those arrays. Stop sets a flag that the block
 * loop polls, and Export hands the grid to ExportFileTool.
 */
namespace PRIRALIO.EM1011
{
    using Database;
    using IniFiles;
    using Protocol;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Hosted by Main_EM1011, whose WriteLogInRichedit receives the progress and failure lines
    /// written during each read.
    /// </summary>
    public class ReadLoadProfile_MD_report : UserControl
    {
        private IContainer components = null;
        private DateTimePicker dtTimeFrom;
        private DateTimePicker dtTimeTo;
        private MyDlg dlg = new MyDlg();
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Queried for the ProfileItems rows when building columns, and for the Command_DLMS_Event
        /// row that names the profile object.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private Button btnExport;
        private Button btnReadMeter;
        private Button btnStop;
        private DataGridView dataGridView1;
        private GroupBox gbAll;
        private GroupBox gbTimeRange;
        private Label lbTo;
        private Main_EM1011 main;
        private Language lang = new Language();
        private Panel panel1;
        private Panel panel2;
        private System.Windows.Forms.RadioButton rbAllData;
        private System.Windows.Forms.RadioButton rbSelectTime;
        /// <summary>
        /// Set by btnStop_Click and cleared at the start of each read; the block loop reads it
        /// between blocks.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Power-of-ten scalers per channel, indexed by the channel's position in the capture list
        /// and passed to GetProfileData for each record field.
        /// </summary>
        private int[] scales = new int[50];
        /// <summary>
        /// Unit text per channel from ProfileItems, with the same indexing as scales.
        /// </summary>
        private string[] units = new string[50];
        /// <summary>
        /// Position of the meter status channel in the capture list, or -1 when the profile has
        /// none.
        /// </summary>
        private int colIndex = -1;
        
        /// <summary>
        /// canread only sets the button's starting state; a finished read re-enables the button in
        /// its finally block.
        /// </summary>
        public ReadLoadProfile_MD_report(Main_EM1011 m, bool canread)
        {
            this.InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Each entry is "class,obis,attribute". The position of the entry becomes the channel
        /// index used for scales and units, so at most 50 channels fit.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            this.dataGridView1.Columns.Clear();
            // Reset on every rebuild, so a status channel found in an earlier profile is not
            // applied to the new columns.
            this.colIndex = -1;
            int length = arrary.Length;
            // Column 0 holds the row number, so channel i lands in column i+1;
            // DisplayLoadProfile_New relies on that offset.
            this.dataGridView1.Columns.Add("Index", "Index");
            // An empty first entry means no channels, which leaves only the Index column.
            if (arrary[0] == "")
            {
                return;
            }
            for (int i = 0; i < length; i++)
            {
                string str = "";
                // Each entry needs at least three comma-separated parts; with fewer, indexing
                // strArray[1] or strArray[2] throws.
                string[] strArray = arrary[i].Split(new char[] { ',' });
                string classid = strArray[0];
                // The converted OBIS is used as dotted text, both in the status comparison below
                // and against the OBIS column of ProfileItems.
                string str3 = formatData.StringToOBIS(strArray[1]);
                if (str3 == "0.0.96.10.1.255")
                {
                    // Remembers which channel carries the meter status byte so rows can decode it.
                    this.colIndex = i;
                }
                
                // The attribute is padded to two characters and the class ID to four below, so
                // class "7" with attribute "2" is looked up as "0007" and "02"; stored rows must
                // use the same padding.
                string attribute = strArray[2].PadLeft(2, '0');
                string commandText = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                commandText = string.Format(commandText, EscapeSql(classid.PadLeft(4, '0')), EscapeSql(str3), EscapeSql(attribute));
                // Only the first matching row is used if several share the same class, OBIS and
                // attribute.
                System.Data.DataTable table = this.database.GetTable(commandText);
                if (table.Rows.Count != 0)
                {
                    string str5 = table.Rows[0]["Unit"].ToString();
                    // The column header comes from the language table under "proFileItem" followed
                    // by the row's Item value.
                    string str6 = this.lang.GetLanguage("proFileItem" + table.Rows[0]["Item"].ToString());
                    if ((str5 == "null") || (str5 == ""))
                    {
                        str = str6;
                    }
                    else
                    {
                        str = str6;
                    }
                    this.units[i] = table.Rows[0]["Unit"].ToString();
                    // Scaler must be integer text within Int16 range. Unmatched channels get
                    // scale 0 and no unit.
                    this.scales[i] = Convert.ToInt16(table.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // An unmatched channel uses its dotted OBIS text as the header.
                    str = str3;
                    this.units[i] = "";
                    this.scales[i] = 0;
                }
                this.dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), str);
            }
        }

        private void DisplayLoadProfile(string data)
        {
            int index = 0;
            // The array length byte sits at hex offset 2, after the two-character type tag.
            int num = Convert.ToInt16(data.Substring(2, 2), 16);
            if (num == 0)
            {
                return;
            }
            int num3 = 0;
            // Above 0x80 the byte is the long form, and the next num3 bytes hold the record count;
            // for example "0181..." gives num3 = 1 and a count taken from the next two hex
            // characters.
            if (num > 0x80)
            {
                num3 = num - 0x80;
                num = Convert.ToInt16(data.Substring(4, num3 * 2), 0x10);
            }

            // Rows are cleared here, whereas DisplayLoadProfile_New appends to the rows already
            // shown.
            this.dataGridView1.Rows.Clear();
            string str = data.Substring((4 + (num3 * 2)), data.Length - (4 + (num3 * 2)));
            string str3 = string.Empty;
            // Assumes every record has the same length, since the remaining hex is split evenly by
            // the record count.
            int length = str.Length / num;
            for (int i = 0; i < num; i++)
            {
                str3 = str.Substring(i * length, length);
                str3 = formatData.GetDetailData_DLMS(str3);
                this.dataGridView1.Rows.Add();
                string[] strArray = str3.Split(new char[] { ',' });
                // The loop runs one step past the field count because cell 0 takes the row number
                // and field k goes to cell k+1.
                for (index = 0; index < (strArray.Length + 1); index++)
                {
                    if (index == 0)
                    {
                        this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                        continue;
                    }
                    // As in DisplayLoadProfile_New, a 24-character field is shown as a date-time
                    // and any other field is scaled.
                    if (strArray[index - 1].Length != 0x18)
                    {
                        this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[index].Value = this.GetProfileData(strArray[index - 1], this.scales[index - 1], this.units[index - 1]);
                        continue;
                    }
                    this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[index].Value = formatData.FormatDateTime(strArray[index - 1], true, false);
                }
                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[i].Cells[0];
                // Lets the grid repaint between rows while the decoding runs on the UI thread.
                Application.DoEvents();
                
            }
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Settings are read from sys.cfg in the startup folder, with the third argument of
            // each ReadStrValue as its default.
            IniFiles file = new IniFiles();
            file.IniFileName = Application.StartupPath + @"\sys.cfg";
            string port = file.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a non-numeric value throws before the
            // port is set up or released.
            int baudrate = Convert.ToInt32(file.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(file.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(file.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol protocol = new Protocol((int)Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(file.ReadStrValue("COM", "RS485", "False"));
            string str7 = file.ReadStrValue("Config", "MeterNo", "");//配置文件
            string str8 = file.ReadStrValue("Config", "PriAddr", "17");
            string str9 = file.ReadStrValue("Config", "MeterAddr", "");
            string str10 = file.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, baudrate);
            // Both addresses are padded to two characters, so a primary address of "7" is sent as
            // "07".
            protocol.SetPara(str8.PadLeft(2, '0'), str9.PadLeft(2, '0'), str7);
            protocol.Password = str10;
            protocol.EK = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waittingTime;
            string errorInfo = "";
            // The old columns are removed before connecting; CreatLoadCurveGrid rebuilds them once
            // the channel list arrives.
            this.dataGridView1.Columns.Clear();
            try
            {
                // Kept disabled while the loop below pumps messages with DoEvents, so a second
                // click cannot start another read.
                this.btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                this.Cursor = Cursors.WaitCursor;
                main.WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // If the handshake fails, no command is sent, but the finally block still resets
                // the meter and closes the port.
                if (!protocol.ShakingHand(ref errorInfo))
                {
                    main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(this.lang.GetLanguage(errorInfo));
                }
                else
                {
                    main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    string str12 = string.Empty;
                    string meterCmd = string.Empty; //发包命令
                    string classid = string.Empty;
                    string obis = string.Empty;
                    main.WriteLogInRichedit(Color.Black, "Meter information......");
                    // Each fixed read below sets MeterCmd, calls Read and stops the whole read on
                    // an empty or null reply. Otherwise it decodes the reply into a static
                    // ExportFileTool field.
                    meterCmd = "00010000600107FF0200";
                    protocol.MeterCmd = meterCmd;
                    str12 = protocol.Read();
                    if ((str12 == "") || (str12 == null))
                    {
                        main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        return;
                    }
                    ExportFileTool.Consumer = formatData.GetDetailDataWithScalerAndUnit(500007, str12, 0, "");

                    meterCmd = "00010000600100FF0200";
                    protocol.MeterCmd = meterCmd;
                    str12 = protocol.Read();
                    if ((str12 == "") || (str12 == null))
                    {
                        main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        return;
                    }
                    ExportFileTool.MeterNo = formatData.GetDetailDataWithScalerAndUnit(500000, str12, 0, "");

                    meterCmd = "00010100000201FF0200";
                    protocol.MeterCmd = meterCmd;
                    str12 = protocol.Read();
                    if ((str12 == "") || (str12 == null))
                    {
                        main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        return;
                    }
                    ExportFileTool.MeterType = formatData.GetDetailDataWithScalerAndUnit(500074, str12, 0,"");
                    meterCmd = "00010000600103FF0200";
                    protocol.MeterCmd = meterCmd;
                    str12 = protocol.Read();
                    if ((str12 == "") || (str12 == null))
                    {
                        main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        return;
                    }
                    ExportFileTool.Programmer =  formatData.GetDetailDataWithScalerAndUnit(500053, str12, 0, "");

                    // This reply is also turned into CurrentDate and CurrentTime below.
                    meterCmd = "00080000010000FF0200";
                    protocol.MeterCmd = meterCmd;
                    str12 = protocol.Read();
                    if ((str12 == "") || (str12 == null))
                    {
                        main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        return;
                    }

                    // The first four hex characters of the reply are skipped before formatting.
                    // The result must contain a space, because it is split into date and time.
                    str12 = formatData.FormatDateTime(str12.Substring(4), true, false);
                    // If the formatted text were "05/03/2024 14:30:00", the date would become
                    // "05-03-2024" and the time "14:30:00".
                    ExportFileTool.CurrentDate = str12.Split(new char[] { ' ' })[0].Replace('/', '-');
                    ExportFileTool.CurrentTime = str12.Split(new char[] { ' ' })[1];
                    main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r"); 
                    
                    str12 = "A1";
                    // The profile object is taken from the Command_DLMS_Event row with EventID A1;
                    // if that row is absent, Rows[0] throws.
                    System.Data.DataTable table = this.database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", str12));
                    classid = table.Rows[0]["ClassID"].ToString();
                    obis = table.Rows[0]["Obis"].ToString();

                    main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Channel") + "......");
                    string[] strArray = obis.Split(new char[] { '.' });
                    obis = "";
                    // Turns dotted OBIS into hex bytes: "0.0.96.10.1.255" becomes "0000600A01FF".
                    // Each part must fit in a byte.
                    for (int k = 0; k < strArray.Length; k++)
                    {
                        obis = obis + Convert.ToByte(strArray[k]).ToString("X2");
                    }

                    // The command is class ID, then OBIS as six hex bytes, then the attribute and
                    // selector. Attribute 3 of a profile is its capture-object list; attribute 2
                    // below is the record buffer.
                    meterCmd = classid + obis + "0300";
                    protocol.MeterCmd = meterCmd;
                    Application.DoEvents();
                    str12 = protocol.Read();
                    if ((str12 == "") || (str12 == null))
                    {
                        main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        return;
                    }

                    str12 = formatData.GetDetailData_DLMS(str12);
                    // The decoded capture list has '&' between objects and ',' inside each one,
                    // which is the layout CreatLoadCurveGrid splits on.
                    string[] channelMessage = str12.Split(new char[] { '&' }); //获取block profile格式，取得的数据处理
                    CreatLoadCurveGrid(channelMessage);
                    main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");

                    main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Data") + "......");
                    int channelNum = channelMessage.Length;
                    if (this.rbAllData.Checked)
                    {
                        // Selector 00 requests the whole buffer without selective access.
                        meterCmd = classid + obis + "0200";
                    }
                    else
                    {
                        // The From and To pickers are encoded the same way, so both ends keep
                        // minute precision and send zero seconds.
                        int year = this.dtTimeFrom.Value.Year;
                        int month = this.dtTimeFrom.Value.Month;
                        int day = this.dtTimeFrom.Value.Day;
                        // DLMS numbers the weekday 1 to 7 with Sunday as 7, while .NET gives
                        // Sunday as 0, so "00" becomes "07"; Monday stays "01".
                        string str17 = ((int)this.dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // Builds a 12-byte DLMS date-time as hex: year in two bytes, then month,
                        // day, weekday, hour and minute, with seconds and the remaining fields
                        // zeroed. For example, 2024-03-05 14:30 (a Tuesday) gives "07E80305020E1E"
                        // followed by the zeros.
                        string str18 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + str17 + this.dtTimeFrom.Value.Hour.ToString("X2") + this.dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                        year = this.dtTimeTo.Value.Year;
                        month = this.dtTimeTo.Value.Month;
                        day = this.dtTimeTo.Value.Day;
                        str17 = ((int)this.dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string str19 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + str17 + this.dtTimeTo.Value.Hour.ToString("X2") + this.dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                        // Range selector for selective access: entries are filtered on the clock
                        // object (class 8, OBIS 0.0.1.0.0.255, attribute 2) between the two
                        // date-times, each sent as a 12-byte octet string.
                        string str20 = "010204020412000809060000010000FF0F02120000090C" + str18 + "090C" + str19 + "0100";
                        // Attribute 2 with selector 01 makes the meter apply the range descriptor
                        // that follows.
                        meterCmd = classid + obis + "0201" + str20;
                    }

                    protocol.MeterCmd = meterCmd;
                    Application.DoEvents();

                    // index counts blocks from 1; it decides whether a call starts or continues
                    // the transfer, and it is passed on so that only the first block's header is
                    // stripped.
                    bool hasNext = true;
                    bool isNext = false;
                    int index = 1;
                    // Cleared on each read so a Stop pressed earlier does not end this one.
                    this.stop = false;
                    while (hasNext)
                    {
                        // Lets a Stop click run; the flag is checked only between blocks, so a
                        // block already requested is still read.
                        Application.DoEvents();
                        if (stop == true)
                        {
                            break;
                        }
                        // The first call starts the transfer and later calls ask for the next
                        // block; ReadLoadProfile clears hasNext when the last block has arrived.
                        if (index == 1)
                        {
                            isNext = false;
                        }
                        else
                        {
                            isNext = true;
                        }

                        str12 = protocol.ReadLoadProfile(ref hasNext, isNext);
                        if ((str12 == "") || (str12 == null))
                        {
                            main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            return;
                        }

                        // "0100" is an empty DLMS array, meaning the meter has no records for the
                        // request.
                        if (str12 == "0100")
                        {
                            main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                            return;
                        }

                        // Rows are appended block by block, so a Stop leaves the records received
                        // so far in the grid.
                        this.DisplayLoadProfile_New(str12, index);
                        index++;
                    }
                    // Reached after the last block or after Stop, and both are logged as success.
                    main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Runs on every early return and exception, so the meter session is reset and the
                // port released whatever step failed.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Expects plain integer text from 0 to 255; anything else makes Convert.ToByte throw. Zero
        /// returns only the bit string, with no trailing comma. Otherwise flag texts for bits 3 to
        /// 7 follow a comma with no separator between them. For example, 0x48 gives "01001000,"
        /// plus the DST and meter-cover texts. Bits 0 to 2 appear only in the bit string.
        /// </summary>
        private string GetMeterStatus(string v)
        {
            string str = "";
            byte num = Convert.ToByte(v);
            if (num == 0)
            {
                return "00000000";
            }
            str = str + Convert.ToString(num, 2).PadLeft(8, '0') + ",";
            if ((num & 8) == 8)
            {
                str = str + this.lang.GetLanguage("DSTEnabled");
            }
            if ((num & 0x10) == 0x10)
            {
                str = str + this.lang.GetLanguage("MagneticInfluence");
            }
            if ((num & 0x20) == 0x20)
            {
                str = str + this.lang.GetLanguage("TerminalConverOpened");
            }
            if ((num & 0x40) == 0x40)
            {
                str = str + this.lang.GetLanguage("MeterCoverOpened");
            }
            if ((num & 0x80) == 0x80)
            {
                str = str + this.lang.GetLanguage("PowerFailure");
            }
            return str;
        }

        private void DisplayLoadProfile_New(string data, int index)
        {
            string str = "";
            string[] strArray;
            int num2;
            // Only the first block starts with the array header. Its length byte at hex offset 2
            // uses short form below 0x80, or long form 0x80+n followed by n length bytes. For
            // example, "0182..." skips 4+2*2 = 8 characters. Later blocks continue the raw data.
            if (index == 1)
            {
                int num = Convert.ToInt16(data.Substring(2, 2), 16);
                if (num == 0)
                {
                    return;
                }
                else if (num > 0x80)
                {
                    int num3 = num - 0x80;
                    data = data.Substring(4 + num3 * 2);
                }
                else
                    data = data.Substring(4);

            }
            
            // Each '&' part of the decoded block becomes one grid row, and each ',' field within
            // it becomes one cell after the row number.
            str = formatData.GetDetailData_DLMS(data);
            strArray = str.Split(new char[] { '&' });
            num2 = 0;
            string[] strArray2;
            for (num2 = 0; num2 < strArray.Length; num2++)
            {
                // Row numbers continue from the rows already in the grid, so numbering runs on
                // across blocks.
                int rowCount = this.dataGridView1.Rows.Count;
                string data_one = strArray[num2];
                string[] strArray4 = data_one.Split(new char[] { ',' });
                // One slot longer than the fields so that slot 0 can hold the row number; Rows.Add
                // fills the cells in array order.
                strArray2 = new string[strArray4.Length + 1];
                int num4 = 0;
                while (num4 < (strArray4.Length + 1))
                {
                    if (num4 == 0)
                    {
                        strArray2[num4] = (rowCount + 1).ToString();
                    }
                    else
                    {
                        // A 24-hex-character field (12 bytes) is treated as a date-time; any other
                        // length is treated as a number to scale.
                        if (strArray4[num4 - 1].Length != 0x18)
                        {
                            // For the status column, this result goes on to GetMeterStatus, which
                            // needs plain integer text. That channel therefore needs scaler 0,
                            // because any other scaler yields decimal text such as "720.0000".
                            strArray2[num4] = this.GetProfileData(strArray4[num4 - 1], this.scales[num4 - 1], this.units[num4 - 1]);
                            if (colIndex != -1)  //电表状态信息处理
                            { 
                                // Grid column 0 is the row index, so the status channel at
                                // position colIndex sits in cell colIndex+1.
                                if (num4 == colIndex+1)
                                {
                                    strArray2[num4] = GetMeterStatus(strArray2[num4]);
                                    // When none of bits 3 to 7 are set, the text ends with the
                                    // comma, which is dropped here.
                                    if (strArray2[num4].EndsWith(","))
                                    {
                                        strArray2[num4] = strArray2[num4].Substring(0, strArray2[num4].Length - 1);
                                    }
                                }
                            }

                        }
                        else
                        {
                            strArray2[num4] = formatData.FormatDateTime(strArray4[num4 - 1], true, false);
                        }
                    }
                    num4++;
                }
                this.dataGridView1.Rows.Add(strArray2);
                // Moving the current cell to the new row scrolls the grid to the latest record as
                // blocks arrive.
                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[rowCount].Cells[0];
            }
        }

        /// <summary>
        /// The scaler is a power-of-ten exponent: "12345" with scaler -2 gives "123.4500". With
        /// scaler 0 the raw text is returned unchanged, so non-numeric values only pass through
        /// when the scaler is 0.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string str = data;
            // Convert.ToInt64 needs integer text, and "f4" formats with the current culture, so
            // the decimal separator follows the system setting.
            if (scaler != 0) str = (Convert.ToInt64(data) * Math.Pow(10.0, (double) scaler)).ToString("f4");
            return str;
        }

        /// <summary>
        /// Wired to the Load event in InitializeComponent, so the translated texts replace the
        /// designer defaults before the control is first shown.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
        }

        /// <summary>
        /// rbSelectTime gets the "From" text because the From picker sits directly beside it, and
        /// lbTo labels the To picker.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = this.lang.GetLanguage("ReadLoadProfile_MD_report");
            this.btnReadMeter.Text = this.lang.GetLanguage("Read");
            this.rbAllData.Text = this.lang.GetLanguage("AllData");
            this.rbSelectTime.Text = this.lang.GetLanguage("From");
            this.lbTo.Text = this.lang.GetLanguage("To");
            this.btnExport.Text = this.lang.GetLanguage("Export");
            this.btnStop.Text = this.lang.GetLanguage("Stop");
            this.gbTimeRange.Text = this.lang.GetLanguage("TimeRange");
        }

        /// <summary>
        /// Exports whatever the grid holds, including partial results after a Stop; the cursor is
        /// restored even if the export throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel_Pak(this.dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only sets the flag. The read loop runs on the same UI thread and sees it at its next
        /// DoEvents pass, after the current block has finished.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            this.stop = true;
        }

        /// <summary>
        /// components stays null because InitializeComponent never assigns it, so only the base
        /// disposal does any work here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the three buttons sit in panel2 at the top, and the time-range group
        /// sits above the grid in gbAll, both inside panel1. It also wires the Click and Load
        /// handlers used by the rest of the control.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            DataGridViewCellStyle style4 = new DataGridViewCellStyle();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.lbTo = new Label();
            this.rbSelectTime = new System.Windows.Forms.RadioButton();
            this.panel2 = new Panel();
            this.btnStop = new Button();
            this.btnExport = new Button();
            this.btnReadMeter = new Button();
            this.dtTimeTo = new DateTimePicker();
            this.dtTimeFrom = new DateTimePicker();
            this.dataGridView1 = new DataGridView();
            this.gbAll = new GroupBox();
            this.gbTimeRange = new GroupBox();
            this.panel1 = new Panel();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)this.dataGridView1).BeginInit();
            this.gbAll.SuspendLayout();
            this.gbTimeRange.SuspendLayout();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new System.Drawing.Point(23, 0x11);
            this.rbAllData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(0x4a, 0x15);
            this.rbAllData.TabIndex = 0x6a;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(0x1aa, 0x13);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(0x14, 0x11);
            this.lbTo.TabIndex = 0x6d;
            this.lbTo.Text = "到";
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(0xb6, 0x11);
            this.rbSelectTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(0x26, 0x15);
            this.rbSelectTime.TabIndex = 0x6b;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(0x42d, 0x37);
            this.panel2.TabIndex = 0;
            this.btnStop.Image = Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(0x85, 8);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(0x71, 0x25);
            this.btnStop.TabIndex = 0x73;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            this.btnExport.Image = Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(0xfd, 8);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(0x71, 0x25);
            this.btnExport.TabIndex = 0x72;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            this.btnReadMeter.Image = Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(13, 8);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(0x71, 0x25);
            this.btnReadMeter.TabIndex = 0x18;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(0x1d1, 0x10);
            this.dtTimeTo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(0xa0, 0x17);
            this.dtTimeTo.TabIndex = 0x81;
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(0xf5, 0x10);
            this.dtTimeFrom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(0xa0, 0x17);
            this.dtTimeFrom.TabIndex = 0x80;
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            style.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = style;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.BackgroundColor = Color.White;
            style2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style2.BackColor = SystemColors.Control;
            style2.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            style2.ForeColor = Color.FromArgb(0, 0, 0xc0);
            style2.SelectionBackColor = Color.FromArgb(0xc0, 0xc0, 0xff);
            style2.SelectionForeColor = SystemColors.HighlightText;
            style2.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = style2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(3, 0x4b);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            style3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style3.BackColor = SystemColors.Control;
            style3.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style3.ForeColor = SystemColors.WindowText;
            style3.NullValue = "1212";
            style3.SelectionBackColor = Color.FromArgb(0xc0, 0xc0, 0xff);
            style3.SelectionForeColor = SystemColors.HighlightText;
            style3.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = style3;
            this.dataGridView1.RowHeadersVisible = false;
            style4.Font = new Font("Consolas", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style4.ForeColor = Color.Black;
            style4.SelectionBackColor = Color.FromArgb(0xff, 0xe0, 0xc0);
            style4.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = style4;
            this.dataGridView1.RowTemplate.Height = 0x17;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(0x423, 0x2b5);
            this.dataGridView1.TabIndex = 0x69;
            this.gbAll.Controls.Add(this.dataGridView1);
            this.gbAll.Controls.Add(this.gbTimeRange);
            this.gbAll.Dock = DockStyle.Fill;
            this.gbAll.Location = new System.Drawing.Point(0, 0x37);
            this.gbAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Size = new System.Drawing.Size(0x42d, 0x304);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Dock = DockStyle.Top;
            this.gbTimeRange.Location = new System.Drawing.Point(3, 0x14);
            this.gbTimeRange.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new System.Drawing.Size(0x423, 0x37);
            this.gbTimeRange.TabIndex = 0x73;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(0x42d, 0x33b);
            this.panel1.TabIndex = 3;
            base.AutoScaleDimensions = new SizeF(7f, 17f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            base.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            base.Name = "ReadLoadProfile_MD_report";
            base.Size = new System.Drawing.Size(0x42d, 0x33b);
            base.Load += new EventHandler(this.BillingData_Load);
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)this.dataGridView1).EndInit();
            this.gbAll.ResumeLayout(false);
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
