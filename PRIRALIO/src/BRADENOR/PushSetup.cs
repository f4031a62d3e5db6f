/*
 * Reads and writes a meter's push-setup parameters over the serial link. The constructor takes the
 * owning main form and the read and write permissions, and loading applies fonts from sys.cfg and
 * localized texts. Each button handler builds its own Protocol object from sys.cfg settings and
 * performs a handshake. It then walks a fixed list of items, skipping unticked ones, and looks up
 * each item's ClassID, OBIS and Attribute by CmdID in the Command_DLMS table to form the meter
 * command. Reading fills the controls from the replies, and writing packs the control values and
 * then writes the operator name; both handlers reset the meter and close the port in finally. The
 * push setup selector sets the push object selection and the visibility of the meter-registration
 * controls.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;
using PRIRALIO.Properties;
namespace PRIRALIO.BRADENOR
{
    public partial class PushSetup : UserControl
    {
        /// <summary>
        /// Owning form, held as Form and cast to Main_BN90001 each time a line is written to its
        /// log rich edit.
        /// </summary>
        Form main;
        DataTable tabMeterCmdGroup = new DataTable();

        /// <summary>
        /// Source of the Command_DLMS rows that give each item's ClassID, Obis, Attribute, scaler,
        /// DataUnits, DataType and Write_YN.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        Language lang = new Language();

        /// <summary>
        /// Reset to false at the start of each read or write and checked at the top of every loop
        /// pass; when true, the handler returns at once, still running its finally block.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Shows the localized handshake error message when ShakingHand fails.
        /// </summary>
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// Field instance; the write handler uses it only for PackDlmsFormatData, while both click
        /// handlers also create a local FormatData for the rest of their formatting.
        /// </summary>
        FormatData formatdata = new FormatData();

        /// <summary>
        /// Taking Main_BN90001 here is what makes the later casts of main succeed; canread and
        /// canwrite only set the buttons' starting Enabled state.
        /// </summary>
        public PushSetup(Main_BN90001 m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        //选择所有
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the master box onto the eight item boxes; cbCallHome is not among them, so
            // meter registration has to be ticked on its own.
            this.cbPushObject.Checked = ckAll.Checked;
            cbDestination.Checked = ckAll.Checked;
            cbWindow.Checked = ckAll.Checked;
            cbRandom.Checked = ckAll.Checked;
            cbRetry.Checked = ckAll.Checked;
            cbDelay.Checked = ckAll.Checked;
            cbScript.Checked = ckAll.Checked;
            cbExecute.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Reads sys.cfg from the application folder for the font settings, then applies localized
        /// texts, which also makes the first selections.
        /// </summary>
        private void PushSetup_Load(object sender, EventArgs e)
        {            
            IniFiles.IniFiles initial = new IniFiles.IniFiles();
            initial.IniFileName = Application.StartupPath + "\\sys.cfg";
            //字体设置
            FontSettingHelper.FontSettings(initial, this);
            GetLocalLanguage();
        }

        /// <summary>
        /// Besides the texts, this selects index 0 in both combos; the push setup change fires
        /// CmbPushSetup_SelectedIndexChanged, which selects the first push object and hides the
        /// meter-registration controls.
        /// </summary>
        private void GetLocalLanguage()
        {
            //窗体控件语言
            this.Text = lang.GetLanguage("PushSetup");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.ckAll.Text = lang.GetLanguage("PushSetup");
            this.cmbPushSetup.SelectedIndex = 0;
            this.cmbCallHome.SelectedIndex = 0;
            label1.Text = lang.GetLanguage("OperationPushSetup");
            // The keys carry the same CmdIDs the read and write loops use for these items, e.g.
            // SpodesCmd500210 for cbPushObject and cmdid 500210.
            cbPushObject.Text = lang.GetLanguage("SpodesCmd500210");
            cbDestination.Text = lang.GetLanguage("SpodesCmd500211");
            cbWindow.Text = lang.GetLanguage("SpodesCmd500212");
            cbRandom.Text = lang.GetLanguage("SpodesCmd500213");
            cbRetry.Text = lang.GetLanguage("SpodesCmd500214");
            cbDelay.Text = lang.GetLanguage("SpodesCmd500215");
            cbCallHome.Text = lang.GetLanguage("SpodesCmd500218");
            cbExecute.Text = lang.GetLanguage("SpodesCmd500217");
            cbScript.Text = lang.GetLanguage("SpodesCmd500216");
            label2.Text = lang.GetLanguage("TransportServiceType");
            label3.Text = lang.GetLanguage("Destination");
            label4.Text = lang.GetLanguage("MessageType");
            label5.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        #region 读表
        /// <summary>
        /// Handshakes with the meter, then reads every ticked item in a fixed order and shows each
        /// decoded reply in its control. A failed item is logged and skipped, while an exception
        /// ends the whole run through catch.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            FormatData formatdata = new FormatData();
            //初始化通信参数
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // These conversions run before the try, so a non-numeric setting in sys.cfg throws out
            // of the handler without any logging.
            string com = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 looptimes = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            // A new protocol object per click, so no connection state carries over between reads
            // or writes.
            Protocol.Protocol bn900001 = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.SPODES);

            bn900001.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));


            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = iniFile.ReadStrValue("Config", "Password", "");

            bn900001.SetCom(com, baudRate);
            // Addresses are left-padded to at least two characters, e.g. "7" becomes "07"; the
            // default "17" stays as it is.
            bn900001.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            bn900001.Password = Password;
            bn900001.EK = null;
            bn900001.SleeppingTime = SleeppingTime;
            bn900001.WaittingTime = WaittingTime;
            string Message = "";
            try
            {
                // The wait cursor and the disabled button are undone in finally on every exit
                // path, including the early returns.
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // On handshake failure the error is logged, the localized message is shown in a
                // dialog, and the handler returns; finally still resets the meter and closes the
                // port.
                if (!bn900001.ShakingHand(ref Message))
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + bn900001.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(Message));
                    return;
                }
                else
                {
                    
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    string query = string.Empty;
                    string cmd = string.Empty;

                    int cmdid = 0;

                    // Seven passes, one per item, in the order 0 to 6; each case sets cmdid and
                    // logs the item name, or continues when its box is unticked.
                    for (int i = 0; i < 7; i++)
                    {
                        Application.DoEvents();
                        if (stop)
                            return;
                        switch (i)
                        {
                            case 0:
                                //push object
                                if (!cbPushObject.Checked)
                                    continue;
                                cmdid = 500210;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbPushObject.Text + "......");
                                break;
                            case 1:
                                //destination and method
                                if (!cbDestination.Checked)
                                    continue;
                                cmdid = 500211;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbDestination.Text + "......");
                                break;
                            case 2:
                                //communication window
                                if (!cbWindow.Checked)
                                    continue;
                                cmdid = 500212;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbWindow.Text + "......");
                                break;
                            case 3:
                                //randomization
                                if (!cbRandom.Checked)
                                    continue;
                                cmdid = 500213;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbRandom.Text + "......");
                                break;
                            case 4:
                                //retries
                                if (!cbRetry.Checked)
                                    continue;
                                cmdid = 500214;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbRetry.Text + "......");
                                break;
                            case 5:
                                //repetition delay
                                if (!cbDelay.Checked)
                                    continue;
                                cmdid = 500215;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbDelay.Text + "......");
                                break;
                            case 6:
                                //Meter registration,only for push setup 4
                                if (!cbCallHome.Checked)
                                    continue;
                                cmdid = 500218;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbCallHome.Text + "......");
                                break;
                        }
                        query = "Select * From Command_DLMS Where CmdID={0}";
                        query = string.Format(query, cmdid);
                        DataTable dt = database.GetTable(query);
                        // With no table row for the CmdID the item is skipped silently, leaving
                        // its name in the log without Success or Failure.
                        if (dt.Rows.Count == 0)
                        {
                            continue;
                        }
                        query = dt.Rows[0]["Obis"].ToString();
                        // For items 0–5 the X in the stored OBIS becomes the push setup number,
                        // e.g. selector index 2 gives "3"; item 6 keeps its OBIS as stored.
                        if (i < 6)
                        {
                            query = query.Replace("X", (cmbPushSetup.SelectedIndex + 1).ToString());
                        }
                        query = formatdata.OBISToString(query);             //处理obis
                        // The meter command is the plain string concatenation ClassID + converted
                        // OBIS + Attribute.
                        cmd = dt.Rows[0]["ClassID"].ToString() + query + dt.Rows[0]["Attribute"].ToString();  //组obis
                        
                        string classid = dt.Rows[0]["ClassID"].ToString();
                        // A non-numeric scaler throws here into the outer catch, which stops all
                        // remaining items.
                        Int16 scalerinit = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                        string nuit = dt.Rows[0]["DataUnits"].ToString();

                        #region 通讯
                        bn900001.MeterCmd = cmd;

                        // An empty or null reply counts as failure; it is logged with the
                        // protocol's error text and the loop moves to the next item.
                        query = bn900001.Read();

                        if (query == "" || query == null)
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + bn900001.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        else
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            // The reply is formatted per cmdid with the row's scaler and unit, and
                            // the switch below parses that text for each item.
                            query = formatdata.GetDetailDataWithScalerAndUnit(cmdid, query, scalerinit, nuit);
                            string[] value = { "" };
                            switch (i)
                            {
                                case 0: //push object
                                    // Takes the two hex digits after the first "6161" in the text
                                    // as the object index; e.g. "...616103..." gives 3 and selects
                                    // "Billing Profile2". An index beyond the list throws into
                                    // catch.
                                    int objectindex = Convert.ToInt32(query.Substring(query.IndexOf("6161") + 4, 2), 16);
                                    cmbPushObject.SelectedIndex = objectindex;
                                    break;
                                case 1: //destination and method
                                    // The second comma field is the destination. Without a leading
                                    // "09" it is prefixed with "09" and its byte count in two hex
                                    // digits, e.g. 30 hex chars become "090F..." before being
                                    // turned into "ip,port" text via cmdid 500000.
                                    value = query.Split(',');
                                    if(!value[1].StartsWith("09"))
                                        value[1] = "09" + (value[1].Length / 2).ToString("X2") + value[1];
                                    this.tbIPPort.Text = formatdata.GetDetailDataWithScalerAndUnit(500000, value[1],scalerinit,nuit);       //转成string,xx.xx.xx.xx,xxxx
                                    break;
                                case 2: //communication window
                                    break;
                                case 3: //randomization
                                    // Parsed as a decimal integer and passed through SetNudValue,
                                    // so out-of-range replies do not throw.
                                    SetNudValue(nudRandom,(decimal)Convert.ToInt32(query,10));
                                    break;
                                case 4: //retries
                                    SetNudValue(nudRetry, (decimal)Convert.ToInt32(query, 10));
                                    break;
                                case 5: //repetition delay
                                    SetNudValue(nudDelay, (decimal)Convert.ToInt32(query, 10));
                                    break;
                                case 6: //METER REGISTRATION,ONLY FOR PUSH SETUP 4
                                    // The reply number is used directly as the combo index: 0 is
                                    // "disable" and 1 is "enable".
                                    cmbCallHome.SelectedIndex = Convert.ToInt32(query, 10);
                                    break;
                            }
                        }
                        #endregion
                    }
                }
            }

            catch (Exception exc)
            {
                ((Main_BN90001)main).WriteLogInRichedit(Color.Red, exc.Message + "\r");
            }
            finally
            {
                bn900001.ResetMeter();
                bn900001.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Clamps by rejecting rather than throwing: a value outside the control's range sets its
        /// Minimum and logs "Value out of range.", e.g. 12000 for nudRetry, whose maximum is 9999.
        /// Any other exception is logged, not rethrown.
        /// </summary>
        private void SetNudValue(NumericUpDown nud,decimal d)
        {
            try
            {
                if (d > nud.Maximum || d < nud.Minimum)
                {
                    nud.Value = nud.Minimum;
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, "Value out of range.\r");
                }
                else
                {
                    nud.Value = d;
                }
            }
            catch (Exception e)
            {
                ((Main_BN90001)main).WriteLogInRichedit(Color.Red, e.Message + "\r");
            }
        }
        #endregion
        #region 写表
        /// <summary>
        /// Validates the destination text, handshakes, and writes every ticked item in a fixed
        /// order, logging each result and carrying on past failures. After the loop it writes the
        /// operator name from sys.cfg.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {            
            // Split always yields at least one element, so ipport[0] exists; the check below only
            // counts parts and needs one comma and four dotted fields, so non-numeric fields still
            // pass.
            string[] ipport = tbIPPort.Text.Split(',');
            string[] ip = ipport[0].Split('.');
            if(cbDestination.Checked)
            {
                if (ipport.Length != 2 || !(ip.Length == 4))
                {
                    MessageBox.Show("IP and Port format not right, please follow the format: 203.0.113.10,4060");
                    return;
                }
            }
            //初始化通信参数
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 looptimes = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            
            stop = false;

            Protocol.Protocol bn900001 = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.SPODES);

            bn900001.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));


            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = iniFile.ReadStrValue("Config", "Password", "");

            bn900001.SetCom(com, baudRate);
            bn900001.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            bn900001.Password = Password;
            bn900001.EK = null;
            bn900001.SleeppingTime = SleeppingTime;
            bn900001.WaittingTime = WaittingTime;
            string Message = "";

            FormatData formatdata = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                if (!bn900001.ShakingHand(ref Message))
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + bn900001.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(Message));
                    return;
                }
                else
                {

                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    string query = string.Empty;
                    string cmd = string.Empty;

                    string writecmd = string.Empty;

                    int cmdid = 0;
                    // Eight passes: the seven read items plus the push execute item (cbExecute),
                    // which has no read counterpart.
                    for (int i = 0; i < 8; i++)
                    {
                        Application.DoEvents();
                        if (stop)
                            return;
                        switch (i)
                        {
                            case 0:
                                //push object
                                if (!cbPushObject.Checked)
                                    continue;
                                cmdid = 500210;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbPushObject.Text + "......");
                                // The selected object index fills the X of the OBIS template
                                // between the fixed prefix and suffix; e.g. index 2 gives
                                // "0.0.97.97.2.255" before conversion.
                                writecmd = "02041200010906" + formatdata.OBISToString("0.0.97.97.X.255".Replace("X", cmbPushObject.SelectedIndex.ToString())) + "0F02120000";
                                break;
                            case 1:
                                //destination and method
                                if (!cbDestination.Checked)
                                    continue;
                                cmdid = 500211;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbDestination.Text + "......");
                                // The "ip,port" text goes out as ASCII hex preceded by its byte
                                // length in hex, e.g. 17 characters give 34 hex digits and a
                                // length of "11".
                                writecmd = formatdata.AscToStrHex(tbIPPort.Text);
                                writecmd = "0203160009" + (writecmd.Length / 2).ToString("X").PadLeft(2, '0') + writecmd + "1600";
                                break;
                            case 2:
                                //communication window
                                if (!cbWindow.Checked)
                                    continue;
                                cmdid = 500212;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbWindow.Text + "......");
                                // Only hour and minute come from the pickers, one hex byte each. For
                                // example, 10:45 to 17:15 gives "0A2D" and "110F". Seconds and the
                                // other fields stay fixed.
                                writecmd = "0202090CFFFFFFFFFF" + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "00FF800000090CFFFFFFFFFF" + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "00FF800000";
                                break;
                            case 3:
                                //randomization
                                if (!cbRandom.Checked)
                                    continue;
                                cmdid = 500213;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbRandom.Text + "......");
                                // Numbers are sent as decimal text; turning them into wire data is
                                // left to PackDlmsFormatData with the row's DataType.
                                writecmd = ((int)nudRandom.Value).ToString();
                                break;
                            case 4:
                                //retries
                                if (!cbRetry.Checked)
                                    continue;
                                cmdid = 500214;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbRetry.Text + "......");
                                writecmd = ((int)nudRetry.Value).ToString();
                                break;
                            case 5:
                                //repetition delay
                                if (!cbDelay.Checked)
                                    continue;
                                cmdid = 500215;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbDelay.Text + "......");
                                writecmd = ((int)nudDelay.Value).ToString();
                                break;
                            case 6:
                                //Meter registration,only for push setup 4
                                if (!cbCallHome.Checked)
                                    continue;
                                cmdid = 500218;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbCallHome.Text + "......");
                                // The combo index as text, "0" for disable or "1" for enable.
                                writecmd = cmbCallHome.SelectedIndex.ToString();
                                break;
                            case 7:
                                //execute exe
                                if (!cbExecute.Checked)
                                    continue;
                                cmdid = 500217;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbExecute.Text + "......");
                                // The execute item always sends the same fixed data, "00".
                                writecmd = "00";
                                break;
                        }
                        query = "Select * From Command_DLMS Where CmdID={0}";
                        query = string.Format(query, cmdid);
                        DataTable dt = database.GetTable(query);
                        if (dt.Rows.Count == 0)
                        {
                            continue;
                        }
                        // DataType from the row decides how PackDlmsFormatData encodes writecmd
                        // for this item.
                        Int16 writedatatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                        query = dt.Rows[0]["Obis"].ToString();
                        // Here X is replaced for every item, meter registration and execute
                        // included, unlike the read path, which leaves item 6's OBIS as stored.
                        if (i < 8)
                        {
                            query = query.Replace("X", (cmbPushSetup.SelectedIndex + 1).ToString());                            
                        }
                        query = formatdata.OBISToString(query);             //处理obis
                        cmd = dt.Rows[0]["ClassID"].ToString() + query + dt.Rows[0]["Attribute"].ToString();  //组obis

                        #region 写表
                        // Whether the item goes out as a write or an action is set by the row's
                        // Write_YN value, not by this code.
                        bn900001.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                        bn900001.MeterCmd = cmd;

                        bn900001.WriteData = this.formatdata.PackDlmsFormatData(writecmd, writedatatype);
                        bool result = bn900001.Write();

                        // A failed write is logged with the protocol's error text and the loop
                        // continues with the next item.
                        if (!result)
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + bn900001.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        else
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        }
                        #endregion
                    }

                    // Runs after the loop even if every item was skipped or failed; only a stop
                    // return or an exception skips it.
                    string operator1 = iniFile.ReadStrValue("Config", "Operator", "");

                    bn900001.WriteOrAction = 0x1;
                    // Built the same way as the loop's commands, class + converted OBIS +
                    // attribute, and written as a string with data type 0x09; the result of Write
                    // is neither checked nor logged.
                    bn900001.MeterCmd = "0001" + formatdata.OBISToString("0.0.96.1.3.255") + "0200";
                    bn900001.WriteData = formatdata.PackDlmsFormatData(formatdata.AscToStrHex(operator1), 0x09);
                    bn900001.Write();
                    
                }
            }
            catch (Exception exc)
            {
                ((Main_BN90001)main).WriteLogInRichedit(Color.Red, exc.Message + "\r");
            }
            finally
            {
                // Runs on every exit, including the handshake failure and stop returns, so the
                // port is always closed.
                bn900001.ResetMeter();
                bn900001.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }
        #endregion
        
        private void gbPushSetup_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The push object follows the selector by position, e.g. index 6 selects "Disconnect
        /// control Event Log". Index 4 ("Meter registration push") shows the meter-registration
        /// controls and any other index hides them.
        /// </summary>
        private void CmbPushSetup_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbPushObject.SelectedIndex = cmbPushSetup.SelectedIndex;
            if (cmbPushSetup.SelectedIndex == 4)
            {
                this.cbCallHome.Visible = true;
                this.cmbCallHome.Visible = true;
            }
            else
            {
                // Unticking before hiding matters because both loops test Checked, not Visible, so
                // a hidden ticked box would still be read or written.
                this.cbCallHome.Checked = false;
                this.cbCallHome.Visible = false;
                this.cmbCallHome.Visible = false;
            }
        }
    }
}
