/*
 * Reads and writes a meter's relay settings over a DLMS serial link, and exports the same write
 * commands to a config file. Each of the read and write handlers loads port and address settings
 * from sys.cfg, configures a Protocol object, shakes hands, then walks a fixed list of items,
 * skipping those whose checkbox is cleared. For each item it looks up the Command_DLMS row by
 * CmdID and joins ClassID, converted OBIS and Attribute into the meter command. Read replies fill
 * the read-only text boxes or the mode combo; writes pack the chosen value by the row's DataType.
 * The Load handler must fill the mode combo's seven entries before any read sets its index.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.Dutch
{
    public partial class RelayControl : UserControl
    {
        /// <summary>
        /// Owning Main_Dutch form, stored as Form and cast back for every log call; the constructor
        /// only accepts Main_Dutch, so those casts hold.
        /// </summary>
        Form main;
        /// <summary>
        /// Supplies every visible caption and log text by key.
        /// </summary>
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        private bool stop = false;
        /// <summary>
        /// Source of the Command_DLMS rows that map each CmdID to class, OBIS, attribute, scaler,
        /// units and data type.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind); 
        /// <summary>
        /// The canread and canwrite flags decide whether the read and write buttons can be clicked
        /// at all; export is always enabled.
        /// </summary>
        public RelayControl(Main_Dutch m, bool canread, bool canwrite)
        {
            this.InitializeComponent();
            this.main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        #region 公共函数
        /// <summary>
        /// 取得界面提示
        /// </summary>
        private void GetLocalLanguage()
        {
            // The same translated title is used for ckAll and as the export file's header line.
            this.Text = lang.GetLanguage("RelayControl");
            this.ckAll.Text = lang.GetLanguage("RelayControl");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            
            // The two state items carry a read-only suffix because only the read handler uses
            // them; the write and export loops never look at them.
            this.ckRelayCurrentState.Text = lang.GetLanguage("DlmsCmd500075")+"(" + lang.GetLanguage("ReadOnly") + ")";
            this.ckRelayControlState.Text = lang.GetLanguage("DlmsCmd500076") + "(" + lang.GetLanguage("ReadOnly") + ")";
            this.ckRelayMode.Text = lang.GetLanguage("DlmsCmd500077");
            this.rbConnect.Text = lang.GetLanguage("DlmsCmd500079");
            this.rbDisConnect.Text = lang.GetLanguage("DlmsCmd500078");
            
            // The relay action item is write-only: it appears in the write and export loops but
            // not in the read loop.
            this.ckRelayAction.Text = lang.GetLanguage("OperaterRelay")+"(" + lang.GetLanguage("WriteOnly") + ")";

            // Adds RelayMode0 to RelayMode6, so combo index 0 to 6 is the mode value itself; the
            // read handler sets SelectedIndex from the meter reply and the write handler sends
            // SelectedIndex back.
            for (int i = 0; i < 7; i++) this.cbRelayMode.Items.Add(lang.GetLanguage("RelayMode" + i.ToString()));
            // Starting at index 0 gives the write and export handlers a valid mode value even if
            // nothing was read.
            this.cbRelayMode.SelectedIndex = 0;
            
        }
        #endregion
        #region 窗体初始化
        /// <summary>
        /// 装载
        /// </summary>
        private void BillingParameter_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // Connect is the default relay action, so the write handler picks 500079 unless the
            // user chooses disconnect.
            rbConnect.Checked = true;
        }
        #endregion
        #region 全选按钮事件
        /// <summary>
        /// Only direct children of gbMeterPara are visited, which includes ckRelayAction and ckAll
        /// itself; assigning ckAll its own value changes nothing and does not raise the event
        /// again.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control ctl in gbMeterPara.Controls)
            {
                CheckBox ck = ctl as CheckBox;
                if (ck != null && ck.Visible) ck.Checked = ckAll.Checked;
            }

        }
        #endregion
        #region 抄表
        /// <summary>
        /// 读表，用于读取表上非存储定量数据
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region 读取SYS.CFG的参数
            // All settings come from sys.cfg in the startup folder; a non-numeric value makes
            // Convert throw here, before the try block and before any port is opened.
            IniFiles.IniFiles SysCfg = new IniFiles.IniFiles();
            SysCfg.IniFileName = Application.StartupPath + "\\sys.cfg";
            //Com口
            string comNum = SysCfg.ReadStrValue("COM", "COM", "COM1");
            //波特率
            int BaudRate = Convert.ToInt32(SysCfg.ReadStrValue("COM", "BaudRate", "1200"));
            //睡眠时间
            int SleeppingTime = Convert.ToInt32(SysCfg.ReadStrValue("COM", "SleeppingTime", "200"));
            //等待时间
            int WaittingTime = Convert.ToInt32(SysCfg.ReadStrValue("COM", "WaittingTime", "1500"));
            //循环次数
            uint loopNums = Convert.ToUInt32(SysCfg.ReadStrValue("Config", "LoopNums", "1"));
            #endregion
            // Cleared at the start of each run; the loop tests it before each item.
            stop = false;  //允许中断
            //实例化抄表类
            Protocol.Protocol api = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            api.RS485 = Convert.ToBoolean(SysCfg.ReadStrValue("COM", "RS485", "False"));

            // MeterNo, MeterAddr and Password default to empty strings when sys.cfg lacks them.
            string MeterNo = SysCfg.ReadStrValue("Config", "MeterNo", "");  //表号
            string PriAddr = SysCfg.ReadStrValue("Config", "PriAddr", "17");       //上级地址
            string MeterAddr = SysCfg.ReadStrValue("Config", "MeterAddr", "");  //表地址
            string Password = SysCfg.ReadStrValue("Config", "Password", "");    //密码

            // The address strings are left-padded to two characters below, so "5" becomes "05" and
            // the default "17" is unchanged.
            api.SetCom(comNum, BaudRate);
            //以下为电能表方式读取数据方式
            api.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            api.Password = Password;
            api.EK = null;//不应答
            api.SleeppingTime = SleeppingTime;
            api.WaittingTime = WaittingTime;
            string TxData = ""; //串口数据
            FormatData format = new FormatData();
            // The finally block resets the meter, closes the port and re-enables the button on
            // every exit path, including the early return after a failed handshake.
            try
            {
                btnReadMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure TxData is passed to GetLanguage as a key, so the dialog shows the
                // translated text for whatever ShakingHand put there.
                if (!api.ShakingHand(ref TxData))
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + api.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(TxData));
                    return;
                }
                else ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string CmdSql = string.Empty;
                string MeterCmd = string.Empty;
                //循环抄取
                for (int i = 0; i < 3; i++)
                {
                    // Lets the UI repaint and process input between meter exchanges, since the
                    // whole run happens on the UI thread.
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;
                    // Index 0 reads 500075 (current state), 1 reads 500076 (control state), 2
                    // reads 500077 (mode); continue inside a switch case moves on to the next loop
                    // index, so unchecked items are skipped.
                    switch (i)
                    {
                        case 0:
                            if (this.ckRelayCurrentState.Checked == false) continue;
                            CmdID = 500075;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckRelayCurrentState.Text + "......");
                            break;
                        case 1:
                            if (this.ckRelayControlState.Checked == false) continue;
                            CmdID = 500076;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckRelayControlState.Text + "......");
                            break;
                        case 2:
                            if (this.ckRelayMode.Checked == false) continue;
                            CmdID = 500077;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckRelayMode.Text + "......");
                            break;
                    }
                    //读取Command_DLMS
                    CmdSql = "Select * From Command_DLMS Where CmdID={0}";
                    CmdSql = string.Format(CmdSql, CmdID);
                    DataTable table = database.GetTable(CmdSql);
                    // With no matching row the item is skipped, leaving its progress text in the
                    // log with no Success or Failure after it.
                    if (table.Rows.Count == 0) continue;

                    string DataUnits ="";
                    int Scaler = 0;

                    CmdSql = table.Rows[0]["Obis"].ToString();  //obis
                    int TmpCmdID = Convert.ToInt32(table.Rows[0]["CmdID"].ToString());
                    CmdSql = format.OBISToString(CmdSql);
                    // The meter command is ClassID, then the converted OBIS, then Attribute,
                    // concatenated as strings.
                    MeterCmd = table.Rows[0]["ClassID"].ToString() + CmdSql + table.Rows[0]["Attribute"].ToString();
                    // Scaler and units from the table are only defaults; the branch below replaces
                    // them with values read from the meter.
                    Scaler = Convert.ToInt16(table.Rows[0]["scaler"].ToString());  //小数位数
                    DataUnits = table.Rows[0]["DataUnits"].ToString();  //单位
                    //先判断是否有最大需量，最后是最大需量的情况，需要读scale unit
                    string strClass = table.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 with attribute 0200, attribute 0300 of the same
                    // object is read first to get the scaler and unit that apply to the value.
                    if ((strClass == "0003" || strClass == "0004") && table.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string scaler_cmd = table.Rows[0]["ClassID"].ToString() + CmdSql + "0300";
                        api.MeterCmd = scaler_cmd;
                        CmdSql = api.Read();
                        if (CmdSql == "" || CmdSql == null)
                        {
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + api.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        CmdSql = format.GetDetailData_DLMS(CmdSql);
                        //解析scaler unit
                        string[] tmparray = CmdSql.Split(new char[] { ',' });
                        Scaler = Convert.ToInt16(tmparray[0]);
                        DataUnits = format.GetDlmsUnit(Convert.ToByte(tmparray[1]));
                    }
                    //读取数据
                    api.MeterCmd = MeterCmd;
                    // The main value read reuses MeterCmd built from the table, not the 0300
                    // command set above.
                    CmdSql = api.Read();
                    if (CmdSql == "" || CmdSql == null)
                    {
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + api.ReturnErrorInfo + ")\r");
                        continue;
                    }

                    //根据CmdSql解析数据
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    switch (i)
                    {
                        case 0:  //继电器当前状态
                            // The two state boxes show the reply formatted by CmdID with the
                            // scaler and units chosen above.
                            this.txtRelayCurrentState.Text = format.GetDetailDataWithScalerAndUnit(TmpCmdID, CmdSql, Scaler, DataUnits);
                            break;
                        case 1: //继电器控制状态
                            this.txtRelayControlState.Text = format.GetDetailDataWithScalerAndUnit(TmpCmdID, CmdSql, Scaler, DataUnits);
                            break;
                        case 2: //继电器控制模式
                            // The first three characters of the reply are dropped and the rest is
                            // parsed as a byte used as combo index; a value above 6 makes
                            // SelectedIndex throw, which still runs the finally block.
                            byte CM = Convert.ToByte(CmdSql.Substring(3));
                            this.cbRelayMode.SelectedIndex = CM;
                            break;
                    }
                }//END FOR 3个数据
            }//END try
            finally
            {
                // Reset and close run even when the loop returned early because stop was set.
                api.ResetMeter();       //主要复位
                api.CloseCom();     //关闭串口
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

        }//END 函数


        #endregion 抄表
        #region 编程
        /// <summary>
        /// 编程，用于修改表数据
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            #region 读取SYS.CFG的参数
            IniFiles.IniFiles SysCfg = new IniFiles.IniFiles();
            SysCfg.IniFileName = Application.StartupPath + "\\sys.cfg";
            //Com口
            string comNum = SysCfg.ReadStrValue("COM", "COM", "COM1");
            //波特率
            int BaudRate = Convert.ToInt32(SysCfg.ReadStrValue("COM", "BaudRate", "1200"));
            //睡眠时间
            int SleeppingTime = Convert.ToInt32(SysCfg.ReadStrValue("COM", "SleeppingTime", "200"));
            //等待时间
            int WaittingTime = Convert.ToInt32(SysCfg.ReadStrValue("COM", "WaittingTime", "1500"));
            //循环次数
            uint loopNums = Convert.ToUInt32(SysCfg.ReadStrValue("Config", "LoopNums", "1"));
            #endregion
            // The write handler repeats the read handler's setup; only the item loop and the final
            // operator write differ.
            stop = false;  //允许中断
            //实例化抄表类
            Protocol.Protocol api = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            api.RS485 = Convert.ToBoolean(SysCfg.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = SysCfg.ReadStrValue("Config", "MeterNo", "");  //表号
            string PriAddr = SysCfg.ReadStrValue("Config", "PriAddr", "17");       //上级地址
            string MeterAddr = SysCfg.ReadStrValue("Config", "MeterAddr", "");  //表地址
            string Password = SysCfg.ReadStrValue("Config", "Password", "");    //密码

            api.SetCom(comNum, BaudRate);
            //以下为电能表方式读取数据方式
            api.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            api.Password = Password;
            api.EK = null;//不应答
            api.SleeppingTime = SleeppingTime;
            api.WaittingTime = WaittingTime;
            string TxData = ""; //串口数据
            FormatData format = new FormatData();
            
            try
            {
                btnWriteMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!api.ShakingHand(ref TxData))
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + api.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(TxData));
                    return;
                }
                else ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //循环抄取
                string CmdSql = string.Empty;
                string MeterCmd = string.Empty;
                string WriteData = string.Empty;
                string Staff;
                bool result;
                //修改数据标识
                for (int i = 0; i < 2; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;
                    // Index 0 writes the mode as the combo index in decimal text; index 1 performs
                    // the relay action, where the radio buttons pick 500079 for connect or 500078
                    // otherwise, always with data "00".
                    switch (i)
                    {
                        
                        case 0:
                            if (this.ckRelayMode.Checked == false) continue;
                            CmdID = 500077;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckRelayMode.Text + "......");
                            WriteData = cbRelayMode.SelectedIndex.ToString();
                            break;
                        case 1:
                            if (this.ckRelayAction.Checked == false) continue;
                            if(this.rbConnect.Checked)
                                CmdID = 500079;
                            else
                                CmdID = 500078;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd" + CmdID.ToString()) + "......");
                            WriteData = "00";
                            break;
                    }
                    //读取Command_DLMS
                    CmdSql = "Select * From Command_DLMS Where CmdID={0}";
                    CmdSql = string.Format(CmdSql, CmdID);
                    DataTable table = database.GetTable(CmdSql);
                    if (table.Rows.Count == 0) continue;

                    // DataType from the row tells PackDlmsFormatData how to encode WriteData for
                    // this item.
                    int DataType = Convert.ToInt16(table.Rows[0]["DataType"].ToString());
                    CmdSql = table.Rows[0]["Obis"].ToString();  
                    CmdSql = format.OBISToString(CmdSql);
                    MeterCmd = table.Rows[0]["ClassID"].ToString() + CmdSql + table.Rows[0]["Attribute"].ToString();
                    // Set from each item's row, so every iteration overrides the previous item's
                    // setting.
                    api.WriteOrAction = Convert.ToInt16(table.Rows[0]["Write_YN"].ToString());  //0修改，1动作
                    api.MeterCmd = MeterCmd;

                    api.WriteData = format.PackDlmsFormatData(WriteData, DataType);
                    //修改表上数据
                    result = api.Write();
                    // A failed write is logged and the loop carries on with the next item instead
                    // of stopping.
                    if (!result)
                    {
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + api.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");                   
                }//END FOR 2个数据
                // After the loop, whatever the item results and even when no item was checked, the
                // Operator name from sys.cfg is converted to hex and written to object
                // 0.0.96.1.3.255, attribute 0200, class 0001, packed as type 9; its outcome is not
                // logged.
                Staff = SysCfg.ReadStrValue("Config", "Operator", "");
                api.WriteOrAction = 1;
                api.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                api.WriteData = format.PackDlmsFormatData(format.AscToStrHex(Staff), 9);
                result = api.Write();
            }//END try
            finally
            {
                api.ResetMeter();       //主要复位
                api.CloseCom();     //关闭串口
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
            
        }//END 函数
        #endregion 编程

        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }
        #region 导出配置
        /// <summary>
        /// Builds the same commands as the write handler without opening a port, and saves them as
        /// text lines through CfgFile.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                ArrayList list = new ArrayList();
                //读取界面上修改数据标识
                string CmdSql = string.Empty;
                string MeterCmd = string.Empty;
                string WriteData = string.Empty;
                // First line is "#" followed by the control's translated title.
                list.Add("#" + this.Text);
                // Item selection mirrors the write handler: mode 500077 from the combo index, then
                // relay action 500078 or 500079 with data "00".
                for (int i = 0; i < 2; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (this.ckRelayMode.Checked == false) continue;
                            CmdID = 500077;
                            WriteData = cbRelayMode.SelectedIndex.ToString();
                            break;
                        case 1:
                            if (this.ckRelayAction.Checked == false) continue;
                            if (this.rbConnect.Checked)
                                CmdID = 500079;
                            else
                                CmdID = 500078;
                            WriteData = "00";
                            break;
                    }
                    //读取Command_DLMS
                    CmdSql = "Select * From Command_DLMS Where CmdID={0}";
                    CmdSql = string.Format(CmdSql, CmdID);
                    DataTable table = database.GetTable(CmdSql);
                    // An item with no Command_DLMS row is left out of the file without notice.
                    if (table.Rows.Count == 0) continue;

                    int DataType = Convert.ToInt16(table.Rows[0]["DataType"].ToString());
                    CmdSql = table.Rows[0]["Obis"].ToString();
                    CmdSql = format.OBISToString(CmdSql);
                    MeterCmd = table.Rows[0]["ClassID"].ToString() + CmdSql + table.Rows[0]["Attribute"].ToString();

                    // Data is packed exactly as the write handler packs it, so each saved line
                    // holds the same bytes that would be written.
                    WriteData = format.PackDlmsFormatData(WriteData, DataType);
                    //储存命令格式#*类标识+Obis+属性*数据
                    list.Add("#*" + MeterCmd + "*" + WriteData);
                }//END FOR 2个数据

                // The list holds only the header when neither writable item is checked, and that
                // is still saved.
                CfgFile file = new CfgFile();
                file.Save(list);
            }//END try
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        #endregion 
    }//END CLASS
}//END NAMESPACE
