/*
 * Reads and writes a meter's HDLC link parameters over a serial port, and can export the pending
 * writes to a configuration file. Each checkbox in the parameter group selects one item. Read,
 * write and export walk the same nine indices, map each checked item to a command ID, and look
 * that ID up in the Command_DLMS table to get class, OBIS code, attribute and data type. Read and
 * write both load port and meter settings from sys.cfg, handshake first, then exchange one command
 * per item, and reset the meter and close the port in a finally block. Progress is logged through
 * the owning Main_BN90001 window.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using IniFiles;
using Database;
using Protocol;

namespace PRIRALIO.BRADENOR
{
    public partial class OpticalHDLCSetup : UserControl
    {
        /// <summary>
        /// Owning window, stored as Form and cast back to Main_BN90001 at every log call; the
        /// constructor's parameter type is what makes those casts succeed.
        /// </summary>
        Form main;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Source of every command definition; all three handlers query its Command_DLMS table by
        /// CmdID.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Used by the write handler to pack outgoing values; the read and export handlers create
        /// their own local FormatData.
        /// </summary>
        FormatData formatdata = new FormatData();



        /// <summary>
        /// canread and canwrite only set the initial enabled state of the two buttons; the read and
        /// write handlers set their own button back to enabled in finally when they end.
        /// </summary>
        public OpticalHDLCSetup(Main_BN90001 m, bool canread, bool canwrite)
        {
            InitializeComponent();

            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Runs from the Load handler, after InitializeComponent, so the combo boxes already hold
        /// their designer items when the default indexes are set. The checkbox text keys reuse the
        /// command IDs the read loop sends for that checkbox, e.g. cbSpeed uses key SpodesCmd500300
        /// and command 500300.
        /// </summary>
        private void GetLocalLanguage()//初始化界面语言
        {
            this.Text = lang.GetLanguage("OpticalHDLCSetup");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            ckOpticalHDLCSetup.Text = lang.GetLanguage("OpticalHDLCSetup");
            // Index 5 is "9600" in the designer's speed list and index 1 is "one connection
            // accepted"; a successful read overwrites both with the meter's values.
            cmbSpeed.SelectedIndex = 5;
            cmbConnection.SelectedIndex = 1;

            cbSpeed.Text = lang.GetLanguage("SpodesCmd500300");
            cbSizeTransmit.Text = lang.GetLanguage("SpodesCmd500301");
            cbSizeReceive.Text = lang.GetLanguage("SpodesCmd500302");
            cbMaxTransmit.Text = lang.GetLanguage("SpodesCmd500303");
            cbMaxReceive.Text = lang.GetLanguage("SpodesCmd500304");
            cbInterTimeOut.Text = lang.GetLanguage("SpodesCmd500305");
            cbInactivityTimeOut.Text = lang.GetLanguage("SpodesCmd500306");
            cbDeviceAddr.Text = lang.GetLanguage("SpodesCmd500307");
            cbNumConn.Text = lang.GetLanguage("SpodesCmd400007");
        }

        private void OpticalHDLCSetup_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Tested at the top of each loop pass in read, write and export so a pass can leave early;
        /// both meter handlers clear it before they start.
        /// </summary>
        private bool stop = false;//按下停止键：true
        //抄表
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //读取串口设置
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            // Settings come from sys.cfg in the application's startup folder; any missing key
            // falls back to the third argument, e.g. COM1 at 1200 baud.
            ifile.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";

            string com = ifile.ReadStrValue("COM", "COM", "COM1");//串口
            // Convert.ToInt32 throws on non-numeric ini text, and this runs before the try block,
            // so in that case the cursor and button are never touched.
            int baud = Convert.ToInt32(ifile.ReadStrValue("COM", "BaudRate", "1200"));//波特率
            int sleepping = Convert.ToInt32(ifile.ReadStrValue("COM", "SleeppingTime", "200"));//收发之间等待时间
            int wait = Convert.ToInt32(ifile.ReadStrValue("COM", "WaittingTime", "1500"));//串口等待时间
            UInt32 loops = Convert.ToUInt32(ifile.ReadStrValue("Config", "LoopNums", "1"));//循环次数

            stop = false;

            //初始化协议
            Protocol.Protocol iec1107 = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.SPODES);

            // Parsed with Convert.ToBoolean, so the ini value has to read True or False, in any
            // letter case.
            iec1107.RS485 = Convert.ToBoolean(ifile.ReadStrValue("COM", "RS485", "False"));//RS485
            string mno = ifile.ReadStrValue("Config", "MeterNo", "");
            string prial = ifile.ReadStrValue("Config", "PriAddr", "17");
            string mal = ifile.ReadStrValue("Config", "MeterAddr", "");
            string pass = ifile.ReadStrValue("Config", "Password", "");
            iec1107.SetCom(com, baud);
            // Both addresses are left-padded to two characters, e.g. a PriAddr of "7" becomes
            // "07", the default "17" passes unchanged, and an empty MeterAddr becomes "00".
            iec1107.SetPara(prial.PadLeft(2, '0'), mal.PadLeft(2, '0'), mno);
            iec1107.Password = pass;
            iec1107.EK = null;
            iec1107.SleeppingTime = sleepping;
            iec1107.WaittingTime = wait;

            string ret_msg = "";//友好信息
            FormatData fd = new FormatData();


            try
            {
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                //抄表前先通讯预备
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");//写日志
                // On handshake failure the method logs, shows the translated message and returns;
                // the finally block still resets the meter and closes the port.
                if (!iec1107.ShakingHand(ref ret_msg))//握手命令
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + iec1107.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret_msg));
                    return;
                }
                else
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");//写日志
                }

                //检查命令
                string sql = string.Empty;
                string clas = string.Empty;
                // One pass per parameter checkbox, in the order of command IDs 500300 to 500307
                // and then 400007; an unchecked item is skipped with continue before any command
                // is sent.
                for (int i = 0; i < 9; i++)
                {
                    // Processes pending window messages between the blocking serial exchanges so
                    // the form keeps repainting.
                    Application.DoEvents();

                    if (stop) return;

                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!cbSpeed.Checked) continue;
                            cmdid = 500300;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbSpeed.Text + "......");//写日志
                            break;
                        case 1:
                            if (!cbSizeTransmit.Checked) continue;
                            cmdid = 500301;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbSizeTransmit.Text + "......");//写日志
                            break;
                        case 2:
                            if (!cbSizeReceive.Checked) continue;
                            cmdid = 500302;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbSizeReceive.Text + "......");//写日志
                            break;
                        case 3:
                            if (!cbMaxTransmit.Checked) continue;
                            cmdid = 500303;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbMaxTransmit.Text + "......");//写日志
                            break;
                        case 4:
                            if (!cbMaxReceive.Checked) continue;
                            cmdid = 500304;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbMaxReceive.Text + "......");//写日志
                            break;
                        case 5:
                            if (!cbInterTimeOut.Checked) continue;
                            cmdid = 500305;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbInterTimeOut.Text + "......");//写日志
                            break;
                        case 6:
                            if (!cbInactivityTimeOut.Checked) continue;
                            cmdid = 500306;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbInactivityTimeOut.Text + "......");//写日志
                            break;
                        case 7:
                            if (!cbDeviceAddr.Checked) continue;
                            cmdid = 500307;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbDeviceAddr.Text + "......");//写日志
                            break;
                        case 8:
                            if (!cbNumConn.Checked) continue;
                            cmdid = 400007;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbNumConn.Text + "......");//写日志
                            break;
                        default:
                            break;
                    }

                    // The command ID selects the definition row; if none exists the item is
                    // skipped without logging a result, and only the first row is ever used.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }

                    string scaler_units = "";
                    int scaler = 0;
                    sql = dt.Rows[0]["Obis"].ToString();
                    int cmdId = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    sql = fd.OBISToString(sql);
                    // The meter command is the text concatenation of ClassID, the OBIS code as
                    // converted by OBISToString, and Attribute; write and export build the same
                    // string.
                    clas = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    scaler_units = dt.Rows[0]["DataUnits"].ToString();
                    string classId = dt.Rows[0]["ClassID"].ToString();

                    iec1107.MeterCmd = clas;

                    {
                        sql = iec1107.Read();
                        // An empty or null reply counts as failure and leaves the matching control
                        // unchanged.
                        if (sql == "" || sql == null)
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + iec1107.ReturnErrorInfo + ")\r");//写日志
                        }
                        else
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");//写日志
                            // The first two characters of the reply are dropped and the rest is
                            // parsed as hexadecimal, e.g. "XX0078" gives 120. A reply shorter than
                            // two characters or with non-hex digits throws and ends the whole
                            // read, with finally still closing the port.
                            int value = Convert.ToInt32(sql.Substring(2), 16);
                            switch (i)
                            {
                                case 0:
                                    // For both combo boxes the parsed number is used directly as
                                    // the item index, e.g. 5 selects 9600 on cmbSpeed; the numeric
                                    // boxes instead go through SetNudValue, which enforces their
                                    // range.
                                    cmbSpeed.SelectedIndex = Convert.ToInt32(sql.Substring(2), 16);
                                    break;
                                case 1:
                                    SetNudValue(nudTransmit, value);
                                    break;
                                case 2:
                                    SetNudValue(nudReceive, value);
                                    break;
                                case 3:
                                    SetNudValue(nudMaxTransmit, value);
                                    break;
                                case 4:
                                    SetNudValue(nudMaxReceive, value);
                                    break;
                                case 5:
                                    SetNudValue(nudInterTimeOut, value);
                                    break;
                                case 6:
                                    SetNudValue(nudInactivityTimeOut, value);
                                    break;
                                case 7:
                                    SetNudValue(nudDeviceAddr, value);
                                    break;
                                case 8:
                                    cmbConnection.SelectedIndex = Convert.ToInt32(sql.Substring(2), 16);
                                    break;
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the handshake-failure return and exceptions, so
                // the port is released and the cursor and button restored.
                iec1107.ResetMeter();
                iec1107.CloseCom();

                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Clamps instead of rejecting: a value outside the control's range sets it to Minimum and
        /// logs a warning, e.g. a device address of 5 read into nudDeviceAddr (range 16 to 65535)
        /// shows 16. Any exception from the assignment is logged, so it never reaches the read
        /// loop.
        /// </summary>
        private void SetNudValue(NumericUpDown nud, decimal d)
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
            catch (Exception ex)
            {
                ((Main_BN90001)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
        }

        //编程
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //读取串口设置
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            // Port and meter setup repeats the read handler step for step, so both handlers
            // address and time the meter identically.
            ifile.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";

            string com = ifile.ReadStrValue("COM", "COM", "COM1");//串口
            int baud = Convert.ToInt32(ifile.ReadStrValue("COM", "BaudRate", "1200"));//波特率
            int sleepping = Convert.ToInt32(ifile.ReadStrValue("COM", "SleeppingTime", "200"));//收发之间等待时间
            int wait = Convert.ToInt32(ifile.ReadStrValue("COM", "WaittingTime", "1500"));//串口等待时间
            UInt32 loops = Convert.ToUInt32(ifile.ReadStrValue("Config", "LoopNums", "1"));//循环次数

            stop = false;

            //初始化协议
            Protocol.Protocol iec1107 = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.SPODES);

            iec1107.RS485 = Convert.ToBoolean(ifile.ReadStrValue("COM", "RS485", "False"));//RS485
            string mno = ifile.ReadStrValue("Config", "MeterNo", "");
            string prial = ifile.ReadStrValue("Config", "PriAddr", "17");
            string mal = ifile.ReadStrValue("Config", "MeterAddr", "");
            string pass = ifile.ReadStrValue("Config", "Password", "");
            iec1107.SetCom(com, baud);
            iec1107.SetPara(prial.PadLeft(2, '0'), mal.PadLeft(2, '0'), mno);
            iec1107.Password = pass;
            iec1107.EK = null;
            iec1107.SleeppingTime = sleepping;
            iec1107.WaittingTime = wait;

            string ret_msg = "";//友好信息
            FormatData fd = new FormatData();


            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;

                //抄表前先通讯预备
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");//写日志
                if (!iec1107.ShakingHand(ref ret_msg))//握手命令
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + iec1107.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret_msg));
                    return;
                }
                else
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");//写日志
                }

                //检查命令
                string sql = string.Empty;
                string clas = string.Empty;
                string send_value = string.Empty;
                
                // Only indices 5, 6 and 8 (inter-octet timeout, inactivity timeout, number of
                // connections) pick a command and a value here; any other index leaves cmdid at 0
                // and goes on only if Command_DLMS holds a row with that ID.
                for (int i = 0; i < 9; i++)
                {
                    Application.DoEvents();

                    if (stop) return;

                    int cmdid = 0;
                    switch (i)
                    {
                        case 5:
                            if (!cbInterTimeOut.Checked) continue;
                            cmdid = 500305;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbInterTimeOut.Text + "......");//写日志
                            // The NumericUpDown value is sent as decimal text, e.g. "25"; the
                            // packing below turns it into the wire format.
                            send_value = nudInterTimeOut.Value.ToString();
                            break;
                        case 6:
                            if (!cbInactivityTimeOut.Checked) continue;
                            cmdid = 500306;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbInactivityTimeOut.Text + "......");//写日志
                            send_value = nudInactivityTimeOut.Value.ToString();
                            break;
                        case 8:
                            if (!cbNumConn.Checked) continue;
                            cmdid = 400007;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, cbNumConn.Text + "......");//写日志
                            // The connection count is sent as the combo index, so "no connection
                            // accepted" sends 0 and "one connection accepted" sends 1.
                            send_value = cmbConnection.SelectedIndex.ToString() ;
                            break;
                        default:
                            break;
                    }

                    //按照特殊约定顺序写寄存器
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);

                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }

                    // DataType from the row decides how PackDlmsFormatData encodes the text value,
                    // and Write_YN decides WriteOrAction for the request.
                    int sendtype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());//需要发送的数据类型
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = fd.OBISToString(sql);
                    clas = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    iec1107.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    iec1107.MeterCmd = clas;

                    iec1107.WriteData = formatdata.PackDlmsFormatData(send_value, sendtype);

                    {
                        // Each item's result is only logged; a failed write does not stop the
                        // later items.
                        if (iec1107.Write())
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");//写日志
                        }
                        else
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + iec1107.ReturnErrorInfo + ")\r");//写日志
                        }

                    }
                }

                //握手终止第二阶段
                string opcod = ifile.ReadStrValue("Config", "Operator", "");
                // Final step after the loop: the Operator name from sys.cfg is converted from
                // ASCII to hex text and packed as DLMS type 9 (octet string), then written to
                // object 0.0.96.1.3.255 with class text "0001" and attribute text "0200". It runs
                // whatever the item results were, and is skipped only when a pass returns early on
                // stop.
                iec1107.WriteOrAction = 1;
                iec1107.MeterCmd = "0001" + fd.OBISToString("0.0.96.1.3.255") + "0200";
                iec1107.WriteData = fd.PackDlmsFormatData(fd.AscToStrHex(opcod), 9);//操作者
                iec1107.Write();
            }
            finally
            {
                iec1107.ResetMeter();
                iec1107.CloseCom();

                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Builds the same commands a write would send without opening the port: a header line of
        /// "#" plus the panel text, then one "#*" + command + "*" + packed value line per selected
        /// item, all handed to CfgFile.Save. The designer creates this button hidden.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData fd = new FormatData();

            try
            {
                Cursor = Cursors.WaitCursor;

                ArrayList ccfg = new ArrayList();

                string sql = string.Empty;
                string ser = string.Empty;
                string ck = string.Empty;
                
                ccfg.Add("#" + this.Text);

                // The same items and values as btnWriteMeter_Click, so the exported entries carry
                // the payload a write would send.
                for (int i = 0; i < 9; i++)
                {
                    Application.DoEvents();

                    // Returning here leaves through finally, which only restores the cursor, so
                    // nothing is saved.
                    if (stop) return;

                    int cmdid = 0;
                    switch (i)
                    {
                        case 5:
                            if (!cbInterTimeOut.Checked) continue;
                            cmdid = 500305;
                            ck = nudInterTimeOut.Value.ToString();
                            break;
                        case 6:
                            if (!cbInactivityTimeOut.Checked) continue;
                            cmdid = 500306;
                            ck = nudInactivityTimeOut.Value.ToString();
                            break;
                        case 8:
                            if (!cbNumConn.Checked) continue;
                            cmdid = 400007;
                            ck = cmbConnection.SelectedIndex.ToString();
                            break;
                        default:
                            break;
                    }

                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);

                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }


                    int sendtype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());//需要发送的数据类型
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = fd.OBISToString(sql);
                    ser = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // ck is replaced by its packed form, so the saved line carries the DLMS
                    // encoding of, e.g., "25" chosen by the row's DataType, not the plain number.
                    ck = fd.PackDlmsFormatData(ck, sendtype);

                    ccfg.Add("#*" + ser + "*" + ck);
                }


                CfgFile cf = new CfgFile();
                cf.Save(ccfg);

            }
            finally
            {

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Master checkbox: copies its own state to every visible checkbox in the group, which
        /// includes itself; assigning its own current value changes nothing and raises no further
        /// event. Visible is read at event time, so checkboxes are skipped while the group is not
        /// yet shown.
        /// </summary>
        private void CkOpticalHDLCSetup_CheckedChanged(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.Control ctl in gbMeterPara.Controls)
            {
                System.Windows.Forms.CheckBox ckctl = ctl as System.Windows.Forms.CheckBox;
                if (ckctl != null && ckctl.Visible) ckctl.Checked = ckOpticalHDLCSetup.Checked;
            }
        }
    }
}
