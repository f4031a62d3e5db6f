/*
 * Reads and writes a fixed set of meter parameters over the DLMS protocol and shows them in
 * check-box rows. For each checked item, a handler looks up a fixed command id in the Command_DLMS
 * table. It joins that row's ClassID, converted OBIS and Attribute into a command string and hands
 * it to a new Protocol object for a Read or a Write. Read replies are decoded by FormatData and
 * placed into the row's text box or list, and write values are taken from the same controls and
 * packed by the row's DataType. Progress and failures go to the host window's log, and both
 * handlers share the stop field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using IniFiles;
using Database;

namespace PRIRALIO.Dutch
{
    /// <summary>
    /// Settings page for a meter's basic parameters. Each read or write loads the serial settings
    /// from sys.cfg, handshakes, then handles the checked items one at a time. The meter is always
    /// reset and the port closed before the method returns.
    /// </summary>
    public class MeterPara : UserControl
    {
        /// <summary>
        /// Kept as Form but cast to Main_Dutch for every log line. The constructor only accepts
        /// Main_Dutch, so the cast holds.
        /// </summary>
        Form main;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.TextBox txtMeterNo;
        private System.Windows.Forms.CheckBox ckMeterNumber;
        private System.Windows.Forms.CheckBox ckCountWay_ZXYG;
        private System.Windows.Forms.ComboBox cbDigiNums;
        private System.Windows.Forms.CheckBox ckDigiNums;
        private System.Windows.Forms.ComboBox cbCountWay_WG;
        private System.Windows.Forms.CheckBox ckCountWay_WG;
        private System.Windows.Forms.ComboBox cbCountWay_DL;
        private System.Windows.Forms.CheckBox ckCountWay_DL;
        private System.Windows.Forms.ComboBox cbCountWay_ZXYG;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Label lbERE;
        private System.Windows.Forms.Label lbIRE;
        private System.Windows.Forms.TextBox txtAesKey;
        private System.Windows.Forms.CheckBox ckAesKey;
        private System.Windows.Forms.Label lbPwdInfo;
        private System.Windows.Forms.ComboBox cbMeterType;
        private System.Windows.Forms.CheckBox ckMeterType;
        private System.Windows.Forms.TextBox tbAdd;
        private System.Windows.Forms.CheckBox cbAdd;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.CheckBox cbUserName;
        private System.Windows.Forms.TextBox tbID;
        private System.Windows.Forms.CheckBox cbID;

        DataTable tabMeterCmdGroup = new DataTable();

        /// <summary>
        /// Source of the Command_DLMS rows that both handlers query by CmdID. Each item runs its
        /// own query, and nothing is cached in this control.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Supplies every label, log text and dialog text by key, for GetLocalLanguage and for both
        /// handlers.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Cleared at the start of each read or write and tested once per item. When it is set, the
        /// loop returns and the finally block still releases the port.
        /// </summary>
        bool stop = false;

        /// <summary>
        /// Shows the error dialog after a failed handshake and when the AES key length check fails.
        /// </summary>
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// Used by the write path to pack each item's value and to convert the AES key text. The
        /// handlers also create their own local FormatData, named format, for the other
        /// conversions.
        /// </summary>
        FormatData formatdata = new FormatData();

        /// <summary>
        /// Designer container, released by Dispose when it was created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// canread and canwrite only set each button's starting state. After a click, that
        /// handler's finally block enables the button again.
        /// </summary>
        public MeterPara(Main_Dutch m, bool canread, bool canwrite)
        {
            // Must run first, because the buttons assigned below are created inside it.
            InitializeComponent();

            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Controls holds only the group box's direct children, so a check box inside a nested
        /// panel would not follow ckAll.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                if (c is System.Windows.Forms.CheckBox)
                {
                    // Only visible boxes follow ckAll, so hidden rows are never selected through
                    // it. ckAll is itself in this group, but assigning it the value it already has
                    // raises no second event.
                    if (((System.Windows.Forms.CheckBox)c).Visible == true)
                        ((System.Windows.Forms.CheckBox)c).Checked = ckAll.Checked;
                }
            }
        }

        private void MeterPara_Load(object sender, EventArgs e)
        {
            // Texts and the accumulation-mode list entries are filled here rather than in the
            // designer, so those lists stay empty until the control has loaded.
            GetLocalLanguage();
        }

        /// <summary>
        /// Each call appends the mode entries again. In this code it is called only from the Load
        /// event, so each entry is added once.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("BasicParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            ckAll.Text = lang.GetLanguage("BasicParameter");
            ckMeterNumber.Text = lang.GetLanguage("DlmsCmd500000");
            ckCountWay_ZXYG.Text = lang.GetLanguage("DlmsCmd500063");
            ckCountWay_DL.Text = lang.GetLanguage("DlmsCmd500064");
            ckCountWay_WG.Text = lang.GetLanguage("DlmsCmd500065");
            ckDigiNums.Text = lang.GetLanguage("DlmsCmd500015");
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc1"));
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc2"));
            // Entries must be added before SelectedIndex is set, because index 0 on an empty list
            // throws ArgumentOutOfRangeException.
            cbCountWay_ZXYG.SelectedIndex = 0;

            cbCountWay_DL.Items.Add(lang.GetLanguage("WayDSH"));
            cbCountWay_DL.Items.Add(lang.GetLanguage("WayJDZ"));
            cbCountWay_DL.SelectedIndex = 0;

            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay0"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay1"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay2"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay3"));
            // The four entries line up with the four meter codes that both handlers translate for
            // this item.
            cbCountWay_WG.SelectedIndex = 0;

            // The items come from the designer, so index 0 selects "8+0".
            cbDigiNums.SelectedIndex = 0;

            lbIRE.Text = lang.GetLanguage("IRE");
            lbERE.Text = lang.GetLanguage("ERE");

            ckAesKey.Text = lang.GetLanguage("AES128Key") + "(" + lang.GetLanguage("WriteOnly") + ")";
            lbPwdInfo.Text =  lang.GetLanguage("Need16Password");

            // Index 0 selects "3P3W", the first of the six designer entries.
            cbMeterType.SelectedIndex = 0;
            ckMeterType.Text = lang.GetLanguage("DlmsCmd500074");

            // With key verification on, the three accumulation-mode rows are hidden. ckAll then
            // leaves them alone, but a box that was already checked is still read or written.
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

        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Reads the checked items from the meter into the controls. A failed item is logged in red
        /// and the loop moves on to the next one.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles fs = new IniFiles.IniFiles();
            fs.IniFileName = Application.StartupPath + "\\sys.cfg";
            // The read and write handlers load the same keys from the same two sections, COM and
            // Config.
            string COMName = fs.ReadStrValue("COM", "COM", "COM1");
            // A non-numeric value in sys.cfg throws here, before the try block is entered.
            int baudRate = Convert.ToInt32(fs.ReadStrValue("COM", "BaudRate", "1200"));
            // SleeppingTime and WaittingTime are passed unchanged to the protocol object below.
            int SleepTime = Convert.ToInt32(fs.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(fs.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNum = Convert.ToUInt32(fs.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared before the handshake, so a stop requested during an earlier run does not
            // cancel this one.
            stop = false;

            // A new Protocol object is built per click, so no port or session state carries over
            // from an earlier read or write.
            Protocol.Protocol mpro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            // Convert.ToBoolean accepts only "True" or "False", in any letter case. Any other text
            // throws before the try block.
            mpro.RS485 = Convert.ToBoolean(fs.ReadStrValue("COM", "RS485", "False"));

            string meterNo = fs.ReadStrValue("Config", "MeterNo", "");
            string priAddr = fs.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = fs.ReadStrValue("Config", "MeterAddr", "");
            string pass = fs.ReadStrValue("Config", "Password", "");

            mpro.SetCom(COMName, baudRate);
            // Both values are padded to two digits, so "7" becomes "07" and an empty MeterAddr
            // becomes "00".
            mpro.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            mpro.Password = pass;
            mpro.EK = null;
            mpro.SleeppingTime = SleepTime;
            mpro.WaittingTime = WaitTime;

            // Filled by ShakingHand through ref.
            string hs = "";
            FormatData format = new FormatData();

            try
            {
                // The button is disabled inside the try, so the finally block enables it again on
                // every exit path, including an early return.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // The text returned in hs is used as the language key for the error dialog. The
                // return still passes through the finally block.
                if (!mpro.ShakingHand(ref hs))
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mpro.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(hs));
                    return;
                }
                else
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string str = string.Empty;
                string metercmd = string.Empty;
                string sqlGetCmd = string.Empty;

                // The read order is meter number, ZXYG, WG and then DL. The result switch below
                // uses the same case numbers, so the two switches must be changed together.
                for (int loop = 0; loop < 4; loop++)
                {
                    // Pumps UI messages between meter exchanges so the window stays responsive and
                    // the stop flag can change.
                    Application.DoEvents();
                    if (stop) return;

                    int cmdID = 0;
                    switch (loop)
                    {
                        case 0:
                            // continue inside this switch moves on to the next loop pass, so an
                            // unchecked item does no database lookup and sends nothing.
                            if (!ckMeterNumber.Checked) continue;
                            cmdID = 500000;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked) continue;
                            cmdID = 500063;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            break;
                        case 3:
                            if (!ckCountWay_DL.Checked) continue;
                            cmdID = 500064;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            break;
                        case 2:
                            if (!ckCountWay_WG.Checked) continue;
                            cmdID = 500065;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            break;
                    }

                    sqlGetCmd = "Select * From Command_DLMS Where CmdID={0}";
                    // cmdID comes only from the constants in the switch above, so the query text
                    // holds a plain integer.
                    sqlGetCmd = string.Format(sqlGetCmd, cmdID);

                    // One query runs per checked item, inside the loop.
                    DataTable cmdTable = database.GetTable(sqlGetCmd);
                    // If the command has no database row, the item name has already been logged
                    // but no result follows it.
                    if (cmdTable.Rows.Count == 0) continue;

                    string unit = "";
                    // These defaults are overwritten from the database row below. For register
                    // classes they are overwritten again from the meter.
                    int scaler = 0;

                    str = cmdTable.Rows[0]["Obis"].ToString();
                    // The id is taken back from the row and later passed to the meter-number
                    // formatter.
                    int cmdid = Convert.ToInt32(cmdTable.Rows[0]["CmdID"].ToString());

                    str = format.OBISToString(str);

                    // The command is ClassID, then the OBIS converted by OBISToString, then
                    // Attribute. The operator write below has the same shape: "0001" + OBIS +
                    // "0200".
                    metercmd = cmdTable.Rows[0]["ClassID"].ToString() + str + cmdTable.Rows[0]["Attribute"].ToString();
                    // Convert.ToInt16 throws if the scaler column is empty or not a number.
                    scaler = Convert.ToInt16(cmdTable.Rows[0]["scaler"].ToString());
                    unit = cmdTable.Rows[0]["DataUnits"].ToString();

                    string classid = cmdTable.Rows[0]["ClassID"].ToString();
                    // For DLMS Register and Extended Register values (class 3 or 4, attribute 2),
                    // the scaler and unit are read from attribute 3 on the meter. They replace the
                    // scaler and DataUnits taken from the database.
                    if ((classid == "0003" || classid == "0004") && cmdTable.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // str still holds the converted OBIS at this point. The Read on the next
                        // lines overwrites it with the reply, which is why metercmd was built
                        // first.
                        string UnitCmd = cmdTable.Rows[0]["ClassID"].ToString() + str + "0300";
                        mpro.MeterCmd = UnitCmd;
                        str = mpro.Read();

                        if (string.IsNullOrEmpty(str))
                        {
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mpro.ReturnErrorInfo + ")\r");
                            // If the scaler and unit cannot be read, the value itself is not read
                            // either.
                            continue;
                        }

                        str = format.GetDetailData_DLMS(str);
                        // The reply is expected as "scaler,unit", with the unit as a byte code.
                        string[] arrstr = str.Split(',');
                        // Example: a decoded reply "-2,30" gives scaler -2 and passes byte 30 to
                        // GetDlmsUnit. A reply with no comma throws IndexOutOfRangeException on
                        // arrstr[1].
                        scaler = Convert.ToInt16(arrstr[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(arrstr[1]));
                    }

                    // The main value is read with the command that uses the database Attribute,
                    // not with the attribute 3 command sent just before.
                    mpro.MeterCmd = metercmd;
                    str = mpro.Read();

                    if (string.IsNullOrEmpty(str))
                    {
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mpro.ReturnErrorInfo + ")\r");
                        // The error text is logged and the loop goes on with the next item. The
                        // control keeps whatever it showed before.
                        continue;
                    }
                    else
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    switch (loop)
                    {
                        case 0://"Meter NO"; 
                            // Only this item uses the scaler and unit. The three mode items below
                            // take a single digit straight from the raw reply.
                            txtMeterNo.Text = format.GetDetailDataWithScalerAndUnit(cmdid, str, scaler, unit);
                            break;
                        case 1://正向有功累积方式
                            // The character at index 3 of the reply is taken as the mode digit. A
                            // reply shorter than four characters throws here.
                            cbCountWay_ZXYG.SelectedIndex = Convert.ToInt16(str.Substring(3, 1));
                            break;
                        case 3://电量累积方式
                            // As with ZXYG, this list holds two entries, so a digit of 2 or more
                            // makes SelectedIndex throw ArgumentOutOfRangeException.
                            cbCountWay_DL.SelectedIndex = Convert.ToInt16(str.Substring(3, 1));
                            break;
                        case 2://无功累积方式
                            // The meter's codes 0, 1, 5 and 7 map to list positions 0 to 3. The
                            // write path maps them back the other way.
                            int iWugongFS = Convert.ToInt16(str.Substring(3, 1));
                            // Any other code leaves the previous selection in place. Success has
                            // already been logged above, so no error line follows.
                            if (iWugongFS == 0)
                                cbCountWay_WG.SelectedIndex = 0;
                            else if (iWugongFS == 1)
                                cbCountWay_WG.SelectedIndex = 1;
                            else if (iWugongFS == 5)
                                cbCountWay_WG.SelectedIndex = 2;
                            else if (iWugongFS == 7)
                                cbCountWay_WG.SelectedIndex = 3;
                            break;
                    }
                }
            }
            finally
            {
                // Runs on every exit, including a failed handshake, a stop or an exception.
                mpro.ResetMeter();
                mpro.CloseCom();
                // Cursor and button are restored only after the meter calls have returned.
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes the checked items and then writes the operator name from sys.cfg to the meter.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The key length is checked before the port is touched. txtAesKey also limits input to
            // 16 characters.
            if (ckAesKey.Checked)
            {
                if (txtAesKey.Text.Length != 16)
                {
                    dlg.ErrorDlg("Need16Password");
                    return;
                }
            }

            IniFiles.IniFiles fs = new IniFiles.IniFiles();
            fs.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COMName = fs.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(fs.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTime = Convert.ToInt32(fs.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(fs.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNum = Convert.ToUInt32(fs.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared here as in the read handler, so an earlier stop request does not carry into
            // this write.
            stop = false;

            Protocol.Protocol mpro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            mpro.RS485 = Convert.ToBoolean(fs.ReadStrValue("COM", "RS485", "False"));

            string meterNo = fs.ReadStrValue("Config", "MeterNo", "");
            string priAddr = fs.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = fs.ReadStrValue("Config", "MeterAddr", "");
            string pass = fs.ReadStrValue("Config", "Password", "");

            mpro.SetCom(COMName, baudRate);
            mpro.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            mpro.Password = pass;
            mpro.EK = null;
            mpro.SleeppingTime = SleepTime;
            mpro.WaittingTime = WaitTime;

            string hs = "";
            FormatData format = new FormatData();

            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // A failed handshake returns before any item or the operator name is written. The
                // finally block still runs.
                if (!mpro.ShakingHand(ref hs))
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mpro.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(hs));
                    return;
                }
                else
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string str =string.Empty;
                string metercmd = string.Empty;
                string stdata=string.Empty;

                // The write order is meter number, ZXYG, DL and then WG. The command ids are the
                // same as for reading, but DL and WG are in swapped positions, so the log order
                // differs between read and write.
                for (int loop = 0; loop < 4; loop++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    int cmdID = 0;
                    switch (loop)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked) continue;
                            cmdID = 500000;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            // The text goes through AscToStrHex and is then packed by the row's
                            // DataType below. After the Leave handler, an entry of "1234" is sent
                            // as the eight characters "00001234".
                            stdata = format.AscToStrHex(txtMeterNo.Text);
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked) continue;
                            cmdID = 500063;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            // The list index is sent as text, so the second entry gives "1".
                            stdata = cbCountWay_ZXYG.SelectedIndex.ToString();
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked) continue;
                            cmdID = 500064;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            stdata = cbCountWay_DL.SelectedIndex.ToString();
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked) continue;
                            cmdID = 500065;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            // Inverse of the read mapping: list positions 0 to 3 are sent as codes
                            // 0, 1, 5 and 7.
                            if (cbCountWay_WG.SelectedIndex == 0)
                                stdata = "0";
                            else if (cbCountWay_WG.SelectedIndex == 1)
                                stdata = "1";
                            else if (cbCountWay_WG.SelectedIndex == 2)
                                stdata = "5";
                            else if (cbCountWay_WG.SelectedIndex == 3)
                                stdata = "7";
                            break;
                        case 4:
                            if (!cbAdd.Checked) continue;
                            cmdID = 500020;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbAdd.Text + "......");
                            stdata = format.AscToStrHex(tbAdd.Text);
                            break;
                        case 5:
                            if (!ckAesKey.Checked) continue;
                            cmdID = 512007;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckAesKey.Text + "......");
                            stdata = formatdata.AscToStrHex(txtAesKey.Text);
                            break;
                        case 6:
                            if (!ckMeterType.Checked) continue;
                            cmdID = 500074;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckMeterType.Text + "......");
                            stdata = (cbMeterType.SelectedIndex+1).ToString();
                            break;

                    }

                    str = "Select * From Command_DLMS Where CmdID={0}";
                    str = string.Format(str, cmdID);

                    DataTable cmdTable = database.GetTable(str);
                    if (cmdTable.Rows.Count == 0) continue;

                    // Read as a number from the row, this value decides how PackDlmsFormatData
                    // encodes stdata.
                    int datatype = Convert.ToInt16(cmdTable.Rows[0]["DataType"].ToString());

                    str = cmdTable.Rows[0]["Obis"].ToString();
                    str = format.OBISToString(str);

                    metercmd = cmdTable.Rows[0]["ClassID"].ToString() + str + cmdTable.Rows[0]["Attribute"].ToString();
                    // WriteOrAction comes from each command's Write_YN column. The operator write
                    // below sets it to 1.
                    mpro.WriteOrAction = Convert.ToInt16(cmdTable.Rows[0]["Write_YN"].ToString());
                    mpro.MeterCmd = metercmd;
                    // The value is packed by the DataType from the database row. For the mode
                    // items it is the list index as a decimal string.
                    mpro.WriteData = formatdata.PackDlmsFormatData(stdata, datatype);

                    // Write reports success as a bool. On failure, ReturnErrorInfo supplies the
                    // text for the red log line.
                    bool bResult = mpro.Write();
                    if (!bResult)
                    {
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mpro.ReturnErrorInfo + ")\r");
                        // A failed write does not stop the sequence. The remaining checked items
                        // are still sent.
                        continue;
                    }
                    else
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // Runs once the loop has finished, even if no item was checked or every write
                // failed. A stop returns before this point, so the operator name is then not
                // written.
                string sOperator = fs.ReadStrValue("Config", "Operator", "");
                // The operator name comes from the same sys.cfg file loaded at the top. An empty
                // value is still packed and sent.
                mpro.WriteOrAction = 1;
                // The OBIS text goes through the same OBISToString conversion as the database
                // rows. The result has the ClassID + OBIS + Attribute shape, with class 0001 and
                // attribute 0200.
                mpro.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                // 0x09 is the DLMS octet-string tag. The operator text is packed as such for class
                // 1, attribute 2 of 0.0.96.1.3.255.
                mpro.WriteData = format.PackDlmsFormatData(format.AscToStrHex(sOperator), 0x09);

                // Unlike the item writes, this write adds no line to the log, and its result is
                // kept only in ress.
                bool ress = mpro.Write();
            }
            finally
            {
                mpro.ResetMeter();
                mpro.CloseCom();
                this.Cursor = Cursors.Default;
                // Only the write button is enabled again here. The read button keeps the state set
                // by the constructor or by the read handler.
                btnWriteMeter.Enabled = true;
            }
        }

        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            // Left-pads with zeros to eight characters, so "1234" becomes "00001234". Longer
            // entries, up to MaxLength 10, are left unchanged.
            txtMeterNo.Text = txtMeterNo.Text.PadLeft(8, '0');
        }

        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Releases the designer container when disposing, then base.Dispose disposes the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Only ckAll, the meter number row and the three accumulation-mode rows
        /// start visible. The AES key, meter type, digit count and consumer rows, their labels and
        /// btnStop all start hidden. The mode lists get no items here and are filled in
        /// GetLocalLanguage. MaxLength limits txtMeterNo to 10 characters and txtAesKey to 16.
        /// ckAll sits inside gbMeterPara, so it is among the controls its own handler walks.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.tbAdd = new System.Windows.Forms.TextBox();
            this.cbAdd = new System.Windows.Forms.CheckBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.cbUserName = new System.Windows.Forms.CheckBox();
            this.tbID = new System.Windows.Forms.TextBox();
            this.cbID = new System.Windows.Forms.CheckBox();
            this.cbMeterType = new System.Windows.Forms.ComboBox();
            this.ckMeterType = new System.Windows.Forms.CheckBox();
            this.lbPwdInfo = new System.Windows.Forms.Label();
            this.txtAesKey = new System.Windows.Forms.TextBox();
            this.ckAesKey = new System.Windows.Forms.CheckBox();
            this.lbERE = new System.Windows.Forms.Label();
            this.lbIRE = new System.Windows.Forms.Label();
            this.cbDigiNums = new System.Windows.Forms.ComboBox();
            this.ckDigiNums = new System.Windows.Forms.CheckBox();
            this.cbCountWay_WG = new System.Windows.Forms.ComboBox();
            this.ckCountWay_WG = new System.Windows.Forms.CheckBox();
            this.cbCountWay_DL = new System.Windows.Forms.ComboBox();
            this.ckCountWay_DL = new System.Windows.Forms.CheckBox();
            this.cbCountWay_ZXYG = new System.Windows.Forms.ComboBox();
            this.ckCountWay_ZXYG = new System.Windows.Forms.CheckBox();
            this.txtMeterNo = new System.Windows.Forms.TextBox();
            this.ckMeterNumber = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(727, 710);
            this.panel1.TabIndex = 0;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.tbAdd);
            this.gbMeterPara.Controls.Add(this.cbAdd);
            this.gbMeterPara.Controls.Add(this.tbName);
            this.gbMeterPara.Controls.Add(this.cbUserName);
            this.gbMeterPara.Controls.Add(this.tbID);
            this.gbMeterPara.Controls.Add(this.cbID);
            this.gbMeterPara.Controls.Add(this.cbMeterType);
            this.gbMeterPara.Controls.Add(this.ckMeterType);
            this.gbMeterPara.Controls.Add(this.lbPwdInfo);
            this.gbMeterPara.Controls.Add(this.txtAesKey);
            this.gbMeterPara.Controls.Add(this.ckAesKey);
            this.gbMeterPara.Controls.Add(this.lbERE);
            this.gbMeterPara.Controls.Add(this.lbIRE);
            this.gbMeterPara.Controls.Add(this.cbDigiNums);
            this.gbMeterPara.Controls.Add(this.ckDigiNums);
            this.gbMeterPara.Controls.Add(this.cbCountWay_WG);
            this.gbMeterPara.Controls.Add(this.ckCountWay_WG);
            this.gbMeterPara.Controls.Add(this.cbCountWay_DL);
            this.gbMeterPara.Controls.Add(this.ckCountWay_DL);
            this.gbMeterPara.Controls.Add(this.cbCountWay_ZXYG);
            this.gbMeterPara.Controls.Add(this.ckCountWay_ZXYG);
            this.gbMeterPara.Controls.Add(this.txtMeterNo);
            this.gbMeterPara.Controls.Add(this.ckMeterNumber);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(727, 655);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            this.gbMeterPara.Enter += new System.EventHandler(this.gbMeterPara_Enter);
            // 
            // tbAdd
            // 
            this.tbAdd.Location = new System.Drawing.Point(322, 339);
            this.tbAdd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbAdd.MaxLength = 50;
            this.tbAdd.Name = "tbAdd";
            this.tbAdd.Size = new System.Drawing.Size(335, 23);
            this.tbAdd.TabIndex = 31;
            this.tbAdd.Visible = false;
            // 
            // cbAdd
            // 
            this.cbAdd.AutoSize = true;
            this.cbAdd.Location = new System.Drawing.Point(56, 342);
            this.cbAdd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbAdd.Name = "cbAdd";
            this.cbAdd.Size = new System.Drawing.Size(137, 21);
            this.cbAdd.TabIndex = 30;
            this.cbAdd.Text = "Consumer address";
            this.cbAdd.UseVisualStyleBackColor = true;
            this.cbAdd.Visible = false;
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(322, 305);
            this.tbName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbName.MaxLength = 50;
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(335, 23);
            this.tbName.TabIndex = 29;
            this.tbName.Visible = false;
            // 
            // cbUserName
            // 
            this.cbUserName.AutoSize = true;
            this.cbUserName.Location = new System.Drawing.Point(56, 308);
            this.cbUserName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbUserName.Name = "cbUserName";
            this.cbUserName.Size = new System.Drawing.Size(122, 21);
            this.cbUserName.TabIndex = 28;
            this.cbUserName.Text = "Consumer name";
            this.cbUserName.UseVisualStyleBackColor = true;
            this.cbUserName.Visible = false;
            // 
            // tbID
            // 
            this.tbID.Location = new System.Drawing.Point(322, 274);
            this.tbID.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbID.MaxLength = 50;
            this.tbID.Name = "tbID";
            this.tbID.Size = new System.Drawing.Size(335, 23);
            this.tbID.TabIndex = 27;
            this.tbID.Visible = false;
            // 
            // cbID
            // 
            this.cbID.AutoSize = true;
            this.cbID.Location = new System.Drawing.Point(56, 277);
            this.cbID.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbID.Name = "cbID";
            this.cbID.Size = new System.Drawing.Size(164, 21);
            this.cbID.TabIndex = 26;
            this.cbID.Text = "Consumer identification";
            this.cbID.UseVisualStyleBackColor = true;
            this.cbID.Visible = false;
            // 
            // cbMeterType
            // 
            this.cbMeterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMeterType.FormattingEnabled = true;
            this.cbMeterType.Items.AddRange(new object[] {
            "3P3W",
            "3P4W",
            "3P3W CT",
            "3P4W CT",
            "3P3W CT PT",
            "3P4W CT PT"});
            this.cbMeterType.Location = new System.Drawing.Point(322, 370);
            this.cbMeterType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbMeterType.Name = "cbMeterType";
            this.cbMeterType.Size = new System.Drawing.Size(335, 25);
            this.cbMeterType.TabIndex = 25;
            this.cbMeterType.Visible = false;
            // 
            // ckMeterType
            // 
            this.ckMeterType.AutoSize = true;
            this.ckMeterType.Location = new System.Drawing.Point(56, 374);
            this.ckMeterType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMeterType.Name = "ckMeterType";
            this.ckMeterType.Size = new System.Drawing.Size(75, 21);
            this.ckMeterType.TabIndex = 24;
            this.ckMeterType.Text = "电表类型";
            this.ckMeterType.UseVisualStyleBackColor = true;
            this.ckMeterType.Visible = false;
            // 
            // lbPwdInfo
            // 
            this.lbPwdInfo.AutoSize = true;
            this.lbPwdInfo.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lbPwdInfo.Location = new System.Drawing.Point(321, 554);
            this.lbPwdInfo.Name = "lbPwdInfo";
            this.lbPwdInfo.Size = new System.Drawing.Size(43, 17);
            this.lbPwdInfo.TabIndex = 23;
            this.lbPwdInfo.Text = "label2";
            this.lbPwdInfo.Visible = false;
            // 
            // txtAesKey
            // 
            this.txtAesKey.Location = new System.Drawing.Point(322, 520);
            this.txtAesKey.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAesKey.MaxLength = 16;
            this.txtAesKey.Name = "txtAesKey";
            this.txtAesKey.Size = new System.Drawing.Size(335, 23);
            this.txtAesKey.TabIndex = 22;
            this.txtAesKey.Visible = false;
            // 
            // ckAesKey
            // 
            this.ckAesKey.AutoSize = true;
            this.ckAesKey.Location = new System.Drawing.Point(56, 523);
            this.ckAesKey.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAesKey.Name = "ckAesKey";
            this.ckAesKey.Size = new System.Drawing.Size(51, 21);
            this.ckAesKey.TabIndex = 21;
            this.ckAesKey.Text = "密钥";
            this.ckAesKey.UseVisualStyleBackColor = true;
            this.ckAesKey.Visible = false;
            // 
            // lbERE
            // 
            this.lbERE.AutoSize = true;
            this.lbERE.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lbERE.Location = new System.Drawing.Point(320, 484);
            this.lbERE.Name = "lbERE";
            this.lbERE.Size = new System.Drawing.Size(43, 17);
            this.lbERE.TabIndex = 12;
            this.lbERE.Text = "label2";
            this.lbERE.Visible = false;
            // 
            // lbIRE
            // 
            this.lbIRE.AutoSize = true;
            this.lbIRE.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lbIRE.Location = new System.Drawing.Point(320, 460);
            this.lbIRE.Name = "lbIRE";
            this.lbIRE.Size = new System.Drawing.Size(43, 17);
            this.lbIRE.TabIndex = 11;
            this.lbIRE.Text = "label1";
            this.lbIRE.Visible = false;
            // 
            // cbDigiNums
            // 
            this.cbDigiNums.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDigiNums.FormattingEnabled = true;
            this.cbDigiNums.Items.AddRange(new object[] {
            "8+0",
            "7+1",
            "6+2",
            "5+3"});
            this.cbDigiNums.Location = new System.Drawing.Point(288, 586);
            this.cbDigiNums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbDigiNums.Name = "cbDigiNums";
            this.cbDigiNums.Size = new System.Drawing.Size(335, 25);
            this.cbDigiNums.TabIndex = 10;
            this.cbDigiNums.Visible = false;
            // 
            // ckDigiNums
            // 
            this.ckDigiNums.AutoSize = true;
            this.ckDigiNums.Location = new System.Drawing.Point(62, 589);
            this.ckDigiNums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckDigiNums.Name = "ckDigiNums";
            this.ckDigiNums.Size = new System.Drawing.Size(75, 21);
            this.ckDigiNums.TabIndex = 9;
            this.ckDigiNums.Text = "小数位数";
            this.ckDigiNums.UseVisualStyleBackColor = true;
            this.ckDigiNums.Visible = false;
            // 
            // cbCountWay_WG
            // 
            this.cbCountWay_WG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountWay_WG.FormattingEnabled = true;
            this.cbCountWay_WG.Location = new System.Drawing.Point(322, 156);
            this.cbCountWay_WG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCountWay_WG.Name = "cbCountWay_WG";
            this.cbCountWay_WG.Size = new System.Drawing.Size(335, 25);
            this.cbCountWay_WG.TabIndex = 8;
            // 
            // ckCountWay_WG
            // 
            this.ckCountWay_WG.AutoSize = true;
            this.ckCountWay_WG.Location = new System.Drawing.Point(56, 157);
            this.ckCountWay_WG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCountWay_WG.Name = "ckCountWay_WG";
            this.ckCountWay_WG.Size = new System.Drawing.Size(99, 21);
            this.ckCountWay_WG.TabIndex = 7;
            this.ckCountWay_WG.Text = "无功累计方式";
            this.ckCountWay_WG.UseVisualStyleBackColor = true;
            // 
            // cbCountWay_DL
            // 
            this.cbCountWay_DL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountWay_DL.FormattingEnabled = true;
            this.cbCountWay_DL.Location = new System.Drawing.Point(322, 86);
            this.cbCountWay_DL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCountWay_DL.Name = "cbCountWay_DL";
            this.cbCountWay_DL.Size = new System.Drawing.Size(335, 25);
            this.cbCountWay_DL.TabIndex = 6;
            // 
            // ckCountWay_DL
            // 
            this.ckCountWay_DL.AutoSize = true;
            this.ckCountWay_DL.Location = new System.Drawing.Point(56, 89);
            this.ckCountWay_DL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCountWay_DL.Name = "ckCountWay_DL";
            this.ckCountWay_DL.Size = new System.Drawing.Size(99, 21);
            this.ckCountWay_DL.TabIndex = 5;
            this.ckCountWay_DL.Text = "电量累计方式";
            this.ckCountWay_DL.UseVisualStyleBackColor = true;
            this.ckCountWay_DL.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // cbCountWay_ZXYG
            // 
            this.cbCountWay_ZXYG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountWay_ZXYG.FormattingEnabled = true;
            this.cbCountWay_ZXYG.Location = new System.Drawing.Point(322, 121);
            this.cbCountWay_ZXYG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCountWay_ZXYG.Name = "cbCountWay_ZXYG";
            this.cbCountWay_ZXYG.Size = new System.Drawing.Size(335, 25);
            this.cbCountWay_ZXYG.TabIndex = 4;
            // 
            // ckCountWay_ZXYG
            // 
            this.ckCountWay_ZXYG.AutoSize = true;
            this.ckCountWay_ZXYG.Location = new System.Drawing.Point(56, 123);
            this.ckCountWay_ZXYG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCountWay_ZXYG.Name = "ckCountWay_ZXYG";
            this.ckCountWay_ZXYG.Size = new System.Drawing.Size(123, 21);
            this.ckCountWay_ZXYG.TabIndex = 3;
            this.ckCountWay_ZXYG.Text = "正向有功累计方式";
            this.ckCountWay_ZXYG.UseVisualStyleBackColor = true;
            // 
            // txtMeterNo
            // 
            this.txtMeterNo.Location = new System.Drawing.Point(322, 53);
            this.txtMeterNo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtMeterNo.MaxLength = 10;
            this.txtMeterNo.Name = "txtMeterNo";
            this.txtMeterNo.Size = new System.Drawing.Size(335, 23);
            this.txtMeterNo.TabIndex = 2;
            this.txtMeterNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeterNo_KeyPress);
            this.txtMeterNo.Leave += new System.EventHandler(this.txtMeterNo_Leave);
            // 
            // ckMeterNumber
            // 
            this.ckMeterNumber.AutoSize = true;
            this.ckMeterNumber.Location = new System.Drawing.Point(56, 55);
            this.ckMeterNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMeterNumber.Name = "ckMeterNumber";
            this.ckMeterNumber.Size = new System.Drawing.Size(114, 21);
            this.ckMeterNumber.TabIndex = 1;
            this.ckMeterNumber.Text = "Meter Number";
            this.ckMeterNumber.UseVisualStyleBackColor = true;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = System.Drawing.Color.Blue;
            this.ckAll.Location = new System.Drawing.Point(14, 4);
            this.ckAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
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
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(727, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(134, 8);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(254, 8);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(14, 8);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // MeterPara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MeterPara";
            this.Size = new System.Drawing.Size(727, 710);
            this.Load += new System.EventHandler(this.MeterPara_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
