/*
 * Moves a meter's normal and emergency demand-limit settings between the meter and this panel's
 * controls, and can also hand them to CfgFile as text lines. Read, write and export each walk a
 * fixed list of item indexes and skip any item whose checkbox is clear. For each remaining item
 * they look up its row in the Command_DLMS table by CmdID and build a command from the row's
 * ClassID, OBIS code and Attribute. Read and write load serial settings from sys.cfg, open the
 * port and handshake, then reset the meter and close the port in a finally block; export never
 * opens the port. The three handlers share the stop flag, the database tool and the control
 * values, and GetLocalLanguage must fill the two combo boxes before a read assigns their
 * SelectedIndex.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;

namespace PRIRALIO.ZENRATIX
{
    /// <summary>
    /// This panel reads, writes and exports the normal and emergency demand-limit settings. The
    /// same item checkboxes gate all three actions. The two remaining-count items are read-only,
    /// and only the read uses them.
    /// </summary>
    public class LoadControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Held as a plain Form and cast back to Main_ZENRATIX at every log call. Progress, success
        /// and failure lines for read and write go to WriteLogInRichedit on that form.
        /// </summary>
        private System.Windows.Forms.Form main;
        private System.Windows.Forms.GroupBox gbMeterPara;
        /// <summary>
        /// In the normal group, ckNormalControl gates command 511000, ckNomalLimitValue 511001,
        /// ckNomalTime 511002, ckNomalCutTimes 511003 and ckNomalCutTimes_Remain 511008. The same
        /// box gates an item in read, write and export alike.
        /// </summary>
        private System.Windows.Forms.CheckBox ckNomalCutTimes;
        private System.Windows.Forms.CheckBox ckNomalTime;
        private System.Windows.Forms.CheckBox ckNomalLimitValue;
        private System.Windows.Forms.CheckBox ckNormalControl;
        /// <summary>
        /// Master toggle: its CheckedChanged handler copies its state onto all ten item checkboxes.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbEmergency;
        /// <summary>
        /// In the emergency group, ckEmergencyControl gates command 511004, ckEmergencyLimitValue
        /// 511005, ckEmergencyTime 511006, ckEmergencyCutTimes 511007 and
        /// ckEmergencyCutTimes_Remain 511009.
        /// </summary>
        private System.Windows.Forms.CheckBox ckEmergencyControl;
        private System.Windows.Forms.CheckBox ckEmergencyCutTimes;
        private System.Windows.Forms.CheckBox ckEmergencyLimitValue;
        private System.Windows.Forms.CheckBox ckEmergencyTime;
        private System.Windows.Forms.GroupBox gbNomal;
        /// <summary>
        /// DropDownList style, so the user can pick only the two items that GetLocalLanguage adds,
        /// and SelectedIndex stays 0 or 1.
        /// </summary>
        private System.Windows.Forms.ComboBox cbNomalEnable;
        /// <summary>
        /// Shows one decimal place, steps by 0.5 and has a minimum of 0.5. The write and export
        /// scaling relies on that single decimal place.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numNomalValue;
        /// <summary>
        /// Range 0 to 3, starting at 2; its Text is sent unchanged as the emergency count.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numEmergencyCutTimes;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Range 2 to 60 minutes, starting at 2.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numEmergencyTime;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Same setup as numNomalValue: one decimal place, 0.5 step and 0.5 minimum.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numEmergencyLimitValue;
        private System.Windows.Forms.ComboBox cbEmergencyEnable;
        /// <summary>
        /// Range 0 to 3, starting at 2. Despite the name, read fills it from 511003, and write and
        /// export send it as n1.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numNomalCutTimes_Remain;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Range 2 to 60 minutes, starting at 2.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numNomalTime;
        private System.Windows.Forms.Label lbUnit;
        /// <summary>
        /// Read-only box. Only the read fills it, with the raw decoded value of 511008, and write
        /// and export never take a value from it.
        /// </summary>
        private System.Windows.Forms.TextBox txtNomalCutTimes_Remain;
        private System.Windows.Forms.CheckBox ckNomalCutTimes_Remain;
        /// <summary>
        /// Read-only box filled only by the read, from 511009.
        /// </summary>
        private System.Windows.Forms.TextBox txtEmergencyCutTimes_Remain;
        private System.Windows.Forms.CheckBox ckEmergencyCutTimes_Remain;
        /// <summary>
        /// Every label, combo item and log message on this panel is looked up through this object
        /// by key.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        /// <summary>
        /// Used only to show the handshake error, with errmsg passed through lang first.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked at the top of each loop pass in read, write and export; a true value returns
        /// from the handler at that point.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// All three handlers run their Command_DLMS lookups through this single instance.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private System.Windows.Forms.Button btnExportCfg;
        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// m must be a Main_ZENRATIX, because every log call casts main back to that type. canread
        /// and canwrite only enable the read and write buttons; export stays available either way.
        /// </summary>
        public LoadControl(Main_ZENRATIX m, bool canread, bool canwrite)
        {
            // The buttons are created inside InitializeComponent, so it must run before their
            // Enabled flags are set.
            InitializeComponent();
            main = m;
            // When canread or canwrite is false, the matching button starts disabled.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
           
        }
        #region ValueMetheds
       
        /// <summary>
        /// Labels and combo items are filled on Load. The combo items must exist before a read sets
        /// SelectedIndex.
        /// </summary>
        private void LoadControl_Load(object sender, EventArgs e)
        {
            // Running this on Load rather than in the constructor means the lang lookups happen
            // once the control is first shown.
            GetLocalLanguage();
        }
        /// <summary>
        /// 多语言显示
        /// </summary>
        private void GetLocalLanguage()
        {
            // The panel title set here also becomes the header line of an exported file, as "#"
            // plus this text.
            this.Text = lang.GetLanguage("DSM");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("DSM");
            gbNomal.Text = lang.GetLanguage("NormalDSM");
            gbEmergency.Text = lang.GetLanguage("EmergencyDSM");
            ckEmergencyControl.Text = lang.GetLanguage("DSMControl");
            // Each item label gets a short tag appended after the translated text, such as (S),
            // (T2) or (n2), to tell the normal and emergency parameters apart.
            ckEmergencyLimitValue.Text = lang.GetLanguage("DemandLimitation") + "(S)";
            ckEmergencyTime.Text = lang.GetLanguage("TimeIntervalOfContactorOpened") + "(T2)";
            ckEmergencyCutTimes.Text = lang.GetLanguage("NumberOfContactor") + "(n2)";
            ckNormalControl.Text = lang.GetLanguage("DSMControl");
            ckNomalLimitValue.Text = lang.GetLanguage("DemandLimitation") + "(Y)";
            ckNomalTime.Text = lang.GetLanguage("TimeIntervalOfContactorOpened") + "(T1)";
            ckNomalCutTimes.Text = lang.GetLanguage("NumberOfContactor") + "(n1)";
            // Both remaining-count labels add a translated read-only marker, because write and
            // export have no entry for these items.
            ckEmergencyCutTimes_Remain.Text = lang.GetLanguage("NumberOfContactorRemain") + "(" + lang.GetLanguage("ReadOnly") + ")";
            ckNomalCutTimes_Remain.Text = lang.GetLanguage("NumberOfContactorRemain") + "(" + lang.GetLanguage("ReadOnly") + ")";

            // Item order is a rule here. Index 0 is disable and index 1 is enable, because
            // SelectedIndex is sent to the meter as that number and a read sets it back from the
            // meter's number.
            cbNomalEnable.Items.Add(lang.GetLanguage("Disnable"));
            cbNomalEnable.Items.Add(lang.GetLanguage("Enable"));
            // A write or export done before any read sends this default 0.
            cbNomalEnable.SelectedIndex = 0;
            cbEmergencyEnable.Items.Add(lang.GetLanguage("Disnable"));
            cbEmergencyEnable.Items.Add(lang.GetLanguage("Enable"));
            cbEmergencyEnable.SelectedIndex = 0;
        }
        /// <summary>
        /// ckAll_checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // This sets every item checkbox, including both remaining-count ones, which affect
            // only the read.
            ckEmergencyControl.Checked = ckAll.Checked;
            // Setting Checked in code gives the same result as a click on each box, so all ten
            // item boxes always end up equal to ckAll.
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
        #region EventMethods
        /// <summary>
        /// readmeter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Read and write each build their own IniFiles reader over sys.cfg in the startup
            // folder. Each value is read with a section, a key and a fallback string such as COM1
            // or 1200.
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = inif.ReadStrValue("COM", "COM", "COM1");
            // These parses sit before the try block, so a non-numeric value in sys.cfg throws
            // before the cursor changes or the port is set up.
            int BaudRate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared before connecting, so a stop left over from an earlier run does not end this
            // read at its first item.
            stop = false;
            // A new DLMS protocol object is built for each click and discarded after the finally
            // block closes its port.
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean takes only true or false text, in any letter case. Any other text
            // throws here, before the try block.
            p.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string param7 = inif.ReadStrValue("Config", "MeterNo", "");//参数7：word，表号  
            string LCLADR = inif.ReadStrValue("Config", "PriAddr", "17");
            string param13 = inif.ReadStrValue("Config", "MeterAddr", ""); //参数13：word，表地址
            string param14 = inif.ReadStrValue("Config", "Password", "");  //参数14：表密码
            // The port name and baud rate are set here, while the other serial timing values are
            // assigned separately below.
            p.SetCom(COM, BaudRate);
            // Both addresses are left-padded to two characters, so "1" becomes "01".
            p.SetPara(LCLADR.PadLeft(2, '0'), param13.PadLeft(2, '0'), param7);
            // The meter password comes from sys.cfg; an empty string is used when the key is
            // missing.
            p.Password = param14; ;
            p.EK = null;
            // Both timing values are copied from sys.cfg; the fallbacks are 200 and 1500.
            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;
            // ShakingHand fills this with a language key, which the dialog then translates.
            string errmsg = "";
            // The decoding and OBIS conversion in this handler use this local FormatData.
            FormatData format = new FormatData();
            try
            {
                // The button is disabled because the DoEvents calls below let queued clicks run.
                // Without this, a second click could start another read on the same port while
                // this one is still running.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (p.ShakingHand(ref errmsg) == false)
                {
                    (main as Main_ZENRATIX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errmsg));
                    // This return still passes through the finally block, so the port is closed
                    // and the button re-enabled after a failed handshake.
                    return;
                }
                (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string strcmd = string.Empty;
                DataTable dt;
                // There are ten items in a fixed order: normal control, limit, time, count and
                // remaining count, then the same five for emergency. These indexes must match the
                // second switch below, which fills the controls. Command ids are not in index
                // order: index 4 is 511008 and index 5 is 511004.
                for (int i = 0; i < 10; i++)
                {
                    // DoEvents lets the UI process queued events between meter exchanges. stop is
                    // checked right after, and a return here still runs the finally block.
                    Application.DoEvents();
                    if (stop == true) return;
                    // Every index from 0 to 9 has a case, so a checked item always sets cmdid
                    // before the table lookup.
                    int cmdid = 0;

                    // A continue inside a case skips straight to the next i of the for loop, not
                    // merely out of the switch. So an unchecked item sends no command and writes
                    // no log line.
                    switch (i)
                    {
                        case 0:
                            if (ckNormalControl.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511000;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511000") + "......");
                            break;
                        case 1:
                            if (ckNomalLimitValue.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511001;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511001") + "......");
                            break;
                        case 2:
                            if (ckNomalTime.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511002;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511002") + "......");
                            break;
                        case 3:
                            if (ckNomalCutTimes.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511003;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511003") + "......");
                            break;
                        case 4:
                            if (ckNomalCutTimes_Remain.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511008;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511008") + "......");
                            break;
                        case 5:
                            if (ckEmergencyControl.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511004;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511004") + "......");
                            break;
                        case 6:
                            if (ckEmergencyLimitValue.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511005;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511005") + "......");
                            break;
                        case 7:
                            if (ckEmergencyTime.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511006;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511006") + "......");
                            break;
                        case 8:
                            if (ckEmergencyCutTimes.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511007;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511007") + "......");
                            break;
                        case 9:
                            if (ckEmergencyCutTimes_Remain.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511009;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511009") + "......");
                            break;
                    }
                    // cmdid is an int, so the formatted query contains only digits after "CmdID=".
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    // Only Rows[0] of the result is used below; any further rows with the same
                    // CmdID are ignored.
                    dt = database.GetTable(sql);
                    // When the table has no row for the command, the item is skipped silently. The
                    // "......" log line already written for it gets no result.
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    } 
                    string unit = "";
                    int scaler = 0;
                    //通用命令cmd=0002+OBIS，如0.9.1.0.0.255是00090100FF；
                    //cmd=0200(00表示执行方法，03表示读属性，04表示写属性)
                    sql = dt.Rows[0]["Obis"].ToString();
                    // This holds the CmdID value, which GetDetailDataWithScalerAndUnit takes as
                    // its first argument.
                    int meterCmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    sql = format.OBISToString(sql);
                    // The read command is ClassID, then the hex OBIS string, then Attribute. For a
                    // row with ClassID 0003 and Attribute 0200, it starts with 0003 and ends with
                    // 0200.
                    strcmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    #region 单条读取各命令
                    // These are the table defaults for scaler and unit, used unless the meter
                    // supplies them below.
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    unit = dt.Rows[0]["DataUnits"].ToString();
                    // ClassID is compared as text, so the row must hold exactly "0003" or "0004"
                    // for the meter scaler lookup to run.
                    string classid = dt.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 value attributes (0200), the scaler and unit come
                    // from attribute 0300 of the same object on the meter. They replace the
                    // table's scaler and DataUnits. If this extra read fails, the whole item is
                    // skipped rather than read with the table defaults.
                    if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string scalecmd = dt.Rows[0]["ClassID"].ToString() + sql + "0300";
                        // MeterCmd is set to the 0300 command first and replaced with the value
                        // command further down. So each item makes at most two reads, and they
                        // happen in that order.
                        p.MeterCmd = scalecmd;
                        // sql is reused here to hold the raw reply instead of a query.
                        sql = p.Read();
                        // An empty or null reply counts as a failed read. It is logged with
                        // ReturnErrorInfo and the loop moves on to the next item, leaving that
                        // item's control unchanged.
                        if (sql == "" || sql == null)
                        {
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        // The reply is decoded into text before it is split on commas.
                        sql = format.GetDetailData_DLMS(sql);
                        string[] strArray = sql.Split(',');
                        // The decoded 0300 reply is expected as "scaler,unit", with the unit as a
                        // byte number that is passed to GetDlmsUnit.
                        scaler = Convert.ToInt16(strArray[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(strArray[1]));
                    }
                    #endregion
                    #region 转换成RESULT
                    // Reads the item's own value attribute. This runs whether or not the scaler
                    // read above ran, as long as that read did not fail.
                    p.MeterCmd = strcmd;
                    sql = p.Read();
                    // When this read fails, the item's control keeps its previous value and the
                    // loop moves on.
                    if (sql == "" || sql == null)
                    {
                        (main as Main_ZENRATIX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    // A fresh Result for each item, so Value and CumulationKey never carry over
                    // from the previous item.
                    Result r = new Result();
                    // The decoded value and its decimal key are taken from r below; the returned
                    // string is stored in sql but not read again.
                    sql = format.GetDetailDataWithScalerAndUnit(meterCmdID, sql, scaler, unit, ref r);
                    (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    decimal deciNum = 0;
                    // i still holds the index from the first switch, so each case fills the
                    // control for the item that was just read.
                    switch (i)
                    {
                        case 0:
                            // r.Value must be "0" or "1", matching the two combo items; any other
                            // number makes the assignment throw.
                            cbNomalEnable.SelectedIndex = Convert.ToInt32(r.Value);
                            break;
                        case 1:
                            // The raw reading must be an integer string. It is divided by 10 once
                            // per decimal place taken from CumulationKey. For example, 12500 with
                            // 3 places gives 12.5, and with 0 places it stays 12500. A result
                            // outside the control's 0.5 to 100 range (Maximum is left at its
                            // default) is held to it, as assigning Value outside it throws.
                            decimal nums = Convert.ToInt32(r.Value);
                            int DecimalVale1 = format.GetDecimalValue(r.CumulationKey);//小数位数
                            for (int j = 0; j < DecimalVale1; j++)
                            {
                                nums /= 10;
                                deciNum = nums;
                                
                            }
                            numNomalValue.Value = ClampToRange(numNomalValue, nums);
                            break;
                        case 2:
                            // The control limits the time to 2 to 60 minutes, so a meter value
                            // outside that range is held to it.
                            numNomalTime.Value = ClampToRange(numNomalTime, Convert.ToDecimal(r.Value));
                            break;
                        case 3:
                            // The n1 count read lands in numNomalCutTimes_Remain, the same control
                            // that the write and export take n1 from. The remaining count goes to
                            // the text box in case 4. The control allows 0 to 3.
                            numNomalCutTimes_Remain.Value = ClampToRange(numNomalCutTimes_Remain, Convert.ToDecimal(r.Value));
                            break;
                        case 4:
                            // The remaining count is shown as the decoded text, with no number
                            // parsing, so any reply that decodes shows up as is.
                            txtNomalCutTimes_Remain.Text = r.Value;
                            break;
                        case 5:
                            // As in case 0, r.Value must be "0" or "1" to match the two combo
                            // items.
                            cbEmergencyEnable.SelectedIndex = Convert.ToInt32(r.Value);
                            break;
                        case 6:
                            // Same scaling as case 1. For example, a raw 800 becomes 8 when
                            // GetDecimalValue returns 2 for the key, and stays 800 when it returns
                            // 0.
                            decimal num = Convert.ToInt32(r.Value);
                            int DecimalVale = format.GetDecimalValue(r.CumulationKey);//小数位数
                            for (int j = 0; j < DecimalVale; j++)
                            {
                                num /= 10;
                                deciNum = num;
                            }
                            numEmergencyLimitValue.Value = ClampToRange(numEmergencyLimitValue, num);
                            break;
                        case 7:
                            // Held within 2 to 60, like the normal time.
                            numEmergencyTime.Value = ClampToRange(numEmergencyTime, Convert.ToDecimal(r.Value));
                            break;
                        case 8:
                            // Held within the control's 0 to 3 range.
                            numEmergencyCutTimes.Value = ClampToRange(numEmergencyCutTimes, Convert.ToDecimal(r.Value));
                            break;
                        case 9:
                            // Shown as raw decoded text, like the normal remaining count in case
                            // 4.
                            txtEmergencyCutTimes_Remain.Text = r.Value;
                            break;
                    }
                    #endregion
                }
            }
            finally
            {
                // This runs on every exit, including a failed handshake, a stop return or an
                // exception. The meter is therefore reset and the port closed before the next
                // button press opens it again.
                p.ResetMeter();
                // ResetMeter is called while the port is still open, and CloseCom follows it.
                p.CloseCom();
                this.Cursor = Cursors.Default;
                // The button is re-enabled here on every exit from the try block.
                btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Writes each checked setting from the controls to the meter. It uses the same sys.cfg
        /// connection setup and handshake as the read, then writes the operator name from sys.cfg,
        /// and it resets the meter and closes the port in a finally block.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = inif.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared before connecting, for the same reason as in the read.
            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string param7 = inif.ReadStrValue("Config", "MeterNo", "");//参数7：word，表号  
            string LCLADR = inif.ReadStrValue("Config", "PriAddr", "17");
            string param13 = inif.ReadStrValue("Config", "MeterAddr", ""); //参数13：word，表地址
            string param14 = inif.ReadStrValue("Config", "Password", "");  //参数14：表密码
            p.SetCom(COM, BaudRate);
            // Left-padded to two characters, the same as the read, so both handlers address the
            // meter the same way.
            p.SetPara(LCLADR.PadLeft(2, '0'), param13.PadLeft(2, '0'), param7);
            p.Password = param14;
            p.EK = null;
            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;
            string errmsg = "";
            FormatData format = new FormatData();
            try
            {
                // Disabled while DoEvents runs inside the loop, so a second click cannot start
                // another write on the same port.
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (p.ShakingHand(ref errmsg) == false)
                {
                    (main as Main_ZENRATIX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errmsg));
                    // Returns through the finally block, so the port is still reset and closed.
                    return;
                }
                (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string strcmd = string.Empty;
                // Holds the plain text value of the current item until PackDlmsFormatData encodes
                // it.
                string par = string.Empty;
                string opertor;
                // There are only eight items, because the two remaining-count values are read-only
                // and have no write entry. From index 4 on, these indexes map to different items
                // than in the read loop.
                for (int i = 0; i < 8; i++)
                {
                    // Lets the UI handle queued events between writes before the stop check.
                    Application.DoEvents();
                    if (stop == true) return;
                    int cmdid = 0;

                    // As in the read, continue in a case moves to the next item, so unchecked
                    // items are neither logged nor written.
                    switch (i)
                    {
                        case 0:
                            if (ckNormalControl.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511000;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511000") + "......");
                            // This sends 0 for disable and 1 for enable, following the combo item
                            // order.
                            par = cbNomalEnable.SelectedIndex.ToString();
                            break;
                        case 1:
                            if (ckNomalLimitValue.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511001;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511001") + "......");
                            // The NumericUpDown shows one decimal, so the product keeps one
                            // decimal digit. Dropping the last two characters removes the
                            // separator and that digit. For example, 12.5 kW becomes "12500.0" and
                            // then "12500", the limit in thousandths of the shown kW value.
                            // Changing DecimalPlaces breaks this cut.
                            par = (Convert.ToDecimal(numNomalValue.Text) * 1000).ToString();
                            par = par.Substring(0, par.Length - 2);//截取小数点后三位
                            break;
                        case 2:
                            if (ckNomalTime.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511002;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511002") + "......");
                            // The time control has no decimal places, so its Text is a whole
                            // number of minutes; for example 15 is sent as "15".
                            par = numNomalTime.Text;
                            break;
                        case 3:
                            if (ckNomalCutTimes.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511003;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511003") + "......");
                            // n1 is taken from numNomalCutTimes_Remain, which is where the read
                            // puts it.
                            par = numNomalCutTimes_Remain.Text;
                            break;
                        case 4:
                            if (ckEmergencyControl.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511004;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511004") + "......");
                            // SelectedIndex gives "0" or "1", the same mapping as the normal
                            // enable.
                            par = cbEmergencyEnable.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (ckEmergencyLimitValue.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511005;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511005") + "......");
                            // This uses the same scaling as the normal limit: 0.5 kW becomes
                            // "500.0" and is sent as "500". It depends on DecimalPlaces staying 1.
                            par = (Convert.ToDecimal(numEmergencyLimitValue.Text) * 1000).ToString();
                            par = par.Substring(0, par.Length - 2);//截取小数点后三位
                            break;
                        case 6:
                            if (ckEmergencyTime.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511006;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511006") + "......");
                            // Sent as whole minutes from 2 to 60, like the normal time.
                            par = numEmergencyTime.Text;
                            break;
                        case 7:
                            if (ckEmergencyCutTimes.Checked == false)
                            {
                                continue;
                            }
                            cmdid = 511007;
                            (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd511007") + "......");
                            // Sent as a count from 0 to 3.
                            par = numEmergencyCutTimes.Text;
                            break;
                    }
                    // Each item is looked up fresh on every click, so changes to the table take
                    // effect on the next write.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    // With no table row, the item's "......" log line gets no result and nothing
                    // is written for it.
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }
                    // DataType from the table selects the encoding that PackDlmsFormatData applies
                    // to par.
                    int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    //通用命令cmd=0002+OBIS，如0.9.1.0.0.255是00090100FF；cmd=0200(00表示执行方法，03表示读属性，04表示写属性)
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    // Built the same way as the read command, so a row's Attribute decides which
                    // attribute is written.
                    strcmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN on each row sets WriteOrAction for that item, so the value can
                    // differ between items.
                    p.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    p.MeterCmd = strcmd;
                    // The text value is encoded according to the row's DataType before it is sent.
                    p.WriteData = format.PackDlmsFormatData(par, datatype);
                    bool result = p.Write();
                    // A failed write is only logged, and the remaining items are still written.
                    if (result == false)
                    {
                        (main as Main_ZENRATIX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    }
                    else (main as Main_ZENRATIX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // This runs once after the loop, even when every item was unchecked or failed. The
                // operator name from sys.cfg is converted with AscToStrHex and sent to object
                // 0.0.96.1.3.255, attribute 0200. No log line is written for this step.
                opertor = inif.ReadStrValue("Config", "Operator", "");
                // Set explicitly because the last item's Write_YN value would otherwise still be
                // in place.
                p.WriteOrAction = 1;
                // Class 0001 with attribute 0200 of object 0.0.96.1.3.255; the OBIS text goes
                // through the same conversion as the table rows.
                p.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                // The operator text is turned into hex characters by AscToStrHex before it is
                // packed with data type 9.
                p.WriteData = format.PackDlmsFormatData(format.AscToStrHex(opertor), 9);
                bool operatorWritten = p.Write();
            }
            finally
            {
                // As in the read, this runs on every exit, so the port is closed even after a
                // failed handshake or an exception.
                p.ResetMeter();
                // The port is closed after ResetMeter, in the same order as in the read.
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }

        }
        /// <summary>
        /// 导出参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
             // Export uses only the controls and the command table. It opens no port, makes no
             // handshake and writes no log lines.
             FormatData format = new FormatData();
             try
             {
                 // The wait cursor is restored in the finally block, even when a table lookup or a
                 // conversion throws.
                 this.Cursor = Cursors.WaitCursor;
                 // Collects the output lines in order; nothing is saved until every item has been
                 // handled.
                 System.Collections.ArrayList al = new System.Collections.ArrayList();
                 string sql = string.Empty;
                 string strcmd = string.Empty;
                 string par = string.Empty;
                 // File layout: a header line of "#" plus the panel title, then one
                 // "#*command*data" line for each checked item that has a table row.
                 al.Add("#" + this.Text);
                 CfgFile cfg;
                 // Uses the write's eight items in the write's index order, so the two remaining
                 // counts are never exported.
                 for (int i = 0; i < 8; i++)
                 {
                     // Lets queued UI events run between items, as in the read and write loops.
                     Application.DoEvents();
                     // A stop return here skips cfg.Save, so nothing is exported; the finally
                     // block still restores the cursor.
                     if (stop == true) return;
                     // Each index from 0 to 7 has a case, so a checked item always sets cmdid.
                     int cmdid = 0;

                     switch (i)
                     {
                         case 0:
                             if (ckNormalControl.Checked == false)
                             {
                                 continue;
                             }
                             cmdid = 511000;
                             // The combo index gives "0" or "1", the same value the write sends.
                             par = cbNomalEnable.SelectedIndex.ToString();
                             break;
                         case 1:
                             if (ckNomalLimitValue.Checked == false)
                             {
                                 continue;
                             }
                             cmdid = 511001;
                             // Uses the write's scaling exactly, so 12.5 becomes "12500" here as
                             // well.
                             par = (Convert.ToDecimal(numNomalValue.Text) * 1000).ToString();
                             par = par.Substring(0, par.Length - 2);//截取小数点后三位
                             break;
                         case 2:
                             if (ckNomalTime.Checked == false)
                             {
                                 continue;
                             }
                             cmdid = 511002;
                             // The time is exported as whole minutes from the control's Text.
                             par = numNomalTime.Text;
                             break;
                         case 3:
                             if (ckNomalCutTimes.Checked == false)
                             {
                                 continue;
                             }
                             cmdid = 511003;
                             // Like the write, n1 is taken from numNomalCutTimes_Remain.
                             par = numNomalCutTimes_Remain.Text;
                             break;
                         case 4:
                             if (ckEmergencyControl.Checked == false)
                             {
                                 continue;
                             }
                             cmdid = 511004;
                             // The emergency enable index gives "0" or "1", as in the write.
                             par = cbEmergencyEnable.SelectedIndex.ToString();
                             break;
                         case 5:
                             if (ckEmergencyLimitValue.Checked == false)
                             {
                                 continue;
                             }
                             cmdid = 511005;
                             // This must scale exactly like the write, so the exported data
                             // matches what the write would send.
                             par = (Convert.ToDecimal(numEmergencyLimitValue.Text) * 1000).ToString();
                             par = par.Substring(0, par.Length - 2);//截取小数点后三位
                             break;
                         case 6:
                             if (ckEmergencyTime.Checked == false)
                             {
                                 continue;
                             }
                             cmdid = 511006;
                             // Emergency time is exported as whole minutes.
                             par = numEmergencyTime.Text;
                             break;
                         case 7:
                             if (ckEmergencyCutTimes.Checked == false)
                             {
                                 continue;
                             }
                             cmdid = 511007;
                             // The emergency count is exported as 0 to 3.
                             par = numEmergencyCutTimes.Text;
                             break;
                     }
                     // The same table lookup as the write. A checked item with no row is left out
                     // of the file without any message.
                     sql = "Select * From Command_DLMS Where CmdID={0}";
                     sql = string.Format(sql, cmdid);
                     DataTable dt = database.GetTable(sql);
                     if (dt.Rows.Count == 0)
                     {
                         continue;
                     }
                     // DataType picks the encoding, just as it does in the write.
                     int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                     //通用命令cmd=0002+OBIS，如0.9.1.0.0.255是00090100FF；cmd=0200(00表示执行方法，03表示读属性，04表示写属性)
                     sql = dt.Rows[0]["Obis"].ToString();
                     sql = format.OBISToString(sql);
                     // The command string is built the same way as in the write, so each exported
                     // line names the same command the write would send.
                     strcmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    
                     // This packs with the same DataType encoding as the write, so each line holds
                     // the data the write would send for that command.
                     par = format.PackDlmsFormatData(par, datatype);
                     // Each line is "#", "*", the command string, "*", then the packed data. For a
                     // 0003 class row it begins "#*0003" and has the packed value after the second
                     // "*".
                     al.Add("#" + "*" + strcmd + "*" + par);
                    
                 }
                 // The CfgFile is created only after the loop finishes, so an early stop return
                 // saves nothing.
                 cfg = new CfgFile();
                 // The whole list, header line included, is passed to Save in one call.
                 cfg.Save(al);
             }
             finally
             {
                 // Only the cursor is changed at the start, so restoring it is the only cleanup
                 // export needs.
                 this.Cursor = Cursors.Default;
             }
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose and only when it
            // exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class disposes the child controls that InitializeComponent added.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容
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
