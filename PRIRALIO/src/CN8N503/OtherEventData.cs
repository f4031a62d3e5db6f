/*
 * Reads event records from a meter over a serial link with the DLMS protocol object and lists them
 * in a grid, with a second action that writes to the checked events and a third that exports the
 * grid to Excel. On load, the Command_DLMS_Event rows whose Kind contains CN8N503 fill two lists
 * in the same order: listEvent shows the translated names and the hidden cmbEventCode keeps the
 * EventIDs. The read and write loops rely on that order and use index i in both lists. Port and
 * meter settings come from sys.cfg each time a button is pressed. The stop flag is the only state
 * shared between a running loop and the Stop button.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.CN8N503
{
    public partial class OtherEventData : UserControl
    {
        /// <summary>
        /// Owning form, cast back to Main_CN8N503 whenever a progress line is written to its log.
        /// </summary>
        private Form main;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set only by btnStop_Click; the read and write loops test it after Application.DoEvents,
        /// so a Stop click handled there ends the loop before the next event.
        /// </summary>
        bool stop = false;
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// EventID of the event being read, taken from cmbEventCode inside the read loop.
        /// </summary>
        string eventCode = string.Empty;


        /// <summary>
        /// canread and canwrite only set Enabled; btnWriteMeter is also hidden by the designer, so
        /// canwrite alone does not make it usable.
        /// </summary>
        public OtherEventData(Main_CN8N503 m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Columns are looked up by their Name, so renaming a designer column breaks these lines.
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

        private void NormalEventData_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Font settings are applied before the texts are replaced, so translated texts use the
            // configured font.
            FontSettingHelper.FontSettings(ini, this);
            GetLocalLanguage();

            cmbEventCode.Items.Clear();
            GetLocalLanguage();

            string commandSQL = "Select * From Command_DLMS_Event Where Kind like '%CN8N503%'";
            DataTable table = database.GetTable(commandSQL);
            
            // Each row adds exactly one entry to each list, which keeps listEvent and cmbEventCode
            // aligned by index.
            foreach (DataRow row in table.Rows)
            {
                listEvent.Items.Add(lang.GetLanguage("EventData" + row["EventID"].ToString()));
                cmbEventCode.Items.Add(row["EventID"].ToString());
            }
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Missing keys fall back to the defaults shown; a non-numeric value makes Convert
            // throw here, before the try, so the cursor and button are left untouched.
            string comName = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string Pa = ini.ReadStrValue("Config", "PriAddr", "17");
            string Ma = ini.ReadStrValue("Config", "MeterAddr", "");
            string Pw = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(comName, baudrate);
            // PadLeft gives at least two characters: "5" becomes "05", the default "17" stays as
            // is, and an empty MeterAddr becomes "00".
            protocol.SetPara(Pa.PadLeft(2, '0'), Ma.PadLeft(2, '0'), MeterNo);
            protocol.Password = Pw;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waittingTime;


            string ck = "";
            string s = "";
            stop = false;
            FormatData format = new FormatData();

            // The finally block resets the meter, closes the port and restores the cursor and
            // button on every exit, including the early returns for a failed handshake and for
            // Stop.
            try
            {
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure ck holds a key that is translated for the error dialog.
                if (!protocol.ShakingHand(ref ck))
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ck));
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string mySql = string.Empty;
                string cmd = string.Empty;

                // The grid is cleared only after a successful handshake, so a failed handshake
                // leaves the previous results visible.
                dataGridView1.Rows.Clear();

                for (int i = 0; i < listEvent.Items.Count; i++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    if (!listEvent.GetItemChecked(i)) continue;

                    // Works only while cmbEventCode stays aligned with listEvent, as set up in the
                    // Load handler.
                    eventCode = cmbEventCode.Items[i].ToString();
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData" + eventCode) + "......");
                    
                    mySql = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    mySql = string.Format(mySql, eventCode);
                    DataTable table = database.GetTable(mySql);
                    // With no command row the event is skipped, and its log line is left without a
                    // Success or Failure result.
                    if (table.Rows.Count == 0) continue;
                    mySql = table.Rows[0]["Obis"].ToString();


                    string[] stringArray = mySql.Split(new char[] { '.' });

                    mySql = "";
                    // Each dotted decimal OBIS part becomes two hex digits, e.g. "1.0.0.2.0.255"
                    // gives "0100000200FF"; a part above 255 or not numeric makes Convert.ToByte
                    // throw.
                    for (int j = 0; j < stringArray.Length; j++) mySql += Convert.ToByte(stringArray[j]).ToString("X2");
                    // ClassID is appended as stored, so the table must already hold it in the hex
                    // text form the command needs.
                    cmd = table.Rows[0]["ClassID"].ToString() + mySql + "0200";

                    if (rbAllData.Checked) protocol.MeterCmd = cmd;
                    else
                    {
                        int year = dtTimeFrom.Value.Year;
                        int month = dtTimeFrom.Value.Month;
                        int day = dtTimeFrom.Value.Day;
                        // DayOfWeek "D" yields 0 to 6 with Sunday as 0; after padding, Sunday's
                        // "00" becomes "07", while Monday stays "01".
                        string week = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // The timestamp is four hex digits of year, then two each for month, day,
                        // weekday, hour and minute, then ten zeros; for example, hour 14 gives
                        // "0E" and minute 30 gives "1E".
                        string timeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                        year = dtTimeTo.Value.Year;
                        month = dtTimeTo.Value.Month;
                        day = dtTimeTo.Value.Day;
                        week = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string timeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                        
                        // The fixed prefix is followed by "090C" plus each 24-hex-digit timestamp
                        // and ends with "0100"; the range command uses "0201" in place of the
                        // "0200" used for all data.
                        string select = "010204020412000809060000010000FF0F02120000090C" + timeFrom + "090C" + timeTo + "0100";
                        protocol.MeterCmd = table.Rows[0]["ClassID"].ToString() + mySql + "0201" + select;
                    }

                    s = protocol.Read();

                    // An empty or null reply is logged as a failure and the loop goes on to the
                    // next checked event.
                    if (s == "" || s == null)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    }
                    else
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        DisplayEventInGrid(s, eventCode);
                    }

                }


            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Adds one grid row per record in a read reply. Records are separated by '&amp;' and
        /// fields by ','. For "A,B&amp;C,D" it adds two rows: 1, event name, A, B and 2, empty
        /// name, C, D, with the times passed through FormatDateTime. The hidden Data column is not
        /// filled.
        /// </summary>
        private void DisplayEventInGrid(string s, string eventCode)
        {
            // A reply of exactly "0100" is treated as having no records, so no rows are added.
            if (s == "0100") return;

            s = format.GetDetailData_DLMS(s);
            string[] rowArray = s.Split(new char[] { '&' });

            for (int i = 0; i < rowArray.Length; i++)
            {
                if (i == 0) dataGridView1.Rows.Add("", lang.GetLanguage("EventData" + eventCode));
                else dataGridView1.Rows.Add();

                // Moving the current cell to the new row scrolls the grid so that it stays
                // visible.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                string[] cellsArray = rowArray[i].Split(new char[] { ',' });


                // j runs to the field count inclusive, so case 2 reads the second field only when
                // the record has at least two fields; a one-field record fills BeginTime only.
                for (int j = 0; j < cellsArray.Length + 1; j++)
                {
                    string value = "";
                    switch (j)
                    {
                        case 0:
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                            break;
                        case 1:
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = format.FormatDateTime(cellsArray[j - 1], true, false);
                            break;
                        case 2:
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[j + 1].Value = format.FormatDateTime(cellsArray[j - 1], true, false);
                            break;
                        case 3:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Parses s as hex, e.g. "07" gives 7 and local_disconnect, and "0A" gives 10 and Unknow; a
        /// string that is not valid hex or exceeds FFFF makes Convert throw.
        /// </summary>
        private string GetRelayReason(string s)
        {
            string reason = "";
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
                    reason = lang.GetLanguage("local_disconnect"); ;
                    break;
                case 8:
                    reason = lang.GetLanguage("local_reconnect"); ;
                    break;
                default :
                    reason = lang.GetLanguage("Unknow"); ;
                    break;
            }
            return reason;
        }

        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < listEvent.Items.Count; i++)
            {
                // Every item follows the checkbox, so unchecking it clears all selections.
                listEvent.SetItemChecked(i, ckAll.Checked);
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only raises the flag; a Write or Read call already running finishes first.
            stop = true;
        }

        /// <summary>
        /// Uses the same connection setup as the read, then sends a fixed write (WriteOrAction 2,
        /// data "0F00") to each checked event in turn.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comName = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string Pa = ini.ReadStrValue("Config", "PriAddr", "17");
            string Ma = ini.ReadStrValue("Config", "MeterAddr", "");
            string Pw = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(comName, baudrate);
            protocol.SetPara(Pa.PadLeft(2, '0'), Ma.PadLeft(2, '0'), MeterNo);
            protocol.Password = Pw;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waittingTime;


            string ck = "";
            stop = false;
            FormatData format = new FormatData();

            try
            {
                Cursor = Cursors.WaitCursor;
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref ck))
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ck));
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string mySql = string.Empty;
                string cmd = string.Empty;

                dataGridView1.Rows.Clear();

                for (int i = 0; i < listEvent.Items.Count; i++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    if (!listEvent.GetItemChecked(i)) continue;

                    // The EventID used here does not come from cmbEventCode: index 1 uses "20" and
                    // every other checked index uses "T0".
                    string code = "T0";
                    if (i == 1) code = "20";
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("EventData" + code) + "......");
                    
                    mySql = "Select * From Command_DLMS_Event Where EventID='{0}'";
                    mySql = string.Format(mySql, code);
                    DataTable table = database.GetTable(mySql);
                    if (table.Rows.Count == 0) continue;
                    mySql = table.Rows[0]["Obis"].ToString();


                    string[] stringArray = mySql.Split(new char[] { '.' });

                    mySql = "";
                    for (int j = 0; j < stringArray.Length; j++) mySql += Convert.ToByte(stringArray[j]).ToString("X2");
                    // The write command ends in "01" after the ClassID and OBIS hex, where the
                    // read uses "0200".
                    cmd = table.Rows[0]["ClassID"].ToString() + mySql + "01";

                    protocol.WriteOrAction = 2;
                    protocol.MeterCmd = cmd;
                    protocol.WriteData = "0F00";

                    bool blnResult = protocol.Write();
                    if (!blnResult)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    }
                    else ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                }


            }
            finally
            {
                // Unlike the read, the finally block here does not change btnReadMeter or
                // btnWriteMeter.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The cursor is restored even if SaveToExcel throws, and the exception still propagates to
        /// the caller.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
                
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }


        
    }

}
