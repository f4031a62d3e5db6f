/*
 * Reads stored energy registers from a meter through the COM port named in sys.cfg and shows them
 * in a fixed 15-row grid. On Load the control translates its texts, applies fonts from sys.cfg and
 * builds the rows. The option buttons set SelectCmd and bNeedDuration. The Read button hands these
 * to a Protocol object together with a timestamp from GetWriteData, and feeds each reply chunk to
 * Data2dgv. After a range read, one tick of timer1 fills the consumption band from the start and
 * end bands. Export passes the grid to ExportFileTool.SaveToExcel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using IniFiles;
using System.Threading;
using Protocol;
using Database;

namespace PRIRALIO.SinglePhaseBasic
{
    /// <summary>
    /// Meter-reading panel for stored energy registers. The grid always holds 15 rows in three
    /// bands of five: rows 0-4 hold the start snapshot, rows 5-9 the end snapshot and rows 10-14
    /// the consumption. Within each band the first row is the total and the next four are tariffs
    /// 1-4.
    /// </summary>
    public class ReadCurrentEnergyData : UserControl
    {
        DataTable tabMeterCmdGroup = new DataTable();

        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Shows the modal error dialogs. The main form's log pane gets the same failures written
        /// in red.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Every visible string goes through this object by key, including row labels, headers and
        /// log messages.
        /// </summary>
        Language lang = new Language();

        /// <summary>
        /// Set on Load from the MeterKind key of sys.cfg and empty before that. It decides
        /// MeterProtocol, which every read passes to Protocol.
        /// </summary>
        String MeterKind = "";
        /// <summary>
        /// Looked up once on Load and reused by every read, so a changed MeterKind in sys.cfg takes
        /// effect only after the control loads again.
        /// </summary>
        int MeterProtocol = 0;

        /// <summary>
        /// The target of every WriteLogInRichedit call. Progress and failures go to the main form's
        /// log, not to this control.
        /// </summary>
        Form main;
        /// <summary>
        /// The read runs on the UI thread, so a Stop click can only set this while
        /// Application.DoEvents is pumping messages inside the per-cell loop.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Chooses the read path in btnReadMeter_Click. True sends timestamped requests for the
        /// selected register group; false reads each visible cell with its own command, repeated
        /// LoopNums times.
        /// </summary>
        Boolean bNewformat = true;
        /// <summary>
        /// These defaults match the designer, where rdb_Discharge starts checked with Tag "99.81.3"
        /// and is a snapshot option. Its Checked flag is set before the handler is attached, so
        /// rdb_CheckedChanged does not run at startup.
        /// </summary>
        String SelectCmd = "99.81.3";
        /// <summary>
        /// True for range options: two requests fill rows 0-9 and timer1 later computes rows 10-14.
        /// False for snapshots, whose single request fills rows 10-14 directly.
        /// </summary>
        bool bNeedDuration = false;
        /// <summary>
        /// canread only enables or disables the Read button. m is stored as a Form and cast back to
        /// Main_SinglePhaseBasic each time the log is written.
        /// </summary>
        public ReadCurrentEnergyData(Main_SinglePhaseBasic m, bool canread)
        {
            // The designer creates every control here, but the grid still has no rows; CreatGrid
            // adds them on Load.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        private void ReadCurrentEnergyData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // Tooltips are turned off because each data column's ToolTipText holds a command
            // prefix for the per-cell read, not help text.
            dataGridView1.ShowCellToolTips = false;
            IniFiles.IniFiles file = new IniFiles.IniFiles();
            // sys.cfg sits in the executable's folder. Load reads the display settings from it,
            // while the Read button opens it again on every click for the port settings.
            file.IniFileName = Application.StartupPath + @"\sys.cfg";
            MeterKind = file.ReadStrValue("Config", "MeterKind", "");
            //--------------------设置字体类型----------------------------
            FontSettings(file);
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            // Only a case-insensitive "true" shows the Standard/Details choice. Any other value
            // hides both buttons.
            Boolean enableChoice = file.ReadStrValue("Config", "EnableChoice", "True").ToLower() == "true" ? true : false;
            rdbDetails.Visible = enableChoice;
            rdbSimple.Visible = enableChoice;
            // CreatGrid runs after GetLocalLanguage so that the row labels and the Time header are
            // already translated.
            CreatGrid();
        }
        //字体类型设置
        private void FontSettings(IniFiles.IniFiles file)
        {
            // Surface fonts go to ordinary controls and grid fonts to any DataGridView.
            String menuFontType = file.ReadStrValue("Config", "MenuFont", "Arial");
            String SurfaceFontType = file.ReadStrValue("Config", "SurfaceFont", "Arial");
            String dgvFontType = file.ReadStrValue("Config", "DgvFont", "Arial");

            float menuFontSize;
            try
            {
                float.TryParse(file.ReadStrValue("Config", "MenuFontSize", "12.75"), out menuFontSize);
            }
            catch
            {
                menuFontSize = 13f;
            }
            float SurFontSize;
            try
            {
                // A size that float.Parse cannot read falls back to 9 points through the catch.
                SurFontSize = float.Parse(file.ReadStrValue("Config", "SurfaceFontSize", "9"));
            }
            catch
            {
                SurFontSize = 9;
            }
            float dgvFontSize;
            try
            {
                // The size key here is DgvSize, and it has the same 9-point fallback.
                dgvFontSize = float.Parse(file.ReadStrValue("Config", "DgvSize", "9"));

            }
            catch
            {
                dgvFontSize = 9;
            }
            // Only direct children are walked here; nested controls are reached through
            // SubFontSettings.
            foreach (Control control in this.Controls)
            {
                // A control is skipped only when it is both disabled and invisible. A hidden but
                // enabled control still gets the font.
                if (!control.Enabled && !control.Visible) continue;
                Panel pnl = control as Panel;
                GroupBox grb = control as GroupBox;
                SplitContainer splitC = control as SplitContainer;
                TabControl tl = control as TabControl;
                // Containers are not given a font themselves; their children are handled
                // recursively instead.
                if (pnl != null || grb != null || splitC != null || tl != null)
                {
                    SubFontSettings(control, SurfaceFontType, dgvFontType, SurFontSize, dgvFontSize);
                }
                else
                {
                    // The grid's own Font is two points larger than its cell styles. With DgvSize
                    // 9 that is 11 pt, against 9 pt for RowsDefaultCellStyle and DefaultCellStyle.
                    if (control is DataGridView)
                    {
                        ((DataGridView)control).Font = new System.Drawing.Font(dgvFontType, dgvFontSize + 2.0F);
                        ((DataGridView)control).RowsDefaultCellStyle.Font = new System.Drawing.Font(dgvFontType, dgvFontSize);
                        ((DataGridView)control).DefaultCellStyle.Font = new System.Drawing.Font(dgvFontType, dgvFontSize);
                    }
                    else
                        control.Font = new System.Drawing.Font(SurfaceFontType, SurFontSize);
                }
            }
        }

        /// <summary>
        /// Recursive form of the loop in FontSettings, with the same skip rule and font choice. A
        /// SplitContainer's halves are SplitterPanels, which derive from Panel, so both halves are
        /// descended into as well.
        /// </summary>
        private void SubFontSettings(Control controls, string SurfaceFont, string DgvFont, float SurfaceFontSize, float DgvFontSize)
        {
            foreach (Control control in controls.Controls)
            {
                if (!control.Enabled && !control.Visible) continue;
                Panel pnl = control as Panel;
                GroupBox grb = control as GroupBox;
                SplitContainer splitC = control as SplitContainer;
                DataGridView dgv = control as DataGridView;
                TabControl tl = control as TabControl;
                if (pnl != null || grb != null || splitC != null || tl != null)
                {
                    SubFontSettings(control, SurfaceFont, DgvFont, SurfaceFontSize, DgvFontSize);
                }
                else if (dgv != null)
                {
                    ((DataGridView)control).Font = new System.Drawing.Font(DgvFont, DgvFontSize + 2.0f);
                    ((DataGridView)control).RowsDefaultCellStyle.Font = new System.Drawing.Font(DgvFont, DgvFontSize);
                    ((DataGridView)control).DefaultCellStyle.Font = new System.Drawing.Font(DgvFont, DgvFontSize);
                }
                else
                {
                    control.Font = new System.Drawing.Font(SurfaceFont, SurfaceFontSize);
                }
            }
        }

        //获取语言翻译
        private void GetLocalLanguage()
        {
            // The designer texts are overwritten here on every Load, so the shown language follows
            // lang and not the designer.
            this.Text = lang.GetLanguage("CurrentData");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");

            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");

            //中文字典
            List<PRIRALIO.SinglePhaseBasicIEC.DSTset> listDSTset = new List<PRIRALIO.SinglePhaseBasicIEC.DSTset>() {
                new PRIRALIO.SinglePhaseBasicIEC.DSTset(lang.GetLanguage("January"),"01"),
                new PRIRALIO.SinglePhaseBasicIEC.DSTset(lang.GetLanguage("February"),"02"),
                new PRIRALIO.SinglePhaseBasicIEC.DSTset(lang.GetLanguage("March"),"03"),
                new PRIRALIO.SinglePhaseBasicIEC.DSTset(lang.GetLanguage("April"),"04"),
                new PRIRALIO.SinglePhaseBasicIEC.DSTset(lang.GetLanguage("May"),"05"),
                new PRIRALIO.SinglePhaseBasicIEC.DSTset(lang.GetLanguage("June"),"06"),
                new PRIRALIO.SinglePhaseBasicIEC.DSTset(lang.GetLanguage("July"),"07"),
                new PRIRALIO.SinglePhaseBasicIEC.DSTset(lang.GetLanguage("August"),"08"),
                new PRIRALIO.SinglePhaseBasicIEC.DSTset(lang.GetLanguage("September"),"09"),
                new PRIRALIO.SinglePhaseBasicIEC.DSTset(lang.GetLanguage("October"),"10"),
                new PRIRALIO.SinglePhaseBasicIEC.DSTset(lang.GetLanguage("November"),"11"),
                new PRIRALIO.SinglePhaseBasicIEC.DSTset(lang.GetLanguage("December"),"12")
            };
            // The list runs January to December, so the combo box index is always the month number
            // minus one.
            cmbMonth.DataSource = listDSTset;
            // ChineseName holds the translated month name that is shown. Num is the two-digit
            // month ("01".."12") that GetWriteData splices into the request.
            cmbMonth.DisplayMember = "ChineseName";
            cmbMonth.ValueMember = "Num";

            // Keys Energy00 to Energy10 follow the designer's top-to-bottom order of the eleven
            // options, from rdb_Discharge at the top to rdb_AtCurrentDay at the bottom.
            rdb_Discharge.Text = lang.GetLanguage("Energy00");
            rdb_CurrentYear.Text = lang.GetLanguage("Energy01");
            rdb_Beginningthisyear.Text = lang.GetLanguage("Energy02");
            rdb_LastYear.Text = lang.GetLanguage("Energy03");
            rdb_atLastYear.Text = lang.GetLanguage("Energy04");
            rdb_PerMonth.Text = lang.GetLanguage("Energy05");
            rdb_atBeginMonth.Text = lang.GetLanguage("Energy06");
            rdb_lastDay.Text = lang.GetLanguage("Energy07");
            rdb_atBeginLastDay.Text = lang.GetLanguage("Energy08");
            rdb_currentDay.Text = lang.GetLanguage("Energy09");
            rdb_AtCurrentDay.Text = lang.GetLanguage("Energy10");
            // Only the header text changes. The column is still addressed by its Name, Time,
            // everywhere else.
            dataGridView1.Columns["Time"].HeaderText = lang.GetLanguage("Remark");

            rdbSimple.Text = lang.GetLanguage("Standard");
            rdbDetails.Text = lang.GetLanguage("Details");
        }

        //构建表格
        private void CreatGrid()
        {
            int index = 0;
            // Rows are appended to whatever is already there, so callers clear the grid first.
            // Otherwise the rows would double and the fixed indexes used by Data2dgv, timer1_Tick
            // and rdbSimple_CheckedChanged would point at the old rows.
            for (int i = 0; i < 15; i++)
            {
                index = dataGridView1.Rows.Add();
                // Rows 0, 5 and 10 are the band totals and get tag "0".
                if (i is 0 or 5 or 10)
                {
                    // In the per-cell read, a total row's tag "0" becomes the register suffix, so
                    // "1.8." plus "0" gives "1.8.0".
                    dataGridView1.Rows[index].Cells[0].Value = lang.GetLanguage("Total");
                    dataGridView1.Rows[index].Cells[0].Tag = "0";
                }
                else
                {
                    dataGridView1.Rows[index].Cells[0].Value = lang.GetLanguage("Tariff" + (i % 5).ToString("0"));
                    // i % 5 maps rows 1-4, 6-9 and 11-14 to tariffs 1-4. The read loop appends
                    // this tag to a column's ToolTipText, so "1.8." plus "2" becomes "1.8.2".
                    dataGridView1.Rows[index].Cells[0].Tag = (i % 5).ToString("0");
                }
                // Consumption rows stay visible in both modes. The snapshot rows are hidden in
                // Standard mode.
                if (i >= 10)
                {
                    dataGridView1.Rows[index].Cells["Time"].Value = lang.GetLanguage("Consumption");
                    dataGridView1.Rows[index].Visible = true;
                }
                else dataGridView1.Rows[index].Visible = rdbSimple.Checked ? false : true;

            }
            //隐藏：无功电能
            if (PRIRALIO.Properties.Settings.Default.bGerman)
            {
                // Data2dgv still fills these columns; they are only hidden.
                dataGridView1.Columns["ReactiveImportEnergy"].Visible = false;
                dataGridView1.Columns["ReactiveExportEnergy"].Visible = false;
            }
        }

        //加载规约数据
        private void LoadDataInGrid(String groupCode)
        {
            string strCmd = "Select * From {0} Where GroupCode='{1}' and MeterType='mt302' Order By CmdID";
            strCmd = String.Format(strCmd, DatabaseFunc.GetTableNameByProtocol(MeterProtocol), (groupCode ?? "").Replace("'", "''"));
            System.Data.DataTable tab = database.GetTable(strCmd);

            int j = 0;
            string headName = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            foreach (DataRow dr in tab.Rows)
            {
                if (!dr["MeterType"].ToString().ToLower().Contains(MeterKind.ToLower()))
                {
                    continue;
                }

                dataGridView1.Rows.Add();
                dataGridView1.Rows[j].Cells["Select"].Value = true;
                dataGridView1.Rows[j].Cells["CmdID"].Value = dr["CmdID"].ToString();
                dataGridView1.Rows[j].Cells["Obis"].Value = dr["Obis"].ToString();
                dataGridView1.Rows[j].Cells["Explain"].Value = lang.GetLanguage(headName + dr["CmdID"].ToString());
                dataGridView1.Rows[j].Cells["DataLen"].Value = dr["DataLen"].ToString();
                dataGridView1.Rows[j].Cells["Read_YN"].Value = dr["Read_YN"].ToString();
                dataGridView1.Rows[j].Cells["Write_YN"].Value = dr["Write_YN"].ToString();
                dataGridView1.Rows[j].Cells["GroupCode"].Value = dr["GroupCode"].ToString();
                dataGridView1.Rows[j].Cells["Remark"].Value = dr["Remark"].ToString();
                dataGridView1.Rows[j].Cells["CmdFormatString"].Value = dr["CmdFormatCode"].ToString();
                dataGridView1.Rows[j].Cells["DataUnits"].Value = dr["DataUnits"].ToString();

                j++;
            }

        }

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

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Rebuilding the grid first ensures that no value from a previous read survives into
            // this one.
            dataGridView1.Rows.Clear();
            CreatGrid();
            
            // The port settings are read again on every click, so edits to sys.cfg apply to the
            // next read without reloading the control.
            IniFiles.IniFiles file = new IniFiles.IniFiles();
            file.IniFileName = @Application.StartupPath + @"\sys.cfg";
            string strCom = file.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on a non-numeric value. This happens before the try block, so
            // at that point the cursor and button have not been changed yet.
            int baudRate = Convert.ToInt32(file.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(file.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(file.ReadStrValue("COM", "WaittingTime", "1500"));
            // Used only by the per-cell branch as its repeat count; the timestamp branch ignores
            // it.
            uint times = Convert.ToUInt32(file.ReadStrValue("Config", "LoopNums", "1"));
            // The flag is reset at the start of every read, so a Stop pressed earlier does not
            // cancel this one.
            stop = false;

            // A new Protocol object is created and fully configured on each click, before the
            // handshake.
            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(file.ReadStrValue("COM", "RS485", "False"));
            String meterNo = file.ReadStrValue("Config", "MeterNo", "");
            String priAddr = file.ReadStrValue("Config", "PriAddr", "17");
            String meterAddr = file.ReadStrValue("Config", "MeterAddr", "");
            String psw = file.ReadStrValue("Config", "Password", "");
            protocol.Password_IEC62056 = file.ReadStrValue("Config", "Password_IEC62056", "");
            protocol.SetCom(strCom, baudRate);
            // Short addresses are left-padded to two digits, so "7" becomes "07". Longer strings
            // are unchanged.
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = psw;
            protocol.MeterAddr = meterAddr;
            protocol.EK = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = wait;

            String str = "";
            FormatData fd = new FormatData();
            // Stays -1 until the timestamp branch sets it to the number of requests, 1 or 2.
            int tt = -1;
            try
            {
                // The button stays disabled for the whole read, so a click during DoEvents cannot
                // start a second read. The finally block enables it again.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "...");
                // Nothing is read unless the handshake succeeds. On failure the method returns,
                // and the finally block still resets the meter and closes the port.
                if (!protocol.ShakingHand(ref str))
                {
                    ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
                    return;
                }
                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string result = string.Empty;
                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ReadData") + "...");
                if (bNewformat)
                {
                    string EndDate = "";
                    protocol.SetIECReadBlock(false);
                    // SelectCmd is the Tag of the checked option, stored by rdb_CheckedChanged.
                    protocol.MeterCmd = SelectCmd;
                    // Range options need two requests, one for the start timestamp and one for the
                    // end timestamp. Snapshot options need only the start request, so EndDate is
                    // never sent.
                    if (bNeedDuration) tt = 2;
                    else tt = 1;
                    // GetWriteData fills EndDate through ref. It returns null if building the
                    // string throws, for example when the month box has no selected value.
                    string stmp = GetWriteData(ref EndDate);
                    for (int i = 0; i < tt; i++)
                    {
                        if (i == 0) protocol.WriteData = stmp;
                        else protocol.WriteData = EndDate;
                        // A single request can return several chunks. Reading repeats while the
                        // protocol reports follow-up data, and each chunk goes to Data2dgv with
                        // the same pass index.
                        do
                        {
                            result = protocol.Read();
                            // An empty or null reply only logs the failure, with no dialog. Values
                            // already written stay in the grid.
                            if (result == "" || result == null)
                            {
                                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + "\r");
                                return;
                            }
                            else if (result.ToLower() == "nodata")
                            {
                                // A "nodata" reply (in any case) resets the grid to blank rows,
                                // clearing anything an earlier chunk filled in.
                                dataGridView1.Rows.Clear();
                                CreatGrid();
                                dlg.ErrorDlg(lang.GetLanguage("No Data found!"));
                                return;
                            }
                            // WriteData is passed along so that the Time column shows the
                            // timestamp that was requested.
                            Data2dgv(result, i, protocol.WriteData);
                        } while (protocol.bFollowData);
                    }
                    // Consumption is computed only after both snapshots are in the grid. The timer
                    // runs it once on its next tick.
                    if (bNeedDuration)
                        timer1.Enabled = true;
                    ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                else
                {
                    // Each pass rereads every row and overwrites the earlier values, so with
                    // LoopNums 3 each visible cell is requested three times.
                    for (ulong i = 0; i < times; i++)
                    {
                        foreach (DataGridViewRow row in dataGridView1.Rows)//逐行
                        {
                            // DoEvents lets a Stop click run. The check right after it ends the
                            // read, and finally still resets the meter and closes the port.
                            Application.DoEvents();
                            if (stop)
                                return;
                            // Setting CurrentCell brings the row being read into view before its
                            // cells are requested.
                            dataGridView1.CurrentCell = row.Cells["Energy"];
                            dataGridView1.Refresh();
                            ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, ".");
                            // j + 1 walks grid columns 1 to 7, skipping Energy at 0 and Time at 8.
                            // Hidden columns, such as the reactive ones in German mode, are not
                            // requested.
                            for (int j = 0; j < 7; j++)
                            {
                                if (!dataGridView1.Columns[j + 1].Visible) continue;
                                protocol.MeterCmd = dataGridView1.Columns[j + 1].ToolTipText + row.Cells[0].Tag?.ToString();
                                result = protocol.Read();
                                if (result == "" || result == null)
                                {
                                    ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + "\r");
                                    // A failed cell shows the raw ReturnErrorInfo code on yellow,
                                    // and the loop moves on to the next cell. Only the log line
                                    // translates the code.
                                    row.Cells[j + 1].Value = lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")";
                                    row.Cells[j + 1].Style.BackColor = Color.Yellow;
                                }
                                else
                                {
                                    // The white background clears the yellow left by an earlier
                                    // failed pass.
                                    row.Cells[j + 1].Style.BackColor = Color.White;
                                    // Everything from the first '*' on is dropped, so
                                    // "001234.56*kWh" shows as "001234.56".
                                    row.Cells[j + 1].Value = result.IndexOf('*') >= 0 ? result.Remove(result.IndexOf('*')) : result;
                                }
                            }
                        }
                        ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                }
            }
            finally
            {
                //关闭通讯串口以及复位电表
                protocol.ResetMeter();
                // This block runs on every exit, including the early returns after a failed
                // handshake, an empty reply or a no-data reply.
                protocol.CloseCom();
                // The cursor and the button are restored here whatever path the read took.
                this.Cursor = System.Windows.Forms.Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        //根据规约写数据
        private string GetWriteData(ref string EndDate)
        {
            // Builds the start timestamp as ten digits yyMMddHHmm for the checked option. EndDate
            // becomes the end timestamp, ten 'F's, or empty for snapshots. If no option is
            // checked, both stay empty.
            string writeData = "";
            try
            {
                if (rdb_Discharge.Checked)
                {
                    // The default option sends ten 'F's as the start and no end.
                    writeData = "F".PadLeft(10, 'F');
                    EndDate = "";
                }
                else
                {
                    if (rdb_CurrentYear.Checked)
                    {
                        // Substring(2, 2) keeps the last two digits of the year, so in 2024 this
                        // gives "2401010000".
                        writeData = DateTime.Now.Year.ToString().Substring(2, 2) + "0101" + "0000";
                        EndDate = "F".PadLeft(10, 'F');
                    }
                    else if (rdb_Beginningthisyear.Checked)
                    {
                        writeData = DateTime.Now.Year.ToString().Substring(2, 2) + "0101" + "0000";
                        EndDate = "";
                    }
                    else if (rdb_LastYear.Checked)
                    {
                        // AddYears(-1) with "yy" gives last year's two digits. In 2024 the start
                        // is "2301010000" and the end "2401010000".
                        writeData = DateTime.Now.AddYears(-1).ToString("yy") + "0101" + "0000";
                        EndDate = DateTime.Now.Year.ToString().Substring(2, 2) + "0101" + "0000";
                    }
                    else if (rdb_atLastYear.Checked)
                    {
                        writeData = DateTime.Now.AddYears(-1).ToString("yy") + "0101" + "0000";
                        EndDate = "";
                    }
                    else if (rdb_PerMonth.Checked)
                    {
                        // For March in 2024 the start is "2403010000". If March is not the current
                        // month, the end is "2404010000". Otherwise the end is ten 'F's.
                        writeData = DateTime.Now.Year.ToString().Substring(2) + cmbMonth.SelectedValue.ToString() + "01" + "0000";
                        if (DateTime.Now.Month != Convert.ToInt16(cmbMonth.SelectedValue.ToString()))
                            EndDate = DateTime.Now.Year.ToString().Substring(2) + (Convert.ToInt16(cmbMonth.SelectedValue.ToString()) + 1).ToString("D2") + "01" + "0000";
                        else EndDate = "F".PadLeft(10, 'F');
                    }
                    else if (rdb_atBeginMonth.Checked)
                    {
                        // "yyMM" plus day 01 at 00:00, so in March 2024 this is "2403010000".
                        writeData = DateTime.Now.ToString("yyMM") + "01" + "0000";
                        EndDate = "";
                    }
                    else if (rdb_lastDay.Checked)
                    {
                        // AddDays handles month and year rollover. On 1 March 2024 the start is
                        // "2402290000" and the end is "2403010000".
                        writeData = DateTime.Now.AddDays(-1).ToString("yyMMdd") + "0000";
                        EndDate = DateTime.Now.ToString("yyMMdd") + "0000";
                    }
                    else if (rdb_atBeginLastDay.Checked)
                    {
                        writeData = DateTime.Now.AddDays(-1).ToString("yyMMdd") + "0000";
                        EndDate = "";
                    }
                    else if (rdb_currentDay.Checked)
                    {
                        // The trailing "0000" is not a DateTime format specifier, so it is copied
                        // literally. On 15 March 2024 this gives "2403150000".
                        writeData = DateTime.Now.ToString("yyMMdd0000");
                        EndDate = "F".PadLeft(10, 'F');
                    }
                    else if (rdb_AtCurrentDay.Checked)
                    {
                        writeData = DateTime.Now.ToString("yyMMdd0000");
                        EndDate = "";
                    }
                }
                return writeData;
            }
            catch
            {
                // Any exception yields null. EndDate keeps whatever it held when the throw
                // happened.
                return null;
            }
        }

        /// <summary>
        /// data is 7 blocks of 50 characters, in the column order of jArry. Each block holds 5
        /// values of 10 characters: the total followed by tariffs 1-4. x = 0 fills rows 0-4, or
        /// rows 10-14 when only one snapshot is read. x = 1 fills rows 5-9.
        /// </summary>
        private void Data2dgv(string data, int x, string date)
        {
            // Each block is indexLength characters long and holds five values of length characters
            // each.
            int indexLength = 50;
            int length = 10;
            string str;
            // Cells are addressed by column name, so the reply's block order is independent of the
            // grid's column order. Block 1, for example, lands in A1, the sixth grid column.
            string[] jArry = { "ActiveImportEnergy", "A1", "A2", "A3", "activeExportEnergy", "ReactiveImportEnergy", "ReactiveExportEnergy" };
            try
            {
                for (int j = 0; j < 7; j++)
                {
                    // A reply shorter than 50 × (j + 1) characters throws here. The empty catch
                    // then stops silently, and the blocks already written remain.
                    str = data.Substring(indexLength * j, indexLength);
                    // With bNeedDuration true, x = 0 is the start band. Otherwise the single
                    // snapshot goes straight into the consumption band, which stays visible in
                    // Standard mode.
                    if (x == 0)
                    {
                        if (bNeedDuration)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                dataGridView1.Rows[i].Cells[jArry[j]].Value = str.Substring(length * i, length);
                                // If the requested timestamp is ten 'F's, Time shows the current
                                // local time. Otherwise yyMMddHHmm is rearranged to dd/MM/20yy
                                // HH:mm, so "2403150000" shows as "15/03/2024 00:00".
                                if (date.ToLower() == "f".PadLeft(10, 'f'))
                                {
                                    dataGridView1.Rows[i].Cells["Time"].Value = DateTime.Now.ToString("dd/MM/yyyy HH:mm");
                                }
                                else dataGridView1.Rows[i].Cells["Time"].Value = date.Substring(4, 2) + "/" + date.Substring(2, 2) + "/" + "20" + date.Substring(0, 2) + " " + date.Substring(6, 2) + ":" + date.Substring(8, 2);
                            }
                        }
                        else
                        {
                            for (int i = 10, index = 0; i < 15; i++, index++)
                            {
                                dataGridView1.Rows[i].Cells[jArry[j]].Value = str.Substring(length * index, length);
                                if (date.ToLower() == "f".PadLeft(10, 'f'))
                                {
                                    dataGridView1.Rows[i].Cells["Time"].Value = DateTime.Now.ToString("dd/MM/yyyy HH:mm");
                                }
                                else dataGridView1.Rows[i].Cells["Time"].Value = date.Substring(4, 2) + "/" + date.Substring(2, 2) + "/" + "20" + date.Substring(0, 2) + " " + date.Substring(6, 2) + ":" + date.Substring(8, 2);

                            }
                        }
                    }
                    // x = 1 happens only on the second request of a range read, which carries the
                    // end timestamp.
                    if (x == 1)
                    {
                        for (int i = 5, index = 0; i < 10; i++, index++)
                        {
                            dataGridView1.Rows[i].Cells[jArry[j]].Value = str.Substring(length * index, length);
                            if (date.ToLower() == "f".PadLeft(10, 'f'))
                            {
                                dataGridView1.Rows[i].Cells["Time"].Value = DateTime.Now.ToString("dd/MM/yyyy HH:mm");
                            }
                            else dataGridView1.Rows[i].Cells["Time"].Value = date.Substring(4, 2) + "/" + date.Substring(2, 2) + "/" + "20" + date.Substring(0, 2) + " " + date.Substring(6, 2) + ":" + date.Substring(8, 2);
                        }
                    }
                }
                // The read runs on the UI thread, so this lets the grid repaint between chunks.
                Application.DoEvents();
            }
            catch (Exception)
            {
            }
        }
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only the per-cell read loop checks this flag.
            stop = true;
        }

        /// <summary>
        /// finally restores the cursor even if the export throws. The exception itself still
        /// reaches the caller.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally 
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }

        }

        private void rdb_PerMonth_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdb_PerMonth.Checked && rdb_PerMonth.Visible)
                {
                    cmbMonth.Visible = true;
                    SelectCmd = rdb_PerMonth.Tag.ToString();
                    bNeedDuration = true;
                }
                else
                {
                    cmbMonth.Visible = false;
                    bNeedDuration = false;
                }
            }
            catch { }
        }
        /// <summary>
        /// Every option button shares this handler, and it fires for the button losing the check as
        /// well as the one gaining it. The Checked test lets only the newly checked button update
        /// SelectCmd, the month box and bNeedDuration.
        /// </summary>
        private void rdb_CheckedChanged(object sender, EventArgs e)
        {

            try
            {
                RadioButton rdb = sender as RadioButton;
                if (rdb != null && rdb.Checked)
                {
                    // Several options share a Tag. They differ only in the timestamps GetWriteData
                    // builds for them.
                    SelectCmd = rdb.Tag.ToString();
                    if (rdb.Name == "rdb_PerMonth") cmbMonth.Visible = true;
                    else cmbMonth.Visible = false;
                    // These are the snapshot options, each read with a single request. Every other
                    // option reads a start and an end and needs consumption computed.
                    if (rdb.Name == "rdb_Discharge" || rdb.Name == "rdb_Beginningthisyear" || rdb.Name == "rdb_atLastYear" || rdb.Name == "rdb_atBeginMonth" || rdb.Name == "rdb_atBeginLastDay" || rdb.Name == "rdb_AtCurrentDay") bNeedDuration = false;
                    else bNeedDuration = true;
                }
            }
            catch { }
        }
        private void panel4_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// This also fires when rdbDetails is chosen, because the two buttons share a panel and
        /// checking one clears the other. Only rows 0-9 are toggled.
        /// </summary>
        private void rdbSimple_CheckedChanged(object sender, EventArgs e)
        {
            bool show = rdbSimple.Checked;
            for (int i = 0; i < 10; i++)
            {
                // The grid has no rows before Load. This runs safely because the designer sets
                // rdbSimple's Checked before attaching the handler, so it first fires after
                // CreatGrid.
                dataGridView1.Rows[i].Visible = !show;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is disabled first so that each enable produces exactly one calculation.
            timer1.Enabled = false;
            // Same column list as in Data2dgv, so every column a reply fills also gets a
            // consumption value.
            string[] jArry = { "ActiveImportEnergy", "A1", "A2", "A3", "activeExportEnergy", "ReactiveImportEnergy", "ReactiveExportEnergy" };
            for (int i = 0; i < jArry.Length; i++)
            {
                // Row j - 5 holds the end value and row j - 10 the start value for the same
                // tariff, so row 12 uses rows 7 and 2.
                for (int j = 10; j < 15; j++)
                {
                    try
                    {
                        String str = "";
                        // Consumption is end (rows 5-9) minus start (rows 0-4), made positive. An
                        // empty or non-numeric cell throws and is skipped, so its consumption cell
                        // keeps its previous value.
                        var result=Convert.ToDouble( dataGridView1.Rows[j - 5].Cells[jArry[i]].Value.ToString(), System.Globalization.CultureInfo.InvariantCulture)-Convert.ToDouble( dataGridView1.Rows[j - 10].Cells[jArry[i]].Value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                        if(result<0) result =Math.Abs(result);
                        // InvariantCulture keeps the decimal separator as '.', so the Split below
                        // also works where the system separator is a comma.
                        if (result.ToString(System.Globalization.CultureInfo.InvariantCulture).Contains("."))
                        {
                            // Rounds to two decimals and pads the integer part to 7 digits. For
                            // example, 1234.5 − 1000 gives 234.5, shown as "0000234.50". Integer
                            // parts longer than 7 digits are not cut.
                            String[] arry1 = result.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
                            str = (arry1[0].PadLeft(7, '0') + "." + arry1[1].PadRight(2,'0'));
                        }
                        else
                        {
                            // Whole results get ".00" appended, so 234 becomes "0000234.00".
                            str =(result.ToString().PadLeft(7, '0') + ".00");
                        }
                        // The formatted text replaces whatever the row held, including a value a
                        // previous snapshot read put there.
                        dataGridView1.Rows[j].Cells[jArry[i]].Value = str;
                    }
                    catch (Exception) { }
                }

            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// components owns the context menu and timer1, so disposing it also stops the timer. The
        /// base class disposes the child controls through Controls.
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
        /// Builds the layout: a toolbar panel on top with Read, Stop, Export and the two mode
        /// buttons, and a horizontal split with the grid above and the option buttons and month box
        /// below. AllowUserToAddRows is false, so the grid has no new-row placeholder and
        /// CreatGrid's rows are exactly indexes 0-14.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Energy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActiveImportEnergy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.activeExportEnergy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReactiveImportEnergy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReactiveExportEnergy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.A1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.A2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.A3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.cmbMonth = new System.Windows.Forms.ComboBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.rdb_atLastYear = new System.Windows.Forms.RadioButton();
            this.rdb_AtCurrentDay = new System.Windows.Forms.RadioButton();
            this.rdb_CurrentYear = new System.Windows.Forms.RadioButton();
            this.rdb_atBeginLastDay = new System.Windows.Forms.RadioButton();
            this.rdb_Discharge = new System.Windows.Forms.RadioButton();
            this.rdb_currentDay = new System.Windows.Forms.RadioButton();
            this.rdb_Beginningthisyear = new System.Windows.Forms.RadioButton();
            this.rdb_lastDay = new System.Windows.Forms.RadioButton();
            this.rdb_LastYear = new System.Windows.Forms.RadioButton();
            this.rdb_atBeginMonth = new System.Windows.Forms.RadioButton();
            this.rdb_PerMonth = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdbDetails = new System.Windows.Forms.RadioButton();
            this.rdbSimple = new System.Windows.Forms.RadioButton();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.menuClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuClearAll = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(901, 666);
            this.panel1.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 64);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel2.Controls.Add(this.panel3);
            this.splitContainer1.Size = new System.Drawing.Size(901, 602);
            this.splitContainer1.SplitterDistance = 260;
            this.splitContainer1.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(901, 260);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeight = 40;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Energy,
            this.ActiveImportEnergy,
            this.activeExportEnergy,
            this.ReactiveImportEnergy,
            this.ReactiveExportEnergy,
            this.A1,
            this.A2,
            this.A3,
            this.Time});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(3, 17);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.NullValue = "1212";
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(895, 240);
            this.dataGridView1.TabIndex = 105;
            // 
            // Energy
            // 
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Arial", 9F);
            this.Energy.DefaultCellStyle = dataGridViewCellStyle6;
            this.Energy.FillWeight = 1.5F;
            this.Energy.HeaderText = "";
            this.Energy.Name = "Energy";
            this.Energy.ReadOnly = true;
            this.Energy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ActiveImportEnergy
            // 
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Arial", 9F);
            this.ActiveImportEnergy.DefaultCellStyle = dataGridViewCellStyle7;
            this.ActiveImportEnergy.FillWeight = 3F;
            this.ActiveImportEnergy.HeaderText = "A+ (kWh)";
            this.ActiveImportEnergy.Name = "ActiveImportEnergy";
            this.ActiveImportEnergy.ReadOnly = true;
            this.ActiveImportEnergy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ActiveImportEnergy.ToolTipText = "1.8.";
            // 
            // activeExportEnergy
            // 
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Arial", 9F);
            this.activeExportEnergy.DefaultCellStyle = dataGridViewCellStyle8;
            this.activeExportEnergy.FillWeight = 3F;
            this.activeExportEnergy.HeaderText = "A- (kWh)";
            this.activeExportEnergy.Name = "activeExportEnergy";
            this.activeExportEnergy.ReadOnly = true;
            this.activeExportEnergy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.activeExportEnergy.ToolTipText = "2.8.";
            // 
            // ReactiveImportEnergy
            // 
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Arial", 9F);
            this.ReactiveImportEnergy.DefaultCellStyle = dataGridViewCellStyle9;
            this.ReactiveImportEnergy.FillWeight = 3F;
            this.ReactiveImportEnergy.HeaderText = "R+ (kVarh)";
            this.ReactiveImportEnergy.Name = "ReactiveImportEnergy";
            this.ReactiveImportEnergy.ReadOnly = true;
            this.ReactiveImportEnergy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ReactiveImportEnergy.ToolTipText = "3.8.";
            // 
            // ReactiveExportEnergy
            // 
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Arial", 9F);
            this.ReactiveExportEnergy.DefaultCellStyle = dataGridViewCellStyle10;
            this.ReactiveExportEnergy.FillWeight = 3F;
            this.ReactiveExportEnergy.HeaderText = "R- (kVarh)";
            this.ReactiveExportEnergy.Name = "ReactiveExportEnergy";
            this.ReactiveExportEnergy.ReadOnly = true;
            this.ReactiveExportEnergy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ReactiveExportEnergy.ToolTipText = "4.8.";
            // 
            // A1
            // 
            this.A1.FillWeight = 3F;
            this.A1.HeaderText = "A+(1 phase) kWh";
            this.A1.Name = "A1";
            this.A1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.A1.ToolTipText = "21.8.";
            // 
            // A2
            // 
            this.A2.FillWeight = 3F;
            this.A2.HeaderText = "A+(2 phase) kWh";
            this.A2.Name = "A2";
            this.A2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.A2.ToolTipText = "41.8.";
            // 
            // A3
            // 
            this.A3.FillWeight = 3F;
            this.A3.HeaderText = "A+(3 phase) kWh";
            this.A3.Name = "A3";
            this.A3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.A3.ToolTipText = "61.8.";
            // 
            // Time
            // 
            this.Time.FillWeight = 5F;
            this.Time.HeaderText = "Remark";
            this.Time.Name = "Time";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(901, 338);
            this.panel3.TabIndex = 1;
            // 
            // panel5
            // 
            this.panel5.AutoScroll = true;
            this.panel5.AutoSize = true;
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(0, 338);
            this.panel5.TabIndex = 14;
            // 
            // panel4
            // 
            this.panel4.AutoScroll = true;
            this.panel4.AutoSize = true;
            this.panel4.Controls.Add(this.panel7);
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(901, 338);
            this.panel4.TabIndex = 13;
            this.panel4.Paint += new System.Windows.Forms.PaintEventHandler(this.panel4_Paint);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.cmbMonth);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(350, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(551, 338);
            this.panel7.TabIndex = 13;
            // 
            // cmbMonth
            // 
            this.cmbMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMonth.FormattingEnabled = true;
            this.cmbMonth.Location = new System.Drawing.Point(10, 156);
            this.cmbMonth.Name = "cmbMonth";
            this.cmbMonth.Size = new System.Drawing.Size(150, 23);
            this.cmbMonth.TabIndex = 11;
            this.cmbMonth.Visible = false;
            // 
            // panel6
            // 
            this.panel6.AutoScroll = true;
            this.panel6.AutoSize = true;
            this.panel6.Controls.Add(this.rdb_atLastYear);
            this.panel6.Controls.Add(this.rdb_AtCurrentDay);
            this.panel6.Controls.Add(this.rdb_CurrentYear);
            this.panel6.Controls.Add(this.rdb_atBeginLastDay);
            this.panel6.Controls.Add(this.rdb_Discharge);
            this.panel6.Controls.Add(this.rdb_currentDay);
            this.panel6.Controls.Add(this.rdb_Beginningthisyear);
            this.panel6.Controls.Add(this.rdb_lastDay);
            this.panel6.Controls.Add(this.rdb_LastYear);
            this.panel6.Controls.Add(this.rdb_atBeginMonth);
            this.panel6.Controls.Add(this.rdb_PerMonth);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.MinimumSize = new System.Drawing.Size(350, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(350, 338);
            this.panel6.TabIndex = 12;
            // 
            // rdb_atLastYear
            // 
            this.rdb_atLastYear.AutoSize = true;
            this.rdb_atLastYear.Font = new System.Drawing.Font("Arial", 10F);
            this.rdb_atLastYear.Location = new System.Drawing.Point(11, 128);
            this.rdb_atLastYear.Name = "rdb_atLastYear";
            this.rdb_atLastYear.Size = new System.Drawing.Size(307, 20);
            this.rdb_atLastYear.TabIndex = 4;
            this.rdb_atLastYear.TabStop = true;
            this.rdb_atLastYear.Tag = "99.81.3";
            this.rdb_atLastYear.Text = "Energy at the beginning of the previous year";
            this.rdb_atLastYear.UseVisualStyleBackColor = true;
            this.rdb_atLastYear.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // rdb_AtCurrentDay
            // 
            this.rdb_AtCurrentDay.AutoSize = true;
            this.rdb_AtCurrentDay.Font = new System.Drawing.Font("Arial", 10F);
            this.rdb_AtCurrentDay.Location = new System.Drawing.Point(11, 296);
            this.rdb_AtCurrentDay.Name = "rdb_AtCurrentDay";
            this.rdb_AtCurrentDay.Size = new System.Drawing.Size(293, 20);
            this.rdb_AtCurrentDay.TabIndex = 8;
            this.rdb_AtCurrentDay.TabStop = true;
            this.rdb_AtCurrentDay.Tag = "99.81.4";
            this.rdb_AtCurrentDay.Text = "Energy at the beginning of the current day";
            this.rdb_AtCurrentDay.UseVisualStyleBackColor = true;
            this.rdb_AtCurrentDay.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // rdb_CurrentYear
            // 
            this.rdb_CurrentYear.AutoSize = true;
            this.rdb_CurrentYear.Font = new System.Drawing.Font("Arial", 10F);
            this.rdb_CurrentYear.Location = new System.Drawing.Point(11, 44);
            this.rdb_CurrentYear.Name = "rdb_CurrentYear";
            this.rdb_CurrentYear.Size = new System.Drawing.Size(197, 20);
            this.rdb_CurrentYear.TabIndex = 1;
            this.rdb_CurrentYear.TabStop = true;
            this.rdb_CurrentYear.Tag = "99.81.3";
            this.rdb_CurrentYear.Text = "Energy for the current year";
            this.rdb_CurrentYear.UseVisualStyleBackColor = true;
            this.rdb_CurrentYear.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // rdb_atBeginLastDay
            // 
            this.rdb_atBeginLastDay.AutoSize = true;
            this.rdb_atBeginLastDay.Font = new System.Drawing.Font("Arial", 10F);
            this.rdb_atBeginLastDay.Location = new System.Drawing.Point(11, 240);
            this.rdb_atBeginLastDay.Name = "rdb_atBeginLastDay";
            this.rdb_atBeginLastDay.Size = new System.Drawing.Size(302, 20);
            this.rdb_atBeginLastDay.TabIndex = 10;
            this.rdb_atBeginLastDay.TabStop = true;
            this.rdb_atBeginLastDay.Tag = "99.81.4";
            this.rdb_atBeginLastDay.Text = "Energy at the beginning of the previous day";
            this.rdb_atBeginLastDay.UseVisualStyleBackColor = true;
            this.rdb_atBeginLastDay.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // rdb_Discharge
            // 
            this.rdb_Discharge.AutoSize = true;
            this.rdb_Discharge.Checked = true;
            this.rdb_Discharge.Font = new System.Drawing.Font("Arial", 10F);
            this.rdb_Discharge.Location = new System.Drawing.Point(11, 16);
            this.rdb_Discharge.Name = "rdb_Discharge";
            this.rdb_Discharge.Size = new System.Drawing.Size(169, 20);
            this.rdb_Discharge.TabIndex = 0;
            this.rdb_Discharge.TabStop = true;
            this.rdb_Discharge.Tag = "99.81.3";
            this.rdb_Discharge.Text = "Energy from discharge";
            this.rdb_Discharge.UseVisualStyleBackColor = true;
            this.rdb_Discharge.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // rdb_currentDay
            // 
            this.rdb_currentDay.AutoSize = true;
            this.rdb_currentDay.Font = new System.Drawing.Font("Arial", 10F);
            this.rdb_currentDay.Location = new System.Drawing.Point(11, 268);
            this.rdb_currentDay.Name = "rdb_currentDay";
            this.rdb_currentDay.Size = new System.Drawing.Size(192, 20);
            this.rdb_currentDay.TabIndex = 7;
            this.rdb_currentDay.TabStop = true;
            this.rdb_currentDay.Tag = "99.81.4";
            this.rdb_currentDay.Text = "Energy for the current day";
            this.rdb_currentDay.UseVisualStyleBackColor = true;
            this.rdb_currentDay.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // rdb_Beginningthisyear
            // 
            this.rdb_Beginningthisyear.AutoSize = true;
            this.rdb_Beginningthisyear.Font = new System.Drawing.Font("Arial", 10F);
            this.rdb_Beginningthisyear.Location = new System.Drawing.Point(11, 72);
            this.rdb_Beginningthisyear.Name = "rdb_Beginningthisyear";
            this.rdb_Beginningthisyear.Size = new System.Drawing.Size(251, 20);
            this.rdb_Beginningthisyear.TabIndex = 2;
            this.rdb_Beginningthisyear.TabStop = true;
            this.rdb_Beginningthisyear.Tag = "99.81.3";
            this.rdb_Beginningthisyear.Text = "Energy at the beginning of this year";
            this.rdb_Beginningthisyear.UseVisualStyleBackColor = true;
            this.rdb_Beginningthisyear.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // rdb_lastDay
            // 
            this.rdb_lastDay.AutoSize = true;
            this.rdb_lastDay.Font = new System.Drawing.Font("Arial", 10F);
            this.rdb_lastDay.Location = new System.Drawing.Point(11, 212);
            this.rdb_lastDay.Name = "rdb_lastDay";
            this.rdb_lastDay.Size = new System.Drawing.Size(201, 20);
            this.rdb_lastDay.TabIndex = 9;
            this.rdb_lastDay.TabStop = true;
            this.rdb_lastDay.Tag = "99.81.4";
            this.rdb_lastDay.Text = "Energy for the previous day";
            this.rdb_lastDay.UseVisualStyleBackColor = true;
            this.rdb_lastDay.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // rdb_LastYear
            // 
            this.rdb_LastYear.AutoSize = true;
            this.rdb_LastYear.Font = new System.Drawing.Font("Arial", 10F);
            this.rdb_LastYear.Location = new System.Drawing.Point(11, 100);
            this.rdb_LastYear.Name = "rdb_LastYear";
            this.rdb_LastYear.Size = new System.Drawing.Size(206, 20);
            this.rdb_LastYear.TabIndex = 3;
            this.rdb_LastYear.TabStop = true;
            this.rdb_LastYear.Tag = "99.81.3";
            this.rdb_LastYear.Text = "Energy for the previous year";
            this.rdb_LastYear.UseVisualStyleBackColor = true;
            this.rdb_LastYear.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // rdb_atBeginMonth
            // 
            this.rdb_atBeginMonth.AutoSize = true;
            this.rdb_atBeginMonth.Font = new System.Drawing.Font("Arial", 10F);
            this.rdb_atBeginMonth.Location = new System.Drawing.Point(11, 184);
            this.rdb_atBeginMonth.Name = "rdb_atBeginMonth";
            this.rdb_atBeginMonth.Size = new System.Drawing.Size(260, 20);
            this.rdb_atBeginMonth.TabIndex = 6;
            this.rdb_atBeginMonth.TabStop = true;
            this.rdb_atBeginMonth.Tag = "99.81.3";
            this.rdb_atBeginMonth.Text = "Energy at the beginning of the month";
            this.rdb_atBeginMonth.UseVisualStyleBackColor = true;
            this.rdb_atBeginMonth.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // rdb_PerMonth
            // 
            this.rdb_PerMonth.AutoSize = true;
            this.rdb_PerMonth.Font = new System.Drawing.Font("Arial", 10F);
            this.rdb_PerMonth.Location = new System.Drawing.Point(11, 156);
            this.rdb_PerMonth.Name = "rdb_PerMonth";
            this.rdb_PerMonth.Size = new System.Drawing.Size(139, 20);
            this.rdb_PerMonth.TabIndex = 5;
            this.rdb_PerMonth.TabStop = true;
            this.rdb_PerMonth.Tag = "99.81.3";
            this.rdb_PerMonth.Text = "Energy per month";
            this.rdb_PerMonth.UseVisualStyleBackColor = true;
            this.rdb_PerMonth.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdbDetails);
            this.panel2.Controls.Add(this.rdbSimple);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(901, 64);
            this.panel2.TabIndex = 0;
            // 
            // rdbDetails
            // 
            this.rdbDetails.AutoSize = true;
            this.rdbDetails.Location = new System.Drawing.Point(549, 22);
            this.rdbDetails.Name = "rdbDetails";
            this.rdbDetails.Size = new System.Drawing.Size(64, 19);
            this.rdbDetails.TabIndex = 25;
            this.rdbDetails.Text = "Details";
            this.rdbDetails.UseVisualStyleBackColor = true;
            // 
            // rdbSimple
            // 
            this.rdbSimple.AutoSize = true;
            this.rdbSimple.Checked = true;
            this.rdbSimple.Location = new System.Drawing.Point(403, 22);
            this.rdbSimple.Name = "rdbSimple";
            this.rdbSimple.Size = new System.Drawing.Size(75, 19);
            this.rdbSimple.TabIndex = 24;
            this.rdbSimple.TabStop = true;
            this.rdbSimple.Text = "Standard";
            this.rdbSimple.UseVisualStyleBackColor = true;
            this.rdbSimple.CheckedChanged += new System.EventHandler(this.rdbSimple_CheckedChanged);
            // 
            // btnStop
            // 
            this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(133, 15);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 32);
            this.btnStop.TabIndex = 23;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(253, 15);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(113, 32);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(13, 15);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 32);
            this.btnReadMeter.TabIndex = 21;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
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
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ReadCurrentEnergyData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ReadCurrentEnergyData";
            this.Size = new System.Drawing.Size(901, 666);
            this.Load += new System.EventHandler(this.ReadCurrentEnergyData_Load);
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Data2dgv, timer1_Tick and rdbSimple_CheckedChanged all address this grid by row index,
        /// so the row order CreatGrid creates must be kept.
        /// </summary>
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
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Visible only while the per-month option is checked. Its Num value feeds the month digits
        /// in GetWriteData.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbMonth;
        private System.Windows.Forms.RadioButton rdb_atBeginLastDay;
        private System.Windows.Forms.RadioButton rdb_lastDay;
        private System.Windows.Forms.RadioButton rdb_AtCurrentDay;
        private System.Windows.Forms.RadioButton rdb_currentDay;
        private System.Windows.Forms.RadioButton rdb_atBeginMonth;
        private System.Windows.Forms.RadioButton rdb_PerMonth;
        private System.Windows.Forms.RadioButton rdb_atLastYear;
        private System.Windows.Forms.RadioButton rdb_LastYear;
        private System.Windows.Forms.RadioButton rdb_Beginningthisyear;
        private System.Windows.Forms.RadioButton rdb_CurrentYear;
        private System.Windows.Forms.RadioButton rdb_Discharge;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton rdbDetails;
        private System.Windows.Forms.RadioButton rdbSimple;
        /// <summary>
        /// Enabled only after a range read. Its first tick disables it again and fills the
        /// consumption band once.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Energy;
        /// <summary>
        /// Its ToolTipText "1.8." is the command prefix the per-cell read appends the row's tariff
        /// tag to.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ActiveImportEnergy;
        private System.Windows.Forms.DataGridViewTextBoxColumn activeExportEnergy;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReactiveImportEnergy;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReactiveExportEnergy;
        private System.Windows.Forms.DataGridViewTextBoxColumn A1;
        private System.Windows.Forms.DataGridViewTextBoxColumn A2;
        private System.Windows.Forms.DataGridViewTextBoxColumn A3;
        /// <summary>
        /// Shows the requested timestamp on snapshot rows. Rows 10-14 show Consumption until a
        /// snapshot read overwrites them with its timestamp.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Time;
    }
}
