/*
 * Reads, programs and exports a fixed set of twenty meter event thresholds and delays. Each
 * parameter pairs a checkbox that selects it with a numeric box that holds its value. All three
 * button handlers use the same loop: pass k from 0 to 19 maps to a command ID, the ID is looked up
 * in the Command_DLMS table, and the row's ClassID, OBIS code and Attribute are joined into the
 * meter command string. Reading and programming open a DLMS session on the serial port named in
 * sys.cfg, shake hands first, and log each step through the hosting Main_ThreePhaseBasic. Both
 * release the port in a finally block. Exporting packs the same values without touching the meter
 * and hands them to CfgFile; every loop polls the shared stop field on each pass.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace PRIRALIO.ThreePhaseBasic
{
    public partial class EventParameter : UserControl
    {
        /// <summary>
        /// Stores the host form in main so the handlers can cast it back to Main_ThreePhaseBasic
        /// for logging, and sets the starting enabled state of the read and program buttons from
        /// the two permission flags.
        /// </summary>
        public EventParameter(Main_ThreePhaseBasic m,bool canread,bool canwrite)
        {
            // Must run before the two assignments below, because it creates the buttons they
            // touch; before this call those fields are null.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Copies the select-all state onto every visible checkbox in the parameter group. Hidden
        /// items stay as they are, so select-all followed by Read or Write never reaches them.
        /// These include the second voltage thresholds, the over-load, lost-current, grid-quality
        /// and power-outage boxes.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox ctl = c as CheckBox;
                // The as cast gives null for labels and numeric boxes, so they are skipped. ckAll
                // is itself a visible CheckBox in gbMeterPara and is set to its own state; that is
                // no change, so CheckedChanged is not raised again.
                if (ctl != null && ctl.Visible) ctl.Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Replaces the designer captions with texts from the language table. Most keys are DlmsCmd
        /// followed by the command ID the loops use for that item. For example, ckLowVoltageTime
        /// gets DlmsCmd501003 and is read and written with ID 501003.
        /// </summary>
        private void GetLocalLanguage()
        {
          //事件参数
            this.Text = lang.GetLanguage("EventParameter");
            // Uses the same key as the control title set just above.
            ckAll.Text = lang.GetLanguage("EventParameter");//全选
            btnStop.Text = lang.GetLanguage("Stop");//停止
            btnReadMeter.Text = lang.GetLanguage("Read");//抄表
            btnWriteMeter.Text = lang.GetLanguage("Write");//编程

            ckLowVoltageValue1.Text = lang.GetLanguage("DlmsCmd501002");//失压判断阀值1
            ckLowVoltageTime.Text = lang.GetLanguage("DlmsCmd501003");//失压判断延时
            ckOverVoltageValue1.Text = lang.GetLanguage("DlmsCmd501000");//过压判断阀值1
            ckOverVoltageTime.Text =lang.GetLanguage("DlmsCmd501001");//过压判断延时
            ckCutPhaseDelay.Text = lang.GetLanguage("DlmsCmd501011");//断相判断延时时间
            ckNXXDelay.Text =lang.GetLanguage("DlmsCmd501012");//逆相序判断延时时间
            ckCurrentFXDelay.Text = lang.GetLanguage("DlmsCmd501013");//电流反向判断延时时间
            ckNeutralDelayStart.Text = lang.GetLanguage("DlmsCmd501042");//零线干扰开始判断延时
            ckNeutralDelayEnd.Text = lang.GetLanguage("DlmsCmd501043");//零线干扰结束判断延时
            ckReverseCurrentValue.Text = lang.GetLanguage("DlmsCmd501044");//电流反向判断阀值
            ckGridQuityValue.Text = lang.GetLanguage("DlmsCmd501017");//电网质量判断阀值

            ckFJXTime.Text =lang.GetLanguage("DlmsCmd501018");//反极性判断延时时间
            ckLostPowerDelay.Text = lang.GetLanguage("DlmsCmd501019");//电网长掉电判断延迟
            ckLowVoltageValue2.Text = lang.GetLanguage("DlmsCmd501020");//失压判断阀值2
            ckOverVoltageValue2.Text = lang.GetLanguage("DlmsCmd501021");//过压判断阀值2
            ckCutPhaseValue.Text = lang.GetLanguage("DlmsCmd501022");//断相判断阀值
            ckOverLoadValue.Text = lang.GetLanguage("OverLoadThresholdLevel1");//过载判断阀值1
            ckOverLoadValue2.Text = lang.GetLanguage("DlmsCmd511021");//过载判断阀值2
            // cbOpenCurrent and cbMissNeutral are given texts here and again at the end of the
            // method. The later keys, which match IDs 501026 and 501041 used in the loops, are the
            // ones the user sees.
            cbOpenCurrent.Text = lang.GetLanguage("DlmsCmd511011");
            cbMissNeutral.Text = lang.GetLanguage("DlmsCmd511012");
            cbPowerOutage.Text =lang.GetLanguage("DlmsCmd500102");//掉电时间

            cbBtnBypass.Text = lang.GetLanguage("DlmsCmd501040" );//旁路时间
            cbOpenCurrent.Text =lang.GetLanguage("DlmsCmd501026");//失流判断
            cbMissNeutral.Text = lang.GetLanguage("DlmsCmd501041" );//缺零线判断
        }

        /// <summary>
        /// Reads each checked parameter from the meter and shows it in its numeric box. Port, baud
        /// rate, timing and addressing come from sys.cfg. When a key is absent, the default given
        /// in each ReadStrValue call is used.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // sys.cfg is read from the application's startup folder on every click, so edits to it
            // take effect on the next read without a restart.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string sPort = ini.ReadStrValue("COM", "COM", "COM1");//端口号
            // Convert.ToInt32 throws on a non-numeric setting. That happens before the try block,
            // so no port has been opened and the button has not yet been disabled.
            int nBaud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));//波特率
            int nSleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));//休眠时间
            int nWaitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));//LPKV路数
            // Cleared at the start of every read, so a stop left over from an earlier run does not
            // end this one on its first pass.
            stop = false;

            // A new DLMS protocol object is built for each click and closed in the finally block;
            // no session outlives the handler.
            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meter.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo=ini.ReadStrValue("Config", "MeterNo", "");//表号
            string sPriAddr=ini.ReadStrValue("Config", "PriAddr", "17");//主站地址     
            string sMeterAddr=ini.ReadStrValue("Config", "MeterAddr", "");//表地址
            string sPwd=ini.ReadStrValue("Config", "Password", "");
            meter.SetCom(sPort, nBaud);
            // Both addresses are left-padded to two characters: a PriAddr of "1" becomes "01", and
            // the default "17" stays as it is.
            meter.SetPara(sPriAddr.PadLeft(2, '0'), sMeterAddr.PadLeft(2, '0'), sMeterNo);
            meter.Password = sPwd;
            meter.EK = null;
            meter.SleeppingTime = nSleepTime;
            meter.WaittingTime = nWaitTime;
            string strYN = "";
            FormatData format = new FormatData();
            // Everything from here runs under the finally below. The meter is reset, the port
            // closed, the cursor restored and the button re-enabled after a handshake failure, a
            // stop, a completed loop, or an exception escaping the handler.
            try
            {
                // Disabled for the whole run, so a second click cannot start a nested read while
                // DoEvents inside the loop is delivering clicks.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, strYN holds a language key for the error dialog. Returning here
                // still passes through the finally block.
                if (!meter.ShakingHand(ref strYN))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +"(" + meter.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strYN));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // strSql is reused in turn for the SQL query, the converted OBIS text and the
                // meter's raw replies.
                string strSql = string.Empty;
                string sMeterCMD = string.Empty;
                // The pass number fixes the order in which items are read and which controls each
                // pass uses. The switch here and the one after the read must keep the same
                // numbering.
                for (int k = 0; k < 20; k++)
                {
                    // The loop runs on the UI thread. DoEvents lets the window repaint and handle
                    // clicks between items, and the stop check that follows ends the run through
                    // the finally block.
                    Application.DoEvents();
                    if (stop) return;
                    int nClassID = 0;
                    switch (k)
                    {
                        case 0://失压判断阀值1
                            // continue inside a switch that sits in a for loop moves to the next
                            // pass. An unchecked item is therefore skipped before any log line or
                            // database lookup.
                            if (!ckLowVoltageValue1.Checked) continue;
                            // Command ID used as the CmdID key in Command_DLMS. The program and
                            // export handlers use the same ID for this item.
                            nClassID = 501002;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            break;
                        case 1://失压判断阀值2
                            if (!ckLowVoltageValue2.Checked) continue;
                            nClassID = 501020;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue2.Text + "......");
                            break;
                        case 2://失压判断延时
                            if (!ckLowVoltageTime.Checked) continue;
                            nClassID = 501003;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            break;
                        case 3://过压判断阀值1
                            if (!ckOverVoltageValue1.Checked) continue;
                            nClassID = 501000;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue1.Text + "......");
                            break;
                        case 4://过压判断阀值2
                            if (!ckOverVoltageValue2.Checked) continue;
                            nClassID = 501021;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue2.Text + "......");
                            break; 
                        case 5://过压判断延时
                            if (!ckOverVoltageTime.Checked) continue;
                            nClassID = 501001;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            break;
                        case 6://断相判断延时时间
                            if (!ckCutPhaseDelay.Checked) continue;
                            nClassID = 501011;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckCutPhaseDelay.Text + "......");
                            break;
                        case 7://断相判断阀值
                            if (!ckCutPhaseValue.Checked) continue;
                            nClassID = 501022;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            break;
                        case 8://逆相序判断延时
                            if (!ckNXXDelay.Checked) continue;
                            nClassID = 501012;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckNXXDelay.Text + "......");
                            break;
                        case 9://电流反向判断延时时间
                            if (!ckCurrentFXDelay.Checked) continue;
                            nClassID = 501013;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            break;
                        case 10://零线干扰开始判断延时
                            if (!ckNeutralDelayStart.Checked) continue;
                            nClassID = 501042;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckNeutralDelayStart.Text + "......");
                            break;
                        case 11://零线干扰结束判断延时
                            if (!ckNeutralDelayEnd.Checked) continue;
                            nClassID = 501043;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckNeutralDelayEnd.Text + "......");
                            break;
                        case 12://电流反向判断阀值
                            if (!ckReverseCurrentValue.Checked) continue;
                            nClassID = 501044;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckReverseCurrentValue.Text+ "......");
                            break;
                        case 13://反极性判断延时时间
                            if (!ckFJXTime.Checked) continue;
                            nClassID = 501018;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckFJXTime.Text + "......");
                            break;
                        case 14://过载判断阀值1
                            if (!ckOverLoadValue.Checked) continue;
                            // Over-load threshold 1 is read with ID 511010, while its caption
                            // comes from the key OverLoadThresholdLevel1 rather than a DlmsCmd
                            // key.
                            nClassID = 511010;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            break;
                        case 15://过载判断阀值2
                            if (!ckOverLoadValue2.Checked) continue;
                            nClassID = 511021;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckOverLoadValue2.Text + "......");
                            break;
                        case 16://失流判断
                            if (!cbOpenCurrent.Checked) continue;
                            nClassID = 501026;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbOpenCurrent.Text + "......");
                            break;
                        case 17://缺零线判断
                            if (!cbMissNeutral.Checked) continue;
                            nClassID = 501041;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbMissNeutral.Text + "......");
                            break;
                        case 18://掉电时间
                            if (!cbPowerOutage.Checked) continue;
                            nClassID = 500102;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbPowerOutage.Text + "......");
                            break;
                        case 19://旁路时间
                            if (!cbBtnBypass.Checked) continue;
                            nClassID = 501040;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbBtnBypass.Text + "......");
                            break;                     
                    }
                    // Skips any pass whose k has no case, so no lookup runs with ID 0.
                    if (nClassID == 0) continue;
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, nClassID);
                    // An ID with no row in Command_DLMS is skipped. Its progress line in the log
                    // then gets neither Success nor Failure.
                    DataTable dt = database.GetTable(strSql);
                    if (dt.Rows.Count == 0) continue;
                    string strDataItem="";
                    int nScaler = 0;
                    strSql = dt.Rows[0]["Obis"].ToString();
                    // The numeric CmdID is kept in id because strSql is overwritten next.
                    // GetDetailDataWithScalerAndUnit needs id after the read.
                    int id = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    // The OBIS text from the table is converted and placed between class ID and
                    // attribute. For example, a row with ClassID 0003 and Attribute 0200 gives
                    // 0003, then the converted OBIS, then 0200.
                    strSql = format.OBISToString(strSql);
                    sMeterCMD = dt.Rows[0]["ClassID"].ToString() + strSql + dt.Rows[0]["Attribute"].ToString();
                    
                    
                    // Scaler and unit start from the table row. The register branch below replaces
                    // them with what the meter itself reports.
                    nScaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    strDataItem = dt.Rows[0]["DataUnits"].ToString();
                    string sClassID = dt.Rows[0]["ClassID"].ToString();
                    // For a DLMS Register (class 3) or Extended Register (class 4), attribute 2 is
                    // the value and attribute 3 its scaler_unit. When the table points at
                    // attribute 0200, attribute 0300 is read first so the meter's own scaler is
                    // applied to the value.
                    if ((sClassID == "0003" || sClassID == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string strsMeterCMD = dt.Rows[0]["ClassID"].ToString() + strSql + "0300";
                        meter.MeterCmd = strsMeterCMD;
                        // A failed scaler read is logged and the whole item is skipped; the value
                        // read is not attempted.
                        strSql = meter.Read();
                        //读取
                        if (strSql == "" || strSql == null)
                        {
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")" + "\r");
                            continue;
                        }
                        // GetDetailData_DLMS reduces the raw scaler_unit reply to text that is
                        // then split on commas.
                        strSql = format.GetDetailData_DLMS(strSql);
                        string[] strRecv;
                        // Field 0 is the scaler and field 1 the unit code, which GetDlmsUnit turns
                        // into unit text.
                        strRecv = strSql.Split(new char[] { ',' });
                        nScaler = Convert.ToInt16(strRecv[0]);
                        strDataItem = format.GetDlmsUnit(Convert.ToByte(strRecv[1]));
                    }
                    //读取
                    meter.MeterCmd = sMeterCMD;
                    // Reads the value attribute with the command built from the table row,
                    // replacing the scaler command set in the branch above.
                    strSql = meter.Read();
                    //错误表
                    if (strSql == "" || strSql == null)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // The scaled result is converted to decimal. A reply that does not parse as a
                    // number throws out of the handler after the finally block has closed the
                    // port.
                    decimal nValue= Convert.ToDecimal(format.GetDetailDataWithScalerAndUnit(id,strSql, nScaler, ""));//获得已乘单位后数据
                    // Same numbering as the first switch: pass k stores into the box whose
                    // checkbox it tested.
                    switch (k)
                    {
                        case 0://失压判断阀值1
                            // Values below the box's Minimum are raised to it and values above its
                            // Maximum are lowered to it. A meter reply of 0 shows as 1 s in a delay
                            // box, while boxes whose Minimum is 0 take 0 as it is.
                            numLowVoltageValue1.Value = ClampToRange(numLowVoltageValue1, nValue);
                            break;
                        case 1://失压判断阀值2
                            numLowVoltageValue2.Value = ClampToRange(numLowVoltageValue2, nValue);
                            break;
                        case 2://失压判断延时
                            numLowVoltageTime.Value = ClampToRange(numLowVoltageTime, nValue);
                            break;
                        case 3://过压判断阀值1
                            numOverVoltageValue1.Value = ClampToRange(numOverVoltageValue1, nValue);
                            break;
                        case 4://过压判断阀值2
                            numOverVoltageValue2.Value = ClampToRange(numOverVoltageValue2, nValue);
                            break;
                        case 5://过压判断延时
                            numOverVoltageTime.Value = ClampToRange(numOverVoltageTime, nValue);
                            break;
                        case 6://断相判断延时时间
                            numCutPhaseDelay.Value = ClampToRange(numCutPhaseDelay, nValue);
                            break;
                        case 7://断相判断阀值
                            numCutPhaseValue.Value = ClampToRange(numCutPhaseValue, nValue);
                            break;
                        case 8://逆相序判断延时时间
                            numNXXDelay.Value = ClampToRange(numNXXDelay, nValue);
                            break;
                        case 9://电流反向判断延时时间
                            numCurrentFXDelay.Value = ClampToRange(numCurrentFXDelay, nValue);
                            break;
                        case 10://零线干扰开始判断延时
                            numNeutralDelaySart.Value = ClampToRange(numNeutralDelaySart, nValue);
                            break;
                        case 11://零线干扰结束判断延时
                            numNeutralDelayEnd.Value = ClampToRange(numNeutralDelayEnd, nValue);
                            break;
                        case 12://电流反向判断阀值
                            numericUpDown1.Value = ClampToRange(numericUpDown1, nValue);
                            break;
                        case 13://反极性判断延时时间
                            numFJXTime.Value = ClampToRange(numFJXTime, nValue);
                            break;
                        case 14://过载判断阀值1
                            // Over-load thresholds are held as whole numbers over 10000, so a
                            // result of 25000 shows as 2.5. A result of "0" is taken as 10000,
                            // which gives 1, the box's Minimum.
                            strSql = format.GetDetailDataWithScalerAndUnit(id, strSql, nScaler,"");
                            numOverLoadValue.Value = ClampToRange(numOverLoadValue, Convert.ToDecimal(strSql == "0" ? "10000" : strSql) / 10000m);
                            break;
                        case 15://过载判断阀值2
                            strSql = format.GetDetailDataWithScalerAndUnit(id, strSql, nScaler, "");
                            // Same conversion as threshold 1, applied to the second over-load box.
                            numOverLoadValue2.Value = ClampToRange(numOverLoadValue2, Convert.ToDecimal(strSql == "0" ? "10000" : strSql) / 10000m);
                            break;
                        case 16://失流判断
                            nudOpenCurrent.Value = ClampToRange(nudOpenCurrent, nValue);
                            break;
                        case 17://缺零线判断
                            nudMissNeutral.Value = ClampToRange(nudMissNeutral, nValue);
                            break;
                        case 18://掉电时间
                            nudPowerOutage.Value = ClampToRange(nudPowerOutage, nValue);
                            break;
                        case 19://旁路时间
                            nudBypass.Value = ClampToRange(nudBypass, nValue);
                            break;
                    }
                }
            }
            finally
            {
                meter.ResetMeter();
                meter.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes each checked parameter from its numeric box to the meter, then records the
        /// operator name on the meter. Settings and connection setup match the read handler.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string sPort = ini.ReadStrValue("COM", "COM", "COM1");//端口号
            int nBaud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));//波特率
            int nSleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));//休眠时间
            int nWaitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));//LPKV路数
            // Cleared so a stop left over from an earlier run does not end this one at once.
            stop = false;

            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meter.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo = ini.ReadStrValue("Config", "MeterNo", "");//表号
            string sPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");//主站地址     
            string sMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");//表地址
            string sPwd = ini.ReadStrValue("Config", "Password", "");
            meter.SetCom(sPort, nBaud);
            meter.SetPara(sPriAddr.PadLeft(2, '0'), sMeterAddr.PadLeft(2, '0'), sMeterNo);
            meter.Password = sPwd;
            meter.EK = null;
            meter.SleeppingTime = nSleepTime;
            meter.WaittingTime = nWaitTime;
            string strYN = "";
            FormatData format = new FormatData();
            try
            {
                // Disabled while programming so a click delivered by DoEvents in the loop cannot
                // start a second write.
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black,"\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, strYN gives the dialog's language key. The return still resets the
                // meter and closes the port in finally.
                if (!meter.ShakingHand(ref strYN))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + meter.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strYN));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strSql = string.Empty;
                string sMeterCMD = string.Empty;
                string strValue = string.Empty;
                // Same pass numbering and command IDs as the read handler. Each case also turns
                // its box into the plain number string that PackDlmsFormatData encodes.
                for (int k = 0; k < 20; k++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int nClassID = 0;
                    switch (k)
                    {
                        case 0://失压判断阀值1
                            if (!ckLowVoltageValue1.Checked) continue;
                            nClassID = 501002;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue1.Text + "......");
                            // Voltage thresholds go out in hundredths: 230.45 V is sent as 23045.
                            // Any digits past the hundredths are dropped by the int cast.
                            strValue = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1://失压判断阀值2
                            if (!ckLowVoltageValue2.Checked) continue;
                            nClassID = 501020;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckLowVoltageValue2.Text + "......");
                            strValue = ((int)(numLowVoltageValue2.Value * 100)).ToString();
                            break;
                        case 2://失压判断延时
                            if (!ckLowVoltageTime.Checked) continue;
                            nClassID = 501003;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckLowVoltageTime.Text + "......");
                            // Delays are sent as the box value's own text, with no scaling.
                            strValue = numLowVoltageTime.Value.ToString();
                            break;
                        case 3://过压判断阀值1
                            if (!ckOverVoltageValue1.Checked) continue;
                            nClassID = 501000;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue1.Text + "......");
                            strValue = strValue = ((int)(numOverVoltageValue1.Value * 100)).ToString();
                            break;
                        case 4://过压判断阀值2
                            if (!ckOverVoltageValue2.Checked) continue;
                            nClassID = 501021;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckOverVoltageValue2.Text + "......");
                            strValue = ((int)(numOverVoltageValue2.Value * 100)).ToString();
                            break;
                        case 5://过压判断延时
                            if (!ckOverVoltageTime.Checked) continue;
                            nClassID = 501001;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckOverVoltageTime.Text + "......");
                            strValue = numOverVoltageTime.Value.ToString();
                            break;
                        case 6://断相判断延时时间
                            if (!ckCutPhaseDelay.Checked) continue;
                            nClassID = 501011;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckCutPhaseDelay.Text + "......");
                            strValue = numCutPhaseDelay.Value.ToString();
                            break;
                        case 7://断相判断阀值
                            if (!ckCutPhaseValue.Checked) continue;
                            nClassID = 501022;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckCutPhaseValue.Text + "......");
                            strValue = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;
                        case 8://逆相序判断延时
                            if (!ckNXXDelay.Checked) continue;
                            nClassID = 501012;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckNXXDelay.Text + "......");
                            strValue = numNXXDelay.Value.ToString();
                            break;
                        case 9://电流反向判断延时时间
                            if (!ckCurrentFXDelay.Checked) continue;
                            nClassID = 501013;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckCurrentFXDelay.Text + "......");
                            strValue = numCurrentFXDelay.Value.ToString();
                            break;
                        case 10://零线干扰开始判断延时时间
                            if (!ckNeutralDelayStart.Checked) continue;
                            nClassID = 501042;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckNeutralDelayStart.Text + "......");
                            strValue = numNeutralDelaySart.Value.ToString();
                            break;
                        case 11://零线干扰结束判断延时时间
                            if (!ckNeutralDelayEnd.Checked) continue;
                            nClassID = 501043;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckNeutralDelayEnd.Text + "......");
                            strValue = numNeutralDelayEnd.Value.ToString();
                            break;
                        case 12://电流反向判断阀值
                            if (!ckReverseCurrentValue.Checked) continue;
                            nClassID = 501044;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckReverseCurrentValue.Text + "......");
                            // The reverse-current threshold in numericUpDown1 is scaled by 100
                            // like the voltage thresholds, so 1.25 A is sent as 125.
                            strValue = ((int)(numericUpDown1.Value * 100)).ToString();
                            break;
                        case 13://反极性判断延时时间
                            if (!ckFJXTime.Checked) continue;
                            nClassID = 501018;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckFJXTime.Text + "......");
                            strValue = numFJXTime.Value.ToString();
                            break;
                        case 14://过载判断阀值1
                            if (!ckOverLoadValue.Checked) continue;
                            nClassID = 511010;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckOverLoadValue.Text + "......");
                            // Multiplied by 10000, the inverse of the read conversion, so 2.5 is
                            // sent as 25000.
                            strValue = ((int)(numOverLoadValue.Value * 10000)).ToString();
                            break;
                        case 15://过载判断阀值2
                            if (!ckOverLoadValue2.Checked) continue;
                            nClassID = 511021;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckOverLoadValue2.Text + "......");
                            strValue = ((int)(numOverLoadValue2.Value * 10000)).ToString();
                            break;
                        case 16://失流判断
                            if (!cbOpenCurrent.Checked) continue;
                            nClassID = 501026;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbOpenCurrent.Text + "......");
                            // The int cast gives a plain integer string; for example, 30 is sent
                            // as "30".
                            strValue = ((int)nudOpenCurrent.Value).ToString();
                            break;
                        case 17://缺零线判断
                            if (!cbMissNeutral.Checked) continue;
                            nClassID = 501041;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbMissNeutral.Text + "......");
                            strValue = ((int)nudMissNeutral.Value).ToString();
                            break;
                        case 18://掉电时间
                            if (!cbPowerOutage.Checked) continue;
                            nClassID = 500102;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbPowerOutage.Text + "......");
                            strValue = ((int)nudPowerOutage.Value).ToString();
                            break;
                        case 19://旁路时间
                            if (!cbBtnBypass.Checked) continue;
                            nClassID = 501040;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbBtnBypass.Text + "......");
                            strValue = nudBypass.Value.ToString();
                            break;
                    }
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, nClassID);
                    // An ID with no table row is skipped, and its progress line gets no result.
                    DataTable dt = database.GetTable(strSql);
                    if (dt.Rows.Count == 0) continue;
                    // DataType from the row tells PackDlmsFormatData how to encode the value
                    // string into the data written.
                    int nType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    strSql = dt.Rows[0]["Obis"].ToString();
                    strSql = format.OBISToString(strSql);
                    sMeterCMD = dt.Rows[0]["ClassID"].ToString() + strSql + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN from the row is copied into WriteOrAction for this item. The
                    // operator write after the loop sets it to 1 directly.
                    meter.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    meter.MeterCmd = sMeterCMD;
                    // The packed data is set together with this item's command just before Write.
                    meter.WriteData = format.PackDlmsFormatData(strValue, nType);
                    bool bYN = meter.Write();
                    // A failed write is logged and the loop carries on with the next checked item;
                    // one failure does not end the run.
                    if (!bYN)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "("+ meter.ReturnErrorInfo+")"+"\r");
                        continue;
                    }
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                // Reached only when the loop finishes without a stop. It runs even when no item
                // was checked or every write failed. The operator name from sys.cfg is hex-encoded
                // as ASCII and written as data type 9 to class 0001, OBIS 0.0.96.1.3.255,
                // attribute 0200, with WriteOrAction fixed at 1.
                string sOperator = ini.ReadStrValue("Config", "Operator", "");
                meter.WriteOrAction = 1;
                meter.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                meter.WriteData = format.PackDlmsFormatData(format.AscToStrHex(sOperator), 9);
                bool bStatus = meter.Write();
            }
            finally
            {
                meter.ResetMeter();
                meter.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        #region Load
        /// <summary>
        /// Runs GetLocalLanguage once the control loads. The designer captions are replaced before
        /// the user sees them, and this.Text, which the export header uses, gets its localized
        /// title.
        /// </summary>
        private void EventParameter_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }
        #endregion

        /// <summary>
        /// Shows the current numFJXTime value in a message box; the button is hidden at design
        /// time.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            MessageBox.Show(numFJXTime.Value.ToString());
            
        }

        /// <summary>
        /// Writes the checked parameters to a configuration file instead of the meter. No port is
        /// opened and nothing is logged. Values are scaled and packed as in the program handler, so
        /// an exported line carries the same data a write would send.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList al = new ArrayList();
                string strSql = string.Empty;
                string sMeterCMD = string.Empty;
                string strValue = string.Empty;
                // The first entry is a header: # followed by the control's localized title.
                al.Add("#" + this.Text);
                for (int k = 0; k < 20; k++)
                {
                    Application.DoEvents();
                    // A stop request returns here before CfgFile.Save is reached, so nothing is
                    // saved.
                    if (stop) return;
                    int nClassID = 0;
                    switch (k)
                    {
                        case 0://失压判断阀值1
                            if (!ckLowVoltageValue1.Checked) continue;
                            nClassID = 501002;
                            strValue = ((int)(numLowVoltageValue1.Value * 100)).ToString();
                            break;
                        case 1://失压判断阀值2
                            if (!ckLowVoltageValue2.Checked) continue;
                            nClassID = 501020;
                            strValue = ((int)(numLowVoltageValue2.Value * 100)).ToString();
                            break;
                        case 2://失压判断延时
                            if (!ckLowVoltageTime.Checked) continue;
                            nClassID = 501003;
                            strValue = numLowVoltageTime.Value.ToString();
                            break;
                        case 3://过压判断阀值1
                            if (!ckOverVoltageValue1.Checked) continue;
                            nClassID = 501000;
                            strValue = strValue = ((int)(numOverVoltageValue1.Value * 100)).ToString();
                            break;
                        case 4://过压判断阀值2
                            if (!ckOverVoltageValue2.Checked) continue;
                            nClassID = 501021;
                            strValue = ((int)(numOverVoltageValue2.Value * 100)).ToString();
                            break;
                        case 5://过压判断延时
                            if (!ckOverVoltageTime.Checked) continue;
                            nClassID = 501001;
                            strValue = numOverVoltageTime.Value.ToString();
                            break;
                        case 6://断相判断延时时间
                            if (!ckCutPhaseDelay.Checked) continue;
                            nClassID = 501011;
                            strValue = numCutPhaseDelay.Value.ToString();
                            break;
                        case 7://断相判断阀值
                            if (!ckCutPhaseValue.Checked) continue;
                            nClassID = 501022;
                            strValue = ((int)(numCutPhaseValue.Value * 100)).ToString();
                            break;
                        case 8://逆相序判断延时
                            if (!ckNXXDelay.Checked) continue;
                            nClassID = 501012;
                            strValue = numNXXDelay.Value.ToString();
                            break;
                        case 9://电流反向判断延时时间
                            if (!ckCurrentFXDelay.Checked) continue;
                            nClassID = 501013;
                            strValue = numCurrentFXDelay.Value.ToString();
                            break;
                        case 10://零线干扰开始判断延时
                            if (!ckNeutralDelayStart.Checked) continue;
                            nClassID = 501042;
                            strValue = numNeutralDelaySart.Value.ToString();
                            break;
                        case 11://零线干扰结束判断延时
                            if (!ckNeutralDelayEnd.Checked) continue;
                            nClassID = 501043;
                            strValue = numNeutralDelayEnd.Value.ToString();
                            break;
                        case 12://电流反向判断阀值
                            if (!ckReverseCurrentValue.Checked) continue;
                            nClassID = 501044;
                            strValue = ((int)(numericUpDown1.Value * 100)).ToString();
                            break;
                        case 13://反极性判断延时时间
                            if (!ckFJXTime.Checked) continue;
                            nClassID = 501018;
                            strValue = numFJXTime.Value.ToString();
                            break;
                        case 14://过载判断阀值1
                            if (!ckOverLoadValue.Checked) continue;
                            nClassID = 511010;
                            strValue = ((int)(numOverLoadValue.Value * 10000)).ToString();
                            break;
                        case 15://过载判断阀值2
                            if (!ckOverLoadValue2.Checked) continue;
                            nClassID = 511021;
                            strValue = ((int)(numOverLoadValue2.Value * 10000)).ToString();
                            break;
                        case 16://失流判断延时
                            if (!cbOpenCurrent.Checked) continue;
                            nClassID = 501026;
                            strValue = ((int)nudOpenCurrent.Value).ToString();
                            break;
                        case 17://缺零线判断延时
                            if (!cbMissNeutral.Checked) continue;
                            nClassID = 501041;
                            strValue = ((int)nudMissNeutral.Value).ToString();
                            break;
                        case 18://掉电时间
                            if (!cbPowerOutage.Checked) continue;
                            nClassID = 500102;
                            strValue = ((int)nudPowerOutage.Value).ToString();
                            break;
                        case 19://旁路时间
                            if (!cbBtnBypass.Checked) continue;
                            nClassID = 501040;
                            strValue = nudBypass.Value.ToString();
                            break;
                    }
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, nClassID);
                    DataTable dt = database.GetTable(strSql);
                    // An ID with no row in Command_DLMS produces no line in the export.
                    if (dt.Rows.Count == 0) continue;
                    int nType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    strSql = dt.Rows[0]["Obis"].ToString();
                    strSql = format.OBISToString(strSql);
                    sMeterCMD = dt.Rows[0]["ClassID"].ToString() + strSql + dt.Rows[0]["Attribute"].ToString();
                  
                    // strValue is replaced by its packed form and stored with the command as
                    // #*command*data. For example: #*0003, the converted OBIS, 0200, then *, then
                    // the packed value.
                    strValue = format.PackDlmsFormatData(strValue, nType);
                    al.Add("#*" + sMeterCMD + "*" + strValue);
                }
                // CfgFile.Save receives the header followed by one line for each exported item, in
                // pass order.
                CfgFile cf = new CfgFile();
                cf.Save(al);
            }
            finally
            {
                // Only the cursor needs restoring here; no port was opened and no button was
                // disabled.
                this.Cursor = Cursors.Default;
            }
        }
    }
}
