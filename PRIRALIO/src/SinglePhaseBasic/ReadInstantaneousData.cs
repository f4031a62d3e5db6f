/*
 * Lists meter read commands in a grid, reads the ticked ones from a meter over a serial link, and
 * draws the readings on a phasor-style control. On load, the control reads sys.cfg, applies
 * localized captions and fonts, builds the grid columns, and fills them with group "M" commands
 * from the database. The read button does a handshake, then sends each visible ticked row's Obis
 * value through Protocol, possibly over several passes, and writes each reply into the ReturnData
 * cell. Painting then parses those cells and sets ocDraw values by Obis code. The stop flag is
 * shared between the Stop button and the read loop, which keeps the UI responsive with DoEvents.
 */
#region USING

using System;
using System.Data;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Database;
using Protocol;
using NetComm;

using IniFiles;

using PRIRALIO;

#endregion 

namespace PRIRALIO.SinglePhaseBasic
{
    public partial class ReadInstantaneousData : UserControl
    {

        /// <summary>
        /// Held as a Form but cast to Main_SinglePhaseBasic whenever a log line is written; the
        /// constructor only accepts that type, so the cast holds.
        /// </summary>
        private Form main;
        DataTable tabMeterCmdGroup = new DataTable();

        /// <summary>
        /// Built with DatabaseFunc.Kind; LoadDataInGrid queries the command table through it.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Supplies every caption, column header and log text, looked up by key.
        /// </summary>
        private Language lang = new Language();

        /// <summary>
        /// Read from sys.cfg at load. Outside German mode, LoadDataInGrid keeps only rows whose
        /// MeterType contains it, ignoring case.
        /// </summary>
        private string MeterKind = "";
        /// <summary>
        /// Derived from MeterKind; it picks the command table, the language-key prefix for row
        /// texts, and the Protocol instance used for reading.
        /// </summary>
        private int MeterProtocol = 0;
        /// <summary>
        /// Set by btnStop_Click and polled once per row in the read loop; each read resets it to
        /// false first.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Only used to widen the Explain column for Russian.
        /// </summary>
        private string LangVersion = "";

		/// <summary>
		/// Tracks the splitter position, captured at load and again on every resize.
		/// </summary>
		private int fDistance = 0;

        //计量参数
        float Un = 240;
        /// <summary>
        /// Painting passes Un, In and Imax to ocDraw as nominal voltage, nominal current and
        /// maximum current.
        /// </summary>
        float In = 10;
        float Umax = 288;
        float Imax = 100;

        /// <summary>
        /// canread sets whether the read button starts out enabled.
        /// </summary>
        public ReadInstantaneousData(Main_SinglePhaseBasic m,bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        //导入语言包
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // Order matters here. LangVersion must be read before CreatGrid, which sizes a column
            // from it, and MeterKind and MeterProtocol must be set before LoadDataInGrid, which
            // filters and picks the table with them.
            GetLocalLanguage();
            IniFiles.IniFiles file = new IniFiles.IniFiles();
            file.IniFileName = Application.StartupPath + "\\sys.cfg";

            FontSettings(file);

            LangVersion = file.ReadStrValue("Config", "Language", "");

            MeterKind = file.ReadStrValue("Config", "MeterKind", "");
            // The protocol number selects both the SQL table name and the command head name used
            // for translations.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);

            CreatGrid();
            // "M" is the group code passed into the WHERE clause, so only that group's commands
            // are listed.
            LoadDataInGrid("M");
			fDistance = splitContainer1.SplitterDistance;
        }

        #region 局部加载语言包


