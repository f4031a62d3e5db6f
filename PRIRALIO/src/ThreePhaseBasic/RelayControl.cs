/*
 * Reads, writes and exports the relay settings of a three-phase meter over DLMS. Each read or
 * write click builds a Protocol from sys.cfg and handshakes once. It then walks a fixed index loop
 * in which each index maps to one command id. For every ticked item it looks up the Command_DLMS
 * row to get ClassID, OBIS, Attribute, scaler, unit and data type, and builds the request as
 * ClassID + converted OBIS + Attribute. Results go to the host log and to the text boxes or the
 * mode list, and a finally block always resets the meter and closes the port. Export reuses the
 * write mapping but saves text lines instead of sending them.
 */
#region Using Directives

using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace PRIRALIO.ThreePhaseBasic
{
    /// <summary>
    /// 三相表继电器控制
    /// </summary>
    public class RelayControl : System.Windows.Forms.UserControl
    {
        #region Private Variable

        /// <summary>
        /// This is the host window. Every progress and result line goes to its log through
        /// WriteLogInRichedit.
        /// </summary>
        private Main_ThreePhaseBasic main;
        /// <summary>
        /// Supplies every label and log string. The keys "DlmsCmd" + command id serve both as
        /// checkbox labels and as log text, so one key change affects both places.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// The write handler uses this shared formatter for packing data and for the operator
        /// stamp. The read and export handlers create their own local FormatData instead.
        /// </summary>
        private FormatData format = new FormatData();
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Button btnWriteMeter;
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Read and write clear this flag at the start of each run and check it once per loop pass,
        /// after DoEvents. Export checks it without clearing it first.
        /// </summary>
        private bool stop = false;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;

        private System.Windows.Forms.CheckBox ckRelayCurrentState;
        /// <summary>
        /// Only read index 0 fills this box. The designer makes it read-only, so its text reflects
        /// the last successful read only.
        /// </summary>
        private System.Windows.Forms.TextBox txtRelayCurrentState;
        /// <summary>
        /// Filled with seven items in GetLocalLanguage. An item's position is the mode number
        /// exchanged with the meter, so reordering the items changes the values read and written.
        /// </summary>
        private System.Windows.Forms.ComboBox cbRelayMode;
        private System.Windows.Forms.CheckBox ckRelayMode;
        private System.Windows.Forms.TextBox txtRelayControlState;
        private System.Windows.Forms.CheckBox ckRelayControlState;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ckRelayAction;
        /// <summary>
        /// This button and rbConnect choose between command ids 500078 and 500079 for the relay
        /// action. Load checks rbConnect, so one of the two is always selected.
        /// </summary>
        private System.Windows.Forms.RadioButton rbDisConnect;
        private System.Windows.Forms.RadioButton rbConnect;

        private System.Windows.Forms.Button btnExportCfg;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Every meter command comes from a Command_DLMS row, looked up by its CmdID.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        #endregion

        //构造函数
        public RelayControl(Main_ThreePhaseBasic m, bool canread, bool canwrite)
        {

            // The permission flags are applied after InitializeComponent, which creates the
            // buttons. Export is not gated by either flag.
            InitializeComponent();
            // Stored with its concrete type so WriteLogInRichedit can be called without a cast.
            main = m;
            // Only these two buttons depend on the flags. Each handler sets its own button back to
            // true in its finally, whatever flag was passed here.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        #region Form Method

        /// <summary>
        /// 获取本地语言
        /// </summary>
        private void GetLocalLanguage()
        {
            
            //标题
            this.Text = lang.GetLanguage("RelayControl");

            // The select-all box reuses the title key, so it shows the same text as the control's
            // title.
            ckAll.Text = lang.GetLanguage("RelayControl");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");


            // The two state items are marked read-only, and the read loop is the only code that
            // checks them. Write and export never look at them.
            ckRelayCurrentState.Text = lang.GetLanguage("DlmsCmd500075")+"("+lang.GetLanguage("ReadOnly")+")";
            ckRelayControlState.Text = lang.GetLanguage("DlmsCmd500076") + "(" + lang.GetLanguage("ReadOnly") + ")";
            ckRelayMode.Text = lang.GetLanguage("DlmsCmd500077");
            rbConnect.Text = lang.GetLanguage("DlmsCmd500079");
            rbDisConnect.Text = lang.GetLanguage("DlmsCmd500078");
            // The relay action is marked write-only because no read index checks ckRelayAction.
            ckRelayAction.Text = lang.GetLanguage("OperaterRelay")+"("+lang.GetLanguage("WriteOnly") + ")";

            // The seven entries come from the language keys RelayMode0 to RelayMode6. Their
            // positions matter because read and write map indexes to mode values.
            for (int i = 0; i < 7; i++)
                cbRelayMode.Items.Add(lang.GetLanguage("RelayMode" + i));
            // This gives the mode write a defined value before any read.
            cbRelayMode.SelectedIndex =0;
        }

        /// <summary>
        /// The designer wires this handler to the control's Load event, so the labels and combo
        /// items are set once, when the control first loads.
        /// </summary>
        private void BillingParameter_Load(object sender, System.EventArgs e)
        {
            // GetLocalLanguage appends combo items rather than replacing them, so calling it a
            // second time would give 14 items.
            GetLocalLanguage();
            // Defaulting to connect means the relay action always has one radio button chosen.
            rbConnect.Checked = true;
        }

        /// <summary>
        /// Select-all changes the two state reads and the relay action, but it leaves ckRelayMode
        /// as it is.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, System.EventArgs e)
        {
            // Changing these three Checked values fires no other handler in this control. Only
            // ckAll has a CheckedChanged handler.
            ckRelayCurrentState.Checked = ckAll.Checked;
            ckRelayControlState.Checked = ckAll.Checked;
            ckRelayAction.Checked = ckAll.Checked;
        }
        #endregion

        #region Read And Write Meter
        //read meter
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            #region Initial

            IniFiles.IniFiles Ini = new IniFiles.IniFiles();
            // Port settings come from sys.cfg next to the executable. The defaults are COM1, 1200
            // baud, 200 and 1500. A non-numeric entry makes Convert throw before the port is
            // opened.
            Ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comName = Ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(Ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(Ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(Ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNum = Convert.ToUInt32(Ini.ReadStrValue("Config", "LoopNums", "1"));

            // stop is cleared at the start of each run, so a previous stop does not cancel this
            // one.
            stop = false;
            //Initial Protocol
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts "True" or "False" in any case. Any other text throws here,
            // before the try, so the finally does not run.
            p.RS485 = Convert.ToBoolean(Ini.ReadStrValue("COM", "RS485", "False"));

            string strMeterNo = Ini.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = Ini.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = Ini.ReadStrValue("Config", "MeterAddr", "");
            string passWord = Ini.ReadStrValue("Config", "Password", "");

            // The port is set before SetPara and the other settings, and it is closed in the
            // finally through CloseCom.
            p.SetCom(comName, baudRate);
            // Addresses are padded to at least two digits: "7" becomes "07", "17" stays the same,
            // and an empty MeterAddr becomes "00".
            p.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            p.Password = passWord;
            p.EK = null;
            p.SleeppingTime = sleeppingTime;
            p.WaittingTime = waittingTime;

            string strError = "";

            // Converts OBIS codes, parses replies and turns unit codes into text for this read
            // only.
            FormatData formatdata = new FormatData();

            #endregion

            // Code above this line is outside the try. An exception there skips the finally, so
            // the cursor and button are never changed in that case.
            try
            {
                // Disabling the button blocks a second click while DoEvents runs inside the loop.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                #region Shake Hand
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref strError))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    // This returns inside the try, so the finally still resets the meter and
                    // closes the port.
                    dlg.ErrorDlg(lang.GetLanguage(strError));
                    return;
                }
                else
                {
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                #endregion

                #region Test Protocol
                string strCommand = string.Empty;
                string strMeterCmd = string.Empty;             
                // There are three fixed passes: 0 reads the current state (500075), 1 the control
                // state (500076) and 2 the mode (500077).
                for (int i = 0; i < 3; i++)
                {
                    Application.DoEvents();
                    // DoEvents lets the UI handle clicks during the exchange. Returning here still
                    // goes through the finally below.
                    if (stop) return;

                    //读取数据
                    int cmdid = 0;
                    // The loop index fixes which command each pass reads. Unticked items continue
                    // before the database query runs.
                    switch (i)
                    {
                        case (0):
                            if (!ckRelayCurrentState.Checked) continue;
                            cmdid = 500075;
                            main.WriteLogInRichedit(Color.Black, ckRelayCurrentState.Text + "......");
                            break;
                        case (1):
                            if (!ckRelayControlState.Checked) continue;
                            cmdid = 500076;
                            main.WriteLogInRichedit(Color.Black, ckRelayControlState.Text + "......");
                            break;
                        case (2):
                            if (!ckRelayMode.Checked) continue;
                            cmdid = 500077;
                            main.WriteLogInRichedit(Color.Black, ckRelayMode.Text + "......");
                            break;
                    }

                    // cmdid is an int fixed by the switch, so only the listed command ids are ever
                    // queried.
                    strCommand = "Select * From Command_DLMS Where CmdID={0}";
                    // cmdid is formatted as an integer. For example, pass 0 gives "Select * From
                    // Command_DLMS Where CmdID=500075".
                    strCommand = string.Format(strCommand, cmdid);
                    DataTable dt = database.GetTable(strCommand);

                    // A cmdid with no row is skipped without a Success or Failure entry, so its
                    // "......" log line stays open.
                    if (dt.Rows.Count == 0)
                    {
                    }
                    else
                    {
                        string unit = "";
                        int scaler = 0;
                        
                        // strCommand is reused several times: first for the stored OBIS, then its
                        // converted form, and later for the raw reply from the meter.
                        strCommand = dt.Rows[0]["Obis"].ToString();
                        // The command id goes to the formatter with the reply so it can choose how
                        // to render that value.
                        int id= Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                        strCommand = formatdata.OBISToString(strCommand);
                        //电表指令
                        strMeterCmd = dt.Rows[0]["ClassID"].ToString() + strCommand + dt.Rows[0]["Attribute"].ToString();
                        // The stored scaler must parse as a 16-bit integer, or the read throws and
                        // jumps straight to the finally.
                        scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                        unit = dt.Rows[0]["DataUnits"].ToString();

                        string classid = dt.Rows[0]["ClassID"].ToString();
                        //如果ClassID为03和04,且attrid为0200则需要读0300(比例因子和单位)
                        if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                        {
                            // For example, a class 0003 row at attribute 0200 first sends "0003" +
                            // the converted OBIS + "0300" to get its scaler and unit.
                            string strcmd = dt.Rows[0]["ClassID"].ToString() + strCommand + "0300";
                            p.MeterCmd = strcmd;
                            strCommand = p.Read();
                            // Both null and empty replies count as failure.
                            if (strCommand == "" || strCommand == null)
                            {
                                main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                                // continue skips only this item's value read, without writing to
                                // its text box. The remaining passes still run.
                                continue;
                            }
                            strCommand = formatdata.GetDetailData_DLMS(strCommand);
                            // The detail string is expected as "scaler,unitCode". The unit code
                            // must fit a byte.
                            string[] arr = strCommand.Split(',');
                            scaler = Convert.ToInt16(arr[0]);
                            unit = formatdata.GetDlmsUnit(Convert.ToByte(arr[1]));
                        }

                        //电表指令
                        p.MeterCmd = strMeterCmd;

                        // This read uses either the stored scaler and unit or the ones just
                        // replaced from the 0300 reply.
                        strCommand = p.Read();

                        //读取数据失败
                        if (strCommand == "" || strCommand == null)
                        {
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        }
                        else
                        {
                            // Success is logged before the value is formatted, so an exception
                            // while formatting still leaves a Success line in the log.
                            main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            // This switch uses the same index as the one above, so adding a read
                            // item means adding a case to both.
                            switch (i)
                            {
                                case (0):
                                    // The command id lets the formatter choose how to render the
                                    // reply, together with the scaler and unit text.
                                    txtRelayCurrentState.Text = formatdata.GetDetailDataWithScalerAndUnit(id, strCommand, scaler, unit);
                                    break;
                                case (1):
                                    txtRelayControlState.Text = formatdata.GetDetailDataWithScalerAndUnit(id, strCommand, scaler, unit);
                                    break;
                                case (2):
                                    // Only the text after the first three characters of the reply
                                    // is parsed, and it must fit a byte (0–255) or Convert throws.
                                    // The mode read selects the item with the same index.
                                    byte mode = Convert.ToByte(strCommand.Substring(3));
                                    // Both branches select the index equal to the mode. A mode
                                    // above 6 has no matching item, so setting SelectedIndex
                                    // throws ArgumentOutOfRangeException, and the finally still
                                    // runs.
                                    if (mode == 0)
                                        cbRelayMode.SelectedIndex = 0;
                                    else
                                        cbRelayMode.SelectedIndex = mode;
                                    break;
                            }
                        }
                    }
                }
                #endregion
            }
            finally
            {
                // This runs on every exit, including handshake failure, the stop return and
                // exceptions from Convert, so the port is released before the next click.
                p.ResetMeter();
                // Runs after ResetMeter, so the port is closed last.
                p.CloseCom();
                this.Cursor = Cursors.Default;
                // The button is set to true even if the constructor disabled it through canread.
                btnReadMeter.Enabled = true;
            }
        }


        //write meter
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            #region Initial

            // Setup repeats the read handler: the same sys.cfg keys, defaults and DLMS Protocol,
            // and the same exceptions before the try.
            IniFiles.IniFiles Ini = new IniFiles.IniFiles();
            Ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comName = Ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(Ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(Ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(Ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNum = Convert.ToUInt32(Ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            //Initial Protocol
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(Ini.ReadStrValue("COM", "RS485", "False"));

            string strMeterNo = Ini.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = Ini.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = Ini.ReadStrValue("Config", "MeterAddr", "");
            string passWord = Ini.ReadStrValue("Config", "Password", "");

            p.SetCom(comName, baudRate);
            p.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            p.Password = passWord;
            p.EK = null;
            p.SleeppingTime = sleeppingTime;
            p.WaittingTime = waittingTime;

            string strError = "";

            FormatData formatdata = new FormatData();

            #endregion

            try
            {
                // Only the write button is disabled, so the read button stays clickable while
                // DoEvents runs during a write.
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                #region Shake Hand
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref strError))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strError));
                    return;
                }
                else
                {
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                #endregion

                #region Test Protocol
                string strCommand = string.Empty;
                string strMeterCmd = string.Empty;                
                string strData = string.Empty;
                string strOpertor;
                bool ret;

                // There are two fixed passes: 0 writes the relay mode (500077), and 1 sends the
                // connect (500079) or disconnect (500078) command.
                for (int i = 0; i < 2; i++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    //读取数据
                    int cmdid = 0;
                    switch (i)
                    {
                        case (0):
                            // Unlike select-all, this item is ticked only by hand, because
                            // ckAll_CheckedChanged does not touch ckRelayMode.
                            if (!ckRelayMode.Checked) continue;
                            cmdid = 500077;
                            main.WriteLogInRichedit(Color.Black, ckRelayMode.Text + "......");
                            // Each index writes its own number as the mode, the same mapping the
                            // read uses.
                            if (cbRelayMode.SelectedIndex == 0)
                                strData = "0";
                            else
                                strData = cbRelayMode.SelectedIndex.ToString();
                            // For example, selecting the fourth combo item (index 3) sends "3",
                            // which is then packed with the row's DataType.
                            break;
                        case (1):
                            if (!ckRelayAction.Checked) continue;
                            if (rbConnect.Checked)
                            {
                                cmdid = 500079;
                            }
                            else 
                            {
                                cmdid = 500078;
                            }
                            // The log key is built from cmdid ("DlmsCmd500079" or
                            // "DlmsCmd500078"), the same keys used for the radio button labels.
                            main.WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd"+cmdid) + "......");
                            // Connect and disconnect both send "00", packed with the row's
                            // DataType. Only the chosen cmdid differs.
                            strData = "00";
                            break;
                    }

                    strCommand = "Select * From Command_DLMS Where CmdID={0}";
                    strCommand = string.Format(strCommand, cmdid);
                    DataTable dt = database.GetTable(strCommand);

                    if (dt.Rows.Count == 0)
                    {
                    }
                    else
                    {
                        
                        // DataType must parse as a 16-bit integer. The value tells
                        // PackDlmsFormatData how to encode strData.
                        int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                        strCommand = dt.Rows[0]["Obis"].ToString();
                        strCommand = formatdata.OBISToString(strCommand);
                        // The request string uses the same ClassID + OBIS + Attribute layout as
                        // the read.
                        strMeterCmd = dt.Rows[0]["ClassID"].ToString() + strCommand + dt.Rows[0]["Attribute"].ToString();
                        // Each command's row decides this flag, so one Write() call serves both
                        // kinds of command.
                        p.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                        //电表指令
                        p.MeterCmd = strMeterCmd;
                        p.WriteData = format.PackDlmsFormatData(strData, datatype); 
                        // A failed write is logged and the loop moves on, so one item's failure
                        // does not stop the other item or the operator stamp.
                        ret = p.Write();
                        if (!ret)
                        {
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                        }
                        else
                            main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                         
                    }
                }

                // The operator name is written after every write click, even when nothing was
                // ticked or every item failed. Its result is not logged.
                strOpertor = Ini.ReadStrValue("Config", "Operator", "");
                // The loop leaves WriteOrAction at the last row's Write_YN, so the operator stamp
                // sets it back to 1 itself.
                p.WriteOrAction = 1;
                // The target is class 0001 at the converted OBIS "0.0.96.1.3.255", attribute 0200.
                p.MeterCmd = "0001"+format.OBISToString("0.0.96.1.3.255")+"0200";
                // The operator name is packed as data type 9 after conversion to a hex string.
                p.WriteData = format.PackDlmsFormatData(format.AscToStrHex(strOpertor), 9);
                ret = p.Write();
                #endregion
            }
            finally
            {
                // Reached on every exit from the try, including the handshake return and the stop
                // return.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Wired to the group box's Enter event in the designer and does nothing.
        /// </summary>
        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Export applies the same ticks and value mapping as writing. It never opens the port and
        /// adds no operator line.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData formatdata = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Collects the lines to save. The first line is "#" + the control's title, which
                // comes from the "RelayControl" language key.
                ArrayList strInfo = new ArrayList();

                string strCommand = string.Empty;
                string strCmd = string.Empty;

                string strData = string.Empty;
                // The header is always added, so with nothing ticked the saved list holds only
                // this one line.
                strInfo.Add("#" + this.Text);
                for (int i = 0; i < 2; i++)
                {
                    Application.DoEvents();
                    // Returning here skips cfg.Save, so nothing is exported.
                    if (stop) return;

                    //读取数据
                    int cmdid = 0;
                    // This switch repeats the write mapping exactly: pass 0 is the mode index, and
                    // pass 1 is 500079 or 500078 with data "00".
                    switch (i)
                    {
                        case (0):
                            if (!ckRelayMode.Checked) continue;
                            cmdid = 500077;
                            if (cbRelayMode.SelectedIndex == 0)
                                strData = "0";
                            else
                                strData = cbRelayMode.SelectedIndex.ToString();
                            break;
                        case (1):
                            if (!ckRelayAction.Checked) continue;
                            if (rbConnect.Checked)
                            {
                                cmdid = 500079;
                            }
                            else
                            {
                                cmdid = 500078;
                            }
                            strData = "00";
                            break;
                    }

                    strCommand = "Select * From Command_DLMS Where CmdID={0}";
                    strCommand = string.Format(strCommand, cmdid);
                    // A ticked item whose id has no row adds no line and is skipped without
                    // notice.
                    DataTable dt = database.GetTable(strCommand);

                    if (dt.Rows.Count == 0)
                    {
                    }
                    else
                    {

                        int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                        strCommand = dt.Rows[0]["Obis"].ToString();
                        strCommand = formatdata.OBISToString(strCommand);
                        strCmd = dt.Rows[0]["ClassID"].ToString() + strCommand + dt.Rows[0]["Attribute"].ToString();                       
                        // strData is overwritten with the packed form. Each pass sets strData
                        // again in the switch before it is used.
                        strData = formatdata.PackDlmsFormatData(strData, datatype);
                        // Each exported line is "#*" + command + "*" + packed data, under the "#"
                        // + title header line added above.
                        strInfo.Add("#*" + strCmd+"*" + strData);
                    }
                }

                // Save receives the whole list at once, after both passes. A stop return or an
                // exception earlier means it is never called.
                CfgFile cfg = new CfgFile();
                cfg.Save(strInfo);

            }
            finally
            {
                // Export changes only the cursor, so there is no port or button to restore here.
                this.Cursor = Cursors.Default;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer created components that need disposal, so the
            // null check is required.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckRelayAction = new System.Windows.Forms.CheckBox();
            this.rbDisConnect = new System.Windows.Forms.RadioButton();
            this.rbConnect = new System.Windows.Forms.RadioButton();
            this.cbRelayMode = new System.Windows.Forms.ComboBox();
            this.ckRelayMode = new System.Windows.Forms.CheckBox();
            this.txtRelayControlState = new System.Windows.Forms.TextBox();
            this.ckRelayControlState = new System.Windows.Forms.CheckBox();
            this.txtRelayCurrentState = new System.Windows.Forms.TextBox();
            this.ckRelayCurrentState = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            this.panel1.Size = new System.Drawing.Size(988, 802);
            this.panel1.TabIndex = 3;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.cbRelayMode);
            this.gbMeterPara.Controls.Add(this.ckRelayMode);
            this.gbMeterPara.Controls.Add(this.txtRelayControlState);
            this.gbMeterPara.Controls.Add(this.ckRelayControlState);
            this.gbMeterPara.Controls.Add(this.txtRelayCurrentState);
            this.gbMeterPara.Controls.Add(this.ckRelayCurrentState);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(988, 747);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            this.gbMeterPara.Enter += new System.EventHandler(this.gbMeterPara_Enter);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckRelayAction);
            this.groupBox1.Controls.Add(this.rbDisConnect);
            this.groupBox1.Controls.Add(this.rbConnect);
            this.groupBox1.Location = new System.Drawing.Point(52, 161);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Size = new System.Drawing.Size(427, 82);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            // 
            // ckRelayAction
            // 
            this.ckRelayAction.AutoSize = true;
            this.ckRelayAction.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayAction.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayAction.Location = new System.Drawing.Point(9, 0);
            this.ckRelayAction.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayAction.Name = "ckRelayAction";
            this.ckRelayAction.Size = new System.Drawing.Size(84, 16);
            this.ckRelayAction.TabIndex = 11;
            this.ckRelayAction.Text = "继电器控制";
            this.ckRelayAction.UseVisualStyleBackColor = true;
            // 
            // rbDisConnect
            // 
            this.rbDisConnect.AutoSize = true;
            this.rbDisConnect.Location = new System.Drawing.Point(253, 37);
            this.rbDisConnect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbDisConnect.Name = "rbDisConnect";
            this.rbDisConnect.Size = new System.Drawing.Size(50, 21);
            this.rbDisConnect.TabIndex = 13;
            this.rbDisConnect.TabStop = true;
            this.rbDisConnect.Text = "断开";
            this.rbDisConnect.UseVisualStyleBackColor = true;
            // 
            // rbConnect
            // 
            this.rbConnect.AutoSize = true;
            this.rbConnect.Location = new System.Drawing.Point(63, 37);
            this.rbConnect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbConnect.Name = "rbConnect";
            this.rbConnect.Size = new System.Drawing.Size(50, 21);
            this.rbConnect.TabIndex = 12;
            this.rbConnect.TabStop = true;
            this.rbConnect.Text = "合上";
            this.rbConnect.UseVisualStyleBackColor = true;
            // 
            // cbRelayMode
            // 
            this.cbRelayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRelayMode.FormattingEnabled = true;
            this.cbRelayMode.Location = new System.Drawing.Point(307, 117);
            this.cbRelayMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbRelayMode.Name = "cbRelayMode";
            this.cbRelayMode.Size = new System.Drawing.Size(173, 25);
            this.cbRelayMode.TabIndex = 10;
            // 
            // ckRelayMode
            // 
            this.ckRelayMode.AutoSize = true;
            this.ckRelayMode.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayMode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayMode.Location = new System.Drawing.Point(61, 124);
            this.ckRelayMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayMode.Name = "ckRelayMode";
            this.ckRelayMode.Size = new System.Drawing.Size(108, 16);
            this.ckRelayMode.TabIndex = 9;
            this.ckRelayMode.Text = "继电器控制模式";
            this.ckRelayMode.UseVisualStyleBackColor = true;
            // 
            // txtRelayControlState
            // 
            this.txtRelayControlState.Location = new System.Drawing.Point(307, 78);
            this.txtRelayControlState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtRelayControlState.Name = "txtRelayControlState";
            this.txtRelayControlState.ReadOnly = true;
            this.txtRelayControlState.Size = new System.Drawing.Size(173, 23);
            this.txtRelayControlState.TabIndex = 8;
            // 
            // ckRelayControlState
            // 
            this.ckRelayControlState.AutoSize = true;
            this.ckRelayControlState.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayControlState.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayControlState.Location = new System.Drawing.Point(61, 85);
            this.ckRelayControlState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayControlState.Name = "ckRelayControlState";
            this.ckRelayControlState.Size = new System.Drawing.Size(108, 16);
            this.ckRelayControlState.TabIndex = 7;
            this.ckRelayControlState.Text = "继电器控制状态";
            this.ckRelayControlState.UseVisualStyleBackColor = true;
            // 
            // txtRelayCurrentState
            // 
            this.txtRelayCurrentState.Location = new System.Drawing.Point(307, 40);
            this.txtRelayCurrentState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtRelayCurrentState.Name = "txtRelayCurrentState";
            this.txtRelayCurrentState.ReadOnly = true;
            this.txtRelayCurrentState.Size = new System.Drawing.Size(173, 23);
            this.txtRelayCurrentState.TabIndex = 6;
            // 
            // ckRelayCurrentState
            // 
            this.ckRelayCurrentState.AutoSize = true;
            this.ckRelayCurrentState.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayCurrentState.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayCurrentState.Location = new System.Drawing.Point(61, 47);
            this.ckRelayCurrentState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayCurrentState.Name = "ckRelayCurrentState";
            this.ckRelayCurrentState.Size = new System.Drawing.Size(108, 16);
            this.ckRelayCurrentState.TabIndex = 5;
            this.ckRelayCurrentState.Text = "继电器当前状态";
            this.ckRelayCurrentState.UseVisualStyleBackColor = true;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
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
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(988, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(254, 7);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 45;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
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
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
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
            // RelayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "RelayControl";
            this.Size = new System.Drawing.Size(988, 802);
            this.Load += new System.EventHandler(this.BillingParameter_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
