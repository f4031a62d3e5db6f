/*
 * Reads and writes a DLMS meter's basic parameters over a serial port: the meter number, three
 * accumulation modes and, for writing only, an AES-128 key. Each button handler reads port and
 * addressing settings from sys.cfg, builds a new Protocol session and handshakes. It then walks a
 * fixed list of slots, skipping unchecked ones. For each slot it looks up a command row by ID in
 * Command_DLMS, builds the command from ClassID, OBIS and Attribute, and reads or writes it,
 * logging progress to the owning Main_SiglePhaseDlms. The stop flag is cleared at the start of
 * each run and checked before every slot, and the finally block resets the meter and closes the
 * port.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;
using PRIRALIO.Properties;

namespace PRIRALIO.SiglePhaseDlms
{
    public partial class MeterPara : UserControl
    {
        DataTable tabMeterCmdGroup = new System.Data.DataTable();
        /// <summary>
        /// Owner form, held as Form and cast back to Main_SiglePhaseDlms every time a log line is
        /// written.
        /// </summary>
        Form main;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        Language lang = new Language();
        /// <summary>
        /// Cleared at the start of each read or write run and polled before each parameter slot;
        /// when set, the loop returns early and the finally block still resets the meter and closes
        /// the port.
        /// </summary>
        bool stop = false;
        MyDlg dlg = new MyDlg();
        FormatData formatdata = new FormatData();

        /// <summary>
        /// canread and canwrite only set the initial Enabled state of the two buttons; each handler
        /// disables its own button during a run and re-enables it in finally.
        /// </summary>
        public MeterPara(Main_SiglePhaseDlms m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        //全选
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Every visible check box in the group takes ckAll's state, ckAll included; setting a
            // box to the value it already has raises no CheckedChanged, so this does not recurse.
            // Hidden boxes, such as the count-way boxes hidden at load, are left alone.
            foreach (Control ctl in gbMeterPara.Controls)
            {
                CheckBox temp = ctl as CheckBox;
                if (temp != null && temp.Visible)
                    temp.Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Labels and combo items are filled here once per control instance, from the language
        /// table.
        /// </summary>
        private void MeterPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        //加载本地语言
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("BasicParameter");//基本参数
            btnStop.Text = lang.GetLanguage("Stop");//停止
            btnReadMeter.Text = lang.GetLanguage("Read");//读取
            btnWriteMeter.Text = lang.GetLanguage("Write");//写入
            ckAll.Text = lang.GetLanguage("BasicParameter");//基本参数
            ckMeterNumber.Text = lang.GetLanguage("DlmsCmd500000");//表号设置
            ckCountWay_ZXYG.Text = lang.GetLanguage("DlmsCmd500063D");//正向有功累计方式
            ckCountWay_DL.Text = lang.GetLanguage("DlmsCmd500064");//电量累计方式
            ckCountWay_WG.Text = lang.GetLanguage("DlmsCmd500065");//无功累计方式
            ckDigiNums.Text = lang.GetLanguage("DlmsCmd500015");//小数位数
            // Items are appended rather than replaced, so this must run only once; each
            // SelectedIndex = 0 comes after its Adds because selecting index 0 in an empty list
            // throws.
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc1"));//向上计度
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc2"));//双向计度
            cbCountWay_ZXYG.SelectedIndex = 0;
            cbCountWay_DL.Items.Add(lang.GetLanguage("WayDSH"));//断尾
            cbCountWay_DL.Items.Add(lang.GetLanguage("WayJDZ"));//进1
            cbCountWay_DL.SelectedIndex = 0;
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay0"));//一象限
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay1"));//四象限
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay2"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay3"));
            cbCountWay_WG.SelectedIndex = 0;
            // cbDigiNums gets its items from the designer, so index 0 is "8+0".
            cbDigiNums.SelectedIndex = 0;
            lbIRE.Text = lang.GetLanguage("IRE");
            lbERE.Text = lang.GetLanguage("ERE");
            ckAesKey.Text = lang.GetLanguage("AES128Key") + "(" + lang.GetLanguage("WriteOnly") + ")";//AES128密钥
            lbPwdInfo.Text = lang.GetLanguage("Need16Password");//必须16位字符串
            cbMeterType.SelectedIndex = 0;
            ckMeterType.Text = lang.GetLanguage("DlmsCmd500074");//电表类型

            // When login is verified by key, the three accumulation-mode rows are hidden; ckAll
            // then skips them, so they stay unchecked and both loops pass over those slots.
            if (Login.bVerifyByKey)
            {
                ckCountWay_DL.Visible = false;
                ckCountWay_WG.Visible = false;
                ckCountWay_ZXYG.Visible = false;
                cbCountWay_DL.Visible = false;
                cbCountWay_WG.Visible = false;
                cbCountWay_ZXYG.Visible = false;
            }
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// No key filtering is done here, so any characters up to the box's MaxLength of 10 can be
        /// typed.
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        //读取基本参数
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Settings come from sys.cfg beside the executable, defaulting to COM1 at 1200 baud;
            // numeric entries are parsed before the try block, so a malformed value throws before
            // the cursor or button changes.
            IniFiles.IniFiles ifs = new IniFiles.IniFiles();
            ifs.IniFileName = Application.StartupPath + @"\sys.cfg";
            string com = ifs.ReadStrValue("COM", "COM", "COM1");
            int btl = Convert.ToInt32(ifs.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ifs.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ifs.ReadStrValue("COM", "WaittingTime", "1500"));
            uint readLoopNums = Convert.ToUInt32(ifs.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ifs.ReadStrValue("COM", "RS485", "False"));


            string meterNo = ifs.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ifs.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ifs.ReadStrValue("Config", "MeterAddr", "");
            string password = ifs.ReadStrValue("Config", "Password", "");

            pro.SetCom(com, btl);
            // Both addresses are left-padded to two characters, e.g. "5" becomes "05" and an empty
            // MeterAddr becomes "00".
            pro.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            pro.Password = password;
            pro.EK = null;
            pro.SleeppingTime = sleeptime;
            pro.WaittingTime = waitTime;

            string errCode = "";
            FormatData formatdata = new FormatData();

            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // The button stays disabled for the run, so it cannot be clicked again while
                // DoEvents processes input between slots.
                btnReadMeter.Enabled = false;
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, errCode holds a language key for the error dialog, and no item is
                // attempted.
                if (!pro.ShakingHand(ref errCode))
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errCode));
                    return;
                }
                else
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string cmd = string.Empty;
                string data = string.Empty;
                // Four slots in a fixed order: 0 meter number, 1 forward active mode, 2 reactive
                // mode, 3 energy mode. The case labels are not in numeric order, but each index
                // maps to exactly one check box, and an unchecked slot moves on before any lookup.
                for (int i = 0; i < 4; i++)
                {
                    // The handler runs on the UI thread, so this lets the form repaint and handle
                    // input between slots.
                    Application.DoEvents();
                    if (stop)
                        return;
                    int ID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked) continue;
                            ID = 500000;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked) continue;
                            ID = 500063;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            break;
                        case 3:
                            if (!ckCountWay_DL.Checked) continue;
                            ID = 500064;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            break;
                        case 2:
                            if (!ckCountWay_WG.Checked) continue;
                            ID = 500065;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            break;
                        default:
                            break;
                    }

                    // If no row has this CmdID, the slot is skipped and nothing is logged after
                    // its name.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, ID);
                    DataTable dtCmd = database.GetTable(sql);
                    if (dtCmd.Rows.Count == 0)
                        continue;

                    string scale_unit = "";
                    int scale = 0;
                    sql = dtCmd.Rows[0]["Obis"].ToString();
                    int MCmdID = Convert.ToInt32(dtCmd.Rows[0]["CmdID"].ToString());
                    sql = formatdata.OBISToString(sql);
                    // The command is the ClassID, the OBIS converted by OBISToString and the
                    // Attribute, concatenated in that order.
                    cmd = dtCmd.Rows[0]["ClassID"].ToString() + sql + dtCmd.Rows[0]["Attribute"].ToString();
                    // The scaler and unit start from the table's values and are replaced below for
                    // register classes.
                    scale = Convert.ToInt16(dtCmd.Rows[0]["scaler"].ToString());
                    scale_unit = dtCmd.Rows[0]["DataUnits"].ToString();
                    string classid = dtCmd.Rows[0]["ClassID"].ToString();
                    // For DLMS classes 3 and 4, attribute 2 holds the value, so attribute 3
                    // (scaler_unit) is read first. The parsed result is split on a comma: for
                    // "-2,30", scale becomes -2 and the unit text comes from code 30.
                    if ((classid == "0003" || classid == "0004") && dtCmd.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string mulitCmd = dtCmd.Rows[0]["ClassID"].ToString() + sql + "0300";
                        pro.MeterCmd = mulitCmd;
                        sql = pro.Read();
                        if (sql == "" || sql == null)
                        {
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                            // A failed scaler read skips the whole slot, so the value itself is
                            // not read.
                            continue;
                        }
                        sql = formatdata.GetDetailData_DLMS(sql);
                        string[] item = sql.Split(',');
                        scale = Convert.ToInt16(item[0]);
                        scale_unit = formatdata.GetDlmsUnit(Convert.ToByte(item[1]));
                    }

                    pro.MeterCmd = cmd;
                    sql = pro.Read();
                    if (sql == "" || sql == null)
                    {
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    switch (i)
                    {
                        case 0:
                            // The meter number is formatted through its command ID with the scaler
                            // and unit found above.
                            txtMeterNo.Text = formatdata.GetDetailDataWithScalerAndUnit(MCmdID, sql, scale, scale_unit);
                            break;
                        case 1:
                            // The fourth character of the reply is taken as the combo index, e.g.
                            // "xxx1" selects item 1; a digit past the end of the list throws, and
                            // finally still runs.
                            cbCountWay_ZXYG.SelectedIndex = Convert.ToInt16(sql.Substring(3, 1));
                            break;
                        case 3:
                            cbCountWay_DL.SelectedIndex = Convert.ToInt16(sql.Substring(3, 1));
                            break;
                        case 2:
                            // The reactive-mode digit maps 0→0, 1→1, 5→2 and 7→3 onto the combo;
                            // any other digit leaves the selection unchanged.
                            int temp = Convert.ToInt16(sql.Substring(3, 1));
                            if (temp == 0) cbCountWay_WG.SelectedIndex = 0;
                            else if (temp == 1) cbCountWay_WG.SelectedIndex = 1;
                            else if (temp == 5) cbCountWay_WG.SelectedIndex = 2;
                            else if (temp == 7) cbCountWay_WG.SelectedIndex = 3;
                            break;
                        default:
                            break;
                    }
                }
            }
            finally
            {
                // This runs after success, a failed handshake, a stop or an exception, so the
                // meter session is reset and the port closed before the button is enabled again.
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        //写基本参数
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The AES key is checked before any port setup and must be exactly 16 characters; the
            // text box's MaxLength of 16 already caps it from above.
            if (ckAesKey.Checked)
            {
                if (txtAesKey.Text.Length != 16)
                {
                    dlg.ErrorDlg("Need16Password");//"请输入16位长!";
                    return;
                }
            }
            IniFiles.IniFiles ifs = new IniFiles.IniFiles();
            ifs.IniFileName = Application.StartupPath + @"\sys.cfg";
            string com = ifs.ReadStrValue("COM", "COM", "COM1");
            int btl = Convert.ToInt32(ifs.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ifs.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ifs.ReadStrValue("COM", "WaittingTime", "1500"));
            uint readLoopNums = Convert.ToUInt32(ifs.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ifs.ReadStrValue("COM", "RS485", "False"));

            string meterNo = ifs.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ifs.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ifs.ReadStrValue("Config", "MeterAddr", "");
            string password = ifs.ReadStrValue("Config", "Password", "");

            pro.SetCom(com, btl);
            pro.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            pro.Password = password;
            pro.EK = null;
            pro.SleeppingTime = sleeptime;
            pro.WaittingTime = waitTime;

            string errCode = "";
            FormatData formatdata = new FormatData();

            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!pro.ShakingHand(ref errCode))
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errCode));
                    return;
                }
                else
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string cmd = string.Empty;
                string data = string.Empty;
                string dataToWrite = string.Empty;
                // Five slots: 0 meter number, 1 forward active mode, 2 energy mode, 3 reactive
                // mode, 4 AES key. Slots 2 and 3 are in the opposite order from the read loop, but
                // each uses the same command ID as it does there.
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    int ID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked) continue;
                            ID = 500000;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            // Clicking the button moves focus off txtMeterNo, so its Leave handler
                            // has normally padded the text to eight characters before it is read
                            // here.
                            dataToWrite = formatdata.AscToStrHex(txtMeterNo.Text);
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked) continue;
                            ID = 500063;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            // The mode is written as the combo index in text, e.g. index 1 gives
                            // "1".
                            dataToWrite = cbCountWay_ZXYG.SelectedIndex.ToString();
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked) continue;
                            ID = 500064;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            dataToWrite = cbCountWay_DL.SelectedIndex.ToString();
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked) continue;
                            ID = 500065;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            // This reverses the read mapping: index 2 writes "5" and index 3
                            // writes "7".
                            if (cbCountWay_WG.SelectedIndex == 0) dataToWrite = "0";
                            else if (cbCountWay_WG.SelectedIndex == 1) dataToWrite = "1";
                            else if (cbCountWay_WG.SelectedIndex == 2) dataToWrite = "5";
                            else if (cbCountWay_WG.SelectedIndex == 3) dataToWrite = "7";
                            break;
                        case 4:
                            if (!ckAesKey.Checked) continue;
                            ID = 512007;
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckAesKey.Text + "......");
                            dataToWrite = formatdata.AscToStrHex(txtAesKey.Text);
                            break;
                        default:
                            break;
                    }

                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, ID);
                    DataTable dtCmd = database.GetTable(sql);
                    if (dtCmd.Rows.Count == 0)
                        continue;

                    // The row's DataType tells PackDlmsFormatData how to encode dataToWrite.
                    int dataType = Convert.ToInt16(dtCmd.Rows[0]["DataType"].ToString());

                    sql = dtCmd.Rows[0]["Obis"].ToString();
                    sql = formatdata.OBISToString(sql);
                    cmd = dtCmd.Rows[0]["ClassID"].ToString() + sql + dtCmd.Rows[0]["Attribute"].ToString();
                    // Write_YN from the command row is copied into WriteOrAction before Write is
                    // called.
                    pro.WriteOrAction = Convert.ToInt16(dtCmd.Rows[0]["Write_YN"].ToString());
                    pro.MeterCmd = cmd;
                    pro.WriteData = formatdata.PackDlmsFormatData(dataToWrite, dataType);

                    // A failed write is logged, and the loop carries on with the next slot.
                    bool iscmd = pro.Write();
                    if (!iscmd)
                    {
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    }
                    else
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                //电能表运营商编号
                string operatorCode = ifs.ReadStrValue("Config", "Operator", "");
                // The operator code from sys.cfg is written after the slots on every successful
                // handshake, whatever is checked, using WriteOrAction 1 and data type 9; its
                // result is not logged.
                pro.WriteOrAction = 1;
                pro.MeterCmd = "0001" + formatdata.OBISToString("0.0.96.1.3.255") + "0200";
                pro.WriteData = formatdata.PackDlmsFormatData(formatdata.AscToStrHex(operatorCode), 9);
                bool bll = pro.Write();
            }
            finally
            {
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            // Left-pads with zeros to eight characters, e.g. "123" becomes "00000123"; text of
            // eight or more characters is left unchanged.
            txtMeterNo.Text = txtMeterNo.Text.PadLeft(8, '0');
        }

        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }
    }
}
