/*
 * Reads billing data from a meter over the DLMS protocol and shows it in a grid, one row per
 * captured item and one column per reading. A click on the read button loads serial and meter
 * settings from sys.cfg, shakes hands, looks up the chosen profile's class and OBIS in the
 * database, and reads its capture list. CreatLoadCurveGrid then builds the rows and fills the
 * units and scales arrays. Those arrays are later used by ShowData for the current value and by
 * DisplayLoadProfile for the stored entries. The grid can be exported to Excel.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace PRIRALIO.EM1011
{
    public partial class BillingData : UserControl
    {
        Language lang = new Language();
        FormatData formatData = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Held as a Form but cast to Main_EM1011 wherever a log line is written to the main
        /// window.
        /// </summary>
        Form main;

        //线程停止，退出
        bool stop = false;

        /// <summary>
        /// Source of the ProfileItems and Command_DLMS_Event tables used to name the rows and pick
        /// the profile to read.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Indexed by grid row: CreatLoadCurveGrid fills entry i for capture item i, and both
        /// display methods read them back to scale each value.
        /// </summary>
        string[] units = new string[256];
        int[] scales = new int[256];

        /// <summary>
        /// canread decides whether the read button is usable; the form passed in must be a
        /// Main_EM1011, because every log call casts to it.
        /// </summary>
        public BillingData(Main_EM1011 m, bool canread)
        {
            InitializeComponent();

            main = m;

            btnReadMeter.Enabled = canread;

        }
        /// <summary>
        /// Each entry of arrary is "classid,obis,attribute" as decoded from the capture list.
        /// Clearing the columns also empties the rows, so row i always matches entry i.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();

            int m = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));
            // An empty first entry leaves only the Index and Items headers and no rows.
            if (arrary[0] == "")
                return;

            for (int i = 0; i < m; i++)
            {
                string str = "";
                string[] si = arrary[i].Split(',');
                string classid = si[0];
                string obis = formatData.StringToOBIS(si[1]);
                string attribute = si[2].PadLeft(2, '0');
                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Class ID is padded to four characters and attribute to two to match the table's
                // stored form; single quotes are doubled so the values fit inside the SQL
                // literals.
                strSql = string.Format(strSql, classid.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable myTable = database.GetTable(strSql);
                if (myTable.Rows.Count != 0)
                {
                    string unit = myTable.Rows[0]["Unit"].ToString();
                    string text = myTable.Rows[0]["Item"].ToString();
                    string nameOfObject = lang.GetLanguage("proFileItem" + text);
                    // The header becomes "name(unit)", or just the localized name when the unit is
                    // empty or the text "null".
                    if (unit == "null" || unit == "")
                        str = nameOfObject;
                    else
                        str = nameOfObject + "(" + unit + ")";

                    units[i] = myTable.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(myTable.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Unknown items show their raw OBIS, and scale 0 makes GetProfileData pass
                    // their values through unchanged.
                    str = obis;
                    units[i] = "";
                    scales[i] = 0;
                }

                dataGridView1.Rows.Add(1);
                dataGridView1.Rows[i].Cells[0].Value = i + 1;
                dataGridView1.Rows[i].Cells[1].Value = str;
            }
        }
        /// <summary>
        /// Adds a "Current" column from a decoded current-value reply. Row 0 gets "N/A", and value
        /// k goes to row k+1 using that row's scale and unit.
        /// </summary>
        private void ShowData(string data)
        {
            string dataStr = string.Empty;
            FormatData fd = new FormatData();
            if (data == "")
                return;
            dataGridView1.Columns.Add("Data0", "Current");

            dataGridView1.Rows[0].Cells["Data0"].Value = "N/A";

            dataStr = fd.GetDetailData_DLMS(data);
            string[] s = dataStr.Split(',');
            for (int k = 0; k < s.Length; k++)
            {
                // A 24-character field is shown as a date-time, the same length as the timestamps
                // built for the time range below; any other field is scaled as a number.
                if (s[k].Length != 24)
                    dataGridView1.Rows[k + 1].Cells["Data0"].Value = GetProfileData(s[k], scales[k + 1], units[k + 1]);
                else
                    dataGridView1.Rows[k + 1].Cells["Data0"].Value = fd.FormatDateTime(s[k], true, false);
            }
        }
        //读取表计
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region 初始化串口
            //读取ini文件配置
            IniFiles.IniFiles ini = new IniFiles.IniFiles
            {
                IniFileName = Application.StartupPath + "\\sys.cfg"
            };

            // Missing keys fall back to the defaults shown, for example COM1 at 1200 baud.
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pasw = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(port, baudRate);
            // Addresses are left-padded to two characters, so a primary address of "17" stays "17"
            // and "5" becomes "05".
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = pasw;
            protocol.EK = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waittingTime;
            #endregion

            string data = "";

            // The range is checked only when "From" is selected; a reversed range stops before any
            // meter traffic.
            if (rbSelectTime.Checked)
            {
                if (dtTimeFrom.Value > dtTimeTo.Value)
                {
                    dlg.ErrorDlg(lang.GetLanguage("InvalidTimeRange"));
                    return;
                }

            }
            dataGridView1.Columns.Clear();

            try
            {
                btnReadMeter.Enabled = false;

                this.Cursor = Cursors.WaitCursor;

                //显示日志
                this.Cursor = Cursors.WaitCursor;

                string temp = "";
                string command = "";
                string obisCmd = "";
                string classid = string.Empty;
                string obis = string.Empty;

                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Every later read depends on this handshake; on failure the error is logged and
                // shown, and the finally block still resets and closes the port.
                if (!protocol.ShakingHand(ref temp))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(temp));
                    return;
                }
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //第1步 得到带选择地址的proflie 
                #region
                string id = string.Empty;
                // Event IDs match the LoadProfileJ keys used for the button texts. If no row is
                // found, Rows[0] throws and the outer catch logs the message.
                if (rbEnergy.Checked)
                    id = "J1";
                else if (rbDemand_ZX.Checked)
                    id = "J2";
                else if (rbDemand_FX.Checked)
                    id = "J3";
                else if (rbTotalDemand.Checked)
                    id = "J8";
                else if (rbApparentDemand.Checked)
                    id = "J6";


                DataTable table = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", id));

                classid = table.Rows[0]["ClassID"].ToString();
                obis = table.Rows[0]["Obis"].ToString();
                #endregion
               
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Items") + "......");
                // Dotted decimal OBIS becomes hex, two digits per part: "1.0.1.8.0.255" gives
                // "0100010800FF".
                string[] sa = obis.Split('.');
                obis = "";
                for (int x = 0; x < sa.Length; x++)
                    obis += Convert.ToByte(sa[x]).ToString("X2");

                // The first request asks for the capture list, so the rows and their scales exist
                // before any data arrives.
                obisCmd = classid + obis + "0300";
                protocol.MeterCmd = obisCmd;


                Application.DoEvents();

                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red,
                        lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }

                // The decoded list separates items with '&'; each piece is one
                // "classid,obis,attribute" entry for CreatLoadCurveGrid.
                data = formatData.GetDetailData_DLMS(data);
                string[] dataArrary = data.Split('&');
                CreatLoadCurveGrid(dataArrary);

                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                // When key verification is on, the current-value read is skipped; any error inside
                // it is swallowed so the profile read still runs.
                if (!Login.bVerifyByKey)
                {
                    //显示当前数据
                    try
                    {
                        // The current value is read from the OBIS stored in the checked button's
                        // Tag, always with class "0001".
                        if (rbEnergy.Checked)
                            obisCmd = rbEnergy.Tag.ToString();
                        else if (rbDemand_ZX.Checked)
                            obisCmd = rbDemand_ZX.Tag.ToString();
                        else if (rbDemand_FX.Checked)
                            obisCmd = rbDemand_FX.Tag.ToString();
                        else if (rbTotalDemand.Checked)
                            obisCmd = rbTotalDemand.Tag.ToString();
                        else if (rbApparentDemand.Checked)
                            obisCmd = rbApparentDemand.Tag.ToString();

                        if (obisCmd.Length > 0)
                        {
                            Application.DoEvents();
                            protocol.MeterCmd = "0001" + formatData.OBISToString(obisCmd) + "0200";
                            data = protocol.Read();
                            if (data == "" || data == null)
                            {
                                ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                                return;
                            }
                            ShowData(data);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                #region 读取数据
                // "All data" sends the plain request; otherwise the request carries the fixed
                // parameter block with both boundary times.
                if (rbAllData.Checked)
                    obisCmd = classid + obis + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // Sunday, DayOfWeek 0, is written as "07"; other days keep their number, so
                    // Monday is "01".
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year is four hex digits, then month, day, weekday, hour and minute as two
                    // digits each, then ten zeros: 24 characters in all. Month 12 gives "0C".
                    string timeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week
                        + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string timeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week
                        + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    string paras = "010204020412000809060000010000FF0F02120000090C" + timeFrom + "090C" + timeTo + "0100";
                    obisCmd = classid + obis + "0201" + paras;
                }
                protocol.MeterCmd = obisCmd;

                Application.DoEvents();

                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red,
                        lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // A reply of "0100" means no entries, so a single "Previous1" column filled with
                // "N/A" is shown instead of parsed data.
                if (data == "0100")
                {
                    dataGridView1.Columns.Add("Data1", lang.GetLanguage("Previous1"));
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        dataGridView1.Rows[i].Cells[dataGridView1.Columns.Count - 1].Value = "N/A";
                    }
                    return;
                }

                //解释数据
                DisplayLoadProfile(data);
                #endregion
            }
            catch (Exception ex)
            {
                ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")\r");
            }
            finally
            {
                // Runs on every exit from the try, including the early returns, so the meter is
                // reset, the port closed and the button re-enabled.
                protocol.ResetMeter();
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Adds one column per stored entry, newest first, titled Previous1, Previous2 and so on.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int i = 0;
            // The second byte is the entry count. Above 128, its low bits give how many following
            // bytes hold the real count: "0182 0012..." gives k = 2 and num = 0x12 = 18.
            int num = Convert.ToInt16(data.Substring(2, 2), 16);
            if (num == 0)
                return;
            int k = 0;

            if (num > 128)
            {
                k = num - 128;
                num = Convert.ToInt16(data.Substring(4, k*2), 16);                    
            }

            // Everything after the count bytes is the entries, assumed to be equal in length.
            string dataStr = data.Substring(4 + k*2, data.Length - 4 - k*2);
            string rowTemp = string.Empty;
            // With 3 entries in 300 characters, each entry is 100 characters.
            int count = dataStr.Length / num;
            
            for (int n = 0; n < num; n++)
            {
                // Chunks are taken from the end, so n = 0 reads the last chunk, characters 200 to
                // 299 in the example above, into Previous1.
                rowTemp = dataStr.Substring((num - n - 1) * count, count);
                rowTemp = formatData.GetDetailData_DLMS(rowTemp);

                dataGridView1.Columns.Add("Data" + (n + 1).ToString(), lang.GetLanguage("Previous") + (n + 1).ToString());

                string[] sd = rowTemp.Split(',');
                i = 0;
                for (; i < sd.Length; i++)
                {
                    if (sd[i].Length != 24)
                        dataGridView1.Rows[i].Cells[dataGridView1.Columns.Count - 1].Value =
                        GetProfileData(sd[i], scales[i], units[i]);
                    else
                        dataGridView1.Rows[i].Cells[dataGridView1.Columns.Count - 1].Value = formatData.FormatDateTime(sd[i], true, false);
                }
                // Moves the selection to the new column's last row so the grid scrolls to it;
                // DoEvents repaints before the next entry.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[dataGridView1.Columns.Count - 1];
                Application.DoEvents();
            }
        }
        /// <summary>
        /// A nonzero scaler multiplies the integer by a power of ten: "12345" with scaler -2 gives
        /// 123.45. Scaler 0 returns the text as it is. A non-numeric value with a nonzero scaler
        /// throws, and the read handler's catch logs it.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string temp = data;
            if (scaler != 0)
                temp = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            return temp;
        }

        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }
        //获取本地语言
        private void GetLocalLanguage()
        {
            // Replaces the designer's placeholder texts, such as "groupBox1", with localized ones
            // when the control loads.
            this.Text = lang.GetLanguage("BillingData");

            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");

            gbKind.Text = lang.GetLanguage("BillingData");
            gbTimeRange.Text = lang.GetLanguage("TimeRange");
            rbEnergy.Text = lang.GetLanguage("LoadProfileJ1");
            rbDemand_ZX.Text = lang.GetLanguage("LoadProfileJ2");
            rbDemand_FX.Text = lang.GetLanguage("LoadProfileJ3");
            rbTotalDemand.Text = lang.GetLanguage("LoadProfileJ8");
            rbApparentDemand.Text = lang.GetLanguage("LoadProfileJ6");
            btnExport.Text = lang.GetLanguage("Export");
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The wait cursor is restored in the finally block even if the export throws.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
