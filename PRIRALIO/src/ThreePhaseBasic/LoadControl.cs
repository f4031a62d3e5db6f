/*
 * Reads, writes and exports the normal and emergency demand-limit settings of a meter over DLMS,
 * with checkboxes choosing which items take part. The read and write handlers each load the serial
 * port and meter address from sys.cfg, open a Protocol session and handshake. They then walk a
 * fixed list of command ids, looking each one up in the Command_DLMS table to build a class id +
 * OBIS + attribute command. Read fills the numeric boxes and combos from the meter's replies,
 * while write and export turn the same controls back into packed DLMS data, with the limit values
 * scaled by 1000 in both directions. The shared stop flag is cleared at the start of each handler
 * and checked on every loop pass.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using NetComm;
using Protocol;
using IniFiles;
using Database;

namespace PRIRALIO.ThreePhaseBasic
{
    public partial class LoadControl : UserControl
    {
        /// <summary>
        /// Held as a Form but cast to Main_ThreePhaseBasic for every log line; the constructor only
        /// accepts that type, so the cast holds for instances built through it.
        /// </summary>
        Form main;

        /// <summary>
        /// The two flags set only the Read and Write buttons' initial Enabled state; the Export
        /// button is not gated by either of them.
        /// </summary>
        public LoadControl(Main_ThreePhaseBasic m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        Language lang=new Language();
        FormatData format = new FormatData();
        /// <summary>
        /// Used only for the error dialog shown when a handshake fails in the read and write
        /// handlers.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Ends a running read, write or export loop at its next pass. Each handler sets it to
        /// false before starting, so a true value left from one run does not cancel the next.
        /// </summary>
        private bool stop = false ;
        //针对数据库查询使用
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Runs when the control loads, so the enable combos have their items before any button
        /// handler reads or sets SelectedIndex.
        /// </summary>
        private void LoadControl_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Replaces the designer captions with strings from Language looked up by key. The letters
        /// added in parentheses tag each parameter: Y, T1 and n1 for the normal group, and S, T2
        /// and n2 for the emergency group.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("DSM");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            ckAll.Text = lang.GetLanguage("DSM");//需量控制
            gbNomal.Text = lang.GetLanguage("NormalDSM");//正常需量控制
            gbEmergency.Text = lang.GetLanguage("EmergencyDSM");//紧急需量控制

            ckEmergencyControl.Text = lang.GetLanguage("DSMControl");//需量控制功能
            ckEmergencyLimitValue.Text = lang.GetLanguage("DemandLimitation") + "(S)";//需阀值值
            ckEmergencyTime.Text = lang.GetLanguage("TimeIntervalOfContactorOpened") + "(T2)";//惩罚间隔时间
            ckEmergencyCutTimes.Text = lang.GetLanguage("NumberOfContactor") + "(n2)";//超阀最大次数
            ckNormalControl.Text = lang.GetLanguage("DSMControl");//需量控制功能
            ckNomalLimitValue.Text = lang.GetLanguage("DemandLimitation") + "(Y)";//需阀值值
            ckNomalTime.Text = lang.GetLanguage("TimeIntervalOfContactorOpened") + "(T1)";//惩罚间隔时间
            ckNomalCutTimes.Text = lang.GetLanguage("NumberOfContactor") + "(n1)";//超阀最大次数
            ckEmergencyCutTimes_Remain.Text = lang.GetLanguage("NumberOfContactorRemain") + "(" + lang.GetLanguage("ReadOnly") + ")";//超阀最大次数（剩余）
            ckNomalCutTimes_Remain.Text = lang.GetLanguage("NumberOfContactorRemain") + "(" + lang.GetLanguage("ReadOnly") + ")";//超阀最大次数（剩余）
            
            // The item order is the value on the wire: index 0 (disable) is written as "0" and
            // index 1 (enable) as "1", and a read sets SelectedIndex straight from the meter's
            // reply, so these Add calls must stay in this order. Selecting 0 starts both functions
            // as disabled until a read or a user choice changes them.
            cbNomalEnable.Items.Add(lang.GetLanguage("Disnable"));//禁用
            cbNomalEnable.Items.Add(lang.GetLanguage("Enable"));//启用
            cbNomalEnable.SelectedIndex = 0;

            cbEmergencyEnable.Items.Add(lang.GetLanguage("Disnable"));//禁用
            cbEmergencyEnable.Items.Add(lang.GetLanguage("Enable"));//启用
            cbEmergencyEnable.SelectedIndex = 0;
        }

        /// <summary>
        /// Copies the master box onto all ten item boxes, including the two remaining-count boxes,
        /// which only the read loop looks at; write and export ignore them.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            ckEmergencyControl.Checked = ckAll.Checked;
            ckEmergencyLimitValue.Checked = ckAll.Checked;
            ckEmergencyTime.Checked = ckAll.Checked;
            ckEmergencyCutTimes.Checked = ckAll.Checked;
            ckNormalControl.Checked = ckAll.Checked;
            ckNomalLimitValue.Checked = ckAll.Checked;
            ckNomalTime.Checked = ckAll.Checked;
            ckNomalCutTimes.Checked = ckAll.Checked;
            ckEmergencyCutTimes_Remain.Checked = ckAll.Checked;
            ckNomalCutTimes_Remain.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Reads each checked item from the meter in a fixed order of ten command ids: 511000 to
        /// 511003 and 511008 for the normal group, then 511004 to 511007 and 511009 for the
        /// emergency group. An item is skipped, and the loop moves on, when its box is unchecked,
        /// its id has no Command_DLMS row, or its read returns an empty or null string.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Every connection setting comes from sys.cfg in the executable's folder; missing keys
            // fall back to COM1, 1200 baud, a sleep time of 200 and a wait time of 1500.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comm = ini.ReadStrValue("COM", "COM", "COM1");
            int btl = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol con = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            con.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string metno, priaddr, meteraddr, password;
            metno = ini.ReadStrValue("Config", "MeterNo", "");
            priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            password = ini.ReadStrValue("Config", "Password", "");
            con.SetCom(comm, btl);
            // Both addresses are left-padded to two characters, so "5" becomes "05" while the
            // default "17" is unchanged.
            con.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), metno);
            con.Password = password;
            con.EK = null;
            con.SleeppingTime = sleeptime;
            con.WaittingTime = wTime;
            string rStr = "";
            FormatData format = new FormatData();
            // The finally block resets the meter session, closes the port and restores the cursor
            // and button on every exit, including the early return after a failed handshake and a
            // return through the stop flag.
            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the log line shows con.ReturnErrorInfo, while rStr holds a key that
                // is looked up through Language for the error dialog.
                if (!con.ShakingHand(ref rStr))
                {
                    //握手不成功
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + con.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(rStr));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strSql = string.Empty;
                string rCommand = string.Empty;

                // Application.DoEvents lets other UI events, clicks included, run while this
                // handler is still on the stack, between meter reads.
                for (int i = 0; i < 10; i++)
                {
                    //等待读数据的过程中引用其他的进程
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    // Every i from 0 to 9 has a case that sets a real id or skips the pass, so the
                    // query below never runs with 0.
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckNormalControl.Checked) continue;
                            cmdid = 511000;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511000") + "......");
                            break;
                        case 1:
                            if (!ckNomalLimitValue.Checked) continue;
                            cmdid = 511001;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511001") + "......");
                            break;
                        case 2:
                            if (!ckNomalTime.Checked) continue;
                            cmdid = 511002;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511002") + "......");
                            break;
                        case 3:
                            if (!ckNomalCutTimes.Checked) continue;
                            cmdid = 511003;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511003") + "......");
                            break;
                        case 4:
                            // The read order differs from the write and export loops: here index 4
                            // is the normal remaining count (511008), whereas in those loops index
                            // 4 is the emergency control function (511004).
                            if (!ckNomalCutTimes_Remain.Checked) continue;
                            cmdid = 511008;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511008") + "......");
                            break;
                        case 5:
                            if (!ckEmergencyControl.Checked) continue;
                            cmdid = 511004;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511004") + "......");
                            break;
                        case 6:
                            if (!ckEmergencyLimitValue.Checked) continue;
                            cmdid = 511005;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511005") + "......");
                            break;
                        case 7:
                            if (!ckEmergencyTime.Checked) continue;
                            cmdid = 511006;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511006") + "......");
                            break;
                        case 8:
                            if (!ckEmergencyCutTimes.Checked) continue;
                            cmdid = 511007;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511007") + "......");
                            break;
                        case 9:
                            if (!ckEmergencyCutTimes_Remain.Checked) continue;
                            cmdid = 511009;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511009") + "......");
                            break;
                    }

                    //按照命令才能和电表的通信握手类别读取对应的命令格式
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, cmdid);
                    System.Data.DataTable dtcmd = database.GetTable(strSql);
                    // A missing row skips the item after its progress text has already been
                    // logged, so no Success or Failure follows it in the log.
                    if (dtcmd.Rows.Count == 0)
                    {
                        continue;
                    }
                    string unitName = "";
                    int sc = 0;
                    //组织对应的通信命令
                    rStr = dtcmd.Rows[0]["Obis"].ToString();
                    int dataType = Convert.ToInt32(dtcmd.Rows[0]["DataType"].ToString());
                    rStr = format.OBISToString(rStr);
                    rCommand = dtcmd.Rows[0]["ClassID"].ToString() + rStr + dtcmd.Rows[0]["Attribute"].ToString();
                    sc = Convert.ToInt16(dtcmd.Rows[0]["scaler"].ToString());
                    unitName = dtcmd.Rows[0]["DataUnits"].ToString();
                    //如果是寄存器对象
                    string strCmd = dtcmd.Rows[0]["ClassID"].ToString();
                    // For the value attribute of a DLMS register (class 3) or extended register
                    // (class 4), attribute 3 of the same object is read first to get the scaler
                    // and unit the meter reports, replacing the table defaults.
                    if ((strCmd == "0003" || strCmd == "0004") && dtcmd.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        con.MeterCmd = dtcmd.Rows[0]["ClassID"].ToString() + rStr + "0300";
                        rStr = con.Read();
                        //比例因子和单位在0300 是根据电表的不同可以更改的 
                        if (rStr == "" || rStr == null)
                        {
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + con.ReturnErrorInfo + ")" + "\r");
                            // A failed scaler read skips the whole item, so the value attribute is
                            // never requested for it.
                            continue;
                        }
                        rStr = format.GetDetailData_DLMS(rStr);
                        string[] tArray = rStr.Split(new char[] { ',' });//比例因子和单位
                        // The comma-split reply is taken as the scaler in element 0 and a unit
                        // code in element 1, which GetDlmsUnit turns into a unit name.
                        sc = Convert.ToInt16(tArray[0]);
                        unitName = format.GetDlmsUnit(Convert.ToByte(tArray[1]));
                    }
                    // MeterCmd was pointed at attribute 3 above, so it is set back to the command
                    // built from the table row before the value read.
                    con.MeterCmd = rCommand;
                    rStr = con.Read();
                    if (rStr == "" || rStr == null)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + con.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    //数据格式化
                    switch (i)
                    {
                        case 0://正常控制功能
                            // Drops the first three characters of the reply and parses the rest as
                            // the combo index, which must be 0 or 1 to match the two items added
                            // in GetLocalLanguage.
                            cbNomalEnable.SelectedIndex = System.Convert.ToByte(rStr.Substring(3));
                            break;
                        case 1://正常控阀值
                            int temp = Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(dataType, rStr, sc, ""));
                            // This reverses the write encoding: the meter holds thousandths of a
                            // kW, so 1500 shows as 1.5. Minimum is 0.5 and Maximum is left at the
                            // NumericUpDown default of 100. A value outside that range is held to
                            // it, as the Value setter throws outside it.
                            numNomalValue.Value = ClampToRange(numNomalValue, (decimal)temp / 1000M);
                            break;
                        case 2://惩罚时间
                            // numNomalTime accepts 2 to 60 minutes; a meter value outside that
                            // range is held to it.
                            numNomalTime.Value = ClampToRange(numNomalTime, (decimal)Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(dataType, rStr, sc, "")));
                            break;
                        case 3://超阀值控制次数
                            // The designer limits this box to 0 to 3, so a larger count from the
                            // meter is held to that range.
                            numNomalCutTimes_Remain.Value = ClampToRange(numNomalCutTimes_Remain, (decimal)Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(dataType, rStr, sc, "")));
                            break;
                        case 4://超阀值控制次数（剩余）
                            // Shown as formatted text in a read-only box; no write or export step
                            // sends this value back.
                            txtNomalCutTimes_Remain.Text = format.GetDetailDataWithScalerAndUnit(dataType, rStr, sc, "");
                            break;
                        case 5://紧急容量控制功能
                            cbEmergencyEnable.SelectedIndex = System.Convert.ToByte(rStr.Substring(3));
                            break;
                        case 6://紧急容量控阀值
                            temp = Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(dataType, rStr, sc, ""));
                            // Uses the same thousandths scale as the normal limit, so a meter
                            // value of 2500 shows as 2.5.
                            numEmergencyLimitValue.Value = ClampToRange(numEmergencyLimitValue, (decimal)temp / 1000M);
                            break;
                        case 7://紧急容量惩罚时间
                            numEmergencyTime.Value = ClampToRange(numEmergencyTime, (decimal)Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(dataType, rStr, sc, "")));
                            break;
                        case 8://紧急容量超阀值控制次数
                            numEmergencyCutTimes.Value = ClampToRange(numEmergencyCutTimes, (decimal)Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(dataType, rStr, sc, "")));
                            break;
                        case 9://紧急容量超阀值控制次数（剩余）
                            txtEmergencyCutTimes_Remain.Text = format.GetDetailDataWithScalerAndUnit(dataType, rStr, sc, "");
                            break;
                    }
                }
            }
            finally
            {
                con.ResetMeter();
                con.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes each checked item from the controls to the meter in eight steps, ids 511000 to
        /// 511007; the remaining-count ids are never written. A failed write is logged and skipped.
        /// After the loop the operator name from sys.cfg is written as a tag whatever boxes were
        /// checked, provided the handshake succeeded and the loop was not stopped.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comm = ini.ReadStrValue("COM", "COM", "COM1");
            int btl = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol con = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            con.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string metno, priaddr, meteraddr, password;
            metno = ini.ReadStrValue("Config", "MeterNo", "");
            priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            password = ini.ReadStrValue("Config", "Password", "");
            con.SetCom(comm, btl);
            con.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), metno);
            con.Password = password;
            con.EK = null;
            con.SleeppingTime = sleeptime;
            con.WaittingTime = wTime;
            string rStr = "";
            FormatData format = new FormatData();
            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!con.ShakingHand(ref rStr))
                {
                    //握手不成功
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + con.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(rStr));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strSql = string.Empty;
                string rCommand = string.Empty;
                string wStr = string.Empty;
                string operatorName;
                int i;
                bool ok;
                for (i = 0; i < 8; i++)
                {
                    //等待读数据的过程中引用其他的进程
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckNormalControl.Checked) continue;
                            cmdid = 511000;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511000") + "......");
                            // SelectedIndex becomes the written text: "0" for disable, "1" for
                            // enable.
                            wStr = cbNomalEnable.SelectedIndex.ToString();
                            break;
                        case 1:
                            if (!ckNomalLimitValue.Checked) continue;
                            cmdid = 511001;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511001") + "......");
                            // The box shows one decimal place, so its text times 1000 keeps that
                            // place: 1.5 gives 1500.0, and dropping the last two characters leaves
                            // "1500", the integer that the read path divides by 1000.
                            wStr = (Convert.ToDecimal(numNomalValue.Text) * 1000).ToString();
                            wStr = wStr.Substring(0, wStr.Length - 2);
                            break;
                        case 2:
                            if (!ckNomalTime.Checked) continue;
                            cmdid = 511002;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511002") + "......");
                            wStr = numNomalTime.Text;
                            break;
                        case 3:
                            if (!ckNomalCutTimes.Checked) continue;
                            cmdid = 511003;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511003") + "......");
                            // numNomalCutTimes_Remain holds the count written to 511003; the
                            // designer limits it to 0 to 3.
                            wStr = numNomalCutTimes_Remain.Text;
                            break;
                        case 4:
                            if (!ckEmergencyControl.Checked) continue;
                            cmdid = 511004;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511004") + "......");
                            wStr = cbEmergencyEnable.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (!ckEmergencyLimitValue.Checked) continue;
                            cmdid = 511005;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511005") + "......");
                            // Same scaling as the normal limit: 0.5, the box minimum, is sent as
                            // "500".
                            wStr = (Convert.ToDecimal(numEmergencyLimitValue.Text) * 1000).ToString();
                            wStr = wStr.Substring(0, wStr.Length - 2);
                            break;
                        case 6:
                            if (!ckEmergencyTime.Checked) continue;
                            cmdid = 511006;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511006") + "......");
                            wStr = numEmergencyTime.Text;
                            break;
                        case 7:
                            if (!ckEmergencyCutTimes.Checked) continue;
                            cmdid = 511007;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511007") + "......");
                            wStr = numEmergencyCutTimes.Text;
                            break;
                    }

                    //按照命令才能和电表的通信握手类别读取对应的命令格式
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, cmdid);
                    System.Data.DataTable dtcmd = database.GetTable(strSql);
                    if (dtcmd.Rows.Count == 0)
                    {
                        continue;
                    }

                    //根据表格定义重新组织需要写入的数据
                    int dataType = Convert.ToInt16(dtcmd.Rows[0]["DataType"].ToString());
                    //组织对应的通信命令
                    rStr = dtcmd.Rows[0]["Obis"].ToString();
                    rStr = format.OBISToString(rStr);
                    rCommand = dtcmd.Rows[0]["ClassID"].ToString() + rStr + dtcmd.Rows[0]["Attribute"].ToString();
                    // The row's Write_YN value is passed on as WriteOrAction, so the table decides
                    // this per command; the operator tag below sets it to 1 directly.
                    con.WriteOrAction = (int)Convert.ToInt16(dtcmd.Rows[0]["Write_YN"].ToString());
                    con.MeterCmd = rCommand;
                    //格式化对应的写入数据类型
                    con.WriteData = format.PackDlmsFormatData(wStr, dataType);
                    ok = con.Write();
                    if (!ok)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + con.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    else ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // The operator name is read only after the loop and is written even when every
                // item failed or none was checked.
                operatorName = ini.ReadStrValue("Config", "Operator", "");
                //写入时间标签
                con.WriteOrAction = 1;
                // A class 1 data object, OBIS 0.0.96.1.3.255, attribute 2, built the same way as
                // the table commands.
                con.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                // AscToStrHex's output is packed as DLMS data type 9, an octet string.
                con.WriteData = format.PackDlmsFormatData(format.AscToStrHex(operatorName), 9);
                ok = con.Write();
            }
            finally
            {
                con.ResetMeter();
                con.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Builds the same eight commands and packed values as the write path without opening a
        /// port, and hands them to CfgFile.Save as a list of lines. The first line is '#' followed
        /// by the localised control title; each item line is "#*", the command, "*", then the
        /// packed data.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList cfgArray = new ArrayList();
                stop = false;
                string strSql = string.Empty;
                string rCommand = string.Empty;
                string wStr = string.Empty;
                cfgArray.Add('#' + this.Text);
                int i;
                // Unchecked items and ids with no table row add no line, so the saved list can
                // hold only the title line.
                for (i = 0; i < 8; i++)
                {
                    //等待读数据的过程中引用其他的进程
                    System.Windows.Forms.Application.DoEvents();
                    // Returning here skips the Save call, so nothing is saved when the loop is
                    // stopped.
                    if (stop) return;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckNormalControl.Checked) continue;
                            cmdid = 511000;
                            wStr = cbNomalEnable.SelectedIndex.ToString();
                            break;
                        case 1:
                            if (!ckNomalLimitValue.Checked) continue;
                            cmdid = 511001;
                            // Same scaling as the write path: 1.5 becomes "1500" before packing.
                            wStr = (Convert.ToDecimal(numNomalValue.Text) * 1000).ToString();
                            wStr = wStr.Substring(0, wStr.Length - 2);
                            break;
                        case 2:
                            if (!ckNomalTime.Checked) continue;
                            cmdid = 511002;
                            wStr = numNomalTime.Text;
                            break;
                        case 3:
                            if (!ckNomalCutTimes.Checked) continue;
                            cmdid = 511003;
                            wStr = numNomalCutTimes_Remain.Text;
                            break;
                        case 4:
                            if (!ckEmergencyControl.Checked) continue;
                            cmdid = 511004;
                            wStr = cbEmergencyEnable.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (!ckEmergencyLimitValue.Checked) continue;
                            cmdid = 511005;
                            wStr = (Convert.ToDecimal(numEmergencyLimitValue.Text) * 1000).ToString();
                            wStr = wStr.Substring(0, wStr.Length - 2);
                            break;
                        case 6:
                            if (!ckEmergencyTime.Checked) continue;
                            cmdid = 511006;
                            wStr = numEmergencyTime.Text;
                            break;
                        case 7:
                            if (!ckEmergencyCutTimes.Checked) continue;
                            cmdid = 511007;
                            wStr = numEmergencyCutTimes.Text;
                            break;
                    }

                    //按照命令才能和电表的通信握手类别读取对应的命令格式
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, cmdid);
                    System.Data.DataTable dtcmd = database.GetTable(strSql);
                    if (dtcmd.Rows.Count == 0)
                    {
                        continue;
                    }

                    //根据表格定义重新组织需要写入的数据
                    int dataType = Convert.ToInt16(dtcmd.Rows[0]["DataType"].ToString());
                    //组织对应的通信命令
                    strSql = dtcmd.Rows[0]["Obis"].ToString();
                    // strSql is reused to hold the converted OBIS string once the query is done.
                    strSql = format.OBISToString(strSql);
                    rCommand = dtcmd.Rows[0]["ClassID"].ToString() + strSql + dtcmd.Rows[0]["Attribute"].ToString();
                    //格式化对应的写入数据类型
                    wStr = format.PackDlmsFormatData(wStr, dataType);
                    // A normal limit of 1.5, for example, becomes a line of "#*", the 511001
                    // command, "*", then the packed form of "1500".
                    cfgArray.Add("#*" + rCommand + "*" + wStr);
                }
                CfgFile file = new CfgFile();
                file.Save(cfgArray);
            }
            finally
            {
                // Only the cursor is restored here, since this handler opens no port and never
                // disables its button.
                this.Cursor = Cursors.Default;
            }
        }
    }
}
