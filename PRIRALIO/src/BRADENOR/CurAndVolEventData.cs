/*
 * Reads and clears event logs on a meter reached through the COM port named in sys.cfg. The Read
 * and Write handlers follow the same path. Settings configure a SPODES Protocol object, and a
 * handshake opens the session. Each checked list item then becomes a two-digit event code, which
 * is looked up in the Command_DLMS_Event table for its class ID and OBIS code and sent as a meter
 * command. Read replies go to DisplayEventInGrid, which splits them into rows and formats each
 * record's times and value. The stop field is shared by both handlers and the Stop button and is
 * polled between events, and each handler's finally block resets the meter and closes the port.
 */
namespace PRIRALIO.BRADENOR
{
    using IniFiles;
    using PRIRALIO.Properties;
    using Protocol;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Panel that reads the meter's voltage and current event logs into the grid, exports the grid,
    /// and clears the checked logs on the meter. Item i of listEvent always stands for event code
    /// i+20.
    /// </summary>
    public class CurAndVolEventData : UserControl
    {
        private IContainer components = null;
        private DataGridViewTextBoxColumn Data;
        private DataGridViewTextBoxColumn BeginTime;
        private DataGridViewTextBoxColumn EndTime;
        private Button btnExport;
        private Button btnReadMeter;
        private Button btnStop;
        private Button btnWriteMeter;
        private CheckBox ckAll;
        /// <summary>
        /// Queried once per checked event for the single row whose ClassID and Obis columns build
        /// the meter command.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Columns are added in the order Index, EventName, BeginTime, EndTime, Data, so
        /// DisplayEventInGrid writes cells 0 to 4 by position. AllowUserToAddRows is false, so the
        /// last row is always the one just added and Rows.Count - 1 points at it.
        /// </summary>
        private DataGridView dataGridView1;
        private DateTimePicker dtTimeFrom;
        private DateTimePicker dtTimeTo;
        private DataGridViewTextBoxColumn EventName;
        /// <summary>
        /// Used by DisplayEventInGrid both to decode a raw reply and to format each time field.
        /// </summary>
        private FormatData format = new FormatData();
        private GroupBox gbAll;
        private DataGridViewTextBoxColumn Index;
        private Label lbTo;
        /// <summary>
        /// Every visible text is looked up here by key, including the EventDataNN names used for
        /// list items, log lines and the grid's event column.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Filled on Load, and its checked states decide which events a Read or Write touches.
        /// </summary>
        private CheckedListBox listEvent;
        private Form main;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Panel panel5;
        private Panel panel6;
        private SplitContainer splitContainer1;
        private RadioButton rbAllData;
        private RadioButton rbSelectTime;
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set only by the Stop button and cleared at the start of each Read or Write. The meter
        /// loops poll it once per list item.
        /// </summary>
        private bool stop = false;

