/*
 * A Windows Forms user control that reads event records from a meter over a serial link, shows
 * them in a grid, and can send an action to the meter for checked events. The Load handler applies
 * the font settings and language texts and puts one entry in the event list. The Read handler
 * opens the port with settings from sys.cfg and performs a handshake. For each checked item it
 * then builds a command from a Command_DLMS_Event row, either for all data or for the picked time
 * range, reads the reply and hands it to DisplayEventInGrid. The Write handler repeats the same
 * setup and sends a fixed action per checked item. Both handlers share the stop flag with the Stop
 * button, and both reset the meter and close the port in a finally block.
 */
namespace PRIRALIO.SELTEVIA
{
    #region

    using PRIRALIO.Properties;
    using Protocol;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// 选中事件数据
    /// </summary>
    public class OtherEventData : UserControl
    {
        #region Fields

        /// <summary>
        ///　数据格式化
        /// </summary>
        private FormatData format = new FormatData();

        /// <summary>
        /// 表格控件
        /// </summary>
        private DataGridView dataGridView1;

        /// <summary>
        /// 面板
        /// </summary>
        private Panel panel4;

        /// <summary>
        /// 面板
        /// </summary>
        private Panel panel2;

        /// <summary>
        /// 抄读按钮
        /// </summary>
        private Button btnReadMeter;

        /// <summary>
        /// 数据dlg
        /// </summary>
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// 数据库
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// 抄表组
        /// </summary>
        private GroupBox gbAll;

        /// <summary>
        /// 面板
        /// </summary>
        private Panel panel1;

        /// <summary>
        ///  主窗体
        /// </summary>
        private Form main;

        /// <summary>
        /// 事件码
        /// </summary>
        private string eventCode = string.Empty;

        /// <summary>
        /// The left panel holds the range controls and the event list, and the right panel holds
        /// the result grid. With FixedPanel set to Panel1, the left side keeps its width when the
        /// control is resized.
        /// </summary>
        private SplitContainer splitContainer1;
        /// <summary>
        /// Read and Write both walk this list by index and act only on checked items, so the order
        /// of the items matters to both handlers.
        /// </summary>
        private CheckedListBox listEvent;
        private Panel panel3;
        private Panel panel6;
        private Panel panel5;
        /// <summary>
        /// When this is checked, Read sends the short all-data request. Otherwise the request
        /// carries the range from dtTimeFrom to dtTimeTo. It starts checked in the designer.
        /// </summary>
        private RadioButton rbAllData;
        private RadioButton rbSelectTime;
        private Label lbTo;
        /// <summary>
        /// Its CheckedChanged handler copies its state to every item in listEvent.
        /// </summary>
        private CheckBox ckAll;
        private Button btnStop;
        private Button btnWriteMeter;
        private Button btnExport;
        /// <summary>
        /// Both pickers show dd/MM/yyyy HH:mm. Only year, month, day, weekday, hour and minute
        /// reach the request, and the rest of each time is sent as zeros.
        /// </summary>
        private DateTimePicker dtTimeTo;
        private DateTimePicker dtTimeFrom;
        /// <summary>
        /// DisplayEventInGrid fills these five columns by position, Cells[0] to Cells[4], while
        /// GetLocalLanguage finds them by Name. Both their order and their names must therefore be
        /// kept.
        /// </summary>
        private DataGridViewTextBoxColumn Index;
        private DataGridViewTextBoxColumn EventName;
        private DataGridViewTextBoxColumn BeginTime;
        private DataGridViewTextBoxColumn EndTime;
        private DataGridViewTextBoxColumn Data;
        /// <summary>
        /// The Stop button sets this flag, and the start of each Read or Write clears it. The loops
        /// test it once per list item.
        /// </summary>
        private bool stop = false;

        /// <summary>
        /// 语言
        /// </summary>
        private Language lang = new Language();

        /// <summary>
        /// 组件容器
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion
        private ComboBox cmbEventCode;

        #region Methods

        /// <summary>
        /// 初始化本地语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // Each text below replaces the designer default with the language table's entry for
            // the given key, so changing a key changes what the user sees.
            this.Text = this.lang.GetLanguage("OtherEvent");

