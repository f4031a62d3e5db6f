/*
 * Lists a meter's command definitions in a grid and reads their values over a serial link, writing
 * each result back into its row. On load, the meter kind in sys.cfg picks a protocol number, the
 * grid columns are built, and the command rows for group "000" are filled in from the database.
 * The Read button opens the port, shakes hands, then walks every visible row (all of them, once
 * per configured loop), logging progress through the owning main form. Only protocol 3 issues
 * reads; the shared stop flag lets the Stop button end the walk at the next row, and Export saves
 * the grid to Excel.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Protocol;
using IniFiles;
using Database;
using System.IO.Ports; 
using System.Data.OleDb;
using System.Net.Sockets;
using NetComm;



namespace PRIRALIO.ThreePhaseBasic
{
    public partial class ReadMeterInfo : UserControl
    {
        #region//字段
        /// <summary>
        /// Held as a Form but cast to Main_ThreePhaseBasic for every log write; the constructor
        /// only accepts that type, so the cast holds.
        /// </summary>
        Form main;
        System.Data.DataTable tabMeterCmdGroup = new System.Data.DataTable();
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        /// <summary>
        /// Both are set in the Load handler and then drive the SQL view name, the language key
        /// prefix and the switch in the read loop.
        /// </summary>
        string MeterKind = "";
        int MeterProtocol = 0;
        /// <summary>
        /// Shared between btnStop_Click, which sets it, and the read loop, which checks it before
        /// each row; each read run clears it at the start.
        /// </summary>
        private bool stop = false;

        #endregion

        #region//构造函数
        /// <summary>
        /// canread sets the Read button's starting state; btnReadMeter_Click saves and restores
        /// that state, so a run never leaves it changed.
        /// </summary>
        public ReadMeterInfo(Main_ThreePhaseBasic m,bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }
        #endregion

        #region//加载
        /// <summary>
        /// The order matters: the protocol number must be known before the grid is filled, and the
        /// columns must exist before LoadDataInGrid, which writes cells by column name.
        /// </summary>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = iniFile.ReadStrValue("Config", "MeterKind", "");
            // Maps the meter kind string read just above to the protocol number used by the SQL
            // view lookup and by the switch in btnReadMeter_Click.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            CreatGrid_DLMS();
            // Only group "000" is loaded, so the grid starts with that group's commands alone; an
            // empty group code would load every command of the meter type.
            LoadDataInGrid("000");
        }
        #endregion

        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("MeterInfo");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");

            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");
        }

        #region//构造Grid

        /// <summary>
        /// Builds a fixed column set, most of it hidden, that holds each command's definition next
        /// to its result; the read loop and LoadDataInGrid both find cells by these Name values,
        /// not by header text.
        /// </summary>
        private void CreatGrid_DLMS()
        {
            //构造Grid
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();
            //索引
            DataGridViewTextBoxColumn col_Index = new DataGridViewTextBoxColumn();
            col_Index.HeaderText = lang.GetLanguage("Index");
            col_Index.Name = "Index";
            dataGridView1.Columns.Add(col_Index);

            //ID
            DataGridViewTextBoxColumn col_CmdID = new DataGridViewTextBoxColumn();
            col_CmdID.HeaderText = lang.GetLanguage("ID");
            col_CmdID.Name = "CmdID";
            col_CmdID.Visible = false;
            dataGridView1.Columns.Add(col_CmdID);
            //类别
            DataGridViewTextBoxColumn col_ClassID = new DataGridViewTextBoxColumn();
            col_ClassID.HeaderText = "ClassID";
            col_ClassID.Name = "ClassID";
            col_ClassID.Visible = false;
            dataGridView1.Columns.Add(col_ClassID);

            //OBIS
            DataGridViewTextBoxColumn col_Obis = new DataGridViewTextBoxColumn();
            col_Obis.HeaderText = "Obis";
            col_Obis.Name = "Obis";
            col_Obis.Visible = false;
            dataGridView1.Columns.Add(col_Obis);

            DataGridViewTextBoxColumn col_Attribute = new DataGridViewTextBoxColumn();
            col_Attribute.HeaderText = "Attribute";
            col_Attribute.Name = "Attribute";
            col_Attribute.Visible = false;
            dataGridView1.Columns.Add(col_Attribute);

            DataGridViewTextBoxColumn col_Obis1 = new DataGridViewTextBoxColumn();
            col_Obis1.HeaderText = "OBIS";
            // The header reads "OBIS" but the column is named Remark; LoadDataInGrid fills it with
            // either the formatted OBIS code or a code taken from the explanation text.
            col_Obis1.Name = "Remark";
            dataGridView1.Columns.Add(col_Obis1);

            //说明
            DataGridViewTextBoxColumn col_Explain = new DataGridViewTextBoxColumn();
            col_Explain.HeaderText = lang.GetLanguage("DataExplain");
            col_Explain.Name = "Explain";
            col_Explain.Width = 250;
            dataGridView1.Columns.Add(col_Explain);

            //数据长度
            DataGridViewTextBoxColumn col_DataLen = new DataGridViewTextBoxColumn();
            col_DataLen.HeaderText = "DataLen";
            col_DataLen.Name = "DataLen";
            col_DataLen.Visible = false;
            dataGridView1.Columns.Add(col_DataLen);

            //读标志
            DataGridViewTextBoxColumn col_Read_YN = new DataGridViewTextBoxColumn();
            col_Read_YN.HeaderText = "Read_YN";
            col_Read_YN.Name = "Read_YN";
            col_Read_YN.Visible = false;
            dataGridView1.Columns.Add(col_Read_YN);

            //写标志
            DataGridViewTextBoxColumn col_Write_YN = new DataGridViewTextBoxColumn();
            col_Write_YN.HeaderText = "Write_YN";
            col_Write_YN.Name = "Write_YN";
            col_Write_YN.Visible = false;
            dataGridView1.Columns.Add(col_Write_YN);

            //指令分组
            DataGridViewTextBoxColumn col_GroupCode = new DataGridViewTextBoxColumn();
            col_GroupCode.HeaderText = "GroupCode";
            col_GroupCode.Name = "GroupCode";
            col_GroupCode.Visible = false;
            dataGridView1.Columns.Add(col_GroupCode);

            //CmdFormatString
            DataGridViewTextBoxColumn col_CmdFormatString = new DataGridViewTextBoxColumn();
            col_CmdFormatString.HeaderText = "CmdFormatString";
            col_CmdFormatString.Name = "CmdFormatString";
            col_CmdFormatString.Visible = false;
            dataGridView1.Columns.Add(col_CmdFormatString);

            DataGridViewTextBoxColumn col_Units = new DataGridViewTextBoxColumn();
            col_Units.HeaderText = "DataUnits";
            col_Units.Name = "DataUnits";
            col_Units.Visible = false;
            dataGridView1.Columns.Add(col_Units);

            DataGridViewTextBoxColumn col_headerType = new DataGridViewTextBoxColumn();
            col_headerType.HeaderText = "DataType";
            col_headerType.Name = "DataType";
            col_headerType.Visible = false;
            dataGridView1.Columns.Add(col_headerType);

            DataGridViewTextBoxColumn col_Scaler = new DataGridViewTextBoxColumn();
            col_Scaler.HeaderText = "Scaler";
            col_Scaler.Name = "Scaler";
            col_Scaler.Visible = false;
            dataGridView1.Columns.Add(col_Scaler);

            //数据
            DataGridViewTextBoxColumn col_ReturnData = new DataGridViewTextBoxColumn();
            col_ReturnData.HeaderText = lang.GetLanguage("Data");
            col_ReturnData.Name = "ReturnData";
            col_ReturnData.Width = 200;
            dataGridView1.Columns.Add(col_ReturnData);

            dataGridView1.AutoGenerateColumns = false;

            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                // Only the first column (Index) can be edited; every other column, including the
                // returned data, is read-only.
                if (i == 0) dataGridView1.Columns[i].ReadOnly = false;
                else dataGridView1.Columns[i].ReadOnly = true;
            }

            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                // Header clicks never reorder rows, so the grid keeps the CmdID order from the
                // query and the Index numbers stay in sequence.
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        #endregion

        #region//加载指令
        /// <summary>
        /// 加载指令
        /// </summary>
        /// <param name="groupCode"></param>
        private void LoadDataInGrid(string groupCode)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = AppDomain.CurrentDomain.BaseDirectory + "sys.cfg";
            // Lowercasing first means "True", "TRUE" or "true" all turn the option on; a missing
            // key reads as "" and leaves it off.
            bool useOBIS = ini.ReadStrValue("Config", "StandardOBIS", "").ToLower().Contains("true");
            string sSql = "Select * From {0} Where MeterType='{1}'";
            // Single quotes are doubled so the value stays inside the SQL literal, e.g. a meter
            // kind A'B becomes A''B.
            sSql = string.Format(sSql, DatabaseFunc.GetViewTableNameByProtocol(MeterProtocol), (MeterKind ?? "").Replace("'", "''"));
            if (groupCode != "")
            {
                // The second Format call fills {0} with the group code; for meter kind X and group
                // 000 the query ends "Where MeterType='X' And GroupCode='000' Order By CmdID".
                sSql += " And GroupCode='{0}' Order By CmdID";
                sSql = string.Format(sSql, (groupCode ?? "").Replace("'", "''"));
            }
            else sSql += " Order By CmdID";

            System.Data.DataTable tabCmd = database.GetTable(sSql);
            int index = 0;
            string headName = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            // Rows are appended in query order, and index both addresses the row just added and
            // supplies the 1-based number shown in the Index column.
            foreach (DataRow r in tabCmd.Rows)
            {
                dataGridView1.Rows.Add();
                dataGridView1.Rows[index].Cells["Index"].Value = index + 1;
                dataGridView1.Rows[index].Cells["CmdID"].Value = r["CmdID"].ToString();
                dataGridView1.Rows[index].Cells["ClassID"].Value = r["ClassID"].ToString();
                // The explanation is looked up as a language key built from the protocol's head
                // name followed by the CmdID.
                dataGridView1.Rows[index].Cells["Explain"].Value = lang.GetLanguage(headName + r["CmdID"].ToString());
 
                dataGridView1.Rows[index].Cells["Obis"].Value = r["Obis"].ToString();
                dataGridView1.Rows[index].Cells["Attribute"].Value  = r["Attribute"].ToString();
                dataGridView1.Rows[index].Cells["DataLen"].Value = r["DataLen"].ToString();
                dataGridView1.Rows[index].Cells["Read_YN"].Value = r["Read_YN"].ToString();
                dataGridView1.Rows[index].Cells["Write_YN"].Value = r["Write_YN"].ToString();
                dataGridView1.Rows[index].Cells["GroupCode"].Value = r["GroupCode"].ToString();
                // With StandardOBIS on, the column shows the command's OBIS code run through
                // FormatData.getObis; otherwise it shows a code that FormatData.getcode takes from
                // the explanation text set just above.
                if (useOBIS) dataGridView1.Rows[index].Cells["Remark"].Value = FormatData.getObis(r["Obis"].ToString());
                else dataGridView1.Rows[index].Cells["Remark"].Value =  FormatData.getcode(dataGridView1.Rows[index].Cells["Explain"].Value.ToString());
                dataGridView1.Rows[index].Cells["CmdFormatString"].Value = r["CmdFormatString"].ToString();
       
                dataGridView1.Rows[index].Cells["DataType"].Value = r["DataType"].ToString();
                dataGridView1.Rows[index].Cells["Scaler"].Value = r["Scaler"].ToString();
                dataGridView1.Rows[index].Cells["DataUnits"].Value = r["DataUnits"].ToString();
                index++;
            }

        }
        #endregion

        private void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView1.SelectedRows)
            {
            }
        }

        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView1.SelectedRows)
            {
            }
        }

        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
            }
        }

        #region//抄表
        /// <summary>
        /// Reads the port, timing and address settings from sys.cfg, shakes hands once, then reads
        /// every visible row LoopNums times; each row's result or failure text lands in its
        /// ReturnData cell and in the main form's log.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a non-numeric setting throws before
            // the button is disabled, and the finally block's reset and close never run.
            int nBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            

            // Zero loops still opens the port and shakes hands, but reads no rows.
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol prot = new Protocol.Protocol(MeterProtocol) ;
            prot.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string pAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string sAdrr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            //设置通讯端口
            prot.SetCom(COM, nBaudRate);
            // Addresses are padded to at least two digits, so "5" becomes "05"; longer values pass
            // through unchanged.
            prot.SetPara(pAddr.PadLeft(2, '0'), sAdrr.PadLeft(2, '0'), MeterNo);
            prot.Password = Password;
            prot.EK = null;
            prot.SleeppingTime = SleeppingTime;
            prot.WaittingTime = WaittingTime;
            string Errormsg = "";
            FormatData formatData = new FormatData();
            // The button stays disabled for the whole run so a second click can't start a nested
            // read through the DoEvents calls below.
            bool readEnabled = btnReadMeter.Enabled;
            btnReadMeter.Enabled = false;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black,"\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the method returns, and the finally block still resets the
                // meter, closes the port and restores the button.
                if (!prot.ShakingHand(ref Errormsg))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red,lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(Errormsg));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black,lang.GetLanguage("Success") + "\r");

                string Obis = string.Empty;
                string Attribute = string.Empty;
                string lRtnData = string.Empty;

                bool allSuccess = true;
                for (int k = 0; k < LoopNums; k++)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black,lang.GetLanguage("ReadMeterInfo") + "......");
                    foreach (DataGridViewRow r in dataGridView1.Rows)
                    {
                        // DoEvents lets a Stop click run between rows; the flag is checked right
                        // after, and the return still passes through the finally block.
                        Application.DoEvents();
                        if (stop) return;
                        if (!r.Visible) continue;
                        // Moving the current cell to the row being read, then repainting, keeps
                        // the row in progress on screen while the loop blocks the UI thread.
                        dataGridView1.CurrentCell = r.Cells[0];
                        dataGridView1.Refresh();
                        
                        // Only case 3 sends requests; for protocols 1, 2 and 4 the loop visits
                        // each row but leaves its data cell unchanged.
                        switch (MeterProtocol)
                        {
                                #region//DLMS
                            case 3:
                                {
                                    int scaler = 0;
                                    string unit = "";

                                    // The stored OBIS value is converted by OBISToString before it
                                    // goes into the request, which is ClassID, then OBIS, then
                                    // attribute.
                                    Obis = r.Cells["Obis"].Value.ToString();
                                    int CmdID = Convert.ToInt32(r.Cells["CmdID"].Value.ToString());
                                    Obis = formatData.OBISToString(Obis);
                                    
                                    Attribute = r.Cells["Attribute"].Value.ToString();

                                    string meterCmd = r.Cells["ClassID"].Value.ToString() + Obis + Attribute;
                                    // The Scaler and DataUnits stored in the grid serve as
                                    // defaults; for class 0003 and 0004 attribute 0200 the read
                                    // below replaces them.
                                    scaler = Convert.ToInt16(r.Cells["scaler"].Value.ToString());
                                    unit = r.Cells["DataUnits"].Value.ToString();
                                    //有Scale的先读一次  
                                    string ClassID = r.Cells["ClassID"].Value.ToString();
                                    // Class 0003 and 0004 values at attribute 0200 first read
                                    // attribute 0300 on the same class and OBIS. Its reply is
                                    // parsed as "scaler,unitcode" and replaces the Scaler and
                                    // DataUnits stored in the grid. Example: meterCmd
                                    // "0003"+obis+"0200" gives the request "0003"+obis+"0300".
                                    if ((ClassID == "0003" || ClassID == "0004") && r.Cells["Attribute"].Value.ToString() == "0200")
                                    {
                                        prot.MeterCmd = r.Cells["ClassID"].Value.ToString() + Obis + "0300";
                                        lRtnData = prot.Read();
                                        // A failed scaler read sets stop, so the next row ends the
                                        // run; the break leaves the switch, which skips the value
                                        // read for this row.
                                        if (lRtnData == "" || lRtnData == null)
                                        {
                                            stop = true;
                                            allSuccess = false;
                                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red,lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                                            r.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")";
                                            r.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                                            break;
                                        }
                                        lRtnData = formatData.GetDetailData_DLMS(lRtnData);
                                        // The parsed reply is split on commas: part 0 is the
                                        // scaler as a short and part 1 the unit code as a byte,
                                        // which GetDlmsUnit turns into unit text.
                                        string[] strs = lRtnData.Split(',');
                                        scaler = Convert.ToInt16(strs[0]);
                                        unit = formatData.GetDlmsUnit(Convert.ToByte(strs[1]));
                                    }
                                    //读取数据
                                    prot.MeterCmd = meterCmd;
                                    lRtnData = prot.Read();
                                    // An empty or null reply counts as a failure; the row is
                                    // marked yellow with the protocol's error text, and the set
                                    // stop flag ends the run at the next row.
                                    if (lRtnData == "" || lRtnData == null)
                                    {
                                        stop = true;
                                        allSuccess = false;
                                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red,lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                                        r.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")";
                                        r.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                                        break;
                                    }
                                    // The raw reply is formatted with the row's CmdID together
                                    // with the scaler and unit chosen above.
                                    r.Cells["ReturnData"].Value = formatData.GetDetailDataWithScalerAndUnit(CmdID, lRtnData, scaler, unit);
                                    // White clears any yellow left on this row by a failed read in
                                    // an earlier run.
                                    r.Cells["ReturnData"].Style.BackColor = Color.White;
                                }
                                break;
                            #endregion

                            #region//MODBUS附录O
                            case 1:
                                break;
                            #endregion

                            #region//国网
                            case 2:
                                break;
                            #endregion

                            #region//智能表
                            case 4:
                                break;
                            #endregion
                        }
                    }
                    // Success is logged only while no read has failed during this run; once
                    // allSuccess turns false it stays false for the rest of the run.
                    if (allSuccess) ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black,lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Runs on every exit from the try block: a normal end, a failed handshake, a Stop,
                // or an exception.
                prot.ResetMeter();
                prot.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = readEnabled;

            }
        }
        #endregion

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the read loop sees it at its next row, so a request already in
            // progress finishes first.
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports whatever the grid holds at the moment, including failure text and values
                // left from earlier reads.
                ExportFileTool.SaveToExcel(this.dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }


    }
}
