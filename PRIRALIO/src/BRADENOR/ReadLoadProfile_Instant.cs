/*
 * A WinForms control that reads a load profile from a meter over a serial port and shows it in a
 * grid. The Read click takes port and meter settings from sys.cfg and shakes hands with the meter.
 * It then reads the profile's column layout, which CreatLoadCurveGrid turns into grid columns
 * while it fills units and scales. Next it reads the records, either all of them or a chosen time
 * range, one block at a time until the meter reports no further block or Stop is pressed. Each
 * block goes to DisplayLoadProfile_New, which adds rows and scales values through GetProfileData
 * using the units and scales arrays, so the columns must be built before any rows. Export hands
 * the finished grid to ExportFileTool.SaveToExcel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using PRIRALIO;
using Database;
using System.Data;
using IniFiles;
using Protocol;
using System.Resources;

using Main_BRADENOR = PRIRALIO.BRADENOR.Main_BN90001;

namespace PRIRALIO.BRADENOR
{
    /// <summary>
    /// All work, including the blocking serial reads, runs on the UI thread; Application.DoEvents
    /// is what keeps the Stop button and the log responsive.
    /// </summary>
    public class ReadLoadProfile_Instant : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Held as Form, but every use casts it to Main_BRADENOR to write log lines; the
        /// constructor accepts only that type, so the cast holds.
        /// </summary>
        private Form main;
        private Panel panel2;
        private Button btnReadMeter;
        private GroupBox gbAll;
        private Panel panel1;
        private DataGridView dataGridView1;
        private RadioButton rbAllData;
        private RadioButton rbSelectTime;
        private Label lbTo;
        private Button btnExport;
        private Button btnStop;
        private DateTimePicker dtTimeTo;
        private DateTimePicker dtTimeFrom;
        private Panel panel3;       

        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by the Stop button and checked at the top of each pass of the read loop.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Blocks a second run of btnReadMeter_Click, which DoEvents could otherwise start in the
        /// middle of a read; the finally block clears it.
        /// </summary>
        private bool reading = false;
        /// <summary>
        /// Queried for column metadata in ProfileItems and for the profile object's class ID and
        /// OBIS in Command_DLMS_Event.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);//声明CDatabaseTool实例
        /// <summary>
        /// Indexed by data field position, one slot per profile column.
        /// </summary>
        private string[] units = new string[50];
        /// <summary>
        /// Power-of-ten exponent for each field, matching units by index; 0 makes GetProfileData
        /// return the text as it is.
        /// </summary>
        private int[] scales = new int[50];

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// InitializeComponent has to run first because it creates btnReadMeter, which the next
        /// lines use.
        /// </summary>
        public ReadLoadProfile_Instant(Main_BRADENOR m, bool canread)
        {
            InitializeComponent();
            main = m;     
            // Only reading depends on canread; Stop and Export stay enabled.
            btnReadMeter.Enabled = canread;
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes for use inside a SQL literal, e.g. O'B becomes O''B.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Each entry of arrary is a comma-separated field description. Slots of units and scales
        /// past arrary.Length keep values from an earlier layout, but rows only use the slots this
        /// call fills.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            int length = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            // An empty first entry leaves only the Index column.
            if (arrary[0] == "")
                return;
            // Entry i becomes grid column i+1 and fills units[i] and scales[i], so more than 50
            // entries throws. Each entry needs at least three comma-separated parts.
            for (int iLoop = 0; iLoop < length; iLoop++)
            {
                string title = "";
                string[] str = arrary[iLoop].Split(',');
                string classID = str[0];
                // The converted OBIS text is used both in the lookup and as the fallback column
                // title.
                string obis = formatData.StringToOBIS(str[1]);
                string attribute = str[2].PadLeft(2, '0');
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Class ID is padded to 4 chars and attribute to 2 before the lookup, e.g. "3"
                // becomes "0003".
                sql = string.Format(sql, EscapeSql(classID.PadLeft(4, '0')), EscapeSql(obis), EscapeSql(attribute));
                DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {                    
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string s = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // A unit of "null" or empty gives a title without parentheses.
                    if (unit == "null" || unit == "")
                        title = s;
                    else
                        title = s + "(" + unit + ")";
                    units[iLoop] = dt.Rows[0]["Unit"].ToString();
                    // The Scaler value must be integer text in Int16 range, or Convert.ToInt16
                    // throws and the read stops.
                    scales[iLoop] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // When no ProfileItems row matches, the title is the OBIS code and the scale
                    // is 0, so the field's values are shown unscaled.
                    title = obis;
                    units[iLoop] = "";
                    scales[iLoop] = 0;
                }
                //创建列
                dataGridView1.Columns.Add("Columns" + (iLoop + 1).ToString(), title);
            }
            // A frozen column also freezes every column left of it, so Index and the first data
            // column stay visible while scrolling.
            if (length > 0)
                dataGridView1.Columns["Columns1"].Frozen = true;
        }

        /// <summary>
        /// Builds and configures a protocol object, shakes hands, reads the layout, reads the
        /// records block by block, and always closes the port in finally.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (reading)
                return;
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string commName = inifile.ReadStrValue("COM", "COM", "COM1");
            // A non-numeric value in sys.cfg makes Convert.ToInt32 throw before the port is
            // opened.
            int baudRate = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.SPODES); //声明CProtocol实例            
            protocol.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            string meterno = inifile.ReadStrValue("Config", "MeterNo", "");
            string priaddr = inifile.ReadStrValue("Config", "PriAddr", "32");
            string meteradd = inifile.ReadStrValue("Config", "MeterAddr", "");
            string meterPassword = inifile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(commName, baudRate);
            // Both addresses are left-padded to at least two characters, e.g. "5" becomes "05",
            // while the meter number is passed as read.
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteradd.PadLeft(2, '0'), meterno);
            protocol.Password = meterPassword;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = wait;
            string error = "";
            // Clearing the columns also empties the grid, so a failed handshake or read leaves an
            // empty grid, not old data.
            dataGridView1.Columns.Clear();
            // Set just before the try, so every path through the finally block resets it.
            reading = true;
            try
            {
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                this.Cursor = Cursors.WaitCursor;
                //握手
                ((Main_BRADENOR)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // ShakingHand fills error with a text key, which lang translates for the dialog.
                // The return still passes through finally, which closes the port.
                if (!protocol.ShakingHand(ref error))
                {
                    ((Main_BRADENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(error));
                    return;
                }

                ((Main_BRADENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string command = string.Empty;
                string meterCmd = string.Empty;
                string sClassid = string.Empty;
                string sObis = string.Empty;

                // "A2" is used only as the key for the Command_DLMS_Event row that gives the
                // profile object's class ID and OBIS code.
                command = "A2";
                // Needs at least one matching row, or Rows[0] throws.
                DataTable dt = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", command));
                sClassid = dt.Rows[0]["ClassID"].ToString();
                sObis = dt.Rows[0]["Obis"].ToString();
                ((Main_BRADENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Converts the dotted decimal code to hex, e.g. "1.0.99.1.0.255" becomes
                // "0100630100FF". Every part must be 0 to 255, or Convert.ToByte throws.
                string[] switchs = sObis.Split('.');
                sObis = "";
                for (int k = 0; k < switchs.Length; k++)
                    sObis += Convert.ToByte(switchs[k]).ToString("X2");
                // The read with suffix "0300" returns the column layout, which builds the grid
                // before any records are read.
                meterCmd = sClassid + sObis + "0300";
                protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                command = protocol.Read();

                if (command == "" || command == null)
                {
                    ((Main_BRADENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                // GetDetailData_DLMS yields '&'-separated entries with comma-separated parts, the
                // format CreatLoadCurveGrid splits.
                command = formatData.GetDetailData_DLMS(command);
                string[] datas = command.Split('&');
                CreatLoadCurveGrid(datas);
                ((Main_BRADENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_BRADENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                //用gridview显示抄读结果
                int length = datas.Length;
                // With All data selected the suffix is "0200" and no selector. Otherwise "0201" is
                // followed by a range built from both pickers, taken as they stand with no check
                // on their order.
                if (rbAllData.Checked)
                    meterCmd = sClassid + sObis + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek counts Sunday as 0, so the two-digit text is "00" only for Sunday,
                    // which becomes "07"; Monday to Saturday keep "01" to "06".
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each bound is 12 bytes of hex: year in 4 digits, then month, day, weekday,
                    // hour and minute in 2 digits each, then ten zeros. For example, month 12
                    // gives "0C" and hour 23 gives "17".
                    string startTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2")
                        + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string endTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2")
                        + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // The start and end bounds each follow a "090C" marker inside this fixed
                    // block, which ends with "0100".
                    string selectTime = "010204020412000809060000010000FF0F02120000090C" + startTime + "090C" + endTime+"0100";
                    meterCmd = sClassid + sObis + "0201" + selectTime;
                }

                protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                // shake starts true so the loop runs at least once; readCount numbers the blocks
                // from 1 and is passed on to choose header handling.
                bool shake = true, next = false;
                int readCount = 1;
                stop = false;
                // ReadLoadProfile clears shake through its ref argument when no more blocks
                // follow. The first call is made with next false and every later call with next
                // true.
                while (shake)
                {
                    // Pumps messages so a Stop click can set the stop flag between blocks on this
                    // same thread.
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    if (readCount == 1)
                        next = false;
                    else
                        next = true;
                    // command holds the raw reply block as hex text.
                    command = protocol.ReadLoadProfile(ref shake,next);
                    if (command == "" || command == null)
                    {
                        ((Main_BRADENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // A bare "0100" reply ends the read without the success log. The finally block
                    // still runs.
                    if (command == "0100")
                        return;
                    //显示数据
                    DisplayLoadProfile_New(command, readCount);
                    readCount++;
                }
                ((Main_BRADENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions, so the port is
                // closed and the cursor restored.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
                reading = false;
            }
        }

        /// <summary>
        /// Adds rows without clearing the grid, so the rows of every block in one read follow on
        /// from each other.
        /// </summary>
        private void DisplayLoadProfile_New(string data,int index)
        {
            string value = "";
            // Only the first block carries a count header at chars 2-3. Above 128, the low part
            // gives how many extra length bytes to skip: 0x82 skips 2 bytes, so the data starts at
            // char 8. A count of 0 adds no rows.
            if (index == 1)
            {
                int num = Convert.ToInt16(data.Substring(2, 2), 16);
                if (num == 0)
                    return;
                if (num > 128)
                {
                    int n = num - 128;
                    data = data.Substring(4 + n * 2);
                }
                else
                    data = data.Substring(4);                
            }
            // The decoded text holds records separated by '&', with fields inside each record
            // separated by ','.
            value = formatData.GetDetailData_DLMS(data);            
            string[] datas = value.Split('&');            
            for (int i = 0; i < datas.Length; i++)
            {
                // Numbering continues from the current row count, so row numbers run on across
                // blocks.
                int rows = dataGridView1.Rows.Count;
                string temp = datas[i];

                string[] ss = temp.Split(',');
                // Slot 0 holds the row number and field k goes to slot k+1, matching the Index
                // column followed by the data columns.
                string[] ss2 = new string[ss.Length + 1];
                for (int j = 0; j < ss.Length + 1; j++)
                {
                    if (j == 0)
                        ss2[j] = (rows + 1).ToString();
                    else
                    {
                        // Any field of exactly 24 characters is shown as a date-time; all others
                        // are scaled. Field j-1 uses the scale and unit of grid column j.
                        if (ss[j - 1].Length != 24)
                        {
                           ss2[j] = GetProfileData(ss[j - 1], scales[j - 1], units[j - 1]);
                       }
                       else
                           ss2[j] = formatData.FormatDateTime(ss[j - 1], true, false);
                   }
               }
               // Rows.Add takes the array as cell values in column order.
               dataGridView1.Rows.Add(ss2);
               // Moving the current cell keeps the newest row in view.
               dataGridView1.CurrentCell = dataGridView1.Rows[rows].Cells[0];
           }
       }
       /// <summary>
       /// Clears the grid, then cuts the payload into num slices of equal length. For example, 600
       /// chars with num 3 gives 200 chars per record; any remainder is dropped.
       /// </summary>
       private void DisplayLoadProfile(string data)
        {
            int u = 0;

            // Same count header as in DisplayLoadProfile_New: two hex characters at offset 2, with
            // values above 128 meaning long form.
            int num = Convert.ToInt16(data.Substring(2, 2), 16);
            if (num == 0)
                return;

            //自动调整字节长度
            int lenByteNum = 0;
            if (num > 128)
            {
                lenByteNum = num - 128;
                // In the long form, the real count is read from the lenByteNum length bytes that follow.
                num = Convert.ToInt16(data.Substring(4, lenByteNum * 2), 16);
            }

            dataGridView1.Rows.Clear();
            //数据
            string sss = data.Substring(4 + lenByteNum * 2, data.Length - 4 - lenByteNum * 2);
            string ss = string.Empty;
            int datalength = sss.Length / num;
            for (int i = 0; i < num; i++)
            {
                ss = sss.Substring(i * datalength, datalength);
                ss = formatData.GetDetailData_DLMS(ss);

                dataGridView1.Rows.Add();
                string[] temp = ss.Split(',');
                u = 0;
         
              
                // Cell 0 takes i+1, which starts at 1 because the rows were cleared above; the
                // other cells follow the same 24-character date rule as DisplayLoadProfile_New.
                for (; u < temp.Length + 1; u++)
                {
                    if (u == 0)
                        dataGridView1.Rows[i].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        if (temp[u - 1].Length != 24)
                        {
                            dataGridView1.Rows[i].Cells[u].Value = GetProfileData(temp[u - 1], scales[u - 1],units[u - 1]);
                        }
                        else
                            dataGridView1.Rows[i].Cells[u].Value = formatData.FormatDateTime(temp[u - 1], true, false);
                    }
                }

                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                // Repaints after each row, and also lets other clicks through while the loop runs.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// A scaler of 0 returns the text unchanged. Otherwise the text must parse as Int64, or it
        /// throws. For example, 12345 with scaler -2 gives 123.45, and with 3 gives 12345000.
        /// </summary>
        private string GetProfileData(string data,int scaler,string unit)
        {
            string value = data;
            if (scaler != 0)
            {
                // Math.Pow gives a double, so the product is formatted with the current culture,
                // and the decimal separator follows the system settings.
                value = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return value;
        }
        /// <summary>
        /// Wired to the control's Load event; applies font settings from sys.cfg and replaces the
        /// designer texts with translated ones before showing.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(inifile, this);
            GetLocalLanguage();
            // The From time defaults to one day before now.
            dtTimeFrom.Value = DateTime.Now.AddDays(-1);
        }

        /// <summary>
        /// Each text comes from lang by key and replaces the Chinese default that
        /// InitializeComponent set.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadLoadProfile_MD");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");     
            gbAll.Text = lang.GetLanguage("TimeRange");
        }

        /// <summary>
        /// The cursor goes back to default in finally even when SaveToExcel throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only raises the flag. The read loop sees it at its next pass, after the ReadLoadProfile
        /// call in progress returns, and rows already shown stay in the grid.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// Frees the designer components container, then lets the base class release the child
        /// controls.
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
        /// Designer layout: panel2 with the buttons and gbAll with the range pickers dock at the
        /// top, and panel3 holding the grid fills the rest. rbSelectTime starts checked, so a
        /// time-range read is the default.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.lbTo = new System.Windows.Forms.Label();
            this.rbSelectTime = new System.Windows.Forms.RadioButton();
            this.panel2 = new Panel();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();           
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Location = new System.Drawing.Point(12, 24);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(365, 26);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Checked = true;
            this.rbSelectTime.Location = new System.Drawing.Point(131, 24);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.TabStop = true;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(909, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(130, 11);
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
            this.btnExport.Location = new System.Drawing.Point(249, 11);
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
            this.btnReadMeter.Location = new System.Drawing.Point(11, 11);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(400, 23);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(138, 23);
            this.dtTimeTo.TabIndex = 127;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(188, 23);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 23);
            this.dtTimeFrom.TabIndex = 126;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(909, 469);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.dtTimeFrom);
            this.gbAll.Controls.Add(this.dtTimeTo);
            this.gbAll.Controls.Add(this.rbSelectTime);
            this.gbAll.Controls.Add(this.rbAllData);
            this.gbAll.Controls.Add(this.lbTo);
            this.gbAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAll.Location = new System.Drawing.Point(0, 55);
            this.gbAll.Name = "gbAll";
            this.gbAll.Size = new System.Drawing.Size(909, 60);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(909, 584);
            this.panel1.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 115);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(909, 469);
            this.panel3.TabIndex = 2;
            // 
            // ReadLoadProfile_Instant
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "ReadLoadProfile_Instant";
            this.Size = new System.Drawing.Size(909, 584);
            this.Load += new System.EventHandler(this.BillingData_Load);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
