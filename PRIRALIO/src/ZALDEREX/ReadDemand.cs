/*
 * Reads the CT and PT ratios and four demand groups from a meter, and lists each demand item as
 * one grid row. Load applies fonts and texts, takes the protocol number for the meter kind in
 * sys.cfg, and builds the grid's columns. The read handler shakes hands, decodes the ratios into
 * the four text boxes, and then reads each group twice. The first reply lists the items, and
 * createColumns adds one row per item. The second reply holds the values, which ShowData or
 * ShowDataEx write into those rows by position, starting at a running offset shared by all groups.
 * Export passes the grid to ExportFileTool.SaveToExcel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Protocol;
using Database;


namespace PRIRALIO.ZALDEREX
{
    /// <summary>
    /// Screen that reads the CT and PT ratios and the demand groups from the meter and lists them,
    /// one grid row per item.
    /// </summary>
    public class ReadDemand : UserControl
    {
        System.Windows.Forms.Form main;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnReadMeter;
        /// <summary>
        /// The four ratio boxes are filled on each read, and CT_Value and PT_Value are then
        /// computed from their text rather than from the raw reply.
        /// </summary>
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
        DataTable tabMeterCmdGroup = new System.Data.DataTable();
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        /// <summary>
        /// Set in Load from Config/MeterKind in sys.cfg, and empty until then.
        /// </summary>
        string MeterKind = "";
        /// <summary>
        /// Zero until Load assigns it.
        /// </summary>
        int MeterProtocol = 0;
        /// <summary>
        /// Set to true by btnStop_Click and put back to false at the start of every read.
        /// </summary>
        bool stop = false;

        /// <summary>
        /// Reloaded from Config/StandardOBIS at the start of every read. It starts out true, but
        /// after the first read a missing key leaves it false.
        /// </summary>
        bool b_stand_obis = true;


        /// <summary>
        /// Primary over secondary, set by each ratio read that gets a reply. Both stay 0 until
        /// then.
        /// </summary>
        decimal CT_Value = 0;
        decimal PT_Value = 0;

        /// <summary>
        /// Designer container, released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// main only ever holds the Main_ZALDEREX passed in here, so the "as" casts used for logging
        /// get that same object back. canread decides whether reading is enabled at all.
        /// </summary>
        public ReadDemand(Main_ZALDEREX m, bool canread)
        {
            // InitializeComponent must run first, because the next lines use the controls it
            // creates.
            InitializeComponent();
            main = m;
            this.btnReadMeter.Enabled = canread;
        }

        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // sys.cfg sits in the application's startup folder. Each handler here opens its own
            // reader rather than sharing one.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini, this);
            GetLocalLanguage();
            // A missing MeterKind key gives an empty string, which is passed on to
            // GetProtocolNoByMeterType as it is.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            // btnReadMeter_Click builds its Protocol from this number, so reading relies on Load
            // having run first.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(this.MeterKind);

                // The grid leaves Load with columns but no rows; rows are added only by a read.
                CreatGrid_DLMS();

        }

        //显示语言转换
        private void GetLocalLanguage()
        {
            // Only the title and the two button captions are translated here; the grid headers get
            // their text in CreatGrid_DLMS.
            this.Text = lang.GetLanguage("DemandData");
            btnExport.Text = lang.GetLanguage("Export");
            btnReadMeter.Text = lang.GetLanguage("Read");
        }


        //创建Grid
        private void CreatGrid_DLMS()
        {
            // Rows are added by hand later, and DataGridView allows that only while DataSource is
            // null.
            dataGridView1.DataSource = null;
            // Clearing first means a second call does not add the columns twice.
            dataGridView1.Columns.Clear();

            // Cells are looked up later by column Name, not by header text, so these names must
            // match the keys used in createColumns, ShowData and ShowDataEx.
            DataGridViewTextBoxColumn colIndex = new DataGridViewTextBoxColumn();
            colIndex.HeaderText = lang.GetLanguage("Index");
            colIndex.Name = "Index";
            dataGridView1.Columns.Add(colIndex);

            DataGridViewTextBoxColumn colOBIS = new DataGridViewTextBoxColumn();
            colOBIS.HeaderText = lang.GetLanguage("OBIS");
            colOBIS.Name = "Obis";
            dataGridView1.Columns.Add(colOBIS);

            // The OBIS column is shown only when the switch reads "on", in any case.
            if (FormatData.strOBISSwitch.ToLower() != "on")
                colOBIS.Visible = false;

            // Explain holds each item's translated description, or stays empty for an item not
            // found in DataPackList.
            DataGridViewTextBoxColumn colCommand = new DataGridViewTextBoxColumn();
            colCommand.HeaderText = lang.GetLanguage("DataExplain");
            colCommand.Name = "Explain";
            colCommand.Width = 350;
            dataGridView1.Columns.Add(colCommand);

            DataGridViewTextBoxColumn colUnit = new DataGridViewTextBoxColumn();
            // Unit and Scaler stay hidden, but the formatting methods read them by these names for
            // every value.
            colUnit.HeaderText = "Unit";
            colUnit.Name = "Unit";
            colUnit.Visible = false;
            dataGridView1.Columns.Add(colUnit);

            DataGridViewTextBoxColumn colScaler = new DataGridViewTextBoxColumn();
            colScaler.HeaderText = "Scaler";
            colScaler.Name = "Scaler";
            colScaler.Visible = false;
            dataGridView1.Columns.Add(colScaler);

            // ReturnData is the only column the formatting methods write to.
            DataGridViewTextBoxColumn colData = new DataGridViewTextBoxColumn();
            colData.HeaderText = lang.GetLanguage("Data");
            colData.Name = "ReturnData";
            colData.Width = 200;
            dataGridView1.Columns.Add(colData);



            dataGridView1.AutoGenerateColumns = false;

            // ItemOrder is hidden and holds the DataPackList order of each row, or 0 for an item
            // with no entry.
            DataGridViewTextBoxColumn colOrder = new DataGridViewTextBoxColumn();
            colOrder.HeaderText = lang.GetLanguage("ItemOrder");
            colOrder.Name = "ItemOrder";
            colOrder.Visible = false;
            dataGridView1.Columns.Add(colOrder);

            dataGridView1.AutoGenerateColumns = false;
            // Values are written to rows by position, so sorting is switched off for every column.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

        }


        /// <summary>
        /// Adds one row per group B entry of DataPackList with ItemOrder 1 to 126, in that order,
        /// and fills the same cells that createColumns fills.
        /// </summary>
        private void LoadDataInGrid()
        {
            string strSql = "Select * From DataPackList Where GroupCode='B' and ItemOrder between 1 and 126 Order by ItemOrder";
            // An empty table adds no rows.
            DataTable tab = database.GetTable(strSql);
            int index = 0;

            string headname = DatabaseFunc.GetCmdHeadNameByProtocol(this.MeterProtocol);

            foreach (DataRow row in tab.Rows)
            {
                this.dataGridView1.Rows.Add();
                // Index is shown 1-based, while the row position used to address it is 0-based.
                this.dataGridView1.Rows[index].Cells["Index"].Value = (index + 1).ToString();

                // The description key is "DataPackList_Demand" plus the item order, the same key
                // createColumns uses.
                this.dataGridView1.Rows[index].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Demand" + row["ItemOrder"].ToString());


                this.dataGridView1.Rows[index].Cells["Unit"].Value = row["Unit"].ToString();
                this.dataGridView1.Rows[index].Cells["Scaler"].Value = row["Scaler"].ToString();

                this.dataGridView1.Rows[index].Cells["ItemOrder"].Value = row["ItemOrder"].ToString();
                // The full OBIS text from the table is kept here, unlike createColumns, which cuts
                // it down.
                this.dataGridView1.Rows[index].Cells["Obis"].Value = row["OBIS"].ToString();
                index++;
            }
        }


        private void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Cells["Select"].Value = true;
            }
        }

        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Cells["Select"].Value = false;
            }
        }

        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Visible)
                    row.Cells["Select"].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Visible)
                    row.Cells["Select"].Value = false;
            }
        }


        //抄读需量数据
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Rows are cleared before each read so the first group's rows start at index 0,
            // matching offset 0.
            dataGridView1.Rows.Clear();
            // Refresh repaints the emptied grid at once, before the serial exchange keeps the UI
            // thread busy.
            dataGridView1.Refresh();

            //读取参数配置文件
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Any value containing "true", in any case, sets the flag. A missing key leaves it
            // false.
            b_stand_obis = (ini.ReadStrValue("Config", "StandardOBIS", "").ToLower().Contains("true") ? true : false);
            // These parses run before the try below, so a non-numeric value in sys.cfg throws out
            // of the handler without reaching its catch.
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));


            stop = false;
            // Each click builds its own Protocol, so no connection state carries over from one
            // read to the next.
            Protocol.Protocol protocol = new Protocol.Protocol(this.MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priadd = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteradd = ini.ReadStrValue("Config", "MeterAddr", "");
            string pass = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, BaudRate);
            // Addresses are padded to two characters, so "7" becomes "07".
            protocol.SetPara(priadd.PadLeft(2, '0'), meteradd.PadLeft(2, '0'), meterno);
            protocol.Password = pass;
            protocol.EK = null;
            protocol.SleeppingTime = SleepingTime;
            protocol.WaittingTime = WaittingTime;
            string strErrInfo = "";
            FormatData format = new FormatData();
            try
            {
                // The wait cursor is the only progress sign. The handler runs on the UI thread
                // with no DoEvents, so the form does not respond until it returns.
                Cursor = Cursors.WaitCursor;
                //建立通信通道
                (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Early returns inside the try still pass through the finally block, so the meter
                // is reset and the port closed on every path.
                if (!protocol.ShakingHand(ref strErrInfo))
                {
                    (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    // strErrInfo, filled by ShakingHand, is used as a language key for the dialog
                    // text.
                    dlg.ErrorDlg(lang.GetLanguage(strErrInfo));
                    return;
                }
                (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string OBIS = "";
                string CMD = "";
                string data = "";

                // The ratios come from one class 0001 object read at attribute 0200. As for every
                // read here, the command is the class, then the OBIS text, then the attribute.
                OBIS = "0.0.128.138.0.255";
                OBIS = format.OBISToString(OBIS);
                CMD = "0001" + OBIS + "0200";
                protocol.MeterCmd = CMD;
                data = protocol.Read();
                // Without the ratios the whole read stops here. A failed demand group below only
                // logs and moves on to the next group.
                if (data == "" || data == null)
                {
                    (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    return;
                }

                // The first four hex characters of the reply are skipped. The rest is read as
                // fixed fields: CT primary in 8 hex digits, then CT secondary in 4 hex digits
                // counted in tenths, then the same pair for PT. For example, "000003E8" gives 1000
                // and "0032" gives 5, so CT_Value becomes 1000 / 5 = 200.
                string str = data.Substring(4);
                // Convert.ToInt32 with base 16 reads the 8 digits as a signed 32-bit value, so a
                // field from "80000000" upward comes out negative.
                txtCT1.Text = Convert.ToInt32(str.Substring(0, 8), 16).ToString();
                // The secondary is divided by 10.0 as a double and then cast to decimal, so 0x0032
                // = 50 gives 5 and 0x0019 = 25 gives 2.5.
                txtCT2.Text = ((decimal)(Convert.ToInt32(str.Substring(8, 4), 16) / 10.0)).ToString();
                txtPT1.Text = Convert.ToInt32(str.Substring(12, 8), 16).ToString();
                txtPT2.Text = ((decimal)(Convert.ToInt32(str.Substring(20, 4), 16) / 10.0)).ToString();

                // A zero field is shown as 1 so the two divisions below never divide by zero. A
                // nonzero field such as 0.5 is kept as it is.
                txtCT1.Text = (txtCT1.Text == "0" ? "1" : txtCT1.Text);
                txtCT2.Text = (txtCT2.Text == "0" ? "1" : txtCT2.Text);
                txtPT1.Text = (txtPT1.Text == "0" ? "1" : txtPT1.Text);
                txtPT2.Text = (txtPT2.Text == "0" ? "1" : txtPT2.Text);
                CT_Value = Convert.ToDecimal(txtCT1.Text) / Convert.ToDecimal(txtCT2.Text);
                // For example, a PT primary of 11000 over a secondary of 110 gives a PT_Value of
                // 100.
                PT_Value = Convert.ToDecimal(txtPT1.Text) / Convert.ToDecimal(txtPT2.Text);


                (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Active") + "......");
                // The four groups differ only in the third and fourth OBIS fields: 1.6 for active,
                // 3.6 for reactive, 9.6 for apparent and 1.2 for total. The last field selects the
                // item list (252) or the values (254).
                OBIS = "1.0.1.6.0.252";
                OBIS = format.OBISToString(OBIS);
                CMD = "0001" + OBIS + "0200";
                protocol.MeterCmd = CMD;
                data = protocol.Read();
                // offset is shared by all four groups and is raised only inside a group's if
                // block, so a group whose list read fails does not move it.
                int offset = 0;
                // Each demand group takes two reads. The code ending in 252 lists the items, and
                // createColumns adds one grid row for each. The code ending in 254 returns the
                // values, which are written into those rows starting at offset. A reply of exactly
                // "0100" is treated like no reply, so the group adds no rows.
                if (data != null && data != String.Empty && data != "0100")
                {
                    // Rows are added before the values are read, so if the value read fails, these
                    // rows keep an empty ReturnData cell.
                    int num = createColumns(data);
                    OBIS = "1.0.1.6.0.254";
                    OBIS = format.OBISToString(OBIS);
                    CMD = "0001" + OBIS + "0200";
                    protocol.MeterCmd = CMD;
                    data = protocol.Read();
                    if (data != null && data != String.Empty)
                    {
                        (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        ShowDataEx(data, offset);
                        // Making the last row's first cell current scrolls the grid down to the
                        // newest rows.
                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                    }
                    else
                        (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    // offset is the grid index where the next group's rows begin. It moves past
                    // this group's rows whether or not its values could be read.
                    offset += num;
                }//正向有功
                

                (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Reactive") + "......");
                // The reactive group repeats the active group's two reads, and its rows begin at
                // the offset the active group left.
                OBIS = "1.0.3.6.0.252";
                OBIS = format.OBISToString(OBIS);
                CMD = "0001" + OBIS + "0200";
                protocol.MeterCmd = CMD;
                data = protocol.Read();
                if (data != null && data != String.Empty && data != "0100")
                {
                    int num=createColumns(data);
                    OBIS = "1.0.3.6.0.254";
                    OBIS = format.OBISToString(OBIS);
                    CMD = "0001" + OBIS + "0200";
                    protocol.MeterCmd = CMD;
                    data = protocol.Read();
                    if (data != null && data != String.Empty)
                    {
                        (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        ShowDataEx(data, offset);
                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                    }
                    else
                        (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    offset += num;
                }//正向无功

                (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Apparent") + "......");
                // The apparent group follows the same pattern, after the active and reactive rows.
                OBIS = "1.0.9.6.0.252";
                OBIS = format.OBISToString(OBIS);
                CMD = "0001" + OBIS + "0200";
                protocol.MeterCmd = CMD;
                data = protocol.Read();
                if (data != null && data != String.Empty && data != "0100")
                {
                    int num=createColumns(data);
                    OBIS = "1.0.9.6.0.254";
                    OBIS = format.OBISToString(OBIS);
                    CMD = "0001" + OBIS + "0200";
                    protocol.MeterCmd = CMD;
                    data = protocol.Read();
                    if (data != null && data != String.Empty)
                    {
                        (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        ShowDataEx(data, offset);
                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                    }
                    else
                        (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    offset += num;
                }

                (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DemandData_Total") + "......");
                // The total group comes last, so its rows follow all the rows of the three groups
                // above.
                OBIS = "1.0.1.2.0.252";
                OBIS = format.OBISToString(OBIS);
                CMD = "0001" + OBIS + "0200";
                protocol.MeterCmd = CMD;
                data = protocol.Read();
                if (data != null && data != String.Empty && data != "0100")
                {
                    int num=createColumns(data);
                    OBIS = "1.0.1.2.0.254";
                    OBIS = format.OBISToString(OBIS);
                    CMD = "0001" + OBIS + "0200";
                    protocol.MeterCmd = CMD;
                    data = protocol.Read();
                    if (data != null && data != String.Empty)
                    {
                        (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        // The total group is formatted by ShowData rather than ShowDataEx, so its
                        // values go through GetDetailData_DLMS instead of GetDetailData_DLMS_MD.
                        ShowData(data, offset);
                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                    }
                    else
                        (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    offset += num;
                }

            }
            catch (Exception ex)
            {
                (main as PRIRALIO.ZALDEREX.Main_ZALDEREX).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                // After an exception is logged by the catch above, this block still runs, so a
                // malformed reply also ends with the meter reset and the port closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                // Only the cursor is restored here. btnReadMeter keeps the Enabled state the
                // constructor gave it.
                Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// Adds one grid row per item listed in a 252 reply and returns the listed count, whether
        /// or not each item was found in DataPackList.
        /// </summary>
        private int createColumns(string s)
        {
            FormatData format = new FormatData();
            // The item count is the second byte of the reply, read as two hex digits. Items start
            // after the fourth hex character and take 16 hex characters each. A reply with n items
            // therefore needs at least 4 + 16n characters; otherwise Substring throws and the
            // caller's catch logs it.
            int num = Convert.ToInt32(s.Substring(2, 2), 16);
            s = s.Substring(4);
            for (int i = 0; i < num; i++)
            {
                // Characters 8 to 13 of each 16-character item, six hex digits, are turned into
                // the middle of the key, which is then framed by "1-0:" and ".255".
                string OBIS = "1-0:" + format.StringToOBIS(s.Substring(8,6)) + ".255";
                // Single quotes are doubled so the key stays a valid SQL string literal.
                string strSql = String.Format("Select * From DataPackList Where GroupCode='B' and OBIS='{0}'", OBIS.Replace("'", "''"));
                // One query runs per item, matching on OBIS within group B only.
                DataTable dataTable = database.GetTable(strSql);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // Rows.Add(1) appends a single row, and every cell below addresses it as the
                    // last row.
                    this.dataGridView1.Rows.Add(1);
                    // Index is the 1-based row number, read after the row is added.
                    this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells["Index"].Value = dataGridView1.Rows.Count;
                    this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Demand" + dataTable.Rows[0]["ItemOrder"].ToString());
                    this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells["Unit"].Value = dataTable.Rows[0]["Unit"].ToString();
                    this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = dataTable.Rows[0]["Scaler"].ToString();
                    this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = dataTable.Rows[0]["ItemOrder"].ToString();
                    // The stored code matched a key that contains a colon, so the split always has
                    // a second part. The grid shows only the part after the colon with ".255"
                    // removed, e.g. "1.6.0".
                    this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells["Obis"].Value = dataTable.Rows[0]["OBIS"].ToString().Split(':')[1].Replace(".255", "");
                }
                else
                {
                    // An item missing from DataPackList still gets a row so later values keep
                    // their positions. Its scaler "0" lets the formatting methods parse it and
                    // show the raw value with no unit.
                    this.dataGridView1.Rows.Add(1);
                    // Index counts all rows in the grid, so numbering runs on across groups. For
                    // example, after a five-item first group, the second group's first row is 6.
                    this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells["Index"].Value = dataGridView1.Rows.Count;
                    this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells["Explain"].Value = "";
                    this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells["Unit"].Value = "";
                    this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = "0";
                    // ItemOrder 0 marks a row whose item has no DataPackList entry.
                    this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = 0;
                    // The row shows the key built from the reply, cut down the same way as for a
                    // found item.
                    this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1].Cells["Obis"].Value = OBIS.Split(':')[1].Replace(".255", "");
                }
                // Moves to the next 16-character item, for found and unknown items alike.
                s = s.Substring(16);
            }
            dataGridView1.Refresh();
            // The caller adds this count to its offset.
            return num;
        }


        /// <summary>
        /// Writes each decoded value into the ReturnData cell of rows offset, offset+1 and so on,
        /// in the order the reply lists them.
        /// </summary>
        private void ShowData(string data, int offset)
        {
            string result = string.Empty;
            FormatData format = new FormatData();
            // GetDetailData_DLMS returns the values joined by commas, and each value may carry a
            // second part after '&'.
            result = format.GetDetailData_DLMS(data);
            string[] results = result.Split(',');
            for (int index = 0; index < results.Length; index++)
            {
                // Results beyond the last grid row are dropped.
                if (index + offset >= dataGridView1.Rows.Count) return;
                // Scaler and Unit come from the row's hidden cells, so each row's own data decides
                // how its value is scaled and labelled.
                int Scaler = Convert.ToInt16(this.dataGridView1.Rows[index + offset].Cells["Scaler"].Value.ToString());
                string Unit =this.dataGridView1.Rows[index + offset].Cells["Unit"].Value.ToString();
                string value = string.Empty;
                string[] s = results[index].Split('&');
                // The raw integer is multiplied by 10 to the power of the row's Scaler. For watts,
                // vars, volt-amperes and their hour units, the result is then divided by 1000 and
                // given a "k" prefix. For example, raw 12345 with scaler -1 gives 1234.5, shown as
                // "1.2345 kW".
                value = (Convert.ToInt64(s[0]) * Math.Pow(10, Scaler)).ToString();
                // The match is case-sensitive, which is why both "w" and "W" are listed. Text such
                // as "kW", or a unit with other casing, falls to the default branch.
                switch (Unit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        // The unit is rewritten with a leading space and a "k", so "Wh" becomes "
                        // kWh".
                        Unit = " k" + Unit.Trim();
                        // A second field after '&' is appended after "--". This branch strips
                        // ":255" from it; the default branch keeps it as received.
                        if(s.Length>1)
                            value = ((Convert.ToDecimal(value)) / 1000.000m).ToString() + Unit + "--" + s[1].Replace(":255","");
                        else
                           value = ((Convert.ToDecimal(value)) / 1000.000m).ToString() + Unit;
                        this.dataGridView1.Rows[index + offset].Cells["ReturnData"].Value = value;
                        break;
                    // Other units keep the scaled value as it is, followed by a space and the
                    // unit. An empty unit leaves a trailing space.
                    default:
                        if(s.Length>1)
                            value =value+" "+ Unit+"--"+ s[1];
                        else
                            value = value + " " + Unit;
                        this.dataGridView1.Rows[index + offset].Cells["ReturnData"].Value = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Formats values the same way as ShowData, but decodes them with GetDetailData_DLMS_MD. It
        /// is used for the active, reactive and apparent groups.
        /// </summary>
        private void ShowDataEx(string data, int offset)
        {
            string result = string.Empty;
            FormatData format = new FormatData();
            result = format.GetDetailData_DLMS_MD(data);
            string[] results = result.Split(',');
            for (int index = 0; index < results.Length; index++)
            {
                // There is no row-count check here, so more results than rows throws. The caller's
                // catch logs it, and the remaining groups are not read.
                int Scaler = Convert.ToInt16(this.dataGridView1.Rows[index + offset].Cells["Scaler"].Value.ToString());
                string Unit = this.dataGridView1.Rows[index + offset].Cells["Unit"].Value.ToString();
                string value = string.Empty;
                string[] s = results[index].Split('&');
                // A scaler of 0 leaves the raw integer unchanged, since 10 to the power 0 is 1. A
                // Scaler cell that is not a whole number makes Convert.ToInt16 throw, which ends
                // in the caller's catch.
                value = (Convert.ToInt64(s[0]) * Math.Pow(10, Scaler)).ToString(); 
                switch (Unit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        Unit = " k" + Unit.Trim();
                        if (s.Length > 1)
                            value = ((Convert.ToDecimal(value)) / 1000.000m).ToString() + Unit + "--" + s[1].Replace(":255", "");
                        else
                            value = ((Convert.ToDecimal(value)) / 1000.000m).ToString() + Unit;
                        this.dataGridView1.Rows[index + offset].Cells["ReturnData"].Value = value;
                        break;
                    default:
                        if (s.Length > 1)
                            value = value + " " + Unit + "--" + s[1];
                        else
                            value = value + " " + Unit;
                        this.dataGridView1.Rows[index + offset].Cells["ReturnData"].Value = value;
                        break;
                }
            }
        }
 

        /// <summary>
        /// Only sets the flag; btnReadMeter_Click puts it back to false when a read starts.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // The wait cursor is restored even if the export throws; the exception itself is
                // not caught here.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// When disposing is true, the designer container is released first, then the base control,
        /// which also disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The CT and PT boxes and their labels start hidden, though each read fills the boxes.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle alternatingStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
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
            alternatingStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            alternatingStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            columnHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeaderStyle.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            columnHeaderStyle.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            columnHeaderStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            columnHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dataGridView1.ColumnHeadersHeight = 22;
            defaultStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultStyle.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            defaultStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = defaultStyle;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderStyle.NullValue = "1212";
            rowHeaderStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dataGridView1.RowHeadersVisible = false;
            rowsStyle.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = System.Drawing.Color.Black;
            rowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            rowsStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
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
            this.btnExport.Image = PRIRALIO.Properties.Resources.excel;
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
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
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
    }
}
