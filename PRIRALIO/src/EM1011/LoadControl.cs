/*
 * Lets an operator read, program and export a meter's normal and emergency demand-limit settings
 * over DLMS. Read and write each take link and address settings from sys.cfg, open a Protocol
 * session and handshake. They then walk a fixed list of item indexes, skipping unticked items, and
 * look each command ID up in the Command_DLMS table to build a class, OBIS and attribute command.
 * Read parses replies into the controls, and write packs the same controls' values and sends them.
 * Export does the same lookup and packing without the link and hands the lines to CfgFile. All
 * three run on the UI thread, pump messages between items and share the stop flag.
 */
#region 命名空间引用
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Protocol;
using IniFiles;
using Database;
#endregion

namespace PRIRALIO.EM1011
{
    /// <summary>
    /// 负荷管理
    /// </summary>
    public class LoadControl : UserControl
    {
        /// <summary>
        /// Held as a Form, but every use casts it to Main_EM1011 for logging. The constructor only
        /// accepts Main_EM1011, so the cast holds.
        /// </summary>
        private Form main;
        /// <summary>
        /// Outer group that holds both setting groups and ckAll. It is docked to fill the space
        /// under the button panel.
        /// </summary>
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.CheckBox ckNomalCutTimes;
        private System.Windows.Forms.CheckBox ckNomalTime;
        private System.Windows.Forms.CheckBox ckNomalLimitValue;
        private System.Windows.Forms.CheckBox ckNormalControl;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbEmergency;
        private System.Windows.Forms.CheckBox ckEmergencyControl;
        private System.Windows.Forms.CheckBox ckEmergencyCutTimes;
        private System.Windows.Forms.CheckBox ckEmergencyLimitValue;
        private System.Windows.Forms.CheckBox ckEmergencyTime;
        private System.Windows.Forms.GroupBox gbNomal;
        private System.Windows.Forms.ComboBox cbNomalEnable;
        /// <summary>
        /// Normal limit (Y) in kW, shown with one decimal place, stepping by 0.5 from a minimum of
        /// 0.5. Read divides the meter value by 1000 into it, and write and export multiply its
        /// text by 1000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numNomalValue;
        /// <summary>
        /// Emergency count (n2). The designer gives it a range of 0 to 3 and a starting value of 2.
        /// Read fills it from 511007, and write and export send its text for the same ID.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numEmergencyCutTimes;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Emergency interval (T2) in minutes, kept to 2 to 60 by the designer.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numEmergencyTime;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Emergency limit (S). It has the same one-decimal, 0.5-step layout and the same ×1000
        /// conversions as numNomalValue.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numEmergencyLimitValue;
        private System.Windows.Forms.ComboBox cbEmergencyEnable;
        /// <summary>
        /// Holds n1 for command 511003. It is both filled by read and sent by write and export. The
        /// designer sets Maximum 3 and a starting value of 2.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numNomalCutTimes_Remain;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Normal interval (T1) in minutes, 2 to 60. Write and export send its Text unchanged.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numNomalTime;
        private System.Windows.Forms.Label lbUnit;
        /// <summary>
        /// Read-only box that read item 4 (511008) fills as text. Write and export have no index
        /// for it.
        /// </summary>
        private System.Windows.Forms.TextBox txtNomalCutTimes_Remain;
        private System.Windows.Forms.CheckBox ckNomalCutTimes_Remain;
        /// <summary>
        /// Read-only box that read item 9 (511009) fills. It is never written or exported.
        /// </summary>
        private System.Windows.Forms.TextBox txtEmergencyCutTimes_Remain;
        private System.Windows.Forms.CheckBox ckEmergencyCutTimes_Remain;
        private System.Windows.Forms.Button btnExportCfg;
        /// <summary>
        /// Gives every caption and log string by key, including the per-command progress keys
        /// "DlmsCmd" plus the command ID.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Each handler declares its own local FormatData named format, which hides this field
        /// inside that handler.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the localised error dialog after a failed handshake in read or write.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked before each item in read, write and export. When true, the loop returns and any
        /// finally block still runs.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Used by all three handlers to fetch the Command_DLMS row for each ticked item's ID.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 构造函数
        /// <summary>
        /// 负荷管理
        /// </summary>
        /// <param name="m">主窗体对象</param>
        /// <param name="canread">是否可以抄表</param>
        /// <param name="canwrite">是否可以编程</param>
        public LoadControl(Main_EM1011 m, bool canread, bool canwrite)
        {
            // Read and write are enabled from the caller's rights. Export stays enabled either
            // way.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        #endregion

        #region 窗口加载事件
        /// <summary>
        /// Wired to Load in InitializeComponent. The combos have no items until this runs.
        /// </summary>
        private void LoadControl_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }
        #endregion

