/*
 * Reads and writes a small set of meter parameters over DLMS through a serial port. Each button
 * handler builds a new Protocol from sys.cfg and does a handshake. It then walks a fixed index
 * loop in which each checked box picks one command ID. That ID is looked up in the Command_DLMS
 * table to build a class, OBIS and attribute command string. Read replies are parsed back into the
 * text box and combo boxes, writes are packed with PackDlmsFormatData, every outcome is logged to
 * the main window, and a finally block resets the meter and closes the port.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using Protocol;
using IniFiles;

namespace PRIRALIO.JALDERA
{
    public partial class MeterPara : UserControl
    {
        /// <summary>
        /// Set once in the constructor; every log line goes through (main as
        /// Main_JALDERA).WriteLogInRichedit.
        /// </summary>
        private Form main;
        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Source of the Command_DLMS rows that map a command ID to its ClassID, Obis, Attribute,
        /// scaler, DataUnits, DataType and Write_YN columns.
        /// </summary>
        DatabaseTool database=new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Turns resource keys into display text for captions, combo items, dialogs and log
        /// messages.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Cleared at the start of each read or write. Both loops test it after DoEvents and return
        /// early when it is true, and the finally block still resets the meter and closes the port.
        /// </summary>
        bool stop=false;
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Shared formatter that the write loop uses for the AES key and for packing every value;
        /// the handlers also create a local FormatData for the other conversions.
        /// </summary>
        FormatData formatdata = new FormatData();
        /// <summary>
        /// Read and write buttons are enabled from the caller's permission flags. The main window
        /// is kept as a Form and cast to Main_JALDERA at each log call.
        /// </summary>
        public MeterPara(Main_JALDERA m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;   
        }

        /// <summary>
        /// Copies the state of ckAll onto each visible check box in the group box. Boxes whose
        /// Visible is false keep their state: those hidden in the designer, such as the consumer,
        /// AES and meter-type boxes, and the three count-way boxes hidden under key verification.
        /// ckAll sits inside gbMeterPara too, so it is given its own value, which does not change
        /// it.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null)
                {
                    if (ck.Visible)
                    {
                        ck.Checked = ckAll.Checked;
                    }
                }
            }
        }

        /// <summary>
        /// Fills captions and combo items once the control loads, replacing the designer's default
        /// texts.
        /// </summary>
        private void MeterPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Sets localized captions and seeds the combo boxes. The three count-way combos get their
        /// items only here, so each SelectedIndex = 0 must come after the Adds; cbDigiNums and
        /// cbMeterType already have their items from the designer.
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
            cbCountWay_ZXYG.SelectedIndex = 0;

            cbCountWay_DL.Items.Add(lang.GetLanguage("WayDSH"));
            cbCountWay_DL.Items.Add(lang.GetLanguage("WayJDZ"));
            cbCountWay_DL.SelectedIndex = 0;

            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay0"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay1"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay2"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay3"));
            cbCountWay_WG.SelectedIndex = 0;

            cbDigiNums.SelectedIndex = 0;

            lbIRE.Text = lang.GetLanguage("IRE");
            lbERE.Text = lang.GetLanguage("ERE");
            // The AES caption is the key text followed by the WriteOnly text in parentheses; the
            // read loop has no step for this field.
            ckAesKey.Text = lang.GetLanguage("AES128Key") + "(" + lang.GetLanguage("WriteOnly") + ")";
            lbPwdInfo.Text = lang.GetLanguage("Need16Password");

            cbMeterType.SelectedIndex = 0;
            ckMeterType.Text = lang.GetLanguage("DlmsCmd500074");

            //如果是加密机验密，则这三个参数不可见
            if (Login.bVerifyByKey)
            {
                ckCountWay_DL.Visible = false ;
                ckCountWay_WG.Visible = false;
                ckCountWay_ZXYG.Visible = false;

                cbCountWay_DL.Visible = false;
                cbCountWay_WG.Visible = false;
                cbCountWay_ZXYG.Visible = false;
            }
        }

        /// <summary>
        /// Bound to ckCountWay_DL.CheckedChanged in the designer; the empty body adds nothing to
        /// the toggle.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Bound to txtMeterNo.KeyPress; with an empty body every key is accepted, and only
        /// MaxLength 9 and the Leave padding shape the input.
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        /// <summary>
        /// Reads the checked parameters from the meter. Link settings come from sys.cfg beside the
        /// executable, with defaults of COM1, 1200 baud, and 200 and 1500 for the two timings. A
        /// failed handshake logs the error, shows a dialog and returns.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {           
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName =Application.StartupPath+ @"\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws FormatException on a non-numeric setting, and this happens
            // before the try block starts.
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485=Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baudrate);
            // Both addresses are padded to at least two characters: the default "17" stays as it
            // is, "5" becomes "05" and an empty MeterAddr becomes "00".
            p.SetPara(priAddr.PadLeft(2,'0'), meterAddr.PadLeft(2,'0'), meterNo);
            p.Password = pwd;
            // EK is cleared and the password comes from the config before the handshake.
            p.EK =null;
            p.SleeppingTime = sTime;
            p.WaittingTime = wTime;
            string result="";

            FormatData d = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabling the button stops a second click from starting another read while
                // DoEvents pumps messages inside the loop.
                btnReadMeter.Enabled = false;
                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref result))
                {
                    (main as Main_JALDERA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                else
                {
                    (main as Main_JALDERA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string sql = string.Empty;
                string meterCmd = string.Empty;
                string tmp = string.Empty;
                // Index order here is 0 meter number, 1 ZXYG, 2 WG, 3 DL, as the case labels show.
                // An unchecked entry continues before any database lookup.
                for (int i = 0; i < 4; i++)
                {
                    // Handles queued clicks and repaints between meter exchanges, before the stop
                    // flag is tested.
                    Application.DoEvents();
                    if (stop)
                    {
                        return;
                    }
                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckMeterNumber.Checked)
                            {
                                CmdID = 500000;
                                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 1:
                            if (ckCountWay_ZXYG.Checked)
                            {
                                CmdID = 500063;
                                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 3:
                            if (ckCountWay_DL.Checked)
                            {
                                CmdID = 500064;
                                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 2:
                            if (ckCountWay_WG.Checked)
                            {
                                CmdID = 500065;
                                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;

                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, CmdID);
                    // If no row matches the ID, the parameter is skipped and no failure is logged
                    // after its caption.
                    DataTable t = database.GetTable(sql);
                    if (t.Rows.Count == 0)
                    {
                        continue;
                    }
                    string dataUnits = "";
                    int scaler = 0;
                    string Obis = t.Rows[0]["Obis"].ToString();
                    int cmdID = Convert.ToInt32(t.Rows[0]["CmdID"].ToString());
                    Obis = d.OBISToString(Obis);
                    // The command is ClassID, then the OBIS text from OBISToString, then
                    // Attribute, joined as strings. The table's scaler and unit are defaults that
                    // the block below may replace.
                    meterCmd = t.Rows[0]["ClassID"].ToString() + Obis + t.Rows[0]["Attribute"].ToString();
                    scaler=Convert.ToInt16(t.Rows[0]["scaler"].ToString());
                    dataUnits = t.Rows[0]["DataUnits"].ToString();

                    #region 为了获取scaler和unit而专门加的条件
                    // For ClassID 0003 or 0004 read through attribute 0200, attribute 0300 is read
                    // first. Its detail text is split on commas: the first field is the scaler,
                    // and the second is a unit code that GetDlmsUnit turns into text. If this read
                    // fails, it logs and also skips the value read.
                    if (((t.Rows[0]["ClassID"].ToString() == "0003") || (t.Rows[0]["ClassID"].ToString() == "0004")) && t.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string meterCmd1 = t.Rows[0]["ClassID"].ToString() + Obis + "0300";
                        p.MeterCmd = meterCmd1;
                        tmp = p.Read();
                        if ((tmp == "") || (tmp == null))
                        {                           
                            (main as Main_JALDERA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        tmp = d.GetDetailData_DLMS(tmp);
                        string[] tmps = tmp.Split(new char[] { ',' });
                        scaler = Convert.ToInt16(tmps[0]);
                        dataUnits = d.GetDlmsUnit(Convert.ToByte(tmps[1]));
                    }
                    #endregion

                    // The value read reuses the same Protocol session; an empty or null reply is
                    // logged as a failure and the loop moves on.
                    p.MeterCmd = meterCmd;
                    tmp = p.Read();
                    if ((tmp == "") || (tmp == null))
                    {                        
                        (main as Main_JALDERA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                    {
                        (main as Main_JALDERA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        switch (i)
                        {
                            case 0:
                                txtMeterNo.Text = d.GetDetailDataWithScalerAndUnit(cmdID, tmp, scaler, dataUnits);
                                break;
                            case 1:
                                // The selection comes from the single character at offset 3 of the
                                // raw reply, so a '1' there selects the second item. A non-digit,
                                // or a digit past the item count, throws, and the finally block
                                // still closes the port.
                                cbCountWay_ZXYG.SelectedIndex = Convert.ToInt16(tmp.Substring(3, 1));
                                break;
                            case 3:
                                cbCountWay_DL.SelectedIndex = Convert.ToInt16(tmp.Substring(3, 1));
                                break;
                            case 2:
                                // Reply digits map to list positions 0→0, 1→1, 5→2 and 7→3; any
                                // other digit leaves the current selection. The write handler
                                // applies the reverse mapping.
                                int idx = Convert.ToInt16(tmp.Substring(3, 1));
                                if (idx == 0)
                                {
                                    cbCountWay_WG.SelectedIndex = 0;
                                }
                                else if (idx == 1)
                                {
                                    cbCountWay_WG.SelectedIndex = 1;
                                }
                                else if (idx == 5)
                                {
                                    cbCountWay_WG.SelectedIndex = 2;
                                }
                                else if (idx == 7)
                                {
                                    cbCountWay_WG.SelectedIndex = 3;
                                }
                                break;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the handshake-failure return, a stop and an
                // exception, so the port is closed and the button is enabled again.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes the checked parameters and then the Operator value from sys.cfg. Settings and
        /// handshake match the read handler. This loop has seven steps in its own order: 0 meter
        /// number, 1 ZXYG, 2 DL, 3 WG, 4 address, 5 AES key, 6 meter type.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (ckAesKey.Checked)
            {
                // The key length is checked before any port setup. MaxLength 16 rules out longer
                // text, so only shorter keys stop here.
                if (txtAesKey.Text.Length != 16)
                {
                    dlg.ErrorDlg("Need16Password");
                    return;
                }
            }

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baudrate);
            p.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            p.Password = pwd;
            p.EK = null;
            p.SleeppingTime = sTime;
            p.WaittingTime = wTime;
            string result = "";

            FormatData d = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref result))
                {
                    (main as Main_JALDERA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                else
                {
                    (main as Main_JALDERA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string sql = string.Empty;
                string meterCmd = string.Empty;
                string cmdData = string.Empty;
                string tmp = string.Empty;
                for (int i = 0; i < 7; i++)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        return;
                    }
                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckMeterNumber.Checked)
                            {
                                CmdID = 500000;
                                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                                // The meter number is sent as the hex form of its characters,
                                // produced by AscToStrHex.
                                cmdData = d.AscToStrHex(txtMeterNo.Text);
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 1:
                            if (ckCountWay_ZXYG.Checked)
                            {
                                CmdID = 500063;
                                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                                // The combo position itself is sent as the value, so the first
                                // item sends "0" and the second sends "1".
                                cmdData = cbCountWay_ZXYG.SelectedIndex.ToString();
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 2:
                            if (ckCountWay_DL.Checked)
                            {
                                CmdID = 500064;
                                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                                cmdData = cbCountWay_DL.SelectedIndex.ToString();
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 3:
                            if (ckCountWay_WG.Checked)
                            {
                                CmdID = 500065;
                                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                                // Positions 0 to 3 send "0", "1", "5" and "7", the same table the
                                // read handler decodes.
                                if (cbCountWay_WG.SelectedIndex == 0)
                                {
                                    cmdData = "0";
                                }
                                else if (cbCountWay_WG.SelectedIndex == 1)
                                {
                                    cmdData = "1";
                                }
                                else if (cbCountWay_WG.SelectedIndex == 2)
                                {
                                    cmdData = "5";
                                }
                                else if (cbCountWay_WG.SelectedIndex == 3)
                                {
                                    cmdData = "7";
                                }
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 4:
                            if (cbAdd.Checked)
                            {
                                CmdID = 500020;
                                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, cbAdd.Text + "......");
                                cmdData = d.AscToStrHex(tbAdd.Text);
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 5:
                            if (ckAesKey.Checked)
                            {
                                CmdID = 512007;
                                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, ckAesKey.Text + "......");
                                cmdData = formatdata.AscToStrHex(txtAesKey.Text);
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 6:
                            if (ckMeterType.Checked)
                            {
                                CmdID = 500074;
                                (main as Main_JALDERA).WriteLogInRichedit(Color.Black, ckMeterType.Text + "......");
                                // The list is written one-based: "3P3W" at position 0 sends "1",
                                // and "3P4W CT PT" at position 5 sends "6".
                                cmdData = (cbMeterType.SelectedIndex + 1).ToString();
                            }
                            else
                            {
                                continue;
                            }
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, CmdID);
                    DataTable t = database.GetTable(sql);
                    if (t.Rows.Count == 0)
                    {
                        continue;
                    }
                    // DataType from the table tells PackDlmsFormatData how to encode cmdData, and
                    // Write_YN sets WriteOrAction for this command.
                    int dataType = Convert.ToInt16(t.Rows[0]["DataType"].ToString());
                    string Obis = t.Rows[0]["Obis"].ToString();
                    Obis = d.OBISToString(Obis);
                    meterCmd = t.Rows[0]["ClassID"].ToString() + Obis + t.Rows[0]["Attribute"].ToString();
                    p.WriteOrAction = Convert.ToInt16(t.Rows[0]["Write_YN"].ToString());
                    p.MeterCmd = meterCmd;
                    p.WriteData = formatdata.PackDlmsFormatData(cmdData, dataType);
                    // A failed write is logged and the loop goes on to the next checked parameter;
                    // nothing is retried.
                    bool isResp = p.Write();
                    if (!isResp)
                    {
                        (main as Main_JALDERA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    }
                    else
                        (main as Main_JALDERA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                // After the loop, whether or not any step ran or succeeded, the Operator string
                // from sys.cfg is written. It goes to class 0001 at OBIS 0.0.96.1.3.255, attribute
                // 0200, packed with data type 9, and WriteOrAction is set to 1.
                string operater = ini.ReadStrValue("Config", "Operator", "");
               
                p.WriteOrAction = 1;

                p.MeterCmd = "0001"+d.OBISToString("0.0.96.1.3.255")+"0200";

                p.WriteData = d.PackDlmsFormatData(d.AscToStrHex(operater), 9);
                bool isResp1 = p.Write();
            }
            finally
            {
                // As in the read handler, this runs on every exit path.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Left-pads the meter number with zeros to eight characters: "1234" becomes "00001234",
        /// text of eight or nine characters is left unchanged, and empty text becomes "00000000".
        /// </summary>
        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            txtMeterNo.Text = txtMeterNo.Text.PadLeft(8, '0');
        }

        /// <summary>
        /// Bound to gbMeterPara.Enter; the body is empty.
        /// </summary>
        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }
    }
}
