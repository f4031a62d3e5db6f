/*
 * Reads event logs from a meter and writes to them over a DLMS serial link, showing the results in
 * a grid. On load, a checked list is filled with event codes 20 to 45. The read and write handlers
 * each load port and address settings from sys.cfg, set up a new Protocol, handshake, and then
 * visit the checked items in list order. For each item they look up a command row by code and
 * build the meter command from its ClassID and dotted OBIS. Reads pass each response to
 * DisplayEventInGrid. The shared `stop` flag lets the Stop button end either loop between events,
 * and every exit resets the meter and closes the port.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Protocol;
using Database;
using IniFiles;

namespace PRIRALIO
{
    namespace VALRARA
    {
        /// <summary>
        /// A five-column grid (number, event, begin, end, data) sits to the right of a fixed-width
        /// panel that holds the event list and the time-range pickers. The button row runs across
        /// the top.
        /// </summary>
        public class CurAndVolEventData : UserControl
        {
            #region Fileds

            private System.Windows.Forms.Form main;
            Language lang = new Language();
            FormatData format = new FormatData();
            MyDlg dlg = new MyDlg();
            /// <summary>
            /// Set by btnStop_Click and cleared at the start of each handler. It is tested only
            /// once per list item inside the loops, so it never interrupts a single meter exchange.
            /// </summary>
            bool stop = false;
            DataGridView dataGridView1;
            Panel panel4;
            Panel panel2;
            Button btnReadMeter;
            GroupBox gbAll;
            Panel panel1;
            SplitContainer splitContainer1;
            CheckedListBox listEvent;
            Panel panel3;
            Panel panel6;
            Panel panel5;
            RadioButton rbAllData;
            RadioButton rbSelectTime;
            Label lbTo;
            CheckBox ckAll;
            Button btnStop;
            Button btnWriteMeter;
            DataGridViewTextBoxColumn Index;
            DataGridViewTextBoxColumn EventName;
            DataGridViewTextBoxColumn BeginTime;
            DataGridViewTextBoxColumn EndTime;
            DataGridViewTextBoxColumn Data;
            Button btnExport;

            DateTimePicker dtTimeTo;
            DateTimePicker dtTimeFrom;
            private System.ComponentModel.IContainer components = null;
            #endregion

            /// <summary>
            /// Built once per control instance. Both handlers use it to look up the
            /// Command_DLMS_Event row that turns an event code into a class ID and an OBIS.
            /// </summary>
            DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
            /// <summary>
            /// `main` is typed as Form but must be a Main_VALRARA, since every handler casts it
            /// back to log.
            /// </summary>
            public CurAndVolEventData(Main_VALRARA m, bool canread, bool canwrite)
            {
                // This must run first, because the buttons are only created here and setting
                // Enabled on them before this would throw.
                this.InitializeComponent();
                this.main = m;
                // Permissions only set the initial enabled state of the buttons.
                btnReadMeter.Enabled = canread;
                btnWriteMeter.Enabled = canwrite;
            }

            /// <summary>
            /// Replaces the designer's fixed texts with lookups from Language. Columns are found by
            /// their Name, so the names "Index", "EventName", "BeginTime", "EndTime" and "Data" set
            /// in InitializeComponent must stay exactly as they are.
            /// </summary>
            private void GetLocalLanguage()
            {
                this.Text = lang.GetLanguage("CurAndVolEventData");
                btnReadMeter.Text = lang.GetLanguage("Read");
                btnWriteMeter.Text = lang.GetLanguage("Write");
                rbAllData.Text = lang.GetLanguage("AllData");
                rbSelectTime.Text = lang.GetLanguage("From");
                lbTo.Text = lang.GetLanguage("To");
                dataGridView1.Columns["Index"].HeaderText = lang.GetLanguage("Index");
                dataGridView1.Columns["EventName"].HeaderText = lang.GetLanguage("Event");
                dataGridView1.Columns["BeginTime"].HeaderText = lang.GetLanguage("BeginTime");
                dataGridView1.Columns["EndTime"].HeaderText = lang.GetLanguage("EndTime");
                dataGridView1.Columns["Data"].HeaderText = lang.GetLanguage("Data");
                ckAll.Text = lang.GetLanguage("SelectAll");
                btnExport.Text = lang.GetLanguage("Export");
                btnStop.Text = lang.GetLanguage("Stop");
            }
            /// <summary>
            /// Language is applied before the list is filled, so the event names come from the same
            /// lookup.
            /// </summary>
            private void NormalEventData_Load(object sender, EventArgs e)
            {
                // Fonts are applied from sys.cfg in the startup folder before any text is set.
                IniFiles.IniFiles ini = new IniFiles.IniFiles();
                ini.IniFileName = Application.StartupPath + "\\sys.cfg";
                FontSettingHelper.FontSettings(ini, this);
                GetLocalLanguage();
                // Adds 26 items, codes 20 through 45. The read and clear handlers rebuild the code
                // from the item index, so this range and order must match theirs.
                for (int l = 20; l <= 45; l++)
                {
                    // Item text comes from the keys "EventData20" to "EventData45", the same keys
                    // the handlers use when they log and when they fill the EventName column.
                    listEvent.Items.Add(lang.GetLanguage("EventData" + l.ToString().PadLeft(2, '0')));
                }
            }

            /// <summary>
            /// A click builds a fresh Protocol from sys.cfg and handshakes once. It then issues one
            /// Read per checked event, with either a plain attribute read or a time-bounded
            /// selective read chosen by the radio buttons, and appends each successful response to
            /// the grid.
            /// </summary>
            private void btnReadMeter_Click(object sender, EventArgs e)
            {
                IniFiles.IniFiles ini = new IniFiles.IniFiles();
                ini.IniFileName = Application.StartupPath + "\\sys.cfg";
                string comName = ini.ReadStrValue("COM", "COM", "COM1");//COM name 
                // Convert throws on a non-numeric setting. This happens before the try, so the
                // cursor and port teardown in finally do not run.
                int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));//COM baudrate
                int sleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));//meter communication sleep time
                int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));//meter communication wait time
                uint loopTimes = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
                // This resets a Stop left over from an earlier run. Without it, the next run would
                // return at the first loop pass.
                this.stop = false;
                // All port, address, password and timing values are set on this object before
                // ShakingHand, which is the first call that talks to the meter.
                Protocol.Protocol prot = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

                prot.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                string meterNo = ini.ReadStrValue("Config", "MeterNo", ""); 
                string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
                string meterAddr = ini.ReadStrValue("Config", "MeterAddr", ""); 
                string password = ini.ReadStrValue("Config", "Password", "");
                prot.SetCom(comName, baudrate); 
                // Addresses are padded to two characters. For example, "1" becomes "01", and an
                // empty address becomes "00".
                prot.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
                prot.Password = password;
                prot.HLSkey = null;
                prot.SleeppingTime = sleeppingTime;
                prot.WaittingTime = waittingtime;
                string tmp = "";
                stop = false;
                FormatData format = new FormatData();
                try
                {
                    // These are set inside the try so the finally block always restores the cursor
                    // and the button, even when the handshake fails.
                    Cursor = Cursors.WaitCursor;
                    btnReadMeter.Enabled = false;
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                    // On failure, tmp holds a text that is used as a Language key for the error
                    // dialog, while ReturnErrorInfo goes into the log.
                    if (prot.ShakingHand(ref tmp) == false)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                        dlg.ErrorDlg(lang.GetLanguage(tmp));

                        return;
                    }
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    string ret = string.Empty;
                    string obis = string.Empty;

                    // Cleared only after a successful handshake, so a failed handshake leaves the
                    // previous results on screen.
                    dataGridView1.Rows.Clear();
                    
                    // The loop walks every list item in order so that the index can be turned back
                    // into an event code. Unchecked items are skipped after the Stop test.
                    for (int i = 0; i < listEvent.Items.Count; i++)
                    {
                        // Lets a Stop click be handled between events. A Read already in progress
                        // is not interrupted. The return still runs the finally block, so the port
                        // is closed.
                        Application.DoEvents();
                        if (stop) return;

                        if (!listEvent.GetItemChecked(i)) continue;

                        // List index i maps to event code i+20 because the list is filled in order
                        // from code 20. Reordering or inserting list items would send the wrong
                        // code to the database and to the grid.
                        string eventCode = (i + 20).ToString().PadLeft(2, '0');
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData" + eventCode) + "......");
                        
                        // The two-digit code is compared as text, for example EventID='27'.
                        ret = "Select * From Command_DLMS_Event Where EventID='{0}'";
                        ret = String.Format(ret, eventCode);
                        DataTable command = database.GetTable(ret);
                        // Event codes with no command row are skipped, with nothing logged after
                        // the "......".
                        if (command.Rows.Count == 0) continue;

                        // Only the first matching row is used if the table holds more than one for
                        // a code.
                        ret = command.Rows[0]["Obis"].ToString();
                        string[] tmpStr = ret.Split('.');
                        ret = "";
                        // Each dotted decimal part becomes one two-digit hex byte. For example,
                        // "1.2.3.4.5.255" becomes "0102030405FF". A part that is not numeric or is
                        // above 255 throws.
                        for (int j = 0; j < tmpStr.Length; j++) ret += Convert.ToByte(tmpStr[j]).ToString("X2");
                        // The ClassID column text is put in front unchanged. For example, ClassID
                        // "0007" with OBIS "0.0.99.98.0.255" gives "0007" + "0000636200FF" +
                        // "0200".
                        obis = command.Rows[0]["ClassID"].ToString() + ret + "0200";//02 is the attribute, 00: all

                        // For "all data" the meter is sent the plain attribute read, and the
                        // pickers are ignored.
                        if (rbAllData.Checked) prot.MeterCmd = obis;
                        else
                        {
                            // Year, month and day are reused below for the end time, so the begin
                            // string must be built before they are overwritten.
                            int year = dtTimeFrom.Value.Year;
                            int month = dtTimeFrom.Value.Month;
                            int day = dtTimeFrom.Value.Day;
                            // DayOfWeek is 0 for Sunday, so padding gives "00" to "06". The
                            // Replace only turns Sunday into "07", which gives Monday=01 to
                            // Sunday=07.
                            string week = ((Int32)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                            // Example: 5 Mar 2024, Tuesday, 14:30 gives "07E8" "03" "05" "02" "0E"
                            // "1E" plus ten zeros. That is 24 hex characters, the length `param`
                            // expects each time to have. Seconds from the picker are dropped.
                            string BeginTime = year.ToString("X4") + month.ToString("X2") +day.ToString("X2") +
                                           week +
                                           dtTimeFrom.Value.Hour.ToString("X2") +
                                           dtTimeFrom.Value.Minute.ToString("X2") +
                                           "0000000000";

                            // The end time is encoded the same way as the begin time, so both
                            // fields in `param` have the same 24-character layout.
                            year = dtTimeTo.Value.Year;
                            month = dtTimeTo.Value.Month;
                            day = dtTimeTo.Value.Day;
                            week = ((Int32)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        
                            string FinalTime = year.ToString("X4") +
                                           month.ToString("X2") +
                                           day.ToString("X2") +
                                           week +
                                           dtTimeTo.Value.Hour.ToString("X2") +
                                           dtTimeTo.Value.Minute.ToString("X2") +
                                           "0000000000";

                            // The fixed prefix and the "090C" before the end time frame each
                            // 24-character time. Only BeginTime and FinalTime vary between calls.
                            string param = "010204020412000809060000010000FF0F02120000090C"
                                         + BeginTime + "090C" + FinalTime + "0100";

                            // Here `ret` still holds the hex OBIS built just above. Any reuse of
                            // `ret` between those lines would corrupt this command.
                            prot.MeterCmd = command.Rows[0]["ClassID"].ToString() + ret + "0201" + param;//02 is the attribute, 01 is the selective access
                        }

                        // The response is a hex string. The same Protocol and open port are reused
                        // for every event in this run.
                        ret = prot.Read();
                        // An empty or null response counts as a failure for this event only. The
                        // remaining checked events are still read.
                        if (ret == "" || ret == null)
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                            continue;
                        }

                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        // The event code is passed so that the grid can choose how to label and
                        // scale the Data column.
                        DisplayEventInGrid(ret, eventCode);
                    }
                }
                finally
                {
                    // Runs on every exit, including the handshake-failure and Stop returns.
                    prot.ResetMeter();
                    // The port is closed here after ResetMeter, so a new click can open it again.
                    prot.CloseCom();
                    Cursor = Cursors.Default;
                    btnReadMeter.Enabled = true;
                }
            }

            /// <summary>
            /// Turns one hex read response into grid rows. FormatData.GetDetailData_DLMS decodes it
            /// into '&amp;'-separated records of ','-separated fields, and the rows are appended
            /// after any rows from earlier events in the same run.
            /// </summary>
            private void DisplayEventInGrid(string s, string eventCode)
            {
                // A response of exactly "0100" adds no rows for this event.
                if (s == "0100") return;

                // From here on, s is decoded text and no longer hex.
                s = format.GetDetailData_DLMS(s);
                
                // Records are separated by '&' and fields by ','. Each record becomes one grid
                // row.
                string[] data = s.Split('&');
                for (int i = 0; i < data.Length; i++)
                {
                    // Only the first row of an event shows the event name. The later rows leave
                    // that column blank.
                    if (i == 0) dataGridView1.Rows.Add(new object[] { "", lang.GetLanguage("EventData" + eventCode) });
                    else dataGridView1.Rows.Add();
                    // Moving the current cell scrolls the grid to the newest row as rows arrive.
                    dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];

                    // Fields 0 and 1 are the begin and end times, and field 2 is the event value.
                    // The switch below handles them by position.
                    string[] d = data[i].Split(',');

                    // j runs one past the field count because column 0 takes the row number, so
                    // field j-1 goes to column j+1. A record with fewer than three fields just
                    // leaves the later columns empty. Fields after the third are ignored.
                    for (int j = 0; j < d.Length + 1; j++)
                    {
                        string restr = "";
                        switch (j)
                        {
                            case 0:
                                // Numbering restarts at 1 for each event.
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                                break;
                            case 1:
                            case 2:
                                // For j=1, field 0 goes to BeginTime (column 2). For j=2, field 1
                                // goes to EndTime (column 3).
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = format.FormatDateTime(d[j - 1], true, false);
                                break;
                            // Event codes not listed here, such as 22, 23 and 27 to 29, leave the
                            // Data cell blank.
                            case 3://事件内容
                                // The code string from the read loop is compared here, so these
                                // case labels must keep the two-digit form.
                                switch (eventCode)
                                {
                                    case "20":
                                        // Convert.ToUInt16 throws if the field is not numeric or
                                        // is above 65535.
                                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = lang.GetLanguage("NoPowerTimes") + "=" + Convert.ToUInt16(d[j - 1]).ToString();
                                        break;

                                    case "21":
                                        // The value is shown as given, followed by " min.". For
                                        // example, field "45" shows as "=45 min." after the label.
                                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = lang.GetLanguage("NoPowerTime") + "=" + Convert.ToUInt16(d[j - 1]).ToString()+" min.";
                                        break;
                                    case "24":
                                    case "25":
                                    case "26":
                                        // Codes 24 to 26 share one label and show the count as an
                                        // unsigned integer.
                                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = lang.GetLanguage("ReverseTimes") + "=" + Convert.ToUInt16(d[j - 1]).ToString();
                                        break;
                                    case "30":
                                    case "31":
                                    case "32":
                                    case "36":
                                    case "37":
                                    case "38":
                                    case "42":
                                    case "43":
                                    case "44":
                                        // The meter value is in hundredths of a volt. For example,
                                        // "23015" is shown as "230.15 V".
                                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = lang.GetLanguage("MinValue") + "=" + GetValueWithScalerAndUnit(d[j - 1], -2, "V");
                                        break;
                                    case "33":
                                    case "34":
                                    case "35":
                                    case "39":
                                    case "40":
                                    case "41":
                                        // This uses the same hundredths-of-a-volt scaling as the
                                        // minimum-value codes, with a different label.
                                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = lang.GetLanguage("MaxValue") + "=" + GetValueWithScalerAndUnit(d[j - 1], -2, "V");
                                        break;
   
                                }               
                                break;
                        }
                    }
                }
            }

            /// <summary>
            /// Maps a hex status code to a Language key. For example, "06" parses to 6 and gives
            /// "manual_disconnect", while 1 and 3 share one key, as do 2 and 4. Text that is not
            /// hex, or is above FFFF, makes Convert.ToUInt16 throw.
            /// </summary>
            private string GetRelayReason(string s)
            {
                string reason = "";
                // The value is parsed as hex, so "0A" is 10 and falls to the default.
                switch (Convert.ToUInt16(s, 16))
                {
                    case 1:
                    case 3:
                        reason = lang.GetLanguage("remote_disconnect");
                        break;
                    case 2:
                    case 4:
                        reason = lang.GetLanguage("remote_reconnect");
                        break;
                    case 5:
                        reason = lang.GetLanguage("manual_reconnect");
                        break;
                    case 6:
                        reason = lang.GetLanguage("manual_disconnect");
                        break;
                    case 7:
                        reason = lang.GetLanguage("local_disconnect");
                        break;
                    case 8:
                        reason = lang.GetLanguage("local_reconnect");
                        break;
                    default:
                        reason = lang.GetLanguage("Unknow");
                        break;

                }
                return reason;
            }


            /// <summary>
            /// Scales an integer string by 10^scaler and appends the unit. For example, ("23015",
            /// -2, "V") gives "230.15 V".
            /// </summary>
            public string GetValueWithScalerAndUnit(string data, int scaler, string unit)
            {
                string ret = data;
                // Empty input comes back empty, with no unit.
                if (data == "") return data;

                // With scaler 0 the text is kept as given and is not parsed. Otherwise it must
                // parse as Int64 or this throws.
                if (scaler != 0)
                {
                    // The product is a double, so trailing zeros are dropped and the decimal
                    // separator follows the current culture. For example, "23000" with -2 gives
                    // "230", not "230.00", and "-5" with -1 gives "-0.5".
                    ret = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
                }

                if (unit != "")
                {
                    // Only the unit is trimmed. Whitespace in the number text is passed through
                    // when the scaler is 0.
                    ret = ret + " " + unit.Trim();
                }

                return ret;
            }

            /// <summary>
            /// This runs on both checking and unchecking, and sets every item to match. Checking it
            /// again after hand-picking items therefore overwrites the picks.
            /// </summary>
            private void ckAll_CheckedChanged(object sender, EventArgs e)
            {
                // Unchecking "select all" also clears every item.
                for (int i = 0; i < listEvent.Items.Count; i++)
                {
                    listEvent.SetItemChecked(i, ckAll.Checked);
                }
            }

            private void btnStop_Click(object sender, EventArgs e)
            {
                // Only read between events, by the loops in the read and clear handlers.
                stop = true;
            }

            /// <summary>
            /// This handler has the same settings, handshake, Stop and teardown flow as
            /// btnReadMeter_Click. For each checked event it calls Write with a fixed payload on
            /// the event's object instead of reading, and it logs the outcome without adding grid
            /// rows.
            /// </summary>
            private void btnWriteMeter_Click(object sender, EventArgs e)
            {
                IniFiles.IniFiles ini = new IniFiles.IniFiles();
                ini.IniFileName = Application.StartupPath + "\\sys.cfg";
                string comName = ini.ReadStrValue("COM", "COM", "COM1");//COM name 
                int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));//COM baudrate
                int sleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));//meter communication sleep time
                int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));//meter communication wait time
                uint loopTimes = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
                // This clears a leftover Stop so the loop does not exit on its first pass.
                this.stop = false;
                Protocol.Protocol prot = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

                prot.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                string meterNo = ini.ReadStrValue("Config", "MeterNo", ""); 
                string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
                string meterAddr = ini.ReadStrValue("Config", "MeterAddr", ""); 
                string password = ini.ReadStrValue("Config", "Password", "");
                prot.SetCom(comName, baudrate);
                prot.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
                prot.Password = password;
                prot.HLSkey = null;
                prot.SleeppingTime = sleeppingTime;
                prot.WaittingTime = waittingtime;
                string tmp = "";
                stop = false;
                FormatData format = new FormatData();
                try
                {
                    Cursor = Cursors.WaitCursor;
                    btnWriteMeter.Enabled = false;
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                    // On handshake failure the method returns before the grid is cleared, so
                    // earlier read results stay visible.
                    if (prot.ShakingHand(ref tmp) == false)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                        dlg.ErrorDlg(lang.GetLanguage(tmp)); 
                        return;
                    }
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    string ret = string.Empty;
                    string obis = string.Empty;

                    // Clearing logs adds no rows, but the grid is emptied so stale read results
                    // are not left showing.
                    dataGridView1.Rows.Clear();

                    // The list index is turned into event code i+20 in the same way as in the read
                    // loop, so both depend on the list order set at load.
                    for (int i = 0; i < listEvent.Items.Count; i++)
                    {
                        Application.DoEvents();
                        if (stop) return;

                        if (!listEvent.GetItemChecked(i)) continue;

                        // The code is used for the log text and the database lookup only. Nothing
                        // here depends on the event's value format.
                        string eventCode = (i + 20).ToString().PadLeft(2, '0');
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData" + eventCode) + "......");

                        ret = "Select * From Command_DLMS_Event Where EventID='{0}'";
                        ret = String.Format(ret, eventCode);
                        DataTable command = database.GetTable(ret);
                        // A code with no command row is skipped silently, leaving the "......" log
                        // line open.
                        if (command.Rows.Count == 0) continue;

                        ret = command.Rows[0]["Obis"].ToString();
                        string[] tmpStr = ret.Split('.');
                        ret = "";
                        for (int j = 0; j < tmpStr.Length; j++) ret += Convert.ToByte(tmpStr[j]).ToString("X2");
                        // Same OBIS construction as in the read handler. Here `ret` again holds
                        // the hex OBIS.
                        obis = command.Rows[0]["ClassID"].ToString() + ret + "01";

                        // WriteOrAction, MeterCmd and WriteData are all set again for each event
                        // before Write is called, so no value carries over by accident from an
                        // earlier loop pass.
                        prot.WriteOrAction = 2;
                        prot.MeterCmd = obis;
                        // The same write is sent to every checked event.
                        prot.WriteData = "0F00";

                        // Write returns only a bool. Details of a failure come from
                        // ReturnErrorInfo, which is logged next.
                        bool success = prot.Write();
                        // A failed clear is logged and the loop goes on to the next checked event.
                        if (!success)
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                        }
                        else ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                }
                finally
                {
                    // This runs on every exit from the try, including the Stop and
                    // handshake-failure returns.
                    prot.ResetMeter();
                    prot.CloseCom();
                    Cursor = Cursors.Default;
                    btnWriteMeter.Enabled = true;
                }
            }

            /// <summary>
            /// Passes the whole grid to ExportFileTool. The cursor is restored in finally even if
            /// the export throws.
            /// </summary>
            private void btnExport_Click(object sender, EventArgs e)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Exports what the grid currently shows, including rows from earlier reads.
                    ExportFileTool.SaveToExcel(dataGridView1);
                }
                finally { this.Cursor = Cursors.Default; }
            }

            /// <summary>
            /// components is never assigned in InitializeComponent, so the if is skipped. The child
            /// controls are released by base.Dispose through the Controls collection.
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
            /// Builds the layout: panel1 holds the top button row (panel2) and a group box with the
            /// split container. The split container's fixed left pane stacks the range pickers
            /// above the event list, and the grid fills the right pane. The Chinese texts set here
            /// are replaced at load by GetLocalLanguage. The column Names set here are the keys
            /// GetLocalLanguage uses.
            /// </summary>
            private void InitializeComponent()
            {
                DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
                DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
                DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
                DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
                DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
                DataGridViewCellStyle dataColumnStyle = new DataGridViewCellStyle();
                this.dataGridView1 = new DataGridView();
                this.Index = new DataGridViewTextBoxColumn();
                this.EventName = new DataGridViewTextBoxColumn();
                this.BeginTime = new DataGridViewTextBoxColumn();
                this.EndTime = new DataGridViewTextBoxColumn();
                this.Data = new DataGridViewTextBoxColumn();
                this.panel4 = new Panel();
                this.splitContainer1 = new SplitContainer();
                this.panel3 = new Panel();
                this.panel6 = new Panel();
                this.listEvent = new CheckedListBox();
                this.panel5 = new Panel();
                this.dtTimeTo = new DateTimePicker();
                this.dtTimeFrom = new DateTimePicker();
                this.ckAll = new CheckBox();
                this.lbTo = new Label();
                this.rbSelectTime = new RadioButton();
                this.rbAllData = new RadioButton();
                this.panel2 = new Panel();
                this.btnExport = new Button();
                this.btnWriteMeter = new Button();
                this.btnStop = new Button();
                this.btnReadMeter = new Button();
                this.gbAll = new GroupBox();
                this.panel1 = new Panel();
                ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
                this.panel4.SuspendLayout();
                this.splitContainer1.Panel1.SuspendLayout();
                this.splitContainer1.Panel2.SuspendLayout();
                this.splitContainer1.SuspendLayout();
                this.panel3.SuspendLayout();
                this.panel6.SuspendLayout();
                this.panel5.SuspendLayout();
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
                columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                columnHeaderStyle.BackColor = SystemColors.Control;
                columnHeaderStyle.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
                columnHeaderStyle.ForeColor = Color.FromArgb(0, 0, 192);
                columnHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
                columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
                columnHeaderStyle.WrapMode = DataGridViewTriState.True;
                this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
                this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
                    this.Index,
                    this.EventName,
                    this.BeginTime,
                    this.EndTime,
                    this.Data});
                defaultStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                defaultStyle.BackColor = SystemColors.Window;
                defaultStyle.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
                defaultStyle.ForeColor = SystemColors.ControlText;
                defaultStyle.SelectionBackColor = SystemColors.Highlight;
                defaultStyle.SelectionForeColor = SystemColors.HighlightText;
                defaultStyle.WrapMode = DataGridViewTriState.True;
                this.dataGridView1.DefaultCellStyle = defaultStyle;
                this.dataGridView1.Dock = DockStyle.Fill;
                this.dataGridView1.Location = new Point(0, 0);
                this.dataGridView1.MultiSelect = false;
                this.dataGridView1.Name = "dataGridView1";
                this.dataGridView1.ReadOnly = true;
                this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
                rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                rowHeaderStyle.BackColor = SystemColors.Control;
                rowHeaderStyle.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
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
                this.dataGridView1.Size = new Size(710, 521);
                this.dataGridView1.TabIndex = 105;
                // 
                // Index
                // 
                this.Index.HeaderText = "No.";
                this.Index.Name = "Index";
                this.Index.ReadOnly = true;
                this.Index.Width = 60;
                // 
                // EventName
                // 
                this.EventName.HeaderText = "事件";
                this.EventName.Name = "EventName";
                this.EventName.ReadOnly = true;
                this.EventName.Width = 200;
                // 
                // BeginTime
                // 
                this.BeginTime.HeaderText = "发生时间";
                this.BeginTime.Name = "BeginTime";
                this.BeginTime.ReadOnly = true;
                this.BeginTime.Width = 160;
                // 
                // EndTime
                // 
                this.EndTime.HeaderText = "结束时间";
                this.EndTime.Name = "EndTime";
                this.EndTime.ReadOnly = true;
                this.EndTime.Width = 160;
                // 
                // Data
                // 
                dataColumnStyle.WrapMode = DataGridViewTriState.True;
                this.Data.DefaultCellStyle = dataColumnStyle;
                this.Data.HeaderText = "数据";
                this.Data.Name = "Data";
                this.Data.ReadOnly = true;
                this.Data.Width = 200;
                // 
                // panel4
                // 
                this.panel4.Controls.Add(this.splitContainer1);
                this.panel4.Dock = DockStyle.Fill;
                this.panel4.Location = new Point(3, 19);
                this.panel4.Name = "panel4";
                this.panel4.Size = new Size(961, 525);
                this.panel4.TabIndex = 20;
                // 
                // splitContainer1
                // 
                this.splitContainer1.BorderStyle = BorderStyle.Fixed3D;
                this.splitContainer1.Dock = DockStyle.Fill;
                this.splitContainer1.FixedPanel = FixedPanel.Panel1;
                this.splitContainer1.Location = new Point(0, 0);
                this.splitContainer1.Name = "splitContainer1";
                this.splitContainer1.Panel1.Controls.Add(this.panel3);
                this.splitContainer1.Panel2.Controls.Add(this.dataGridView1);
                this.splitContainer1.Size = new Size(961, 525);
                this.splitContainer1.SplitterDistance = 246;
                this.splitContainer1.SplitterWidth = 1;
                this.splitContainer1.TabIndex = 107;
                // 
                // panel3
                // 
                this.panel3.Controls.Add(this.panel6);
                this.panel3.Controls.Add(this.panel5);
                this.panel3.Dock = DockStyle.Fill;
                this.panel3.Location = new Point(0, 0);
                this.panel3.Name = "panel3";
                this.panel3.Size = new Size(242, 521);
                this.panel3.TabIndex = 107;
                // 
                // panel6
                // 
                this.panel6.Controls.Add(this.listEvent);
                this.panel6.Dock = DockStyle.Fill;
                this.panel6.Location = new Point(0, 127);
                this.panel6.Name = "panel6";
                this.panel6.Size = new Size(242, 394);
                this.panel6.TabIndex = 108;
                // 
                // listEvent
                // 
                this.listEvent.BorderStyle = BorderStyle.FixedSingle;
                this.listEvent.Dock = DockStyle.Fill;
                this.listEvent.FormattingEnabled = true;
                this.listEvent.Location = new Point(0, 0);
                this.listEvent.Name = "listEvent";
                this.listEvent.Size = new Size(242, 394);
                this.listEvent.TabIndex = 106;
                // 
                // panel5
                // 
                this.panel5.BorderStyle = BorderStyle.FixedSingle;
                this.panel5.Controls.Add(this.dtTimeTo);
                this.panel5.Controls.Add(this.dtTimeFrom);
                this.panel5.Controls.Add(this.ckAll);
                this.panel5.Controls.Add(this.lbTo);
                this.panel5.Controls.Add(this.rbSelectTime);
                this.panel5.Controls.Add(this.rbAllData);
                this.panel5.Dock = DockStyle.Top;
                this.panel5.Location = new Point(0, 0);
                this.panel5.Name = "panel5";
                this.panel5.Size = new Size(242, 127);
                this.panel5.TabIndex = 107;
                // 
                // dtTimeTo
                // 
                this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
                this.dtTimeTo.Format = DateTimePickerFormat.Custom;
                this.dtTimeTo.Location = new Point(87, 64);
                this.dtTimeTo.Name = "dtTimeTo";
                this.dtTimeTo.Size = new Size(138, 23);
                this.dtTimeTo.TabIndex = 121;
                // 
                // dtTimeFrom
                // 
                this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
                this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
                this.dtTimeFrom.Location = new Point(87, 37);
                this.dtTimeFrom.Name = "dtTimeFrom";
                this.dtTimeFrom.Size = new Size(138, 23);
                this.dtTimeFrom.TabIndex = 120;
                // 
                // ckAll
                // 
                this.ckAll.AutoSize = true;
                this.ckAll.Location = new Point(1, 106);
                this.ckAll.Name = "ckAll";
                this.ckAll.Size = new Size(75, 21);
                this.ckAll.TabIndex = 0;
                this.ckAll.Text = "选择所有";
                this.ckAll.UseVisualStyleBackColor = true;
                this.ckAll.CheckedChanged += new EventHandler(this.ckAll_CheckedChanged);
                // 
                // lbTo
                // 
                this.lbTo.AutoSize = true;
                this.lbTo.Location = new Point(40, 71);
                this.lbTo.Name = "lbTo";
                this.lbTo.Size = new Size(20, 17);
                this.lbTo.TabIndex = 115;
                this.lbTo.Text = "到";
                // 
                // rbSelectTime
                // 
                this.rbSelectTime.AutoSize = true;
                this.rbSelectTime.Location = new Point(24, 39);
                this.rbSelectTime.Name = "rbSelectTime";
                this.rbSelectTime.Size = new Size(38, 21);
                this.rbSelectTime.TabIndex = 112;
                this.rbSelectTime.Text = "从";
                this.rbSelectTime.UseVisualStyleBackColor = true;
                // 
                // rbAllData
                // 
                this.rbAllData.AutoSize = true;
                this.rbAllData.Checked = true;
                this.rbAllData.Location = new Point(23, 15);
                this.rbAllData.Name = "rbAllData";
                this.rbAllData.Size = new Size(74, 21);
                this.rbAllData.TabIndex = 107;
                this.rbAllData.TabStop = true;
                this.rbAllData.Text = "所有数据";
                this.rbAllData.UseVisualStyleBackColor = true;
                // 
                // panel2
                // 
                this.panel2.BorderStyle = BorderStyle.FixedSingle;
                this.panel2.Controls.Add(this.btnExport);
                this.panel2.Controls.Add(this.btnWriteMeter);
                this.panel2.Controls.Add(this.btnStop);
                this.panel2.Controls.Add(this.btnReadMeter);
                this.panel2.Dock = DockStyle.Top;
                this.panel2.Location = new Point(0, 0);
                this.panel2.Name = "panel2";
                this.panel2.Size = new Size(967, 55);
                this.panel2.TabIndex = 0;
                // 
                // btnExport
                // 
                this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
                this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
                this.btnExport.Location = new Point(368, 11);
                this.btnExport.Name = "btnExport";
                this.btnExport.Size = new Size(113, 37);
                this.btnExport.TabIndex = 117;
                this.btnExport.Text = "导 出";
                this.btnExport.UseVisualStyleBackColor = true;
                this.btnExport.Click += new EventHandler(this.btnExport_Click);
                // 
                // btnWriteMeter
                // 
                this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
                this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
                this.btnWriteMeter.Location = new Point(130, 11);
                this.btnWriteMeter.Name = "btnWriteMeter";
                this.btnWriteMeter.Size = new Size(113, 37);
                this.btnWriteMeter.TabIndex = 32;
                this.btnWriteMeter.Text = "编程";
                this.btnWriteMeter.UseVisualStyleBackColor = true;
                this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
                // 
                // btnStop
                // 
                this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
                this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
                this.btnStop.Location = new Point(249, 11);
                this.btnStop.Name = "btnStop";
                this.btnStop.Size = new Size(113, 37);
                this.btnStop.TabIndex = 25;
                this.btnStop.Text = "停止";
                this.btnStop.UseVisualStyleBackColor = true;
                this.btnStop.Click += new EventHandler(this.btnStop_Click);
                // 
                // btnReadMeter
                // 
                this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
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
                this.gbAll.Size = new Size(967, 547);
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
                this.panel1.Size = new Size(967, 602);
                this.panel1.TabIndex = 4;
                // 
                // CurAndVolEventData
                // 
                this.AutoScaleDimensions = new SizeF(96F, 96F);
                this.AutoScaleMode = AutoScaleMode.Dpi;
                this.BackColor = Color.White;
                this.Controls.Add(this.panel1);
                this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
                this.Name = "CurAndVolEventData";
                this.Size = new Size(967, 602);
                this.Load += new EventHandler(this.NormalEventData_Load);
                ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
                this.panel4.ResumeLayout(false);
                this.splitContainer1.Panel1.ResumeLayout(false);
                this.splitContainer1.Panel2.ResumeLayout(false);
                this.splitContainer1.ResumeLayout(false);
                this.panel3.ResumeLayout(false);
                this.panel6.ResumeLayout(false);
                this.panel5.ResumeLayout(false);
                this.panel5.PerformLayout();
                this.panel2.ResumeLayout(false);
                this.gbAll.ResumeLayout(false);
                this.panel1.ResumeLayout(false);
                this.ResumeLayout(false);
            }
        }
    }
}
