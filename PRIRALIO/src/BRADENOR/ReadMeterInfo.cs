/*
 * Loads a meter type's read commands from a database view into a grid, reads each visible row from
 * the meter over a serial port, and writes the formatted value into that row. On load, sys.cfg
 * gives the meter kind, whose protocol number chooses the view table, the description prefix and
 * the read branch. CreatGrid_DLMS must build the named columns before LoadDataInGrid fills cells
 * by name. The Read button handshakes, then for DLMS-family protocols builds one command per row
 * from ClassID, hex OBIS and Attribute. The stop field is shared between the Stop button and the
 * read loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Protocol;
using Database;
using IniFiles;


namespace PRIRALIO.BRADENOR
{
    /// <summary>
    /// Panel that lists a meter type's read commands in a grid, reads them from the meter over the
    /// configured COM port, and shows each converted value next to its description.
    /// </summary>
    public class ReadMeterInfo : UserControl
    {
        /// <summary>
        /// Stored as a Form but cast to Main_BN90001 wherever the read loop logs. The constructor
        /// only ever stores a Main_BN90001, so that cast holds.
        /// </summary>
        private Form main = null;
        private DataTable tabMeterCmdGroup = new DataTable();

        /// <summary>
        /// Created with DatabaseFunc.Kind. Here it runs only the command query in LoadDataInGrid.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Supplies every caption and description, looked up by key.
        /// </summary>
        private Language lang = new Language();

        /// <summary>
        /// Set in the Load handler from Config/MeterKind, or empty when the key is missing. It
        /// filters the query and yields the protocol number.
        /// </summary>
        private string MeterKind = "";
        /// <summary>
        /// Stays zero until the Load handler runs. The Read button builds its Protocol object from
        /// this value.
        /// </summary>
        private int MeterProtocol = 0;

        /// <summary>
        /// canread decides whether reading is allowed at all. Export and Stop stay enabled.
        /// </summary>
        public ReadMeterInfo(Main_BN90001 m, bool canread)
        {
            // Must run first, because it creates btnReadMeter, which the next lines use.
            InitializeComponent();
            main = m;
            // Only the Read button is gated. When a run ends, the finally in btnReadMeter_Click
            // sets it back to enabled, and a run can only start while it is enabled.
            btnReadMeter.Enabled = canread;
        }

        //窗体加载
        private void ReadMeterInfo_Load(object sender, EventArgs e)
        {
            // The same sys.cfg under the start-up folder is read again by btnReadMeter_Click on
            // every click.
            IniFiles.IniFiles config = new IniFiles.IniFiles();
            config.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Applies the configured font settings to this control and its children before the
            // captions are set.
            FontSettingHelper.FontSettings(config, this);
            GetLocalLanguage();
            MeterKind = config.ReadStrValue("Config", "MeterKind", "");
            // The protocol number picks the view table, the description prefix and the read branch
            // used for every row.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            // The columns must exist before LoadDataInGrid, because it writes each cell by column
            // name.
            CreatGrid_DLMS();
            LoadDataInGrid("000");
        }

        //本地语言
        private void GetLocalLanguage()
        {
            // Each caption comes from the language table by a fixed key and replaces the default
            // text set in InitializeComponent.
            this.Text = lang.GetLanguage("MeterInfo");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");
        }

        //创建DataGrid(DLMS)
        private void CreatGrid_DLMS()
        {
            // Detaches any data source before clearing, so the columns added below are the only
            // ones in the grid.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();

            DataGridViewCheckBoxColumn colSel = new DataGridViewCheckBoxColumn();
            colSel.HeaderText = lang.GetLanguage("Select");
            colSel.Name = "Select";
            // Select is hidden, and the read loop reads every visible row whatever its Select
            // value.
            colSel.Visible = false;
            dataGridView1.Columns.Add(colSel);

            // The hidden columns carry the database fields that the read loop needs, such as
            // ClassID, Obis, Attribute, Scaler and DataUnits. Only Explain and ReturnData are
            // shown.
            DataGridViewTextBoxColumn colCmdID = new DataGridViewTextBoxColumn();
            colCmdID.HeaderText = lang.GetLanguage("ID");
            colCmdID.Name = "CmdID";
            colCmdID.Visible = false;
            dataGridView1.Columns.Add(colCmdID);

            DataGridViewTextBoxColumn colClassID = new DataGridViewTextBoxColumn();
            colClassID.HeaderText = "ClassID";
            colClassID.Name = "ClassID";
            colClassID.Visible = false;
            dataGridView1.Columns.Add(colClassID);

            DataGridViewTextBoxColumn colOBIS = new DataGridViewTextBoxColumn();
            colOBIS.HeaderText = "Obis";
            colOBIS.Name = "Obis";
            colOBIS.Visible = false;
            dataGridView1.Columns.Add(colOBIS);

            DataGridViewTextBoxColumn colAttribute = new DataGridViewTextBoxColumn();
            colAttribute.HeaderText = "Attribute";
            colAttribute.Name = "Attribute";
            colAttribute.Visible = false;
            dataGridView1.Columns.Add(colAttribute);

            // Visible column with the localized description of each command, 250 pixels wide.
            DataGridViewTextBoxColumn colExplain = new DataGridViewTextBoxColumn();
            colExplain.HeaderText = lang.GetLanguage("DataExplain");
            colExplain.Name = "Explain";
            colExplain.Width = 250;
            dataGridView1.Columns.Add(colExplain);

            DataGridViewTextBoxColumn colDataLen = new DataGridViewTextBoxColumn();
            colDataLen.HeaderText = "DataLen";
            colDataLen.Name = "DataLen";
            colDataLen.Visible = false;
            dataGridView1.Columns.Add(colDataLen);

            DataGridViewTextBoxColumn colRead_YN = new DataGridViewTextBoxColumn();
            colRead_YN.HeaderText = "Read_YN";
            colRead_YN.Name = "Read_YN";
            colRead_YN.Visible = false;
            dataGridView1.Columns.Add(colRead_YN);

            DataGridViewTextBoxColumn colWrite_YN = new DataGridViewTextBoxColumn();
            colWrite_YN.HeaderText = "Write_YN";
            colWrite_YN.Name = "Write_YN";
            colWrite_YN.Visible = false;
            dataGridView1.Columns.Add(colWrite_YN);

            DataGridViewTextBoxColumn colGroupCode = new DataGridViewTextBoxColumn();
            colGroupCode.HeaderText = "GroupCode";
            colGroupCode.Name = "GroupCode";
            colGroupCode.Visible = false;
            dataGridView1.Columns.Add(colGroupCode);

            DataGridViewTextBoxColumn colRemark = new DataGridViewTextBoxColumn();
            colRemark.HeaderText = "Remark";
            colRemark.Name = "Remark";
            colRemark.Visible = false;
            dataGridView1.Columns.Add(colRemark);

            DataGridViewTextBoxColumn colCmdFormatString = new DataGridViewTextBoxColumn();
            colCmdFormatString.HeaderText = "CmdFormatString";
            colCmdFormatString.Name = "CmdFormatString";
            colCmdFormatString.Visible = false;
            dataGridView1.Columns.Add(colCmdFormatString);

            DataGridViewTextBoxColumn colDataUnits = new DataGridViewTextBoxColumn();
            colDataUnits.HeaderText = "DataUnits";
            colDataUnits.Name = "DataUnits";
            colDataUnits.Visible = false;
            dataGridView1.Columns.Add(colDataUnits);

            DataGridViewTextBoxColumn colDataType = new DataGridViewTextBoxColumn();
            colDataType.HeaderText = "DataType";
            colDataType.Name = "DataType";
            colDataType.Visible = false;
            dataGridView1.Columns.Add(colDataType);

            DataGridViewTextBoxColumn colScaler = new DataGridViewTextBoxColumn();
            colScaler.HeaderText = "Scaler";
            colScaler.Name = "Scaler";
            colScaler.Visible = false;
            dataGridView1.Columns.Add(colScaler);

            // Visible column that receives either the formatted reading or a failure text. Its
            // name, ReturnData, differs from its header.
            DataGridViewTextBoxColumn colData = new DataGridViewTextBoxColumn();
            colData.HeaderText = lang.GetLanguage("Data");
            colData.Name = "ReturnData";
            colData.Width = 200;
            dataGridView1.Columns.Add(colData);

            // Keeps the grid from adding its own columns if a data source is bound later.
            dataGridView1.AutoGenerateColumns = false;

            // Only column 0 (Select) is editable. This relies on Select being added first.
            for (int i = 0; i < dataGridView1.Columns.Count; ++i)
            {
                if (i == 0)
                    dataGridView1.Columns[i].ReadOnly = false;
                else
                    dataGridView1.Columns[i].ReadOnly = true;
            }

            //设置不具有自动排序功能
            for (int n = 0; n < dataGridView1.Columns.Count; ++n)
            {
                // Header clicks cannot reorder rows, so the grid keeps the CmdID order from the
                // query.
                dataGridView1.Columns[n].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        //在GridView中加载指定项目的所有命令
        private void LoadDataInGrid(string groupCode)
        {
            // Template for the query. {0} is the view table and {1} is the meter kind.
            string sql = "Select * From {0} Where MeterType='{1}'";
            // Single quotes are doubled so the meter kind stays inside the SQL literal. The table
            // name comes from the protocol number, not from user text.
            sql = string.Format(sql,DatabaseFunc.GetViewTableNameByProtocol(MeterProtocol),(MeterKind ?? "").Replace("'", "''"));
            // An empty group code lists every group. The Load handler passes "000", so only that
            // group is shown.
            if (groupCode != "")
            {
                // The second Format only fills the group code, because the first call has already
                // replaced {0} and {1}.
                sql += " And GroupCode='{0}' Order By CmdID";
                sql = string.Format(sql, (groupCode ?? "").Replace("'", "''"));
            }
            else
            {
                sql += " Order By CmdID";
            }
            // One result row for each command of this meter type, in CmdID order.
            DataTable tab = database.GetTable(sql);
            int i = 0;
            // Prefix for the language keys of the descriptions. For example, a head name followed
            // by CmdID "500006" forms one key.
            string headname = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            // Row index i starts at 0 and follows Rows.Add, which assumes the grid is empty on
            // entry. CreatGrid_DLMS leaves it empty.
            foreach (DataRow dr in tab.Rows)
            {
                // Rows.Add() appends an empty row at index i, which the following lines fill by
                // column name.
                dataGridView1.Rows.Add();
                dataGridView1.Rows[i].Cells["Select"].Value = false;
                // Every value is stored as a string. A DBNull field becomes an empty string,
                // because DBNull.ToString returns one.
                dataGridView1.Rows[i].Cells["CmdID"].Value = dr["CmdID"].ToString();
                dataGridView1.Rows[i].Cells["ClassID"].Value = dr["ClassID"].ToString();
                // Rows stored with this OBIS are read from 0.0.96.1.1.255 instead. The grid, not
                // the database, holds the code that is sent.
                if(dr["Obis"].ToString().Equals("0.0.42.0.0.255"))
                    dataGridView1.Rows[i].Cells["Obis"].Value = "0.0.96.1.1.255";
                else
                    dataGridView1.Rows[i].Cells["Obis"].Value = dr["Obis"].ToString();
                dataGridView1.Rows[i].Cells["Attribute"].Value = dr["Attribute"].ToString();
                // Description text is looked up by the protocol's head name plus the CmdID.
                dataGridView1.Rows[i].Cells["Explain"].Value = lang.GetLanguage(headname + dr["CmdID"].ToString());
                // Of the fields copied from here on, the read loop uses only Scaler and DataUnits.
                // The others are just held in hidden cells.
                dataGridView1.Rows[i].Cells["DataLen"].Value = dr["DataLen"].ToString();
                dataGridView1.Rows[i].Cells["Read_YN"].Value = dr["Read_YN"].ToString();
                dataGridView1.Rows[i].Cells["Write_YN"].Value = dr["Write_YN"].ToString();
                dataGridView1.Rows[i].Cells["GroupCode"].Value = dr["GroupCode"].ToString();
                dataGridView1.Rows[i].Cells["Remark"].Value = dr["Remark"].ToString();
                dataGridView1.Rows[i].Cells["CmdFormatString"].Value = dr["CmdFormatString"].ToString();
                dataGridView1.Rows[i].Cells["DataType"].Value = dr["DataType"].ToString();
                dataGridView1.Rows[i].Cells["Scaler"].Value = dr["Scaler"].ToString();
                dataGridView1.Rows[i].Cells["DataUnits"].Value = dr["DataUnits"].ToString();
                // Keeps i equal to the index of the next row that Rows.Add() appends.
                i++;
            }
        }

        //选择当前
        private void menuSelect_Click(object sender, EventArgs e)
        {
            // Acts on the highlighted rows. FullRowSelect, set in InitializeComponent, makes a
            // click highlight the whole row.
            foreach (DataGridViewRow dr in this.dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = true;
            }
        }

        //清除当前
        private void menuClear_Click(object sender, EventArgs e)
        {
            // Same as menuSelect_Click, but it sets Select to false.
            foreach (DataGridViewRow dr in this.dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = false;
            }
        }

        //选择所有
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            // Only visible rows are marked. Hidden rows keep their Select value.
            foreach (DataGridViewRow dr in this.dataGridView1.Rows)
            {
                if (dr.Visible)
                    dr.Cells["Select"].Value = true;
            }
        }

        //清除所有
        private void menuClearAll_Click(object sender, EventArgs e)
        {
            // Same as menuSelectAll_Click, but it sets Select to false on visible rows.
            foreach (DataGridViewRow dr in this.dataGridView1.Rows)
            {
                if (dr.Visible)
                    dr.Cells["Select"].Value = false;
            }
        }

        //抄表
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // The config is read on every click, so changes to sys.cfg take effect on the next
            // read without reloading the panel.
            IniFiles.IniFiles config = new IniFiles.IniFiles();
            config.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Falls back to COM1 when the key is missing.
            string com = config.ReadStrValue("COM", "COM", "COM1");
            // These conversions throw on non-numeric config values before the meter object or the
            // try exists, so nothing needs closing then.
            int baudrate = Convert.ToInt32(config.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(config.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(config.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(config.ReadStrValue("Config", "LoopNums", "1"));

            // Clear any earlier Stop, or a new run would end at the first row.
            stop = false;
            // Built from the protocol number found at load time. The finally resets the meter and
            // closes its port.
            Protocol.Protocol meter = new Protocol.Protocol(MeterProtocol);
            // Convert.ToBoolean accepts "True" or "False" in any case and throws on any other
            // text.
            meter.RS485 = Convert.ToBoolean(config.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = config.ReadStrValue("Config", "MeterNo", "");
            // The primary address defaults to "32" when the key is missing.
            string PriAddr = config.ReadStrValue("Config", "PriAddr", "32");
            string MeterAddr = config.ReadStrValue("Config", "MeterAddr", "");
            string passWord = config.ReadStrValue("Config", "Password", "");
            meter.SetCom(com, baudrate);
            // Single-digit addresses are padded, so "5" becomes "05". Longer values are passed
            // unchanged.
            meter.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            meter.Password = passWord;
            // HLSkey is set to null for these reads, and only the password from the config is
            // passed.
            meter.HLSkey = null;
            meter.SleeppingTime = sleepingtime;
            meter.WaittingTime = waittingtime;

            // ShakingHand fills this by ref. On failure it is used as the language key for the
            // error dialog.
            string meterReturnData = "";
            string result = "";

            string obis = "";
            string cmdstr = "";

            // Decodes raw replies and formats values with a scaler and unit.
            FormatData formatdata = new FormatData();
            try
            {
                // The finally restores the cursor and the button on every exit.
                this.Cursor = Cursors.WaitCursor;
                // DoEvents in the loop dispatches clicks, so disabling Read keeps a second click
                // from starting a nested run over the same meter.
                btnReadMeter.Enabled = false;
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake no rows are read. The finally still resets the meter and
                // closes the port.
                if (!meter.ShakingHand(ref meterReturnData))
                {
                    //登陆失败 
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")\r");
                    // The text shown comes from the language table, keyed by what ShakingHand
                    // returned.
                    dlg.ErrorDlg(lang.GetLanguage(meterReturnData));
                    // The return still passes through the finally.
                    return;
                }

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //开始抄读数据
                string reads = string.Empty;
                // LoopNums repeats the whole pass over the grid. Zero means only the handshake is
                // done.
                for (int i = 0; i < loopnums; i++)
                {
                    // Rows are visited in grid order, which is the CmdID order from the query.
                    foreach (DataGridViewRow dr in dataGridView1.Rows)
                    {
                        // The read loop runs on the UI thread. DoEvents lets a Stop click be
                        // handled, and stop is checked before each row, so stopping never
                        // interrupts a read already under way.
                        Application.DoEvents();
                        if (stop)
                            return;

                        // Hidden rows are skipped.
                        if (!dr.Visible)
                            continue;

                        // Moving the current cell scrolls to the row being read. Refresh repaints
                        // it, since the UI thread is busy.
                        dataGridView1.CurrentCell = dr.Cells["ReturnData"];
                        dataGridView1.Refresh();

                        // Only the DLMS and DLMSSC branches read anything. Rows of the other
                        // protocols are passed over and keep their old value.
                        switch (MeterProtocol)
                        { 
                            case (int)MeterProtocolType.PROTOCOL_DLMS:
                            case (int)MeterProtocolType.PROTOCOL_DLMSSC:
                                //DLMS&DLMSSC
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, dr.Cells["Explain"].Value.ToString() + "......");

                                string DataUnits = "";
                                int scaler = 0;
                                // Read from the grid, so it reflects the OBIS substitution made in
                                // LoadDataInGrid.
                                obis = dr.Cells["Obis"].Value.ToString();
                                // CmdID must be numeric. It chooses the special case for 500006
                                // and is passed to the formatter.
                                int cmdid = Convert.ToInt32(dr.Cells["CmdID"].Value.ToString());

                                // The dotted-decimal OBIS becomes twelve hex digits, two per
                                // field. For example, "1.0.1.8.0.255" becomes "0100010800FF". A
                                // field that is not a number from 0 to 255 throws, which ends the
                                // whole run through the finally.
                                string[] tmp = obis.Split('.');
                                obis = "";
                                for (int l = 0; l < tmp.Length; ++l)
                                    obis += Convert.ToByte(tmp[l]).ToString("X2");

                                // The command string is the ClassID text, then the hex OBIS, then
                                // the Attribute text, in that order, with no separators.
                                cmdstr = dr.Cells["ClassID"].Value.ToString() + obis + dr.Cells["Attribute"].Value.ToString();

                                // An empty or non-numeric scaler in the database throws here and
                                // ends the run.
                                scaler = Convert.ToInt16(dr.Cells["scaler"].Value.ToString());
                                DataUnits = dr.Cells["DataUnits"].Value.ToString();

                                // Class and attribute are compared as four-character strings, such
                                // as "0003" and "0200", exactly as stored.
                                string ClassID = dr.Cells["ClassID"].Value.ToString();
                                // Register and extended-register rows read as attribute 0200 first
                                // fetch attribute 0300 of the same object. Its reply gives the
                                // scaler and unit, which replace the ones from the database. If
                                // that first read fails, the break leaves only the switch: the
                                // value read is skipped and the loop goes on to the next row.
                                if ((ClassID == "0003" || ClassID == "0004") && dr.Cells["Attribute"].Value.ToString() == "0200")
                                {
                                    // Same class and hex OBIS, with attribute "0300" in place of
                                    // the row's own attribute.
                                    string cmdstr1 = dr.Cells["ClassID"].Value.ToString() + obis + "0300";                                    
                                    meter.MeterCmd = cmdstr1;
                                    // Read sends MeterCmd. A null or empty reply counts as a
                                    // failure, and ReturnErrorInfo gives the reason.
                                    reads = meter.Read();
                                    if (reads == "" || reads == null)
                                    {
                                        ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")\r");
                                        dr.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")";
                                        dr.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                                        // break leaves the switch, not the foreach: a failed row
                                        // is marked yellow and reading continues.
                                        break;
                                    }

                                    // Decodes the raw 0300 reply into text that can be split on
                                    // commas.
                                    reads = formatdata.GetDetailData_DLMS(reads);
                                    string[] s = reads.Split(',');
                                    // The decoded 0300 reply is split as "scaler,unit". For
                                    // example, "-2,30" gives a scaler of -2 and passes unit code
                                    // 30 to GetDlmsUnit. The scaler must fit in Int16 and the unit
                                    // code in a byte, or the conversion throws.
                                    scaler = Convert.ToInt16(s[0]);
                                    DataUnits = formatdata.GetDlmsUnit(Convert.ToByte(s[1]));
                                }

                                // The main read uses the row's own command, with the scaler and
                                // unit either from the database or from the 0300 reply.
                                meter.MeterCmd = cmdstr;                                
                                reads = meter.Read();
                                if (reads == "" || reads == null)
                                {
                                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")\r");
                                    dr.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")";
                                    dr.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                                    break;
                                }

                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                // Gives the formatter the CmdID, the raw reply, the scaler and the
                                // unit text, and shows its result in ReturnData.
                                result = formatdata.GetDetailDataWithScalerAndUnit(cmdid, reads, scaler, DataUnits);
                                // For this command the last character of the formatted result is
                                // dropped, so the result must not be empty here.
                                if (cmdid == 500006)
                                    dr.Cells["ReturnData"].Value = result.Substring(0, result.Length - 1);                                
                                else
                                    dr.Cells["ReturnData"].Value = result;
                                // Clears the yellow left on this row by a failure in an earlier
                                // pass.
                                dr.Cells["ReturnData"].Style.BackColor = Color.White;
                                break;
                            // These cases do nothing, so rows of these protocols are passed over
                            // without a read.
                            case (int)MeterProtocolType.PROTOCOL_DLT645_1997:
                                break;
                            case (int)MeterProtocolType.PROTOCOL_DLT645_2007:
                                break;
                            case (int)MeterProtocolType.PROTOCOL_IEC1107:
                                break;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit from the try: completion, Stop, handshake failure or an
                // exception.
                meter.ResetMeter();
                meter.CloseCom();
                this.Cursor = Cursors.Default;
                // Read is always re-enabled here, and a run can only start while it is enabled.
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Written by the Stop button and read by the read loop, both on the UI thread.
        /// </summary>
        bool stop = false;
        //停止抄表
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag. The read loop sees it before the next row, after DoEvents has
            // let this click through.
            stop = true;
        }

        //导出Excel
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The grid itself is handed to the exporter. The finally puts the cursor back even
                // if the export throws.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally { this.Cursor = Cursors.Default; }
        }

        /// <summary>
        /// Holds the components created with it, such as the context menu, so that Dispose releases
        /// them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components when disposing is true, then lets the base class
        /// release the control.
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
        /// Builds the layout. A docked top panel holds Read, Stop and Export, a filling panel holds
        /// the grid with its context menu, and the Load handler is wired last.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.dataGridView1 = new DataGridView();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.menuSelect = new ToolStripMenuItem();
            this.menuClear = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.menuSelectAll = new ToolStripMenuItem();
            this.menuClearAll = new ToolStripMenuItem();
            this.panel2 = new Panel();
            this.btnStop = new Button();
            this.btnExport = new Button();
            this.btnReadMeter = new Button();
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
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(609, 402);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 49);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(609, 353);
            this.panel3.TabIndex = 1;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = Color.WhiteSmoke;
            alternatingRowsStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.BackgroundColor = Color.White;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            columnHeadersStyle.ForeColor = Color.FromArgb(0, 0, 192);
            columnHeadersStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dataGridView1.ColumnHeadersHeight = 22;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = defaultCellStyle;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.NullValue = "1212";
            rowHeadersStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dataGridView1.RowHeadersVisible = false;
            rowsStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = Color.FromArgb(192, 64, 0);
            rowsStyle.SelectionBackColor = Color.FromArgb(192, 255, 255);
            rowsStyle.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.RowTemplate.Resizable = DataGridViewTriState.True;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(609, 353);
            this.dataGridView1.TabIndex = 105;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.menuSelect,
            this.menuClear,
            this.toolStripMenuItem1,
            this.menuSelectAll,
            this.menuClearAll});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(125, 98);
            // 
            // menuSelect
            // 
            this.menuSelect.Name = "menuSelect";
            this.menuSelect.Size = new Size(124, 22);
            this.menuSelect.Text = "选择当前";
            this.menuSelect.Click += new EventHandler(this.menuSelect_Click);
            // 
            // menuClear
            // 
            this.menuClear.Name = "menuClear";
            this.menuClear.Size = new Size(124, 22);
            this.menuClear.Text = "清除当前";
            this.menuClear.Click += new EventHandler(this.menuClear_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(121, 6);
            // 
            // menuSelectAll
            // 
            this.menuSelectAll.Name = "menuSelectAll";
            this.menuSelectAll.Size = new Size(124, 22);
            this.menuSelectAll.Text = "选择所有";
            this.menuSelectAll.Click += new EventHandler(this.menuSelectAll_Click);
            // 
            // menuClearAll
            // 
            this.menuClearAll.Name = "menuClearAll";
            this.menuClearAll.Size = new Size(124, 22);
            this.menuClearAll.Text = "清除所有";
            this.menuClearAll.Click += new EventHandler(this.menuClearAll_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(609, 49);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(114, 11);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(97, 26);
            this.btnStop.TabIndex = 23;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(217, 11);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(97, 26);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 11);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(97, 26);
            this.btnReadMeter.TabIndex = 21;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // ReadMeterInfo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Name = "ReadMeterInfo";
            this.Size = new Size(609, 402);
            this.Load += new EventHandler(this.ReadMeterInfo_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Assigned in InitializeComponent and used by the handlers above.
        /// </summary>
        private Panel panel1;
        private Panel panel3;
        private DataGridView dataGridView1;
        private Panel panel2;
        private Button btnStop;
        private Button btnExport;
        private Button btnReadMeter;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menuSelect;
        private ToolStripMenuItem menuClear;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem menuSelectAll;
        private ToolStripMenuItem menuClearAll;
    }
}