            btnReadMeter.Text = this.lang.GetLanguage("Read");
            this.btnWriteMeter.Text = this.lang.GetLanguage("Write");
            this.rbAllData.Text= this.lang.GetLanguage("AllData");
            this.rbSelectTime.Text= this.lang.GetLanguage("From");
            this.lbTo.Text= this.lang.GetLanguage("To");
            // Columns are looked up by Name. If a column is renamed in the designer, these lookups
            // return null and throw.
            this.dataGridView1.Columns["Index"].HeaderText= this.lang.GetLanguage("Index");
            this.dataGridView1.Columns["EventName"].HeaderText= this.lang.GetLanguage("Event");
            this.dataGridView1.Columns["BeginTime"].HeaderText= this.lang.GetLanguage("BeginTime");
            this.dataGridView1.Columns["EndTime"].HeaderText= this.lang.GetLanguage("EndTime");
            this.dataGridView1.Columns["Data"].HeaderText= this.lang.GetLanguage("Data");
            
            this.ckAll.Text= this.lang.GetLanguage("SelectAll");
            this.btnExport.Text= this.lang.GetLanguage("Export");
            this.btnStop.Text= this.lang.GetLanguage("Stop");
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender">窗体控件</param>
        /// <param name="e">事件</param>
        private void NormalEventData_Load(object sender, EventArgs e)
        {
            ///　加载字体
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Both click handlers open the same sys.cfg in the start folder again, so edits to the
            // file apply on the next Read or Write.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            FontSettingHelper.FontSettings(ini, this);

            // This runs in Load rather than in the constructor, so texts and headers keep their
            // designer values until the control is first loaded.
            this.GetLocalLanguage();

            // This is the only place listEvent gets an item. The text comes from the language
            // table, and the read loop relies on its position.
            this.listEvent.Items.Add(this.lang.GetLanguage("EventData20"));
        }

