/*
 * Reads a load profile from a meter over a serial port and shows its records in a grid, one row
 * per record. btnReadMeter_Click takes its port and meter settings from sys.cfg, performs a
 * handshake, and looks up the profile's class and OBIS in the database. It then requests the
 * column definitions, which CreatLoadCurveGrid turns into grid columns while filling units, scales
 * and colIndex. Next it requests the records, either all of them or a time range, one block at a
 * time. Each block goes to DisplayLoadProfile_New, which decodes rows and formats values through
 * GetProfileData, GetMeterStatus and FormatDateTime.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO.Ports;
using System.Drawing;
using Encrpty;
using IniFiles;
using Database;


namespace PRIRALIO.ThreePhaseBasic
{
    /// <summary>
    /// Panel that lists instant load profile records in dataGridView1, one row per record, after a
    /// leading row-number column.
    /// </summary>
    public class ReadLoadProfile_Instant : UserControl
    {
        /// <summary>
        /// Kept as a Form but cast to Main_ThreePhaseBasic for logging. The constructor only
        /// accepts that type, so the casts hold.
        /// </summary>
        Form main;

      
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by btnStop_Click and reset to false just before the block loop starts, so a click
        /// made before a read has no effect on it.
        /// </summary>
        private bool stop = false;
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Indexed by profile entry position, which is the grid column minus one. Entries are
        /// overwritten by each CreatLoadCurveGrid call and are never cleared.
        /// </summary>
        private string[] units = new string[50];
        private int[] scales = new int[50];
        /// <summary>
        /// Zero-based entry position of the meter status column, or -1 when the profile has none.
        /// </summary>
        private int colIndex = -1;    
        /// <summary>
        /// canread decides whether the read button is usable at all.
        /// </summary>
        public ReadLoadProfile_Instant(Main_ThreePhaseBasic m, bool canread)
        {
           
            InitializeComponent();
            main = m;
            // This sets only the initial state. The finally block in btnReadMeter_Click sets
            // Enabled to true after each read.
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Each entry is "classID,OBIS,attribute". At most 50 entries fit in units and scales. An
        /// empty first entry leaves only the "NO." column.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Clearing the columns and resetting colIndex here keeps a status column from an
            // earlier read from applying to the new layout.
            dataGridView1.Columns.Clear();
            colIndex = -1;
            int count = arrary.Length;
            dataGridView1.Columns.Add("Index", "NO.");
            // Splitting an empty reply on '&' yields a single empty entry, which this check
            // catches.
            if (arrary[0] == "") return;
            for (int i = 0; i < count; i++)
            {
                string tp;
                // Each entry needs at least three comma-separated parts, or the t[1] and t[2]
                // lookups throw.
                string[] t = arrary[i].Split(',');
                string classID = t[0];
                string obis = formatData.StringToOBIS(t[1]);
                // Marks the meter status column, which is later decoded by GetMeterStatus.
                if (obis == "0.0.96.10.1.255") colIndex = i;
                // Both keys are padded before the lookup, e.g. attribute "2" becomes "02" and
                // class "7" becomes "0007", so they match the stored text.
                string attribute = t[2].PadLeft(2, '0');
                string sqlstring = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes are doubled so the values stay inside their SQL literals.
                sqlstring = string.Format(sqlstring, classID.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable tb = database.GetTable(sqlstring);
                if (tb.Rows.Count != 0)
                {
                    string unit = tb.Rows[0]["Unit"].ToString();
                    // The Item value is not shown directly. It selects a language key, such as
                    // "proFileItem" followed by that value.
                    string item = lang.GetLanguage("proFileItem" + tb.Rows[0]["Item"].ToString());
                    // The text "null" counts as no unit.
                    if (unit == "null" || unit == "") tp = item;
                    else tp = item + "(" + unit + ")";
                    // The raw Unit text is stored, including "null", even though the header hides
                    // it. GetProfileData receives this value.
                    units[i] = tb.Rows[0]["Unit"].ToString();
                    // A column with no ProfileItems row gets no unit and scaler 0.
                    scales[i] = Convert.ToInt16(tb.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // With no matching ProfileItems row, the header falls back to the dotted OBIS
                    // text.
                    tp = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                // Grid column i+1 matches entry i, because column 0 is "NO.".
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), tp);
            }
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Every setting has a default, which is used when sys.cfg lacks the key.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            // Non-numeric values in sys.cfg make these conversions throw before the port is
            // opened.
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol com = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            com.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            com.SetCom(COM, BaudRate);
            // Both addresses are padded to two characters, e.g. "5" becomes "05".
            com.SetPara(priAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), meterNo);
            com.Password = password;
            com.EK = null;
            com.SleeppingTime = SleeppingTime;
            com.WaittingTime = WaittingTime;
            string ret = "";
            // Clearing the columns before the handshake means a failed read leaves an empty grid
            // rather than the previous layout.
            dataGridView1.Columns.Clear();


            try
            {
                // DoEvents runs inside the read, so disabling the button keeps a second click from
                // starting another read on the same port.
                btnReadMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                Cursor = Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, ret holds a language key that is translated for the error dialog.
                if (!com.ShakingHand(ref ret))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + com.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string command = string.Empty;
                string obis = string.Empty;
                string classID = string.Empty;
                string cmd = string.Empty;

                command = "A2";
                // The query text is built only from the fixed event id, not from user input.
                DataTable tb = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", command));
                // Throws if the command table has no row for "A2".
                classID = tb.Rows[0]["ClassID"].ToString();
                obis = tb.Rows[0]["Obis"].ToString();


                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                string[] t1 = obis.Split('.');
                obis = "";
                // Turns a dotted decimal OBIS into six hex bytes, e.g. "1.0.99.1.0.255" becomes
                // "0100630100FF". A part above 255 or a part that is not numeric throws.
                for (int i = 0; i < t1.Length; i++) obis += Convert.ToByte(t1[i]).ToString("X2");
                // This request returns the column definitions. The data request below reuses
                // classID and obis with a different suffix.
                cmd = classID + obis + "0300";
                com.MeterCmd = cmd;
                Application.DoEvents();
                // A null or empty reply counts as failure. The protocol's ReturnErrorInfo is
                // written to the log.
                command = com.Read();
                if (command == "" || command == null)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + com.ReturnErrorInfo + ")\r");
                    return;
                }
                // The decoded text holds one column definition per '&'-separated entry, in the
                // form CreatLoadCurveGrid expects.
                command = formatData.GetDetailData_DLMS(command);
                string[] temp = command.Split('&');
                 // Must run before the data loop, because it fills units, scales and colIndex,
                 // which DisplayLoadProfile_New looks up by column position.
                 CreatLoadCurveGrid(temp);
              
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int count = temp.Length;

                // All data uses the "0200" suffix. A time range uses "0201" followed by the
                // selective-access block built below.
                if (rbAllData.Checked) cmd = classID + obis + "0200";
                else
                {
                   
                    // The pickers' local date and time are sent as they are, and seconds are
                    // always sent as zero.
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek counts Sunday as 0, so "00" becomes "07", giving Monday 01 through
                    // Sunday 07. Values 0 to 6 read the same in decimal and hex.
                    string week = ((Int32)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Builds a 12-byte date-time in hex: four digits of year, then two each for
                    // month, day, weekday, hour and minute, then zero fill. Month 12, day 31 and
                    // hour 9 give "0C", "1F" and "09".
                    string s1 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000" + "000000";
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((Int32)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Built the same way as s1, from the To picker.
                    string s2 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000" + "000000";
                    // The two 24-hex-character date-time strings are spliced into a fixed
                    // selective-access prefix, so s1 and s2 must keep exactly that length.
                    string accessSelect = "010204020412000809060000010000FF0F02120000090C" + s1 + "090C" + s2 + "0100";
                    cmd = classID + obis + "0201" + accessSelect;
                }
                com.MeterCmd = cmd;
                Application.DoEvents();
                // canRead is updated through ref by ReadLoadProfile. frequence counts blocks from
                // 1 and is passed as the block index, so that only block 1 is parsed for a count
                // header.
                bool canRead = true;
                bool next = false;
                int frequence = 1;


                stop = false;
                while (canRead)
                {
                    // DoEvents lets the Stop button set stop. It is seen only between blocks,
                    // never during one.
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    // Only the first request starts a new read, and every later one asks for the
                    // next block. ReadLoadProfile clears canRead when no blocks remain.
                    if (frequence == 1) next = false;
                    else next = true;

                    // Returns the raw hex text of one block, with the next flag telling the
                    // protocol whether to continue the current transfer.
                    command = com.ReadLoadProfile(ref canRead, next);
                    if (command == "" || command == null)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + com.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // "0100" is taken as the end of data and finishes the read as a success.
                    if (command == "0100")
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // Rows are appended, so records from every block build up in the grid.
                    DisplayLoadProfile_New(command, frequence);
                    frequence = frequence + 1;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                return;
            }
            finally
            {
                // Runs on every return and exception after the handshake starts, so the port is
                // reset and closed even after a failed read.
                com.ResetMeter();
                com.CloseCom();
                Cursor = System.Windows.Forms.Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// v is a decimal byte, 0 to 255. Each set flag from 0x08 upward appends its text, and
        /// lower bits are ignored.
        /// </summary>
        private string GetMeterStatus(string v)
        {
            // Throws for text above 255 or text that is not numeric.
            byte StatusByte = Convert.ToByte(v);
            string temp = "";
            // Returns a space rather than an empty string, so the caller's Trim turns it into an
            // empty cell.
            if (StatusByte == 0 ) return " ";
            else
            {
                // Texts are joined in bit order without a separator. For example, 0x48 (72) gives
                // the DSTEnabled text followed by the MeterCoverOpened text.
                if ((StatusByte & 0x08) == 0x08) temp += lang.GetLanguage("DSTEnabled");
                if ((StatusByte & 0x10) == 0x10) temp += lang.GetLanguage("MagneticInfluence");
                if ((StatusByte & 0x20) == 0x20) temp += lang.GetLanguage("TerminalConverOpened");
                if ((StatusByte & 0x40) == 0x40) temp += lang.GetLanguage("MeterCoverOpened");
                if ((StatusByte & 0x80) == 0x80) temp += lang.GetLanguage("PowerFailure");
                return temp;
            }
                   
        }

        /// <summary>
        /// Appends one block's records to the grid without clearing it, so row numbers continue
        /// across blocks. index is the 1-based block number from the read loop. Each record becomes
        /// the row number followed by one cell per field.
        /// </summary>
        private void DisplayLoadProfile_New(string data, int index)
        {
            string tmp = "";
            if (index == 1)
            {
                // Only the first block starts with a count byte. Up to 0x80 it is the count
                // itself; above 0x80 its low bits say how many length bytes follow. For "0182..."
                // 0x82 - 0x80 = 2, so 4 + 2*2 = 8 characters are skipped. Later blocks have no
                // header and are parsed whole.
                int header = Convert.ToInt16(data.Substring(2, 2), 16);
                // A count of zero means there are no records, and nothing is added.
                if (header == 0) return;
                if (header > 0x80)
                {
                    int newHeader = header - 0x80;
                    data = data.Substring(4 + newHeader * 2);
                }
                else data = data.Substring(4);
            }

            // The decoded text separates records with '&' and fields within a record with ','.
            tmp = formatData.GetDetailData_DLMS(data);

            string[] temp = tmp.Split('&');

            for (int i = 0; i < temp.Length; i++)
            {
                // Rows.Count before the add is the new row's index. Making that row current keeps
                // the newest row in view.
                int rowcount = dataGridView1.Rows.Count;
                string str = temp[i];
                string[] items = str.Split(',');
                // One slot more than the fields, because slot 0 holds the row number.
                string[] buf = new string[items.Length + 1];
                for (int j = 0; j < items.Length + 1; j++)
                {

                    // Row numbers start at 1. With 5 rows already present, the new row shows "6".
                    if (j == 0) buf[j] = (rowcount + 1).ToString();
                    else
                    {
                        // Items of exactly 24 hex characters are date-times. Every other item is a
                        // number to be scaled.
                        if (!(items[j - 1].Length == 24))
                        {
                            // Field j-1 uses the unit and scaler of entry j-1, which
                            // CreatLoadCurveGrid filled for this read.
                            buf[j] = GetProfileData(items[j - 1], scales[j - 1], units[j - 1]);
                            // colIndex counts profile entries from zero, while grid column 0 holds
                            // the row number, hence the +1.
                            if (colIndex != -1 && j == (colIndex + 1))
                            {
                                buf[j] = GetMeterStatus(buf[j]);
                                // Drops a trailing comma of the joined status text. A zero
                                // status gives " ", which trims to empty. A byte with only bits
                                // below 0x08 set gives "" and stays empty.
                                buf[j] = buf[j].Trim().TrimEnd(',');
                            }
                        }
                        else 
                        {
                            // Formats the 24-character date-time for display through
                            // FormatDateTime.
                            buf[j] = formatData.FormatDateTime(items[j - 1], true, false);
                        } 

                    }                 
                }
                dataGridView1.Rows.Add(buf);
                dataGridView1.CurrentCell = dataGridView1.Rows[rowcount].Cells[0];              
            }
        }



        /// <summary>
        /// Single-response parser. It clears the grid and splits the payload into count records of
        /// equal length, and any remainder is ignored. A long-form count such as 0x81 0x0A gives 10
        /// records.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int flag = 0;
            // Same count header as in DisplayLoadProfile_New. The count byte is the second byte,
            // and a count of zero leaves the grid untouched.
            int header = Convert.ToInt16(data.Substring(2, 2), 16);
            if (header == 0) return;
            int newHeader = 0;
            if (header > 0x80)
            {
                newHeader = header - 0x80;
                header = Convert.ToInt16(data.Substring(4, newHeader * 2), 16);
            }
            // Rows are cleared only after a nonzero count is found.
            dataGridView1.Rows.Clear();
            string tmp = data.Substring(4 + newHeader * 2, data.Length - 4 - newHeader * 2);
            string temp = string.Empty;
            // Integer division sets the record length. For example, 200 characters with 10 records
            // gives 20 characters each.
            int length = tmp.Length / header;
            
            for (int i = 0; i < header; i++)
            {
                temp = tmp.Substring(i * length, length);
                temp = formatData.GetDetailData_DLMS(temp);
                // Because the rows were cleared above, the row just added has index i, which the
                // cell writes below rely on.
                dataGridView1.Rows.Add();
                string[] items = temp.Split(',');               
                flag = 0;
                for (; flag < items.Length + 1; flag++)
                {
                    
                    if (flag == 0) dataGridView1.Rows[i].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        if (!(items[flag-1].Length == 24))
                        {
                            dataGridView1.Rows[i].Cells[flag].Value = GetProfileData(items[flag - 1], scales[flag-1], units[flag-1]);

                        }
                        else 
                        {

                            dataGridView1.Rows[i].Cells[flag].Value = formatData.FormatDateTime(items[flag - 1], true, false);
                            
                        } 

                    }
                }
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                        // Pumps messages after each row so the grid repaints during a long list.
                        Application.DoEvents();
            }            
        }

        /// <summary>
        /// Applies a power-of-ten scaler. Raw 12345 with scaler -2 gives 123.45, and with scaler 3
        /// gives 12345000. Zero returns the raw text unchanged. Non-integer text makes
        /// Convert.ToInt64 throw.
        /// </summary>
        private string GetProfileData(string data,  int scaler, string unit)
        {
            string temp = data;
            if (scaler != 0)
            {
                // Math.Pow returns a double, so the result is formatted as a double. 12345 with
                // scaler -2 prints as 123.45, not as an integer.
                temp = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return temp;
        }

        /// <summary>
        /// Wired to the control's Load event in InitializeComponent.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Replaces the designer's fixed captions with texts from the language table. All of them
        /// are set on each load.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadLoadProfile_Instant");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
        }

        /// <summary>
        /// The finally block restores the cursor even if SaveToExcel throws. The exception itself
        /// still propagates to the caller.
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

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only requests a stop. The read loop checks it before each block.
            stop = true;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container when one exists, then the base control.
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
        /// Builds the layout. panel1 fills the control, with the button bar panel2 docked at the
        /// top. gbAll holds panel4, which has the time range box at the top and the grid filling
        /// the rest. Row headers are hidden, so the "NO." column carries the row numbers. The grid
        /// is read-only and lets no rows be added by the user. The captions set here are replaced
        /// at Load by GetLocalLanguage.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle alternatingStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.gbTimeRange = new System.Windows.Forms.GroupBox();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.rbSelectTime = new System.Windows.Forms.RadioButton();
            this.lbTo = new System.Windows.Forms.Label();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbTimeRange.SuspendLayout();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1060, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(133, 8);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 114;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(253, 8);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(113, 37);
            this.btnExport.TabIndex = 113;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(13, 8);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.dataGridView1);
            this.panel4.Controls.Add(this.gbTimeRange);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 20);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1054, 748);
            this.panel4.TabIndex = 20;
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
            columnHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 55);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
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
            rowStyle.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            rowStyle.ForeColor = System.Drawing.Color.Black;
            rowStyle.SelectionBackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            rowStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(1054, 693);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTimeRange.Location = new System.Drawing.Point(0, 0);
            this.gbTimeRange.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new System.Drawing.Size(1054, 55);
            this.gbTimeRange.TabIndex = 117;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(465, 16);
            this.dtTimeTo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(160, 23);
            this.dtTimeTo.TabIndex = 129;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new System.Drawing.Point(23, 17);
            this.rbAllData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(245, 16);
            this.dtTimeFrom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(160, 23);
            this.dtTimeFrom.TabIndex = 128;
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(182, 17);
            this.rbSelectTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(426, 19);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.panel4);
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
            // ReadLoadProfile_Instant
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ReadLoadProfile_Instant";
            this.Size = new System.Drawing.Size(1060, 827);
            this.Load += new System.EventHandler(this.BillingData_Load);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.gbAll.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Designer-created controls. InitializeComponent assigns each one before use.
        /// </summary>
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.GroupBox gbAll;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.GroupBox gbTimeRange;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.RadioButton rbAllData;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
        private System.Windows.Forms.RadioButton rbSelectTime;
        private System.Windows.Forms.Label lbTo;

    }
}
