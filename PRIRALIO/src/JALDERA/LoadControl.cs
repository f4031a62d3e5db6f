/*
 * Reads, programs or exports a meter's normal and emergency demand limit settings over DLMS. For
 * each setting whose box is checked, the code looks up its Command_DLMS row and builds a meter
 * command from ClassID, converted OBIS and Attribute. The read and the write send that command
 * through a Protocol object set up from sys.cfg, while the export only collects packed lines and
 * hands them to CfgFile. Progress goes to the host form's log, in black for progress and success
 * and in red for failure. The read and the write must pass a handshake before any item is sent.
 * Once their try block is entered, the meter is reset and the port closed on every way out.
 */
namespace PRIRALIO.JALDERA
{
    using IniFiles;
    using System;
    using System.Collections;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Panel for the demand limit settings, normal (Y, T1, n1) and emergency (S, T2, n2). Each
    /// setting maps to one row of Command_DLMS, keyed by a CmdID from 511000 to 511009. The read,
    /// write and export handlers each walk these settings in a fixed index order, and the indexes
    /// do not mean the same thing in the three loops.
    /// </summary>
    public class LoadControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Host form, set once in the constructor from a Main_JALDERA, which is why the casts in
        /// the handlers match.
        /// </summary>
        private System.Windows.Forms.Form main;
        private System.Windows.Forms.GroupBox gbMeterPara;
        /// <summary>
        /// Selects n1 (511003) for the read, the write and the export.
        /// </summary>
        private System.Windows.Forms.CheckBox ckNomalCutTimes;
        private System.Windows.Forms.CheckBox ckNomalTime;
        private System.Windows.Forms.CheckBox ckNomalLimitValue;
        /// <summary>
        /// Selects the normal on/off setting, 511000, in all three loops.
        /// </summary>
        private System.Windows.Forms.CheckBox ckNormalControl;
        /// <summary>
        /// Master box whose handler copies its state onto the ten item boxes.
        /// </summary>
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
        /// <summary>
        /// Holds the value of 511000. Its DropDownList style means only the two items added on Load
        /// can be picked.
        /// </summary>
        private System.Windows.Forms.ComboBox cbNomalEnable;
        /// <summary>
        /// Y in kW, with one decimal place and a 0.5 step. The meter stores this value times 1000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numNomalValue;
        /// <summary>
        /// n2 (511007). The designer sets a maximum of 3, leaves the minimum at the default 0, and
        /// starts it at 2.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numEmergencyCutTimes;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// T2 in minutes, from 2 to 60. The read throws if the meter returns a value outside this
        /// range.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numEmergencyTime;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// S in kW, with the same one-decimal, 0.5-step setup as Y. The write and the export scale
        /// it by 1000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numEmergencyLimitValue;
        private System.Windows.Forms.ComboBox cbEmergencyEnable;
        private System.Windows.Forms.NumericUpDown numNomalCutTimes_Remain;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// T1 in minutes, from 2 to 60, the same range as T2.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numNomalTime;
        private System.Windows.Forms.Label lbUnit;
        /// <summary>
        /// Read-only text box that only the read of 511008 fills. The write and the export never
        /// take a value from it.
        /// </summary>
        private System.Windows.Forms.TextBox txtNomalCutTimes_Remain;
        private System.Windows.Forms.CheckBox ckNomalCutTimes_Remain;
        /// <summary>
        /// Read-only text box for 511009, filled only by the read.
        /// </summary>
        private System.Windows.Forms.TextBox txtEmergencyCutTimes_Remain;
        private System.Windows.Forms.CheckBox ckEmergencyCutTimes_Remain;
        private System.Windows.Forms.Button btnExportCfg;
        /// <summary>
        /// Turns keys into display texts. It also translates the handshake return code into the
        /// text of the error dialog.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Each handler declares its own local FormatData, which shadows this field there. The
        /// write still packs data through this.format.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Used only to show the handshake failure dialog.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each action and checked once before each item. Returning on it
        /// still runs the finally block.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// One instance serves the per-item Command_DLMS queries of all three handlers.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The host must be a Main_JALDERA, because every log call casts main back to that type.
        /// canread and canwrite only enable or disable the read and write buttons; export is never
        /// gated.
        /// </summary>
        public LoadControl(Main_JALDERA m, bool canread, bool canwrite)
        {
            // Creates the controls first, because the next lines set properties on the buttons it
            // builds.
            InitializeComponent();
            main = m;

            // A disabled button cannot be clicked, so the finally blocks that set Enabled back to
            // true only run when the flag was true.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Wired to Load in InitializeComponent, so the texts and combo items are not there until
        /// the control first loads.
        /// </summary>
        private void LoadControl_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Runs on Load. The combo items are added in the order Disable, Enable, so SelectedIndex 0
        /// means off and 1 means on. That index is what gets written to the meter and what a read
        /// assigns back.
        /// </summary>
        private void GetLocalLanguage()
        {
            //国际化
            this.Text = lang.GetLanguage("DSM");
            // The designer texts of the buttons and boxes are replaced here. The export button
            // keeps its designer text.
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            // The master box shows the same "DSM" text as the panel title.
            ckAll.Text = lang.GetLanguage("DSM");
            gbNomal.Text = lang.GetLanguage("NormalDSM");
            gbEmergency.Text = lang.GetLanguage("EmergencyDSM");

            ckEmergencyControl.Text = lang.GetLanguage("DSMControl");
            // The letter in brackets ties each box to its setting: Y, T1 and n1 for normal, and S,
            // T2 and n2 for emergency.
            ckEmergencyLimitValue.Text = lang.GetLanguage("DemandLimitation") + "(S)";
            ckEmergencyTime.Text = lang.GetLanguage("TimeIntervalOfContactorOpened") + "(T2)";
            ckEmergencyCutTimes.Text = lang.GetLanguage("NumberOfContactor") + "(n2)";

            ckNormalControl.Text = lang.GetLanguage("DSMControl");
            ckNomalLimitValue.Text = lang.GetLanguage("DemandLimitation") + "(Y)";
            ckNomalTime.Text = lang.GetLanguage("TimeIntervalOfContactorOpened") + "(T1)";
            ckNomalCutTimes.Text = lang.GetLanguage("NumberOfContactor") + "(n1)";

            // The remaining-count boxes are marked read-only because the write and export loops
            // have no entries for 511008 or 511009.
            ckEmergencyCutTimes_Remain.Text = lang.GetLanguage("NumberOfContactorRemain") + "(" + lang.GetLanguage("ReadOnly") + ")";
            ckNomalCutTimes_Remain.Text = lang.GetLanguage("NumberOfContactorRemain") + "(" + lang.GetLanguage("ReadOnly") + ")";

            // Disable must be added before Enable, because the selected index is the value sent to
            // the meter.
            cbNomalEnable.Items.Add(lang.GetLanguage("Disnable"));
            cbNomalEnable.Items.Add(lang.GetLanguage("Enable"));
            // Index 0 makes off the shown and written value until a read assigns the meter's
            // value.
            cbNomalEnable.SelectedIndex = 0;

            cbEmergencyEnable.Items.Add(lang.GetLanguage("Disnable"));
            cbEmergencyEnable.Items.Add(lang.GetLanguage("Enable"));
            cbEmergencyEnable.SelectedIndex = 0;
        }

        /// <summary>
        /// Sets all ten item boxes, including the two remaining-count boxes that only the read
        /// uses.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, System.EventArgs e)
        {
            // In the shown code only ckAll has a CheckedChanged handler, so these assignments
            // trigger nothing further.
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
        /// Opens the port from sys.cfg, handshakes, then reads every checked item in index order 0
        /// to 9 and fills the matching control.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {

            // A new reader is built on each click, so edits to sys.cfg apply to the next action
            // without a restart.
            IniFiles iniFiles = new IniFiles();
            iniFiles.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // The port name is passed to SetCom as read, with COM1 when the key is missing.
            string comName = iniFiles.ReadStrValue("COM", "COM", "COM1"); ;
            // Missing keys fall back to COM1, 1200 baud, 200 and 1500. A non-numeric value throws
            // here, before the try block, so the cursor is never changed and the port is never
            // touched.
            int baudrate = Convert.ToInt32(iniFiles.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int delaytime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nTest = Convert.ToUInt32(iniFiles.ReadStrValue("Config", "LoopNums", "1"));

            // Cleared before connecting, so a flag set during an earlier action cannot end this
            // one at once.
            stop = false;
            // A fresh Protocol per click, so no session state carries over between actions.
            Protocol.Protocol objProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean takes "True" or "False" in any letter case. Any other text throws
            // here, before the try block.
            objProtocol.RS485 = Convert.ToBoolean(iniFiles.ReadStrValue("COM", "RS485", "False"));
            string meterno = iniFiles.ReadStrValue("Config", "MeterNo", "");
            // Defaults to "17" when the key is missing, and is then padded like the meter address.
            string pri = iniFiles.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = iniFiles.ReadStrValue("Config", "MeterAddr", "");
            string meterpwd = iniFiles.ReadStrValue("Config", "Password", "");

            objProtocol.SetCom(comName, baudrate);
            // Both addresses are padded to two digits; for example "1" becomes "01".
            objProtocol.SetPara(pri.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            // Password and the two timing values are copied from sys.cfg unchanged.
            objProtocol.Password = meterpwd;
            objProtocol.EK = null;
            objProtocol.SleeppingTime = sleeptime;
            objProtocol.WaittingTime = delaytime;

            // ShakingHand fills this with a key, which lang translates for the error dialog.
            string ret = "";

            #region 握手

            // This local FormatData shadows the field for the rest of the read.
            FormatData format = new FormatData();
            try
            {
                // The button is disabled for the run because DoEvents in the loop would otherwise
                // let a second click start a nested read.
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the error is logged in red and ret is shown as a translated
                // message. The return still passes through the finally block, so the meter is
                // reset and the port closed.
                if (!objProtocol.ShakingHand(ref ret))
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + objProtocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #endregion

                // sql is reused in turn for the query text, the OBIS string, the scaler reply and
                // the value reply.
                string sql = string.Empty;
                string cmd = string.Empty;

                // Read index order: 0 to 3 are normal 511000 to 511003, and 4 is the normal
                // remaining count 511008. Then 5 to 8 are emergency 511004 to 511007, and 9 is the
                // emergency remaining count 511009. The write and export loops have no
                // remaining-count entries, so their indexes 4 to 7 are the emergency items.
                for (int i = 0; i < 10; i++)
                {
                    // DoEvents lets the UI process clicks between items so the stop flag can
                    // change. Returning here also goes through the finally block.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;      //命令编号（511000－511009）
                    switch (i)
                    {
                        case 0:
                            if (!ckNormalControl.Checked) continue;

                            CmdID = 511000;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511000") + "......");
                            break;
                        case 1:
                            if (!ckNomalLimitValue.Checked) continue;

                            CmdID = 511001;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511001") + "......");
                            break;
                        case 2:
                            if (!ckNomalTime.Checked) continue;

                            CmdID = 511002;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511002") + "......");
                            break;
                        case 3:
                            if (!ckNomalCutTimes.Checked) continue;

                            CmdID = 511003;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511003") + "......");
                            break;
                        case 4:
                            if (!ckNomalCutTimes_Remain.Checked) continue;

                            CmdID = 511008;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511008") + "......");
                            break;
                        case 5:
                            if (!ckEmergencyControl.Checked) continue;

                            CmdID = 511004;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511004") + "......");
                            break;
                        case 6:
                            if (!ckEmergencyLimitValue.Checked) continue;

                            CmdID = 511005;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511005") + "......");
                            break;
                        case 7:
                            if (!ckEmergencyTime.Checked) continue;

                            CmdID = 511006;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511006") + "......");
                            break;
                        case 8:
                            if (!ckEmergencyCutTimes.Checked) continue;

                            CmdID = 511007;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511007") + "......");
                            break;
                        case 9:
                            if (!ckEmergencyCutTimes_Remain.Checked) continue;

                            CmdID = 511009;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511009") + "......");
                            break;
                    }
                    // CmdID is an int formatted into the query, so only digits enter the SQL text.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, CmdID);
                    // One query per checked item. A missing table row means the item is skipped.
                    DataTable table = database.GetTable(sql);
                    {
                        // An unknown CmdID skips the item silently. Its "......" log line is then
                        // left without Success or Failure.
                        if (table.Rows.Count == 0) continue;


                        string DataUnits = "";
                        int scaler = 0;
                        // The Obis column holds the dotted form, which OBISToString turns into the
                        // text used inside the command.
                        sql = table.Rows[0]["Obis"].ToString();
                        // cmdno is passed to GetDetailDataWithScalerAndUnit together with the
                        // reply and the scaler.
                        int cmdno = Convert.ToInt32(table.Rows[0]["CmdID"].ToString());
                        sql = format.OBISToString(sql);
                        // The meter command is ClassID + converted OBIS + Attribute, for example
                        // "0003" + OBIS + "0200".
                        cmd = table.Rows[0]["ClassID"].ToString() + sql + table.Rows[0]["Attribute"].ToString();
                        // The table's scaler and unit are used unless the meter supplies its own
                        // just below.
                        scaler = Convert.ToInt16(table.Rows[0]["scaler"].ToString());
                        DataUnits = table.Rows[0]["DataUnits"].ToString();

                        // ClassID is compared as four-character text, such as "0003", not as a
                        // number.
                        string Cls = table.Rows[0]["ClassID"].ToString();
                        // DLMS classes 3 and 4 (register and extended register) keep value in
                        // attribute 2 and scaler_unit in attribute 3. Reading 0300 first gets the
                        // meter's own scaler and unit, which override the table. If that read
                        // fails, the value itself is skipped as well.
                        if ((Cls == "0003" || Cls == "0004") && table.Rows[0]["Attribute"].ToString() == "0200")
                        {
                            string Objcmd = table.Rows[0]["ClassID"].ToString() + sql + "0300";
                            // MeterCmd must be set before each Read, because the Protocol object
                            // keeps the last command it was given.
                            objProtocol.MeterCmd = Objcmd;
                            sql = objProtocol.Read();
                            if (sql == "" || sql == null)
                            {
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + objProtocol.ReturnErrorInfo + ")\r");
                                continue;
                            }
                            sql = format.GetDetailData_DLMS(sql);
                            // The decoded scaler_unit is "scaler,unit", with the scaler first and
                            // the unit code second.
                            string[] strData = sql.Split(new char[] { ',' });
                            // The meter's scaler, for example -1, replaces the table scaler for
                            // the value read next.
                            scaler = Convert.ToInt16(strData[0]);
                            DataUnits = format.GetDlmsUnit(Convert.ToByte(strData[1]));
                        }

                        // The value read uses the original command with its own attribute, after
                        // any 0300 read has changed MeterCmd.
                        objProtocol.MeterCmd = cmd;
                        sql = objProtocol.Read();
                        // An empty or null reply counts as failure; the item is skipped and the
                        // loop goes on.
                        if (sql == "" || sql == null)
                        {
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + objProtocol.ReturnErrorInfo + ")\r");
                            continue;
                        }

                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        switch (i)
                        {
                            #region 正常
                            case 0:
                                // Drops the first three characters of the reply. The rest must
                                // parse as 0 or 1, because the combo has only those two items.
                                cbNomalEnable.SelectedIndex = (int)Convert.ToByte(sql.Substring(3));
                                break;
                            case 1:
                                // value is declared in this case and reused in case 6. All switch
                                // sections share one scope, so case 6 only assigns it.
                                int value = Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(cmdno, sql, scaler, ""));
                                // The meter value is 1000 times the kW shown; for example 1500
                                // becomes 1.5. Assigning Value throws if the result is outside the
                                // spinner's range, whose minimum is 0.5.
                                numNomalValue.Value = (decimal)value / 1000m;
                                break;
                            case 2:
                                // The spinner accepts only 2 to 60 minutes; a value outside that
                                // range throws.
                                numNomalTime.Value = Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(cmdno, sql, scaler, ""));
                                break;
                            case 3:
                                // This spinner holds n1, despite its name, and the write takes
                                // 511003 from the same control. It accepts 0 to 3. The read-only
                                // remaining count goes to the text box in case 4.
                                numNomalCutTimes_Remain.Value = Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(cmdno, sql, scaler, ""));
                                break;
                            case 4:
                                // Remaining counts are shown as text, so no range applies.
                                txtNomalCutTimes_Remain.Text = format.GetDetailDataWithScalerAndUnit(cmdno, sql, scaler, "");
                                break;
                            #endregion
                            #region 紧急
                            case 5:
                                // Same rule as case 0: the reply after its first three characters
                                // must parse as 0 or 1.
                                cbEmergencyEnable.SelectedIndex = (int)Convert.ToByte(sql.Substring(3));
                                break;
                            case 6:
                                value = Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(cmdno, sql, scaler, ""));
                                // Same factor as Y. For example, 2500 from the meter shows as 2.5
                                // kW.
                                numEmergencyLimitValue.Value = (decimal)value / 1000m;

                                break;
                            case 7:
                                // T2 goes into a 2-to-60 spinner. A value outside that range
                                // throws, and the finally block still runs.
                                numEmergencyTime.Value = Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(cmdno, sql, scaler, ""));

                                break;
                            case 8:
                                // n2 goes into a spinner limited to 0 to 3.
                                numEmergencyCutTimes.Value = Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(cmdno, sql, scaler, ""));

