/*
 * Reads one set of instantaneous values from a meter over a serial link, lists them in a grid and
 * passes the voltages, currents and angles to the ocDraw control. Load reads sys.cfg for fonts,
 * language and meter kind, then builds the named grid columns. The read button opens a Protocol
 * session and runs a fixed sequence: handshake, ratio read, neutral flag, the voltage, current and
 * power scalers, the list of supported items (one grid row each, described from DataPackList), and
 * finally all values in one reply. ShowData scales each value by its row position, using the row's
 * Unit and Scaler or the scaler fields read from the meter, and Painting reads the formatted cells
 * back to draw them. Export hands the grid to ExportFileTool to write an Excel table.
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
    public partial class ReadInstantaneousData : UserControl
    {
        /// <summary>
        /// Keeps the owning Main_ZALDEREX window, which the read handler uses for its log lines.
        /// canread decides whether the read button can be clicked at all.
        /// </summary>
        public ReadInstantaneousData(Main_ZALDEREX m, bool canread)
        {
            InitializeComponent();
            // main is declared in the designer file as a Form, so each logging call casts it back
            // to Main_ZALDEREX.
            main = m;
            this.btnReadMeter.Enabled = canread;
        }

        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Database of the kind set in DatabaseFunc.Kind. A read uses it to look up each supported
        /// OBIS in DataPackList.
        /// </summary>
        private DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);//创建数据库实体;
        /// <summary>
        /// Only a failed handshake opens an error dialog. All later failures go to the main
        /// window's log alone.
        /// </summary>
        private MyDlg dlg = new MyDlg();                                       //创建MessageBox
        /// <summary>
        /// Every visible text, including the grid's Explain cells, comes from keys looked up
        /// through this object.
        /// </summary>
        private Language lang = new Language();                                //创建语言对象
        /// <summary>
        /// Meter type read from sys.cfg at load. It is mapped to MeterProtocol, the number each
        /// read's Protocol object is built with.
        /// </summary>
        private string MeterKind = "";
        private int MeterProtocol = 0;

        private bool stop = false; //停止抄表
        /// <summary>
        /// Ratios of primary over secondary, computed from the ratio read. Each of the four fields
        /// is raised to at least 1 before the division.
        /// </summary>
        private decimal CT_Value = 0;
        private decimal PT_Value = 0;

        /// <summary>
        /// Overwritten on every read from the StandardOBIS setting, so this default only holds
        /// until the first click.
        /// </summary>
        private bool b_stand_obis = true;             //默认标准格式
        /// <summary>
        /// Un, In and Imax are handed to ocDraw as nominal voltage, nominal current and maximum
        /// current before each drawing.
        /// </summary>
        private float Un = 240.0f;  //相电压
        private float In = 10.0f;//额定电流(相电流及零电流)
        private float Umax = 288.0f;  //最大电压
        private float Imax = 100.0f;  //最大电流
        /// <summary>
        /// Each scaler is a power-of-ten exponent that ShowData applies to raw integers. The
        /// meter's reply replaces it on each read. A failed scaler read leaves the value from
        /// before, and that value persists across reads because the control keeps these fields.
        /// </summary>
        int iVoltageScaler = -2; // -2:0.01;-1:0.1;0:1
        int iCurrentScaler = -2; 
        int iPowerScaler = -1; 

        #region 窗体加载
        /// <summary>
        /// 窗体加载
        /// </summary>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // Settings come from sys.cfg beside the executable. The read handler opens the file
            // again on each click, so edits made between reads take effect then.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini, this);

            // Language is applied before the grid is built because CreatGrid_DLMS also takes its
            // header texts from lang.
            GetLocalLanguage();


            // An empty MeterKind is passed on as is. Which protocol number it maps to is decided
            // by DatabaseFunc.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);

            // Columns must exist before a read, since every later step finds cells by column name.
            CreatGrid_DLMS();
        }
        #endregion

        /// <summary>
        /// 获取本地语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // Only these texts are replaced. The ratio labels and textboxes keep their designer
            // texts and stay hidden.
            this.Text = lang.GetLanguage("InstantaneousData");
            btnExport.Text = lang.GetLanguage("Export");
            btnReadMeter.Text = lang.GetLanguage("Read");
            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");
        }


        #region 创建数据块列表
        private void CreatGrid_DLMS()
        {
            // Unbinding and clearing first lets this rebuild run again without adding duplicate
            // columns.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();

            DataGridViewColumn col1 = new DataGridViewTextBoxColumn();       //定义第1列，序号
            col1.HeaderText = lang.GetLanguage("Index");
            // ItemOrder, Obis, Explain, Unit, Scaler and ReturnData are the keys that the read,
            // ShowData and Painting use to find cells. Renaming a column means changing those
            // lookups too.
            col1.Name = "ItemOrder";
            col1.Width = 50;
            dataGridView1.Columns.Add(col1);

            DataGridViewColumn col2 = new DataGridViewTextBoxColumn();     
            col2.HeaderText = lang.GetLanguage("OBIS");
            col2.Name = "Obis";
            col2.Width = 60;
            dataGridView1.Columns.Add(col2);
            // The column is shown only when the switch reads "on" in any letter case. While hidden
            // it still carries the OBIS text and the Tag that Painting matches on.
            if (FormatData.strOBISSwitch.ToLower() != "on") col2.Visible = false;

            DataGridViewColumn col3 = new DataGridViewTextBoxColumn();        //定义第3列数据说明
            col3.HeaderText = lang.GetLanguage("DataExplain");
            col3.Name = "Explain";
            col3.Width = 245;
            dataGridView1.Columns.Add(col3);

            DataGridViewColumn col4 = new DataGridViewTextBoxColumn();        //定义第4列单位
            col4.HeaderText = "Unit";
            col4.Name = "Unit";
            // Unit and Scaler stay hidden. They hold per-row values from DataPackList that
            // ShowData reads to scale and label each result.
            col4.Visible = false;
            dataGridView1.Columns.Add(col4);

            DataGridViewColumn col5 = new DataGridViewTextBoxColumn();        //定义第5列标度
            col5.HeaderText = "Scaler";
            col5.Name = "Scaler";
            col5.Visible = false;
            dataGridView1.Columns.Add(col5);

            DataGridViewColumn col6 = new DataGridViewTextBoxColumn();        //定义第6列返回值数据组
            col6.HeaderText = lang.GetLanguage("Data");
            col6.Name = "ReturnData";
            col6.Width = 120;
            dataGridView1.Columns.Add(col6);

            dataGridView1.AutoGenerateColumns = false;

            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;  //指定列不能排序（单击表头不会排序）
            }
        }
        #endregion




        #region 往列表里面逐行装数据
        /// <summary>
        /// 往列表里面逐行装数据
        /// </summary>
        private void LoadDataInGrid()
        {
            string cmd = "Select * From DataPackList Where (GroupCode='C' and (ItemOrder between 1 and 36)) Order by ItemOrder";
            //只有Select命令用Fill,其它如Insert/Update/Delete等都使用ExecuteNonQuery();
            DataTable TabDataPackList = database.GetTable(cmd);

            int index = 0;
            string temp = DatabaseFunc.GetCmdHeadNameByProtocol(this.MeterProtocol);
            foreach (DataRow dr in TabDataPackList.Rows)
            { 
                dataGridView1.Rows.Add();

                string strItemOrder = dr["ItemOrder"].ToString();              

                dataGridView1.Rows[index].Cells["ItemOrder"].Value = (index + 1).ToString();
                dataGridView1.Rows[index].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Instant" + strItemOrder);
                dataGridView1.Rows[index].Cells["Unit"].Value = dr["Unit"].ToString();
                dataGridView1.Rows[index].Cells["Scaler"].Value = dr["Scaler"].ToString();
                dataGridView1.Rows[index].Cells["Obis"].Value = dr["OBIS"].ToString();
                
                index = index + 1;
            }
        }
        #endregion



        #region 菜单项
        /// <summary>
        /// 选择当前,用于选择一行
        /// </summary>       
        private void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Cells["Select"].Value = true;
            }
        }

        /// <summary>
        /// 清除当前,用于清除一行
        /// </summary>       
        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// 选择所有,用于选择当前所有
        /// </summary>       
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Visible) row.Cells["Select"].Value = true;
            }
        }

        /// <summary>
        /// 清除所有,用于清除所有
        /// </summary>      
        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Visible) row.Cells["Select"].Value = false;
            }
        }
        #endregion      


        #region 抄表
        /// <summary>
        /// 读取表记录的数据
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Rows from an earlier read are dropped so that numbering, which uses Rows.Count,
            // restarts at 1. Row positions then line up with the new reply.
            dataGridView1.Rows.Clear();//先清空
            dataGridView1.Refresh();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // True only if the setting's text contains "true" in any case. A missing key gives ""
            // and so false.
            b_stand_obis = ini.ReadStrValue("Config", "StandardOBIS", "").ToLower().Contains("true") ? true : false;


            #region 从配置文件中读取通信参数
            // Defaults apply when keys are absent: COM1, 1200 baud, and 200 and 1500 for the
            // sleeping and waiting times.
            string strCOM = ini.ReadStrValue("COM", "COM", "COM1");            //通信端口COM

            // Convert.ToInt32 throws on text that is not a number. These reads come before the
            // try, so its catch and finally do not cover them.
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));//波特率
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));//重发次数
            stop = false;
            #endregion


            #region 数据返回
            // A new Protocol object is built for each click, using the protocol number found at
            // load.
            Protocol.Protocol mm = new Protocol.Protocol(this.MeterProtocol);
            mm.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pass = ini.ReadStrValue("Config", "Password", "");
            mm.SetCom(strCOM, BaudRate);
            // Both addresses are left-padded with zeros to two characters, so a stored "7" is sent
            // as "07". Longer values pass unchanged.
            mm.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            mm.Password = pass;
            mm.EK = null;
            mm.SleeppingTime = SleeppingTime;
            mm.WaittingTime = WaittingTime;


            string strRet = "";
            FormatData formatdata = new FormatData();

            #endregion

            // Exceptions raised inside are written to the main window's log in red rather than
            // shown in a dialog.
            try
            {

                #region 抄电表
                this.Cursor = Cursors.WaitCursor;

                #region 握手
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake, strRet serves as the language key for the dialog text.
                // The read stops before any data request.
                if (!mm.ShakingHand(ref strRet))
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mm.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strRet));
                    return;
                }
                else
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                #endregion
                #region 变比读取
                string RS = string.Empty;
                string str = string.Empty;
                // Every request is built the same way. FormatData turns the OBIS text into its
                // string form, fixed characters go before and after it, the result is set as
                // MeterCmd, and Read sends it.
                RS = formatdata.OBISToString("0.0.128.138.0.255");
                str = "0001" + RS + "0200";
                mm.MeterCmd = str;
                RS = mm.Read();
                // An empty or null reply ends the whole read here, with a log line but no dialog.
                if (RS == "" || RS == null)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mm.ReturnErrorInfo + ")" + "\r");
                    return;
                }
                else
                {
                    // After the first four characters are skipped, the reply is read as fixed hex
                    // fields: 8 characters of primary current, 4 of secondary current in tenths, 8
                    // of primary voltage and 4 of secondary voltage in tenths. For example,
                    // "000000C8" then "0032" gives 200 and 50/10 = 5, so CT_Value becomes 200/5 =
                    // 40.
                    string tmp = RS.Substring(4);
                    this.txtCT1.Text = Convert.ToInt32(tmp.Substring(0, 8), 16).ToString();
                    this.txtCT2.Text = Convert.ToDecimal((Convert.ToInt32(tmp.Substring(8, 4),16) / 10.0)).ToString();
                    this.txtPT1.Text = Convert.ToInt32(tmp.Substring(12, 8), 16).ToString();
                    this.txtPT2.Text = Convert.ToDecimal(Convert.ToInt32(tmp.Substring(20, 4), 16) / 10.0).ToString();
                    // A zero field is shown as 1, which also keeps the two divisions below from
                    // dividing by zero.
                    if (this.txtCT1.Text == "0") this.txtCT1.Text = "1";
                    if (this.txtCT2.Text == "0") this.txtCT2.Text = "1";
                    if (this.txtPT1.Text == "0") this.txtPT1.Text = "1";
                    if (this.txtPT2.Text == "0") this.txtPT2.Text = "1";
                    CT_Value = Convert.ToDecimal(this.txtCT1.Text) / Convert.ToDecimal(this.txtCT2.Text);//变比，一次电流/二次电流
                    PT_Value = Convert.ToDecimal(this.txtPT1.Text) / Convert.ToDecimal(this.txtPT2.Text);//变比，一次电压/二次电压
                }
                #endregion
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("InstantaneousData") + "......");
                
                #region 中性线检测
                // A reply whose characters at positions 2–3 are anything but "00" turns the
                // neutral flag on. An empty reply turns it off.
                RS = formatdata.OBISToString("0.0.128.128.10.255");
                str = "0001" + RS + "0200";
                mm.MeterCmd = str;
                RS = mm.Read();
                if (RS != null && RS != string.Empty)
                {
                    if (RS.Substring(2, 2) == "00") ocDraw.bNeutral = false;
                    else ocDraw.bNeutral = true;
                }
                else
                {
                    ocDraw.bNeutral = false;
                }
                #endregion
                #region 读取数据倍量 (目前读取电压,电流,功率的数据倍量)
                // 电压倍量
                RS = formatdata.OBISToString("1.0.32.7.0.255");
                str = "0003" + RS + "0300"; //数据格式 3-long,
                mm.MeterCmd = str;
                RS = mm.Read();
                if (RS != null && RS != string.Empty)
                {
                    // The detailed reply is a comma-separated list, and only its first item is
                    // taken as the exponent. If that item is not an integer, int.Parse throws and
                    // the read ends through the catch below.
                    RS = formatdata.GetDetailData_DLMS(RS);   // 数据格式已转换成标准格式, 
                    string[] strArr = RS.Split(',');
                    iVoltageScaler = int.Parse(strArr[0]);
                }
                // 电流倍量
                RS = formatdata.OBISToString("1.0.31.7.0.255");
                str = "0003" + RS + "0300"; //数据格式 3-long,
                mm.MeterCmd = str;
                RS = mm.Read();
                if (RS != null && RS != string.Empty)
                {
                    RS = formatdata.GetDetailData_DLMS(RS);   // 数据格式已转换成标准格式, 
                    string[] strArr = RS.Split(',');
                    iCurrentScaler = int.Parse(strArr[0]);
                }
                // 功率倍量
                RS = formatdata.OBISToString("1.0.21.7.0.255");
                str = "0003" + RS + "0300"; //数据格式 3-long,
                mm.MeterCmd = str;
                RS = mm.Read();
                if (RS != null && RS != string.Empty)
                {
                    RS = formatdata.GetDetailData_DLMS(RS);   // 数据格式已转换成标准格式, 
                    string[] strArr = RS.Split(',');
                    iPowerScaler = int.Parse(strArr[0]);
                }
                #endregion
                #region 10.读支持数据项
                // The supported-items list decides which rows exist and in what order. Values read
                // later are matched to rows by position alone.
                RS = formatdata.OBISToString("1.0.1.7.0.253");
                str = "0001" + RS + "0200";
                mm.MeterCmd = str;
                RS = mm.Read();
                if (RS != null && RS != string.Empty)
                {
                    // The two hex characters after the first two give the entry count, e.g. "03"
                    // for three entries. Each entry then takes 16 characters, and characters 8–13
                    // of an entry are decoded to an OBIS string.
                    int iCount = Convert.ToInt32(RS.Substring(2, 2), 16);
                    RS = RS.Substring(4);
                    for (int mi = 0; mi < iCount; mi++)
                    {
                        string tmpStr = formatdata.StringToOBIS(RS.Substring(8, 6));
                        // Quotes are doubled so the OBIS text stays a single SQL literal. A null
                        // from StringToOBIS is queried as an empty string.
                        string s = string.Format("Select * From DataPackList Where GroupCode='C' and OBIS='{0}'", (tmpStr ?? "").Replace("'", "''"));
                        DataTable dt = database.GetTable(s);
                        // A known OBIS takes its description key, unit and scaler from the first
                        // matching DataPackList row.
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            dataGridView1.Rows.Add(1);
                            // Rows.Count, taken right after the add, is the new row's 1-based
                            // number.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = dataGridView1.Rows.Count;
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = lang.GetLanguage("DataPackList_Instant" + dt.Rows[0]["ItemOrder"].ToString());
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = dt.Rows[0]["Unit"].ToString();
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = dt.Rows[0]["Scaler"].ToString();
                            // The OBIS goes into both Tag and Value, and Painting switches on the
                            // Tag.
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Tag = dt.Rows[0]["OBIS"].ToString();
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = dt.Rows[0]["OBIS"].ToString();
                        }
                        else
                        {

                            // An OBIS missing from DataPackList still gets a row, with scaler 0
                            // and no unit, so the positions of later values stay aligned.
                            dataGridView1.Rows.Add(1);
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["ItemOrder"].Value = dataGridView1.Rows.Count;
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Explain"].Value = "";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Unit"].Value = "";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Scaler"].Value = "0";
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Value = tmpStr;
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["Obis"].Tag = tmpStr;
                        }
                        // Moves past the whole 16-character entry, not just its six OBIS
                        // characters.
                        RS = RS.Substring(16);
                    }
                    dataGridView1.Refresh();  //刷新表头
                    #region 读数据
                    // One request returns the values of all supported items together, in the
                    // list's order.
                    RS = formatdata.OBISToString("1.0.1.7.0.254");
                    str = "0001" + RS + "0200";
                    mm.MeterCmd = str;
                    RS = mm.Read();
                    if (RS == "" || RS == null)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mm.ReturnErrorInfo + ")" + "\r");
                        return;
                    }
                    else
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        // ShowData has to fill ReturnData first, because Painting reads the
                        // formatted text back from those cells.
                        ShowData(RS);
                        // Makes the last row current so the grid scrolls to it.
                        dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                        Painting();
                    }
                    #endregion
                }
                else
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mm.ReturnErrorInfo + ")" + "\r");
                    return;
                }
                #endregion
                #endregion
            }

            catch (Exception ex)
            {
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }

            finally
            {

                // Runs after success, after an early return and after a logged exception alike, so
                // the meter is reset and the port released whichever way the read ended.
                mm.ResetMeter();
                mm.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 界面显示表盘
        /// </summary>
        private void Painting()
        {
            try
            {
                // Ratings are set from the fields on each call. Only the live values below come
                // from the grid.
                ocDraw.NominalVoltage = Un;
                ocDraw.MaximumCurrent = Imax;
                ocDraw.NominalCurrent = In;
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    string val = dataGridView1.Rows[i].Cells["ReturnData"].Value.ToString();
                    val = val.Replace(" V", "");
                    val = val.Replace(" A", "");
                    val = val.Replace(" °", "");
                    val = val.Replace(" deg", "");
                    // Matching is on the lowercase Tag, which accepts a short code such as
                    // "32.7.0" or a text name such as "voltage,phase a". Rows that match neither
                    // are skipped.
                    switch (dataGridView1.Rows[i].Cells["Obis"].Tag.ToString().ToLower())
                    {
                        case "32.7.0":
                        case "voltage,phase a": //V
                            ocDraw.UA = (float)Convert.ToDouble(val);
                            break;
                        case "52.7.0":
                        case "voltage,phase b": //V
                            ocDraw.UB = (float)Convert.ToDouble(val);
                            break;
                        case "72.7.0":
                        case "voltage,phase c": //V
                            ocDraw.UC = (float)Convert.ToDouble(val);
                            break;
                        case "31.7.0":
                        case "current,phase a": //A
                            ocDraw.IA = (float)Convert.ToDouble(val);
                            break;
                        case "51.7.0":
                        case "current,phase b": //A
                            ocDraw.IB = (float)Convert.ToDouble(val);
                            break;
                        case "71.7.0":
                        case "current,phase c": //A
                            ocDraw.IC = (float)Convert.ToDouble(val);
                            break;
                        // In the angle rows, ua-ia, ub-ib and uc-ic feed the three
                        // voltage-to-current angles, and ua-ub and ua-uc feed the two
                        // voltage-to-voltage angles.
                        case "81.7.40":
                        case "ua-ia":
                            ocDraw.AUia = (float)Convert.ToDouble(val);
                            break;
                        case "81.7.51":
                        case "ub-ib":
                            ocDraw.AUib = (float)Convert.ToDouble(val);

                            break;
                        case "81.7.62":
                        case "uc-ic":
                            ocDraw.AUic = (float)Convert.ToDouble(val);

                            break;
                        case "81.7.10":
                        case "ua-ub":
                            ocDraw.AUba = (float)Convert.ToDouble(val);

                            break;
                        case "81.7.20":
                        case "ua-uc":
                            ocDraw.AUca = (float)Convert.ToDouble(val);
                            break;
                    }
                }
            }
            catch (Exception) 
            { 
            }
        }
        private void Painting(bool bTest)
        {
            try
            {
                ocDraw.NominalVoltage = Un;
                ocDraw.MaximumCurrent = Imax;
                ocDraw.NominalCurrent = In;
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    string val = dataGridView1.Rows[i].Cells["ReturnData"].Value.ToString();
                    val = val.Replace(" V", "");
                    val = val.Replace(" A", "");
                    val = val.Replace(" °", "");
                    val = val.Replace(" deg", "");
                    switch (dataGridView1.Rows[i].Cells["Obis"].Value.ToString().ToLower())
                    {
                        case "32.7.0":
                        case "voltage,phase a": //V
                            ocDraw.UA = 230f;
                            break;
                        case "52.7.0":
                        case "voltage,phase b": //V
                            ocDraw.UB = 230f;
                            break;
                        case "72.7.0":
                        case "voltage,phase c": //V
                            ocDraw.UC = 230f;
                            break;
                        case "31.7.0":
                        case "current,phase a": //A
                            ocDraw.IA = 5f;
                            break;
                        case "51.7.0":
                        case "current,phase b": //A
                            ocDraw.IB = 5f;
                            break;
                        case "71.7.0":
                        case "current,phase c": //A
                            ocDraw.IC = 5f;
                            break;
                        case "81.7.40":
                        case "ua-ia":
                            ocDraw.AUia = 0f;
                            break;
                        case "81.7.51":
                        case "ub-ib":
                            ocDraw.AUib = 0f;

                            break;
                        case "81.7.62":
                        case "uc-ic":
                            ocDraw.AUic = 0f;

                            break;
                        case "81.7.10":
                        case "ua-ub":
                            ocDraw.AUba = 120f;

                            break;
                        case "81.7.20":
                        case "ua-uc":
                            ocDraw.AUca = 240f;
                            break;
                    }

                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 显示结果
        /// </summary>
        /// <param name="data">返回的数据</param>
        private void ShowData(string data)
        {
            string data2 = string.Empty;
            FormatData fd = new FormatData();
            // GetDetailData_DLMS turns the raw reply into comma-separated integers, one for each
            // row in grid order.
            data2 = fd.GetDetailData_DLMS(data);


            //按逗号分开获取结果
            string[] strArr = data2.Split(',');
            // Value i goes to row i, so the reply must not hold more values than the grid has
            // rows.
            for (int i = 0; i < strArr.Length; i++)
            {
                // The row's scaler is a power-of-ten exponent, and the default result is raw ×
                // 10^scaler. For example, 1234 with scaler -1 gives 123.4.
                int scaler = Convert.ToInt16(dataGridView1.Rows[i].Cells["Scaler"].Value.ToString());
                string unit = dataGridView1.Rows[i].Cells["Unit"].Value.ToString();
                string str= (Convert.ToInt64(strArr[i]) * Math.Pow(10, scaler)).ToString();
                switch (unit.Trim())
                {
                    // Power units ignore the row scaler, use the meter's power scaler and are
                    // shown in kilo units. Raw 12345 with iPowerScaler -1 gives 1234.5, shown as
                    // 1.2345 followed by " kW".
                    case "w":
                    case "W":
                    case "var":
                    case "VA":
                        str = (Convert.ToInt64(strArr[i]) * Math.Pow(10, iPowerScaler)).ToString();
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = (Convert.ToDecimal(str) / 1000.0m).ToString() + " k" + unit.Trim();
                        break;
                    // Energy units keep the row scaler and are divided by 1000. Raw 56789 with
                    // scaler -2 gives 567.89, shown as 0.56789 followed by " kWh".
                    case "Wh":
                    case "VAh":
                    case "varh":
                        unit = " k" + unit.Trim();
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = (Convert.ToDecimal(str) / 1000.0m).ToString() + unit;
                        break;
                    // Current uses the meter's current scaler, so raw 523 with -2 gives "5.23 A".
                    case "A":
                        // 倍量
                        str = (Convert.ToInt64(strArr[i]) * Math.Pow(10, iCurrentScaler)).ToString();
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = str  + " " + unit;
                        break;
                    // Voltage uses the meter's voltage scaler, so raw 23012 with -2 gives "230.12
                    // V".
                    case "V":
                        // 倍量
                        str = (Convert.ToInt64(strArr[i]) * Math.Pow(10, iVoltageScaler)).ToString();
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = str + " " + unit;
                        break;
                    // Any other unit, angles included, keeps the row scaler and gets a space and
                    // the unit appended. An empty unit leaves a trailing space.
                    default:
                        dataGridView1.Rows[i].Cells["ReturnData"].Value = str + " " + unit;
                        break;
                }
            }
        }
        #endregion

        #region 停止接收
        /// <summary>
        /// 停止接收记录的数据
        /// </summary>       
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出Excel表格
        /// </summary>    
        private void btnExport_Click(object sender, EventArgs e)
        {
            // The cursor is restored in finally even if the export throws. The exception itself is
            // not caught here.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(this.dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

    }
}
