/*
 * Reads demand data from a meter over a serial link and shows it in a read-only grid that can be
 * exported to Excel. On load the control reads sys.cfg for font settings and the meter kind, maps
 * the kind to a protocol number and builds fixed grid columns. A read click opens the port,
 * handshakes and reads CT and PT values. Then, for each of four demand groups, it reads a list
 * reply whose entries become grid rows (createRows) and a second reply whose values fill those
 * rows (ShowDataEx or ShowData). Values are placed by row position, so a running offset links each
 * group's values to the rows created for it.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;

namespace PRIRALIO.VALRARA
{
    public partial class ReadDemand : UserControl
    {
        Form main;
        /// <summary>
        /// DataTable held by the control; none of the shown methods fill or read it.
        /// </summary>
        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Database access of the kind set in DatabaseFunc.Kind; createRows and LoadDataInGrid look
        /// up DataPackList rows through it.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        string MeterKind = "";
        /// <summary>
        /// Set once in ReadEnergy_Load from the configured meter kind and passed to every Protocol
        /// built for a read, so it must be loaded before a read click.
        /// </summary>
        int MeterProtocol = 0;//规约
        /// <summary>
        /// Raised by btnStop_Click and reset to false at the start of each read.
        /// </summary>
        bool stop = false;
        bool b_stand_obis = true;
        /// <summary>
        /// Ratios computed from the CT and PT fields during a read as first field divided by second
        /// field.
        /// </summary>
        decimal CT_Value = 0;
        decimal PT_Value = 0;
        /// <summary>
        /// canread decides whether the read button starts enabled; export stays available either
        /// way.
        /// </summary>
        public ReadDemand(Main_VALRARA m, bool canread)
        {
            // Must run before the read button is touched, because InitializeComponent creates it.
            InitializeComponent();
            // Stored as a Form, but it is always a Main_VALRARA, so the casts used for logging
            // hold.
            main = m;
            btnReadMeter.Enabled = canread;
        }
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // The settings file sits next to the executable, and btnReadMeter_Click reads the same
            // file again on each click.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // The font is applied first, then the texts, then the meter kind, and the grid is
            // built last, so column headers use the loaded language.
            FontSettingHelper.FontSettings(ini, this);
            //--
            GetLocalLanguage();
            //--
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            //--
            MeterProtocol=Database.DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            //--
            CreatGrid_DLMS();
        }
        /// <summary>
        /// 通过多语言配置文件得到当前要显示的语言
        /// </summary>
        void GetLocalLanguage()
        {
            //窗体标题
            this.Text = lang.GetLanguage("DemandData");
            //菜单
            btnExport.Text = lang.GetLanguage("Export");
            // Each text is looked up by key, so a key missing from the language file shows
            // whatever Language returns for it.
            btnReadMeter.Text = lang.GetLanguage("Read");
        }
        /// <summary>
        /// 横向排列
        /// </summary>
        void CreatGrid_DLMS()
        {
            // The binding is dropped and the columns cleared so that a rebuild starts from an
            // empty grid that is filled by hand.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();
            //---序号
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            // Column names such as "Index" are the keys every fill method uses to reach cells, so
            // renaming one here breaks createRows, ShowData and ShowDataEx.
            col.HeaderText = lang.GetLanguage("Index");
            col.Name = "Index";
            dataGridView1.Columns.Add(col);
            //---OBIS编码
            DataGridViewTextBoxColumn obis = new DataGridViewTextBoxColumn();
            obis.HeaderText = lang.GetLanguage("OBIS");
            obis.Name = "Obis";
            dataGridView1.Columns.Add(obis);
            // The OBIS column is shown only when FormatData.strOBISSwitch equals "on" in any
            // letter case; it is still filled either way.
            if (FormatData.strOBISSwitch.ToLower() != "on") obis.Visible = false;
            //---数据项
            DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
            col2.HeaderText = lang.GetLanguage("DataExplain");
            col2.Name = "Explain";
            col2.Width = 350;
            dataGridView1.Columns.Add(col2);
            //---单位
            DataGridViewTextBoxColumn col3 = new DataGridViewTextBoxColumn();
            col3.HeaderText = "Unit";
            col3.Name = "Unit";
            // Unit and Scaler stay hidden, yet ShowData and ShowDataEx read them to scale and
            // label each value, so every row needs both cells set.
            col3.Visible = false;
            dataGridView1.Columns.Add(col3);
            //---小数点
            DataGridViewTextBoxColumn col6 = new DataGridViewTextBoxColumn();
            col6.HeaderText = "Scaler";
            col6.Name = "Scaler";
            col6.Visible = false;
            dataGridView1.Columns.Add(col6);
            //---抄读的数据
            DataGridViewTextBoxColumn col4 = new DataGridViewTextBoxColumn();
            col4.HeaderText = lang.GetLanguage("Data");
            col4.Name = "ReturnData";
            col4.Width = 200;
            dataGridView1.Columns.Add(col4);

            //==
            dataGridView1.AutoGenerateColumns = false;//禁止自动添加列

            //--多项目排序
            DataGridViewTextBoxColumn orderBy = new DataGridViewTextBoxColumn();
            orderBy.HeaderText = lang.GetLanguage("ItemOrder");
            orderBy.Name = "ItemOrder";
            // Hidden column that holds the DataPackList item order of each row, or 0 for a row
            // with no database match.
            orderBy.Visible = false;
            dataGridView1.Columns.Add(orderBy);

            //==
            dataGridView1.AutoGenerateColumns = false;//禁止自动添加列
            // Sorting is turned off for every column because values are written to rows by
            // position (offset plus item index), and a re-sorted grid would put them on the wrong
            // rows.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }
        /// <summary>
        /// 从数据库中读取抄表需要显示的数据类型
        /// </summary>
        void LoadDataInGrid()
        {
            // Only group B items with ItemOrder from 1 to 126 are taken, in ItemOrder order, and
            // each one becomes one row.
            string sql = "Select * From DataPackList Where GroupCode='B' and ItemOrder between 1 and 126 Order by ItemOrder";
            DataTable tab = database.GetTable(sql);
            // i tracks the row just added, which works only while the grid starts empty.
            int i = 0;
            string cmdHead = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            foreach (DataRow r in tab.Rows)
            {
                dataGridView1.Rows.Add();
                dataGridView1.Rows[i].Cells["Index"].Value = (i + 1).ToString();
                // The description comes from the language file under "DataPackList_Demand"
                // followed by the item order, for example "DataPackList_Demand5" for item 5.
                dataGridView1.Rows[i].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Demand" + r["ItemOrder"].ToString());
                dataGridView1.Rows[i].Cells["Unit"].Value = r["Unit"].ToString();
                dataGridView1.Rows[i].Cells["Scaler"].Value = r["Scaler"].ToString();
                dataGridView1.Rows[i].Cells["ItemOrder"].Value = r["ItemOrder"].ToString();
                dataGridView1.Rows[i].Cells["Obis"].Value = r["OBIS"].ToString();
        
                ++i;
            }
        }

        /// <summary>
        /// Ticks the "Select" cell of each selected row; menuClear_Click below clears it in the
        /// same way.
        /// </summary>
        private void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView1.SelectedRows)
            {
                r.Cells["Select"].Value = true;
            }
        }

        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView1.SelectedRows)
            {
                r.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// The select-all and clear-all handlers skip hidden rows, so filtered-out rows keep their
        /// state.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                if (r.Visible) r.Cells["Select"].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                if (r.Visible) r.Cells["Select"].Value = false;
            }
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Every read starts from an empty grid, because createRows appends rows and the
            // offsets count from row 0.
            dataGridView1.Rows.Clear();
            dataGridView1.Refresh();
            //--
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Any value that contains "true" in any letter case turns this flag on; a missing key
            // gives "" and turns it off.
            b_stand_obis = (ini.ReadStrValue("Config", "StandardOBIS", "").ToLower().Contains("true") ? true : false);
            string port = ini.ReadStrValue("COM", "COM", "COM1");//得到端口号
            // These conversions run before the try block, so a non-numeric value in sys.cfg throws
            // out of the handler without reaching the finally cleanup.
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));//得到通信波特率
            int slptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));//通信与通信间隔时间
            int witime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));//等待数据超时
            uint loopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));//通信循环次数
            //--
            stop = false;
            Protocol.Protocol prot = new Protocol.Protocol(MeterProtocol);
            prot.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));//485通信
            //--
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pw = ini.ReadStrValue("Config", "Password", "");
            prot.SetCom(port, baudrate);
            // Addresses are padded to two characters, so a configured "7" is sent as "07"; the
            // default primary address is "17".
            prot.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            prot.Password = pw;
            // No EK is set on the protocol for this read.
            prot.EK = null;
            prot.SleeppingTime = slptime;
            prot.WaittingTime = witime;
            string rs = "";
            FormatData fd = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                //=========================
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the reason is logged and shown in a dialog, and the early
                // return still runs the finally block, which resets the meter and closes the port.
                if (!prot.ShakingHand(ref rs))
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(rs));
                    return;
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //============读取CT/PT==============
                string obisCode = string.Empty;
                string cmdString = string.Empty;
                obisCode = "0.0.128.138.0.255";
                obisCode = fd.OBISToString(obisCode);
                // Every request in this method has the same shape: "0001", then the OBIS code
                // converted by FormatData, then "0200".
                cmdString = "0001" + obisCode + "0200";
                prot.MeterCmd = cmdString;
                obisCode = prot.Read();
                // A missing CT/PT reply ends the read after only a log line, and no demand groups
                // are read.
                if (obisCode == "" || obisCode == null)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                    return;
                }
                // The first four characters of the reply are skipped, and the rest is read as
                // fixed hex fields: 8 chars for the first CT value, 4 chars for the second in
                // tenths, then the same two widths for PT. For example, "00000064" then "0032"
                // gives 100 and 5.0, so CT_Value is 20.
                string DATA = obisCode.Substring(4);
                txtCT1.Text = Convert.ToInt32(DATA.Substring(0, 8), 16).ToString();
                txtCT2.Text = ((decimal)(Convert.ToInt32(DATA.Substring(8, 4), 16) / 10.0)).ToString();
                txtPT1.Text = Convert.ToInt32(DATA.Substring(12, 8), 16).ToString();
                txtPT2.Text = ((decimal)(Convert.ToInt32(DATA.Substring(20, 4), 16) / 10.0)).ToString();
                // Each field that reads as "0" is replaced by "1", so the two divisions below
                // never divide by zero and a missing ratio falls back to 1.
                txtCT1.Text = txtCT1.Text == "0" ? "1" : txtCT1.Text;
                txtCT2.Text = txtCT2.Text == "0" ? "1" : txtCT2.Text;
                txtPT1.Text = txtPT1.Text == "0" ? "1" : txtPT1.Text;
                txtPT2.Text = txtPT2.Text == "0" ? "1" : txtPT2.Text;
                CT_Value = Convert.ToDecimal(txtCT1.Text) / Convert.ToDecimal(txtCT2.Text);
                PT_Value = Convert.ToDecimal(txtPT1.Text) / Convert.ToDecimal(txtPT2.Text);

                //==============抄读正向有功需量 1.0.1.6.0.252==============
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Active") + "......");
                obisCode = fd.OBISToString("1.0.1.6.0.252");
                cmdString = "0001" + obisCode + "0200";
                prot.MeterCmd = cmdString;
                obisCode = prot.Read();
                // offset is the index of the first grid row of the current group; it grows by each
                // group's entry count so that later groups fill their own rows.
                int offset = 0;
                // An empty reply or one equal to "0100" skips the whole group, so it adds no rows
                // and does not move the offset.
                if (obisCode != null && obisCode != string.Empty && obisCode != "0100")
                {
                    // The list reply only creates and labels rows; the values shown come from the
                    // second read just below.
                    int rowcount = createRows(obisCode);
                    //--读取日期
                    obisCode = fd.OBISToString("1.0.1.6.0.254");
                    cmdString = "0001" + obisCode + "0200";
                    prot.MeterCmd = cmdString;
                    obisCode = prot.Read();
                    if (obisCode != null && obisCode != string.Empty)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        ShowDataEx(obisCode, offset);
                        // Moving the current cell to the last row scrolls the grid so the newest
                        // rows are in view.
                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                    }
                    else ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                    // The offset grows even when the value read failed, so the empty rows of this
                    // group stay paired with it and the next group still lines up.
                    offset += rowcount;
                }
                //==============抄读正向无功需量 1.0.3.6.0.252==============
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Reactive") + "......");
                obisCode = fd.OBISToString("1.0.3.6.0.252");
                cmdString = "0001" + obisCode + "0200";
                prot.MeterCmd = cmdString;
                obisCode = prot.Read();
                if (obisCode != null && obisCode != string.Empty && obisCode != "0100")
                {
                    int rowcount = createRows(obisCode);
                    //--读取日期
                    obisCode = fd.OBISToString("1.0.3.6.0.254");
                    cmdString = "0001" + obisCode + "0200";
                    prot.MeterCmd = cmdString;
                    obisCode = prot.Read();
                    if (obisCode != null && obisCode != string.Empty)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        ShowDataEx(obisCode, offset);
                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                    }
                    else ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                    offset += rowcount;
                }
                //==============抄读视在总需量 1.0.9.6.0.252==============
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Apparent") + "......");
                obisCode = fd.OBISToString("1.0.9.6.0.252");
                cmdString = "0001" + obisCode + "0200";
                prot.MeterCmd = cmdString;
                obisCode = prot.Read();
                if (obisCode != null && obisCode != string.Empty && obisCode != "0100")
                {
                    int rowcount = createRows(obisCode);
                    //--读取日期
                    obisCode = fd.OBISToString("1.0.9.6.0.254");
                    cmdString = "0001" + obisCode + "0200";
                    prot.MeterCmd = cmdString;
                    obisCode = prot.Read();
                    if (obisCode != null && obisCode != string.Empty)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        ShowDataEx(obisCode, offset);
                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                    }
                    else ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                    offset += rowcount;
                }
                //==============读取总需量 1.0.1.2.0.252==============
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Total") + "......");
                obisCode = fd.OBISToString("1.0.1.2.0.252");
                cmdString = "0001" + obisCode + "0200";
                prot.MeterCmd = cmdString;
                obisCode = prot.Read();
                if (obisCode != null && obisCode != string.Empty && obisCode != "0100")
                {
                    int rowcount = createRows(obisCode);
                    //--读取日期
                    obisCode = fd.OBISToString("1.0.1.2.0.254");
                    cmdString = "0001" + obisCode + "0200";
                    prot.MeterCmd = cmdString;
                    obisCode = prot.Read();
                    if (obisCode != null && obisCode != string.Empty)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        // Unlike the three groups above, this group is formatted with ShowData,
                        // which parses the reply with GetDetailData_DLMS and stops at the last
                        // grid row.
                        ShowData(obisCode, offset);
                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                    }
                    else ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                    offset += rowcount;
                }
            }
            catch (Exception ex)
            {
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                // This runs on success, failure and exception alike, so the meter is reset and the
                // port closed before the cursor comes back.
                prot.ResetMeter();
                prot.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Appends one grid row per entry in a list reply and returns the entry count, which the
        /// caller adds to its offset.
        /// </summary>
        private int createRows(string s)
        {
            FormatData fd = new FormatData();
            // The entry count is the hex byte at chars 2–3, for example "03" gives 3. After the 4
            // header chars each entry takes 16 chars, so 3 entries need 52 chars in all.
            int cblock = Convert.ToInt32(s.Substring(2, 2), 16);
            s = s.Substring(4);
            for (int i = 0; i < cblock; i++)
            {
                string OBIS = "1-0:" + fd.StringToOBIS(s.Substring(8, 6)) + ".255";
                // Single quotes are doubled before the code goes into the SQL text, so a quote
                // cannot end the literal early.
                string sql = string.Format("Select * From DataPackList Where GroupCode='B' and OBIS='{0}'", OBIS.Replace("'", "''"));
                DataTable tab = database.GetTable(sql);
                if (tab != null && tab.Rows.Count > 0)
                {
                    dataGridView1.Rows.Add(1);
                    // Index is the row count after the add, so the numbering runs from 1 across
                    // all groups.
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Index"].Value = dataGridView1.Rows.Count;
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Demand" + tab.Rows[0]["ItemOrder"].ToString());
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = tab.Rows[0]["Unit"].ToString();
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = tab.Rows[0]["Scaler"].ToString();
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = tab.Rows[0]["ItemOrder"].ToString();
                    // The shown OBIS is the text after ':' with every ".255" removed.
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = tab.Rows[0]["OBIS"].ToString().Split(':')[1].Replace(".255", "");
                }
                else
                {
                    // An entry with no database match still gets a row, with scaler "0" and an
                    // empty unit, so later values keep their positions and are shown unscaled.
                    dataGridView1.Rows.Add(1);
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Index"].Value = dataGridView1.Rows.Count;
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = "";
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = "";
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = "0";
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = 0;
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = OBIS.Split(':')[1].Replace(".255", "");
                }
                // Moves past this 16-char entry to the next one.
                s = s.Substring(16);
            }
            dataGridView1.Refresh();
            return cblock;
        }

        /// <summary>
        /// Writes each comma-separated item parsed from data into the ReturnData cell of row
        /// offset+i, scaled by that row's Scaler and labelled with its Unit.
        /// </summary>
        void ShowData(string data,int offset)
        {
            string tmp = string.Empty;
            FormatData fd = new FormatData();
            tmp = fd.GetDetailData_DLMS(data);
            string[] items = tmp.Split(new char[] { ',' });//可能返回多行数据，以逗号隔开
            for (int i = 0; i < items.Length; i++)
            {
                // Items beyond the last grid row are dropped instead of indexing past the end.
                if (i + offset > dataGridView1.Rows.Count - 1) return;
                int scaler = Convert.ToInt16(dataGridView1.Rows[i + offset].Cells["Scaler"].Value.ToString());
                string unit = dataGridView1.Rows[i + offset].Cells["Unit"].Value.ToString();//数据单位如：kWh
                string value = string.Empty;
                string[] valuess = items[i].Split(new char[] { '&' });
                // The integer part is multiplied by ten to the scaler, for example 12345 with
                // scaler -2 gives 123.45.
                value = (Convert.ToInt64(valuess[0]) * Math.Pow(10, scaler)).ToString();
                switch (unit.Trim())
                {
                    // Power and energy units are shown in thousands with a "k" prefix, for example
                    // 123450 W becomes 123.45 kW. Matching is exact, so "w" and "W" both hit this
                    // case but "kW" does not.
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        unit = " k" + unit.Trim();
                        // When an item has a second part after '&' it is appended after "--", with
                        // any ":255" removed in this case only.
                        if (valuess.Length > 1)
                            value = (Convert.ToDecimal(value) / 1000.000m).ToString() + unit + "--" + valuess[1].Replace(":255", "");
                        else
                            value = (Convert.ToDecimal(value) / 1000.000m).ToString() + unit;
                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = value;
                        break;
                    default:
                        if (valuess.Length > 1)
                            value = value + " " + unit + "--" + valuess[1];
                        else
                            value = value + " " + unit;
                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = value;
                        break;
                }
            }
        }
        /// <summary>
        /// Same formatting as ShowData, but the reply is parsed with GetDetailData_DLMS_MD, and
        /// each item i writes to row offset+i, so the reply must not hold more items than there are
        /// rows from offset on.
        /// </summary>
        void ShowDataEx(string data, int offset)
        {
            string tmp = string.Empty;
            FormatData fd = new FormatData();
            tmp = fd.GetDetailData_DLMS_MD(data);
            string[] items = tmp.Split(new char[] { ',' });//可能返回多行数据，以逗号隔开
            for (int i = 0; i < items.Length; i++)
            {
                int scaler = Convert.ToInt16(dataGridView1.Rows[i + offset].Cells["Scaler"].Value.ToString());
                string unit = dataGridView1.Rows[i + offset].Cells["Unit"].Value.ToString();//数据单位如：kWh
                string value = string.Empty;
                string[] valuess = items[i].Split(new char[] { '&' });
                // A non-integer first part makes Convert.ToInt64 throw, which ends the whole read
                // through the caller's catch.
                value = (Convert.ToInt64(valuess[0]) * Math.Pow(10, scaler)).ToString();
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
                        if (valuess.Length > 1)
                            value = (Convert.ToDecimal(value) / 1000.000m).ToString() + unit + "--" + valuess[1].Replace(":255", "");
                        else
                            value = (Convert.ToDecimal(value) / 1000.000m).ToString() + unit;
                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = value;
                        break;
                    default:
                        if (valuess.Length > 1)
                            value = value + " " + unit + "--" + valuess[1];
                        else
                            value = value + " " + unit;
                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Only sets the stop flag; it takes effect only where code checks that flag.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The grid is passed as displayed to ExportFileTool.SaveToExcel; there is no catch
                // here, so an export error propagates after the cursor is restored.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
