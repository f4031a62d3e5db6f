/*
 * Reads recorded profile entries from a meter over a serial DLMS session, shows them in a grid and
 * can export the grid. A read click loads port and address settings from sys.cfg and does a
 * handshake. It then reads a scaler into Pscaler and reads the chosen profile's channel list, from
 * which it builds the grid headers by looking up each channel in ProfileItems. Last, it reads the
 * entries and hands the raw reply to a display method. The header builders fill units and scales
 * by channel index, and the display code reads them back by that same index, so headers must exist
 * before data is shown. isColumnShowPrevious picks both the header builder and the display method,
 * which keeps the two layouts paired.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Protocol;

namespace PRIRALIO.ZALDEREX
{
    /// <summary>
    /// Sends its progress log lines to Main_ZALDEREX. All work runs on the UI thread, and
    /// Application.DoEvents lets the window repaint between the blocking steps.
    /// </summary>
    public class BillingData : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first because it creates btnReadMeter, which is enabled or
        /// disabled right after.
        /// </summary>
        public BillingData(Main_ZALDEREX m, bool canread)
        {
            InitializeComponent();
            main = m;
            // When canread is false, reading is blocked but export stays available.
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Turns text keys into the current language for captions, log lines, column headers and
        /// error dialogs.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Turns reply hex into delimited text (GetDetailData_DLMS), OBIS strings and date-time
        /// text.
        /// </summary>
        FormatData formatData = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        MyDlg dlg = new MyDlg();
        bool stop = false;
        /// <summary>
        /// Serves two tables: ProfileItems for column captions, units and scalers, and
        /// Command_DLMS_Event for each profile's class ID and OBIS.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Set from sys.cfg on load and used only to decide whether rbTotalDemand is shown.
        /// </summary>
        string MeterKind = "";
        /// <summary>
        /// Load profile 数据列单位
        /// </summary>
        string[] units = new string[255];
        /// <summary>
        /// Load profile 数据列scale
        /// </summary>
        int[] scales = new int[255];


        /// <summary>
        /// True means one row per channel, with CreatLoadCurveGrid and DisplayLoadProfile. False
        /// means one row per entry, with CreatGridPreviousOnRows and
        /// DisplayLoadProfileWithRowInput. It is set again on each read from the chosen profile.
        /// </summary>
        bool isColumnShowPrevious = true;

        /// <summary>
        /// Power-of-ten exponent read from the meter at the start of each read. It keeps the
        /// previous read's value until a new read gets past the scaler step.
        /// </summary>
        int Pscaler = 0;

        /// <summary>
        /// Used for every value put into the ProfileItems queries.
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles single quotes so a value cannot end the SQL literal early, and turns null
            // into an empty string. Example: "a'b" becomes "a''b".
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds the one-row-per-channel layout. Each element of arrary describes one channel, and
        /// channel i becomes row i with its number, OBIS tag and caption, while units[i] and
        /// scales[i] are filled for the display step. Both arrays hold 255 slots, so at most 255
        /// channels fit.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            this.dataGridView1.Columns.Clear();
            int num = arrary.Length;
            /****创建表头****/
            //添加列
            this.dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            this.dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));
            // Freezing keeps the caption column in view while the Previous columns scroll
            // sideways.
            dataGridView1.Columns["Object"].Frozen = true;

            // Splitting an empty reply still yields one empty element, so no channels means only
            // the two header columns.
            if (arrary[0] == "") return;
            /****创建表格****/
            //添加数据栏
            for (int i = 0; i < num; i++)
            {
                string hearText = "";
                // Expects at least three fields: temp[0] class ID, temp[1] OBIS text for
                // StringToOBIS, temp[2] attribute. Fewer fields throw.
                string[] temp = arrary[i].Split(new char[] { ',' });
                string ClassID = temp[0];
                string OBIS = formatData.StringToOBIS(temp[1]);
                // Padding matches the stored forms. Example: attribute "2" becomes "02", and class
                // ID "7" becomes "0007" in the query below.
                string Attribute = temp[2].PadLeft(2, '0');
                //查询单据关键字
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                sql = string.Format(sql, SqlText(ClassID.PadLeft(4, '0')), SqlText(OBIS), SqlText(Attribute));
                DataTable dt = database.GetTable(sql);
                // When ProfileItems has no match, the header falls back to the OBIS text. units[i]
                // and scales[i] are then reset to no unit and scaler 0.
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    // The Item column is only a key suffix. The caption is looked up as
                    // "proFileItem" + Item.
                    string Item = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // The literal text "null" counts as no unit. Example: item text X with unit V
                    // gives the caption "X(V)".
                    if (unit == "null" || unit == "")
                        hearText = Item;
                    else
                        hearText = Item + "(" + unit + ")";

                    units[i] = dt.Rows[0]["Unit"].ToString();//记录 Lp数据的unit，instantACVoltage 会用到
                    // The Scaler column must parse as Int16, otherwise this throws.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    hearText = OBIS;
                    units[i] = "";
                    scales[i] = 0;
                }

                // Cell 0 holds the 1-based channel number and carries the OBIS tag that
                // DisplayLoadProfile checks to choose status formatting. Row i is written by
                // index, so the grid must start with no rows.
                this.dataGridView1.Rows.Add(1);
                this.dataGridView1.Rows[i].Cells[0].Value = i + 1;
                this.dataGridView1.Rows[i].Cells[0].Tag = OBIS;
                this.dataGridView1.Rows[i].Cells[1].Value = hearText;
            }
        }

        /// <summary>
        /// Builds the one-row-per-entry layout: two fixed columns, then one column per channel
        /// captioned like the rows of CreatLoadCurveGrid, with units and scales filled the same
        /// way. DisplayLoadProfileWithRowInput later writes field j of each entry into cell 2 + j,
        /// which is channel j's column.
        /// </summary>
        private void CreatGridPreviousOnRows(string[] arrary)
        {
            this.dataGridView1.Rows.Clear();
            this.dataGridView1.Columns.Clear();
            int num = arrary.Length;
            /****创建表头****/
            //添加列
            this.dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            this.dataGridView1.Columns.Add("Description", lang.GetLanguage("DataExplain"));
            dataGridView1.Columns["Description"].Frozen = true;
            // Holds the index of the column just added, used only to tag it.
            int num2 = 2;

            if (arrary[0] == "") return;
            /****创建表格****/
            for (int j = 0; j < num; j++)
            {
                string text = "";
                string[] temp = arrary[j].Split(new char[] { ',' });

                string ClassID = temp[0];
                string OBIS = formatData.StringToOBIS(temp[1]);
                string Attribute = temp[2].PadLeft(2, '0');
                //查询单据关键字
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                sql = string.Format(sql, SqlText(ClassID.PadLeft(4, '0')), SqlText(OBIS), SqlText(Attribute));
                DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string Item = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    if (unit == "null" || unit == "")
                        text = Item;
                    else
                        text = Item + "(" + unit + ")";

                    units[j] = dt.Rows[0]["Unit"].ToString();//记录 Lp数据的unit，instantVoltage 会用到
                    scales[j] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    text = OBIS;
                    units[j] = "";
                    scales[j] = 0;
                }

                // In this layout the OBIS tag is kept on the column, and status values are shown
                // unformatted by GetProfileData.
                num2 = this.dataGridView1.Columns.Add("Data" + j.ToString(), text);
                this.dataGridView1.Columns[num2].Tag = OBIS;
            }
        }

        /// <summary>
        /// The same flag must reach DisplayBilling later, because each display method writes into
        /// the cell layout its paired builder made.
        /// </summary>
        private void CreatCurveGrid(string[] arrary, bool isPreviousAsColHeadText)
        {
            if (isPreviousAsColHeadText)
                this.CreatLoadCurveGrid(arrary);
            else
                CreatGridPreviousOnRows(arrary);
        }

        /// <summary>
        /// Runs one whole read: settings, handshake, scaler, channel list, headers, data, display.
        /// A failed step logs the protocol's error text and returns. Any headers built before that
        /// step stay in the grid.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region 【读取参数】
            // Settings are read again on each click, so changes to sys.cfg apply without reloading
            // the control.
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";

            // Defaults apply when a key is missing: COM1, 1200 baud, and 200 and 1500 for the two
            // timing values.
            string commPara = inif.ReadStrValue("COM", "COM", "COM1");
            // Non-numeric values in sys.cfg throw here, before the port is opened or the grid is
            // touched.
            int baudPara = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int Tr = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int Ta = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS); //dlms
            // The value must read as True or False in any case, or Convert.ToBoolean throws.
            protocol.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));

            string meterNo = inif.ReadStrValue("Config", "MeterNo", "");
            string priAddress = inif.ReadStrValue("Config", "PriAddr", "17");
            string meterAddress = inif.ReadStrValue("Config", "MeterAddr", "");
            string password = inif.ReadStrValue("Config", "Password", "");


            protocol.SetCom(commPara, baudPara);
            // Addresses are padded to at least two characters, so "5" becomes "05". Longer values
            // pass unchanged.
            protocol.SetPara(priAddress.PadLeft(2, '0'), meterAddress.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = Tr;
            protocol.WaittingTime = Ta;
            #endregion

            // Receives the handshake's result code, which is also the language key for the error
            // dialog.
            string reVal = "";
            // Cleared before the handshake so a failed read never shows columns from an earlier
            // read.
            // The current cell goes back to the first column: Mono's grid keeps its horizontal scroll
            // position when the columns are cleared and would paint a column that no longer exists.
            if (this.dataGridView1.Rows.Count > 0)
                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[0].Cells[0];
            this.dataGridView1.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabled during the read so it cannot be clicked again while DoEvents runs. The
                // finally block enables it again.
                btnReadMeter.Enabled = false;
                //握手
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref reVal))
                {
                    (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(reVal));
                    return;
                }

                //读标度因子
                string data = string.Empty;
                // Same command layout as the channel read. The first comma-separated field of the
                // reply becomes Pscaler, which is applied to every unit containing "h".
                protocol.MeterCmd = "00030100010800FF0300";
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                data = formatData.GetDetailData_DLMS(data);
                string[] scaleData = data.Split(new char[] { ',' });
                // int.Parse throws if the first field is not an integer. The finally block still
                // closes the port.
                Pscaler = int.Parse(scaleData[0]);
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                /********读取Load profile********/
                data = string.Empty;
                string cmd = string.Empty, classID = string.Empty, OBISAdd = string.Empty;
                //选择负荷记录 
                if (rbEnergy.Checked)
                    data = "J1";
                else if (rbDemand_ZX.Checked)//正向有功无功需量
                    data = "J2";
                else if (rbTotalDemand.Checked)//正向有功/需量
                    data = "J8";
                else if (rbDemand_FX.Checked)
                    data = "J3";
                else
                    data = "J4";
                // J4 and J8 are laid out one row per entry with channels as columns. All other
                // kinds use one row per channel, with each entry added as a column.
                isColumnShowPrevious = (data == "J4" || (data == "J8")) ? false : true;

                // Command_DLMS_Event must hold a row for each event ID chosen above, because
                // Rows[0] is read without a check.
                DataTable dt = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", data));
                // classID goes into the command text unchanged. OBISAdd is dotted decimal here and
                // is turned into hex below.
                classID = dt.Rows[0]["ClassID"].ToString();
                OBISAdd = dt.Rows[0]["Obis"].ToString();

                //表内通道
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // The dotted-decimal OBIS becomes 12 hex chars. Each part must fit a byte or
                // Convert.ToByte throws. Example: "1.0.99.1.0.255" becomes "0100630100FF". The
                // data reads below reuse this hex form.
                string[] sitem = OBISAdd.Split(new char[] { '.' });
                OBISAdd = "";
                for (int i = 0; i < sitem.Length; i++)
                    OBISAdd += Convert.ToByte(sitem[i]).ToString("X2");
                // Commands are class ID + hex OBIS + attribute + "00". Attribute 03 is read here
                // to learn the channels, and attribute 02 is used for the data.
                cmd = classID + OBISAdd + "0300";
                protocol.MeterCmd = cmd;
                // Lets the log and grid repaint before the blocking serial read.
                Application.DoEvents();
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                data = formatData.GetDetailData_DLMS(data);
                // Each element is one channel descriptor with comma-separated class ID, OBIS and
                // attribute, so the number of elements is the number of channels.
                string[] chels = data.Split(new char[] { '&' });
                // Builds the headers and fills units and scales before any data arrives, since the
                // display methods depend on both.
                CreatCurveGrid(chels, isColumnShowPrevious);
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //读取数据
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int chelNum = chels.Length;
                // rbAllData reads the whole buffer. Otherwise the two date pickers bound the
                // range, and the lower bound is not checked against the upper one.
                if (rbAllData.Checked)
                    cmd = classID + OBISAdd + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                    // Builds 12 bytes: a 2-byte year, then month, day, "FF", hour, minute, and
                    // five zero bytes. Example: hour 14 gives "0E" and minute 30 gives "1E".
                    // Seconds are always zero, so both bounds fall on whole minutes.
                    string strTimeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") +
                        "FF" + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";


                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                    // Same 12-byte layout for the upper bound, taken from dtTimeTo.
                    string strTimeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") +
                        "FF" + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // Each "090C" precedes one 24-hex-char date-time. Attribute "0201" sends this
                    // range, while "0200" reads everything.
                    string rangetime = "010204020412000809060000010000FF0F02120000090C" + strTimeFrom + "090C" + strTimeTo + "0100";
                    cmd = classID + OBISAdd + "0201" + rangetime;
                }
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // "0100" is an empty array reply, so the grid keeps only the headers built from
                // the channel list.
                if (data == "0100") return;
                // Passes the raw hex on. The display methods parse the array header themselves and
                // decode each entry with GetDetailData_DLMS.
                DisplayBilling(data, isColumnShowPrevious);
            }
            finally
            {
                // Runs on every exit after the try starts, including the early returns and any
                // parse exception, so the meter session is reset and the port closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        #region DIsplay Data
        /// <summary>
        /// Routes by the same flag that chose the header builder, so the data lands in matching
        /// rows or columns.
        /// </summary>
        private void DisplayBilling(string data, bool isPreviusHeadtext)
        {
            if (isPreviusHeadtext)
                DisplayLoadProfile(data);
            else
                DisplayLoadProfileWithRowInput(data);
        }

        /// <summary>
        /// Previous数据显示为列标题
        /// </summary>
        /// <param name="data"></param>
        private void DisplayLoadProfile(string data)
        {
            // Parses the array header, then writes each entry into a new column, with field num of
            // the entry going to row num.
            int num = 0;
            // The reply starts with a one-byte type tag (chars 0–1), then the entry count. A count
            // byte above 128 is a long form: the excess is how many count bytes follow. Example:
            // "0182" + "0105" gives data_Idx 2, Len 0x0105 = 261, and entries start at char 8.
            // "0103" gives Len 3 and entries start at char 4.
            int Len = Convert.ToInt16(data.Substring(2, 2), 16);
            // Returning on zero entries also keeps the width division below from dividing by zero.
            if (Len == 0) return;
            int data_Idx = 0;
            /****取数据长度****/
            if (Len > 128)
            {
                data_Idx = Len - 128;
                Len = Convert.ToInt16(data.Substring(4, data_Idx * 2), 16);
            }
            string resultString = data.Substring(4 + data_Idx * 2, data.Length - 4 - data_Idx * 2);
            string text3 = string.Empty;
            // Every entry is assumed to have the same hex width, and integer division drops any
            // remainder. Example: 3 entries in 180 chars gives 60 chars each.
            int num3 = resultString.Length / Len;

            for (int i = 0; i < Len; i++)
            {
                // Entries are taken from the end, so "Previous 1" is the last entry in the reply.
                // Example: with Len 3 and num3 60, i=0 reads offset 120 and i=2 reads offset 0.
                text3 = resultString.Substring((Len - i - 1) * num3, num3);
                text3 = formatData.GetDetailData_DLMS(text3);
                // Columns are captioned Previous 1, Previous 2 and so on, in the reverse order of
                // the reply.
                this.dataGridView1.Columns.Add("Data" + (i + 1).ToString(), lang.GetLanguage("Previous") + " " + (i + 1).ToString());
                string[] array = text3.Split(new char[] { ',' });
                num = 0;
                while (num < array.Length)
                {
                    // A field of exactly 24 hex chars (12 bytes) is shown as a date-time. All
                    // other fields go through the status or scaling path.
                    if (array[num].Length != 24)
                    {
                        // Field num goes to grid row num, whose OBIS tag and units/scales slot
                        // were set for channel num in CreatLoadCurveGrid. The channel order from
                        // the meter must match the field order in each entry.
                        if (dataGridView1.Rows[num].Cells[0].Tag != null && dataGridView1.Rows[num].Cells[0].Tag.ToString() == "0.0.96.10.1.255")
                        {
                            dataGridView1.Rows[num].Cells[this.dataGridView1.Columns.Count - 1].Value = getMeterStatus(array[num]);
                        }
                        else
                        {
                            dataGridView1.Rows[num].Cells[this.dataGridView1.Columns.Count - 1].Value = GetProfileData(array[num], scales[num], units[num]);
                        }
                    }
                    else
                        this.dataGridView1.Rows[num].Cells[this.dataGridView1.Columns.Count - 1].Value = this.formatData.FormatDateTime(array[num], true, false);
                    num++;
                }
                // Moves the current cell into the newly filled column so the grid scrolls to it
                // while reading goes on.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[this.dataGridView1.Columns.Count - 1];

                // Repaints after each entry so a long reply fills in one column at a time.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Formats a status value as at least eight binary digits, followed by one line for each of
        /// bits 1 to 4 that is set. The input is parsed as decimal text, and a value above 255 just
        /// gives more digits, since PadLeft only pads. With none of those bits set, only the digits
        /// are returned.
        /// </summary>
        private string getMeterStatus(string data)
        {
            // Convert.ToInt32 is outside the try, so non-numeric text throws to the caller. Errors
            // inside the try are swallowed and only the binary string is returned.
            string str = Convert.ToString(Convert.ToInt32(data), 2).PadLeft(8, '0');
            StringBuilder stringBuilder = new StringBuilder();
            try
            {
                string[] arr = new string[str.Length];
                // Reverses the digits so that arr[i] is bit i, counting from the least significant
                // bit.
                for (int i = 0, len = str.Length - 1; i < str.Length; i++)
                {
                    arr[i] = str.Substring(len, 1);
                    len--;
                }
                // Only bits 1 to 4 are named, as DlmsEventAlarmItem21 to 24. Example: "6" is
                // "00000110", so bits 1 and 2 add items 21 and 22.
                for (int i = 1; i < 5; i++)
                {
                    if (arr[i].Equals("1"))
                    {
                        stringBuilder.Append(lang.GetLanguage("DlmsEventAlarmItem" + (20 + i).ToString())).Append("\r\n");
                    }
                }
                // Drops the final "\r\n" left by the last Append.
                if (stringBuilder.Length != 0)
                    str = str + "\r\n" + stringBuilder.ToString().Substring(0, stringBuilder.Length - 2);
            }
            catch (Exception)
            {
            }
            return str;
        }
        /// <summary>
        /// Data显示为行1
        /// </summary>
        /// <param name="data"></param>
        private void DisplayLoadProfileWithRowInput(string data)
        {
            // Uses the same header parsing as DisplayLoadProfile, but each entry becomes a new
            // row. Cell 0 holds the 1-based row number, cell 1 the Previous caption, and field num
            // goes to cell 2 + num, the column CreatGridPreviousOnRows made for channel num.
            int num = 0;
            int Len = Convert.ToInt16(data.Substring(2, 2), 16);
            if (Len == 0) return;
            int data_Idx = 0;
            /****取数据长度****/
            if (Len > 128)
            {
                data_Idx = Len - 128;
                Len = Convert.ToInt16(data.Substring(4, data_Idx * 2), 16);
            }
            string resultString = data.Substring(4 + data_Idx * 2, data.Length - 4 - data_Idx * 2);
            string text3 = string.Empty;
            int num3 = resultString.Length / Len;
            int rIdx = 0;
            for (int i = 0; i < Len; i++)
            {
                // Entries are again read from the end, so the first row added is Previous 1, the
                // last entry in the reply.
                text3 = resultString.Substring((Len - i - 1) * num3, num3);
                text3 = formatData.GetDetailData_DLMS(text3);
                string[] array = text3.Split(new char[] { ',' });

                // Rows.Add returns the new row's index, which also gives the row its number.
                rIdx = dataGridView1.Rows.Add();
                dataGridView1.Rows[rIdx].Cells[0].Value = rIdx + 1;
                dataGridView1.Rows[rIdx].Cells[1].Value = (lang.GetLanguage("Previous") + " " + (i + 1).ToString());
                num = 0;
                while (num < array.Length)
                {
                    // Every field that is not a date-time goes through GetProfileData here, so it
                    // must be integer text or Convert.ToInt64 throws.
                    if (array[num].Length != 24)
                        dataGridView1.Rows[rIdx].Cells[2 + num].Value = GetProfileData(array[num], scales[num], units[num]);
                    else
                        dataGridView1.Rows[rIdx].Cells[2 + num].Value = this.formatData.FormatDateTime(array[num], true, false);
                    num++;
                }
                // Selecting the new row's first cell scrolls it into view while reading goes on.
                dataGridView1.CurrentCell = dataGridView1.Rows[rIdx].Cells[0];
                Application.DoEvents();
            }
        }

        /// <summary>
        /// 处理瞬时量unit,原子导出值考虑其单位
        /// </summary>
        /// <param name="data"></param>
        /// <param name="scaler"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        private string GetProfileData(string data, int scaler, string unit)
        {
            // Unit matching ignores case. data must be integer text within the Int64 range, or
            // Convert.ToInt64 throws.
            string s = data;
            // A unit containing "h" is scaled by Pscaler, read from the meter, instead of the
            // per-channel scaler. A "k" in the unit also divides by 1000. Example: 12345 with
            // Pscaler -2 gives 123.45, or 0.12345 for "kWh". Other units use the channel scaler:
            // 2301 with scaler -1 gives 230.1.
            if (unit.ToLower().Contains("h"))
                if (unit.ToLower().Contains("k"))
                    s = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, this.Pscaler)) / 1000.0m).ToString();
                else
                    s = (Convert.ToInt64(data) * Math.Pow(10, this.Pscaler)).ToString();
            else
                s = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            // Plain ToString uses the current culture, so the decimal separator follows the system
            // settings.
            return s;
        }
        #endregion Display Data

        /// <summary>
        /// The owning form, cast to Main_ZALDEREX for each log call.
        /// </summary>
        private Form main;

        /// <summary>
        /// Runs once when the control first loads: it sets the translated captions, applies font
        /// settings from sys.cfg and reads MeterKind. rbTotalDemand starts hidden in
        /// InitializeComponent and is shown only from here.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = inif.ReadStrValue("Config", "MeterKind", "");
            FontSettingHelper.FontSettings(inif, this);
            // rbTotalDemand (J8) is shown only for meter kinds whose name contains "PLC".
            if (MeterKind.ToUpper().Contains("PLC"))
            {
                rbTotalDemand.Visible = true;
            }
        }

        /// <summary>
        /// 对窗体上的文本进行赋值
        /// </summary>
        private void GetLocalLanguage()
        {
            // Replaces the designer's fixed captions with translated text. The LoadProfileJ1 to J8
            // keys match the event IDs each radio button selects in btnReadMeter_Click;
            // rbEnergy_Day, for example, selects J4.
            this.Text = lang.GetLanguage("BillingData");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            gbKind.Text = lang.GetLanguage("BillingData");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
            rbEnergy.Text = lang.GetLanguage("LoadProfileJ1");
            rbDemand_ZX.Text = lang.GetLanguage("LoadProfileJ2");
            rbTotalDemand.Text = lang.GetLanguage("LoadProfileJ8");
            rbDemand_FX.Text = lang.GetLanguage("LoadProfileJ3");
            rbEnergy_Day.Text = lang.GetLanguage("LoadProfileJ4");
            btnExport.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// Exports whatever the grid holds now, in either layout, even after a failed read. The
        /// cursor is restored if SaveToExcel throws, and the exception still reaches the caller.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(this.dataGridView1);//导出load profile 数据
            }
            finally { this.Cursor = Cursors.Default; }
        }

        /// <summary>
        /// Controls created and laid out in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.GroupBox gbAll;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.GroupBox gbKind;
        private System.Windows.Forms.RadioButton rbEnergy;
        private System.Windows.Forms.RadioButton rbEnergy_Day;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.GroupBox gbTimeRange;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
        private System.Windows.Forms.RadioButton rbAllData;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.RadioButton rbSelectTime;
        private System.Windows.Forms.RadioButton rbDemand_ZX;
        private System.Windows.Forms.RadioButton rbTotalDemand;
        private System.Windows.Forms.RadioButton rbDemand_FX;

        /// <summary>
        /// Stays null because InitializeComponent creates no components, so Dispose only reaches
        /// the base class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out panel2 at the top with the two buttons, and gbAll fills the rest with the kind
        /// options, time range and grid. rbEnergy and rbAllData start checked, so a first read
        /// fetches all of J1. rbDemand_FX and rbTotalDemand start hidden. The grid is read-only,
        /// users cannot add rows to it, and it sizes columns to all cells.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle alternatingStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbDemand_FX = new System.Windows.Forms.RadioButton();
            this.rbTotalDemand = new System.Windows.Forms.RadioButton();
            this.gbTimeRange = new System.Windows.Forms.GroupBox();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.lbTo = new System.Windows.Forms.Label();
            this.rbSelectTime = new System.Windows.Forms.RadioButton();
            this.rbEnergy_Day = new System.Windows.Forms.RadioButton();
            this.gbKind = new System.Windows.Forms.GroupBox();
            this.rbDemand_ZX = new System.Windows.Forms.RadioButton();
            this.rbEnergy = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3.SuspendLayout();
            this.gbTimeRange.SuspendLayout();
            this.gbKind.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbDemand_FX);
            this.panel3.Controls.Add(this.rbTotalDemand);
            this.panel3.Controls.Add(this.gbTimeRange);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(3, 20);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(299, 748);
            this.panel3.TabIndex = 19;
            // 
            // rbDemand_FX
            // 
            this.rbDemand_FX.AutoSize = true;
            this.rbDemand_FX.Location = new System.Drawing.Point(24, 352);
            this.rbDemand_FX.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbDemand_FX.Name = "rbDemand_FX";
            this.rbDemand_FX.Size = new System.Drawing.Size(122, 21);
            this.rbDemand_FX.TabIndex = 116;
            this.rbDemand_FX.Tag = "1.0.3.6.0.254";
            this.rbDemand_FX.Text = "无功需量结算数据";
            this.rbDemand_FX.UseVisualStyleBackColor = true;
            this.rbDemand_FX.Visible = false;
            // 
            // rbTotalDemand
            // 
            this.rbTotalDemand.AutoSize = true;
            this.rbTotalDemand.Location = new System.Drawing.Point(24, 321);
            this.rbTotalDemand.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.rbTotalDemand.Name = "rbTotalDemand";
            this.rbTotalDemand.Size = new System.Drawing.Size(98, 21);
            this.rbTotalDemand.TabIndex = 9;
            this.rbTotalDemand.Tag = "1.0.1.2.0.254";
            this.rbTotalDemand.Text = "累计最大需量";
            this.rbTotalDemand.UseVisualStyleBackColor = true;
            this.rbTotalDemand.Visible = false;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Location = new System.Drawing.Point(4, 183);
            this.gbTimeRange.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.MinimumSize = new System.Drawing.Size(283, 0);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new System.Drawing.Size(283, 140);
            this.gbTimeRange.TabIndex = 115;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(89, 93);
            this.dtTimeTo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(160, 23);
            this.dtTimeTo.TabIndex = 116;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(89, 62);
            this.dtTimeFrom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(160, 23);
            this.dtTimeFrom.TabIndex = 115;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new System.Drawing.Point(20, 34);
            this.rbAllData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(38, 96);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(20, 63);
            this.rbSelectTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // rbEnergy_Day
            // 
            this.rbEnergy_Day.Location = new System.Drawing.Point(12, 109);
            this.rbEnergy_Day.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbEnergy_Day.Name = "rbEnergy_Day";
            this.rbEnergy_Day.Size = new System.Drawing.Size(263, 39);
            this.rbEnergy_Day.TabIndex = 3;
            this.rbEnergy_Day.Text = "日电能量";
            this.rbEnergy_Day.UseVisualStyleBackColor = true;
            // 
            // gbKind
            // 
            this.gbKind.AutoSize = true;
            this.gbKind.Controls.Add(this.rbEnergy_Day);
            this.gbKind.Controls.Add(this.rbDemand_ZX);
            this.gbKind.Controls.Add(this.rbEnergy);
            this.gbKind.Location = new System.Drawing.Point(7, 23);
            this.gbKind.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbKind.MinimumSize = new System.Drawing.Size(283, 0);
            this.gbKind.Name = "gbKind";
            this.gbKind.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbKind.Size = new System.Drawing.Size(283, 172);
            this.gbKind.TabIndex = 113;
            this.gbKind.TabStop = false;
            this.gbKind.Text = "groupBox1";
            // 
            // rbDemand_ZX
            // 
            this.rbDemand_ZX.Location = new System.Drawing.Point(13, 70);
            this.rbDemand_ZX.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbDemand_ZX.Name = "rbDemand_ZX";
            this.rbDemand_ZX.Size = new System.Drawing.Size(263, 39);
            this.rbDemand_ZX.TabIndex = 4;
            this.rbDemand_ZX.Text = "正向有功无功需量结算数据";
            this.rbDemand_ZX.UseVisualStyleBackColor = true;
            // 
            // rbEnergy
            // 
            this.rbEnergy.Checked = true;
            this.rbEnergy.Location = new System.Drawing.Point(13, 31);
            this.rbEnergy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbEnergy.Name = "rbEnergy";
            this.rbEnergy.Size = new System.Drawing.Size(263, 39);
            this.rbEnergy.TabIndex = 0;
            this.rbEnergy.TabStop = true;
            this.rbEnergy.Text = "电量月结算数据";
            this.rbEnergy.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1060, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExport
            // 
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(130, 11);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(113, 37);
            this.btnExport.TabIndex = 116;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 11);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            columnHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeaderStyle.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            columnHeaderStyle.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            columnHeaderStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            columnHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dataGridView1.ColumnHeadersHeight = 50;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(302, 20);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderStyle.NullValue = "1212";
            rowHeaderStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dataGridView1.RowHeadersVisible = false;
            rowsStyle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            rowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            rowsStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(755, 748);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.dataGridView1);
            this.gbAll.Controls.Add(this.gbKind);
            this.gbAll.Controls.Add(this.panel3);
            this.gbAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAll.Location = new System.Drawing.Point(0, 55);
            this.gbAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Size = new System.Drawing.Size(1060, 772);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1060, 827);
            this.panel1.TabIndex = 3;
            // 
            // BillingData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "BillingData";
            this.Size = new System.Drawing.Size(1060, 827);
            this.Load += new System.EventHandler(this.BillingData_Load);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.gbKind.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

}
