/*
 * A user control that reads a meter over a serial port and lists the returned codes, descriptions
 * and values in one grid. On load it localizes its captions, reads the meter kind from sys.cfg and
 * builds the grid's named columns. The read button loads port and address settings from sys.cfg
 * and configures a Protocol object for a data readout. It splits the reply text into one row per
 * code and value, and looks up each description through the DisplayItems_T table. LoadDataInGrid,
 * ShowData and the read handler all write cells by column name, so they depend on the names set in
 * CreatGrid_DLMS. Read errors are written to the owning form's log box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Protocol;
using Database;
using Encrpty;

namespace PRIRALIO.JALDERA
{
    /// <summary>
    /// Reads a meter over a serial port and lists each returned code with its localized description
    /// and value.
    /// </summary>
    public class DataReadout : UserControl
    {
        DataTable tabMeterCmdGroup = new DataTable();

        /// <summary>
        /// Queried by LoadDataInGrid and by the read handler. The database kind comes from
        /// DatabaseFunc.Kind when the control is created.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        MyDlg dlg = new MyDlg();
        /// <summary>
        /// All captions, column headers and row descriptions are looked up through this one
        /// instance.
        /// </summary>
        Language lang = new Language();

        /// <summary>
        /// Set only by the constructor, whose parameter is a Main_JALDERA, so the later `as
        /// Main_JALDERA` casts give back that same object.
        /// </summary>
        Form main;
       
        string MeterKind = "";
        /// <summary>
        /// Set once in DataReadout_Load from the configured meter kind. LoadDataInGrid uses it to
        /// pick the command head name.
        /// </summary>
        int MeterProtocol = 0;
        /// <summary>
        /// Reset to false at the start of every read.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Stays true until the first read, which replaces it with the StandardOBIS setting.
        /// </summary>
        bool b_stand_obis = true;

        decimal CT_Value = 0, PT_Value = 0;

        /// <summary>
        /// canread sets only whether the read button is enabled. Export remains available either
        /// way.
        /// </summary>
        public DataReadout(Main_JALDERA m, bool canread)
        {
            // Must run first, because it creates btnReadMeter and every other control that the
            // following lines use.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            
        }

        /// <summary>
        /// MeterKind and its protocol number are read from sys.cfg before the grid is built. An
        /// absent key gives an empty MeterKind.
        /// </summary>
        private void DataReadout_Load(object sender, EventArgs e)
        {
            // The captions are localized before the grid is built. CreatGrid_DLMS takes its header
            // texts from the same lang instance.
            GetLocalLanguage();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            // The protocol number is looked up only here. Editing MeterKind in sys.cfg later has
            // no effect until the control loads again.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            CreatGrid_DLMS();

            
        }

        private void GetLocalLanguage()
        {
            // These lookups replace the default texts that InitializeComponent assigns to the
            // buttons and menu items.
            this.Text = lang.GetLanguage("EnergyData");
            btnExport.Text = lang.GetLanguage("Export");
            btnReadMeter.Text = lang.GetLanguage("Read");
            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");
        }

        #region DLMS BELOW                                     

        /// <summary>
        /// Builds seven text columns in this order: Index, Obis, Explain, Unit, Scaler, ReturnData
        /// and ItemOrder, with Unit, Scaler and ItemOrder hidden. The Name values are the keys
        /// every other method uses to address cells.
        /// </summary>
        private void CreatGrid_DLMS()
        {
            // The grid is unbound first because Rows.Add, used to fill it, is rejected while a
            // DataSource is set.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();
            
            DataGridViewTextBoxColumn index = new DataGridViewTextBoxColumn();
            index.HeaderText = lang.GetLanguage("Index");
            index.Name = "Index";
            dataGridView1.Columns.Add(index);

            DataGridViewTextBoxColumn obis = new DataGridViewTextBoxColumn();
            obis.HeaderText = lang.GetLanguage("OBIS");
            obis.Name = "Obis";
            dataGridView1.Columns.Add(obis);

            DataGridViewTextBoxColumn explain = new DataGridViewTextBoxColumn();
            explain.HeaderText = lang.GetLanguage("DataExplain");
            explain.Name = "Explain";
            explain.Width = 250;
            dataGridView1.Columns.Add(explain);

            DataGridViewTextBoxColumn unit = new DataGridViewTextBoxColumn();
            unit.HeaderText = "Unit";
            unit.Name = "Unit";
            // Unit and Scaler are hidden but must stay in the grid, because ShowData reads them
            // per row.
            unit.Visible = false;
            dataGridView1.Columns.Add(unit);

            DataGridViewTextBoxColumn Scaler = new DataGridViewTextBoxColumn();
            Scaler.HeaderText = "Scaler";
            Scaler.Name = "Scaler";
            Scaler.Visible = false;
            dataGridView1.Columns.Add(Scaler);

            DataGridViewTextBoxColumn returndata = new DataGridViewTextBoxColumn();
            returndata.HeaderText = lang.GetLanguage("Data");
            returndata.Name = "ReturnData";
            returndata.Width = 200;
            dataGridView1.Columns.Add(returndata);

            // With AutoGenerateColumns off, binding a DataSource later adds no columns beyond the
            // seven built here.
            dataGridView1.AutoGenerateColumns = false;

            DataGridViewTextBoxColumn itemOrder = new DataGridViewTextBoxColumn();
            itemOrder.HeaderText = lang.GetLanguage("ItemOrder");
            itemOrder.Name = "ItemOrder";
            dataGridView1.Columns.Add(itemOrder);
            dataGridView1.AutoGenerateColumns = false;
            itemOrder.Visible = false;

            // Sorting is disabled so rows keep the order they were read in, which the Index column
            // and ShowData's row pairing rely on.
            for (int i = 0; i < dataGridView1.Columns.Count; i++ )
            {
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Adds one row per DataPackList row in group A with ItemOrder from 1 to 152. Each new row
        /// is addressed by a running counter, and that counter matches the position Rows.Add used
        /// only when the grid starts empty.
        /// </summary>
        private void LoadDataInGrid()
        {
            // Rows come back ordered by ItemOrder, and each description key is
            // "DataPackList_Energy" followed by that ItemOrder.
            string sql = "Select * From DataPackList Where GroupCode='A' and (ItemOrder between 1 and 152) Order by ItemOrder";
            DataTable dt = database.GetTable(sql);

            int index = 0;
            string headName = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);

            foreach (DataRow row in dt.Rows)
            {
                dataGridView1.Rows.Add();

                // The Index shown is 1-based, so the first database row is numbered "1".
                dataGridView1.Rows[index].Cells["Index"].Value = (index + 1).ToString();
                dataGridView1.Rows[index].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Energy" + row["ItemOrder"].ToString());
                dataGridView1.Rows[index].Cells["Unit"].Value = row["Unit"].ToString();
                dataGridView1.Rows[index].Cells["Scaler"].Value = row["Scaler"].ToString();
                dataGridView1.Rows[index].Cells["ItemOrder"].Value = row["ItemOrder"].ToString();
                dataGridView1.Rows[index].Cells["Obis"].Value = row["OBIS"].ToString();
                index++;               
            }
        }
        #endregion

        #region 内嵌菜单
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
        /// Rows hidden from view keep their current Select value. menuSelect and menuClear, by
        /// contrast, act on every selected row whatever its visibility.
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
                if(row.Visible)
                    row.Cells["Select"].Value = false;
            }
        }
        #endregion

        /// <summary>
        /// Runs the whole read on the UI thread in this order: clear the grid, load the settings,
        /// configure the protocol, request the readout, then parse the reply into rows.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // The grid is cleared before the port is opened, so a failed read leaves it empty
            // rather than showing the previous result.
            dataGridView1.Rows.Clear();            
            // Forces a repaint now, because the blocking read that follows stops the grid from
            // painting until it returns.
            dataGridView1.Refresh();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Any value containing "true", in any case, turns this on. A missing key gives false.
            b_stand_obis = ini.ReadStrValue("Config", "StandardOBIS", "").ToLower().Contains("true") ? true : false;
            // With no COM setting the port defaults to COM1, and the baud rate below defaults to
            // 1200.
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            // A non-numeric setting throws here, before the try block, so the handler below does
            // not log it.
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint Loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            // A new Protocol object is built and configured on every click, so settings changed in
            // sys.cfg apply to the next read.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.IEC62056_21L);
            // Convert.ToBoolean accepts only "True" or "False", in any case. Any other text throws
            // here, outside the try block, so nothing is logged.
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            // PriAddr defaults to "17". An empty MeterAddr is padded to "00" by SetPara below.
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            
            protocol.SetCom(port, baudrate);
            // Addresses are padded to at least two digits, so "7" becomes "07". Longer values pass
            // through unchanged.
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;

            protocol.EK = null;

            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waittingTime;

            string returndata = "";

            FormatData returnProcess = new FormatData();

            try
            {
                // The finally block restores the cursor on every exit, including the early return
                // after a failed read.
                Cursor = Cursors.WaitCursor;
                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("DataReadout") + "......");

                // Blocks until the meter replies or the protocol gives up. Failure shows up as an
                // empty or null string, with the reason left in ReturnErrorInfo.
                string data = protocol.DataReadoutMode();
                // An empty or null reply is treated as a failed read. ReturnErrorInfo is logged as
                // it stands and is also used as the language key for the dialog.
                if (data == "" || data == null)
                {
                    (main as Main_JALDERA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "("
                        + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
                    return;
                }
                else
                    (main as Main_JALDERA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // The lookup table is loaded once per read. getItemKey then scans it row by row
                // for each parsed line.
                string sql = "Select Item, IEC_L_Obis From DisplayItems_T ";
                DataTable tab = database.GetTable(sql);
                // Every ")" is removed and each line is split at "(", so "1.8.0(001234.5*kWh)"
                // yields the code "1.8.0" and the value "001234.5*kWh". With several bracket
                // groups on one line, only the text between the first and second "(" is shown.
                data = data.Replace(")", "");
                // Removing "\n" lets a "\r\n" ending split cleanly on '\r' and leave no stray
                // characters at the start of the next line.
                data = data.Replace("\n", "");
                string[] SubStr = data.Split('\r');
                                             
                for (int i = 0; i < SubStr.Length; i++)
                {
                    // With a line such as "1.8.0(001234.5*kWh", the split gives "1.8.0" at index 0
                    // and the value at index 1. Any text after a second "(" is ignored.
                    string[] obisdata = SubStr[i].Split('(');
                    // A line with no "(" carries no code/value pair and adds no row.
                    if (obisdata.Length < 2)
                        continue;

                    dataGridView1.Rows.Add();
                    // The index is set after Rows.Add, so Rows.Count is already the 1-based number
                    // of the new row.
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Index"].Value = dataGridView1.Rows.Count;
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = obisdata[0];
                    // getItemKey returns a language key, or the raw code when the table has no
                    // match, and either result is passed to GetLanguage.
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = lang.GetLanguage(getItemKey(obisdata[0], tab));
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ReturnData"].Value = obisdata[1];                        
                }
            }
            catch (Exception error)
            {
                (main as Main_JALDERA).WriteLogInRichedit(Color.Red, error.Message + "\r");
            }
            finally
            {
                // The same cursor reset runs after a successful parse, after a failed read and
                // after a caught exception.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Maps a returned code to the key "DisplayItem" + Item through an exact, case-sensitive
        /// match on IEC_L_Obis. The first matching row wins. A null table or empty code gives an
        /// empty string, and an unmatched code comes back unchanged.
        /// </summary>
        private string getItemKey(string obis, DataTable dt)
        {
            if (dt == null || obis == string.Empty)
                return string .Empty;

           for(int i=0; i< dt.Rows.Count; i++)
           {
               // A DBNull IEC_L_Obis turns into an empty string through ToString. An empty code
               // never reaches this comparison because it returns early, so such rows never match.
               if (dt.Rows[i]["IEC_L_Obis"].ToString() == obis)
                   return "DisplayItem" + dt.Rows[i]["Item"].ToString();
           }

           return obis;

        }


        /// <summary>
        /// Passes the raw reply through GetDetailData_DLMS to get comma-separated integers. It
        /// scales each one by the hidden Scaler of the row with the same index and writes the value
        /// with its Unit into ReturnData. An empty reply changes nothing.
        /// </summary>
        private void ShowData(string data)
        {
            string returndata = string.Empty;
            FormatData returnProcess = new FormatData();
            if (data == "") return;
            returndata = returnProcess.GetDetailData_DLMS(data);
            string[] dataStr = returndata.Split(',');
            for (int i = 0; i < dataStr.Length; i++)
            {
                // Row i is paired with the i-th comma-separated value, so the grid rows must be in
                // the same order as the values. More values than rows throws.
                int scaler = Convert.ToInt16(dataGridView1.Rows[i].Cells["Scaler"].Value.ToString());
                string unit = dataGridView1.Rows[i].Cells["Unit"].Value.ToString();
                // The scaler is a power of ten, so the raw value 123456 with scaler -2 becomes
                // 1234.56.
                string FormateData = (Convert.ToInt64(dataStr[i]) * Math.Pow(10, scaler)).ToString();
                string unitData = string.Empty;
                switch (unit.Trim())
                {
                    // The lowercase "w" is matched as written and becomes " kw". Only these seven
                    // exact strings are converted to kilo-units.
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        unit = " k" + unit.Trim();
                        // Power and energy units are shown in kilo-units with three decimals,
                        // zero-padded to 12 characters. For example, 1234.56 Wh becomes
                        // "00000001.235 kWh".
                        unitData = (Convert.ToDecimal(FormateData) / 1000.000m).ToString("f3").PadLeft(12, '0');
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = unitData + unit;
                        break;
                    default:
                        // Other units are shown unscaled by 1000. For example, raw 230 with scaler
                        // 0 and unit "V" shows as "230 V", and an empty unit leaves a trailing
                        // space.
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = FormateData + " " + unit;
                        break;
                }
            }
        }

        /// <summary>
        /// Hands the grid as it stands, hidden columns included, to ExportFileTool.SaveToExcel. No
        /// catch is present here, so any exception from the save propagates after the cursor is
        /// reset.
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

        #region Designer

        /// <summary>
        /// Owns contextMenuStrip1, which InitializeComponent creates with this container, and
        /// Dispose releases it.
        /// </summary>
        private IContainer components = null;

        private Panel panel1;
        private Panel panel3;
        private DataGridView dataGridView1;
        private Panel panel2;
        private Button btnExport;
        private Button btnReadMeter;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menuSelect;
        private ToolStripMenuItem menuClear;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem menuSelectAll;
        private ToolStripMenuItem menuClearAll;
        private TextBox txtPT2;
        private TextBox txtPT1;
        private TextBox txtCT2;
        private TextBox txtCT1;
        private Label label7;
        private Label label6;
        private Label label3;
        private Label label4;
        private Label lbPT;
        private Label label2;
        private Label label1;
        private Label lbCT;

        /// <summary>
        /// Only the components container is disposed here. Child controls such as the grid and
        /// buttons are left to base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the panels, grid, buttons and menu, with the CT and PT boxes and their labels
        /// hidden. It also wires the click handlers and the Load event that runs DataReadout_Load.
        /// Layout stays suspended until all properties are set, so the control lays out once at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            panel1 = new Panel();
            panel3 = new Panel();
            dataGridView1 = new DataGridView();
            panel2 = new Panel();
            txtPT2 = new TextBox();
            txtPT1 = new TextBox();
            txtCT2 = new TextBox();
            txtCT1 = new TextBox();
            label7 = new Label();
            label6 = new Label();
            label3 = new Label();
            label4 = new Label();
            lbPT = new Label();
            label2 = new Label();
            label1 = new Label();
            lbCT = new Label();
            btnExport = new Button();
            btnReadMeter = new Button();
            contextMenuStrip1 = new ContextMenuStrip(components);
            menuSelect = new ToolStripMenuItem();
            menuClear = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripSeparator();
            menuSelectAll = new ToolStripMenuItem();
            menuClearAll = new ToolStripMenuItem();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            ((ISupportInitialize)dataGridView1).BeginInit();
            panel2.SuspendLayout();
            contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();

            panel1.Controls.Add(panel3);
            panel1.Controls.Add(panel2);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Margin = new Padding(3, 4, 3, 4);
            panel1.Name = "panel1";
            panel1.Size = new Size(710, 569);
            panel1.TabIndex = 0;

            panel3.Controls.Add(dataGridView1);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 55);
            panel3.Margin = new Padding(3, 4, 3, 4);
            panel3.Name = "panel3";
            panel3.Size = new Size(710, 514);
            panel3.TabIndex = 1;

            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToOrderColumns = true;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridView1.BackgroundColor = Color.White;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            dataGridView1.ColumnHeadersHeight = 22;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.Location = new Point(0, 0);
            dataGridView1.Margin = new Padding(3, 4, 3, 4);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.ReadOnly = true;
            dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.NullValue = "1212";
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dataGridViewCellStyle5.ForeColor = Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = Color.FromArgb(255, 224, 192);
            dataGridViewCellStyle5.SelectionForeColor = Color.Black;
            dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            dataGridView1.RowTemplate.Height = 23;
            dataGridView1.RowTemplate.Resizable = DataGridViewTriState.True;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.Size = new Size(710, 514);
            dataGridView1.TabIndex = 105;

            panel2.Controls.Add(txtPT2);
            panel2.Controls.Add(txtPT1);
            panel2.Controls.Add(txtCT2);
            panel2.Controls.Add(txtCT1);
            panel2.Controls.Add(label7);
            panel2.Controls.Add(label6);
            panel2.Controls.Add(label3);
            panel2.Controls.Add(label4);
            panel2.Controls.Add(lbPT);
            panel2.Controls.Add(label2);
            panel2.Controls.Add(label1);
            panel2.Controls.Add(lbCT);
            panel2.Controls.Add(btnExport);
            panel2.Controls.Add(btnReadMeter);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Margin = new Padding(3, 4, 3, 4);
            panel2.Name = "panel2";
            panel2.Size = new Size(710, 55);
            panel2.TabIndex = 0;

            txtPT2.Location = new Point(586, 52);
            txtPT2.Margin = new Padding(3, 4, 3, 4);
            txtPT2.Name = "txtPT2";
            txtPT2.ReadOnly = true;
            txtPT2.Size = new Size(81, 23);
            txtPT2.TabIndex = 124;
            txtPT2.Visible = false;

            txtPT1.Location = new Point(449, 52);
            txtPT1.Margin = new Padding(3, 4, 3, 4);
            txtPT1.Name = "txtPT1";
            txtPT1.ReadOnly = true;
            txtPT1.Size = new Size(81, 23);
            txtPT1.TabIndex = 123;
            txtPT1.Visible = false;

            txtCT2.Location = new Point(586, 11);
            txtCT2.Margin = new Padding(3, 4, 3, 4);
            txtCT2.Name = "txtCT2";
            txtCT2.ReadOnly = true;
            txtCT2.Size = new Size(81, 23);
            txtCT2.TabIndex = 122;
            txtCT2.Visible = false;

            txtCT1.Location = new Point(449, 11);
            txtCT1.Margin = new Padding(3, 4, 3, 4);
            txtCT1.Name = "txtCT1";
            txtCT1.ReadOnly = true;
            txtCT1.Size = new Size(81, 23);
            txtCT1.TabIndex = 121;
            txtCT1.Visible = false;

            label7.AutoSize = true;
            label7.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label7.Location = new Point(559, 51);
            label7.Name = "label7";
            label7.Size = new Size(17, 22);
            label7.TabIndex = 120;
            label7.Text = ":";
            label7.Visible = false;

            label6.AutoSize = true;
            label6.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label6.Location = new Point(559, 10);
            label6.Name = "label6";
            label6.Size = new Size(17, 22);
            label6.TabIndex = 119;
            label6.Text = ":";
            label6.Visible = false;

            label3.AutoSize = true;
            label3.Location = new Point(684, 58);
            label3.Name = "label3";
            label3.Size = new Size(16, 17);
            label3.TabIndex = 118;
            label3.Text = "V";
            label3.Visible = false;

            label4.AutoSize = true;
            label4.Location = new Point(538, 58);
            label4.Name = "label4";
            label4.Size = new Size(16, 17);
            label4.TabIndex = 117;
            label4.Text = "V";
            label4.Visible = false;

            lbPT.AutoSize = true;
            lbPT.Location = new Point(405, 58);
            lbPT.Name = "lbPT";
            lbPT.Size = new Size(22, 17);
            lbPT.TabIndex = 116;
            lbPT.Text = "PT";
            lbPT.Visible = false;

            label2.AutoSize = true;
            label2.Location = new Point(684, 17);
            label2.Name = "label2";
            label2.Size = new Size(16, 17);
            label2.TabIndex = 115;
            label2.Text = "A";
            label2.Visible = false;

            label1.AutoSize = true;
            label1.Location = new Point(538, 17);
            label1.Name = "label1";
            label1.Size = new Size(16, 17);
            label1.TabIndex = 114;
            label1.Text = "A";
            label1.Visible = false;

            lbCT.AutoSize = true;
            lbCT.Location = new Point(405, 17);
            lbCT.Name = "lbCT";
            lbCT.Size = new Size(23, 17);
            lbCT.TabIndex = 113;
            lbCT.Text = "CT";
            lbCT.Visible = false;

            btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            btnExport.Location = new Point(134, 9);
            btnExport.Margin = new Padding(3, 4, 3, 4);
            btnExport.Name = "btnExport";
            btnExport.Size = new Size(113, 37);
            btnExport.TabIndex = 22;
            btnExport.Text = "导 出";
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += new EventHandler(btnExport_Click);

            btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            btnReadMeter.Location = new Point(14, 9);
            btnReadMeter.Margin = new Padding(3, 4, 3, 4);
            btnReadMeter.Name = "btnReadMeter";
            btnReadMeter.Size = new Size(113, 37);
            btnReadMeter.TabIndex = 21;
            btnReadMeter.Text = "抄表";
            btnReadMeter.UseVisualStyleBackColor = true;
            btnReadMeter.Click += new EventHandler(btnReadMeter_Click);

            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { menuSelect, menuClear, toolStripMenuItem1, menuSelectAll, menuClearAll });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new Size(125, 98);

            menuSelect.Name = "menuSelect";
            menuSelect.Size = new Size(124, 22);
            menuSelect.Text = "选择当前";
            menuSelect.Click += new EventHandler(menuSelect_Click);

            menuClear.Name = "menuClear";
            menuClear.Size = new Size(124, 22);
            menuClear.Text = "清除当前";
            menuClear.Click += new EventHandler(menuClear_Click);

            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(121, 6);

            menuSelectAll.Name = "menuSelectAll";
            menuSelectAll.Size = new Size(124, 22);
            menuSelectAll.Text = "选择所有";
            menuSelectAll.Click += new EventHandler(menuSelectAll_Click);

            menuClearAll.Name = "menuClearAll";
            menuClearAll.Size = new Size(124, 22);
            menuClearAll.Text = "清除所有";
            menuClearAll.Click += new EventHandler(menuClearAll_Click);

            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "DataReadout";
            this.Size = new Size(710, 569);
            this.Load += new EventHandler(DataReadout_Load);
            panel1.ResumeLayout(false);
            panel3.ResumeLayout(false);
            ((ISupportInitialize)dataGridView1).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
