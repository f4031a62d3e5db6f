/*
 * Listens on a serial port for pushed meter messages and lists each decoded event as a row in the
 * grid, which can then be exported to Excel. Start reads the port name and baud rate from sys.cfg,
 * opens a ComPort and subscribes RcvDataCom2. Each received frame is turned into a hex string and
 * handed through Invoke to displayValue on the UI thread. Stop closes the port and clears Com2,
 * after which any later receive event returns at once. The form's captions come from the Language
 * lookup when it loads.
 */
using System;
using System.Data;
using System.IO.Ports;
using System.Windows.Forms;
using Database;
using Protocol;
using PRIRALIO.Properties;
using NetComm;
using IniFiles;

namespace PRIRALIO
{
    public partial class PushAlarm : Form
    {
        #region Variable
        private Form main;
        private DataTable tabMeterCmdGroup = new DataTable();
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();

        private string MeterKind = "";
        private int MeterProtocol = 0;
        private bool stop = false;

        private FormatData format = new FormatData();
        /// <summary>
        /// Holds the listener between Start and Stop. Null means not listening, and RcvDataCom2
        /// checks it before touching a frame.
        /// </summary>
        public ComPort Com2 = null;
        private bool tcpCheck = false;
        #endregion 
        private IniFiles.IniFiles f = new IniFiles.IniFiles();

        #region Form
        public PushAlarm()
        {
            InitializeComponent();
        }

        //Load
        private void PushAlarm_Load(object sender, EventArgs e)
        {
            // The file name must be set before FontSettings reads from it.
            f.IniFileName = Application.StartupPath + @"\sys.cfg";
            FontSettingHelper.FontSettings(f, this);
            GetLocalLanguage();
        }

        // Get Local Language
        private void GetLocalLanguage()
        {
            // Replaces the designer captions, including the menu texts, with strings looked up by
            // key.
            this.Text = lang.GetLanguage("MeterInfo");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Start");

            menuSelect.Text = lang.GetLanguage("SelectCurrent");        // 选择当前
            menuClear.Text = lang.GetLanguage("ClearCurrent");          // 清除当前
            menuSelectAll.Text = lang.GetLanguage("SelectAll");         // 选择所有
            menuClearAll.Text = lang.GetLanguage("ClearAll");           // 清除所有

            dataGridView1.Columns["Index"].HeaderText = lang.GetLanguage("Index");
            dataGridView1.Columns["RecvTime"].HeaderText = lang.GetLanguage("ReceivedOn");
            dataGridView1.Columns["MeterNo"].HeaderText = lang.GetLanguage("MeterNo");
            dataGridView1.Columns["OccurTime"].HeaderText = lang.GetLanguage("EventOccurDate");
            dataGridView1.Columns["Event"].HeaderText = lang.GetLanguage("Event");
        }
        #endregion 

