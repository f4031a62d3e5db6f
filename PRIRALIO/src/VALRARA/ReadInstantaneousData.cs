/*
 * Reads instantaneous electrical values from a meter over a serial port and shows them in a grid
 * next to the ocDraw control, which takes phase voltages, currents and angles. On load the control
 * reads sys.cfg for font, language and meter kind, then builds the grid columns. The read button
 * opens the port, shakes hands, reads the CT/PT ratios, neutral presence and the voltage, current
 * and power scalers, and reads a list of captured items to build one grid row per item. It then
 * reads the matching list of values, which ShowData scales into those rows by position. Painting
 * parses the formatted grid text back into numbers for ocDraw. Progress and errors go to the log
 * of the owning Main_VALRARA.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using Protocol;
using Database;
using IniFiles;

namespace PRIRALIO.VALRARA
{
    public partial class ReadInstantaneousData : UserControl
    {
        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Used to look up DataPackList rows by group and OBIS when the grid is built.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        Form main;
        string MeterKind = "";
        /// <summary>
        /// Protocol number derived from MeterKind in the Load handler; it stays 0 until that
        /// handler has run, and each read creates its Protocol object from it.
        /// </summary>
        int MeterProtocol = 0;
        /// <summary>
        /// Cleared at the start of every read and set by btnStop_Click.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Ratio of primary to secondary read from the meter: for example, 100 / 5 gives 20.
        /// PT_Value is built the same way.
        /// </summary>
        decimal CT_Value = 0;
        decimal PT_Value = 0;
        /// <summary>
        /// Refreshed on every read; true when the StandardOBIS entry contains "true" in any letter
        /// case.
        /// </summary>
        bool b_stand_obis = true;

        /// <summary>
        /// Un, In and Imax are written into ocDraw by Painting as its nominal voltage, nominal
        /// current and maximum current.
        /// </summary>
        float Un = 240;
        float In = 10;
        float Umax = 288;
        float Imax = 100;

        /// <summary>
        /// Powers of ten applied to raw values, for example -2 turns 23015 into 230.15. Each
        /// successful scaler read overwrites them, and a failed read keeps whatever value the
        /// previous read left.
        /// </summary>
        int iVoltageScaler = -2;
        int iCurrentScaler = -2;
        int iPowerScaler = -1;

        /// <summary>
        /// canread decides whether reading is allowed. main must be a Main_VALRARA, because
        /// logging casts it to that type.
        /// </summary>
        public ReadInstantaneousData(Main_VALRARA m, bool canread)
        {
            InitializeComponent();
            main =m;    
            // When canread is false the read button is disabled, so none of the meter traffic
            // below can start.
            btnReadMeter.Enabled = canread; 
        }

        /// <summary>
        /// Language must load before CreatGrid_DLMS because the column headers come from lang, and
        /// MeterProtocol must be set before any read.
        /// </summary>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            //初始化本地语言
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini,this);
            GetLocalLanguage();
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            // An empty MeterKind is passed through unchanged when the key is absent.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            #region 根据协议创建列表
            CreatGrid_DLMS();
            #endregion
        }

        /// <summary>
        /// Replaces the designer's fixed Chinese captions with text from the current language
        /// table.
        /// </summary>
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
        /// The column Names are keys that LoadDataInGrid, ShowData and Painting use to address
        /// cells, so renaming a column breaks all of them.
        /// </summary>
        private void CreatGrid_DLMS()
        {
            // Clearing the DataSource and the columns first means a second call rebuilds the grid
            // instead of adding duplicate columns.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();

            //序号
            DataGridViewTextBoxColumn colItemOrder = new DataGridViewTextBoxColumn();
            colItemOrder.HeaderText = lang.GetLanguage("Index");
            colItemOrder.Name = "ItemOrder";
            colItemOrder.Width = 50;
            dataGridView1.Columns.Add(colItemOrder);

            //OBIS标签
            DataGridViewTextBoxColumn colOBIS = new DataGridViewTextBoxColumn();
            colOBIS.HeaderText = lang.GetLanguage("OBIS");
            colOBIS.Name = "Obis";
            colOBIS.Width = 60;
            dataGridView1.Columns.Add(colOBIS);
            // The Obis column is hidden unless the switch is "on" in any case, but it still
            // carries the Value and Tag that Painting reads.
            if (FormatData.strOBISSwitch.ToLower() != "on")
                colOBIS.Visible = false;

            //描述
            DataGridViewTextBoxColumn colName = new DataGridViewTextBoxColumn();
            colName.HeaderText = lang.GetLanguage("DataExplain");
            colName.Name = "Explain";
            colName.Width = 245;
            dataGridView1.Columns.Add(colName);

            //单位
            DataGridViewTextBoxColumn colUnit = new DataGridViewTextBoxColumn();
            colUnit.HeaderText = "Unit";
            colUnit.Name = "Unit";
            // Unit and Scaler stay hidden, yet ShowData reads both from every row to format the
            // value in that row.
            colUnit.Visible = false;
            dataGridView1.Columns.Add(colUnit);

            //偏移
            DataGridViewTextBoxColumn colScaler = new DataGridViewTextBoxColumn();
            colScaler.HeaderText = "Scaler";
            colScaler.Name = "Scaler";
            colScaler.Visible = false;
            dataGridView1.Columns.Add(colScaler);

            //结果
            DataGridViewTextBoxColumn colResult = new DataGridViewTextBoxColumn();
            colResult.HeaderText = lang.GetLanguage("Data");
            colResult.Name = "ReturnData";
            colResult.Width = 120;
            dataGridView1.Columns.Add(colResult);

            // With this set to false, binding a data source cannot add columns beyond the ones
            // defined above.
            dataGridView1.AutoGenerateColumns = false;

            // Rows must keep the order in which they were added, because ShowData pairs the n-th
            // value from the meter with the n-th row.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

        }

        /// <summary>
        /// 把明细数据装载到摘要宽口控件中
        /// </summary>
        private void LoadDataInGrid()
        {
            // Takes items 1 to 36 of group C in ItemOrder order.
            String strSQL = "Select * From DataPackList Where (GroupCode='C' and (ItemOrder between 1 and 36)) Order by ItemOrder";
            DataTable table = database.GetTable(strSQL);
            int row = 0;
            string temp = "";

            string CmdHead = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);

            foreach (DataRow item in table.Rows)
            {
                dataGridView1.Rows.Add();
                temp = item["ItemOrder"].ToString();
                // The shown index is the running position (row + 1). The database ItemOrder is
                // used only to build the translation key, such as "DataPackList_Instant5".
                dataGridView1.Rows[row].Cells["ItemOrder"].Value = (row + 1).ToString();
                dataGridView1.Rows[row].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Instant" + temp);
                dataGridView1.Rows[row].Cells["Unit"].Value = item["Unit"].ToString();
                dataGridView1.Rows[row].Cells["Scaler"].Value = item["Scaler"].ToString();
                dataGridView1.Rows[row].Cells["Obis"].Value = item["OBIS"].ToString();
                row++;
            }
        }

        #region 右键菜单
        /// <summary>
        /// Writes true into the "Select" cell of each selected row. menuClear_Click writes false
        /// the same way.
        /// </summary>
        private void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow item in dataGridView1.SelectedRows)
            {
                item.Cells["Select"].Value = true;
            }
        }

        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow item in dataGridView1.SelectedRows)
            {
                item.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Unlike the two handlers above, the select-all and clear-all handlers go through every
        /// row but touch only the visible ones.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow item in dataGridView1.Rows)
            {
                if (item.Visible == true)
                    item.Cells["Select"].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow item in dataGridView1.Rows)
            {
                if (item.Visible == true)
                    item.Cells["Select"].Value = false;
            }
        }

        #endregion

        #region
        /// <summary>
        /// Runs one full read session. Each step's reply drives the next step, and the grid and
        /// ocDraw are filled only when the capture list and the value list are both read.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Starting from an empty grid makes the new rows begin at index 0, which matches the
            // positions of the values that ShowData receives.
            dataGridView1.Rows.Clear();
            dataGridView1.Refresh();

            #region 抄表操作
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            b_stand_obis = ini.ReadStrValue("Config", "StandardOBIS", "").ToLower().Contains("true") ? true : false;
            string portName = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a non-numeric config entry throws out
            // of the handler without a log entry and before the port is touched.
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitting = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint count = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = ini.ReadStrValue("Config", "Password", "");


            protocol.SetCom(portName, baudRate);
            // Both addresses are left-padded to two characters, so "5" becomes "05". Longer values
            // are kept as they are.
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = strPassword;
            protocol.EK = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = waitting;
            string strWarning = "";
            FormatData format = new FormatData();
            // The finally block resets the meter, closes the port and restores the cursor on every
            // exit, including the early returns and the catch.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                #region 建立链路
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // If the handshake fails, the failure is logged, the translated warning is shown
                // in a dialog, and the method returns before any data command is sent.
                if (!protocol.ShakingHand(ref strWarning))
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strWarning));
                    return;
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
                string obis = string.Empty;
                string cmd = string.Empty;

                #region CT PT 读取
                obis = format.OBISToString("0.0.128.138.0.255");
                // The command follows the DLMS/COSEM attribute descriptor: class id 0001 (Data),
                // the six OBIS bytes, then attribute 02 (value).
                cmd = String.Format("0001{0}0200", obis);
                protocol.MeterCmd = cmd;
                // The reply string reuses the obis variable. An empty or null reply aborts the
                // whole read.
                obis = protocol.Read();
                if (obis == "" || obis == null)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    return;
                }
                else
                {
                    // After the first four hex characters are skipped, the layout is CT primary (8
                    // hex), CT secondary ×10 (4 hex), PT primary (8 hex), PT secondary ×10 (4
                    // hex). For example, "00000064" gives 100 and "0032" gives 50 / 10 = 5.
                    string strData = obis.Substring(4);
                    txtCT1.Text = Convert.ToInt32(strData.Substring(0, 8), 16).ToString();
                    txtCT2.Text = ((decimal)(Convert.ToInt32(strData.Substring(8, 4), 16) / 10d)).ToString();
                    txtPT1.Text = Convert.ToInt32(strData.Substring(12, 8), 16).ToString();
                    txtPT2.Text = ((decimal)(Convert.ToInt32(strData.Substring(20, 4), 16) / 10d)).ToString();
                    // A zero is replaced by 1 so that the divisions below can never divide by
                    // zero.
                    txtCT1.Text = (txtCT1.Text == "0" ? "1" : txtCT1.Text);
                    txtCT2.Text = (txtCT2.Text == "0" ? "1" : txtCT2.Text);
                    txtPT1.Text = (txtPT1.Text == "0" ? "1" : txtPT1.Text);
                    txtPT2.Text = (txtPT2.Text == "0" ? "1" : txtPT2.Text);
                    // For example, 100 / 5 gives a CT ratio of 20.
                    CT_Value = Convert.ToDecimal(txtCT1.Text) / Convert.ToDecimal(txtCT2.Text);
                    PT_Value = Convert.ToDecimal(txtPT1.Text) / Convert.ToDecimal(txtPT2.Text);
                }
                #endregion

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("InstantaneousData") + "......");
                //是否具备中性线电流条目
                obis = format.OBISToString("0.0.128.128.10.255");
                // Asks whether the meter has a neutral-current item. The answer sets
                // ocDraw.bNeutral.
                cmd = String.Format("0001{0}0200", obis);
                protocol.MeterCmd = cmd;
                obis = protocol.Read();
                if (obis != null && obis != string.Empty)
                {
                    // Hex characters 2 and 3 of the reply decide the flag: "00" means no neutral,
                    // and anything else means there is one. A missing reply also counts as no
                    // neutral.
                    if (obis.Substring(2, 2) == "00")
                        ocDraw.bNeutral = false;
                    else
                        ocDraw.bNeutral = true;
                }
                else
                {
                    ocDraw.bNeutral = false;
                }

                //电压档位
                obis = format.OBISToString("1.0.32.7.0.255");
                // Class 0003 (Register), attribute 03 (scaler_unit) of the phase-A voltage
                // register.
                cmd = String.Format("0003{0}0300", obis);
                protocol.MeterCmd = cmd;
                obis = protocol.Read();
                if (obis != null && obis != string.Empty)
                {
                    // The first comma-separated field is the scaler. A non-integer field throws
                    // into the catch below, and then no rows are built.
                    obis = format.GetDetailData_DLMS(obis);
                    string[] strData = obis.Split(',');
                    iVoltageScaler = Int32.Parse(strData[0]);
                }

                //电流档位
                obis = format.OBISToString("1.0.31.7.0.255");
                // The same scaler read for the phase-A current register.
                cmd = String.Format("0003{0}0300", obis);
                protocol.MeterCmd = cmd;
                obis = protocol.Read();
                if (obis != null && obis != string.Empty)
                {
                    obis = format.GetDetailData_DLMS(obis);
                    string[] strData = obis.Split(',');
                    iCurrentScaler = Int32.Parse(strData[0]);
                }

                //功率档位
                obis = format.OBISToString("1.0.21.7.0.255");
                // The same scaler read for the active power register. ShowData applies this scaler
                // to every W, var and VA row.
                cmd = String.Format("0003{0}0300", obis);
                protocol.MeterCmd = cmd;
                obis = protocol.Read();
                if (obis != null && obis != string.Empty)
                {
                    obis = format.GetDetailData_DLMS(obis);
                    string[] strData = obis.Split(',');
                    iPowerScaler = Int32.Parse(strData[0]);
                }


                // Reads the list of items captured in the instantaneous data set. Each entry
                // becomes one grid row, in the order the meter returns them.
                obis = format.OBISToString("1.0.1.7.0.253");
                cmd = String.Format("0001{0}0200", obis);
                protocol.MeterCmd = cmd;
                obis = protocol.Read();
                if (obis != null && obis != string.Empty)
                {
                    // Hex characters 2 and 3 give the entry count: "0C" gives 12 rows. The header
                    // is then dropped.
                    int rows = Convert.ToInt32(obis.Substring(2, 2), 16);
                    obis = obis.Substring(4);
                    for (int i = 0; i < rows; i++)
                    {
                        // Each entry is 16 hex characters long. Characters 8 to 13 (three bytes)
                        // go to StringToOBIS, and the result is the key matched against
                        // DataPackList and later against Painting's cases.
                        string tmp = format.StringToOBIS(obis.Substring(8, 6));
                        // Single quotes are doubled so that the value stays inside the SQL string
                        // literal.
                        string strSQL = string.Format("Select * From DataPackList Where GroupCode='C' and OBIS='{0}'", (tmp ?? "").Replace("'", "''"));
                        DataTable tab = database.GetTable(strSQL);

                        if (tab != null && tab.Rows.Count > 0)
                        {
                            dataGridView1.Rows.Add(1);
                            // The shown index is the row count right after the add, which makes it
                            // 1-based.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = dataGridView1.Rows.Count;
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Instant" + tab.Rows[0]["ItemOrder"].ToString());
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = tab.Rows[0]["Unit"].ToString();
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = tab.Rows[0]["Scaler"].ToString();
                            // Tag and Value both receive the OBIS text, because Painting matches
                            // on the Tag.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Tag = tab.Rows[0]["OBIS"].ToString();
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = tab.Rows[0]["OBIS"].ToString();
                        }
                        else
                        {
                            // An item not in the table still gets a row, so value positions stay
                            // aligned. Its scaler of "0" and empty unit make ShowData show the raw
                            // integer.
                            dataGridView1.Rows.Add(1);
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = dataGridView1.Rows.Count;
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = "";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = "";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = "0";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = tmp;
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Tag = tmp;
                        }
                        // Moves to the next 16-character entry.
                        obis = obis.Substring(16);
                    }

                    dataGridView1.Refresh();

                    // Reads the values for the captured items, in the same order as the rows just
                    // built.
                    obis = format.OBISToString("1.0.1.7.0.254");
                    cmd = String.Format("0001{0}0200", obis);
                    protocol.MeterCmd = cmd;
                    obis = protocol.Read();
                    if (obis == "" || obis == null)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                        return;
                    }
                    else
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        // ShowData must run before Painting, because Painting parses the text that
                        // ShowData writes into ReturnData.
                        ShowData(obis);
                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                        Painting();
                    }
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                }



            }
            catch (Exception err)
            {
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, err.Message + "\r");
                // Any exception from parsing or from the protocol ends the read with only a log
                // line. The finally block below still runs.
                return;
            }
            finally
            {
                //关闭串口                
                protocol.ResetMeter();
                // The port is closed only after the meter reset, because the reset needs the open
                // link.
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
            }
            #endregion
        }
#endregion
        //插入UI
        private void Painting()
        {
            // Copies the voltage, current and angle rows into ocDraw. Any exception, for example
            // from a row without a value, ends the loop and is discarded, so the rows after it do
            // not reach ocDraw.
            try
            {
                ocDraw.NominalVoltage = Un;
                ocDraw.MaximumCurrent = Imax;
                ocDraw.NominalCurrent = In;

                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    // Strips the unit suffixes that ShowData appended, so "230.15 V" becomes
                    // "230.15" before it is converted.
                    string Result = dataGridView1.Rows[i].Cells["ReturnData"].Value.ToString();
                    Result = Result.Replace(" V", "");
                    Result = Result.Replace(" A", "");
                    Result = Result.Replace(" °", "");
                    Result = Result.Replace(" deg", "");

                    // Matches either the short OBIS form, such as "32.7.0" for phase-A voltage, or
                    // a text name, compared in lower case. Rows that match no case are skipped.
                    switch (dataGridView1.Rows[i].Cells["Obis"].Tag.ToString().ToLower())
                    {
                        #region obis
                        case "32.7.0":
                        case "voltage,phase a":
                            ocDraw.UA = (float)Convert.ToDouble(Result);
                            break;
                        case "52.7.0":
                        case "voltage,phase b":
                            ocDraw.UB = (float)Convert.ToDouble(Result);
                            break;
                        case "72.7.0":
                        case "voltage,phase c":
                            ocDraw.UC = (float)Convert.ToDouble(Result);
                            break;
                        case "31.7.0":
                        case "current,phase a":
                            ocDraw.IA = (float)Convert.ToDouble(Result);
                            break;
                        case "51.7.0":
                        case "current,phase b":
                            ocDraw.IB = (float)Convert.ToDouble(Result);
                            break;
                        case "71.7.0":
                        case "current,phase c":
                            ocDraw.IC = (float)Convert.ToDouble(Result);
                            break;
                        // The 81.7.x items are angles. The 40, 51 and 62 cases are the angle
                        // between each phase's voltage and current, and the 10 and 20 cases relate
                        // phase A voltage to B and C.
                        case "81.7.40":
                        case "ua-ia":
                            ocDraw.AUia = (float)Convert.ToDouble(Result);
                            break;
                        case "81.7.51":
                        case "ub-ib":
                            ocDraw.AUib = (float)Convert.ToDouble(Result);
                            break;
                        case "81.7.62":
                        case "uc-ic":
                            ocDraw.AUic = (float)Convert.ToDouble(Result);
                            break;
                        case "81.7.10":
                        case "ua-ub":
                            ocDraw.AUba = (float)Convert.ToDouble(Result);
                            break;
                        case "81.7.20":
                        case "ua-uc":
                            ocDraw.AUca = (float)Convert.ToDouble(Result);
                            break; 
                        #endregion
                    }
                }

            }
            catch (Exception exz)
            {
            }
        }

        /// <summary>
        /// Feeds ocDraw a fixed balanced pattern instead of the read values: 230 V and 5 A on each
        /// phase, 0° between each voltage and its current, and 120° and 240° for the other two
        /// voltages. It matches on the Obis Value rather than the Tag.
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
                    string Result = dataGridView1.Rows[i].Cells["ReturnData"].Value.ToString();
                    Result = Result.Replace(" V", "");
                    Result = Result.Replace(" A", "");
                    Result = Result.Replace(" °", "");
                    Result = Result.Replace(" deg", "");

                    switch (dataGridView1.Rows[i].Cells["Obis"].Value.ToString().ToLower())
                    {
                        #region obis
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
                            // 360 - 240 gives 120°. The next case gives 360 - 120 = 240°.
                            ocDraw.AUba = 360 - 240;
                            break;
                        case "81.7.20":
                        case "ua-uc":
                            ocDraw.AUca = 360 - 120;
                            break;
                        #endregion
                    }
                }

            }
            catch (Exception exz)
            {
            }
        }

        #region 显示数据
        /// <summary>
        /// Formats the value list from the meter into the ReturnData cells, pairing the value at
        /// index x with grid row x.
        /// </summary>
        void ShowData(string data)
        {
            string Obis = string.Empty;
            FormatData format = new FormatData();

            // GetDetailData_DLMS turns the raw reply into a comma-separated string of values.
            Obis = format.GetDetailData_DLMS(data);

            string[] ss = Obis.Split(',');
            for (int x = 0; x < ss.Length; x++)
            {
                // Each value index needs a matching row. A value list longer than the grid throws,
                // and btnReadMeter_Click's catch logs it.
                Int16 tmp_Scaler = Convert.ToInt16(dataGridView1.Rows[x].Cells["Scaler"].Value.ToString());
                string tmp_Unit = dataGridView1.Rows[x].Cells["Unit"].Value.ToString();
                // The default scaling uses the row's own scaler: a raw value of 1234 with scaler
                // -1 gives 123.4.
                double dbv_result = Convert.ToInt64(ss[x]) * Math.Pow(10, tmp_Scaler);
                string str_new_result = dbv_result.ToString();
                switch (tmp_Unit.Trim())
                {
                    // Power units use the scaler read from the meter and are shown in kilo units.
                    // For example, raw 12345 with iPowerScaler -1 gives 1234.5 W, shown as "1.2345
                    // kW".
                    case "w":
                    case "W":
                    case "var":
                    case "VA":
                        str_new_result = ((Convert.ToInt64(ss[x]) * Math.Pow(10, iPowerScaler))).ToString();
                        dataGridView1.Rows[x].Cells["ReturnData"].Value = (Convert.ToDecimal(str_new_result) / 1000.0m).ToString() + " k" + tmp_Unit.Trim();
                        break;
                    // Energy units keep the row scaler and are divided by 1000. Raw 123456 with
                    // scaler 0 is shown as "123.456 kWh".
                    case "Wh":
                    case "VAh":
                    case "varh":
                        tmp_Unit = " k" + tmp_Unit.Trim();
                        dataGridView1.Rows[x].Cells["ReturnData"].Value = (Convert.ToDecimal(str_new_result) / 1000.0m).ToString() + tmp_Unit;
                        break;
                    // Current ignores the row scaler: raw 523 with iCurrentScaler -2 is shown as
                    // "5.23 A". Voltage below works the same way with iVoltageScaler.
                    case "A":
                        str_new_result = ((Convert.ToInt64(ss[x]) * Math.Pow(10, iCurrentScaler))).ToString();
                        dataGridView1.Rows[x].Cells["ReturnData"].Value = str_new_result + " " + tmp_Unit;
                        break;
                    case "V":
                        str_new_result = ((Convert.ToInt64(ss[x]) * Math.Pow(10, iVoltageScaler))).ToString();
                        dataGridView1.Rows[x].Cells["ReturnData"].Value = str_new_result + " " + tmp_Unit;
                        break;
                    default:
                        dataGridView1.Rows[x].Cells["ReturnData"].Value = str_new_result + " " + tmp_Unit;
                        break;
                }

            }

        } 
        #endregion

        /// <summary>
        /// Sets the flag that btnReadMeter_Click clears at the start of each read.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        #region 导出
        /// <summary>
        /// Writes the grid as it is shown, including the formatted unit text, through
        /// ExportFileTool.SaveToExcel.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // An exception from the export is not caught here. The finally block still
                // restores the cursor before the exception leaves the handler.
                ExportFileTool.SaveToExcel(dataGridView1);                
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion
    }
}
