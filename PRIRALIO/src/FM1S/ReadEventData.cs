/*
 * Reads up to five kinds of event records from a meter over a serial port and lists them in a
 * grid, one group of rows per checked box. Clicking Read disables the button and starts a timer,
 * and its tick clears the grid and starts a BackgroundWorker. The worker reads port and address
 * settings from sys.cfg, builds a Protocol, performs the handshake, then Invokes DataToDgv on the
 * UI thread. DataToDgv looks up each checked event's command in Command_IEC_L, sends it, and hands
 * the reply to DisplayEventInGrid for parsing. The port is reset and closed in the worker's
 * finally, and RunWorkerCompleted re-enables the button.
 */
#region Using directives
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using IniFiles;
using Database;
using Protocol;
using System.Threading;
using System.Text.RegularExpressions;


#endregion


namespace PRIRALIO.FM1S
{
    public class ReadEventData : UserControl
    {
        /// <summary>
        /// Stored as Form but cast back to Main_FM1S at every log write; the constructor only
        /// accepts Main_FM1S, so those casts hold.
        /// </summary>
        private Form main;//主窗体
        private Panel panel2;
        private Button btnReadMeter;
        private GroupBox gbAll;
        private Panel panel1;
        private Button btnExport;
        private Button btnStop;
        private DataGridView dataGridView1;
        private Language lang = new Language();//当前类支持多语言        
        private FormatData format = new FormatData();//数据格式化类
        private Button button1;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private Panel panel3;
        private ProgressBar progressBar1;
        private bool stop = false;
        /// <summary>
        /// Queried in DataToDgv for the Command_IEC_L row of each checked event.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Meter type read from sys.cfg on Load; used only to look up MeterProtocol.
        /// </summary>
        private string MeterKind = "";
        private int MeterProtocol = 0;
        /// <summary>
        /// Row most recently added to dataGridView2, set by each Rows.Add in DisplayEventInGrid and
        /// used to fill that row's cells.
        /// </summary>
        private int rowindex = 0;
        /// <summary>
        /// Matches strings made only of one or more ASCII digits; decides whether the count field
        /// is shown as a number or as raw text.
        /// </summary>
        private Regex r = new Regex("^[0-9]{1,}$");//正则表达式 
        private DataGridViewTextBoxColumn Index;
        private DataGridViewTextBoxColumn Time;
        private DataGridViewTextBoxColumn Event;
        private DataGridViewTextBoxColumn ImportActiveEnergy;
        private DataGridViewTextBoxColumn ExportActiveEnergy;
        private Panel panel4;
        private SplitContainer splitContainer1;
        private GroupBox groupBox1;
        private CheckBox ckBroadCast;
        private CheckBox ckProgram;
        private CheckBox ck磁场;
        private CheckBox ckReverseCurrent;
        private CheckBox ckDiaodian;
        private DataGridView dataGridView2;
        private CheckBox ckAll;
        private DataGridViewTextBoxColumn EnvetIndex;
        private DataGridViewTextBoxColumn startTime;
        private DataGridViewTextBoxColumn EndTime;
        private DataGridViewTextBoxColumn Count;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        MyDlg dlg = new MyDlg();

        public ReadEventData(Main_FM1S m, bool canread)
        {
            // Must run first so that btnReadMeter and the other controls exist before they are
            // touched.
            InitializeComponent();

            main = m;
            // canread decides whether a read can be started from this control at all.
            btnReadMeter.Enabled = canread;
        }