        #region 获取本地语言信息
        /// <summary>
        /// 获取本地语言信息
        /// </summary>
        private void GetLocalLanguage()
        {
            // The panel title is also the header line written by export.
            this.Text = lang.GetLanguage("DSM");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("DSM");
            gbNomal.Text = lang.GetLanguage("NormalDSM");
            gbEmergency.Text = lang.GetLanguage("EmergencyDSM");
            ckEmergencyControl.Text = lang.GetLanguage("DSMControl");
            ckEmergencyLimitValue.Text = lang.GetLanguage("DemandLimitation") + "(S)"; ;
            ckEmergencyTime.Text = lang.GetLanguage("TimeIntervalOfContactorOpened") + "(T2)";
            ckEmergencyCutTimes.Text = lang.GetLanguage("NumberOfContactor") + "(n2)";
            ckNormalControl.Text = lang.GetLanguage("DSMControl");
            ckNomalLimitValue.Text = lang.GetLanguage("DemandLimitation") + "(Y)";
            ckNomalTime.Text = lang.GetLanguage("TimeIntervalOfContactorOpened") + "(T1)";
            ckNomalCutTimes.Text = lang.GetLanguage("NumberOfContactor") + "(n1)";
            // Both remaining-count captions carry a read-only marker, matching that only the read
            // loop has indexes for them.
            ckEmergencyCutTimes_Remain.Text = lang.GetLanguage("NumberOfContactorRemain") + "(" + lang.GetLanguage("ReadOnly") + ")";
            ckNomalCutTimes_Remain.Text = lang.GetLanguage("NumberOfContactorRemain") + "(" + lang.GetLanguage("ReadOnly") + ")";
            // The item order is the wire value: index 0 means disabled and 1 means enabled. A read
            // sets SelectedIndex straight from the meter value and a write sends SelectedIndex, so
            // reordering or inserting items would change what gets programmed.
            cbNomalEnable.Items.Add(lang.GetLanguage("Disnable"));
            cbNomalEnable.Items.Add(lang.GetLanguage("Enable"));
            // Defaults to disabled until a read replaces it.
            cbNomalEnable.SelectedIndex = 0;
            // Same order rule as the normal combo: index 0 is disabled and 1 is enabled.
            cbEmergencyEnable.Items.Add(lang.GetLanguage("Disnable"));
            cbEmergencyEnable.Items.Add(lang.GetLanguage("Enable"));
            cbEmergencyEnable.SelectedIndex = 0;
        }
        #endregion

        #region 全选事件
        /// <summary>
        /// Also ticks the two remaining-count boxes, which only the read loop uses. Write and
        /// export ignore them.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Unticking ckAll clears all ten boxes. After that a read sends nothing past the
            // handshake, export saves only its header line, and a write sends only the operator
            // name.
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
        #endregion

