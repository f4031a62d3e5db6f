/*
 * Reads one billing profile from a meter over a serial DLMS link and shows it in a grid.
 * btnReadMeter_Click takes port and address settings from sys.cfg and does the handshake. It then
 * reads the power scaler into Pscaler and reads the capture-object list, which CreatCurveGrid
 * turns into grid rows or columns while filling units and scales. A last buffer read, either whole
 * or limited to the picked date range, goes to DisplayBilling. DisplayBilling splits the reply
 * into records and formats each field through GetProfileData or as a date-time. The grid must be
 * built before values are shown, because display reads the units, scales and cells made at that
 * step.
 */
using IniFiles;
using PRIRALIO;
using Protocol;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;

namespace PRIRALIO.CN8N503
{
    /// <summary>
    /// Billing-data screen: reads one profile from the meter, builds the grid from its capture
    /// objects, then fills in the values. The grid layout depends on the profile kind (see
    /// isColumnShowPrevious).
    /// </summary>
    public class BillingData : UserControl
    {
        /// <summary>
        /// Held as a plain Form and cast back to Main_CN8N503 for every log call; the constructor
        /// only ever stores a Main_CN8N503, so those casts succeed.
        /// </summary>
        private Form main;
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
        /// Every visible text goes through GetLanguage, both the fixed captions and the item names
        /// looked up in ProfileItems.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Shared converter for OBIS text, DLMS reply payloads and date-time fields, used by both
        /// grid builders and both display methods.
        /// </summary>
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Used only to show the handshake error dialog.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        private bool stop = false;
        /// <summary>
        /// Queried for ProfileItems rows while the grid is built, and for Command_DLMS_Event to
        /// find the class ID and OBIS of the chosen profile.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Read from sys.cfg on load; here it only decides whether the total-demand option is
        /// shown.
        /// </summary>
        private string MeterKind = "";
        /// <summary>
        /// Unit and scaler per capture object, indexed by the object's position in the capture
        /// list. They are filled while the grid is built and read while values are shown, so at
        /// most 255 objects fit.
        /// </summary>
        private string[] units = new string[255];
        /// <summary>
        /// Filled from Convert.ToInt16, so a Scaler outside the Int16 range throws while the grid
        /// is being built.
        /// </summary>
        private int[] scales = new int[255];
        /// <summary>
        /// True means one row per capture object and one column per record ("Previous n"). False
        /// means one row per record and one column per object.
        /// </summary>
        private bool isColumnShowPrevious = true;
        /// <summary>
        /// Power-of-ten exponent read from the meter before each profile read. It applies to every
        /// value whose unit contains h.
        /// </summary>
        private int Pscaler = 0;
        /// <summary>
        /// Only disposed in Dispose; the designer code here adds nothing to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// canread decides whether the read button is enabled; m receives the log lines.
        /// </summary>
        public BillingData(Main_CN8N503 m, bool canread)
        {
            // Must run first, because it creates btnReadMeter, which the next lines touch.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }
        /// <summary>
        /// Layout with records as columns: each capture object becomes a row named from
        /// ProfileItems, or by its OBIS when no row matches.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            // In this layout the number of capture objects is also the number of grid rows.
            int rows = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));
            dataGridView1.Columns["Object"].Frozen = true;
            // A first entry of "" means the meter sent no capture objects, so only the two fixed
            // columns remain.
            if (arrary[0] == "") return;
            for (int i = 0; i < rows; i++)
            {
                string dname = "";
                // Each entry must split into at least three comma fields, or ss[1] or ss[2]
                // throws.
                string[] ss = arrary[i].Split(',');
                string classID = ss[0];
                // The converted OBIS text is both the lookup key and the fallback row name.
                string obis = formatData.StringToOBIS(ss[1]);
                string att = ss[2].PadLeft(2, '0');
                string sqlStr = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // ClassID is stored padded to four digits and Attribute to two, e.g. "3" becomes
                // "0003" and "2" becomes "02". Single quotes are doubled to keep the literal
                // intact.
                sqlStr = string.Format(sqlStr, classID.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), att.Replace("'", "''"));
                // If several rows match, only the first one supplies the name, unit and scaler.
                DataTable dt = database.GetTable(sqlStr);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string str1 = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // The text "null" in Unit counts as no unit.
                    if (unit == "null" || unit == "")
                        dname = str1;
                    else
                        dname = str1 + "(" + unit + ")";
                    // The raw Unit text is kept, including the text "null"; it holds neither h nor
                    // k, so GetProfileData scales such a value with the item's own scaler.
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // Scaler is a signed exponent, e.g. -2 turns 1234 into 12.34.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // An object missing from ProfileItems gets no unit and scaler 0, so its values
                    // are shown as read, e.g. 1234 stays 1234.
                    dname = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                // Row i is filled with object i, so row i, units[i] and scales[i] all refer to the
                // same object; DisplayLoadProfile depends on that pairing when it writes field r
                // into row r.
                dataGridView1.Rows.Add(1);
                dataGridView1.Rows[i].Cells[0].Value = i + 1;
                dataGridView1.Rows[i].Cells[1].Value = dname;
            }
        }
        /// <summary>
        /// Layout with records as rows: each capture object becomes a column Data0, Data1, … after
        /// Index and Description, so object r lands in cell 2 + r.
        /// </summary>
        private void CreatGridPreviousOnRows(string[] arrary)
        {
            // Rows are removed before columns, so the new layout starts from an empty grid.
            dataGridView1.Rows.Clear();
            dataGridView1.Columns.Clear();
            int rows = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Description", lang.GetLanguage("DataExplain"));
            dataGridView1.Columns["Description"].Frozen = true;
            // Index 2 is the first data column after Index and Description.
            int thisindex = 2;
            if (arrary[0] == "") return;
            for (int i = 0; i < rows; i++)
            {
                string dname = "";
                string[] ss = arrary[i].Split(',');
                string classID = ss[0];
                string obis = formatData.StringToOBIS(ss[1]);
                string att = ss[2].PadLeft(2, '0');
                string sqlStr = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                sqlStr = string.Format(sqlStr, classID.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), att.Replace("'", "''"));
                DataTable dt = database.GetTable(sqlStr);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string str1 = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    if (unit == "null" || unit == "")
                        dname = str1;
                    else
                        dname = str1 + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    dname = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                // Columns.Add returns the new column's index, so with the two fixed columns object
                // i lands in column 2 + i.
                thisindex = dataGridView1.Columns.Add("Data" + i.ToString(), dname);
                // The column keeps the OBIS text of its object.
                dataGridView1.Columns[thisindex].Tag = obis;
            }
        }
        /// <summary>
        /// Dispatches on the layout flag. The flag must match the one later passed to
        /// DisplayBilling, because each display method writes into the cells that its matching
        /// builder made.
        /// </summary>
        private void CreatCurveGrid(string[] arrary, bool isPreviousAsColHeadText)
        {
            if (isPreviousAsColHeadText)
                CreatLoadCurveGrid(arrary);
            else
                CreatGridPreviousOnRows(arrary);
        }
        /// <summary>
        /// Handshake, scaler read, capture-object read, then buffer read. Each step logs and stops
        /// on an empty reply. The finally block resets the meter and closes the port on every exit,
        /// including a failed handshake.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Settings come from sys.cfg in the startup folder, and each key falls back to the
            // default given in its call, e.g. COM1 at 1200 baud.
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = inifile.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a non-numeric setting throws before
            // the port is opened and before the finally block exists to run.
            int baudrate = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepdelay = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            // A new protocol object is made for every click, so no session state carries over
            // between reads.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts only True/False text here; any other value throws.
            protocol.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = inifile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = inifile.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = inifile.ReadStrValue("Config", "MeterAddr", "");
            string Password = inifile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baudrate);
            // Addresses are padded to two characters, e.g. "5" becomes "05"; the default "17"
            // stays as it is.
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            // Authentication here is given only the configured password; the key is left null.
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepdelay;
            protocol.WaittingTime = waittingtime;
            // ShakingHand fills this with a text key, which is translated for the error dialog
            // when the handshake fails.
            string language = "";
            // Old columns go first so a failed read leaves an empty grid rather than stale data.
            // The current cell goes back to the first column: Mono's grid keeps its horizontal scroll
            // position when the columns are cleared and would paint a column that no longer exists.
            if (dataGridView1.Rows.Count > 0)
                dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
            dataGridView1.Columns.Clear();
            try
            {
                // The wait cursor and the disabled button are set inside try, so the finally block
                // restores both on every exit, including an exception.
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref language))
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(language));
                    return;
                }
                string resp = string.Empty;
                //获取Pscaler
                protocol.MeterCmd = "00030100010800FF0300";
                // An empty string and null are both treated as a failed read; the error goes to
                // the log and the method returns through finally.
                resp = protocol.Read();
                if (resp == "" || resp == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                // GetDetailData_DLMS turns the raw reply into comma-separated text, whose first
                // field is the scaler.
                resp = formatData.GetDetailData_DLMS(resp);
                string[] str = resp.Split(',');
                // Only the first comma-separated field is kept. It must parse as an int or the
                // read aborts with an exception.
                Pscaler = int.Parse(str[0]);
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                resp = string.Empty;
                string cmd = string.Empty;
                string classid = string.Empty;
                string obis = string.Empty;

                // resp is reused here as the EventID key of the chosen profile kind; rbEnergy is
                // checked by default in the designer, so J1 is the initial choice.
                if (rbEnergy.Checked)
                    resp = "J1";
                else if (rbDemand_ZX.Checked)
                    resp = "J2";
                else if(rbTotalDemand.Checked)
                    resp = "J8";
                else if (rbDemand_FX.Checked)
                    resp = "J3";
                else
                    resp = "J4";
                // Daily energy (J4, also the fallback when no other kind is checked) and total
                // demand (J8) list records as rows. The other kinds list them as columns.
                isColumnShowPrevious = (resp == "J4" || resp == "J8") ? false : true;
                // Command_DLMS_Event must hold a row for the chosen EventID; otherwise Rows[0]
                // throws.
                DataTable dt = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", resp));
                // ClassID is copied into the command as text unchanged, while Obis is dotted
                // decimal and is converted to hex below.
                classid = dt.Rows[0]["ClassID"].ToString();
                obis = dt.Rows[0]["Obis"].ToString();
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");//obis地址
                // Dotted decimal OBIS is turned into hex bytes, e.g. "1.0.98.1.0.255" becomes
                // "0100620100FF". Each part must be 0–255 or Convert.ToByte throws.
                string[] ss = obis.Split('.');
                obis = "";
                for (int i = 0; i < ss.Length; i++)
                    obis += Convert.ToByte(ss[i]).ToString("X2");
                // The command is class ID, then hex OBIS, then a fixed four-digit suffix; its
                // reply is parsed below as the capture-object list.
                cmd = classid + obis + "0300";
                protocol.MeterCmd = cmd;//被读通道
                // DoEvents lets the log line just written paint before the blocking read.
                System.Windows.Forms.Application.DoEvents();
                resp = protocol.Read();
                if (resp == "" || resp == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                // The same payload conversion as for the scaler reply; the result is the text that
                // is then split on '&'.
                resp = formatData.GetDetailData_DLMS(resp);
                // The reply is the capture-object list, one "classID,obis,attribute" entry per
                // '&'-separated part, in the same order as the fields of each record.
                string[] arrystr1 = resp.Split('&');
                // The grid is built before the data read, so a failed data read leaves the headers
                // with no values.
                CreatCurveGrid(arrystr1, isColumnShowPrevious);
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //数据读取和显示
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");//数据
                //请求数据来显示抄读的内容
                int rows = arrystr1.Length;
                // rbAllData is checked by default, so a full read is the initial mode.
                if (rbAllData.Checked)
                {
                    // Attribute 02 followed by 00 reads the whole buffer with no range.
                    cmd = classid + obis + "0200";//全数据
                }
                else//from   to
                {
                    // Year, month and day are written as hex digits, e.g. year 2024 becomes 07E8
                    // and month 3 becomes 03.
                    int y = dtTimeFrom.Value.Year;
                    int m = dtTimeFrom.Value.Month;
                    int d = dtTimeFrom.Value.Day;
                    string dayofweekstart = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Twelve-octet date-time as 24 hex digits: four-digit year, then month, day,
                    // FF for day of week, hour and minute. Zero seconds, hundredths, deviation and
                    // status follow. Example: 14:30 gives hour 0E and minute 1E.
                    string fromstr = y.ToString("X4") + m.ToString("X2") + d.ToString("X2") + "FF" + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2")  + "0000000000";
                    // The end time is encoded the same way; only hour and minute from the picker
                    // enter the string, so seconds are always sent as zero.
                    y = dtTimeTo.Value.Year;
                    m = dtTimeTo.Value.Month;
                    d = dtTimeTo.Value.Day;
                    dayofweekstart = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string tostr = y.ToString("X4") + m.ToString("X2") + d.ToString("X2") + "FF" + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2")  + "0000000000";
                    // Range selector around the two date-times. Each 090C prefix announces 12
                    // octets, matching the 24 hex digits of fromstr and tostr.
                    string cmd1 = "010204020412000809060000010000FF0F02120000090C" + fromstr + "090C" + tostr + "0100";
                    // Same class ID and OBIS as the full read, with 0201 in place of 0200,
                    // followed by the range selector.
                    cmd = classid + obis + "0201" + cmd1;
                }
                // The read path and failure handling match the capture-object read above.
                protocol.MeterCmd = cmd;
                System.Windows.Forms.Application.DoEvents();
                resp = protocol.Read();
                if (resp == "" || resp == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // "0100" is an array header with zero elements: no records, so the grid keeps its
                // headers only.
                if (resp == "0100")
                    return;
                else
                    DisplayBilling(resp, isColumnShowPrevious);
            }
            finally
            {
                // Runs after success as well as failure, so each click ends with the meter reset
                // and the port closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }


        }
        /// <summary>
        /// Called only with isColumnShowPrevious, the same flag that chose the grid builder for
        /// this read.
        /// </summary>
        private void DisplayBilling(string data, bool isPreviusHeadtext)
        {
            if (isPreviusHeadtext)
                DisplayLoadProfile(data);
            else
                DisplayLoadProfileWithRowInput(data);
        }

        /// <summary>
        /// Fills records as columns. The reply starts with a two-digit tag and a count byte. A
        /// count above 128 is a length prefix whose excess over 128 says how many following bytes
        /// hold the real count. Example: 81 C8 gives countByte 1 and count 200.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            // r indexes both the fields of one record and the grid row they go into.
            int r = 0;
            // The reply must hold at least four hex digits; digits 0-1 are a tag that is skipped
            // and digits 2-3 hold the count, e.g. "0103..." means three records.
            int count = Convert.ToInt16(data.Substring(2, 2), 16);//获取报文土上显示记录条数
            // A zero count leaves the grid with its headers only.
            if (count == 0) return;
            int countByte = 0;
            if (count > 128)
            {
                countByte = count - 128;
                // Convert.ToInt16 caps the count at 32767; for example, 82 01 2C gives countByte 2
                // and count 300.
                count = Convert.ToInt16(data.Substring(4, countByte * 2), 16);
            }
            // Skips the two header bytes plus the extra length bytes, i.e. 4 + 2 * countByte hex
            // digits.
            string resp1 = data.Substring(4 + countByte * 2, data.Length - 4 - countByte * 2);
            string detailData = string.Empty;
            // Every record is assumed to take the same number of hex digits, e.g. 600 digits for 3
            // records gives 200 each.
            int radioCount = resp1.Length / count;
            // One pass per record adds one grid column.
            for (int i = 0; i < count; i++)
            {
                // Records are taken from the end of the reply, so the last record becomes Previous
                // 1.
                detailData = resp1.Substring((count - i - 1) * radioCount, radioCount);
                // Each record becomes a comma list whose fields follow the capture-object order,
                // so field r matches row r, units[r] and scales[r].
                detailData = formatData.GetDetailData_DLMS(detailData);
                // Headers count up from 1, so "Previous 1" is the first data column and holds the
                // last record of the reply.
                dataGridView1.Columns.Add("Data" + (i + 1).ToString(), lang.GetLanguage("Previous") + " " + (i + 1).ToString());
                string[] strList = detailData.Split(',');
                // Row r must exist: a record may not hold more fields than there are capture
                // objects.
                for (r = 0; r < strList.Length; r++)
                {
                    // A 24-digit field is shown as a date-time (12 octets); all others are scaled
                    // numbers.
                    if (strList[r].Length != 24)
                        dataGridView1.Rows[r].Cells[dataGridView1.Columns.Count - 1].Value = GetProfileData(strList[r], scales[r], units[r]);
                    else
                        dataGridView1.Rows[r].Cells[dataGridView1.Columns.Count - 1].Value = formatData.FormatDateTime(strList[r], true, false);
                }
                // Selecting the newest cell scrolls it into view, and DoEvents repaints between
                // records.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[dataGridView1.Columns.Count - 1];
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Fills records as rows, parsing the reply the same way as DisplayLoadProfile.
        /// </summary>
        private void DisplayLoadProfileWithRowInput(string data)
        {
            // Same parsing as DisplayLoadProfile; only the cells written differ.
            int r = 0;
            int count = Convert.ToInt16(data.Substring(2, 2), 16);//获取报文土上显示记录条数
            if (count == 0) return;
            int countByte = 0;
            if (count > 128)
            {
                countByte = count - 128;
                count = Convert.ToInt16(data.Substring(4, countByte * 2), 16);
            }
            string resp1 = data.Substring(4 + countByte * 2, data.Length - 4 - countByte * 2);
            string detailData = string.Empty;
            // Relies on the same assumption that every record has equal length; any remainder
            // digits are never read.
            int radioCount = resp1.Length / count;
            int rownumber = 0;
            for (int i = 0; i < count; i++)
            {
                // The last record of the reply is taken first and becomes "Previous 1" in the top
                // row.
                detailData = resp1.Substring((count - i - 1) * radioCount, radioCount);
                detailData = formatData.GetDetailData_DLMS(detailData);
                string[] strList = detailData.Split(',');
                // Rows.Add returns the new row's index, and the Index cell shows it from 1, e.g.
                // the third record gets 3.
                rownumber = dataGridView1.Rows.Add();
                dataGridView1.Rows[rownumber].Cells[0].Value = rownumber + 1;
                dataGridView1.Rows[rownumber].Cells[1].Value = lang.GetLanguage("Previous") + " " + (i + 1).ToString();
                for (r = 0; r < strList.Length; r++)
                {
                    // Cell 2 + r is the column that CreatGridPreviousOnRows made for object r.
                    if (strList[r].Length != 24)
                        dataGridView1.Rows[rownumber].Cells[2 + r].Value = GetProfileData(strList[r], scales[r], units[r]);
                    else
                        dataGridView1.Rows[rownumber].Cells[2 + r].Value = formatData.FormatDateTime(strList[r], true, false);
                }
                // Selecting the new row's first cell scrolls it into view before the repaint.
                dataGridView1.CurrentCell = dataGridView1.Rows[rownumber].Cells[0];
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Units containing h use the meter-wide Pscaler, and units that also contain k are divided
        /// by 1000. Example: 123456 with Pscaler -1 gives 12345.6, or 12.3456 for kWh. Other units
        /// use the item's own scaler. data must be a decimal integer string or Convert.ToInt64
        /// throws.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            // Each branch below replaces str, so the raw text is never returned as it is.
            string str = data;
            // The unit is lower-cased first, so "KWH" and "kWh" take the same branch; any unit
            // containing h, e.g. "varh", uses Pscaler.
            if (unit.ToLower().Contains("h"))
            {
                if (unit.ToLower().Contains("k"))
                    str = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, Pscaler)) / 1000.0m).ToString();
                else
                    str = (Convert.ToInt64(data) * Math.Pow(10, Pscaler)).ToString();
            }
            else
                str = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            // The value is formatted with default ToString, so the decimal separator follows the
            // current culture.
            return str;
        }
        private void BillingData_Load(object sender, EventArgs e)
        {
            // Captions are set before the font settings from sys.cfg are applied.
            GetLocalLanguage();
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // An empty MeterKind, which is the default, keeps the total-demand option hidden.
            MeterKind = inifile.ReadStrValue("Config", "MeterKind", "");
            // The same ini file object is passed along, so font settings come from sys.cfg as
            // well.
            FontSettingHelper.FontSettings(inifile, this);
            // Total demand is offered only when MeterKind contains PLC, in any letter case.
            if (MeterKind.ToUpper().Contains("PLC"))
            {
                // Only ever switched on here; otherwise it stays hidden as the designer left it.
                rbTotalDemand.Visible = true;
            }
        }

        private void GetLocalLanguage()
        {
            // Every caption below replaces the designer's default text with its GetLanguage entry.
            this.Text = lang.GetLanguage("BillingData");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To"); 
            gbKind.Text = lang.GetLanguage("BillingData");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
            rbEnergy.Text = lang.GetLanguage("LoadProfileJ1");
            rbDemand_ZX.Text = lang.GetLanguage("LoadProfileJ0");
            rbTotalDemand.Text = lang.GetLanguage("LoadProfileJ8");
            rbDemand_FX.Text = lang.GetLanguage("LoadProfileJ3");
            rbEnergy_Day.Text = lang.GetLanguage("LoadProfileJ4");
            btnExport.Text = lang.GetLanguage("Export");
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Exports whatever the grid holds at that moment, including a grid with headers
                // only after a read that ended early.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose rather than from a
        /// finalizer, then lets the base class release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: panel2 at the top holds the read and export buttons, and gbAll fills
        /// the rest with the grid, the kind group and panel3 with the time range. rbTotalDemand and
        /// rbDemand_FX start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle alternatingRowStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowStyle = new System.Windows.Forms.DataGridViewCellStyle();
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
            this.rbDemand_FX.Location = new System.Drawing.Point(24, 381);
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
            this.rbTotalDemand.Location = new System.Drawing.Point(24, 350);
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
            this.rbEnergy_Day.Location = new System.Drawing.Point(13, 109);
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
            this.rbDemand_ZX.Text = "需量结算数据";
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
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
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
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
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
            alternatingRowStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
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
            rowStyle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            rowStyle.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            rowStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            rowStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowStyle;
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