        /// <summary>
        /// Reads font names and sizes from the Config section; a size that will not parse falls
        /// back to 13 for the menu and 9 for the others. It then walks the direct children of this
        /// control and sends containers to SubFontSettings. A DataGridView gets its control font at
        /// the configured size plus 2, and its cell styles at the plain size; for example, DgvSize
        /// 9 gives 11 and 9.
        /// </summary>
        private void FontSettings(IniFiles.IniFiles file)
		{
			string MenuFont = file.ReadStrValue("Config", "MenuFont", "Arial");
			string SurfaceFont = file.ReadStrValue("Config", "SurfaceFont", "Arial");
			string DgvFont = file.ReadStrValue("Config", "DgvFont", "Arial");
			float MenuFontSize;
			try
			{
				MenuFontSize = float.Parse(file.ReadStrValue("Config", "MenuFontSize", "12.75"));
			}
			catch
			{
				MenuFontSize = 13;
			}
			float SurfaceFontSize;
			try
			{
				SurfaceFontSize = float.Parse(file.ReadStrValue("Config", "SurfaceFontSize", "9"));
			}
			catch
			{
				SurfaceFontSize = 9;
			}
			float DgvFontSize;
			try
			{
				DgvFontSize = float.Parse(file.ReadStrValue("Config", "DgvSize", "9"));
			}
			catch
			{
				DgvFontSize = 9;
			}

			foreach (Control c in this.Controls)
			{
				// Only controls that are both disabled and hidden are skipped; a control that is
				// just one of those still gets its font changed.
				if (!c.Enabled && !c.Visible)
				{
					continue;
				}
				Panel p = c as Panel;
				GroupBox g = c as GroupBox;
				SplitContainer sc = c as SplitContainer;
				TabControl t = c as TabControl;
				// Panels, group boxes, split containers and tab controls hold other controls, so
				// they are recursed into instead of being restyled themselves.
				if (p != null || g != null || sc != null || t != null)
				{
					SubFontSettings(c, SurfaceFont, DgvFont, SurfaceFontSize, DgvFontSize);
				}
				else
				{
					if (c is DataGridView)
					{
						((DataGridView)c).Font = new Font(DgvFont, DgvFontSize + 2);
						((DataGridView)c).RowsDefaultCellStyle.Font = new System.Drawing.Font(DgvFont, DgvFontSize);
						((DataGridView)c).DefaultCellStyle.Font = new System.Drawing.Font(DgvFont, DgvFontSize);
					}
					else
						c.Font = new Font(SurfaceFont, SurfaceFontSize);
				}
			}
		}
		/// <summary>
		/// Applies the same rules as FontSettings one level down and recurses further for nested
		/// containers. This is how the grid inside panel3 and splitContainer1 gets reached.
		/// </summary>
		private void SubFontSettings(Control controls, string SurfaceFont, string DgvFont, float SurfaceFontSize, float DgvFontSize)
		{
			foreach (Control c in controls.Controls)
			{
				if (!c.Enabled && !c.Visible)
				{
					continue;
				}
				Panel p = c as Panel;
				GroupBox g = c as GroupBox;
				SplitContainer sc = c as SplitContainer;
				DataGridView d = c as DataGridView;
				TabControl t = c as TabControl;
				if (p != null || g != null || sc != null || t != null)
				{
					SubFontSettings(c, SurfaceFont, DgvFont, SurfaceFontSize, DgvFontSize);
				}
				else if (d != null)
				{
					((DataGridView)c).Font = new Font(DgvFont, DgvFontSize + 2);
					((DataGridView)c).RowsDefaultCellStyle.Font = new System.Drawing.Font(DgvFont, DgvFontSize);
					((DataGridView)c).DefaultCellStyle.Font = new System.Drawing.Font(DgvFont, DgvFontSize);
				}
				else
				{
					c.Font = new Font(SurfaceFont, SurfaceFontSize);
				}
			}
		}

        /// <summary>
        /// Replaces the designer's fixed captions with localized texts from the language keys.
        /// </summary>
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

        #endregion


        /// <summary>
        /// Clears the data source and columns so the grid can be rebuilt from scratch, then adds
        /// the columns in a fixed order. Later code finds cells by the column Name, not the header,
        /// so renaming a column breaks LoadDataInGrid, the read loop and Painting. The hidden
        /// columns carry command metadata taken from the database row.
        /// </summary>
        private void CreatGrid()
        {
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();
            DataGridViewCheckBoxColumn cbxSelect = new DataGridViewCheckBoxColumn();
            cbxSelect.HeaderText = lang.GetLanguage("Select");
            cbxSelect.Name = "Select";
            dataGridView1.Columns.Add(cbxSelect);

            DataGridViewTextBoxColumn colCmdID = new DataGridViewTextBoxColumn();
            colCmdID.HeaderText = lang.GetLanguage("ID");
            colCmdID.Name = "CmdID";
            colCmdID.Visible = false;
            dataGridView1.Columns.Add(colCmdID);

            DataGridViewTextBoxColumn colObis = new DataGridViewTextBoxColumn();
            colObis.HeaderText = "Obis";
            colObis.Name = "Obis";
            colObis.Visible = false;
            dataGridView1.Columns.Add(colObis);

            DataGridViewTextBoxColumn colExplain = new DataGridViewTextBoxColumn();
            colExplain.HeaderText = lang.GetLanguage("DataExplain");
            colExplain.Name = "Explain";
            // Russian labels need more room, so the column is 300 wide instead of 200.
            if (LangVersion.ToLower() == "russian")
                colExplain.Width = 300;
            else
                colExplain.Width = 200;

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
            colRemark.HeaderText = lang.GetLanguage("Remark");
            colRemark.Name = "Remark";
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

            DataGridViewTextBoxColumn colReturnData = new DataGridViewTextBoxColumn();
            colReturnData.HeaderText = lang.GetLanguage("Data");
            colReturnData.Name = "ReturnData";
            colReturnData.Width = 150;
            dataGridView1.Columns.Add(colReturnData);


            // Stops the grid from adding columns of its own if a DataSource is ever bound.
            dataGridView1.AutoGenerateColumns = false;
            // Only column 0, the Select checkbox, can be edited; every other cell is display-only.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                if (i == 0)
                    dataGridView1.Columns[i].ReadOnly = false;
                else
                    dataGridView1.Columns[i].ReadOnly = true;
            }

