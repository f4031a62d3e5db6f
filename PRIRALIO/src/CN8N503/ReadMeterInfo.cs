/*
 * Shows the readable items of the configured meter type in a grid and reads their values from the
 * meter over a serial port. On load, sys.cfg supplies the meter kind. Its protocol number picks
 * the view table and the language keys, the columns are built by name, and the rows of group "000"
 * are filled in. A read takes port and address settings from sys.cfg and performs a handshake. It
 * then walks the visible rows LoopNums times, building a command from each row's hidden cells and
 * writing the formatted result into its ReturnData cell. A stop flag shared with the Stop button
 * ends the walk between rows, and a finally block resets the meter and closes the port on each
 * exit from the handshake-and-read phase.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using IniFiles;
using Database;
using System.Data;
using Protocol;
using System.Drawing;

namespace PRIRALIO.CN8N503
{
    /// <summary>
    /// Panel listing one meter type's readable items. It reads every visible row over the serial
    /// link, shows each scaled value with its unit, and exports the grid to Excel. The hidden
    /// Select column is set by the context menu but is not consulted when reading.
    /// </summary>
    public class ReadMeterInfo : UserControl
    {
        /// <summary>
        /// The owning form, stored as Form and cast back to Main_CN8N503 each time a line is
        /// written to its log.
        /// </summary>
        private Form main;
        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Runs the item query in LoadDataInGrid, using the database kind held by DatabaseFunc.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Shows the error dialog after a failed handshake.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Looks up each visible text by key: captions, column headers, item descriptions and log
        /// messages.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Set on load from sys.cfg; it selects the protocol and also filters the item query.
        /// </summary>
        private string MeterKind = "";
        /// <summary>
        /// Stays 0 until the Load event runs; the read loop compares it with the DLMS protocol
        /// value to choose its branch.
        /// </summary>
        private int MeterProtocol = 0;

        /// <summary>
        /// Shared by the Stop button and the read loop, which both run on the UI thread; each read
        /// clears it at its start.
        /// </summary>
        private bool stop = false;

        /// <summary>
        /// panel2 holds the three buttons at the top, and panel3 fills the rest with the grid.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuSelect;
        private System.Windows.Forms.ToolStripMenuItem menuClear;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuSelectAll;
        private System.Windows.Forms.ToolStripMenuItem menuClearAll;
        /// <summary>
        /// Holds the context menu, so Dispose releases it through this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Takes the concrete main form, whose log the read writes to; the grid stays empty until
        /// the Load event.
        /// </summary>
        public ReadMeterInfo(Main_CN8N503 m, bool canread)
        {
            // InitializeComponent must run first, because it creates the btnReadMeter used below.
            InitializeComponent();
            main = m;
            // When canread is false the panel can only list and export items.
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// The protocol number comes from the configured meter kind and decides the view table, the
        /// description keys and the read branch.
        /// </summary>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // Settings come from sys.cfg beside the executable; the read button opens the same
            // file again for the port settings.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini, this);
            // The same language table also supplies the headers that CreatGrid_DLMS sets.
            GetLocalLanguage();

            // An empty meter kind still runs the query, which then matches only rows whose
            // MeterType is empty.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);

            // The columns must exist before LoadDataInGrid, which writes each cell by column name.
            CreatGrid_DLMS();
            LoadDataInGrid("000");
        }

        /// <summary>
        /// Replaces the designer's Chinese captions with the texts for the current language.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("MeterInfo");
            this.btnExport.Text = lang.GetLanguage("Export");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.menuSelect.Text = lang.GetLanguage("SelectCurrent");
            this.menuClear.Text = lang.GetLanguage("ClearCurrent");
            this.menuSelectAll.Text = lang.GetLanguage("SelectAll");
            this.menuClearAll.Text = lang.GetLanguage("ClearAll");
        }

        //构造表格
        private void CreatGrid_DLMS()
        {
            // Columns are rebuilt by name. The read loop and the menu handlers find cells by these
            // names, so renaming one here breaks them.
            dataGridView1.DataSource = null;
            // Clearing first means a second call rebuilds the columns instead of adding a second
            // set.
            dataGridView1.Columns.Clear();
            // Column order matters: this must stay at index 0, because the ReadOnly loop below
            // makes only column 0 editable.
            DataGridViewCheckBoxColumn checkBoxColumn = new DataGridViewCheckBoxColumn();
            checkBoxColumn.HeaderText = lang.GetLanguage("Select");
            checkBoxColumn.Name = "Select";
            checkBoxColumn.Visible = false;
            this.dataGridView1.Columns.Add(checkBoxColumn);
            // The hidden columns carry each item's database fields. The read loop builds its
            // command from ClassID, Obis and Attribute, and takes Scaler and DataUnits as
            // defaults.
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.HeaderText = lang.GetLanguage("ID");
            col.Name = "CmdID";
            col.Visible = false;
            this.dataGridView1.Columns.Add(col);
            DataGridViewTextBoxColumn col1 = new DataGridViewTextBoxColumn();
            col1.HeaderText = "ClassID";
            col1.Name = "ClassID";
            col1.Visible = false;
            this.dataGridView1.Columns.Add(col1);
            DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
            col2.HeaderText = "Obis";
            col2.Name = "Obis";
            col2.Visible = false;
            this.dataGridView1.Columns.Add(col2);
            DataGridViewTextBoxColumn col3 = new DataGridViewTextBoxColumn();
            col3.HeaderText = "Attribute";
            col3.Name = "Attribute";
            col3.Visible = false;
            this.dataGridView1.Columns.Add(col3);
            // Explain and ReturnData are the only columns left visible.
            DataGridViewTextBoxColumn col4 = new DataGridViewTextBoxColumn();
            col4.HeaderText = lang.GetLanguage("DataExplain");
            col4.Name = "Explain";
            col4.Width = 250;
            this.dataGridView1.Columns.Add(col4);
            DataGridViewTextBoxColumn col5 = new DataGridViewTextBoxColumn();
            col5.HeaderText = "DataLen";
            col5.Name = "DataLen";
            col5.Visible = false;
            this.dataGridView1.Columns.Add(col5);
            DataGridViewTextBoxColumn col6 = new DataGridViewTextBoxColumn();
            col6.HeaderText = "Read_YN";
            col6.Name = "Read_YN";
            col6.Visible = false;
            this.dataGridView1.Columns.Add(col6);
            DataGridViewTextBoxColumn col7 = new DataGridViewTextBoxColumn();
            col7.HeaderText = "Write_YN";
            col7.Name = "Write_YN";
            col7.Visible = false;
            this.dataGridView1.Columns.Add(col7);
            DataGridViewTextBoxColumn col8 = new DataGridViewTextBoxColumn();
            col8.HeaderText = "GroupCode";
            col8.Name = "GroupCode";
            col8.Visible = false;
            this.dataGridView1.Columns.Add(col8);
            DataGridViewTextBoxColumn col9 = new DataGridViewTextBoxColumn();
            col9.HeaderText = "Remark";
            col9.Name = "Remark";
            col9.Visible = false;
            this.dataGridView1.Columns.Add(col9);
            DataGridViewTextBoxColumn col11 = new DataGridViewTextBoxColumn();
            col11.HeaderText = "CmdFormatString";
            col11.Name = "CmdFormatString";
            col11.Visible = false;
            this.dataGridView1.Columns.Add(col11);
            DataGridViewTextBoxColumn col13 = new DataGridViewTextBoxColumn();
            col13.HeaderText = "DataUnits";
            col13.Name = "DataUnits";
            col13.Visible = false;
            this.dataGridView1.Columns.Add(col13);
            DataGridViewTextBoxColumn col14 = new DataGridViewTextBoxColumn();
            col14.HeaderText = "DataType";
            col14.Name = "DataType";
            col14.Visible = false;
            this.dataGridView1.Columns.Add(col14);
            DataGridViewTextBoxColumn col15 = new DataGridViewTextBoxColumn();
            col15.HeaderText = "Scaler";
            col15.Name = "Scaler";
            col15.Visible = false;
            this.dataGridView1.Columns.Add(col15);
            // Starts empty and is filled by the read loop with either the formatted value or a
            // failure text.
            DataGridViewTextBoxColumn col16 = new DataGridViewTextBoxColumn();
            col16.HeaderText = lang.GetLanguage("Data");
            col16.Name = "ReturnData";
            col16.Width = 200;
            this.dataGridView1.Columns.Add(col16);

            // With automatic generation off, binding a data source would not add columns beside
            // the named ones; rows here are added by hand.
            this.dataGridView1.AutoGenerateColumns = false;

            // Only column 0, the Select check box, can be edited; all other cells are filled by
            // code.
            for (int j = 0; j < this.dataGridView1.Columns.Count; j++)
            {
                if (j == 0)
                    this.dataGridView1.Columns[j].ReadOnly = false;
                else
                    this.dataGridView1.Columns[j].ReadOnly = true;
            }

            // Sorting is disabled so rows keep the CmdID order from the query.
            for (int j = 0; j < this.dataGridView1.Columns.Count; j++)
            {
                this.dataGridView1.Columns[j].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        //加载数据到表格中
        private void LoadDataInGrid(string groupCode)
        {
            // The table name is chosen by protocol number; only the values placed in quotes are
            // escaped.
            string sql = "Select * From {0} Where MeterType='{1}'";
            // Single quotes are doubled so a meter kind containing a quote stays inside the SQL
            // string literal.
            sql = string.Format(sql, DatabaseFunc.GetViewTableNameByProtocol(MeterProtocol), (MeterKind ?? "").Replace("'", "''"));
            // An empty group code loads every group; a null one filters on GroupCode=''. Load
            // passes "000".
            if (groupCode != "")
            {
                sql += " And GroupCode='{0}' Order By CmdID";
                sql = string.Format(sql, (groupCode ?? "").Replace("'", "''"));
            }
            else
                sql += " Order By CmdID";

            // Rows come back in CmdID order, and that is the order in which they are shown and
            // read.
            DataTable tabl = database.GetTable(sql);

            int i = 0;
            // Fetched once and joined with each CmdID below to form the description key, e.g. head
            // name H and CmdID 500006 give the key H500006.
            string headstr = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            foreach (DataRow dr in tabl.Rows)
            {
                // The counter i addresses the new row only because rows are appended to a grid
                // that started with none.
                dataGridView1.Rows.Add();
                // New rows start unchecked, so the Select cell holds false rather than nothing.
                dataGridView1.Rows[i].Cells["Select"].Value = false;
                // All values are stored as strings. The read loop converts CmdID and Scaler back
                // to numbers, so a non-numeric value fails only when that row is read.
                dataGridView1.Rows[i].Cells["CmdID"].Value = dr["CmdID"].ToString();
                dataGridView1.Rows[i].Cells["ClassID"].Value = dr["ClassID"].ToString();
                // Rows stored with OBIS 0.0.42.0.0.255 are shown and read as 0.0.96.1.1.255,
                // because the read loop builds its command from the grid cell and not from the
                // database row.
                if (dr["Obis"].ToString().Equals("0.0.42.0.0.255"))
                    dataGridView1.Rows[i].Cells["Obis"].Value = "0.0.96.1.1.255";
                else
                    dataGridView1.Rows[i].Cells["Obis"].Value = dr["Obis"].ToString();
                dataGridView1.Rows[i].Cells["Attribute"].Value = dr["Attribute"].ToString();
                // The description is a language key made from the protocol's head name plus the
                // CmdID.
                dataGridView1.Rows[i].Cells["Explain"].Value = lang.GetLanguage(headstr + dr["CmdID"].ToString());
                dataGridView1.Rows[i].Cells["DataLen"].Value = dr["DataLen"].ToString();
                dataGridView1.Rows[i].Cells["Read_YN"].Value = dr["Read_YN"].ToString();
                dataGridView1.Rows[i].Cells["Write_YN"].Value = dr["Write_YN"].ToString();
                dataGridView1.Rows[i].Cells["GroupCode"].Value = dr["GroupCode"].ToString();
                dataGridView1.Rows[i].Cells["Remark"].Value = dr["Remark"].ToString();
                dataGridView1.Rows[i].Cells["CmdFormatString"].Value = dr["CmdFormatString"].ToString();
                dataGridView1.Rows[i].Cells["DataType"].Value = dr["DataType"].ToString();
                // The read loop converts this with Convert.ToInt16, so it must be a whole number
                // in that range.
                dataGridView1.Rows[i].Cells["Scaler"].Value = dr["Scaler"].ToString();
                // This unit text is shown after the value unless the meter reports its own unit
                // for the row.
                dataGridView1.Rows[i].Cells["DataUnits"].Value = dr["DataUnits"].ToString();

                i++;
            }
        }

        /// <summary>
        /// Checks the Select box of each highlighted row; with full-row selection, clicking any
        /// cell selects its whole row.
        /// </summary>
        private void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = true;
            }
        }

        /// <summary>
        /// Unchecks the Select box of each highlighted row.
        /// </summary>
        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = false;
            }
        }

        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                // Only visible rows are changed, matching the rows the read loop visits.
                if (dr.Visible)
                    dr.Cells["Select"].Value = true;
            }
        }

        /// <summary>
        /// Unchecks each visible row and leaves hidden rows unchanged.
        /// </summary>
        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                if (dr.Visible)
                    dr.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// The whole read runs on the UI thread; the form answers clicks only through the DoEvents
        /// call in the row loop.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Each setting has a default used when sys.cfg lacks it: COM1, baud rate 1200, sleep
            // time 200 and wait time 1500.
            string strCom = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block. A non-numeric setting throws here,
            // before any port is opened.
            int nBaudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            // Convert.ToUInt32 throws on a negative LoopNums value, so the read does not start.
            UInt32 loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            // A Stop pressed during an earlier read must not end this one at once.
            stop = false;

            // The protocol object takes the same protocol number that chose the grid rows.
            Protocol.Protocol pt = new Protocol.Protocol(MeterProtocol);
            // Convert.ToBoolean accepts only True or False, in any letter case; other text throws
            // before the port is set up.
            pt.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string addr = ini.ReadStrValue("Config", "MeterAddr", "");
            string mmpass = ini.ReadStrValue("Config", "Password", "");
            pt.SetCom(strCom, nBaudrate);
            // Addresses are padded to at least two digits, "5" becoming "05". Longer values pass
            // unchanged.
            pt.SetPara(priaddr.PadLeft(2,'0'), addr.PadLeft(2,'0'), meterno);
            pt.Password = mmpass;
            pt.HLSkey = null;
            // The sleep and wait times from sys.cfg are passed to the protocol object unchanged.
            pt.SleeppingTime = sleep;
            pt.WaittingTime = wait;

            // errInfo is filled by the handshake, and meter_return holds the formatted text of the
            // current row.
            string errInfo = "", meter_return = "";
            // One formatter serves every row: it decodes raw replies and applies the scaler and
            // the unit.
            FormatData format = new FormatData();
            try
            {
                // The cursor is set inside the try block, so the finally block restores it and
                // re-enables the button on every exit.
                this.Cursor = Cursors.WaitCursor;
              
                // A disabled button cannot raise Click, so a click processed by DoEvents cannot
                // start a nested read.
                btnReadMeter.Enabled = false;
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake ends the click before any row is touched, and the return
                // still runs the finally block.
                if (!pt.ShakingHand(ref errInfo)) //握手
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pt.ReturnErrorInfo + ")\r");
                    // After a failed handshake, the text left in errInfo is used as a language key
                    // for the error dialog.
                    dlg.ErrorDlg(lang.GetLanguage(errInfo));
                    return;
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // Reused for every row and overwritten before each use.
                    string cmd = string.Empty;
                    string obiscode = string.Empty;
                    // Each pass rereads all visible rows and overwrites the previous values.
                    // LoopNums 0 reads nothing but still performs the handshake and the reset.
                    for (int i = 0; i < loopnums; i++)
                    {
                        // Rows are visited in grid order, which is CmdID order because sorting is
                        // disabled.
                        foreach (DataGridViewRow dr in this.dataGridView1.Rows)
                        {
                            // DoEvents lets a Stop click be handled during the loop. The flag is
                            // checked once per row, so a read already under way finishes first.
                            // The return still runs the finally block.
                            Application.DoEvents();
                            if (stop) return;
                            if (!dr.Visible)
                                continue;
                            // Moving the current cell scrolls to the row being read, and Refresh
                            // repaints because the UI thread is busy in this loop.
                            dataGridView1.CurrentCell = dr.Cells["ReturnData"];
                            this.dataGridView1.Refresh();
                            // Only the DLMS protocol is handled. With any other protocol, rows are
                            // visited and highlighted but nothing is read.
                            switch (MeterProtocol)
                            {
                                case (int)Protocol.Protocol.ProtocolList.DLMS:
                                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, dr.Cells["Explain"].Value.ToString() + "......");
                                    // These per-row values are overwritten from the row's cells
                                    // below, and for some classes again from the meter.
                                    string dlms_units = "", meter_items = "";
                                    int scaler = 0, cmdid = 0;
                                    obiscode = dr.Cells["Obis"].Value.ToString();
                                    // CmdID must parse as an int; it selects the formatting in
                                    // GetDetailDataWithScalerAndUnit and the special case for
                                    // 500006.
                                    cmdid = Convert.ToInt32(dr.Cells["CmdID"].Value.ToString());
                                    // Each dotted decimal field becomes one byte in two hex
                                    // digits, so "1.0.1.8.0.255" gives "0100010800FF". A field
                                    // over 255 or not numeric throws, and the finally block still
                                    // resets the meter and closes the port.
                                    String[] arr_obis = obiscode.Split(new char[] { '.' });
                                    obiscode = "";
                                    for (int m = 0; m < arr_obis.Length; m++)
                                        obiscode += Convert.ToByte(arr_obis[m]).ToString("X2");
                                    // The command is ClassID + OBIS hex + Attribute, e.g. "0003" +
                                    // "0100010800FF" + "0200" gives "00030100010800FF0200".
                                    cmd = dr.Cells["ClassID"].Value.ToString() + obiscode + dr.Cells["Attribute"].Value.ToString();
                                    // The scaler from the database applies unless the meter
                                    // supplies one for class 0003/0004 value reads.
                                    scaler = Convert.ToInt16(dr.Cells["scaler"].Value.ToString());
                                    dlms_units = dr.Cells["DataUnits"].Value.ToString();
                                    //有些数据标度需要从计量器上读取（如：电流、电压、有功、无功、视在）
                                    string tempClassId = dr.Cells["ClassID"].Value.ToString();
                                    // For class 0003 or 0004 value reads (attribute 0200),
                                    // attribute 0300 is read first. Its "scaler,unitcode" reply
                                    // replaces the scaler and unit taken from the database for
                                    // this row only.
                                    if ((tempClassId == "0003" || tempClassId == "0004") && dr.Cells["Attribute"].Value.ToString() == "0200")
                                    {
                                        // Keeps class and OBIS but asks for attribute 0300, e.g.
                                        // "0003" + "0100010800FF" + "0300" gives
                                        // "00030100010800FF0300".
                                        string tempCmd = dr.Cells["ClassID"].Value.ToString() + obiscode + "0300";
                                        pt.MeterCmd = tempCmd;
                                        meter_items = pt.Read();
                                        if (meter_items == "" || meter_items == null)
                                        {
                                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pt.ReturnErrorInfo + ")\r");
                                            dr.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + pt.ReturnErrorInfo + ")";
                                            dr.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                                            // This break leaves only the switch, so the row keeps
                                            // the failure text and the loop goes on to the next
                                            // row without reading the value.
                                            break;
                                        }
                                        // The decoded reply is split as "scaler,unitcode". For
                                        // example, "-1,30" gives scaler -1 and unit code 30, which
                                        // is passed to GetDlmsUnit.
                                        meter_items = format.GetDetailData_DLMS(meter_items);
                                        string[] strArrTemp = meter_items.Split(new char[] { ',' });
                                        scaler = Convert.ToInt16(strArrTemp[0]);
                                        // The unit code must fit in a byte for Convert.ToByte;
                                        // GetDlmsUnit turns it into the unit text.
                                        dlms_units = format.GetDlmsUnit(Convert.ToByte(strArrTemp[1]));
                                    }

                                    //开始抄读数据
                                    pt.MeterCmd = cmd;
                                    // For class 0003/0004 attribute 0200 rows, the value command
                                    // is sent only after the scaler read succeeds; other rows send
                                    // it directly.
                                    meter_items = pt.Read();

                                    // An empty reply and a null reply both count as failure;
                                    // ReturnErrorInfo gives the reason shown in the log and in the
                                    // cell.
                                    if (meter_items == "" || meter_items == null)
                                    {
                                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pt.ReturnErrorInfo + ")\r");
                                        dr.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + pt.ReturnErrorInfo + ")";
                                        dr.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                                        // This break also leaves only the switch; the failed row
                                        // stays yellow and the next row is tried.
                                        break;
                                    }

                                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                    // CmdID, raw reply, scaler and unit go to the formatter, which
                                    // returns the text placed in the cell.
                                    meter_return = format.GetDetailDataWithScalerAndUnit(cmdid, meter_items, scaler, dlms_units);
                                    if (cmdid == 500006)//清除事件记录,不能带单位
                                    {
                                        // For this item the last character of the formatted text
                                        // is dropped, so no unit is shown.
                                        dr.Cells["ReturnData"].Value = meter_return.Substring(0, meter_return.Length - 1);
                                    }
                                    else
                                    {
                                        dr.Cells["ReturnData"].Value = meter_return;
                                    }
                                    // A successful read turns a cell that an earlier failed pass
                                    // left yellow back to white.
                                    dr.Cells["ReturnData"].Style.BackColor = Color.White;
                                    break;
                            }
                        }
                    }
                }
            }
            finally
            {
                // This runs on every exit: success, Stop, handshake failure or an exception. The
                // meter is reset before the port is closed, because the reset needs the port.
                pt.ResetMeter();
                pt.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// The stop takes effect at the next row check, not in the middle of a read.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// Exports the grid as it stands, including any values from the last read.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The wait cursor covers the whole export, and the finally block restores it even
                // if the export throws.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Releases the designer container, which owns the context menu; base.Dispose releases the
        /// child controls through the Controls collection.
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
        /// Designer layout: the button bar docks at the top and the grid fills the rest. The grid
        /// takes the context menu whose items call the Select handlers. The Load event is wired
        /// here, so the grid is built and filled when the control first loads.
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
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(710, 569);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 55);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(710, 514);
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
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeight = 22;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.NullValue = "1212";
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(710, 514);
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
            // panel2
            // 
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(710, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(130, 11);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 23;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(249, 11);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(113, 37);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 11);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 21;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // ReadMeterInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ReadMeterInfo";
            this.Size = new System.Drawing.Size(710, 569);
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
