/*
 * Reads one event profile from a meter over a serial link and shows it as a table. On Load, fonts
 * and texts are applied and the event list is filled from the database. The Read handler then
 * opens a connection from sys.cfg, shakes hands and reads in a fixed order: capture list, scaler
 * and unit data, the two entry counts, then the buffer. CreatLoadCurveGrid builds the columns and
 * fills the units, scales and decimals arrays by capture position, and DisplayEventInGrid reads
 * them per field, so columns must exist before rows. The stop flag links the Stop button to a
 * running read.
 */
using PRIRALIO.vo;
using Protocol;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.BRADENOR
{
    /// <summary>
    /// The fields from dataGridView1 to lbEvent are the controls that InitializeComponent creates
    /// and lays out. The fields after them hold the helpers and the per-read state.
    /// </summary>
    public class EventProfileData : UserControl
    {
        /// <summary>
        /// Always a Main_BN90001, as the constructor requires. It is cast back when writing to the
        /// shared log.
        /// </summary>
        private Form main;
        private DataGridView dataGridView1;
        private Panel panel4;
        private Panel panel2;
        private Button btnReadMeter;
        private GroupBox gbAll;
        private Panel panel1;
        private SplitContainer splitContainer1;
        private Panel panel3;
        private RadioButton rbAllData;
        private Button btnStop;
        private Button btnExport;
        /// <summary>
        /// Holds one DlmsVo per matching database row. The selected item supplies the OBIS for
        /// every read command.
        /// </summary>
        private ComboBox cmbEvent;
        private GroupBox groupBox1;
        private Panel panel11;
        private Panel panel10;
        private DateTimePicker dtTimeTo;
        private Panel panel9;
        private Label lbTo;
        private Panel panel8;
        private DateTimePicker dtTimeFrom;
        private Panel panel7;
        private RadioButton rbSelectTime;
        private GroupBox groupBox2;
        private Panel panel12;
        /// <summary>
        /// Receives the profile-entries count, the second count read. It is cleared at the start of
        /// each read and the user can still edit it.
        /// </summary>
        private TextBox textBox2;
        /// <summary>
        /// Receives the entries-in-use count, which is read before the profile-entries count.
        /// </summary>
        private TextBox textBox1;
        private Panel panel6;
        private Label lbProfileEntries;
        private Label lbEntriesInUse;
        private Panel panel5;
        private GroupBox groupBox3;
        private Label lbEvent;
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set only by btnStop_Click and cleared at the start of each meter operation. The read
        /// path tests it after each DoEvents call.
        /// </summary>
        private Boolean stop = false;
        /// <summary>
        /// Shared by the event-list query on Load, the column lookups in CreatLoadCurveGrid and the
        /// command lookup in btnWriteMeter_Click.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// These arrays are indexed by capture-object position in CreatLoadCurveGrid. A profile
        /// with more than 50 captured objects throws IndexOutOfRangeException there.
        /// </summary>
        private string[] units = new string[50];
        /// <summary>
        /// Power-of-ten exponent applied to numeric fields at the same position. DisplayEventInGrid
        /// treats 3 as 0.
        /// </summary>
        private int[] scales = new int[50];
        /// <summary>
        /// Digits after the decimal point for each column's numbers, taken from the DecimalPoint
        /// column of SpodesEventItems. Objects not in that table get 0.
        /// </summary>
        private int[] decimals = new int[50];
        private IContainer components = null;

        /// <summary>
        /// When canread is false, the Read button is disabled, so the meter is never contacted from
        /// this screen.
        /// </summary>
        public EventProfileData(Main_BN90001 m, Boolean canread)
        {
            // InitializeComponent has to run first because it creates btnReadMeter. The main form
            // is used only to write to its log.
            InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// 加载多语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // Each key is looked up in the current language, replacing the designer texts set in
            // InitializeComponent.
            this.Text = lang.GetLanguage("OtherEvent");
            btnReadMeter.Text = lang.GetLanguage("Read");
            groupBox1.Text = lang.GetLanguage("TimeRange");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            lbEvent.Text = lang.GetLanguage("EventType");

            lbEntriesInUse.Text = lang.GetLanguage("EntriesInUse");
            lbProfileEntries.Text = lang.GetLanguage("ProfileEntries");

            cmbEvent.Items.Clear();
            // Only events tagged for this meter kind are listed, in EventID order. If none match,
            // nothing is selected and Read reports that an event type must be chosen.
            DataTable dbEvent = database.GetTable("Select EventID, ClassID, Obis From SpodesSpecialEvents Where Kind like '%BN90001%' order by EventID asc");
            // A null table or a table with no rows leaves the combo empty.
            if (dbEvent != null && dbEvent.Rows.Count > 0)
            {
                for (int i = 0; i < dbEvent.Rows.Count; i++)
                {
                    // The caption key is built from the EventID, so EventID 3 uses
                    // "SpodesSpecialEvent3".
                    cmbEvent.Items.Add(new DlmsVo(dbEvent.Rows[i]["ClassID"].ToString(), dbEvent.Rows[i]["Obis"].ToString(), lang.GetLanguage("SpodesSpecialEvent" + dbEvent.Rows[i]["EventID"])));
                }
                cmbEvent.DisplayMember = "_name";
                // Index 0 is selected only inside this branch, because setting SelectedIndex to 0
                // on an empty combo throws ArgumentOutOfRangeException.
                cmbEvent.SelectedIndex = 0;
            }
            // The default range is the last 24 hours. dtTimeTo keeps the picker's default of the
            // current time.
            dtTimeFrom.Value = DateTime.Now.AddDays(-1);
        }

        /// <summary>
        /// Fonts are applied before texts are set, and both happen on Load rather than in the
        /// constructor.
        /// </summary>
        private void NormalEventData_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // sys.cfg in the startup folder is the same file from which the Read handler takes its
            // port and meter settings.
            FontSettingHelper.FontSettings(ini, this);
            GetLocalLanguage();
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // The as-cast yields null when nothing is selected, which is the case when Load found
            // no events.
            DlmsVo dlms = cmbEvent.SelectedItem as DlmsVo;
            if (dlms == null)
            {
                // Returns before any Protocol is created, so no port is opened.
                dlg.ErrorDlg(lang.GetLanguage("SelectEventTypePlease"));
                return;
            }

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Each missing key falls back to its default, such as COM1 at 1200 baud. A non-numeric
            // value makes Convert.ToInt32 throw FormatException before the try block, so the
            // cursor is never changed.
            string sPortName = ini.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1")); ;

            stop = false;
            // A new connection is configured from sys.cfg on every click, so settings edits take
            // effect on the next read.
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.SPODES);
            // Convert.ToBoolean accepts "True" or "False" in any letter case and throws
            // FormatException on any other text. This also happens before the try block.
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string sPriAddr = ini.ReadStrValue("Config", "PriAddr", "32");
            string sMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string sPass = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(sPortName, iBaudRate);
            // Addresses are padded to two characters, so "5" becomes "05" and an empty MeterAddr
            // becomes "00".
            p.SetPara(sPriAddr.PadLeft(2, '0'), sMeterAddr.PadLeft(2, '0'), sMeterNo);
            p.Password = sPass;
            p.HLSkey = null;
            p.SleeppingTime = iSleeppingTime;
            p.WaittingTime = iWaittingTime;

            string sResult = "";
            stop = false;
            FormatData fd = new FormatData();

            // The grid and counts are cleared before contacting the meter, so a failed read never
            // shows the previous meter's values.
            dataGridView1.Columns.Clear();
            textBox1.Text = "";
            textBox2.Text = "";
            try
            {
                // The finally block restores the default cursor on every path out of the try.
                this.Cursor = Cursors.WaitCursor;
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure, sResult is used as a language key for the error dialog.
                if (!p.ShakingHand(ref sResult))
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(sResult));
                    return;
                }
                else
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string sData = string.Empty;
                string sCmd = string.Empty;
                // The stop flag is checked here, after the handshake and before any object is
                // read, and again after each DoEvents. btnStop_Click only sets the flag.
                if (stop)
                    return;
                List<DlmsVo> lstAttribute = new List<DlmsVo>();

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // The suffix after the OBIS selects what is read. Here it is the capture-object
                // list, which becomes the grid columns.
                sCmd = dlms.getOBIS() + "0300";
                p.MeterCmd = sCmd;
                // DoEvents lets queued UI messages run, such as log repaints and Stop clicks,
                // before the blocking serial read.
                Application.DoEvents();
                if (stop)
                    return;
                sData = p.Read();
                // The detail text of the capture reply is kept because it is needed twice: to pair
                // with the scaler reply and to split into column entries.
                string channelinfo = fd.GetDetailData_DLMS(sData);

                // This second read supplies the scaler and unit data that is paired with the
                // capture list.
                p.MeterCmd = dlms.getOBIS() + "FE00";
                Application.DoEvents();
                if (stop)
                    return;
                sData = p.Read();
                // An empty or null reply aborts the read. The grid columns and both count boxes
                // were already cleared above.
                if (sData == "" || sData == null)
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    return;
                }
                sData = fd.GetDetailData_DLMS(sData);
                // The resulting list is looked up per capture entry by getScalarUnit inside
                // CreatLoadCurveGrid.
                lstAttribute = fd.paraseObisScalarUnit(channelinfo, sData);
                string[] captureObjects = channelinfo.Split('&');
                // Columns and the units, scales and decimals arrays are set here, before the
                // counts and the buffer are read. An abort after this point leaves headers with no
                // rows.
                CreatLoadCurveGrid(captureObjects, lstAttribute);
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                p.MeterCmd = dlms.getOBIS() + "0700";
                Application.DoEvents();
                if (stop)
                    return;
                sData = p.Read();
                if (sData == "" || sData == null)
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    return;
                }
                else
                {
                    // The first two hex digits of the reply are dropped and the rest is parsed as
                    // an unsigned hex number, so "0600000064" gives 100. More than eight remaining
                    // digits throws OverflowException. The finally block still closes the port,
                    // but the exception leaves this handler.
                    textBox1.Text = (Convert.ToUInt32(sData.Substring(2), 16)).ToString();
                }

                p.MeterCmd = dlms.getOBIS() + "0800";
                Application.DoEvents();
                if (stop)
                    return;
                sData = p.Read();
                if (sData == "" || sData == null)
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    return;
                }
                else
                {
                    // Same parsing as the entries-in-use value above. This one fills the
                    // profile-entries box.
                    textBox2.Text = (Convert.ToUInt32(sData.Substring(2), 16)).ToString();
                }

                // "All data" reads the whole buffer. Otherwise the request carries the from/to
                // range built below.
                if (rbAllData.Checked)
                    p.MeterCmd = dlms.getOBIS() + "0200";
                else
                {
                    // These locals hold the parts of the from value and are reused for the to
                    // value below.
                    int iYear = dtTimeFrom.Value.Year;
                    int iMonth = dtTimeFrom.Value.Month;
                    int iDay = dtTimeFrom.Value.Day;
                    // DayOfWeek.ToString("D") gives "0" to "6" with Sunday as 0. After padding,
                    // only Sunday yields "00", which becomes "07", so Monday to Sunday map to 01
                    // to 07.
                    string strWeek = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each time string is 24 hex digits (4+2+2+2+2+2+10): the year in four hex
                    // digits, then month, day, weekday, hour and minute in two each, then ten zero
                    // digits. For example, hour 14 gives "0E" and minute 30 gives "1E". Seconds
                    // are never sent, so the range is minute-aligned.
                    string strStartTime = iYear.ToString("X4") + iMonth.ToString("X2") + iDay.ToString("X2") + strWeek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    iYear = dtTimeTo.Value.Year;
                    iMonth = dtTimeTo.Value.Month;
                    iDay = dtTimeTo.Value.Day;
                    strWeek = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Built exactly like strStartTime but from dtTimeTo, so both time fields share
                    // the same 24-digit layout.
                    string strEndTime = iYear.ToString("X4") + iMonth.ToString("X2") + iDay.ToString("X2") + strWeek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The start and end strings are spliced in right after each "090C". Any change
                    // to their length must keep them at 24 hex digits, or the request no longer
                    // matches its own framing.
                    string s = "010204020412000809060000010000FF0F02120000090C" + strStartTime + "090C" + strEndTime + "0100";
                    // The range request is the OBIS, then "0201", then the block s. The all-data
                    // branch sends "0200" with nothing after it.
                    p.MeterCmd = dlms.getOBIS() + "0201" + s;
                }

                Application.DoEvents();
                if (stop)
                    return;
                sData = p.Read();
                if (sData == "" || sData == null)
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    return;
                }
                else
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // Rows are appended under the columns that CreatLoadCurveGrid built earlier in
                    // this same read.
                    DisplayEventInGrid(sData);
                }
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions, so the meter is
                // reset and the port closed after each attempt.
                p.ResetMeter();
                // These cleanup steps also run after a failed handshake and after a Stop.
                p.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 创建数据格式
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary, List<DlmsVo> obisAttributes)
        {
            // Clearing again here lets this method rebuild the columns on its own, whatever state
            // the grid is in.
            dataGridView1.Columns.Clear();
            // iRows is the number of capture entries. The units, scales and decimals arrays are
            // filled at positions 0 to iRows-1, and positions past that keep values from an
            // earlier read.
            int iRows = arrary.Length;
            // Column 0 is always Index, so capture object i lands in grid column i+1.
            dataGridView1.Columns.Add("Index", "Index");
            // Splitting an empty capture list gives one empty entry. In that case the grid keeps
            // only the Index column.
            if (arrary[0] == "") return;
            for (int i = 0; i < iRows; i++)
            {
                string strHead = "";
                // Each capture object is "classId,obis,attribute". An entry with fewer than three
                // comma-separated fields throws here.
                string[] info = arrary[i].Split(new char[] { ',' });
                string strClassID = info[0];
                // StringToOBIS gives the dotted OBIS text used both in the query and in the clock
                // check below. A null result is queried as an empty string.
                string strLine = formatData.StringToOBIS(info[1]);
                // The attribute is padded to two characters, so "2" becomes "02".
                string strIndex = info[2].PadLeft(2, '0');
                string sql = "Select * From SpodesEventItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // ClassID is padded to four digits, so "7" becomes "0007", to match the table's
                // key format. Single quotes are doubled because the values are pasted into the SQL
                // text.
                sql = string.Format(sql, strClassID.PadLeft(4, '0').Replace("'", "''"), (strLine ?? "").Replace("'", "''"), strIndex.Replace("'", "''"));
                DataTable dt = database.GetTable(sql);
                // A row found in SpodesEventItems supplies the header caption and the decimal
                // places. Only the first matching row is used.
                if (dt.Rows.Count != 0)
                {
                    string item = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // getScalarUnit finds this entry's scaler and unit in the list paired earlier.
                    // With no match, the column gets no unit and scale 0.
                    var obisAttribute = formatData.getScalarUnit(arrary[i], obisAttributes);
                    if (obisAttribute != null)
                    {
                        units[i] = obisAttribute._unit;
                        // int.Parse throws on a scalar that is not an integer.
                        scales[i] = int.Parse(obisAttribute._scalar);
                        // The clock object's unit is shown as "UNIX" whatever the meter reports.
                        if (strLine == "0.0.1.1.0.255")
                        {
                            units[i] = "UNIX";
                        }
                        // Only a scalar of exactly "3" gets the "k" prefix, so "Wh" becomes "kWh".
                        // scales[i] still holds 3.
                        if (obisAttribute._scalar == "3")
                        {
                            units[i] = "k" + units[i];
                        }
                    }
                    else
                    {
                        units[i] = "";
                        scales[i] = 0;
                    }
                    // DecimalPoint becomes the precision of the "F" format, so 2 gives "F2" and
                    // 12.5 shows as "12.50". A non-numeric value throws.
                    decimals[i] = Convert.ToInt16(dt.Rows[0]["DecimalPoint"].ToString());
                    // These unit values produce a header without a bracketed unit.
                    if (units[i] == "null" || units[i] == "" || units[i] == "datetime")
                        strHead = item;
                    else
                        strHead = item + "(" + units[i] + ")";
                }
                else
                {
                    // With no table row, the header is the OBIS text itself. Numbers in this
                    // column show as plain integers because scale and decimals are both 0.
                    strHead = strLine;
                    units[i] = "";
                    scales[i] = 0;
                    decimals[i] = 0;
                }
                // The column name counts from 1, matching the column's position after Index.
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), strHead);
            }
        }

        /// <summary>
        /// 将数据显示到表格
        /// </summary>
        private void DisplayEventInGrid(string s)
        {
            // A reply of exactly "0100" is treated as holding no records. The grid then keeps its
            // headers and gets no rows.
            if (s == "0100") return;
            // The detail text is split into records on '&' and each record into fields on ',', the
            // same separators used for the capture list.
            s = formatData.GetDetailData_DLMS(s);
            string[] arrary = s.Split(new char[] { '&' });
            int index = 0;
            // Adds one row per '&'-separated record. Setting CurrentCell scrolls the grid to the
            // row just added. Column 0 numbers the record; field j of the record goes to column
            // j+1: a 24-character field as a date-time, a number scaled by capture object j's
            // scaler (a scaler of 3 is already in the "k" unit of its header) with its decimal
            // places, anything else as it stands.
            for (int i = 0; i < arrary.Length; i++)
            {
                // AllowUserToAddRows is false, so Rows.Add returns 0 for the first record and the
                // Index column shows "1".
                index = dataGridView1.Rows.Add();
                dataGridView1.CurrentCell = dataGridView1.Rows[index].Cells[0];
                dataGridView1.Rows[index].Cells[0].Value = (index + 1).ToString();
                string[] fields = arrary[i].Split(',');
                // Bounding the loop by the column count drops fields beyond the last column. A
                // record with fewer fields leaves its trailing cells empty.
                for (int j = 0; j < fields.Length && j + 1 < dataGridView1.Columns.Count; j++)
                {
                    long number;
                    if (fields[j].Length == 24)
                        dataGridView1.Rows[index].Cells[j + 1].Value = formatData.FormatDateTime(fields[j], true, false);
                    else if (long.TryParse(fields[j], out number))
                        dataGridView1.Rows[index].Cells[j + 1].Value = (number * Math.Pow(10, scales[j] == 3 ? 0 : scales[j])).ToString("F" + decimals[j]);
                    else
                        dataGridView1.Rows[index].Cells[j + 1].Value = fields[j];
                }
            }
        }

        /// <summary>
        /// 获取断合闸原因
        /// </summary>
        private string GetRelayReason(string s)
        {
            // Maps a hex relay-reason code to a localized text. s is parsed as base 16, so "05"
            // gives 5 and manual_reconnect. Codes 1 and 3 share one text, as do 2 and 4. Any other
            // value, including 0 or "0A", gives "Unknow". Non-hex input, or a value above FFFF,
            // throws.
            string result = "";
            switch (Convert.ToUInt16(s, 16))
            {
                case 1:
                case 3:
                    result = lang.GetLanguage("remote_disconnect");
                    break;
                case 2:
                case 4:
                    result = lang.GetLanguage("remote_reconnect");
                    break;
                case 5:
                    result = lang.GetLanguage("manual_reconnect");
                    break;
                case 6:
                    result = lang.GetLanguage("manual_disconnect");
                    break;
                case 7:
                    result = lang.GetLanguage("local_disconnect");
                    break;
                case 8:
                    result = lang.GetLanguage("local_reconnect");
                    break;
                default:
                    result = lang.GetLanguage("Unknow");
                    break;
            }
            return result;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // The read runs on the UI thread, so this click is handled only inside one of its
            // DoEvents calls. The check right after that call then returns, and the finally block
            // resets the meter and closes the port.
            this.stop = true;
        }

        /// <summary>
        /// Uses the same connection setup from sys.cfg as the read handler. It then clears the grid
        /// rows, looks up the command for EventID "T0" in Command_DLMS_Event and sends one write,
        /// whose outcome is only logged.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string sPortName = ini.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1")); ;

            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.SPODES);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string sPriAddr = ini.ReadStrValue("Config", "PriAddr", "32");
            string sMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string sPass = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(sPortName, iBaudRate);
            p.SetPara(sPriAddr.PadLeft(2, '0'), sMeterAddr.PadLeft(2, '0'), sMeterNo);
            p.Password = sPass;
            p.HLSkey = null;
            p.SleeppingTime = iSleeppingTime;
            p.WaittingTime = iWaittingTime;

            string sResult = "";
            stop = false;
            FormatData fd = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref sResult))
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(sResult));
                    return;
                }
                else
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string sData = string.Empty;
                string sCmd = string.Empty;
                // Rows.Clear removes the data rows and keeps the current columns.
                dataGridView1.Rows.Clear();
                Application.DoEvents();
                if (stop)
                    return;
                string strEvent = "T0";

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData" + strEvent) + "......");
                sCmd = "Select * From Command_DLMS_Event Where EventID='{0}'";
                sCmd = string.Format(sCmd, strEvent);
                DataTable dt = database.GetTable(sCmd);
                // If no "T0" row exists, Rows[0] throws, and the finally block still resets the
                // meter and closes the port.
                sCmd = dt.Rows[0]["Obis"].ToString();
                string[] arrayOBIS = sCmd.Split('.');
                sCmd = "";
                for (int i = 0; i < arrayOBIS.Length; i++)
                    sCmd += Convert.ToByte(arrayOBIS[i]).ToString("X2");
                // The ClassID text is put in front as stored, without padding, and "01" is
                // appended after the OBIS bytes.
                sCmd = dt.Rows[0]["ClassID"].ToString() + sCmd + "01";

                p.WriteOrAction = 2;
                p.MeterCmd = sCmd;
                p.WriteData = "0F00";
                // The write result goes only to the log. No dialog is shown in either case.
                Boolean bResult = p.Write();
                if (!bResult)
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                }
                else
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Export needs no meter contact. The cursor is restored even if SaveToExcel throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports whatever the grid currently holds: columns and rows from the last read.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// components is not assigned anywhere except its null initializer, so this reaches only
        /// the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a top bar with Read, Stop and Export, and below it a horizontal
        /// split. The upper panel holds the event combo, the two count boxes and the time range,
        /// and keeps its 85-pixel height on resize, while the grid fills the rest. rbSelectTime
        /// starts checked, so a range read is the default. Handlers are attached only to the three
        /// buttons and to Load.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.dataGridView1 = new DataGridView();
            this.panel4 = new Panel();
            this.splitContainer1 = new SplitContainer();
            this.panel3 = new Panel();
            this.groupBox1 = new GroupBox();
            this.rbAllData = new RadioButton();
            this.panel11 = new Panel();
            this.panel10 = new Panel();
            this.dtTimeTo = new DateTimePicker();
            this.panel9 = new Panel();
            this.lbTo = new Label();
            this.panel8 = new Panel();
            this.dtTimeFrom = new DateTimePicker();
            this.panel7 = new Panel();
            this.rbSelectTime = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.panel12 = new Panel();
            this.textBox2 = new TextBox();
            this.textBox1 = new TextBox();
            this.panel6 = new Panel();
            this.lbProfileEntries = new Label();
            this.lbEntriesInUse = new Label();
            this.panel5 = new Panel();
            this.groupBox3 = new GroupBox();
            this.lbEvent = new Label();
            this.cmbEvent = new ComboBox();
            this.panel2 = new Panel();
            this.btnExport = new Button();
            this.btnStop = new Button();
            this.btnReadMeter = new Button();
            this.gbAll = new GroupBox();
            this.panel1 = new Panel();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel4.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel7.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = Color.White;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            headerStyle.ForeColor = Color.FromArgb(0, 0, 192);
            headerStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = cellStyle;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.NullValue = "1212";
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dataGridView1.RowHeadersVisible = false;
            rowsStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = Color.FromArgb(192, 64, 0);
            rowsStyle.SelectionBackColor = Color.FromArgb(192, 255, 255);
            rowsStyle.SelectionForeColor = Color.Black;
            rowsStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
            this.dataGridView1.RowTemplate.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(1065, 455);
            this.dataGridView1.TabIndex = 105;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer1);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(3, 17);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(1069, 545);
            this.panel4.TabIndex = 20;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = BorderStyle.Fixed3D;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.panel3);
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView1);
            this.splitContainer1.Size = new Size(1069, 545);
            this.splitContainer1.SplitterDistance = 85;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 107;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Controls.Add(this.groupBox2);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1065, 81);
            this.panel3.TabIndex = 107;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel11);
            this.groupBox1.Dock = DockStyle.Left;
            this.groupBox1.Location = new Point(409, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(431, 81);
            this.groupBox1.TabIndex = 106;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Time range";
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Location = new Point(10, 8);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(71, 16);
            this.rbAllData.TabIndex = 107;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.panel10);
            this.panel11.Controls.Add(this.panel9);
            this.panel11.Controls.Add(this.panel8);
            this.panel11.Controls.Add(this.panel7);
            this.panel11.Dock = DockStyle.Fill;
            this.panel11.Location = new Point(3, 17);
            this.panel11.Name = "panel11";
            this.panel11.Size = new Size(425, 61);
            this.panel11.TabIndex = 108;
            // 
            // panel10
            // 
            this.panel10.AutoScroll = true;
            this.panel10.AutoSize = true;
            this.panel10.Controls.Add(this.dtTimeTo);
            this.panel10.Dock = DockStyle.Fill;
            this.panel10.Location = new Point(265, 0);
            this.panel10.MinimumSize = new Size(155, 0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new Size(160, 61);
            this.panel10.TabIndex = 9;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(6, 36);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(138, 21);
            this.dtTimeTo.TabIndex = 121;
            // 
            // panel9
            // 
            this.panel9.AutoSize = true;
            this.panel9.Controls.Add(this.lbTo);
            this.panel9.Dock = DockStyle.Left;
            this.panel9.Location = new Point(239, 0);
            this.panel9.MinimumSize = new Size(20, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new Size(26, 61);
            this.panel9.TabIndex = 8;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(6, 40);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(17, 12);
            this.lbTo.TabIndex = 115;
            this.lbTo.Text = "到";
            // 
            // panel8
            // 
            this.panel8.AutoScroll = true;
            this.panel8.AutoSize = true;
            this.panel8.Controls.Add(this.dtTimeFrom);
            this.panel8.Dock = DockStyle.Left;
            this.panel8.Location = new Point(84, 0);
            this.panel8.MinimumSize = new Size(155, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new Size(155, 61);
            this.panel8.TabIndex = 7;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(6, 36);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(138, 21);
            this.dtTimeFrom.TabIndex = 120;
            // 
            // panel7
            // 
            this.panel7.AutoSize = true;
            this.panel7.Controls.Add(this.rbAllData);
            this.panel7.Controls.Add(this.rbSelectTime);
            this.panel7.Dock = DockStyle.Left;
            this.panel7.Location = new Point(0, 0);
            this.panel7.MinimumSize = new Size(55, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new Size(84, 61);
            this.panel7.TabIndex = 6;
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Checked = true;
            this.rbSelectTime.Location = new Point(10, 38);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(35, 16);
            this.rbSelectTime.TabIndex = 112;
            this.rbSelectTime.TabStop = true;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel12);
            this.groupBox2.Controls.Add(this.panel6);
            this.groupBox2.Dock = DockStyle.Left;
            this.groupBox2.Location = new Point(194, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(215, 81);
            this.groupBox2.TabIndex = 108;
            this.groupBox2.TabStop = false;
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.textBox2);
            this.panel12.Controls.Add(this.textBox1);
            this.panel12.Dock = DockStyle.Fill;
            this.panel12.Location = new Point(108, 17);
            this.panel12.Name = "panel12";
            this.panel12.Size = new Size(104, 61);
            this.panel12.TabIndex = 1;
            // 
            // textBox2
            // 
            this.textBox2.Location = new Point(6, 36);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(83, 21);
            this.textBox2.TabIndex = 1;
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(6, 6);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(83, 21);
            this.textBox1.TabIndex = 0;
            // 
            // panel6
            // 
            this.panel6.AutoSize = true;
            this.panel6.Controls.Add(this.lbProfileEntries);
            this.panel6.Controls.Add(this.lbEntriesInUse);
            this.panel6.Dock = DockStyle.Left;
            this.panel6.Location = new Point(3, 17);
            this.panel6.Name = "panel6";
            this.panel6.Size = new Size(105, 61);
            this.panel6.TabIndex = 0;
            // 
            // lbProfileEntries
            // 
            this.lbProfileEntries.AutoSize = true;
            this.lbProfileEntries.Location = new Point(7, 40);
            this.lbProfileEntries.Name = "lbProfileEntries";
            this.lbProfileEntries.Size = new Size(95, 12);
            this.lbProfileEntries.TabIndex = 1;
            this.lbProfileEntries.Text = "Profile entries";
            // 
            // lbEntriesInUse
            // 
            this.lbEntriesInUse.AutoSize = true;
            this.lbEntriesInUse.Location = new Point(7, 10);
            this.lbEntriesInUse.Name = "lbEntriesInUse";
            this.lbEntriesInUse.Size = new Size(89, 12);
            this.lbEntriesInUse.TabIndex = 0;
            this.lbEntriesInUse.Text = "Entries in use";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.groupBox3);
            this.panel5.Dock = DockStyle.Left;
            this.panel5.Location = new Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(194, 81);
            this.panel5.TabIndex = 107;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lbEvent);
            this.groupBox3.Controls.Add(this.cmbEvent);
            this.groupBox3.Dock = DockStyle.Fill;
            this.groupBox3.Location = new Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(194, 81);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            // 
            // lbEvent
            // 
            this.lbEvent.AutoSize = true;
            this.lbEvent.Location = new Point(15, 22);
            this.lbEvent.Name = "lbEvent";
            this.lbEvent.Size = new Size(65, 12);
            this.lbEvent.TabIndex = 123;
            this.lbEvent.Text = "Event Type";
            // 
            // cmbEvent
            // 
            this.cmbEvent.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbEvent.FormattingEnabled = true;
            this.cmbEvent.Location = new Point(15, 46);
            this.cmbEvent.Name = "cmbEvent";
            this.cmbEvent.Size = new Size(165, 20);
            this.cmbEvent.TabIndex = 122;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1075, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExport
            // 
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(249, 11);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(113, 37);
            this.btnExport.TabIndex = 33;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(130, 11);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(113, 37);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 11);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.panel4);
            this.gbAll.Dock = DockStyle.Fill;
            this.gbAll.Location = new Point(0, 55);
            this.gbAll.Name = "gbAll";
            this.gbAll.Size = new Size(1075, 565);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1075, 620);
            this.panel1.TabIndex = 4;
            // 
            // EventProfileData
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Name = "EventProfileData";
            this.Size = new Size(1075, 620);
            this.Load += new EventHandler(this.NormalEventData_Load);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel4.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.gbAll.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