            // Sorting is turned off so the rows keep the database order, which is also the order
            // in which they are read.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        //新建表格
        private void LoadDataInGrid(string groupCode)
        {
            // Builds the query from a format string: {0} is the protocol's table and {1} is the
            // group code, placed inside quotes.
            string strCmd = string.Empty;

			// The bGerman setting picks both the MeterType pattern and the sort column: mt302 rows
			// by Ranking, or German rows by CmdID.
			if(!PRIRALIO.Properties.Settings.Default.bGerman)
				strCmd="Select * From {0} Where GroupCode='{1}' and MeterType LIKE '%mt302%' Order By Ranking";
			else
				strCmd="Select * From {0} Where GroupCode='{1}' and MeterType LIKE '%German%' Order By CmdID";

            strCmd = string.Format(strCmd,
                                    DatabaseFunc.GetTableNameByProtocol(MeterProtocol),
                                    groupCode);
            DataTable Tabel = database.GetTable(strCmd);

            // i counts grid rows apart from DataTable rows because skipped rows add nothing. If
            // table rows 0, 1 and 2 are loaded and row 1 is filtered out, grid rows 0 and 1 hold
            // table rows 0 and 2. This depends on the grid being empty, which CreatGrid ensures by
            // clearing the columns.
            int i = 0;
            string HeadName = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            foreach (DataRow row in Tabel.Rows)
            {
				// The extra MeterKind filter only applies outside German mode, on top of the LIKE
				// pattern.
				if(!PRIRALIO.Properties.Settings.Default.bGerman)
					if (!row["MeterType"].ToString().ToLower().Contains(MeterKind.ToLower()))  continue;

                dataGridView1.Rows.Add();
                // Every loaded command starts ticked for reading.
                dataGridView1.Rows[i].Cells["Select"].Value = true;
                dataGridView1.Rows[i].Cells["CmdID"].Value = row["CmdID"].ToString();
                dataGridView1.Rows[i].Cells["Obis"].Value = row["Obis"].ToString();
                // The visible description is a language key made of the protocol head name plus
                // the CmdID.
                dataGridView1.Rows[i].Cells["Explain"].Value = lang.GetLanguage(HeadName + row["CmdID"].ToString());
                dataGridView1.Rows[i].Cells["DataLen"].Value = row["DataLen"].ToString();
                dataGridView1.Rows[i].Cells["Read_YN"].Value = row["Read_YN"].ToString();
                dataGridView1.Rows[i].Cells["Write_YN"].Value = row["Write_YN"].ToString();
                dataGridView1.Rows[i].Cells["GroupCode"].Value = row["GroupCode"].ToString();
                dataGridView1.Rows[i].Cells["Remark"].Value = row["Remark"].ToString();
                // The database column CmdFormatCode is stored under the grid column named
                // CmdFormatString.
                dataGridView1.Rows[i].Cells["CmdFormatString"].Value = row["CmdFormatCode"].ToString();
                dataGridView1.Rows[i].Cells["DataUnits"].Value = row["DataUnits"].ToString();
                i++;
            }
        }

