/*
 * Reads energy totals from a meter over a serial line and shows them in a grid of five rows, one
 * for each of four tariffs and one for the total. On load the panel sets its language texts, takes
 * the meter kind from sys.cfg, turns it into a protocol number and builds the rows. The read
 * button reads the port settings from sys.cfg again, performs a handshake and then walks every row
 * and every visible energy column. For each cell it sends the column's tooltip prefix joined to
 * the row's tag, and writes either the cleaned reply or a failure text into that cell. The stop
 * button and the read loop share the stop flag, which the loop checks between rows while it pumps
 * messages. Export hands the grid as shown to ExportFileTool.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Globalization;
using IniFiles;
using Protocol;
using Database;
namespace PRIRALIO.Dalsanex
{
    /// <summary>
    /// Panel that reads active and reactive import and export energy per tariff and in total from a
    /// meter over a serial line, shows it in a fixed five-row grid, and exports it.
    /// </summary>
    public class ReadCurrentEnergyData : UserControl
    {
        /// <summary>
        /// Stored as a Form but cast to Main_Dalsanex for every log line. The constructor only
        /// accepts a Main_Dalsanex, so the cast holds.
        /// </summary>
        Form main;
        DataTable tabMeterCmdGroup = new DataTable();
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        /// <summary>
        /// MeterKind and MeterProtocol are filled in the Load handler and read by later clicks, so
        /// a read depends on Load having run first.
        /// </summary>
        string MeterKind = "";
        int MeterProtocol = 0;
        /// <summary>
        /// Set only by btnStop_Click and cleared at the start of each read.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Matches unsigned digits with at most one fractional part. "0123.40" matches, while "-1",
        /// "1." and ".5" do not. Only matching replies are reformatted as numbers.
        /// </summary>
        Regex r = new Regex(@"^[0-9]+([.]{1}[0-9]+){0,1}$");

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
        /// Cells[0] of this column holds each row's label, and its Tag holds the tariff suffix used
        /// to build commands.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Energy;
        private System.Windows.Forms.DataGridViewTextBoxColumn ActiveImportEnergy;
        private System.Windows.Forms.DataGridViewTextBoxColumn activeExportEnergy;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReactiveImportEnergy;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReactiveExportEnergy;
        /// <summary>
        /// Holds the context menu, which Dispose releases through this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ReadCurrentEnergyData(Main_Dalsanex m, bool canread)
        {
            // Must run first, because btnReadMeter only exists after this call, and setting
            // Enabled earlier would throw.
            InitializeComponent();
            main = m;
            // Without read permission the panel can still show and export the table, but not read.
            btnReadMeter.Enabled = canread;
        }

        private void ReadCurrentEnergyData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = inif.ReadStrValue("Config", "MeterKind", "");
            // The protocol number comes from the meter kind in sys.cfg and is fixed at load, so a
            // config change takes effect only when the panel is reloaded.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            // Each call appends five more rows, so this relies on Load running once per panel.
            CreatGrid();
        }

        /// <summary>
        /// 获取本地语言文本
        /// </summary>
        private void GetLocalLanguage()
        {
            // These texts replace the Chinese defaults set in InitializeComponent.
            this.Text = lang.GetLanguage("CurrentData");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");

            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");
        }

      


        private void CreatGrid()
        {
            int index = 0;
            // Five fixed rows: four tariffs followed by the total.
            for (int i = 0; i < 5; i++)
            {
                // Rows.Add returns the index of the new row, which is then used to fill its first
                // cell.
                index = dataGridView1.Rows.Add();
                if (i < 4)
                {
                    dataGridView1.Rows[index].Cells[0].Value = lang.GetLanguage("Tariff") + "-" + (i+1).ToString();
                    // The tag is the tariff number "1" to "4" and is appended to the column prefix
                    // to form the read command.
                    dataGridView1.Rows[index].Cells[0].Tag = (i+1).ToString();
                }
                else
                {
                    dataGridView1.Rows[index].Cells[0].Value = lang.GetLanguage("Total");
                    // The total row uses tag "0".
                    dataGridView1.Rows[index].Cells[0].Tag = "0";
                }
            }
            // With this setting only the active columns stay visible, and the read loop then skips
            // the reactive ones.
            if (Properties.Settings.Default.bGerman)
            {
                // Columns are looked up by Name, so these strings must match the names given in
                // InitializeComponent.
                dataGridView1.Columns["ReactiveImportEnergy"].Visible = false;
                dataGridView1.Columns["ReactiveExportEnergy"].Visible = false;
            }
        }

       
        /// <summary>
        /// 加载数据进表格
        /// </summary>
        /// <param name="groupCode">分组代号</param>

        private void LoadDataInGrid(string groupCode)
        {
            // The table name depends on the protocol and MeterType is fixed in the query. Single
            // quotes in groupCode are doubled, so "a'b" becomes "a''b", and a null groupCode is
            // sent as an empty string.
            string sql = "Select * From {0} Where GroupCode='{1}' and MeterType='mt302' Order By CmdID";
            sql = string.Format(sql, DatabaseFunc.GetTableNameByProtocol(MeterProtocol), (groupCode ?? "").Replace("'", "''"));
            DataTable tab = database.GetTable(sql);
            int index = 0;
            string cmdHead = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            // The check below is a case-insensitive substring test on MeterType. An empty
            // MeterKind matches every row, because Contains("") is true.
            foreach (DataRow dr in tab.Rows)
            {
                //根据电表类型显示
                if ((!dr["MeterType"].ToString().ToLower().Contains(MeterKind.ToLower())))
                    continue;
                // index counts only rows added here, so rows skipped by the filter leave no gaps.
                // It lines up with Rows.Add only when the grid was empty before the call.
                dataGridView1.Rows.Add();
                dataGridView1.Rows[index].Cells["Select"].Value = true;
                dataGridView1.Rows[index].Cells["CmdID"].Value = dr["CmdID"].ToString();
                dataGridView1.Rows[index].Cells["Obis"].Value = dr["Obis"].ToString();
                // The explanation text is looked up under the protocol's command head followed by
                // the CmdID.
                dataGridView1.Rows[index].Cells["Explain"].Value = lang.GetLanguage(cmdHead + dr["CmdID"].ToString());
                dataGridView1.Rows[index].Cells["DataLen"].Value = dr["DataLen"].ToString();
                dataGridView1.Rows[index].Cells["Read_YN"].Value = dr["Read_YN"].ToString();
                dataGridView1.Rows[index].Cells["Write_YN"].Value = dr["Write_YN"].ToString();
                dataGridView1.Rows[index].Cells["GroupCode"].Value = dr["GroupCode"].ToString();
                dataGridView1.Rows[index].Cells["Remark"].Value = dr["Remark"].ToString();
                // The grid column CmdFormatString is filled from the table field CmdFormatCode.
                dataGridView1.Rows[index].Cells["CmdFormatString"].Value = dr["CmdFormatCode"].ToString();
                dataGridView1.Rows[index].Cells["DataUnits"].Value = dr["DataUnits"].ToString();
                index++;
            }
        }

       
        

        private void menuSelect_Click(object sender, EventArgs e)
        {
            // Returns at once when the grid has no "Select" column. None of the five columns built
            // in InitializeComponent carries that name.
            if (!dataGridView1.Columns.Contains("Select")) return;
            // With FullRowSelect, clicking any cell selects its whole row, so SelectedRows follows
            // the user's cell selection.
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = true;
            }
        }

        private void menuClear_Click(object sender, EventArgs e)
        {
            if (!dataGridView1.Columns.Contains("Select")) return;
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = false;
            }
        }

        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            if (!dataGridView1.Columns.Contains("Select")) return;
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                // Hidden rows keep their current tick.
                if (dr.Visible)
                    dr.Cells["Select"].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            if (!dataGridView1.Columns.Contains("Select")) return;
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                if (dr.Visible)
                    dr.Cells["Select"].Value = false;
            }
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            
            string com = inif.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try, so a non-numeric config value throws before
            // the port is opened.
            int bauderate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200")); //休眠时间
            int waittingTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500")); //等待时间
            // LoopNums is parsed as unsigned, so a negative value in the file throws here.
            uint loopNum = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1")); //循环次数
            // The flag is cleared on each read so that a Stop from an earlier run does not end
            // this one at once.
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            // Convert.ToBoolean accepts "True" or "False" in any case, and any other text throws
            // before the port is used.
            protocol.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string meterNo = inif.ReadStrValue("Config", "MeterNo", "");
            string priAddr = inif.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = inif.ReadStrValue("Config", "MeterAddr", "");
            string password = inif.ReadStrValue("Config", "Password", "");
            protocol.Password_IEC62056 = inif.ReadStrValue("Config", "Password_IEC62056", "");
            
            protocol.SetCom(com, bauderate);
            // Addresses shorter than two characters get a leading zero, for example "7" becomes
            // "07".
            protocol.SetPara(priAddr.PadLeft(2,'0'), meterAddr.PadLeft(2,'0'), meterNo);
            protocol.Password = password;
            protocol.MeterAddr = meterAddr;
            protocol.EK = null;

            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waittingTime;
            // ShakingHand fills this by reference. The error dialog shows it, while the log line
            // shows ReturnErrorInfo.
            string errorCode = "";
            FormatData fd = new FormatData();

            try
            {
                // Disabling the button matters because Application.DoEvents in the loop would
                // otherwise let a second click start a nested read on the same port.
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                //握手
                if (!protocol.ShakingHand(ref errorCode))
                {
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorCode));
                    // An early return after a failed handshake still goes through finally, so the
                    // port is always closed.
                    return;
                }
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                
                // Reused for every cell. It is overwritten by each Read call before it is tested.
                string meterReturn = string.Empty;
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ReadData"));
                // The whole table is read loopNum times, and each pass overwrites the previous
                // values. With 0, only the handshake runs.
                for (int k = 0; k < loopNum; k++)
                {
                    // Rows are visited in grid order: tariffs 1 to 4, then the total.
                    foreach (DataGridViewRow dr in dataGridView1.Rows)
                    {
                        // The read runs on the UI thread, so pumping messages here is what lets a
                        // Stop click set the flag. The flag is checked once per row, so the reads
                        // of a row already started still finish.
                        Application.DoEvents();
                        // Returning here still runs the finally block, which resets the meter and
                        // closes the port.
                        if (stop) return;
                        // Moving the current cell and repainting shows the row being read, since
                        // the blocking loop would not repaint otherwise.
                        dataGridView1.CurrentCell = dr.Cells["Energy"];
                        dataGridView1.Refresh();

                        ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ".");

                        // Loop index i from 0 to 3 addresses grid columns 1 to 4, skipping column
                        // 0, which holds the labels.
                        for (int i = 0; i < 4; i++)
                        {
                            // Hidden columns, such as the reactive ones hidden in CreatGrid, are
                            // skipped so no request is sent for them.
                            if (!dataGridView1.Columns[i + 1].Visible)
                                continue;
                            // The command is the column's tooltip prefix plus the row's tariff
                            // tag. For example, "1.8." on the tariff 2 row gives "1.8.2", and on
                            // the total row gives "1.8.0". Columns[i + 1] is the collection index,
                            // not the display order, so a user dragging columns does not change
                            // which code is read.
                            protocol.MeterCmd = dataGridView1.Columns[i + 1].ToolTipText + dr.Cells[0].Tag;
                            meterReturn = protocol.Read();
                            //读失败答复
                            if (meterReturn == "" || meterReturn == null)
                            {
                                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") 
                                        + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + "\r");
                                // The cell shows ReturnErrorInfo untranslated, while the log line
                                // above passes it through the language table.
                                dr.Cells[i + 1].Value = lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")";
                                dr.Cells[i + 1].Style.BackColor = Color.Yellow;
                            }
                            else
                            {
                                //过滤特殊符号
                                string valuePart = meterReturn.IndexOf('*') >= 0 ? meterReturn.Remove(meterReturn.IndexOf('*')) : meterReturn;
                                // Everything from the first '*' on is cut off. For example,
                                // "001234.50*kWh" becomes "001234.50", matches the pattern and
                                // becomes the double 1234.5. A reply such as "ERR" fails the match
                                // and is shown as it is. ToString uses the current culture, so the
                                // decimal separator shown may differ from the meter's point.
                                if (!r.IsMatch(valuePart))
                                    meterReturn = valuePart;
                                else
                                    meterReturn = Convert.ToDouble(valuePart, CultureInfo.InvariantCulture).ToString();
                                
                                // Overwrites any earlier value or failure text in this cell. The
                                // background colour is not touched here.
                                dr.Cells[i + 1].Value = meterReturn;
                            }
                        }                        
                    }
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }               
            }
            finally
            {
                // Runs on every exit path (success, stop, handshake failure or exception), so the
                // meter is reset and the port is released.
                protocol.ResetMeter();
                // Runs after ResetMeter, so the reset is sent before the port closes.
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Inserts value after every interval characters of the original text. The step of
        /// interval+1 skips over one inserted character. For example, ("123456", 2, ":") inserts at
        /// 2 and then 5, giving "12:34:56". interval must be positive: with 0, each insert
        /// lengthens the string as fast as x advances, and the loop never ends.
        /// </summary>
        private static string insertFormat(string input, int interval, string value)
        {
            for (int x = interval; x < input.Length; x += interval + 1)
            {
                input = input.Insert(x, value);
            }
            return input;
        }

        /// <summary>
        /// Only sets the flag. A running read notices it at the start of the next row, after the
        /// current row's cells are done.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The finally block restores the cursor even when SaveToExcel throws.
                Cursor = Cursors.WaitCursor;
                // Exports the grid as currently shown, including failure texts.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The AddRange order fixes the Columns indices. Energy is 0, and A+, A-, R+ and R- are 1
        /// to 4. The read loop pairs those indices with each column's ToolTipText, such as "1.8."
        /// for A+, so changing that order or a tooltip changes which codes are read.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle alternatingStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Energy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActiveImportEnergy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.activeExportEnergy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReactiveImportEnergy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReactiveExportEnergy = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.panel1.Size = new System.Drawing.Size(710, 502);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 64);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(710, 438);
            this.panel3.TabIndex = 1;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            alternatingStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            columnHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeaderStyle.Font = new System.Drawing.Font("Arial", 9F);
            columnHeaderStyle.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            columnHeaderStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            columnHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dataGridView1.ColumnHeadersHeight = 30;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Energy,
            this.ActiveImportEnergy,
            this.activeExportEnergy,
            this.ReactiveImportEnergy,
            this.ReactiveExportEnergy});
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            defaultStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultStyle.Font = new System.Drawing.Font("Arial", 9F);
            defaultStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = defaultStyle;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("Arial", 9F);
            rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderStyle.NullValue = "1212";
            rowHeaderStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dataGridView1.RowHeadersVisible = false;
            rowsStyle.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
            rowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            rowsStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(710, 438);
            this.dataGridView1.TabIndex = 105;
            // 
            // Energy
            // 
            this.Energy.FillWeight = 1F;
            this.Energy.HeaderText = "Energy";
            this.Energy.Name = "Energy";
            this.Energy.ReadOnly = true;
            this.Energy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Energy.Width = 121;
            // 
            // ActiveImportEnergy
            // 
            this.ActiveImportEnergy.FillWeight = 2F;
            this.ActiveImportEnergy.HeaderText = "A+ (kWh)";
            this.ActiveImportEnergy.Name = "ActiveImportEnergy";
            this.ActiveImportEnergy.ReadOnly = true;
            this.ActiveImportEnergy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ActiveImportEnergy.ToolTipText = "1.8.";
            this.ActiveImportEnergy.Width = 121;
            // 
            // activeExportEnergy
            // 
            this.activeExportEnergy.FillWeight = 2F;
            this.activeExportEnergy.HeaderText = "A- (kWh)";
            this.activeExportEnergy.Name = "activeExportEnergy";
            this.activeExportEnergy.ReadOnly = true;
            this.activeExportEnergy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.activeExportEnergy.ToolTipText = "2.8.";
            this.activeExportEnergy.Width = 122;
            // 
            // ReactiveImportEnergy
            // 
            this.ReactiveImportEnergy.FillWeight = 2F;
            this.ReactiveImportEnergy.HeaderText = "R+ (kVarh)";
            this.ReactiveImportEnergy.Name = "ReactiveImportEnergy";
            this.ReactiveImportEnergy.ReadOnly = true;
            this.ReactiveImportEnergy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ReactiveImportEnergy.ToolTipText = "3.8.";
            this.ReactiveImportEnergy.Width = 121;
            // 
            // ReactiveExportEnergy
            // 
            this.ReactiveExportEnergy.FillWeight = 2F;
            this.ReactiveExportEnergy.HeaderText = "R- (kVarh)";
            this.ReactiveExportEnergy.Name = "ReactiveExportEnergy";
            this.ReactiveExportEnergy.ReadOnly = true;
            this.ReactiveExportEnergy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ReactiveExportEnergy.ToolTipText = "4.8.";
            this.ReactiveExportEnergy.Width = 121;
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
            this.panel2.Size = new System.Drawing.Size(710, 64);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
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
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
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
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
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
            // ReadCurrentEnergyData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ReadCurrentEnergyData";
            this.Size = new System.Drawing.Size(710, 502);
            this.Load += new System.EventHandler(this.ReadCurrentEnergyData_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
