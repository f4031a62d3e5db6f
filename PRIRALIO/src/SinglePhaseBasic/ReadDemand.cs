/*
 * Lists the meter's command rows for group "D" in a checkbox grid, reads each checked row from a
 * meter over a serial port and writes the reply into that row. On load it sets localized captions,
 * applies fonts from sys.cfg, picks a protocol number from the configured meter kind, rebuilds the
 * grid columns and fills them from the database table for that protocol. The read button opens a
 * Protocol session, handshakes, then walks the checked, visible rows in order, sending each row's
 * hidden Obis value. A shared stop flag, set by the stop button and polled once per row, ends the
 * loop early. The column names given in CreatGrid_DLMS are the keys used by LoadDataInGrid, the
 * context menu handlers and the read loop, so renaming one means renaming it everywhere.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using Protocol;
using IniFiles;

namespace PRIRALIO.SinglePhaseBasic
{
    public partial class ReadDemand : UserControl
    {
        /// <summary>
        /// Stored as Form but cast to Main_SinglePhaseBasic for every log write; the constructor
        /// only accepts that type, so the casts hold.
        /// </summary>
        Form main;
        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Built when the control is created, using whatever DatabaseFunc.Kind holds at that
        /// moment.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();

        Language lang = new Language();

        /// <summary>
        /// Both values are set in the Load handler; until then MeterProtocol is 0, and
        /// LoadDataInGrid and the read handler both depend on it.
        /// </summary>
        string MeterKind = "";
        Int32 MeterProtocol = 0;

        /// <summary>
        /// Cleared at the start of each read and set by btnStop_Click; it is checked before each
        /// row, so a row already being read finishes first.
        /// </summary>
        Boolean stop = false;
        
        /// <summary>
        /// canread only sets the read button's starting state; after any read, the finally block
        /// sets the button back to enabled whatever this value was.
        /// </summary>
        public ReadDemand(Main_SinglePhaseBasic m, Boolean canread)
        {
            InitializeComponent();
            this.main = m;
            btnReadMeter.Enabled = canread;
        }
        
        /// <summary>
        /// Order matters: captions are localized first, fonts are applied before the columns exist,
        /// and the grid must be rebuilt before rows are loaded because LoadDataInGrid writes cells
        /// by column name.
        /// </summary>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            IniFiles.IniFiles file = new IniFiles.IniFiles();
            file.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettings(file);            
            // An empty meter kind is passed on unchanged to get the protocol number.
            MeterKind = file.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
                        
            this.CreatGrid_DLMS();

            // "D" is the only group code this control shows.
            this.LoadDataInGrid("D");
        }

        #region 字体配置

        /// <summary>
        /// Reads three font names and sizes from the Config section and pushes them down the
        /// control tree, recursing into container controls through SubFontSettings.
        /// </summary>
        private void FontSettings(IniFiles.IniFiles file)
        {
            string MenuFont = file.ReadStrValue("Config", "MenuFont", "Arial");
            string SurfaceFont = file.ReadStrValue("Config", "SurfaceFont", "Arial");
            string DgvFont = file.ReadStrValue("Config", "DgvFont", "Arial");

            float MenuFontSize;
            try
            {
                float.TryParse(file.ReadStrValue("Config", "MenuFontSize", "12.75"), out MenuFontSize);
            }
            catch { MenuFontSize = 13; }

            float SurfaceFontSize;
            try
            {
                // float.Parse uses the current culture; any text it cannot parse falls back to 9.
                SurfaceFontSize = float.Parse(file.ReadStrValue("Config", "SurfaceFontSize", "9"));
            }
            catch { SurfaceFontSize = 9; }

            float DgvFontSize;
            try
            {
                // The key read here is "DgvSize".
                DgvFontSize = float.Parse(file.ReadStrValue("Config", "DgvSize", "9"));
            }
            catch { DgvFontSize = 9; }

            foreach (System.Windows.Forms.Control controls in this.Controls)
            {
                // A control is skipped only when it is both disabled and hidden; a disabled but
                // visible button still gets the font.
                if (!controls.Enabled && !controls.Visible) continue;

                if (controls is Panel || controls is GroupBox || controls is SplitContainer || controls is TabControl)
                {
                    SubFontSettings(controls, SurfaceFont, DgvFont, SurfaceFontSize, DgvFontSize);
                }
                else
                {
                    // The grid's own Font is set two points larger than its row and default cell
                    // styles; with DgvSize 9 that gives 11 and 9.
                    if (controls is DataGridView)
                    {
                        (controls as DataGridView).Font = new Font(DgvFont, DgvFontSize + 2);
                        (controls as DataGridView).RowsDefaultCellStyle.Font = new Font(DgvFont, DgvFontSize);
                        (controls as DataGridView).DefaultCellStyle.Font = new Font(DgvFont, DgvFontSize);
                    }
                    else
                        controls.Font = new Font(SurfaceFont, SurfaceFontSize);
                }
            }
        }

        /// <summary>
        /// Applies the same rules as FontSettings one level down. The grid sits inside panel3
        /// inside panel1, so it is reached only through this recursion.
        /// </summary>
        private void SubFontSettings(System.Windows.Forms.Control controls, string SurfaceFont, string DgvFont, float SurfaceFontSize, float DgvFontSize)
        {
            foreach (System.Windows.Forms.Control childcontrols in controls.Controls)
            {
                if (!childcontrols.Enabled && !childcontrols.Visible) continue;

                if (childcontrols is Panel || childcontrols is GroupBox || childcontrols is SplitContainer || childcontrols is TabControl)
                {
                    SubFontSettings(childcontrols, SurfaceFont, DgvFont, SurfaceFontSize, DgvFontSize);
                }
                else
                {
                    if (childcontrols is DataGridView)
                    {
                        (childcontrols as DataGridView).Font = new Font(DgvFont, DgvFontSize + 2);
                        (childcontrols as DataGridView).RowsDefaultCellStyle.Font = new Font(DgvFont, DgvFontSize);
                        (childcontrols as DataGridView).DefaultCellStyle.Font = new Font(DgvFont, DgvFontSize);
                    }
                    else
                        childcontrols.Font = new Font(SurfaceFont, SurfaceFontSize);
                }
            }
        }

        #endregion


        /// <summary>
        /// Each caption is looked up by a fixed language key, so the designer text is only a
        /// default.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("DemandData");

            this.btnExport.Text = lang.GetLanguage("Export");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnStop.Text = lang.GetLanguage("Stop");

            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");
        }

        /// <summary>
        /// Clears the data source and all columns, which also drops every row, so calling it again
        /// does not duplicate anything. Hidden columns carry each row's database fields for later
        /// use; only Explain, Remark, ReturnData and the checkbox are shown.
        /// </summary>
        private void CreatGrid_DLMS()
        {
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();

            DataGridViewCheckBoxColumn chkselect = new DataGridViewCheckBoxColumn();
            chkselect.HeaderText = lang.GetLanguage("Select");
            chkselect.Name = "Select";
            this.dataGridView1.Columns.Add(chkselect);

            DataGridViewTextBoxColumn cmdid = new DataGridViewTextBoxColumn();
            cmdid.HeaderText = lang.GetLanguage("ID");
            cmdid.Name = "CmdID";
            cmdid.Visible = false;
            this.dataGridView1.Columns.Add(cmdid);

            DataGridViewTextBoxColumn obis = new DataGridViewTextBoxColumn();
            obis.HeaderText = "Obis";
            obis.Name = "Obis";
            obis.Visible = false;
            this.dataGridView1.Columns.Add(obis);

            DataGridViewTextBoxColumn explain = new DataGridViewTextBoxColumn();
            explain.HeaderText = lang.GetLanguage("DataExplain");
            explain.Name = "Explain";
            explain.Width = 350;
            this.dataGridView1.Columns.Add(explain);

            DataGridViewTextBoxColumn datalen = new DataGridViewTextBoxColumn();
            datalen.HeaderText = "DataLen";
            datalen.Name = "DataLen";
            datalen.Visible = false;
            this.dataGridView1.Columns.Add(datalen);

            DataGridViewTextBoxColumn readYN = new DataGridViewTextBoxColumn();
            readYN.HeaderText = "Read_YN";
            readYN.Name = "Read_YN";
            readYN.Visible = false;
            this.dataGridView1.Columns.Add(readYN);

            DataGridViewTextBoxColumn writeYN = new DataGridViewTextBoxColumn();
            writeYN.HeaderText = "Write_YN";
            writeYN.Name = "Write_YN";
            writeYN.Visible = false;
            this.dataGridView1.Columns.Add(writeYN);

            DataGridViewTextBoxColumn groupcode = new DataGridViewTextBoxColumn();
            groupcode.HeaderText = "GroupCode";
            groupcode.Name = "GroupCode";
            groupcode.Visible = false;
            this.dataGridView1.Columns.Add(groupcode);

            DataGridViewTextBoxColumn remark = new DataGridViewTextBoxColumn();
            remark.HeaderText = lang.GetLanguage("Remark");
            remark.Name = "Remark";
            remark.Width = 100;
            this.dataGridView1.Columns.Add(remark);

            DataGridViewTextBoxColumn cmdformatstr = new DataGridViewTextBoxColumn();
            cmdformatstr.HeaderText = "CmdFormatString";
            cmdformatstr.Name = "CmdFormatString";
            cmdformatstr.Visible = false;
            this.dataGridView1.Columns.Add(cmdformatstr);

            DataGridViewTextBoxColumn dataunits = new DataGridViewTextBoxColumn();
            dataunits.HeaderText = "DataUnits";
            dataunits.Name = "DataUnits";
            dataunits.Visible = false;
            this.dataGridView1.Columns.Add(dataunits);

            DataGridViewTextBoxColumn data = new DataGridViewTextBoxColumn();
            data.HeaderText = lang.GetLanguage("Data");
            data.Name = "ReturnData";
            data.Width = 200;
            this.dataGridView1.Columns.Add(data);

            // Keeps a later DataSource assignment from adding columns of its own.
            dataGridView1.AutoGenerateColumns = false;

            // Only column 0, the Select checkbox, can be edited by the user.
            for (int colNum = 0; colNum < dataGridView1.Columns.Count; colNum++)
            {
                if (colNum == 0) dataGridView1.Columns[colNum].ReadOnly = false;
                else dataGridView1.Columns[colNum].ReadOnly = true;
            }
            // Sorting is turned off so the grid keeps CmdID order, which is also the order rows
            // are read in.
            for (int i = 0; i < dataGridView1.Columns.Count; ++i)
            {
                this.dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        private void LoadDataInGrid(string groupCode)
        {
            // The table name comes from the protocol number and groupCode is placed into the query
            // text; ordering by CmdID fixes the grid order.
            string sql = "Select * From {0} Where GroupCode='{1}' Order By CmdID";
            sql = string.Format(sql, DatabaseFunc.GetTableNameByProtocol(MeterProtocol), groupCode);
            DataTable dataTable = database.GetTable(sql);

            Int32 rowNum = 0;
            // The Explain text is looked up under the protocol's header name joined to the CmdID;
            // for a header "H" and CmdID "12" the key is "H12".
            string header = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            foreach (DataRow rowList in dataTable.Rows)
            {
                // rowNum starts at 0 and matches the new row index only because CreatGrid_DLMS has
                // just emptied the grid.
                dataGridView1.Rows.Add();
                // Every loaded row starts checked, so a read with no changes sends every command.
                dataGridView1.Rows[rowNum].Cells["Select"].Value = true;
                dataGridView1.Rows[rowNum].Cells["CmdID"].Value = rowList["CmdID"].ToString();
                dataGridView1.Rows[rowNum].Cells["Obis"].Value = rowList["Obis"].ToString();
                dataGridView1.Rows[rowNum].Cells["Explain"].Value = lang.GetLanguage(header + rowList["CmdID"].ToString());
                dataGridView1.Rows[rowNum].Cells["DataLen"].Value = rowList["DataLen"].ToString();
                dataGridView1.Rows[rowNum].Cells["Read_YN"].Value = rowList["Read_YN"].ToString();
                dataGridView1.Rows[rowNum].Cells["Write_YN"].Value = rowList["Write_YN"].ToString();
                dataGridView1.Rows[rowNum].Cells["GroupCode"].Value = rowList["GroupCode"].ToString();
                dataGridView1.Rows[rowNum].Cells["Remark"].Value = rowList["Remark"].ToString();
                // The database column CmdFormatCode is stored in the grid column named
                // CmdFormatString.
                dataGridView1.Rows[rowNum].Cells["CmdFormatString"].Value = rowList["CmdFormatCode"].ToString();
                dataGridView1.Rows[rowNum].Cells["DataUnits"].Value = rowList["DataUnits"].ToString();
                rowNum++;
            }
        }

        /// <summary>
        /// Checks only the rows the user has highlighted, even rows that are hidden.
        /// </summary>
        private void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = true;
            }
        }

        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Acts on every visible row, whether highlighted or not; hidden rows keep their state.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                if (dr.Visible)
                    dr.Cells["Select"].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                if (dr.Visible)
                    dr.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Reads port and timing settings, handshakes once, then loops over the grid LoopNums
        /// times. Any exit, including a failed handshake or a stop, passes through the finally
        /// block that resets the meter, closes the port and restores the UI.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles file = new IniFiles.IniFiles();
            file.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = file.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on text that is not a number; this runs before the try block,
            // so nothing has been opened yet.
            int BaudRate = Convert.ToInt32(file.ReadStrValue("COM", "BaudRate", "1200"));
            // The keys read are spelled "SleeppingTime" and "WaittingTime" in sys.cfg.
            int SleepingTime = Convert.ToInt32(file.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(file.ReadStrValue("COM", "WaittingTime", "1500"));

            // With LoopNums 3 every checked row is read three times, and each pass overwrites the
            // previous result.
            UInt32 LoopNumber = Convert.ToUInt32(file.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(file.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = file.ReadStrValue("Config", "MeterNo", "");
            string MeterAddr = file.ReadStrValue("Config", "MeterAddr", "");
            protocol.Password_IEC62056 = file.ReadStrValue("Config", "Password_IEC62056", "");
            // The port is configured before the try block, so a failure here skips the finally
            // block that closes it.
            protocol.SetCom(COM, BaudRate);
            protocol.MeterAddr = MeterAddr;
            protocol.SleeppingTime = SleepingTime;
            protocol.WaittingTime = WaittingTime;
            string Error = "";

            FormatData f = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // A failed handshake is logged and shown in a dialog; the return still runs the
                // finally block.
                if (!protocol.ShakingHand(ref Error))
                {
                    ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
                    return;
                }
                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string returnValue = string.Empty;
                string returnCmd = string.Empty;
                for (int k = 0; k < LoopNumber; k++)
                {
                    foreach (DataGridViewRow dr in dataGridView1.Rows)
                    {
                        // DoEvents lets a Stop click be handled here; returning leaves both loops
                        // at once.
                        Application.DoEvents();
                        if (stop)
                            return;
                        if (!dr.Visible) continue;
                        // A null Select cell counts as unchecked.
                        if (dr.Cells["Select"].Value == null || (Boolean)dr.Cells["Select"].Value == false) continue;

                        // Moving the current cell and refreshing shows which row is being read.
                        dataGridView1.CurrentCell = dr.Cells[0];
                        dataGridView1.Refresh();

                        ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, dr.Cells["Explain"].Value.ToString() + "......");
                        // The hidden Obis value is the command sent for this row.
                        protocol.MeterCmd = dr.Cells["Obis"].Value.ToString();
                        returnValue = protocol.Read();

                        // An empty or null reply counts as a failure: the cell shows the localized
                        // error and turns yellow. A later successful pass turns it white again.
                        if (returnValue == "" || returnValue == null)
                        {
                            ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            dr.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")";
                            dr.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                        }
                        else
                        {
                            ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            dr.Cells["ReturnData"].Value = returnValue;
                            dr.Cells["ReturnData"].Style.BackColor = Color.White;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit path; the read button is enabled again even if canread was
                // false.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        private void ShowData(string data, int offset)
        {
            string dataValue = string.Empty;
            FormatData f = new FormatData();
            dataValue = f.GetDetailData_DLMS(data);

            string[] values = dataValue.Split(',');

            for (int i = 0; i < values.Length; ++i)
            {
                Int16 scaler = Convert.ToInt16(dataGridView1.Rows[i + offset * 20].Cells["Scaler"].Value.ToString());
                string unit = dataGridView1.Rows[i + offset * 20].Cells["Unit"].Value.ToString();

                string temp = string.Empty;
                if (unit != "")
                {
                    temp = (Convert.ToInt64(values[i]) * Math.Pow(10, scaler)).ToString();
                }
                else
                {
                    temp = values[i].Substring(0, 16);
                }

                switch (unit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        unit = " k" + unit.Trim();
                        dataGridView1.Rows[i + offset * 20].Cells["ReturnData"].Value = Convert.ToDecimal(temp) / 1000.000m + unit;
                        break;
                    default:
                        dataGridView1.Rows[i + offset * 20].Cells["ReturnData"].Value = temp + " " + unit;
                        break;
                }
            }
        }

        /// <summary>
        /// Takes effect only when the read loop next calls DoEvents and checks the flag, before the
        /// following row.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            this.stop = true;
        }

        /// <summary>
        /// Hands the whole grid, hidden columns included as ExportFileTool sees them, to the Excel
        /// export and restores the cursor even if the export throws.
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

        /// <summary>
        /// Like menuSelect_Click but leaves hidden rows unchanged.
        /// </summary>
        private void tsmi_MultiSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                if (!dr.Visible) continue;
                dr.Cells["Select"].Value = true;
            }
        }
    }
}
