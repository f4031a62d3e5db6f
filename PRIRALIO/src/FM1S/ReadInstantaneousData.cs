/*
 * A user control that lists the meter read commands of group "M" from a database in a grid, lets
 * the user tick rows, then reads each ticked row's Obis command from the meter and shows the
 * formatted replies. On Load it reads the meter kind from sys.cfg and maps it to a protocol
 * number, builds the grid columns, and then fills the rows. The read button depends on that state:
 * MeterProtocol, the column names and the row order. A read does a handshake, then loops over the
 * rows, formats each reply by the row's position, and passes phase values to the hidden ocDraw
 * control through Painting. The Stop button raises a flag that the loop checks between rows, and
 * Export saves the grid to Excel.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using myControl;

namespace PRIRALIO.FM1S
{
   public class ReadInstantaneousData : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Holds the Main_FM1S given to the constructor; btnReadMeter_Click casts it back to write
        /// progress and errors into its log.
        /// </summary>
        private Form main;
        System.Data.DataTable tabMeterCmdGroup = new System.Data.DataTable(); //分组表的数据表
        /// <summary>
        /// Used only by LoadDataInGrid to fetch the command rows for the current protocol.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        private Panel panel1;
        private Panel panel3;
        private DataGridView dataGridView1;
        private Panel panel2;
        private Button btnExport;
        private Button btnReadMeter;
        

        MyDlg dlg = new MyDlg();
        Language lang = new Language();

        /// <summary>
        /// Read from sys.cfg in ReadEnergy_Load; MeterProtocol is derived from it there.
        /// </summary>
        private string MeterKind = "";//获取表类型
        /// <summary>
        /// Picks the command table, the language key prefix for the Explain text, and the Protocol
        /// instance used for reading, so it must be set before the grid is filled or a read starts.
        /// </summary>
        private int MeterProtocol = 0; //仪表的类型
        ContextMenuStrip contextMenuStrip1;
        ToolStripMenuItem menuSelect;
        ToolStripMenuItem menuClear;
        ToolStripSeparator toolStripMenuItem1;
        ToolStripMenuItem menuSelectAll;
        ToolStripMenuItem menuClearAll;
        Button btnStop;
        /// <summary>
        /// Set by btnStop_Click, cleared at the start of each read, and polled before every row so
        /// a read can end between rows.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Matches strings made only of digits (one or more); the read code uses it to decide
        /// whether a reply can be passed through Convert before the unit is added.
        /// </summary>
        Regex r = new Regex("^[0-9]{1,}$");
        /// <summary>
        /// Un, In and Imax are given to ocDraw in Painting as its nominal and maximum scale values.
        /// </summary>
        float Un = 240;//标称电压
        float In = 10;//标称电流
        float Umax = 288;//最大电压
        float Imax = 100;//最大电流
        OnlineControl ocDraw;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// canread decides whether the read button starts enabled; the form is kept so log lines
        /// can be sent to it.
        /// </summary>
        public ReadInstantaneousData(Main_FM1S m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Order matters: MeterProtocol must be known before the rows are loaded, and CreatGrid
        /// must run before LoadDataInGrid, which writes cells by column name.
        /// </summary>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();            
           
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Settings come from sys.cfg beside the executable; a missing MeterKind falls back to
            // an empty string.
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);

            CreatGrid();
            LoadDataInGrid("M");
        }
        // 语言改变
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("InstantaneousData");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");            
            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll"); 
        }

        
        

        //创建表的形式
        private void CreatGrid()
        {
            

            // Clearing the data source and the columns first lets the columns be rebuilt without
            // duplicates if this runs again.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();
            //表头
            DataGridViewCheckBoxColumn column1 = new DataGridViewCheckBoxColumn();
            column1.HeaderText = lang.GetLanguage ("Select");
            // Column Names are the keys that LoadDataInGrid, the menu handlers, the read loop and
            // Painting use to reach cells, so they must stay in step with those methods.
            column1.Name = "Select";
            dataGridView1.Columns.Add(column1);

            DataGridViewTextBoxColumn column2 = new DataGridViewTextBoxColumn();
            column2.HeaderText = lang.GetLanguage ("ID");
            column2.Name = "CmdID";
            // The hidden columns keep each command's stored fields on its row; Obis is the one the
            // read loop sends to the meter.
            column2.Visible = false;
            dataGridView1.Columns.Add(column2);

            DataGridViewTextBoxColumn column3 = new DataGridViewTextBoxColumn();
            column3.HeaderText = "Obis";
            column3.Name = "Obis";
            column3.Visible = false;
            dataGridView1.Columns.Add(column3);

            DataGridViewTextBoxColumn column4 = new DataGridViewTextBoxColumn();
            column4.HeaderText = lang.GetLanguage("DataExplain");
            column4.Name = "Explain";
            column4.Width = 330;
            dataGridView1.Columns.Add(column4);

            DataGridViewTextBoxColumn column5 = new DataGridViewTextBoxColumn();
            column5.HeaderText = "DataLen";
            column5.Name = "DataLen";
            column5.Visible = false;
            dataGridView1.Columns.Add(column5);

            DataGridViewTextBoxColumn column6 = new DataGridViewTextBoxColumn();
            column6.HeaderText = "Read_YN";
            column6.Name = "Read_YN";
            column6.Visible = false;
            dataGridView1.Columns.Add(column6);

            DataGridViewTextBoxColumn column7 = new DataGridViewTextBoxColumn();
            column7.HeaderText = "Write_YN";
            column7.Name = "Write_YN";
            column7.Visible = false;
            dataGridView1.Columns.Add(column7);

            DataGridViewTextBoxColumn column8 = new DataGridViewTextBoxColumn();
            column8.HeaderText = "GroupCode";
            column8.Name = "GroupCode";
            column8.Visible = false;
            dataGridView1.Columns.Add(column8);

            DataGridViewTextBoxColumn column9 = new DataGridViewTextBoxColumn();
            column9.HeaderText = lang.GetLanguage("Remark");
            column9.Name = "Remark";            
            dataGridView1.Columns.Add(column9);

            DataGridViewTextBoxColumn column10 = new DataGridViewTextBoxColumn();
            column10.HeaderText = "CmdFormatString";
            column10.Name = "CmdFormatString";
            column10.Visible = false;
            dataGridView1.Columns.Add(column10);

            DataGridViewTextBoxColumn column11 = new DataGridViewTextBoxColumn();
            column11.HeaderText = "DataUnits";
            column11.Name = "DataUnits";
            column11.Visible = false;
            dataGridView1.Columns.Add(column11);

            DataGridViewTextBoxColumn column12 = new DataGridViewTextBoxColumn();
            column12.HeaderText = lang.GetLanguage("Data");
            column12.Name = "ReturnData";
            column12.Width = 350;
            dataGridView1.Columns.Add(column12);

            dataGridView1.AutoGenerateColumns = false;
            // Only the first column, the Select checkbox, stays editable; all other cells are
            // read-only.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                if (i == 0)
                    dataGridView1.Columns[i].ReadOnly = false;
                else
                    dataGridView1.Columns[i].ReadOnly = true;
            }
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                // Sorting is turned off because the read loop formats replies by row position, so
                // a re-sorted grid would apply the wrong unit to a value.
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }
        //加载数据到Grid中
        private void LoadDataInGrid(string groupCode)
        {           
            // Rows are limited to the given group and to meter types containing "fm1s", and
            // ordered by CmdID; that order fixes which row gets which format in
            // btnReadMeter_Click.
            string strSql = @"Select * From {0} Where GroupCode='{1}' and MeterType Like '%fm1s%' Order By CmdID";
            strSql = string.Format(strSql, DatabaseFunc.GetTableNameByProtocol(MeterProtocol), groupCode);
            DataTable Table = database.GetTable(strSql);
            int rownum = 0;
           
            // The Explain text is a language lookup of this prefix joined with the CmdID, e.g.
            // prefix plus "3" gives the key for command 3.
            string strCmdHeadName = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);

            foreach (DataRow dr in Table.Rows)
            {               
                // rownum follows the index of the row Rows.Add just appended, which holds while
                // the grid starts with no rows; every new row starts ticked.
                dataGridView1.Rows.Add();
                dataGridView1.Rows[rownum].Cells["Select"].Value = true;
                dataGridView1.Rows[rownum].Cells["CmdID"].Value = dr["CmdID"].ToString();
                dataGridView1.Rows[rownum].Cells["Obis"].Value = dr["Obis"].ToString();
                dataGridView1.Rows[rownum].Cells["Explain"].Value = lang.GetLanguage(strCmdHeadName + dr["CmdID"].ToString());
                dataGridView1.Rows[rownum].Cells["DataLen"].Value = dr["DataLen"].ToString();
                dataGridView1.Rows[rownum].Cells["Read_YN"].Value = dr["Read_YN"].ToString();
                dataGridView1.Rows[rownum].Cells["Write_YN"].Value = dr["Write_YN"].ToString();
                dataGridView1.Rows[rownum].Cells["GroupCode"].Value = dr["GroupCode"].ToString();
                dataGridView1.Rows[rownum].Cells["Remark"].Value =dr["Remark"].ToString();
                dataGridView1.Rows[rownum].Cells["CmdFormatString"].Value = dr["CmdFormatCode"].ToString();
                dataGridView1.Rows[rownum].Cells["DataUnits"].Value = dr["DataUnits"].ToString();
                rownum++;
            }
        }
        //选择当前
        private void menuSelect_Click(object sender, EventArgs e)
        {
            // With full-row selection these are the highlighted rows; hidden rows are not skipped
            // here, unlike the select-all handlers.
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = true;
            }
        }
        //清除当前
        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = false;
            }
        }
        //选择所有
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            // Only visible rows are ticked, matching the read loop, which also skips hidden rows.
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                if (dr.Visible)  dr.Cells["Select"].Value = true;
            }
        }
        //清除所有
        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                if (dr.Visible) dr.Cells["Select"].Value = false;
            }
        }
        //抄读表
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // All port and meter settings come from sys.cfg, with the given defaults when a key is
            // missing; a non-numeric value makes Convert throw before the try, so the button state
            // is untouched.
            string s = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopTimes = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // Clears any Stop left from an earlier read so this run is not ended at once.
            stop = false;
            Protocol.Protocol p = new Protocol.Protocol(MeterProtocol);
            p.RS485 = (Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False")));
            string metarno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pass = ini.ReadStrValue("Config", "Password", "");
            p.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");
            p.SetCom(s, BaudRate);
            // Addresses are padded to two digits, e.g. "5" becomes "05", while "17" stays "17".
            p.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), metarno);
            p.Password = pass;
            p.MeterAddr = meteraddr;
            p.EK = null;
            p.SleeppingTime = sleeptime;
            p.WaittingTime = waittime;
            string returndata = "";
            FormatData format = new FormatData();
            try
            {
                // The button stays disabled for the whole read and is enabled again only in
                // finally.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // If the handshake fails, the error is logged and shown in a dialog and the method
                // returns; finally still resets the meter and closes the port.
                if (!p.ShakingHand(ref returndata))
                {
                    ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(p.ReturnErrorInfo));
                    return;
                }
                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string s1 = string.Empty;
                string retdata = string.Empty;
                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ReadData"));
                int j = 0;
                string unit = string.Empty;
                // Each pass rereads all ticked rows and overwrites the previous values; with
                // LoopNums set to 0 no row is read, but Painting and the success log still run.
                for (int k = 0; k < LoopTimes; k++)
                {
                    // j is reset every pass and is increased once for every row, skipped or not,
                    // so it always equals the row index within the grid.
                    j = 0;
                    foreach (DataGridViewRow dr in dataGridView1.Rows)
                    {
                        // DoEvents lets a Stop click be handled during the loop; returning on stop
                        // leaves through finally and skips Painting.
                        Application.DoEvents();
                        if (stop) return;
                        if (!dr.Visible || dr.Cells["Select"].Value == null || !(bool)dr.Cells["Select"].Value)
                        {
                            j++;
                            continue;
                        }
                        // Moving the current cell scrolls the grid to the row being read, and
                        // Refresh redraws it before the blocking Read call.
                        dataGridView1.CurrentCell = dr.Cells["Explain"];
                        dataGridView1.Refresh();                       
                        dr.Cells["ReturnData"].Value = "";
                        ((Main_FM1S)main).WriteLogInRichedit(Color.Black, ".");
                        p.MeterCmd = dr.Cells["Obis"].Value.ToString();                       
                        retdata = p.Read();
                        // A null or empty reply counts as a failure: the cell shows the error text
                        // in yellow and j still advances.
                        if (retdata == "" || retdata == null)
                        {
                            ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                            dr.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")";
                            dr.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                            j++;
                        }
                        else
                        {
                            #region 显示数据
                            // The format depends on the row position: row 0 is a voltage, row 1 a
                            // current, row 2 a power, row 3 an error bit field and row 4 minutes;
                            // any later row keeps the raw reply.
                            switch (j)
                            {
                                case 0:
                                case 1:
                                    unit =  j==0? " V" : " A";
                                    // Voltage example: reply "2401234" is cut to "24012", gets a
                                    // point after four digits to give "2401.2", and shows as
                                    // "2401.2 V". A voltage reply shorter than five characters
                                    // makes Substring throw, which leaves through finally.
                                    retdata = j==0? retdata.Substring(0, 5) : retdata;//卡表返回数据5位有效数字
                                    //XX.XXX*E
                                    if (r.IsMatch(retdata)) //判断拆分后的数字是否为整数
                                        retdata = Convert.ToDouble(retdata.Insert(4, ".")).ToString() + unit;
                                    else//非整数不可以用convert转换
                                        retdata = retdata.Insert(4, ".") + unit;                                
                                    break;
                                case 2:
                                    retdata = retdata.Substring(0, 6);//卡表返回数据6位有效数字
                                    //X.XXXXX*E
                                    if (r.IsMatch(retdata)) //判断拆分后的数字是否为整数
                                        retdata = Convert.ToDouble(retdata.Insert(3, ".")).ToString() + " kW";
                                    else//非整数不可以用convert()转换
                                        retdata = retdata.Insert(3, ".") + " kW";
                                    break;
                                case 3:
                                    // The reply is decoded into the text of each set bit, or
                                    // "Normal" when none is set.
                                    retdata = ErrInfor(retdata);
                                    break;
                                case 4:
                                    // Digit-only replies drop their leading zeros, e.g. "0045"
                                    // gives "45 min".
                                    if (r.IsMatch(retdata)) //判断拆分后的数字是否为整数
                                        retdata = Convert.ToInt32(retdata).ToString()+ " min";
                                    else//非整数不可以用convert()转换
                                        retdata = retdata+ " min";
                                    break;
                                default: break;
                            }
                            j++;                       
                            dr.Cells["ReturnData"].Value = retdata;
                            #endregion
                        }
                    }                   
                }
                // The drawing values are taken from the grid only once, after all passes have
                // finished.
                Painting();
                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs after success, after a handshake failure, on stop and on exceptions, so the
                // meter is always reset, the port closed and the UI restored.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        //错误信息
        string ErrInfor(string s)
        {
            // The decimal reply becomes an 8-character binary string that is reversed into s1, so
            // s1[i] is bit i. For example, "5" gives "00000101", which sets s1[0] and s1[2] and
            // yields the texts ErrInformation0 and ErrInformation2. A reply that is not a number
            // makes Convert.ToInt32 throw.
            StringBuilder str = new StringBuilder();
            s = Convert.ToString(Convert.ToInt32(s), 2).PadLeft(8,'0');
            string[] s1 = new string[8];
            int k = 0;
            for (int i = 0, l = 7; i < 8; i++, l--)
            {
                s1[l] = s.Substring(i, 1);
            }
            for (int i = 0; i < 8; i++)
            {
                if (s1[i] == "1")
                {
                    str.Append(lang.GetLanguage("ErrInformation"+i.ToString())+" ");
                    k++;
                }
            }
            if (k == 0) return lang.GetLanguage("Normal");
            else return str.ToString();
        }
        private void Painting()
        {
            //画图
            try
            {
                // Scale values are set before the phase values so the control has its limits when
                // the readings arrive.
                ocDraw.NominalVoltage = Un;
                ocDraw.MaximumCurrent = Imax;
                ocDraw.NominalCurrent = In;
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    String data = "";
                    data = dataGridView1.Rows[i].Cells["ReturnData"].Value.ToString();
                    string obis = dataGridView1.Rows[i].Cells["Obis"].Value.ToString().ToLower();                  
                    data = data.Replace(" V", "");
                    data = data.Replace(" A", "");
                    data = data.Replace(" °", "");
                    data = data.Replace(" deg", "");

                    data = data.Replace("*V", "");
                    data = data.Replace("*A", "");
                    data = data.Replace("*°", "");

                    data = data.Trim();
                    // The lowercased Obis is matched either as a numeric code or as a text name;
                    // rows with any other Obis are left out of the drawing.
                    switch (obis)
                    {
                        case "32.7.0":  
                        case "voltage,phase a":
                            ocDraw.UA = (float)Convert.ToDouble(data);
                            break;
                        case "52.7.0":
                        case "voltage,phase b":
                            ocDraw.UB = (float)Convert.ToDouble(data);
                            break;
                        case "72.7.0":
                        case "voltage,phase c":
                            ocDraw.UC = (float)Convert.ToDouble(data);
                            break;
                        case "31.7.0":
                        case "current,phase a":
                            ocDraw.IA = (float)Convert.ToDouble(data);
                            break;
                        case "51.7.0":
                        case "current,phase b":
                            ocDraw.IB = (float)Convert.ToDouble(data);
                            break;
                        case "71.7.0":
                        case "current,phase c":
                            ocDraw.IC = (float)Convert.ToDouble(data);
                            break;
                        case "81.7.4":
                        case "ua-ia":
                            ocDraw.AUia= (float)Convert.ToDouble(data);
                            break;
                        case "81.7.15":
                        case "81.7.5":
                        case "ub-ib":
                            ocDraw.AUib= (float)Convert.ToDouble(data);
                            break;
                        case "81.7.26":
                        case "81.7.6":
                        case "uc-ic":
                            ocDraw.AUic= (float)Convert.ToDouble(data);
                            break;
                        case "81.7.1":
                        case "ua-ub":
                            ocDraw.AUba= (float)Convert.ToDouble(data);
                            break;
                        case "81.7.2":
                        case "ua-uc":
                            ocDraw.AUca= (float)Convert.ToDouble(data);
                            break;
                    }
                }
            }
            catch(Exception)             
            { 
            
            }
        }
        //显示数据
        private void ShowData(string data)
        {
            string str = string.Empty;
            FormatData format = new FormatData();
            str = format.GetDetailData_DLMS(data);
            string[] value = str.Split(',');
            for (int i = 0; i < value.Length; i++)
            {
                int scaler = Convert.ToInt16(dataGridView1.Rows[i].Cells["Scaler"].Value.ToString());
                string unit = dataGridView1.Rows[i].Cells["Unit"].Value.ToString();
                string tmp = (Convert.ToInt64(value[i]) * Math.Pow(10, scaler)).ToString();
                switch (unit.Trim())
                {
                    case "w": 
                    case "VA": 
                    case "var":
                    case "Wh": 
                    case "VAh": 
                    case "varh":
                    case "W":
                        unit = " k" + unit.Trim(); //对适当的数据除以1000倍，从kW,kWh转化为kWh
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = ((Convert.ToDecimal(tmp) / 1000.000m).ToString() + unit);
                        break;
                    default: dataGridView1.Rows[i].Cells["ReturnData"].Value = tmp + " "+unit; break;

                }
            }
        }
         ///停止
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only raises the flag; a Read already in progress finishes, and the loop stops before
            // the next row.
            stop = true;
        }
        //导出
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The whole grid is exported, including the hidden columns that the export tool
                // may include; the cursor is restored even if the export throws.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// Disposes the designer container, which owns the context menu, before the base control
        /// cleans up.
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
        /// Builds the layout: a top panel holding the buttons and the hidden ocDraw, and a grid
        /// filling the rest with the select/clear menu attached. It also wires the Load event to
        /// ReadEnergy_Load, which fills the grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.menuClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuClearAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ocDraw = new myControl.OnlineControl();
            this.panel2 = new System.Windows.Forms.Panel();
            
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(950, 644);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 51);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(950, 593);
            this.panel3.TabIndex = 1;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeight = 22;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Consolas", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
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
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(950, 593);
            this.dataGridView1.TabIndex = 105;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSelect,
            this.menuClear,
            this.toolStripMenuItem1,
            this.menuSelectAll,
            this.menuClearAll});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 98);
            // 
            // menuSelect
            // 
            this.menuSelect.Name = "menuSelect";
            this.menuSelect.Size = new System.Drawing.Size(124, 22);
            this.menuSelect.Text = "选择当前";
            this.menuSelect.Click += new System.EventHandler(this.menuSelect_Click);
            // 
            // menuClear
            // 
            this.menuClear.Name = "menuClear";
            this.menuClear.Size = new System.Drawing.Size(124, 22);
            this.menuClear.Text = "清除当前";
            this.menuClear.Click += new System.EventHandler(this.menuClear_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(121, 6);
            // 
            // menuSelectAll
            // 
            this.menuSelectAll.Name = "menuSelectAll";
            this.menuSelectAll.Size = new System.Drawing.Size(124, 22);
            this.menuSelectAll.Text = "选择所有";
            this.menuSelectAll.Click += new System.EventHandler(this.menuSelectAll_Click);
            // 
            // menuClearAll
            // 
            this.menuClearAll.Name = "menuClearAll";
            this.menuClearAll.Size = new System.Drawing.Size(124, 22);
            this.menuClearAll.Text = "清除所有";
            this.menuClearAll.Click += new System.EventHandler(this.menuClearAll_Click);
            // 
            // ocDraw
            // 
            this.ocDraw.AUba = 0F;
            this.ocDraw.AUca = 0F;
            this.ocDraw.AUia = 0F;
            this.ocDraw.AUib = 0F;
            this.ocDraw.AUic = 0F;
            this.ocDraw.bWave = false;
            this.ocDraw.Font = new System.Drawing.Font("Trebuchet MS", 9F);
            this.ocDraw.IA = 0F;
            this.ocDraw.IB = 0F;
            this.ocDraw.IC = 0F;
            this.ocDraw.IColor = System.Drawing.Color.Green;
            this.ocDraw.InColor = System.Drawing.Color.Orange;
            this.ocDraw.Location = new System.Drawing.Point(744, 12);
            this.ocDraw.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.ocDraw.MaximumCurrent = 0F;
            this.ocDraw.Name = "ocDraw";
            this.ocDraw.NominalCurrent = 0F;
            this.ocDraw.NominalVoltage = 0F;
            this.ocDraw.Size = new System.Drawing.Size(184, 155);
            this.ocDraw.TabIndex = 106;
            this.ocDraw.UA = 0F;
            this.ocDraw.UB = 0F;
            this.ocDraw.UC = 0F;
            this.ocDraw.UColor = System.Drawing.Color.Red;
            this.ocDraw.UmaxColor = System.Drawing.Color.OrangeRed;
            this.ocDraw.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ocDraw);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(950, 51);
            this.panel2.TabIndex = 0;
            //
            // btnStop
            //
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(114, 12);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 26);
            this.btnStop.TabIndex = 24;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(217, 12);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(97, 26);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 12);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 26);
            this.btnReadMeter.TabIndex = 21;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // ReadInstantaneousData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ReadInstantaneousData";
            this.Size = new System.Drawing.Size(950, 644);
            this.Load += new System.EventHandler(this.ReadEnergy_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
