/*
 * Reads demand data from an electricity meter over a serial link and shows it in a grid, with an
 * Excel export. On load, ReadEnergy_Load applies fonts and language, takes the meter type from
 * sys.cfg and builds the grid columns. A Read click does the following in order: it reloads the
 * COM and meter settings, performs the handshake, and reads the CT/PT record. It then reads four
 * demand groups. For each group, a 252 read lists the entries, and createColumns turns them into
 * rows. A 254 read then returns the values, and ShowDataEx or ShowData writes them into those rows
 * by row offset. Whatever happens, the meter is reset and the port closed at the end.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Protocol;
using IniFiles;
using Database;
using PRIRALIO.Properties;

namespace PRIRALIO.CN8N503
{
	/// <summary>
	/// 需量数据.
	/// </summary>
	public class ReadDemand : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Every log call in btnReadMeter_Click casts this back to Main_CN8N503. The cast holds
        /// because the constructor is the only place that assigns this field, and its parameter has
        /// that type.
        /// </summary>
        private Form main;

        #region 窗体上的控件
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnReadMeter;
        /// <summary>
        /// These four read-only boxes are hidden by InitializeComponent. btnReadMeter_Click still
        /// writes the meter's CT and PT values into them as text and computes CT_Value and PT_Value
        /// from that text.
        /// </summary>
        private System.Windows.Forms.TextBox txtPT2;
        private System.Windows.Forms.TextBox txtPT1;
        private System.Windows.Forms.TextBox txtCT2;
        private System.Windows.Forms.TextBox txtCT1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbPT;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbCT;
        #endregion

        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Runs the DataPackList queries in LoadDataInGrid and createColumns. It is created with
        /// DatabaseFunc.Kind when the control is constructed.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Shows the error dialog after a failed handshake. The dialog text is the language lookup
        /// of the handshake's returned key.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Translates keys for the button captions, column headers, log lines and row explanations.
        /// </summary>
        private Language lang = new Language();

        /// <summary>
        /// Filled once in ReadEnergy_Load. MeterProtocol is derived from it there and picks the
        /// Protocol used by every read.
        /// </summary>
        private string MeterKind = "";
        private int MeterProtocol = 0;

        private bool stop = false;
        /// <summary>
        /// Recomputed from the StandardOBIS config key on every Read click.
        /// </summary>
        private bool b_stand_obis = true;

        /// <summary>
        /// Primary-to-secondary ratios. They stay 0 until a CT/PT reply has been parsed, and each
        /// successful read recomputes them.
        /// </summary>
        private decimal CT_Value = 0;
        private decimal PT_Value = 0;

		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The main form is kept as a Form but is cast back to Main_CN8N503 for logging. When
        /// canread is false, the Read button is disabled.
        /// </summary>
        public ReadDemand(Main_CN8N503 m, bool canread)
        {
            // This must run first because btnReadMeter is created inside InitializeComponent.
            // Setting Enabled before it would dereference a null field.
            InitializeComponent();

            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Applies the fonts and language, loads the meter type from sys.cfg, and builds the empty
        /// grid columns.
        /// </summary>
        private void ReadEnergy_Load(object sender, System.EventArgs e)
        {
            // sys.cfg is looked up in the application's startup folder. FontSettingHelper applies
            // the configured fonts to this control and its children.
            IniFiles.IniFiles file = new IniFiles.IniFiles();
            file.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(file, this);

            GetLocalLanguage();

            // MeterKind and the protocol number are read only at load. The COM settings, by
            // contrast, are re-read on every Read click.
            MeterKind = file.ReadStrValue("Config", "MeterKind", "");
            // The protocol number is looked up from the meter type. An empty MeterKind is passed
            // to the lookup as an empty string.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            // Columns are built once here. A Read click clears only rows, so these columns and
            // their names persist across reads.
            CreatGrid_DLMS();
        }

        /// <summary>
        /// Only the control's Text and the two button captions are set here. Column headers get
        /// their translations in CreatGrid_DLMS.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("DemandData");

            btnExport.Text = lang.GetLanguage("Export");
            btnReadMeter.Text = lang.GetLanguage("Read");
        }

        /// <summary>
        /// Builds seven text columns. Their Name values (Index, Obis, Explain, Unit, Scaler,
        /// ReturnData, ItemOrder) are the keys that LoadDataInGrid, createColumns, ShowData and
        /// ShowDataEx use to reach cells, so renaming one breaks those lookups.
        /// </summary>
        private void CreatGrid_DLMS()
        {
            // Clearing the data source before the columns lets the grid be rebuilt without
            // leftover bound columns.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();

            DataGridViewTextBoxColumn c0_IndexNo = new DataGridViewTextBoxColumn();
            c0_IndexNo.HeaderText = lang.GetLanguage("Index");
            c0_IndexNo.Name = "Index";
            dataGridView1.Columns.Add(c0_IndexNo);

            DataGridViewTextBoxColumn c3_Obis = new DataGridViewTextBoxColumn();
            c3_Obis.HeaderText = lang.GetLanguage("OBIS");
            c3_Obis.Name = "Obis";
            dataGridView1.Columns.Add(c3_Obis);
            // The OBIS column is shown only when the switch is "on", compared case-insensitively.
            if (FormatData.strOBISSwitch.ToLower() != "on") c3_Obis.Visible = false;

            DataGridViewTextBoxColumn c2_DataExplain = new DataGridViewTextBoxColumn();
            c2_DataExplain.HeaderText = lang.GetLanguage("DataExplain");
            c2_DataExplain.Name = "Explain";
            c2_DataExplain.Width = 350;
            dataGridView1.Columns.Add(c2_DataExplain);

            // Unit and Scaler are hidden, but they carry the per-row unit and power-of-ten scaler
            // that the display methods read before writing ReturnData.
            DataGridViewTextBoxColumn c4_Unit = new DataGridViewTextBoxColumn();
            c4_Unit.HeaderText = "Unit";
            c4_Unit.Name = "Unit";
            c4_Unit.Visible = false;
            dataGridView1.Columns.Add(c4_Unit);

            DataGridViewTextBoxColumn c4_Scaler = new DataGridViewTextBoxColumn();
            c4_Scaler.HeaderText = "Scaler";
            c4_Scaler.Name = "Scaler";
            c4_Scaler.Visible = false;
            dataGridView1.Columns.Add(c4_Scaler);

            // The only column the display methods fill with formatted values.
            DataGridViewTextBoxColumn c1_ReturnData = new DataGridViewTextBoxColumn();
            c1_ReturnData.HeaderText = lang.GetLanguage("Data");
            c1_ReturnData.Name = "ReturnData";
            c1_ReturnData.Width = 200;
            dataGridView1.Columns.Add(c1_ReturnData);

            dataGridView1.AutoGenerateColumns = false;

            DataGridViewTextBoxColumn c4_ItemOrder = new DataGridViewTextBoxColumn();
            c4_ItemOrder.HeaderText = lang.GetLanguage("ItemOrder");
            c4_ItemOrder.Name = "ItemOrder";
            c4_ItemOrder.Visible = false;
            dataGridView1.Columns.Add(c4_ItemOrder);

            dataGridView1.AutoGenerateColumns = false;
            // Values are written by row position, so rows must keep the order in which they were
            // created.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        #region 放入表格数据
        /// <summary>
        /// Fills rows straight from the DataPackList table rather than from a meter reply. Rows.Add
        /// appends, while cells are addressed by i from 0, so the grid is expected to be empty when
        /// this runs.
        /// </summary>
        private void LoadDataInGrid()
        {
            // Only group B items with ItemOrder 1 to 126 are loaded, in ItemOrder order. Index
            // numbers start at 1.
            string sql = "Select * From DataPackList Where GroupCode='B' and ItemOrder between 1 and 126 Order by ItemOrder";
            DataTable tab = database.GetTable(sql);

            int i = 0;
            string sHead = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);

            foreach (DataRow dr in tab.Rows)
            {
                dataGridView1.Rows.Add();

                // Index is stored as text here, but createColumns stores it as an int.
                dataGridView1.Rows[i].Cells["Index"].Value = (i + 1).ToString();
                // This uses the same language key format as createColumns, so both paths show the
                // same text.
                dataGridView1.Rows[i].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Demand" + dr["ItemOrder"].ToString());
                dataGridView1.Rows[i].Cells["Unit"].Value = dr["Unit"].ToString(); ;
                dataGridView1.Rows[i].Cells["Scaler"].Value = dr["Scaler"].ToString();
                dataGridView1.Rows[i].Cells["ItemOrder"].Value = dr["ItemOrder"].ToString();
                dataGridView1.Rows[i].Cells["Obis"].Value = dr["OBIS"].ToString();

                i++;
            }
        }
        #endregion

        /// <summary>
        /// Marks the Select cell of every highlighted row; menuClear_Click sets the same cells back
        /// to false.
        /// </summary>
        private void menuSelect_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = true;
            }
        }

        private void menuClear_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Only visible rows are touched, so hidden rows keep their current Select value.
        /// </summary>
        private void menuSelectAll_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                if (dr.Visible) dr.Cells["Select"].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                if (dr.Visible) dr.Cells["Select"].Value = false;
            }
        }

        //以发送每一条指令的方式来抄表.
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            // The grid must start empty because nCount starts at 0 and createColumns only appends.
            // Stale rows would shift every value onto the wrong row.
            dataGridView1.Rows.Clear();
            dataGridView1.Refresh();

            // The config is re-read on each click, so edits to sys.cfg take effect on the next
            // read without reloading the control.
            IniFiles.IniFiles file = new IniFiles.IniFiles();
            file.IniFileName = Application.StartupPath + "\\sys.cfg";

            // The match is case-insensitive and by substring, so any value containing "true" turns
            // this on.
            b_stand_obis = (file.ReadStrValue("Config", "StandardOBIS", "").ToLower().Contains("true")) ? true : false;

            // When the key is missing, the port defaults to COM1, and the baud rate below defaults
            // to 1200.
            string stCom = file.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try. A non-numeric config value throws here, before
            // the port is set and without a log line.
            int nBaudRate = Convert.ToInt32(file.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleeppingTime = Convert.ToInt32(file.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaittingTime = Convert.ToInt32(file.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoopTimes = Convert.ToUInt32(file.ReadStrValue("Config", "LoopNums", "1"));
            // The stop flag is cleared at the start of each read. btnStop_Click is what sets it.
            stop = false;

            Protocol.Protocol pro = new Protocol.Protocol(MeterProtocol);
            // Convert.ToBoolean accepts "True" or "False" in any case. Any other text throws a
            // FormatException here, outside the try, so the port is not touched and nothing is
            // logged.
            pro.RS485 = (Convert.ToBoolean(file.ReadStrValue("COM", "RS485", "False")));

            string sMeterNo = file.ReadStrValue("Config", "MeterNo", "");
            string sPriAddr = file.ReadStrValue("Config", "PriAddr", "17");
            // An empty MeterAddr becomes "00" after the padding below.
            string sMeterPostion = file.ReadStrValue("Config", "MeterAddr", "");
            string sPwd = file.ReadStrValue("Config", "Password", "");

            pro.SetCom(stCom, nBaudRate);
            // Short addresses are left-padded to two digits, for example "5" to "05". Longer
            // values are passed unchanged.
            pro.SetPara(sPriAddr.PadLeft(2, '0'), sMeterPostion.PadLeft(2, '0'), sMeterNo);
            pro.Password = sPwd;
            pro.EK = null;
            pro.SleeppingTime = nSleeppingTime;
            pro.WaittingTime = nWaittingTime;

            // Receives the handshake's message key, which is translated for the error dialog on
            // failure.
            string infor = "";
            // Converts each dotted OBIS string below into the form placed inside a command.
            FormatData fm = new FormatData();

            // An exception in any group stops all later groups. Only its message is logged.
            try
            {
                // The wait cursor is set inside the try, so the finally block restores it on every
                // exit path.
                this.Cursor = Cursors.WaitCursor;

                //进行通讯连接
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A return here still runs the finally block, so the meter is reset, the port is
                // closed and the cursor is restored. The grid stays empty.
                if (!pro.ShakingHand(ref infor))
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(infor));
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sCode = string.Empty;
                string sCmd = string.Empty;

                //获取CT/PT.
                sCode = "0.0.128.138.0.255";
                sCode = fm.OBISToString(sCode);
                // Every request in this method uses the same framing: "0001", then the converted
                // OBIS, then "0200".
                sCmd = "0001" + sCode + "0200";
                pro.MeterCmd = sCmd;
                // Read sends MeterCmd and returns the reply as hex text. The checks below treat
                // null or empty as a failed read.
                sCode = pro.Read();
                // Without the CT/PT reply no demand group is read. The finally block still resets
                // the meter and closes the port.
                if (sCode == "" || sCode == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    return;
                }
                else
                {
                    int nCount;
                    // The first 4 hex characters of the reply are skipped. The rest is read as
                    // fixed-width hex fields: 8 for the CT primary, 4 for the CT secondary in
                    // tenths, 8 for the PT primary, and 4 for the PT secondary in tenths. For
                    // example, a secondary field of "0032" is 50, shown as 5.
                    string rsp = sCode.Substring(4);
                    // A reply shorter than 28 hex characters makes Substring throw. The catch then
                    // logs the message and no demand group is read. For example, "00000064" gives
                    // a CT primary of 100.
                    txtCT1.Text = Convert.ToInt32(rsp.Substring(0, 8), 16).ToString();
                    txtCT2.Text = ((decimal)(Convert.ToInt32(rsp.Substring(8, 4), 16) / 10.0)).ToString();
                    txtPT1.Text = Convert.ToInt32(rsp.Substring(12, 8), 16).ToString();
                    txtPT2.Text = ((decimal)(Convert.ToInt32(rsp.Substring(20, 4), 16) / 10.0)).ToString();

                    // A zero from the meter is shown as 1, so the ratio below stays defined.
                    txtCT1.Text = txtCT1.Text == "0" ? "1" : txtCT1.Text;
                    txtCT2.Text = txtCT2.Text == "0" ? "1" : txtCT2.Text;
                    txtPT1.Text = txtPT1.Text == "0" ? "1" : txtPT1.Text;
                    txtPT2.Text = txtPT2.Text == "0" ? "1" : txtPT2.Text;

                    // The zero-to-one substitutions above keep these divisions from ever dividing
                    // by zero; for example, a primary of 100 and a secondary of 5 give a ratio of
                    // 20.
                    CT_Value = Convert.ToDecimal(txtCT1.Text) / Convert.ToDecimal(txtCT2.Text);
                    PT_Value = Convert.ToDecimal(txtPT1.Text) / Convert.ToDecimal(txtPT2.Text);

                    #region 有功
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Active") + "......");

                    // Active demand entries: the 252 read gives the entry list, and the 254 read
                    // gives the values.
                    sCode = "1.0.1.6.0.252";
                    sCode = fm.OBISToString(sCode);
                    sCmd = "0001" + sCode + "0200";
                    pro.MeterCmd = sCmd;
                    sCode = pro.Read();
                    // The first group writes from row 0 because the grid was cleared. Later groups
                    // take their offset from the current row count rather than from this running
                    // sum, so a skipped group leaves no gap.
                    nCount = 0;
                    // An empty reply or exactly "0100" skips this whole group: its 254 read is not
                    // sent and no rows are added. The 252 read supplies the row layout and the 254
                    // read supplies the values, so this order must not change.
                    if (sCode != null && sCode != string.Empty && sCode != "0100")
                    {
                        // Appends one row per listed entry and returns how many were added.
                        int t1 = createColumns(sCode);

                        sCode = "1.0.1.6.0.254";
                        sCode = fm.OBISToString(sCode);
                        sCmd = "0001" + sCode + "0200";
                        pro.MeterCmd = sCmd;
                        sCode = pro.Read();

                        // If the 254 read comes back empty, the rows from the 252 read remain with
                        // empty ReturnData and a failure is logged.
                        if (sCode != null && sCode != string.Empty)
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                            // ShowDataEx writes into rows from nCount onward. nCount must
                            // therefore equal the number of rows added by the groups before this
                            // one.
                            ShowDataEx(sCode, nCount);
                            nCount = nCount + t1;
                            // Moves the current cell to the last row so the grid scrolls to the
                            // newest results.
                            dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                        }
                        else ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    }
                    #endregion

                    #region 无功
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Reactive") + "......");

                    sCode = "1.0.3.6.0.252";
                    sCode = fm.OBISToString(sCode);
                    sCmd = "0001" + sCode + "0200";
                    pro.MeterCmd = sCmd;
                    sCode = pro.Read();
                    if (sCode != null && sCode != string.Empty && sCode != "0100")
                    {
                        // The row count is captured before createColumns appends, so it points at
                        // this group's first new row. For example, if the active group added 3
                        // rows, reactive values start at row 3.
                        nCount = dataGridView1.Rows.Count;
                        int t1 = createColumns(sCode);

                        sCode = "1.0.3.6.0.254";
                        sCode = fm.OBISToString(sCode);
                        sCmd = "0001" + sCode + "0200";
                        pro.MeterCmd = sCmd;
                        sCode = pro.Read();

                        if (sCode != null && sCode != string.Empty)
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                            ShowDataEx(sCode, nCount);
                            nCount = nCount + t1;
                            dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                        }
                        else ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    }
                    #endregion

                    #region 视在
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Apparent") + "......");

                    // Apparent demand follows the same two-read pattern, with its offset taken
                    // from the current row count.
                    sCode = "1.0.9.6.0.252";
                    sCode = fm.OBISToString(sCode);
                    sCmd = "0001" + sCode + "0200";
                    pro.MeterCmd = sCmd;
                    sCode = pro.Read();
                    if (sCode != null && sCode != string.Empty && sCode != "0100")
                    {
                        nCount = dataGridView1.Rows.Count;
                        int t1 = createColumns(sCode);

                        sCode = "1.0.9.6.0.254";
                        sCode = fm.OBISToString(sCode);
                        sCmd = "0001" + sCode + "0200";
                        pro.MeterCmd = sCmd;
                        sCode = pro.Read();

                        if (sCode != null && sCode != string.Empty)
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                            ShowDataEx(sCode, nCount);
                            nCount = nCount + t1;
                            dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                        }
                        else ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    }
                    #endregion

                    #region 总功率因素
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Total") + "......");

                    // The total power-factor group uses OBIS quantity 1.2 instead of 1.6, and its
                    // values are shown through ShowData.
                    sCode = "1.0.1.2.0.252";
                    sCode = fm.OBISToString(sCode);
                    sCmd = "0001" + sCode + "0200";
                    pro.MeterCmd = sCmd;
                    sCode = pro.Read();
                    if (sCode != null && sCode != string.Empty && sCode != "0100")
                    {
                        nCount = dataGridView1.Rows.Count;
                        int t1 = createColumns(sCode);

                        sCode = "1.0.1.2.0.254";
                        sCode = fm.OBISToString(sCode);
                        sCmd = "0001" + sCode + "0200";
                        pro.MeterCmd = sCmd;
                        sCode = pro.Read();

                        if (sCode != null && sCode != string.Empty)
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                            // The power-factor group is decoded with ShowData, which parses
                            // through GetDetailData_DLMS, rather than with ShowDataEx.
                            ShowData(sCode, nCount);
                            nCount = nCount + t1;
                            dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                        }
                        else ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                // This runs after success, after the early returns and after a caught exception.
                // The meter is reset before the port is closed.
                pro.ResetMeter();
                pro.CloseCom();

                this.Cursor = Cursors.Default;
            }
        }

        //创建列表列
        private int createColumns(string data)
        {
            // Converts each entry's six hex characters into dotted OBIS text.
            FormatData fm = new FormatData();
            // The two hex characters at offset 2 give the entry count. After the first 4
            // characters are dropped, each entry takes 16 hex characters, and characters 8 to 13
            // of each entry become the middle of the OBIS code. For example, "xx03…" means three
            // entries and three new rows.
            int l = Convert.ToInt32(data.Substring(2, 2), 16);
            data = data.Substring(4);
            for (int i = 0; i < l; i++)
            {
                // This key must match the DataPackList OBIS format exactly, with the "1-0:" prefix
                // and ".255" suffix, or the row falls to the else branch.
                string obis = "1-0:" + fm.StringToOBIS(data.Substring(8, 6)) + ".255";
                // Single quotes are doubled so the OBIS text stays inside the SQL string literal.
                string sql = string.Format("Select * From DataPackList Where GroupCode='B' and OBIS='{0}'", obis.Replace("'", "''"));
                // One query runs per entry. A null or empty result sends the entry to the else
                // branch.
                DataTable tab = database.GetTable(sql);
                if (tab != null && tab.Rows.Count > 0)
                {
                    // Rows.Add(1) appends a single row, so Rows.Count - 1 is the new row's index
                    // in every line below.
                    dataGridView1.Rows.Add(1);
                    // Index is 1-based because it is read after the row is added.
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Index"].Value = dataGridView1.Rows.Count;
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Demand" + tab.Rows[0]["ItemOrder"].ToString());
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = tab.Rows[0]["Unit"].ToString();
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = tab.Rows[0]["Scaler"].ToString();
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = tab.Rows[0]["ItemOrder"].ToString();
                    // The Obis cell drops everything up to the ':' and every ".255". A stored OBIS
                    // without ':' would make Split(':')[1] throw and end the read through the
                    // catch.
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = tab.Rows[0]["OBIS"].ToString().Split(':')[1].Replace(".255", "");
                }
                else
                {
                    // Unknown entries still get a row, so the row count matches the value count in
                    // the 254 reply.
                    dataGridView1.Rows.Add(1);
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Index"].Value = dataGridView1.Rows.Count;
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = "";
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = "";
                    // Scaler "0" lets ShowData/ShowDataEx still parse the cell and show the raw
                    // value unscaled. The empty Unit sends the value to the default branch.
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = "0";
                    // ItemOrder 0 marks an entry that has no DataPackList match.
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = 0;
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = obis.Split(':')[1].Replace(".255", "");
                }
                // Advances to the next 16-character entry.
                data = data.Substring(16);
            }

            dataGridView1.Refresh();
            // Returns the number of rows appended. The caller adds it to its row offset so the
            // next group's values land on that group's rows.
            return l;
        }

        //显示数据
        private void ShowData(string data, int offset)
        {
            // GetDetailData_DLMS returns comma-separated items. Each item is split on '&' into the
            // raw integer and an optional second part, which is shown after "--".
            string buf = string.Empty;
            FormatData fm = new FormatData();
            buf = fm.GetDetailData_DLMS(data);

            string[] bufArray = buf.Split(',');
            for (int i = 0; i < bufArray.Length; i++)
            {
                // The loop stops once the meter returns more values than there are rows after the
                // offset, so extra values are dropped.
                if ((i + offset) >= dataGridView1.Rows.Count) return;
                // The Scaler cell must hold integer text. createColumns writes "0" for unmatched
                // entries so this conversion still succeeds.
                Int16 nScale = Convert.ToInt16(dataGridView1.Rows[i + offset].Cells["Scaler"].Value.ToString());
                string sUnit = dataGridView1.Rows[i + offset].Cells["Unit"].Value.ToString();
                string sVal = string.Empty;

                string[] sData = bufArray[i].Split('&');
                // The displayed value is raw × 10^scaler; for example, 12345 with scaler -1 gives
                // 1234.5.
                sVal = ((Convert.ToInt64(sData[0])) * Math.Pow(10, nScale)).ToString();
                // The unit is trimmed before matching. Both "w" and "W" count as power, so both
                // get the kilo conversion.
                switch (sUnit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        // For example, raw 12345 with scaler 0 and unit "W" is divided by 1000 and
                        // shown as 12.345 followed by " kW".
                        sUnit = " k" + sUnit.Trim();

                        if (sData.Length > 1)
                            sVal = (Convert.ToDecimal(sVal) / 1000.000M).ToString() + sUnit + "--" + sData[1].Replace(":255", "");
                        else
                            sVal = (Convert.ToDecimal(sVal) / 1000.000M).ToString() + sUnit;
                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = sVal;
                        break;
                    default:
                        // An empty unit still adds the separating space, so values such as power
                        // factor end with a trailing space.
                        if (sData.Length > 1)
                            sVal = sVal + " " + sUnit + "--" + sData[1];
                        else
                            sVal = sVal + " " + sUnit;
                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = sVal;
                        break;
                }
            }
        }

        //显示数据
        private void ShowDataEx(string data, int offset)
        {
            string buf = string.Empty;
            FormatData fm = new FormatData();
            // Values are parsed with GetDetailData_DLMS_MD and written to the rows starting at
            // offset, in order.
            buf = fm.GetDetailData_DLMS_MD(data);

            string[] bufArray = buf.Split(',');
            for (int i = 0; i < bufArray.Length; i++)
            {
                // Unlike ShowData, there is no bounds check here. If the reply holds more values
                // than there are rows after the offset, Rows[i + offset] throws, and
                // btnReadMeter_Click's catch skips every later group.
                Int16 nScale = Convert.ToInt16(dataGridView1.Rows[i + offset].Cells["Scaler"].Value.ToString());
                string sUnit = dataGridView1.Rows[i + offset].Cells["Unit"].Value.ToString();
                string sVal = string.Empty;

                string[] sData = bufArray[i].Split('&');
                // The same scaling rule as ShowData applies: raw × 10^scaler, then ÷1000 with a
                // "k" prefix for power and energy units.
                sVal = ((Convert.ToInt64(sData[0])) * Math.Pow(10, nScale)).ToString();
                switch (sUnit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        sUnit = " k" + sUnit.Trim();

                        if (sData.Length > 1)
                            sVal = (Convert.ToDecimal(sVal) / 1000.000M).ToString() + sUnit + "--" + sData[1].Replace(":255", "");
                        else
                            sVal = (Convert.ToDecimal(sVal) / 1000.000M).ToString() + sUnit;
                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = sVal;
                        break;
                    default:
                        if (sData.Length > 1)
                            sVal = sVal + " " + sUnit + "--" + sData[1];
                        else
                            sVal = sVal + " " + sUnit;
                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = sVal;
                        break;
                }
            }
        }

        private void btnStop_Click(object sender, System.EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// The cursor is restored even if the export throws. The exception itself is not caught
        /// here.
        /// </summary>
        private void btnExport_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // SaveToExcel receives the grid itself, so it exports whatever rows and values the
                // last read left in it.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only non-null when the designer created container-owned components.
            // Child controls are disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtPT2 = new System.Windows.Forms.TextBox();
            this.txtPT1 = new System.Windows.Forms.TextBox();
            this.txtCT2 = new System.Windows.Forms.TextBox();
            this.txtCT1 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbPT = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbCT = new System.Windows.Forms.Label();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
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
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeight = 22;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.NullValue = "1212";
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(710, 514);
            this.dataGridView1.TabIndex = 105;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.txtPT2);
            this.panel2.Controls.Add(this.txtPT1);
            this.panel2.Controls.Add(this.txtCT2);
            this.panel2.Controls.Add(this.txtCT1);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.lbPT);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.lbCT);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(710, 55);
            this.panel2.TabIndex = 0;
            // 
            // txtPT2
            // 
            this.txtPT2.Location = new System.Drawing.Point(590, 58);
            this.txtPT2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPT2.Name = "txtPT2";
            this.txtPT2.ReadOnly = true;
            this.txtPT2.Size = new System.Drawing.Size(81, 23);
            this.txtPT2.TabIndex = 124;
            this.txtPT2.Visible = false;
            // 
            // txtPT1
            // 
            this.txtPT1.Location = new System.Drawing.Point(454, 58);
            this.txtPT1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPT1.Name = "txtPT1";
            this.txtPT1.ReadOnly = true;
            this.txtPT1.Size = new System.Drawing.Size(81, 23);
            this.txtPT1.TabIndex = 123;
            this.txtPT1.Visible = false;
            // 
            // txtCT2
            // 
            this.txtCT2.Location = new System.Drawing.Point(590, 17);
            this.txtCT2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCT2.Name = "txtCT2";
            this.txtCT2.ReadOnly = true;
            this.txtCT2.Size = new System.Drawing.Size(81, 23);
            this.txtCT2.TabIndex = 122;
            this.txtCT2.Visible = false;
            // 
            // txtCT1
            // 
            this.txtCT1.Location = new System.Drawing.Point(454, 17);
            this.txtCT1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCT1.Name = "txtCT1";
            this.txtCT1.ReadOnly = true;
            this.txtCT1.Size = new System.Drawing.Size(81, 23);
            this.txtCT1.TabIndex = 121;
            this.txtCT1.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(563, 57);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 22);
            this.label7.TabIndex = 120;
            this.label7.Text = ":";
            this.label7.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(563, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 22);
            this.label6.TabIndex = 119;
            this.label6.Text = ":";
            this.label6.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(688, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(16, 17);
            this.label3.TabIndex = 118;
            this.label3.Text = "V";
            this.label3.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(542, 64);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 17);
            this.label4.TabIndex = 117;
            this.label4.Text = "V";
            this.label4.Visible = false;
            // 
            // lbPT
            // 
            this.lbPT.AutoSize = true;
            this.lbPT.Location = new System.Drawing.Point(409, 64);
            this.lbPT.Name = "lbPT";
            this.lbPT.Size = new System.Drawing.Size(22, 17);
            this.lbPT.TabIndex = 116;
            this.lbPT.Text = "PT";
            this.lbPT.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(688, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 17);
            this.label2.TabIndex = 115;
            this.label2.Text = "A";
            this.label2.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(542, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 17);
            this.label1.TabIndex = 114;
            this.label1.Text = "A";
            this.label1.Visible = false;
            // 
            // lbCT
            // 
            this.lbCT.AutoSize = true;
            this.lbCT.Location = new System.Drawing.Point(409, 23);
            this.lbCT.Name = "lbCT";
            this.lbCT.Size = new System.Drawing.Size(23, 17);
            this.lbCT.TabIndex = 113;
            this.lbCT.Text = "CT";
            this.lbCT.Visible = false;
            // 
            // btnExport
            // 
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(130, 11);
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
            // ReadDemand
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ReadDemand";
            this.Size = new System.Drawing.Size(710, 569);
            this.Load += new System.EventHandler(this.ReadEnergy_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
