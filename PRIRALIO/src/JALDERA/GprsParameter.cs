/*
 * Drives a panel that reads and writes a meter's GPRS communication settings over DLMS, and saves,
 * imports and exports them. Read and write load serial and address settings from sys.cfg, shake
 * hands with the meter, then walk a fixed sequence of steps. In each step a ticked box picks a
 * command ID, and the class, OBIS code, attribute, data type and scaler for that ID come from the
 * Command_DLMS table. Export packs the same commands into a list for CfgFile without opening a
 * port. Save and import move field values through a .gprs file stamped with the MeterKind read at
 * load.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections;

namespace PRIRALIO.JALDERA
{
    public partial class GprsParameter : UserControl
    {
        /// <summary>
        /// Held as Form but always cast to Main_JALDERA for logging, so the constructor only accepts
        /// a Main_JALDERA.
        /// </summary>
        Form main;
        /// <summary>
        /// Supplies every caption, log word and dialog text by key, including the ret key returned
        /// by a failed handshake.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Read, write and export each declare a local FormatData with the same name, which hides
        /// this field inside those methods.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the error and info dialogs. checkIpAddress uses it, which is why its callers can
        /// simply return on false.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Read, write and export set this to false when they start and test it before every step
        /// of their loops. When it is true the method returns at once, and the finally block still
        /// runs.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Answers the per-command lookups against Command_DLMS. It is built from DatabaseFunc.Kind
        /// when the control is created.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Stays empty until the Load handler reads it. Save writes it into the file, and import
        /// refuses any file whose value differs.
        /// </summary>
        string MeterKind = "";
        /// <summary>
        /// canread and canwrite only enable or disable the read and write buttons. Import, save and
        /// export stay available either way.
        /// </summary>
        public GprsParameter(Main_JALDERA m, bool canread, bool canwrite)
        {
            // Must run before the button states below are set, because the buttons are created by
            // the designer code it calls.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        //判断输入的IP 地址格式是否正确
        public bool checkIpAddress(string ipAddr) 
        {
		    // Accepts four dot-separated octets of 0-255 and nothing else, with no spaces and no
		    // leading or trailing text. On a mismatch it shows the error dialog itself, so callers
		    // just return.
		    Regex objRegex = new Regex("^((1??\\d{1,2}|2[0-4]\\d|25[0-5])\\.){3}(1??\\d{1,2}|2[0-4]\\d|25[0-5])$");            
		    if (objRegex.Match(ipAddr).Success) 
                return true;
		    else
            {
                // Because the dialog is shown here, the write and export handlers show nothing
                // more when validation fails.
                dlg.ErrorDlg(lang.GetLanguage("WrongIPAdress"));
                return false; 
            }
        }
        /// <summary>
        /// Fills the mode list on each call, so calling it twice would duplicate the two entries.
        /// Item 0 is server mode and item 1 is client mode, which is the index order the read,
        /// write, save and import code relies on.
        /// </summary>
        private void GetLocalLanguage()
        {
            // Each caption is looked up by key at load time, so the text follows whatever language
            // lang is set to.
            this.Text = lang.GetLanguage("GprsParameter");
            ckAll.Text = lang.GetLanguage("GprsParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            // The main address and port captions reuse the plain parameter text and add a "Main"
            // suffix. The backup captions further down add a "Backup" suffix to the same keys.
            ckIPAddress.Text = lang.GetLanguage("DlmsCmd510000") +lang.GetLanguage("Main");
            ckPort.Text = lang.GetLanguage("DlmsCmd510001") + lang.GetLanguage("Main");
            ckAPN.Text = lang.GetLanguage("DlmsCmd510002");
            ckUserName.Text = lang.GetLanguage("DlmsCmd510003");
            ckPwd.Text = lang.GetLanguage("DlmsCmd510004");
            ckMode.Text = lang.GetLanguage("DlmsCmd510005");
            ckSleepInterval.Text = lang.GetLanguage("DlmsCmd510006");
            ckRewatchInterval.Text = lang.GetLanguage("DlmsCmd510007");
            ckHeartInterval.Text = lang.GetLanguage("DlmsCmd510008");
            // The label is marked write-only because the read loop has twelve steps and none of
            // them touches the activate command. Only write and export have the thirteenth step.
            ckActive.Text = lang.GetLanguage("DlmsCmd510009") + "(" + lang.GetLanguage("WriteOnly") + ")";
            cbMode.Items.Add(lang.GetLanguage("ServerMode"));
            cbMode.Items.Add(lang.GetLanguage("ClientMode"));
            ckDesKey.Text = lang.GetLanguage("DlmsCmd510010");
            btnImport.Text = lang.GetLanguage("Import");
            btnSave.Text = lang.GetLanguage("Save");
            ckIPAddress2.Text = lang.GetLanguage("DlmsCmd510000") + lang.GetLanguage("Backup");
            ckPort2.Text = lang.GetLanguage("DlmsCmd510001") + lang.GetLanguage("Backup");
            // Must come after the Items.Add calls, because setting an index on an empty list
            // throws.
            cbMode.SelectedIndex = 0;
        }
        /// <summary>
        /// Reads the checked parameters from the meter over the serial port set in sys.cfg and
        /// fills the controls. Unchecked parameters keep their current values.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Every setting below is read from sys.cfg in the program's start folder, with a
            // built-in default when a key is missing. A non-numeric value makes the Convert calls
            // throw before any port is opened.
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = inif.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared before the loop, so a stop left over from an earlier run does not end this
            // read at once.
            stop = false;
            // A new Protocol object is built on each click, so no session state carries over
            // between reads.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts "True" or "False" in any letter case. Any other text
            // throws.
            protocol.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = inif.ReadStrValue("Config", "MeterNo", "");
            string Addr = inif.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = inif.ReadStrValue("Config", "MeterAddr", "");
            string Password = inif.ReadStrValue("Config", "Password", "");
            // Uses the port name and baud rate from sys.cfg, which default to COM1 at 1200.
            protocol.SetCom(com, baud);
            // Pads the addresses to at least two characters, so "1" becomes "01" and "17" stays as
            // it is.
            protocol.SetPara(Addr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), MeterNo);
            // The meter password comes from sys.cfg on every read, not from the panel's own
            // password field, which holds the GPRS password.
            protocol.Password = Password;
            protocol.EK = null; //因为绝大部分情况DLMS规约都是不加密，故将对称密钥设为空
            // Both timings are taken from sys.cfg as they stand. With defaults they are 200 and
            // 1500.
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waittime;
            // ShakingHand fills this with a language key. On failure that key picks the text of
            // the error dialog.
            string ret = "";
            FormatData format = new FormatData();
            try
            {
                // The wait cursor and the disabled button are undone in the finally block on every
                // exit path.
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");               
                // On a failed handshake the method logs the protocol error text in red, shows the
                // dialog and returns. The finally block still resets the meter and closes the
                // port.
                if (!protocol.ShakingHand(ref ret))
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string obis = string.Empty;
                string para = string.Empty;
                // The case numbers here must match those in the result switch below, because i
                // picks both the command ID and the control that receives the answer.
                for (int i = 0; i < 12; i++)
                {
                    // Lets queued UI messages run between meter round trips. The loop ends as soon
                    // as stop is true, and the finally block still resets the meter and closes the
                    // port.
                    Application.DoEvents();
                    if (stop)
                        return;
                    int id = 0;
                    // Inside this switch, continue moves the for loop on to the next i. An
                    // unticked box therefore writes no log line and sends no query.
                    switch(i)
                    {
                        // Steps run in the order mode, main address, main port, backup address,
                        // backup port, APN, user name, password, the three intervals, then DES
                        // key. Each step reads from the meter once.
                        case 0: if(!ckMode.Checked)
                                    continue;
                                id = 510005;
                           ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckMode.Text + "......");
                           break;
                        case 1:    if(!ckIPAddress.Checked)
                                    continue;
                                id = 510000;
                           ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckIPAddress.Text + "......");
                           break;
                        case 2:    if(!ckPort.Checked)
                                    continue;
                                id = 510001;
                           ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckPort.Text + "......");
                           break;
                        case 3:    if(!ckIPAddress2.Checked)
                                    continue;
                                id = 510011;
                           ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckIPAddress2.Text + "......");
                           break;
                        case 4:    if(!ckPort2.Checked)
                                    continue;
                                id = 510012;
                           ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckPort2.Text + "......");
                           break;
                        case 5:    if(!ckAPN.Checked)
                                    continue;
                                id = 510002;
                           ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckAPN.Text + "......");
                           break;
                        case 6: if(!ckUserName.Checked)
                                    continue;
                                id = 510003;
                           ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckUserName.Text + "......");
                            break;
                         case 7: if(!ckPwd.Checked)
                                    continue;
                                id = 510004;
                           ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckPwd.Text + "......");
                         break;
                        case 8: if(!ckSleepInterval.Checked)
                                    continue;
                                id = 510006;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckSleepInterval.Text + "......");
                            break;
                        case 9: if(!ckRewatchInterval.Checked)
                                    continue;
                            id = 510007;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckRewatchInterval.Text + "......");
                            break;
                        case 10: if(!ckHeartInterval.Checked)
                                    continue;
                            id = 510008;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckHeartInterval.Text + "......");
                            break;
                        case 11: if(!ckDesKey.Checked)
                                    continue;
                            id = 510010;
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckDesKey.Text + "......");
                            break;                   
                    }
                    // The ID is placed straight into the query text. For the main address the
                    // query becomes "Select * From Command_DLMS Where CmdID=510000".
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, id);
                    DataTable d = database.GetTable(sql);
                    // A command ID with no row in Command_DLMS is skipped without any log entry,
                    // after its "......" line has already been written.
                    if(d.Rows.Count == 0)
                        continue;
                    string dataunit = "";
                    int scaler = 0;
                    // Only the first matching row is used. Its scaler and unit are the defaults
                    // that a class 0003 or 0004 read may replace below.
                    obis = d.Rows[0]["Obis"].ToString();
                    int cmdid = Convert.ToInt32(d.Rows[0]["CmdID"].ToString());
                    obis = format.OBISToString(obis);
                    // The meter command is the class ID, the converted OBIS text and the attribute
                    // joined with no separators. The scaler read below builds the same string but
                    // ends it with 0300.
                    para = d.Rows[0]["ClassID"].ToString() + obis + d.Rows[0]["Attribute"].ToString();
                    // The table's scaler text must parse as a 16-bit integer, or Convert.ToInt16
                    // throws.
                    scaler = Convert.ToInt16(d.Rows[0]["scaler"].ToString());
                    dataunit = d.Rows[0]["DataUnits"].ToString();
                    string classID = d.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 value attributes, attribute 0300 is read first. Its
                    // scaler and unit replace the ones from the table. If that read fails, the
                    // parameter itself is not read.
                    if((classID == "0003" || classID == "0004") && d.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string sscaler = d.Rows[0]["ClassID"].ToString() + obis + "0300";
                        // The obis variable now holds the meter's answer rather than the OBIS
                        // code. The parameter command itself was already saved in para.
                        protocol.MeterCmd = sscaler;
                        obis = protocol.Read();
                        if(obis == "" || obis == null)
                        {
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                            // Skips the parameter read for this step. The loop then goes on to the
                            // next checked box.
                            continue;
                        }
                        obis = format.GetDetailData_DLMS(obis);
                        string[] array = obis.Split(',');
                        // GetDetailData_DLMS is expected to return "scaler,unit", with the unit as
                        // a byte code.
                        scaler = Convert.ToInt16(array[0]);
                        dataunit = format.GetDlmsUnit(Convert.ToByte(array[1]));
                    }
                    // MeterCmd is set again here, because the scaler read above may have replaced
                    // it with the 0300 command.
                    protocol.MeterCmd = para;
                    obis = protocol.Read();
                    // Both an empty answer and a null answer count as a failure. The failure is
                    // logged and the control keeps its old value.
                    if (obis == "" || obis == null)
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    else
                    {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                       // This is decimal 0 with scale 1, that is 0.0. Every branch that reads it
                       // assigns it first.
                       decimal val = new decimal(0, 0, 0, false, 1);
                        switch(i)
                        {
                            // The mode value is taken from character 3 onward. "3" selects item 0
                            // and any other value selects item 1, which is the reverse of the
                            // write path's mapping of item 0 to "3".
                            case 0:  if(obis.Substring(3) == "3")
                                     cbMode.SelectedIndex = 0;
                                else
                                        cbMode.SelectedIndex = 1;
                                break;
                            // The answer goes into the text box as formatted. It is not checked
                            // against checkIpAddress here, and that check only runs when writing
                            // or exporting.
                            case 1:txtIPAddress.Text = format.GetDetailDataWithScalerAndUnit(cmdid, obis, scaler, dataunit);
                                break;
                            // A port of 0 is shown as 1, because numPort's Minimum is 1 and a
                            // smaller Value would throw.
                            case 2:    numPort.Value = Convert.ToUInt32(format.GetDetailDataWithScalerAndUnit(cmdid, obis, scaler, dataunit)) == 0 ? 1 : Convert.ToUInt32(format.GetDetailDataWithScalerAndUnit(cmdid, obis, scaler, dataunit));
                                break;
                            case 3:txtIPAddress2.Text = format.GetDetailDataWithScalerAndUnit(cmdid, obis, scaler, dataunit);
                                break;
                            // The backup port is assigned as converted, without the zero-to-one
                            // step the main port uses.
                            case 4:    numPort2.Value = Convert.ToUInt32(format.GetDetailDataWithScalerAndUnit(cmdid, obis, scaler, dataunit));
                                break;
                            case 5:    txtAPN.Text = format.GetDetailDataWithScalerAndUnit(cmdid, obis, scaler, dataunit);
                                break;
                            case 6:    txtUserName.Text = format.GetDetailDataWithScalerAndUnit(cmdid, obis, scaler, dataunit);
                                break;
                            case 7:    txtPwd.Text = format.GetDetailDataWithScalerAndUnit(cmdid, obis, scaler, dataunit);
                                break;
                            // Convert.ToByte limits the value to 0-255, which matches the
                            // control's Maximum of 255. Values below the Minimum of 1 are raised
                            // to 1, so a meter value of 0 shows as 1.
                            case 8:
                                // An empty unit string is passed in place of dataunit, because the
                                // result must parse as a plain byte number.
                                val = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(cmdid, obis, scaler, ""));
                                numSleepInterval.Value = val < numSleepInterval.Minimum ? numSleepInterval.Minimum : val;
                                break;
                            case 9:
                                val = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(cmdid, obis, scaler, ""));
                                numRewatchInterval.Value = val < numRewatchInterval.Minimum ? numRewatchInterval.Minimum : val;
                                break;
                            case 10:
                                val = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(cmdid, obis, scaler, ""));
                                numHeartInterval.Value = val < numHeartInterval.Minimum ? numHeartInterval.Minimum : val;
                                break;
                            // The DES key text is shown as the formatter returns it. The KeyPress
                            // and Leave rules only apply to what the user types.
                            case 11:    txtDesKey.Text = format.GetDetailDataWithScalerAndUnit(cmdid, obis, scaler, dataunit);
                                break;
                        } 
                    }                    
                }           
            }
            finally
            {
                // Runs on every exit, including a failed handshake and a stop, so the meter is
                // reset and the port closed each time.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                // The read button is enabled again on every exit, including after a failed
                // handshake or a stop.
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// MeterKind from sys.cfg is stamped into saved .gprs files and checked on import.
        /// </summary>
        private void GprsParameter_Load(object sender, EventArgs e)
        {
            // Must run once per control. It fills cbMode and sets its index, which the read,
            // write, save and import paths all rely on.
            GetLocalLanguage();
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            // An empty MeterKind is a valid value. Files saved while it is empty can only be
            // imported while it is still empty.
            MeterKind = inif.ReadStrValue("Config", "MeterKind", "");
        }

        /// <summary>
        /// Only visible boxes follow ckAll, so the hidden backup-address, backup-port and DES-key
        /// boxes stay as they are. ckAll is in the same group, and assigning its own state to
        /// itself changes nothing.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only the direct children of gbMeterPara are visited, so check boxes nested in other
            // containers inside the group are not changed.
            foreach (Control ct in gbMeterPara.Controls)
            {
                CheckBox ck = ct as CheckBox;
                if (ck != null && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Writes each checked parameter to the meter in a fixed order and logs the result of each
        /// step. A failed write does not stop the remaining steps.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Each address is checked before connecting, only when its box is ticked.
            if (ckIPAddress.Checked)
            {
                // Validation runs before sys.cfg is read or a port is opened. A bad address ends
                // the click with only the dialog shown.
                if (!checkIpAddress(txtIPAddress.Text))
                    return;
            }
            if (ckIPAddress2.Checked)
            {
                if (!checkIpAddress(txtIPAddress2.Text))
                    return;
            }
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            // With TCPIP set in sys.cfg, the activate step is dropped by unchecking it, and the
            // remaining writes still go ahead.
            if (Convert.ToBoolean(inif.ReadStrValue("Config", "TCPIP", "false")) && ckActive.Checked)
            {
                dlg.InfoDlg(lang.GetLanguage("CanNotActive"));
                ckActive.Checked = false;
            }
            // These port, timing and address settings are read the same way as in the read
            // handler, with the same defaults.
            string com = inif.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared before the handshake, like the read path, so an old stop flag does not cut
            // this write short.
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = inif.ReadStrValue("Config", "MeterNo", "");
            string Addr = inif.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = inif.ReadStrValue("Config", "MeterAddr", "");
            string Password = inif.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baud);
            protocol.SetPara(Addr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.EK = null; //因为绝大部分情况DLMS规约都是不加密，故将对称密钥设为空
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waittime;
            string ret = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake nothing is written, not even the Operator object below.
                // The finally block still resets the meter and closes the port.
                if (!protocol.ShakingHand(ref ret))
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string obis = string.Empty;
                string para = string.Empty;
                string val = string.Empty;
                // Thirteen steps, one more than the read loop. The last step is the activate
                // command.
                for (int i = 0; i < 13; i++)
                {

                    Application.DoEvents();
                    if (stop)
                        return;
                    int id = 0;
                    switch (i)
                    {
                        case 0:if (!ckMode.Checked)
                                    continue;
                                id = 510005;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckMode.Text + "......");
                                // Item 0 is sent as "3" and item 1 as "2".
                                val =( cbMode.SelectedIndex + 1).ToString();
                                if (val == "1")
                                    val = "3";
                            break;
                        case 1: if (!ckIPAddress.Checked)
                                    continue;
                                id = 510000;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckIPAddress.Text + "......");
                                string[] arrip = txtIPAddress.Text.Split('.');
                                val = "";
                                for (int j = 0; j < 4; j++)
                                    val = val + Convert.ToByte(arrip[j]).ToString("X2");
                                val = Convert.ToUInt32(val, 16).ToString();
                                break;
                        case 2: if (!ckPort.Checked)
                                    continue;
                                id = 510001;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckPort.Text + "......");
                                // The control's decimal Value is sent as text, for example "4059".
                                // PackDlmsFormatData packs it using the table's data type.
                                val = numPort.Value.ToString();
                                break;
                        case 3: if (!ckIPAddress2.Checked)
                                    continue;
                                id = 510011;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckIPAddress2.Text + "......");
                                // arrip was declared in the main-address case. All sections of a
                                // switch share one scope, so here it is simply assigned with the
                                // backup address parts.
                                arrip = txtIPAddress2.Text.Split('.');
                                val = "";
                                for (int j = 0; j < 4; j++)
                                    val = val + Convert.ToByte(arrip[j]).ToString("X2");
                                val = Convert.ToUInt32(val, 16).ToString();
                                break;
                        case 4: if (!ckPort2.Checked)
                                    continue;
                                id = 510012;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckPort2.Text + "......");
                                // Like the main port, the backup port goes out as the decimal text
                                // of the control value.
                                val = numPort2.Value.ToString();
                                break;
                        case 5: if (!ckAPN.Checked)
                                    continue;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckAPN.Text + "......");
                                id = 510002;
                                // Text fields are sent as hex of their characters.
                                // PackDlmsFormatData then wraps them using the DataType from the
                                // table.
                                val = format.AscToStrHex(txtAPN.Text);
                                break;
                        case 6: if (!ckUserName.Checked)
                                    continue;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckUserName.Text + "......");
                                id = 510003;
                                val = format.AscToStrHex(txtUserName.Text);
                                break;
                        case 7: if (!ckPwd.Checked)
                                    continue;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckPwd.Text + "......");
                                id = 510004;
                                val = format.AscToStrHex(txtPwd.Text);
                                break;
                        case 8: if (!ckSleepInterval.Checked)
                                    continue;
                                id = 510006;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckSleepInterval.Text + "......");
                                // The interval values are sent as text. The numeric controls hold
                                // them within their own Minimum and Maximum.
                                val = numSleepInterval.Value.ToString();
                                break;
                        case 9: if (!ckRewatchInterval.Checked)
                                    continue;
                                id = 510007;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckRewatchInterval.Text + "......");
                                val = numRewatchInterval.Value.ToString();
                                break;
                        case 10: if (!ckHeartInterval.Checked)
                                    continue;
                                id = 510008;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckHeartInterval.Text + "......");
                                val = numHeartInterval.Value.ToString();
                                break;
                        case 11: if (!ckDesKey.Checked)
                                    continue;
                                id = 510010;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckDesKey.Text + "......");
                                // The key box already holds hex digits, but AscToStrHex is still
                                // applied, so each of those characters is converted like any other
                                // text field.
                                val = format.AscToStrHex(txtDesKey.Text);
                                break;
                        // The last step runs only when writing is allowed. It sends the fixed "00"
                        // with whatever Write_YN the table row gives, and runs after all other
                        // settings have been written.
                        case 12: if (!ckActive.Checked)
                                    continue;
                                id = 510009;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckActive.Text + "......");
                                val = "00";
                            break;
                    }
                    // The row lookup follows the same rule as reading: with no row for the ID, the
                    // step is skipped after its log line has been written.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, id);
                    DataTable d = database.GetTable(sql);
                    if (d.Rows.Count == 0)
                        continue;
                    // DataType tells PackDlmsFormatData how to wrap the value, and it must parse
                    // as a 16-bit integer.
                    int datatype = Convert.ToInt16(d.Rows[0]["DataType"].ToString());
                    obis = d.Rows[0]["Obis"].ToString();
                    obis = format.OBISToString(obis);
                    para = d.Rows[0]["ClassID"].ToString() + obis + d.Rows[0]["Attribute"].ToString();
                    // Write_YN from the table decides between a set and an action for this
                    // command.
                    protocol.WriteOrAction = Convert.ToInt16(d.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = para;
                    // The packed data is set after MeterCmd and WriteOrAction, so all three
                    // describe the same step when Write is called.
                    protocol.WriteData = format.PackDlmsFormatData(val, datatype);
                    // A false result is logged in red with the protocol's error text, and the loop
                    // goes on to the next step.
                    bool blret = protocol.Write();
                    if (!blret)
                    {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    }
                    else
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // This write runs on every write, even when no box is checked. It puts the
                // Operator name from sys.cfg into the fixed object below as data type 9, and its
                // result is not logged.
                string Operator = inif.ReadStrValue("Config", "Operator", "");
                // 1 is set here directly rather than taken from a table row, so this command does
                // not depend on Command_DLMS.
                protocol.WriteOrAction = 1;
                // Built like the table-driven commands: a class ID, then the converted OBIS text,
                // then attribute 0200.
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(Operator), 9);
                // The result is stored but never logged or checked, so the user sees nothing about
                // this write.
                bool ret1 = protocol.Write();                
            }
            finally
            {
                // The meter is reset and the port closed on every exit, including a stop or a
                // failed handshake.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Handlers from here to btnStop_Click are wired by the designer and have empty bodies, so
        /// their events change nothing.
        /// </summary>
        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }

        private void ckPwd_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckUserName_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckAPN_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckPort_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckIPAddress_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void ckMode_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckSleepInterval_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckRewatchInterval_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckHeartInterval_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckActive_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void txtIPAddress_TextChanged(object sender, EventArgs e)
        {

        }

        private void numPort_ValueChanged(object sender, EventArgs e)
        {

        }

        private void txtAPN_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtUserName_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtPwd_TextChanged(object sender, EventArgs e)
        {

        }

        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void numSleepInterval_ValueChanged(object sender, EventArgs e)
        {

        }

        private void numRewatchInterval_ValueChanged(object sender, EventArgs e)
        {

        }

        private void numHeartInterval_ValueChanged(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void btnStop_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Forces upper case and lets through only 0-9, A-F and backspace (8), so the key field
        /// holds hex digits only.
        /// </summary>
        private void txtDesKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The key is rejected by default, and only the test below can accept it again.
            e.Handled = true;
            // Lower-case letters are turned into upper case before the test, so typing 'a' enters
            // 'A'.
            e.KeyChar = Convert.ToChar(e.KeyChar.ToString().ToUpper());
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'F') || e.KeyChar == 8)
                e.Handled = false;
        }

        private void txtDesKey_Leave(object sender, EventArgs e)
        {
            // Left-pads to 16 hex digits, the MaxLength, so "ABC" becomes "0000000000000ABC".
            // Longer text cannot reach here because of MaxLength.
            txtDesKey.Text = txtDesKey.Text.PadLeft(16, '0');
        }

        /// <summary>
        /// Loads a .gprs file written by btnSave_Click. Key names must stay in step with that
        /// method. The check boxes and the DES key are not touched.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            // A new dialog is created on each click. Cancelling it leaves every control untouched.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "GPRS configuration file(*.gprs)|*.gprs";
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            f.IniFileName = ofd.FileName;
            // This local copy hides the field of the same name, so the test below compares the
            // file's value with the field.
            string MeterKind = f.ReadStrValue("CONFIG", "MeterKind", "");
            // The file's MeterKind must equal the one read from sys.cfg at load, or nothing is
            // imported.
            if (MeterKind != this.MeterKind)
            {
                dlg.ErrorDlg(lang.GetLanguage("MeterNotMatch"));
                return;
            }
            // Index 0 or 1 as saved. Any other number throws when SelectedIndex is set.
            cbMode.SelectedIndex = Convert.ToInt16(f.ReadStrValue("CONFIG", "cbMode", "0"));
            // The address text is copied without a checkIpAddress check. It is only checked when a
            // write or export runs with its box ticked.
            txtIPAddress.Text = f.ReadStrValue("CONFIG", "txtIPAddress", "");
            // A missing key gives 0, and the numeric control rejects values outside its range by
            // throwing.
            numPort.Value = Convert.ToInt32(f.ReadStrValue("CONFIG", "numPort", "0"));
            txtAPN.Text = f.ReadStrValue("CONFIG", "txtAPN", "");
            txtUserName.Text = f.ReadStrValue("CONFIG", "txtUserName", "");
            txtPwd.Text = f.ReadStrValue("CONFIG", "txtPwd", "");
            // The intervals are parsed as 16-bit integers. A value the control cannot hold throws
            // in the same way as the port.
            numSleepInterval.Value = Convert.ToInt16(f.ReadStrValue("CONFIG", "numSleepInterval", "0"));
            numRewatchInterval.Value = Convert.ToInt16(f.ReadStrValue("CONFIG", "numRewatchInterval", "0"));
            numHeartInterval.Value = Convert.ToInt16(f.ReadStrValue("CONFIG", "numHeartInterval", "0"));
            // The backup address and port are read after the other fields, but the order has no
            // effect because each key is read on its own.
            txtIPAddress2.Text = f.ReadStrValue("CONFIG", "txtIPAddress2", "");
            numPort2.Value = Convert.ToInt32(f.ReadStrValue("CONFIG", "numPort2", "0"));
        }

        /// <summary>
        /// Saves the current values to an INI-style .gprs file in section CONFIG, with keys named
        /// after the controls. The DES key and the check-box states are not written.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The same .gprs filter as import, so a saved file appears in the import dialog.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "GPRS configuration file(*.gprs)|*.gprs";
            if (sfd.ShowDialog() != DialogResult.OK)
                return;
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            f.IniFileName = sfd.FileName;
            // Save writes every key into section CONFIG, the same section name that import reads
            // from.
            f.WriteStrValue("CONFIG", "MeterKind", MeterKind);
            // The mode is stored as the list index, 0 or 1, not as the "3" or "2" sent to the
            // meter.
            f.WriteStrValue("CONFIG", "cbMode", cbMode.SelectedIndex.ToString());
            f.WriteStrValue("CONFIG", "txtIPAddress", txtIPAddress.Text);
            f.WriteStrValue("CONFIG", "numPort", numPort.Value.ToString());
            f.WriteStrValue("CONFIG", "txtIPAddress2", txtIPAddress2.Text);
            f.WriteStrValue("CONFIG", "numPort2", numPort2.Value.ToString());
            f.WriteStrValue("CONFIG", "txtAPN", txtAPN.Text);
            f.WriteStrValue("CONFIG", "txtUserName", txtUserName.Text);
            // The password is stored in the file exactly as it appears in the text box.
            f.WriteStrValue("CONFIG", "txtPwd", txtPwd.Text);
            f.WriteStrValue("CONFIG", "numSleepInterval", numSleepInterval.Value.ToString());
            f.WriteStrValue("CONFIG", "numRewatchInterval", numRewatchInterval.Value.ToString());
            f.WriteStrValue("CONFIG", "numHeartInterval", numHeartInterval.Value.ToString());
            // The confirmation is shown once all values have been written.
            dlg.InfoDlg(lang.GetLanguage("SaveProjectOk"));
        }

        /// <summary>
        /// Builds the same packed commands as the write path without opening the port, and hands
        /// them to CfgFile as a list. The TCPIP rule for the activate step applies here too.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Export checks the addresses the same way as the write path, so a bad address stops
            // the export before the list is built.
            if (ckIPAddress.Checked)
            {
                if (!checkIpAddress(txtIPAddress.Text))
                    return;
            }
            if (ckIPAddress2.Checked)
            {
                if (!checkIpAddress(txtIPAddress2.Text))
                    return;
            }
            stop = false;
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Even though no meter is contacted, the activate box is still unticked here when
            // TCPIP is on, so the exported list matches what a write would send.
            if (Convert.ToBoolean(inif.ReadStrValue("Config", "TCPIP", "false")) && ckActive.Checked)
            {
                dlg.InfoDlg(lang.GetLanguage("CanNotActive"));
                ckActive.Checked = false;
            }
            // Export only builds packed strings, so it needs the formatter and the database but
            // never creates a Protocol object.
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Holds plain strings in order. When no box is ticked, only the title entry is
                // handed to CfgFile.
                ArrayList al = new ArrayList();
                string sql = string.Empty;
                string obis = string.Empty;
                string para = string.Empty;
                string val = string.Empty;
                // The first entry is "#" followed by the panel title. Each checked parameter then
                // adds "#*" + class, OBIS and attribute + "*" + packed data.
                al.Add("#" + this.Text);
                for (int i = 0; i < 13; i++)
                {

                    Application.DoEvents();
                    // stop is cleared at the start of the export, so an earlier Stop does not end it.
                    if (stop)
                        return;
                    int id = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMode.Checked)
                                continue;
                            id = 510005;
                            // Item 0 gives "3" and item 1 gives "2" here.
                            val = (cbMode.SelectedIndex + 1).ToString();
                            if (val == "1")
                                val = "3";
                            break;
                        case 1:
                            if (!ckIPAddress.Checked)
                                continue;
                            id = 510000;
                            string[] arrip = txtIPAddress.Text.Split('.');
                            val = "";
                            for (int j = 0; j < 4; j++)
                                val = val + Convert.ToByte(arrip[j]).ToString("X2");
                            val = Convert.ToUInt32(val, 16).ToString();
                            break;
                        case 2:
                            if (!ckPort.Checked)
                                continue;
                            id = 510001;
                            val = numPort.Value.ToString();
                            break;
                        case 3:
                            if (!ckIPAddress2.Checked)
                                continue;
                            id = 510011;
                            arrip = txtIPAddress2.Text.Split('.');
                            val = "";
                            for (int j = 0; j < 4; j++)
                                val = val + Convert.ToByte(arrip[j]).ToString("X2");
                            val = Convert.ToUInt32(val, 16).ToString();
                            break;
                        case 4:
                            if (!ckPort2.Checked)
                                continue;
                            id = 510012;
                            val = numPort2.Value.ToString();
                            break;
                        case 5:
                            if (!ckAPN.Checked)
                                continue;
                            id = 510002;
                            val = format.AscToStrHex(txtAPN.Text);
                            break;
                        case 6:
                            if (!ckUserName.Checked)
                                continue;
                            id = 510003;
                            val = format.AscToStrHex(txtUserName.Text);
                            break;
                        case 7:
                            if (!ckPwd.Checked)
                                continue;
                            id = 510004;
                            val = format.AscToStrHex(txtPwd.Text);
                            break;
                        case 8:
                            if (!ckSleepInterval.Checked)
                                continue;
                            id = 510006;
                            val = numSleepInterval.Value.ToString();
                            break;
                        case 9:
                            if (!ckRewatchInterval.Checked)
                                continue;
                            id = 510007;
                            val = numRewatchInterval.Value.ToString();
                            break;
                        case 10:
                            if (!ckHeartInterval.Checked)
                                continue;
                            id = 510008;
                            val = numHeartInterval.Value.ToString();
                            break;
                        case 11:
                            if (!ckDesKey.Checked)
                                continue;
                            id = 510010;
                            // The key is hex-converted again, exactly as in the write path.
                            val = format.AscToStrHex(txtDesKey.Text);
                            break;
                        case 12:
                            if (!ckActive.Checked)
                                continue;
                            id = 510009;
                            // The activate step exports the same fixed "00" as the write path
                            // sends.
                            val = "00";
                            break;
                    }
                    // An ID with no row in the table adds no entry to the list and writes no log.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, id);
                    DataTable d = database.GetTable(sql);
                    if (d.Rows.Count == 0)
                        continue;
                    int datatype = Convert.ToInt16(d.Rows[0]["DataType"].ToString());
                    obis = d.Rows[0]["Obis"].ToString();
                    obis = format.OBISToString(obis);
                    para = d.Rows[0]["ClassID"].ToString() + obis + d.Rows[0]["Attribute"].ToString();
                    // val is replaced by its packed form before it is added, so the list holds
                    // exactly what WriteData would carry in the write path.
                    val = format.PackDlmsFormatData(val, datatype);
                    // Each entry joins the command string and the packed data with "*" after a
                    // leading "#*". The Operator write from the write path is not added.
                    al.Add("#*" + para + "*" + val);
                }
                CfgFile cf = new CfgFile();
                // The list goes to CfgFile as a whole once the loop has finished. A stop during
                // the loop returns before this call.
                cf.Save(al);

            }
            finally
            {
                // No port was opened for the export, so restoring the cursor is the only cleanup
                // needed.
                this.Cursor = Cursors.Default;
            }
        }
    }
}
