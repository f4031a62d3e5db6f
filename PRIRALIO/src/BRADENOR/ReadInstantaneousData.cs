/*
 * Reads instantaneous measurements from a meter over a serial link and shows them in a grid, one
 * row per measured object. On load it applies font and language settings from sys.cfg and builds
 * the grid columns. The read button runs one session in a fixed order: handshake, read the CT/PT
 * ratio object, read the neutral flag, read the capture list object (1.0.1.7.0.253) to create one
 * grid row per listed object, then read the value buffer (1.0.1.7.0.254). ShowData writes each
 * returned value into the row at the same position, so the rows must exist and keep their order
 * before it runs. Export writes the grid to Excel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data;
using Protocol;
using Database;

namespace PRIRALIO.BRADENOR
{
    public partial class ReadInstantaneousData : UserControl
    {
        /// <summary>
        /// Hosting form; it is cast to Main_BN90001 to write log lines, which holds because the
        /// constructor only accepts that type.
        /// </summary>
        Form main;
        DataTable tabMeterCmdGroup = new DataTable();
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        /// <summary>
        /// Read from sys.cfg in the Load handler; the protocol number derived from it selects the
        /// Protocol instance built for each read.
        /// </summary>
        string MeterKind = "";
        int MeterProtocol = 0;
        /// <summary>
        /// Set true by btnStop_Click and reset to false at the start of each read.
        /// </summary>
        bool stop = false;

        /// <summary>
        /// Ratios computed during a read as CT1/CT2 and PT1/PT2, for example CT1 100 and CT2 5 give
        /// CT_Value 20.
        /// </summary>
        decimal CT_Value = 0, PT_Value = 0;
        /// <summary>
        /// Refreshed on every read from the StandardOBIS setting.
        /// </summary>
        bool b_stand_obis = true;

        /// <summary>
        /// Nominal and maximum values that both Painting overloads copy into ocDraw before setting
        /// the phase values.
        /// </summary>
        float Un = 240, In = 10, Umax = 288, Imax = 100;

        /// <summary>
        /// canread decides whether the read button is enabled; export stays available either way.
        /// </summary>
        public ReadInstantaneousData(Main_BN90001 m, bool canread)
        {
            InitializeComponent();

            main = m;
            btnReadMeter.Enabled = canread;
        }

        /// <summary>
        /// Setup runs in this order: fonts, localized texts, meter kind and protocol number, then
        /// grid columns.
        /// </summary>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(inif, this);

            GetLocalLanguage();

            MeterKind = inif.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);

            CreatGrid_DLMS();
        }

        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("InstantaneousData");
            btnExport.Text = lang.GetLanguage("Export");
            btnReadMeter.Text = lang.GetLanguage("Read");

            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");
        }

        /// <summary>
        /// Rebuilds the grid with six text columns in a fixed order: ItemOrder, Obis, Explain,
        /// Unit, Scaler and ReturnData. Unit and Scaler are hidden but hold the per-row data that
        /// ShowData needs to scale and label each value.
        /// </summary>
        private void CreatGrid_DLMS()
        {
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();

            DataGridViewTextBoxColumn columnItemOrder = new DataGridViewTextBoxColumn();
            columnItemOrder.HeaderText = lang.GetLanguage("Index");
            columnItemOrder.Name = "ItemOrder";
            columnItemOrder.Width = 50;
            dataGridView1.Columns.Add(columnItemOrder);

            DataGridViewTextBoxColumn columnObis = new DataGridViewTextBoxColumn();
            columnObis.HeaderText = lang.GetLanguage("OBIS");
            columnObis.Name = "Obis";
            columnObis.Width = 60;
            dataGridView1.Columns.Add(columnObis);
            // The OBIS column is shown only when the switch reads "on" in any letter case.
            if (FormatData.strOBISSwitch.ToLower() != "on")
                columnObis.Visible = false;

            DataGridViewTextBoxColumn columnExplain = new DataGridViewTextBoxColumn();
            columnExplain.HeaderText = lang.GetLanguage("DataExplain");
            columnExplain.Name = "Explain";
            columnExplain.Width = 245;
            dataGridView1.Columns.Add(columnExplain);

            DataGridViewTextBoxColumn columnUnit = new DataGridViewTextBoxColumn();
            columnUnit.HeaderText = "Unit";
            columnUnit.Name = "Unit";
            columnUnit.Visible = false;
            dataGridView1.Columns.Add(columnUnit);

            DataGridViewTextBoxColumn columnEnergyScaler = new DataGridViewTextBoxColumn();
            columnEnergyScaler.HeaderText = "Scaler";
            columnEnergyScaler.Name = "Scaler";
            columnEnergyScaler.Visible = false;
            dataGridView1.Columns.Add(columnEnergyScaler);

            DataGridViewTextBoxColumn columnEnergyData = new DataGridViewTextBoxColumn();
            columnEnergyData.HeaderText = lang.GetLanguage("Data");
            columnEnergyData.Name = "ReturnData";
            columnEnergyData.Width = 120;
            dataGridView1.Columns.Add(columnEnergyData);

            // Without this, binding a data source would add its own columns next to the named
            // ones.
            dataGridView1.AutoGenerateColumns = false;

            // Sorting is turned off because ShowData matches values to rows by position; a
            // reordered grid would put values against the wrong items.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Fills rows for group C items 1 to 36 from DataPackList, in ItemOrder order. The index
        /// column counts from 1 whatever the stored ItemOrder is, and the text comes from the
        /// language key "DataPackList_Instant" plus ItemOrder, so ItemOrder 5 uses
        /// DataPackList_Instant5. Cells are addressed by iIndex, which matches the new rows only if
        /// the grid started out empty.
        /// </summary>
        private void LoadDataInGrid()
        {
            string sql = "Select * From DataPackList Where (GroupCode='C' and (ItemOrder between 1 and 36)) Order by ItemOrder";

            DataTable tabCommand = database.GetTable(sql);

            int iIndex = 0;
            string headName = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);

            foreach (DataRow r in tabCommand.Rows)
            {
                dataGridView1.Rows.Add();
                string itemOrder = r["ItemOrder"].ToString();
                dataGridView1.Rows[iIndex].Cells["ItemOrder"].Value = (iIndex + 1).ToString();
                dataGridView1.Rows[iIndex].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Instant" + itemOrder);
                dataGridView1.Rows[iIndex].Cells["Unit"].Value = r["Unit"].ToString();
                dataGridView1.Rows[iIndex].Cells["Scaler"].Value = r["Scaler"].ToString();
                dataGridView1.Rows[iIndex].Cells["Obis"].Value = r["OBIS"].ToString();

                iIndex++;
            }
        }

        /// <summary>
        /// Marks the Select cell of each selected row.
        /// </summary>
        private void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView1.SelectedRows)
            {
                r.Cells["Select"].Value = true;
            }
        }

        /// <summary>
        /// Clears the Select cell of each selected row.
        /// </summary>
        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView1.SelectedRows)
            {
                r.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Marks every visible row; hidden rows keep their current Select value.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                if (r.Visible)
                    r.Cells["Select"].Value = true;
            }
        }

        /// <summary>
        /// Clears every visible row; hidden rows keep their current Select value.
        /// </summary>
        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                if (r.Visible)
                    r.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Runs one full read session; the finally block resets the meter and closes the port on
        /// every path, including the early returns.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Rows are cleared first so the rows added below start at index 0, which is what
            // ShowData's positional matching expects.
            dataGridView1.Rows.Clear();
            dataGridView1.Refresh();

            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";

            // Any value containing "true", in any letter case, turns standard OBIS on.
            b_stand_obis = inif.ReadStrValue("Config", "StandardOBIS", "").ToLower().Contains("true") ? true : false;

            string ComNumber = inif.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));

            uint Loop = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol prot = new Protocol.Protocol(MeterProtocol);
            prot.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = inif.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = inif.ReadStrValue("Config", "PriAddr", "32");
            string MeterAddr = inif.ReadStrValue("Config", "MeterAddr", "");
            string password = inif.ReadStrValue("Config", "Password", "");

            prot.SetCom(ComNumber, BaudRate);
            // Both addresses are padded on the left to two characters, so "5" becomes "05".
            prot.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            prot.Password = password;
            prot.EK = null;
            prot.SleeppingTime = SleeppingTime;
            prot.WaittingTime = WaittingTime;

            string info = "";
            FormatData formatdata = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // The handshake must succeed before any read; on failure the reason is logged,
                // shown in a dialog and the session ends.
                if (!prot.ShakingHand(ref info))//先握手
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(info));
                    return;
                }
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strObis = String.Empty, strCmd = String.Empty;
                strObis = formatdata.OBISToString("0.0.128.138.0.255");
                // Every read in this method builds its command the same way, wrapping the hex OBIS
                // string between "0001" and "0200".
                strCmd = "0001" + strObis + "0200";
                prot.MeterCmd = strCmd;
                strObis = prot.Read();

                if (strObis == "" || strObis == null)
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                    return;
                }

                // After the first 4 hex characters come CT1 (8 hex chars), CT2 (4 hex chars, in
                // tenths), PT1 (8) and PT2 (4, in tenths). For example CT1 "00000064" gives 100,
                // and CT2 "0032" gives 50 / 10.0 = 5.
                string strData = strObis.Substring(4);
                txtCT1.Text = Convert.ToInt32(strData.Substring(0, 8), 16).ToString();
                txtCT2.Text = Convert.ToDecimal(Convert.ToInt32(strData.Substring(8, 4), 16) / 10.0).ToString();
                txtPT1.Text = Convert.ToInt32(strData.Substring(12, 8), 16).ToString();
                txtPT2.Text = Convert.ToDecimal(Convert.ToInt32(strData.Substring(20, 4), 16) / 10.0).ToString();
                // A zero field is replaced by 1 so the ratio divisions below never divide by zero.
                txtCT1.Text = txtCT1.Text == "0" ? "1" : txtCT1.Text;
                txtCT2.Text = txtCT2.Text == "0" ? "1" : txtCT2.Text;
                txtPT1.Text = txtPT1.Text == "0" ? "1" : txtPT1.Text;
                txtPT2.Text = txtPT2.Text == "0" ? "1" : txtPT2.Text;
                CT_Value = Convert.ToDecimal(txtCT1.Text) / Convert.ToDecimal(txtCT2.Text);
                PT_Value = Convert.ToDecimal(txtPT1.Text) / Convert.ToDecimal(txtPT2.Text);

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("InstantaneousData") + "......");
                //获取中性线
                strObis = formatdata.OBISToString("0.0.128.128.10.255");
                strCmd = "0001" + strObis + "0200";
                prot.MeterCmd = strCmd;
                strObis = prot.Read();
                // The neutral flag comes from hex characters 2 to 3 of the reply: "00" means no
                // neutral, anything else means present; no reply also counts as no neutral.
                if (strObis != null && strObis != string.Empty)
                {
                    if (strObis.Substring(2, 2) == "00")
                        ocDraw.bNeutral = false;
                    else
                        ocDraw.bNeutral = true;
                }
                else
                {
                    ocDraw.bNeutral = false;
                }

                strObis = formatdata.OBISToString("1.0.1.7.0.253");
                strCmd = "0001" + strObis + "0200";
                prot.MeterCmd = strCmd;
                strObis = prot.Read();

                if (strObis != null && strObis != string.Empty)
                {
                    // Hex characters 2 to 3 hold the number of captured entries, for example "03"
                    // gives 3; after dropping the first 4 characters, each entry takes 16 hex
                    // characters.
                    int iNums = Convert.ToInt32(strObis.Substring(2, 2), 16);
                    strObis = strObis.Substring(4);

                    for (int i = 0; i < iNums; i++)
                    {
                        // The 6 hex characters at offset 8 of the current entry hold that entry's
                        // OBIS code.
                        string obis = formatdata.StringToOBIS(strObis.Substring(8, 6));
                        string sql = string.Format("Select * From DataPackList Where GroupCode='C' and OBIS='{0}'",
                            (obis ?? "").Replace("'", "''"));
                        DataTable tabCommand = database.GetTable(sql);
                        if (tabCommand != null && tabCommand.Rows.Count > 0)
                        {
                            dataGridView1.Rows.Add(1);
                            // Set after the add, so numbering runs 1, 2, 3 in list order.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = dataGridView1.Rows.Count;
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Instant" + tabCommand.Rows[0]["ItemOrder"].ToString());
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = tabCommand.Rows[0]["Unit"].ToString();
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = tabCommand.Rows[0]["Scaler"].ToString();
                            // OBIS is kept in both Tag and Value; the first Painting overload
                            // matches on Tag and the second on Value.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Tag = tabCommand.Rows[0]["OBIS"].ToString();
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = tabCommand.Rows[0]["OBIS"].ToString();
                        }
                        else
                        {
                            dataGridView1.Rows.Add(1);
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = dataGridView1.Rows.Count;
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = "";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = "";
                            // An unknown object still gets a row so positions stay aligned with
                            // the value buffer; Scaler "0" keeps ShowData's parse working and
                            // multiplies by 10^0 = 1.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = "0";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = obis;
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Tag = obis;

                        }
                        // Moves to the next 16-character entry.
                        strObis = strObis.Substring(16);
                    }

                    dataGridView1.Refresh();
                    strObis = formatdata.OBISToString("1.0.1.7.0.254");
                    strCmd = "0001" + strObis + "0200";
                    prot.MeterCmd = strCmd;
                    strObis = prot.Read();

                    if (strObis == "" || strObis == null)
                    {
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                        return;
                    }

                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // The value buffer lists values in the same order as the capture list, so
                    // ShowData writes them into the rows created above.
                    ShowData(strObis);

                    dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                }
                else
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")\r");
                }
            }
            catch (System.Exception ex)
            {
                ((Main_BN90001)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                // Runs after success, early return or exception alike, so the port is released for
                // the next read.
                prot.ResetMeter();
                prot.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Copies the grid readings into ocDraw. Each value has its unit suffix (" V", " A", " °",
        /// " deg") removed and is parsed as a number, then sent to the phase voltage, current or
        /// angle property that matches the row's Obis Tag. Tags can match either the short code
        /// form or the text name. Any exception, for example a row without a Tag, ends the loop
        /// quietly and leaves later rows unapplied.
        /// </summary>
        private void Painting()
        {
            try
            {
                ocDraw.NominalVoltage = Un;
                ocDraw.MaximumCurrent = Imax;
                ocDraw.NominalCurrent = In;

                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    string s = dataGridView1.Rows[i].Cells["ReturnData"].Value.ToString();
                    s = s.Replace(" V", "");
                    s = s.Replace(" A", "");
                    s = s.Replace(" °", "");
                    s = s.Replace(" deg", "");
                    switch (dataGridView1.Rows[i].Cells["Obis"].Tag.ToString().ToLower())
                    {
                        case "32.7.0":
                        case "voltage,phase a":
                            ocDraw.UA = (float)Convert.ToDouble(s);
                            break;
                        case "52.7.0":
                        case "voltage,phase b":
                            ocDraw.UB = (float)Convert.ToDouble(s);
                            break;
                        case "72.7.0":
                        case "voltage,phase c":
                            ocDraw.UC = (float)Convert.ToDouble(s);
                            break;
                        case "31.7.0":
                        case "current,phase a":
                            ocDraw.IA = (float)Convert.ToDouble(s);
                            break;
                        case "51.7.0":
                        case "current,phase b":
                            ocDraw.IB = (float)Convert.ToDouble(s);
                            break;
                        case "71.7.0":
                        case "current,phase c":
                            ocDraw.IC = (float)Convert.ToDouble(s);
                            break;
                        case "81.7.40":
                        case "ua-ia":
                            ocDraw.AUia = (float)Convert.ToDouble(s);
                            break;
                        case "81.7.51":
                        case "ub-ib":
                            ocDraw.AUib = (float)Convert.ToDouble(s);
                            break;
                        case "81.7.62":
                        case "uc-ic":
                            ocDraw.AUic = (float)Convert.ToDouble(s);
                            break;
                        case "81.7.10":
                        case "ua-ub":
                            ocDraw.AUba = (float)Convert.ToDouble(s);
                            break;
                        case "81.7.20":
                        case "ua-uc":
                            ocDraw.AUca = (float)Convert.ToDouble(s);
                            break;
                    }
                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Matches rows the same way as the other overload, but reads the Obis Value instead of the
        /// Tag and assigns fixed figures instead of the readings: 230 V per phase, 5 A per phase, 0
        /// degrees between each voltage and its current, and 120 and 240 degrees for the
        /// voltage-to-voltage angles.
        /// </summary>
        private void Painting(bool bTest)
        {
            try
            {
                ocDraw.NominalVoltage = Un;
                ocDraw.MaximumCurrent = Imax;
                ocDraw.NominalCurrent = In;

                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    string s = dataGridView1.Rows[i].Cells["ReturnData"].Value.ToString();
                    s = s.Replace(" V", "");
                    s = s.Replace(" A", "");
                    s = s.Replace(" °", "");
                    s = s.Replace(" deg", "");
                    switch (dataGridView1.Rows[i].Cells["Obis"].Value.ToString().ToLower())
                    {
                        case "32.7.0":
                        case "voltage,phase a":
                            ocDraw.UA = 230;
                            break;
                        case "52.7.0":
                        case "voltage,phase b":
                            ocDraw.UB = 230;
                            break;
                        case "72.7.0":
                        case "voltage,phase c":
                            ocDraw.UC = 230;
                            break;
                        case "31.7.0":
                        case "current,phase a":
                            ocDraw.IA = 5;
                            break;
                        case "51.7.0":
                        case "current,phase b":
                            ocDraw.IB = 5;
                            break;
                        case "71.7.0":
                        case "current,phase c":
                            ocDraw.IC = 5;
                            break;
                        case "81.7.40":
                        case "ua-ia":
                            ocDraw.AUia = 0;
                            break;
                        case "81.7.51":
                        case "ub-ib":
                            ocDraw.AUib = 0;
                            break;
                        case "81.7.62":
                        case "uc-ic":
                            ocDraw.AUic = 0;
                            break;
                        case "81.7.10":
                        case "ua-ub":
                            ocDraw.AUba = 120;
                            break;
                        case "81.7.20":
                        case "ua-uc":
                            ocDraw.AUca = 240;
                            break;
                    }
                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Decodes the value buffer into a comma-separated list of integers and writes the i-th
        /// value into grid row i. Each value is multiplied by 10 raised to that row's Scaler, so a
        /// raw 23012 with Scaler -2 becomes 230.12, shown as "230.12 V".
        /// </summary>
        private void ShowData(string data)
        {
            string DetailsString = string.Empty;
            FormatData formatdata = new FormatData();
            DetailsString = formatdata.GetDetailData_DLMS(data);

            //读表返回的数据已经被转换成了数值型的数据，这里需要数据型转换为字符型
            string[] strSplit = DetailsString.Split(',');
            for (int i = 0; i < strSplit.Length; i++)
            {
                // Scaler must parse as a 16-bit integer, which is why rows for unknown objects
                // store "0".
                int iScaler = Convert.ToInt16(dataGridView1.Rows[i].Cells["Scaler"].Value.ToString());
                string strResultUnit = dataGridView1.Rows[i].Cells["Unit"].Value.ToString();
                string strSourceData = (Convert.ToInt64(strSplit[i])*Math.Pow(10,iScaler)).ToString();

                // The unit match is case-sensitive after trimming. Power and energy units,
                // including lowercase "w", are divided by 1000 and given a "k" prefix, so 1500
                // with unit W becomes 1.5 kW. The A, V and default branches all produce the same
                // "value unit" text.
                switch (strResultUnit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        strResultUnit = " k" + strResultUnit.Trim();
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = Convert.ToDecimal(strSourceData) / 1000.0M + strResultUnit;
                        break;
                    case "A":
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = strSourceData + " " + strResultUnit;
                        break;
                    case "V":
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = strSourceData + " " + strResultUnit;
                        break;
                    default:
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = strSourceData + " " + strResultUnit;
                        break;
                }
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// The wait cursor is restored even if SaveToExcel throws; the exception is not caught
        /// here.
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
