/*
 * Reads billing profiles from a meter over DLMS and shows them in a grid that can be exported to
 * Excel. The read-button handler opens the port, shakes hands, and looks up the profile's class
 * and OBIS by the chosen kind. It then reads the capture-object list, which CreatLoadCurveGrid
 * turns into one row per captured item, filling the units and scales arrays by row index. ShowData
 * and DisplayLoadProfile add one column per reading and rely on those arrays, so the grid must be
 * rebuilt before any values are shown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Database;
using Dial;
using Excel=Microsoft.Office.Interop.Excel;

namespace PRIRALIO.JALDERA
{
    public partial class BillingData : UserControl
    {
        /// <summary>
        /// Text for headers, labels and log lines comes from this by key, so shown text depends on
        /// the loaded language table.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Shared parser for DLMS replies and OBIS strings, used by the grid builder,
        /// DisplayLoadProfile and the read handler.
        /// </summary>
        FormatData formatData = new FormatData();

        MyDlg dlg = new MyDlg();
        bool stop = false;

        /// <summary>
        /// Queried for ProfileItems (names, units, scalers) and Command_DLMS_Event (class and OBIS
        /// for a kind).
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Indexed by grid row: slot i holds the unit and scaler of capture item i, so at most 256
        /// items fit.
        /// </summary>
        string[] units = new string[256];
        int[] scales = new int[256];

        /// <summary>
        /// Log calls in the read handler cast this back to Main_JALDERA.
        /// </summary>
        Form main;

        /// <summary>
        /// Log calls cast main to Main_JALDERA, so m must be that form. The canread flag decides
        /// whether reading is offered.
        /// </summary>
        public BillingData(Main_JALDERA m,bool canread)
        {
            InitializeComponent();
            main = m;
            // When canread is false the button stays disabled, so the read handler can never run.
            btnReadMeter.Enabled = canread;
        }


        //创建DataGridView表头
        private void CreatLoadCurveGrid(string[] arrary)
        {
            
            // Clearing the columns starts the grid afresh for each read, before the two fixed
            // columns are added.
            dataGridView1.Columns.Clear();
            int len = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));
            // An empty first entry means no capture objects, so the grid keeps only its two header
            // columns.
            if (arrary[0] == "") return;
            for (int i = 0; i < len; i++)
            {
                string strItem="";
                // Each entry has the form class,OBIS,attribute, split on commas.
                string[] lpObj=arrary[i].Split(',');
                string strClass=lpObj[0];
                string strObis=formatData.StringToOBIS(lpObj[1]);
                // Attribute is padded to two digits and class to four so they match the key format
                // in ProfileItems; quotes are doubled before they go into the SQL text.
                string strAttribute=lpObj[2].PadLeft(2,'0');
                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                strSql = string.Format(strSql, strClass.PadLeft(4, '0').Replace("'", "''"), strObis.Replace("'", "''"), strAttribute.Replace("'", "''"));
                DataTable table = database.GetTable(strSql);
                if(table.Rows.Count!=0)
                {
                    string strUnit = table.Rows[0]["Unit"].ToString();
                    string strName=lang.GetLanguage("proFileItem"+table.Rows[0]["Item"].ToString());
                    // A unit of "null" or empty adds no suffix; otherwise the name reads as
                    // name(unit).
                    if (strUnit == "null" || strUnit=="")
                        strItem = strName;
                    else
                        strItem = strName + "(" + strUnit + ")";
                    // Unit and scaler are saved by row so value columns can scale the value in the
                    // same row.
                    units[i] = table.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(table.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // With no ProfileItems match the row shows the OBIS text and its value is left
                    // unscaled.
                    strItem = strObis;
                    units[i] = "";
                    scales[i] = 0;
                }
                // Row i is added as the i-th entry is handled, so row index matches the index into
                // units and scales.
                dataGridView1.Rows.Add(1);
                dataGridView1.Rows[i].Cells[0].Value = i + 1;
                dataGridView1.Rows[i].Cells[1].Value = strItem;
            }
            
        }

        //显示捕获项数据
        private void ShowData(string data)
        {                        
            string detail = string.Empty;            
            FormatData formatData1 = new FormatData();
            // An empty reply adds no Current column.
            if (data == "") return;
            dataGridView1.Columns.Add("Data0", "Current");
            // The current-value reply starts at the second capture item, so row 0 is set to N/A
            // and reply item i fills row i+1, using scales[i+1] and units[i+1].
            dataGridView1.Rows[0].Cells["Data0"].Value = "N/A";
            detail = formatData1.GetDetailData_DLMS(data);
            string[] item = detail.Split(',');
            for (int i = 0; i < item.Length; i++)
            {
                // A 24-character item is taken to be a date-time and formatted; all others pass
                // through GetProfileData.
                if (item[i].Length == 24)
                {
                    dataGridView1.Rows[i + 1].Cells["Data0"].Value = formatData1.FormatDateTime(item[i], true,false);
                }

                else
                {
                    dataGridView1.Rows[i + 1].Cells["Data0"].Value = GetProfileData(item[i], scales[i + 1], units[i + 1]);
                }
            }
            
        }

        //DLMS抄表
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region 串口及协议参数初始化
            // Port and meter settings come from sys.cfg in the startup folder, with defaults such
            // as COM1 and 1200 baud when a key is absent.
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string com = iniFile.ReadStrValue("COM", "COM", "COM1");
            int bauderate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingtime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol proColumn = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            proColumn.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string meterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFile.ReadStrValue("Config", "Password", "");
            proColumn.SetCom(com, bauderate);
            // The two address fields are padded to at least two characters before the protocol
            // gets them.
            proColumn.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            proColumn.Password = password;
            proColumn.EK = null;
            proColumn.SleeppingTime = sleeppingtime;
            proColumn.WaittingTime = waittingtime;
            #endregion
            string returnString="";
            // Clearing the grid first means a failed read leaves it empty and no stale columns
            // remain.
            dataGridView1.Columns.Clear();
            try
            {
                Cursor = Cursors.WaitCursor;
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                //ShakingHand
                if (!proColumn.ShakingHand(ref returnString))
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proColumn.ReturnErrorInfo + ")\r");
                    // Returning here still runs the finally block, which resets the meter, closes
                    // the port and re-enables the button.
                    dlg.ErrorDlg(lang.GetLanguage(returnString));
                    return;
                }
                else
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string meterCmd = string.Empty;
                string queryCmd = string.Empty;
                string classID = string.Empty;
                string obis = string.Empty;
                // Each kind maps to an event ID; the same IDs appear in the LoadProfileJn language
                // keys.
                if (rbEnergy.Checked) meterCmd = "J1";
                if (rbDemand_ZX.Checked) meterCmd = "J2";
                if (rbDemand_FX.Checked) meterCmd = "J3";
                if (rbTotalDemand.Checked) meterCmd = "J8";
                if (rbApparentDemand.Checked) meterCmd = "J6";

                // A missing row throws at Rows[0], and the outer catch logs that as a failure.
                DataTable dtCmd = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", meterCmd));
                classID = dtCmd.Rows[0]["ClassID"].ToString();
                obis = dtCmd.Rows[0]["Obis"].ToString();
                #region 捕获项
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Items") + "......");
                // Dotted decimal OBIS becomes hex with two digits per field, e.g. 1.0.12.8.0.254
                // gives 01000C0800FE.
                string[] arry = obis.Split('.');
                obis = "";
                for (int i = 0; i < arry.Length; i++)
                    obis += Convert.ToByte(arry[i]).ToString("X2");
                // Class, OBIS, then attribute 3 plus 00; the reply is parsed into '&'-separated
                // class,OBIS,attribute entries that build the rows.
                queryCmd = classID + obis + "0300";
                proColumn.MeterCmd = queryCmd;
                System.Windows.Forms.Application.DoEvents();

                // An empty or null reply logs the protocol's error text and ends the read.
                meterCmd = proColumn.Read();
                if (meterCmd == "" || meterCmd == null)
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proColumn.ReturnErrorInfo + ")\r");
                    return;
                }
                meterCmd = formatData.GetDetailData_DLMS(meterCmd);
                string[] arrayString = meterCmd.Split('&');

                // The grid and the units and scales arrays must be built here before any value
                // column is filled.
                CreatLoadCurveGrid(arrayString);
                
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion 
                #region 当前值

                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                // The current-value read runs only when Login.bVerifyByKey is false.
                if (!Login.bVerifyByKey)
                {
                    // Exceptions here are swallowed, so a bad current-value reply does not stop
                    // the history read below, though an empty reply still returns.
                    try
                    {
                        // The radio's Tag holds the OBIS for the current value, read as class
                        // 0001, attribute 02.
                        if (rbEnergy.Checked) queryCmd = rbEnergy.Tag.ToString();
                        if (rbDemand_ZX.Checked) queryCmd = rbDemand_ZX.Tag.ToString();
                        if (rbDemand_FX.Checked) queryCmd = rbDemand_FX.Tag.ToString();
                        if (rbTotalDemand.Checked) queryCmd = rbTotalDemand.Tag.ToString();
                        if (rbApparentDemand.Checked) queryCmd = rbApparentDemand.Tag.ToString();
                        if(queryCmd.Length>0)
                        {
                            System.Windows.Forms.Application.DoEvents();

                            //单独读取捕获项当前值 Class.obis.attribute[.index]
                            proColumn.MeterCmd = "0001" + formatData.OBISToString(queryCmd) + "0200";
                            meterCmd = proColumn.Read();
                            if (meterCmd == "" || meterCmd == null)
                            {
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proColumn.ReturnErrorInfo + ")\r");
                                return;
                            }
                            ShowData(meterCmd);
                        }                        
                    }
                    catch (Exception)
                    {
                    	
                    }
                }
                #endregion  

                #region 捕获项抄表结果
                // All data reads attribute 2 with no selection; a time range instead sends
                // attribute 2 with selector 01 and the two date-times.
                if (rbAllData.Checked)
                    queryCmd = classID + obis + "0200";
                else
                {
                    int curYear = dtTimeFrom.Value.Year;
                    int curMonth = dtTimeFrom.Value.Month;
                    int curDay = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0, so the two-digit "00" is replaced by "07";
                    // Monday stays "01".
                    string curWeek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each part is hex: month 12 gives 0C and hour 15 gives 0F; the weekday is
                    // decimal, and ten zeros pad the tail.
                    string curDate = curYear.ToString("X4") + curMonth.ToString("X2") + curDay.ToString("X2") + curWeek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    curYear = dtTimeTo.Value.Year;
                    curMonth = dtTimeTo.Value.Month;
                    curDay = dtTimeTo.Value.Day;
                    curWeek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string curDate1 = curYear.ToString("X4") + curMonth.ToString("X2") + curDay.ToString("X2") + curWeek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // The from and to date-times built above are placed between fixed bytes taken
                    // as they stand.
                    string str = "010204020412000809060000010000FF0F02120000090C" + curDate + "090C" + curDate1 + "0100";
                    queryCmd = classID + obis + "0201" + str;
                }
                
                
                proColumn.MeterCmd = queryCmd;
                System.Windows.Forms.Application.DoEvents();
                meterCmd = proColumn.Read();
                if (meterCmd == "" || meterCmd == null)
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proColumn.ReturnErrorInfo + ")\r");
                    return;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //无数据
                if (meterCmd == "0100")
                {
                    // A reply of exactly "0100" means no records; one Previous1 column shows N/A
                    // in every row.
                    dataGridView1.Columns.Add("Data1", lang.GetLanguage("Previous1"));
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        dataGridView1.Rows[i].Cells[dataGridView1.Columns.Count - 1].Value = "N/A";
                    }
                        return;
                }
                DisplayLoadProfile(meterCmd);
                #endregion
            }
            catch (Exception ex)
            {
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure")+"(" + ex.Message + ")\r");
            }
            finally
            {
                // Runs on every exit path, including early returns and caught exceptions.
                proColumn.ResetMeter();
                proColumn.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        //显示抄表结果
        private void DisplayLoadProfile(string data)
        {
            int j = 0;
            // The second byte of the reply is the record count; zero means nothing is shown.
            int ss =Convert.ToInt16(data.Substring(2, 2), 16);
            if (ss == 0) return;
            int plus=0;
            // A count byte above 128 gives how many following bytes hold the real count, e.g. 82
            // means the next two bytes, so the data start after 4+plus*2 hex chars.
            if (ss > 128)
            {
                plus = ss - 128;
                ss=Convert.ToInt16(data.Substring(4, plus*2), 16);
            }

            string trueData = data.Substring(4+plus*2, data.Length-4-plus*2);
            string previeousData = string.Empty;
            // Every record is taken to be the same length: the remaining hex is split evenly by
            // the count.
            int len = trueData.Length/ss;
            for(int n=0;n<ss;n++)
            {
                // Records are read from the end, so with 3 records n=0 takes offset 2*len and
                // fills the Previous1 column.
                previeousData = trueData.Substring((ss - n - 1) * len, len);
                previeousData = formatData.GetDetailData_DLMS(previeousData);
                dataGridView1.Columns.Add("Data" + (n + 1).ToString(), lang.GetLanguage("Previous") + (n + 1).ToString());
                string[] item = previeousData.Split(',');
                j = 0;
                // Unlike ShowData, item j fills row j and uses scales[j] and units[j].
                for (; j < item.Length; j++)
                {
                    if (item[j].Length == 24)
                        dataGridView1.Rows[j].Cells[dataGridView1.Columns.Count - 1].Value = formatData.FormatDateTime(item[j], true, false);
                    else
                        dataGridView1.Rows[j].Cells[dataGridView1.Columns.Count - 1].Value = GetProfileData(item[j], scales[j], units[j]);
                }
                // Moving the current cell to the newest column's last cell scrolls it into view;
                // DoEvents then repaints between records.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[dataGridView1.Columns.Count - 1];
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// With scaler 0 the text is returned as is; otherwise it is parsed as Int64 and multiplied
        /// by 10 to the scaler, e.g. "12345" with -2 gives 123.45. Non-integer text then throws,
        /// and the read handler's catch logs it. The unit is not added.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string value = data;

                //scaler不为0， 数值应乘以10的scaler次方，或除以10的scaler次方
                if ( scaler != 0)
                    value = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();

            return value;
        }

        private void BillingData_Load(object sender, EventArgs e)
        {
            // Runs after construction, so these texts replace the designer's fixed ones.
            GetLocalLanguage();
        }

        //根据不同的语言显示不同的文本
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("BillingData");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            
            gbKind.Text = lang.GetLanguage("BillingData");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
            // Kind labels use the same J1, J2, J3, J8, J6 suffixes that the read handler maps to
            // event IDs.
            rbEnergy.Text = lang.GetLanguage("LoadProfileJ1");
            rbDemand_ZX.Text = lang.GetLanguage("LoadProfileJ2");
            rbDemand_FX.Text = lang.GetLanguage("LoadProfileJ3");
            rbTotalDemand.Text = lang.GetLanguage("LoadProfileJ8");
            rbApparentDemand.Text = lang.GetLanguage("LoadProfileJ6");
            btnExport.Text = lang.GetLanguage("Export");
            
        }


        #region 导出Excel
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports what the grid shows; there is no catch here, so an error leaves the
                // handler once the cursor is restored.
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
