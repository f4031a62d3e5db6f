/*
 * Reads the current demand values from a meter over a serial link and shows them in a grid that
 * can be exported to Excel. On Load the control applies fonts and captions, takes the protocol
 * from sys.cfg and builds the grid columns once. Each Read click clears the rows, reloads
 * settings, shakes hands and reads the scaler into iDemandScaler. It then reads four blocks, each
 * a list reply that createRows turns into rows and a value reply written onto those rows from a
 * running offset. Rows and values are matched only by position, so all three must stay in step.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using Protocol;
using IniFiles;
using myControl;

namespace PRIRALIO.SELTEVIA
{
    #region---------------------------抄当前需量数据---------------------------

    /// <summary>
    /// 抄当前需量数据WUC
    /// </summary>
    public class ReadDemand : System.Windows.Forms.UserControl
    {
        #region-----Variable
        private System.Data.DataTable tabMeterCmdGroup = new DataTable();//存读取表数据的组

        /// <summary>
        /// Answers the DataPackList queries in LoadDataInGrid and createRows, and is created with
        /// DatabaseFunc.Kind when the control is constructed.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// The host form, stored from the constructor's PRIRALIO_SELTEVIA argument; the read
        /// handler casts it back to that type for every log line.
        /// </summary>
        private Form main;
        /// <summary>
        /// Supplies every caption and message by key, including the per-item keys built from
        /// "DataPackList_Demand" plus an ItemOrder.
        /// </summary>
        private Language lang = new Language();
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.TextBox txtPT2;
        private System.Windows.Forms.TextBox txtPT1;
        private System.Windows.Forms.TextBox txtCT2;
        private System.Windows.Forms.TextBox txtCT1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbPT;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbCT; 
        /// <summary>
        /// Meter type name read from sys.cfg on Load; an empty default is passed on to the protocol
        /// lookup as it is.
        /// </summary>
        string MeterKind = "";
		/// <summary>
		/// Keeps 0 until the Load handler runs, and every Read click builds its Protocol from
		/// whatever value is here.
		/// </summary>
		int MeterProtocol = 0;
        /// <summary>
        /// Set true by btnStop_Click and cleared again at the start of each read.
        /// </summary>
        bool stop = false;

        /// <summary>
        /// Refreshed from the StandardOBIS setting at the start of each read.
        /// </summary>
        bool b_stand_obis = true;

        private decimal CT_Value = 0;
        private decimal PT_Value = 0;
        /// <summary>
        /// Power-of-ten exponent shared by the read handler, which fills it from the meter, and
        /// ShowData and ShowDataEx, which scale every raw value by it. It lives as long as the
        /// control, so it carries over between reads.
        /// </summary>
        int iDemandScaler = 0;

        /// <summary>
        /// Designer container, released by Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region---构造方法

        /// <summary>
        /// 初始化
        /// </summary>
        public ReadDemand(PRIRALIO_SELTEVIA m,bool canread)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();

            // Kept only for logging through the host form.
            main = m;
            // When canread is false the read button is disabled, while export stays available.
            btnReadMeter.Enabled = canread;
        }
        #endregion

        /// <summary>
        /// Runs when the control loads. The grid columns built here must exist before any read,
        /// because every writer addresses cells by column name.
        /// </summary>
        private void ReadEnergy_Load(object sender, System.EventArgs e)
        {
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            // The same sys.cfg in the startup folder is read again on each Read click.
            f.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";

            // Applies the font settings from the config to this control.
            FontSettingHelper.FontSettings(f, this);

            //获取软件界面的语言
            GetLocalLanguage();

            //仪表类别
            MeterKind = f.ReadStrValue("Config", "MeterKind", "");
            // The protocol number is taken from MeterKind in sys.cfg, and each read builds its
            // Protocol with it.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            // Columns are built only here; the read handler clears rows but never columns.
            CreatGrid_DLMS();

        }

        /// <summary>
        /// 获取语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // The designer texts, such as the button labels, are replaced here by the translated
            // captions.
            this.Text = lang.GetLanguage("DemandData");
            btnExport.Text = lang.GetLanguage("Export");
            btnReadMeter.Text = lang.GetLanguage("Read");
        }


        /// <summary>
        /// 创建DLMS网格
        /// </summary>
        private void CreatGrid_DLMS()
        {
            // Detaching any data source first leaves the grid with only the unbound columns
            // defined below.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();

            //信息
            DataGridViewTextBoxColumn Index = new DataGridViewTextBoxColumn();
            Index.HeaderText = lang.GetLanguage("Index");
            Index.Name = "Index";
            // Index holds the 1-based row position written by createRows or LoadDataInGrid.
            dataGridView1.Columns.Add(Index);

            //OBIS
            DataGridViewTextBoxColumn Obis = new DataGridViewTextBoxColumn();

            Obis.HeaderText = lang.GetLanguage("OBIS");
            Obis.Name = "Obis";
            // The column is always added, even when hidden, so createRows can still fill the Obis
            // cell by name.
            dataGridView1.Columns.Add(Obis);
            // obis on
            if (FormatData.strOBISSwitch.ToLower() != "on")
                Obis.Visible = false;

            //代码说明
            DataGridViewTextBoxColumn Explain = new DataGridViewTextBoxColumn();
            Explain.HeaderText = lang.GetLanguage("DataExplain");
            Explain.Name = "Explain";
            Explain.Width = 350;
            // Explain receives the translated caption of each item.
            dataGridView1.Columns.Add(Explain);

            //单位
            DataGridViewTextBoxColumn Unit = new DataGridViewTextBoxColumn();
            Unit.HeaderText = "Unit";
            Unit.Name = "Unit";
            Unit.Visible = false;
            // Unit is hidden, but ShowData and ShowDataEx read it on each row to choose the
            // format, so every row must have this cell set before values are written to it.
            dataGridView1.Columns.Add(Unit);

            //缩放系数
            DataGridViewTextBoxColumn Scaler = new DataGridViewTextBoxColumn();
            Scaler.HeaderText = "Scaler";
            Scaler.Name = "Scaler";
            Scaler.Visible = false;
            // Holds the record's Scaler as text only; the value formatting scales by
            // iDemandScaler, not by this cell.
            dataGridView1.Columns.Add(Scaler);

            //返回值
            DataGridViewTextBoxColumn ReturnData = new DataGridViewTextBoxColumn();
            ReturnData.HeaderText = lang.GetLanguage("Data");
            ReturnData.Name = "ReturnData";
            ReturnData.Width = 200;
            // ReturnData is the only column the value writers fill.
            dataGridView1.Columns.Add(ReturnData);

            // Stops a DataSource from adding columns beyond the ones defined here.
            dataGridView1.AutoGenerateColumns = false;

            //数据项ItemOrder
            DataGridViewTextBoxColumn ItemOrder = new DataGridViewTextBoxColumn();
            ItemOrder.HeaderText = lang.GetLanguage("ItemOrder");
            ItemOrder.Name = "ItemOrder";
            ItemOrder.Visible = false;
            // ItemOrder keeps the DataPackList item number, or 0 for a reply entry with no
            // matching record.
            dataGridView1.Columns.Add(ItemOrder);
            dataGridView1.AutoGenerateColumns = false;


            //设置网格控件的排序方式为不排序
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                // Rows must keep their order, because values are written by row index and sorting
                // would move them onto the wrong rows.
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }


        /// <summary>
        /// 显示DLMS网格数据
        /// </summary>
        private void LoadDataInGrid()
        {
            // Adds one row per group B item with ItemOrder 1–126, in ItemOrder order, with a
            // 1-based Index.
            string sql = "Select * From DataPackList Where GroupCode='B' and ItemOrder between 1 and 126 Order by ItemOrder";
            DataTable tab = database.GetTable(sql);

            // Rows are written by index from 0, so the grid must be empty when this runs;
            // otherwise the values overwrite existing rows instead of the appended ones.
            int index = 0;
            string CmdHeadName = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            foreach (DataRow tr in tab.Rows)
            {
                dataGridView1.Rows.Add();
                // Index is stored as text here, while createRows stores the row count as an
                // integer.
                dataGridView1.Rows[index].Cells["Index"].Value = (index + 1).ToString();
                // The caption key is "DataPackList_Demand" plus ItemOrder, the same key
                // createRows uses.
                dataGridView1.Rows[index].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Demand" + tr["ItemOrder"].ToString());
                // Unit and Scaler are copied as text, and a DBNull field becomes an empty string.
                dataGridView1.Rows[index].Cells["Unit"].Value = tr["Unit"].ToString();
                dataGridView1.Rows[index].Cells["Scaler"].Value = tr["Scaler"].ToString();
                dataGridView1.Rows[index].Cells["ItemOrder"].Value = tr["ItemOrder"].ToString();
                dataGridView1.Rows[index].Cells["Obis"].Value = tr["OBIS"].ToString();
                index++;
            }
        }


        #region------菜单选择方法
        /// <summary>
        /// 选择系数变更数据项
        /// </summary>
        private void menuSelect_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Cells["Select"].Value = true;
            }
        }

        /// <summary>
        /// 系数变更数据项取消选择
        /// </summary>
        private void menuClear_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// 全选系数变更数据项
        /// </summary>
        private void menuSelectAll_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow tr in dataGridView1.Rows)
            {
                // Hidden rows are left unchanged.
                if (tr.Visible)
                    tr.Cells["Select"].Value = true;
            }
        }

        /// <summary>
        /// 全部系数变更数据项取消选择
        /// </summary>
        private void menuClearAll_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow tr in dataGridView1.Rows)
            {
                if (tr.Visible)
                    tr.Cells["Select"].Value = false;
            }
        }
        #endregion


        #region 读表
        /// <summary>
        /// 读表
        /// </summary>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {

            #region 获取所有需要抄读的数据
            // The grid is rebuilt on every read. The offset below starts at 0 and relies on the
            // grid starting empty.
            dataGridView1.Rows.Clear();
            // Repaints the emptied grid before the serial reads below, which run on this same UI
            // thread.
            dataGridView1.Refresh();
            #endregion

            #region 串口参数
            // sys.cfg is read again on each click, so changed port or meter settings apply without
            // reloading the control.
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            f.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // Any value containing "true" in any case, such as "TRUE", gives true; a missing or
            // empty setting gives false.
            b_stand_obis = f.ReadStrValue("Config", "StandardOBIS", "").ToLower().Contains("true");

            // Port name and baud rate default to COM1 and 1200 when sys.cfg has no value.
            string ComName = f.ReadStrValue("COM", "COM", "COM1");
            // These parses run before the try block, so a non-numeric setting throws out of the
            // click handler without a log line; no Protocol exists yet at that point.
            int BaudRate = Convert.ToInt32(f.ReadStrValue("COM", "BaudRate", "1200"));
            int SlipTime = Convert.ToInt32(f.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(f.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(f.ReadStrValue("Config", "LoopNums", "1"));
            #endregion

            stop = false;                
            // A new Protocol is built on each click from the MeterProtocol set on Load.
            Protocol.Protocol p = new Protocol.Protocol(MeterProtocol);

            // Convert.ToBoolean accepts "True" or "False" in any case; any other text throws a
            // FormatException.
            if (Convert.ToBoolean(f.ReadStrValue("COM", "RS485", "False")) == true)
                p.RS485 = true;
            else
                p.RS485 = false; 

            #region 设置通信参数
            string Meter = f.ReadStrValue("Config", "MeterNo", "");
            // PriAddr defaults to "17"; the meter number, meter address and password default to
            // empty strings.
            string PriAddr = f.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = f.ReadStrValue("Config", "MeterAddr", "");
            string Password = f.ReadStrValue("Config", "Password", "");
            p.SetCom(ComName, BaudRate);
            // Addresses shorter than two characters are zero-padded, so "5" becomes "05". Longer
            // ones are left unchanged.
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), Meter);
            // The password, the cleared EK and both timings are set before ShakingHand, the first
            // call in this handler that goes to the meter.
            p.Password = Password;
            p.EK = null;
            // SleeppingTime defaults to 200 and WaittingTime to 1500 when sys.cfg has no value.
            p.SleeppingTime = SlipTime;
            p.WaittingTime = WaitTime;
            #endregion

            // Filled by ShakingHand through ref.
            string strErrorCode = "";
            // One formatter serves the OBIS conversions and the scaler decoding for the whole
            // read.
            FormatData fd = new FormatData();
            try
            {
                //显示等待状态
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                #region 开始通信
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the error code is shown as a translated message and nothing else is
                // read.
                if (!p.ShakingHand(ref strErrorCode))
                {
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red,
                        lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");

                    // The error code also serves as the language key for the dialog text.
                    dlg.ErrorDlg(lang.GetLanguage(strErrorCode));
                    return;
                }
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                #region 电流电压系数初始化
                string obis = string.Empty;
                string cmd = string.Empty;
                // Both ratios are reset to 1 on each read after a successful handshake.
                CT_Value = PT_Value = 1;
                #endregion

                #region 获取DemandData的电能缩放系数
                obis = string.Empty;
                cmd = string.Empty;
                // The dotted OBIS is converted into the text form that sits in the command between
                // the four-character prefix and the attribute field.
                obis = fd.OBISToString("1.0.1.6.0.255");
                // Attribute 3 of this object gives the scaler. Its first comma field is used as a
                // power of ten for every value read below.
                cmd = "0004" + obis + "0300"; // Attr3
                p.MeterCmd = cmd;
                // The reply overwrites obis, so from here on the variable holds either a converted
                // OBIS or a reply, depending on the step.
                obis = p.Read();
                // On an empty reply, iDemandScaler keeps its value from an earlier read in this
                // control, or 0 on the first read.
                if (obis != null && obis != string.Empty)
                {
                    // The reply is decoded into comma-separated text, and only its first field is
                    // used.
                    obis = fd.GetDetailData_DLMS(obis);
                    string[] r = obis.Split(',');
                    // A non-integer first field throws here, and the catch below ends the whole
                    // read.
                    iDemandScaler = int.Parse(r[0]);
                }
                #endregion

                #region 读当前有功功率
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Active") + "......");
                // Active demand objects are 1.0.1.6.0.x; the list comes from F field 252 and the
                // values from 254.
                obis = fd.OBISToString("1.0.1.6.0.252");
                // Each demand block is a pair of reads. Attribute 2 of the ...252 object gives the
                // entries that createRows turns into rows. Attribute 2 of the ...254 object
                // then gives the values written onto those rows, starting at offset.
                cmd = "0001" + obis + "0200"; // Attr2
                p.MeterCmd = cmd;
                obis = p.Read();
                // offset counts the rows already filled by earlier blocks. It starts at 0 because
                // the grid was cleared at the top of the handler.
                int offset = 0;
                // A null or empty reply skips only this block; the following blocks are still
                // read.
                if (obis != null && obis != string.Empty)
                {
                    // A reply of exactly "0100" skips the block without adding rows or logging a
                    // result.
                    if (obis != "0100")
                    {
                        // Rows are appended before the value read, so they stay in the grid with
                        // an empty ReturnData if that read fails.
                        int iRows = createRows(obis);
                        obis = fd.OBISToString("1.0.1.6.0.254");
                        cmd = "0001" + obis + "0200"; // Attr2
                        p.MeterCmd = cmd;
                        obis = p.Read();
                        if (obis != null && obis != string.Empty)
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                            // ShowDataEx does not check the end of the grid, so the value reply
                            // must hold no more fields than there are rows from offset onward.
                            ShowDataEx(obis, offset);
                            // The offset moves past this block's rows so that the next block's
                            // values start on its own rows. For example, after 3 active rows the
                            // reactive values start at row index 3.
                            offset += iRows;
                            // Selects the last row, which scrolls the grid to the newest entry.
                            dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                        }
                        else
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red,
                                lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                            // The offset still advances on failure, so the next block's values
                            // skip these rows instead of overwriting them.
                            offset += iRows;
                        }
                    }
                }
                #endregion

                #region 读当前无功功率
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Reactive") + "......");
                // Reactive demand repeats the list-then-values pair with C field 3.
                obis = fd.OBISToString("1.0.3.6.0.252");
                cmd = "0001" + obis +  "0200";
                p.MeterCmd = cmd;
                obis = p.Read();
                if (obis != null && obis != string.Empty)
                {
                    if (obis != "0100")
                    {
                        // These rows follow any active rows, so their first index equals the
                        // offset carried over from the active block.
                        int iRows = createRows(obis);
                        obis = fd.OBISToString("1.0.3.6.0.254");
                        cmd = "0001" + obis + "0200"; // Attr2
                        p.MeterCmd = cmd;
                        obis = p.Read();

                        if (obis != null && obis != string.Empty)
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                            // Writes from the carried offset, so the reactive values start right
                            // after the active rows.
                            ShowDataEx(obis, offset);
                            offset += iRows;
                            dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                        }
                        else
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red,
                                lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                            offset += iRows;
                        }
                    }
                }

                #endregion

                #region 读当前视在功率
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Apparent") + "......");
                // Apparent demand repeats the pattern with C field 9.
                obis = fd.OBISToString("1.0.9.6.0.252");
                cmd = "0001" + obis + "0200"; // Attr2
                p.MeterCmd = cmd;
                obis = p.Read();
                if (obis != null && obis != string.Empty)
                {
                    if (obis != "0100")
                    {
                        int iRows = createRows(obis);
                        obis = fd.OBISToString("1.0.9.6.0.254");
                        cmd = "0001" + obis + "0200"; // Attr2
                        p.MeterCmd = cmd;
                        obis = p.Read();
                        if (obis != null && obis != string.Empty)
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                            ShowDataEx(obis, offset);
                            offset += iRows;
                            dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                        }
                        else
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red,
                                lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                            offset += iRows;
                        }
                    }
                }
                #endregion

                #region 读当前总功率
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Total") + "......");
                // The total block reads 1.0.1.2.0.x objects, with D field 2 where the earlier
                // blocks use 6.
                obis = fd.OBISToString("1.0.1.2.0.252");
                cmd = "0001" + obis + "0200"; // Attr2
                p.MeterCmd = cmd;
                obis = p.Read();
                if (obis != null && obis != string.Empty)
                {
                    if (obis != "0100")
                    {
                        // The rows are appended after those of all three earlier blocks.
                        int iRows = createRows(obis);
                        obis = fd.OBISToString("1.0.1.2.0.254");
                        cmd = "0001" + obis + "0200"; // Attr2
                        p.MeterCmd = cmd;
                        obis = p.Read();
                        if (obis != null && obis != string.Empty)
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                            // The total block uses ShowData, which decodes with GetDetailData_DLMS
                            // and stops at the last grid row.
                            ShowData(obis, offset);
                            offset += iRows;
                            dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                        }
                        else
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red,
                                lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        }
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                // Runs on every exit, including the return after a failed handshake, so the meter
                // is always reset and the port closed.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        /// <summary>
        /// Appends one grid row per entry of a list reply and returns the entry count, which the
        /// caller adds to its row offset. An entry whose OBIS has no DataPackList match still gets
        /// a blank row, so the row count always equals the entry count and later values stay on
        /// their own rows.
        /// </summary>
        private int createRows(string s)
        {
            // A local formatter; no state is shared with the read handler's instance.
            FormatData fd = new FormatData();
            // The entry count is the hex byte at characters 2–3 (for example "0A" gives 10). The
            // first four characters are then dropped.
            int iRetCount = Convert.ToInt32(s.Substring(2, 2), 16);
            s = s.Substring(4);
            // A count of zero adds no rows and returns 0, so the caller's offset does not move.
            for (int n = 0; n < iRetCount; n++)
            {
                // Each entry is 16 hex characters, and the six at offset 8 become the middle of
                // the OBIS. It is wrapped as "1-0:X.255" to match the DataPackList format. The
                // reply must hold 4 + 16 × count characters, for example 36 for two entries.
                // Otherwise Substring throws and the read handler's catch logs the message.
                string obis = "1-0:" + fd.StringToOBIS(s.Substring(8, 6)) + ".255";
                // Quotes are doubled so the OBIS text stays a single SQL literal.
                string sql = string.Format("Select * From DataPackList Where GroupCode='B' and OBIS='{0}'", obis.Replace("'", "''"));
                // Each entry costs one DataPackList query, and only the first matching record is
                // used.
                DataTable tab = database.GetTable(sql);

                // A null table is handled like no match, so a row is still added.
                if (tab != null && tab.Rows.Count > 0)
                {
                    // Adding first and then writing to the last row keeps each entry on a new row
                    // of its own.
                    dataGridView1.Rows.Add(1);
                    // Set after the add, so Index is the 1-based row position.
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Index"].Value = dataGridView1.Rows.Count;
                    // The caption uses the record's ItemOrder with the same key scheme as
                    // LoadDataInGrid.
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Demand" + tab.Rows[0]["ItemOrder"].ToString());
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = tab.Rows[0]["Unit"].ToString();
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = tab.Rows[0]["Scaler"].ToString();
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = tab.Rows[0]["ItemOrder"].ToString();
                    // A stored "1-0:X.255" is shown as "X". Replace removes every ".255" in the
                    // part after the colon.
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = tab.Rows[0]["OBIS"].ToString().Split(':')[1].Replace(".255", "");
                }
                else // null table
                {
                    dataGridView1.Rows.Add(1);
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Index"].Value = dataGridView1.Rows.Count;

                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = "";
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = "";
                    // Scaler "0" and ItemOrder 0 mark a row that has no DataPackList entry.
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = "0";
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = 0; 
                    // For an unmatched entry the OBIS shown is the one built from the reply,
                    // trimmed the same way.
                    dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = obis.Split(':')[1].Replace(".255", "");
                }
                // Moves to the next 16-character entry.
                s = s.Substring(16);
            }
            // Paints the new rows before the handler's next serial read.
            dataGridView1.Refresh();
            // Reaching here means every one of the iRetCount entries produced a row, so the count
            // equals the rows added.
            return iRetCount;
        }
        /// <summary>
        /// Writes one decoded value per comma field into ReturnData, from row offset onward. Each
        /// field has the form "value&amp;extra", and the extra part is optional.
        /// </summary>
        private void ShowData(string data, int offset)
        {
            string cell_str = string.Empty;
            FormatData fd = new FormatData();
            // ShowDataEx differs only in decoding with GetDetailData_DLMS_MD and in having no
            // end-of-grid check.
            cell_str = fd.GetDetailData_DLMS(data);

            string[] resultArray = cell_str.Split(',');

            for (int i = 0; i < resultArray.Length; i++)
            {
                // Values beyond the last grid row are dropped.
                if (i + offset >= dataGridView1.Rows.Count) return;
                // createRows sets Unit on every row, using an empty string when there is no match.
                // An empty unit falls to the default case and gives the number followed by a
                // trailing space.
                string unit = dataGridView1.Rows[i + offset].Cells["Unit"].Value.ToString();
                string readData = string.Empty;
                
                // t[0] is the raw integer and t[1], when present, is the extra text.
                string[] t = resultArray[i].Split('&');
                // The raw integer is multiplied by 10^iDemandScaler, so raw 1234 with scaler 1
                // gives 12340. t[0] must parse as an Int64, or the read handler logs the
                // exception.
                readData = (Convert.ToInt64(t[0]) * Math.Pow(10, iDemandScaler)).ToString();

                // The match is exact and case-sensitive: "W" and "w" are listed, but a unit such
                // as "WH" or "kW" falls to the default case.
                switch (unit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        // Power and energy values are shown in kilo units: 12340 with unit "W"
                        // becomes "12.34 kW". A lowercase "w" becomes " kw" as written.
                        unit = " k" + unit.Trim();
                        // In the kilo branch ":255" is removed from the extra text before it is
                        // appended.
                        if (t.Length > 1)
                            readData = (Convert.ToDecimal(readData) / 1000.000M).ToString() +
                                unit + "--" + t[1].Replace(":255", "");
                        else
                            readData = (Convert.ToDecimal(readData) / 1000.000M).ToString() +
                                unit;
                        // Only the row at i + offset is written, so each field lands on the row at
                        // its own position.
                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = readData;
                        break;
                    default:
                        // Other units keep the scaled value and add a space and the unit. Any
                        // extra field is appended after "--" without removing ":255".
                        if (t.Length > 1)
                            readData = readData +
                                " " + unit + "--" + t[1];
                        else
                            readData = readData +
                                " " + unit;
                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = readData;
                        break;
                }
            }
        }


        /// <summary>
        /// Uses the same formatting as ShowData but decodes with GetDetailData_DLMS_MD.
        /// </summary>
        private void ShowDataEx(string data, int offset)
        {
            string cell_str = string.Empty;
            FormatData fd = new FormatData();
            // The _MD decoder is used for the active, reactive and apparent blocks, whose value
            // replies come from the 254 objects.
            cell_str = fd.GetDetailData_DLMS_MD(data);

            string[] resultArray = cell_str.Split(',');

            for (int i = 0; i < resultArray.Length; i++)
            {
                // There must be a grid row at every i + offset. A shorter grid throws
                // ArgumentOutOfRangeException, which the read handler's catch logs.
                string unit = dataGridView1.Rows[i + offset].Cells["Unit"].Value.ToString();
                string readData = string.Empty;

                string[] t = resultArray[i].Split('&');
                // Math.Pow returns a double, so the result is formatted as a double; a negative
                // scaler shrinks the value, for example raw 1234 with scaler -1 gives 123.4.
                readData = (Convert.ToInt64(t[0]) * Math.Pow(10, iDemandScaler)).ToString();

                // Same unit switch as ShowData.
                switch (unit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        // The unit becomes " k" plus the trimmed unit before the value is divided
                        // by 1000.
                        unit = " k" + unit.Trim();
                        if (t.Length > 1)
                            readData = (Convert.ToDecimal(readData) / 1000.000M).ToString() +
                                unit + "--" + t[1].Replace(":255", "");
                        else
                            readData = (Convert.ToDecimal(readData) / 1000.000M).ToString() +
                                unit;
                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = readData;
                        break;
                    default:
                        if (t.Length > 1)
                            readData = readData +
                                " " + unit + "--" + t[1];
                        else
                            readData = readData +
                                " " + unit;
                        // Other units keep the scaled value unchanged, with the unit after a
                        // space.
                        dataGridView1.Rows[i + offset].Cells["ReturnData"].Value = readData;
                        break;
                }
            }
        }

        #region 停止按鈕，暫時無用
        /// <summary>
        /// 停止
        /// </summary>
        private void btnStop_Click(object sender, System.EventArgs e)
        {
            // Only sets the flag; the next read clears it again.
            stop = true;
        }
        #endregion 停止按鈕，暫時無用

        #endregion

        #region 导出EXCEL
        /// <summary>
        /// 导出EXCEL
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid is passed as it is, so the export reflects whatever the last read left
                // in it.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // The cursor is restored in finally even if the export throws; the exception
                // itself is not caught here.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion

        #region 组建设计生成的代码
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class then releases the control itself and its child controls.
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtPT2 = new System.Windows.Forms.TextBox();
            this.txtPT1 = new System.Windows.Forms.TextBox();
            this.txtCT2 = new System.Windows.Forms.TextBox();
            this.txtCT1 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbPT = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbCT = new System.Windows.Forms.Label();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(710, 569);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 55);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(710, 514);
            this.panel3.TabIndex = 1;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeight = 22;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.NullValue = "1212";
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(710, 514);
            this.dataGridView1.TabIndex = 105;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.txtPT2);
            this.panel2.Controls.Add(this.txtPT1);
            this.panel2.Controls.Add(this.txtCT2);
            this.panel2.Controls.Add(this.txtCT1);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.lbPT);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.lbCT);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(710, 55);
            this.panel2.TabIndex = 0;
            // 
            // txtPT2
            // 
            this.txtPT2.Location = new System.Drawing.Point(590, 58);
            this.txtPT2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPT2.Name = "txtPT2";
            this.txtPT2.ReadOnly = true;
            this.txtPT2.Size = new System.Drawing.Size(81, 23);
            this.txtPT2.TabIndex = 124;
            this.txtPT2.Visible = false;
            // 
            // txtPT1
            // 
            this.txtPT1.Location = new System.Drawing.Point(454, 58);
            this.txtPT1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPT1.Name = "txtPT1";
            this.txtPT1.ReadOnly = true;
            this.txtPT1.Size = new System.Drawing.Size(81, 23);
            this.txtPT1.TabIndex = 123;
            this.txtPT1.Visible = false;
            // 
            // txtCT2
            // 
            this.txtCT2.Location = new System.Drawing.Point(590, 17);
            this.txtCT2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCT2.Name = "txtCT2";
            this.txtCT2.ReadOnly = true;
            this.txtCT2.Size = new System.Drawing.Size(81, 23);
            this.txtCT2.TabIndex = 122;
            this.txtCT2.Visible = false;
            // 
            // txtCT1
            // 
            this.txtCT1.Location = new System.Drawing.Point(454, 17);
            this.txtCT1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCT1.Name = "txtCT1";
            this.txtCT1.ReadOnly = true;
            this.txtCT1.Size = new System.Drawing.Size(81, 23);
            this.txtCT1.TabIndex = 121;
            this.txtCT1.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(563, 57);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 22);
            this.label7.TabIndex = 120;
            this.label7.Text = ":";
            this.label7.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(563, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 22);
            this.label6.TabIndex = 119;
            this.label6.Text = ":";
            this.label6.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(688, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(16, 17);
            this.label3.TabIndex = 118;
            this.label3.Text = "V";
            this.label3.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(542, 64);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 17);
            this.label4.TabIndex = 117;
            this.label4.Text = "V";
            this.label4.Visible = false;
            // 
            // lbPT
            // 
            this.lbPT.AutoSize = true;
            this.lbPT.Location = new System.Drawing.Point(409, 64);
            this.lbPT.Name = "lbPT";
            this.lbPT.Size = new System.Drawing.Size(22, 17);
            this.lbPT.TabIndex = 116;
            this.lbPT.Text = "PT";
            this.lbPT.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(688, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 17);
            this.label2.TabIndex = 115;
            this.label2.Text = "A";
            this.label2.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(542, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 17);
            this.label1.TabIndex = 114;
            this.label1.Text = "A";
            this.label1.Visible = false;
            // 
            // lbCT
            // 
            this.lbCT.AutoSize = true;
            this.lbCT.Location = new System.Drawing.Point(409, 23);
            this.lbCT.Name = "lbCT";
            this.lbCT.Size = new System.Drawing.Size(23, 17);
            this.lbCT.TabIndex = 113;
            this.lbCT.Text = "CT";
            this.lbCT.Visible = false;
            // 
            // btnExport
            // 
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(130, 11);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(113, 37);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 11);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 21;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // ReadDemand
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ReadDemand";
            this.Size = new System.Drawing.Size(710, 569);
            this.Load += new System.EventHandler(this.ReadEnergy_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

    }
    #endregion
}
