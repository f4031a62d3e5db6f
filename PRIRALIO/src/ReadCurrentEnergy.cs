/*
 * Reads the current active energy registers from a meter over a serial port with the DLMS protocol
 * and shows them in a grid. On load, five fixed rows get their caption, a hidden OBIS pair and a
 * command ID. The Read button loads port settings from sys.cfg, performs a handshake and reads one
 * scaler and unit pair. For each row it then reads the OBIS1 and OBIS2 registers and fills Active
 * +, Active − and their scaled sum. A stop flag, set by the Stop button and polled between rows,
 * ends a run early, and a finally block resets the meter, closes the port and re-enables the
 * buttons on every exit from the read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Protocol;


namespace PRIRALIO
{
    public class ReadCurrentEnergy : Form
    {
        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Used only to show the handshake failure message.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Looks up display text by key for the captions and for the handshake error code.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Set by btnStop_Click, cleared at the start of each read and checked once before each
        /// row.
        /// </summary>
        private bool stop = false;

        

        #region 窗口加载

        


        public ReadCurrentEnergy()
        {
            InitializeComponent();
        }


       

        /// <summary>
        /// Replaces the designer's default captions with text looked up by key. Load calls it
        /// before the grid is filled.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadCurrentEnergy");
            this.btnExport.Text = lang.GetLanguage("Export");
            this.btnClose.Text = lang.GetLanguage("Close");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
       

            this.lbDeviceAddr.Text = lang.GetLanguage("DeviceAddress");
            this.lbMeterAddr.Text = lang.GetLanguage("MeterAddress");
            this.lbMeterNo.Text = lang.GetLanguage("MeterSerialNo");
            this.lbPwd.Text = lang.GetLanguage("ComPassword");
        }


        /// <summary>
        /// Runs once when the form loads, so the five rows exist before any Read or Export click.
        /// </summary>
        private void ReadCurrentEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            // Row order fixes which OBIS pair each Item reads. Users cannot add rows, so the loops
            // below see exactly these five.
            dataGridView1.Rows.Add(5);
            dataGridView1.Rows[0].Cells["Item"].Value = "Active energy import total";
            dataGridView1.Rows[0].Cells["OBIS1"].Value = "1.0.1.8.0.255";
            dataGridView1.Rows[0].Cells["OBIS2"].Value = "1.0.2.8.0.255";

            dataGridView1.Rows[1].Cells["Item"].Value = "Active energy import rate 1";
            dataGridView1.Rows[1].Cells["OBIS1"].Value = "1.0.1.8.1.255";
            dataGridView1.Rows[1].Cells["OBIS2"].Value = "1.0.2.8.1.255";

            dataGridView1.Rows[2].Cells["Item"].Value = "Active energy import rate 2";
            dataGridView1.Rows[2].Cells["OBIS1"].Value = "1.0.1.8.2.255";
            dataGridView1.Rows[2].Cells["OBIS2"].Value = "1.0.2.8.2.255";

            dataGridView1.Rows[3].Cells["Item"].Value = "Active energy import rate 3";
            dataGridView1.Rows[3].Cells["OBIS1"].Value = "1.0.1.8.3.255";
            dataGridView1.Rows[3].Cells["OBIS2"].Value = "1.0.2.8.3.255";

            dataGridView1.Rows[4].Cells["Item"].Value = "Active energy import rate 4";
            dataGridView1.Rows[4].Cells["OBIS1"].Value = "1.0.1.8.4.255";
            dataGridView1.Rows[4].Cells["OBIS2"].Value = "1.0.2.8.4.255";
            
            // Every row passes the same CmdID to GetDetailDataWithScalerAndUnit.
            for (int idx = 0; idx < 5; idx++)
                dataGridView1.Rows[idx].Cells["CmdID"].Value = "100000";

        }


        #endregion

      
  

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

          #region 数据导出
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                // Restores the cursor even if the export throws.
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region 抄表
        /// <summary>
        /// Clears only the result columns. Item, OBIS and CmdID must survive for the next read.
        /// </summary>
        private void ClearGridData()
        {
            // Only five rows exist, since AllowUserToAddRows is false in the designer.
            for (int idx = 0; idx < dataGridView1.Rows.Count; idx++)
            {
                dataGridView1.Rows[idx].Cells["Total"].Value = "";
                dataGridView1.Rows[idx].Cells["Total_1"].Value = "";
                dataGridView1.Rows[idx].Cells["Total_2"].Value = "";
            }
        }
  

        private void btnReadMeter_Click(object sender, EventArgs e)
        {

            ClearGridData();

            IniFiles.IniFiles IniFiles = new IniFiles.IniFiles();
            // The config file is sys.cfg in the application's startup folder.
            IniFiles.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comm = IniFiles.ReadStrValue("COM", "COM", "COM1");
            // Non-numeric config values throw here, before the port is opened or the cursor
            // changes.
            int baudrate = Convert.ToInt32(IniFiles.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(IniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int wattingtime = Convert.ToInt32(IniFiles.ReadStrValue("COM", "WaittingTime", "1500"));
            // Convert.ToUInt32 throws on a negative LoopNums value.
            uint loopnum = Convert.ToUInt32(IniFiles.ReadStrValue("Config", "LoopNums", "1"));

            
            
            // Clears any earlier Stop so it does not cancel this run.
            stop = false;
            // A new protocol object is built on every click, so no connection or settings carry
            // over between reads.
            Protocol.Protocol MeterProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            MeterProtocol.RS485 = Convert.ToBoolean(IniFiles.ReadStrValue("COM", "RS485", "False"));
            MeterProtocol.SetCom(comm, baudrate);
            // Addresses are padded to two digits, e.g. "1" becomes "01". The boxes allow at most
            // two characters.
            MeterProtocol.SetPara(txtpriAddr.Text.PadLeft(2, '0'), txtMeterAddr.Text.PadLeft(2, '0'), txtMeterNo.Text);
            MeterProtocol.Password = txtPassword.Text;
            MeterProtocol.EK = null;
            MeterProtocol.SleeppingTime = sleeptime;
            MeterProtocol.WaittingTime = wattingtime;

            // ShakingHand fills this through ref. Its value is only used to build the error
            // message.
            string errCmd = "";

            FormatData fd = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabling Read matters because DoEvents in the row loop would otherwise let a
                // second Read click start a nested run. Stop stays enabled so it can be clicked.
                btnReadMeter.Enabled = false;
                btnClose.Enabled = false;
                // Every Read depends on this handshake. On failure, errCmd is used as a language
                // key for the message.
                if (!MeterProtocol.ShakingHand(ref errCmd))  //唤醒
                {
                    dlg.ErrorDlg(lang.GetLanguage(errCmd));
                    return;
                }




                string result = string.Empty;
                string mCmd = string.Empty;

                #region Scaler&Unit
                // Repeats the whole read LoopNums times. A value of 0 reads nothing after the
                // handshake, but the meter is still reset in the finally block.
                for (int idx2 = 0; idx2 < loopnum; idx2++)
                {
                    // Same layout as the per-row requests below: the class prefix and the OBIS of
                    // row 0 (1.0.1.8.0.255), but attribute 03 instead of 02. The one scaler and
                    // unit read here are applied to every row, import and export alike.
                    MeterProtocol.MeterCmd = "00030100010800FF0300";
 
                    // The scaler and unit are read again on every LoopNums pass, before any row.
                    result = MeterProtocol.Read();
                    // An empty reply ends the read with no message. The finally block still resets
                    // the meter and closes the port.
                    if (result == "" || result == null) return;
                    result = fd.GetDetailData_DLMS(result);
                    string[] dlms = result.Split(',');
                    string unit = "";
                    int scaler = 0;
                    // Expects the parsed reply as "scaler,unitcode". Non-numeric parts throw here
                    // and abort the whole read.
                    scaler = Convert.ToInt16(dlms[0]);
                    // The unit text is looked up from the second field, parsed as a byte code. A
                    // code above 255 throws.
                    unit = fd.GetDlmsUnit(Convert.ToByte(dlms[1]));

                    #region power

                    foreach (DataGridViewRow dr in dataGridView1.Rows)
                    {
                        // The read runs on the UI thread, so DoEvents is what lets a Stop click
                        // get processed. The flag is checked once per row, so a request already in
                        // progress finishes first.
                        Application.DoEvents();
                        // A Stop leaves the rows not yet reached with whatever they held: blank on
                        // the first pass, the previous pass's values on later passes.
                        if (stop) return;
                        // Moving the current cell highlights the row being read.
                        dataGridView1.CurrentCell = dr.Cells[0];
                        dataGridView1.Refresh();
                        result = dr.Cells["OBIS1"].Value.ToString();
                        // Always 100000, as set in Load. Parsing throws if the hidden cell is
                        // edited to non-numeric text.
                        int cmdid = Convert.ToInt32(dr.Cells["CmdID"].Value.ToString());
                        // The request is built as "0003" + hex OBIS + "0200", the same layout used
                        // for OBIS2 below.
                        result = fd.OBISToString(result);
                        mCmd = "0003" + result + "0200";
                        MeterProtocol.MeterCmd = mCmd;
                        result = MeterProtocol.Read();
                        if ((result == "") || (result == null))
                        {
                            // When the import read fails, the export read is skipped, so Total_2
                            // and Total stay blank from ClearGridData.
                            dr.Cells["Total_1"].Value = "";
                        }
                        else 
                        {
                            // Total_1 shows the formatted value. str1 keeps the parsed value,
                            // which the Total sum below uses.
                            dr.Cells["Total_1"].Value = fd.GetDetailDataWithScalerAndUnit(cmdid, result, scaler, unit);
                            string str1 = fd.GetDetailData_DLMS(result);

                            result = dr.Cells["OBIS2"].Value.ToString();
                            // Each dotted part becomes two hex digits. For example,
                            // "1.0.2.8.0.255" gives "0100020800FF" and the request
                            // "00030100020800FF0200". A part above 255 or non-numeric throws and
                            // aborts the read.
                            string[] arr = result.Split('.');
                            result = "";
                            for (int i = 0; i < arr.Length; i++)
                                result += Convert.ToByte(arr[i]).ToString("X2");

                            mCmd = "0003" + result + "0200";
                            MeterProtocol.MeterCmd = mCmd;
                            result = MeterProtocol.Read();
                            if ((result == "") || (result == null))
                            {
                                dr.Cells["Total_2"].Value = "";
                            }
                            else
                            {
                                dr.Cells["Total_2"].Value = fd.GetDetailDataWithScalerAndUnit(cmdid, result, scaler, unit);
                                // Example of the sum below: str1 "1234", str2 "66" and scaler -2
                                // give (1234 + 66) × 0.01 = 13.00, shown as "13.00" followed by
                                // the unit.
                                string str2 = fd.GetDetailData_DLMS(result);

                                // The sum uses the values returned by GetDetailData_DLMS, not the
                                // Total_1/Total_2 cell text, and appends the unit read once above.
                                dr.Cells["Total"].Value = ((Convert.ToDecimal(str1) + Convert.ToDecimal(str2)) * (decimal)Math.Pow(10, scaler)).ToString() + " " + unit;
                            }
                        }
                    }
                    #endregion
                }
                #endregion
            }
            finally
            {
                // Runs on every exit, including a failed handshake, Stop and empty replies.
                MeterProtocol.ResetMeter();
                // ResetMeter runs first, while the port is still open.
                MeterProtocol.CloseCom();
                // Re-enabling here means a thrown parse error inside the loop still leaves the
                // form usable.
                btnReadMeter.Enabled = true;
                btnClose.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// Takes effect only when the read loop next calls DoEvents and checks the flag between
        /// rows.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }



  #endregion

        #region Designer

        /// <summary>
        /// Disposed in Dispose along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private SplitContainer splitContainer1;
        private Panel panel2;
        private Panel panel5;
        private Button btnReadMeter;
        private Button btnStop;
        private Button btnExport;
        private Button btnClose;
        private Panel panel4;
        /// <summary>
        /// Up to eight characters, masked, and passed unchanged as the protocol password.
        /// </summary>
        private TextBox txtPassword;
        private Label lbPwd;
        private TextBox txtMeterNo;
        private Label lbMeterNo;
        private Panel pnDLMS;
        /// <summary>
        /// The default "1" is sent as "01" after padding.
        /// </summary>
        private TextBox txtMeterAddr;
        /// <summary>
        /// The default "17" is sent as is, since it already has two digits.
        /// </summary>
        private TextBox txtpriAddr;
        private Label lbMeterAddr;
        private Label lbDeviceAddr;
        /// <summary>
        /// Columns are found by their Name strings in Load, ClearGridData and the read loop.
        /// Renaming a column makes those lookups throw.
        /// </summary>
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn Item;
        private DataGridViewTextBoxColumn Total_1;
        private DataGridViewTextBoxColumn Total_2;
        private DataGridViewTextBoxColumn Total;
        private DataGridViewTextBoxColumn OBIS1;
        private DataGridViewTextBoxColumn OBIS2;
        private DataGridViewTextBoxColumn CmdID;

        /// <summary>
        /// Disposes the designer components container, then the form itself.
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
        /// Builds the layout: the grid fills the top of a split container and the buttons and
        /// address boxes sit in the fixed bottom panel. Columns are added in the order Item,
        /// Total_1, Total_2, Total, OBIS1, OBIS2, CmdID. The last three are hidden, and the three
        /// result columns are read-only.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            this.splitContainer1 = new SplitContainer();
            this.dataGridView1 = new DataGridView();
            this.panel2 = new Panel();
            this.panel5 = new Panel();
            this.btnReadMeter = new Button();
            this.btnStop = new Button();
            this.btnExport = new Button();
            this.btnClose = new Button();
            this.panel4 = new Panel();
            this.txtPassword = new TextBox();
            this.lbPwd = new Label();
            this.txtMeterNo = new TextBox();
            this.lbMeterNo = new Label();
            this.pnDLMS = new Panel();
            this.txtMeterAddr = new TextBox();
            this.txtpriAddr = new TextBox();
            this.lbMeterAddr = new Label();
            this.lbDeviceAddr = new Label();
            this.Item = new DataGridViewTextBoxColumn();
            this.Total_1 = new DataGridViewTextBoxColumn();
            this.Total_2 = new DataGridViewTextBoxColumn();
            this.Total = new DataGridViewTextBoxColumn();
            this.OBIS1 = new DataGridViewTextBoxColumn();
            this.OBIS2 = new DataGridViewTextBoxColumn();
            this.CmdID = new DataGridViewTextBoxColumn();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.pnDLMS.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = BorderStyle.Fixed3D;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel2;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.dataGridView1);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Size = new Size(869, 439);
            this.splitContainer1.SplitterDistance = 356;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = Color.White;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.Item,
            this.Total_1,
            this.Total_2,
            this.Total,
            this.OBIS1,
            this.OBIS2,
            this.CmdID});
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new Font("Consolas", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.NullValue = "1212";
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = Color.FromArgb(192, 64, 0);
            dataGridViewCellStyle5.SelectionBackColor = Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle5.SelectionForeColor = Color.Black;
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(865, 352);
            this.dataGridView1.TabIndex = 103;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.pnDLMS);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, -1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(865, 79);
            this.panel2.TabIndex = 2;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.btnReadMeter);
            this.panel5.Controls.Add(this.btnStop);
            this.panel5.Controls.Add(this.btnExport);
            this.panel5.Controls.Add(this.btnClose);
            this.panel5.Dock = DockStyle.Fill;
            this.panel5.Location = new Point(423, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(440, 77);
            this.panel5.TabIndex = 23;
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(21, 27);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(97, 26);
            this.btnReadMeter.TabIndex = 18;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(124, 27);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(97, 26);
            this.btnStop.TabIndex = 20;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(227, 27);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(97, 26);
            this.btnExport.TabIndex = 19;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnClose
            // 
            this.btnClose.Image = PRIRALIO.Properties.Resources.button_cancel;
            this.btnClose.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnClose.Location = new Point(330, 27);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(97, 26);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "退 出";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.txtPassword);
            this.panel4.Controls.Add(this.lbPwd);
            this.panel4.Controls.Add(this.txtMeterNo);
            this.panel4.Controls.Add(this.lbMeterNo);
            this.panel4.Dock = DockStyle.Left;
            this.panel4.Location = new Point(186, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(237, 77);
            this.panel4.TabIndex = 22;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(115, 42);
            this.txtPassword.MaxLength = 8;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(98, 21);
            this.txtPassword.TabIndex = 6;
            this.txtPassword.Text = "00000000";
            // 
            // lbPwd
            // 
            this.lbPwd.AutoSize = true;
            this.lbPwd.Location = new Point(25, 46);
            this.lbPwd.Name = "lbPwd";
            this.lbPwd.Size = new Size(53, 12);
            this.lbPwd.TabIndex = 5;
            this.lbPwd.Text = "通信密码";
            // 
            // txtMeterNo
            // 
            this.txtMeterNo.Location = new Point(115, 15);
            this.txtMeterNo.MaxLength = 12;
            this.txtMeterNo.Name = "txtMeterNo";
            this.txtMeterNo.Size = new Size(98, 21);
            this.txtMeterNo.TabIndex = 4;
            // 
            // lbMeterNo
            // 
            this.lbMeterNo.AutoSize = true;
            this.lbMeterNo.Location = new Point(25, 19);
            this.lbMeterNo.Name = "lbMeterNo";
            this.lbMeterNo.Size = new Size(53, 12);
            this.lbMeterNo.TabIndex = 3;
            this.lbMeterNo.Text = "电表表号";
            // 
            // pnDLMS
            // 
            this.pnDLMS.Controls.Add(this.txtMeterAddr);
            this.pnDLMS.Controls.Add(this.txtpriAddr);
            this.pnDLMS.Controls.Add(this.lbMeterAddr);
            this.pnDLMS.Controls.Add(this.lbDeviceAddr);
            this.pnDLMS.Dock = DockStyle.Left;
            this.pnDLMS.Location = new Point(0, 0);
            this.pnDLMS.Name = "pnDLMS";
            this.pnDLMS.Size = new Size(186, 77);
            this.pnDLMS.TabIndex = 21;
            // 
            // txtMeterAddr
            // 
            this.txtMeterAddr.Location = new Point(101, 42);
            this.txtMeterAddr.MaxLength = 2;
            this.txtMeterAddr.Name = "txtMeterAddr";
            this.txtMeterAddr.Size = new Size(67, 21);
            this.txtMeterAddr.TabIndex = 3;
            this.txtMeterAddr.Text = "1";
            // 
            // txtpriAddr
            // 
            this.txtpriAddr.Location = new Point(101, 15);
            this.txtpriAddr.MaxLength = 2;
            this.txtpriAddr.Name = "txtpriAddr";
            this.txtpriAddr.Size = new Size(67, 21);
            this.txtpriAddr.TabIndex = 2;
            this.txtpriAddr.Text = "17";
            // 
            // lbMeterAddr
            // 
            this.lbMeterAddr.AutoSize = true;
            this.lbMeterAddr.Location = new Point(11, 46);
            this.lbMeterAddr.Name = "lbMeterAddr";
            this.lbMeterAddr.Size = new Size(53, 12);
            this.lbMeterAddr.TabIndex = 1;
            this.lbMeterAddr.Text = "电表地址";
            // 
            // lbDeviceAddr
            // 
            this.lbDeviceAddr.AutoSize = true;
            this.lbDeviceAddr.Location = new Point(11, 19);
            this.lbDeviceAddr.Name = "lbDeviceAddr";
            this.lbDeviceAddr.Size = new Size(53, 12);
            this.lbDeviceAddr.TabIndex = 0;
            this.lbDeviceAddr.Text = "设备地址";
            // 
            // Item
            // 
            this.Item.HeaderText = "Item";
            this.Item.Name = "Item";
            this.Item.Width = 250;
            // 
            // Total_1
            // 
            this.Total_1.HeaderText = "Active +";
            this.Total_1.Name = "Total_1";
            this.Total_1.ReadOnly = true;
            this.Total_1.Width = 150;
            // 
            // Total_2
            // 
            this.Total_2.HeaderText = "Active -";
            this.Total_2.Name = "Total_2";
            this.Total_2.ReadOnly = true;
            this.Total_2.Width = 150;
            // 
            // Total
            // 
            this.Total.HeaderText = "Active Total";
            this.Total.Name = "Total";
            this.Total.ReadOnly = true;
            this.Total.Width = 150;
            // 
            // OBIS1
            // 
            this.OBIS1.HeaderText = "OBIS1";
            this.OBIS1.Name = "OBIS1";
            this.OBIS1.Visible = false;
            // 
            // OBIS2
            // 
            this.OBIS2.HeaderText = "OBIS2";
            this.OBIS2.Name = "OBIS2";
            this.OBIS2.Visible = false;
            // 
            // CmdID
            // 
            this.CmdID.HeaderText = "CmdID";
            this.CmdID.Name = "CmdID";
            this.CmdID.Visible = false;
            // 
            // ReadCurrentEnergy
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(869, 439);
            this.Controls.Add(this.splitContainer1);
            this.Name = "ReadCurrentEnergy";
            this.Text = "ReadCurrentEnergy";
            this.Load += new EventHandler(this.ReadCurrentEnergy_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.pnDLMS.ResumeLayout(false);
            this.pnDLMS.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
