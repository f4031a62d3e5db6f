/*
 * Reads billing profiles from a meter over DLMS on a serial port and shows them in a grid: one row
 * per captured item, one column per stored record. The read handler takes port and meter settings
 * from sys.cfg and shakes hands. It looks up the chosen kind's class and OBIS in
 * Command_DLMS_Event, reads the item list to build the rows through CreatLoadCurveGrid, may read a
 * current value, then reads the records and passes them to DisplayLoadProfile. The grid must be
 * built first, because it fills units and scales, which both display methods read by row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Protocol;
namespace PRIRALIO.ThreePhaseBasic
{
    public partial class BillingData : UserControl
    {
        private Form main = null;
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        private MyDlg dlg = new MyDlg();
        private bool stop = false;
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Unit text and power-of-ten scaler for each item, indexed the same as the grid rows and
        /// filled by CreatLoadCurveGrid; only 256 items fit.
        /// </summary>
        private string[] units = new string[256];
        private int[] scales = new int[256];


        /// <summary>
        /// m is kept as a Form and cast back to Main_ThreePhaseBasic for logging; canread decides
        /// whether reading is allowed at all.
        /// </summary>
        public BillingData(Main_ThreePhaseBasic m,bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        #region Load curve
        
        /// <summary>
        /// Each entry is "classid,obis,attribute" text. Clearing the columns also empties the rows,
        /// so the row count ends up equal to the entry count.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();

            int rowscount = arrary.Length;
            dataGridView1.Columns.Add("Index",lang.GetLanguage("Index"));
            dataGridView1.Columns.Add("Object", lang.GetLanguage("Items"));
            // An empty first entry means the meter returned no items: the grid keeps only its two
            // header columns and no rows.
            if (arrary[0] == "") return;
            for (int i = 0; i < rowscount; i++)
            {
                string itemname = "";
                
                string[] item = arrary[i].Split(',');
                string  classid = item[0];
                string obis = formatData.StringToOBIS(item[1]);
                string attr = item[2].PadLeft(2, '0');

                string sqlstr = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // The class id is padded to four digits and quotes are doubled so the values match
                // the table's stored form. For example, class "3" becomes "0003" and attribute "2"
                // becomes "02".
                sqlstr = string.Format(sqlstr, classid.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attr.Replace("'", "''"));
                DataTable itemTb = database.GetTable(sqlstr);

                if (itemTb.Rows.Count > 0)
                {
                    string unit = itemTb.Rows[0]["Unit"].ToString();
                    string ItemName = lang.GetLanguage("proFileItem" + itemTb.Rows[0]["Item"].ToString());
                    // A unit stored as the text "null" or left empty gets no "(unit)" suffix.
                    if (unit == "null" || unit == "")
                        itemname = ItemName;
                    else
                        itemname = ItemName + "(" + unit + ")";
                    units[i] = itemTb.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(itemTb.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Items missing from ProfileItems are shown by their OBIS text, with no unit
                    // and scaler 0, so their values are displayed raw.
                    itemname = obis;
                    units[i] = "";
                    scales[i] = 0;
                }

                // Rows are added one at a time, so row i always pairs with entry i and with
                // units[i] and scales[i].
                dataGridView1.Rows.Add(1);
                dataGridView1.Rows[i].Cells[0].Value = i + 1;
                dataGridView1.Rows[i].Cells[1].Value = itemname;
                
            }           
       }

        /// <summary>
        /// Adds a "Current" column. Result entry i goes to row i+1 with that row's scaler, and row
        /// 0 just shows N/A. An entry exactly 24 characters long is formatted as a date and time;
        /// any other entry is treated as a number.
        /// </summary>
        private void ShowData(string data)
        {
            string result = string.Empty;
            FormatData formatData = new FormatData();
            // An empty reply returns before the column is added, so the grid is left unchanged.
            if (data == "") return;
            dataGridView1.Columns.Add("Data0", "Current");
            dataGridView1.Rows[0].Cells["Data0"].Value = "N/A";

            //DLMS
            result = formatData.GetDetailData_DLMS(data);
            string[] arrResult = result.Split(',');

            for (int i = 0; i < arrResult.Length; i++)
            {
                if (arrResult[i].Length != 24)
                    dataGridView1.Rows[i + 1].Cells["Data0"].Value = GetProfileData(arrResult[i], scales[i + 1], units[i + 1]);
                else
                    dataGridView1.Rows[i + 1].Cells["Data0"].Value = formatData.FormatDateTime(arrResult[i], true, false);
            }
       }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // The third argument of each ReadStrValue is the value used when the key is absent,
            // e.g. COM1 at 1200 baud.
            IniFiles.IniFiles sysCfg = new IniFiles.IniFiles();
            sysCfg.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comport = sysCfg.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(sysCfg.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(sysCfg.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(sysCfg.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol prot = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            prot.RS485 = Convert.ToBoolean(sysCfg.ReadStrValue("COM", "RS485", "False"));
            string meternum = sysCfg.ReadStrValue("Config", "MeterNo", "");
            string logaddr = sysCfg.ReadStrValue("Config", "PriAddr", "17");
            string lsap = sysCfg.ReadStrValue("Config", "MeterAddr", "");
            string password = sysCfg.ReadStrValue("Config", "Password", "");

            prot.SetCom(comport, baudrate);
            prot.SetPara(logaddr.PadLeft(2, '0'), lsap.PadLeft(2, '0'), meternum);
            prot.Password = password;
            prot.EK = null;
            prot.SleeppingTime = sleepTime;
            prot.WaittingTime = waitTime;

            string msg = "";
            // Clearing the grid before connecting means a failed read leaves it empty instead of
            // showing stale data.
            dataGridView1.Columns.Clear();
            try
            {
                // Application.DoEvents is called below and processes pending clicks, so disabling
                // the button stops a second read from starting inside this one.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                this.Cursor = Cursors.WaitCursor;

                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                
                //shake hand 
                if (!prot.ShakingHand(ref msg))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(msg));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //read load curve
                string tmpCmd = string.Empty;
                string objCmd = string.Empty;
                string classid = string.Empty;
                string obis = string.Empty;

                // The checked kind picks an event id that selects the matching Command_DLMS_Event
                // row. The LoadProfileJ* language keys reuse the same ids.
                if (this.rbEnergy.Checked)
                    tmpCmd = "J1";
                else if (this.rbDemand_ZX.Checked)
                    tmpCmd = "J2";
                else if (this.rbDemand_FX.Checked)
                    tmpCmd = "J3";
                else if (this.rbTotalDemand.Checked)
                    tmpCmd = "J8";
                else if (this.rbApparentDemand.Checked)
                    tmpCmd = "J6";

                // Rows[0] needs a matching row; if there is none, the exception is logged by the
                // outer catch.
                DataTable tbDefine = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", tmpCmd));
                classid = tbDefine.Rows[0]["ClassID"].ToString();
                obis = tbDefine.Rows[0]["Obis"].ToString();

                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Items") + "......");
                // Turns the dotted decimal OBIS into hex bytes, e.g. "1.0.1.8.0.255" becomes
                // "0100010800FF".
                string[] obisParts = obis.Split('.');
                obis = "";
                for (int k = 0; k < obisParts.Length; k++)
                    obis += Convert.ToByte(obisParts[k]).ToString("X2");

                objCmd = classid + obis + "0300";
                prot.MeterCmd = objCmd;
                Application.DoEvents();
                tmpCmd = prot.Read();
                if (tmpCmd == "" || tmpCmd == null)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                    return;
                }

                // The decoded item list is split on '&' into one "classid,obis,attribute" entry
                // per item. These entries become the grid rows.
                tmpCmd = formatData.GetDetailData_DLMS(tmpCmd);
                string[] items = tmpCmd.Split('&');

                CreatLoadCurveGrid(items);

                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
              
                //if unverify ,then show demand
                if (!Login.bVerifyByKey)
                {
                    // Exceptions in this block are ignored, so the record read still runs. An
                    // empty reply, though, returns from the whole handler and skips the record
                    // read.
                    try
                    {
                        if (this.rbEnergy.Checked)
                            objCmd = rbEnergy.Tag.ToString();
                        else if (this.rbDemand_ZX.Checked)
                            objCmd = rbDemand_ZX.Tag.ToString();
                        else if (this.rbDemand_FX.Checked)
                            objCmd = rbDemand_FX.Tag.ToString();
                        else if (this.rbTotalDemand.Checked)
                            objCmd = rbTotalDemand.Tag.ToString();
                        else if (this.rbApparentDemand.Checked)
                            objCmd = rbApparentDemand.Tag.ToString();

                        if (objCmd.Length > 0)
                        {
                            Application.DoEvents();
                            // The selected button's Tag OBIS is read with class "0001", and its
                            // value fills the "Current" column.
                            prot.MeterCmd = "0001" + formatData.OBISToString(objCmd) + "0200";
                            tmpCmd = prot.Read();
                            if (tmpCmd == "" || tmpCmd == null)
                            {
                                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                                return;
                            }

                            ShowData(tmpCmd);
                        }
                    }
                    catch (Exception)
                    {
                    }   
                }
                
                // "All data" reads the whole buffer. Otherwise the request adds a fixed selector
                // that wraps the encoded start and end times.
                if (this.rbAllData.Checked)
                {
                    objCmd = classid + obis + "0200";
                }
                else
                {
                    int tmpyear = dtTimeFrom.Value.Year;
                    int tmpmonth = dtTimeFrom.Value.Month;
                    int tmpday = dtTimeFrom.Value.Day;
                    // DayOfWeek gives 0 to 6 and is padded to two digits. Only Sunday gives "00",
                    // which becomes "07"; Monday stays "01".
                    string week = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year takes four hex digits and month, day, weekday, hour and minute take two
                    // each, 14 in all. Ten zero digits bring it to 24, the length the display code
                    // treats as a date and time.
                    string startDate = tmpyear.ToString("X4") + tmpmonth.ToString("X2") + tmpday.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    tmpyear = dtTimeTo.Value.Year;
                    tmpmonth = dtTimeTo.Value.Month;
                    tmpday = dtTimeTo.Value.Day;
                    week = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string endDate = tmpyear.ToString("X4") + tmpmonth.ToString("X2") + tmpday.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    string str = "010204020412000809060000010000FF0F02120000090C" + startDate + "090C" + endDate + "0100";
                    objCmd = classid + obis + "0201" + str;
                }

                prot.MeterCmd = objCmd;
                Application.DoEvents();
                tmpCmd = prot.Read();
                if (tmpCmd == "" || tmpCmd == null)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                    return;
                }

                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // A reply of exactly "0100" is treated as no records: one "Previous1" column is
                // added and filled with N/A.
                if (tmpCmd == "0100")
                {
                    dataGridView1.Columns.Add("Data1", lang.GetLanguage("Previous1"));

                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        // Columns.Count - 1 is always the column just added.
                        dataGridView1.Rows[i].Cells[dataGridView1.Columns.Count - 1].Value = "N/A";
                    }
                    
                    return;
                }
                DisplayLoadProfile(tmpCmd);
            }
            catch (Exception ex)
            {
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")" + "\r");
            }
            finally
            {
                // Runs on every path, including the early returns: the meter is reset, the port
                // closed, and the cursor and button restored.
                prot.ResetMeter();
                prot.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

        }

        private void DisplayLoadProfile(string data)
        {
            int i = 0;
            // Hex chars 2 to 3 give the record count. A value above 128 means the next (value -
            // 128) bytes hold the real count. For example, "81" gives 129, so startIndex is 1 and
            // the count is read from the next two hex chars.
            int recordsCount = Convert.ToInt16(data.Substring(2, 2), 16);
            if (recordsCount == 0) return;
            int startIndex = 0;
            if (recordsCount > 128)
            {
                startIndex = recordsCount - 128;
                recordsCount = Convert.ToInt16(data.Substring(4, startIndex * 2), 16);
            }
            // The data after the count bytes is split into equal records of len characters, so all
            // records must be the same length. A count of zero has already returned, which avoids
            // division by zero.
            string Data = data.Substring(4 + startIndex * 2, data.Length - 4 - startIndex * 2);
            string itemData = string.Empty;
            int len = Data.Length / recordsCount;
            for (int j = 0; j < recordsCount; j++)
            {
                // Records are taken from last to first. With 3 records of 40 characters, j=0 reads
                // offset 80 into "Previous1", j=1 reads 40, and j=2 reads 0.
                itemData = Data.Substring((recordsCount - j - 1) * len, len);
                itemData = formatData.GetDetailData_DLMS(itemData);

                dataGridView1.Columns.Add("Data" + (j + 1).ToString(), lang.GetLanguage("Previous") + (j + 1).ToString());

                string[] arrResult = itemData.Split(',');
                i = 0;
                
                for (; i < arrResult.Length; i++)
                {
                    // Unlike ShowData, entry i goes to row i with scales[i], with no offset.
                    if (arrResult[i].Length != 24)
                        dataGridView1.Rows[i].Cells[dataGridView1.Columns.Count - 1].Value = GetProfileData(arrResult[i], scales[i], units[i]);
                    else
                        dataGridView1.Rows[i].Cells[dataGridView1.Columns.Count - 1].Value = formatData.FormatDateTime(arrResult[i], true, false);
                    
                }
                // Moving the current cell to the newest column scrolls it into view. DoEvents
                // repaints after each record.
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[dataGridView1.Columns.Count - 1];
                Application.DoEvents(); 
            }
        }


        /// <summary>
        /// A non-zero scaler parses the text as an integer and multiplies by 10^scaler; for
        /// example, "12345" with scaler -2 gives 123.45. With scaler 0 the text is returned
        /// unchanged. Non-integer text with a non-zero scaler throws, and the read handler's catch
        /// logs it.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string result = data;

            if (scaler != 0)
                result = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();

            return result;
        }
        #endregion

        #region Local methods

        private void BillingData_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Replaces the designer's placeholder texts with translated ones when the control loads.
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
            this.btnExport.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// The cursor is restored in finally even if saving throws; the exception is not caught
        /// here.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion
    }
}
