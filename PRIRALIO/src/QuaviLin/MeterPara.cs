/*
 * Reads and programs a set of basic meter parameters over DLMS through a serial link. Each button
 * handler builds its own Protocol object from sys.cfg, performs a handshake, then walks a fixed
 * list of items and acts only on those whose checkbox is ticked. For each item it looks up a
 * Command_DLMS row to build the class, OBIS and attribute command string, then reads or writes it,
 * logging progress through the owning Main_QuaviLin window. Load has to run before either handler,
 * because it fills the accumulation-mode combo boxes whose indexes the handlers read and set.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;

namespace PRIRALIO.QuaviLin
{
    public partial class MeterPara : UserControl
    {
        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Source of the Command_DLMS rows that map a numeric command ID to its class, OBIS code,
        /// attribute, scaler, unit, data type and write flag.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        private Language lang = new Language();
        /// <summary>
        /// Checked before each item in both loops; each handler resets it to false at its start, so
        /// a value from an earlier run never carries over.
        /// </summary>
        private bool stop = false;
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Used by the write handler to pack values and to convert the AES key; the handlers also
        /// create a local FormatData for their other conversions.
        /// </summary>
        private FormatData formatdata = new FormatData();

        /// <summary>
        /// Held as a plain Form and cast to Main_QuaviLin at each log call.
        /// </summary>
        private Form main;

        /// <summary>
        /// m is stored as main and cast back to Main_QuaviLin for every log line, so it must be that
        /// type. canread and canwrite only enable the buttons.
        /// </summary>
        public MeterPara(Main_QuaviLin m,bool canread,bool canwrite)
        {
            InitializeComponent();

            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the master box's state onto every visible checkbox in the group, so boxes
            // hidden in the designer (address, AES key, meter type and the others) or hidden by
            // GetLocalLanguage are never ticked this way. ckAll is itself in the group, so
            // assigning its own state changes nothing.
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
        }

        private void MeterPara_Load(object sender, EventArgs e)
        {
            // Captions and combo items are filled here rather than in the constructor, so the
            // accumulation-mode combos stay empty until the control has loaded.
            GetLocalLanguage();
        }

        //中英文
        private void GetLocalLanguage()
        {
            // Every caption comes from the language table; the DlmsCmd keys reuse the command IDs
            // the handlers send, e.g. DlmsCmd500063 labels item 500063.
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

            // These combos get their items only here. Items.Add appends, so a second call would
            // add each entry again, and SelectedIndex = 0 needs at least one item, which is why it
            // follows the adds.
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

            // The four reactive modes stand for meter values 0, 1, 5 and 7 in both handlers, not
            // for the index itself.
            cbCountWay_WG.SelectedIndex = 0;

            // cbDigiNums and cbMeterType take their items from the designer, so index 0 is valid
            // for both here.
            cbDigiNums.SelectedIndex = 0;

            lbIRE.Text = lang.GetLanguage("IRE");
            lbERE.Text = lang.GetLanguage("ERE");
            // The key is labelled write-only: the read loop has no case for it.
            ckAesKey.Text = lang.GetLanguage("AES128Key") + "(" + lang.GetLanguage("WriteOnly") + ")";
            lbPwdInfo.Text = lang.GetLanguage("Need16Password");

            cbMeterType.SelectedIndex = 0;
            ckMeterType.Text = lang.GetLanguage("DlmsCmd500074");

            //隐藏计量方式
            if(Login.bVerifyByKey)
            {
                // When login was verified by key, the three accumulation-mode rows are hidden, so
                // ckAll skips their checkboxes and the user cannot tick them for read or write.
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

        //抄表
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Settings come from sys.cfg in the startup folder, with defaults COM1, 1200 baud,
            // sleep 200 and wait 1500. A non-numeric value makes Convert throw here, before the
            // try block and before the port is set up.
            IniFiles.IniFiles ini = new IniFiles.IniFiles { IniFileName = Application.StartupPath + "\\sys.cfg" };
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol oProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);                                     //1-DL645,2-MODBUS,3-DLMS实例化对象
            oProtocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");                                 //获取配置文件中的表号
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");                               //获取配置文件中的主站地址
            string Addr = ini.ReadStrValue("Config", "MeterAddr", "");                                  //获取配置文件中的下级地址
            string pws = ini.ReadStrValue("Config", "Password", "");                                    //获取配置文件中的表密码
            oProtocol.SetCom(COM, BaudRate);                                                            //设置串口
            // Both addresses are padded to two characters: the default PriAddr "17" stays as it
            // is, a MeterAddr of "5" becomes "05" and an empty one becomes "00".
            oProtocol.SetPara(PriAddr.PadLeft(2, '0'), Addr.PadLeft(2, '0'), MeterNo);                  //设置协议栈地址
            oProtocol.Password = pws;
            oProtocol.EK = null;

            oProtocol.SleeppingTime = sleeptime;                                                        //设置每条指令发送完，休眠时间
            oProtocol.WaittingTime = waittime;                                                          //设置发送指令后，接受延时时间

            string CheckResult = "";
            FormatData format = new FormatData();
            // The finally block resets the meter link, closes the port and re-enables the button
            // on every exit, including handshake failure, the stop check and exceptions.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Nothing is read unless the handshake succeeds; on failure CheckResult serves as
                // the language key for the error dialog.
                if (!oProtocol.ShakingHand(ref CheckResult))                                                    //前置握手
                {
                    (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + oProtocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(CheckResult));
                    return;
                }
                (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string str1 = string.Empty;

                // Items run in j order 0, 1, 2, 3, but case 2 reads the reactive mode (500065) and
                // case 3 the energy mode (500064). The meter therefore sees meter number,
                // active-import mode, reactive mode, then energy mode.
                for (int j = 0; j < 4; j++)
                {
                    // DoEvents lets the UI process input between items, and the stop flag is
                    // checked only at this point.
                    Application.DoEvents();
                    if (stop)
                        return;

                    int commandid = 0;

                    switch (j)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked)
                                continue;
                            commandid = 500000;
                            (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked)
                                continue;
                            commandid = 500063;
                            (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            break;
                        case 3:
                            if (!ckCountWay_DL.Checked)
                                continue;
                            commandid = 500064;
                            (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            break;
                        case 2:
                            if (!ckCountWay_WG.Checked)
                                continue;
                            commandid = 500065;
                            (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            break;
                    }

                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, commandid);
                    DataTable tabCmd = database.GetTable(sql);
                    // An item with no Command_DLMS row is skipped after its progress text has been
                    // logged, so that line gets no success or failure mark.
                    if (tabCmd.Rows.Count == 0)
                        continue;

                    string unit = "";
                    int scaler = 0;
                    sql = tabCmd.Rows[0]["Obis"].ToString();
                    int cmdid = Convert.ToInt32(tabCmd.Rows[0]["CmdID"].ToString());
                    sql = format.OBISToString(sql);
                    // The command string is ClassID, the converted OBIS and Attribute run
                    // together. sql is reused in turn for the query, the OBIS text and the meter's
                    // reply.
                    str1 = tabCmd.Rows[0]["ClassID"].ToString() + sql + tabCmd.Rows[0]["Attribute"].ToString();

                    scaler = Convert.ToInt16(tabCmd.Rows[0]["scaler"].ToString());
                    unit = tabCmd.Rows[0]["DataUnits"].ToString();

                    string classid = tabCmd.Rows[0]["ClassID"].ToString();

                    // For a class 3 or 4 object read at attribute 0200, attribute 0300 (scaler and
                    // unit) is read first and replaces the table's scaler and unit. The parsed
                    // reply is split on a comma: the first field is the scaler and the second is
                    // the unit code.
                    if ((classid == "0003" || classid == "0004") && tabCmd.Rows[0]["Attribute"].ToString().Equals("0200"))
                    {
                        string cm = tabCmd.Rows[0]["ClassID"].ToString() + sql + "0300";
                        oProtocol.MeterCmd = cm;
                        sql = oProtocol.Read();
                        if (sql == "" || sql == null)
                        {
                            (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + oProtocol.ReturnErrorInfo + ")\r");
                            // A failed scaler read skips the item entirely, without reading its
                            // value.
                            continue;
                        }
                        sql = format.GetDetailData_DLMS(sql);
                        string[] str = sql.Split(',');
                        scaler = Convert.ToInt16(str[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(str[1]));
                    }

                    oProtocol.MeterCmd = str1;
                    sql = oProtocol.Read();
                    // An empty or null reply counts as failure: the item is logged in red and the
                    // loop moves on, so one failed item does not stop the others.
                    if (sql == "" || sql == null)
                    {
                        (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + oProtocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    switch (j)
                    {
                        case 0:
                            // Only the meter number uses scaler and unit. The mode items take the
                            // single character at index 3 of the reply as their value, e.g. a
                            // reply whose fourth character is '1' selects index 1.
                            txtMeterNo.Text = format.GetDetailDataWithScalerAndUnit(cmdid, sql, scaler, unit);
                            break;
                        case 1:
                            cbCountWay_ZXYG.SelectedIndex = Convert.ToInt16(sql.Substring(3, 1));
                            break;
                        case 3:
                            cbCountWay_DL.SelectedIndex = Convert.ToInt16(sql.Substring(3, 1));
                            break;
                        case 2:
                            // The reactive value maps back to an index as 0 to 0, 1 to 1, 5 to 2
                            // and 7 to 3; any other value leaves the current selection unchanged.
                            int val = Convert.ToInt16(sql.Substring(3, 1));
                            if (val == 0)
                                cbCountWay_WG.SelectedIndex = 0;
                            else if (val == 1)
                                cbCountWay_WG.SelectedIndex = 1;
                            else if (val == 5)
                                cbCountWay_WG.SelectedIndex = 2;
                            else if (val == 7)
                                cbCountWay_WG.SelectedIndex = 3;
                            break;
                    }
                }
            }
            finally
            {
                oProtocol.ResetMeter();
                oProtocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        //编程
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (ckAesKey.Checked)
            {
                // The length check runs before any port setup, so a ticked key must be exactly 16
                // characters; the box caps typed input at 16.
                if (txtAesKey.Text.Length != 16)
                {
                    dlg.ErrorDlg("Need16Password");
                    return;
                }
            }

            IniFiles.IniFiles ini = new IniFiles.IniFiles { IniFileName = Application.StartupPath + "\\sys.cfg" };
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol oProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);                                     //1-DL645,2-MODBUS,3-DLMS实例化对象
            oProtocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");                                 //获取配置文件中的表号
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");                               //获取配置文件中的主站地址
            string Addr = ini.ReadStrValue("Config", "MeterAddr", "");                                  //获取配置文件中的下级地址
            string pws = ini.ReadStrValue("Config", "Password", "");                                    //获取配置文件中的表密码
            oProtocol.SetCom(COM, BaudRate);                                                            //设置串口
            oProtocol.SetPara(PriAddr.PadLeft(2, '0'), Addr.PadLeft(2, '0'), MeterNo);                  //设置协议栈地址
            oProtocol.Password = pws;
            oProtocol.EK = null;

            oProtocol.SleeppingTime = sleeptime;
            oProtocol.WaittingTime = waittime;

            string CheckResult = "";
            FormatData format = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!oProtocol.ShakingHand(ref CheckResult))
                {
                    (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + oProtocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(CheckResult));
                    return;
                }
                (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string str = string.Empty;
                string str1 = string.Empty;
                string str2 = string.Empty;
                // Up to seven items are written in the order meter number, active-import mode,
                // energy mode, reactive mode, address, AES key and meter type. str2 holds the
                // value text that PackDlmsFormatData encodes with the row's DataType.
                for (int j = 0; j < 7; j++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    int commandid = 0;

                    switch (j)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked)
                                continue;
                            commandid = 500000;
                            (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            // Meter number and address are sent as the hex of their ASCII text, so
                            // a padded "00001234" becomes eight bytes.
                            str2 = format.AscToStrHex(txtMeterNo.Text);
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked)
                                continue;
                            commandid = 500063;
                            (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            str2 = cbCountWay_ZXYG.SelectedIndex.ToString();
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked)
                                continue;
                            commandid = 500064;
                            (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            str2 = cbCountWay_DL.SelectedIndex.ToString();
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked)
                                continue;
                            commandid = 500065;
                            (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            // This is the read mapping run backwards: indexes 0, 1, 2 and 3 send
                            // "0", "1", "5" and "7".
                            if (cbCountWay_WG.SelectedIndex == 0)
                                str2 = "0";
                            else if (cbCountWay_WG.SelectedIndex == 1)
                                str2 = "1";
                            else if (cbCountWay_WG.SelectedIndex == 2)
                                str2 = "5";
                            else if (cbCountWay_WG.SelectedIndex == 3)
                                str2 = "7";
                            break;
                        case 4:
                            if (!cbAdd.Checked)
                                continue;
                            commandid = 500020;
                            (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, cbAdd.Text + "......");
                            str2 = format.AscToStrHex(tbAdd.Text);
                            break;
                        case 5:
                            if (!ckAesKey.Checked)
                                continue;
                            commandid = 512007;
                            (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, ckAesKey.Text + "......");
                            str2 = formatdata.AscToStrHex(txtAesKey.Text);
                            break;
                        case 6:
                            if (!ckMeterType.Checked)
                                continue;
                            commandid = 500074;
                            (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, ckMeterType.Text + "......");
                            // The meter type is written as index plus one, so "3P3W" sends 1 and
                            // "3P4W CT PT" sends 6.
                            str2 = (cbMeterType.SelectedIndex + 1).ToString();
                            break;
                    }

                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, commandid);
                    DataTable tabCmd = database.GetTable(sql);
                    if (tabCmd.Rows.Count == 0)
                        continue;

                    int DataType = Convert.ToInt16(tabCmd.Rows[0]["DataType"].ToString());
                    sql = tabCmd.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    str1 = tabCmd.Rows[0]["ClassID"].ToString() + sql + tabCmd.Rows[0]["Attribute"].ToString();
                    // Write_YN from the row sets WriteOrAction for this item; the operator write
                    // after the loop forces it to 1.
                    oProtocol.WriteOrAction = Convert.ToInt16(tabCmd.Rows[0]["Write_YN"].ToString());

                    oProtocol.MeterCmd = str1;
                    oProtocol.WriteData = formatdata.PackDlmsFormatData(str2, DataType);
                    // A failed write is logged and skipped, and the later items are still
                    // attempted.
                    if (!oProtocol.Write())
                    {
                        (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + oProtocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    (main as PRIRALIO.QuaviLin.Main_QuaviLin).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // After the ticked items, the Operator name from sys.cfg is written as ASCII hex
                // with data type 9 to class 0001, OBIS 0.0.96.1.3.255, attribute 0200. This runs
                // even when no item was ticked, but not after a failed handshake or a stop.
                string wr = ini.ReadStrValue("Config", "Operator", "");
                oProtocol.WriteOrAction = 1;
                oProtocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                oProtocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(wr),9);
                bool rr = oProtocol.Write();

            }
            finally
            {
                oProtocol.ResetMeter();
                oProtocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            // Pads the number with leading zeros to eight characters when the box loses focus,
            // e.g. "1234" becomes "00001234". Text already eight to ten characters long is left as
            // is, and an empty box becomes "00000000".
            txtMeterNo.Text = txtMeterNo.Text.PadLeft(8, '0');
        }

        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }
    }
}
