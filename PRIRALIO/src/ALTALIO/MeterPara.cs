/*
 * A user control that reads and writes a small set of meter parameters over a DLMS serial link,
 * driven by checkboxes that pick which parameters take part. The read and write click handlers
 * each build a Protocol object from settings in sys.cfg, do a handshake, then walk a fixed list of
 * step indices. Each step whose checkbox is checked looks up its command row in Command_DLMS,
 * builds the meter command from ClassID, OBIS text and Attribute, and reads into or writes from
 * the matching control. Progress goes to the owner's log through WriteLogInRichedit. The finally
 * blocks reset the meter, close the port and restore the cursor and button, whatever the outcome
 * after the handshake starts.
 */
using System;
using System.Windows.Forms;
using Database;
using System.Data;
using Protocol;
using System.Drawing;
using IniFiles;
using Dial;

namespace PRIRALIO.ALTALIO
{
    public partial class MeterPara : UserControl
    {
        /// <summary>
        /// This is held as Form but is always a Main_ALTALIO, because the constructor only accepts
        /// that type, so the casts used for logging hold.
        /// </summary>
        Form main;
        /// <summary>
        /// The canread and canwrite flags only gate the two buttons; InitializeComponent has to run
        /// first because it creates those buttons.
        /// </summary>
        public MeterPara(Main_ALTALIO m, bool canread, bool canwrite)
        {
            InitializeComponent();

            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }


        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Queried once per checked step with a numeric CmdID to fetch the command's OBIS, class,
        /// attribute, scaler, unit and data type.
        /// </summary>
        public DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        Language lang = new Language();



        /// <summary>
        /// Cleared at the start of each read or write and tested after each DoEvents, so a step
        /// already in progress always finishes before the loop can return.
        /// </summary>
        private bool stop = false;
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Used by the write path to pack values and to hex-encode the AES key; the read path uses
        /// a local FormatData instead.
        /// </summary>
        FormatData formatdata = new FormatData();

        /// <summary>
        /// Only visible checkboxes are toggled, so controls hidden in the designer or by
        /// GetLocalLanguage keep their state. ckAll sits in the same group box, but assigning its
        /// own value raises no further CheckedChanged because the value does not change.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Localised texts and combo items are filled here, once, when the control first loads.
        /// </summary>
        private void MeterPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }


        /// <summary>
        /// The order of the items added here is the value contract: read sets SelectedIndex from
        /// the meter's digit and write sends SelectedIndex back, so reordering or inserting items
        /// changes what is written. Calling this again would append duplicate items.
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
            cbPF.Text = lang.GetLanguage("DlmsCmd500128");

            // Two items, so the meter digit read for this combo must be 0 or 1; any other digit
            // makes the SelectedIndex assignment throw.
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

            // cbDigiNums and cbMeterType get their items from the designer; only their starting
            // selection is set here.
            cbDigiNums.SelectedIndex = 0;

            lbIRE.Text = lang.GetLanguage("IRE");
            lbERE.Text = lang.GetLanguage("ERE");

            ckAesKey.Text = lang.GetLanguage("AES128Key") + "(" + lang.GetLanguage("WriteOnly") + ")";
            lbPwdInfo.Text = lang.GetLanguage("Need16Password");

            cbMeterType.SelectedIndex = 0;
            ckMeterType.Text = lang.GetLanguage("DlmsCmd500074");

            // Hiding these also keeps ckAll from checking them, but read and write still honour
            // their Checked state if it was set before.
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


 


