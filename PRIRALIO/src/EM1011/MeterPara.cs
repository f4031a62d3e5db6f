/*
 * Reads and programs a fixed set of meter parameters over a serial DLMS link, using a panel of
 * check box and value pairs. The constructor takes the owning main window, which receives all log
 * text, plus flags that enable the read and program buttons; Load then fills the translated
 * captions and combo entries, and the combo indexes set there are what both handlers rely on. Each
 * button handler builds its own Protocol from sys.cfg and handshakes. It then walks a fixed list
 * of items, looks up each checked item's class, OBIS code and attribute in Command_DLMS, and reads
 * or writes it. Once the handshake has started, the finally block resets the meter and closes the
 * port on every exit.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;

namespace PRIRALIO.EM1011
{
    public partial class MeterPara : UserControl
    {
        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Source of the Command_DLMS rows that give each command ID its class, OBIS code,
        /// attribute, data type, scaler and unit.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private Language lang = new Language();
        /// <summary>
        /// Cleared at the start of each read or write; both loops test it before every item and
        /// return at once when it is set, which still runs their finally blocks.
        /// </summary>
        private bool stop = false;
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Stored as Form but cast back to Main_EM1011 in both handlers to reach
        /// WriteLogInRichedit; the constructor's parameter type guarantees that cast holds.
        /// </summary>
        private Form main;
        FormatData formatdata = new FormatData();

        /// <summary>
        /// canread and canwrite fix the buttons' enabled state once; a handler can only run when
        /// its button was enabled, so the finally blocks restoring true keep that state.
        /// </summary>
        public MeterPara(Main_EM1011 m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Copies ckAll's state to every visible CheckBox in the group box. Hidden ones, such as
        /// the consumer fields or the count-way boxes hidden by GetLocalLanguage, are skipped and
        /// keep their state. ckAll lives in the same group box, but setting it to its own value
        /// raises no second event.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control cl in this.gbMeterPara.Controls)
            {
                if (cl is CheckBox && ((CheckBox)cl).Visible) { ((CheckBox)cl).Checked = ckAll.Checked; }
            }
        }

        //*********private Functions*********//
        private void MeterPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Runs once from Load. The combo entries are appended here, so the SelectedIndex = 0 lines
        /// must follow the Add calls, and a second call would add duplicate entries.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("BasicParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.ckAll.Text = lang.GetLanguage("BasicParameter");
            this.ckMeterNumber.Text = lang.GetLanguage("DlmsCmd500000");
            this.ckCountWay_ZXYG.Text = lang.GetLanguage("DlmsCmd500063");
            this.ckCountWay_DL.Text = lang.GetLanguage("DlmsCmd500064");
            this.ckCountWay_WG.Text = lang.GetLanguage("DlmsCmd500065");
            this.ckDigiNums.Text = lang.GetLanguage("DlmsCmd500015");
            this.cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc1"));
            this.cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc2"));
            this.cbCountWay_ZXYG.SelectedIndex = 0;
            this.cbCountWay_DL.Items.Add(lang.GetLanguage("WayDSH"));
            this.cbCountWay_DL.Items.Add(lang.GetLanguage("WayJDZ"));
            this.cbCountWay_DL.SelectedIndex = 0;
            // Four entries whose indexes 0 to 3 stand for the device codes 0, 1, 5 and 7 in both
            // the read and write mappings below.
            this.cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay0"));
            this.cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay1"));
            this.cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay2"));
            this.cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay3"));
            this.cbCountWay_WG.SelectedIndex = 0;
            // cbDigiNums and cbMeterType get their entries from the designer, so index 0 is valid
            // here without any Add.
            this.cbDigiNums.SelectedIndex = 0;
            lbIRE.Text = lang.GetLanguage( "IRE");
            lbERE.Text = lang.GetLanguage("ERE");
            ckAesKey.Text = lang.GetLanguage("AES128Key") + "(" + lang.GetLanguage("WriteOnly") + ")";
            lbPwdInfo.Text = lang.GetLanguage("Need16Password");
            cbMeterType.SelectedIndex = 0;
            ckMeterType.Text = lang.GetLanguage("DlmsCmd500074");
            // With key verification the three count-way pairs are hidden. ckAll then never checks
            // them, so they stay unchecked and both loops skip commands 500063 to 500065.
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

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            // Settings come from sys.cfg beside the executable; each ReadStrValue call supplies
            // the default used when the entry is absent.
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string ComPort = iniFile.ReadStrValue("COM", "COM", "COM1");
            // These Convert calls run outside the try block, so a non-numeric entry throws before
            // the handshake and before the finally cleanup.
            int BaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopCount = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(ComPort, BaudRate);
            // Addresses are padded to two characters: PriAddr "17" stays "17", "5" becomes "05",
            // and an empty MeterAddr becomes "00".
            protocol.SetPara(PriAddr.PadLeft(2, '0')
                             , MeterAddr.PadLeft(2, '0')
                             , MeterNo);
            protocol.Password = Password;
            protocol.EK = null;
            protocol.SleeppingTime = SleepTime;
            protocol.WaittingTime = WaitTime;
            string error = "";
            FormatData formatdata = new FormatData();

            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                
                // On handshake failure the error is logged and shown, and return still passes
                // through finally, which resets the meter and closes the port.
                if (!protocol.ShakingHand(ref error))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(error));
                    return;
                }
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sSQL = string.Empty;
                string meterCmd = string.Empty;

                #region "抄表参数"
                // Only the checked items are read, in i order: i = 2 reads command 500065 and i =
                // 3 reads 500064, so the log shows the ckCountWay_WG item before the ckCountWay_DL
                // item.
                for (int i = 0; i < 4; i++)
                {
                    // Lets the UI process pending messages between items, which is the only point
                    // where the stop flag can change during the loop.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked) continue;
                            cmdID = 500000;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked) continue;
                            cmdID = 500063;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            break;
                        case 3:
                            if (!ckCountWay_DL.Checked) continue;
                            cmdID = 500064;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            break;
                        case 2:
                            if (!ckCountWay_WG.Checked) continue;
                            cmdID = 500065;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            break;
                    }

                    // sSQL is reused in turn for the query, the OBIS text and the meter's reply,
                    // so each later use depends on the assignment just before it.
                    sSQL = "Select * From Command_DLMS Where CmdID={0}";
                    sSQL = string.Format(sSQL, cmdID);
                    DataTable cmdinfo = database.GetTable(sSQL);
                    // An ID with no row is skipped; its caption has already been logged, but no
                    // success or failure is logged after it.
                    if (cmdinfo.Rows.Count == 0) continue;
                    string unit = "";
                    int scaler = 0;
                    sSQL = cmdinfo.Rows[0]["Obis"].ToString();
                    int iCmdID = Convert.ToInt32(cmdinfo.Rows[0]["CmdID"].ToString());
                    sSQL = formatdata.OBISToString(sSQL);
                    // The request is ClassID, then the converted OBIS text, then Attribute, all
                    // joined as text; for example, class "0003" with attribute "0200" yields
                    // "0003" + OBIS + "0200".
                    meterCmd = cmdinfo.Rows[0]["ClassID"].ToString() + sSQL + cmdinfo.Rows[0]["Attribute"].ToString();
                    // scaler takes the row's scaler column and unit takes its DataUnits column.
                    // These are the values used when the meter is not asked.
                    scaler = Convert.ToInt16(cmdinfo.Rows[0]["scaler"].ToString());
                    unit = cmdinfo.Rows[0]["DataUnits"].ToString();
                    // Classes 3 and 4 keep scaler and unit in attribute 0300. For a value read
                    // from attribute 0200, the meter's own pair replaces the database defaults in
                    // scaler and unit.
                    if ((cmdinfo.Rows[0]["ClassID"].ToString() == "0003" || cmdinfo.Rows[0]["ClassID"].ToString() == "0004")
                       && cmdinfo.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        //得到小数位数和单位
                        string getscaler = cmdinfo.Rows[0]["ClassID"].ToString() + sSQL + "0300";
                        protocol.MeterCmd = getscaler;
                        // A failed scaler read skips the whole item, so the value itself is never
                        // requested.
                        sSQL = protocol.Read();
                        if (sSQL == "" || sSQL == null)
                        {
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        sSQL = formatdata.GetDetailData_DLMS(sSQL);
                        // The decoded scaler reply is a comma-separated pair: str[0] is the signed
                        // scaler and str[1] is the unit code, which GetDlmsUnit turns into text.
                        string[] str = sSQL.Split(new char[] { ',' });
                        scaler = Convert.ToInt16(str[0]);
                        unit = formatdata.GetDlmsUnit(Convert.ToByte(str[1]));
                    }
                    protocol.MeterCmd = meterCmd;
                    // The value read follows the optional scaler read; an empty or null reply logs
                    // a failure and moves on to the next item.
                    sSQL = protocol.Read();
                    if (sSQL == "" || sSQL == null)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // Maps each reply back to its control, using the same i values as the first
                    // switch.
                    switch (i)
                    {
                        case 0:
                            {
                                txtMeterNo.Text = formatdata.GetDetailDataWithScalerAndUnit(iCmdID, sSQL, scaler, unit);
                                break;
                            }
                        case 1:
                            {
                                // The fourth character of the reply is taken as a digit and used
                                // directly as the combo index; for example, a '1' there selects
                                // the second entry.
                                this.cbCountWay_ZXYG.SelectedIndex = Convert.ToInt16(sSQL.Substring(3, 1));
                                break;
                            }
                        case 3:
                            {
                                this.cbCountWay_DL.SelectedIndex = Convert.ToInt16(sSQL.Substring(3, 1));
                                break;
                            }
                        case 2:
                            {
                                // Device codes are mapped back to combo indexes: 0 gives 0, 1
                                // gives 1, 5 gives 2 and 7 gives 3. Any other digit leaves the
                                // current selection unchanged.
                                int iWugongWay = Convert.ToInt16(sSQL.Substring(3, 1));
                                if (iWugongWay == 0) this.cbCountWay_WG.SelectedIndex = 0;
                                else if (iWugongWay == 1) this.cbCountWay_WG.SelectedIndex = 1;
                                else if (iWugongWay == 5) this.cbCountWay_WG.SelectedIndex = 2;
                                else if (iWugongWay == 7) this.cbCountWay_WG.SelectedIndex = 3;
                                break;
                            }
                    }
                }
                #endregion
            }
            finally
            {
                // Runs after the handshake on every exit path, including the early return on
                // failure or on stop.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The key length is checked before any configuration is read or any port setup is
            // done, so a key that isn't exactly 16 characters aborts with nothing sent.
            if (ckAesKey.Checked)
            {
                if (!(txtAesKey.Text.Length == 16))
                {
                    dlg.ErrorDlg("Need16Password");
                    return;
                }
            }
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string ComPort = iniFile.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopCount = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(ComPort, BaudRate);
            protocol.SetPara(PriAddr.PadLeft(2, '0')
                             , MeterAddr.PadLeft(2, '0')
                             , MeterNo);
            protocol.Password = Password;
            protocol.EK = null;
            protocol.SleeppingTime = SleepTime;
            protocol.WaittingTime = WaitTime;
            string error = "";
            FormatData formatdata = new FormatData();
            
            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref error))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(error));
                    return;
                }
                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sSQL = string.Empty;
                string meterCmd = string.Empty;
                string wrData = string.Empty;
                

                #region "编程参数"
                // Seven candidate items are written in i order: meter number, the three count-way
                // items, consumer address, key, then meter type. Each one's value text is built in
                // wrData before its command row is looked up.
                for (int i = 0; i < 7; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked) continue;
                            cmdID = 500000;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            // Text fields are sent as the hex of their characters via AscToStrHex,
                            // and the same applies to the address and key below.
                            wrData = formatdata.AscToStrHex(txtMeterNo.Text);
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked) continue;
                            cmdID = 500063;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            wrData = cbCountWay_ZXYG.SelectedIndex.ToString();
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked) continue;
                            cmdID = 500064;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            wrData = cbCountWay_DL.SelectedIndex.ToString();
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked) continue;
                            cmdID = 500065;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            // Combo index to device code: 0 gives "0", 1 gives "1", 2 gives "5"
                            // and 3 gives "7", the reverse of the read mapping.
                            if (cbCountWay_WG.SelectedIndex == 0)
                                wrData = "0";
                            else if (cbCountWay_WG.SelectedIndex == 1)
                                wrData = "1";
                            else if (cbCountWay_WG.SelectedIndex == 2)
                                wrData = "5";
                            else if (cbCountWay_WG.SelectedIndex == 3)
                                wrData = "7";
                            break;
                        case 4:
                            if (!cbAdd.Checked) continue;
                            cmdID = 500020;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, cbAdd.Text + "......");
                            wrData = formatdata.AscToStrHex(tbAdd.Text);
                            break;
                        case 5:
                            if (!ckAesKey.Checked) continue;
                            cmdID = 512007;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckAesKey.Text + "......");
                            wrData = formatdata.AscToStrHex(txtAesKey.Text);
                            break;
                        case 6:
                            if (!ckMeterType.Checked) continue;
                            cmdID = 500074;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckMeterType.Text + "......");
                            // Meter type is sent one-based: the first of the six designer entries
                            // is sent as "1" and the last as "6".
                            wrData = (cbMeterType.SelectedIndex + 1).ToString();
                            break;
                    }

                    sSQL = "Select * From Command_DLMS Where CmdID={0}";
                    sSQL = string.Format(sSQL, cmdID);
                    DataTable cmdinfo = database.GetTable(sSQL);
                    if (cmdinfo.Rows.Count == 0) continue;
                    // DataType from the row tells PackDlmsFormatData how to encode wrData.
                    int iDataType = Convert.ToInt16(cmdinfo.Rows[0]["DataType"].ToString());
                    sSQL = cmdinfo.Rows[0]["Obis"].ToString();
                    sSQL = formatdata.OBISToString(sSQL);
                    meterCmd = cmdinfo.Rows[0]["ClassID"].ToString() + sSQL + cmdinfo.Rows[0]["Attribute"].ToString();
                    // Write_YN from the row is passed as WriteOrAction, so each command's row
                    // decides which kind of request Write sends.
                    protocol.WriteOrAction = Convert.ToInt16(cmdinfo.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = meterCmd;
                    protocol.WriteData = formatdata.PackDlmsFormatData(wrData, iDataType);
                    // A failed write is logged and the loop continues with the next checked item.
                    bool wrOK = protocol.Write();
                    if (!wrOK)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    }
                    else
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                //编程操作员代码
                string Operator = iniFile.ReadStrValue("Config", "Operator", "");
                protocol.WriteOrAction = 1;
                // After the loop the configured Operator text is written to class 0001, OBIS
                // 0.0.96.1.3.255, attribute 0200, with type code 9. This happens even when no item
                // was checked, but not when stop made the loop return early.
                protocol.MeterCmd = "0001" + formatdata.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = formatdata.PackDlmsFormatData(formatdata.AscToStrHex(Operator), 9);
                bool op = protocol.Write();
                #endregion
            }
            finally
            {
                // Same cleanup as the read handler: it runs after the handshake whether the writes
                // succeed, fail or stop early.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }

        }

        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            // Left-pads the meter number with zeros to eight characters on leaving the box: "1234"
            // becomes "00001234". Text of eight or more characters, up to the box's limit of ten,
            // is left as it is.
            this.txtMeterNo.Text = this.txtMeterNo.Text.PadLeft(8, '0');
        }

        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }
    }
}