        /// <summary>
        /// 多语言设置控件的显示文本
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("EventData");
            button1.Text = lang.GetLanguage("Clear");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnStop.Text = lang.GetLanguage("Stop");
            btnExport.Text = lang.GetLanguage("Export");
            // ckAll shares the EventData caption with the control title and the first
            // dataGridView2 header.
            this.ckAll.Text = lang.GetLanguage("EventData");
            this.ckDiaodian.Text = lang.GetLanguage("Poweroff");
            this.ckReverseCurrent.Text = lang.GetLanguage("ReverseCurrent");
            this.ck磁场.Text = lang.GetLanguage("MagneticInfluence");
            this.ckProgram.Text = lang.GetLanguage("Programming");
            this.ckBroadCast.Text = lang.GetLanguage("IECLCmd442");
            // Columns are addressed by position, so these indices follow the AddRange order in
            // InitializeComponent.
            this.dataGridView1.Columns[0].HeaderText = lang.GetLanguage("Index");
            this.dataGridView1.Columns[1].HeaderText = lang.GetLanguage("Time");
            this.dataGridView1.Columns[2].HeaderText = lang.GetLanguage("Event");
            this.dataGridView1.Columns[3].HeaderText = lang.GetLanguage("Total import active energy(kWh)");
            this.dataGridView1.Columns[4].HeaderText = lang.GetLanguage("Total export active energy(kWh)");
            this.dataGridView2.Columns[0].HeaderText = lang.GetLanguage("EventData");//事件记录
            this.dataGridView2.Columns[1].HeaderText = lang.GetLanguage("BeginTime");//起始时间
            this.dataGridView2.Columns[2].HeaderText = lang.GetLanguage("EndTime");//结束时间
            this.dataGridView2.Columns[3].HeaderText = lang.GetLanguage("Counts");//次数

        }
        /// <summary>
        /// 加载语言
        /// </summary>
        private void NormalEventData_Load(object sender, EventArgs e)
        {
            // The delegates are wired on Load and must be set before the worker calls Invoke on
            // them.
            DelWriteToRichBox += new delToRichedit(WriteToRichedit);
            delDataToDgv += new DelDataToDgv(DataToDgv);

            GetLocalLanguage();
            // sys.cfg in the application folder holds the meter type read here and the port
            // settings read in DoWork.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            // The protocol number chosen here is passed to every Protocol built in DoWork.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
        }

