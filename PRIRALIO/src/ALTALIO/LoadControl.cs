/*
 * Lets the user choose load-management settings of a meter, each with its own tick box in a normal
 * group and an emergency group, and then read, write or export them. Read and write each open a
 * serial DLMS session from the settings in sys.cfg, shake hands, then walk a fixed list of items.
 * Each ticked item is looked up by command id in the Command_DLMS table, and that row's class id,
 * OBIS and attribute form the meter command. Read fills the controls from the replies, write packs
 * the control values and sends them, and export packs the same values into lines saved through
 * CfgFile without opening the port. The two remaining-count items are only read, so write and
 * export walk eight items and the loop index i maps to different command ids than in read.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using Protocol;

namespace PRIRALIO.ALTALIO
{
    public partial class LoadControl : UserControl
    {
        /// <summary>
        /// Stored as a Form, but the constructor always assigns a Main_ALTALIO. The "as Main_ALTALIO"
        /// casts used for logging therefore never yield null.
        /// </summary>
        private Form main;
        /// <summary>
        /// Gives the display text for a key and is used for every caption, combo item and log line
        /// set in this class.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Each handler declares its own local FormatData named format, which hides this field
        /// inside that handler.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when a read or write handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of read and write but not by export. Each of the three item loops
        /// checks it once per item, after DoEvents, and returns at once if it is set.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Used only to fetch the Command_DLMS row for an item's command id.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// canread and canwrite set only the starting Enabled state of the two buttons. Each
        /// handler's finally block later sets its own button back to enabled.
        /// </summary>
        public LoadControl(Main_ALTALIO m, bool canread, bool canwrite)
        {
            InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Captions and combo items are filled here rather than in the constructor, so both enable
        /// combos have no items until the control first loads.
        /// </summary>
        private void LoadControl_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
        }

        #region private function
        /// <summary>
        /// Fills each enable combo with Disnable first and Enable second, so index 0 means disabled
        /// and index 1 means enabled. Read assigns the meter value straight to SelectedIndex, and
        /// write and export send SelectedIndex as the value.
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
            //负荷管理-紧急
            this.ckEmergencyControl.Text = this.lang.GetLanguage("DSMControl");
            // The bracketed letters tag each caption with a symbol: S, T2 and n2 for the emergency
            // group, and Y, T1 and n1 for the normal group.
            this.ckEmergencyLimitValue.Text = this.lang.GetLanguage("DemandLimitation")+"(S)";
            this.ckEmergencyTime.Text = this.lang.GetLanguage("TimeIntervalOfContactorOpened") + "(T2)";
            this.ckEmergencyCutTimes.Text = this.lang.GetLanguage("NumberOfContactor") + "(n2)";
            //负荷管理-正常
            this.ckNormalControl.Text = this.lang.GetLanguage("DSMControl");
            this.ckNomalLimitValue.Text = this.lang.GetLanguage("DemandLimitation") + "(Y)";
            this.ckNomalTime.Text = this.lang.GetLanguage("TimeIntervalOfContactorOpened") + "(T1)";
            this.ckNomalCutTimes.Text = this.lang.GetLanguage("NumberOfContactor") + "(n1)";
            //剩余次数
            this.ckEmergencyCutTimes_Remain.Text = this.lang.GetLanguage("NumberOfContactorRemain") + "(" + this.lang.GetLanguage("ReadOnly") + ")";
            this.ckNomalCutTimes_Remain.Text = this.lang.GetLanguage("NumberOfContactorRemain") + "(" + this.lang.GetLanguage("ReadOnly") + ")";
            //功能选择
            this.cbNomalEnable.Items.Add(this.lang.GetLanguage("Disnable"));
            this.cbNomalEnable.Items.Add(this.lang.GetLanguage("Enable"));
            // Selecting index 0 gives each combo a defined value, so a write before any read sends
            // 0 for a ticked enable item.
            this.cbNomalEnable.SelectedIndex =0;
            this.cbEmergencyEnable.Items.Add(this.lang.GetLanguage("Disnable"));
            this.cbEmergencyEnable.Items.Add(this.lang.GetLanguage("Enable"));
            this.cbEmergencyEnable.SelectedIndex = 0;
        }
        #endregion

        #region button click
        /// <summary>
        /// Copies its own state to all ten item boxes. Ticking or clearing a single item box does
        /// not change ckAll, so ckAll can stay ticked while some items are clear.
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
        /// Reads every ticked item from the meter in the order the first switch lists them and
        /// shows each result in that item's control. It logs one line per item. An item that fails
        /// is logged in red and skipped, and the loop carries on with the next one.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Every setting comes from sys.cfg in the application folder. A missing key falls back
            // to the default given here, such as COM1 at 1200 baud with 200 ms and 1500 ms
            // timings.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string primaryAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, baudrate);
            // PadLeft makes both addresses at least two digits long: "17" stays "17", "5" becomes
            // "05" and an empty value becomes "00".
            protocol.SetPara(primaryAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = sleeppingtime;
            protocol.WaittingTime = waittingtime;
            string errorinfo = "";
            FormatData format = new FormatData();
            // The finally block runs on every exit, so the port is reset and closed and the cursor
            // and button are restored. This covers handshake failure, a stop return and any
            // exception thrown while parsing a reply.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake no item is read. The returned error text is itself looked
                // up as a language key for the dialog.
                if (!protocol.ShakingHand(ref errorinfo))
                {
                    (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(errorinfo));
                    return;
                }
                else
                    (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                string sqlCommand = string.Empty;
                string cmdCode = string.Empty;
                // Ten items: 0 to 4 are the normal group, ending with its remaining count
                // (511008), and 5 to 9 are the emergency group, ending with 511009. The second
                // switch below must keep the same index order.
                for (int i = 0; i < 10; i++)
                {
                    // Lets the window process pending messages between items, such as repainting
                    // the log, while this handler runs on the UI thread.
                    Application.DoEvents();
                    if (this.stop)
                        return;
                    // Every index from 0 to 9 has a case. Each case either skips an unticked item
                    // or sets a non-zero cmdid, so the query below always uses a listed id.
                    uint cmdid = 0; ;
                    switch (i)
                    {
                        case 0:
                            if (!this.ckNormalControl.Checked)
                                continue;
                            cmdid = 511000;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511000") + "......");
                            break;
                        case 1:
                            if (!ckNomalLimitValue.Checked)
                                continue;
                            cmdid = 511001;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511001") + "......");
                            break;
                        case 2:
                            if (!ckNomalTime.Checked)
                                continue;
                            cmdid = 511002;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511002") + "......");
                            break;
                        case 3:
                            if (!ckNomalCutTimes.Checked)
                                continue;
                            cmdid = 511003;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511003") + "......");
                            break;
                        case 4:
                            if (!ckNomalCutTimes_Remain.Checked)
                                continue;
                            cmdid = 511008;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511008") + "......");
                            break;
                        case 5:
                            if (!ckEmergencyControl.Checked)
                                continue;
                            cmdid = 511004;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511004") + "......");
                            break;
                        case 6:
                            if (!ckEmergencyLimitValue.Checked)
                                continue;
                            cmdid = 511005;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511005") + "......");
                            break;
                        case 7:
                            if (!ckEmergencyTime.Checked)
                                continue;
                            cmdid = 511006;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511006") + "......");
                            break;
                        case 8:
                            if (!ckEmergencyCutTimes.Checked)
                                continue;
                            cmdid = 511007;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511007") + "......");
                            break;
                        case 9:
                            if (!ckEmergencyCutTimes_Remain.Checked)
                                continue;
                            cmdid = 511009;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511009") + "......");
                            break;
                    }
                    // The id is numeric, so the query reads, for example, "Select * From
                    // Command_DLMS Where CmdID=511001".
                    sqlCommand = "Select * From Command_DLMS Where CmdID={0}";
                    sqlCommand = string.Format(sqlCommand, cmdid);
                    DataTable dt = this.database.GetTable(sqlCommand);
                    // An id with no table row is skipped without a result. Its log line then ends
                    // at the "......" written above.
                    if (dt.Rows.Count == 0)
                        continue;
                    string unit = "";
                    int scaler = 0;
                    string obis = dt.Rows[0]["Obis"].ToString();
                    int commandid = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    obis = format.OBISToString(obis);
                    // The meter command joins the row's ClassID, its OBIS code as converted by
                    // OBISToString, and its Attribute.
                    cmdCode = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    // The table's scaler and unit are the defaults. A register item may replace
                    // them just below.
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    unit = dt.Rows[0]["DataUnits"].ToString();
                    string classid = dt.Rows[0]["ClassID"].ToString();
                    // In DLMS/COSEM, classes 3 and 4 are register classes; attribute 2 holds the
                    // value and attribute 3 holds its scaler and unit. Attribute 3 is therefore
                    // read first, and its reply replaces the table's scaler and unit.
                    if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string cmdcode = dt.Rows[0]["ClassID"].ToString() + obis + "0300";
                        protocol.MeterCmd = cmdcode;
                        obis = protocol.Read();
                        // If the scaler and unit read fails, the item is skipped without reading
                        // its value.
                        if (obis == "" || obis == null)
                        {
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        obis = format.GetDetailData_DLMS(obis);
                        // The parsed reply is a comma-separated pair: the scaler first, then a
                        // unit code that GetDlmsUnit turns into text.
                        string[] tarry = obis.Split(',');
                        scaler = Convert.ToInt16(tarry[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(tarry[1]));
                    }
                    // The value read uses the full command built from the table row, whether or
                    // not the scaler and unit were read first.
                    protocol.MeterCmd = cmdCode;
                    obis = protocol.Read();
                    // A null or empty reply counts as a failure.
                    if (obis == "" || obis == null)
                    {
                        (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    // Uses the same index as the first switch, so each reply lands in the control
                    // that matches its command id.
                    switch (i)
                    {
                        case 0:
                            // The reply text from index 3 onward is parsed as a byte and used as
                            // the combo index. Because of the item order above, 0 selects disabled
                            // and 1 selects enabled.
                            this.cbNomalEnable.SelectedIndex = Convert.ToByte(obis.Substring(3));
                            break;
                        case 1:
                            // The meter value is in 1/1000 of the displayed unit, so 1500 becomes
                            // 1.5. The result is held within the control's range, 0.5 up to the
                            // default maximum of 100, as setting Value outside it throws.
                            int val = Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(commandid, obis, scaler, ""));
                            this.numNomalValue.Value = ClampToRange(this.numNomalValue, val / (decimal)1000);
                            break;
                        case 2:
                            // The control accepts 2 to 60, so a value outside that range is held
                            // within it.
                            this.numNomalTime.Value = ClampToRange(this.numNomalTime, Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(commandid, obis, scaler, "")));
                            break;
                        case 3:
                            this.numNomalCutTimes_Remain.Value = ClampToRange(this.numNomalCutTimes_Remain, Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(commandid, obis, scaler, "")));
                            break;
                        case 4:
                            // The remaining count is shown as the formatted text with no numeric
                            // range, since a text box holds it.
                            this.txtNomalCutTimes_Remain.Text = format.GetDetailDataWithScalerAndUnit(commandid, obis, scaler, "");
                            break;
                        case 5:
                            this.cbEmergencyEnable.SelectedIndex = Convert.ToByte(obis.Substring(3));
                            break;
                        case 6:
                            // As in the normal group, a meter value of 3000 gives 3.0 in the
                            // emergency threshold control.
                            int val1 = Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(commandid, obis, scaler, ""));
                            this.numEmergencyLimitValue.Value = ClampToRange(this.numEmergencyLimitValue, val1 / (decimal)1000);
                            break;
                        case 7:
                            // The control accepts 2 to 60 minutes.
                            this.numEmergencyTime.Value = ClampToRange(this.numEmergencyTime, Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(commandid, obis, scaler, "")));
                            break;
                        case 8:
                            // The control accepts 0 to 3.
                            this.numEmergencyCutTimes.Value = ClampToRange(this.numEmergencyCutTimes, Convert.ToInt32(format.GetDetailDataWithScalerAndUnit(commandid, obis, scaler, "")));
                            break;
                        case 9:
                            this.txtEmergencyCutTimes_Remain.Text = format.GetDetailDataWithScalerAndUnit(commandid, obis, scaler, "");
                            break;
                    }
                }
            }
            finally
            {
                // Runs even when the handshake failed, so the port is closed on every path.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Sends every ticked writable item to the meter, then writes the operator code from
        /// sys.cfg. The connection setup and handshake match the read handler. A failed item is
        /// logged in red and skipped, and the loop carries on.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string primaryAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, baudrate);
            protocol.SetPara(primaryAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = sleeppingtime;
            protocol.WaittingTime = waittingtime;
            string errorinfo = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref errorinfo))
                {
                    (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(errorinfo));
                    return;
                }
                else
                    (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                string sqlCommand = string.Empty;
                string cmdCode = string.Empty;
                string strVal = string.Empty;
                // Eight items: 0 to 3 are the normal group (511000 to 511003) and 4 to 7 are the
                // emergency group (511004 to 511007). The read-only remaining counts are left out.
                for (int i = 0; i < 8; i++)
                {
                    Application.DoEvents();
                    if (this.stop)
                        return;
                    uint cmdid = 0; ;
                    switch (i)
                    {
                        case 0:
                            if (!this.ckNormalControl.Checked)
                                continue;
                            cmdid = 511000;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511000") + "......");
                            // The combo index is sent as text, "0" for disabled or "1" for
                            // enabled.
                            strVal = this.cbNomalEnable.SelectedIndex.ToString();
                            break;
                        case 1:
                            if (!ckNomalLimitValue.Checked)
                                continue;
                            cmdid = 511001;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511001") + "......");
                            // The control shows one decimal place, so its text times 1000 keeps
                            // one fraction digit. For example, "1.5" gives 1500.0, and dropping
                            // the last two characters leaves "1500", the whole number the meter
                            // uses.
                            strVal = (Convert.ToDecimal(this.numNomalValue.Text) * 1000).ToString();
                            strVal = strVal.Substring(0, strVal.Length - 2);
                            break;
                        case 2:
                            if (!ckNomalTime.Checked)
                                continue;
                            cmdid = 511002;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511002") + "......");
                            // The control's text, for example "2", is sent as it stands. Packing
                            // it into the DLMS type is left to PackDlmsFormatData.
                            strVal = this.numNomalTime.Text;
                            break;
                        case 3:
                            if (!ckNomalCutTimes.Checked)
                                continue;
                            cmdid = 511003;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511003") + "......");
                            // numNomalCutTimes_Remain holds the value for 511003. It is the same
                            // control that the read handler fills for that id.
                            strVal = this.numNomalCutTimes_Remain.Text;
                            break;
                        case 4:
                            if (!ckEmergencyControl.Checked)
                                continue;
                            cmdid = 511004;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511004") + "......");
                            strVal = this.cbEmergencyEnable.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (!ckEmergencyLimitValue.Checked)
                                continue;
                            cmdid = 511005;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511005") + "......");
                            strVal = (Convert.ToDecimal(this.numEmergencyLimitValue.Text) * 1000).ToString();
                            strVal = strVal.Substring(0, strVal.Length - 2);
                            break;
                        case 6:
                            if (!ckEmergencyTime.Checked)
                                continue;
                            cmdid = 511006;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511006") + "......");
                            strVal = this.numEmergencyTime.Text;
                            break;
                        case 7:
                            if (!ckEmergencyCutTimes.Checked)
                                continue;
                            cmdid = 511007;
                            (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("DlmsCmd511007") + "......");
                            strVal = this.numEmergencyCutTimes.Text;
                            break;
                    }
                    sqlCommand = "Select * From Command_DLMS Where CmdID={0}";
                    sqlCommand = string.Format(sqlCommand, cmdid);
                    DataTable dt = this.database.GetTable(sqlCommand);
                    // As in read, an id with no row is skipped and its log line is left without a
                    // result.
                    if (dt.Rows.Count == 0)
                        continue;
                    // DataType from the row decides how PackDlmsFormatData encodes strVal.
                    int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    string obis = dt.Rows[0]["Obis"].ToString();
                    obis = format.OBISToString(obis);
                    cmdCode = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    // The row's Write_YN column is passed on as WriteOrAction, so each item's
                    // table entry decides that setting.
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = cmdCode;
                    protocol.WriteData = format.PackDlmsFormatData(strVal, datatype);
                    // A failed write is logged and the loop moves on. The remaining ticked items
                    // are still written.
                    bool ret = protocol.Write();
                    if (!ret)
                    {
                        (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                        (this.main as Main_ALTALIO).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                }
                // The operator code is written after the loop whatever the item results were. Only
                // a stop return or an exception skips it.
                string operatorCode = ini.ReadStrValue("Config", "Operator", "");
                protocol.WriteOrAction = 1;
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                // The operator text is turned into hex by AscToStrHex and packed as type 9, which
                // is the DLMS octet-string tag.
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(operatorCode), 9);
                bool result1 = protocol.Write();
            }
            finally
            {
                // Runs on every exit, including a failed handshake, so the port is always reset
                // and closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Builds a configuration listing from the ticked writable items, without opening the port,
        /// and saves it through CfgFile. The items and value conversions match the write handler,
        /// so an exported value equals what write would send.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList arry = new ArrayList();
                string sqlCommand = string.Empty;
                string cmdCode = string.Empty;
                string strVal = string.Empty;
                // The first line is "#" followed by the control's localized title.
                arry.Add("#" + this.Text);
                // Walks the same eight items, in the same order, as the write handler, but writes
                // no log lines.
                for (int i = 0; i < 8; i++)
                {
                    Application.DoEvents();
                    // Export never clears the flag, so it returns early only if the flag was left
                    // set by some earlier action.
                    if (this.stop)
                        return;
                    uint cmdid = 0; ;
                    switch (i)
                    {
                        case 0:
                            if (!this.ckNormalControl.Checked)
                                continue;
                            cmdid = 511000;
                            strVal = this.cbNomalEnable.SelectedIndex.ToString();
                            break;
                        case 1:
                            if (!ckNomalLimitValue.Checked)
                                continue;
                            cmdid = 511001;
                            strVal = (Convert.ToDecimal(this.numNomalValue.Text) * 1000).ToString();
                            strVal = strVal.Substring(0, strVal.Length - 2);
                            break;
                        case 2:
                            if (!ckNomalTime.Checked)
                                continue;
                            cmdid = 511002;
                            strVal = this.numNomalTime.Text;
                            break;
                        case 3:
                            if (!ckNomalCutTimes.Checked)
                                continue;
                            cmdid = 511003;
                            strVal = this.numNomalCutTimes_Remain.Text;
                            break;
                        case 4:
                            if (!ckEmergencyControl.Checked)
                                continue;
                            cmdid = 511004;
                            strVal = this.cbEmergencyEnable.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (!ckEmergencyLimitValue.Checked)
                                continue;
                            cmdid = 511005;
                            strVal = (Convert.ToDecimal(this.numEmergencyLimitValue.Text) * 1000).ToString();
                            strVal = strVal.Substring(0, strVal.Length - 2);
                            break;
                        case 6:
                            if (!ckEmergencyTime.Checked)
                                continue;
                            cmdid = 511006;
                            strVal = this.numEmergencyTime.Text;
                            break;
                        case 7:
                            if (!ckEmergencyCutTimes.Checked)
                                continue;
                            cmdid = 511007;
                            strVal = this.numEmergencyCutTimes.Text;
                            break;
                    }
                    sqlCommand = "Select * From Command_DLMS Where CmdID={0}";
                    sqlCommand = string.Format(sqlCommand, cmdid);
                    DataTable dt = this.database.GetTable(sqlCommand);
                    if (dt.Rows.Count == 0)
                        continue;
                    int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    string obis = dt.Rows[0]["Obis"].ToString();
                    obis = format.OBISToString(obis);
                    cmdCode = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    // strVal is replaced by its packed form, so each saved line holds the encoded
                    // value and not the value shown on screen.
                    strVal = format.PackDlmsFormatData(strVal, datatype);
                    // Each item becomes one line: "#*", the meter command, "*" and the packed
                    // value.
                    arry.Add("#*" + cmdCode + "*" + strVal);
                }
                // Save receives the header line even when no item is ticked, so a listing is saved
                // with the header alone.
                CfgFile cfg = new CfgFile();
                cfg.Save(arry);
            }
            finally
            {
                // There is no catch. A failed lookup, conversion or save propagates to the caller
                // after the cursor is restored.
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

    }
}
