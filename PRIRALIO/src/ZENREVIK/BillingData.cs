/*
 * Reads a meter's stored billing profile through a DLMS protocol object and shows it as a grid,
 * with one row per captured object and one column per value set. The read button's handler takes
 * port and address settings from sys.cfg, handshakes, and reads one value whose first field
 * becomes Pscaler. It then looks up the chosen profile's class and OBIS in Command_DLMS_Event and
 * reads its capture objects. CreatLoadCurveGrid turns those objects into rows and fills units and
 * scales by position, and ShowData and DisplayLoadProfile later read them through GetProfileData,
 * so the grid must be built before either runs. The export button passes the grid as it stands to
 * ExportFileTool.SaveToExcel.
 */
using Main_ZENREVIK = PRIRALIO.ZENRATIX.Main_ZENRATIX;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.ZENREVIK
{
    public class BillingData : UserControl
    {
        Form main;
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        bool stop = false;
        /// <summary>
        /// Queried for ProfileItems labels and scalers and for the Command_DLMS_Event class and
        /// OBIS of each profile kind.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Filled by CreatLoadCurveGrid and read by ShowData and DisplayLoadProfile, all by
        /// capture-object position.
        /// </summary>
        string[] units = new string[256];
        /// <summary>
        /// Power-of-ten exponent for each capture object, applied by GetProfileData to units
        /// without "h". Objects with no ProfileItems row get 0, which leaves the raw integer
        /// unchanged.
        /// </summary>
        int[] scales = new int[256];
        /// <summary>
        /// Exponent applied to every unit containing "h". It is set only after the first read of a
        /// click succeeds, so a click that fails before that keeps the value from the previous
        /// click, or 0 before any.
        /// </summary>
        int Pscaler = 0;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// m must be a Main_ZENREVIK, because every log call casts main to that type. canread only
        /// decides whether the read button is enabled.
        /// </summary>
        public BillingData(Main_ZENREVIK m, bool canread)
        {
            // Must run first, because it creates btnReadMeter and every other control used below.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;

        }

        /// <summary>
        /// 创建普通负荷曲线表格
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatLoadCurveGrid(string[] arrary)
        {

            // Clearing the columns empties the grid, so the row addressed by i below is the one
            // just added by Rows.Add.
            dataGridView1.Columns.Clear();
            int count = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));
            // An empty first entry leaves only the two header columns and no rows, so every later
            // row write has nothing to fill.
            if (arrary[0] == "") return;
            for (int i = 0; i < count; i++)
            {
                string s1 = "";
                // Each entry must hold class, OBIS and attribute separated by commas. An entry
                // with fewer than three fields throws at the index below and reaches the caller's
                // catch.
                string[] sArrClassObisAttr = arrary[i].Split(',');
                string sClasID = sArrClassObisAttr[0];//Class
                string sObis = formatData.StringToOBIS(sArrClassObisAttr[1]);//obis
                string sAttr = sArrClassObisAttr[2].PadLeft(2, '0');
                string strCmd = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // ClassID is padded to 4 characters and Attribute to 2 to match the table's stored
                // form. Quotes are doubled for the SQL literal.
                strCmd = string.Format(strCmd, sClasID.PadLeft(4, '0').Replace("'", "''"), sObis.Replace("'", "''"), sAttr.Replace("'", "''"));
                DataTable dtb = database.GetTable(strCmd);
                // The label is the translated item name, with the unit in parentheses unless the
                // stored unit is empty or the text "null". An item with unit "kWh" shows as its
                // name followed by "(kWh)".
                if (dtb.Rows.Count != 0)//显示
                {
                    string sUnit = dtb.Rows[0]["Unit"].ToString();
                    string sItem = lang.GetLanguage("proFileItem" + dtb.Rows[0]["Item"].ToString());
                    if (sUnit == "null" || sUnit == "")
                        s1 = sItem;
                    else
                        s1 = sItem + "(" + sUnit + ")";
                    // units and scales are indexed by capture-object position, and more than 256
                    // objects would overflow them. Objects with no ProfileItems row get an empty
                    // unit and scale 0.
                    units[i] = dtb.Rows[0]["Unit"].ToString();
                    // A Scaler cell that is empty or not a whole number throws here and ends the
                    // read through the caller's catch.
                    scales[i] = Convert.ToInt16(dtb.Rows[0]["Scaler"].ToString());

                }
                else
                {
                    // Objects missing from ProfileItems are labelled with sObis as returned by
                    // StringToOBIS.
                    s1 = sObis;
                    units[i] = "";
                    scales[i] = 0;
                }
                dataGridView1.Rows.Add(1);
                // The Index column counts from 1, so capture object 0 shows as 1.
                dataGridView1.Rows[i].Cells[0].Value = i + 1;
                dataGridView1.Rows[i].Cells[1].Value = s1;
            }
        }
        /// <summary>
        /// 显示当前值
        /// </summary>
        /// <param name="data"></param>
        private void ShowData(string data)
        {
            string sData = string.Empty;
            FormatData FD = new FormatData();
            // An empty reply adds no Current column and leaves the grid as CreatLoadCurveGrid
            // built it.
            if (data == "") return;
            // Row 0 gets N/A. Reply value i goes to row i + 1 and uses the scale and unit of
            // capture object i + 1.
            dataGridView1.Columns.Add("Data0", "Current");
            // A grid with no rows throws here. The caller's inner catch swallows it, and the
            // history read goes on.
            dataGridView1.Rows[0].Cells["Data0"].Value = "N/A";
            sData = FD.GetDetailData_DLMS(data);
            // Each comma-separated value maps to one row after row 0. A reply with more values
            // than there are rows below row 0 throws at Rows[i + 1].
            string[] sDataValue = sData.Split(',');
            for (int i = 0; i < sDataValue.Length; i++)
            {
                // A value of exactly 24 characters is taken as a time and formatted, and a value
                // containing "/" is shown as is. Every other value must be an integer for
                // GetProfileData.
                if (sDataValue[i].Length == 24)//时间格式
                    dataGridView1.Rows[i + 1].Cells["Data0"].Value = FD.FormatDateTime(sDataValue[i], true, false);
                else if (sDataValue[i].Contains("/"))
                    dataGridView1.Rows[i + 1].Cells["Data0"].Value = sDataValue[i];
                else
                    dataGridView1.Rows[i + 1].Cells["Data0"].Value = GetProfileData(sDataValue[i], scales[i + 1], units[i + 1]);


            }

        }
        #region 抄表
        /// <summary>
        /// Each read step logs its start. On an empty or null reply it logs the protocol's error
        /// text in red and returns, and the finally block then closes the link. The grid is rebuilt
        /// from the capture-object list on every click.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";

            string strCom = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions sit outside the try below. A non-numeric setting throws out of the
            // handler before the button is disabled or any log line is written.
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol SP1 = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            SP1.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterid = ini.ReadStrValue("Config", "MeterNo", "");
            string Priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            SP1.SetCom(strCom, baudRate);
            // Both addresses are left-padded to two characters, so a stored "5" is sent as "05"
            // and an empty MeterAddr as "00".
            SP1.SetPara(Priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterid);
            SP1.Password = Password;
            SP1.EK = null;
            SP1.SleeppingTime = SleeppingTime;
            SP1.WaittingTime = WaittingTime;
            string strTemp = "";
            // Columns are cleared before the handshake, so a failed read leaves an empty grid
            // rather than the previous results.
            this.dataGridView1.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The button stays disabled for the whole read and is re-enabled in finally. The
                // DoEvents calls below let other UI events run, but not a second click on this
                // button.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (SP1.ShakingHand(ref strTemp) == false)//通讯失败
                {
                    ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + SP1.ReturnErrorInfo + ")\r");
                    // strTemp is filled by ShakingHand and used here as the language key for the
                    // dialog text.
                    dlg.ErrorDlg(lang.GetLanguage(strTemp));
                    return;
                }

                #region 读取采集器号
                SP1.MeterCmd = "00030100010800FF0300";
                string data = string.Empty;
                data = SP1.Read();
                if (data == "" || data == null)//失败
                {
                    ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + SP1.ReturnErrorInfo + ")\r");
                    return;
                }
                data = formatData.GetDetailData_DLMS(data);
                string[] arPscaler = data.Split(',');
                // The first field of this reply becomes Pscaler, which GetProfileData uses for
                // energy-type units. Non-numeric text throws into the outer catch.
                Pscaler = int.Parse(arPscaler[0]);
                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                #region 抄出捕捉对象
                string strCmd = string.Empty;
                string strClassid = string.Empty;
                string strObis = string.Empty;
                // data is reused here as the EventID for the lookup below.
                if (rbEnergy.Checked) data = "J1";
                else if (rbDemand_ZX.Checked) data = "J2";
                else if (rbDemand_FX.Checked) data = "J3";
                else if (rbTotalDemand.Checked) data = "J8";//累计最大需量
                else if (rbApparentDemand.Checked) data = "J6";//视在需量
                // The EventID must match a row. An empty table throws at Rows[0], and the outer
                // catch logs it.
                DataTable dtb = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", data));
                strClassid = dtb.Rows[0]["ClassID"].ToString();
                strObis = dtb.Rows[0]["Obis"].ToString();
                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Items") + "......");
                // Obis is stored as dotted decimal and is rebuilt below as hex.
                string[] sArrObis = strObis.Split('.');
                strObis = "";
                for (int i = 0; i < sArrObis.Length; i++)
                {
                    // The dotted decimal OBIS becomes 12 hex characters, so "1.0.1.8.0.255" gives
                    // "0100010800FF". A part above 255 throws.
                    strObis += Convert.ToByte(sArrObis[i]).ToString("X2");
                }
                // strClassid is used as stored, so it must already be 4 hex characters for the
                // command to keep the layout used on the "0003..." read above.
                strCmd = strClassid + strObis + "0300";
                SP1.MeterCmd = strCmd;
                // Lets the log and cursor repaint before the blocking read. Other queued UI
                // events, including clicks, also run here.
                Application.DoEvents();
                data = SP1.Read();
                if (data == "" || data == null)//失败
                {
                    ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + SP1.ReturnErrorInfo + ")\r");
                    return;
                }
                data = formatData.GetDetailData_DLMS(data);
                // Capture objects are separated by "&", and each one is a "class,obis,attribute"
                // entry for CreatLoadCurveGrid.
                string[] arTemp = data.Split('&');
                CreatLoadCurveGrid(arTemp);
                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                #region 抄出捕捉数据
                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // The current-value read runs only when Login.bVerifyByKey is false. Exceptions
                // inside it are swallowed so the history read still runs, but an empty reply at
                // the return below ends the whole read.
                if (Login.bVerifyByKey == false)
                {
                    try
                    {
                        // Each kind's Tag holds a dotted OBIS, set in InitializeComponent.
                        // OBISToString converts it, and the result is placed between "0001" and
                        // "0200".
                        if (rbEnergy.Checked) strCmd = rbEnergy.Tag.ToString();
                        else if (rbDemand_ZX.Checked) strCmd = rbDemand_ZX.Tag.ToString();
                        else if (rbDemand_FX.Checked) strCmd = rbDemand_FX.Tag.ToString();
                        else if (rbTotalDemand.Checked) strCmd = rbTotalDemand.Tag.ToString();
                        else if (rbApparentDemand.Checked) strCmd = rbApparentDemand.Tag.ToString();
                        if (strCmd.Length > 0)
                        {
                            Application.DoEvents();
                            SP1.MeterCmd = "0001" + formatData.OBISToString(strCmd) + "0200";
                            data = SP1.Read();
                            if (data == "" || data == null)//失败
                            {
                                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + SP1.ReturnErrorInfo + ")\r");
                                return;
                            }
                            ShowData(data);
                        }
                    }
                    catch (Exception) { }
                }
                // Both branches reuse the class and hex OBIS from the capture-object read and
                // change only what follows them.
                if (rbAllData.Checked)
                    strCmd = strClassid + strObis + "0200";
                else//选择了起始日期
                {
                    int year, month, day;
                    string weekday, hour, minute;
                    year = dtTimeFrom.Value.Year;
                    month = dtTimeFrom.Value.Month;
                    day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0, and replacing "00" with "07" numbers the days
                    // Monday = 1 to Sunday = 7. Only 0 can produce "00" here.
                    weekday = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Month, day, hour and minute are all written as two hex digits. The weekday's
                    // decimal text equals its hex form because it is at most 7. A date of May 31
                    // gives "05" and "1F".
                    hour = (dtTimeFrom.Value.Hour).ToString("X2");
                    minute = (dtTimeFrom.Value.Minute).ToString("X2");
                    // The year is four hex digits, then month, day, weekday, hour and minute two
                    // each, then ten zeros: 24 hex characters in all, the same length ShowData and
                    // DisplayLoadProfile treat as a time value. Hour 14 and minute 30 give "0E1E".
                    string BeginDateTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + weekday + hour + minute + "0000000000";

                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    weekday = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    hour = (dtTimeTo.Value.Hour).ToString("X2");
                    minute = (dtTimeTo.Value.Minute).ToString("X2");
                    string EndDateTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + weekday + hour + minute + "0000000000";
                    string sData = "010204020412000809060000010000FF0F02120000090C" + BeginDateTime + "090C" + EndDateTime + "0100";
                    // "0200" reads every stored record; "0201" adds the selector in sData so only
                    // records between the two times come back.
                    strCmd = strClassid + strObis + "0201" + sData;
                }
                SP1.MeterCmd = strCmd;
                Application.DoEvents();
                data = SP1.Read();
                if (data == "" || data == null)//失败
                {
                    ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + SP1.ReturnErrorInfo + ")\r");
                    return;
                }
                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion


                // "0100" is the layout DisplayLoadProfile parses with a count of zero. It still
                // gets one N/A column so the grid shows that the read succeeded.
                if (data == "0100")
                {
                    // The column is named "Data1" and headed Previous1, matching the first column
                    // DisplayLoadProfile would have added.
                    dataGridView1.Columns.Add("Data1", lang.GetLanguage("Previous1"));
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        dataGridView1.Rows[i].Cells[dataGridView1.Columns.Count - 1].Value = "N/A";
                    }
                    return;
                }
                // Reached only with a non-empty reply other than "0100".
                DisplayLoadProfile(data);

            }
            catch (Exception exp)
            {
                ((Main_ZENREVIK)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + exp.Message + ")\r");
            }
            finally
            {
                // This runs after every early return inside the try as well, so the port is never
                // left open by a failed step.
                SP1.ResetMeter();
                SP1.CloseCom();
                // Restoring the cursor and button here means an early return or an exception still
                // leaves the control usable.
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Adds one column per record, from Data1 upward. Rows are filled from row 0 by value
        /// position, using the scale and unit of the same position, unlike ShowData, which starts
        /// at row 1. It depends on CreatLoadCurveGrid having already set the rows, units and
        /// scales.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int countItem = 0;
            #region 显示历史数据
            // The reply starts with a two-character tag, then a count byte at characters 2-3. A
            // count above 128 is long form: its low bits say how many following bytes hold the
            // real count, so "0182000C..." gives 0x82 = 130, two length bytes and 12 records. A
            // count of 0 adds no history columns.
            int Pointnumber = Convert.ToInt16(data.Substring(2, 2),16);
            if (Pointnumber == 0) return;
            int longnumber = 0;//长度byte数
            if (Pointnumber > 128)
            {
                longnumber = Pointnumber - 128;
                // The count bytes are read as one hex number, so "0182000C" gives longnumber 2 and
                // Pointnumber 0x000C = 12.
                Pointnumber = Convert.ToInt16(data.Substring(4, longnumber * 2),16);
            }

            // SS drops the tag and count bytes. With two length bytes it starts at character 8,
            // and with a short-form count at character 4.
            string SS = data.Substring(4 + longnumber * 2, data.Length - 4 - longnumber * 2);//真正数据
            string sCurrent = string.Empty;
            // Every record is assumed to have the same hex length, so 12 records in 1200
            // characters give 100 each. Any remainder of the division is ignored.
            int Lenth = SS.Length / Pointnumber;
            for (int i = 0; i < Pointnumber; i++)
            {
                // Records are taken from the end of the reply backwards, so "Previous1" holds the
                // last record and each later column an earlier one.
                sCurrent = SS.Substring((Pointnumber - i - 1) * Lenth, Lenth);
                sCurrent = formatData.GetDetailData_DLMS(sCurrent);

                dataGridView1.Columns.Add("Data" + (i + 1).ToString(), lang.GetLanguage("Previous") + (i + 1).ToString());
                string[] sDataValue = sCurrent.Split(',');
                countItem = 0;
                // Values fill rows from 0 upward. More values than rows throws, and the caller's
                // catch logs it.
                for (; countItem < sDataValue.Length; countItem++)
                {
                    if (sDataValue[countItem].Length == 24)//时间格式
                        dataGridView1.Rows[countItem].Cells[dataGridView1.Columns.Count - 1].Value = formatData.FormatDateTime(sDataValue[countItem], true, false);
                    else
                        dataGridView1.Rows[countItem].Cells[dataGridView1.Columns.Count - 1].Value = GetProfileData(sDataValue[countItem], scales[countItem], units[countItem]);
                }
                // Moving the current cell to the newest column scrolls the grid to it as each
                // column is added.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[dataGridView1.Columns.Count - 1];
                // Repaints after each column. This also lets other queued UI events run in the
                // middle of the loop.
                Application.DoEvents();
            }
            #endregion
        }

        /// <summary>
        /// Units containing "h" use the meter-wide Pscaler instead of the item's own scaler, and
        /// "k" also divides by 1000. Raw 123456 with Pscaler 0 and unit "kWh" gives 123.456. Other
        /// units use the item scaler, so raw 1234 with scaler -1 gives 123.4. Non-integer text
        /// throws, and the caller's outer catch logs it.
        /// </summary>
        string GetProfileData(string data, int scaler, string unit)
        {
            string sTemp = data;
            // The check ignores case, so "kWh", "KWH" and "kvarh" all use Pscaler, and "kvarh" is
            // also divided by 1000.
            if (unit.ToLower().Contains("h"))
            {
                if (unit.ToLower().Contains("k"))
                    sTemp = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, Pscaler)) / 1000.0m).ToString();
                else
                    sTemp = (Convert.ToInt64(data) * Math.Pow(10, Pscaler)).ToString();
            }
            else
                sTemp = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            return sTemp;
        }
        #endregion

        /// <summary>
        /// The captions set in InitializeComponent are replaced here when the control first loads.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }


        /// <summary>
        /// Every caption comes from a language key. The kind captions use LoadProfile keys with the
        /// same J codes that the read handler looks up in Command_DLMS_Event.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("BillingData");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.rbAllData.Text = lang.GetLanguage("AllData");
            this.rbSelectTime.Text = lang.GetLanguage("From");
            this.lbTo.Text = lang.GetLanguage("To");
            this.gbKind.Text = lang.GetLanguage("BillingData");
            this.gbTimeRange.Text = lang.GetLanguage("TimeRange");
            this.rbEnergy.Text = lang.GetLanguage("LoadProfileJ1");
            this.rbDemand_ZX.Text = lang.GetLanguage("LoadProfileJ2");
            this.rbDemand_FX.Text = lang.GetLanguage("LoadProfileJ3");
            this.rbTotalDemand.Text = lang.GetLanguage("LoadProfileJ8");
            this.rbApparentDemand.Text = lang.GetLanguage("LoadProfileJ6");
            btnExport.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// Only the cursor is restored here. An exception from SaveToExcel is not caught and leaves
        /// the handler.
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



        #region 组件设计器生成的代码
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the kind radio buttons and time range on a left panel, with the grid filling
        /// the rest and the buttons above. rbEnergy and rbAllData start checked. rbApparentDemand
        /// is hidden, though the read handler still tests it. The grid is read-only and users
        /// cannot add rows, so it holds only the rows the code adds.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gbTimeRange = new System.Windows.Forms.GroupBox();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.lbTo = new System.Windows.Forms.Label();
            this.rbSelectTime = new System.Windows.Forms.RadioButton();
            this.gbKind = new System.Windows.Forms.GroupBox();
            this.rbApparentDemand = new System.Windows.Forms.RadioButton();
            this.rbTotalDemand = new System.Windows.Forms.RadioButton();
            this.rbDemand_FX = new System.Windows.Forms.RadioButton();
            this.rbDemand_ZX = new System.Windows.Forms.RadioButton();
            this.rbEnergy = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3.SuspendLayout();
            this.gbTimeRange.SuspendLayout();
            this.gbKind.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gbTimeRange);
            this.panel3.Controls.Add(this.gbKind);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(3, 20);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(311, 748);
            this.panel3.TabIndex = 19;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Location = new System.Drawing.Point(10, 188);
            this.gbTimeRange.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new System.Drawing.Size(294, 159);
            this.gbTimeRange.TabIndex = 115;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(80, 105);
            this.dtTimeTo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(192, 23);
            this.dtTimeTo.TabIndex = 116;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(80, 68);
            this.dtTimeFrom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(192, 23);
            this.dtTimeFrom.TabIndex = 115;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new System.Drawing.Point(13, 32);
            this.rbAllData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(31, 110);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(13, 70);
            this.rbSelectTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // gbKind
            // 
            this.gbKind.Controls.Add(this.rbApparentDemand);
            this.gbKind.Controls.Add(this.rbTotalDemand);
            this.gbKind.Controls.Add(this.rbDemand_FX);
            this.gbKind.Controls.Add(this.rbDemand_ZX);
            this.gbKind.Controls.Add(this.rbEnergy);
            this.gbKind.Location = new System.Drawing.Point(10, 0);
            this.gbKind.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbKind.Name = "gbKind";
            this.gbKind.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbKind.Size = new System.Drawing.Size(294, 177);
            this.gbKind.TabIndex = 113;
            this.gbKind.TabStop = false;
            this.gbKind.Text = "groupBox1";
            // 
            // rbApparentDemand
            // 
            this.rbApparentDemand.AutoSize = true;
            this.rbApparentDemand.Location = new System.Drawing.Point(177, 144);
            this.rbApparentDemand.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbApparentDemand.Name = "rbApparentDemand";
            this.rbApparentDemand.Size = new System.Drawing.Size(74, 21);
            this.rbApparentDemand.TabIndex = 8;
            this.rbApparentDemand.Tag = "1.0.9.6.0.254";
            this.rbApparentDemand.Text = "视在需量";
            this.rbApparentDemand.UseVisualStyleBackColor = true;
            this.rbApparentDemand.Visible = false;
            // 
            // rbTotalDemand
            // 
            this.rbTotalDemand.AutoSize = true;
            this.rbTotalDemand.Location = new System.Drawing.Point(13, 133);
            this.rbTotalDemand.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbTotalDemand.Name = "rbTotalDemand";
            this.rbTotalDemand.Size = new System.Drawing.Size(98, 21);
            this.rbTotalDemand.TabIndex = 8;
            this.rbTotalDemand.Tag = "1.0.1.2.0.254";
            this.rbTotalDemand.Text = "累计最大需量";
            this.rbTotalDemand.UseVisualStyleBackColor = true;
            // 
            // rbDemand_FX
            // 
            this.rbDemand_FX.AutoSize = true;
            this.rbDemand_FX.Location = new System.Drawing.Point(13, 98);
            this.rbDemand_FX.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbDemand_FX.Name = "rbDemand_FX";
            this.rbDemand_FX.Size = new System.Drawing.Size(122, 21);
            this.rbDemand_FX.TabIndex = 2;
            this.rbDemand_FX.Tag = "1.0.3.6.0.254";
            this.rbDemand_FX.Text = "无功需量结算数据";
            this.rbDemand_FX.UseVisualStyleBackColor = true;
            // 
            // rbDemand_ZX
            // 
            this.rbDemand_ZX.AutoSize = true;
            this.rbDemand_ZX.Location = new System.Drawing.Point(13, 63);
            this.rbDemand_ZX.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbDemand_ZX.Name = "rbDemand_ZX";
            this.rbDemand_ZX.Size = new System.Drawing.Size(122, 21);
            this.rbDemand_ZX.TabIndex = 1;
            this.rbDemand_ZX.Tag = "1.0.1.6.0.254";
            this.rbDemand_ZX.Text = "有功需量结算数据";
            this.rbDemand_ZX.UseVisualStyleBackColor = true;
            // 
            // rbEnergy
            // 
            this.rbEnergy.AutoSize = true;
            this.rbEnergy.Checked = true;
            this.rbEnergy.Location = new System.Drawing.Point(13, 28);
            this.rbEnergy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbEnergy.Name = "rbEnergy";
            this.rbEnergy.Size = new System.Drawing.Size(110, 21);
            this.rbEnergy.TabIndex = 0;
            this.rbEnergy.TabStop = true;
            this.rbEnergy.Tag = "1.0.1.8.0.254";
            this.rbEnergy.Text = "电量月结算数据";
            this.rbEnergy.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1060, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExport
            // 
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(133, 8);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(113, 37);
            this.btnExport.TabIndex = 116;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(13, 8);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(314, 20);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(743, 748);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.dataGridView1);
            this.gbAll.Controls.Add(this.panel3);
            this.gbAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAll.Location = new System.Drawing.Point(0, 55);
            this.gbAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Size = new System.Drawing.Size(1060, 772);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1060, 827);
            this.panel1.TabIndex = 3;
            // 
            // BillingData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "BillingData";
            this.Size = new System.Drawing.Size(1060, 827);
            this.Load += new System.EventHandler(this.BillingData_Load);
            this.panel3.ResumeLayout(false);
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.gbKind.ResumeLayout(false);
            this.gbKind.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.GroupBox gbAll;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.GroupBox gbKind;
        private System.Windows.Forms.RadioButton rbDemand_FX;
        private System.Windows.Forms.RadioButton rbDemand_ZX;
        private System.Windows.Forms.RadioButton rbEnergy;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.GroupBox gbTimeRange;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
        private System.Windows.Forms.RadioButton rbAllData;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.RadioButton rbSelectTime;
        private System.Windows.Forms.RadioButton rbTotalDemand;
        private System.Windows.Forms.RadioButton rbApparentDemand;
        #endregion
    }
}