        /// <summary>
        /// The button stays disabled until RunWorkerCompleted turns it back on, so a second read
        /// cannot start early.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (!backgroundWorker1.IsBusy)
            {
                btnReadMeter.Enabled = false;
                // The read starts on the next timer tick rather than here; timer1_Tick turns the
                // timer off and launches the worker.
                timer1.Enabled = true;
            }
        }
        /// <summary>
        /// 在DataGridView中添加事件
        /// </summary>
        /// <param name="s"></param>
        /// <param name="checkName"></param>
        private void DisplayEventInGrid(string s,String checkName)
        {
            // Number of records per event kind in the 126-character reply.
            int blockCount = 5;
            // Ten 12-character stamps: five start/end pairs.
            String[] strLine = new String[10];

            // 1-based slot of the newest of the five records. It must be 1 to 5 so that 2 *
            // (lastBlockNum - 1) + 1 stays inside strLine.
            int lastBlockNum = 0;
            //正常：前120位是5组起止时间（每个时间12位），第121-122位是5条记录中最后一条记录的位置，后面4位是总次数
            //只有12位时，只能读到最近一次的记录

            if (s.Length == 126)
            {
                try
                {
                    // Even entries are start times and odd entries are end times of the same
                    // record.
                    for (int i = 0; i < 10; i++)
                    {
                        // Stamp i covers characters 12*i to 12*i+11, so i = 3 covers 36 to 47.
                        strLine[i] = s.Substring(12 * i, 12);
                    }

                    // Characters 120 and 121 give the newest slot; a non-numeric pair throws here
                    // and is handled by the outer catch before any row is added.
                    lastBlockNum = Convert.ToInt32(s.Substring(120, 2));                   
                    
                    // Zero means the meter holds no records of this kind, so nothing is added, not
                    // even the blank separator row.
                    if (lastBlockNum == 0)
                        return;

                    // Position in strLine of the current pair's start stamp; the end stamp is at
                    // index + 1.
                    int index = 0;
                    for (int i = 0; i < blockCount; i++)
                    {
                        // DataToDgv runs on the UI thread through Invoke. DoEvents lets a Stop
                        // click be handled while records are still being added.
                        Application.DoEvents();

                        // Rows come out newest first. With lastBlockNum = 3, the pairs shown are
                        // 3, 2, 1, 5, 4, read from strLine indices 4/5, 2/3, 0/1, 8/9 and 6/7.
                        rowindex = dataGridView2.Rows.Add();//添加一行


                        #region OldCode
                        // A bad slot only loses its own row. The loop goes on with the next slot.
                        try
                        {
                            // Only the first row of an event carries its name and total count. The
                            // other four rows show times only.
                            if (i == 0)
                            {
                                dataGridView2.Rows[rowindex].Cells["EnvetIndex"].Value = checkName;
                                // The count is the last four characters; "0012" passes the digit
                                // test and shows as 12, while text such as "00A2" is shown as it
                                // is.
                                if (r.IsMatch(s.Substring(122, 4)))
                                    dataGridView2.Rows[rowindex].Cells["Count"].Value = Convert.ToDouble(s.Substring(122));
                                else
                                    dataGridView2.Rows[rowindex].Cells["Count"].Value = s.Substring(122);
                            }

                            // For slot 3, index = 4, so strLine[4] is the start and strLine[5] the
                            // end.
                            index = 2 * (lastBlockNum - 1);
                            // Each 12-character stamp in yyyyMMddHHmm order is shown as yyyy/MM/dd
                            // HH:mm.
                            dataGridView2.Rows[rowindex].Cells["startTime"].Value =
                                strLine[index].Substring(0, 4)
                                + "/" + strLine[index].Substring(4, 2)
                                + "/" + strLine[index].Substring(6, 2)
                                + " " + strLine[index].Substring(8, 2)
                                + ":" + strLine[index].Substring(10, 2);
                            dataGridView2.Rows[rowindex].Cells["EndTime"].Value =
                                strLine[index + 1].Substring(0, 4)
                                + "/" + strLine[index + 1].Substring(4, 2)
                                + "/" + strLine[index + 1].Substring(6, 2)
                                + " " + strLine[index + 1].Substring(8, 2)
                                + ":" + strLine[index + 1].Substring(10, 2);
                            // Making the new row current scrolls the grid so the latest row stays
                            // in view while rows are added.
                            dataGridView2.CurrentCell = dataGridView2.Rows[rowindex].Cells["EnvetIndex"];


                            // Steps back one slot, wrapping from 1 to 5, so all five slots are
                            // visited once.
                            if (lastBlockNum == 1)
                            {
                                lastBlockNum = 5;
                            }
                            else
                                lastBlockNum--;
                        }
                        catch(Exception ex)
                        {
                            // Shows the error for this slot; the row already added stays, possibly
                            // with blank time cells.
                            MessageBox.Show(ex.Message);
                        }
                        #endregion

                    }
                    //添加一个空行
                    dataGridView2.Rows.Add();
                }
                catch (Exception ex)
                {
                    // Errors outside a single slot, such as an unparsable slot number, end this
                    // event's display after one message.
                    MessageBox.Show(ex.Message);
                }
            }
            else if (s.Length == 12)        //只能读到最近一次的记录
            {
                try
                {
                    // Only one stamp is present, so only the start time is filled; EndTime and
                    // Count stay empty and no blank separator row follows.
                    rowindex = dataGridView2.Rows.Add();

                    dataGridView2.Rows[rowindex].Cells["EnvetIndex"].Value = checkName;

                    dataGridView2.Rows[rowindex].Cells["startTime"].Value =

                        s.Substring(0, 4)
                        + "/" + s.Substring(4, 2)
                        + "/" + s.Substring(6, 2)
                        + " " + s.Substring(8, 2)
                        + ":" + s.Substring(10, 2);
                    dataGridView2.CurrentCell = dataGridView2.Rows[rowindex].Cells["EnvetIndex"];
                    // Pumps pending messages, as the long-format loop does, between events.
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                // Replies of any other length are ignored without a message.
                return;
            }
        }
        #region 按钮事件
        /// <summary>
        /// Exports exactly what dataGridView2 holds, including the blank separator rows between
        /// events.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView2);
            }
            finally
            {
                // Restores the cursor even when the export throws.
                this.Cursor = Cursors.Default;
            }
        }
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only requests cancellation; DataToDgv checks the flag between events, so the read in
            // progress completes first.
            if (backgroundWorker1.IsBusy) backgroundWorker1.CancelAsync();
        }

        #endregion

        private void button1_Click(object sender, EventArgs e)
        {
            // Clears both grids; nothing is sent to the meter.
            dataGridView1.Rows.Clear();
            dataGridView2.Rows.Clear();
        }
        /// <summary>
        /// timer
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabled first so the timer fires only once per click.
            timer1.Enabled = false;

            // A second check covers the case where a read is still running when the tick arrives.
            if (!backgroundWorker1.IsBusy)
            {
                // Clears the previous results before a new read.
                dataGridView2.Rows.Clear();
                // Returns at once; DoWork runs on a worker thread and RunWorkerCompleted fires
                // when it ends.
                backgroundWorker1.RunWorkerAsync();
            }
        }
        /// <summary>
        /// 抄表
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Settings are read fresh on every run, so edits to sys.cfg apply to the next read
            // without reloading the control.
            IniFiles.IniFiles myIniFile = new IniFiles.IniFiles();
            myIniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Defaults: COM1 at 1200 baud when the keys are absent.
            string commname = myIniFile.ReadStrValue("COM", "COM", "COM1");
            // A non-numeric value throws here, outside the try, so the finally below does not run;
            // BackgroundWorker passes the exception to RunWorkerCompleted as e.Error.
            int baudrate = Convert.ToInt32(myIniFile.ReadStrValue("COM", "BaudRate", "1200"));
            // Both timing values are passed unchanged to the Protocol; defaults are 200 and 1500.
            int SleeppingTime = Convert.ToInt32(myIniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(myIniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loops = Convert.ToUInt32(myIniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            // A new Protocol per run, built for the protocol number found on Load.
            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(myIniFile.ReadStrValue("COM", "RS485", "False"));

            string meterno = myIniFile.ReadStrValue("Config", "MeterNo", "");
            // PriAddr falls back to 17 when the key is absent.
            string priaddr = myIniFile.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = myIniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = myIniFile.ReadStrValue("Config", "Password", "");
            protocol.Password_IEC62056 = myIniFile.ReadStrValue("Config", "Password_IEC62056", "");

            protocol.SetCom(commname, baudrate);
            // Pads single-digit addresses to two characters, e.g. "7" becomes "07".
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            protocol.MeterAddr = meteraddr;
            protocol.EK = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;

            string strError = "";
            FormatData format = new FormatData();
            try
            {
                // Invoke runs the log call on the UI thread and blocks the worker until it
                // returns; this writes the ShakeHand line ending in "...".
                this.Invoke(DelWriteToRichBox, new Object[] { "ShakeHand", true, protocol});//写入日志框 
                // On handshake failure the return still passes through finally, so the meter is
                // reset and the port closed.
                if (!protocol.ShakingHand(ref strError))
                {
                    // With bSuccess false, WriteToRichedit logs the protocol's error key in red
                    // and opens an error dialog before the worker returns.
                    this.Invoke(DelWriteToRichBox, new Object[] { "Failure", false, protocol });//当bSuccess==false，提供protocol作为RichedText错误信息输出                 
                    return;
                }
                else
                {
                    this.Invoke(DelWriteToRichBox, new Object[] { "Success", true,protocol });//若握手成功，输出"Success"。
                }


                // Blocks the worker until every checked event has been read on the UI thread. The
                // port stays open until then.
                this.Invoke(delDataToDgv, new Object[] { protocol });
            }
            finally
            {
                // Runs on every exit path, after success, failure or an exception.
                protocol.ResetMeter();
                // Closed only after ResetMeter, so the reset goes out on the still-open port.
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 读取CheckBox.Checked=true的几项事件数据显示在DataGridView
        /// </summary>
        /// <param name="protocol"></param>
        private void DataToDgv(Protocol.Protocol protocol)
        {
            // Cleared again on the UI thread; together with the clear in timer1_Tick the grid ends
            // up holding only this run's rows.
            dataGridView2.Rows.Clear();
            string s = string.Empty;

            // Filled by the switch from the checked box's Tag; unchecked boxes never reach the
            // query.
            string strCmdID = string.Empty;
            string itemName = string.Empty;


            #region OldCode
            //当CheckBox处于Checked=true时，将该CheckBox.Tag所包含的CmdID，
            //和CheckBox.Text所包含的事件名称作为参数。
            for (int i = 0; i < 5; i++)
            {
                // Events are always read in this fixed order: power loss, reverse current,
                // magnetic, programming, broadcast. Unchecked boxes are skipped by continue.
                switch (i)
                {
                    case 0:
                        if (ckDiaodian.Checked)
                        {
                            // The Tag set in the designer holds the CmdID key into Command_IEC_L.
                            // Its Obis column becomes the meter command.
                            strCmdID = ckDiaodian.Tag.ToString();
                            itemName = ckDiaodian.Text;
                        }
                        else continue;
                        break;
                    case 1:
                        if (ckReverseCurrent.Checked)
                        {
                            strCmdID = ckReverseCurrent.Tag.ToString();
                            itemName = ckReverseCurrent.Text;
                        }
                        else continue;
                        break;
                    case 2:
                        if (ck磁场.Checked)
                        {
                            strCmdID = ck磁场.Tag.ToString();
                            itemName = ck磁场.Text;
                        }
                        else continue;
                        break;
                    case 3:
                        if (ckProgram.Checked)
                        {
                            strCmdID = ckProgram.Tag.ToString();
                            itemName = ckProgram.Text;
                        }
                        else continue;
                        break;
                    case 4:
                        if (ckBroadCast.Checked)
                        {
                            strCmdID = ckBroadCast.Tag.ToString();
                            itemName = ckBroadCast.Text;
                        }
                        else continue;
                        break;
                    default:
                        break;

                }


                
                // Tags are the numeric strings set in the designer, 433 to 437, so the query
                // becomes for example Select * From Command_IEC_L Where CmdID=433.
                s = "Select * From Command_IEC_L Where CmdID={0}";
                try
                {
                    
                    s = string.Format(s, strCmdID);
                    DataTable dt = database.GetTable(s);
                    // With no command row the remaining checked events are skipped, not just this
                    // one.
                    if (dt.Rows.Count == 0) return;
                    // Set before each Read, so every event is read with its own Obis value.
                    protocol.MeterCmd = dt.Rows[0]["Obis"].ToString();
                    ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventRecord")+"...");
                    // Pumps messages so a Stop click can set CancellationPending before the next
                    // read is sent.
                    Application.DoEvents();
                    // Cancellation is checked only between events, so a read already sent runs to
                    // the end.
                    if (backgroundWorker1.CancellationPending)
                    {
                        return;
                    }
                    // Runs on the UI thread, because DataToDgv is reached through Invoke; the form
                    // stays unresponsive until Read returns.
                    s = protocol.Read();
                    // A failed read ends the whole pass after logging the error. Later checked
                    // events are not read.
                    if (s == "" || s == null)
                    {
                        ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // Adds this event's rows to dataGridView2 under the checkbox's caption.
                    DisplayEventInGrid(s, itemName);
                    ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                catch (Exception ex)
                {
                    // An exception stops only the current event. The loop goes on to the next
                    // checked box.
                    MessageBox.Show(ex.Message);
                }
            }
            #endregion
        }

        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends, by return or by exception; re-enabling here
        /// pairs with the disable in btnReadMeter_Click.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            btnReadMeter.Enabled = true;
            // Carries an exception thrown from DoWork, such as a bad number in sys.cfg, since
            // DoWork itself does not catch it.
            if (e.Error != null)
                MessageBox.Show(e.Error.Message);
        }

        /// <summary>
        /// Assigned on Load; DoWork's Invoke calls pass three arguments matching this signature.
        /// </summary>
        private delToRichedit DelWriteToRichBox = null;
        delegate void delToRichedit(String ContentStr, bool bSuccess, Protocol.Protocol protocol);//写日志代理
        /// <summary>
        /// Reached only through Invoke from DoWork, so it runs on the UI thread; protocol is read
        /// only on failure, for its ReturnErrorInfo key.
        /// </summary>
        private void WriteToRichedit(String ContentStr, bool bSuccess, Protocol.Protocol protocol)
        {
            // "Success" ends the log line. Other texts end with "..." so the next message
            // continues on the same line.
            if (bSuccess)                   
            {
                if (ContentStr == "Success")    //若协议访问握手函数返回true，输出"Success"。
                    ((Main_FM1S)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage(ContentStr) + "\r");
                else
                    ((Main_FM1S)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage(ContentStr) + "...");
            }
            else
            {
                ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                // A failure is both logged in red and shown in a dialog.
                dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
            }

        }


        /// <summary>
        /// Assigned on Load; DoWork invokes it with the open Protocol after a successful handshake.
        /// </summary>
        private DelDataToDgv delDataToDgv = null;
        delegate void DelDataToDgv(Protocol.Protocol protocol);

        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // ckAll is in this group too. Setting it to its own value fires no CheckedChanged, so
            // this does not recurse. Hidden boxes are left unchanged.
            foreach(Control ctrl in groupBox1.Controls)
            {
                CheckBox chkItem= ctrl as CheckBox;
                // Single boxes have no handler of their own, so ticking them one by one never
                // changes ckAll.
                if ((chkItem != null)&&(chkItem.Visible))
                    chkItem.Checked = this.ckAll.Checked;
            }
        }

        /// <summary>
        /// components holds timer1, so disposing it stops the timer; the child controls are
        /// disposed by base.Dispose.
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
        /// Builds the layout. The checkbox Tag values set here are the CmdID keys DataToDgv
        /// queries, and the dataGridView2 column Names are the keys DisplayEventInGrid uses to
        /// reach cells.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            this.panel2 = new Panel();
            this.button1 = new Button();
            this.btnStop = new Button();
            this.btnExport = new Button();
            this.btnReadMeter = new Button();
            this.gbAll = new GroupBox();
            this.panel4 = new Panel();
            this.splitContainer1 = new SplitContainer();
            this.groupBox1 = new GroupBox();
            this.ckAll = new CheckBox();
            this.ckBroadCast = new CheckBox();
            this.ckProgram = new CheckBox();
            this.ck磁场 = new CheckBox();
            this.ckReverseCurrent = new CheckBox();
            this.ckDiaodian = new CheckBox();
            this.dataGridView2 = new DataGridView();
            this.dataGridView1 = new DataGridView();
            this.Index = new DataGridViewTextBoxColumn();
            this.Time = new DataGridViewTextBoxColumn();
            this.Event = new DataGridViewTextBoxColumn();
            this.ImportActiveEnergy = new DataGridViewTextBoxColumn();
            this.ExportActiveEnergy = new DataGridViewTextBoxColumn();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.progressBar1 = new ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.EnvetIndex = new DataGridViewTextBoxColumn();
            this.startTime = new DataGridViewTextBoxColumn();
            this.EndTime = new DataGridViewTextBoxColumn();
            this.Count = new DataGridViewTextBoxColumn();
            this.panel2.SuspendLayout();
            this.gbAll.SuspendLayout();
            this.panel4.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(883, 49);
            this.panel2.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Image = PRIRALIO.Properties.Resources.drop;
            this.button1.ImageAlign = ContentAlignment.MiddleLeft;
            this.button1.Location = new Point(320, 12);
            this.button1.Name = "button1";
            this.button1.Size = new Size(97, 26);
            this.button1.TabIndex = 27;
            this.button1.Text = "Clear";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(114, 12);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(97, 26);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(217, 12);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(97, 26);
            this.btnExport.TabIndex = 26;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 12);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(97, 26);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.panel4);
            this.gbAll.Dock = DockStyle.Fill;
            this.gbAll.Location = new Point(0, 49);
            this.gbAll.Name = "gbAll";
            this.gbAll.Size = new Size(883, 564);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer1);
            this.panel4.Controls.Add(this.dataGridView1);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(3, 17);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(877, 544);
            this.panel4.TabIndex = 107;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView2);
            this.splitContainer1.Size = new Size(877, 544);
            this.splitContainer1.SplitterDistance = 140;
            this.splitContainer1.TabIndex = 107;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckAll);
            this.groupBox1.Controls.Add(this.ckBroadCast);
            this.groupBox1.Controls.Add(this.ckProgram);
            this.groupBox1.Controls.Add(this.ck磁场);
            this.groupBox1.Controls.Add(this.ckReverseCurrent);
            this.groupBox1.Controls.Add(this.ckDiaodian);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(140, 544);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Location = new Point(9, 0);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new Size(72, 16);
            this.ckAll.TabIndex = 5;
            this.ckAll.Text = "事件记录";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new EventHandler(this.ckAll_CheckedChanged);
            // 
            // ckBroadCast
            // 
            this.ckBroadCast.AutoSize = true;
            this.ckBroadCast.Location = new Point(19, 166);
            this.ckBroadCast.Name = "ckBroadCast";
            this.ckBroadCast.Size = new Size(96, 16);
            this.ckBroadCast.TabIndex = 4;
            this.ckBroadCast.Tag = "437";
            this.ckBroadCast.Text = "广播对时记录";
            this.ckBroadCast.UseVisualStyleBackColor = true;
            // 
            // ckProgram
            // 
            this.ckProgram.AutoSize = true;
            this.ckProgram.Location = new Point(19, 133);
            this.ckProgram.Name = "ckProgram";
            this.ckProgram.Size = new Size(72, 16);
            this.ckProgram.TabIndex = 3;
            this.ckProgram.Tag = "436";
            this.ckProgram.Text = "编程记录";
            this.ckProgram.UseVisualStyleBackColor = true;
            // 
            // ck磁场
            // 
            this.ck磁场.AutoSize = true;
            this.ck磁场.Location = new Point(19, 99);
            this.ck磁场.Name = "ck磁场";
            this.ck磁场.Size = new Size(72, 16);
            this.ck磁场.TabIndex = 2;
            this.ck磁场.Tag = "435";
            this.ck磁场.Text = "磁场影响";
            this.ck磁场.UseVisualStyleBackColor = true;
            // 
            // ckReverseCurrent
            // 
            this.ckReverseCurrent.AutoSize = true;
            this.ckReverseCurrent.Location = new Point(19, 65);
            this.ckReverseCurrent.Name = "ckReverseCurrent";
            this.ckReverseCurrent.Size = new Size(72, 16);
            this.ckReverseCurrent.TabIndex = 1;
            this.ckReverseCurrent.Tag = "434";
            this.ckReverseCurrent.Text = "电流反向";
            this.ckReverseCurrent.UseVisualStyleBackColor = true;
            // 
            // ckDiaodian
            // 
            this.ckDiaodian.AutoSize = true;
            this.ckDiaodian.Location = new Point(19, 30);
            this.ckDiaodian.Name = "ckDiaodian";
            this.ckDiaodian.Size = new Size(72, 16);
            this.ckDiaodian.TabIndex = 0;
            this.ckDiaodian.Tag = "433";
            this.ckDiaodian.Text = "掉电记录";
            this.ckDiaodian.UseVisualStyleBackColor = true;
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.dataGridView2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView2.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView2.BackgroundColor = Color.White;
            this.dataGridView2.ColumnHeadersHeight = 30;
            this.dataGridView2.Columns.AddRange(new DataGridViewColumn[] {
            this.EnvetIndex,
            this.startTime,
            this.EndTime,
            this.Count});
            this.dataGridView2.Dock = DockStyle.Fill;
            this.dataGridView2.Location = new Point(0, 0);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.ReadOnly = true;
            this.dataGridView2.RowTemplate.Height = 23;
            this.dataGridView2.Size = new Size(733, 544);
            this.dataGridView2.TabIndex = 0;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = Color.White;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeight = 40;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.Index,
            this.Time,
            this.Event,
            this.ImportActiveEnergy,
            this.ExportActiveEnergy});
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new Font("Consolas", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Location = new Point(464, 126);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.NullValue = "1212";
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = Color.FromArgb(192, 64, 0);
            dataGridViewCellStyle5.SelectionBackColor = Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle5.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(367, 295);
            this.dataGridView1.TabIndex = 106;
            // 
            // Index
            // 
            this.Index.FillWeight = 1.5F;
            this.Index.HeaderText = "No.";
            this.Index.Name = "Index";
            this.Index.ReadOnly = true;
            // 
            // Time
            // 
            this.Time.FillWeight = 3F;
            this.Time.HeaderText = "Time";
            this.Time.Name = "Time";
            this.Time.ReadOnly = true;
            // 
            // Event
            // 
            this.Event.FillWeight = 10F;
            this.Event.HeaderText = "Event";
            this.Event.Name = "Event";
            this.Event.ReadOnly = true;
            // 
            // ImportActiveEnergy
            // 
            this.ImportActiveEnergy.FillWeight = 5F;
            this.ImportActiveEnergy.HeaderText = "Total import active energy (kWh)";
            this.ImportActiveEnergy.Name = "ImportActiveEnergy";
            this.ImportActiveEnergy.ReadOnly = true;
            this.ImportActiveEnergy.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ExportActiveEnergy
            // 
            this.ExportActiveEnergy.FillWeight = 5F;
            this.ExportActiveEnergy.HeaderText = "Total export active energy (kWh)";
            this.ExportActiveEnergy.Name = "ExportActiveEnergy";
            this.ExportActiveEnergy.ReadOnly = true;
            this.ExportActiveEnergy.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(883, 613);
            this.panel1.TabIndex = 4;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.progressBar1);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Location = new Point(0, 601);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(883, 12);
            this.panel3.TabIndex = 2;
            this.panel3.Visible = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = DockStyle.Bottom;
            this.progressBar1.Location = new Point(0, -2);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(883, 14);
            this.progressBar1.TabIndex = 0;
            // 
            // timer1
            // 
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // EnvetIndex
            // 
            this.EnvetIndex.Frozen = true;
            this.EnvetIndex.HeaderText = "Index";
            this.EnvetIndex.Name = "EnvetIndex";
            this.EnvetIndex.ReadOnly = true;
            this.EnvetIndex.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.EnvetIndex.Width = 41;
            // 
            // startTime
            // 
            this.startTime.HeaderText = "StartTime";
            this.startTime.Name = "startTime";
            this.startTime.ReadOnly = true;
            this.startTime.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.startTime.Width = 65;
            // 
            // EndTime
            // 
            this.EndTime.HeaderText = "End Time";
            this.EndTime.Name = "EndTime";
            this.EndTime.ReadOnly = true;
            this.EndTime.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.EndTime.Width = 53;
            // 
            // Count
            // 
            this.Count.HeaderText = "Count";
            this.Count.Name = "Count";
            this.Count.ReadOnly = true;
            this.Count.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Count.Width = 41;
            // 
            // ReadEventData
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ReadEventData";
            this.Size = new Size(883, 613);
            this.Tag = "ReadEventData";
            this.Load += new EventHandler(this.NormalEventData_Load);
            this.panel2.ResumeLayout(false);
            this.gbAll.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
