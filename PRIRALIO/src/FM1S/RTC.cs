/*
 * Reads a meter's real-time clock and sets it, either from the PC clock or from a date and time
 * the user picks, and can also send a broadcast time set. The read and write handlers load port
 * and addressing settings from sys.cfg and build a protocol object for the protocol number found
 * at load time. They then handshake and run steps in a fixed order; each step looks up a command's
 * OBIS code in the Command_IEC_L table and logs its result to the parent form. A finally block
 * resets the meter and closes the port. A one-second timer keeps the PC clock and weekday boxes
 * current. A daylight-saving editor keeps a grid of up to ten periods alongside a string holding
 * 12 characters per period.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Linq;
using PRIRALIO;
using IniFiles;


namespace PRIRALIO.FM1S
{
    public partial class RTC : UserControl
    {
        /// <summary>
        /// Holds the Main_FM1S passed to the constructor; every log call casts it back to Main_FM1S
        /// to reach WriteLogInRichedit.
        /// </summary>
        Form main;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// Cancel flag checked at the top of each read or write step; both handlers reset it to
        /// false before they start.
        /// </summary>
        bool stop = false;
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Meter type name read from sys.cfg in RTC_Load; MeterProtocol below is derived from it
        /// there, and both handlers use that number to build the protocol object and to pick the
        /// log-label prefix.
        /// </summary>
        string MeterKind = "";
        int MeterProtocol = 0;

        /// <summary>
        /// Only the main form's type is accepted, since the logging calls cast main back to
        /// Main_FM1S; canread and canwrite set the starting enabled state of the two buttons.
        /// </summary>
        public RTC(Main_FM1S m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
           
        }

        /// <summary>
        /// Fills the PC clock box at once so it is not blank before the first tick, then starts a
        /// one-second timer; the timer lives only in a local variable, so nothing here stops it.
        /// </summary>
        private void InitTimer()
        {
            txtSystem.Text = DateTime.Now.ToString("dd\\/MM\\/yyyy HH:mm:ss");

            Timer tmrGetNowBaseTime = new Timer();
            tmrGetNowBaseTime.Interval = 1000;
            tmrGetNowBaseTime.Tick += new EventHandler(TimerDateTimeTick);
            tmrGetNowBaseTime.Start();
        }

        /// <summary>
        /// 当前系统日期时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimerDateTimeTick(object sender, EventArgs e)
        {

            // Refreshes the PC clock text and its weekday label each second; the weekday box first
            // gets a value on the first tick, not in InitTimer.
            txtSystem.Text = DateTime.Now.ToString("dd\\/MM\\/yyyy HH:mm:ss");
            // DayOfWeek runs from 0 for Sunday to 6 for Saturday; replacing '0' with '7' numbers
            // Sunday as 7, so Sunday looks up "Week7" and Monday "Week1".
            string day = ((int)DateTime.Now.DayOfWeek).ToString("D").Replace('0', '7');
            txtPCWeek.Text = lang.GetLanguage("Week"+day);

        }

        /// <summary>
        /// The timer starts first, then the captions and the DST combo list are loaded, then the
        /// meter type; MeterProtocol stays 0 until this handler has run.
        /// </summary>
        private void RTC_Load(object sender, EventArgs e)
        {
            InitTimer();
            GetLocalLanguage();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\" + "sys.cfg";

            // With no MeterKind entry the empty default is passed to the protocol lookup.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
        }
        /// <summary>
        /// Sets localized captions and fills the DST combo. The list field is declared further
        /// down, but its initializer runs before the constructor, so it already exists here. Each
        /// call appends five more entries, and the only call is from RTC_Load.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("RTC");

            //抄表选项
            ckAll.Text = lang.GetLanguage("RTC");
            ckClock.Text = lang.GetLanguage("Clock");

            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            rbSystem.Text = lang.GetLanguage("SystemClock");
            rbCustom.Text = lang.GetLanguage("CustomClock");
            label1.Text = lang.GetLanguage("WriteOnly");
            ckBroadCast.Text = lang.GetLanguage("Broadcast");

            //comboBox
            #region DST setting
            //"DST Settings"
            //add an hour=01
            //Reduce an hour=81
            //add two hours =02
            //Reduce two hours = 82
            //Close = 00
            #endregion

            list.Add(new DSTset(lang.GetLanguage("Add an hour"), "01"));
            list.Add(new DSTset(lang.GetLanguage("Add two hours"), "02"));
            list.Add(new DSTset(lang.GetLanguage("Close"), "00"));
            list.Add(new DSTset(lang.GetLanguage("Reduce an hour"), "81"));
            list.Add(new DSTset(lang.GetLanguage("Reduce two hours"), "82"));

            // The combo shows each entry's ChineseName and returns its two-character Num code as
            // SelectedValue.
            cmbFF.DataSource = list;
            cmbFF.DisplayMember = "ChineseName";
            cmbFF.ValueMember = "Num";
        }
        /// <summary>
        /// Mirrors the RTC master box onto Clock; the change then fires checkNum_count on ckClock,
        /// so the count of ticked boxes stays in step.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            ckClock.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Reads the meter date (command 231) and then its time (command 232) when Clock is ticked,
        /// shows the weekday text, and loads the combined value into the custom clock picker.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\" + "sys.cfg";

            // These settings are converted outside the try, so a non-numeric BaudRate or timing
            // value throws before the button is disabled or the port is set up.
            string strCom = ini.ReadStrValue("COM", "COM", "COM1");
            
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int nSTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string strMeterNO = ini.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string strPass = ini.ReadStrValue("Config", "Password", "");
            protocol.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");
            protocol.SetCom(strCom, baudRate);
            // Both addresses are left-padded to two characters, so a PriAddr of "7" becomes "07";
            // the default is "17".
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNO);
            protocol.Password = strPass;
            protocol.MeterAddr = strMeterAddr;
            protocol.EK = null;
            protocol.SleeppingTime = nSTime;
            protocol.WaittingTime = nWTime;

            string readShakehand = "";
            FormatData format = new FormatData();

            
            try
            {
                // Disabling the button stops a second click from starting another read while
                // Application.DoEvents below lets the UI process input.
                btnReadMeter.Enabled = false;
                //握手
                this.Cursor = Cursors.WaitCursor;
                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // If the handshake fails, the error is logged and shown in a dialog, and the
                // method returns; the finally block still resets the meter and closes the port.
                if (!protocol.ShakingHand(ref readShakehand))
                {
                    ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "("
                        + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");

                    dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
                    return;
                }
                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string cmd = string.Empty;
                string str_Date = string.Empty;
                string str_Time = string.Empty;
                string dtdate = string.Empty;
                // Two passes in fixed order, date then time: the time pass appends to dtdate,
                // which the date pass must have filled first.
                for (int loop = 0; loop < 2; loop++)
                {
                    // Lets pending UI messages run between steps so the stop flag can be raised
                    // and the form repaints during the serial exchange.
                    Application.DoEvents();

                    if (stop)
                        return;

                    int iCmdID = 0;

                    // If Clock is unticked, both passes are skipped and no command is sent after
                    // the handshake. The weekday box is cleared before the date read, so a failed
                    // read leaves it empty.
                    switch (loop)
                    {
                        case 0:
                            if (!ckClock.Checked) continue;
                            iCmdID = 231;
                            txtCustWeek.Text = "";
                            break;
                        case 1:
                            if (!ckClock.Checked) continue;
                            iCmdID = 232;
                            break;
                    }

                    // The log label key is the protocol's command head name followed by the
                    // command id, for example the head name plus "231".
                    string strHead = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
                    ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage(strHead + iCmdID.ToString()) + "......");
                    bool successFORMAT = false;
                    string result = "";

                    // A command id with no table row is skipped silently, leaving the "......" log
                    // line with no result after it.
                    cmd = "Select * From Command_IEC_L Where CmdID={0}";
                    cmd = string.Format(cmd, iCmdID);
                    DataTable table = database.GetTable(cmd);
                    if (table.Rows.Count == 0)
                    {
                        continue;
                    }
                    // The Obis column of the first matching row becomes the command the protocol
                    // sends; protocol.Read returns the reply data, or an empty string or null on
                    // failure.
                    protocol.MeterCmd = table.Rows[0]["Obis"].ToString();
                    cmd = protocol.Read();

                    if (cmd == "" || cmd == null)
                    {
                        ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "("
                            + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    }
                    else
                    {
                        switch (loop)
                        {
                            // The date reply has its first two characters dropped, leaving YYMMDD
                            // plus a two-digit weekday; for example, "2024030502" becomes
                            // "24030502".
                            case 0:
                                //YYMMDD + DOW
                                successFORMAT = FormatDateTime(cmd.Substring(2), true, ref result);

                                if (successFORMAT)
                                {
                                    ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                    // result is "dd/MM/yyyy" plus a space plus the weekday text,
                                    // so characters 0 to 9 are the date and everything from index
                                    // 11 on is the weekday, as in "05/03/2024 " followed by the
                                    // Tuesday label.
                                    txtCustWeek.Text = result.Substring(11);
                                    dtdate = result.Substring(0, 10);
                                }
                                else
                                {
                                    ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("DataError") + "\r");
                                }
                                break;
                            // The time reply is passed whole as hhmmss, for example "140709",
                            // which gives "14:07:09".
                            case 1:
                                //hhmmss
                                successFORMAT = FormatDateTime(cmd, false, ref result);

                                if (successFORMAT)
                                {
                                    ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                    // Joins the two parts into the "dd/MM/yyyy HH:mm:ss" form
                                    // parsed below, for example "05/03/2024 14:07:09".
                                    dtdate += " " + result;
                                }
                                else
                                {
                                    ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("DataError") + "\r");
                                }
                                break;
                        }
                    }
                }

                // If either read failed or was skipped, dtdate lacks its date or time part and the
                // picker keeps its value; a failed read is logged above.
                DateTime clock;
                if (ckClock.Checked && DateTime.TryParseExact(dtdate, "dd/MM/yyyy HH:mm:ss", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out clock)) 
                    dtCustClock.Value = clock;
            }
            finally
            {
                // Runs on every exit, including a failed handshake, a stop or an exception, so the
                // port is closed and the button re-enabled each time.
                protocol.ResetMeter();//保持与红外通讯的连接
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Turns a raw meter date or time into display text in result and returns false on empty or
        /// malformed input. Out-of-range parts are caught because building the DateTime throws, and
        /// any exception here maps to false.
        /// </summary>
        private bool FormatDateTime(string datetime, bool isDate, ref string result)
        {
            result = "";
            string value = "";
            #region【Format datetime】
            value = datetime;
            // An empty reply fails before any Substring, so it never throws here.
            if (datetime == "")
                return false;
            #endregion

            try
            {
                DateTime dt;
                if (isDate)//YYMMDD + DOW
                {
                    // The two-digit year is taken as 20YY, so "24" gives 2024; the month and day
                    // follow, then two weekday digits.
                    int Year = 2000 + Convert.ToInt32(value.Substring(0, 2));
                    int Mon = Convert.ToInt32(value.Substring(2, 2));
                    int day = Convert.ToInt32(value.Substring(4, 2));
                    // A weekday of "00" is read as 7, matching the Sunday numbering used by the PC
                    // weekday box; "02" stays 2.
                    int Week = Convert.ToInt32(value.Substring(6, 2).Replace("00", "07"));

                    // Built only to validate the parts: month 13 or 30 February throws and the
                    // method returns false.
                    dt = new DateTime(Year, Mon, day);
                    result = day.ToString().PadLeft(2, '0') + "/" + Mon.ToString().PadLeft(2, '0') + "/" + Year.ToString().PadLeft(2, '0');
                    result += " " + lang.GetLanguage("Week" + Week.ToString() + " ");

                }
                else //hhmmss
                {
                    // Reads hhmmss; a reply shorter than six characters makes Substring throw,
                    // which returns false.
                    int hour = Convert.ToInt32(datetime.Substring(0, 2));
                    int min = Convert.ToInt32(datetime.Substring(2, 2));
                    int sec = Convert.ToInt32(datetime.Substring(4, 2));

                    // Today's date is used only so the constructor checks that the hour is 0 to 23
                    // and the minutes and seconds are 0 to 59.
                    dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, min, sec);
                    result = hour.ToString().PadLeft(2, '0') + ":" + min.ToString().PadLeft(2, '0') + ":" + sec.ToString().PadLeft(2, '0');
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Writes the meter date (231) and time (232) when Clock is ticked, and then, when
        /// Broadcast is ticked, sends a broadcast time set (442) if the meter's clock is within
        /// five minutes of the PC's.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\" + "sys.cfg";

            string strCom = ini.ReadStrValue("COM", "COM", "COM1");

            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int nSTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);

            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string strMeterNO = ini.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string strPass = ini.ReadStrValue("Config", "Password", "");
            protocol.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");
            protocol.SetCom(strCom, baudRate);
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNO);
            protocol.Password = strPass;
            protocol.MeterAddr = strMeterAddr;
            protocol.EK = null;//与表通讯前得先初始化为NULL,否则可编程参数会全部失败
            protocol.SleeppingTime = nSTime;
            protocol.WaittingTime = nWTime;

            string readShakehand = "";
            FormatData format = new FormatData();

            try
            {
                // Keeps the button disabled while DoEvents runs inside the loop; the finally block
                // re-enables it.
                btnWriteMeter.Enabled = false;
                //握手
                this.Cursor = Cursors.WaitCursor;
                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref readShakehand))
                {
                    ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "("
                        + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");

                    dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
                    return;
                }
                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmd = string.Empty;
                string writedata = string.Empty;
                string broadcast = string.Empty;
                string broad = string.Empty;
                // Runs the preparatory read before any write step; its failure is logged and shown
                // but does not stop the loop below.
                BeforeWrite(protocol);
                // Three steps in fixed order: date, time, broadcast. Each sets iCmdID and
                // writedata, then falls through to the shared lookup and write at the end of the
                // loop.
                for (int loop = 0; loop <3; loop++)
                {
                    Application.DoEvents();

                    if (stop)
                        return;

                    int iCmdID = 0;

                    switch (loop)
                    {
                        case 0:
                            if (!ckClock.Checked) continue;
                            iCmdID = 231;
                            // The system clock is sampled when each step builds its data, so the
                            // date and time written come from separate reads of DateTime.Now.
                            if (rbSystem.Checked)
                            {
                                // Writes yyyyMMdd plus a two-digit weekday with Sunday as 00; for
                                // example, Tuesday 5 March 2024 gives "2024030502".
                                writedata = DateTime.Now.Year.ToString("D4") + DateTime.Now.Month.ToString("D2") + DateTime.Now.Day.ToString("D2")
                                          + ((int)DateTime.Now.DayOfWeek).ToString("D").PadLeft(2, '0');
                            }
                            else
                            {
                                // The ParseExact round trip gives the picker's date at midnight,
                                // which has the same weekday as the picker value; the written data
                                // takes the same yyyyMMdd plus weekday form as the system case.
                                DateTime dt = DateTime.ParseExact(dtCustClock.Value.ToString("yyyyMMdd"), "yyyyMMdd", null);
                                writedata = dtCustClock.Value.ToString("yyyyMMdd") + ((int)dt.DayOfWeek).ToString("D").PadLeft(2, '0');
                            }
                            break;
                        case 1:
                            if (!ckClock.Checked) continue;
                            iCmdID = 232;
                            if (rbSystem.Checked)
                            {
                                writedata = DateTime.Now.Hour.ToString("D2") + DateTime.Now.Minute.ToString("D2") + DateTime.Now.Second.ToString("D2");
                            }
                            else
                            {
                                writedata = dtCustClock.Value.Hour.ToString("D2") + dtCustClock.Value.Minute.ToString("D2") + dtCustClock.Value.Second.ToString("D2");                               
                            }
                            break;
                        // Broadcast step: first reads the meter's date and time back, then checks
                        // them against the PC clock before sending anything.
                        case 2:
                            if (!ckBroadCast.Checked) continue;
                            broadcast = string.Empty;
                            broad = "";
                            // Reads command 231 and then 232 and concatenates the replies into
                            // broad; a failed read is logged and adds nothing.
                            for (int i = 0; i < 2; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        iCmdID = 231;
                                        break;
                                    case 1:
                                        iCmdID = 232;
                                        break;
                                }

                                cmd = "Select * From Command_IEC_L Where CmdID={0}";
                                cmd = string.Format(cmd, iCmdID);
                                DataTable broadTable = database.GetTable(cmd);
                                if (broadTable.Rows.Count == 0)
                                {
                                    continue;
                                }
                                protocol.MeterCmd = broadTable.Rows[0]["Obis"].ToString();
                                cmd = protocol.Read();

                                if (cmd == "" || cmd == null)
                                {
                                    ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "("
                                        + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                                }
                                else
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // Only the first eight characters of the date reply,
                                            // yyyyMMdd, are kept, dropping the weekday digits.
                                            cmd = cmd.Substring(0, 8);
                                            break;                                        
                                    }
                                    broad += cmd;
                                }


                            }
                            // broad must hold 14 characters, yyyyMMddHHmmss, e.g. "20240305" +
                            // "140709". If either read failed it is shorter, and the broadcast is
                            // not sent; a failed read is logged above.
                            if (broad.Length < 14) continue;
                            DateTime date = new DateTime(Convert.ToInt32(broad.Substring(0, 4)), Convert.ToInt32(broad.Substring(4, 2)), Convert.ToInt32(broad.Substring(6, 2)), Convert.ToInt32(broad.Substring(8, 2)), Convert.ToInt32(broad.Substring(10, 2)), Convert.ToInt32(broad.Substring(12, 2))); 
                            TimeSpan ts;
                            ts = DateTime.Now - date;
                            // If the meter clock differs from the PC by more than five minutes
                            // either way, the broadcast is refused with a dialog and the method
                            // returns. For example, a meter at 14:03 against a PC at 14:10 differs
                            // by 7 minutes and is refused.
                            if (Math.Abs(ts.TotalMinutes)>5)
                            {
                                dlg.ErrorDlg(lang.GetLanguage("NotAllowedBroadcast"));
                                return;
                            }
                            iCmdID = 442;
                            // Broadcast data is the PC time to the minute, twelve characters with
                            // no seconds, for example "202403051410".
                            writedata = DateTime.Now.ToString("yyyyMMddHHmm");
                            break;

                    }

                    string strHead = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
                    ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage(strHead + iCmdID.ToString()) + "......");

                    // Shared by all three steps: the Obis of the chosen command id is paired with
                    // writedata; a missing table row skips the step after its label has been
                    // logged.
                    cmd = "Select * From Command_IEC_L Where CmdID={0}";
                    cmd = string.Format(cmd, iCmdID);
                    DataTable table = database.GetTable(cmd);
                    if (table.Rows.Count == 0)
                    {
                        continue;
                    }
                    protocol.MeterCmd = table.Rows[0]["Obis"].ToString();
                    protocol.WriteData = writedata;

                    // The result is logged per step, and a failed step does not stop the later
                    // ones.
                    bool isSuccess = protocol.Write();
                    if (!isSuccess)
                        ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    else
                        ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Runs on every exit, including a refused broadcast or a stop, so the port is
                // always closed.
                protocol.ResetMeter();//保持与红外通讯的连接
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }

        }

        private void dtTime_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets the custom weekday label from the picker date in the same way as
        /// dtCustClock_ValueChanged.
        /// </summary>
        private void dtCustClock_Leave_1(object sender, EventArgs e)
        {
            string v = ((int)dtCustClock.Value.DayOfWeek).ToString("D").PadLeft(2,'0').Replace("00", "07");
           
           txtCustWeek.Text = lang.GetLanguage("Week" + v.Substring(1));
                      
        }

        /// <summary>
        /// Lets only digits, Enter (13) and Backspace (8) through; any other key is marked handled
        /// and never reaches the box.
        /// </summary>
        private void txtKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(Char.IsNumber(e.KeyChar) || e.KeyChar == (char)13 || e.KeyChar == (char)8))
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Only while daylight saving is ticked: turns six digits typed as ddMMHH into "dd/MM HH"
        /// text and stores the MMddHH form in Tag. For example, "310302" gives the Text "31/03 02"
        /// and the Tag "033102".
        /// </summary>
        private void txtFormatChange(object sender, EventArgs e)
        {
            if (!ckDaylightSaving.Checked)
                return;
            string value = ((TextBox)sender).Text;

            // An empty box, or text that already has the slash and space, is left alone, so
            // formatted text is not reformatted.
            if (value.Length == 0 || (value.Contains("/") && value.Contains(" ")))
            {
                return;
            }
            // Any other length is rejected with a message and focus returns to the box; only
            // exactly six characters are rearranged.
            if (value.Length > 0 && value.Length != 6)
            {
                MessageBox.Show("Enter 6 digits please.");
                ((TextBox)sender).Focus();
                return;
            }
            ((TextBox)sender).Tag = value.Substring(2, 2) + value.Substring(0, 2) + value.Substring(4, 2);
            ((TextBox)sender).Text = value.Substring(0, 2) + "/" + value.Substring(2, 2) + " " + value.Substring(4, 2);
        }

        /// <summary>
        /// Entries bound to cmbFF; GetLocalLanguage fills it during load.
        /// </summary>
        List<DSTset> list=new List<DSTset>();
        /// <summary>
        /// The DST group is hidden at design time and is shown only while this box is ticked.
        /// </summary>
        private void ckDaylightSaving_CheckedChanged(object sender, EventArgs e)
        {
            if (ckDaylightSaving.Checked)
                groupBox2.Visible = true;
            else
                groupBox2.Visible = false;
        }
        /// <summary>
        /// Accepts an empty entry or one of two or four characters; a length of 1 or 3 shows a
        /// message, clears the box and returns focus to it.
        /// </summary>
        private void txtStartYear_Leave(object sender, EventArgs e)
        {
            if (txtStartYear.Text.Length == 0 || txtStartYear.Text.Length == 2 || txtStartYear.Text.Length == 4)
            {

                if (txtStartYear.Text.Length == 4)
                {
                    // A four-digit year must start with 18 to 21, so 1800 to 2199 pass; "2024"
                    // passes because "20" is in range, and anything else is cleared with a
                    // message.
                    if ((Convert.ToInt32(txtStartYear.Text.Substring(0, 2)) >= 18) && (Convert.ToInt32(txtStartYear.Text.Substring(0, 2)) <= 21))
                        return;
                    MessageBox.Show("Starting year is not reasonable!");
                    txtStartYear.Text = "";
                    txtStartYear.Focus();
                    return;
                }
                return;
            }
            MessageBox.Show("Enter two or four digits");
            txtStartYear.Text = string.Empty;
            txtStartYear.Focus();
        }
        #region DST setting
        //"DST Settings"
        //add an hour=01
        //Reduce an hour=81
        //add two hours =02
        //Reduce two hours = 82
        //Close = 00

        //12 字节代表一个时间区间
#endregion
        string strDST = string.Empty;
        /// <summary>
        /// Adds one DST period per click, up to ten rows. DSTadd must equal the grid's row count,
        /// because the new row is addressed by that index.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // DSTadd runs 0 to 9 here, so the eleventh click does nothing.
            if (DSTadd <= 9)
            {
                dataGridView1.Rows.Add();
                dataGridView1.Rows[DSTadd].Cells["Index"].Value = (DSTadd + 1);
                dataGridView1.Rows[DSTadd].Cells["DSTStart"].Value = dateTimePicker1.Value.ToString("dd/MM HH");
                dataGridView1.Rows[DSTadd].Cells["DSTStart"].Tag = dateTimePicker1.Value.ToString("MMddHH");
                dataGridView1.Rows[DSTadd].Cells["DSTEnd"].Value = dateTimePicker2.Value.ToString("dd/MM HH");
                dataGridView1.Rows[DSTadd].Cells["DSTEnd"].Tag = dateTimePicker2.Value.ToString("MMddHH");
                // Each period adds 12 characters to strDST, start MMddHH then end MMddHH. For
                // example, 31/03 02 to 27/10 03 adds "033102102703".
                strDST += dateTimePicker1.Value.ToString("MMddHH") + dateTimePicker2.Value.ToString("MMddHH");
                DSTadd++;
            }

        }

        /// <summary>
        /// Resets the grid, the period string and the row counter together so all three stay in
        /// step.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView1.Rows.Clear();
            strDST = string.Empty;
            DSTadd = 0;

            
        }
        
        /// <summary>
        /// Number of DST rows, and the index of the next row btnAdd will fill.
        /// </summary>
        int DSTadd = 0;
        private void deleteToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            int Index=0;
            // The highest Index goes first, so the slices still to be cut keep their offsets.
            foreach (DataGridViewRow row in dataGridView1.SelectedRows.Cast<DataGridViewRow>().OrderByDescending(r => (int)r.Cells["Index"].Value))
            {	
                Index=(int)row.Cells["Index"].Value;
                // Row n owns the 12 characters at offset 12*(n-1); removing Index 2 cuts
                // characters 12 to 23.
                strDST = strDST.Remove(12 * (Index - 1), 12);
                dataGridView1.Rows.Remove(row);

                Application.DoEvents();
            }
            // Renumbers the remaining rows 1, 2, 3 in grid order so each Index again matches its
            // slice of strDST.
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                DSTadd = 0;
                for (; DSTadd < 10; DSTadd++)
                {
                    if (DSTadd + 1 > dataGridView1.Rows.Count)
                        continue;
                    dataGridView1.Rows[DSTadd].Cells["Index"].Value = DSTadd + 1;
                }
            }
            // Resets the counter to the surviving row count so the next Add appends after the last
            // row.
            DSTadd = dataGridView1.Rows.Count;
        }


        private void txtPCWeek_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the weekday of the picked custom date: DayOfWeek is padded to two digits, "00" for
        /// Sunday becomes "07", and the last digit picks the label. For example, Sunday gives
        /// "Week7" and Tuesday gives "Week2".
        /// </summary>
        private void dtCustClock_ValueChanged(object sender, EventArgs e)
        {
            string v = ((int)dtCustClock.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

            txtCustWeek.Text = lang.GetLanguage("Week" + v.Substring(1));
        }

        private void txtCustWeek_TextChanged(object sender, EventArgs e)
        {
            
        }
        
        /// <summary>
        /// Shared CheckedChanged handler for Clock and Broadcast: each tick adds one and each
        /// untick subtracts one, so checkNum counts how many of the two are ticked.
        /// </summary>
        private void checkNum_count(object sender, EventArgs e)
        {
            if(((CheckBox)sender).Checked)
                checkNum ++;
            else
                checkNum--;
        }

        /// <summary>
        /// Count of ticked option boxes, kept by checkNum_count; BeforeWrite runs its read only
        /// when it is above zero.
        /// </summary>
        int checkNum=0;
        /// <summary>
        /// Reads command 443 from the meter and returns true only if a table row exists and the
        /// reply is non-empty; s is reused first for the query text.
        /// </summary>
        private bool WriteProcessing(Protocol.Protocol protocol, ref string s)
        {

            int iCmdID = 0;

            iCmdID = 443;

            string data = string.Empty;
            s = "Select * From Command_IEC_L Where CmdID={0}";
            s = string.Format(s, iCmdID);
            DataTable table = database.GetTable(s);
            if (table.Rows.Count == 0)
            {
                return false;
            }
            protocol.MeterCmd = table.Rows[0]["Obis"].ToString();
            string reply = protocol.Read();

            if (reply == "" || reply == null)
            {
                return false;
            }
            else
            {

                return true;
            }
        }

        /// <summary>
        /// Before writing, runs the command 443 read when at least one option is ticked. If nothing
        /// is ticked or the read fails, it logs the protocol error and shows the "SelectCheck"
        /// dialog, and it returns to the caller either way.
        /// </summary>
        private void BeforeWrite(Protocol.Protocol protocol)
        {
            bool success = false;
            string data = string.Empty;
            // With no box ticked, success stays false, so the error path below runs without any
            // read being sent.
            if (checkNum>0)
                success = WriteProcessing(protocol, ref data);

            if (!success)
            {
                ((Main_FM1S)main).WriteLogInRichedit(Color.Red, "error:打开内部命令失败" + lang.GetLanguage("Failure") + "("
                                        + protocol.ReturnErrorInfo + ")" + "\r");


                dlg.ErrorDlg(lang.GetLanguage("SelectCheck"));
            }


        }
    }
}