        /// <summary>
        /// 按钮被单击
        /// </summary>
        /// <param name="sender">窗体控件</param>
        /// <param name="e">事件</param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //  初始化通信串口参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            // A value that is not a number throws here, before the try block. The cursor and port
            // are then left untouched.
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint Loops = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            //  通信类
            global::Protocol.Protocol prot=new global::Protocol.Protocol(3);
            // Convert.ToBoolean accepts True or False in any letter case. Any other text throws
            // here, also before the try block.
            prot.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo, priAddr, meterAddr, password;
            meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            password = ini.ReadStrValue("Config", "Password", "");
            prot.SetCom(COM, baud);
            // PadLeft only widens one-character addresses. For example, "7" becomes "07", an empty
            // MeterAddr becomes "00", and longer values pass through unchanged.
            prot.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            prot.Password = password;
            prot.HLSkey = null;
            prot.SleeppingTime = SleeppingTime;
            prot.WaittingTime = WaittingTime;
            string RevData = string.Empty;
            stop = false;
            FormatData FormatedData = new FormatData();
            try
            {
                // The wait cursor and the disabled Read button are set inside try, so the finally
                // block always restores them. With the button disabled, a click let through by
                // DoEvents below cannot start a second read on the same port.
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // ShakingHand reports success as its result and fills RevData through ref. On
                // failure, that text is used as a language key for the error dialog, and the
                // return still passes through finally.
                if (!prot.ShakingHand(ref RevData))
                {
                    (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(this.lang.GetLanguage(RevData));
                    return;
                }
                (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                string writeCmd = string.Empty;
                string cmd = string.Empty;
                // The grid is only cleared once the handshake has succeeded. After a failed
                // handshake the previous table stays on screen.
                dataGridView1.Rows.Clear();
                // Items are visited in list order. For each checked item the steps are: log it,
                // look up its command row, build the command, read, and show the reply.
                for (int i = 0; i < listEvent.Items.Count; i++)
                {
                    // DoEvents lets a Stop click get through between events. Returning from inside
                    // try still runs the finally block, so the meter is reset and the port is
                    // closed.
                    Application.DoEvents();
                    if (stop) return;
                    if (!listEvent.GetItemChecked(i)) continue;
                    // Every checked item is read as event "20". The list only ever gets its one
                    // entry in the Load handler.
                    eventCode = "20";
                    (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("EventData" + eventCode) + "......");
                    writeCmd = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    writeCmd = string.Format(writeCmd, eventCode);
                    // One DatabaseTool, created when the fields are initialised with
                    // DatabaseFunc.Kind, serves every lookup in both handlers.
                    DataTable commandTable = database.GetTable(writeCmd);
                    // If there is no command row, the event is skipped and its "......" log line
                    // gets no result appended.
                    if (commandTable.Rows.Count == 0) continue;
                    // Only the first matching row is used, and any further rows with the same
                    // EventID are ignored.
                    writeCmd = commandTable.Rows[0]["Obis"].ToString();
                    // The dotted Obis text becomes two hex digits per part. For example,
                    // "0.0.96.11.0.255" gives "0000600B00FF". A part above 255, a part that is not
                    // a number, or an empty Obis makes Convert.ToByte throw, and only the finally
                    // block catches that path.
                    string[] writeCmdArray = writeCmd.Split('.');
                    // writeCmd is reused: it holds the query first, then the dotted Obis text,
                    // then the hex Obis built by the loop below.
                    writeCmd = "";
                    for (int j = 0; j < writeCmdArray.Length; j++)
                        writeCmd += Convert.ToByte(writeCmdArray[j]).ToString("X2");

                    // ClassID is joined on as stored, unlike Obis, so the table must already hold
                    // it in the text form the protocol expects.
                    cmd = commandTable.Rows[0]["ClassID"].ToString() + writeCmd + "0200";
                    // For example, a ClassID of "0007" with the Obis "0.0.96.11.0.255" gives the
                    // all-data command "00070000600B00FF0200".
                    if (rbAllData.Checked)
                        prot.MeterCmd = cmd;
                    else
                    {
                        // Only the From picker feeds beginTime. The To picker is encoded the same
                        // way further down.
                        int year = dtTimeFrom.Value.Year;
                        int month = dtTimeFrom.Value.Month;
                        int day = dtTimeFrom.Value.Day;
                        // DayOfWeek gives Sunday as 0, so the padded "00" becomes "07" and Monday
                        // to Saturday stay "01" to "06". For example, a Sunday gives "07" and a
                        // Wednesday gives "03".
                        string week = string.Format("{0:D}", dtTimeFrom.Value.DayOfWeek).PadLeft(2, '0').Replace("00", "07");
                        // Each field is written as hex. For example, 2024-03-15 10:30 on a Friday
                        // gives "07E8" "03" "0F" "05" "0A" "1E" plus ten zeros. That is 24 hex
                        // digits, or 12 bytes, which must stay in step with the 0C in the "090C"
                        // written ahead of each time.
                        string beginTime =year.ToString("X4")+month.ToString("X2")+day.ToString("X2")
                            +week+dtTimeFrom.Value.Hour.ToString("X2")+dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                        // This uses the same encoding as beginTime, taken from dtTimeTo. An end
                        // that is earlier than the start is sent as it is.
                        year = dtTimeTo.Value.Year;
                        month =dtTimeTo.Value.Month;
                        day = dtTimeTo.Value.Day;
                        week = string.Format("{0:D}", dtTimeTo.Value.DayOfWeek).PadLeft(2, '0').Replace("00", "07");
                        string endTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2")
                            + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                        // The fixed text around the two times is sent as it stands. Only beginTime
                        // and endTime change from one request to the next.
                        string selectPara = "010204020412000809060000010000FF0F02120000090C" + beginTime
                                      + "090C" + endTime + "0100";

                        // A range request ends in "0201" followed by selectPara. An all-data request
                        // ends in "0200" with nothing after it.
                        prot.MeterCmd = commandTable.Rows[0]["ClassID"].ToString() + writeCmd + "0201" + selectPara;
                    }
                    // Read uses the MeterCmd set in this pass, so each event's command replaces
                    // the one from the previous item.
                    RevData = prot.Read();
                    // An empty reply logs the failure and moves on to the next event. Rows from
                    // earlier events stay in the grid.
                    if (RevData == "" || RevData == null)
                    {
                        (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");

                        continue;
                    }
                    (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    // The decoded reply is appended below the rows of earlier events. The event
                    // code passed along chooses how the Data column is formatted.
                    DisplayEventInGrid(RevData, eventCode);
                }
            }
            finally
            {
                // This runs on every exit, including a failed handshake, Stop and exceptions, so
                // the port is never left open by this method.
                prot.ResetMeter();
                // ResetMeter runs before CloseCom, while the port is still open.
                prot.CloseCom();

                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 数据解释到表格
        /// </summary>
        /// <param name="s">数据</param>
        /// <param name="eventCode">事件码</param>
        private void DisplayEventInGrid(string s, string eventCode)
        {
            // This exact reply is treated as having no records and adds no rows.
            if (s == "0100") return;
            // GetDetailData_DLMS turns the raw reply into the '&' and ',' separated text that is
            // split below. The shared format field also does the time formatting further on.
            s = format.GetDetailData_DLMS(s);
            // The decoded text holds records split by '&', and each record holds fields split by
            // ','. Field 0 is the start time, field 1 the end time and field 2 the value.
            string[] des = s.Split('&');
            // One grid row is added per record. An empty decoded text still splits into one
            // record, so it still adds one row.
            for (int i = 0; i < des.Length; i++)
            {
                // Only the first record of each event carries the event name. The rows after it
                // leave that column blank.
                if (i == 0)
                    dataGridView1.Rows.Add("", lang.GetLanguage("EventData" + eventCode));
                else
                    dataGridView1.Rows.Add();
                // Moving the current cell to the newest row scrolls the grid so that row stays in
                // view.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                // For example, a record "A,B,7" for event 20 fills No. with the record number,
                // both time columns from A and B through FormatDateTime, and Data with "Counts=7".
                string[] items = des[i].Split(',');
                // j stops at items.Length and reads items[j - 1]. A record with fewer than three
                // fields fills only the columns it has, and any fields after the third are
                // ignored.
                for (int j = 0; j < items.Length + 1; j++)
                {
                    string item = "";
                    switch (j)
                    {
                        case 0:
                            // Numbering starts again at 1 for each event's reply.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                            break;
                        case 1:
                            // Cells[j + 1] maps j = 1 to BeginTime, j = 2 to EndTime and j = 3 to
                            // Data. Column 1 holds the event name.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j+1].Value = format.FormatDateTime(items[j - 1], true, false);
                            break;
                        case 2:
                            // The end time uses the same FormatDateTime flags as the start time.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = format.FormatDateTime(items[j - 1], true, false);
                            break;
                        case 3:
                            // Event codes other than 20, 24, 30 and 33 leave the Data cell empty.
                            switch (eventCode)
                            {
                                case "24":
                                case "20":
                                    // Events 20 and 24 show the raw third field as a count, with
                                    // no conversion.
                                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = "Counts=" + items[j - 1];
                                    break;
                                case "30":
                                   // The value is stored in hundredths of a volt. For example,
                                   // "23012" shows as "Min=230.12 V". int.Parse throws on text
                                   // that is not a number.
                                   dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value
                                       = "Min=" + ((int.Parse(items[j - 1])) / 100d).ToString()+ " V";
                                   break;
                                case "33":
                                    // Event 33 uses the same hundredths scaling as event 30 but
                                    // with a Max label. For example, "24500" shows as "Max=245 V".
                                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value
                                        = "Max=" + ((int.Parse(items[j - 1])) / 100d).ToString() + " V";
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 解释继电器动作原因
        /// </summary>
        /// <param name="s">数据</param>
        /// <returns>结果</returns>
        private string GetRelayReason(string s)
        {
            string result = "";
            // The text is parsed as hexadecimal into a 16-bit value, so "0003" and "3" both give
            // 3. Text that is not hex, or a value above FFFF, throws.
            switch (Convert.ToUInt16(s, 16))
            {
                // Codes 1 and 3 share the remote disconnect text, and codes 2 and 4 share the
                // remote reconnect text. Zero and any code above 8 fall to the Unknow key.
                case 1:
                case 3:
                    result = this.lang.GetLanguage("remote_disconnect");
                    break;
                case 2:
                case 4:
                    result = this.lang.GetLanguage("remote_reconnect");
                    break;
                case 5:
                    result = this.lang.GetLanguage("manual_reconnect");
                    break;
                case 6:
                    result = this.lang.GetLanguage("manual_disconnect");
                    break;
                case 7:
                    result = this.lang.GetLanguage("local_disconnect");
                    break;
                case 8:
                    result = this.lang.GetLanguage("local_reconnect");
                    break;
                default:
                    result = this.lang.GetLanguage("Unknow");
                    break;
            }
            return result;
        }

        /// <summary>
        /// "全选"复选框事件改变
        /// </summary>
        /// <param name="sender">窗体控件</param>
        /// <param name="e">事件</param>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Every item follows the check box, so clearing it unchecks all events as well.
            for (int i = 0; i < listEvent.Items.Count; i++)
            {
                listEvent.SetItemChecked(i, ckAll.Checked);
            }
        }

        /// <summary>
        /// Handles the Stop button by raising the shared stop flag that the Read and Write loops
        /// test.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            // The flag is only checked between events. A Read or Write already in progress runs
            // until it finishes.
            stop = true;
        }

        /// <summary>
        /// Handles the Write button. It opens and configures the port exactly as Read does, then
        /// for each checked item looks up a command row and sends an action instead of a read,
        /// logging one result per item.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //  初始化通信串口参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint Loops = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            //  通信类
            global::Protocol.Protocol prot = new global::Protocol.Protocol(3);
            prot.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo, priAddr, meterAddr, password;
            meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            password = ini.ReadStrValue("Config", "Password", "");
            prot.SetCom(COM, baud);
            prot.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            prot.Password = password;
            prot.HLSkey = null;
            prot.SleeppingTime = SleeppingTime;
            prot.WaittingTime = WaittingTime;
            string RevData = string.Empty;
            stop = false;
            FormatData FormatedData = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Only the Write button is disabled while this runs, and the finally block enables
                // it again on every exit.
                btnWriteMeter.Enabled = false;

                (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake shows the same dialog as in Read and returns through finally.
                if (!prot.ShakingHand(ref RevData))
                {
                    (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(this.lang.GetLanguage(RevData));
                    return;
                }
                (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                string writeCmd = string.Empty;
                string cmd = string.Empty;
                // A write empties the table even though it adds no rows to it.
                dataGridView1.Rows.Clear();
                for (int i = 0; i < listEvent.Items.Count; i++)
                {
                    Application.DoEvents();
                    // Stop is honoured here the same way as in Read, and the finally block still
                    // resets the meter and closes the port.
                    if (stop) return;
                    if (!listEvent.GetItemChecked(i)) continue;
                    // Item 0 looks up EventID "T0" and item 1 looks up "20". Every checked item
                    // sends the same fixed action.
                    string code = "T0";
                    if (i == 1) code = "20";
                    (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("EventData" + code) + "......");
                    writeCmd = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    writeCmd = string.Format(writeCmd, code);
                    DataTable commandTable = database.GetTable(writeCmd);
                    // An item with no command row is skipped, and no result is logged after its
                    // "......" line.
                    if (commandTable.Rows.Count == 0) continue;
                    writeCmd = commandTable.Rows[0]["Obis"].ToString();
                    string[] writeCmdArray = writeCmd.Split('.');
                    writeCmd = "";
                    for (int j = 0; j < writeCmdArray.Length; j++)
                        writeCmd += Convert.ToByte(writeCmdArray[j]).ToString("X2");

                    // The command ends in "01" where a read ends in "0200". Together with
                    // WriteOrAction = 2, this sends an action rather than a read.
                    cmd = commandTable.Rows[0]["ClassID"].ToString() + writeCmd + "01";
                    prot.WriteOrAction = 2;//0:读取 1:写入 2:动作
                    prot.MeterCmd = cmd;
                    // The same WriteData text goes with every item, so items differ only in the
                    // command row they look up.
                    prot.WriteData = "0F00";
                    // When Write returns false, the error text from ReturnErrorInfo is logged and
                    // the loop moves on to the next checked item.
                    bool result = prot.Write();
                    if (!result)
                    {
                        (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // As in Read, the meter is reset before the port is closed, on every way out of
                // the try block.
                prot.ResetMeter();
                prot.CloseCom();

                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Handles the Export button by passing the grid to ExportFileTool.SaveToExcel under a wait
        /// cursor.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The export takes whatever rows the grid holds at the time of the click.
                ExportFileTool.SaveToExcel(this.dataGridView1);
            }
            finally
            {
                // The cursor is restored even when the export throws. The exception itself is not
                // caught here.
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region Other
        /// <summary>
        /// 构造函数
        /// </summary>
        public OtherEventData(PRIRALIO_SELTEVIA m, bool canread, bool canwrite)
            : base()
        {
            // InitializeComponent must run first, because it creates the buttons set below and
            // wires every event handler, including Load.
            this.InitializeComponent();
            // The constructor only takes PRIRALIO_SELTEVIA, so the "main as PRIRALIO_SELTEVIA" casts
            // in the click handlers get a non-null value.
            this.main = m;
            // The buttons are enabled only from these flags, and nothing in this class changes
            // them afterwards.
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// 窗体被释放
        /// </summary>
        /// <param name="disposing">释放的值</param>
        protected override void Dispose(bool disposing)
        {
            // The container is only disposed when it was created. base.Dispose then disposes the
            // child controls added to this control.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化控件参数
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EventName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BeginTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EndTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Data = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel4 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.listEvent = new System.Windows.Forms.CheckedListBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.lbTo = new System.Windows.Forms.Label();
            this.rbSelectTime = new System.Windows.Forms.RadioButton();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbEventCode = new System.Windows.Forms.ComboBox();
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
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Index,
            this.EventName,
            this.BeginTime,
            this.EndTime,
            this.Data});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.NullValue = "1212";
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView1.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(680, 529);
            this.dataGridView1.TabIndex = 105;
            // 
            // Index
            // 
            this.Index.HeaderText = "No.";
            this.Index.Name = "Index";
            this.Index.Width = 60;
            // 
            // EventName
            // 
            this.EventName.HeaderText = "事件";
            this.EventName.Name = "EventName";
            this.EventName.Width = 200;
            // 
            // BeginTime
            // 
            this.BeginTime.HeaderText = "发生时间";
            this.BeginTime.Name = "BeginTime";
            this.BeginTime.Width = 160;
            // 
            // EndTime
            // 
            this.EndTime.HeaderText = "结束时间";
            this.EndTime.Name = "EndTime";
            this.EndTime.Width = 160;
            // 
            // Data
            // 
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Data.DefaultCellStyle = dataGridViewCellStyle6;
            this.Data.HeaderText = "数据";
            this.Data.Name = "Data";
            this.Data.Width = 200;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 17);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(961, 533);
            this.panel4.TabIndex = 20;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView1);
            this.splitContainer1.Size = new System.Drawing.Size(961, 533);
            this.splitContainer1.SplitterDistance = 276;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 107;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel6);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(272, 529);
            this.panel3.TabIndex = 107;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.listEvent);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 127);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(272, 402);
            this.panel6.TabIndex = 108;
            // 
            // listEvent
            // 
            this.listEvent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listEvent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listEvent.FormattingEnabled = true;
            this.listEvent.Location = new System.Drawing.Point(0, 0);
            this.listEvent.Name = "listEvent";
            this.listEvent.Size = new System.Drawing.Size(272, 402);
            this.listEvent.TabIndex = 106;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.cmbEventCode);
            this.panel5.Controls.Add(this.dtTimeTo);
            this.panel5.Controls.Add(this.dtTimeFrom);
            this.panel5.Controls.Add(this.ckAll);
            this.panel5.Controls.Add(this.lbTo);
            this.panel5.Controls.Add(this.rbSelectTime);
            this.panel5.Controls.Add(this.rbAllData);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(272, 127);
            this.panel5.TabIndex = 107;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(85, 64);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(138, 21);
            this.dtTimeTo.TabIndex = 121;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(85, 37);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 21);
            this.dtTimeFrom.TabIndex = 120;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Location = new System.Drawing.Point(1, 106);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(72, 16);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "选择所有";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(40, 71);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(17, 12);
            this.lbTo.TabIndex = 115;
            this.lbTo.Text = "到";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(24, 39);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(35, 16);
            this.rbSelectTime.TabIndex = 112;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new System.Drawing.Point(23, 15);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(71, 16);
            this.rbAllData.TabIndex = 107;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(967, 49);
            this.panel2.TabIndex = 0;
            // 
            // btnExport
            // 
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(320, 11);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(97, 26);
            this.btnExport.TabIndex = 33;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(114, 11);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 26);
            this.btnWriteMeter.TabIndex = 32;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(217, 11);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 26);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 11);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 26);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.panel4);
            this.gbAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAll.Location = new System.Drawing.Point(0, 49);
            this.gbAll.Name = "gbAll";
            this.gbAll.Size = new System.Drawing.Size(967, 553);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(967, 602);
            this.panel1.TabIndex = 4;
            // 
            // cmbEventCode
            // 
            this.cmbEventCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEventCode.FormattingEnabled = true;
            this.cmbEventCode.Location = new System.Drawing.Point(100, 11);
            this.cmbEventCode.Name = "cmbEventCode";
            this.cmbEventCode.Size = new System.Drawing.Size(160, 20);
            this.cmbEventCode.TabIndex = 122;
            this.cmbEventCode.Visible = false;
            // 
            // OtherEventData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Name = "OtherEventData";
            this.Size = new System.Drawing.Size(967, 602);
            this.Load += new System.EventHandler(this.NormalEventData_Load);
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
        #endregion
    }
}
