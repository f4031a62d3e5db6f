using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using Protocol;
using IniFiles;
using Database;

namespace PRIRALIO.BRADENOR
{
    /// <summary>
    /// 读取负荷曲线
    /// </summary>
    public class ReadLoadProfile_MD : UserControl
    {
        Form main;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.GroupBox gbAll;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.RadioButton rbAllData;
        private System.Windows.Forms.RadioButton rbSelectTime;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
        private System.Windows.Forms.Panel panel3;
        private Language lang = new Language();
        private FormatData formatData = new FormatData();
        private MyDlg dlg = new MyDlg();
        private bool stop = false;

        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        string[] units = new string[50];
        int[] scales = new int[50];

        private System.ComponentModel.IContainer components = null;

        public ReadLoadProfile_MD(Main_BN90001 m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
        }

        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();

            int cloumnCnt = arrary.Length;

            dataGridView1.Columns.Add("Index", lang.GetLanguage("Index"));

            if (arrary[0] == "")
                return;

            for (int i = 0; i < cloumnCnt; i++)
            {
                string str = "";

                string[] str1 = arrary[i].Split(',');
                string className = str1[0];
                string obis = formatData.StringToOBIS(str1[1]);
                string attribute = str1[2].PadLeft(2, '0');

                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                strSql = string.Format(strSql, className.PadLeft(4, '0').Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(strSql);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string caption = lang.GetLanguage("proFileItem_Single" + dt.Rows[0]["Item"].ToString());
                    if (string.IsNullOrEmpty(caption) || caption.Equals("proFileItem_Single" + dt.Rows[0]["Item"].ToString()))
                        caption = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    if (unit == "null" || unit == "")
                        str = caption;
                    else
                        str = caption + "(" + unit + ")";

                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    str = obis;
                    units[i] = "";
                    scales[i] = 0;
                }

                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), str);
            }
            if (cloumnCnt > 0)
            {
                dataGridView1.Columns["Columns1"].Frozen = true;
            }
        }

        private void DisplayLoadProfile(string data)
        {
            int index = 0;
            int recordCnt = Convert.ToInt16(data.Substring(2, 2), 16);
            if (recordCnt == 0)
                return;

            int len = 0;

            if (recordCnt > 128)
            {
                len = recordCnt - 128;
                recordCnt = Convert.ToInt16(data.Substring(4, len * 2), 16);
            }            

            dataGridView1.Rows.Clear();
            string subdata = data.Substring(4 + len * 2, data.Length - 4 - len * 2);
            string recordValue = string.Empty;
            int recordLen = subdata.Length / recordCnt;
            for (int i = 0; i < recordCnt; i++)
            {
                recordValue = subdata.Substring(i * recordLen, recordLen);
                recordValue = formatData.GetDetailData_DLMS(recordValue);

                dataGridView1.Rows.Add();
                string[] strArray1 = recordValue.Split(',');

                for (index = 0; index < strArray1.Length + 1; index++)
                {
                    if (index == 0)
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0].Value = (i + 1).ToString();
                    else
                    {
                        if (strArray1[index - 1].Length == 24)
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[index].Value = formatData.FormatDateTime(strArray1[index - 1], true, false);
                        }
                        else
                        {
                            dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[index].Value = GetProfileData(strArray1[index - 1], scales[index - 1], units[index - 1]);
                        }
                    }
                }
                dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[0];
                Application.DoEvents();
            }
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles sysconfig = new IniFiles.IniFiles();
            sysconfig.IniFileName = Application.StartupPath + "\\sys.cfg";
            string commPort = sysconfig.ReadStrValue("COM", "COM", "COM1");
            int com_InterruptTime = Convert.ToInt32(sysconfig.ReadStrValue("COM", "BaudRate", "1200"));

            int communication_SleeppingTimeM = Convert.ToInt32(sysconfig.ReadStrValue("COM", "SleeppingTime", "200"));
            int communication_WaittingTimeM = Convert.ToInt32(sysconfig.ReadStrValue("COM", "WaittingTime", "1500"));

            Protocol.Protocol meteringCommunication = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.SPODES);
            meteringCommunication.RS485 = Convert.ToBoolean(sysconfig.ReadStrValue("COM", "RS485", "False"));

            string meterNoString = string.Empty;
            string priAddress = string.Empty;
            string address = string.Empty;
            string password = string.Empty;
            meterNoString = sysconfig.ReadStrValue("Config", "MeterNo", "");
            priAddress = sysconfig.ReadStrValue("Config", "PriAddr", "32");
            address = sysconfig.ReadStrValue("Config", "MeterAddr", "");
            password = sysconfig.ReadStrValue("Config", "Password", "");

            meteringCommunication.SetCom(commPort, com_InterruptTime);
            meteringCommunication.SetPara(priAddress.PadLeft(2, '0'), address.PadLeft(2, '0'), meterNoString);
            meteringCommunication.Password = password;
            meteringCommunication.HLSkey = null;

            meteringCommunication.SleeppingTime = communication_SleeppingTimeM;
            meteringCommunication.WaittingTime = communication_WaittingTimeM;
            string ret = "";

            dataGridView1.Columns.Clear();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (meteringCommunication.ShakingHand(ref ret) == false)
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + meteringCommunication.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                else
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strCmd = string.Empty;
                string cmdPara = string.Empty;
                string className = string.Empty;
                string obis = string.Empty;

                //读通道及采样周期
                strCmd = "A1";
                DataTable dt = database.GetTable(string.Format("Select * From Command_DLMS_Event Where EventID='{0}'", strCmd));
                className = dt.Rows[0]["ClassID"].ToString();
                obis = dt.Rows[0]["Obis"].ToString();

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                string[] strObis = obis.Split('.');
                obis = "";
                for (int i = 0; i < strObis.Length; i++)
                    obis += Convert.ToByte(strObis[i]).ToString("X2");

                cmdPara = className + obis + "0300";
                meteringCommunication.MeterCmd = cmdPara;
                Application.DoEvents();
                strCmd = meteringCommunication.Read();
                if (strCmd == "" || strCmd == null)
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + meteringCommunication.ReturnErrorInfo + ")\r");
                    return;
                }

                strCmd = formatData.GetDetailData_DLMS(strCmd);

                string[] strArray = strCmd.Split('&');
                CreatLoadCurveGrid(strArray);

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                int colCnt = strArray.Length;
                //读负荷记录
                if (rbAllData.Checked)
                    cmdPara = className + obis + "0200";
                else
                {
                    //起始时间设置
                    //[0]￼        (年的高字节)；￼[1]￼        (年的低字节)；￼[2]￼        (月1-12)；￼[3]￼        (日1-31)；
                    //[4]星期    (1-7，星期一为1，星期日为7)；￼[5]￼    (时0-23)；[6]   (分0-59)；[7]   (秒0-59)；
                    //[8]     百分秒(0-99)；[9]   (-720-720，单位：分)；
                    //[10]   夏令时状态：ON(1)/OFF(0)。
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                    week = week.Replace("00", "07");

                    string timeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "00" + "000000" + "00";
                   
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                    week = week.Replace("00", "07");

                    string timeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "00" + "000000" + "00";

                    string param = "010204020412000809060000010000FF0F02120000090C" + timeFrom + "090C" + timeTo + "0100";

                    cmdPara = className + obis + "0201" + param;
                }
                
                meteringCommunication.MeterCmd = cmdPara;
                Application.DoEvents();
                bool hasRelation = true;
                bool isFirst = false;
                int rtnIndex = 1;

                stop = false;
                while (hasRelation)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }

                    if (rtnIndex == 1)
                        isFirst = false;
                    else
                        isFirst = true;

                    strCmd = meteringCommunication.ReadLoadProfile(ref hasRelation, isFirst);
                    if (strCmd == "" || strCmd == null)
                    {
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + meteringCommunication.ReturnErrorInfo + ")\r");
                        return;
                    }
                    if (strCmd == "0100")
                        return;

                    DisplayLoadProfile_New(strCmd, rtnIndex);
                    rtnIndex++;
                }
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            catch (Exception ex)
            {
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ParseDataError") + ex.Message + "\r");
            }
            finally
            {
                meteringCommunication.ResetMeter();
                meteringCommunication.CloseCom();

                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }


        private void DisplayLoadProfile_New(string data, int index)
        {
            string strValue = "";
            if (index == 1)
            {
                int recordCnt = Convert.ToInt16(data.Substring(2, 2), 16);
                if (recordCnt == 0)
                    return;

                if (recordCnt > 128)
                {
                    int len = recordCnt - 128;
                    data = data.Substring(4 + len * 2);
                }
                else
                {
                    data = data.Substring(4);
                }
            }
            
            strValue = formatData.GetDetailData_DLMS(data);

            string[] strArray = strValue.Split('&');
            for (int i = 0; i < strArray.Length; i++)
            {
                int cnt = dataGridView1.Rows.Count;

                string recordValue = strArray[i];
                string[] strArray1 = recordValue.Split(',');

                string[] columnValue = new string[strArray1.Length + 1];
                for (int index1 = 0; index1 < strArray1.Length + 1; index1++)
                {
                    if (index1 == 0)
                        columnValue[index1] = (cnt + 1).ToString();
                    else
                    {
                        if (strArray1[index1 - 1].Length == 24)
                        {
                            columnValue[index1] = formatData.FormatDateTime(strArray1[index1 - 1], true, false);
                        }
                        else
                        {
                            columnValue[index1] = GetProfileData(strArray1[index1 - 1], scales[index1 - 1], units[index1 - 1]);
                        }
                    }
                }

                dataGridView1.Rows.Add(columnValue);
                dataGridView1.CurrentCell = dataGridView1.Rows[cnt].Cells[0];
            }
        }

        private string GetProfileData(string data, int scaler, string unit)
        {
            string ret = data;
            if (scaler != 0)
            {
                ret = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }

            return ret;
        }

        private void BillingData_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles sysConfig = new IniFiles.IniFiles();
            sysConfig.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(sysConfig, this);

            GetLocalLanguage();
            dtTimeFrom.Value = DateTime.Now.AddDays(-1);
        }

        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadLoadProfile_MD");
            btnReadMeter.Text = lang.GetLanguage("Read");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            gbAll.Text = lang.GetLanguage("TimeRange");
        }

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

        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.lbTo = new System.Windows.Forms.Label();
            this.rbSelectTime = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Location = new System.Drawing.Point(12, 24);
            this.rbAllData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(74, 21);
            this.rbAllData.TabIndex = 106;
            this.rbAllData.Text = "所有数据";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(365, 26);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(20, 17);
            this.lbTo.TabIndex = 109;
            this.lbTo.Text = "到";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Checked = true;
            this.rbSelectTime.Location = new System.Drawing.Point(131, 24);
            this.rbSelectTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(38, 21);
            this.rbSelectTime.TabIndex = 107;
            this.rbSelectTime.TabStop = true;
            this.rbSelectTime.Text = "从";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(953, 55);
            this.panel2.TabIndex = 0;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(400, 23);
            this.dtTimeTo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(160, 23);
            this.dtTimeTo.TabIndex = 127;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(188, 23);
            this.dtTimeFrom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(160, 23);
            this.dtTimeFrom.TabIndex = 126;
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
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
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
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(953, 519);
            this.dataGridView1.TabIndex = 105;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.dtTimeTo);
            this.gbAll.Controls.Add(this.rbAllData);
            this.gbAll.Controls.Add(this.dtTimeFrom);
            this.gbAll.Controls.Add(this.rbSelectTime);
            this.gbAll.Controls.Add(this.lbTo);
            this.gbAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAll.Location = new System.Drawing.Point(0, 55);
            this.gbAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Size = new System.Drawing.Size(953, 60);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(953, 634);
            this.panel1.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 115);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(953, 519);
            this.panel3.TabIndex = 2;
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(130, 11);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 115;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(249, 11);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(113, 37);
            this.btnExport.TabIndex = 114;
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
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // ReadLoadProfile_MD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ReadLoadProfile_MD";
            this.Size = new System.Drawing.Size(953, 634);
            this.Load += new System.EventHandler(this.BillingData_Load);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