                                break;
                            case 9:
                                // The emergency remaining count is shown as text, like case 4.
                                txtEmergencyCutTimes_Remain.Text = format.GetDetailDataWithScalerAndUnit(cmdno, sql, scaler, "");

                                break;
                                #endregion
                        }
                    }
                }
            }
            finally
            {
                // Always runs after a successful or failed handshake, after a stop, and after an
                // exception.
                objProtocol.ResetMeter();
                objProtocol.CloseCom();
                this.Cursor = Cursors.Default;
                // Restores the button that was disabled at the start of the try block.
                btnReadMeter.Enabled = true;

            }
        }

        /// <summary>
        /// Same connection setup as the read. Writes each checked item in index order 0 to 7, then
        /// writes the operator name.
        /// </summary>
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            IniFiles iniFiles = new IniFiles();
            iniFiles.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string comName = iniFiles.ReadStrValue("COM", "COM", "COM1"); ;
            int baudrate = Convert.ToInt32(iniFiles.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int delaytime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nTest = Convert.ToUInt32(iniFiles.ReadStrValue("Config", "LoopNums", "1"));

            // Cleared for the same reason as in the read.
            stop = false;
            Protocol.Protocol objProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            objProtocol.RS485 = Convert.ToBoolean(iniFiles.ReadStrValue("COM", "RS485", "False"));
            string meterno = iniFiles.ReadStrValue("Config", "MeterNo", "");
            string pri = iniFiles.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = iniFiles.ReadStrValue("Config", "MeterAddr", "");
            string meterpwd = iniFiles.ReadStrValue("Config", "Password", "");

            objProtocol.SetCom(comName, baudrate);
            objProtocol.SetPara(pri.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            objProtocol.Password = meterpwd;
            objProtocol.EK = null;
            objProtocol.SleeppingTime = sleeptime;
            objProtocol.WaittingTime = delaytime;

            string ret = "";

            #region 握手

            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabled while writing so DoEvents cannot start a second write inside this one.
                btnWriteMeter.Enabled = false;

                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // The handshake and its failure path match the read. Nothing is written unless the
                // handshake succeeds.
                if (!objProtocol.ShakingHand(ref ret))
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + objProtocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #endregion

                string sql = string.Empty;
                string cmd = string.Empty;
                // Every case assigns data before the write, so a skipped item leaves no stale
                // value behind.
                string data = string.Empty;
                // Eight entries only: the two remaining counts are read-only, so they are never
                // written.
                for (int i = 0; i < 8; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;      //命令编号（511000－511009）
                    switch (i)
                    {
                        case 0:
                            if (!ckNormalControl.Checked) continue;
                            CmdID = 511000;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511000") + "......");
                            // The combo index itself is the value sent: 0 for off, 1 for on.
                            data = cbNomalEnable.SelectedIndex.ToString();
                            break;
                        case 1:
                            if (!ckNomalLimitValue.Checked) continue;
                            CmdID = 511001;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511001") + "......");
                            // Turns kW into the meter's integer value. A one-decimal text such as
                            // "1.5" becomes 1500.0, and dropping the last two characters leaves
                            // "1500". This depends on the parsed text carrying exactly one decimal
                            // place, which DecimalPlaces = 1 on the spinner provides.
                            data = (Convert.ToDecimal(numNomalValue.Text) * 1000).ToString();
                            data = data.Substring(0, data.Length - 2);
                            break;
                        case 2:
                            if (!ckNomalTime.Checked) continue;
                            CmdID = 511002;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511002") + "......");
                            // The spinner text is sent as shown. For example, 15 minutes is sent
                            // as "15" with no scaling.
                            data = numNomalTime.Text;
                            break;
                        case 3:
                            if (!ckNomalCutTimes.Checked) continue;
                            CmdID = 511003;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511003") + "......");
                            // n1 is taken from this spinner, which is the same control the read
                            // fills for 511003.
                            data = numNomalCutTimes_Remain.Text;
                            break;
                        case 4:
                            if (!ckEmergencyControl.Checked) continue;
                            CmdID = 511004;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511004") + "......");
                            // The emergency on/off setting sends its combo index, like case 0.
                            data = cbEmergencyEnable.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (!ckEmergencyLimitValue.Checked) continue;
                            CmdID = 511005;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511005") + "......");
                            // The same 1000 factor as Y. For example, "0.5" gives "500.0", which
                            // the next line cuts to "500".
                            data = (Convert.ToDecimal(numEmergencyLimitValue.Text) * 1000).ToString();
                            data = data.Substring(0, data.Length - 2);
                            break;
                        case 6:
                            if (!ckEmergencyTime.Checked) continue;
                            CmdID = 511006;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511006") + "......");
                            // T2 is sent as its spinner text, in minutes.
                            data = numEmergencyTime.Text;
                            break;
                        case 7:
                            if (!ckEmergencyCutTimes.Checked) continue;
                            CmdID = 511007;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511007") + "......");
                            // n2 is sent as its spinner text, from 0 to 3.
                            data = numEmergencyCutTimes.Text;
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, CmdID);
                    DataTable table = database.GetTable(sql);
                    {
                        // An unknown CmdID is skipped without a Success or Failure line, as in the
                        // read.
                        if (table.Rows.Count == 0) continue;

                        // DataType is parsed from text. A non-numeric cell throws and ends the
                        // write through the finally block.
                        int datatype = Convert.ToInt16(table.Rows[0]["DataType"].ToString());

                        sql = table.Rows[0]["Obis"].ToString();
                        sql = format.OBISToString(sql);
                        // The command is built the same way as in the read, but no scaler is
                        // needed because the value is already in meter units.
                        cmd = table.Rows[0]["ClassID"].ToString() + sql + table.Rows[0]["Attribute"].ToString();

                        // Write_YN in the command row chooses the write-or-action mode for this
                        // item.
                        objProtocol.WriteOrAction = Convert.ToInt16(table.Rows[0]["Write_YN"].ToString());
                        objProtocol.MeterCmd = cmd;
                        // DataType in the command row decides how the text is packed into DLMS
                        // data.
                        objProtocol.WriteData = this.format.PackDlmsFormatData(data, datatype);
                        // Write reports only true or false. The reason for a failure is taken from
                        // ReturnErrorInfo.
                        bool bln = objProtocol.Write();
                        // A failed item is logged and the remaining items are still attempted.
                        if (!bln)
                        {
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + objProtocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                }
                #region 写入操作员

                // Runs only when the loop completes; a stop returns before this point. The
                // operator text from sys.cfg is sent as hex of its ASCII bytes, using type 9, to
                // class 1, OBIS 0.0.96.1.3.255, attribute 2.
                string oper = iniFiles.ReadStrValue("Config", "Operator", "");

                // WriteOrAction is set to 1 here, independent of any Command_DLMS row.
                objProtocol.WriteOrAction = 1;
                objProtocol.MeterCmd = "0001" + this.format.OBISToString("0.0.96.1.3.255") + "0200";
                // The operator text is turned into hex first, and then packed with data type 9.
                objProtocol.WriteData = this.format.PackDlmsFormatData(this.format.AscToStrHex(oper), 9);
                bool bln2 = objProtocol.Write();
                #endregion

            }
            finally
            {
                objProtocol.ResetMeter();
                objProtocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;

            }
        }

        /// <summary>
        /// Builds the same packed data as the write but never opens the port. Each checked item
        /// becomes a line "#*" + command + "*" + packed data, under a "#" + title header line.
        /// </summary>
        private void btnExportCfg_Click(object sender, System.EventArgs e)
        {
            // Cleared so an earlier stop does not end the export at its first item.
            stop = false;
            FormatData format = new FormatData();
            try
            {
                // Only the cursor changes during the export. The finally block sets it back.
                this.Cursor = Cursors.WaitCursor;

                // The lines are kept in the order added: the header first, then the items in index
                // order 0 to 7.
                System.Collections.ArrayList aryList = new System.Collections.ArrayList();

                string sql = string.Empty;
                string cmd = string.Empty;
                string data = string.Empty;
                // this.Text holds the translated "DSM" title after Load. For example, a title "X"
                // gives the header "#X".
                aryList.Add("#" + this.Text);
                for (int i = 0; i < 8; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;      //命令编号（511000－511009）
                    switch (i)
                    {
                        case 0:
                            if (!ckNormalControl.Checked) continue;
                            CmdID = 511000;
                            // The same combo-index value as the write sends for 511000.
                            data = cbNomalEnable.SelectedIndex.ToString();
                            break;
                        case 1:
                            if (!ckNomalLimitValue.Checked) continue;
                            CmdID = 511001;
                            data = (Convert.ToDecimal(numNomalValue.Text) * 1000).ToString();
                            // Same kW scaling as the write; for example "2.0" becomes "2000".
                            data = data.Substring(0, data.Length - 2);
                            break;
                        case 2:
                            if (!ckNomalTime.Checked) continue;
                            CmdID = 511002;
                            data = numNomalTime.Text;
                            break;
                        case 3:
                            if (!ckNomalCutTimes.Checked) continue;
                            CmdID = 511003;
                            // n1 comes from the same spinner that the write uses for 511003.
                            data = numNomalCutTimes_Remain.Text;
                            break;
                        case 4:
                            if (!ckEmergencyControl.Checked) continue;
                            CmdID = 511004;
                            data = cbEmergencyEnable.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (!ckEmergencyLimitValue.Checked) continue;
                            CmdID = 511005;
                            data = (Convert.ToDecimal(numEmergencyLimitValue.Text) * 1000).ToString();
                            data = data.Substring(0, data.Length - 2);
                            break;
                        case 6:
                            if (!ckEmergencyTime.Checked) continue;
                            CmdID = 511006;
                            data = numEmergencyTime.Text;
                            break;
                        case 7:
                            if (!ckEmergencyCutTimes.Checked) continue;
                            CmdID = 511007;
                            data = numEmergencyCutTimes.Text;
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, CmdID);
                    DataTable table = database.GetTable(sql);
                    {
                        // An unknown CmdID leaves no line in the list.
                        if (table.Rows.Count == 0) continue;

                        int datatype = Convert.ToInt16(table.Rows[0]["DataType"].ToString());

                        sql = table.Rows[0]["Obis"].ToString();
                        sql = format.OBISToString(sql);
                        cmd = table.Rows[0]["ClassID"].ToString() + sql + table.Rows[0]["Attribute"].ToString();
                        // data now holds the packed form that the write would send, not the
                        // entered text.
                        data = format.PackDlmsFormatData(data, datatype);
                        // For example, command C and packed data D give the line "#*C*D".
                        aryList.Add("#*" + cmd + "*" + data);
                    }
                }
                // The header line is always present, so the list is saved even when no item is
                // checked.
                CfgFile aSave = new CfgFile();
                // The whole list is passed to Save in one call. Where and how it is stored is up
                // to CfgFile.
                aSave.Save(aryList);

            }
            finally
            {
                // Runs on every way out of the try block, including a stop and an exception.
                this.Cursor = Cursors.Default;

            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is non-null only when the designer adds components that need disposing.
            // base.Dispose then disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// Lays out the normal group above the emergency group, each with check boxes on the left
        /// and value controls on the right. It sets the spinner limits that the read depends on:
        /// 0.5 minimum and 0.5 step for the kW limits, 2 to 60 for the times, and at most 3 for the
        /// counts. It wires only ckAll, the read, write and export buttons, and Load. Most designer
        /// texts here are replaced on Load.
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