        /// <summary>
        /// m must be a Main_BN90001, because both meter handlers cast main back to that type to
        /// write log lines.
        /// </summary>
        public CurAndVolEventData(Main_BN90001 m, bool canread, bool canwrite)
        {
            // InitializeComponent must run first, because it creates the buttons whose Enabled
            // state is set below.
            this.InitializeComponent();
            this.main = m;
            // These flags only set the starting state. Each handler disables its own button while
            // running and then sets it back to true, not to these flags.
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// The finally block restores the cursor even when the export throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                base.Cursor = Cursors.WaitCursor;
                // Exports whatever rows the grid holds at that moment. A Write clears them, so an
                // export after a Write is empty.
                ExportFileTool.SaveToExcel(this.dataGridView1);
            }
            finally
            {
                base.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads every checked event log, either in full or limited to the chosen From/To range,
        /// and fills the grid. The port settings come from sys.cfg beside the executable. A
        /// non-numeric entry there throws before the port is opened or the cursor changes.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Settings are read again on every click rather than kept in fields.
            IniFiles files = new IniFiles();
            files.IniFileName = Application.StartupPath + @"\sys.cfg";
            string strCom = files.ReadStrValue("COM", "COM", "COM1");
            int iBaud = Convert.ToInt32(files.ReadStrValue("COM", "BaudRate", "1200"), 10);
            int iSleeppingTime = Convert.ToInt32(files.ReadStrValue("COM", "SleeppingTime", "200"), 10);
            int iWaittingTime = Convert.ToInt32(files.ReadStrValue("COM", "WaittingTime", "1500"), 10);
            Convert.ToUInt32(files.ReadStrValue("Config", "LoopNums", "1"), 10);
            this.stop = false;
            // The protocol kind is fixed here. Port, addresses, password and timings are the parts
            // that come from sys.cfg.
            Protocol protocol = new Protocol((int)Protocol.ProtocolList.SPODES);
            // Convert.ToBoolean accepts "True" or "False" in any letter case and throws a
            // FormatException on other text such as "1".
            protocol.RS485 = Convert.ToBoolean(files.ReadStrValue("COM", "RS485", "False"));
            string iMeterNo = files.ReadStrValue("Config", "MeterNo", "");
            string iPriAddr = files.ReadStrValue("Config", "PriAddr", "32");
            string iMeterAddr = files.ReadStrValue("Config", "MeterAddr", "");
            string iPassword = files.ReadStrValue("Config", "Password", "");
            protocol.SetCom(strCom, iBaud);
            // Pads one-digit addresses to two characters, so "5" becomes "05". Longer values are
            // passed unchanged.
            protocol.SetPara(iPriAddr.PadLeft(2, '0'), iMeterAddr.PadLeft(2, '0'), iMeterNo);
            protocol.Password = iPassword;
            // HLSkey is set to null here, and only Password is taken from sys.cfg for the session.
            protocol.HLSkey = null;
            protocol.SleeppingTime = iSleeppingTime;
            protocol.WaittingTime = iWaittingTime;
            string errInfo = "";
            this.stop = false;
            FormatData data = new FormatData();
            try
            {
                base.Cursor = Cursors.WaitCursor;
                // Disabling the button stops a second Read from starting while DoEvents pumps
                // messages in the loop below.
                this.btnReadMeter.Enabled = false;
                Main_BN90001 mainForm = (Main_BN90001) this.main;
                mainForm.WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake no event is read, and the grid keeps its earlier rows,
                // because the clear happens only in the success branch.
                if (!protocol.ShakingHand(ref errInfo))
                {
                    mainForm.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    // errInfo is filled by ShakingHand and then used as a language key for the
                    // dialog text.
                    this.dlg.ErrorDlg(this.lang.GetLanguage(errInfo));
                }
                else
                {
                    mainForm.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    string result = string.Empty;
                    string fullCode = string.Empty;
                    // The grid is cleared once, so rows from all checked events pile up in list
                    // order.
                    this.dataGridView1.Rows.Clear();
                    for (int i = 0; i < this.listEvent.Items.Count; i++)
                    {
                        // DoEvents lets a Stop click run between events. The flag is only checked
                        // here, so a Read already in progress still finishes.
                        Application.DoEvents();
                        if (this.stop)
                        {
                            // Returning inside the try still runs the finally block, so the meter
                            // is reset and the port closed.
                            return;
                        }
                        if (this.listEvent.GetItemChecked(i))
                        {
                            // This must match the range filled in NormalEventData_Load. Item 0 is
                            // "20" and item 4 is "24".
                            string eventCode = (i + 20).ToString().PadLeft(2, '0');
                            mainForm.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("EventData" + eventCode) + "......");
                            result = "Select * From Command_DLMS_Event Where EventID='{0}'";
                            result = string.Format(result, eventCode);
                            // The query is built with string.Format, but eventCode comes from the
                            // loop index and is made only of digits.
                            DataTable eventTable = this.database.GetTable(result);
                            // An event with no row in Command_DLMS_Event is skipped, and nothing
                            // ends its "......" log line.
                            if (eventTable.Rows.Count != 0)
                            {
                                result = eventTable.Rows[0]["Obis"].ToString();
                                // Turns dotted decimal OBIS into hex bytes. "0.0.99.98.0.255"
                                // gives "0000636200FF". A part outside 0..255 makes Convert.ToByte
                                // throw.
                                string[] obis = result.Split(new char[] { '.' });
                                result = "";
                                for (int j = 0; j < obis.Length; j++)
                                {
                                    result = result + Convert.ToByte(obis[j]).ToString("X2");
                                }
                                // A full-log read uses the "0200" suffix. A range read instead
                                // uses "0201" followed by the selection data.
                                fullCode = eventTable.Rows[0]["ClassID"].ToString() + result + "0200";
                                if (this.rbAllData.Checked)
                                {
                                    protocol.MeterCmd = fullCode;
                                }
                                else
                                {
                                    int fromYear = this.dtTimeFrom.Value.Year;
                                    int fromMonth = this.dtTimeFrom.Value.Month;
                                    int fromDay = this.dtTimeFrom.Value.Day;
                                    // DayOfWeek gives 0..6 with Sunday as 0. After padding,
                                    // Sunday's "00" becomes "07", so Monday to Sunday run 01..07.
                                    string fromWeek = this.dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                                    // Each stamp is 24 hex digits (12 bytes): year in 4 digits,
                                    // then month, day, weekday, hour and minute in 2 each, then
                                    // five zero bytes. So seconds are always sent as zero. For
                                    // example, month 12 is "0C" and minute 59 is "3B".
                                    string fromDateTime = fromYear.ToString("X4") + fromMonth.ToString("X2") + fromDay.ToString("X2") + fromWeek + this.dtTimeFrom.Value.Hour.ToString("X2") + this.dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                                    // The From variables are reused to build the To stamp, which
                                    // follows the same layout.
                                    fromYear = this.dtTimeTo.Value.Year;
                                    fromMonth = this.dtTimeTo.Value.Month;
                                    fromDay = this.dtTimeTo.Value.Day;
                                    fromWeek = this.dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                                    string toDateTime = fromYear.ToString("X4") + fromMonth.ToString("X2") + fromDay.ToString("X2") + fromWeek + this.dtTimeTo.Value.Hour.ToString("X2") + this.dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                                    // The 0C after each 09 equals the 12-byte stamp length, so the
                                    // stamp layout must not change size. Nothing here checks that
                                    // From is not after To.
                                    string dataStr = "010204020412000809060000010000FF0F02120000090C" + fromDateTime + "090C" + toDateTime + "0100";
                                    protocol.MeterCmd = eventTable.Rows[0]["ClassID"].ToString() + result + "0201" + dataStr;
                                }
                                // The reply string goes unchanged to DisplayEventInGrid together
                                // with the event code that picks its value format.
                                result = protocol.Read();
                                // A null or empty reply counts as a failed read. The loop then
                                // goes on to the next event.
                                if (result == null || result == "")
                                {
                                    mainForm.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                                }
                                else
                                {
                                    mainForm.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                                    // An exception while parsing a reply, for example from
                                    // Convert.ToUInt16, leaves the loop. The finally block still
                                    // resets the meter and closes the port.
                                    this.DisplayEventInGrid(result, eventCode);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit: after a failed handshake, after Stop, and after an
                // exception.
                protocol.ResetMeter();
                protocol.CloseCom();
                base.Cursor = Cursors.Default;
                // Re-enabled on every exit, so a new Read can be started after a failure or a
                // Stop.
                this.btnReadMeter.Enabled = true;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Clicks reach this handler during a Read or Write only because the loops call
            // DoEvents. If nothing is running, the flag is cleared again when the next Read or
            // Write starts.
            this.stop = true;
        }

        /// <summary>
        /// Sends the same clear command to every checked event log. Only the class ID and OBIS
        /// change per event.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Port and session setup matches btnReadMeter_Click step for step, so any change to
            // the sys.cfg keys must be made in both handlers.
            IniFiles files = new IniFiles();
            files.IniFileName = Application.StartupPath + @"\sys.cfg";
            string strCom = files.ReadStrValue("COM", "COM", "COM1");
            int iBaud = Convert.ToInt32(files.ReadStrValue("COM", "BaudRate", "1200"), 10);
            int iSleeppingTime = Convert.ToInt32(files.ReadStrValue("COM", "SleeppingTime", "200"), 10);
            int iWaittingTime = Convert.ToInt32(files.ReadStrValue("COM", "WaittingTime", "1500"), 10);
            Convert.ToUInt32(files.ReadStrValue("Config", "LoopNums", "1"), 10);
            this.stop = false;
            Protocol protocol = new Protocol((int)Protocol.ProtocolList.SPODES);
            protocol.RS485 = Convert.ToBoolean(files.ReadStrValue("COM", "RS485", "False"));
            string iMeterNo = files.ReadStrValue("Config", "MeterNo", "");
            string iPriAddr = files.ReadStrValue("Config", "PriAddr", "32");
            string iMeterAddr = files.ReadStrValue("Config", "MeterAddr", "");
            string iPassword = files.ReadStrValue("Config", "Password", "");
            protocol.SetCom(strCom, iBaud);
            protocol.SetPara(iPriAddr.PadLeft(2, '0'), iMeterAddr.PadLeft(2, '0'), iMeterNo);
            protocol.Password = iPassword;
            protocol.HLSkey = null;
            protocol.SleeppingTime = iSleeppingTime;
            protocol.WaittingTime = iWaittingTime;
            string errInfo = "";
            this.stop = false;
            FormatData data = new FormatData();
            try
            {
                base.Cursor = Cursors.WaitCursor;
                // Only the Write button is disabled here, and the Read button keeps its state
                // while DoEvents runs.
                this.btnWriteMeter.Enabled = false;
                Main_BN90001 mainForm = (Main_BN90001) this.main;
                mainForm.WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref errInfo))
                {
                    mainForm.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(errInfo));
                }
                else
                {
                    mainForm.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    string result = string.Empty;
                    string fullCode = string.Empty;
                    // This also empties the grid of any earlier read results.
                    this.dataGridView1.Rows.Clear();
                    for (int i = 0; i < this.listEvent.Items.Count; i++)
                    {
                        Application.DoEvents();
                        if (this.stop)
                        {
                            return;
                        }
                        if (this.listEvent.GetItemChecked(i))
                        {
                            // Uses the same i+20 mapping as the Read loop, so both must stay in
                            // step with the items added in NormalEventData_Load.
                            string eventCode = (i + 20).ToString().PadLeft(2, '0');
                            mainForm.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("EventData" + eventCode) + "......");
                            result = "Select * From Command_DLMS_Event Where EventID='{0}'";
                            result = string.Format(result, eventCode);
                            DataTable eventTable = this.database.GetTable(result);
                            if (eventTable.Rows.Count != 0)
                            {
                                result = eventTable.Rows[0]["Obis"].ToString();
                                string[] obis = result.Split(new char[] { '.' });
                                result = "";
                                for (int j = 0; j < obis.Length; j++)
                                {
                                    result = result + Convert.ToByte(obis[j]).ToString("X2");
                                }
                                // The write command ends with the "01" suffix instead of the read
                                // suffix "0200".
                                fullCode = eventTable.Rows[0]["ClassID"].ToString() + result + "01";
                                // All three protocol fields are set again for each event, because
                                // MeterCmd differs from one event to the next.
                                protocol.WriteOrAction = 2;
                                protocol.MeterCmd = fullCode;
                                // Every checked event gets the same data "0F00". When Write
                                // returns false, only a red log line is written and the loop goes
                                // on to the next event.
                                protocol.WriteData = "0F00";
                                if (!protocol.Write())
                                {
                                    mainForm.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                                }
                                else
                                {
                                    mainForm.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                base.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Sets every item to the box's state, so unchecking it clears the whole list.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < this.listEvent.Items.Count; i++)
            {
                // With the 26 items added on Load, one pass checks or clears every item.
                this.listEvent.SetItemChecked(i, this.ckAll.Checked);
            }
        }

        /// <summary>
        /// Adds one row per record for a read event. A reply of "0100" is treated as holding no
        /// records and adds nothing.
        /// </summary>
        private void DisplayEventInGrid(string s, string eventCode)
        {
            if (s != "0100")
            {
                // GetDetailData_DLMS turns the raw reply into the '&' and ',' separated text that
                // is split below.
                s = this.format.GetDetailData_DLMS(s);
                // Records are separated by '&' and the fields within a record by ','.
                string[] eventDetail = s.Split(new char[] { '&' });
                // A decoded string with no '&' still yields one element, so an event always adds
                // at least one row once it gets past the "0100" check.
                for (int i = 0; i < eventDetail.Length; i++)
                {
                    // Only the first row of an event shows its name. The index column restarts at
                    // 1 for each event.
                    if (i == 0)
                    {
                        // The first value goes to the Index cell and is overwritten at j = 0
                        // below. The second value fills the EventName cell.
                        this.dataGridView1.Rows.Add(new object[] { "", this.lang.GetLanguage("EventData" + eventCode) });
                    }
                    else
                    {
                        // Rows.Add() with no values adds an empty row that the switch below fills.
                        this.dataGridView1.Rows.Add();
                    }
                    // Making the newest row current scrolls the grid to it.
                    this.dataGridView1.CurrentCell = this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[0];
                    // Example: for event 30 with a record "t1,t2,23012", the loop runs j = 0 to 3.
                    // It writes the index, then t1 to BeginTime and t2 to EndTime, then
                    // "MinValue=230.12 V" to Data.
                    string[] detail = eventDetail[i].Split(new char[] { ',' });
                    // With the bound at detail.Length + 1, j - 1 always stays a valid field index.
                    // Case 3 is reached only when a record has at least three fields. Any fields
                    // after the third are ignored.
                    for (int j = 0; j < (detail.Length + 1); j++)
                    {
                        string val = "";
                        switch (j)
                        {
                            case 0:
                                // The index counts records within the current event, so the third
                                // record shows "3".
                                this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                                break;

                            case 1:
                            case 2:
                                // Fields 0 and 1 go to BeginTime and EndTime (cells 2 and 3).
                                // Field 2 goes to Data (cell 4).
                                this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[j + 1].Value = this.format.FormatDateTime(detail[j - 1], true, false);
                                break;

                            case 3:
                                // Codes not listed here (22, 23, 27 to 29, 45) leave the Data cell
                                // empty.
                                switch (eventCode)
                                {
                                    case "20":
                                        // Convert.ToUInt16 throws if the field is non-numeric or
                                        // outside 0..65535.
                                        this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[j + 1].Value = this.lang.GetLanguage("NoPowerTimes") + "=" + Convert.ToUInt16(detail[j - 1]).ToString();
                                        break;

                                    case "21":
                                        // Same parse as code 20 with " min." appended, so a field
                                        // "15" shows as the NoPowerTime text followed by "=15
                                        // min.".
                                        this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[j + 1].Value = this.lang.GetLanguage("NoPowerTime") + "=" + Convert.ToUInt16(detail[j - 1]).ToString() + " min.";
                                        break;

                                    case "24":
                                    case "25":
                                    case "26":
                                        // Codes 24, 25 and 26 share one count format under the
                                        // ReverseTimes label.
                                        this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[j + 1].Value = this.lang.GetLanguage("ReverseTimes") + "=" + Convert.ToUInt16(detail[j - 1]).ToString();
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
                                        // Scaler -2 turns a raw "23012" into "230.12 V".
                                        this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[j + 1].Value = this.lang.GetLanguage("MinValue") + "=" + this.GetValueWithScalerAndUnit(detail[j - 1], -2, "V");
                                        break;

                                    case "33":
                                    case "34":
                                    case "35":
                                    case "39":
                                    case "40":
                                    case "41":
                                        // Same scaler and unit as the MinValue group. Only the
                                        // label key differs.
                                        this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells[j + 1].Value = this.lang.GetLanguage("MaxValue") + "=" + this.GetValueWithScalerAndUnit(detail[j - 1], -2, "V");
                                        break;
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses s as hex. Values 1 to 8 map to relay reason texts, and any other value maps to
        /// "Unknow". Non-hex input throws.
        /// </summary>
        private string GetRelayReason(string s)
        {
            string rst = "";
            // The string is parsed as base 16, so "0A" gives 10, which matches no case and falls
            // through to the Unknow text.
            switch (Convert.ToUInt16(s, 0x10))
            {
                case 1:
                // Codes 1 and 3 return the same text, and so do codes 2 and 4.
                case 3:
                    rst = this.lang.GetLanguage("remote_disconnect");
                    return rst;

                case 2:
                case 4:
                    rst = this.lang.GetLanguage("remote_reconnect");
                    return rst;

                case 5:
                    rst = this.lang.GetLanguage("manual_reconnect");
                    return rst;

                case 6:
                    rst = this.lang.GetLanguage("manual_disconnect");
                    return rst;

                case 7:
                    rst = this.lang.GetLanguage("local_disconnect");
                    return rst;

                case 8:
                    rst = this.lang.GetLanguage("local_reconnect");
                    return rst;
            }
            rst = this.lang.GetLanguage("Unknow");
            return rst;
        }

        /// <summary>
        /// Empty data is returned as is. Otherwise the value is multiplied by 10^scaler, so "23012"
        /// with scaler -2 gives "230.12 V". The decimal separator follows the current culture.
        /// Non-integer data makes Convert.ToInt64 throw.
        /// </summary>
        public string GetValueWithScalerAndUnit(string data, int scaler, string unit)
        {
            string rst = "";
            if (data == "")
            {
                return data;
            }
            if (scaler != 0)
            {
                // Math.Pow returns a double, so the integer is scaled in floating point and
                // printed with double.ToString.
                rst = (Convert.ToInt64(data) * Math.Pow(10.0, (double) scaler)).ToString();
            }
            if (unit != "")
            {
                // The unit is trimmed and joined to the number with a single space.
                rst = rst + " " + unit.Trim();
            }
            return rst;
        }

        /// <summary>
        /// Replaces the texts set in InitializeComponent with language lookups. Column headers are
        /// found by the Name given to each column there, so those names must stay in step with the
        /// keys used here.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = this.lang.GetLanguage("CurAndVolEventData");
            this.btnReadMeter.Text = this.lang.GetLanguage("Read");
            this.btnWriteMeter.Text = this.lang.GetLanguage("Write");
            this.rbAllData.Text = this.lang.GetLanguage("AllData");
            this.rbSelectTime.Text = this.lang.GetLanguage("From");
            this.lbTo.Text = this.lang.GetLanguage("To");
            this.dataGridView1.Columns["Index"].HeaderText = this.lang.GetLanguage("Index");
            this.dataGridView1.Columns["EventName"].HeaderText = this.lang.GetLanguage("Event");
            this.dataGridView1.Columns["BeginTime"].HeaderText = this.lang.GetLanguage("BeginTime");
            this.dataGridView1.Columns["EndTime"].HeaderText = this.lang.GetLanguage("EndTime");
            this.dataGridView1.Columns["Data"].HeaderText = this.lang.GetLanguage("Data");
            this.ckAll.Text = this.lang.GetLanguage("SelectAll");
            this.btnExport.Text = this.lang.GetLanguage("Export");
            this.btnStop.Text = this.lang.GetLanguage("Stop");
        }

        /// <summary>
        /// Builds the layout: a bar of four buttons across the top and, below it, a split
        /// container. The split container's fixed-width left side holds the time range, select-all
        /// box and event list, and its right side holds the read-only grid. Also hooks up the
        /// click, CheckedChanged and Load handlers. rbAllData starts checked, so a Read fetches
        /// whole logs until From is chosen.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            DataGridViewCellStyle style4 = new DataGridViewCellStyle();
            DataGridViewCellStyle style5 = new DataGridViewCellStyle();
            DataGridViewCellStyle style6 = new DataGridViewCellStyle();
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
            ((ISupportInitialize) this.dataGridView1).BeginInit();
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
            base.SuspendLayout();
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            style.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = style;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = Color.White;
            style2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style2.BackColor = SystemColors.Control;
            style2.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style2.ForeColor = Color.FromArgb(0, 0, 0xc0);
            style2.SelectionBackColor = Color.FromArgb(0xc0, 0xc0, 0xff);
            style2.SelectionForeColor = SystemColors.HighlightText;
            style2.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = style2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.Index, this.EventName, this.BeginTime, this.EndTime, this.Data });
            style3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style3.BackColor = SystemColors.Window;
            style3.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style3.ForeColor = SystemColors.ControlText;
            style3.SelectionBackColor = SystemColors.Highlight;
            style3.SelectionForeColor = SystemColors.HighlightText;
            style3.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = style3;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            style4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style4.BackColor = SystemColors.Control;
            style4.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style4.ForeColor = SystemColors.WindowText;
            style4.NullValue = "1212";
            style4.SelectionBackColor = Color.FromArgb(0xc0, 0xc0, 0xff);
            style4.SelectionForeColor = SystemColors.HighlightText;
            style4.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = style4;
            this.dataGridView1.RowHeadersVisible = false;
            style5.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style5.ForeColor = Color.FromArgb(0xc0, 0x40, 0);
            style5.SelectionBackColor = Color.FromArgb(0xc0, 0xff, 0xff);
            style5.SelectionForeColor = Color.Black;
            style5.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowsDefaultCellStyle = style5;
            this.dataGridView1.RowTemplate.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowTemplate.Height = 0x17;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(710, 0x209);
            this.dataGridView1.TabIndex = 0x69;
            this.Index.HeaderText = "No.";
            this.Index.Name = "Index";
            this.Index.ReadOnly = true;
            this.Index.Width = 60;
            this.EventName.HeaderText = "事件";
            this.EventName.Name = "EventName";
            this.EventName.ReadOnly = true;
            this.EventName.Width = 200;
            this.BeginTime.HeaderText = "发生时间";
            this.BeginTime.Name = "BeginTime";
            this.BeginTime.ReadOnly = true;
            this.BeginTime.Width = 160;
            this.EndTime.HeaderText = "结束时间";
            this.EndTime.Name = "EndTime";
            this.EndTime.ReadOnly = true;
            this.EndTime.Width = 160;
            style6.WrapMode = DataGridViewTriState.True;
            this.Data.DefaultCellStyle = style6;
            this.Data.HeaderText = "数据";
            this.Data.Name = "Data";
            this.Data.ReadOnly = true;
            this.Data.Width = 200;
            this.panel4.Controls.Add(this.splitContainer1);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(3, 0x13);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(0x3c1, 0x20d);
            this.panel4.TabIndex = 20;
            this.splitContainer1.BorderStyle = BorderStyle.Fixed3D;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.panel3);
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView1);
            this.splitContainer1.Size = new Size(0x3c1, 0x20d);
            this.splitContainer1.SplitterDistance = 0xf6;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0x6b;
            this.panel3.Controls.Add(this.panel6);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(0xf2, 0x209);
            this.panel3.TabIndex = 0x6b;
            this.panel6.Controls.Add(this.listEvent);
            this.panel6.Dock = DockStyle.Fill;
            this.panel6.Location = new Point(0, 0x7f);
            this.panel6.Name = "panel6";
            this.panel6.Size = new Size(0xf2, 0x18a);
            this.panel6.TabIndex = 0x6c;
            this.listEvent.BorderStyle = BorderStyle.FixedSingle;
            this.listEvent.Dock = DockStyle.Fill;
            this.listEvent.FormattingEnabled = true;
            this.listEvent.Location = new Point(0, 0);
            this.listEvent.Name = "listEvent";
            this.listEvent.Size = new Size(0xf2, 0x18a);
            this.listEvent.TabIndex = 0x6a;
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
            this.panel5.Size = new Size(0xf2, 0x7f);
            this.panel5.TabIndex = 0x6b;
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(0x57, 0x40);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(0x8a, 0x17);
            this.dtTimeTo.TabIndex = 0x79;
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(0x57, 0x25);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(0x8a, 0x17);
            this.dtTimeFrom.TabIndex = 120;
            this.ckAll.AutoSize = true;
            this.ckAll.Location = new Point(1, 0x6a);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new Size(0x4b, 0x15);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "选择所有";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new EventHandler(this.ckAll_CheckedChanged);
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(40, 0x47);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(20, 0x11);
            this.lbTo.TabIndex = 0x73;
            this.lbTo.Text = "到";
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new Point(0x18, 0x27);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(0x26, 0x15);
            this.rbSelectTime.TabIndex = 0x70;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new Point(0x17, 15);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(0x4a, 0x15);
            this.rbAllData.TabIndex = 0x6b;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x3c7, 0x37);
            this.panel2.TabIndex = 0;
            this.btnExport.Image = (Image) Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(0x170, 11);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(0x71, 0x25);
            this.btnExport.TabIndex = 0x75;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            this.btnWriteMeter.Image = (Image) Resources.png_1130;
            this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new Point(130, 11);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new Size(0x71, 0x25);
            this.btnWriteMeter.TabIndex = 0x20;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
            this.btnStop.Image = (Image) Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(0xf9, 11);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(0x71, 0x25);
            this.btnStop.TabIndex = 0x19;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            this.btnReadMeter.Image = (Image) Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 11);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(0x71, 0x25);
            this.btnReadMeter.TabIndex = 0x18;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            this.gbAll.Controls.Add(this.panel4);
            this.gbAll.Dock = DockStyle.Fill;
            this.gbAll.Location = new Point(0, 0x37);
            this.gbAll.Name = "gbAll";
            this.gbAll.Size = new Size(0x3c7, 0x223);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x3c7, 0x25a);
            this.panel1.TabIndex = 4;
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            base.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            base.Name = "CurAndVolEventData";
            base.Size = new Size(0x3c7, 0x25a);
            base.Load += new EventHandler(this.NormalEventData_Load);
            ((ISupportInitialize) this.dataGridView1).EndInit();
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
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Runs after the constructor, once every control exists, so fonts, texts and list items
        /// can be applied to them.
        /// </summary>
        private void NormalEventData_Load(object sender, EventArgs e)
        {
            IniFiles files = new IniFiles();
            files.IniFileName = Application.StartupPath + @"\sys.cfg";
            // The same sys.cfg reader is passed to FontSettings together with this control.
            FontSettingHelper.FontSettings(files, this);
            this.GetLocalLanguage();
            // 20 to 0x2d (45) adds 26 items. Their order fixes the i+20 code mapping used when
            // reading and writing. The items are added on every Load.
            for (int i = 20; i <= 0x2d; i++)
            {
                // Each item's text uses the same EventDataNN key that the handlers use for log
                // lines and DisplayEventInGrid uses for the event name.
                this.listEvent.Items.Add(this.lang.GetLanguage("EventData" + i.ToString().PadLeft(2, '0')));
            }
        }

        /// <summary>
        /// Disposes the components container when it is set, then lets the base class dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
