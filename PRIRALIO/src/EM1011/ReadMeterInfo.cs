/*
 * Loads one meter model's command rows from the database into a grid, then reads each row's value
 * from the meter over a serial port and writes the decoded result back into that row. On Load the
 * meter kind comes from sys.cfg and decides the protocol number, which in turn picks the view
 * table, the language key prefix and the branch taken in the read loop. The grid keeps hidden
 * cells (class, OBIS, attribute, scaler, units) beside the shown index, OBIS code, explanation and
 * data. The Read button builds each command from those hidden cells, and the Stop button ends the
 * walk through a flag that the loop checks between rows. Export passes the whole grid to the Excel
 * export tool.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


namespace PRIRALIO.EM1011
{
    /// <summary>
    /// Grid of one meter model's information items, read one by one over the serial link with their
    /// scaler and unit.
    /// </summary>
    public class ReadMeterInfo : UserControl
    {
        /// <summary>
        /// Holds a Main_EM1011 passed to the constructor; every log call casts it back.
        /// </summary>
        private Form main;
        private DataTable tabMeterCmdGroup = new DataTable();
        #region 变量定义
        //数据库
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Shows error dialogs; used here only when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Maps text keys to the local language; used for captions, headers and log lines, and for
        /// each row's explanation text.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Meter model read from sys.cfg on Load; it filters the database rows by MeterType and
        /// decides MeterProtocol. It stays empty until Load runs.
        /// </summary>
        private string MeterKind = "";
        /// <summary>
        /// Protocol number derived from MeterKind; it selects the view table, the explanation key
        /// prefix, the Protocol object and the case taken in the read loop.
        /// </summary>
        private int MeterProtocol = 0;
        /// <summary>
        /// Set by Stop and by a failed read; checked before each row in btnReadMeter_Click.
        /// </summary>
        private bool stop = false;
        #endregion
        /// <summary>
        /// canread decides whether reading can be started from this panel.
        /// </summary>
        public ReadMeterInfo(Main_EM1011 m, bool canread)
        {
            // Creates the panels, buttons, menu and an empty grid; the grid's columns are added
            // later, in CreatGrid_DLMS during Load.
            InitializeComponent();
            main = m;
            // Only the read button depends on canread; Stop and Export are left as the designer
            // made them.
            btnReadMeter.Enabled = canread;
        }

        #region 初始化工作及函数
        /// <summary>
        /// MeterKind and MeterProtocol must be set before LoadDataInGrid, which uses them for the
        /// table name and filter. The grid is built first because the rows are written into these
        /// columns.
        /// </summary>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // Replaces the designer's Chinese captions with text from the language table.
            GetLocalLanguage();
            //厂家编号 
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // The file is taken from the executable's folder; LoadDataInGrid opens sys.cfg again
            // through the application base directory.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // If this yields an empty string, the query in LoadDataInGrid matches only rows whose
            // MeterType is empty.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            // The columns are cleared first inside this call, so running Load again does not add
            // duplicate columns.
            CreatGrid_DLMS();
            // Only group "000" is loaded.
            LoadDataInGrid("000");

        }

        /// <summary>
        /// 获取本地语言文字
        /// </summary>
        private void GetLocalLanguage()
        {
            // The control's own Text is set too, though the grid, buttons and menu items are what
            // the user sees.
            this.Text = lang.GetLanguage("MeterInfo");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");

            //contextMenuStrip1
            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");


        }

        /// <summary>
        /// 创建LIST数据列、设置属性
        /// </summary>
        private void CreatGrid_DLMS()
        {
            //清除列头
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();
            //序号
            DataGridViewTextBoxColumn Index = new DataGridViewTextBoxColumn();
            Index.HeaderText = lang.GetLanguage("Index");
            // Column names are the keys used by every Cells[...] lookup in LoadDataInGrid and the
            // read loop; renaming one breaks those lookups.
            Index.Name = "Index";
            dataGridView1.Columns.Add(Index);

            //数据ID
            DataGridViewTextBoxColumn CmdID = new DataGridViewTextBoxColumn();
            CmdID.HeaderText = lang.GetLanguage("ID");
            CmdID.Name = "CmdID";
            // Hidden columns carry the database fields that the read loop needs to build commands;
            // only Index, Remark, Explain and ReturnData are shown.
            CmdID.Visible = false;
            dataGridView1.Columns.Add(CmdID);

            //数据类型
            DataGridViewTextBoxColumn ClassID = new DataGridViewTextBoxColumn();
            // Holds the class as the four hex characters that start each command, for example
            // "0003".
            ClassID.HeaderText = "ClassID";
            ClassID.Name = "ClassID";
            ClassID.Visible = false;
            dataGridView1.Columns.Add(ClassID);

            //数据名称
            DataGridViewTextBoxColumn Obis = new DataGridViewTextBoxColumn();
            Obis.HeaderText = "Obis";
            Obis.Name = "Obis";
            Obis.Visible = false;
            // Holds the OBIS text from the database; the read loop passes it through OBISToString
            // before putting it into the command.
            dataGridView1.Columns.Add(Obis);

            DataGridViewTextBoxColumn Attribute = new DataGridViewTextBoxColumn();
            Attribute.HeaderText = "Attribute";
            Attribute.Name = "Attribute";
            // Appended last to each command and compared as the exact string "0200", so another
            // spelling of the same attribute skips the scaler_unit read.
            Attribute.Visible = false;
            dataGridView1.Columns.Add(Attribute);

            DataGridViewTextBoxColumn Remark = new DataGridViewTextBoxColumn();
            // Headed OBIS but named Remark; it shows either the formatted OBIS or a code taken
            // from the explanation, depending on StandardOBIS.
            Remark.HeaderText = "OBIS";
            Remark.Name = "Remark";
            dataGridView1.Columns.Add(Remark);

            //数据名称
            DataGridViewTextBoxColumn Explain = new DataGridViewTextBoxColumn();
            Explain.HeaderText = lang.GetLanguage("DataExplain");
            Explain.Name = "Explain";
            Explain.Width = 250;
            dataGridView1.Columns.Add(Explain);

            //数据长度
            DataGridViewTextBoxColumn DataLen = new DataGridViewTextBoxColumn();
            DataLen.HeaderText = "DataLen";
            DataLen.Name = "DataLen";
            DataLen.Visible = false;
            dataGridView1.Columns.Add(DataLen);

            //是否支持读取
            DataGridViewTextBoxColumn Read_YN = new DataGridViewTextBoxColumn();
            Read_YN.HeaderText = "Read_YN";
            Read_YN.Name = "Read_YN";
            Read_YN.Visible = false;
            dataGridView1.Columns.Add(Read_YN);

            //是否支持写入
            DataGridViewTextBoxColumn Write_YN = new DataGridViewTextBoxColumn();
            Write_YN.HeaderText = "Write_YN";
            Write_YN.Name = "Write_YN";
            Write_YN.Visible = false;
            dataGridView1.Columns.Add(Write_YN);

            //数据组代码
            DataGridViewTextBoxColumn GroupCode = new DataGridViewTextBoxColumn();
            GroupCode.HeaderText = "GroupCode";
            GroupCode.Name = "GroupCode";
            GroupCode.Visible = false;
            dataGridView1.Columns.Add(GroupCode);

            //格式化字符串
            DataGridViewTextBoxColumn cmdformatstring = new DataGridViewTextBoxColumn();
            cmdformatstring.HeaderText = "CmdFormatString";
            cmdformatstring.Name = "CmdFormatString";
            cmdformatstring.Visible = false;
            dataGridView1.Columns.Add(cmdformatstring);

            //导出时的外文单位
            DataGridViewTextBoxColumn dataUnits = new DataGridViewTextBoxColumn();
            dataUnits.HeaderText = "DataUnits";
            dataUnits.Name = "DataUnits";
            // Unit text from the database; used for decoding unless a class 3 or 4 scaler_unit
            // read replaces it for that read.
            dataUnits.Visible = false;
            dataGridView1.Columns.Add(dataUnits);

            DataGridViewTextBoxColumn dataType = new DataGridViewTextBoxColumn();
            dataType.HeaderText = "DataType";
            dataType.Name = "DataType";
            dataType.Visible = false;
            dataGridView1.Columns.Add(dataType);

            DataGridViewTextBoxColumn Scaler = new DataGridViewTextBoxColumn();
            Scaler.HeaderText = "Scaler";
            // Parsed as Int16 on each read; a scaler_unit reply replaces it only in a local
            // variable, never in this cell, so the next run starts from the database value again.
            Scaler.Name = "Scaler";
            Scaler.Visible = false;
            dataGridView1.Columns.Add(Scaler);
            //数据
            DataGridViewTextBoxColumn ReturnData = new DataGridViewTextBoxColumn();
            ReturnData.HeaderText = lang.GetLanguage("Data");
            ReturnData.Name = "ReturnData";
            // The only column the read loop writes, with either the decoded value or a failure
            // text on a yellow background.
            ReturnData.Width = 200;
            dataGridView1.Columns.Add(ReturnData);
            // Keeps a later DataSource from adding its own columns beside the ones built here.
            dataGridView1.AutoGenerateColumns = false;
            //设置列是否可编辑
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                // Only the Index column is editable; all other columns are read-only.
                if (i == 0)
                    dataGridView1.Columns[i].ReadOnly = false;
                else
                    dataGridView1.Columns[i].ReadOnly = true;
            }
            //设置列不可排序
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                // Sorting is off so the rows keep the CmdID order of the query, which is also the
                // order the read loop walks them.
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }


        /// <summary>
        /// 从数据库中获取数据并加载在GRID中
        /// </summary>
        /// <param name="groupCode">数据组代码</param>
        private void LoadDataInGrid(string groupCode)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Read again on each call, so a changed StandardOBIS setting takes effect the next
            // time rows are loaded.
            ini.IniFileName = AppDomain.CurrentDomain.BaseDirectory + "sys.cfg";
            
            // Any value containing "true" in any case switches the Remark column to the formatted
            // OBIS. Otherwise the code is derived from the localized explanation text.
            bool standardOBIS = ini.ReadStrValue("Config", "StandardOBIS", "").ToLower().Contains("true");

            // {0} takes the protocol's view table and {1} the meter kind; for example, kind A'B
            // becomes MeterType='A''B'.
            string sql = @"Select * From {0} Where MeterType='{1}'";
            // Single quotes in the config value are doubled so they stay inside the SQL literal.
            // The table name comes from the protocol number and is inserted unquoted.
            sql = string.Format(sql, DatabaseFunc.GetViewTableNameByProtocol(MeterProtocol), (MeterKind ?? "").Replace("'", "''"));
            // An empty code loads every group. A null code takes this branch and filters on
            // GroupCode='', not on all groups.
            if (groupCode != "")
            {
                // The second Format sees only this {0}, because the first Format already consumed
                // {0} and {1}.
                sql += " And GroupCode='{0}' Order By CmdID";
                sql = string.Format(sql, (groupCode ?? "").Replace("'", "''"));
            }
            else
                sql += " Order By CmdID";

            // The returned table must contain every column named in the loop below, or the DataRow
            // indexer throws at the first missing one.
            DataTable tab = database.GetTable(sql);
            int row = 0;
            // Language keys for explanations are this head followed by the CmdID, so CmdID 12
            // gives the key head + "12".
            string strCmdHead = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);

            // Rows are addressed by the counter from 0, so the grid must start empty.
            // CreatGrid_DLMS guarantees this by clearing the columns, which also drops all rows.
            foreach (DataRow rw in tab.Rows)
            {          
                // Rows.Add appends one empty row, whose cells are then filled by column name.
                dataGridView1.Rows.Add();
                dataGridView1.Rows[row].Cells["Index"].Value = row + 1;
                dataGridView1.Rows[row].Cells["CmdID"].Value = rw["CmdID"].ToString();
                dataGridView1.Rows[row].Cells["ClassID"].Value = rw["ClassID"].ToString();
                // Explain must be filled before Remark, because in the non-standard mode Remark is
                // derived from this cell's text.
                dataGridView1.Rows[row].Cells["Explain"].Value = lang.GetLanguage(strCmdHead + rw["CmdID"].ToString());
                dataGridView1.Rows[row].Cells["Obis"].Value = rw["Obis"].ToString();
                dataGridView1.Rows[row].Cells["Attribute"].Value = rw["Attribute"].ToString();
                dataGridView1.Rows[row].Cells["DataLen"].Value = rw["DataLen"].ToString();
                dataGridView1.Rows[row].Cells["Read_YN"].Value = rw["Read_YN"].ToString();
                dataGridView1.Rows[row].Cells["Write_YN"].Value = rw["Write_YN"].ToString();
                dataGridView1.Rows[row].Cells["GroupCode"].Value = rw["GroupCode"].ToString();
                if (standardOBIS)
                    dataGridView1.Rows[row].Cells["Remark"].Value = FormatData.getObis(rw["Obis"].ToString());
                else
                    dataGridView1.Rows[row].Cells["Remark"].Value = FormatData.getcode(dataGridView1.Rows[row].Cells["Explain"].Value.ToString());
                dataGridView1.Rows[row].Cells["CmdFormatString"].Value = rw["CmdFormatString"].ToString();
                dataGridView1.Rows[row].Cells["DataType"].Value = rw["DataType"].ToString();
                dataGridView1.Rows[row].Cells["Scaler"].Value = rw["Scaler"].ToString();
                dataGridView1.Rows[row].Cells["DataUnits"].Value = rw["DataUnits"].ToString();

                row++;
            }

        }

        #endregion

        /// <summary>
        /// “选择当前”菜单
        /// </summary>
        private void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                
            }
        }

        /// <summary>
        /// “清除当前”菜单
        /// </summary>
        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                
            }
        }

        /// <summary>
        /// “所有当前”菜单
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                
            }
        }

        /// <summary>
        /// “清除所有”菜单
        /// </summary>
        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                
            }
        }

        /// <summary>
        /// “抄表”按钮单击函数
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //COM口参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Settings are read fresh on each click, so edits to sys.cfg apply to the next read
            // without reopening the panel.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // COM1 is used when the COM key is absent.
            string ComName = ini.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on a non-numeric entry. This happens before the try, so the
            // port is never opened. The defaults are 1200, 200 and 1500.
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            // Both delays are handed to the Protocol object below unchanged.
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            //读次数
            uint ReadNumber = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            // Clears the flag left by an earlier Stop or failure, which would otherwise end this
            // run at its first row.
            stop = false;

            // A new Protocol is built for each click and is not kept; its port is closed in the
            // finally block.
            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);

            // Convert.ToBoolean accepts True or False in any case and throws on any other text;
            // like the numbers above, this runs before the try.
            protocol.RS485 = System.Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            //设置电表访问地址
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            //设置主站地址
            //2字符
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            //2字符
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            // The password is copied to the protocol as read; an absent key gives an empty string.
            string password = ini.ReadStrValue("Config", "Password", "");

            {
                // Port, addresses and timing are all set before the try, so the handshake is the
                // first step that talks to the meter.
                protocol.SetCom(ComName, BaudRate);
                // Both addresses are padded to at least two characters, for example "7" becomes
                // "07". Longer values pass unchanged.
                protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
                protocol.Password = password;
                protocol.EK = null;
                protocol.SleeppingTime = SleeppingTime;
                protocol.WaittingTime = WaittingTime;
            }

            // Receives the handshake's result key; on failure it is looked up in the language
            // table for the error dialog.
            string rtn = "";
            // One FormatData instance converts OBIS text and decodes the replies for all rows.
            FormatData format = new FormatData();
            //电表握手
            try
            {
                this.Cursor = Cursors.WaitCursor;
                
                // Disabled so a second click cannot start another read while DoEvents lets other
                // clicks through.
                btnReadMeter.Enabled = false;
                (main as Main_EM1011).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the method returns. The finally block still resets the
                // meter and closes the port.
                if (!protocol.ShakingHand(ref rtn))
                {
                    (main as Main_EM1011).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    // The dialog shows the translated rtn, while the log line above shows
                    // ReturnErrorInfo.
                    dlg.ErrorDlg(lang.GetLanguage(rtn));
                    return;
                }
                else
                {
                    (main as Main_EM1011).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") +"\r");
                }

                //读N次数
                string strReadData = string.Empty;
                string strMeterCmd = string.Empty;
                bool success = true;
                // A LoopNums of 0 gives no pass. Values above int.MaxValue turn negative after the
                // cast, so the loop does not run.
                for (int j = 0; j < (int)ReadNumber; j++)
                {
                    (main as Main_EM1011).WriteLogInRichedit(Color.Black, lang.GetLanguage("ReadMeterInfo") + "......");
                    {
                        // Rows are walked in grid order, which is the CmdID order from the query.
                        foreach(DataGridViewRow dr in dataGridView1.Rows)
                        {
                            // DoEvents lets a Stop click be handled between rows. Stop is never
                            // checked during a protocol.Read call.
                            Application.DoEvents();
                            // A return here still runs the finally block, so the meter is reset
                            // and the port closed. No "Success" line is logged.
                            if (stop) return;
                            // Hidden rows are skipped and keep their old value.
                            if (!dr.Visible)
                                continue;

                            // Moves the selection to the row being read. Refresh repaints now,
                            // because the loop keeps the UI thread busy.
                            dataGridView1.CurrentCell = dr.Cells[0];
                            dataGridView1.Refresh();
                            // Only protocol 3 reads anything. For 1, 2 and 4 the rows are walked
                            // but left unchanged.
                            switch (MeterProtocol)
                            {
                                case 3:
                                    // The unit and scaler start from the row's cells and may be
                                    // replaced by the scaler_unit read.
                                    string dataUtil="";
                                    int scaler=0;
                                    strReadData = dr.Cells["Obis"].Value.ToString();
                                    // CmdID must parse as an integer; it is passed to
                                    // GetDetailDataWithScalerAndUnit together with the reply.
                                    int CmdId = Convert.ToInt32(dr.Cells["CmdID"].Value.ToString());
                                    // OBISToString converts the OBIS text into the form that sits
                                    // between ClassID and Attribute in the command.
                                    strReadData = format.OBISToString(strReadData);
                                    // The command is the hex strings ClassID, OBIS and Attribute
                                    // joined in that order.
                                    strMeterCmd = dr.Cells["ClassID"].Value.ToString() + strReadData + dr.Cells["Attribute"].Value.ToString();
                                    // The column is named "Scaler"; the lookup by name ignores
                                    // case. Convert.ToInt16 throws if the value is empty or
                                    // outside -32768..32767.
                                    scaler = Convert.ToInt16(dr.Cells["scaler"].Value.ToString());
                                    dataUtil = dr.Cells["DataUnits"].Value.ToString();
                                    // Compared as text, so only the exact strings "0003" and
                                    // "0004" trigger the scaler_unit read.
                                    string classId = dr.Cells["ClassID"].Value.ToString();
                                    // For class 3 or 4 rows that read attribute 2 (the value),
                                    // attribute 3 (scaler_unit) is read first with the same class
                                    // and OBIS. Its scaler and unit replace the ones from the
                                    // database. GetDetailData_DLMS is expected to return
                                    // "scaler,unit". For example, "-2,30" gives scaler -2 and unit
                                    // byte 30, which is handed to GetDlmsUnit.
                                    if((classId == "0003" || classId == "0004") && dr.Cells["Attribute"].Value.ToString() == "0200")
                                    {
                                        // Same class and OBIS as the main command, but with
                                        // attribute "0300"; for ClassID 0003 and converted OBIS X
                                        // the command is 0003 + X + 0300.
                                        string strMeterCmd2 = dr.Cells["ClassID"].Value.ToString() + strReadData + "0300";
                                        // Read uses the command stored in MeterCmd, so MeterCmd
                                        // must be set before each call.
                                        protocol.MeterCmd = strMeterCmd2;
                                        strReadData = protocol.Read();
                                        // An empty string and null both count as no reply.
                                        if (strReadData == "" || strReadData == null)
                                        {
                                            stop = true;
                                            success = false;
                                            (main as Main_EM1011).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                                            // The failure text goes into the row's data cell as
                                            // well as the log, so it is also in the export.
                                            dr.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")";
                                            dr.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                                            // This break leaves only the switch, not the foreach,
                                            // so the main read of this row is skipped. Because
                                            // stop is now true, the next row returns at the stop
                                            // check. If this was the last row, the next pass
                                            // returns at its first row.
                                            break;
                                        }
                                        else
                                        {
                                            strReadData = format.GetDetailData_DLMS(strReadData);
                                            string[] aryScalerAndUnit = strReadData.Split(',');
                                            // The decoded text must contain a comma; without one,
                                            // index 1 below throws.
                                            scaler = Convert.ToInt16(aryScalerAndUnit[0]);
                                            // Convert.ToByte throws outside 0..255; the byte is
                                            // turned into unit text by GetDlmsUnit.
                                            dataUtil = format.GetDlmsUnit(Convert.ToByte(aryScalerAndUnit[1]));
                                        }
                                    }

                                    // strMeterCmd was built before the extra read, so the row's
                                    // own attribute is used here, not 0300.
                                    protocol.MeterCmd = strMeterCmd;
                                    // strReadData now holds the reply to the main command and no
                                    // longer the scaler_unit reply.
                                    strReadData = protocol.Read();
                                    if (strReadData == "" || strReadData == null)
                                    {
                                        // A failed main read is handled the same way as a failed
                                        // scaler_unit read.
                                        stop = true;
                                        success = false;
                                        (main as Main_EM1011).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +"(" + protocol.ReturnErrorInfo+")\r");
                                        dr.Cells["ReturnData"].Value = lang.GetLanguage("Failure") +"(" + protocol.ReturnErrorInfo+")";
                                        dr.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                                        break;
                                    }
                                    else
                                    {
                                        // With a database Scaler of 0 and a scaler_unit reply of
                                        // -2, it is -2 that reaches the decoder here, together
                                        // with the CmdID and the final unit.
                                        dr.Cells["ReturnData"].Value = format.GetDetailDataWithScalerAndUnit(CmdId, strReadData, scaler, dataUtil);
                                        // Resets the yellow that a failed earlier run left on this
                                        // cell.
                                        dr.Cells["ReturnData"].Style.BackColor = Color.White;
                                    }
                                    break;
                                case 1:
                                    break;
                                case 2:
                                    break;
                                case 4:
                                    break;
                            }
                        }
                    }
                    // success is never set back to true, so after one failure no later pass logs
                    // success.
                    if (success) (main as Main_EM1011).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }

            finally
            {
                // The meter is reset before the port is closed, on every exit path, including the
                // early returns.
                protocol.ResetMeter();
                protocol.CloseCom();
                // Re-enabled even when a parse or decode step inside the try threw, so the panel
                // can read again.
                btnReadMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }



        /// <summary>
        /// “停止”按钮单击函数
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the reading loop sees it before its next row.
            stop = true;
        }

        /// <summary>
        /// 把GRID中的数据放到EXCEL中
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports the grid as it is, including any failure texts left by the last read.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                // The cursor is restored even if the export throws; the exception still propagates
                // to the caller.
                this.Cursor = Cursors.Default;
            }
        }

        #region 自动生成代码

        #region 组件设计器生成的代码
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu strip, so disposing it also disposes that menu.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call disposes the child controls, including the grid and the buttons.
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            panel1 = new System.Windows.Forms.Panel();
            panel3 = new System.Windows.Forms.Panel();
            dataGridView1 = new System.Windows.Forms.DataGridView();
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            menuSelect = new System.Windows.Forms.ToolStripMenuItem();
            menuClear = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            menuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            menuClearAll = new System.Windows.Forms.ToolStripMenuItem();
            panel2 = new System.Windows.Forms.Panel();
            btnStop = new System.Windows.Forms.Button();
            btnExport = new System.Windows.Forms.Button();
            btnReadMeter = new System.Windows.Forms.Button();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
            contextMenuStrip1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(panel3);
            panel1.Controls.Add(panel2);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(710, 569);
            panel1.TabIndex = 0;
            // 
            // panel3
            // 
            panel3.Controls.Add(dataGridView1);
            panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            panel3.Location = new System.Drawing.Point(0, 55);
            panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(710, 514);
            panel3.TabIndex = 1;
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToOrderColumns = true;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridView1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridView1.ColumnHeadersHeight = 22;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            dataGridView1.Location = new System.Drawing.Point(0, 0);
            dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.NullValue = "1212";
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            dataGridView1.RowTemplate.Height = 23;
            dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.Size = new System.Drawing.Size(710, 514);
            dataGridView1.TabIndex = 105;
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { menuSelect, menuClear, toolStripMenuItem1, menuSelectAll, menuClearAll });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new System.Drawing.Size(125, 98);
            // 
            // menuSelect
            // 
            menuSelect.Name = "menuSelect";
            menuSelect.Size = new System.Drawing.Size(124, 22);
            menuSelect.Text = "选择当前";
            menuSelect.Click += new System.EventHandler(menuSelect_Click);
            // 
            // menuClear
            // 
            menuClear.Name = "menuClear";
            menuClear.Size = new System.Drawing.Size(124, 22);
            menuClear.Text = "清除当前";
            menuClear.Click += new System.EventHandler(menuClear_Click);
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new System.Drawing.Size(121, 6);
            // 
            // menuSelectAll
            // 
            menuSelectAll.Name = "menuSelectAll";
            menuSelectAll.Size = new System.Drawing.Size(124, 22);
            menuSelectAll.Text = "选择所有";
            menuSelectAll.Click += new System.EventHandler(menuSelectAll_Click);
            // 
            // menuClearAll
            // 
            menuClearAll.Name = "menuClearAll";
            menuClearAll.Size = new System.Drawing.Size(124, 22);
            menuClearAll.Text = "清除所有";
            menuClearAll.Click += new System.EventHandler(menuClearAll_Click);
            // 
            // panel2
            // 
            panel2.Controls.Add(btnStop);
            panel2.Controls.Add(btnExport);
            panel2.Controls.Add(btnReadMeter);
            panel2.Dock = System.Windows.Forms.DockStyle.Top;
            panel2.Location = new System.Drawing.Point(0, 0);
            panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(710, 55);
            panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            btnStop.Image = PRIRALIO.Properties.Resources.stop2;
            btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnStop.Location = new System.Drawing.Point(134, 9);
            btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            btnStop.Name = "btnStop";
            btnStop.Size = new System.Drawing.Size(113, 37);
            btnStop.TabIndex = 23;
            btnStop.Text = "停止";
            btnStop.UseVisualStyleBackColor = true;
            btnStop.Click += btnStop_Click;
            // 
            // btnExport
            // 
            btnExport.Image = PRIRALIO.Properties.Resources.excel;
            btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnExport.Location = new System.Drawing.Point(254, 9);
            btnExport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            btnExport.Name = "btnExport";
            btnExport.Size = new System.Drawing.Size(113, 37);
            btnExport.TabIndex = 22;
            btnExport.Text = "导 出";
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += btnExport_Click;
            // 
            // btnReadMeter
            // 
            btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnReadMeter.Location = new System.Drawing.Point(14, 9);
            btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            btnReadMeter.Name = "btnReadMeter";
            btnReadMeter.Size = new System.Drawing.Size(113, 37);
            btnReadMeter.TabIndex = 21;
            btnReadMeter.Text = "抄表";
            btnReadMeter.UseVisualStyleBackColor = true;
            btnReadMeter.Click += btnReadMeter_Click;
            // 
            // ReadMeterInfo
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(panel1);
            Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Name = "ReadMeterInfo";
            Size = new System.Drawing.Size(710, 569);
            Load += ReadEnergy_Load;
            panel1.ResumeLayout(false);
            panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
            contextMenuStrip1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Disabled while a read runs and re-enabled in the read handler's finally block.
        /// </summary>
        private Button btnReadMeter;
        private Button btnExport;
        /// <summary>
        /// Stays enabled during a read, so its click, delivered through DoEvents, can set the stop
        /// flag.
        /// </summary>
        private Button btnStop;
        private ToolStripMenuItem menuClearAll;
        private ToolStripMenuItem menuSelectAll;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem menuClear;
        private ToolStripMenuItem menuSelect;
        private ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Filled by hand in CreatGrid_DLMS and LoadDataInGrid, and walked row by row by the read
        /// loop.
        /// </summary>
        private DataGridView dataGridView1;
        private Panel panel3;
        private Panel panel2;
        private Panel panel1;
        #endregion
        #endregion

    }
}