        /// <summary>
        /// Wired to ckCountWay_DL.CheckedChanged; the body is empty, so toggling it has no effect
        /// beyond the checkbox itself.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Wired to txtMeterNo.KeyPress; with an empty body every key reaches the box, so only
        /// MaxLength limits what can be typed.
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        /// <summary>
        /// Reads each checked parameter from the meter and shows the decoded value in its control.
        /// Steps run in order and a failed read is logged and skipped, so one bad parameter does
        /// not stop the rest.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ncfgfile = new IniFiles.IniFiles();
            // Settings come from sys.cfg beside the executable, with the third argument as the
            // default when a key is missing.
            ncfgfile.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            //set default values
            string szCom = ncfgfile.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a non-numeric value in the file
            // throws before any port is opened.
            int nBaud = Convert.ToInt32(ncfgfile.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleep = Convert.ToInt32(ncfgfile.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWait = Convert.ToInt32(ncfgfile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoop = Convert.ToUInt32(ncfgfile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            
            p.RS485 = Convert.ToBoolean(ncfgfile.ReadStrValue("COM", "RS485", "False"));

            string szMeterNo = ncfgfile.ReadStrValue("Config", "MeterNo", "");
            string szPriAddr = ncfgfile.ReadStrValue("Config", "PriAddr", "17");
            string szMeterAddr = ncfgfile.ReadStrValue("Config", "MeterAddr", "");
            string szPass = ncfgfile.ReadStrValue("Config", "Password", "");

            p.SetCom(szCom, nBaud);
            // Addresses are left-padded to two characters, for example "1" becomes "01" and an
            // empty MeterAddr becomes "00"; "17" is unchanged.
            p.SetPara(szPriAddr.PadLeft(2, '0'), szMeterAddr.PadLeft(2, '0'), szMeterNo);
            p.Password = szPass;
            p.EK = null;
            p.SleeppingTime = nSleep;
            p.WaittingTime = nWait;


            string ret = "";

            FormatData format = new FormatData();

            try
            {
                // The button stays disabled while the loop runs, and the finally block re-enables
                // it.
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the method returns, but the finally block still resets the
                // meter and closes the port.
                if (!p.ShakingHand(ref ret))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                else
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string sql=string.Empty;
                string obis = string.Empty;
                int nCmdID=0;

                // Five steps. The case labels are not in order: i = 2 reads 500065 and i = 3 reads
                // 500064, so the decoding switch below has to use the same index for each command.
                for (int i = 0; i < 5; i++)
                {
                    // Lets the UI repaint and process clicks between meter requests, since this
                    // loop runs on the UI thread.
                    Application.DoEvents();
                    if (stop) return;
                    
                    int cmdid=0;
                    switch (i)
                    {
                        case 0: if (!ckMeterNumber.Checked) continue;
                            cmdid = 500000;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            break;
                        case 1: if (!ckCountWay_ZXYG.Checked) continue;
                            cmdid = 500063;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            break;
                        case 3: if (!ckCountWay_DL.Checked) continue;
                            cmdid = 500064;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            break;
                        case 2: if (!ckCountWay_WG.Checked) continue;
                            cmdid = 500065;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            break;
                        case 4: if (!cbPF.Checked) continue;
                            cmdid = 500128;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbPF.Text + "......");
                            break;

                    }

                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    // A command id with no table row silently skips the step; the braces that
                    // follow only open a scope.
                    if (dt.Rows.Count == 0) { continue; }
                    {
                        string unit = "";
                        int scaler = 0;
                        string prevdata="";
                        

                        obis = dt.Rows[0]["Obis"].ToString();
                        nCmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                        obis=format.OBISToString(obis);
                        // For example, ClassID "0001" and Attribute "0200" around the converted
                        // OBIS give the same layout as the operator write near the end of the
                        // write handler.
                        string readCmd = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                        scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                        unit = dt.Rows[0]["DataUnits"].ToString();

                        string ClassID = dt.Rows[0]["ClassID"].ToString();
                        // For register classes 0003 and 0004 reading the value attribute,
                        // attribute 0300 is read first and its scaler and unit replace those from
                        // the table row.
                        if ((ClassID == "0003" || ClassID == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                        {
                            string MeterCmd = dt.Rows[0]["ClassID"].ToString() + obis + "0300";
                            p.MeterCmd = MeterCmd;
                            prevdata = p.Read();
                            if (prevdata == "" || prevdata == null)
                            {
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                                // Without a scaler and unit the value is not read at all, and the
                                // step moves on.
                                continue ;
                            }
                            prevdata = format.GetDetailData_DLMS(prevdata);
                            // The detail text is split on commas: field 0 is the scaler and field
                            // 1 the unit code byte.
                            string[] cell = prevdata.Split(',');

                            scaler = Convert.ToInt16(cell[0]);
                            unit = format.GetDlmsUnit(Convert.ToByte(cell[1]));
                            
                        }

                        p.MeterCmd = readCmd;
                        ret = p.Read();
                        if (ret == "" || ret == null)
                        {
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                        }
                        else
                        {
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            
                            switch (i)
                            {
                                //抄表数据
                                case 0:
                                    this.txtMeterNo.Text = format.GetDetailDataWithScalerAndUnit(nCmdID, ret, scaler, unit);
                                    break;

                                case 1:
                                    // The single character at position 3 of the reply is taken as
                                    // a digit and used as the combo index directly.
                                    this.cbCountWay_ZXYG.SelectedIndex = Convert.ToInt16(ret.Substring(3, 1));
                                    break;

                                case 3:
                                    this.cbCountWay_DL.SelectedIndex = Convert.ToInt16(ret.Substring(3, 1));
                                    break;
                                case 2:
                                    // The meter codes 0, 1, 5 and 7 map to combo indices 0 to 3,
                                    // the inverse of the write mapping; any other code leaves the
                                    // current selection unchanged.
                                    int k = Convert.ToInt16(ret.Substring(3, 1));
                                    if (k == 0)
                                        this.cbCountWay_WG.SelectedIndex = 0;
                                    else if (k == 1)
                                        this.cbCountWay_WG.SelectedIndex = 1;
                                    else if (k == 5)
                                        this.cbCountWay_WG.SelectedIndex = 2;
                                    else if (k == 7)
                                        this.cbCountWay_WG.SelectedIndex = 3;
                                    break;

                                case 4:
                                    // Everything from position 2 on is parsed as hex and divided
                                    // by 1000, for example "03E8" gives 1000 and so 1.000.
                                    nudPowerFactor.Value =ClampToRange(nudPowerFactor, Convert.ToInt32(ret.Substring(2), 16)/1000M);
                                    break;




                            }
                        }

                    }
                }

               
            }
            finally
            {
                // This runs after a failed handshake and after a stop return too, so the link is
                // always released.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes each checked parameter, then always writes the operator id from sys.cfg once the
        /// handshake has succeeded. The AES key length is checked before any port work so a bad key
        /// costs no connection.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if(ckAesKey.Checked)
            {
                // Sixteen characters matches the box's MaxLength, so only shorter keys can fail
                // here.
                if((txtAesKey.Text.Length!=16))
                {
                    dlg.ErrorDlg("Need16Password");
                    return;
                }
            }

            IniFiles.IniFiles ncfgfile = new IniFiles.IniFiles();
            ncfgfile.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            //set default values
            string szCom = ncfgfile.ReadStrValue("COM", "COM", "COM1");
            int nBaud = Convert.ToInt32(ncfgfile.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleep = Convert.ToInt32(ncfgfile.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWait = Convert.ToInt32(ncfgfile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoop = Convert.ToUInt32(ncfgfile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ncfgfile.ReadStrValue("COM", "RS485", "False"));

            string szMeterNo = ncfgfile.ReadStrValue("Config", "MeterNo", "");
            string szPriAddr = ncfgfile.ReadStrValue("Config", "PriAddr", "17");
            string szMeterAddr = ncfgfile.ReadStrValue("Config", "MeterAddr", "");
            string szPass = ncfgfile.ReadStrValue("Config", "Password", "");

            p.SetCom(szCom, nBaud);
            p.SetPara(szPriAddr.PadLeft(2, '0'), szMeterAddr.PadLeft(2, '0'), szMeterNo);
            p.Password = szPass;
            p.EK = null;
            p.SleeppingTime = nSleep;
            p.WaittingTime = nWait;


            string ret = "";

            FormatData format = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref ret))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                else
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string sql = string.Empty;
                string obis = string.Empty;
                string MeterCmd=string.Empty;
                string data = string.Empty;
                string operatorid = string.Empty;
                bool blnRet;

                // Seven steps, and here i = 2 is 500064 and i = 3 is 500065, the reverse of the
                // read loop's numbering; each loop is consistent only within itself.
                for (int i = 0; i < 7; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0: if (!ckMeterNumber.Checked) continue;
                            cmdid = 500000;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            // The meter number text is sent as hex-encoded ASCII characters.
                            data = format.AscToStrHex(txtMeterNo.Text);
                            break;
                        case 1: if (!ckCountWay_ZXYG.Checked) continue;
                            cmdid = 500063;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            // The combo index is sent as the value, so the item order set in
                            // GetLocalLanguage defines the codes.
                            data = cbCountWay_ZXYG.SelectedIndex.ToString();
                            break;
                        case 2: if (!ckCountWay_DL.Checked) continue;
                            cmdid = 500064;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            data = cbCountWay_DL.SelectedIndex.ToString();
                            break;
                        case 3: if (!ckCountWay_WG.Checked) continue;
                            cmdid = 500065;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            // Indices 0 to 3 become codes 0, 1, 5 and 7, matching the read
                            // mapping.
                            if (cbCountWay_WG.SelectedIndex == 0)
                                data = "0";
                            else if (cbCountWay_WG.SelectedIndex == 1)
                                data = "1";
                            else if (cbCountWay_WG.SelectedIndex == 2)
                                data = "5";
                            else if (cbCountWay_WG.SelectedIndex == 3)
                                data = "7";
                            break;
                        case 4: if (!cbPF.Checked) continue;
                            cmdid = 500128;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbPF.Text + "......");
                            // Scaled to an integer in thousandths, for example 0.850 becomes
                            // "850"; the cast truncates any extra digits.
                            data = ((int)(nudPowerFactor.Value*1000)).ToString();
                            break;
                        case 5: if (!ckAesKey.Checked) continue;
                            cmdid = 512007;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckAesKey.Text+ "......");
                            data =formatdata.AscToStrHex(txtAesKey.Text);
                            break;
                        case 6: if (!ckMeterType.Checked) continue;
                            cmdid = 500074;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckMeterType.Text + "......");
                            // Meter types are numbered from 1, so "3P3W" sends 1 and "3P4W CT PT"
                            // sends 6.
                            data =(cbMeterType.SelectedIndex+1).ToString();
                            break;
                    }

                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) { continue; }
                    {
                        int datatype = 0;

                        // The row's DataType chooses how PackDlmsFormatData encodes the value.
                        datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                        obis = dt.Rows[0]["Obis"].ToString();
                        obis = format.OBISToString(obis);
                        MeterCmd = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                        // Write_YN from the row sets the WriteOrAction mode for this command.
                        p.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                        p.MeterCmd = MeterCmd;
                        p.WriteData = formatdata.PackDlmsFormatData(data, datatype);

                        // A failed write is only logged; the loop carries on with the next checked
                        // step.
                        blnRet = p.Write();

                        {
                            if (!blnRet)
                            {
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")" + "\r");
                            }
                            else
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        }


                    }


                }


                  // Runs whenever the loop completes, even if no box was checked; its result is
                  // not logged.
                  operatorid = ncfgfile.ReadStrValue("Config", "Operator", "");
                 p.WriteOrAction = 1;
                 p.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                 // The operator id is hex-encoded ASCII packed with data type 9, written to class
                 // 0001, attribute 0200 of OBIS 0.0.96.1.3.255.
                 p.WriteData = format.PackDlmsFormatData(format.AscToStrHex(operatorid), 9);
                 blnRet = p.Write();
                
            }
            finally
            {
                // Runs on every exit after the try starts, including the handshake failure path.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }

        }

        /// <summary>
        /// Pads the number to eight characters with leading zeros, for example "1234" becomes
        /// "00001234"; text of eight or more characters is left as it is.
        /// </summary>
        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            this.txtMeterNo.Text = txtMeterNo.Text.PadLeft(8, '0');
        }

        /// <summary>
        /// Wired to the group box's Enter event; the empty body does nothing.
        /// </summary>
        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }




    }
}