        #region 抄读事件
        /// <summary>
        /// Reads each ticked item from the meter in one session. Its ten indexes map to command IDs
        /// differently from the eight in write and export, because indexes 4 and 9 here are the
        /// read-only remaining counts.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region 初始化
            // Settings are parsed on every click, so edits to sys.cfg apply to the next read
            // without a restart.
            IniFiles.IniFiles inf = new IniFiles.IniFiles();
            // Link settings come from sys.cfg beside the executable, and missing keys fall back to
            // the defaults given. A non-numeric value throws from Convert before any port is
            // opened.
            inf.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strCom = inf.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(inf.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(inf.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inf.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(inf.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared at the start so an earlier stop does not end this run before its first item.
            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts "True" or "False" in any letter case and throws for other
            // text, before any port is opened.
            p.RS485 = Convert.ToBoolean(inf.ReadStrValue("COM", "RS485", "False"));
            // MeterNo goes to SetPara as its third argument, after the two padded addresses.
            string strMeterNo = inf.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = inf.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = inf.ReadStrValue("Config", "MeterAddr", "");
            // The PLCPassword key becomes the session password, and an absent key gives an empty
            // one.
            string strPassword = inf.ReadStrValue("Config", "PLCPassword", "");//密码
            p.SetCom(strCom, BaudRate);
            // Both addresses are padded to two characters, so "5" becomes "05" and an empty
            // MeterAddr becomes "00".
            p.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            p.Password = strPassword;
            p.EK = null;
            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;
            // Reused first for the handshake's error key and then for each reply.
            string sret = "";

            string sSql = "";
            #endregion 初始化

            // This local instance is the FormatData that every parse below uses.
            FormatData format = new FormatData();

            try
            {
                // Disabled before the handshake, and DoEvents in the loop keeps the window
                // responsive. A disabled button does not raise Click, so a second read session
                // cannot start inside this one.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                #region 握手
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the method returns, but the finally block still resets the
                // meter and closes the port.
                if (!p.ShakingHand(ref sret))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                    // On failure, sret holds a language key, which is looked up for the dialog
                    // text.
                    dlg.ErrorDlg(lang.GetLanguage(sret));
                    return;
                }
                else
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                string cmd = string.Empty;
                string strOBIS = string.Empty;
                // Indexes 0 to 4 are the normal group (control, Y, T1, n1, remaining) and 5 to 9
                // are the emergency group in the same order. The index order is the order the
                // meter is asked.
                for (int i = 0; i < 10; i++)
                {
                    // Lets the window repaint and handle clicks between meter round trips, since
                    // the whole read runs on the UI thread.
                    Application.DoEvents();
                    // Stop is only seen here, so it takes effect between items and never
                    // interrupts a round trip already under way.
                    if (stop) return;

                    // Each index from 0 to 9 either sets an ID or continues, so the query never
                    // runs with 0.
                    int cmdID = 0;

                    #region 获取命令ID
                    // The progress text is logged before the request so that Success or Failure
                    // lands on the same log line.
                    switch (i)
                    {
                        case 0:
                            // This continue moves to the next loop item, not just out of the
                            // switch, so an unticked item sends nothing.
                            if (ckNormalControl.Checked == false) continue;
                            cmdID = 511000;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511000") + "......");
                            break;
                        case 1:
                            if (ckNomalLimitValue.Checked == false) continue;
                            cmdID = 511001;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511001") + "......");
                            break;
                        case 2:
                            if (ckNomalTime.Checked == false) continue;
                            cmdID = 511002;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511002") + "......");
                            break;
                        case 3:
                            if (ckNomalCutTimes.Checked == false) continue;
                            cmdID = 511003;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511003") + "......");
                            break;
                        case 4:
                            if (ckNomalCutTimes_Remain.Checked == false) continue;
                            cmdID = 511008;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511008") + "......");
                            break;
                        case 5:
                            if (ckEmergencyControl.Checked == false) continue;
                            cmdID = 511004;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511004") + "......");
                            break;
                        case 6:
                            if (ckEmergencyLimitValue.Checked == false) continue;
                            cmdID = 511005;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511005") + "......");
                            break;
                        case 7:
                            if (ckEmergencyTime.Checked == false) continue;
                            cmdID = 511006;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511006") + "......");
                            break;
                        case 8:
                            if (ckEmergencyCutTimes.Checked == false) continue;
                            cmdID = 511007;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511007") + "......");
                            break;
                        case 9:
                            if (ckEmergencyCutTimes_Remain.Checked == false) continue;
                            cmdID = 511009;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511009") + "......");
                            break;
                    }
                    #endregion

                    // The ID is an int from the switch, formatted straight into the query.
                    sSql = "Select * From Command_DLMS Where CmdID={0}";
                    sSql = string.Format(sSql, cmdID);
                    DataTable dt = database.GetTable(sSql);
                    // An ID without a Command_DLMS row is skipped. Its progress line stays without
                    // a result.
                    if (dt.Rows.Count.Equals(0))
                    {
                        continue;
                    }
                    string str = "";
                    int scaler = 0;
                    // OBISToString converts the Obis column into the form that is joined into the
                    // command. The write uses the same conversion for its literal operator OBIS.
                    strOBIS = dt.Rows[0]["Obis"].ToString();
                    // This ID comes from the row and is what the value parser receives.
                    int CmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    strOBIS = format.OBISToString(strOBIS);
                    // The command is ClassID, converted OBIS and Attribute joined in that order.
                    cmd = dt.Rows[0]["ClassID"].ToString() + strOBIS + dt.Rows[0]["Attribute"].ToString();
                    // Scaler and unit start from the database values and are replaced below for
                    // register classes.
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    str = dt.Rows[0]["DataUnits"].ToString();
                    string strClassID = dt.Rows[0]["ClassID"].ToString();
                    // For class 3 and 4 objects (DLMS register and extended register), attribute 2
                    // is the value and attribute 3 is its scaler_unit. The meter's own scaler and
                    // unit are read first and replace the database ones.
                    if ((strClassID == "0003" || strClassID == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // Same class and OBIS as the value, with attribute 0300 in place of 0200.
                        string _cmd = dt.Rows[0]["ClassID"].ToString() + strOBIS + "0300";
                        p.MeterCmd = _cmd;
                        // This adds a second round trip for each register item, made before the
                        // value itself is read.
                        sret = p.Read();
                        // If the scaler_unit read fails, the whole item is skipped with no
                        // fallback to the database scaler.
                        if (sret == "" || sret == null)
                        {
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                            continue;
                        }


                        // For example, a parsed text of "-1,27" gives scaler -1 and unit byte 27.
                        // A text without a comma makes temp[1] throw.
                        sret = format.GetDetailData_DLMS(sret);
                        string[] temp = sret.Split(',');
                        // The parsed reply is "scaler,unitcode", and the unit code is mapped to
                        // its text.
                        scaler = Convert.ToInt16(temp[0]);
                        // Convert.ToByte throws for a negative unit code or one above 255, which
                        // ends the read through the finally block.
                        str = format.GetDlmsUnit(Convert.ToByte(temp[1]));
                    }
                    // The same session is reused, so the value read follows the scaler read on one
                    // link.
                    p.MeterCmd = cmd;
                    sret = p.Read();
                    // A null or empty reply counts as failure. The item is logged in red and the
                    // loop moves on.
                    if (sret == "" || sret == null)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }

                    ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // These indexes match the switch above, not the write loop.
                    switch (i)
                    {
                        // A reply whose text from the fourth character on is "1" selects Enable.
                        // Text such as "abc" throws from Convert.ToByte.
                        case 0:
                            // The reply from index 3 onward must parse as 0 or 1 to be a valid
                            // combo index. Any other number makes the SelectedIndex setter throw,
                            // ending the method.
                            cbNomalEnable.SelectedIndex = Convert.ToByte(sret.Substring(3));
                            break;
                        case 1:
                            // The meter value is 1000 times the kW figure shown, so 1500 is shown
                            // as 1.500. The formatted text must be a whole number for
                            // Convert.ToInt32. The result is clamped to the control's Minimum of
                            // 0.5 and its default Maximum of 100, as setting Value outside them
                            // throws.
                            int v_int = Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(CmdID, sret, scaler, ""));
                            numNomalValue.Value = ClampToRange(numNomalValue, v_int / 1000.000M);
                            break;
                        case 2:
                            // Clamped to 2 to 60 minutes, the control's range, as setting Value
                            // outside it throws.
                            numNomalTime.Value = ClampToRange(numNomalTime, Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(CmdID, sret, scaler, "")));
                            break;
                        case 3:
                            // numNomalCutTimes_Remain is the editable n1 field for 511003, with a
                            // range of 0 to 3. The read-only remaining count goes to
                            // txtNomalCutTimes_Remain below.
                            numNomalCutTimes_Remain.Value = ClampToRange(numNomalCutTimes_Remain, Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(CmdID, sret, scaler, "")));
                            break;
                        case 4:
                            // Shown as text, so no range applies.
                            txtNomalCutTimes_Remain.Text = format.GetDetailDataWithScalerAndUnit(CmdID, sret, scaler, "");
                            break;
                        case 5:
                            // Same rules as index 0: only 0 or 1 are accepted as the combo index.
                            cbEmergencyEnable.SelectedIndex = Convert.ToByte(sret.Substring(3));
                            break;
                        case 6:
                            // v_int is declared under case 1, but the whole switch shares one
                            // scope, so case 6 assigns that same variable.
                            v_int = Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(CmdID, sret, scaler, ""));
                            // Same scaling as the normal limit: 2500 is shown as 2.500 kW.
                            numEmergencyLimitValue.Value = ClampToRange(numEmergencyLimitValue, v_int / 1000.000M);
                            break;
                        case 7:
                            // Emergency T2 gets the same 2 to 60 clamp as T1.
                            numEmergencyTime.Value = ClampToRange(numEmergencyTime, Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(CmdID, sret, scaler, "")));
                            break;
                        case 8:
                            // n2 is clamped to the control's 0 to 3 range.
                            numEmergencyCutTimes.Value = ClampToRange(numEmergencyCutTimes, Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(CmdID, sret, scaler, "")));
                            break;
                        case 9:
                            txtEmergencyCutTimes_Remain.Text = format.GetDetailDataWithScalerAndUnit(CmdID, sret, scaler, "");
                            break;
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including handshake failure, a stop and an exception
                // from parsing.
                p.ResetMeter();
                // The reset is sent while the port is still open. Closing first would leave
                // ResetMeter without a link.
                p.CloseCom();
                this.Cursor = Cursors.Default;
                // Read can only be clicked while it is enabled, so setting true here restores the
                // constructor's choice.
                btnReadMeter.Enabled = true;
            }
        }
        #endregion

        #region 编程事件
        /// <summary>
        /// Writes each ticked item, then writes the operator name. There are only eight indexes
        /// because the remaining counts are never written.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {

            #region 初始化
            // The same sys.cfg settings as the read. The Operator key is read later from this same
            // object.
            IniFiles.IniFiles inf = new IniFiles.IniFiles();
            inf.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strCom = inf.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(inf.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(inf.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inf.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(inf.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(inf.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = inf.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = inf.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = inf.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = inf.ReadStrValue("Config", "PLCPassword", "");//密码
            p.SetCom(strCom, BaudRate);
            p.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            p.Password = strPassword;
            p.EK = null;
            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;
            string sret = "";

            string sSql = "";
            #endregion 初始化

            FormatData format = new FormatData();

            try
            {
                // Disabled for the run for the same reason as the read button. Read and export
                // stay clickable during it.
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                #region 握手
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake returns before any item is sent, and the finally block still
                // runs.
                if (!p.ShakingHand(ref sret))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");

                    dlg.ErrorDlg(lang.GetLanguage(sret));
                    return;
                }
                else
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                string cmd = string.Empty;
                string strOBIS = string.Empty;
                // Each ticked case sets this before use, so a value from the previous item is
                // never sent.
                string strWriteData = string.Empty;
                string strOperator;
                bool b;
                // Index 4 here is emergency control, unlike the read loop where 4 is the normal
                // remaining count.
                for (int i = 0; i < 8; i++)
                {
                    // Pumps messages before each write so the log repaints and a stop request can
                    // be handled.
                    Application.DoEvents();
                    if (stop) return;

                    int cmdID = 0;

                    #region 获取命令ID
                    // Case order here is the order items are written, normal group first, then
                    // emergency.
                    switch (i)
                    {
                        case 0:
                            if (ckNormalControl.Checked == false) continue;
                            cmdID = 511000;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511000") + "......");
                            // The combo index is sent as the value: "0" disables and "1" enables.
                            strWriteData = cbNomalEnable.SelectedIndex.ToString();
                            break;
                        case 1:
                            if (ckNomalLimitValue.Checked == false) continue;
                            cmdID = 511001;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511001") + "......");
                            // The control shows one decimal place, so Text such as "1.5" times
                            // 1000 gives the decimal 1500.0 with its scale kept. Dropping the last
                            // two characters removes ".0" and leaves "1500". This relies on the
                            // control always showing exactly one decimal place.
                            strWriteData = (Convert.ToDecimal(numNomalValue.Text) * 1000).ToString();
                            strWriteData = strWriteData.Substring(0, strWriteData.Length - 2);
                            break;
                        case 2:
                            if (ckNomalTime.Checked == false) continue;
                            cmdID = 511002;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511002") + "......");
                            // Sent as displayed, for example "15" for fifteen minutes. Packing
                            // then follows the row's DataType.
                            strWriteData = numNomalTime.Text;
                            break;
                        case 3:
                            if (ckNomalCutTimes.Checked == false) continue;
                            cmdID = 511003;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511003") + "......");
                            // Sends n1 from numNomalCutTimes_Remain, the same control a read fills
                            // for 511003.
                            strWriteData = numNomalCutTimes_Remain.Text;
                            break;
                        case 4:
                            if (ckEmergencyControl.Checked == false) continue;
                            cmdID = 511004;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511004") + "......");
                            // Emergency enable uses the same index-as-value rule.
                            strWriteData = cbEmergencyEnable.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (ckEmergencyLimitValue.Checked == false) continue;
                            cmdID = 511005;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511005") + "......");
                            // For example, "0.5" gives 500.0 and the trim leaves "500".
                            strWriteData = (Convert.ToDecimal(numEmergencyLimitValue.Text) * 1000).ToString();
                            strWriteData = strWriteData.Substring(0, strWriteData.Length - 2);
                            break;
                        case 6:
                            if (ckEmergencyTime.Checked == false) continue;
                            cmdID = 511006;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511006") + "......");
                            // T2 is sent as shown, within the control's 2 to 60 range.
                            strWriteData = numEmergencyTime.Text;
                            break;
                        case 7:
                            if (ckEmergencyCutTimes.Checked == false) continue;
                            cmdID = 511007;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511007") + "......");
                            // n2 goes as text from 0 to 3.
                            strWriteData = numEmergencyCutTimes.Text;
                            break;
                    }
                    #endregion

                    sSql = "Select * From Command_DLMS Where CmdID={0}";
                    sSql = string.Format(sSql, cmdID);
                    DataTable dt = database.GetTable(sSql);
                    // An item with no Command_DLMS row is skipped. Its progress line stays without
                    // a result and nothing is sent.
                    if (dt.Rows.Count.Equals(0))
                    {
                        continue;
                    }
                    // Read before packing because it decides the DLMS encoding of the text value.
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    strOBIS = dt.Rows[0]["Obis"].ToString();
                    strOBIS = format.OBISToString(strOBIS);
                    // Built the same way as in the read, so a read and a write of one ID address
                    // the same attribute.
                    cmd = dt.Rows[0]["ClassID"].ToString() + strOBIS + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN from the row selects between a write and an action for this
                    // command.
                    p.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    p.MeterCmd = cmd;
                    // DataType from the row decides how the text value is packed.
                    p.WriteData = format.PackDlmsFormatData(strWriteData, dataType);
                    // A failed write is logged and the loop carries on. Items written earlier in
                    // the loop stay written.
                    bool ok = p.Write();
                    // The failure text comes from the protocol's own error info.
                    if (!ok)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                    }
                    else
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                }
                // Runs after the loop whatever was ticked, and is skipped only when the loop
                // returned on stop. The operator name from sys.cfg goes as ASCII hex into
                // attribute 2 of the class 1 object 0.0.96.1.3.255, packed as DLMS type 9
                // (octet-string).
                strOperator = inf.ReadStrValue("Config", "Operator", "");
                // Set explicitly because the last loop item left WriteOrAction at its own row's
                // Write_YN.
                p.WriteOrAction = 1;
                // Class "0001", the converted OBIS, and attribute "0200", joined in the same order
                // as table commands.
                p.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                p.WriteData = format.PackDlmsFormatData(format.AscToStrHex(strOperator), 9);

                // Nothing is logged for this write, whether it succeeds or fails.
                b = p.Write();
            }
            finally
            {
                // Runs on every exit path, including handshake failure and a stop.
                p.ResetMeter();
                // Reset comes before close for the same reason as in the read.
                p.CloseCom();
                this.Cursor = Cursors.Default;
                // Restores the write button even when the run ended on an exception.
                btnWriteMeter.Enabled = true;
            }

        }
        #endregion

        #region 导出参数事件
        /// <summary>
        /// Builds the same packed values a write would send without opening the serial link, then
        /// hands the lines to CfgFile to save.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Export never opens the serial port, so it needs no sys.cfg settings.
            FormatData format = new FormatData();

            try
            {
                // The cursor is reset in the finally block even if packing throws.
                this.Cursor = Cursors.WaitCursor;

                #region 初始化
                // Lines are kept in the order added: the header first, then one line per exported
                // item.
                System.Collections.ArrayList fileContentArrayList = new System.Collections.ArrayList();

                string sSql = string.Empty;
                string cmd = string.Empty;
                string strWriteData = string.Empty;
                #endregion 初始化

                // The first line is "#" followed by the localised panel title.
                fileContentArrayList.Add("#" + this.Text);

                // Uses the same index-to-command mapping as the write loop, so the file matches
                // what a write would send.
                for (int i = 0; i < 8; i++)
                {
                    // Export also pumps messages and honours stop between items.
                    Application.DoEvents();
                    // Returning here skips Save, so no file is produced for a stopped export.
                    if (stop) return;

                    int cmdID = 0;

                    #region 获取命令ID
                    switch (i)
                    {
                        case 0:
                            if (ckNormalControl.Checked == false) continue;
                            cmdID = 511000;
                            // Enable state goes as its combo index, exactly as write sends it.
                            strWriteData = cbNomalEnable.SelectedIndex.ToString();
                            break;
                        case 1:
                            if (ckNomalLimitValue.Checked == false) continue;
                            cmdID = 511001;
                            strWriteData = (Convert.ToDecimal(numNomalValue.Text) * 1000).ToString();
                            // Same ".0" trim as the write path: "2.0" becomes "2000.0" and then
                            // "2000".
                            strWriteData = strWriteData.Substring(0, strWriteData.Length - 2);
                            break;
                        case 2:
                            if (ckNomalTime.Checked == false) continue;
                            cmdID = 511002;
                            strWriteData = numNomalTime.Text;
                            break;
                        case 3:
                            if (ckNomalCutTimes.Checked == false) continue;
                            cmdID = 511003;
                            // n1 comes from the same control that write sends for 511003.
                            strWriteData = numNomalCutTimes_Remain.Text;
                            break;
                        case 4:
                            if (ckEmergencyControl.Checked == false) continue;
                            cmdID = 511004;
                            // Emergency enable uses the same index rule as the normal one.
                            strWriteData = cbEmergencyEnable.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (ckEmergencyLimitValue.Checked == false) continue;
                            cmdID = 511005;
                            strWriteData = (Convert.ToDecimal(numEmergencyLimitValue.Text) * 1000).ToString();
                            strWriteData = strWriteData.Substring(0, strWriteData.Length - 2);
                            break;
                        case 6:
                            if (ckEmergencyTime.Checked == false) continue;
                            cmdID = 511006;
                            // T2 is taken as shown.
                            strWriteData = numEmergencyTime.Text;
                            break;
                        case 7:
                            if (ckEmergencyCutTimes.Checked == false) continue;
                            cmdID = 511007;
                            // n2 is taken as shown.
                            strWriteData = numEmergencyCutTimes.Text;
                            break;
                    }
                    #endregion

                    sSql = "Select * From Command_DLMS Where CmdID={0}";
                    sSql = string.Format(sSql, cmdID);
                    DataTable dt = database.GetTable(sSql);
                    // A missing row means no line for that item in the file.
                    if (dt.Rows.Count.Equals(0))
                    {
                        continue;
                    }

                    // DataType from the row drives the packing, the same as in the write path.
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    string strOBIS = dt.Rows[0]["Obis"].ToString();
                    strOBIS = format.OBISToString(strOBIS);
                    cmd = dt.Rows[0]["ClassID"].ToString() + strOBIS + dt.Rows[0]["Attribute"].ToString();
                    // The raw value is replaced by its packed form, and each ticked case sets it
                    // afresh on the next pass.
                    strWriteData = format.PackDlmsFormatData(strWriteData, dataType);
                    // Each entry is "#*", then the command, then "*", then the packed data.
                    fileContentArrayList.Add("#*" + cmd + "*" + strWriteData);
                }

                CfgFile cfg = new CfgFile();
                // Save gets the whole list, header included. When nothing is ticked, the list
                // holds only the header line.
                cfg.Save(fileContentArrayList);
            }
            finally
            {
                // Runs after Save, after a stop return, or after an exception from conversion or
                // packing.
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed during an explicit dispose. The base call
            // handles the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.gbEmergency = new System.Windows.Forms.GroupBox();
            this.txtEmergencyCutTimes_Remain = new System.Windows.Forms.TextBox();
            this.ckEmergencyCutTimes_Remain = new System.Windows.Forms.CheckBox();
            this.numEmergencyCutTimes = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numEmergencyTime = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numEmergencyLimitValue = new System.Windows.Forms.NumericUpDown();
            this.cbEmergencyEnable = new System.Windows.Forms.ComboBox();
            this.ckEmergencyControl = new System.Windows.Forms.CheckBox();
            this.ckEmergencyCutTimes = new System.Windows.Forms.CheckBox();
            this.ckEmergencyLimitValue = new System.Windows.Forms.CheckBox();
            this.ckEmergencyTime = new System.Windows.Forms.CheckBox();
            this.gbNomal = new System.Windows.Forms.GroupBox();
            this.txtNomalCutTimes_Remain = new System.Windows.Forms.TextBox();
            this.ckNomalCutTimes_Remain = new System.Windows.Forms.CheckBox();
            this.numNomalCutTimes_Remain = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numNomalTime = new System.Windows.Forms.NumericUpDown();
            this.lbUnit = new System.Windows.Forms.Label();
            this.numNomalValue = new System.Windows.Forms.NumericUpDown();
            this.cbNomalEnable = new System.Windows.Forms.ComboBox();
            this.ckNormalControl = new System.Windows.Forms.CheckBox();
            this.ckNomalCutTimes = new System.Windows.Forms.CheckBox();
            this.ckNomalLimitValue = new System.Windows.Forms.CheckBox();
            this.ckNomalTime = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara.SuspendLayout();
            this.gbEmergency.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEmergencyCutTimes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEmergencyTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEmergencyLimitValue)).BeginInit();
            this.gbNomal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNomalCutTimes_Remain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNomalTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNomalValue)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.gbEmergency);
            this.gbMeterPara.Controls.Add(this.gbNomal);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 49);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(567, 548);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // gbEmergency
            // 
            this.gbEmergency.Controls.Add(this.txtEmergencyCutTimes_Remain);
            this.gbEmergency.Controls.Add(this.ckEmergencyCutTimes_Remain);
            this.gbEmergency.Controls.Add(this.numEmergencyCutTimes);
            this.gbEmergency.Controls.Add(this.label2);
            this.gbEmergency.Controls.Add(this.numEmergencyTime);
            this.gbEmergency.Controls.Add(this.label3);
            this.gbEmergency.Controls.Add(this.numEmergencyLimitValue);
            this.gbEmergency.Controls.Add(this.cbEmergencyEnable);
            this.gbEmergency.Controls.Add(this.ckEmergencyControl);
            this.gbEmergency.Controls.Add(this.ckEmergencyCutTimes);
            this.gbEmergency.Controls.Add(this.ckEmergencyLimitValue);
            this.gbEmergency.Controls.Add(this.ckEmergencyTime);
            this.gbEmergency.Location = new System.Drawing.Point(20, 219);
            this.gbEmergency.Name = "gbEmergency";
            this.gbEmergency.Size = new System.Drawing.Size(440, 180);
            this.gbEmergency.TabIndex = 9;
            this.gbEmergency.TabStop = false;
            this.gbEmergency.Text = "紧急容量控";
            // 
            // txtEmergencyCutTimes_Remain
            // 
            this.txtEmergencyCutTimes_Remain.Location = new System.Drawing.Point(276, 136);
            this.txtEmergencyCutTimes_Remain.Name = "txtEmergencyCutTimes_Remain";
            this.txtEmergencyCutTimes_Remain.ReadOnly = true;
            this.txtEmergencyCutTimes_Remain.Size = new System.Drawing.Size(121, 21);
            this.txtEmergencyCutTimes_Remain.TabIndex = 70;
            // 
            // ckEmergencyCutTimes_Remain
            // 
            this.ckEmergencyCutTimes_Remain.AutoSize = true;
            this.ckEmergencyCutTimes_Remain.Location = new System.Drawing.Point(28, 138);
            this.ckEmergencyCutTimes_Remain.Name = "ckEmergencyCutTimes_Remain";
            this.ckEmergencyCutTimes_Remain.Size = new System.Drawing.Size(72, 16);
            this.ckEmergencyCutTimes_Remain.TabIndex = 69;
            this.ckEmergencyCutTimes_Remain.Text = "剩余次数";
            this.ckEmergencyCutTimes_Remain.UseVisualStyleBackColor = true;
            // 
            // numEmergencyCutTimes
            // 
            this.numEmergencyCutTimes.Location = new System.Drawing.Point(276, 109);
            this.numEmergencyCutTimes.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numEmergencyCutTimes.Name = "numEmergencyCutTimes";
            this.numEmergencyCutTimes.Size = new System.Drawing.Size(121, 21);
            this.numEmergencyCutTimes.TabIndex = 68;
            this.numEmergencyCutTimes.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(403, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 67;
            this.label2.Text = "min.";
            // 
            // numEmergencyTime
            // 
            this.numEmergencyTime.Location = new System.Drawing.Point(276, 82);
            this.numEmergencyTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numEmergencyTime.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numEmergencyTime.Name = "numEmergencyTime";
            this.numEmergencyTime.Size = new System.Drawing.Size(121, 21);
            this.numEmergencyTime.TabIndex = 66;
            this.numEmergencyTime.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(403, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 65;
            this.label3.Text = "kW";
            // 
            // numEmergencyLimitValue
            // 
            this.numEmergencyLimitValue.DecimalPlaces = 1;
            this.numEmergencyLimitValue.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numEmergencyLimitValue.Location = new System.Drawing.Point(276, 55);
            this.numEmergencyLimitValue.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numEmergencyLimitValue.Name = "numEmergencyLimitValue";
            this.numEmergencyLimitValue.Size = new System.Drawing.Size(121, 21);
            this.numEmergencyLimitValue.TabIndex = 64;
            this.numEmergencyLimitValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbEmergencyEnable
            // 
            this.cbEmergencyEnable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEmergencyEnable.FormattingEnabled = true;
            this.cbEmergencyEnable.Location = new System.Drawing.Point(276, 29);
            this.cbEmergencyEnable.Name = "cbEmergencyEnable";
            this.cbEmergencyEnable.Size = new System.Drawing.Size(121, 20);
            this.cbEmergencyEnable.TabIndex = 63;
            // 
            // ckEmergencyControl
            // 
            this.ckEmergencyControl.AutoSize = true;
            this.ckEmergencyControl.Location = new System.Drawing.Point(28, 31);
            this.ckEmergencyControl.Name = "ckEmergencyControl";
            this.ckEmergencyControl.Size = new System.Drawing.Size(72, 16);
            this.ckEmergencyControl.TabIndex = 1;
            this.ckEmergencyControl.Text = "功能选择";
            this.ckEmergencyControl.UseVisualStyleBackColor = true;
            // 
            // ckEmergencyCutTimes
            // 
            this.ckEmergencyCutTimes.AutoSize = true;
            this.ckEmergencyCutTimes.Location = new System.Drawing.Point(28, 111);
            this.ckEmergencyCutTimes.Name = "ckEmergencyCutTimes";
            this.ckEmergencyCutTimes.Size = new System.Drawing.Size(108, 16);
            this.ckEmergencyCutTimes.TabIndex = 7;
            this.ckEmergencyCutTimes.Text = "超阀值控制次数";
            this.ckEmergencyCutTimes.UseVisualStyleBackColor = true;
            // 
            // ckEmergencyLimitValue
            // 
            this.ckEmergencyLimitValue.AutoSize = true;
            this.ckEmergencyLimitValue.Location = new System.Drawing.Point(28, 57);
            this.ckEmergencyLimitValue.Name = "ckEmergencyLimitValue";
            this.ckEmergencyLimitValue.Size = new System.Drawing.Size(48, 16);
            this.ckEmergencyLimitValue.TabIndex = 3;
            this.ckEmergencyLimitValue.Text = "阀值";
            this.ckEmergencyLimitValue.UseVisualStyleBackColor = true;
            // 
            // ckEmergencyTime
            // 
            this.ckEmergencyTime.AutoSize = true;
            this.ckEmergencyTime.Location = new System.Drawing.Point(28, 84);
            this.ckEmergencyTime.Name = "ckEmergencyTime";
            this.ckEmergencyTime.Size = new System.Drawing.Size(72, 16);
            this.ckEmergencyTime.TabIndex = 5;
            this.ckEmergencyTime.Text = "惩罚时间";
            this.ckEmergencyTime.UseVisualStyleBackColor = true;
            // 
            // gbNomal
            // 
            this.gbNomal.Controls.Add(this.txtNomalCutTimes_Remain);
            this.gbNomal.Controls.Add(this.ckNomalCutTimes_Remain);
            this.gbNomal.Controls.Add(this.numNomalCutTimes_Remain);
            this.gbNomal.Controls.Add(this.label1);
            this.gbNomal.Controls.Add(this.numNomalTime);
            this.gbNomal.Controls.Add(this.lbUnit);
            this.gbNomal.Controls.Add(this.numNomalValue);
            this.gbNomal.Controls.Add(this.cbNomalEnable);
            this.gbNomal.Controls.Add(this.ckNormalControl);
            this.gbNomal.Controls.Add(this.ckNomalCutTimes);
            this.gbNomal.Controls.Add(this.ckNomalLimitValue);
            this.gbNomal.Controls.Add(this.ckNomalTime);
            this.gbNomal.Location = new System.Drawing.Point(20, 25);
            this.gbNomal.Name = "gbNomal";
            this.gbNomal.Size = new System.Drawing.Size(440, 178);
            this.gbNomal.TabIndex = 8;
            this.gbNomal.TabStop = false;
            this.gbNomal.Text = "正常容量控";
            // 
            // txtNomalCutTimes_Remain
            // 
            this.txtNomalCutTimes_Remain.Location = new System.Drawing.Point(276, 136);
            this.txtNomalCutTimes_Remain.Name = "txtNomalCutTimes_Remain";
            this.txtNomalCutTimes_Remain.ReadOnly = true;
            this.txtNomalCutTimes_Remain.Size = new System.Drawing.Size(121, 21);
            this.txtNomalCutTimes_Remain.TabIndex = 64;
            // 
            // ckNomalCutTimes_Remain
            // 
            this.ckNomalCutTimes_Remain.AutoSize = true;
            this.ckNomalCutTimes_Remain.Location = new System.Drawing.Point(28, 138);
            this.ckNomalCutTimes_Remain.Name = "ckNomalCutTimes_Remain";
            this.ckNomalCutTimes_Remain.Size = new System.Drawing.Size(72, 16);
            this.ckNomalCutTimes_Remain.TabIndex = 63;
            this.ckNomalCutTimes_Remain.Text = "剩余次数";
            this.ckNomalCutTimes_Remain.UseVisualStyleBackColor = true;
            // 
            // numNomalCutTimes_Remain
            // 
            this.numNomalCutTimes_Remain.Location = new System.Drawing.Point(276, 109);
            this.numNomalCutTimes_Remain.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numNomalCutTimes_Remain.Name = "numNomalCutTimes_Remain";
            this.numNomalCutTimes_Remain.Size = new System.Drawing.Size(121, 21);
            this.numNomalCutTimes_Remain.TabIndex = 62;
            this.numNomalCutTimes_Remain.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(403, 84);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 61;
            this.label1.Text = "min.";
            // 
            // numNomalTime
            // 
            this.numNomalTime.Location = new System.Drawing.Point(276, 82);
            this.numNomalTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numNomalTime.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numNomalTime.Name = "numNomalTime";
            this.numNomalTime.Size = new System.Drawing.Size(121, 21);
            this.numNomalTime.TabIndex = 60;
            this.numNomalTime.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // lbUnit
            // 
            this.lbUnit.AutoSize = true;
            this.lbUnit.Location = new System.Drawing.Point(403, 61);
            this.lbUnit.Name = "lbUnit";
            this.lbUnit.Size = new System.Drawing.Size(17, 12);
            this.lbUnit.TabIndex = 59;
            this.lbUnit.Text = "kW";
            // 
            // numNomalValue
            // 
            this.numNomalValue.DecimalPlaces = 1;
            this.numNomalValue.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numNomalValue.Location = new System.Drawing.Point(276, 55);
            this.numNomalValue.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numNomalValue.Name = "numNomalValue";
            this.numNomalValue.Size = new System.Drawing.Size(121, 21);
            this.numNomalValue.TabIndex = 57;
            this.numNomalValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbNomalEnable
            // 
            this.cbNomalEnable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNomalEnable.FormattingEnabled = true;
            this.cbNomalEnable.Location = new System.Drawing.Point(276, 29);
            this.cbNomalEnable.Name = "cbNomalEnable";
            this.cbNomalEnable.Size = new System.Drawing.Size(121, 20);
            this.cbNomalEnable.TabIndex = 8;
            // 
            // ckNormalControl
            // 
            this.ckNormalControl.AutoSize = true;
            this.ckNormalControl.Location = new System.Drawing.Point(28, 31);
            this.ckNormalControl.Name = "ckNormalControl";
            this.ckNormalControl.Size = new System.Drawing.Size(72, 16);
            this.ckNormalControl.TabIndex = 1;
            this.ckNormalControl.Text = "功能选择";
            this.ckNormalControl.UseVisualStyleBackColor = true;
            // 
            // ckNomalCutTimes
            // 
            this.ckNomalCutTimes.AutoSize = true;
            this.ckNomalCutTimes.Location = new System.Drawing.Point(28, 111);
            this.ckNomalCutTimes.Name = "ckNomalCutTimes";
            this.ckNomalCutTimes.Size = new System.Drawing.Size(108, 16);
            this.ckNomalCutTimes.TabIndex = 7;
            this.ckNomalCutTimes.Text = "超阀值控制次数";
            this.ckNomalCutTimes.UseVisualStyleBackColor = true;
            // 
            // ckNomalLimitValue
            // 
            this.ckNomalLimitValue.AutoSize = true;
            this.ckNomalLimitValue.Location = new System.Drawing.Point(28, 57);
            this.ckNomalLimitValue.Name = "ckNomalLimitValue";
            this.ckNomalLimitValue.Size = new System.Drawing.Size(48, 16);
            this.ckNomalLimitValue.TabIndex = 3;
            this.ckNomalLimitValue.Text = "阀值";
            this.ckNomalLimitValue.UseVisualStyleBackColor = true;
            // 
            // ckNomalTime
            // 
            this.ckNomalTime.AutoSize = true;
            this.ckNomalTime.Location = new System.Drawing.Point(28, 84);
            this.ckNomalTime.Name = "ckNomalTime";
            this.ckNomalTime.Size = new System.Drawing.Size(72, 16);
            this.ckNomalTime.TabIndex = 5;
            this.ckNomalTime.Text = "惩罚时间";
            this.ckNomalTime.UseVisualStyleBackColor = true;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckAll.Location = new System.Drawing.Point(12, 3);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(87, 16);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "checkBox1";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(567, 49);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(321, 12);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 26);
            this.btnExportCfg.TabIndex = 41;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(115, 12);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 26);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(218, 12);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 26);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(12, 12);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 26);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(567, 597);
            this.panel1.TabIndex = 1;
            // 
            // LoadControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(567, 597);
            this.Controls.Add(this.panel1);
            this.Name = "LoadControl";
            this.Text = "LoadControl";
            this.Load += new System.EventHandler(this.LoadControl_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.gbEmergency.ResumeLayout(false);
            this.gbEmergency.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEmergencyCutTimes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEmergencyTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEmergencyLimitValue)).EndInit();
            this.gbNomal.ResumeLayout(false);
            this.gbNomal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNomalCutTimes_Remain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNomalTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNomalValue)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