        /// <summary>
        /// Works on the highlighted rows (the grid selects whole rows) and, unlike the "All"
        /// variants, does not check whether a row is visible.
        /// </summary>
        private void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Cells["Select"].Value = true;
            }
        }

        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Only visible rows are ticked, matching the read loop, which skips hidden rows anyway.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Visible)
                    row.Cells["Select"].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Visible)
                    row.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// 抄表
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Serial settings come from the COM section of sys.cfg; the defaults are COM1, 1200
            // baud, 200 sleep and 1500 wait.
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            f.IniFileName = Application.StartupPath + "\\sys.cfg";

            string strCom = f.ReadStrValue("COM", "COM", "COM1");
            int iBps = Convert.ToInt32(f.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleepTime = Convert.ToInt32(f.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWtingTime = Convert.ToInt32(f.ReadStrValue("COM", "WaittingTime", "1500"));

            // Number of full passes over the grid; each pass overwrites ReturnData, so the grid
            // ends up showing the last pass.
            uint iLoopNums = Convert.ToUInt32(f.ReadStrValue("Config", "LoopNums", "1"));

            // Reset here so a Stop pressed during an earlier read does not end this one at once.
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);

            protocol.RS485 = Convert.ToBoolean(f.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = f.ReadStrValue("Config", "MeterNo", "");
            string Pri_Addr = f.ReadStrValue("Config", "PriAddr", "17");
            string Mac_Addr = f.ReadStrValue("Config", "MeterAddr", "");
            string strKey = f.ReadStrValue("Config", "Password", "");

            protocol.Password_IEC62056 = f.ReadStrValue("Config", "Password_IEC62056", "");

            protocol.SetCom(strCom, iBps);
            // Addresses are left-padded to two characters, so "5" becomes "05"; the primary
            // address defaults to "17".
            protocol.SetPara(Pri_Addr.PadLeft(2, '0'), Mac_Addr.PadLeft(2, '0'), MeterNo);
            protocol.Password = strKey;
            protocol.MeterAddr = Mac_Addr;
            protocol.EK = null;
            protocol.SleeppingTime = iSleepTime;
            protocol.WaittingTime = iWtingTime;
            string ReturnString = "";

            FormatData DealF = new FormatData();

            // The finally block runs on every way out, including a failed handshake, a Stop, or an
            // exception. It resets the meter, closes the port, and restores the cursor and the
            // button.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabling the button stops a second read from starting while DoEvents below
                // processes clicks.
                btnReadMeter.Enabled = false;
                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Nothing is read unless the handshake succeeds. On failure the error is logged
                // and shown in a dialog, and the method returns through the finally block.
                if (protocol.ShakingHand(ref ReturnString) == false)
                {
                    ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
                    return;
                }
                else
                    ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string ReturnData = string.Empty;
                string CmdCode = string.Empty;

				((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ReadData"));
                for (int m = 0;m<iLoopNums;m++)
                {
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
						// DoEvents lets a Stop click run between rows. The flag is checked right
						// after, and returning skips Painting and the final success log.
						Application.DoEvents();
                        if (stop) return;
                        if (!row.Visible) continue;

                        // A Select cell with no value counts as unticked.
                        if (row.Cells["Select"].Value == null) continue;
                        if (!(bool)row.Cells["Select"].Value) continue;

						// Moves the highlight to the row being read, and Refresh draws it before
						// the blocking Read call.
						dataGridView1.CurrentCell = row.Cells["Explain"];
						dataGridView1.Refresh();

                        // Clears the last value first, so a row read earlier never shows stale
                        // data while waiting.
                        row.Cells["ReturnData"].Value = "";
						((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, ".");

                        // The Obis column value is the command sent to the meter.
                        protocol.MeterCmd = row.Cells["Obis"].Value.ToString();
                        ReturnData = protocol.Read();

                        // A null or empty reply counts as a failure. The log shows the translated
                        // error, but the cell shows the raw ReturnErrorInfo, with a yellow
                        // background.
                        if (ReturnData == "" || ReturnData == null)
                        {
                            ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                            row.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")";
                            row.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                        }
                        else
                        {
                            // "**" is turned into "*°" so Painting can strip it as a unit; for
                            // example, "12.5**" becomes "12.5*°" and then "12.5".
                            if (ReturnData.Contains("**"))
                            {
                                ReturnData = ReturnData.Replace("**", "*°");
                            }
                            row.Cells["ReturnData"].Value = ReturnData;
                            // Resets a yellow background left by an earlier failed pass.
                            row.Cells["ReturnData"].Style.BackColor = Color.White;
                        }
                    }
                }
                // Runs only after all passes finish without Stop, so the diagram reflects the
                // final values.
                Painting();
                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Each ReturnData cell is turned into a number. Dots become the configured strComma so
        /// double.TryParse, which uses the current culture, accepts the decimal, then unit suffixes
        /// written with a space or "*" are removed. For example, "229.8*V" with strComma ","
        /// becomes "229,8". The lowercased Obis then picks the ocDraw value to set; each case
        /// accepts a numeric code and, for most, a text name.
        /// </summary>
        private void Painting()
        {
            try
            {
                string strComma = PRIRALIO.Properties.Settings.Default.strComma;

                ocDraw.NominalVoltage = Un;
                ocDraw.MaximumCurrent = Imax;
                ocDraw.NominalCurrent = In;
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    // Rows never read, whose cell is null, are skipped.
                    if (dataGridView1.Rows[i].Cells["ReturnData"].Value == null) continue;
                    string str = dataGridView1.Rows[i].Cells["ReturnData"].Value.ToString().Replace(".", strComma);
                    str = str.Replace(" V", "");
                    str = str.Replace(" A", "");
                    str = str.Replace(" °", "");
                    str = str.Replace(" deg", "");
                    str = str.Replace(" kW", "");
                    str = str.Replace(" kvar", "");

                    str = str.Replace("*V", "");
                    str = str.Replace("*A", "");
                    str = str.Replace("*°", "");
                    str = str.Replace("*kW", "");
                    str = str.Replace("*kvar", "");
                    str = str.Trim();
                    double parsedValue;
                    if (!double.TryParse(str, out parsedValue)) continue;

                    switch (dataGridView1.Rows[i].Cells["Obis"].Value.ToString().ToLower())
                    {
                        case "32.7.0":
                        case "voltage,phase a":
                            ocDraw.UA = (float)Convert.ToDouble(str);
                            break;
                        case "52.7.0":
                        case "voltage,phase b":
                            ocDraw.UB = (float)Convert.ToDouble(str);
                            break;
                        case "72.7.0":
                        case "voltage,phase c":
                            ocDraw.UC = (float)Convert.ToDouble(str);
                            break;
                        case "31.7.0":
                        case "current,phase a":
                            ocDraw.IA = (float)Convert.ToDouble(str);
                            break;
                        case "51.7.0":
                        case "current,phase b":
                            ocDraw.IB = (float)Convert.ToDouble(str);
                            break;
                        case "71.7.0":
                        case "current,phase c":
                            ocDraw.IC = (float)Convert.ToDouble(str);
                            break;
                        case "81.7.4":
                        case "ua-ia":
                            ocDraw.AUia = (float)Convert.ToDouble(str);
                            break;
                        case "81.7.15":
						case "81.7.5":
                        case "ub-ib":
                            ocDraw.AUib = (float)Convert.ToDouble(str);
                            break;
                        case "81.7.26":
						case "81.7.6":
                        case "uc-ic":
                            ocDraw.AUic = (float)Convert.ToDouble(str);
                            break;
						case "81.7.1":
						case "ua-ub":
							ocDraw.AUba = (float)Convert.ToDouble(str);
							break;
						case "81.7.2":
						case "ua-uc":
							ocDraw.AUca = (float)Convert.ToDouble(str);
							break;
						case "15.7.0":
							ocDraw.P = (float)Convert.ToDouble(str);
							break;
						case "16.7.0":
							ocDraw.Q = (float)Convert.ToDouble(str);
							break;
					}
				}
            }
            catch (Exception ex)
            {
                // Any error shows its message, and values already set on ocDraw stay as they are.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Takes DLMS data formatted by FormatData, splits it on commas, and writes value i into
        /// grid row i, scaled by ten to the row's Scaler. Power and energy units get a "k" prefix
        /// and are divided by 1000. For example, raw 12345 with scaler -1 and unit "W" gives
        /// 1234.5, shown as 1.2345 kW; other units are shown as the scaled value, a space and the
        /// unit.
        /// </summary>
        private void ShowData(string data)
        {
            string md_data = string.Empty;
            FormatData f = new FormatData();

            md_data = f.GetDetailData_DLMS(data);

            string[] arr_data = md_data.Split(',');

            for (int i = 0; i < arr_data.Length; i++)
            {
                int scaler = Convert.ToInt16(dataGridView1.Rows[i].Cells["Scaler"].Value.ToString());
                string unit = dataGridView1.Rows[i].Cells["Unit"].Value.ToString();
                string fact_data = (Convert.ToInt64(arr_data[i]) * Math.Pow(10, scaler)).ToString();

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
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = (Convert.ToDecimal(fact_data) / 1000.000m).ToString() + unit;
                        break;
                    default:
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = fact_data + " " + unit;
                        break;
                }
            }
        }

        /// <summary>
        /// Only sets the flag; the read loop ends when it checks the flag at the next row, after
        /// any Read already under way returns.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// The wait cursor is restored in finally even if the export throws; the export itself
        /// works from the grid as shown, including whatever ReturnData holds.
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

		private void ReadInstantaneousData_SizeChanged(object sender, EventArgs e)
		{
			// Keeps fDistance in step with the splitter after each resize.
			fDistance = splitContainer1.SplitterDistance;
		}
    }
}
