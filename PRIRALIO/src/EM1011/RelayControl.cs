/*
 * Reads, writes and exports a meter's relay settings over the DLMS protocol from a panel hosted in
 * Main_EM1011. The read and write handlers each load the port, address and timing settings from
 * sys.cfg, open a fresh Protocol session and handshake. They then walk a fixed list of steps,
 * skipping unticked ones. Each step fetches its row from the Command_DLMS table and builds a class
 * ID + OBIS + attribute command from it. Read results go into the text boxes and the mode combo.
 * Write packs each value by the row's DataType, sends it, and then writes the operator name.
 * Export builds the same write commands into a config file without touching the port.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Drawing;
using Protocol;
using IniFiles;
using Database;


namespace PRIRALIO.EM1011
{
    /// <summary>
    /// Runs all meter exchanges on the UI thread. Application.DoEvents between steps keeps the
    /// window painting during the serial traffic.
    /// </summary>
    public class RelayControl : UserControl
    {
        /// <summary>
        /// Typed as Form but always cast back to Main_EM1011, whose WriteLogInRichedit receives
        /// every progress, success and failure line.
        /// </summary>
        private System.Windows.Forms.Form main;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        /// <summary>
        /// Ticking or unticking it copies its state to the current-state, control-state and
        /// relay-action boxes.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckRelayCurrentState;
        private System.Windows.Forms.TextBox txtRelayCurrentState;
        /// <summary>
        /// Hidden at design time together with ckRelayMode. Its selection is still read by the
        /// write and export handlers when the mode step is ticked.
        /// </summary>
        private System.Windows.Forms.ComboBox cbRelayMode;
        private System.Windows.Forms.CheckBox ckRelayMode;
        private System.Windows.Forms.TextBox txtRelayControlState;
        private System.Windows.Forms.CheckBox ckRelayControlState;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ckRelayAction;
        private System.Windows.Forms.RadioButton rbDisConnect;
        private System.Windows.Forms.RadioButton rbConnect;
        private System.Windows.Forms.Button btnExportCfg;
        /// <summary>
        /// Every visible caption and every log message is looked up by key through this instance.
        /// </summary>
        private Language lang = new Language();

        /// <summary>
        /// The write handler packs data with this shared instance, while the read, write and export
        /// handlers each also create a local FormatData.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Used only to show the localized handshake error key returned by ShakingHand.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of read and write and checked before each step. A true value ends
        /// the handler through return, and the finally block still resets and closes the port.
        /// </summary>
        private bool stop = false;

        /// <summary>
        /// Queried once per ticked step by CmdID. The row's Obis, ClassID, Attribute, scaler,
        /// DataUnits, DataType and Write_YN columns shape the command sent.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// InitializeComponent adds nothing to this container, so it stays null and Dispose skips
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// m must be the main window: every log call casts the stored form back to Main_EM1011. The
        /// two flags only enable the Read and Write buttons; Export stays available either way.
        /// </summary>
        public RelayControl(Main_EM1011 m,bool canread,bool canwrite)
        {
            // Must come first, because the buttons whose Enabled flags are set next are created
            // inside it.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        

        /// <summary>
        /// Must run only once, from Load: each call appends both mode items to the combo again.
        /// </summary>
        private void GetLocalLanguage()
        {
            // The panel title and the select-all box share one key. Export later writes this.Text
            // as its header line.
            this.Text = lang.GetLanguage("RelayControl");
            ckAll.Text = lang.GetLanguage("RelayControl");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");


            // The read-only suffix matches the code: these two commands appear only in the read
            // loop.
            ckRelayCurrentState.Text = lang.GetLanguage("DlmsCmd500075") + "(" + lang.GetLanguage("ReadOnly") + ")";
            ckRelayControlState.Text = lang.GetLanguage("DlmsCmd500076") + "(" + lang.GetLanguage("ReadOnly") + ")";
            // No suffix here because the mode command is read, written and exported.
            ckRelayMode.Text = lang.GetLanguage("DlmsCmd500077");

            // The radio captions reuse the keys of the commands they select, 500079 for connect
            // and 500078 for disconnect. The write handler's log line builds the same keys from
            // cmdID.
            rbConnect.Text = lang.GetLanguage("DlmsCmd500079");
            rbDisConnect.Text = lang.GetLanguage("DlmsCmd500078"); 

            // The relay action exists only in the write and export loops, hence the write-only
            // suffix.
            ckRelayAction.Text = lang.GetLanguage("OperaterRelay") + "(" + lang.GetLanguage("WriteOnly") + ")";


            // The item order is relied on elsewhere. Index 0 stands for relay mode value 0 and
            // index 1 for value 4, both when writing and when showing a read value.
            cbRelayMode.Items.Add(lang.GetLanguage("RelayMode0"));
            cbRelayMode.Items.Add(lang.GetLanguage("RelayMode4"));
            // Starting at index 0 means a write or export before any read sends mode value "0".
            cbRelayMode.SelectedIndex = 0;

        }
        
        /// <summary>
        /// Attached to this control's Load event in InitializeComponent.
        /// </summary>
        private void BillingParameter_Load(object sender, EventArgs e)
        {
            // Runs before anything else so captions, the combo items and this.Text are set before
            // a handler uses them.
            GetLocalLanguage();
            // The relay action defaults to connect, so a write with the action box ticked sends
            // command 500079 unless the operator picks disconnect.
            rbConnect.Checked = true;
        }
      
        /// <summary>
        /// Attached to ckAll.CheckedChanged, so unticking ckAll also clears the three boxes.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // ckRelayMode is left alone. It is hidden and nothing here ticks it, so the mode read,
            // write and export steps are skipped unless its Checked state is set some other way.
            ckRelayCurrentState.Checked = ckAll.Checked;
            ckRelayControlState.Checked = ckAll.Checked;
            ckRelayAction.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Handshakes once, then reads up to three relay values in order, current state, control
        /// state and mode. Each read result is shown in the matching control.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // The settings file lives next to the executable. Each ReadStrValue call passes a
            // section, a key and a fallback value.
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            String comPort = iniFile.ReadStrValue("COM", "COM", "COM1");
            // A non-numeric config value throws here, before the cursor changes or the port is
            // touched.
            int baudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint Num = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            // Reset before the session so a previous value cannot end this read early.
            stop = false;
            // A new DLMS Protocol object per click, so no session state carries over between
            // button presses.
            Protocol.Protocol proto = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts "True" or "False" in any case. Any other text in the RS485
            // key throws before the try block.
            proto.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            String meterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            String sa = iniFile.ReadStrValue("Config", "PriAddr", "17");
            String ma = iniFile.ReadStrValue("Config", "MeterAddr", "");
            String pwd = iniFile.ReadStrValue("Config", "Password", "");
            proto.SetCom(comPort, baudRate);
            // Short addresses are zero-padded to two characters, so "7" becomes "07". Longer
            // values pass through unchanged.
            proto.SetPara(sa.PadLeft(2, '0'), ma.PadLeft(2, '0'), meterNo);
            proto.Password = pwd;
            proto.EK = null;
            proto.SleeppingTime = sleepTime;
            proto.WaittingTime = waitTime;
            // Filled by ShakingHand through ref. On failure it holds the language key shown in the
            // error dialog.
            String result = "";
            FormatData fd = new FormatData();

            // Everything after the port settings is inside try, so the finally block runs on every
            // exit. That includes the early return after a failed handshake and any exception.
            try
            {
                // DoEvents in the loop below still processes clicks. Disabling the button keeps a
                // second read from starting inside this one.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // The session must be established before any Read. Every command in the loop
                // depends on it.
                if (!proto.ShakingHand(ref result))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proto.ReturnErrorInfo + ")\r");
                    // On a failed handshake, result holds a language key that is shown in the
                    // dialog.
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                else
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }


                // sqlStr is reused in turn for the SQL text, the Obis column, the converted OBIS,
                // and then each meter reply.
                string sqlStr = string.Empty;
                string meterCmd = string.Empty;
                // i selects the step: 0 is 500075, 1 is 500076, 2 is 500077. A continue inside the
                // switch moves on to the next i, so unticked steps send nothing.
                for (int i = 0; i < 3; i++)
                {
                    // Lets the UI repaint between meter exchanges. The stop flag is checked right
                    // after.
                    Application.DoEvents();
                    if (stop)
                        return;
                    // Every case that does not continue assigns a command number, so the query
                    // below never runs with 0.
                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckRelayCurrentState.Checked)
                                continue;
                            cmdID = 500075;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckRelayCurrentState.Text + "......");

                            break;
                        case 1:
                            if (!ckRelayControlState.Checked)
                                continue;
                            cmdID = 500076;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckRelayControlState.Text + "......");

                            break;
                        case 2:
                            if (!ckRelayMode.Checked)
                                continue;
                            cmdID = 500077;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckRelayMode.Text + "......");

                            break;
                    }




                    // cmdID is an int, so only a number can go into the query text.
                    sqlStr = "Select * From Command_DLMS Where CmdID={0}";
                    sqlStr = string.Format(sqlStr, cmdID);
                    DataTable Var_dt = database.GetTable(sqlStr);
                    // If there is no table row for the command, the step is skipped silently,
                    // leaving its "......" log entry without a result.
                    if (Var_dt.Rows.Count == 0)
                    {
                        continue;
                    }


                    string Var_Format = "";
                    Int16 Var_Scaler = 0;
                    sqlStr = Var_dt.Rows[0]["Obis"].ToString();
                    // Kept separately because sqlStr is overwritten below. It is passed to
                    // GetDetailDataWithScalerAndUnit to choose how the reply is shown.
                    int id = Convert.ToInt32(Var_dt.Rows[0]["CmdID"].ToString());
                    // Converts the Obis column into the text form placed between the class ID and
                    // attribute.
                    sqlStr = fd.OBISToString(sqlStr);
                    // For example, ClassID "0003" and Attribute "0200" yield "0003" + OBIS text +
                    // "0200". This is the same layout as the operator stamp in the write handler.
                    meterCmd = Var_dt.Rows[0]["ClassID"].ToString() + sqlStr + Var_dt.Rows[0]["Attribute"].ToString();
                    // Convert.ToInt16 throws on an empty or non-numeric scaler column, which ends
                    // the whole read. The finally block still closes the port.
                    Var_Scaler = Convert.ToInt16(Var_dt.Rows[0]["scaler"].ToString());
                    Var_Format = Var_dt.Rows[0]["DataUnits"].ToString();

                    // The comparisons below match only the exact four-character text stored in the
                    // ClassID column.
                    string cID = Var_dt.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 value reads (attribute 0200), attribute 0300 is read
                    // first. That is the DLMS scaler_unit, and it overrides the scaler and unit
                    // stored in the table. If this read fails, the value read for this step is
                    // skipped too.
                    if ((cID == "0003" || cID == "0004") && Var_dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // Same class and OBIS as the value read, with only the attribute swapped
                        // to 0300.
                        string meterCmd1 = Var_dt.Rows[0]["ClassID"].ToString() + sqlStr + "0300";
                        proto.MeterCmd = meterCmd1;
                        sqlStr = proto.Read();
                        // An empty or null reply counts as a failed read.
                        if (sqlStr == "" || sqlStr == null)
                        {
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proto.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        else
                        {
                            // The parsed scaler_unit is comma separated. A reply parsed as "-2,33"
                            // gives Var_Scaler -2 and unit byte 33, which GetDlmsUnit turns into
                            // the unit text.
                            sqlStr = fd.GetDetailData_DLMS(sqlStr);
                            string[] s1 = sqlStr.Split(',');
                            Var_Scaler = Convert.ToInt16(s1[0]);
                            Var_Format = fd.GetDlmsUnit(Convert.ToByte(s1[1]));

                        }


                    }



                    // meterCmd still holds the value command built from the table row, since only
                    // sqlStr was overwritten by the scaler_unit read.
                    proto.MeterCmd = meterCmd;
                    sqlStr = proto.Read();
                    if (sqlStr == "" || sqlStr == null)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proto.ReturnErrorInfo + ")\r");
                    }
                    else
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        // i still identifies the step, so each reply lands in the control for its
                        // own command.
                        switch (i)
                        {
                            case 0:
                                // The scaler and unit come from the table row unless the 0300 read
                                // above replaced them.
                                txtRelayCurrentState.Text = fd.GetDetailDataWithScalerAndUnit(id, sqlStr, Var_Scaler, Var_Format);
                                break;
                            case 1:
                                txtRelayControlState.Text = fd.GetDetailDataWithScalerAndUnit(id, sqlStr, Var_Scaler, Var_Format);
                                break;

                            case 2:
                                // The first three characters of the reply are dropped and the rest
                                // is parsed as a decimal byte. A shorter or non-numeric reply
                                // throws. Zero selects index 0, and any other value selects index
                                // 1.
                                byte b1 = Convert.ToByte(sqlStr.Substring(3));
                                if (b1 == 0)
                                    cbRelayMode.SelectedIndex = 0;
                                else
                                    cbRelayMode.SelectedIndex = 1;
                                break;
                        }



                    }







                }


            }
            finally
            {

                // ResetMeter comes before CloseCom here and in the write handler.
                proto.ResetMeter();
                // Runs after the reset so the meter session is closed before the port is released.
                proto.CloseCom();

                // Restores the cursor and re-enables the button on every exit, including
                // exceptions and the stop return.
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

        }

        /// <summary>
        /// Writes the relay mode and then the relay action, then stamps the operator name from
        /// sys.cfg on the meter.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Identical settings reading to the read handler, so both talk to the meter with the
            // same port, addresses and timing.
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            String comPort = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint Num = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol proto = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            proto.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            String meterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            String sa = iniFile.ReadStrValue("Config", "PriAddr", "17");
            String ma = iniFile.ReadStrValue("Config", "MeterAddr", "");
            String pwd = iniFile.ReadStrValue("Config", "Password", "");
            proto.SetCom(comPort, baudRate);
            proto.SetPara(sa.PadLeft(2, '0'), ma.PadLeft(2, '0'), meterNo);
            proto.Password = pwd;
            proto.EK = null;
            proto.SleeppingTime = sleepTime;
            proto.WaittingTime = waitTime;
            String result = "";
            FormatData fd = new FormatData();

            try
            {
                // Blocks a second write from starting while DoEvents runs inside the loop.
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_EM1011)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!proto.ShakingHand(ref result))
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proto.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                else
                {
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }


                string sqlStr = string.Empty;
                string meterCmd = string.Empty;
                // Holds the raw value for the current step, "0" or "4" for the mode and "00" for
                // the relay action, before packing.
                string Var_Value=string.Empty;
                string Operator;
                bool flg;
                // Step 0 writes the relay mode (500077) and step 1 sends the connect or disconnect
                // command.
                for (int i = 0; i < 2; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckRelayMode.Checked)
                                continue;
                            cmdID = 500077;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, ckRelayMode.Text + "......");
                            if (cbRelayMode.SelectedIndex == 0)
                                Var_Value = "0";
                            else
                                Var_Value = "4";
                            break;
                        case 1:
                            if (!ckRelayAction.Checked)
                                continue;
                            // The radio choice picks the command: 500079 connects and 500078
                            // disconnects. Both take the fixed parameter "00".
                            if (rbConnect.Checked)
                                cmdID = 500079;
                            else
                                cmdID = 500078;
                            ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd"+cmdID.ToString()) + "......");
                            Var_Value = "00";
                            break;
                    }




                    sqlStr = "Select * From Command_DLMS Where CmdID={0}";
                    sqlStr = string.Format(sqlStr, cmdID);
                    DataTable Var_dt = database.GetTable(sqlStr);
                    if (Var_dt.Rows.Count == 0)
                    {
                        continue;
                    }




                    // The table's DataType decides how PackDlmsFormatData encodes the value.
                    int Var_DataType = Convert.ToInt16(Var_dt.Rows[0]["DataType"].ToString());
                    sqlStr = Var_dt.Rows[0]["Obis"].ToString();
                    sqlStr = fd.OBISToString(sqlStr);
                    // Built the same way as in the read loop: ClassID + OBIS text + Attribute.
                    meterCmd = Var_dt.Rows[0]["ClassID"].ToString() + sqlStr + Var_dt.Rows[0]["Attribute"].ToString();

                    // Write_YN from the table decides whether the command is sent as a write or as
                    // an action.
                    proto.WriteOrAction =Convert.ToInt16(Var_dt.Rows[0]["Write_YN"].ToString());
                    proto.MeterCmd = meterCmd;
                    proto.WriteData = format.PackDlmsFormatData(Var_Value, Var_DataType);
                    // Write returns false on failure. ReturnErrorInfo then carries the text logged
                    // in red.
                    bool flag =proto.Write();
                    if (!flag)
                    {
                        ((Main_EM1011)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + proto.ReturnErrorInfo + ")\r");
                        // A failed step is logged and the next step still runs.
                        continue;
                    }
                    ((Main_EM1011)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    


                 


                }
                // Read from the Config section of sys.cfg at this point, with an empty name as the
                // fallback.
                Operator = iniFile.ReadStrValue("Config", "Operator", "");
                // Set explicitly because the loop leaves whatever Write_YN the last table row
                // held.
                proto.WriteOrAction = 1;
                // Operator stamp: attribute 0200 of class 0001 at OBIS 0.0.96.1.3.255. It is sent
                // after the loop, whether or not the relay steps succeeded, were skipped or
                // failed.
                proto.MeterCmd ="0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                // The operator name is turned into hex text and packed as type 9, the DLMS
                // octet-string tag.
                proto.WriteData = format.PackDlmsFormatData(format.AscToStrHex(Operator) ,9);
                // The outcome is stored in flg only. No log line follows for this write.
                flg = proto.Write();


            }
            finally
            {

                // Same reset-then-close order as the read handler, reached on every exit from the
                // try block.
                proto.ResetMeter();
                proto.CloseCom();

                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds the same two commands as the write handler, without opening the port. It saves a
        /// "#" title line followed by one "#*command*packed value" line per ticked step.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Export never opens a port or handshakes. Only the database and FormatData are used.
            FormatData fd = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;


                // Collects the text lines handed to CfgFile.Save in one call after the loop.
                ArrayList content = new ArrayList();

                string sqlStr = string.Empty;
                string meterCmd = string.Empty;
                string Var_Value = string.Empty;
                // this.Text is filled in by GetLocalLanguage, so the header is the localized panel
                // title.
                content.Add("#" + this.Text);
                for (int i = 0; i < 2; i++)
                {
                    Application.DoEvents();
                    // Export checks stop but never clears it, so it sees whatever value the last
                    // read or write left.
                    if (stop)
                        return;
                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckRelayMode.Checked)
                                continue;
                            // No log lines are written during export. Only the file receives
                            // output.
                            cmdID = 500077;

                            if (cbRelayMode.SelectedIndex == 0)
                                Var_Value = "0";
                            else
                                Var_Value = "4";
                            break;
                        case 1:
                            if (!ckRelayAction.Checked)
                                continue;
                            if (rbConnect.Checked)
                                cmdID = 500079;
                            else
                                cmdID = 500078;
                            Var_Value = "00";
                            break;
                    }




                    sqlStr = "Select * From Command_DLMS Where CmdID={0}";
                    sqlStr = string.Format(sqlStr, cmdID);
                    // A ticked step whose CmdID has no table row is left out of the file.
                    DataTable Var_dt = database.GetTable(sqlStr);
                    if (Var_dt.Rows.Count == 0)
                    {
                        continue;
                    }




                    // The DataType column decides the packing, exactly as in the write handler, so
                    // exported lines match what Write would send.
                    int Var_DataType = Convert.ToInt16(Var_dt.Rows[0]["DataType"].ToString());
                    sqlStr = Var_dt.Rows[0]["Obis"].ToString();
                    sqlStr = fd.OBISToString(sqlStr);
                    meterCmd = Var_dt.Rows[0]["ClassID"].ToString() + sqlStr + Var_dt.Rows[0]["Attribute"].ToString();
                    // Var_Value now holds the packed form. The next step sets its own raw value
                    // again before packing.
                    Var_Value = fd.PackDlmsFormatData(Var_Value, Var_DataType);
                    
                    // Each line has "#*", the class-OBIS-attribute command, "*", and then the
                    // packed value.
                    content.Add("#*" + meterCmd + "*" + Var_Value);

                    



                }


                // If no step is ticked or found, the file still gets the title line alone.
                CfgFile ifile = new CfgFile();
                // Save receives the whole list once, after every step has been processed.
                ifile.Save(content);
            }
            finally
            {

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Releases the components container when present and then the base control.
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
        /// Creates the layout and wires the Load, CheckedChanged, Enter and Click handlers.
        /// ckRelayMode and cbRelayMode start hidden. The design-time captions are replaced in
        /// GetLocalLanguage, except the Export button's text and the group box captions.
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
            this.groupBox1.Location = new System.Drawing.Point(52, 119);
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
            this.cbRelayMode.Location = new System.Drawing.Point(294, 453);
            this.cbRelayMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbRelayMode.Name = "cbRelayMode";
            this.cbRelayMode.Size = new System.Drawing.Size(173, 25);
            this.cbRelayMode.TabIndex = 10;
            this.cbRelayMode.Visible = false;
            // 
            // ckRelayMode
            // 
            this.ckRelayMode.AutoSize = true;
            this.ckRelayMode.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckRelayMode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckRelayMode.Location = new System.Drawing.Point(48, 460);
            this.ckRelayMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRelayMode.Name = "ckRelayMode";
            this.ckRelayMode.Size = new System.Drawing.Size(108, 16);
            this.ckRelayMode.TabIndex = 9;
            this.ckRelayMode.Text = "继电器控制模式";
            this.ckRelayMode.UseVisualStyleBackColor = true;
            this.ckRelayMode.Visible = false;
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

    }
}
