/*
 * Reads a meter's load profile over a serial link into a grid, and stores meter details for
 * export. The Read handler takes port and address settings from sys.cfg, does the handshake, and
 * reads five identity values into ExportFileTool. It then asks for the capture-object list, and
 * CreatLoadCurveGrid turns that list into grid columns and fills units, scales and colIndex. Next
 * it pulls the profile block by block, and DisplayLoadProfile_New decodes each block using those
 * arrays, which line up with the columns. Stop sets a flag that the loop checks between blocks,
 * and Export passes the grid to ExportFileTool.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace PRIRALIO.ThreePhaseBasic
{	
	/// <summary>
	/// The fields below are shared state. The read handler writes units, scales and colIndex
	/// through CreatLoadCurveGrid, and the display methods read them back for every record.
	/// </summary>
	public class ReadLoadProfile_MD_report : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Kept as a Form but cast to Main_ThreePhaseBasic at every log call. The constructor
		/// accepts only that type, so those casts cannot fail.
		/// </summary>
		private System.Windows.Forms.Form main;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnReadMeter;
		private System.Windows.Forms.GroupBox gbAll;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.DataGridView dataGridView1;        
		private System.Windows.Forms.RadioButton rbAllData;
        private System.Windows.Forms.RadioButton rbSelectTime;
        private System.Windows.Forms.Label lbTo;
		private Language lang=new Language();
        private FormatData formatData=new FormatData();
        private MyDlg dlg = new MyDlg();

        private System.Windows.Forms.Button btnExport;

        private System.Windows.Forms.Button btnStop;

        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;

        //stop=true，终止读取曲线
        private bool stop=false;
        private System.Windows.Forms.GroupBox gbTimeRange;
        /// <summary>
        /// Used for two lookups: ProfileItems, to name each column and get its scaler, and
        /// Command_DLMS_Event, to find which object holds the profile.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        //定义项目的单位
        private string[] units = new string[50];
        //定义项目的比例
        private int[] scales = new int[50];

        /// <summary>
        /// The status object's position in the capture list, or -1 when the list has none. Its grid
        /// column is colIndex + 1, because column 0 holds the row number.
        /// </summary>
        private int colIndex = -1;
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// InitializeComponent must run first, so the buttons exist before their state is set.
        /// </summary>
        public ReadLoadProfile_MD_report(Main_ThreePhaseBasic m,bool canread)
		{
			InitializeComponent();
			main=m;
			// When canread is false, the Read button starts disabled.
			btnReadMeter.Enabled=canread;
		}

        /// <summary>
        /// Each entry has the form "classid,obis,attribute". Grid column n + 1, units[n] and
        /// scales[n] all describe entry n, and a blank first entry leaves only the Index column.
        /// Units and scales hold 50 entries, so a list with more objects throws here.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            // Reset on every rebuild, so a status position left from an earlier list is not used
            // when the new list has no status object.
            colIndex = -1;
            int size = arrary.Length;
            dataGridView1.Columns.Add("Index", "Index");
            if (arrary[0] == "") 
                return;
            for (int n = 0; n < size; n++)
            {
                string form_head = "";
                // Each entry needs at least three comma-separated parts. With fewer, str[1] or
                // str[2] throws an index error.
                string[] str = arrary[n].Split(',');
                string classid = str[0];
                string obis = formatData.StringToOBIS(str[1]);
                // This remembers which column holds the status byte, so rows can show it as flags
                // instead of a number.
                if (obis == "0.0.96.10.1.255")
                    colIndex = n;
                // A one-digit attribute such as "2" becomes "02", which is the form the
                // ProfileItems query compares against.
                string att = str[2].PadLeft(2, '0');

                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // ClassID is padded to 4 digits and the attribute to 2 to match the stored keys.
                // Single quotes are doubled so they stay inside the SQL literals.
                sql = string.Format(sql, classid.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), att.Replace("'", "''"));
                DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    // The Item value becomes a language key by adding the prefix "proFileItem", so
                    // each profile item needs a matching entry in Language.
                    string item_name = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    if (unit == "null" || unit == "")
                    {
                        form_head = item_name;
                    }
                    else
                    {
                        form_head = item_name;
                    }
                    units[n] = dt.Rows[0]["Unit"].ToString();
                    // The scaler must be numeric text, or the conversion throws.
                    scales[n] = System.Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // When the object is not listed, the header falls back to the OBIS text.
                    form_head = obis;
                    units[n] = "";
                    scales[n] = 0;
                }
                // Columns are named Columns1, Columns2 and so on, in capture order. Grid column n
                // + 1 therefore matches units[n] and scales[n].
                dataGridView1.Columns.Add("Columns" + (n + 1).ToString(), form_head);
            }
        }


        /// <summary>
        /// Decodes a single reply that holds the whole array. It reads the record count from the
        /// header, cuts the rest into equal slices, and writes one row per slice, numbered from 1.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int temp = 0;
            // Hex digits 2 and 3 are the length byte after the tag byte. For example, "0103..."
            // gives 3 records.
            int n = System.Convert.ToInt16(data.Substring(2, 2), 16);
            if (n == 0)
                return;
            int len = 0;
            if (n > 128)
            {
                len = n - 128;
                // In long form, the count is in the following bytes. For example, "0182012C..."
                // gives 0x82, so len is 2 and the count is 0x012C, which is 300.
                n = System.Convert.ToInt16(data.Substring(4, len * 2), 16);
            }
            // Rows are cleared so that the numbering from i + 1 starts fresh for this reply.
            dataGridView1.Rows.Clear();
            string strRet = data.Substring(4 + len * 2, data.Length - 4 - len * 2);
            string load_content = string.Empty;
            // All records are taken to be the same length. Any remainder from the division is
            // ignored.
            int num = strRet.Length / n;
            for (int i = 0; i < n; i++)
            {
                load_content = strRet.Substring(i * num, num);
                load_content = formatData.GetDetailData_DLMS(load_content);

                dataGridView1.Rows.Add();
                string[] arraydata = load_content.Split(',');
                // Cell temp shows field temp - 1, so scales and units are read with the same
                // offset of one.
                for (temp = 0; temp < arraydata.Length+1; temp++)
                {
                    if(temp==0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                    else 
                    {
                        if (arraydata[temp - 1].Length != 24)
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[temp].Value =
                                GetProfileData(arraydata[temp - 1], scales[temp-1],units[temp-1]);
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[temp].Value =
                                formatData.FormatDateTime(arraydata[temp - 1], true, false);
                        }
                    }                    
                }
                // Setting CurrentCell scrolls the grid to the row just written, and DoEvents
                // repaints before the next record is decoded.
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                Application.DoEvents();                
            }
        }
        
		/// <summary>
		/// Runs the whole read on the UI thread. The order of the steps matters: the display step
		/// indexes into the columns, units and scales that come from the capture list, so that list
		/// must be read before any data block.
		/// </summary>
		private void btnReadMeter_Click(object sender, System.EventArgs e)
		{			
			IniFiles.IniFiles config=new IniFiles.IniFiles();
			config.IniFileName=System.Windows.Forms.Application.StartupPath+"\\sys.cfg";
			//代表串口
			string port=config.ReadStrValue("COM","COM","COM1");
			//代表波特率
			int baudRate=System.Convert.ToInt32(config.ReadStrValue("COM","BaudRate","1200"));
			//代表发命令的延时时间
			int sleeppingTime=System.Convert.ToInt32(config.ReadStrValue("COM","SleeppingTime","200"));
			//代表等待回应报文的时间
			int waittingTime=System.Convert.ToInt32(config.ReadStrValue("COM","WaittingTime","1500"));
            // A non-numeric timing or baud value, or a non-boolean RS485 value, throws here,
            // before the try block. Nothing has been opened or disabled at that point.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
			//代表是否RS485接口
			protocol.RS485 = System.Convert.ToBoolean(config.ReadStrValue("COM", "RS485", "False"));
			string meterno=config.ReadStrValue("Config","MeterNo","");
			string priaddr=config.ReadStrValue("Config","PriAddr","17");
			string meteraddr=config.ReadStrValue("Config","MeterAddr","");
			string password=config.ReadStrValue("Config","Password","");

			protocol.SetCom(port,baudRate);
			// Both addresses are padded to at least two characters. The meter number is passed
			// exactly as read.
			protocol.SetPara(priaddr.PadLeft(2,'0'),meteraddr.PadLeft(2,'0'),meterno);
			protocol.Password=password;
			protocol.EK=null;
			protocol.SleeppingTime=sleeppingTime;
			protocol.WaittingTime=waittingTime;
			
			string retStr="";
            // Columns are cleared before any request, so a failed read leaves an empty table
            // rather than the previous result.
            dataGridView1.Columns.Clear();
            try
            {
                // Disabling the button stops a second click from re-entering this handler while
                // DoEvents runs inside the read loop.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the handler returns from inside the try, so the finally block still
                // resets the meter and closes the port.
                if (!protocol.ShakingHand(ref retStr))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                        "(" + protocol.ReturnErrorInfo + ")\r");
                    // retStr is used as a language key for the error text.
                    this.dlg.ErrorDlg(lang.GetLanguage(retStr));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string result = string.Empty;
                //读取设备信息
                string obis = string.Empty;
                string classId = string.Empty;
                string obisHex = string.Empty;

                //取电表信息
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "Meter information......");
                // Each identity request has the same layout as the profile commands built later:
                // the class ID as four hex digits, the six OBIS bytes in hex, the attribute byte
                // 02, and a trailing 00.
                obis = "00010000600107FF0200";
                protocol.MeterCmd = obis;
                result = protocol.Read();
                // If any identity read fails, the whole read stops, and no profile request is
                // sent.
                if (result == "" || result == null)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                        "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                // These values are stored as members of ExportFileTool, so they stay set until the
                // next successful read replaces them.
                ExportFileTool.Consumer = formatData.GetDetailDataWithScalerAndUnit(500007, result, 0, "");

                obis = "00010000600100FF0200";            //取表号
                protocol.MeterCmd = obis;
                result = protocol.Read();
                if (result == "" || result == null)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                        "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                ExportFileTool.MeterNo = formatData.GetDetailDataWithScalerAndUnit(500000, result, 0, "");
                
                obis = "00010100000201FF0200";   //取电表类型
                protocol.MeterCmd = obis;
                result = protocol.Read();
                if (result == "" || result == null)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                        "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                ExportFileTool.MeterType = formatData.GetDetailDataWithScalerAndUnit(500074, result, 0, "");
                
                obis = "00010000600103FF0200";       //取软件版本号
                protocol.MeterCmd = obis;
                result = protocol.Read();
                if (result == "" || result == null)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                        "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                ExportFileTool.Programmer   = formatData.GetDetailDataWithScalerAndUnit(500053, result, 0, "");
                
                obis = "00080000010000FF0200";           //取电表日期
                protocol.MeterCmd = obis;
                result = protocol.Read();
                if (result == "" || result == null)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                        "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                // The first four hex digits are skipped before formatting. The split below expects
                // the formatted text to be a date and a time separated by one space.
                result = formatData.FormatDateTime(result.Substring(4), true, false);                
                ExportFileTool.CurrentDate = result.Split(' ')[0].Replace('/', '-');
                ExportFileTool.CurrentTime = result.Split(' ')[1];
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //根据需要获得相应的命令信息
                result   = "A1";
                // The row for EventID "A1" must exist; an empty result makes Rows[0] throw.
                DataTable dt = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", result));
                // The class ID from the table goes into the command unchanged. The stored text
                // must already be four hex digits to keep the layout the meter expects.
                classId = dt.Rows[0]["ClassID"].ToString();                
                obisHex = dt.Rows[0]["Obis"].ToString();
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") +"......");
                // The stored OBIS is dotted decimal. Each part becomes two hex digits, so
                // "1.0.99.1.0.255" gives "0100630100FF".
                string[]obisParts = obisHex.Split('.');
                obisHex = "";
                // A part above 255, or one that is not a number, makes Convert.ToByte throw. The
                // finally block then still runs.
                for (int i = 0; i < obisParts.Length; i++)
                    obisHex  += System.Convert.ToByte(obisParts[i]).ToString("X2");
                // Attribute 3 returns the capture-object list that defines the columns. The data
                // read below uses the same class and OBIS with attribute 2.
                obis    = classId + obisHex + "0300";
                protocol.MeterCmd = obis;
                // Gives the log a chance to repaint before the blocking read starts.
                System.Windows.Forms.Application.DoEvents();
                result   = protocol.Read();
                if (result == "" || result == null)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                        "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                // The decoded list separates capture objects with '&'. Each object is a
                // comma-separated class, OBIS and attribute, which CreatLoadCurveGrid splits
                // apart.
                result = formatData.GetDetailData_DLMS(result);
                string[] array = result.Split('&');
                CreatLoadCurveGrid(array);
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //获取负荷曲线

                #region 获取负荷曲线

                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                int size = array.Length;
                if (this.rbAllData.Checked)
                    obis = classId + obisHex + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int days = dtTimeFrom.Value.Day;
                    // DayOfWeek counts Sunday as 0. This turns "00" into "07", so Monday to Sunday
                    // map to 01 to 07; the other values contain no "00" and are unchanged.
                    string weeks = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each bound must be exactly 24 hex digits so that it matches the date-time
                    // length checked when rows are shown. The layout is year as 4 digits, then
                    // month, day and weekday, then hour and minute, then ten zero digits. For
                    // example, 14:30 becomes "0E1E".
                    string time_num1 = year.ToString("X4") + month.ToString("X2") + days.ToString("X2") + weeks +
                        dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "00000000" + "00";
                    //
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    days = dtTimeTo.Value.Day;
                    weeks = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string time_num2 = year.ToString("X4") + month.ToString("X2") + days.ToString("X2") + weeks +
                        dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "00000000" + "00";

                    // Both bounds are inserted after the fixed prefix and after each "090C"
                    // marker, so neither bound may change length.
                    string strData = "010204020412000809060000010000FF0F02120000090C" + time_num1 +
                        "090C" + time_num2 + "0100";
                    // After class and OBIS, "02" selects attribute 2, and "01" marks that access
                    // parameters follow, so strData carries the time range. The all-data branch
                    // sends "00" and no parameters.
                    obis = classId + obisHex + "0201" + strData;
                }
                protocol.MeterCmd = obis;
                Application.DoEvents();
                bool hasData = true;
                bool blockflag = false;
                // Counts blocks starting at 1. DisplayLoadProfile_New uses index 1 to remove the
                // array header from the first block only.
                int index = 1;
                // Cleared here so that a Stop click from an earlier read does not end this one at
                // once.
                stop = false;
                while (hasData)
                {
                    // Pumping messages here is what lets a Stop click set the flag. The flag is
                    // checked only between blocks, so a read already in progress still finishes.
                    System.Windows.Forms.Application.DoEvents();
                    //考虑是否停止
                    if (this.stop)
                    {
                        // Leaving the loop this way still reaches the success log below. A stopped
                        // read is therefore logged as successful, and the rows received so far
                        // stay in the grid.
                        break;
                    }
                    // Only the first request is sent without the block flag; every later call asks
                    // the meter for the next block.
                    if (index == 1)
                        blockflag = false;
                    else
                        blockflag = true;
                    // ReadLoadProfile clears hasData through the ref argument, and that ends the
                    // loop.
                    result = protocol.ReadLoadProfile(ref hasData, blockflag);
                    // A failure partway through returns here and leaves every row already added in
                    // the grid.
                    if (result == "" || result == null)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                            "(" + protocol.ReturnErrorInfo + ")\r");
                        return;
                    }
                    // A bare "0100" reply is taken as the end of the data and counts as success.
                    if (result == "0100")
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }

                    // Rows are appended, never replaced. Columns.Clear at the start of the read is
                    // what empties the grid between reads.
                    this.DisplayLoadProfile_New(result, index);                    
                    index++;
                }

                #endregion
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // This runs on every exit, including the early returns after a failed read, so the
                // meter is always reset and the port closed.
                protocol.ResetMeter();
                // The meter is reset before the port closes, so the reset goes out over the port
                // while it is still open.
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
		}

        /// <summary>
        /// v is decimal text of one byte, 0 to 255; any other text throws. The result is the 8-bit
        /// pattern, a comma, and a label for each of bits 3 to 7. Bits 0 to 2 appear only in the
        /// pattern. For example, 136 gives "10001000," followed by the DST and power-failure
        /// labels. Zero returns "00000000" with no comma.
        /// </summary>
        private string GetMeterStatus(string v)
        {
            // Any text that is not a whole number from 0 to 255, such as a scaled value with
            // decimals, throws a FormatException or OverflowException here.
            byte b = System.Convert.ToByte(v);
            string ret="";
            if (b == 0)
                return "00000000";
            // Convert.ToString with base 2 drops leading zeros, which is why the result is padded.
            // For example, 8 becomes "1000" and then "00001000".
            ret += System.Convert.ToString(b, 2).PadLeft(8, '0')+",";
            if ((b & 0x08) == 0x08)
                ret += lang.GetLanguage("DSTEnabled");
            if ((b & 0x10) == 0x10)
                ret += lang.GetLanguage("MagneticInfluence");
            if ((b & 0x20) == 0x20)
                ret += lang.GetLanguage("TerminalConverOpened");
            if ((b & 0x40) == 0x40)
                ret += lang.GetLanguage("MeterCoverOpened");
            if ((b & 0x80) == 0x80)
                ret += lang.GetLanguage("PowerFailure");
            return ret;
        }

        private void DisplayLoadProfile_New(string data,int index)
        {
            #region 导出数据
            // Holds the decoded text of the block. Its records are separated by '&' and their
            // fields by ','.
            string result = "";
            if (index == 1)
            {
                // The first block starts with a tag byte and a length byte. A length over 128
                // gives the count of extra length bytes that follow, so all of them are skipped.
                // For example, "0182..." gives 0x82 = 130, so two extra bytes and 4 + 4 = 8 hex
                // digits are dropped. Later blocks continue the same stream and are parsed whole.
                int n = System.Convert.ToInt16(data.Substring(2, 2), 16);
                // A zero count means the block holds no records, so no row is added.
                if (n == 0)
                    return;
                if (n > 128)
                {

                    int len = n - 128;
                    data = data.Substring(4 + len * 2);
                }
                else
                    data = data.Substring(4);
            }
           
            // Later blocks come in with no header, so they are decoded whole from their first
            // character.
            result = formatData.GetDetailData_DLMS(data);
           
            string[] arraysub = result.Split('&');
            int j = 0;
            for (j = 0; j < arraysub.Length; j++)
            {
                // Read before the row is added, so it is the index the new row will get. It is
                // used again below to select that row.
                int num = this.dataGridView1.Rows.Count;
                string onerecord = arraysub[j];
                string[] arraydata = onerecord.Split(',');
                string[] arrycells = new string[arraydata.Length+1];

                for (int i = 0; i < arraydata.Length+1; i++)
                {
                    // Rows.Count + 1 continues the numbering from earlier blocks. For example,
                    // after 40 rows the first record of the next block is numbered 41.
                    if (i == 0)
                        arrycells[i] = (dataGridView1.Rows.Count + 1).ToString();
                    else
                    {
                        // A field of exactly 24 hex digits is taken as a date-time; every other
                        // field is treated as a number.
                        if (arraydata[i - 1].Length != 24)
                        {
                            // Cell i shows field i - 1, so the scaler and unit come from capture
                            // position i - 1.
                            arrycells[i] = GetProfileData(arraydata[i - 1], scales[i - 1], units[i - 1]);
                            //update row meter status
                            if (colIndex != -1 && i == colIndex+1)
                            {
                                // With a nonzero scaler, GetProfileData returns text with four
                                // decimals, which GetMeterStatus cannot convert to a byte. The
                                // status object therefore needs a zero scaler in ProfileItems, or
                                // no row there at all.
                                arrycells[i] = GetMeterStatus(arrycells[i]);
                                // Removes the trailing comma that GetMeterStatus leaves when only
                                // bits 0 to 2 are set.
                                arrycells[i] = arrycells[i].TrimEnd(',');
                            }
                        }
                        else
                        {
                            arrycells[i] = formatData.FormatDateTime(arraydata[i - 1], true, false);
                        }
                    }
                }
                this.dataGridView1.Rows.Add(arrycells);
                // Selecting the new row scrolls the grid to it. Unlike DisplayLoadProfile, there
                // is no DoEvents here, so the grid repaints only when the read loop pumps
                // messages.
                this.dataGridView1.CurrentCell = dataGridView1.Rows[num].Cells[0];
            }
            #endregion
        }

        /// <summary>
        /// A zero scaler returns the text unchanged. Otherwise the value is multiplied by 10 to the
        /// power of the scaler and shown with four decimals; for example, "12345" with scaler -2
        /// gives "123.4500". Non-integer text throws.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string ret = data;
            if (scaler != 0)
            {
                // Math.Pow returns a double, so the scaled value is shown with four decimals
                // whatever the scaler. For example, "7" with scaler 3 gives "7000.0000".
                ret = (System.Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString("f4");
            }
            return ret;
        }

		//获取本地语言
		private void BillingData_Load(object sender, System.EventArgs e)
		{
			// Captions are set when the control loads, so the language in effect at that moment
			// decides the text shown.
			GetLocalLanguage();
		}
		//获取本地语言
		private void GetLocalLanguage()
		{
			// Every visible caption is replaced by its Language entry. The control's own name is
			// the key for its title.
			this.Text=lang.GetLanguage("ReadLoadProfile_MD_report");
			this.btnReadMeter.Text=lang.GetLanguage("Read");
			this.rbAllData.Text=lang.GetLanguage("AllData");
			this.rbSelectTime.Text=lang.GetLanguage("From");
			this.lbTo.Text=lang.GetLanguage("To");
            this.btnExport.Text=lang.GetLanguage("Export");

            this.btnStop.Text = lang.GetLanguage("Stop");

            this.gbTimeRange.Text=lang.GetLanguage("TimeRange");
		}

		
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports whatever the grid holds at the time, including a partial result after
                // Stop or a failed block.
                ExportFileTool.SaveToExcel_Pak(this.dataGridView1);
            }
            finally
            {
                // Runs even if the export throws, so the cursor never stays as a wait cursor.
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// This only sets the flag; the read loop checks it before requesting the next block.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            this.stop = true;

        }

        #region 界面代码

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing is true only on an explicit Dispose call, and only then is the components
			// container released. The base class then disposes the child controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.gbTimeRange = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.gbTimeRange.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(426, 19);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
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
            this.panel2.Size = new System.Drawing.Size(1065, 55);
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
            this.btnStop.TabIndex = 115;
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
            this.btnExport.TabIndex = 114;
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
            this.dataGridView1.Location = new System.Drawing.Point(3, 75);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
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
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(1059, 693);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.dataGridView1);
            this.gbAll.Controls.Add(this.gbTimeRange);
            this.gbAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAll.Location = new System.Drawing.Point(0, 55);
            this.gbAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Size = new System.Drawing.Size(1065, 772);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTimeRange.Location = new System.Drawing.Point(3, 20);
            this.gbTimeRange.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new System.Drawing.Size(1059, 55);
            this.gbTimeRange.TabIndex = 115;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1065, 827);
            this.panel1.TabIndex = 3;
            // 
            // ReadLoadProfile_MD_report
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ReadLoadProfile_MD_report";
            this.Size = new System.Drawing.Size(1065, 827);
            this.Load += new System.EventHandler(this.BillingData_Load);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
        #endregion
	}
}
