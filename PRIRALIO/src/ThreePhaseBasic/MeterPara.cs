/*
 * Reads and writes a three-phase meter's basic parameters over DLMS, one ticked checkbox at a
 * time. Both button handlers read port, timing and address settings from sys.cfg beside the
 * executable and build a fresh Protocol from them. After a handshake, each checked item's CmdID is
 * looked up in the Command_DLMS table, and the row's ClassID, converted OBIS and Attribute form
 * the command that is read or written. Every step is logged through the host form's
 * WriteLogInRichedit. A finally block always resets the meter and closes the port, even after an
 * early return.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Protocol;
using System.Resources;
using Database;

namespace PRIRALIO.ThreePhaseBasic
{
    public partial class MeterPara : UserControl
    {
        /// <summary>
        /// Host form, held as Form but cast back to Main_ThreePhaseBasic before each log call; the
        /// constructor only accepts that type, so the cast holds.
        /// </summary>
        private Form main;
        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// canread and canwrite set the buttons' starting Enabled state. InitializeComponent must
        /// run first so the buttons exist.
        /// </summary>
        public MeterPara(Main_ThreePhaseBasic m, bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Source of the command definitions: each read or write item fetches its row from
        /// Command_DLMS by CmdID through this tool.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        Language lang = new Language();
        /// <summary>
        /// Reset to false when a read or write starts and checked after DoEvents on every loop
        /// pass. When set, the handler returns, and its finally block still resets the meter and
        /// closes the port.
        /// </summary>
        bool stop = false;
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Used by the write loop for PackDlmsFormatData through this.formatdata. Both handlers
        /// also declare a local FormatData of the same name, which every other unqualified
        /// formatdata call in them uses.
        /// </summary>
        FormatData formatdata = new FormatData();

        /// <summary>
        /// Copies the master box's state to every visible checkbox in the group box. Hidden rows,
        /// whether hidden in the designer or hidden by GetLocalLanguage, are skipped, so they stay
        /// unchecked and the read and write loops pass over them. ckAll sits in the same
        /// collection, but assigning it its own value changes nothing.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox ck = c as CheckBox;
                if ((ck != null) && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Localization runs on Load rather than in the constructor; the three count-way combo
        /// boxes get their items here.
        /// </summary>
        private void MeterPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Fills captions from language keys and adds the items of the three count-way combo boxes.
        /// The designer gives those boxes no items, so each Add must come before its SelectedIndex
        /// = 0. Running this twice would add every entry again; only Load calls it.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("BasicParameter");
            this.btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            ckAll.Text = lang.GetLanguage("BasicParameter");
            ckMeterNumber.Text = lang.GetLanguage("DlmsCmd500000");
            ckCountWay_ZXYG.Text = lang.GetLanguage("DlmsCmd500063");
            ckCountWay_DL.Text = lang.GetLanguage("DlmsCmd500064");
            ckCountWay_WG.Text = lang.GetLanguage("DlmsCmd500065");
            ckDigiNums.Text = lang.GetLanguage("DlmsCmd500015");
            this.cbDevice.Text = lang.GetLanguage("DlmsCmd500054");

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

            // cbDigiNums and cbMeterType already hold designer items, so index 0 is valid without
            // adding anything.
            cbDigiNums.SelectedIndex = 0;

            lbIRE.Text = lang.GetLanguage("IRE");
            lbERE.Text = lang.GetLanguage("ERE");

            // The caption joins two language strings, giving a form like "Key(Write only)". Only
            // the write handler uses this key row.
            ckAesKey.Text = lang.GetLanguage("AES128Key") + "(" + lang.GetLanguage("WriteOnly") + ")";
            lbPwdInfo.Text = lang.GetLanguage("Need16Password");

            cbMeterType.SelectedIndex = 0;
            ckMeterType.Text = lang.GetLanguage("DlmsCmd500074");

            // With key verification on, the three count-way rows are hidden. ckAll skips hidden
            // boxes, so those items are never ticked, and neither loop reads or writes them.
            if (Login.bVerifyByKey)
            {
                this.ckCountWay_DL.Visible = false;
                this.ckCountWay_WG.Visible = false;
                this.ckCountWay_ZXYG.Visible = false;

                cbCountWay_DL.Visible = false;
                cbCountWay_WG.Visible = false;
                cbCountWay_ZXYG.Visible = false;
            }
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Does nothing, so any character is accepted; only MaxLength 9 limits the meter number.
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Reads every ticked item from the meter and shows the results in the controls. The item
        /// order is fixed, and a failed item is logged and skipped without stopping the rest.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Defaults apply when a key is missing: COM1, 1200 baud, 200 sleep, 1500 wait and
            // private address 17.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comm = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));

            int sleep = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            UInt32 testnum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string no_meter = ini.ReadStrValue("Config", "MeterNo", "");
            string no_pri = ini.ReadStrValue("Config", "PriAddr", "17");
            string no_mea = ini.ReadStrValue("Config", "MeterAddr", "");
            string psw = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(comm, baud);
            // Both addresses are padded to at least two characters, e.g. PriAddr "5" becomes "05"
            // and an empty MeterAddr becomes "00".
            protocol.SetPara(no_pri.PadLeft(2, '0'), no_mea.PadLeft(2, '0'), no_meter);

            protocol.Password = psw;
            protocol.EK = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = wait;

            string strCmd = "";
            FormatData formatdata = new FormatData();

            try
            {
                // The button stays disabled with a wait cursor for the whole session; finally
                // restores both.
                btnReadMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // If the handshake fails, the error is logged and strCmd is shown translated. The
                // return still passes through finally, so the port is closed.
                if (!protocol.ShakingHand(ref strCmd))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strCmd));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strWhere = string.Empty;
                string strObis = string.Empty;

                // Index order here is meter number, active count way, reactive count way, quantity
                // count way, device address. The write loop swaps positions 2 and 3, so keep each
                // switch's cases paired with their own second switch.
                for (int i = 0; i < 5; i++)
                {
                    // Lets the UI handle pending messages between meter exchanges, which can take
                    // up to the configured wait time.
                    Application.DoEvents();
                    if (stop)
                        return;

                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked)
                                continue;
                            cmdid = 500000;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked)
                                continue;
                            cmdid = 500063;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            break;
                        case 2:
                            if (!ckCountWay_WG.Checked)
                                continue;
                            cmdid = 500065;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            break;
                        case 3:
                            if (!ckCountWay_DL.Checked)
                                continue;
                            cmdid = 500064;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            break;
                        case 4:
                            if (!cbDevice.Checked)
                                continue;
                            cmdid = 500054;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbDevice.Text + "......");
                            break;
                    }
                    // cmdid is always one of the fixed constants from the switch above. An item
                    // with no table row is skipped after its "......" log line.
                    strWhere = "Select * From Command_DLMS Where CmdID={0}";
                    strWhere = string.Format(strWhere, cmdid);
                    DataTable dt = database.GetTable(strWhere);
                    if (dt.Rows.Count == 0)
                        continue;

                    string unit = "";
                    int scaler = 0;
                    strObis = dt.Rows[0]["Obis"].ToString();
                    int iCmdId = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    strObis = formatdata.OBISToString(strObis);
                    // The command string is the ClassID, then the converted OBIS, then the
                    // Attribute, the same layout the write handler builds by hand for the operator
                    // record.
                    string strMeterCmd = dt.Rows[0]["ClassID"].ToString() + strObis + dt.Rows[0]["Attribute"].ToString();
                    // Scaler and unit from the table are the defaults. The branch below replaces
                    // them with the meter's own values.
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    unit = dt.Rows[0]["DataUnits"].ToString();

                    string classId=dt.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 value attributes (0200), attribute 0300 is read
                    // first. Its detail text splits on commas into scaler and a unit code, and
                    // GetDlmsUnit turns that code into unit text. If this read fails, the value
                    // itself is not read.
                    if ((classId == "0003" || classId == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string strMeterAttrCmd = dt.Rows[0]["ClassID"].ToString() + strObis + "0300";
                        protocol.MeterCmd = strMeterAttrCmd;
                        strObis = protocol.Read();
                        if (strObis == "" || strObis == null)
                        {
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        strObis = formatdata.GetDetailData_DLMS(strObis);

                        string[] tmp = strObis.Split(',');
                        scaler = Convert.ToInt16(tmp[0]);
                        unit = formatdata.GetDlmsUnit(Convert.ToByte(tmp[1]));
                    }

                    protocol.MeterCmd = strMeterCmd;
                    strObis = protocol.Read();
                    if (strObis == "" || strObis == null)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    switch (i)
                    {
                        case 0:
                            // The meter number text is formatted with the CmdID, scaler and unit
                            // found above.
                            txtMeterNo.Text = formatdata.GetDetailDataWithScalerAndUnit(iCmdId, strObis, scaler, unit);
                            break;
                        case 1:
                            // The digit in the fourth character of the reply becomes the list
                            // position, e.g. a reply whose fourth character is '1' selects the
                            // second entry.
                            cbCountWay_ZXYG.SelectedIndex = Convert.ToInt16(strObis.Substring(3, 1));
                            break;
                        case 2:
                            // The meter's reactive mode codes 0, 1, 5 and 7 map to list positions
                            // 0 to 3, mirroring the write side. Any other code, or a position the
                            // list does not hold, leaves the current selection unchanged.
                            int count = Convert.ToInt16(strObis.Substring(3, 1));
                            if (count == 0)
                                cbCountWay_WG.SelectedIndex = 0;
                            else if (count==1)
                                cbCountWay_WG.SelectedIndex = 1;
                            else if(count==5 && cbCountWay_WG.Items.Count > 2)
                                cbCountWay_WG.SelectedIndex = 2;
                            else if (count==7 && cbCountWay_WG.Items.Count > 3)
                                cbCountWay_WG.SelectedIndex = 3;
                            break;
                        case 3:
                            // The quantity count way follows the same fourth-character rule as the
                            // active one.
                            cbCountWay_DL.SelectedIndex = Convert.ToInt16(strObis.Substring(3, 1));
                            break;
                        case 4:
                            // The text after the first two characters is parsed as hex, e.g.
                            // "0010" gives 16. nudDevice holds 0 to 9999.
                            nudDevice.Value = Convert.ToInt32(strObis.Substring(2), 16);
                            break;
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the handshake failure and stop returns, so the
                // serial port is never left open.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes every ticked item, then records the configured operator name on the meter. An
        /// item that fails is logged and the loop moves on.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The key is checked before the port is opened. It must be exactly 16 characters,
            // which MaxLength 16 allows but does not require.
            if (ckAesKey.Checked)
            {
                if ((txtAesKey.Text.Length != 16))
                {
                    dlg.ErrorDlg("Need16Password");
                    return;
                }
            }

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comm = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));

            int sleep = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            UInt32 testnum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string no_meter = ini.ReadStrValue("Config", "MeterNo", "");
            string no_pri = ini.ReadStrValue("Config", "PriAddr", "17");
            string no_mea = ini.ReadStrValue("Config", "MeterAddr", "");
            string psw = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(comm, baud);
            protocol.SetPara(no_pri.PadLeft(2, '0'), no_mea.PadLeft(2, '0'), no_meter);

            protocol.Password = psw;
            protocol.EK = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = wait;

            string strCmd = "";
            FormatData formatdata = new FormatData();

            try
            {
                btnWriteMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref strCmd))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strCmd));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strWhere = string.Empty;

                string strObis = string.Empty;
                string strMeterCmd = string.Empty;
                string strValue = string.Empty;
                
                // Six items: the five readable ones plus the key, which only this loop sends.
                // Positions 2 and 3 are quantity and reactive count ways, the reverse of the read
                // loop.
                for (int i = 0; i < 6; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked)
                                continue;
                            cmdid = 500000;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            // Text values, the meter number here and the key below, go through
                            // AscToStrHex before packing.
                            strValue = formatdata.AscToStrHex(txtMeterNo.Text);
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked)
                                continue;
                            cmdid = 500063;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            // The list position is sent as the value, the inverse of how the read
                            // side selects it.
                            strValue = cbCountWay_ZXYG.SelectedIndex.ToString();
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked)
                                continue;
                            cmdid = 500064;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            strValue = cbCountWay_DL.SelectedIndex.ToString();
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked)
                                continue;
                            cmdid = 500065;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            // Positions 0 to 3 map to codes 0, 1, 5 and 7, the inverse of the read
                            // mapping.
                            if (cbCountWay_WG.SelectedIndex == 0)
                                strValue = "0";
                            else if (cbCountWay_WG.SelectedIndex == 1)
                                strValue = "1";
                            else if (cbCountWay_WG.SelectedIndex == 2)
                                strValue = "5";
                            else if (cbCountWay_WG.SelectedIndex == 3)
                                strValue = "7";
                            break;
                        case 4:
                            if (!cbDevice.Checked)
                                continue;
                            cmdid = 500054;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbDevice.Text + "......");
                            // The decimal value goes as plain text, e.g. 16 becomes "16". The
                            // table's DataType decides how it is packed.
                            strValue = nudDevice.Value.ToString();
                            break;
                        case 5:
                            if (!ckAesKey.Checked)
                                continue;
                            // This CmdID appears only here, matching the key's write-only caption.
                            cmdid = 512007;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckAesKey.Text + "......");
                            strValue = formatdata.AscToStrHex(txtAesKey.Text);
                            break;
                    }

                    strWhere = "Select * From Command_DLMS Where CmdID={0}";
                    strWhere = string.Format(strWhere, cmdid);
                    DataTable dt = database.GetTable(strWhere);
                    if (dt.Rows.Count == 0)
                        continue;

                    // DataType picks the packing for PackDlmsFormatData. Write_YN from the same
                    // row goes into WriteOrAction before the write.
                    int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    strObis = dt.Rows[0]["Obis"].ToString();
                    strObis = formatdata.OBISToString(strObis);
                    strMeterCmd = dt.Rows[0]["ClassID"].ToString() + strObis + dt.Rows[0]["Attribute"].ToString();

                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = strMeterCmd;
                    protocol.WriteData = this.formatdata.PackDlmsFormatData(strValue, datatype);
                    // A failed write logs ReturnErrorInfo and moves to the next item; earlier
                    // successful writes stay on the meter.
                    bool flag = protocol.Write();
                    if (!flag)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                // Runs after the loop whenever the handshake succeeded and stop was not set, even
                // if no item was ticked. The Operator string from sys.cfg goes to class 0001, OBIS
                // 0.0.96.1.3.255, attribute 0200, packed as data type 9, and the outcome is not
                // logged.
                string operater = ini.ReadStrValue("Config", "Operator", "");
                protocol.WriteOrAction = 1;
                protocol.MeterCmd = "0001" + formatdata.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = formatdata.PackDlmsFormatData(formatdata.AscToStrHex(operater), 9);
                bool flg = protocol.Write();
            }
            finally
            {
                // As in the read handler, reset and close always run, so the next click opens the
                // port afresh.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Pads the number to eight digits on leaving the box, e.g. "123" becomes "00000123". A
        /// nine-character entry, which MaxLength 9 allows, stays as typed.
        /// </summary>
        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            txtMeterNo.Text = txtMeterNo.Text.PadLeft(8, '0');
        }

        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }

    }
}
