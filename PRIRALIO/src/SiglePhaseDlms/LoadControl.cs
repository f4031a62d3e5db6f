/*
 * Lets the user choose the normal and emergency capacity-control settings (enable flag, demand
 * limit in kW, open time in minutes, contactor counts), then read them from a meter, write them to
 * it, or export them to a config file. The read and write handlers take serial and address
 * settings from sys.cfg, open a DLMS `Protocol`, handshake, and then run a fixed item loop. Each
 * checked item's CmdID is looked up in the Command_DLMS table and turned into a class + OBIS +
 * attribute command. Replies are decoded into the controls, and writes pack control values by the
 * row's DataType. The export handler builds the same packed values without touching the meter. The
 * checkboxes, the `stop` flag and the database tool are shared by all three handlers. The Load
 * handler must run first, because it fills the two enable combo boxes whose indexes are read and
 * written.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO.Ports;

namespace PRIRALIO.SiglePhaseDlms
{
    public partial class LoadControl : UserControl
    {        
        #region 变量

        /// <summary>
        /// Held as a `Form` but cast to `Main_SiglePhaseDlms` at every log call. The constructor
        /// only accepts that type, so those casts succeed.
        /// </summary>
        private Form main = null;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked between loop items by the read, write and export handlers, each of which clears
        /// it first. When it is true, the current loop ends before its next item.
        /// </summary>
        private Boolean stop = false;
        /// <summary>
        /// Looks up Command_DLMS rows by CmdID. A missing row makes any handler skip that item
        /// without logging anything.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        #endregion

        /// <summary>
        /// `canread` and `canwrite` set the initial enabled state of the read and write buttons.
        /// Each handler's `finally` block sets its own button back to enabled when it finishes.
        /// </summary>
        public LoadControl(Main_SiglePhaseDlms m,Boolean canread,Boolean canwrite)
        {
            this.InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Translation runs here and not in the constructor, so the combo boxes are filled only
        /// once the control loads.
        /// </summary>
        private void LoadControl_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
        }

        #region 系统基本函数

        /// <summary>
        /// Replaces the designer texts with translated ones. The suffixes S, T2, n2 (emergency) and
        /// Y, T1, n1 (normal) tag each parameter. The function is not idempotent: each call adds
        /// two more items to both combo boxes.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = this.lang.GetLanguage("DSM");
            this.btnStop.Text = this.lang.GetLanguage("Stop");
            this.btnReadMeter.Text = this.lang.GetLanguage("Read");
            this.btnWriteMeter.Text = this.lang.GetLanguage("Write");

            this.ckAll.Text = this.lang.GetLanguage("DSM");
            this.gbNomal.Text = this.lang.GetLanguage("NormalDSM");
            this.gbEmergency.Text = this.lang.GetLanguage("EmergencyDSM");

            this.ckEmergencyControl.Text = this.lang.GetLanguage("DSMControl");
            this.ckEmergencyLimitValue.Text = this.lang.GetLanguage("DemandLimitation")+"(S)";
            this.ckEmergencyTime.Text = this.lang.GetLanguage("TimeIntervalOfContactorOpened")+"(T2)";
            this.ckEmergencyCutTimes.Text = this.lang.GetLanguage("NumberOfContactor")+"(n2)";

            this.ckNormalControl.Text = this.lang.GetLanguage("DSMControl");
            this.ckNomalLimitValue.Text = this.lang.GetLanguage("DemandLimitation")+"(Y)";
            this.ckNomalTime.Text = this.lang.GetLanguage("TimeIntervalOfContactorOpened")+"(T1)";
            this.ckNomalCutTimes.Text = this.lang.GetLanguage("NumberOfContactor")+"(n1)";

            this.ckEmergencyCutTimes_Remain.Text = this.lang.GetLanguage("NumberOfContactorRemain") + "(" + this.lang.GetLanguage("ReadOnly") + ")";
            this.ckNomalCutTimes_Remain.Text = this.lang.GetLanguage("NumberOfContactorRemain") + "(" + this.lang.GetLanguage("ReadOnly") + ")";

            // Item order matters: index 0 is the disable entry and index 1 the enable entry. The
            // selected index is itself the value written to the meter, and a read reply is stored
            // back as the index.
            this.cbNomalEnable.Items.Add(this.lang.GetLanguage("Disnable"));
            this.cbNomalEnable.Items.Add(this.lang.GetLanguage("Enable"));
            this.cbNomalEnable.SelectedIndex = 0;

            this.cbEmergencyEnable.Items.Add(this.lang.GetLanguage("Disnable"));
            this.cbEmergencyEnable.Items.Add(this.lang.GetLanguage("Enable"));
            this.cbEmergencyEnable.SelectedIndex = 0;
        }
        #endregion

        #region 系统控件事件函数

        /// <summary>
        /// Sets all ten item checkboxes from the master box. This includes the two remaining-count
        /// boxes, which only the read handler uses.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            this.ckEmergencyControl.Checked = this.ckAll.Checked;
            this.ckEmergencyLimitValue.Checked = this.ckAll.Checked;
            this.ckEmergencyTime.Checked = this.ckAll.Checked;
            this.ckEmergencyCutTimes.Checked = this.ckAll.Checked;
            this.ckNormalControl.Checked = this.ckAll.Checked;
            this.ckNomalLimitValue.Checked = this.ckAll.Checked;
            this.ckNomalTime.Checked = this.ckAll.Checked;
            this.ckNomalCutTimes.Checked = this.ckAll.Checked;

            this.ckEmergencyCutTimes_Remain.Checked = this.ckAll.Checked;
            this.ckNomalCutTimes_Remain.Checked = this.ckAll.Checked;
        }

        /// <summary>
        /// Read meter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Every setting comes from sys.cfg next to the executable, with defaults used for
            // missing keys: COM1, 1200 baud, 200 and 1500 for the sleep and wait times. A value
            // that is not numeric makes `Convert` throw here, before the port or handshake is
            // touched.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int speed = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopTime = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            this.stop = false;
            // A new DLMS protocol object is built per click. It is configured fully, port,
            // addresses, password and timings, before the handshake inside the try block.
            Protocol.Protocol com_Protocol_Interface = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            com_Protocol_Interface.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            com_Protocol_Interface.SetCom(com, speed);
            // Both addresses are padded to at least two characters. A PriAddr of "5" becomes "05",
            // the default "17" is unchanged, and an empty MeterAddr becomes "00".
            com_Protocol_Interface.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);//设置参数
            com_Protocol_Interface.Password = password;
            com_Protocol_Interface.EK = null;
            com_Protocol_Interface.SleeppingTime = sleepTime;
            com_Protocol_Interface.WaittingTime = waitTime;
            string HandMsg = "";
            FormatData format = new FormatData();
            // There is no catch block. An exception from the protocol, database or conversions
            // passes to the caller, but the `finally` block still resets the meter, closes the
            // port and restores the cursor and button.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the error is logged in red and a dialog shows the
                // translated handshake message. The method then returns, and `finally` still
                // closes the port.
                if (!com_Protocol_Interface.ShakingHand(ref HandMsg))
                {
                    ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Red, this.lang.GetLanguage("Failure") + "(" + com_Protocol_Interface.ReturnErrorInfo + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(HandMsg));
                    return;
                }
                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string Cmd = string.Empty;
                string meterCmd = string.Empty;
                int CmdID = 0;

                // Ten read slots in a fixed order. Slots 0–4 are the normal group (enable, limit,
                // time, preset count, remaining count) and 5–9 the emergency group in the same
                // order. This index mapping differs from the eight-slot write and export loops,
                // which have no remaining-count slots.
                for (int i = 0; i < 10; i++)
                {
                    // Lets the UI process pending messages, such as log repaints or clicks,
                    // between meter transactions, so `stop` can change before the next item.
                    Application.DoEvents();
                    if (this.stop) return;

                    int readType = 0;
                    switch (i)
                    {
                        case 0:
                            // `continue` inside this switch continues the enclosing for loop. An
                            // unchecked item is therefore skipped with no log line and no database
                            // query.
                            if (!this.ckNormalControl.Checked) continue;
                            readType = 511000;//正常容量控功能
                            ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511000") + "......");
                            break;
                        case 1:
                            if (!this.ckNomalLimitValue.Checked) continue;
                            readType = 511001;//正常容量控阀值
                            ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511001") + "......");
                            break;
                        case 2:
                            if (!this.ckNomalTime.Checked) continue;
                            readType = 511002;//正常容量控停用时间
                            ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511002") + "......");
                            break;
                        case 3:
                            if (!this.ckNomalCutTimes.Checked) continue;
                            readType = 511003;//正常容量控预设继电器操作次数
                            ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511003") + "......");
                            break;
                        case 4:
                            if (!this.ckNomalCutTimes_Remain.Checked) continue;
                            readType = 511008;//正常容量控剩余继电器操作次数
                            ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511008") + "......");
                            break;
                        case 5:
                            if (!this.ckEmergencyControl.Checked) continue;
                            readType = 511004;//紧急容量控功能
                            ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511004") + "......");
                            break;
                        case 6:
                            if (!this.ckEmergencyLimitValue.Checked) continue;
                            readType = 511005;//紧急容量控阀值
                            ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511005") + "......");
                            break;
                        case 7:
                            if (!this.ckEmergencyTime.Checked) continue;
                            readType = 511006;//紧急容量控停用时间
                            ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511006") + "......");
                            break;
                        case 8:
                            if (!this.ckEmergencyCutTimes.Checked) continue;
                            readType = 511007;//紧急容量控预设继电器操作次数
                            ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511007") + "......");
                            break;
                        case 9:
                            if (!this.ckEmergencyCutTimes_Remain.Checked) continue;
                            readType = 511009;//紧急容量控剩余继电器操作次数
                            ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511009") + "......");
                            break;
                    }

                    // The CmdID is formatted straight into the query text. It is always one of the
                    // fixed integers chosen in the switch above.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, readType);
                  
                    //读取表中记录
                    System.Data.DataTable dt = this.database.GetTable(sql);
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }

                    string unit = "";
                    int scaler = 0;                    
                    // The meter command is ClassID + OBIS text + Attribute taken from the row. The
                    // operator-code write at the end of the write handler shows this shape, "0001"
                    // + OBIS + "0200".
                    Cmd = dt.Rows[0]["Obis"].ToString();
                    CmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    Cmd = this.format.OBISToString(Cmd);
                    meterCmd = dt.Rows[0]["ClassID"].ToString() + Cmd + dt.Rows[0]["Attribute"].ToString();

                    // The scaler and unit from the table are the defaults. The demand branch below
                    // replaces them with the values the meter reports.
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());                    
                    unit = dt.Rows[0]["DataUnits"].ToString();//Unit
                    string classid = dt.Rows[0]["ClassID"].ToString();

                    // For class 0003 or 0004 rows reading attribute 0200, attribute 0300 is read
                    // first. Its decoded reply is split on a comma: the first field becomes the
                    // scaler and the second the unit code.
                    if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")//Demand
                    {
                        string cmd = dt.Rows[0]["ClassID"].ToString() + Cmd + "0300";
                        com_Protocol_Interface.MeterCmd = cmd;
                        Cmd = com_Protocol_Interface.Read();

                        // If the scaler/unit read fails, the error is logged and the whole item is
                        // skipped; the value attribute is not read.
                        if (Cmd == "" || Cmd == null)
                        {
                            ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Red, this.lang.GetLanguage("Failure") + "(" + com_Protocol_Interface.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        Cmd = format.GetDetailData_DLMS(Cmd);
                        string[] _cmd2 = Cmd.Split(',');
                        scaler = Convert.ToInt16(_cmd2[0]);
                        unit = (format.GetDlmsUnit(Convert.ToByte(_cmd2[1])));
                    }

                    // Reads the value attribute itself. An empty or null reply is logged as a
                    // failure, and the controls for that item keep their current contents.
                    com_Protocol_Interface.MeterCmd = meterCmd;
                    Cmd = com_Protocol_Interface.Read();
                    
                    if (Cmd == "" || Cmd == null)
                    {
                        ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Red, this.lang.GetLanguage("Failure") + "(" + com_Protocol_Interface.ReturnErrorInfo + ")\r");                       
                    }
                    else
                    {
                        ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("Success") + "\r");
                        
                        switch (i)
                        {
                            case 0:
                                // Takes the reply text from position 3 onward as a byte and uses
                                // it as the combo index. It must be 0 or 1, since the combo holds
                                // two items, or setting `SelectedIndex` throws.
                                this.cbNomalEnable.SelectedIndex = Convert.ToByte(Cmd.Substring(3));
                                break;
                            case 1:
                                int d1 =Convert.ToInt32(this.format.GetDetailDataWithScalerAndUnit(CmdID, Cmd, scaler, ""));
                                // The write path multiplies kW by 1000, so this divides back: a
                                // reply of 5500 shows as 5.5. The result is held between the
                                // box's Minimum of 0.5 and its default Maximum of 100, so a
                                // reply outside that range shows as the nearest bound.
                                this.numNomalValue.Value = ClampToRange(this.numNomalValue, d1 / 1000.000M);
                                break;
                            case 2:
                                this.numNomalTime.Value = Convert.ToInt32(this.format.GetDetailDataWithScalerAndUnit(CmdID, Cmd, scaler, ""));
                                break;
                            case 3:
                                // Slot 3 (preset count n1) fills this box, the same one the write
                                // and export handlers send for n1. The designer limits it to 0–3.
                                this.numNomalCutTimes_Remain.Value = Convert.ToInt32(this.format.GetDetailDataWithScalerAndUnit(CmdID, Cmd, scaler, ""));
                                break;
                            case 4:
                                // The remaining count is shown as text in a read-only box, so a
                                // value of any size fits. It is never written back.
                                this.txtNomalCutTimes_Remain.Text = this.format.GetDetailDataWithScalerAndUnit(CmdID, Cmd, scaler, "");
                                break;
                            case 5:
                                this.cbEmergencyEnable.SelectedIndex = Convert.ToByte(Cmd.Substring(3));
                                break;
                            case 6:
                                int d6 = Convert.ToInt32(this.format.GetDetailDataWithScalerAndUnit(CmdID, Cmd, scaler, ""));
                                // Same kW conversion as slot 1: a reply of 2000 shows as 2.0.
                                this.numEmergencyLimitValue.Value = d6 / 1000.000M;
                                break;
                            case 7:
                                this.numEmergencyTime.Value = Convert.ToInt32(this.format.GetDetailDataWithScalerAndUnit(CmdID, Cmd, scaler, ""));
                                break;
                            case 8:
                                this.numEmergencyCutTimes.Value = Convert.ToInt32(this.format.GetDetailDataWithScalerAndUnit(CmdID, Cmd, scaler, ""));
                                break;
                            case 9:
                                this.txtEmergencyCutTimes_Remain.Text = this.format.GetDetailDataWithScalerAndUnit(CmdID, Cmd, scaler, "");
                                break;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns for a failed handshake or
                // `stop`. The meter is reset before the port is closed.
                com_Protocol_Interface.ResetMeter();
                com_Protocol_Interface.CloseCom();
                this.Cursor = Cursors.Default; 
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors the read handler's setup and handshake, then writes each checked item. It ends
        /// by writing the operator code from sys.cfg. That final write runs even when no item is
        /// checked, but not when `stop` ends the loop early.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int speed = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopTime = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            this.stop = false;
            Protocol.Protocol com_Protocol_Interface = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            com_Protocol_Interface.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            com_Protocol_Interface.SetCom(com, speed);
            com_Protocol_Interface.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);//设置参数
            com_Protocol_Interface.Password = password;
            com_Protocol_Interface.EK = null;
            com_Protocol_Interface.SleeppingTime = sleepTime;
            com_Protocol_Interface.WaittingTime = waitTime;
            string HandMsg = "";
            FormatData format = new FormatData();
            try
            {
               
                    
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                if (!com_Protocol_Interface.ShakingHand(ref HandMsg))
                {
                    ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Red, this.lang.GetLanguage("Failure") + "(" + com_Protocol_Interface.ReturnErrorInfo + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(HandMsg));
                    return;
                }
                else
                {
                    ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("Success") + "\r");

                    string sql = string.Empty;
                    string Cmd = string.Empty;
                    string cmd = string.Empty;
                    string writeValue = string.Empty;
                    int CmdID = 0;
                    Int16 DataType = 0;

                    // Eight write slots: 0–3 are normal enable, limit, time and count, and 4–7 the
                    // emergency ones in the same order. The read-only remaining counts are never
                    // written.
                    for (int i = 0; i < 8; i++)
                    {
                        Application.DoEvents();
                        if (this.stop) return;

                        int writeType = 0;
                        switch (i)
                        {
                            case 0:
                                if (!this.ckNormalControl.Checked) continue;
                                writeType = 511000;
                                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511000") + "......");
                                writeValue = this.cbNomalEnable.SelectedIndex.ToString();
                                break;
                            case 1:
                                if (!this.ckNomalLimitValue.Checked) continue;
                                writeType = 511001;
                                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511001") + "......");
                                // The kW value is scaled to an integer string. "5.5" × 1000 keeps
                                // one decimal place and gives "5500.0", and dropping the last two
                                // characters leaves "5500". This depends on the box's single
                                // decimal place.
                                writeValue = (Convert.ToDecimal(this.numNomalValue.Text) * 1000).ToString();
                                writeValue = writeValue.Substring(0, writeValue.Length-2);
                                break;
                            case 2:
                                if (!this.ckNomalTime.Checked) continue;
                                writeType = 511002;
                                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511002") + "......");
                                writeValue = this.numNomalTime.Text;
                                break;
                            case 3:
                                if (!this.ckNomalCutTimes.Checked) continue;
                                writeType = 511003;
                                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511003") + "......");
                                // Sends the n1 count box, the one read slot 3 fills.
                                writeValue = this.numNomalCutTimes_Remain.Text;
                                break;
                            case 4:
                                if (!this.ckEmergencyControl.Checked) continue;
                                writeType = 511004;
                                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511004") + "......");
                                writeValue = this.cbEmergencyEnable.SelectedIndex.ToString();
                                break;
                            case 5:
                                if (!this.ckEmergencyLimitValue.Checked) continue;
                                writeType = 511005;
                                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511005") + "......");
                                writeValue = (Convert.ToDecimal(this.numEmergencyLimitValue.Text) * 1000).ToString();
                                writeValue = writeValue.Substring(0, writeValue.Length - 2);
                                break;
                            case 6:
                                if (!this.ckEmergencyTime.Checked) continue;
                                writeType = 511006;
                                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511006") + "......");
                                writeValue = this.numEmergencyTime.Text;
                                break;
                            case 7:
                                if (!this.ckEmergencyCutTimes.Checked) continue;
                                writeType = 511007;
                                ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("DlmsCmd511007") + "......");
                                writeValue = this.numEmergencyCutTimes.Text;
                                break;
                        }

                        sql = "Select * From Command_DLMS Where CmdID={0}";
                        sql = string.Format(sql, writeType);
                      
                        //读取表中记录
                        System.Data.DataTable dt = this.database.GetTable(sql);        
                        if (dt.Rows.Count == 0)
                        {
                            continue;
                        }

                        DataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                        Cmd = dt.Rows[0]["Obis"].ToString();
                        Cmd = this.format.OBISToString(Cmd);
                        cmd = dt.Rows[0]["ClassID"].ToString() + Cmd + dt.Rows[0]["Attribute"].ToString();

                        // Write_YN from the row chooses between a write and an action call for
                        // this item. It is set before `MeterCmd` and `WriteData`, so `Write` sends
                        // all three together.
                        com_Protocol_Interface.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                        com_Protocol_Interface.MeterCmd = cmd;
                        // The value string is packed into DLMS form using the row's DataType. The
                        // same packing is used by the export handler, so both produce identical
                        // data for the same control values.
                        com_Protocol_Interface.WriteData = format.PackDlmsFormatData(writeValue, DataType);
                        
                        // A failed write is logged in red and the loop moves on to the next item.
                        // Earlier successful writes are not undone.
                        if (!com_Protocol_Interface.Write())
                        {
                            ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Red, this.lang.GetLanguage("Failure") + "(" + com_Protocol_Interface.ReturnErrorInfo + ")\r");
                            continue;                            
                        }
                        else
                        {
                            ((Main_SiglePhaseDlms)this.main).WriteLogInRichedit(System.Drawing.Color.Black, this.lang.GetLanguage("Success") + "\r");
                        }
                    }

                    // An empty Operator key gives an empty string, which is still converted to hex
                    // and written.
                    string operatorCode = ini.ReadStrValue("Config", "Operator", "");
                    com_Protocol_Interface.WriteOrAction = 1;
                    // The target is class 0001, OBIS 0.0.96.1.3.255, attribute 0200. It is written
                    // with a fixed data type of 9 instead of a Command_DLMS lookup.
                    com_Protocol_Interface.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                    com_Protocol_Interface.WriteData = format.PackDlmsFormatData(format.AscToStrHex(operatorCode), 9);
                    bool bTmp = com_Protocol_Interface.Write();


                }
            }
            finally
            { 
                // As in the read handler, reset then close on every exit, including the
                // handshake-failure return.
                com_Protocol_Interface.ResetMeter();
                com_Protocol_Interface.CloseCom();
                this.Cursor = Cursors.Default; 
                this.btnWriteMeter.Enabled = true;
            }
        }

        #endregion

        /// <summary>
        /// Builds the same eight packed values as the write handler, with no serial port or
        /// handshake. The lines are handed to `CfgFile` to save.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            stop = false;
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ArrayList cfgContent = new ArrayList();
                string sql = string.Empty;
                string Cmd = string.Empty;
                string cmd = string.Empty;
                string writeValue = string.Empty;

                // The first line is "#" plus the control's translated title.
                cfgContent.Add("#" + this.Text);

                // Same slot order and checkbox tests as the write loop. An unchecked item or a
                // missing Command_DLMS row adds no line.
                for (int i = 0; i < 8; i++)
                {
                    Application.DoEvents();
                    // stop is shared with the read and write handlers and is cleared at the start
                    // of the export, so a value left by them does not end it.
                    if (this.stop) return;

                    int writeType = 0;
                    switch (i)
                    {
                        case 0:
                            if (!this.ckNormalControl.Checked) continue;
                            writeType = 511000;
                            writeValue = this.cbNomalEnable.SelectedIndex.ToString();
                            break;
                        case 1:
                            if (!this.ckNomalLimitValue.Checked) continue;
                            writeType = 511001;
                            writeValue = (Convert.ToDecimal(this.numNomalValue.Text) * 1000).ToString();
                            writeValue = writeValue.Substring(0, writeValue.Length - 2);
                            break;
                        case 2:
                            if (!this.ckNomalTime.Checked) continue;
                            writeType = 511002;
                            writeValue = this.numNomalTime.Text;
                            break;
                        case 3:
                            if (!this.ckNomalCutTimes.Checked) continue;
                            writeType = 511003;
                            writeValue = this.numNomalCutTimes_Remain.Text;
                            break;
                        case 4:
                            if (!this.ckEmergencyControl.Checked) continue;
                            writeType = 511004;
                            writeValue = this.cbEmergencyEnable.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (!this.ckEmergencyLimitValue.Checked) continue;
                            writeType = 511005;
                            writeValue = (Convert.ToDecimal(this.numEmergencyLimitValue.Text) * 1000).ToString();
                            writeValue = writeValue.Substring(0, writeValue.Length - 2);
                            break;
                        case 6:
                            if (!this.ckEmergencyTime.Checked) continue;
                            writeType = 511006;
                            writeValue = this.numEmergencyTime.Text;
                            break;
                        case 7:
                            if (!this.ckEmergencyCutTimes.Checked) continue;
                            writeType = 511007;
                            writeValue = this.numEmergencyCutTimes.Text;
                            break;
                    }

                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, writeType);

                    //读取表中记录
                    System.Data.DataTable dt = this.database.GetTable(sql);
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }

                    // DataType is narrowed through `Int16` and then widened to `int`, so a value
                    // outside the 16-bit range throws here.
                    int _DataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    Cmd = dt.Rows[0]["Obis"].ToString();
                    Cmd = format.OBISToString(Cmd);
                    cmd = dt.Rows[0]["ClassID"].ToString() + Cmd + dt.Rows[0]["Attribute"].ToString();
                    writeValue = format.PackDlmsFormatData(writeValue, _DataType);
                    // Each entry has the form "#*" + command + "*" + packed value. The command is
                    // the same ClassID + OBIS + Attribute string the write handler sends.
                    cfgContent.Add("#*" + cmd + "*" + writeValue);
                }

                // The collected list is saved only when the loop finishes. An early return on
                // `stop` or an exception means nothing is saved.
                CfgFile cfgFile = new CfgFile();
                cfgFile.Save(cfgContent);
            }
            finally
            {
                this.Cursor = Cursors.Default; 
            }
        }
    }
}
