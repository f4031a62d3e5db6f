/*
 * A user control that reads maximum-demand values and the times they occurred from a meter, and
 * shows them in a five-row grid. On load it sets language texts and fonts, reads the meter kind
 * from sys.cfg, looks up the protocol number and builds the rows. The Read button opens the port
 * from sys.cfg settings and performs a handshake. Then, for each pass, row and visible column, it
 * sends a value command and a timestamp command, writes the results into the grid and logs
 * progress to the host form. Stop sets a flag that the loop checks between rows, and Export saves
 * the grid as shown.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Database;
using Protocol;
using Encrpty;
using IniFiles;

namespace PRIRALIO.SinglePhaseBasic
{
    /// <summary>
    /// This panel reads a single-phase meter's maximum demand and the time it occurred. It covers
    /// import and export, active and reactive, for the total and for each tariff.
    /// </summary>
    public class ReadCurrentMDData : UserControl
    {
        /// <summary>
        /// Used only by LoadDataInGrid to fetch command rows.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Shows the error dialog after a failed handshake.
        /// </summary>
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        /// <summary>
        /// Held as Form and cast back to Main_SinglePhaseBasic at every log call. The constructor
        /// only accepts that type, so those casts hold.
        /// </summary>
        Form main;
        /// <summary>
        /// Empty until Load reads it from sys.cfg. LoadDataInGrid compares it, ignoring case, with
        /// each command row's MeterType.
        /// </summary>
        string MeterKind = "";
        /// <summary>
        /// Stays 0 until Load runs, so a Read click before Load would build the protocol and table
        /// lookups from 0.
        /// </summary>
        int MeterProtocol = 0;
        /// <summary>
        /// canread only decides whether the Read button starts out enabled. The form is kept so the
        /// read can write to its log.
        /// </summary>
        public ReadCurrentMDData(Main_SinglePhaseBasic m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
           
        }
        /// <summary>
        /// sys.cfg is read from the application folder. A missing MeterKind key yields an empty
        /// string, and the protocol lookup then runs on that empty kind.
        /// </summary>
        private void ReadCurrentMDData_Load(object sender, EventArgs e)
        {
            //语言加载
            GetLocalLanguage();
            IniFiles.IniFiles file = new IniFiles.IniFiles();
            file.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = file.ReadStrValue("Config", "MeterKind", "");
          
            //ini文件中字体设置
            FontSettings(file);

            // MeterProtocol selects the protocol used by every read.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);

            CreatGrid();
            // The column ToolTipText fields hold command prefixes rather than help text, and with
            // cell tooltips off they are not shown when the mouse rests on a cell.
            dataGridView1.ShowCellToolTips = false;
        }

        #region ini文件中字体设置
        /// <summary>
        /// Only the surface and grid fonts and sizes are applied to controls. A size that
        /// float.Parse rejects falls back to 9, so "abc" in SurfaceFontSize gives 9-point text.
        /// </summary>
        private void FontSettings(IniFiles.IniFiles file)
        {
            string menufont = file.ReadStrValue("Config", "MenuFont", "Arial");
            string surfacefont = file.ReadStrValue("Config", "SurfaceFont", "Arial");
            string dgvfont = file.ReadStrValue("Config", "DgvFont", "Arial");
            float menufontsize;
            try { float.TryParse(file.ReadStrValue("Config", "MenuFontSize", "12.75"), out menufontsize); }
            catch { menufontsize = 13f; }
            float surfacefontsize;
            try { surfacefontsize = float.Parse(file.ReadStrValue("Config", "SurfaceFontSize", "9")); }
            catch { surfacefontsize = 9f; }
            float dgvfontsize;
            // The grid size key is "DgvSize", not "DgvFontSize", so a DgvFontSize entry in sys.cfg
            // has no effect here.
            try { dgvfontsize = float.Parse(file.ReadStrValue("Config", "DgvSize", "9")); }
            catch { dgvfontsize = 9f; }
            // Only the direct children of this control are visited here. Deeper levels are reached
            // through SubFontSettings.
            foreach (Control ctr in this.Controls)
            {
                // Only controls that are both disabled and hidden are skipped. A control that is
                // just one of the two still gets the fonts.
                if (!ctr.Enabled && !ctr.Visible) continue;
                Panel pl = ctr as Panel;
                GroupBox gb = ctr as GroupBox;
                SplitContainer sc = ctr as SplitContainer;
                TabControl tc = ctr as TabControl;
                // Containers are walked recursively, so the grid inside panel3 inside panel1 is
                // reached through SubFontSettings.
                if (pl != null || gb != null || sc != null || tc != null)
                {
                    SubFontSettings(ctr, surfacefont, dgvfont, surfacefontsize, dgvfontsize);
                }
                else
                {
                    // Grid columns header text uses a font two points larger than the cells. For
                    // example, size 9 gives 11-point headers over 9-point cells.
                    if (ctr is DataGridView)
                    {
                        ((DataGridView)ctr).Font = new Font(dgvfont, dgvfontsize + 2f);
                        ((DataGridView)ctr).RowsDefaultCellStyle.Font = new Font(dgvfont, dgvfontsize);
                        ((DataGridView)ctr).DefaultCellStyle.Font = new Font(dgvfont, dgvfontsize);
                    }
                    else ctr.Font = new Font(surfacefont, surfacefontsize);
                }
            }
        }
        /// <summary>
        /// This is the same rule as FontSettings, applied to the children of one container and
        /// repeated for nested containers.
        /// </summary>
        private void SubFontSettings(Control controls, string SurfaceFont, string DgvFont, float SurfaceFontSize, float DgvFontSize)
        {
            foreach (Control ctr in controls.Controls)
            {
                if (!ctr.Enabled && !ctr.Visible) continue;
                Panel pl = ctr as Panel;
                GroupBox gb = ctr as GroupBox;
                SplitContainer sc = ctr as SplitContainer;
                // Unlike FontSettings, this checks for a grid with a cast and a null test, but the
                // containers are still tested first, so a grid is never recursed into.
                DataGridView dgv = ctr as DataGridView;
                TabControl tc = ctr as TabControl;
                if (pl != null || gb != null || sc != null || tc != null)
                {
                    SubFontSettings(ctr, SurfaceFont, DgvFont, SurfaceFontSize, DgvFontSize);
                }
                else if (dgv != null)
                {
                    ((DataGridView)ctr).Font = new Font(DgvFont, DgvFontSize + 2f);
                    ((DataGridView)ctr).RowsDefaultCellStyle.Font = new Font(DgvFont, DgvFontSize);
                    ((DataGridView)ctr).DefaultCellStyle.Font = new Font(DgvFont, DgvFontSize);
                }
                else
                {
                    ctr.Font = new Font(SurfaceFont, SurfaceFontSize);
                }
            }
        }
        #endregion

        /// <summary>
        /// Overwrites the designer's fixed button and menu captions with text for the current
        /// language, looked up by key. Column headers are not translated here and keep their
        /// designer text.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("CurrentData");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text =lang.GetLanguage("Read");
            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");           
          
        }
        /// <summary>
        /// Builds the five fixed rows: Total with Tag "0", then Tariff1 to Tariff4 with Tags "1" to
        /// "4". The Tag becomes the last field of each meter command, so the row order and tags
        /// must match.
        /// </summary>
        private void CreatGrid()
        {
            int index = 0;
            for (int i = 0; i < 5; i++)
            {
                // Rows.Add returns the new row's index. The grid starts empty, so the index equals
                // i, and a second call would append five more rows.
                index = dataGridView1.Rows.Add();
                if (i == 0)
                {
                    dataGridView1.Rows[index].Cells[0].Value = lang.GetLanguage("Total");
                    dataGridView1.Rows[index].Cells[0].Tag = "0";
                }
                else
                {
                    dataGridView1.Rows[index].Cells[0].Value = lang.GetLanguage("Tariff" + i.ToString());
                    dataGridView1.Rows[index].Cells[0].Tag = i.ToString();
                }
            }
        }
        /// <summary>
        /// 载入消息类别
        /// </summary>
        private void LoadDataInGrid(string groupCode)
        {
            String strCmd = "Select * From {0} Where GroupCode='{1}' and MeterType='mt302' Order By CmdID";
            // Single quotes in groupCode are doubled so they stay inside the SQL string literal,
            // and a null groupCode is treated as empty.
            strCmd = string.Format(strCmd, DatabaseFunc.GetTableNameByProtocol(MeterProtocol), (groupCode ?? "").Replace("'", "''"));
            DataTable tab = database.GetTable(strCmd);
            int index = 0;
            string cmdheadname = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            foreach (DataRow drow in tab.Rows)
            {
                // A row is kept only if its MeterType contains MeterKind, ignoring case. An empty
                // MeterKind matches every row.
                if (!drow["MeterType"].ToString().ToLower().Contains(MeterKind.ToLower())) continue;
                dataGridView1.Rows.Add();
                dataGridView1.Rows[index].Cells["Select"].Value = true;
                dataGridView1.Rows[index].Cells["CmdID"].Value = drow["CmdID"].ToString();
                dataGridView1.Rows[index].Cells["Obis"].Value = drow["Obis"].ToString();
                // The explanation key is the protocol's command-head name followed directly by the
                // CmdID.
                dataGridView1.Rows[index].Cells["Explain"].Value = lang.GetLanguage(cmdheadname + drow["CmdID"].ToString());
                dataGridView1.Rows[index].Cells["DataLen"].Value = drow["DataLen"].ToString();

                dataGridView1.Rows[index].Cells["Read_YN"].Value = drow["Read_YN"].ToString();
                dataGridView1.Rows[index].Cells["Write_YN"].Value = drow["Write_YN"].ToString();
                dataGridView1.Rows[index].Cells["GroupCode"].Value = drow["GroupCode"].ToString();
                dataGridView1.Rows[index].Cells["Remark"].Value = drow["Remark"].ToString();
                dataGridView1.Rows[index].Cells["CmdFormatString"].Value = drow["CmdFormatCode"].ToString();
                dataGridView1.Rows[index].Cells["DataUnits"].Value = drow["DataUnits"].ToString();
                index++;

            }
        }
        private void menuSelect_Click(object sender, EventArgs e)
        {
            // With full-row selection, these are the rows the user highlighted, not only the
            // current cell's row.
            foreach (DataGridViewRow drow in dataGridView1.SelectedRows)
            {
                drow.Cells["Select"].Value = true;
            }
        }
        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow drow in dataGridView1.SelectedRows)
            {
                drow.Cells["Select"].Value = false;
            }
        }
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Hidden rows are left unchanged, and any exception is swallowed, so a failure
                // partway leaves the earlier rows already set.
                foreach (DataGridViewRow drow in dataGridView1.Rows)
                {
                    if (drow.Visible) drow.Cells["Select"].Value = true;
                }
            }
            catch { }
        }
        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow drow in dataGridView1.Rows)
            {
                if (drow.Visible) drow.Cells["Select"].Value = false;
            }
        }
        /// <summary>
        /// Written by btnStop_Click and read by the read loop. Both run on the UI thread, reached
        /// through DoEvents, so no locking is involved.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Reads every visible maximum-demand column for each of the five rows. It takes the port
        /// and meter settings from sys.cfg at each click.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles file = new IniFiles.IniFiles();
            file.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = file.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block. A non-numeric value throws here, before
            // the port is opened or the button is disabled.
            int baudrate = Convert.ToInt32(file.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(file.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(file.ReadStrValue("COM", "WaittingTime", "1500"));
            // A negative or non-numeric LoopNums makes ToUInt32 throw.
            uint looptime = Convert.ToUInt32(file.ReadStrValue("Config", "LoopNums", "1"));
            // Clear the flag so a Stop pressed during an earlier read does not end this one at
            // once.
            stop = false;
            Protocol.Protocol mProtocol = new Protocol.Protocol(MeterProtocol);
            // Convert.ToBoolean accepts "True" or "False" in any letter case. Any other text
            // throws before the try block.
            mProtocol.RS485 = Convert.ToBoolean(file.ReadStrValue("COM", "RS485", "False"));

            string METERNO = file.ReadStrValue("Config", "MeterNo", "");
            // With no PriAddr entry, the default "17" is used, and padding leaves it unchanged.
            string PRI_ADDR = file.ReadStrValue("Config", "PriAddr", "17");
            string METERADDR = file.ReadStrValue("Config", "MeterAddr", "");
            string PASSWORD = file.ReadStrValue("Config", "Password", "");

            mProtocol.Password_IEC62056 = file.ReadStrValue("Config", "Password_IEC62056", "");
            
            mProtocol.SetCom(com, baudrate);
            // Addresses are left-padded to two digits, so "7" becomes "07". Longer values pass
            // unchanged.
            mProtocol.SetPara(PRI_ADDR.PadLeft(2, '0'), METERADDR.PadLeft(2, '0'), METERNO);
            mProtocol.Password = PASSWORD;
            mProtocol.MeterAddr = METERADDR;
            mProtocol.EK = null;
            mProtocol.SleeppingTime = sleepingtime;
            mProtocol.WaittingTime = waittingtime;
            // Filled by ShakingHand through ref, and not read again in this method.
            string strtr = "";
            FormatData acf = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabling the button stops a second click, delivered through DoEvents inside the
                // loop, from starting a nested read on the same port.
                btnReadMeter.Enabled = false;
                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // The handshake must succeed before any Read. On failure the return still passes
                // through the finally block.
                if (!mProtocol.ShakingHand(ref strtr))
                {
                    ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                    // The error is logged first and then shown in a modal dialog. The finally
                    // block runs after the dialog closes.
                    dlg.ErrorDlg(lang.GetLanguage(mProtocol.ReturnErrorInfo));
                    return;
                }
                ((Main_SinglePhaseBasic)(this.main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string mdValue = string.Empty;
                string mdTime = string.Empty;
               
                ((Main_SinglePhaseBasic)(this.main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("ReadData"));
                // LoopNums sets how many full passes are made. Each pass overwrites the same
                // cells, and 0 performs no reads after the handshake.
                for (int loopindex = 0; loopindex < looptime; loopindex++)
                {
                    // Rows are visited in grid order: Total, then Tariff1 to Tariff4.
                    foreach (DataGridViewRow drow in this.dataGridView1.Rows)
                    {
                        // The read runs on the UI thread. DoEvents is what lets a Stop click run
                        // btnStop_Click. The flag is therefore only seen between rows, never
                        // between the reads within a row.
                        Application.DoEvents();
                        // Returning here still runs the finally block, so the meter is reset and
                        // the port closed.
                        if (stop) return;
                        // Moving the current cell to the row's first column and repainting shows
                        // which row is being read while the loop blocks the thread.
                        this.dataGridView1.CurrentCell = drow.Cells["Energy"];
                        this.dataGridView1.Refresh();
                        ((Main_SinglePhaseBasic)(this.main)).WriteLogInRichedit(Color.Black, ".");
                        // Columns[i + 1] indexes by column position in the collection, not by
                        // display order. Columns the user drags to new places are still read with
                        // their own ToolTipText prefix.
                        for (int i = 0; i < 4; i++)
                        {
                            // Loop index i maps to grid columns 1 to 4, because column 0 holds the
                            // row label. A hidden column is neither read nor changed.
                            if (!this.dataGridView1.Columns[i+1].Visible) continue;

                            // The command is the column's ToolTipText plus the row's Tag. For
                            // example, "1.6." on the Total row (Tag "0") gives "1.6.0", and "3.6."
                            // on Tariff2 gives "3.6.2".
                            mProtocol.MeterCmd = this.dataGridView1.Columns[i + 1].ToolTipText + drow.Cells[0].Tag?.ToString();
                            mdValue = mProtocol.Read();
                            // A failed value read marks the cell yellow and skips the timestamp
                            // read for that column.
                            if (mdValue == "" || mdValue == null)
                            {
                                ((Main_SinglePhaseBasic)(this.main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                                // The cell shows the untranslated error code, while the log line
                                // above shows the translated text.
                                drow.Cells[i+1].Value = lang.GetLanguage("Failure") + "(" + mProtocol.ReturnErrorInfo + ")";
                                drow.Cells[i+1].Style.BackColor = Color.Yellow;
                                continue;
                            }
                            
                            // The timestamp command replaces every '6' with '4'. For example,
                            // "1.6.2" becomes "1.4.2". With the column prefixes "1.6." to "4.6."
                            // and tags 0 to 4, the second field is the only '6' in the string.
                            mProtocol.MeterCmd = mProtocol.MeterCmd.Replace('6', '4');
                            mdTime = mProtocol.Read();
                            if (mdTime == "" || mdTime == null)
                            {
                                ((Main_SinglePhaseBasic)(this.main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                                // If the timestamp read fails, the cell keeps whatever it showed
                                // before, and only the log records the failure.
                                continue;
                            }

                            // TimeFormat may return null here, and the value is then written
                            // without a time.
                            mdTime = TimeFormat(mdTime);
                            // Everything from the first '*' onward is cut off. For example,
                            // "012.345*kW" becomes "012.345". A reply without '*' is kept whole.
                            int unitIndex = mdValue.IndexOf('*');
                            // The value and time are joined with two spaces. For example,
                            // "012.345" and "15/03/24 12:30" give "012.345  15/03/24 12:30".
                            drow.Cells[i + 1].Value = (unitIndex >= 0 ? mdValue.Remove(unitIndex) : mdValue) + "  " + mdTime;
                        }
                    }
                    ((Main_SinglePhaseBasic)(this.main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // This runs on every exit path, including a failed handshake, Stop and exceptions
                // thrown inside the try.
                mProtocol.ResetMeter();
                // ResetMeter is called while the port is still open, and the port is closed after
                // it.
                mProtocol.CloseCom();
                this.Cursor = Cursors.Default;
                // The button is re-enabled even if the constructor argument canread had left it
                // disabled at start.
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// A null timeStr would throw on Length. The caller only passes replies it has already
        /// checked are non-empty.
        /// </summary>
        private string TimeFormat(string timeStr)
        {
            // This expects exactly ten characters and returns null otherwise. A null is
            // concatenated as empty text, so the cell then shows only the value. It reorders
            // "AABBCCDDEE" into "CC/BB/AA DD:EE", so "2403151230" becomes "15/03/24 12:30".
            if (timeStr.Length != 10) return null;
            return (timeStr.Substring(4, 2) + "/" + timeStr.Substring(2, 2) + "/" + timeStr.Substring(0, 2) + " " + timeStr.Substring(6, 2) + ":" + timeStr.Substring(8, 2));
        }
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only the flag is set. A running read notices it at its next row, and if nothing is
            // running, the next Read click clears it.
            stop = true;
        }

        /// <summary>
        /// The grid is exported as it is shown, including failure texts in cells that could not be
        /// read.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exceptions from the export are not caught here. They propagate after the finally
                // block restores the cursor.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Holds the context menu, so Dispose releases it together with this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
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
        /// <summary>
        /// Column 0 holds the row labels. The read loop uses its name to move the current cell and
        /// never reads or writes its value.
        /// </summary>
        private DataGridViewTextBoxColumn Energy;
        /// <summary>
        /// Columns 1 to 4 carry the command prefixes "1.6." to "4.6." in ToolTipText, set in
        /// InitializeComponent, and the read loop builds each command from them.
        /// </summary>
        private DataGridViewTextBoxColumn ActiveImportEnergy;
        private DataGridViewTextBoxColumn activeExportEnergy;
        private DataGridViewTextBoxColumn ReactiveImportEnergy;
        private DataGridViewTextBoxColumn ReactiveExportEnergy;

        /// <summary>
        /// The container is disposed only on an explicit dispose call. Finalizer calls leave it to
        /// the base class.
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
        /// The order of Columns.AddRange fixes the positions 0 to 4 that the read loop uses, so
        /// inserting a column before the four demand columns would shift every command prefix.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.dataGridView1 = new DataGridView();
            this.Energy = new DataGridViewTextBoxColumn();
            this.ActiveImportEnergy = new DataGridViewTextBoxColumn();
            this.activeExportEnergy = new DataGridViewTextBoxColumn();
            this.ReactiveImportEnergy = new DataGridViewTextBoxColumn();
            this.ReactiveExportEnergy = new DataGridViewTextBoxColumn();
            this.panel2 = new Panel();
            this.btnStop = new Button();
            this.btnExport = new Button();
            this.btnReadMeter = new Button();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.menuSelect = new ToolStripMenuItem();
            this.menuClear = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.menuSelectAll = new ToolStripMenuItem();
            this.menuClearAll = new ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(710, 502);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 64);
            this.panel3.Margin = new Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(710, 438);
            this.panel3.TabIndex = 1;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = Color.White;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Arial", 9F);
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeight = 50;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.Energy,
            this.ActiveImportEnergy,
            this.activeExportEnergy,
            this.ReactiveImportEnergy,
            this.ReactiveExportEnergy});
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new Font("Arial", 9F);
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Margin = new Padding(3, 4, 3, 4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font("Arial", 9F);
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.NullValue = "1212";
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new Font("Arial", 9F);
            dataGridViewCellStyle5.ForeColor = Color.FromArgb(192, 64, 0);
            dataGridViewCellStyle5.SelectionBackColor = Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle5.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.RowTemplate.Resizable = DataGridViewTriState.True;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(710, 438);
            this.dataGridView1.TabIndex = 105;
            // 
            // Energy
            // 
            this.Energy.FillWeight = 1F;
            this.Energy.HeaderText = "";
            this.Energy.Name = "Energy";
            this.Energy.ReadOnly = true;
            this.Energy.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Energy.Width = 5;
            // 
            // ActiveImportEnergy
            // 
            this.ActiveImportEnergy.FillWeight = 2F;
            this.ActiveImportEnergy.HeaderText = "A+ M.D.(kW)";
            this.ActiveImportEnergy.Name = "ActiveImportEnergy";
            this.ActiveImportEnergy.ReadOnly = true;
            this.ActiveImportEnergy.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.ActiveImportEnergy.ToolTipText = "1.6.";
            this.ActiveImportEnergy.Width = 71;
            // 
            // activeExportEnergy
            // 
            this.activeExportEnergy.FillWeight = 2F;
            this.activeExportEnergy.HeaderText = "A- M.D.(kW)";
            this.activeExportEnergy.Name = "activeExportEnergy";
            this.activeExportEnergy.ReadOnly = true;
            this.activeExportEnergy.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.activeExportEnergy.ToolTipText = "2.6.";
            this.activeExportEnergy.Width = 68;
            // 
            // ReactiveImportEnergy
            // 
            this.ReactiveImportEnergy.FillWeight = 2F;
            this.ReactiveImportEnergy.HeaderText = "R+ M.D.(kVar)";
            this.ReactiveImportEnergy.Name = "ReactiveImportEnergy";
            this.ReactiveImportEnergy.ReadOnly = true;
            this.ReactiveImportEnergy.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.ReactiveImportEnergy.ToolTipText = "3.6.";
            this.ReactiveImportEnergy.Width = 78;
            // 
            // ReactiveExportEnergy
            // 
            this.ReactiveExportEnergy.FillWeight = 2F;
            this.ReactiveExportEnergy.HeaderText = "R- M.D.(kVar)";
            this.ReactiveExportEnergy.Name = "ReactiveExportEnergy";
            this.ReactiveExportEnergy.ReadOnly = true;
            this.ReactiveExportEnergy.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.ReactiveExportEnergy.ToolTipText = "4.6.";
            this.ReactiveExportEnergy.Width = 76;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(710, 64);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.FlatStyle = FlatStyle.Flat;
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(133, 15);
            this.btnStop.Margin = new Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(113, 32);
            this.btnStop.TabIndex = 23;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.FlatStyle = FlatStyle.Flat;
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(253, 15);
            this.btnExport.Margin = new Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(113, 32);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.FlatStyle = FlatStyle.Flat;
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(13, 15);
            this.btnReadMeter.Margin = new Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(113, 32);
            this.btnReadMeter.TabIndex = 21;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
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
            // ReadCurrentMDData
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new Font("Arial", 9F);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ReadCurrentMDData";
            this.Size = new Size(710, 502);
            this.Load += new EventHandler(this.ReadCurrentMDData_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
