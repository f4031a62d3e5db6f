/*
 * Reads a meter's instantaneous values over a serial link and shows them in a grid beside a phasor
 * diagram. Loading applies fonts and captions, takes the meter kind from sys.cfg to fix the
 * protocol number, and builds the grid columns. A read click does the handshake and reads the
 * CT/PT ratio, a neutral flag and three scalers. It then reads an object list that becomes one
 * grid row per object, and finally a value list that ShowData writes into those rows by position
 * before Painting copies voltages, currents and angles into the diagram. The scaler fields and the
 * Obis cell Tags are state the read leaves for ShowData and Painting, so those calls must follow
 * the read in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using IniFiles;
using Database;
using Protocol;
using Encrpty;
namespace  PRIRALIO.CN8N503
{ 
    /// <summary>
    /// A UserControl hosted by Main_CN8N503. All progress and error text goes to that window's log
    /// through WriteLogInRichedit, and only the handshake failure also opens a dialog.
    /// </summary>
    public class ReadInstantaneousData : UserControl
    {
        /// <summary>
        /// canread decides whether this screen can start a meter read.
        /// </summary>
        public ReadInstantaneousData(Main_CN8N503 m,bool canread)
        {
            // InitializeComponent must run first, because it creates btnReadMeter and every other
            // control the constructor and later handlers touch.
            InitializeComponent();
            // The host is stored as a plain Form, and each log call casts it back with "as
            // Main_CN8N503".
            main = m;
            // With canread false the button stays disabled, so btnReadMeter_Click, and with it
            // ShowData and Painting, cannot run from this screen.
            btnReadMeter.Enabled = canread;
        }  

        #region 声明变量
        /// <summary>
        /// Holds the Main_CN8N503 passed to the constructor. Every logging line in the read relies
        /// on that cast succeeding.
        /// </summary>
        Form main;
        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Built once per control from DatabaseFunc.Kind. It serves the DataPackList lookups that
        /// turn OBIS codes into explanation keys, units and scalers.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        /// <summary>
        /// Filled only in ReadEnergy_Load. MeterProtocol is then handed to every Protocol object
        /// the read button creates, so a read before Load has run would use protocol 0.
        /// </summary>
        string MeterKind = "";
        Int32 MeterProtocol = 0;
        bool stop = false;
        /// <summary>
        /// Primary-over-secondary ratios computed from the CT/PT reply on each successful read.
        /// Before the first read both stay 0.
        /// </summary>
        decimal CT_Value = 0;
        decimal PT_Value = 0;
        Boolean b_stand_obis = true;
        //矢量图参数
        float Un = 240;
        /// <summary>
        /// Un, In and Imax are pushed into the phasor control as nominal voltage, nominal current
        /// and maximum current by both Painting overloads on every call.
        /// </summary>
        float In = 10;
        float Umax = 288;
        float Imax = 100;

        /// <summary>
        /// Powers of ten that ShowData applies to V, A and power units in place of the row's own
        /// Scaler. The read overwrites each one only when the meter answers.
        /// </summary>
        int iVoltageScaler = -2;        //电压精度
        int iCurrentScaler = -2;        //电流精度
        int iPowerScaler = -1;          //有功精度
        #endregion

        #region 公共模块
        /// <summary>
        /// The meter kind from sys.cfg fixes the protocol number used by every later read, so the
        /// grid is built only after it is known.
        /// </summary>
        void ReadEnergy_Load(object sender, EventArgs e)
        {                                                
            // sys.cfg is opened from the executable's folder. The same file supplies fonts, the
            // meter kind and, later, every serial and address setting.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Fonts are applied before GetLocalLanguage sets the captions, so the translated texts
            // are drawn with the configured font.
            FontSettingHelper.FontSettings(ini, this);            
            GetLocalLanguage();
                                   
            // A missing key gives an empty meter kind, which is still passed to
            // GetProtocolNoByMeterType to look up the protocol number.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);   
            // The columns are built here once. Each read then only clears and adds rows, so the
            // column names stay fixed for ShowData and Painting.
            CreatGrid_DLMS();
        }
        /// <summary>
        /// Replaces the captions set in InitializeComponent with texts looked up by key in the
        /// Language table. This covers the title, both buttons and the four menu items.
        /// </summary>
        void GetLocalLanguage()
        {            
            this.Text = lang.GetLanguage("InstantaneousData");
            btnExport.Text = lang.GetLanguage("Export");
            btnReadMeter.Text = lang.GetLanguage("Read");
            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");
        }

        #region 初始化数据表         
        /// <summary>
        /// 创建DLMS协议表格
        /// </summary>
        void CreatGrid_DLMS()
        {
            // Unbinding and clearing the columns first lets this method run again without
            // duplicating columns.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();

            // Column Names such as ItemOrder, Obis, Unit, Scaler and ReturnData are the keys used
            // by every cell access in this class, so renaming one breaks the read, ShowData and
            // Painting.
            DataGridViewTextBoxColumn OrderCol = new DataGridViewTextBoxColumn();
            OrderCol.HeaderText = lang.GetLanguage("Index");
            OrderCol.Name = "ItemOrder";
            OrderCol.Width = 50;
            dataGridView1.Columns.Add(OrderCol);

            DataGridViewTextBoxColumn FeeRateCol = new DataGridViewTextBoxColumn();
            FeeRateCol.HeaderText = lang.GetLanguage("OBIS");
            FeeRateCol.Name = "Obis";
            FeeRateCol.Width = 60;
            dataGridView1.Columns.Add(FeeRateCol);
            // The OBIS column shows only when strOBISSwitch is "on", in any letter case.
            if (FormatData.strOBISSwitch.ToLower() != "on") FeeRateCol.Visible = false;

            DataGridViewTextBoxColumn ExplainCol = new DataGridViewTextBoxColumn();
            ExplainCol.HeaderText = lang.GetLanguage("DataExplain");
            ExplainCol.Name = "Explain";
            ExplainCol.Width = 245;
            dataGridView1.Columns.Add(ExplainCol);

            // Unit and Scaler are hidden columns that carry each row's formatting data for
            // ShowData.
            DataGridViewTextBoxColumn UnitCol = new DataGridViewTextBoxColumn();
            UnitCol.HeaderText = "Unit";
            UnitCol.Name = "Unit";
            UnitCol.Visible = false;
            dataGridView1.Columns.Add(UnitCol);

            DataGridViewTextBoxColumn ScalerCol = new DataGridViewTextBoxColumn();
            ScalerCol.HeaderText = "Scaler";
            ScalerCol.Name = "Scaler";
            ScalerCol.Visible = false;
            dataGridView1.Columns.Add(ScalerCol);

            // Receives the formatted text from ShowData, such as "230.12 V", which Painting later
            // strips and parses.
            DataGridViewTextBoxColumn ReturnCol = new DataGridViewTextBoxColumn();
            ReturnCol.HeaderText = lang.GetLanguage("Data");
            ReturnCol.Name = "ReturnData";
            ReturnCol.Width = 120;
            dataGridView1.Columns.Add(ReturnCol);

            // Columns come only from the definitions above, and none are generated from a bound
            // source.
            dataGridView1.AutoGenerateColumns = false;
            // Sorting is disabled because ShowData writes values by row index; a re-sorted grid
            // would put values on the wrong items.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                this.dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }
        /// <summary>
        /// 公共块
        /// </summary>
        void LoadDataInGrid()
        {
            //此为数据包第一个瞬时数据的序号
            string strSql = "Select * From DataPackList Where (GroupCode='C' and (ItemOrder between 1 and 36)) Order by ItemOrder";
            // Takes DataPackList items 1 to 36 of group C in ItemOrder order, one grid row per
            // record.
            DataTable dt = database.GetTable(strSql);

            int j = 0;
            string strHeadName = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            foreach (DataRow dr in dt.Rows)
            {
                // The new row is written through index j, which points at it only when the grid
                // starts empty.
                this.dataGridView1.Rows.Add();
                string strItemOrder = dr["ItemOrder"].ToString();
                // The shown index counts rows from 1, while the explanation key below uses the
                // record's own ItemOrder. For example, a record with ItemOrder 7 that is the third
                // row shows "3" with key DataPackList_Instant7.
                this.dataGridView1.Rows[j].Cells["ItemOrder"].Value = (j + 1).ToString();
                this.dataGridView1.Rows[j].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Instant" + strItemOrder);
                this.dataGridView1.Rows[j].Cells["Unit"].Value = dr["Unit"].ToString();
                this.dataGridView1.Rows[j].Cells["Scaler"].Value = dr["Scaler"].ToString();     
                this.dataGridView1.Rows[j].Cells["Obis"].Value = dr["OBIS"].ToString();                
                j++;
            }
        }

        /// <summary>
        /// Sets the Select cell to true on each row currently selected in the grid. menuClear_Click
        /// does the same with false.
        /// </summary>
        void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in this.dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = true;
            }
        }
        void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in this.dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = false;
            }
        }
        /// <summary>
        /// Only visible rows are marked. Rows hidden from view keep their current Select value, and
        /// menuClearAll_Click follows the same rule.
        /// </summary>
        void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in this.dataGridView1.Rows)
            {
                if (dr.Visible) dr.Cells["Select"].Value = true;
            }
        }
        void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in this.dataGridView1.Rows)
            {
                if (dr.Visible) dr.Cells["Select"].Value = false;
            }
        }
        #endregion
        #region 抄表        
        void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Rows are cleared first so the rows added by this read start at index 0, as ShowData
            // expects.
            dataGridView1.Rows.Clear();
            // Refresh repaints the emptied grid at once, before the blocking serial exchange below
            // starts.
            this.dataGridView1.Refresh();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Settings are read from sys.cfg on every click, so edits take effect on the next
            // read. Defaults are COM1, 1200 baud, a 200 sleep time and a 1500 wait time.
            b_stand_obis = ini.ReadStrValue("Config", "StandardOBIS", "").ToLower().Contains("true");
            // These conversions sit outside the try. A non-numeric BaudRate, SleeppingTime,
            // WaittingTime or LoopNums value therefore throws straight out of the click handler,
            // before any port is opened.
            string COMName = ini.ReadStrValue("COM", "COM", "COM1");
            Int32 COMRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            Int32 SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            Int32 WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 times = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            // Cleared at the start of each read. btnStop_Click is the only place that sets it to
            // true.
            stop = false;

            // A new Protocol object is created on every click, so each read performs its own
            // handshake and ends with its own reset and close in the finally block.
            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            // Convert.ToBoolean accepts "True" or "False" in any case. Any other text throws, also
            // outside the try.
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            
            string mno = ini.ReadStrValue("Config", "MeterNo", "");
            // PriAddr defaults to "17" when missing, and MeterAddr and MeterNo default to empty.
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(COMName, COMRate);
            // Single-character addresses are zero-padded, e.g. "5" becomes "05"; longer values
            // pass through unchanged.
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), mno);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;
            string error = "";
            // One FormatData instance serves the whole read. It turns OBIS text into the hex form
            // used in commands and decodes replies with GetDetailData_DLMS.
            FormatData FD = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                (main as Main_CN8N503).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the reason is logged from ReturnErrorInfo, and the error code is
                // looked up through the Language table for the dialog text. The return still
                // passes through the finally block.
                if (!protocol.ShakingHand(ref error))
                {
                    (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");                    
                    dlg.ErrorDlg(lang.GetLanguage(error));
                    return;
                }
                else
                {
                    (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    //CT  PT
                    string returndata = string.Empty;
                    string obis = string.Empty;
                    string cmd = string.Empty;

                    obis = FD.OBISToString("0.0.128.138.0.255");
                    // Class 1, attribute 2 is the value attribute of a DLMS Data object. The reply
                    // is the raw hex that the substrings below cut up.
                    cmd = "0001" + obis + "0200";
                    protocol.MeterCmd = cmd;
                    returndata = protocol.Read();
                    // Without the CT/PT reply nothing else is read. The finally block still resets
                    // the meter and closes the port.
                    if (returndata == "" || returndata == null)
                    {
                        (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        return;
                    }

                    // The first four hex characters are skipped. CT primary is 8 hex characters
                    // and CT secondary 4 hex characters in tenths, and PT follows the same way.
                    // Example: "000000C8" and "0032" give 200 and 5, so CT_Value = 200 / 5 = 40.
                    returndata = returndata.Substring(4);
                    txtCT1.Text = Convert.ToInt32(returndata.Substring(0, 8), 16).ToString();
                    txtCT2.Text = ((decimal)(Convert.ToInt32(returndata.Substring(8, 4), 16) / 10.0)).ToString();
                    txtPT1.Text = Convert.ToInt32(returndata.Substring(12, 8), 16).ToString();
                    txtPT2.Text = ((decimal)(Convert.ToInt32(returndata.Substring(20, 4), 16) / 10.0)).ToString();
                    // A zero field is shown as 1 so that neither ratio below divides by zero and a
                    // missing ratio reads as 1:1.
                    txtCT1.Text = txtCT1.Text == "0" ? "1" : txtCT1.Text;
                    txtCT2.Text = txtCT2.Text == "0" ? "1" : txtCT2.Text;
                    txtPT1.Text = txtPT1.Text == "0" ? "1" : txtPT1.Text;
                    txtPT2.Text = txtPT2.Text == "0" ? "1" : txtPT2.Text;
                    // Each ratio is computed from the displayed texts after the zero check. For
                    // example, PT "11000" over "110" gives PT_Value = 100.
                    CT_Value = Convert.ToDecimal(txtCT1.Text) / Convert.ToDecimal(txtCT2.Text);
                    PT_Value = Convert.ToDecimal(txtPT1.Text) / Convert.ToDecimal(txtPT2.Text);

                    (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("InstantaneousData") + "......");                    

                    //新增中性线数据读取
                    obis = FD.OBISToString("0.0.128.128.10.255");
                    // Same class 1, attribute 2 request as the CT/PT read, here aimed at the
                    // neutral object.
                    cmd = "0001" + obis + "0200";
                    protocol.MeterCmd = cmd;                               
                    returndata = protocol.Read();

                    if (returndata != null && returndata != string.Empty)
                    {
                        // The neutral flag is off when byte 2 of the reply is "00" and on for any
                        // other value. An empty or failed read also turns it off. A reply shorter
                        // than four characters throws and ends the whole read.
                        if (returndata.Substring(2, 2) == "00") ocDraw.bNeutral = false;
                        else ocDraw.bNeutral = true;
                    }
                    else
                    {
                        ocDraw.bNeutral = false;
                    }

                    //电压精度
                    obis = FD.OBISToString("1.0.32.7.0.255");
                    // The command is class id, OBIS, then attribute. Class 3, attribute 3 is the
                    // DLMS register scaler_unit, and its first comma field is taken as the
                    // power-of-ten scaler.
                    cmd = "0003" + obis + "0300";
                    protocol.MeterCmd = cmd;                               
                    returndata = protocol.Read();
                    // On a failed read the scaler keeps its previous value: the field initialiser
                    // on the first read, or whatever an earlier click left.
                    if (returndata != null && returndata != string.Empty)
                    {
                        returndata = FD.GetDetailData_DLMS(returndata);
                        string[] lines = returndata.Split(',');
                        // int.Parse needs the first field to be integer text such as "-2".
                        // Anything else throws, and the catch below ends the whole read with the
                        // message logged.
                        iVoltageScaler = int.Parse(lines[0]);
                    }

                    //电流精度
                    obis = FD.OBISToString("1.0.31.7.0.255");
                    // Same class 3, attribute 3 request as the voltage scaler. A failed read keeps
                    // the current iCurrentScaler.
                    cmd = "0003" + obis + "0300";
                    protocol.MeterCmd = cmd;
                    returndata = protocol.Read();
                    if (returndata != null && returndata != string.Empty)
                    {
                        returndata = FD.GetDetailData_DLMS(returndata);
                        string[] lines = returndata.Split(',');
                        iCurrentScaler = int.Parse(lines[0]);
                    }

                    //有功精度
                    obis = FD.OBISToString("1.0.21.7.0.255");
                    // Same pattern for the power scaler, which ShowData uses for W, var and VA
                    // rows.
                    cmd = "0003" + obis + "0300";
                    protocol.MeterCmd = cmd;
                    returndata = protocol.Read();
                    if (returndata != null && returndata != string.Empty)
                    {
                        returndata = FD.GetDetailData_DLMS(returndata);
                        string[] lines = returndata.Split(',');
                        iPowerScaler = int.Parse(lines[0]);
                    }

                    // The object list defines the rows. The matching value list is read further
                    // down from the same OBIS with a last group of 254.
                    obis = FD.OBISToString("1.0.1.7.0.253");
                    cmd = "0001" + obis + "0200";
                    protocol.MeterCmd = cmd;
                    returndata = protocol.Read();                     
                    if (returndata != null && returndata != string.Empty)
                    {   
                        // The list reply carries the object count in hex characters 2–3; after
                        // dropping the first four characters, each object takes exactly 16 hex
                        // characters.
                        int Rows  = Convert.ToInt32(returndata.Substring(2, 2), 16);
                        returndata = returndata.Substring(4);

                        for (int index = 0; index < Rows; index++)
                        {
                            // Characters 8–13 of each entry are the OBIS part looked up here;
                            // Substring(16) below skips to the next entry, so the entry width must
                            // stay in step with the meter's reply.
                            string strTemp = FD.StringToOBIS(returndata.Substring(8, 6));
                            // Single quotes are doubled so the OBIS text stays inside the SQL
                            // string literal.
                            string strSql = string.Format("Select * From DataPackList Where GroupCode='C' and OBIS='{0}'", strTemp.Replace("'", "''"));
                            // Looks up the decoded OBIS in group C. Only the first matching record
                            // is used if several match.
                            DataTable dt = database.GetTable(strSql);                            
                            // A known OBIS takes its explanation, unit and scaler from
                            // DataPackList. The Tag is what Painting switches on, so both branches
                            // set it.
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                dataGridView1.Rows.Add(1);
                                // Each row's index is the grid's row count after the add, so rows
                                // are numbered from 1 in the order of the list.
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = dataGridView1.Rows.Count;
                                // The explanation key comes from the record's ItemOrder, the same
                                // key scheme LoadDataInGrid uses.
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Instant" + dt.Rows[0]["ItemOrder"].ToString());                                
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = dt.Rows[0]["Unit"].ToString();
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = dt.Rows[0]["Scaler"].ToString();
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Tag = dt.Rows[0]["OBIS"].ToString();                                
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = dt.Rows[0]["OBIS"].ToString();                                
                            }
                            else
                            {
                                // An unknown OBIS still gets a row so positions keep lining up
                                // with the value reply. Scaler "0" and an empty unit make ShowData
                                // show the raw number through its default case.
                                dataGridView1.Rows.Add(1);
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = dataGridView1.Rows.Count;
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = "";                                
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = "";
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = "0";
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = strTemp;
                                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Tag = strTemp;
                            }

                            returndata = returndata.Substring(16);
                        }

                        // Repaints the filled rows before the value read, so the list is visible
                        // while the meter is asked again.
                        dataGridView1.Refresh();

                        // Read only after the object list, because ShowData needs the rows built
                        // from that list to exist first.
                        obis = FD.OBISToString("1.0.1.7.0.254");
                        cmd = "0001" + obis + "0200";
                        protocol.MeterCmd = cmd;                                       
                        returndata = protocol.Read();
                        // A failed value read leaves the rows with empty ReturnData cells and
                        // skips ShowData and Painting. The finally block still runs.
                        if (returndata == "" || returndata == null)
                        {
                            (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");                                                        
                        }
                        else
                        {
                            (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                            ShowData(returndata);
                            // Moves the current cell to the last row so the grid scrolls to the
                            // end of the list.
                            dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                            // Painting must follow ShowData, because it parses the ReturnData
                            // texts that ShowData writes.
                            Painting();
                        }
                    }                    
                    else
                    {
                        (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");                       
                        // No rows are built when the object list fails. Returning here still
                        // passes through the finally block.
                        return;
                    }                    
                }
            }            
            catch (Exception ex)
            {
                (main as Main_CN8N503).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions, so the meter is
                // reset, the port closed and the cursor restored.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Copies voltages, currents and angles from the grid into the phasor control. Text is
        /// parsed after the unit suffixes written by ShowData are removed.
        /// </summary>
        void Painting()
        {
            // One try wraps the whole loop, so the first row that throws ends the copying
            // silently. Diagram values set by earlier rows stay, and later rows are skipped.
            try
            {                
                // The scale values are set from the fields on every call, before any row is
                // copied.
                ocDraw.NominalVoltage = Un;
                ocDraw.MaximumCurrent = Imax;
                ocDraw.NominalCurrent = In;
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    string data = dataGridView1.Rows[i].Cells["ReturnData"].Value.ToString();
                    data = data.Replace(" V", "");
                    data = data.Replace(" A", "");
                    data = data.Replace(" °", "");
                    data = data.Replace(" deg", "");
                    // The switch matches either the dotted OBIS form or a text name, lowercased.
                    // It reads Tag, which only the meter read sets.
                    switch (dataGridView1.Rows[i].Cells["Obis"].Tag.ToString().ToLower())
                    {
                        case "32.7.0":
                        case "voltage,phase a":
                            // Each match overwrites one diagram field. A row whose Tag matches no
                            // case changes nothing, and diagram fields with no matching row keep
                            // their earlier values.
                            ocDraw.UA = (float)(Convert.ToDouble(data));
                            break;
                        case "52.7.0":
                        case "voltage,phase b":
                            ocDraw.UB = (float)(Convert.ToDouble(data));
                            break;
                        case "72.7.0":
                        case "voltage,phase c":
                            ocDraw.UC = (float)(Convert.ToDouble(data));
                            break;
                        case "31.7.0":
                        case "current,phase a":
                            ocDraw.IA = (float)(Convert.ToDouble(data));
                            break;
                        case "51.7.0":
                        case "current,phase b":
                            ocDraw.IB = (float)(Convert.ToDouble(data));
                            break;
                        case "71.7.0":
                        case "current,phase c":
                            ocDraw.IC = (float)(Convert.ToDouble(data));
                            break;
                        case "81.7.40":
                        case "ua-ia":
                            // The five angle cases fill the angle fields, each voltage against its
                            // current and phase a's voltage against b and c, straight from the
                            // parsed number.
                            ocDraw.AUia = (float)(Convert.ToDouble(data));
                            break;
                        case "81.7.51":
                        case "ub-ib":
                            ocDraw.AUib = (float)(Convert.ToDouble(data));
                            break;
                        case "81.7.62":
                        case "uc-ic":
                            ocDraw.AUic = (float)(Convert.ToDouble(data));
                            break;
                        case "81.7.10":
                        case "ua-ub":
                            ocDraw.AUba = (float)(Convert.ToDouble(data));
                            break;
                        case "81.7.20":
                        case "ua-uc":
                            ocDraw.AUca = (float)(Convert.ToDouble(data));
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Ignores the readings and fills the diagram with fixed values: 230 V, 5 A, 0° between
        /// each voltage and its current, and 120° and 240° between the voltages. It matches on the
        /// visible Obis value, not the Tag.
        /// </summary>
        void Painting(bool bTest)
        {
            try
            {
                // Sets the same scale values as the other overload. The row texts are stripped as
                // there, but each case assigns a fixed number instead of the text.
                ocDraw.NominalVoltage = Un;
                ocDraw.MaximumCurrent = Imax;
                ocDraw.NominalCurrent = In;
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    string data = dataGridView1.Rows[i].Cells["ReturnData"].Value.ToString();
                    data = data.Replace(" V", "");
                    data = data.Replace(" A", "");
                    data = data.Replace(" °", "");
                    data = data.Replace(" deg", "");
                    // For rows built by the read, Value and Tag of the Obis cell hold the same
                    // string in both branches, so this switch matches the same rows as Painting().
                    switch (dataGridView1.Rows[i].Cells["Obis"].Value.ToString().ToLower())
                    {
                        case "32.7.0":
                        case "voltage,phase a":
                            ocDraw.UA = 230;
                            break;
                        case "52.7.0":
                        case "voltage,phase b":
                            ocDraw.UB = 230;
                            break;
                        case "72.7.0":
                        case "voltage,phase c":
                            ocDraw.UC = 230;
                            break;
                        case "31.7.0":
                        case "current,phase a":
                            ocDraw.IA = 5;
                            break;
                        case "51.7.0":
                        case "current,phase b":
                            ocDraw.IB = 5;
                            break;
                        case "71.7.0":
                        case "current,phase c":
                            ocDraw.IC = 5;
                            break;
                        case "81.7.40":
                        case "ua-ia":
                            ocDraw.AUia = 0;
                            break;
                        case "81.7.51":
                        case "ub-ib":
                            ocDraw.AUib = 0;
                            break;
                        case "81.7.62":
                        case "uc-ic":
                            ocDraw.AUic = 0;
                            break;
                        case "81.7.10":
                        case "ua-ub":
                            ocDraw.AUba = 120;
                            break;
                        case "81.7.20":
                        case "ua-uc":
                            ocDraw.AUca = 240;
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Values are matched to grid rows by position only: value i goes to row i. The value reply
        /// must list items in the same order as the object list read just before, and the grid must
        /// not be cleared, sorted or refilled in between. A reply with more values than rows
        /// throws, and the read's catch reports it.
        /// </summary>
        void ShowData(string data)
        {
            string StrReturnValue = string.Empty;
            FormatData FD = new FormatData();
            // GetDetailData_DLMS turns the value reply into comma-separated fields, one per
            // object, in the order of the object list.
            StrReturnValue = FD.GetDetailData_DLMS(data);

            string[] strReceive = StrReturnValue.Split(',');
            for (int i = 0; i < strReceive.Length; i++)
            {
                // The row's Scaler text must parse as Int16. The value "0" written for unknown
                // objects yields a factor of 1.
                Int16 Scaler = Convert.ToInt16(dataGridView1.Rows[i].Cells["Scaler"].Value.ToString());
                string Unit = dataGridView1.Rows[i].Cells["Unit"].Value.ToString();
                // The default scale uses the row's own Scaler, e.g. raw 1234 with Scaler -1 gives
                // 123.4. The unit cases below replace it with the meter-wide scalers.
                string sTemp = (Convert.ToInt64(strReceive[i]) * Math.Pow(10, Scaler)).ToString();
                switch (Unit.Trim())
                {
                    // Both "w" and "W" match, and each power unit is shown with " k" in front of
                    // its trimmed unit, e.g. "kvar".
                    case "w":
                    case "W":
                    case "var":
                    case "VA":
                        // Power uses iPowerScaler and is shown in kilo-units, e.g. raw 12345 with
                        // -1 gives 1234.5 W, shown as "1.2345 kW".
                        sTemp = (Convert.ToInt64(strReceive[i]) * Math.Pow(10, iPowerScaler)).ToString();
                        // Convert.ToDecimal parses the double's text before the division by 1000,
                        // so the shown value keeps the digits printed for the double.
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = Convert.ToDecimal(sTemp) / 1000.0m + " k" + Unit.Trim();
                        break;
                    case "Wh":
                    case "VAh":
                    case "varh":
                        // Energy keeps the row scaler and is divided by 1000, e.g. 56789 Wh shows
                        // as "56.789 kWh".
                        Unit = " k" + Unit.Trim();
                        // Unit becomes " k" plus the trimmed unit, so "Wh" is shown as " kWh"
                        // after the divided number.
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = Convert.ToDecimal(sTemp) / 1000.0m + Unit;
                        break;
                    case "A":
                        // Current uses iCurrentScaler, e.g. raw 523 with -2 gives "5.23 A". The "
                        // A" suffix is what Painting strips before parsing.
                        sTemp = (Convert.ToInt64(strReceive[i]) * Math.Pow(10, iCurrentScaler)).ToString();
                        // The unit is appended with one space, giving the " A" suffix that
                        // Painting removes.
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = sTemp + " " + Unit;
                        break;
                    case "V":
                        // Voltage uses iVoltageScaler, e.g. raw 23012 with -2 gives "230.12 V".
                        sTemp = (Convert.ToInt64(strReceive[i]) * Math.Pow(10, iVoltageScaler)).ToString();
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = sTemp + " " + Unit;
                        break;
                    default:
                        // Example: an unknown object with Scaler "0" and empty unit turns raw
                        // "1234" into "1234 " with a trailing space.
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = sTemp + " " + Unit;
                        break;
                }                
            }
        }        
        void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag. The read clears it again at its start.
            stop = true;
        }        
        #endregion
        #region 导出
        /// <summary>
        /// The cursor is restored even if the export throws; the exception itself is not caught
        /// here.
        /// </summary>
        void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The whole grid control is passed, so the export works from what is on screen,
                // not from the meter replies.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion
        #endregion      

        #region 界面布局
        Panel panel1;
        Panel panel3;
        DataGridView dataGridView1;
        Panel panel2;
        Button btnExport;
        Button btnReadMeter;
        ContextMenuStrip contextMenuStrip1;
        ToolStripMenuItem menuSelect;
        ToolStripMenuItem menuClear;
        ToolStripSeparator toolStripMenuItem1;
        ToolStripMenuItem menuSelectAll;
        ToolStripMenuItem menuClearAll;
        TextBox txtPT2;
        TextBox txtPT1;
        TextBox txtCT2;
        TextBox txtCT1;
        Label label7;
        Label label6;
        Label label3;
        Label label4;
        Label lbPT;
        Label label2;
        Label label1;
        Label lbCT;
        SplitContainer splitContainer1;
        /// <summary>
        /// The phasor diagram. Painting sets its voltages, currents, angles and scale, and the read
        /// sets its neutral flag.
        /// </summary>
        myControl.OnlineControl ocDraw;
        IContainer components = null;

        /// <summary>
        /// Disposes the components container, which owns the context menu. The base call disposes
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null only if InitializeComponent never ran. Disposing without a
            // disposing flag skips it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, suspends layout while setting sizes, fonts and styles, then
        /// resumes. It wires Load to ReadEnergy_Load, the two buttons to their click handlers and
        /// the four menu items to the select and clear handlers. The grid is read-only, selects
        /// full rows and lets no user add, delete or resize rows. The CT/PT text boxes and their
        /// labels are created hidden, so the ratio texts filled by a read are not shown. The
        /// Chinese captions here stand until GetLocalLanguage replaces them on Load.
        /// </summary>
        void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            panel1 = new Panel();
            panel3 = new Panel();
            dataGridView1 = new DataGridView();
            splitContainer1 = new SplitContainer();
            ocDraw = new myControl.OnlineControl();
            panel2 = new Panel();
            txtPT2 = new TextBox();
            txtPT1 = new TextBox();
            txtCT2 = new TextBox();
            txtCT1 = new TextBox();
            label7 = new Label();
            label6 = new Label();
            label3 = new Label();
            label4 = new Label();
            lbPT = new Label();
            label2 = new Label();
            label1 = new Label();
            lbCT = new Label();
            contextMenuStrip1 = new ContextMenuStrip(components);
            menuSelect = new ToolStripMenuItem();
            menuClear = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripSeparator();
            menuSelectAll = new ToolStripMenuItem();
            menuClearAll = new ToolStripMenuItem();
            btnExport = new Button();
            btnReadMeter = new Button();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            ((ISupportInitialize)dataGridView1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            panel2.SuspendLayout();
            contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // panel1
            panel1.Controls.Add(panel3);
            panel1.Controls.Add(panel2);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Margin = new Padding(3, 4, 3, 4);
            panel1.Name = "panel1";
            panel1.Size = new Size(1111, 803);
            panel1.TabIndex = 0;
            // panel3
            panel3.AutoScroll = true;
            panel3.Controls.Add(splitContainer1);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 55);
            panel3.Margin = new Padding(3, 4, 3, 4);
            panel3.Name = "panel3";
            panel3.Size = new Size(1111, 748);
            panel3.TabIndex = 1;
            // dataGridView1
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToOrderColumns = true;
            dataGridView1.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = Color.WhiteSmoke;
            alternatingStyle.WrapMode = DataGridViewTriState.True;
            dataGridView1.AlternatingRowsDefaultCellStyle = alternatingStyle;
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridView1.BackgroundColor = Color.White;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = SystemColors.Control;
            columnHeaderStyle.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            columnHeaderStyle.ForeColor = Color.FromArgb(0, 0, 192);
            columnHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            dataGridView1.ColumnHeadersHeight = 22;
            defaultStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultStyle.BackColor = SystemColors.Window;
            defaultStyle.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            defaultStyle.ForeColor = SystemColors.ControlText;
            defaultStyle.SelectionBackColor = SystemColors.Highlight;
            defaultStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultStyle.WrapMode = DataGridViewTriState.True;
            dataGridView1.DefaultCellStyle = defaultStyle;
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.Location = new Point(0, 0);
            dataGridView1.Margin = new Padding(3, 4, 3, 4);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.ReadOnly = true;
            dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.NullValue = "1212";
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
            dataGridView1.RowHeadersVisible = false;
            rowsStyle.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = Color.Black;
            rowsStyle.SelectionBackColor = Color.FromArgb(255, 224, 192);
            rowsStyle.SelectionForeColor = Color.Black;
            dataGridView1.RowsDefaultCellStyle = rowsStyle;
            dataGridView1.RowTemplate.Height = 23;
            dataGridView1.RowTemplate.Resizable = DataGridViewTriState.True;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.Size = new Size(619, 748);
            dataGridView1.TabIndex = 105;
            // splitContainer1
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.FixedPanel = FixedPanel.Panel2;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Margin = new Padding(3, 4, 3, 4);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(dataGridView1);
            splitContainer1.Panel2.Controls.Add(ocDraw);
            splitContainer1.Size = new Size(1111, 748);
            splitContainer1.SplitterDistance = 619;
            splitContainer1.SplitterWidth = 5;
            splitContainer1.TabIndex = 106;
            // ocDraw
            ocDraw.AUba = 0F;
            ocDraw.AUca = 0F;
            ocDraw.AUia = 0F;
            ocDraw.AUib = 0F;
            ocDraw.AUic = 0F;
            ocDraw.bWave = false;
            ocDraw.Dock = DockStyle.Fill;
            ocDraw.Font = new Font("Trebuchet MS", 9F);
            ocDraw.IA = 0F;
            ocDraw.IB = 0F;
            ocDraw.IC = 0F;
            ocDraw.IColor = Color.Green;
            ocDraw.InColor = Color.Orange;
            ocDraw.Location = new Point(0, 0);
            ocDraw.Margin = new Padding(3, 6, 3, 6);
            ocDraw.MaximumCurrent = 0F;
            ocDraw.Name = "ocDraw";
            ocDraw.NominalCurrent = 0F;
            ocDraw.NominalVoltage = 0F;
            ocDraw.P = 0F;
            ocDraw.Q = 0F;
            ocDraw.Size = new Size(487, 748);
            ocDraw.TabIndex = 0;
            ocDraw.UA = 0F;
            ocDraw.UB = 0F;
            ocDraw.UC = 0F;
            ocDraw.UColor = Color.Red;
            ocDraw.UmaxColor = Color.OrangeRed;
            // panel2
            panel2.Controls.Add(txtPT2);
            panel2.Controls.Add(txtPT1);
            panel2.Controls.Add(txtCT2);
            panel2.Controls.Add(txtCT1);
            panel2.Controls.Add(label7);
            panel2.Controls.Add(label6);
            panel2.Controls.Add(label3);
            panel2.Controls.Add(label4);
            panel2.Controls.Add(lbPT);
            panel2.Controls.Add(label2);
            panel2.Controls.Add(label1);
            panel2.Controls.Add(lbCT);
            panel2.Controls.Add(btnExport);
            panel2.Controls.Add(btnReadMeter);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Margin = new Padding(3, 4, 3, 4);
            panel2.Name = "panel2";
            panel2.Size = new Size(1111, 55);
            panel2.TabIndex = 0;
            // txtPT2
            txtPT2.Location = new Point(583, 55);
            txtPT2.Margin = new Padding(3, 4, 3, 4);
            txtPT2.Name = "txtPT2";
            txtPT2.ReadOnly = true;
            txtPT2.Size = new Size(81, 23);
            txtPT2.TabIndex = 136;
            txtPT2.Visible = false;
            // txtPT1
            txtPT1.Location = new Point(447, 55);
            txtPT1.Margin = new Padding(3, 4, 3, 4);
            txtPT1.Name = "txtPT1";
            txtPT1.ReadOnly = true;
            txtPT1.Size = new Size(81, 23);
            txtPT1.TabIndex = 135;
            txtPT1.Visible = false;
            // txtCT2
            txtCT2.Location = new Point(982, 16);
            txtCT2.Margin = new Padding(3, 4, 3, 4);
            txtCT2.Name = "txtCT2";
            txtCT2.ReadOnly = true;
            txtCT2.Size = new Size(81, 23);
            txtCT2.TabIndex = 134;
            txtCT2.Visible = false;
            // txtCT1
            txtCT1.Location = new Point(846, 16);
            txtCT1.Margin = new Padding(3, 4, 3, 4);
            txtCT1.Name = "txtCT1";
            txtCT1.ReadOnly = true;
            txtCT1.Size = new Size(81, 23);
            txtCT1.TabIndex = 133;
            txtCT1.Visible = false;
            // label7
            label7.AutoSize = true;
            label7.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label7.Location = new Point(556, 54);
            label7.Name = "label7";
            label7.Size = new Size(17, 22);
            label7.TabIndex = 132;
            label7.Text = ":";
            label7.Visible = false;
            // label6
            label6.AutoSize = true;
            label6.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label6.Location = new Point(955, 15);
            label6.Name = "label6";
            label6.Size = new Size(17, 22);
            label6.TabIndex = 131;
            label6.Text = ":";
            label6.Visible = false;
            // label3
            label3.AutoSize = true;
            label3.Location = new Point(681, 61);
            label3.Name = "label3";
            label3.Size = new Size(16, 17);
            label3.TabIndex = 130;
            label3.Text = "V";
            label3.Visible = false;
            // label4
            label4.AutoSize = true;
            label4.Location = new Point(535, 61);
            label4.Name = "label4";
            label4.Size = new Size(16, 17);
            label4.TabIndex = 129;
            label4.Text = "V";
            label4.Visible = false;
            // lbPT
            lbPT.AutoSize = true;
            lbPT.Location = new Point(402, 61);
            lbPT.Name = "lbPT";
            lbPT.Size = new Size(22, 17);
            lbPT.TabIndex = 128;
            lbPT.Text = "PT";
            lbPT.Visible = false;
            // label2
            label2.AutoSize = true;
            label2.Location = new Point(1080, 22);
            label2.Name = "label2";
            label2.Size = new Size(16, 17);
            label2.TabIndex = 127;
            label2.Text = "A";
            label2.Visible = false;
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(934, 22);
            label1.Name = "label1";
            label1.Size = new Size(16, 17);
            label1.TabIndex = 126;
            label1.Text = "A";
            label1.Visible = false;
            // lbCT
            lbCT.AutoSize = true;
            lbCT.Location = new Point(801, 22);
            lbCT.Name = "lbCT";
            lbCT.Size = new Size(23, 17);
            lbCT.TabIndex = 125;
            lbCT.Text = "CT";
            lbCT.Visible = false;
            // contextMenuStrip1
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { menuSelect, menuClear, toolStripMenuItem1, menuSelectAll, menuClearAll });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new Size(125, 98);
            // menuSelect
            menuSelect.Name = "menuSelect";
            menuSelect.Size = new Size(124, 22);
            menuSelect.Text = "选择当前";
            menuSelect.Click += new EventHandler(menuSelect_Click);
            // menuClear
            menuClear.Name = "menuClear";
            menuClear.Size = new Size(124, 22);
            menuClear.Text = "清除当前";
            menuClear.Click += new EventHandler(menuClear_Click);
            // toolStripMenuItem1
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(121, 6);
            // menuSelectAll
            menuSelectAll.Name = "menuSelectAll";
            menuSelectAll.Size = new Size(124, 22);
            menuSelectAll.Text = "选择所有";
            menuSelectAll.Click += new EventHandler(menuSelectAll_Click);
            // menuClearAll
            menuClearAll.Name = "menuClearAll";
            menuClearAll.Size = new Size(124, 22);
            menuClearAll.Text = "清除所有";
            menuClearAll.Click += new EventHandler(menuClearAll_Click);
            // btnExport
            btnExport.Image = PRIRALIO.Properties.Resources.excel;
            btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            btnExport.Location = new Point(130, 11);
            btnExport.Margin = new Padding(3, 4, 3, 4);
            btnExport.Name = "btnExport";
            btnExport.Size = new Size(113, 37);
            btnExport.TabIndex = 22;
            btnExport.Text = "导 出";
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += new EventHandler(btnExport_Click);
            // btnReadMeter
            btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            btnReadMeter.Location = new Point(11, 11);
            btnReadMeter.Margin = new Padding(3, 4, 3, 4);
            btnReadMeter.Name = "btnReadMeter";
            btnReadMeter.Size = new Size(113, 37);
            btnReadMeter.TabIndex = 21;
            btnReadMeter.Text = "抄表";
            btnReadMeter.UseVisualStyleBackColor = true;
            btnReadMeter.Click += new EventHandler(btnReadMeter_Click);
            // ReadInstantaneousData
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ReadInstantaneousData";
            this.Size = new Size(1111, 803);
            this.Load += new EventHandler(ReadEnergy_Load);
            panel1.ResumeLayout(false);
            panel3.ResumeLayout(false);
            ((ISupportInitialize)dataGridView1).EndInit();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
