/*
 * Reads a meter's load profile over a serial DLMS link and shows it in a grid that can be exported
 * to Excel. The Read button loads port and address settings from sys.cfg and handshakes with the
 * meter. It then reads the profile's capture-object list, which CreatLoadCurveGrid turns into
 * columns while filling the shared units, scales and colIndex. After that it requests profile
 * blocks and appends them as rows through DisplayLoadProfile_New until ReadLoadProfile clears its
 * next flag, an empty or "0100" reply arrives, or Stop sets the stop flag. Columns must therefore
 * be built before rows, and the finally block resets the meter and closes the port however reading
 * ends.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Protocol;
using IniFiles;
using Database;
using Excel = Microsoft.Office.Interop.Excel;

namespace PRIRALIO.EM1011
{
    public partial class ReadLoadProfile_MD : UserControl
    {
        /// <summary>
        /// Stored as a Form but cast back to Main_EM1011 whenever a log line is written; the
        /// constructor only accepts Main_EM1011, so those casts hold.
        /// </summary>
        Form main;
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by the Stop button, cleared at the start of each read, and polled once per block in
        /// the read loop.
        /// </summary>
        bool stop = false;
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// units and scales are indexed by capture-object position and filled by
        /// CreatLoadCurveGrid; with 50 slots, at most 50 capture objects can be handled.
        /// </summary>
        string[] units = new string[50];
        int[] scales = new int[50];
        /// <summary>
        /// Position of the capture object 0.0.96.10.1.255, whose values are shown as status bits;
        /// -1 means the profile has no such column.
        /// </summary>
        int colIndex = -1; 
        public ReadLoadProfile_MD(Main_EM1011 m, bool canread)
        {
            InitializeComponent();
            main = m;
            // When canread is false the Read button starts disabled, so only existing grid data
            // can be viewed or exported.
            btnReadMeter.Enabled = canread;
        }
        #region Create DataGrid Column
        /// <summary>
        /// 创建负荷曲线返回结果列
        /// </summary>
        /// <param name="arrary">每项数据的字符串数组</param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // colIndex is reset with the columns so a status column from an earlier read cannot
            // leak into this one.
            dataGridView1.Columns.Clear();
            colIndex = -1;
            int length = arrary.Length;
            //先创建索引
            dataGridView1.Columns.Add("Index", "Index");
            // An empty first entry leaves only the Index column; units and scales then keep
            // whatever an earlier read stored.
            if (arrary[0] == "") return;
            for (int i = 0; i < length ; i++)
            {
                string text="";
                // Each entry is "classid,obis,attribute"; fewer than three fields would throw on
                // the index access below.
                string[] temp = arrary[i].Split(new char[] { ',' });
                string classid=temp[0];
                string obis=formatData.StringToOBIS(temp[1]);
                if (obis == "0.0.96.10.1.255") colIndex = i;
                string attribute=temp[2].PadLeft(2,'0');
                string sql="Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // ClassID is padded to four characters and Attribute to two to match the stored
                // keys; single quotes are doubled before insertion into the SQL text.
                sql=string.Format(sql,classid.PadLeft(4,'0').Replace("'", "''"),obis.Replace("'", "''"),attribute.Replace("'", "''"));
                DataTable dt=database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string textvalue = dt.Rows[0]["Unit"].ToString();
                    string textKey = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    string phase = FormatData.getSinglePhase(dt.Rows[0]["OBIS"].ToString());
                    // A single-phase OBIS replaces the item description with the phase-specific
                    // label.
                    if (phase != string.Empty) textKey = lang.GetLanguage("ItemSinglePhase" + phase);
                    //添加单位，如果没有单位的话，直接显示描述文字
                    if (textvalue == "null" || textvalue == "") text = textKey;
                    else
                        text = textKey+"("+ textvalue + ")";
                    //读取每列的单位和比例因子放在从别的方法取出来
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // Scaler is a power of ten applied later by GetProfileData; a non-numeric
                    // Scaler would throw here.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                    
                }
                else
                {
                    text = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                    // Column i+1 holds capture object i, because column 0 is the Index column.
                    dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), text);
            }
        }
        #endregion

        #region Display Load Profile
        /// <summary>
        /// 显示抄读到的负荷曲线
        /// </summary>
        /// <param name="data">负荷曲线返回结果</param>
        private void DisplayLoadProfile(string data)
        {
            //一共多少个块数据
            int total = 0;
            int count = Convert.ToInt16(data.Substring(2,2),16);
            if (count == 0) return;
            //一块数据包含多少个字节
            int offset = 0;
            // A length byte above 128 gives the count of following length bytes; for "0182010C..."
            // the byte 0x82 yields offset 2 and count 0x010C = 268.
            if (count > 128)
            {
                offset = count-128;
                count = Convert.ToInt16(data.Substring(4,offset*2),16);
            }
            dataGridView1.Rows.Clear();
            string tmp = data.Substring(4 + offset * 2, data.Length - 4 - offset * 2);
            string str = String.Empty;
            // Splits the remaining text into count equal slices, so every block must have the same
            // hex length.
            int len = tmp.Length / count;
            //循环创建每块数据
            for (int i = 0; i < count; i++)
            {
                str = tmp.Substring(i * len, len);
                //将数据转换为以','分割
                str = formatData.GetDetailData_DLMS(str);
                //添加新行
                dataGridView1.Rows.Add();
                string[] values = str.Split(new char[] { ',' });
                //初始化序号列
                total = 0;
                //修改为添加空行在修改值
                for (int n = 0; n < values.Length + 1; n++)
                {
                    //添加序号
                    if (n == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        // Values of exactly 24 characters are treated as date-times, the same
                        // length as the 12-byte time strings built in btnReadMeter_Click.
                        if (values[n - 1].Length != 24)
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[n].Value = GetProfileData(values[n - 1], scales[n - 1], units[n - 1]);
                                                    
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[n].Value = formatData.FormatDateTime(values[n - 1], true, false);
                        }
                    }
                }
                //置最后行为焦点
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                // Lets the grid repaint while rows are added.
                Application.DoEvents();
            }
        }
        #endregion

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //Read Config
            //读取配置文件
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            // Settings come from sys.cfg beside the executable, and each read supplies a default
            // when a key is absent.
            ifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comm = ifile.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ifile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTime = Convert.ToInt32(ifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(ifile.ReadStrValue("COM", "WaittingTime", "1500"));
            //声明通信协议类
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ifile.ReadStrValue("COM", "RS485", "False"));
            string meterno = ifile.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ifile.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ifile.ReadStrValue("Config", "MeterAddr", "");
            string password = ifile.ReadStrValue("Config", "Password", "");
            //Initial Port Parameter
            protocol.SetCom(comm, baudRate);
            // Both addresses are padded to at least two characters before being passed to the
            // protocol.
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = SleepTime;
            protocol.WaittingTime = WaitTime;
            string ret = "";
            dataGridView1.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                  // On handshake failure the method returns, but the finally block still resets
                  // the meter and closes the port.
                  if(!protocol.ShakingHand(ref ret))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                    }

                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmd = string.Empty;
                string strValue = string.Empty;
                string classid=string.Empty;
                string obis = string.Empty;
                //查找命令
                cmd = "A1";
                // The "A1" row supplies the profile's class ID and dotted OBIS; if no row is
                // found, Rows[0] throws.
                DataTable dt = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", cmd));
                classid = dt.Rows[0]["ClassID"].ToString();
                obis = dt.Rows[0]["Obis"].ToString();

                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r"+lang.GetLanguage("Channel") + "......");
                // Converts dotted decimal to hex bytes; for example, 0.0.96.10.1.255 becomes
                // 0000600A01FF.
                string []xx=obis.Split('.');
                obis = "";
                for(int i=0;i<xx.Length;i++)
                    obis += Convert.ToByte(xx[i]).ToString("X2");
                // Requests attribute 3 of the profile object, whose reply is the capture-object
                // list used to build the columns.
                strValue = classid + obis + "0300";
                
                protocol.MeterCmd = strValue;
                Application.DoEvents();
                if((ret = protocol.Read()) == "")
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                // The decoded list is split on '&' into one "classid,obis,attribute" entry per
                // column.
                xx = formatData.GetDetailData_DLMS(ret).Split('&');
                CreatLoadCurveGrid(xx);
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //抄读负荷数据
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int count = xx.Length;
                // The all-data request ends in 0200, while the time-range request uses 0201
                // followed by the range bytes.
                if (rbAllData.Checked)
                    strValue = classid + obis + "0200";
                else
                {
                    #region Set Time Range String
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives 0 for Sunday, which becomes "07"; the other days stay
                    // "01"–"06", and decimal formatting matches hex for these values.
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2,'0').Replace("00", "07");
                    // Builds 24 hex characters: year in four digits, then month, day, weekday,
                    // hour and minute in two each, and five zero bytes; for example, hour 13
                    // becomes "0D".
                    string strTimeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2")
                        + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2")
                        +"0000000000";
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string strTimeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2")
                        + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2")
                        + "0000000000";
                    // Embeds strTimeFrom and strTimeTo in a fixed byte sequence that is sent after
                    // the 0201 request suffix.
                    string tmp = "0102040204120008090600000100"+
                        "00FF0F02120000090C" + strTimeFrom + "090C" + strTimeTo + "0100";
                    strValue = classid + obis + "0201"+tmp;
                    #endregion
                }
                protocol.MeterCmd = strValue;
                Application.DoEvents();
                //循环读取负荷数据，直到结果为没有数据
                bool next = true;
                bool connect = false;
                int index = 1;
                // Clears any stop request left over from an earlier read.
                stop = false;
                while (next)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    // Only the first block is read with connect false; later blocks continue the
                    // same exchange.
                    if (index == 1) connect = false;
                    else connect = true;
                    if ((ret = protocol.ReadLoadProfile(ref next, connect)) == "")
                    {
                        // An empty reply ends the read without a success message, but the finally
                        // block still runs.
                        return;
                    }
                    // "0100" is treated as the reply meaning no data remains.
                    if (ret == "0100")
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // index tells DisplayLoadProfile_New whether to strip the leading tag and
                    // length bytes, which only the first block carries.
                    DisplayLoadProfile_New(ret, index);
                    index += 1;
                }
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            finally
            {
                //终止和表连接
                protocol.ResetMeter();
                //关闭串口
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

        }

        private string GetMeterStatus(string v)
        {
            // Parses a decimal string; for example, "40" is 0x28 and gives
            // "00101000,DSTEnabled,TerminalConverOpened,", and the caller trims the final comma.
            byte status=Convert.ToByte(v);
            string str = "";
            // A zero status returns the bare binary form with no labels.
            if (status == 0) return "00000000";
            str += Convert.ToString(status, 2).PadLeft(8, '0')+",";
            // Only bits 0x08 to 0x80 get labels; bits 0x01 to 0x04 appear only in the binary
            // digits.
            if ((status & 0x08) == 0x08)
                str += lang.GetLanguage("DSTEnabled") + ",";
            if ((status & 0x10) == 0x10)
                str += lang.GetLanguage("MagneticInfluence") + ",";
            if ((status & 0x20) == 0x20)
                str += lang.GetLanguage("TerminalConverOpened") + ",";
            if ((status & 0x40) == 0x40)
                str += lang.GetLanguage("MeterCoverOpened") + ",";
            if ((status & 0x80) == 0x80)
                str += lang.GetLanguage("PowerFailure") + ",";
            return str;
        }

        private void DisplayLoadProfile_New(string data, int index)
        {
            string str = "";
            //一共多少个块数据
            if (index == 1)
            {
                // The first block starts with a tag and length; a zero length means there is
                // nothing to show.
                int count = Convert.ToInt16(data.Substring(2, 2), 16);
                if (count == 0) return;
                // With a length byte above 128, the following count-128 bytes also belong to the
                // length and are skipped; for example, 0x81 skips one more byte.
                if (count > 128)
                {
                    int offset = count - 128;
                    data = data.Substring(4 + offset * 2);
                }
                else
                    data = data.Substring(4);
            }
            //循环创建每块数据
            str = formatData.GetDetailData_DLMS(data);
            // The decoded block is split on '&' into records and each record on ',' into column
            // values.
            string[] s=str.Split(new char[]{'&'});
            //初始化序号列
            int total = 0;
            for (int i = 0; i < s.Length; i++)
            {
                // Numbering continues from the current row count, so rows from later blocks follow
                // on from earlier ones.
                total = dataGridView1.Rows.Count;

                string dd = s[i];
                string[] values = dd.Split(new char[] { ',' });
                string[] arr = new string[values.Length + 1];

                for (int n = 0; n < values.Length + 1; n++)
                {
                    //添加序号
                    if (n == 0)
                        arr[n] = (total + 1).ToString();
                    else
                    {
                        if (values[n - 1].Length != 24)
                        {
                            arr[n] = GetProfileData(values[n - 1], scales[n - 1], units[n - 1]);
                            // colIndex is a capture-object position, so its cell is at n =
                            // colIndex + 1 after the Index column.
                            if (colIndex != -1 && n == (colIndex + 1))
                            {
                                arr[n] = GetMeterStatus(arr[n]);
                                arr[n] = arr[n].TrimEnd(',');
                            }
                        }
                        else
                        {
                            arr[n] = formatData.FormatDateTime(values[n - 1], true, false);
                        }
                    }
                }
                // The whole row is built as an array first and then added in one call.
                dataGridView1.Rows.Add(arr);

                //置最后行为焦点
                dataGridView1.CurrentCell = dataGridView1.Rows[total].Cells[0];
            }

        }

        private string GetProfileData(string data, int scaler, string unit)
        {
            string str = data;
            if (scaler != 0)
            {
                // A scaler of -2 turns "12345" into 123.45, up to double rounding; the value must
                // be an integer string or Convert.ToInt64 throws.
                str = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return str;
        }

        private void BillingData_Load(object sender, EventArgs e)
        {
            // Replaces the designer captions with text in the current language when the control
            // loads.
            GetLocalLanguage();
        }
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadLoadProfile_MD");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports the grid as shown, so columns must already have been built by a read;
                // the finally block restores the cursor even if export throws.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // The read loop sees this at its next iteration, after the current block finishes,
            // because that loop calls Application.DoEvents.
            stop = true;
        }

    }
}
