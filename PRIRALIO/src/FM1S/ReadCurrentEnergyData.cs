/*
 * Lists the meter commands stored in the database for the configured meter kind, lets the user
 * tick rows, and reads each ticked row from the meter over a serial port, showing the formatted
 * reply in the grid. On load the control applies the language texts and reads the meter kind and
 * protocol from sys.cfg. It then builds the grid columns by name and fills rows for group "B"; the
 * columns must exist before rows are filled. A read opens the port, does one handshake, and then
 * walks the ticked visible rows for the configured number of passes. The `stop` flag is shared
 * with the Stop button, and `Application.DoEvents` lets that click run while the loop is busy. The
 * grid can be exported to Excel at any time.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IniFiles;
using System.Text.RegularExpressions;
using System.Globalization;

namespace PRIRALIO.FM1S
{
    public partial class ReadCurrentEnergyData : UserControl
    {
        /// <summary>
        /// Owning form; it is cast to Main_FM1S wherever the read log is written.
        /// </summary>
        private Form main;
        private DataTable tabMeterCmdGroup = new DataTable();
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();

        /// <summary>
        /// Set once on load from sys.cfg. The protocol number picks the command table, the head
        /// name used for language keys and the Protocol instance built for each read.
        /// </summary>
        private string MeterKind = "";
        private int MeterProtocol = 0;
        /// <summary>
        /// Set by btnStop_Click and checked before each row in the read loop; each read resets it
        /// to false.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Matches a string made only of digits, with at least one digit; such replies are shown as
        /// a number.
        /// </summary>
        private Regex r = new Regex(@"^[0-9]{1,}$");

        /// <summary>
        /// `canread` sets only the starting state of the Read button.
        /// </summary>
        public ReadCurrentEnergyData(Main_FM1S m, bool canread)
        {
            InitializeComponent();
            main = m;
            this.btnReadMeter.Enabled = canread;
        }

        private void ReadCurrentEnergyData_Load(object sender, EventArgs e)
        {
            // The sys.cfg lookup has to run before CreatGrid and LoadDataInGrid, because the
            // query's table name and the row filter depend on MeterKind and MeterProtocol.
            GetLocalLanguage();

            // Get Meter Kind
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);

            CreatGrid();
            LoadDataInGrid("B");

        }

        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("CurrentData");

            this.btnExport.Text = lang.GetLanguage("Export");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.btnReadMeter.Text = lang.GetLanguage("Read");

            this.menuSelect.Text = lang.GetLanguage("SelectCurrent");
            this.menuClear.Text = lang.GetLanguage("ClearCurrent");
            this.menuSelectAll.Text = lang.GetLanguage("SelectAll");
            this.menuClearAll.Text = lang.GetLanguage("ClearAll");
        }

        /// <summary>
        /// 创建grid
        /// </summary>
        private void CreatGrid()
        {
            // Clearing DataSource and Columns lets the grid be rebuilt from empty. Rows are added
            // by hand afterwards, not bound.
            this.dataGridView1.DataSource = null;
            this.dataGridView1.Columns.Clear();

            //选择框
            DataGridViewCheckBoxColumn checkboxColumn = new DataGridViewCheckBoxColumn();
            // "Select" is added first, so it is column index 0, the only column the loop below
            // leaves editable.
            checkboxColumn.HeaderText = lang.GetLanguage("Select");
            checkboxColumn.Name = "Select";
            this.dataGridView1.Columns.Add(checkboxColumn);
            //CmdID
            DataGridViewTextBoxColumn cmdIDColumn = new DataGridViewTextBoxColumn();
            cmdIDColumn.HeaderText = lang.GetLanguage("ID");
            cmdIDColumn.Name = "CmdID";
            cmdIDColumn.Visible = false;
            this.dataGridView1.Columns.Add(cmdIDColumn);
            //Obis
            DataGridViewTextBoxColumn obisColumn = new DataGridViewTextBoxColumn();
            obisColumn.HeaderText = "Obis";
            obisColumn.Name = "Obis";
            obisColumn.Visible = false;
            this.dataGridView1.Columns.Add(obisColumn);
            //数据说明
            DataGridViewTextBoxColumn explainColumn = new DataGridViewTextBoxColumn();
            explainColumn.HeaderText = lang.GetLanguage("DataExplain");
            explainColumn.Name = "Explain";
            explainColumn.Width = 250;
            this.dataGridView1.Columns.Add(explainColumn);
            //数据长度
            DataGridViewTextBoxColumn lengthColumn = new DataGridViewTextBoxColumn();
            lengthColumn.HeaderText = "DataLen";
            lengthColumn.Name = "DataLen";
            lengthColumn.Visible = false;
            this.dataGridView1.Columns.Add(lengthColumn);
            //读写标示
            DataGridViewTextBoxColumn rwynColumn = new DataGridViewTextBoxColumn();
            rwynColumn.HeaderText = "Read_YN";
            rwynColumn.Name = "Read_YN";
            rwynColumn.Visible = false;
            this.dataGridView1.Columns.Add(rwynColumn);
            //数据类型
            DataGridViewTextBoxColumn writeynColumn = new DataGridViewTextBoxColumn();
            writeynColumn.HeaderText = "Write_YN";
            writeynColumn.Name = "Write_YN";
            writeynColumn.Visible = false;
            this.dataGridView1.Columns.Add(writeynColumn);
            //数据组号
            DataGridViewTextBoxColumn groupCodeColumn = new DataGridViewTextBoxColumn();
            groupCodeColumn.HeaderText = "GroupCode";
            groupCodeColumn.Name = "GroupCode";
            groupCodeColumn.Visible = false;
            this.dataGridView1.Columns.Add(groupCodeColumn);
            //备注
            DataGridViewTextBoxColumn remarkColumn = new DataGridViewTextBoxColumn();
            remarkColumn.HeaderText = lang.GetLanguage("Remark");
            remarkColumn.Name = "Remark";
            this.dataGridView1.Columns.Add(remarkColumn);
            //数值格式
            DataGridViewTextBoxColumn formatColumn = new DataGridViewTextBoxColumn();
            formatColumn.HeaderText = "CmdFormatString";
            formatColumn.Name = "CmdFormatString";
            formatColumn.Visible = false;
            this.dataGridView1.Columns.Add(formatColumn);
            //单位
            DataGridViewTextBoxColumn unitsColumn = new DataGridViewTextBoxColumn();
            unitsColumn.HeaderText = "DataUnits";
            unitsColumn.Name = "DataUnits";
            unitsColumn.Visible = false;
            this.dataGridView1.Columns.Add(unitsColumn);
            //返回数据
            DataGridViewTextBoxColumn returndataColumn = new DataGridViewTextBoxColumn();
            returndataColumn.HeaderText = lang.GetLanguage("Data");
            returndataColumn.Name = "ReturnData";
            returndataColumn.Width = 200;
            this.dataGridView1.Columns.Add(returndataColumn);

            this.dataGridView1.AutoGenerateColumns = false;

            // Every column except the tick box is read-only, so the user can change only which
            // rows are read.
            for (int i = 0; i < this.dataGridView1.Columns.Count; i++)
            {
                //只读
                if (i == 0) // 第一列（选择）
                    this.dataGridView1.Columns[i].ReadOnly = false;
                else
                    this.dataGridView1.Columns[i].ReadOnly = true;
            }

            //禁止点击排序
            for (int i = 0; i < this.dataGridView1.Columns.Count; i++)
            {
                // Header clicks cannot reorder rows, so the read loop visits rows in the CmdID
                // order that LoadDataInGrid gave them.
                this.dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        private void LoadDataInGrid(string groupCode)
        {
            // The SQL text already keeps only rows whose MeterType contains "fm1s"; the loop below
            // narrows them further to the configured MeterKind.
            string strsql = "Select * From {0} Where GroupCode='{1}' and MeterType LIKE '%fm1s%' Order By CmdID";
            // A null group code becomes empty. Single quotes are doubled so that a code containing
            // a quote stays inside the SQL string literal.
            strsql = string.Format(strsql, DatabaseFunc.GetTableNameByProtocol(MeterProtocol), (groupCode ?? "").Replace("'", "''"));
            DataTable dt = database.GetTable(strsql);
            int dtRows = 0;
            // Prefix for the language keys. The Explain text for a row is looked up as prefix +
            // CmdID.
            string headName = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);

            foreach (DataRow dr in dt.Rows)
            {
                //不是对应的机型数据跳过
                if (!dr["MeterType"].ToString().ToLower().Contains(this.MeterKind.ToLower()))
                    continue;

                // The grid is empty after CreatGrid, and dtRows counts only the rows actually
                // added, so Rows[dtRows] is always the row just added. Rows skipped above do not
                // advance it.
                this.dataGridView1.Rows.Add();
                // New rows start ticked, so a read right after load covers every listed command.
                this.dataGridView1.Rows[dtRows].Cells["Select"].Value = true;
                this.dataGridView1.Rows[dtRows].Cells["CmdID"].Value = dr["CmdID"].ToString();
                this.dataGridView1.Rows[dtRows].Cells["Obis"].Value = dr["Obis"].ToString();
                this.dataGridView1.Rows[dtRows].Cells["Explain"].Value = lang.GetLanguage(headName + dr["CmdID"].ToString());
                this.dataGridView1.Rows[dtRows].Cells["DataLen"].Value = dr["DataLen"].ToString();
                this.dataGridView1.Rows[dtRows].Cells["Read_YN"].Value = dr["Read_YN"].ToString();
                this.dataGridView1.Rows[dtRows].Cells["Write_YN"].Value = dr["Write_YN"].ToString();
                this.dataGridView1.Rows[dtRows].Cells["GroupCode"].Value = dr["GroupCode"].ToString();
                this.dataGridView1.Rows[dtRows].Cells["Remark"].Value = dr["Remark"].ToString();
                // The grid column is named CmdFormatString, but it is filled from the database
                // column CmdFormatCode.
                this.dataGridView1.Rows[dtRows].Cells["CmdFormatString"].Value = dr["CmdFormatCode"].ToString();
                this.dataGridView1.Rows[dtRows].Cells["DataUnits"].Value = dr["DataUnits"].ToString();

                dtRows = dtRows + 1;
            }
        }

        private void menuSelect_Click(object sender, EventArgs e)
        {
            // The grid uses full-row selection, so every row with any highlighted cell gets
            // ticked.
            foreach (DataGridViewRow dr in this.dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = true;
            }
        }

        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in this.dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = false;
            }
        }

        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in this.dataGridView1.Rows)
            {
                // Hidden rows are left alone. The read loop skips them in any case.
                if (dr.Visible) dr.Cells["Select"].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in this.dataGridView1.Rows)
            {
                if (dr.Visible) dr.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Only ticked rows are blanked, because unticked rows keep their last result. DoEvents
        /// lets the blanked cells repaint before the port work starts.
        /// </summary>
        private void ClearReturnData()
        {
            foreach (DataGridViewRow dr in this.dataGridView1.Rows)
            {
                if ((bool)dr.Cells["Select"].Value == false)
                    continue;

                dr.Cells["ReturnData"].Value = "";
            }
            Application.DoEvents();
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            ClearReturnData();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            // Missing keys fall back to the defaults shown. Convert.ToInt32 and ToUInt32 throw
            // FormatException on text that is not a number.
            string Port = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // Resetting here keeps a Stop pressed during an earlier read from ending this one at
            // once.
            stop = false;

            Protocol.Protocol p = new Protocol.Protocol(MeterProtocol);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            p.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");

            p.SetCom(Port, BaudRate);
            // Addresses shorter than two characters are left-padded with '0', for example "5"
            // becomes "05". Longer values pass through unchanged.
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            p.Password = Password;
            p.MeterAddr = MeterAddr;
            p.EK = null;
            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;

            string errDesc = "";
            string returnMsg = string.Empty;
            FormatData fd = new FormatData();

            // Every exit runs the finally block: a failed handshake, a Stop, the normal end or an
            // exception.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;

                //握手
                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // If the handshake fails, no row is read. The log gets the protocol's error text
                // and the dialog gets errDesc.
                if (p.ShakingHand(ref errDesc) == false)
                {
                    ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(errDesc));
                    return;
                }
                else
                {
                    ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string strOld = string.Empty, strNew = string.Empty, strResult = string.Empty;

                // Read Meter Information
                ((Main_FM1S)main).WriteLogInRichedit(Color.Black, "Read Meter Information");
                // The ticked rows are read loopnum times in a row. A LoopNums value of 0 skips all
                // reads but still does the handshake.
                for (int n = 0; n < loopnum; n++)
                {
                    foreach (DataGridViewRow dr in this.dataGridView1.Rows)
                    {
                        // Pumps UI messages once per row, so a Stop click is seen before the next
                        // row. A row already being read finishes first.
                        Application.DoEvents();
                        if (stop == true) return;

                        if (dr.Visible == false)
                            continue;

                        // A tick cell that was never set counts as unticked.
                        if (dr.Cells["Select"].Value == null || (bool)dr.Cells["Select"].Value == false)
                            continue;

                        // 选中当前行
                        this.dataGridView1.CurrentCell = dr.Cells["Explain"];
                        this.dataGridView1.Refresh();

                        dr.Cells["ReturnData"].Value = "";
                        ((Main_FM1S)main).WriteLogInRichedit(Color.Black, ".");

                        // The row's hidden Obis value is what gets sent to the meter as the
                        // command.
                        p.MeterCmd = dr.Cells["Obis"].Value.ToString();
                        strOld = p.Read();

                        // A failed row is marked in yellow and the loop goes on to the next row;
                        // one failure does not end the read.
                        if (strOld == "" || strOld == null) //抄表不成功
                        {
                            ((Main_FM1S)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + "\r");
                            dr.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")";
                            dr.Cells["ReturnData"].Style.BackColor = System.Drawing.Color.Yellow;
                        }
                        else
                        {
                            // Replies to these two commands are shown with no unit. Every other
                            // reply gets " kWh" appended.
                            switch (p.MeterCmd)
                            {
                                case ("1.8.0.F"):
                                case ("2.8.0.F"):
                                    returnMsg = string.Empty;
                                    break;
                                default:
                                    returnMsg = " kWh";
                                    break;
                            }

                            // A reply made only of digits has a decimal point put after its 8th
                            // character, and the leading zeros are dropped by the round trip
                            // through double. For example, "0000123456" becomes "00001234.56" and
                            // then 1234.56. A reply shorter than 8 characters gets no decimal point.
                            if (r.IsMatch(strOld))
                                dr.Cells["ReturnData"].Value = (Convert.ToDouble(strOld.Length >= 8 ? strOld.Insert(8, ".") : strOld, CultureInfo.InvariantCulture)).ToString() + returnMsg;
                            else
                                dr.Cells["ReturnData"].Value = (strOld.Length >= 8 ? strOld.Insert(8, ".") : strOld) + returnMsg;
                        }
                    }
                    ((Main_FM1S)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // The meter reset is called before the port is closed, on every exit path. The
                // button is enabled again whatever state the constructor set.
                p.ResetMeter();
                p.CloseCom();
                this.btnReadMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }

        }
        // Add '.' for format string
        //方法：把 数据串input 每间隔interval个字符，插入一个值为value的字符
        //返回：组合后的数据串
        private static string insertFormat(string input, int interval, string value)
        {
            // After each insert the string grows by one, so the step is interval + 1. For example,
            // "123456" with interval 2 and "." gives "12.3456", then "12.34.56"; the next index is
            // 8, which is not below the length 8, so the loop stops. No separator is added at the
            // end.
            for (int i = interval; i < input.Length; i += interval + 1)
            {
                input = input.Insert(i, value);
            }
            return input;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag. The read loop ends at its next row check, and its finally block
            // closes the port.
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The cursor is restored even if the export throws.
                ExportFileTool.SaveToExcel(this.dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
