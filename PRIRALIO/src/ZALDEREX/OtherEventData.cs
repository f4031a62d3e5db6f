/*
 * A WinForms control that reads the checked event logs from a meter over a DLMS session and lists
 * their records in a grid. On load, it fills the checked list with localized event names and fills
 * the hidden cmbEventCode with the matching EventIDs from Command_DLMS_Event, so both lists share
 * one index order. Read opens the COM port with settings from sys.cfg and performs a handshake.
 * Then, for each checked event, it looks up the ClassID and OBIS, builds a request for all records
 * or for the From–To range, and passes the reply to DisplayEventInGrid. Write follows the same
 * session steps but sends a fixed value for each checked event. The shared stop flag ends either
 * loop, and each session's finally block resets the meter and closes the port.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;

namespace PRIRALIO.ZALDEREX
{
    /// <summary>
    /// This screen reads the checked event logs from the meter over DLMS, for all records or for
    /// the From–To range. It lists begin and end times per record, can send a write to the meter
    /// for the checked events, and exports the grid.
    /// </summary>
    public class OtherEventData : UserControl
    {
        private Label lbTo;
        private DataGridViewTextBoxColumn EventName;
        /// <summary>
        /// Resolves every caption, header and log text through keys such as "Read" or "EventData"
        /// plus an EventID.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Decodes meter replies and formats their timestamps for the grid.
        /// </summary>
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Shared by the read loop, the write loop and the Stop button. Each session clears it at
        /// start, and each loop polls it once per list item.
        /// </summary>
        private bool stop = false;
        private Form main;
        /// <summary>
        /// Serves both the event list query on load and the per-event lookup of ClassID and OBIS
        /// during a session.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private DataGridView dataGridView1;
        private Panel panel4;
        private Panel panel2;
        private Button btnReadMeter;
        private GroupBox gbAll;
        private Panel panel1;
        private SplitContainer splitContainer1;
        private CheckedListBox listEvent;
        /// <summary>
        /// Holds the EventID of the event being read, and is passed to DisplayEventInGrid so that
        /// the first row of each event shows its localized name.
        /// </summary>
        private string eventCode = string.Empty;
        private Panel panel3;
        private Panel panel6;
        private Panel panel5;
        private RadioButton rbAllData;
        private RadioButton rbSelectTime;
        private CheckBox ckAll;
        private Button btnStop;
        private Button btnWriteMeter;
        private Button btnExport;
        private DataGridViewTextBoxColumn Index;
        private DataGridViewTextBoxColumn BeginTime;
        private DataGridViewTextBoxColumn EndTime;
        private DataGridViewTextBoxColumn Data;
        private DateTimePicker dtTimeTo;
        private DateTimePicker dtTimeFrom;
        /// <summary>
        /// Hidden in the designer, so it never shows; it only stores the EventIDs in listEvent
        /// order.
        /// </summary>
        private ComboBox cmbEventCode;
        /// <summary>
        /// Stays null unless designer components are added; Dispose checks it before use.
        /// </summary>
        private IContainer components = null;


        /// <summary>
        /// m must be a Main_ZALDEREX, because every log call casts main to that type.
        /// </summary>
        public OtherEventData(Main_ZALDEREX m,bool canread,bool canwrite)
        {
            // Controls are null until this runs, so the Enabled settings below must come after it.
            InitializeComponent();

            main = m;

            // This sets only whether the buttons are enabled. btnWriteMeter is also hidden by
            // InitializeComponent, which this constructor does not change.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// 获取本地语言
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("OtherEvent");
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
        /// Runs when the control first loads. It applies font settings from sys.cfg, localizes the
        /// texts, and then builds the two parallel event lists from the database.
        /// </summary>
        private void NormalEventData_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini, this);

            GetLocalLanguage();

            // Clears the code list before refilling it, so the codes start at index 0 to line up
            // with the labels added below.
            cmbEventCode.Items.Clear();
           
            GetLocalLanguage();
            // LIKE with wildcards on both sides matches every row whose Kind contains ZALDEREX
            // anywhere.
            string sql = "Select * From Command_DLMS_Event Where Kind like '%ZALDEREX%'";
            DataTable dt = database.GetTable(sql);
            foreach(DataRow dr in dt.Rows)
            {
                // The label key is "EventData" followed by the EventID, so an EventID of 12 looks
                // up "EventData12".
                listEvent.Items.Add(lang.GetLanguage("EventData"+dr["EventID"].ToString()));
                // This keeps cmbEventCode in step with listEvent. Each row adds one label and one
                // EventID at the same index.
                cmbEventCode.Items.Add(dr["EventID"].ToString());
            }
        }

        /// <summary>
        /// Runs one complete read session: it loads the settings, performs the handshake, reads
        /// each checked event in list order and fills the grid, then closes the port.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles IniFile = new IniFiles.IniFiles();
            IniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Missing keys fall back to the given defaults, such as COM1 at 1200 baud. A
            // non-numeric value makes Convert throw here, before the try block, so the cursor and
            // button are left unchanged.
            string pcom = IniFile.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(IniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(IniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(IniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(IniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;


            Protocol.Protocol Protocol = new Protocol.Protocol(3);	//Mode = 3 for DLMS
            // Convert.ToBoolean accepts "True" or "False" in any case and throws for any other
            // text.
            Protocol.RS485 = Convert.ToBoolean(IniFile.ReadStrValue("COM", "RS485", "False"));
            string metercomm = IniFile.ReadStrValue("Config", "MeterNo", "");
            string paddr = IniFile.ReadStrValue("Config", "PriAddr", "17");
            string maddr = IniFile.ReadStrValue("Config", "MeterAddr", "");
            string pw = IniFile.ReadStrValue("Config", "Password", "");


            Protocol.SetCom(pcom, baudrate);
            // Addresses are padded to at least two characters, for example "1" becomes "01".
            // Longer values pass unchanged.
            Protocol.SetPara(paddr.PadLeft(2, '0'), maddr.PadLeft(2, '0'), metercomm);
            Protocol.Password = pw;
            Protocol.HLSkey = null;
            Protocol.SleeppingTime = sleepingtime;
            Protocol.WaittingTime = waittingtime;

            // Filled by ShakingHand and then used as the language key for the error dialog when
            // the handshake fails.
            string retdtsignon = "";
            stop = false;
            FormatData f = new FormatData();

            try
            {
                // The button is disabled for the whole session, so a click pumped by DoEvents
                // cannot start a second read on the same port.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // No reads are attempted unless the handshake succeeds. Returning here still runs
                // the finally block.
                if (!Protocol.ShakingHand(ref retdtsignon))
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(retdtsignon));
                    return;
                }

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //--------------------
                //Read
                //--------------------
                string meterCmd = string.Empty;
                // Holds the all-records request. The ranged branch builds its request directly
                // into Protocol.MeterCmd instead.
                string cmd = string.Empty;
                #region Read
                
                // Each read starts from an empty grid, so results from earlier reads are not kept.
                dataGridView1.Rows.Clear();

                // Walks every item by index so that i also indexes cmbEventCode; unchecked items
                // are skipped below.
                for (int i = 0; i < listEvent.Items.Count; i++)
                {
                    // DoEvents lets a Stop click set the flag between events. Returning here still
                    // runs the finally block, which resets the meter and closes the port.
                    Application.DoEvents();

                    //如果用户要求停止
                    if (stop) return;

                    if (!listEvent.GetItemChecked(i)) continue;


                    // The hidden cmbEventCode holds the EventIDs in the same order as the labels
                    // in listEvent, so the checked index i picks the matching code. Both lists
                    // must be filled together, or the read uses the wrong event.
                    eventCode = cmbEventCode.Items[i].ToString();
 

                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData"+eventCode) + "......");

                    meterCmd = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    // Quotes in the code are doubled so the value stays inside the SQL string
                    // literal.
                    meterCmd = String.Format(meterCmd, eventCode.Replace("'", "''"));
                    // Only the first matching row is used, so a duplicate EventID row has no
                    // effect.
                    DataTable dt = database.GetTable(meterCmd);

                    // An EventID without a command row is skipped without any log line.
                    if (dt.Rows.Count == 0) continue;


                    // Obis is stored as dotted decimal. Each part becomes one byte as two hex
                    // digits; for example, "1.0.99.98.0.255" becomes "010063620 0FF" without the
                    // space. A part above 255 or one that is not a number makes Convert.ToByte
                    // throw.
                    meterCmd = dt.Rows[0]["Obis"].ToString();
                    string[] ar_meterCmd = meterCmd.Split('.');
                    meterCmd = "";

                    //transform to Hex
                    for (int k = 0; k < ar_meterCmd.Length; k++)
                        meterCmd = meterCmd + Convert.ToByte(ar_meterCmd[k]).ToString("X2");

                   // ClassID, the hex OBIS and "02" form the address. The trailing "00" asks for
                   // every record with no selector. The ranged branch sends "01" followed by the
                   // selector data instead.
                   cmd = dt.Rows[0]["ClassID"].ToString() + meterCmd + "0200";

                   // The radio buttons decide the request form: all records, or a selective read
                   // bounded by the two pickers.
                   if (rbAllData.Checked)
                   {
                       Protocol.MeterCmd = cmd;
                   }

                   else
                   {
                       // The From picker supplies the start of the range. Its seconds are not
                       // encoded and are sent as zeros.
                       int year = dtTimeFrom.Value.Year;
                       int month = dtTimeFrom.Value.Month;
                       int day = dtTimeFrom.Value.Day;

                       // DayOfWeek runs from Sunday = 0 to Saturday = 6. Padding gives "00" to
                       // "06", and Sunday's "00" becomes "07", so the weekday byte runs from
                       // Monday = 01 to Sunday = 07.
                       string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                       // This is 12 bytes as 24 hex digits: a 4-digit year, then month, day,
                       // weekday, hour and minute, then zeros for the remaining fields. For
                       // example, hour 14 and minute 30 give "0E1E".
                       string from = year.ToString("X4") + month.ToString("X2")
                           + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                       // The To picker is encoded the same way as From, weekday rule included.
                       year = dtTimeTo.Value.Year;
                       month = dtTimeTo.Value.Month;
                       day = dtTimeTo.Value.Day;

                       week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                       // For example, 2024-03-06 at 14:30, a Wednesday, gives "07E80306030E1E"
                       // followed by ten zeros.
                       string to = year.ToString("X4") + month.ToString("X2")
                           + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
              
                      // The fixed hex around the two "090C" markers is sent as it stands. Only the
                      // from and to values change with the pickers.
                      string data = "010204020412000809060000010000FF0F02120000090C" + from + "090C" + to + "0100";

                       // Unlike the all-records path, this path writes MeterCmd directly rather
                       // than through cmd.
                       Protocol.MeterCmd = dt.Rows[0]["ClassID"].ToString() + meterCmd + "0201" + data;
                   }

                    // meterCmd is reused to hold the hex reply, which Protocol.Read returns.
                    meterCmd = Protocol.Read();

                    // An empty or null reply counts as a failed read. It is logged, and the loop
                    // goes on with the next checked event.
                    if (meterCmd == "" || meterCmd == null)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "("+Protocol.ReturnErrorInfo+")\r");
                        continue;
                    }

                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success")+"\r");

                    // Appends this event's records below the rows of earlier events in the same
                    // session.
                    DisplayEventInGrid(meterCmd,eventCode);

                }

                #endregion
            }
            finally
            {
                // This runs on every exit, including a failed handshake, a Stop, or an exception,
                // so the COM port is never left open after a click.
                Protocol.ResetMeter();
                Protocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Turns one event's reply into grid rows. s is the raw hex reply, and eventCode selects
        /// the localized name shown on the first row.
        /// </summary>
        private void DisplayEventInGrid(string s,string eventCode)
        {
            // A reply of "0100" is treated as no records, and nothing is added to the grid.
            if (s == "0100") return;

            // After decoding, s is the text that is split into records and fields below.
            s = format.GetDetailData_DLMS(s);

            // The decoded text has one record per '&' and comma-separated fields per record. The
            // first field fills BeginTime (cell 2) and the second fills EndTime (cell 3). The cell
            // index is j+1 because cell 1 holds the event name.
            string[] lines = s.Split('&');
            // Each '&'-separated record becomes one new row, so three records give rows numbered 1
            // to 3.
            for (int i = 0; i < lines.Length; i++)
            {
                // The two values fill Index and EventName. Index is then overwritten by case 0
                // below.
                if (i == 0)
                    dataGridView1.Rows.Add("",lang.GetLanguage("EventData"+eventCode));
                else
                    dataGridView1.Rows.Add();

                // Moving the current cell to the newest row keeps it in view while rows are added.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];

                // Fields within one record are split on commas. An empty record still yields one
                // empty field.
                string[] cells = lines[i].Split(',');
                // The loop runs to cells.Length, so it fills only the fields present. A record
                // with a single field leaves EndTime blank.
                for (int j = 0; j < cells.Length + 1; j++)
                {
                    // j = 0 writes the index. Each later j writes field j-1, so a record "a,b"
                    // sends a to BeginTime and b to EndTime.
                    switch (j)
                    {
                        case 0:
                            // The index restarts at 1 for each event. The event name is written
                            // only on that event's first row.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j].Value = (i + 1).ToString();
                            break;
                        case 1:
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j+1].Value = format.FormatDateTime(cells[j-1], true, false);
                            break;
                        case 2:
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j+1].Value = format.FormatDateTime(cells[j-1], true, false);
                            break;
                        // A third field reaches this case, which writes nothing, so fields past
                        // the second never appear in the grid.
                        case 3:
                           
                            break;
                    }
                }
               
            }
   
        }

        /// <summary>
        /// Maps a hex relay code to localized text.
        /// </summary>
        private string GetRelayReason(string s)
        {
            // Every case assigns str, so it is never returned empty unless the language lookup
            // returns empty.
            string str = "";

            // s is parsed as hex, and a value outside the UInt16 range or any non-hex text throws.
            // Codes 1 and 3 share one text, as do 2 and 4, and any unlisted code maps to "Unknow".
            switch (Convert.ToUInt16(s, 16))
            {
                case 1:
                case 3:
                    str = lang.GetLanguage("remote_disconnect");
                    break;
                case 2:
                case 4:
                    str = lang.GetLanguage("remote_reconnect");
                    break;
                case 5:
                    str = lang.GetLanguage("manual_reconnect");
                    break;
                case 6:
                    str = lang.GetLanguage("manual_disconnect");
                    break;
                case 7:
                    str = lang.GetLanguage("local_disconnect");
                    break;
                case 8:
                    str = lang.GetLanguage("local_reconnect");
                    break;
                default:
                    str = lang.GetLanguage("Unknow");
                    break;
            }

            return str;
        }

        /// <summary>
        /// Fires on each change of the Select All box. Checking single items by hand does not
        /// change ckAll.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < listEvent.Items.Count; i++)
            {
                // Setting each item follows the Select All box both ways. Unchecking it clears
                // every item.
                listEvent.SetItemChecked(i, ckAll.Checked);
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // This only sets the flag. The read or write loop checks it before each event, so the
            // event in progress finishes first.
            stop = true;
        }

        /// <summary>
        /// Runs one write session with the same settings, handshake and cleanup as a read. For each
        /// checked item it sends a fixed value to the object found by that item's EventID.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            #region  Common Settings
            //Load setting info from ini file
            IniFiles.IniFiles IniFile = new IniFiles.IniFiles();
            IniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string pcom = IniFile.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(IniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(IniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(IniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(IniFile.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared before the session starts, so a Stop pressed while idle does not end the
            // next write.
            stop = false;

            //Create protocol instance
            Protocol.Protocol Protocol = new Protocol.Protocol(3);	//Mode = 3 for DLMS
            Protocol.RS485 = Convert.ToBoolean(IniFile.ReadStrValue("COM", "RS485", "False"));
            string metercomm = IniFile.ReadStrValue("Config", "MeterNo", "");
            string paddr = IniFile.ReadStrValue("Config", "PriAddr", "17");
            string maddr = IniFile.ReadStrValue("Config", "MeterAddr", "");
            string pw = IniFile.ReadStrValue("Config", "Password", "");


            Protocol.SetCom(pcom, baudrate);
            Protocol.SetPara(paddr.PadLeft(2, '0'), maddr.PadLeft(2, '0'), metercomm);
            Protocol.Password = pw;
            Protocol.HLSkey = null;
            Protocol.SleeppingTime = sleepingtime;
            Protocol.WaittingTime = waittingtime;

            string retdtsignon = "";
            stop = false;
            FormatData f = new FormatData();
            #endregion

            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Only the write button is disabled here; the read button stays in its current
                // state during a write.
                this.btnWriteMeter.Enabled = false;

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                if (!Protocol.ShakingHand(ref retdtsignon))
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(retdtsignon));
                    return;
                }

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string meterCmd = string.Empty;
                string cmd = string.Empty;
                #region Write

                // The write loop adds no rows, so the grid is empty after a write.
                dataGridView1.Rows.Clear();

                // Same polling order as the read loop: pump messages, check stop, then skip
                // unchecked items.
                for (int i = 0; i < listEvent.Items.Count; i++)
                {
                    Application.DoEvents();

                    //如果用户要求停止
                    if (stop) return;

                    if (!listEvent.GetItemChecked(i)) continue;

                    // Here the item index, not cmbEventCode, chooses the EventID. Index 1 uses
                    // "20", and every other checked item uses "T0".
                    string id = "T0";
                    if (i == 1) id = "20";

                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData" + id) + "......");

                    meterCmd = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    // id is always one of two fixed literals, so it is formatted without quote
                    // doubling.
                    meterCmd = String.Format(meterCmd, id);
                    DataTable dt = database.GetTable(meterCmd);

                    // A missing command row for the chosen id skips the item without writing to
                    // the log.
                    if (dt.Rows.Count == 0) continue;


                    // Same dotted-decimal to hex conversion as in the read path, with the same
                    // exception on a bad part.
                    meterCmd = dt.Rows[0]["Obis"].ToString();
                    string[] ar_meterCmd = meterCmd.Split('.');
                    meterCmd = "";

                    //transform to Hex
                    for (int k = 0; k < ar_meterCmd.Length; k++)
                        meterCmd = meterCmd + Convert.ToByte(ar_meterCmd[k]).ToString("X2");

                    cmd = dt.Rows[0]["ClassID"].ToString() + meterCmd + "01" ;

                    // These three properties must all be set before Protocol.Write is called,
                    // because Write uses their current values.
                    Protocol.WriteOrAction = 2;
                    Protocol.MeterCmd = cmd;
                    // The object address ends in "01" rather than "0200", and "0F00" is sent with
                    // WriteOrAction 2. Both values go to Protocol as they are.
                    Protocol.WriteData = "0F00";

                    // Write reports success as a bool, where Read returns its reply as a string.
                    bool ret = Protocol.Write();

                    // A failed write is logged, and the loop goes on with the next checked event.
                    if (!ret)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + Protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }

                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                #endregion
            }
            finally
            {
                // Runs on every exit from the try block, as in the read session, so the port is
                // closed after each write click.
                Protocol.ResetMeter();
                Protocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Exports whatever the grid holds, including rows from the most recent read.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // An exception from SaveToExcel is not caught here. It propagates after the
                // finally block restores the cursor.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }





        /// <summary>
        /// components is disposed only on an explicit dispose and only when it exists. The base
        /// call then releases the control and its children.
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
        /// Builds the layout: buttons along the top, the event list with range pickers on the left,
        /// and the grid on the right. It hides the Data column, cmbEventCode and btnWriteMeter,
        /// selects All Data by default, and wires the Click handlers and the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            dataGridView1 = new DataGridView();
            panel4 = new Panel();
            splitContainer1 = new SplitContainer();
            panel3 = new Panel();
            panel6 = new Panel();
            listEvent = new CheckedListBox();
            panel5 = new Panel();
            cmbEventCode = new ComboBox();
            dtTimeTo = new DateTimePicker();
            dtTimeFrom = new DateTimePicker();
            ckAll = new CheckBox();
            lbTo = new Label();
            rbSelectTime = new RadioButton();
            rbAllData = new RadioButton();
            panel2 = new Panel();
            btnExport = new Button();
            btnWriteMeter = new Button();
            btnStop = new Button();
            btnReadMeter = new Button();
            gbAll = new GroupBox();
            panel1 = new Panel();
            Index = new DataGridViewTextBoxColumn();
            EventName = new DataGridViewTextBoxColumn();
            BeginTime = new DataGridViewTextBoxColumn();
            EndTime = new DataGridViewTextBoxColumn();
            Data = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)dataGridView1).BeginInit();
            panel4.SuspendLayout();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            panel3.SuspendLayout();
            panel6.SuspendLayout();
            panel5.SuspendLayout();
            panel2.SuspendLayout();
            gbAll.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // dataGridView1
            // 
            dataGridView1.AllowDrop = true;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToOrderColumns = true;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridView1.BackgroundColor = Color.White;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { Index, EventName, BeginTime, EndTime, Data });
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.Location = new Point(0, 0);
            dataGridView1.MultiSelect = false;
            dataGridView1.Name = "dataGridView1";
            dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.NullValue = "1212";
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dataGridViewCellStyle5.ForeColor = Color.FromArgb(192, 64, 0);
            dataGridViewCellStyle5.SelectionBackColor = Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle5.SelectionForeColor = Color.Black;
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.True;
            dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            dataGridView1.RowTemplate.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dataGridView1.RowTemplate.Height = 23;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.Size = new Size(806, 548);
            dataGridView1.TabIndex = 105;
            // 
            // panel4
            // 
            panel4.Controls.Add(splitContainer1);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new Point(3, 19);
            panel4.Name = "panel4";
            panel4.Size = new Size(1087, 552);
            panel4.TabIndex = 20;
            // 
            // splitContainer1
            // 
            splitContainer1.BorderStyle = BorderStyle.Fixed3D;
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.FixedPanel = FixedPanel.Panel1;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(panel3);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(dataGridView1);
            splitContainer1.Size = new Size(1087, 552);
            splitContainer1.SplitterDistance = 276;
            splitContainer1.SplitterWidth = 1;
            splitContainer1.TabIndex = 107;
            // 
            // panel3
            // 
            panel3.Controls.Add(panel6);
            panel3.Controls.Add(panel5);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 0);
            panel3.Name = "panel3";
            panel3.Size = new Size(272, 548);
            panel3.TabIndex = 107;
            // 
            // panel6
            // 
            panel6.Controls.Add(listEvent);
            panel6.Dock = DockStyle.Fill;
            panel6.Location = new Point(0, 127);
            panel6.Name = "panel6";
            panel6.Size = new Size(272, 421);
            panel6.TabIndex = 108;
            // 
            // listEvent
            // 
            listEvent.BorderStyle = BorderStyle.FixedSingle;
            listEvent.Dock = DockStyle.Fill;
            listEvent.FormattingEnabled = true;
            listEvent.Location = new Point(0, 0);
            listEvent.Name = "listEvent";
            listEvent.Size = new Size(272, 421);
            listEvent.TabIndex = 106;
            // 
            // panel5
            // 
            panel5.BorderStyle = BorderStyle.FixedSingle;
            panel5.Controls.Add(cmbEventCode);
            panel5.Controls.Add(dtTimeTo);
            panel5.Controls.Add(dtTimeFrom);
            panel5.Controls.Add(ckAll);
            panel5.Controls.Add(lbTo);
            panel5.Controls.Add(rbSelectTime);
            panel5.Controls.Add(rbAllData);
            panel5.Dock = DockStyle.Top;
            panel5.Location = new Point(0, 0);
            panel5.Name = "panel5";
            panel5.Size = new Size(272, 127);
            panel5.TabIndex = 107;
            // 
            // cmbEventCode
            // 
            cmbEventCode.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbEventCode.FormattingEnabled = true;
            cmbEventCode.Location = new Point(100, 11);
            cmbEventCode.Name = "cmbEventCode";
            cmbEventCode.Size = new Size(160, 25);
            cmbEventCode.TabIndex = 122;
            cmbEventCode.Visible = false;
            // 
            // dtTimeTo
            // 
            dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            dtTimeTo.Format = DateTimePickerFormat.Custom;
            dtTimeTo.Location = new Point(85, 70);
            dtTimeTo.Name = "dtTimeTo";
            dtTimeTo.Size = new Size(138, 23);
            dtTimeTo.TabIndex = 121;
            // 
            // dtTimeFrom
            // 
            dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            dtTimeFrom.Format = DateTimePickerFormat.Custom;
            dtTimeFrom.Location = new Point(85, 41);
            dtTimeFrom.Name = "dtTimeFrom";
            dtTimeFrom.Size = new Size(138, 23);
            dtTimeFrom.TabIndex = 120;
            // 
            // ckAll
            // 
            ckAll.AutoSize = true;
            ckAll.Location = new Point(1, 106);
            ckAll.Name = "ckAll";
            ckAll.Size = new Size(75, 21);
            ckAll.TabIndex = 0;
            ckAll.Text = "选择所有";
            ckAll.UseVisualStyleBackColor = true;
            ckAll.CheckedChanged += ckAll_CheckedChanged;
            // 
            // lbTo
            // 
            lbTo.AutoSize = true;
            lbTo.Location = new Point(40, 75);
            lbTo.Name = "lbTo";
            lbTo.Size = new Size(20, 17);
            lbTo.TabIndex = 115;
            lbTo.Text = "到";
            // 
            // rbSelectTime
            // 
            rbSelectTime.AutoSize = true;
            rbSelectTime.Location = new Point(22, 42);
            rbSelectTime.Name = "rbSelectTime";
            rbSelectTime.Size = new Size(38, 21);
            rbSelectTime.TabIndex = 112;
            rbSelectTime.Text = "从";
            rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // rbAllData
            // 
            rbAllData.AutoSize = true;
            rbAllData.Checked = true;
            rbAllData.Location = new Point(23, 15);
            rbAllData.Name = "rbAllData";
            rbAllData.Size = new Size(74, 21);
            rbAllData.TabIndex = 107;
            rbAllData.TabStop = true;
            rbAllData.Text = "所有数据";
            rbAllData.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            panel2.BorderStyle = BorderStyle.FixedSingle;
            panel2.Controls.Add(btnExport);
            panel2.Controls.Add(btnWriteMeter);
            panel2.Controls.Add(btnStop);
            panel2.Controls.Add(btnReadMeter);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(1093, 55);
            panel2.TabIndex = 0;
            // 
            // btnExport
            // 
            btnExport.Image = Properties.Resources.excel;
            btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            btnExport.Location = new Point(249, 11);
            btnExport.Name = "btnExport";
            btnExport.Size = new Size(113, 37);
            btnExport.TabIndex = 33;
            btnExport.Text = "导 出";
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += btnExport_Click;
            // 
            // btnWriteMeter
            // 
            btnWriteMeter.Image = Properties.Resources.png_1130;
            btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            btnWriteMeter.Location = new Point(525, 11);
            btnWriteMeter.Name = "btnWriteMeter";
            btnWriteMeter.Size = new Size(113, 37);
            btnWriteMeter.TabIndex = 32;
            btnWriteMeter.Text = "编程";
            btnWriteMeter.UseVisualStyleBackColor = true;
            btnWriteMeter.Visible = false;
            btnWriteMeter.Click += btnWriteMeter_Click;
            // 
            // btnStop
            // 
            btnStop.Image = Properties.Resources.stop2;
            btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            btnStop.Location = new Point(130, 11);
            btnStop.Name = "btnStop";
            btnStop.Size = new Size(113, 37);
            btnStop.TabIndex = 25;
            btnStop.Text = "停止";
            btnStop.UseVisualStyleBackColor = true;
            btnStop.Click += btnStop_Click;
            // 
            // btnReadMeter
            // 
            btnReadMeter.Image = Properties.Resources.reading1;
            btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            btnReadMeter.Location = new Point(11, 11);
            btnReadMeter.Name = "btnReadMeter";
            btnReadMeter.Size = new Size(113, 37);
            btnReadMeter.TabIndex = 24;
            btnReadMeter.Text = "抄表";
            btnReadMeter.UseVisualStyleBackColor = true;
            btnReadMeter.Click += btnReadMeter_Click;
            // 
            // gbAll
            // 
            gbAll.Controls.Add(panel4);
            gbAll.Dock = DockStyle.Fill;
            gbAll.Location = new Point(0, 55);
            gbAll.Name = "gbAll";
            gbAll.Size = new Size(1093, 574);
            gbAll.TabIndex = 1;
            gbAll.TabStop = false;
            // 
            // panel1
            // 
            panel1.Controls.Add(gbAll);
            panel1.Controls.Add(panel2);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(1093, 629);
            panel1.TabIndex = 4;
            // 
            // Index
            // 
            Index.HeaderText = "No.";
            Index.Name = "Index";
            Index.Width = 60;
            // 
            // EventName
            // 
            EventName.HeaderText = "事件";
            EventName.Name = "EventName";
            EventName.Width = 200;
            // 
            // BeginTime
            // 
            BeginTime.HeaderText = "发生时间";
            BeginTime.Name = "BeginTime";
            BeginTime.Width = 160;
            // 
            // EndTime
            // 
            EndTime.HeaderText = "结束时间";
            EndTime.Name = "EndTime";
            EndTime.Width = 160;
            // 
            // Data
            // 
            dataGridViewCellStyle6.WrapMode = DataGridViewTriState.True;
            Data.DefaultCellStyle = dataGridViewCellStyle6;
            Data.HeaderText = "数据";
            Data.Name = "Data";
            Data.Visible = false;
            Data.Width = 200;
            // 
            // OtherEventData
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.White;
            Controls.Add(panel1);
            Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            Name = "OtherEventData";
            Size = new Size(1093, 629);
            Load += NormalEventData_Load;
            ((ISupportInitialize)dataGridView1).EndInit();
            panel4.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel6.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            panel2.ResumeLayout(false);
            gbAll.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);

        }
    }
}
