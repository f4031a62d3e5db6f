/*
 * Reads demand data from an electricity meter over a serial link, shows it in a grid and can
 * export the grid to a spreadsheet. On load, the control applies fonts and language text from
 * sys.cfg, looks up the protocol number for the configured meter kind and builds the grid's
 * columns. The read button opens a session with settings from sys.cfg, handshakes, and reads a
 * CT/PT ratio record. It then reads four demand groups; for each, createColumns adds one row per
 * item, and ShowDataEx or ShowData writes the decoded values into those rows. Each row keeps its
 * Unit and Scaler in hidden columns, which the show methods use to scale and label the value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Database;
using Protocol;
using System.Drawing;
using IniFiles;

namespace PRIRALIO.BRADENOR
{
    public partial class ReadDemand : UserControl
    {
        /// <summary>
        /// Hosting form, cast to Main_BN90001 whenever a log line is written; the constructor only
        /// accepts that type, so the casts hold.
        /// </summary>
        private Form main;
        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Source for the DataPackList lookups in createColumns and LoadDataInGrid.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();
        /// <summary>
        /// Set in the load handler; MeterProtocol picks the protocol for every Protocol session
        /// built on a read click.
        /// </summary>
        private string MeterKind = "";
        private int MeterProtocol = 0;
        /// <summary>
        /// Set by btnStop_Click and reset to false at the start of each read.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Reloaded from the StandardOBIS key on every read click.
        /// </summary>
        bool b_stand_obis = true;

        /// <summary>
        /// 只使用于电流互感器接入式的电表
        /// </summary>
        private decimal CT_Value = 0;
        /// <summary>
        /// Like CT_Value, set after each successful ratio read to the first ratio field divided by
        /// the second; stays 0 until then.
        /// </summary>
        private decimal PT_Value = 0;

        /// <summary>
        /// canread only controls the read button; export stays enabled, so an empty grid can still
        /// be exported.
        /// </summary>
        public ReadDemand(Main_BN90001 m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // The settings file sits in the application folder; btnReadMeter_Click opens it again,
            // so edits made after loading apply to the next read.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            FontSettingHelper.FontSettings(ini, this);

            GetLocalLanguage();

            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            // If this handler has not run, MeterProtocol stays 0 when a read starts.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);

            // Columns must exist before any read, because createColumns and the show methods
            // address cells by column name.
            CreatGrid_DLMS();
        }

        /// <summary>
        /// Sets the control and button captions from language keys, replacing the designer's fixed
        /// texts.
        /// </summary>
        private void GetLocalLanguage()
        {
            Text = lang.GetLanguage("DemandData");
            btnExport.Text = lang.GetLanguage("Export");
            btnReadMeter.Text = lang.GetLanguage("Read");
        }

        /// <summary>
        /// Clears any bound source and all columns first, so calling it again rebuilds the same
        /// seven columns instead of appending more. The Name values (Index, Obis, Explain, Unit,
        /// Scaler, ReturnData, ItemOrder) are the keys the other methods use; HeaderText is display
        /// only.
        /// </summary>
        private void CreatGrid_DLMS()
        {
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();

            DataGridViewTextBoxColumn colItem = new DataGridViewTextBoxColumn();
            colItem.HeaderText = lang.GetLanguage("Index");
            colItem.Name = "Index";
            dataGridView1.Columns.Add(colItem);

            DataGridViewTextBoxColumn colDataCode = new DataGridViewTextBoxColumn();
            colDataCode.HeaderText = lang.GetLanguage("OBIS");
            colDataCode.Name = "Obis";
            dataGridView1.Columns.Add(colDataCode);

            // The OBIS column stays in the grid when hidden, so writes to the Obis cell work
            // whatever strOBISSwitch holds; it shows only when the switch equals "on" ignoring
            // case.
            if (FormatData.strOBISSwitch.ToLower() != "on")
                colDataCode.Visible = false;

            DataGridViewTextBoxColumn colDataExplain = new DataGridViewTextBoxColumn();
            colDataExplain.HeaderText = lang.GetLanguage("DataExplain");
            colDataExplain.Name = "Explain";
            colDataExplain.Width = 350;
            dataGridView1.Columns.Add(colDataExplain);

            // Unit and Scaler are hidden but carry the per-row data that ShowData and ShowDataEx
            // use to format each value.
            DataGridViewTextBoxColumn colUnit = new DataGridViewTextBoxColumn();
            colUnit.HeaderText = "Unit";
            colUnit.Name = "Unit";
            colUnit.Visible = false;
            dataGridView1.Columns.Add(colUnit);

            DataGridViewTextBoxColumn colScaler = new DataGridViewTextBoxColumn();
            colScaler.HeaderText = "Scaler";
            colScaler.Name = "Scaler";
            colScaler.Visible = false;
            dataGridView1.Columns.Add(colScaler);

            DataGridViewTextBoxColumn colDataValue = new DataGridViewTextBoxColumn();
            colDataValue.HeaderText = lang.GetLanguage("Data");
            colDataValue.Name = "ReturnData";
            colDataValue.Width = 200;
            dataGridView1.Columns.Add(colDataValue);

            dataGridView1.AutoGenerateColumns = false;

            DataGridViewTextBoxColumn colItemOrder = new DataGridViewTextBoxColumn();
            colItemOrder.HeaderText = lang.GetLanguage("ItemOrder");
            colItemOrder.Name = "ItemOrder";
            colItemOrder.Visible = false;
            dataGridView1.Columns.Add(colItemOrder);

            dataGridView1.AutoGenerateColumns = false;

            // Sorting is turned off because the show methods find a value's row by position
            // (offset + i); reordering rows would put values on the wrong items.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Adds one row per group B record with ItemOrder 1 to 126, in ItemOrder order, numbering
        /// rows from 1. It writes through the running index, so it expects an empty grid; existing
        /// rows would be overwritten from row 0 while new rows land at the end.
        /// </summary>
        private void LoadDataInGrid()
        {
            string sql = "Select * From DataPackList Where GroupCode='B' and ItemOrder between 1 and 126 Order by ItemOrder";

            DataTable tab = database.GetTable(sql);

            int index = 0;

            string headname = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);

            foreach (DataRow row in tab.Rows)
            {
                dataGridView1.Rows.Add();

                dataGridView1.Rows[index].Cells["Index"].Value = (index + 1).ToString();
                // The description comes from a language key made of "DataPackList_Demand" plus the
                // ItemOrder, e.g. ItemOrder 3 gives "DataPackList_Demand3".
                dataGridView1.Rows[index].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Demand" + row["ItemOrder"]);
                dataGridView1.Rows[index].Cells["Unit"].Value = row["Unit"].ToString();
                dataGridView1.Rows[index].Cells["Scaler"].Value = row["Scaler"].ToString();
                dataGridView1.Rows[index].Cells["ItemOrder"].Value = row["ItemOrder"].ToString();
                dataGridView1.Rows[index].Cells["Obis"].Value = row["OBIS"].ToString();

                index++;
            }
        }

        /// <summary>
        /// Acts on the selected rows only; the Clear variant below mirrors it with false.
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
        /// Rows hidden at the time keep their previous value; menuClearAll_Click follows the same
        /// rule.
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
        /// Rows are cleared first because each group's offset is taken from Rows.Count; leftover
        /// rows from an earlier read would shift where new values land.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            dataGridView1.Rows.Clear();
            dataGridView1.Refresh();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();

            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            // Any value containing "true" ignoring case turns this on; a missing key reads as
            // empty and turns it off.
            b_stand_obis = ini.ReadStrValue("Config", "StandardOBIS", "").ToLower().Contains("true") ? true : false;

            string com = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a non-numeric setting throws out of
            // the click handler before any port is opened.
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtimes = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wattingtimes = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol my = new Protocol.Protocol(MeterProtocol);
            my.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));		
            string metercode = ini.ReadStrValue("Config", "MeterNo", "");
            string pri_addr = ini.ReadStrValue("Config", "PriAddr", "32");
            string mt_addr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pass = ini.ReadStrValue("Config", "Password", "");
            my.SetCom(com, baud);
            // Both addresses are left-padded to two characters, e.g. "5" becomes "05"; the default
            // primary address "32" is unchanged.
            my.SetPara(pri_addr.PadLeft(2, '0'), mt_addr.PadLeft(2, '0'), metercode);
            my.Password = pass;
            my.EK = null;
            my.SleeppingTime = sleepingtimes;
            my.WaittingTime = wattingtimes;
            string errcode = "";

            FormatData fmt = new FormatData();

            // The finally block resets the meter, closes the port and restores the cursor after a
            // handshake failure, an early return or an exception alike.
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // On failure the log shows the protocol's error text and the dialog shows errcode
                // translated through the language table; the return still runs the finally block.
                if (!(my.ShakingHand(ref errcode)))
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + my.ReturnErrorInfo + ")\r");

                    dlg.ErrorDlg(lang.GetLanguage(errcode));

                    return;
                }

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string meter_return_data = string.Empty;
                string obis = string.Empty;

                obis = "0.0.128.138.0.255";
                obis = fmt.OBISToString(obis);

                 // Every read in this method uses the same command shape: "0001", the OBIS code
                 // converted by OBISToString, then "0200".
                 String tmpCmd = "0001" + obis + "0200";

                 my.MeterCmd = tmpCmd;
                 meter_return_data = my.Read();

                // Without a ratio reply the method stops here, and no demand group is read.
                if (meter_return_data == "" || meter_return_data == null)
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + my.ReturnErrorInfo + ")\r");
                    return;
                }

                // After the first 4 characters the reply holds two ratio pairs in hex: 8
                // characters for the whole part and 4 for tenths, CT first at 0 and 8, PT at 12
                // and 20. A reply shorter than 28 characters makes Substring throw, which the
                // catch below logs.
                string strTmpCTPTData = meter_return_data.Substring(4);

                string tmpCT_Num = strTmpCTPTData.Substring(0, 8);
                string tmpCT_Dec = strTmpCTPTData.Substring(8, 4);


                txtCT1.Text = (Convert.ToInt32(tmpCT_Num, 16)).ToString();
                // The tenths field is divided by 10, e.g. "0032" is 50 and gives 5; with a whole
                // part "00000064" (100) the CT pair shows 100 and 5.
                txtCT2.Text = ((decimal)(Convert.ToInt32(tmpCT_Dec, 16)) / 10).ToString();

                string tmpPT_Num = strTmpCTPTData.Substring(12, 8);
                string tmpPT_Dec = strTmpCTPTData.Substring(20, 4);

                txtPT1.Text = (Convert.ToInt32(tmpPT_Num, 16)).ToString();
                txtPT2.Text = ((decimal)(Convert.ToInt32(tmpPT_Dec, 16)) / 10).ToString();

                // A field of "0" becomes "1" so the divisions below never divide by zero; a meter
                // reporting 0 ratios ends up with a ratio of 1.
                txtCT1.Text = txtCT1.Text == "0" ? "1" : txtCT1.Text;
                txtCT2.Text = txtCT2.Text == "0" ? "1" : txtCT2.Text;
                txtPT1.Text = txtPT1.Text == "0" ? "1" : txtPT1.Text;
                txtPT2.Text = txtPT2.Text == "0" ? "1" : txtPT2.Text;

                // With the pair 100 and 5 this gives CT_Value 20.
                CT_Value = Convert.ToDecimal(txtCT1.Text) / Convert.ToDecimal(txtCT2.Text);
                PT_Value = Convert.ToDecimal(txtPT1.Text) / Convert.ToDecimal(txtPT2.Text);

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Active") + "......");

                // Each group reads two objects that differ only in the last OBIS field: the .252
                // reply lists the group's items and builds their rows, and the .254 reply carries
                // their values in the same order.
                obis = "1.0.1.6.0.252";
                obis = fmt.OBISToString(obis);

                tmpCmd = "0001" + obis + "0200";

                my.MeterCmd = tmpCmd;
                meter_return_data = my.Read();

                int offset = 0;

                // An empty reply or exactly "0100" skips the whole group, with no rows and no
                // value read, but the later groups are still tried.
                if (meter_return_data != null && meter_return_data != string.Empty && (meter_return_data != "0100"))
                {
                    // The offset is the index of the group's first row. For example, if the active
                    // group added rows 0 to 2, the reactive group starts at offset 3.
                    offset = dataGridView1.Rows.Count;
                    int tmp = createColumns(meter_return_data);

                    obis = "1.0.1.6.0.254";
                    obis = fmt.OBISToString(obis);

                    tmpCmd = "0001" + obis + "0200";

                    my.MeterCmd = tmpCmd;
                    meter_return_data = my.Read();

                    if (meter_return_data != null && meter_return_data != string.Empty)
                    {
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        ShowDataEx(meter_return_data, offset);

                        // offset moves past this group's rows so the next group's values land on
                        // its own rows. Before each group, it is set to the number of rows already created.
                        offset += tmp;

                        // Making the last row current scrolls the grid to the newest rows.
                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                    }
                    else
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + my.ReturnErrorInfo + ")\r");
                }

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Reactive") + "......");

                obis = "1.0.3.6.0.252";
                obis = fmt.OBISToString(obis);

                tmpCmd = "0001" + obis + "0200";

                my.MeterCmd = tmpCmd;
                meter_return_data = my.Read();

                // Same two-step pattern as the active group; only the OBIS codes and the log key
                // differ.
                if (meter_return_data != null && meter_return_data != string.Empty && (meter_return_data != "0100"))
                {
                    offset = dataGridView1.Rows.Count;
                    int tmp = createColumns(meter_return_data);

                    obis = "1.0.3.6.0.254";
                    obis = fmt.OBISToString(obis);

                    tmpCmd = "0001" + obis + "0200";

                    my.MeterCmd = tmpCmd;
                    meter_return_data = my.Read();

                    if (meter_return_data != null && meter_return_data != string.Empty)
                    {
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        ShowDataEx(meter_return_data, offset);

                        offset += tmp;

                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                    }
                    else
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + my.ReturnErrorInfo + ")\r");
                }

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Apparent") + "......");

                obis = "1.0.9.6.0.252";
                obis = fmt.OBISToString(obis);

                tmpCmd = "0001" + obis + "0200";

                my.MeterCmd = tmpCmd;
                meter_return_data = my.Read();

                if (meter_return_data != null && meter_return_data != string.Empty && (meter_return_data != "0100"))
                {
                    offset = dataGridView1.Rows.Count;
                    int tmp = createColumns(meter_return_data);

                    obis = "1.0.9.6.0.254";
                    obis = fmt.OBISToString(obis);

                    tmpCmd = "0001" + obis + "0200";

                    my.MeterCmd = tmpCmd;
                    meter_return_data = my.Read();

                    if (meter_return_data != null && meter_return_data != string.Empty)
                    {
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        ShowDataEx(meter_return_data, offset);

                        offset += tmp;

                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                    }
                    else
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + my.ReturnErrorInfo + ")\r");
                }

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Total") + "......");

                // This last group is shown with ShowData, which decodes with GetDetailData_DLMS
                // and stops when there are more values than rows; the three groups above use
                // ShowDataEx.
                obis = "1.0.1.2.0.252";
                obis = fmt.OBISToString(obis);

                tmpCmd = "0001" + obis + "0200";

                my.MeterCmd = tmpCmd;
                meter_return_data = my.Read();

                if (meter_return_data != null && meter_return_data != string.Empty && (meter_return_data != "0100"))
                {
                    offset = dataGridView1.Rows.Count;
                    int tmp = createColumns(meter_return_data);

                    obis = "1.0.1.2.0.254";
                    obis = fmt.OBISToString(obis);

                    tmpCmd = "0001" + obis + "0200";

                    my.MeterCmd = tmpCmd;
                    meter_return_data = my.Read();

                    if (meter_return_data != null && meter_return_data != string.Empty)
                    {
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        ShowData(meter_return_data, offset);


                        offset += tmp;

                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                    }
                    else
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + my.ReturnErrorInfo + ")\r");
                }

            }
            catch (Exception ex)
            {
                ((Main_BN90001)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                // The meter is reset while the port is still open, and the port is closed
                // afterwards.
                my.ResetMeter();
                my.CloseCom();

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads the item count from hex characters 2 and 3, e.g. "0103…" gives 3, then drops the
        /// first 4 characters. Each item then takes 16 characters, and its 6 characters from
        /// position 8 become the OBIS text. Every item adds exactly one row, found or not, so the
        /// returned count equals the rows added, and row order matches the value reply.
        /// </summary>
        private int createColumns(string s)
        {
            FormatData fmt = new FormatData();

            int numberOfData = Convert.ToInt32(s.Substring(2, 2),16);

            s = s.Substring(4);

            for (int i = 0; i < numberOfData; i++)
            {
                // The built code has the form "1-0:" + converted text + ".255" and is looked up in
                // group B; single quotes are doubled before going into the SQL.
                string showObis = "1-0:" + fmt.StringToOBIS(s.Substring(8, 6)) + ".255";

                string mySQL = string.Format("Select * From DataPackList Where GroupCode='B' and OBIS='{0}'", showObis.Replace("'", "''"));

                DataTable tab = database.GetTable(mySQL);

                if (tab != null && tab.Rows.Count > 0)
                {
                    dataGridView1.Rows.Add(1);

                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Index"].Value = dataGridView1.Rows.Count;
                    // The Obis cell drops the "1-0:" prefix and the ".255" suffix, so only the
                    // middle part shows.
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Demand" + tab.Rows[0]["ItemOrder"].ToString());
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = tab.Rows[0]["Unit"].ToString();
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = tab.Rows[0]["Scaler"].ToString();
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = tab.Rows[0]["ItemOrder"].ToString();
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = tab.Rows[0]["OBIS"].ToString().Split(':')[1].Replace(".255", "");
                }
                else //如果没有找到公制编号，采用OBIS的形式进行报表处理
                {
                    // A Scaler of "0" leaves values unscaled (10^0 = 1), and the empty unit sends
                    // them through the default branch in the show methods.
                    dataGridView1.Rows.Add(1);

                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Index"].Value = dataGridView1.Rows.Count;
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = "";
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = "";
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = "0";
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = 0;
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = showObis.Split(':')[1].Replace(".255", "");
                }

                // A reply shorter than the count implies makes Substring throw here or above; rows
                // added before that stay in the grid.
                s = s.Substring(16);
            }

            dataGridView1.Refresh();

            return numberOfData;
        }

        /// <summary>
        /// 显示电量类读出来的数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        private void ShowData(string data, int offset)
        {
            string returnData = string.Empty;
            FormatData fmt = new FormatData();

            // The decoded text is comma-separated values, each possibly "value&extra"; value i
            // goes to row offset + i.
            returnData = fmt.GetDetailData_DLMS(data);

            string[] tmp = returnData.Split(',');

            for (int i = 0; i < tmp.Length; i++)
            {
                // Values beyond the last row are dropped instead of failing.
                if (i + offset >= dataGridView1.Rows.Count)
                    return;

                // The raw value is multiplied by 10^scaler, e.g. 12345 with scaler -1 gives
                // 1234.5.
                decimal scaler = Convert.ToInt16(dataGridView1.Rows[i + offset].Cells["Scaler"].Value.ToString());
                string unit = dataGridView1.Rows[i + offset].Cells["Unit"].Value.ToString();
                string showData = string.Empty;
                string[] dd = tmp[i].Split('&');

                showData = ((Convert.ToInt64(dd[0]) * Math.Pow(10, (double)scaler))).ToString();

                switch (unit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        // Power and energy units, including lower-case "w", are shown in kilo
                        // form: 1234.5 with unit W becomes "1.2345 kW".
                        unit = " k" + unit.Trim();

                        // The extra part follows "--"; this branch removes ":255" from it, while
                        // the default branch keeps it as received.
                        if (dd.Length > 1)   ///带mbus的，才有这个
                            showData = ((Convert.ToDecimal(showData)) / 1000.000m).ToString() + unit + "--" + dd[1].Replace(":255", "");
                        else
                            showData = ((Convert.ToDecimal(showData)) / 1000.000m).ToString() + unit;

                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = showData;
                        break;
                    // Other units keep the scaled value and are followed by a space and the unit
                    // as stored, e.g. "230 V".
                    default:
                        if (dd.Length > 1)   ///带mbus的，才有这个
                            showData = showData + " " + unit + "--" + dd[1];
                        else
                            showData = showData + " " + unit;

                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = showData;
                        break;
                }
            }

        }

        /// <summary>
        /// Same formatting as ShowData, but decodes with GetDetailData_DLMS_MD and has no row bound
        /// check, so it relies on createColumns having added one row for every value.
        /// </summary>
        private void ShowDataEx(string data, int offset)
        {
            string returnData = string.Empty;
            FormatData fmt = new FormatData();

            returnData = fmt.GetDetailData_DLMS_MD(data);

            string[] tmp = returnData.Split(',');

            for (int i = 0; i < tmp.Length; i++)
            {

                decimal scaler = Convert.ToInt16(dataGridView1.Rows[i + offset].Cells["Scaler"].Value.ToString());
                string unit = dataGridView1.Rows[i + offset].Cells["Unit"].Value.ToString();
                string showData = string.Empty;
                string[] dd = tmp[i].Split('&');

                showData = ((Convert.ToInt64(dd[0]) * Math.Pow(10, (double)scaler))).ToString();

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

                        if (dd.Length > 1)   ///带mbus的，才有这个
                            showData = ((Convert.ToDecimal(showData)) / 1000.000m).ToString() + unit + "--" + dd[1].Replace(":255", "");
                        else
                            showData = ((Convert.ToDecimal(showData)) / 1000.000m).ToString() + unit;

                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = showData;
                        break;
                    default:
                        if (dd.Length > 1)   ///带mbus的，才有这个
                            showData = showData + " " + unit + "--" + dd[1];
                        else
                            showData = showData + " " + unit;

                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = showData;
                        break;
                }
            }

        }

        /// <summary>
        /// Only sets the flag; btnReadMeter_Click resets it when a new read starts.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// SaveToExcel receives the grid itself, so hidden columns and their values are also
        /// available to the export. Any exception is not caught here, but the finally block still
        /// restores the cursor.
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
