/*
 * A WinForms user control that reads and writes a fixed list of meter parameters over DLMS and
 * logs each step in the host window. Each read or write click loads the serial and addressing
 * settings from sys.cfg, opens a Protocol session and handshakes. It then walks a fixed index
 * list, where every checked checkbox selects a command ID whose Command_DLMS row supplies the
 * class, OBIS code, attribute and data type used to build the request. Read replies are mapped
 * back into the combo boxes, text box and numeric box, and write values come from the same
 * controls. Once the session has started, the port is reset and closed in a finally block. Editing
 * the meter number keeps the device address in step, and a hidden button exports two command
 * tables to XML.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Protocol;
using IniFiles;
using Database;
using Dial;

namespace PRIRALIO.SELTEVIA 
{
    public partial class MeterPara : UserControl
    {

        System.Data.DataTable tabMeterCmdGroup=new DataTable();
        /// <summary>
        /// Used for every Command_DLMS lookup and for the XML export tables.
        /// </summary>
        Database.DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Host form; every log line is written through it.
        /// </summary>
        Form main;
        Language lang = new Language();
        /// <summary>
        /// Polled between items by both loops; each click resets it to false before starting.
        /// </summary>
        bool stop = false;
        MyDlg dlg=new MyDlg();
        /// <summary>
        /// The read and write handlers declare their own local FormatData, which hides this field
        /// inside them.
        /// </summary>
        FormatData formatdata = new FormatData();
        
        /// <summary>
        /// Filled from sys.cfg on load; only its uppercase form is tested for "PLC".
        /// </summary>
        private string MeterKind = "";

        /// <summary>
        /// Rebuilt by button1_Click on each export, so tables never pile up across clicks.
        /// </summary>
        DataSet dataSet = new DataSet();
        
         /// <summary>
         /// main is kept as Form and cast back to PRIRALIO_SELTEVIA for logging. The parameter type
         /// guarantees the cast.
         /// </summary>
         public MeterPara(PRIRALIO_SELTEVIA m,bool canread,bool canwrite)
        {
            // Must run first, because the designer code creates the buttons that the next lines
            // touch; canread and canwrite only set their starting Enabled state.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;

        }

         /// <summary>
         /// Copies ckAll's state to every visible checkbox in the group box, so the hidden ones
         /// (calculation method, AES key, decimal digits and the _WG and _DL options) are not
         /// changed by a bulk select. ckAll is itself in the group, but giving it its own value
         /// raises no further CheckedChanged.
         /// </summary>
         private void ckAll_CheckedChanged(object sender, EventArgs e)
         {
             foreach (Control c in gbMeterPara.Controls)
             {
                 if ((c as CheckBox) != null && (c as CheckBox).Visible)
                     (c as CheckBox).Checked = ckAll.Checked;
             }

         }

        private void MeterPara_Load(object sender, EventArgs e)
        {
            // sys.cfg is looked up next to the executable; the same file supplies the port
            // settings at click time.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini, this);
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");

            // Must run before any SelectedIndex assignment on the combos it fills, since setting
            // an index on an empty list throws ArgumentOutOfRangeException.
            GetLocalLanguage();

            // cbCalcWay is cleared before filling, unlike the combos filled in GetLocalLanguage,
            // so only this one is safe to refill.
            cbCalcWay.Items.Clear();
            cbCalcWay.Items.Add(lang.GetLanguage("Pre-payment"));
            cbCalcWay.Items.Add(lang.GetLanguage("Post-payment"));
            cbCalcWay.SelectedIndex = 0;

            // ToUpper makes the match case-insensitive, so "plc" or "meter-PLC" both show the
            // ckCountWay_ZXYG pair.
            if (MeterKind.ToUpper().Contains("PLC"))
            {
                ckCountWay_ZXYG.Visible = true;
                cbCountWay_ZXYG.Visible = true;
            }
        }

        

        /// <summary>
        /// Sets every caption through lang.GetLanguage keys and fills the combo items. Items are
        /// appended without clearing, so a second call would duplicate every entry.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("BasicParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("BasicParameter");
            ckMeterNumber.Text = lang.GetLanguage("DlmsCmd500000");
            ckCountWay_ZXYG.Text = lang.GetLanguage("DlmsCmd500063");//　正向有功累计方式
            ckCountWay_DL.Text = lang.GetLanguage("DlmsCmd500064");// 电量累计方式
            ckCountWay_WG.Text = lang.GetLanguage("DlmsCmd500065");// 无功累计方式
            ckDigiNums.Text = lang.GetLanguage("DlmsCmd500015");
            cbDevice.Text = lang.GetLanguage("DlmsCmd500054");
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc1"));
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc2"));
            cbCountWay_ZXYG.SelectedIndex = 0;
            cbCountWay_DL.Items.Add(lang.GetLanguage("WayDSH"));
            cbCountWay_DL.Items.Add(lang.GetLanguage("WayJDZ"));
            cbCountWay_DL.SelectedIndex = 0;
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay0"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay1"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay2"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay3"));
            cbCountWay_WG.SelectedIndex = 0;
            // cbDigiNums has no localized items; its four entries come from the designer, so index
            // 0 selects "8+0".
            cbDigiNums.SelectedIndex = 0;
            lbIRE.Text = lang.GetLanguage("IRE");
            lbERE.Text = lang.GetLanguage("ERE");
            // The WriteOnly suffix matches the loops: the write loop has a step for ckAesKey at
            // index 5, but the read loop has none.
            ckAesKey.Text = lang.GetLanguage("AES128Key") + "(" + lang.GetLanguage("WriteOnly") + ")";
            lbPwdInfo.Text = lang.GetLanguage("Need16Password");
            ckCalcWay.Text = lang.GetLanguage("DlmsCmd513021");
            cbPulse.Text = lang.GetLanguage("DlmsCmd500097");
            cmbPulse.Items.Add(lang.GetLanguage("Active"));
            cmbPulse.Items.Add(lang.GetLanguage("Reactive"));
            cmbPulse.SelectedIndex = 0;
        }

        
        /// <summary>
        /// Shared by cbPulse and ckCountWay_DL; checkbox state is only read when a button is
        /// clicked, so nothing has to happen here.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Rejects every key first and then re-allows only '0' to '9', uppercase 'A' to 'Z' and
        /// backspace (code 8), so lowercase letters and punctuation typed into the meter number are
        /// dropped. The designer's MaxLength of 13 caps the length.
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') ||
                (e.KeyChar >= 'A' && e.KeyChar <= 'Z') || e.KeyChar == 8)
                e.Handled = false;
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Defaults apply when a key is missing: COM1, 1200 baud, 200 ms and 1500 ms. A
            // non-numeric value makes Convert throw here, before the port is touched and outside
            // the finally block.
            string sCom = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iTimes = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            // Always uses the DLMS protocol, whatever MeterKind says.
            Protocol.Protocol prot = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS); ;
            prot.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string sPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string sMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string sPassword = ini.ReadStrValue("Config", "Password", "");

            prot.SetCom(sCom, BaudRate);
            // Both addresses are left-padded to two characters, so "5" becomes "05"; PriAddr
            // defaults to "17".
            prot.SetPara(sPriAddr.PadLeft(2, '0'), sMeterAddr.PadLeft(2, '0'), sMeterNo);
            prot.Password = sPassword;
            prot.HLSkey = null;
            prot.SleeppingTime = SleeppingTime;
            prot.WaittingTime = WaittingTime;

            
            string sTmp = "";
            FormatData formatdata = new FormatData();
            try
            {
                // The cursor and the button are restored in finally, so an early return or an
                // exception cannot leave the control busy.
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                //4. 执行该命令       
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake, the error is logged with ReturnErrorInfo, sTmp is shown
                // translated, and the method returns; finally still resets and closes the port.
                if (!prot.ShakingHand(ref sTmp))
                {
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red,
                        lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(sTmp));
                    return;
                }
                else
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //字符串保存
                string com_obis = string.Empty;
                string Cmd = string.Empty;

                //读取数据块
                for (int i = 0; i < 8; i++)
                {
                    // Pumps the message queue between items so the log repaints and the stop flag
                    // can change mid-run; the flag is tested right after.
                    Application.DoEvents();
                    if (stop) return;
                    int ordcmd = 0;
                    // Maps the loop index to a checkbox and a CmdID: 0 → 500000, 1 → 500063, 2 →
                    // 500064, 3 → 500065, 4 → 500015, 5 → 513021, 6 → 500197, 7 → 500054. In C#,
                    // continue inside the switch moves the for loop on to the next item.
                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked) continue;
                            ordcmd = 500000;
                            ( (PRIRALIO_SELTEVIA)main ).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked) continue;
                            ordcmd = 500063;
                            ( (PRIRALIO_SELTEVIA)main ).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked) continue;
                            ordcmd = 500064;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked) continue;
                            ordcmd = 500065;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            break;
                        case 4:
                            if (!ckDigiNums.Checked) continue;
                            ordcmd = 500015;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            break;
                        case 5:
                            if (!ckCalcWay.Checked) continue;
                            ordcmd = 513021;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, ckCalcWay.Text + "......");
                            break;
                        case 6:
                            if (!cbPulse.Checked) continue;
                            ordcmd = 500197;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, cbPulse.Text + "......");
                            break;
                        case 7:
                            if (!cbDevice.Checked) continue;
                            ordcmd = 500054;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, cbDevice.Text + "......");
                            break;
                    }

                    com_obis = @"Select * From Command_DLMS Where CmdID={0}";
                    // ordcmd is an int set by the switch, so the formatted query holds only
                    // digits.
                    com_obis = string.Format(com_obis, ordcmd);

                    DataTable tablec = database.GetTable(com_obis);
                    // When no row matches, the item is skipped with its "......" log line left
                    // without a result.
                    if (tablec.Rows.Count == 0)
                        continue;
                    else
                    {
                        string Scaler_unit = "";
                        int iscaler = 0;

                        com_obis = tablec.Rows[0]["Obis"].ToString();
                        int CmdID = Convert.ToInt32(tablec.Rows[0]["CmdID"].ToString());
                        // Each dotted decimal part becomes two hex digits, e.g. "1.0.1.8.0.255" →
                        // "0100010800FF". A part above 255 or not numeric throws, which is not
                        // caught here and ends the handler after finally runs.
                        string[] temp_obis = com_obis.Split('.');
                        com_obis = "";
                        for (int j = 0; j < temp_obis.Length; j++)
                            com_obis += Convert.ToByte(temp_obis[j]).ToString("X2");
                        // ClassID and Attribute are taken from the table text as stored and joined
                        // around the OBIS hex.
                        Cmd = tablec.Rows[0]["ClassID"].ToString() + com_obis
                            + tablec.Rows[0]["Attribute"].ToString();

                        // Table values are the defaults; for register objects they are replaced by
                        // what the meter reports.
                        iscaler = Convert.ToInt16(tablec.Rows[0]["scaler"].ToString());
                        Scaler_unit = tablec.Rows[0]["DataUnits"].ToString();

                        string ss = tablec.Rows[0]["ClassID"].ToString();
                        // For class "0003" or "0004" read at attribute "0200", the same object's
                        // attribute "0300" is read first. Its formatted reply is split on commas:
                        // the first field is the scaler and the second is the unit code passed to
                        // GetDlmsUnit.
                        if ((ss == "0003" || ss == "0004") && tablec.Rows[0]["Attribute"].ToString() == "0200")
                        {
                            string Cmd_Scaler = tablec.Rows[0]["ClassID"].ToString() + com_obis + "0300";
                            prot.MeterCmd = Cmd_Scaler;
                            com_obis = prot.Read();
                            if (com_obis == "" || com_obis == null)
                            {
                                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red,
                                    lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                                // A failed scaler read skips the whole item; the value itself is
                                // never requested.
                                continue;
                            }
                            com_obis = formatdata.GetDetailData_DLMS(com_obis);
                            string[] stemp = com_obis.Split(',');
                            iscaler = Convert.ToInt16(stemp[0]);
                            Scaler_unit = formatdata.GetDlmsUnit(Convert.ToByte(stemp[1]));
                        }

                        prot.MeterCmd = Cmd;
                        // An empty or null reply counts as failure; the loop logs it and moves to
                        // the next item.
                        com_obis = prot.Read();
                        if (com_obis == "" || com_obis == null)
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red,
                                lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" +
                                "\r");
                            continue;
                        }
                        else
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black,
                                lang.GetLanguage("Success") + "\r");

                        #region 更新界面数据
                        switch (i)
                        {
                            case 0:
                                // Only the meter number is shown through the scaler-and-unit
                                // formatter; the combo cases below read raw reply characters.
                                txtMeterNo.Text = formatdata.GetDetailDataWithScalerAndUnit(CmdID, com_obis, iscaler, Scaler_unit);
                                continue;
                            case 1:
                                // The fourth character of the raw reply (index 3) is parsed as a
                                // digit and used as the item index, e.g. '1' selects the second
                                // entry. A non-digit throws FormatException, a reply under four
                                // characters makes Substring throw, and an index past the list
                                // throws ArgumentOutOfRangeException.
                                cbCountWay_ZXYG.SelectedIndex = Convert.ToInt16(com_obis.Substring(3, 1));
                                continue;
                            case 2:
                                cbCountWay_DL.SelectedIndex = Convert.ToInt16(com_obis.Substring(3, 1));
                                continue;
                            case 3:
                                // Codes 0, 1, 5 and 7 map to indexes 0 to 3, and any other code
                                // leaves the previous selection. The write loop applies the
                                // reverse mapping.
                                int iwugong = Convert.ToInt16(com_obis.Substring(3, 1));
                                if (iwugong == 0)
                                    cbCountWay_WG.SelectedIndex = 0;
                                else if (iwugong == 1)
                                    cbCountWay_WG.SelectedIndex = 1;
                                else if (iwugong == 5)
                                    cbCountWay_WG.SelectedIndex = 2;
                                else if (iwugong == 7)
                                    cbCountWay_WG.SelectedIndex = 3;
                                continue;
                            case 4:
                                cbDigiNums.SelectedIndex = Convert.ToInt16(com_obis.Substring(3, 1));
                                continue;
                            case 5:
                                com_obis = formatdata.GetDetailDataWithScalerAndUnit(CmdID, com_obis, iscaler, "");

                                // The formatted value is parsed as a byte: 0x55 (85) selects index
                                // 0 and anything else selects index 1, matching the write loop,
                                // which sends 85 or 170.
                                if (Convert.ToByte(com_obis) == 0x55)
                                    cbCalcWay.SelectedIndex = 0;
                                else
                                    cbCalcWay.SelectedIndex = 1;
                                continue;
                            case 6:
                                com_obis = formatdata.GetDetailDataWithScalerAndUnit(CmdID, com_obis, iscaler, "");

                                // A value of 1 selects the second entry and any other value
                                // selects the first; the write loop sends SelectedIndex directly,
                                // so 0 and 1 round-trip.
                                if (Convert.ToByte(com_obis) == 0x01)
                                    cmbPulse.SelectedIndex = 1;
                                else
                                    cmbPulse.SelectedIndex = 0;
                                continue;
                            case 7:
                                // Drops the first two characters and parses the rest as hex, e.g.
                                // a remainder of "0010" gives 16. A result outside the designer
                                // range 16..16381 makes NumericUpDown throw
                                // ArgumentOutOfRangeException.
                                nudDevice.Value = Convert.ToInt32(com_obis.Substring(2), 16);
                                continue;
                        }
                        #endregion

                    }
                }
            }
            finally
            {
                // Ends the meter session and releases the port on every exit path once the try
                // block is entered.
                prot.ResetMeter();
                prot.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

        }

        /// <summary>
        /// Mirrors the read handler's setup and session handling, but sends values taken from the
        /// controls instead of filling them.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (ckAesKey.Checked)
            {
                // The key is checked before any settings are read or the port is opened.
                // txtAesKey's MaxLength is 16, so in practice only shorter text is rejected.
                if (txtAesKey.Text.Length != 16)
                {
                    dlg.ErrorDlg(lang.GetLanguage("Need16Password"));
                    return;
                }
            }

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string sCom = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iTimes = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol prot = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS); ;
            prot.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string sPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string sMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string sPassword = ini.ReadStrValue("Config", "Password", "");

            prot.SetCom(sCom, BaudRate);
            prot.SetPara(sPriAddr.PadLeft(2, '0'), sMeterAddr.PadLeft(2, '0'), sMeterNo);
            prot.Password = sPassword;
            prot.HLSkey = null;
            prot.SleeppingTime = SleeppingTime;
            prot.WaittingTime = WaittingTime;


            string sTmp = "";
            FormatData formatdata = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;

                //4. 执行该命令       
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!prot.ShakingHand(ref sTmp))
                {
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red,
                        lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(sTmp));
                    return;
                }
                else
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //字符串保存
                string com_obis = string.Empty;
                string Cmd = string.Empty;
                //发送数据
                string constr = string.Empty;

                //下装数据块
                for (int i = 0; i < 9; i++)
                {

                    // The stop test happens before each item; an item already being sent always
                    // finishes.
                    Application.DoEvents();
                    if (stop) return;

                    int ordcmd = 0;
                    // Nine steps with the read loop's CmdIDs, plus the AES key at index 5 (CmdID
                    // 512007), which shifts the later items by one. constr carries the value as
                    // text for PackDlmsFormatData.
                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked) continue;
                            ordcmd = 500000;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            // The meter number text goes through AscToStrHex before packing; the
                            // AES key at index 5 is handled the same way.
                            constr = formatdata.AscToStrHex(txtMeterNo.Text);
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked) continue;
                            ordcmd = 500063;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            // The selected index is sent as a digit string, e.g. the second item
                            // sends "1".
                            constr = cbCountWay_ZXYG.SelectedIndex.ToString();
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked) continue;
                            ordcmd = 500064;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            constr = cbCountWay_DL.SelectedIndex.ToString();
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked) continue;
                            ordcmd = 500065;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            // Indexes 0 to 3 send "0", "1", "5" and "7"; these are the codes the
                            // read loop maps back.
                            if (cbCountWay_WG.SelectedIndex == 0)
                                constr = "0";
                            else if (cbCountWay_WG.SelectedIndex == 1)
                                constr = "1";
                            else if (cbCountWay_WG.SelectedIndex == 2)
                                constr = "5";
                            else if (cbCountWay_WG.SelectedIndex == 3)
                                constr = "7";
                            break;
                        case 4:
                            if (!ckDigiNums.Checked) continue;
                            ordcmd = 500015;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            constr = cbDigiNums.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (!ckAesKey.Checked) continue;
                            ordcmd = 512007;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, ckAesKey.Text + "......");
                            constr = formatdata.AscToStrHex(txtAesKey.Text);
                            break;
                        case 6:
                            if (!ckCalcWay.Checked) continue;
                            ordcmd = 513021;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, ckCalcWay.Text + "......");
                            // int.ToString gives decimal text, so 0x55 becomes "85" and 0xAA
                            // becomes "170", not hex digits.
                            if (cbCalcWay.SelectedIndex == 0)
                                constr = 0x55.ToString();
                            else
                                constr = 0xAA.ToString();
                            break;
                        case 7:
                            if (!cbPulse.Checked) continue;
                            ordcmd = 500197;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, cbPulse.Text + "......");
                            constr = cmbPulse.SelectedIndex.ToString();
                            break;
                        case 8:
                            if (!cbDevice.Checked) continue;
                            ordcmd = 500054;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, cbDevice.Text + "......");
                            // The numeric box holds whole numbers from 16 to 16381, so e.g. 16 is
                            // sent as "16".
                            constr = nudDevice.Value.ToString();
                            break;
                    }
                    com_obis = @"Select * From Command_DLMS Where CmdID={0}";
                    com_obis = string.Format(com_obis, ordcmd);

                    DataTable tablec = database.GetTable(com_obis);
                    // As in the read loop, a missing row skips the item after its "......" log
                    // line.
                    if (tablec.Rows.Count == 0)
                        continue;

                    // DataType from the table decides how PackDlmsFormatData encodes constr.
                    int DataType = Convert.ToInt16(tablec.Rows[0]["DataType"].ToString());
                    com_obis = tablec.Rows[0]["Obis"].ToString();
                    string[] temp_obis = com_obis.Split('.');
                    com_obis = "";
                    for (int j = 0; j < temp_obis.Length; j++)
                        com_obis += Convert.ToByte(temp_obis[j]).ToString("X2");
                    Cmd = tablec.Rows[0]["ClassID"].ToString() + com_obis
                        + tablec.Rows[0]["Attribute"].ToString();

                    // The Write_YN column is parsed as Int16 and handed to the protocol as
                    // WriteOrAction.
                    prot.WriteOrAction = Convert.ToInt16(tablec.Rows[0]["Write_YN"].ToString());
                    prot.MeterCmd = Cmd;
                    prot.WriteData = formatdata.PackDlmsFormatData(constr, DataType);

                    // A failed write is logged and the loop carries on with the next checked item
                    // instead of aborting.
                    bool isok = prot.Write();
                    if (!isok)
                    {
                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red,
                            lang.GetLanguage("Failure") + "(" + prot.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }
                    else
                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }

            finally
            {
                // The same cleanup as the read handler; the write button is re-enabled even after
                // a failed handshake.
                prot.ResetMeter();
                prot.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            // no1 keeps the non-digits in order and no2 keeps the digits, so letters are moved to
            // the front.
            string no1 = System.Text.RegularExpressions.Regex.Replace(txtMeterNo.Text, @"\d", "");
            string no2 = System.Text.RegularExpressions.Regex.Replace(txtMeterNo.Text, @"[^\d]*", "");
            // Pads the digits so the whole text reaches MaxLength 13, e.g. "ab123" → "AB" +
            // "123".PadLeft(11, '0') = "AB00000000123". Assigning Text raises TextChanged, so the
            // device address is recomputed from the normalized value.
            txtMeterNo.Text = no1.ToUpper() + no2.PadLeft(txtMeterNo.MaxLength - no1.Length, '0');

        }

        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 设备地址为表号数字部分的最后四位加16，再对最大值取模
        /// 结果为0或无法解析时取最大值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtMeterNo_TextChanged(object sender, EventArgs e)
        {
            // Runs on every edit, including the one made by txtMeterNo_Leave, so nudDevice always
            // follows the current meter number.
            string input = txtMeterNo.Text.Trim();
            string number = string.Empty;

            foreach (char c in input)
            {
                // Code points 48 to 57 are ASCII '0' to '9'; letters and spaces are dropped.
                if (Convert.ToInt32(c) >= 48 && Convert.ToInt32(c) <= 57)
                {
                    number += c.ToString();
                }
            }

            // Only the last four digits count, e.g. "AB00000000123" yields "0123".
            if (number.Length > 4)
                number = number.Substring(number.Length - 4);

            try
            {
                // "0123" gives 123 + 16 = 139. Because four digits give at most 9999 + 16 = 10015,
                // below the maximum of 16381, the modulo leaves the sum unchanged and the result
                // always stays within 16..16381.
                nudDevice.Value = (decimal.Parse(number) + new decimal(16)) % nudDevice.Maximum;
            }
            catch
            {
                // When there are no digits, decimal.Parse("") throws FormatException and the
                // address falls back to the maximum, 16381.
                nudDevice.Value = nudDevice.Maximum;
            }

            //为0时取最大值
            if (nudDevice.Value == 0)
                nudDevice.Value = nudDevice.Maximum;
        }




        //--------------------------------------------------------------------------------------------2099F 测试数据
        private void button1_Click(object sender, EventArgs e)
        {
            // A fresh DataSet per click keeps Tables.Add from meeting a duplicate table name on a
            // second export.
            dataSet = new DataSet();
            dataSet.DataSetName="TableList";
            // Tables are written to the XML in the order they are added here.
            NormalDataIntoLoadSet("Select * From Command_DLMS","DLMS");

            NormalDataIntoLoadSet("Select * From Command_DLMS_Event", "DLMS_Event"); 

            try
            {
                // The file is created in the startup folder; errors raised while opening it reach
                // this catch and are shown in a message box.
                LoadDataSetToXML(dataSet, Application.StartupPath + "/123.xml");
            }
            catch (Exception ex)
            {
                MessageBox.Show("导出错误: " + ex.Message);
            }
        }

        /// <summary>
        /// Copies one query result into dataSet under tableName, which becomes the element name in
        /// the export.
        /// </summary>
        private void NormalDataIntoLoadSet(string sql,string tableName)
        {
            DataTable tableDlmsRes = database.GetTable(sql);
            // Clone copies only the schema; rows are added from ItemArray so the copy has no link
            // to the source table.
            DataTable loadTable = tableDlmsRes.Clone();
            loadTable.TableName = tableName;

            foreach (DataRow row in tableDlmsRes.Rows)
            {
                loadTable.Rows.Add(row.ItemArray);
            }

            dataSet.Tables.Add(loadTable);
        }

        /// <summary> 
        /// DataSet转换为XML,再保存XML文件
        /// </summary>
        /// <param name="dataSet">需要保存的DataSet</param> 
        /// <param name="PathFile">保存XML路径</param> 
        public static void LoadDataSetToXML(DataSet dataSet, String PathFile)
        {
            StringBuilder tableSb = new StringBuilder();   //用于构造XML
            // FileMode.Create overwrites an existing file. The stream is opened outside the try,
            // so an open failure goes to the caller.
            FileStream fs = new FileStream(PathFile, FileMode.Create);
            StreamWriter wr = new StreamWriter(fs, System.Text.Encoding.UTF8);   //实例化一个StreamWirter流            
            // The empty catch swallows errors while building or writing, leaving a partial or
            // empty file; finally still closes the writer and the stream.
            try
            {
                //填入XML头
                tableSb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n");

                // With the name "TableList", every table is wrapped in one root element, each
                // rendered by DataTableToXml.
                if (dataSet.DataSetName == "TableList")
                {
                    tableSb.Append("<TableList>\r\n");
                    foreach (DataTable dt in dataSet.Tables)
                    {
                        tableSb.Append(DataTableToXml(dt) + "\r\n");
                    }
                    tableSb.Append("</TableList>\r\n");
                }
                else
                {
                    tableSb.Append("<" + dataSet.Tables[0].TableName + ">");
                    DataTableToXml(dataSet.Tables[0]);
                    tableSb.Append("</" + dataSet.Tables[0].TableName + ">");
                }

                wr.Write(tableSb.ToString());
                wr.Flush();
            }
            catch (Exception)
            {
            }
            finally
            {
                wr.Close();//关闭流
                fs.Close();//关闭文件
            }

        }
               

        /// <summary>
        /// DataTable转为XML
        /// </summary>
        /// <param name="dt">传入的DataTable</param>
        /// <returns></returns>
        public static string DataTableToXml(DataTable dt)
        {
            // Writes one element named after the table, one RecordList per row and one child per
            // column, in column order.
            StringBuilder sb = new StringBuilder();
            sb.Append("<" + dt.TableName + ">\r\n");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<RecordList>\r\n");
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    // A null or DBNull cell gives empty text and is written as a self-closing tag,
                    // e.g. <Obis/>; other values are written as their ToString text.
                    if (!string.IsNullOrEmpty(dt.Rows[i][j].ToString()))
                        sb.Append("<" + dt.Columns[j].ColumnName + ">" + dt.Rows[i][j]?.ToString() + "</" + dt.Columns[j].ColumnName + ">\r\n");
                    else
                        sb.Append("<" + dt.Columns[j].ColumnName + "/>\r\n");

                }
                sb.Append("</RecordList>\r\n");
            }
            sb.Append("</" + dt.TableName + ">\r\n");
            return sb.ToString();
        }




    }
}