        #region Function
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            try
            {   
                // Each start begins with an empty grid, so the Index numbering restarts at 1.
                dataGridView1.Rows.Clear();

                f.IniFileName = Application.StartupPath + @"\sys.cfg";
                // Missing keys fall back to COM1 and 1200 baud. A non-numeric BaudRate makes
                // Convert.ToInt32 throw, which reaches the error dialog before any port is
                // created.
                string port = f.ReadStrValue("COM", "COM", "COM1");
                int baudrate = Convert.ToInt32(f.ReadStrValue("COM", "BaudRate", "1200") );

                // Frames are read as 8 data bits, one stop bit and no parity at the configured
                // speed.
                Com2 = new ComPort(port, 8, StopBits.One, baudrate, Parity.None);
                Com2.RecvData += new ListenEvent(RcvDataCom2);
                Com2.StartListen();

                // Start and Export stay disabled while listening, so a second ComPort cannot be
                // opened until Stop re-enables them.
                btnReadMeter.Enabled = false;
                btnExport.Enabled = false;
                btnStop.Enabled = true;

                lbInfo.Visible = true;
            }
            catch (Exception ex)
            {
                dlg.ErrorDlg(ex.Message);
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Buttons are restored before closing, so the form returns to its idle state even if
            // ComClose throws and the error dialog appears.
            btnStop.Enabled = true;
            btnReadMeter.Enabled = true;
            btnExport.Enabled = true;
            lbInfo.Visible = false;
            try
            {
                ComClose();
            }
            catch (Exception ex)
            {
                dlg.ErrorDlg(ex.Message);
            }            
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The finally block restores the cursor whether or not the export throws. An
                // exception here is not caught in this method.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region Communication
        public void RcvDataCom2(object sender, ListenEventArgs e)
        {
            try
            {
                // Events arriving after ComClose find Com2 null or closed and are ignored.
                if (Com2 == null || !Com2.IsOpen) return;

                if (e.Channel != null && e.Channel.ChannelID != null)
                {
                    // Empty frames and frames whose first byte is zero are dropped.
                    if (e.Channel.ByteData.Length == 0 || e.Channel.ByteData[0] == 0) return;

                    string orgMessage = ByteArrayToString(e.Channel.ByteData);
                    // Clears the channel's buffer once it has been converted to the hex string.
                    e.Channel.ByteData = null;

                    // Invoke waits until displayValue has run on the UI thread, so a parse error
                    // there surfaces in this catch and shows the error dialog.
                    this.Invoke(new DisplayDelegate(displayValue), orgMessage, DateTime.Now);
                }
            }
            catch (Exception ex)
            {
                dlg.ErrorDlg(ex.Message);
            }
        }       

        /// <summary>
        /// TAMPER
        /// </summary>
        /// <param name="message"></param>
        /// <param name="recivedOn"></param>
        private delegate void DisplayDelegate(string message, DateTime recivedOn);
        private void displayValue(string message, DateTime recivedOn)
        {
            // 取得数据标识E6E700C2开始的ASDU
            string str = message.ToUpper().Replace(" ", "");
            // Keeps everything from 30 hex characters (15 bytes) past the marker's start up to 6
            // characters (3 bytes) before the end. With the marker at 10 in a 100-character
            // string, the slice starts at 40 and has 100 - 10 - 30 - 6 = 54 characters. The
            // message must contain the marker and be long enough, or Substring throws.
            string data = str.Substring(str.IndexOf("E6E700C2") + 30, str.Length - str.IndexOf("E6E700C2") - 30 - 6);
            data = format.GetDetailData_DLMS(data);

            // 表号,记录时间,记录标识
            string[] arrEvent = data.Split('&');
            // Each '&'-separated record needs more than three comma fields: meter number as
            // hex-encoded text, event time, and an event code that selects the TPEvent text.
            // Shorter records are skipped.
            foreach (string row in arrEvent)
            {
                string[] arrPara = row.Split(',');
                if (arrPara.Length > 3)
                {
                    int index = dataGridView1.Rows.Add();
                    // Index shows the row position plus one, so the first row reads 1.
                    dataGridView1.Rows[index].Cells["Index"].Value = index + 1;
                    dataGridView1.Rows[index].Cells["MeterNo"].Value = format.StrHexToAsc(arrPara[0]);
                    dataGridView1.Rows[index].Cells["OccurTime"].Value = format.FormatDateTime(arrPara[1], true, false);
                    dataGridView1.Rows[index].Cells["Event"].Value = lang.GetLanguage("TPEvent" + arrPara[2]);
                    dataGridView1.Rows[index].Cells["RecvTime"].Value = recivedOn.ToString("dd/MM/yyyy HH:mm:ss");

                    // Moving the current cell scrolls to the new row, and DoEvents lets the grid
                    // repaint between rows.
                    dataGridView1.CurrentCell = dataGridView1.Rows[index].Cells[0];
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// A byte array to HEX string
        /// </summary>
        /// <param name="bData">A byte array</param>
        /// <returns>Hex string</returns>
        private string ByteArrayToString(byte[] bData)
        {
            string temp = "";
            try
            {
                System.Text.StringBuilder result = new System.Text.StringBuilder();
                foreach (byte m in bData)
                {
                    // Each byte becomes two lowercase hex digits, e.g. 10 becomes "0a".
                    // displayValue later uppercases the whole string.
                    result.Append(Convert.ToString(m, 16).PadLeft(2, '0'));
                }
                temp = result.ToString().Trim();
            }
            catch
            {
                // A failure, such as a null array, yields null instead of a string.
                return null;
            }
            return temp;
        }

        public void ComClose()
        {
            try
            {
                if (Com2 != null && Com2.IsOpen)
                {
                    Com2.Close();
                }
                // Com2 is cleared even if it was already closed, so a later Start creates a fresh
                // port.
                Com2 = null;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion 
    }
}
