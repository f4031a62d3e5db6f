/*
 * Reads billing profile data from a meter over a DLMS serial link and shows it in a grid with one
 * row per captured object and one column per record. btnReadMeter_Click drives every step. It
 * loads port and address settings from sys.cfg, handshakes, and keeps the first value of a fixed
 * read in Pscaler. It then looks up the chosen profile's class and OBIS in Command_DLMS_Event,
 * reads the capture objects, and has CreatLoadCurveGrid build the rows and fill units and scales.
 * ShowData can then add a Current column, and DisplayLoadProfile adds one column per record; both
 * scale raw values through GetProfileData, so the grid must be built first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Dial;
using Protocol;

namespace PRIRALIO.ZENRATIX
{
    /// <summary>
    /// Between reads it keeps only the grid, the units and scales arrays and Pscaler, and each read
    /// refills them.
    /// </summary>
    public class BillingData : UserControl
    {
        /// <summary>
        /// Holds the Main_ZENRATIX passed to the constructor; every log line casts it back to that
        /// type to reach WriteLogInRichedit.
        /// </summary>
        private Form main;
        private Panel panel3;
        private Panel panel2;
        private Button btnReadMeter;
        private GroupBox gbAll;
        private Panel panel1;
        private DataGridView dataGridView1;
        private GroupBox gbKind;
        private RadioButton rbDemand_FX;
        private RadioButton rbDemand_ZX;
        private RadioButton rbEnergy;
        private Button btnExport;
        private GroupBox gbTimeRange;
        private DateTimePicker dtTimeTo;
        private DateTimePicker dtTimeFrom;
        private RadioButton rbAllData;
        private Label lbTo;
        private RadioButton rbSelectTime;
        private RadioButton rbTotalDemand;
        private RadioButton rbApparentDemand;
        /// <summary>
        /// lang supplies every label, column header and log text by key, and formatData decodes
        /// DLMS replies and converts OBIS strings.
        /// </summary>
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        /// <summary>
        /// In this control dlg is used only for the handshake error dialog.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        private bool stop = false;
        /// <summary>
        /// Serves the two lookups here: ProfileItems in CreatLoadCurveGrid and Command_DLMS_Event
        /// in the read handler.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// These are indexed by capture-object position, so a profile with more than 256 objects
        /// throws.
        /// </summary>
        private string[] units = new string[256];
        /// <summary>
        /// Filled beside units by CreatLoadCurveGrid with the matching ProfileItems Scaler, a
        /// power-of-ten exponent, or 0 when no row matches. Entries past the current row count keep
        /// values from earlier reads.
        /// </summary>
        private int[] scales = new int[256];
        /// <summary>
        /// Starts at 0 and is set from the meter near the start of each read, before any value is
        /// scaled.
        /// </summary>
        private int Pscaler = 0;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because it creates btnReadMeter.
        /// </summary>
        public BillingData(Main_ZENRATIX m, bool canread)
        {
            InitializeComponent();
            main = (Form)m;
            // Only reading depends on canread. Export stays available.
            btnReadMeter.Enabled = canread;
        }

        //创建历史
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Removing every column also drops all rows, so each read rebuilds the grid from
            // nothing.
            dataGridView1.Columns.Clear();

            int num = arrary.Length;
            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));
            // An empty first entry leaves only the Index and Items headers with no rows.
            if (arrary[0] == "") return;
            // Rows follow the order of the capture-object entries, so row i, units[i] and
            // scales[i] all describe entry i.
            for (int i = 0; i < num; i++)
            {
                string item = "";
                // Each entry is "classid,obis,attribute". The class ID is padded to 4 digits and
                // the attribute to 2 before the lookup, and quotes are doubled.
                string[] objectarrary = arrary[i].Split(',');
                string classid = objectarrary[0];
                // A null result from StringToOBIS is compared as empty text, and on a failed
                // lookup it leaves the label blank.
                string OBIS = formatData.StringToOBIS(objectarrary[1]);
                string attribute = objectarrary[2].PadLeft(2, '0');

                string strsql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                strsql = string.Format(strsql, classid.PadLeft(4, '0').Replace("'", "''"), (OBIS ?? "").Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(strsql);
                // When several rows match, only the first is used.
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string itemkind = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // The literal text "null" is treated the same as an empty unit.
                    if (unit == "null" || unit == "")
                        item = itemkind;
                    else
                        item = itemkind + "(" + unit + ")";

                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // Convert.ToInt16 throws on a non-numeric Scaler, which ends the whole read in
                    // the handler's outer catch.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Unknown objects are labelled by their OBIS text and left unscaled, because
                    // scaler 0 multiplies by 1 and an empty unit has no "h".
                    item = OBIS;
                    units[i] = "";
                    scales[i] = 0;
                }

                // Clearing the columns also removed all rows, and users cannot add rows, so the
                // new row is at index i.
                dataGridView1.Rows.Add(1);
                dataGridView1.Rows[i].Cells[0].Value = (i + 1);
                dataGridView1.Rows[i].Cells[1].Value = item;
            }
        }
        //显示当前表底数据
        private void ShowData(string data)
        {
            string ReadItem = string.Empty;
            FormatData formatData = new FormatData();
            // An empty reply adds no column at all.
            if (data == "")
                return;
            // Row 0 must exist. If CreatLoadCurveGrid built no rows, Rows[0] throws, the caller's
            // inner catch drops it, and the profile read still goes on.
            dataGridView1.Columns.Add("Data0", "Current");
            dataGridView1.Rows[0].Cells["Data0"].Value = "N/A";
           
            // The decoded reply is comma-separated. More values than rows minus one makes Rows[k +
            // 1] throw, with the same outcome.
            ReadItem = formatData.GetDetailData_DLMS(data);
            string[] valueArray = ReadItem.Split(',');
            for (int k = 0; k < valueArray.Length; k++)
            {
                // Readings start at the second row, so valueArray[k] goes to row k+1 and uses
                // scales[k+1] and units[k+1]. The first row only gets "N/A".
                if (valueArray[k].Length == 24)
                {
                    // A length of 24 is the hex date-time stamp, the same test that
                    // DisplayLoadProfile uses.
                    dataGridView1.Rows[k + 1].Cells["Data0"].Value = formatData.FormatDateTime(valueArray[k],true,false);
                }
                else if (valueArray[k].Contains("/"))
                {
                    // Text that already holds a slash is treated as formatted and shown unchanged.
                    dataGridView1.Rows[k + 1].Cells["Data0"].Value = valueArray[k];
                }
                else
                    dataGridView1.Rows[k + 1].Cells["Data0"].Value = GetProfileData(valueArray[k], scales[k + 1], units[k + 1]);
            }
        }

        //抄表
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Each setting has a default for a missing key. A non-numeric value makes
            // Convert.ToInt32 throw here, before the try, so this handler does not catch it.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            Protocol.Protocol MeterProtocol =new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            MeterProtocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");

            MeterProtocol.SetCom(com, BaudRate);
            // Both addresses are left-padded to two characters, so "1" becomes "01".
            MeterProtocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), MeterNo);
            MeterProtocol.Password = password;
            MeterProtocol.EK = null;
            MeterProtocol.SleeppingTime = SleepTime;
            MeterProtocol.WaittingTime = waittingime;

            string returndata = "";
            // The grid is emptied before the handshake, so a failed read leaves it blank.
            dataGridView1.Columns.Clear();
            #region 通讯

            string ReadCmdData = "";                  //数据标记，比如02010100, 00100200之类
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, returndata holds the language key for the error dialog's text.
                if (!MeterProtocol.ShakingHand(ref returndata))
                {
                    #region
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterProtocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returndata));
                    return;
                    #endregion
                }

                string returnData = string.Empty;
                // A fixed read sent before the profile work. Only the first value of its reply is
                // kept.
                MeterProtocol.MeterCmd = "00030100010800FF0300";
                returnData = MeterProtocol.Read();
                if (returnData == "" || returnData==null)
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterProtocol.ReturnErrorInfo + ")\r");
                    return;

                }
                // int.Parse throws on a non-integer first value, and the outer catch logs it.
                returnData = formatData.GetDetailData_DLMS(returnData);
                string[] valueArray=returnData.Split(',');
                // The first value of this reply becomes Pscaler. GetProfileData applies it to
                // every unit containing "h".
                Pscaler = int.Parse(valueArray[0]);


                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #region 获取当前数据
                ReadCmdData = string.Empty;
                string RegisterCmdData = string.Empty;
                string RegisterClass = string.Empty;
                string strObis = string.Empty;

                // The checked kind selects the EventID row in Command_DLMS_Event. If no row
                // matches, Rows[0] throws and the outer catch logs it.
                if (rbEnergy.Checked)
                    returnData = "J1";
                else if (rbDemand_ZX.Checked)
                    returnData = "J2";
                else if (rbDemand_FX.Checked)
                    returnData = "J3";
                else if (rbTotalDemand.Checked)
                    returnData = "J8";
                else if (rbApparentDemand.Checked)
                    returnData = "J6";

                // returnData is reused here to hold the EventID, with quotes doubled before it
                // goes into the query.
                string strRead = string.Format("Select * From Command_DLMS_Event Where EventID='{0}'",(returnData ?? "").Replace("'", "''"));
                DataTable dt = database.GetTable(strRead);
                RegisterClass = dt.Rows[0]["ClassID"].ToString();
                strObis = dt.Rows[0]["Obis"].ToString();
               
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Items") + "......");
                // Obis is stored as dotted decimals, and each part becomes two hex digits.
                // Example: "1.0.1.8.0.254" becomes "0100010800FE". A part above 255 throws.
                string[] obisArray = strObis.Split('.');
                strObis = "";
                for (int i = 0; i < obisArray.Length; i++)
                    strObis += Convert.ToByte(obisArray[i]).ToString("X2");

                // The capture-object read is the class, the hex OBIS and the suffix 0300. Its
                // decoded reply lists one "classid,obis,attribute" entry per object, separated by
                // '&'.
                ReadCmdData = RegisterClass + strObis + "0300";
                MeterProtocol.MeterCmd = ReadCmdData;
                System.Windows.Forms.Application.DoEvents();
                returnData = MeterProtocol.Read();
                if (returnData == "" || returnData == null)
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterProtocol.ReturnErrorInfo + ")\r");
                    return;
                }

                returnData = formatData.GetDetailData_DLMS(returnData);
                string[] profileItem = returnData.Split('&');
                // This must run before ShowData and DisplayLoadProfile, because it creates the
                // rows they write into and fills units and scales.
                CreatLoadCurveGrid(profileItem);

                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // Current values are read only when Login.bVerifyByKey is false. The dotted OBIS
                // comes from the checked button's Tag.
                if (!Login.bVerifyByKey)
                {
                    // Exceptions in this block go to an empty catch, so a failed current-value
                    // read does not stop the profile read. An empty or null reply, though, returns
                    // from the whole handler.
                    try
                    {
                        // The Tags are dotted OBIS strings set in InitializeComponent.
                        if (rbEnergy.Checked)
                            ReadCmdData = rbEnergy.Tag.ToString();
                        else if (rbDemand_ZX.Checked)
                            ReadCmdData = rbDemand_ZX.Tag.ToString();
                        else if (rbDemand_FX.Checked)
                            ReadCmdData = rbDemand_FX.Tag.ToString();
                        else if (rbTotalDemand.Checked)
                            ReadCmdData = rbTotalDemand.Tag.ToString();
                        else if (rbApparentDemand.Checked)
                            ReadCmdData = rbApparentDemand.Tag.ToString();
                        // ReadCmdData was cleared earlier, so this read is skipped when no kind
                        // button is checked.
                        if (ReadCmdData.Length > 0)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            // The command is the prefix 0001, the Tag's OBIS converted by
                            // OBISToString, and the suffix 0200.
                            MeterProtocol.MeterCmd = "0001" + formatData.OBISToString(ReadCmdData) + "0200";
                            returnData = MeterProtocol.Read();
                            if (returnData == "" || returnData == null)
                            {
                                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterProtocol.ReturnErrorInfo + ")\r");
                                return;
                            }
                            this.ShowData(returnData);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // With All data checked, the command is the profile's class and OBIS with suffix
                // 0200 and no range. Otherwise it uses suffix 0201 followed by the range built
                // below.
                if (rbAllData.Checked)
                    ReadCmdData = RegisterClass + strObis + "0200";
                else
                {
                    // Only year through minute come from the picker, and the seconds part of the
                    // stamp is filled with zeros.
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0, which becomes "07". Monday to Saturday stay
                    // "01" to "06".
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    int hour = dtTimeFrom.Value.Hour;
                    int minute = dtTimeFrom.Value.Minute;
                    // The stamp is year (4 hex digits), month, day, weekday, hour and minute (2
                    // each), then 10 zeros. That is 24 hex characters, the same length the display
                    // code treats as a date-time.
                    string strFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + hour.ToString("X2") + minute.ToString("X2") + "0000000000";

                    // The to-stamp reuses the same variables and the same layout as the
                    // from-stamp.
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    hour = dtTimeTo.Value.Hour;
                    minute = dtTimeTo.Value.Minute;
                    string strTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + hour.ToString("X2") + minute.ToString("X2") + "0000000000";

                    // The from-stamp and to-stamp are placed between fixed bytes in that order.
                    string rangeData = "010204020412000809060000010000FF0F02120000090C" + strFrom + "090C" + strTo + "0100";
                    ReadCmdData = RegisterClass + strObis + "0201" + rangeData;
                }

                // Both branches meet here. DoEvents lets the log and cursor repaint before the
                // read.
                MeterProtocol.MeterCmd = ReadCmdData;
                System.Windows.Forms.Application.DoEvents();
                returnData = MeterProtocol.Read();
                if (returnData == "" || returnData == null)
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterProtocol.ReturnErrorInfo + ")\r");
                    return;
                }
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // A reply of exactly "0100" is handled as holding no records. A single "Previous1"
                // column of "N/A" is shown instead.
                if (returnData == "0100")
                {
                    dataGridView1.Columns.Add("Data1", lang.GetLanguage("Previous1"));
                    // Every object row gets N/A in the column just added.
                    for (int k = 0; k < dataGridView1.Rows.Count; k++)
                    {
                        dataGridView1.Rows[k].Cells[dataGridView1.Columns.Count - 1].Value = "N/A";
                    }
                    return;
                }
                // Any exception raised while the records are parsed or scaled is logged by the
                // outer catch below.
                DisplayLoadProfile(returnData);
                #endregion
            }
            catch (Exception err)
            {
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + err.Message + ")\r");
            }
            finally
            {
                // This runs on every return inside the try, including handshake failure.
                MeterProtocol.ResetMeter();
                MeterProtocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
            #endregion
        }

        /// <summary>
        /// Expects the decoded buffer reply as hex. The first byte is skipped, then comes a length
        /// byte, possibly followed by extra length bytes, then count records of equal size. Each
        /// record becomes a new column after any Current column and fills the rows from the top.
        /// </summary>
        private void DisplayLoadProfile(string data)
        {
            int k = 0;
            // The record count is the byte at hex characters 2–3. Above 128, its low bits give how
            // many following bytes hold the real count. Example: "0182 0102…" gives 0x82 = 130, so
            // two length bytes follow and the count is 0x0102 = 258.
            int count = Convert.ToInt16(data.Substring(2, 2), 16);
            // A zero count adds no columns, so the grid keeps only the object labels and any
            // Current column.
            if (count == 0)
                return;
            int lenLen = 0;
            if (count > 128)
            {
                lenLen = (count - 128);
                // lenLen bytes follow the length byte. For 0x81, one byte, or two hex characters,
                // holds the count.
                count = Convert.ToInt16(data.Substring(4, lenLen * 2), 16);
            }

            // Skips the two header bytes plus any extra length bytes. In the 258-record example
            // that is 4 + 4 = 8 hex characters.
            string profileData = data.Substring(4 + lenLen * 2, data.Length - 4 - lenLen * 2);
            string eachProfileData = string.Empty;
            // Every record is assumed to take the same number of hex characters. Any remainder of
            // this division is dropped.
            int eachLen = profileData.Length / count;
            // Example: 3 records in 90 characters give eachLen 30, so i = 0 reads characters 60 to
            // 89 and i = 2 reads characters 0 to 29.
            for (int i = 0; i < count; i++)
            {
                // Records are taken from the end of the reply backwards, so "Previous1" holds the
                // last record. With 3 records, i = 0 takes the third slice.
                eachProfileData = profileData.Substring((count-i-1) * eachLen, eachLen);
                // Each slice is decoded on its own into comma-separated values.
                eachProfileData = formatData.GetDetailData_DLMS(eachProfileData);
                // Columns are named Data1, Data2 and so on, and each header is the Previous text
                // plus the same number.
                dataGridView1.Columns.Add("Data" + (i + 1).ToString(), lang.GetLanguage("Previous") + (i + 1).ToString());
                string[] value = eachProfileData.Split(',');
                k = 0;
                // A record with more values than there are rows makes Rows[k] throw, which ends
                // the read in the handler's outer catch.
                while (k < value.Length)
                {
                    // Value k goes to row k, with scales[k] and units[k]. Each record's values
                    // must be in the same order as the capture objects that built the rows.
                    if (value[k].Length != 24)
                        dataGridView1.Rows[k].Cells[dataGridView1.Columns.Count - 1].Value = GetProfileData(value[k], scales[k], units[k]);
                    else
                        dataGridView1.Rows[k].Cells[dataGridView1.Columns.Count - 1].Value = formatData.FormatDateTime(value[k],true,false);
                    k++;
                }
               
                // Moving the current cell to the newest column scrolls it into view. DoEvents
                // repaints between records.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[dataGridView1.Columns.Count - 1];
                System.Windows.Forms.Application.DoEvents();
            }
        }
     
        /// <summary>
        /// Convert.ToInt64 throws on text that is not a whole number. The non-"k" branches multiply
        /// by a double from Math.Pow, so they print double formatting, while the "k" branch divides
        /// as decimal.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string returnData = data;
            // Units containing "h" use the meter-wide Pscaler rather than the item's own scaler. A
            // "k" also divides by 1000, since the decimal here is 10000 with scale 1. Example:
            // "123456" with Pscaler -2 and kWh gives 1234.56 / 1000 = 1.23456. For other units,
            // "500" with scaler -1 gives 50.
            if (unit.ToLower().Contains("h"))
                if (unit.ToLower().Contains("k"))
                    returnData = ((decimal)(Convert.ToInt64(data) * Math.Pow(10, Pscaler)) / new decimal(10000, 0, 0, false, 1)).ToString();
                else
                    returnData = (Convert.ToInt64(data) * Math.Pow(10, Pscaler)).ToString();
            else
                returnData = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            return returnData;
        }

        /// <summary>
        /// Labels are set on Load rather than in the constructor, and they replace the designer's
        /// default texts.
        /// </summary>
        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// The radio button texts use LoadProfile plus the same J codes that the read handler maps
        /// each button to.
        /// </summary>
        private void GetLocalLanguage()
        {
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

        /// <summary>
        /// Exports the grid as shown, N/A cells included. The cursor is reset even if SaveToExcel
        /// throws, and the exception itself still propagates.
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

        /// <summary>
        /// Designer disposal. In this code components is never assigned, so only base.Dispose does
        /// any work.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the kind and time-range boxes on the left, the read-only grid filling
        /// the rest, and Read and Export across the top. The grid has no user-added rows, which
        /// CreatLoadCurveGrid's row indexing relies on. rbEnergy and rbAllData start checked, and
        /// rbApparentDemand is hidden. Each kind button's Tag holds the dotted OBIS used for the
        /// current-value read.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel3 = new Panel();
            this.gbTimeRange = new GroupBox();
            this.dtTimeTo = new DateTimePicker();
            this.dtTimeFrom = new DateTimePicker();
            this.rbAllData = new RadioButton();
            this.lbTo = new Label();
            this.rbSelectTime = new RadioButton();
            this.gbKind = new GroupBox();
            this.rbApparentDemand = new RadioButton();
            this.rbTotalDemand = new RadioButton();
            this.rbDemand_FX = new RadioButton();
            this.rbDemand_ZX = new RadioButton();
            this.rbEnergy = new RadioButton();
            this.panel2 = new Panel();
            this.btnExport = new Button();
            this.btnReadMeter = new Button();
            this.dataGridView1 = new DataGridView();
            this.gbAll = new GroupBox();
            this.panel1 = new Panel();
            this.panel3.SuspendLayout();
            this.gbTimeRange.SuspendLayout();
            this.gbKind.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gbTimeRange);
            this.panel3.Controls.Add(this.gbKind);
            this.panel3.Dock = DockStyle.Left;
            this.panel3.Location = new Point(3, 20);
            this.panel3.Margin = new Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(311, 748);
            this.panel3.TabIndex = 19;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.dtTimeTo);
            this.gbTimeRange.Controls.Add(this.dtTimeFrom);
            this.gbTimeRange.Controls.Add(this.rbAllData);
            this.gbTimeRange.Controls.Add(this.lbTo);
            this.gbTimeRange.Controls.Add(this.rbSelectTime);
            this.gbTimeRange.Location = new Point(10, 190);
            this.gbTimeRange.Margin = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Padding = new Padding(3, 4, 3, 4);
            this.gbTimeRange.Size = new Size(294, 159);
            this.gbTimeRange.TabIndex = 115;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "groupBox2";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(80, 105);
            this.dtTimeTo.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(192, 23);
            this.dtTimeTo.TabIndex = 116;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(80, 68);
            this.dtTimeFrom.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(192, 23);
            this.dtTimeFrom.TabIndex = 115;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new Point(13, 32);
            this.rbAllData.Margin = new Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(31, 110);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new Point(13, 70);
            this.rbSelectTime.Margin = new Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(38, 21);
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
            this.gbKind.Location = new Point(10, 0);
            this.gbKind.Margin = new Padding(3, 4, 3, 4);
            this.gbKind.Name = "gbKind";
            this.gbKind.Padding = new Padding(3, 4, 3, 4);
            this.gbKind.Size = new Size(294, 182);
            this.gbKind.TabIndex = 113;
            this.gbKind.TabStop = false;
            this.gbKind.Text = "groupBox1";
            // 
            // rbApparentDemand
            // 
            this.rbApparentDemand.AutoSize = true;
            this.rbApparentDemand.Location = new Point(214, 68);
            this.rbApparentDemand.Margin = new Padding(3, 4, 3, 4);
            this.rbApparentDemand.Name = "rbApparentDemand";
            this.rbApparentDemand.Size = new Size(74, 21);
            this.rbApparentDemand.TabIndex = 8;
            this.rbApparentDemand.Tag = "1.0.9.6.0.254";
            this.rbApparentDemand.Text = "视在需量";
            this.rbApparentDemand.UseVisualStyleBackColor = true;
            this.rbApparentDemand.Visible = false;
            // 
            // rbTotalDemand
            // 
            this.rbTotalDemand.AutoSize = true;
            this.rbTotalDemand.Location = new Point(13, 139);
            this.rbTotalDemand.Margin = new Padding(3, 4, 3, 4);
            this.rbTotalDemand.Name = "rbTotalDemand";
            this.rbTotalDemand.Size = new Size(98, 21);
            this.rbTotalDemand.TabIndex = 8;
            this.rbTotalDemand.Tag = "1.0.1.2.0.254";
            this.rbTotalDemand.Text = "累计最大需量";
            this.rbTotalDemand.UseVisualStyleBackColor = true;
            // 
            // rbDemand_FX
            // 
            this.rbDemand_FX.AutoSize = true;
            this.rbDemand_FX.Location = new Point(13, 102);
            this.rbDemand_FX.Margin = new Padding(3, 4, 3, 4);
            this.rbDemand_FX.Name = "rbDemand_FX";
            this.rbDemand_FX.Size = new Size(122, 21);
            this.rbDemand_FX.TabIndex = 2;
            this.rbDemand_FX.Tag = "1.0.3.6.0.254";
            this.rbDemand_FX.Text = "无功需量结算数据";
            this.rbDemand_FX.UseVisualStyleBackColor = true;
            // 
            // rbDemand_ZX
            // 
            this.rbDemand_ZX.AutoSize = true;
            this.rbDemand_ZX.Location = new Point(13, 65);
            this.rbDemand_ZX.Margin = new Padding(3, 4, 3, 4);
            this.rbDemand_ZX.Name = "rbDemand_ZX";
            this.rbDemand_ZX.Size = new Size(122, 21);
            this.rbDemand_ZX.TabIndex = 1;
            this.rbDemand_ZX.Tag = "1.0.1.6.0.254";
            this.rbDemand_ZX.Text = "有功需量结算数据";
            this.rbDemand_ZX.UseVisualStyleBackColor = true;
            // 
            // rbEnergy
            // 
            this.rbEnergy.AutoSize = true;
            this.rbEnergy.Checked = true;
            this.rbEnergy.Location = new Point(13, 28);
            this.rbEnergy.Margin = new Padding(3, 4, 3, 4);
            this.rbEnergy.Name = "rbEnergy";
            this.rbEnergy.Size = new Size(110, 21);
            this.rbEnergy.TabIndex = 0;
            this.rbEnergy.TabStop = true;
            this.rbEnergy.Tag = "1.0.1.8.0.254";
            this.rbEnergy.Text = "电量月结算数据";
            this.rbEnergy.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1060, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExport
            // 
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(133, 8);
            this.btnExport.Margin = new Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(113, 37);
            this.btnExport.TabIndex = 116;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(13, 8);
            this.btnReadMeter.Margin = new Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.BackgroundColor = Color.White;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = SystemColors.Control;
            columnHeaderStyle.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            columnHeaderStyle.ForeColor = Color.FromArgb(0, 0, 192);
            columnHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(314, 20);
            this.dataGridView1.Margin = new Padding(3, 4, 3, 4);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.NullValue = "1212";
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dataGridView1.RowHeadersVisible = false;
            rowsStyle.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = Color.Black;
            rowsStyle.SelectionBackColor = Color.FromArgb(255, 224, 192);
            rowsStyle.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(743, 748);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.dataGridView1);
            this.gbAll.Controls.Add(this.panel3);
            this.gbAll.Dock = DockStyle.Fill;
            this.gbAll.Location = new Point(0, 55);
            this.gbAll.Margin = new Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new Padding(3, 4, 3, 4);
            this.gbAll.Size = new Size(1060, 772);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1060, 827);
            this.panel1.TabIndex = 3;
            // 
            // BillingData
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "BillingData";
            this.Size = new Size(1060, 827);
            this.Load += new EventHandler(this.BillingData_Load);
            this.panel3.ResumeLayout(false);
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            this.gbKind.ResumeLayout(false);
            this.gbKind.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
