/*
 * Shows a meter's instantaneous readings in a grid and can feed them to a phasor drawing control.
 * On load it reads sys.cfg for fonts, language and meter type, then builds the grid columns. The
 * read button opens the serial link from the same config and handshakes. It then fetches the
 * voltage, current and power scalers, reads one object that lists OBIS codes (one grid row each)
 * and a second that lists their values, which ShowData scales and writes into the rows in the same
 * order. The Painting overloads read the grid back to drive the drawing, and export copies the
 * grid to Excel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using IniFiles;
using Protocol;
using Database;
using myControl;

namespace PRIRALIO.SELTEVIA
{
    public partial class ReadInstantaneousData : UserControl
    {
        /// <summary>
        /// Host form; the read handler casts it to PRIRALIO_SELTEVIA to write its log lines, which
        /// is why the constructor takes that type.
        /// </summary>
        private Form main;
        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Source of the DataPackList table, which maps OBIS codes to item order, unit and scaler
        /// for each grid row.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();
        /// <summary>
        /// Meter type name from sys.cfg; MeterProtocol is derived from it on load and selects the
        /// protocol used by every read.
        /// </summary>
        private String MeterKind = "";
        private int MeterProtocol = 0;
        /// <summary>
        /// Cleared at the start of each read and set by btnStop_Click.
        /// </summary>
        private bool stop = false;
        private decimal CT_Value = 0;
        private decimal PT_Value = 0;
        /// <summary>
        /// Refreshed from the StandardOBIS config entry on each read; true when that entry contains
        /// "true" in any letter case.
        /// </summary>
        private bool b_stand_obis = true;

        /// <summary>
        /// Nominal and maximum ratings that both Painting overloads pass to the drawing control.
        /// </summary>
        float Un = 240.0f;
        float In = 10.0f;
        float Umax = 288.0f;
        float Imax = 100.0f;

        /// <summary>
        /// Powers of ten for voltage, current and power values. The read handler overwrites each
        /// with the scaler read from the meter, but keeps the current value when that read returns
        /// nothing. These defaults therefore apply until a scaler read succeeds.
        /// </summary>
        int iVoltageScaler = -2;
        int iCurrentScaler = -2;
        int iPowerScaler = -1;

        /// <summary>
        /// canread decides whether the read button is usable; the other controls stay enabled
        /// either way.
        /// </summary>
        public ReadInstantaneousData(PRIRALIO_SELTEVIA m,bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// MeterProtocol is fixed here once, so a change of MeterKind in sys.cfg only takes effect
        /// when the control is loaded again.
        /// </summary>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini, this);
            GetLocalLanguage();

            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            CreatGrid_DLMS();
        }


        /// <summary>
        /// Getting local language
        /// </summary>
        private void GetLocalLanguage()
        {
            // Each caption is looked up by key and replaces the text set in the designer.
            this.Text = lang.GetLanguage("InstantaneousData");
            btnExport.Text = lang.GetLanguage("Export");
            btnReadMeter.Text = lang.GetLanguage("Read");
            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");
        }

        /// <summary>
        /// Set Grid
        /// </summary>
        void CreatGrid_DLMS()
        {
            // Detaching the data source and clearing the columns first lets this run again without
            // duplicating columns.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();
            DataGridViewTextBoxColumn ItemOrder = new DataGridViewTextBoxColumn();
            ItemOrder.HeaderText = lang.GetLanguage("Index");
            ItemOrder.Name = "ItemOrder";
            ItemOrder.Width = 50;
            dataGridView1.Columns.Add(ItemOrder);

            DataGridViewTextBoxColumn Obis = new DataGridViewTextBoxColumn();
            Obis.HeaderText = lang.GetLanguage("OBIS");
            Obis.Name = "Obis";
            Obis.Width = 60;
            dataGridView1.Columns.Add(Obis);
            // The OBIS column is shown only when the switch reads "on" in any letter case; when
            // hidden it is still filled, and its Tag is still used.
            if (FormatData.strOBISSwitch.ToLower() != "on") Obis.Visible = false;

            DataGridViewTextBoxColumn RegisterExplain = new DataGridViewTextBoxColumn();
            RegisterExplain.HeaderText = lang.GetLanguage("DataExplain");
            RegisterExplain.Name = "Explain";
            RegisterExplain.Width = 245;
            dataGridView1.Columns.Add(RegisterExplain);

            // Unit and Scaler are hidden working columns that ShowData reads to scale and label
            // each value.
            DataGridViewTextBoxColumn Unit= new DataGridViewTextBoxColumn();
            Unit.HeaderText = "Unit";
            Unit.Name = "Unit";
            Unit.Visible = false;
            dataGridView1.Columns.Add(Unit);

            DataGridViewTextBoxColumn Scaler = new DataGridViewTextBoxColumn();
            Scaler.HeaderText = "Scaler";
            Scaler.Name = "Scaler";
            Scaler.Visible = false;
            dataGridView1.Columns.Add(Scaler);

            // ReturnData receives the formatted values, and Painting parses that text back, so its
            // format is shared between them.
            DataGridViewTextBoxColumn RegisterData = new DataGridViewTextBoxColumn();
            RegisterData.HeaderText = lang.GetLanguage("Data");
            RegisterData.Name = "ReturnData";
            RegisterData.Width = 120;
            dataGridView1.Columns.Add(RegisterData);
            // Rows are added by hand, so no columns are generated from data.
            dataGridView1.AutoGenerateColumns = false;

            //Disable Sort
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                // Sorting is off because ShowData matches values to rows by position; a reordered
                // grid would put values on the wrong rows.
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Load data
        /// </summary>
        void LoadDataInGrid()
        {
            // Takes the instantaneous group (code C) entries with item order 1 to 36, sorted so
            // the rows follow the item order.
            string strSql = "Select * From DataPackList Where (GroupCode='C' and (ItemOrder between 1 and 36)) Order by ItemOrder";
            DataTable DS = database.GetTable(strSql);

            int gridRowIndex = 0;

            string strHex = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol); 

            // Adds one grid row per database row. gridRowIndex starts at zero, so it addresses the
            // new rows correctly only when the grid was empty before the loop.
            foreach (DataRow r in DS.Rows)
            {
                dataGridView1.Rows.Add();

                string strItemOrder = r["ItemOrder"].ToString(); 

                // The shown index is the 1-based row position; the database ItemOrder only keys
                // the language text.
                dataGridView1.Rows[gridRowIndex].Cells["ItemOrder"].Value = (gridRowIndex + 1).ToString();
                dataGridView1.Rows[gridRowIndex].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Instant" + strItemOrder);
               dataGridView1.Rows[gridRowIndex].Cells["Unit"].Value = r["Unit"].ToString();
               dataGridView1.Rows[gridRowIndex].Cells["Scaler"].Value = r["Scaler"].ToString();
                dataGridView1.Rows[gridRowIndex].Cells["Obis"].Value = r["OBIS"].ToString();

                gridRowIndex++;
            }
        }

        /// <summary>
        /// Marks the user's selected rows through their Select cell; menuClear does the reverse.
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
        /// Marks every visible row; hidden rows are skipped, here and in menuClearAll.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                if (r.Visible)
                    r.Cells["Select"].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                if (r.Visible)
                    r.Cells["Select"].Value = false;
            }
        }


        /// <summary>
        /// Runs one full read session on the UI thread: clears old rows, configures the port from
        /// sys.cfg, handshakes, then reads the scalers, the OBIS list and the values.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Old rows must go first because the list parse and ShowData both address rows by
            // position.
            dataGridView1.Rows.Clear();
            dataGridView1.Refresh();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";

            b_stand_obis = ini.ReadStrValue("Config", "StandardOBIS", "").ToLower().Contains("true");
            string comport = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1")); 

            stop = false;

            Protocol.Protocol m_Meter = new Protocol.Protocol(MeterProtocol);
            m_Meter.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterID = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddress = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddress = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            m_Meter.SetCom(comport, baudrate);
            // Addresses are padded to two characters, e.g. "5" becomes "05"; longer values pass
            // unchanged.
            m_Meter.SetPara(priAddress.PadLeft(2, '0'), meterAddress.PadLeft(2, '0'), MeterID);
            m_Meter.Password = password;
            m_Meter.EK = null;
            m_Meter.SleeppingTime = sleeppingTime;
            m_Meter.WaittingTime = waittingTime;

            string strret = "";
            FormatData m_Data = new FormatData();
            
            // The finally block resets the meter, closes the port and restores the cursor on every
            // exit, including the early return after a failed handshake.
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake logs the protocol's error text, shows strret translated
                // through the language table, and leaves the read.
                if (!m_Meter.ShakingHand(ref strret))
                {
                    (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m_Meter.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strret));
                    return;
                }
                (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strReading = string.Empty; //读到抄表数据
                string strCmd = string.Empty; //读抄表命令

                (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("InstantaneousData") + "......");

                CT_Value =PT_Value= 1.0M;

                // Each scaler request is interface class 3, the OBIS hex from OBISToString, then
                // attribute 3 and 00. The first comma field of the parsed reply is the scaler. The
                // three objects read are voltage, current and active power of phase L1, and their
                // scalers are applied to every V, A and power row.
                strReading = m_Data.OBISToString("1.0.32.7.0.255");
                strCmd = "0003" + strReading + "0300";
                m_Meter.MeterCmd = strCmd;
                strReading = m_Meter.Read();
                if (strReading != null && strReading != string.Empty)
                {
                    strReading = m_Data.GetDetailData_DLMS(strReading);
                    string[] arryRead = strReading.Split(',');
                    // int.Parse throws on a non-numeric first field; the catch below turns that
                    // into a log line and ends the read.
                    iVoltageScaler = int.Parse(arryRead[0]);
                }

                strReading = m_Data.OBISToString("1.0.31.7.0.255");
                strCmd = "0003" + strReading + "0300";
                m_Meter.MeterCmd = strCmd;
                strReading = m_Meter.Read();
                if (strReading != null && strReading != string.Empty)
                {
                    strReading = m_Data.GetDetailData_DLMS(strReading);
                    string[] arryRead = strReading.Split(',');
                    iCurrentScaler = int.Parse(arryRead[0]);
                }

                strReading = m_Data.OBISToString("1.0.21.7.0.255");
                strCmd = "0003" + strReading + "0300";
                m_Meter.MeterCmd = strCmd;
                strReading = m_Meter.Read();
                if (strReading != null && strReading != string.Empty)
                {
                    strReading = m_Data.GetDetailData_DLMS(strReading);
                    string[] arryRead = strReading.Split(',');
                    iPowerScaler = int.Parse(arryRead[0]);
                }

                

                // The .253 object is read as class 1, attribute 2 and returns the list of objects
                // the meter reports. That reply defines the rows, and the .254 read below supplies
                // values in the same order.
                strReading = m_Data.OBISToString("1.0.1.7.0.253");
                strCmd = "0001" + strReading + "0200";
                m_Meter.MeterCmd = strCmd;
                strReading = m_Meter.Read();

                if (strReading != null
                    && strReading != string.Empty)
                {
                    // Hex characters 2 and 3 give the entry count, e.g. "0A" means 10. The
                    // 4-character header is then dropped, and each entry takes 16 hex characters,
                    // of which characters 8 to 13 hold the OBIS part passed to StringToOBIS. Ten
                    // entries therefore consume 160 characters.
                    int DataNums = Convert.ToInt32(strReading.Substring(2, 2), 16);
                    strReading = strReading.Substring(4);
                    for (int j = 0; j < DataNums; j++)
                    {
                        string strOBIS = m_Data.StringToOBIS(strReading.Substring(8, 6));
                        // Single quotes are doubled so the OBIS text can sit inside the SQL string
                        // literal.
                        string strExp = string.Format("Select * From DataPackList Where GroupCode='C' and OBIS='{0}'",(strOBIS ?? "").Replace("'", "''"));
                        DataTable db1 = database.GetTable(strExp);
                        // A known OBIS takes its text, unit and scaler from the table. An unknown
                        // one still gets a row, with blank text and unit and scaler 0. Each entry
                        // thus adds exactly one row, keeping row positions aligned with the value
                        // reply.
                        if (db1 != null && db1.Rows.Count>0)
                        {
                            dataGridView1.Rows.Add(1);
                            // Rows.Count right after the add is the 1-based index of the new row.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = dataGridView1.Rows.Count;
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Instant" + db1.Rows[0]["ItemOrder"].ToString());
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = db1.Rows[0]["Unit"].ToString();
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = db1.Rows[0]["Scaler"].ToString();
                            // The Tag copy of the OBIS is what the Painting overload without
                            // arguments switches on.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Tag = db1.Rows[0]["OBIS"].ToString();
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = db1.Rows[0]["OBIS"].ToString();
                        }
                        else
                        {
                            dataGridView1.Rows.Add(1);
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = dataGridView1.Rows.Count;
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = "";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = "";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = "0";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = strOBIS;
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Tag = strOBIS;
                        }
                        // Moves to the next 16-character entry.
                        strReading = strReading.Substring(16);
                    }
                    dataGridView1.Refresh();

                    strReading = m_Data.OBISToString("1.0.1.7.0.254");
                    strCmd = "0001" + strReading + "0200";
                    m_Meter.MeterCmd = strCmd;
                    strReading = m_Meter.Read();

                    // An empty value reply leaves the listed rows in place with no values.
                    if (strReading == "" || strReading == null) (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m_Meter.ReturnErrorInfo + ")\r");
                    else
                    {
                        (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        ShowData(strReading);
                        // Making the last row current scrolls the grid to it.
                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                    }

                }
                else (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m_Meter.ReturnErrorInfo + ")\r");
            }
            catch (Exception ex)
            {
                (main as PRIRALIO_SELTEVIA).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                m_Meter.ResetMeter();
                m_Meter.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Feeds the drawing control from the grid. It strips the unit suffix from each ReturnData
        /// text, parses the number and routes it by the row's lower-cased OBIS Tag, which may be a
        /// short code like "32.7.0" or a name like "voltage,phase a". Example: "230.12 V" becomes
        /// 230.12 and sets UA when the Tag is "32.7.0".
        /// </summary>
        private void Painting()
        {
            try
            {
                ocDraw.NominalVoltage = Un;
                ocDraw.MaximumCurrent = Imax;
                ocDraw.NominalCurrent = In;

                for (int k = 0; k < dataGridView1.Rows.Count; k++)
                {
                    // An empty cell, a missing Tag or a non-numeric value in a matched row ends
                    // the loop through the catch, so only earlier assignments remain on the
                    // control.
                    string value = dataGridView1.Rows[k].Cells["ReturnData"].Value.ToString();
                    value = value.Replace(" V", "");
                    value = value.Replace(" A", "");
                    value = value.Replace(" °", "");
                    value = value.Replace(" deg", "");

                    switch (dataGridView1.Rows[k].Cells["Obis"].Tag.ToString().ToLower())
                    {
                        case "32.7.0":
                        case "voltage,phase a":
                            ocDraw.UA = (float)Convert.ToDouble(value);
                            break;
                        case "52.7.0":
                        case "voltage,phase b":
                            ocDraw.UB = (float)Convert.ToDouble(value);
                            break;
                        case "72.7.0":
                        case "voltage,phase c":
                            ocDraw.UC = (float)Convert.ToDouble(value);
                            break;
                        case "31.7.0":
                        case "current,phase a":
                            ocDraw.IA = (float)Convert.ToDouble(value);
                            break;
                        case "51.7.0":
                        case "current,phase b":
                            ocDraw.IB = (float)Convert.ToDouble(value);
                            break;
                        case "71.7.0":
                        case "current,phase c":
                            ocDraw.IC = (float)Convert.ToDouble(value);
                            break;
                        case "81.7.40":
                        case "ua-ia":
                            ocDraw.AUia = (float)Convert.ToDouble(value);
                            break;
                        case "81.7.51":
                        case "ub-ib":
                            ocDraw.AUib = (float)Convert.ToDouble(value);
                            break;
                        case "81.7.62":
                        case "uc-ic":
                            ocDraw.AUic = (float)Convert.ToDouble(value);
                            break;
                        case "81.7.10":
                        case "ua-ub":
                            ocDraw.AUba = (float)Convert.ToDouble(value);
                            break;
                        case "81.7.20":
                        case "ua-uc":
                            ocDraw.AUca = (float)Convert.ToDouble(value);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same routing as Painting, but it writes fixed test values: 230 V per phase, 5 A per
        /// phase, 0 for voltage-current angles, and 120 and 240 for the voltage-voltage angles. It
        /// switches on the Obis cell Value rather than its Tag, and bTest only selects this
        /// overload.
        /// </summary>
        private void Painting(bool bTest)
        {
            try
            {
                ocDraw.NominalVoltage = Un;
                ocDraw.MaximumCurrent = Imax;
                ocDraw.NominalCurrent = In;

                for (int k = 0; k < dataGridView1.Rows.Count; k++)
                {
                    string value = dataGridView1.Rows[k].Cells["ReturnData"].Value.ToString();
                    value = value.Replace(" V", "");
                    value = value.Replace(" A", "");
                    value = value.Replace(" °", "");
                    value = value.Replace(" deg", "");

                    switch (dataGridView1.Rows[k].Cells["Obis"].Value.ToString().ToLower())
                    {
                        case "32.7.0":
                        case "voltage,phase a":
                            ocDraw.UA = (float)(230.0);
                            break;
                        case "52.7.0":
                        case "voltage,phase b":
                            ocDraw.UB = (float)(230.0);
                            break;
                        case "72.7.0":
                        case "voltage,phase c":
                            ocDraw.UC = (float)(230.0);
                            break;
                        case "31.7.0":
                        case "current,phase a":
                            ocDraw.IA = (float)(5.0);
                            break;
                        case "51.7.0":
                        case "current,phase b":
                            ocDraw.IB = (float)(5.0);
                            break;
                        case "71.7.0":
                        case "current,phase c":
                            ocDraw.IC = (float)(5.0);
                            break;
                        case "81.7.40":
                        case "ua-ia":
                            ocDraw.AUia = (float)(0.0);
                            break;
                        case "81.7.51":
                        case "ub-ib":
                            ocDraw.AUib = (float)(0.0);
                            break;
                        case "81.7.62":
                        case "uc-ic":
                            ocDraw.AUic = (float)(0.0);
                            break;
                        case "81.7.10":
                        case "ua-ub":
                            ocDraw.AUba = (float)(120.0);
                            break;
                        case "81.7.20":
                        case "ua-uc":
                            ocDraw.AUca = (float)(240.0);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Parses the value reply into comma fields and writes each into the row with the same
        /// index, so the reply must not hold more fields than the grid has rows. The base value is
        /// the raw value × 10^(row Scaler). For V, A and W/var/VA, the voltage, current or power
        /// scaler read from the meter is used instead.
        /// </summary>
        private void ShowData(string data)
        {
            string d = string.Empty;
            FormatData fd = new FormatData();
            d = fd.GetDetailData_DLMS(data);
            string[] arr= d.Split(',');
            for (int i = 0; i < arr.Length; i++)
            {
                // Scaler and Unit cells must be filled, as both the list parse and LoadDataInGrid
                // do; an empty cell makes these conversions throw.
                int scaler = Convert.ToInt16(dataGridView1.Rows[i].Cells["Scaler"].Value.ToString());
                string unit = dataGridView1.Rows[i].Cells["Unit"].Value.ToString();
                // E.g. an energy row with raw 12345 and row scaler -3 gives 12.345, which the Wh
                // case shows as 0.012345 kWh.
                string str = (Convert.ToInt64(arr[i]) * Math.Pow(10, scaler)).ToString();

                switch (unit.Trim())
                {
                    // Power values use iPowerScaler and are shown in kilo units: raw 12345 with
                    // scaler -1 gives 1234.5 W, shown as 1.2345 kW. A lower-case w appears as kw.
                    case "w":
                    case "W":
                    case "var":
                    case "VA":
                        str = (Convert.ToInt64(arr[i]) * Math.Pow(10, iPowerScaler)).ToString();
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = (Convert.ToDecimal(str) / 1000.0M).ToString() + " k" + unit.Trim();

                        break;
                    // Energy keeps the row's own scaler and is divided by 1000 to show kilo units.
                    case "Wh":
                    case "VAh":
                    case "varh":
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = (Convert.ToDecimal(str) / 1000.0M).ToString() + " k" + unit.Trim();

                        break;
                    // Current and voltage use the meter-read scalers: raw 523 with -2 gives 5.23
                    // A, and raw 23012 with -2 gives 230.12 V. The " A" or " V" suffix written
                    // here is what Painting strips.
                    case "A":
                        str = (Convert.ToInt64(arr[i]) * Math.Pow(10, iCurrentScaler)).ToString();
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = str + " " + unit;

                        break;
                    case "V":
                        str = (Convert.ToInt64(arr[i]) * Math.Pow(10, iVoltageScaler)).ToString();
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = str + " " + unit;

                        break;
                    // Other units keep the row scaler; a row with an empty unit ends in a trailing
                    // space.
                    default:
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = str + " " + unit;

                        break;
                }
            }
        }

        /// <summary>
        /// Only sets the flag; the read handler clears it again when a read starts.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// The cursor is restored in finally even when the export throws; the exception itself
        /// still leaves the handler.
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
}
}
