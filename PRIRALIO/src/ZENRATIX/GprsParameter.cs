/*
 * A Windows Forms panel that reads, writes, saves, imports and exports the cellular link settings
 * of a DLMS meter. On Load it labels the rows, fills cbMode and reads MeterKind from sys.cfg. The
 * read and write handlers open a Protocol on the serial link set in sys.cfg and perform a
 * handshake. They then walk fixed item indexes, turning each checked row into a CmdID that is
 * looked up in Command_DLMS to build a ClassID + OBIS + Attribute command. Export packs the same
 * commands and data without contacting the meter and passes them to CfgFile. Save and Import move
 * editor values through .gprs files, guarded by MeterKind. The stop flag, MeterKind and the main
 * form used for logging are shared across the handlers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.ZENRATIX
{
    /// <summary>
    /// Settings panel for the cellular link of one meter. Each row pairs a checkbox with an editor.
    /// Only checked rows are read, written or exported. Each row maps to a CmdID in the
    /// Command_DLMS table, which supplies class, OBIS code, attribute, data type and scaling.
    /// </summary>
    public class GprsParameter : UserControl
    {
        /// <summary>
        /// Held as Form and cast to Main_ZENRATIX at every log call. The constructor only accepts
        /// Main_ZENRATIX, so the cast holds.
        /// </summary>
        Form main;
        /// <summary>
        /// A single Language instance supplies every caption, dialog text and log text through
        /// GetLanguage keys, both here and in the handlers.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// The read, write and export handlers each declare a local FormatData also named format,
        /// so inside those methods the local one is used and this field is not.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the error and info dialogs, for example the address check, handshake failures, the
        /// MeterKind mismatch on Import and the confirmation after Save.
        /// </summary>
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// Set by the Stop button and polled once per item in the read, write and export loops.
        /// Read and write clear it when they start.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Built with DatabaseFunc.Kind. The read, write and export loops each run one Command_DLMS
        /// query through GetTable for every checked item.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        

        /// <summary>
        /// Meter kind from sys.cfg, read on Load. Save stamps it into .gprs files, and Import
        /// refuses a file whose value differs.
        /// </summary>
        string MeterKind = "";

        /// <summary>
        /// canread and canwrite only enable the two meter buttons; save, import and export stay
        /// available either way.
        /// </summary>
        public GprsParameter(Main_ZENRATIX m,bool canread,bool canwrite)
        {
            // Must run first, because it creates the buttons and editors that the next lines and
            // every handler use.
            InitializeComponent();
            // Kept for the log calls. The read and write handlers cast it back to Main_ZENRATIX to
            // call WriteLogInRichedit.
            main = m;
            // A disabled button can't be clicked, so its handler never runs. The handlers set
            // their own button back to enabled only in finally, after a click on an enabled
            // button.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Returns true when the text is a dotted IPv4 address. Otherwise it shows an error dialog
        /// and returns false, so callers only need to return.
        /// </summary>
        public bool checkIpAddress(string ipAddr)
        {
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^((1??\d{1,2}|2[0-4]\d|25[0-5])\.){3}(1??\d{1,2}|2[0-4]\d|25[0-5])$");
            if (reg.Match(ipAddr).Success)
            {
                return true;
            }
            else
            {   
                // The dialog is raised here, so neither the write nor the export handler shows its
                // own message after a false result.
                dlg.ErrorDlg(lang.GetLanguage("WrongIPAdress"));
                return false;
            }
        }

        /// <summary>
        /// Must run before anything reads cbMode. It adds the two mode items, index 0 server and
        /// index 1 client, and only then selects index 0. The mode mapping in read and write relies
        /// on that item order.
        /// </summary>
        private void GetLocalLanguage()
        {
            // this.Text is reused by btnExportCfg_Click as the header line of the exported list,
            // so changing the caption key changes that header as well.
            this.Text = lang.GetLanguage("GprsParameter");
            // The select-all checkbox carries the same caption as the panel.
            ckAll.Text = lang.GetLanguage("GprsParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            // Captions for the DLMS rows use the key DlmsCmd plus the CmdID sent for that row.
            // Primary and backup rows share key 510000 and 510001 and differ only by the Main or
            // Backup suffix, while the handlers send 510011 and 510012 for the backup rows.
            ckIPAddress.Text = lang.GetLanguage("DlmsCmd510000") + lang.GetLanguage("Main");
            ckPort.Text = lang.GetLanguage("DlmsCmd510001") + lang.GetLanguage("Main");
           
            ckIPAddress2.Text = lang.GetLanguage("DlmsCmd510000") + lang.GetLanguage("Backup");
            ckPort2.Text = lang.GetLanguage("DlmsCmd510001") + lang.GetLanguage("Backup");
            ckAPN.Text = lang.GetLanguage("DlmsCmd510002");
            ckUserName.Text = lang.GetLanguage("DlmsCmd510003");
            ckPwd.Text = lang.GetLanguage("DlmsCmd510004");
            ckMode.Text = lang.GetLanguage("DlmsCmd510005");
            ckSleepInterval.Text = lang.GetLanguage("DlmsCmd510006");
            ckRewatchInterval.Text = lang.GetLanguage("DlmsCmd510007");
            ckHeartInterval.Text = lang.GetLanguage("DlmsCmd510008");
            // The suffix marks activation as write-only. The read loop has no index for it, while
            // the write and export loops handle it at index 12.
            ckActive.Text = lang.GetLanguage("DlmsCmd510009") + "("+lang.GetLanguage("WriteOnly") +")";
            // Items are appended on each call, and Load is the caller here. A second call would
            // add a further two items and shift nothing, but it would leave four entries.
            cbMode.Items.Add(lang.GetLanguage("ServerMode"));
            cbMode.Items.Add(lang.GetLanguage("ClientMode"));

            ckDesKey.Text = lang.GetLanguage("DlmsCmd510010");
            // btnExportCfg is not relabelled here, so it keeps the text set in
            // InitializeComponent.
            btnImport.Text = lang.GetLanguage("Import");
            btnSave.Text = lang.GetLanguage("Save");


            cbMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads each checked item from the meter over the serial port set in sys.cfg and fills the
        /// editors. A failed item is logged and skipped, and the loop carries on with the next one.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Link settings come from sys.cfg beside the executable. Missing keys fall back to
            // COM1, 1200 baud, 200 sleeping time and 1500 waiting time.
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            // sys.cfg is resolved next to the executable, not in the working directory.
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strCom = inif.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on a non-numeric entry. These conversions run before the try
            // block, so such a failure happens before the port is opened and before the button is
            // disabled.
            int nBaudRate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleepingTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaittingTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoopNums = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared before the loop, so a Stop clicked during an earlier run does not end this
            // one at its first item.
            stop = false;

            // A new Protocol in DLMS mode is created for every click. The finally block below
            // resets the meter and closes its port.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts "True" or "False" in any letter case and throws on other
            // text.
            protocol.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));

            // Meter identity and password come from the Config section and are applied to the
            // protocol below before the handshake.
            string strMeterNo = inif.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = inif.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = inif.ReadStrValue("Config", "MeterAddr", "");
            string strPassWord = inif.ReadStrValue("Config", "Password", "");
            // The port and baud rate are set before SetPara and before any exchange with the
            // meter.
            protocol.SetCom(strCom, nBaudRate);
            // Addresses are left-padded to two characters, e.g. "7" becomes "07". The default
            // primary address is "17".
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            // An empty password is passed through as "" when the key is missing.
            protocol.Password = strPassWord;
            protocol.EK = null;
            protocol.SleeppingTime = nSleepingTime;
            protocol.WaittingTime = nWaittingTime;

            // Filled by ShakingHand through ref. It is only read when the handshake fails.
            string ret = "";

            // A local FormatData that shadows the field of the same name for the rest of this
            // method.
            FormatData format = new FormatData();

            // Every exit after this point goes through finally, including the early returns on
            // handshake failure and on Stop, so the meter is reset and the port closed.
            try
            {
                // Disabled for the whole session, so a click processed by Application.DoEvents in
                // the loop can't start a second read. finally re-enables it.
                btnReadMeter.Enabled = false;
                // Set back to Default in finally, including on the early returns.
                this.Cursor = Cursors.WaitCursor;
                
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure ret holds a language key, which becomes the dialog text.
                if (!protocol.ShakingHand(ref ret))
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));    
                    return;
                }
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                // Holds the query first, then the OBIS string, then the meter reply; see the notes
                // further down.
                string sql = string.Empty;
                string sRCCommand = string.Empty;
                // Twelve items, 0–11. Activation (510009) is write-only and has no read step. The
                // index used in this switch must match the index in the result switch further
                // down.
                for (int i = 0; i < 12; i++)
                {
                    // Lets a Stop click be handled between items. The exchange already in progress
                    // is not interrupted.
                    Application.DoEvents();

                    // The return still passes through finally, so the meter reset and port close
                    // happen on Stop too.
                    if (stop)
                        return;

                    // Every case either sets nCmd or skips the item, so the lookup below never
                    // runs with 0.
                    int nCmd = 0;
                    // Each case tests its row checkbox and continues to the next index when it is
                    // unchecked, so unchecked rows cost no database query or meter exchange.
                    switch (i)
                    {
                        case 0:
                            {
                                if (!ckMode.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510005;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckMode.Text+"......");
                                }
                            } break;
                        case 1:
                            {
                                if (!ckIPAddress.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510000;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckIPAddress.Text+"......");
                                }
                            } break;
                        case 2:
                            {
                                if (!ckPort.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510001;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckPort.Text + "......");
                                }
                            } break;
                        case 3:
                            {
                                if (!ckIPAddress2.Checked)
                                    continue;
                                else
                                {
                                    // The backup address row uses CmdID 510011, not the 510000
                                    // shown in its caption key.
                                    nCmd = 510011;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckIPAddress2.Text + "......");
                                }
                            } break;
                        case 4:
                            {
                                if (!ckPort2.Checked)
                                    continue;
                                else
                                {
                                    // The backup port row uses CmdID 510012.
                                    nCmd = 510012;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckPort2.Text + "......");
                                }
                            } break;
                        case 5:
                            {
                                if (!ckAPN.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510002;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckAPN.Text + "......");
                                }
                            } break;
                        case 6:
                            {
                                if (!ckUserName.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510003;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckUserName.Text + "......");
                                }
                            } break;
                        case 7:
                            {
                                if (!ckPwd.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510004;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckPwd.Text + "......");
                                }
                            } break;
                        case 8:
                            {
                                if (!ckSleepInterval.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510006;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckSleepInterval.Text + "......");
                                }
                            } break;
                        case 9:
                            {
                                if (!ckRewatchInterval.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510007;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckRewatchInterval.Text + "......");
                                }
                            } break;
                        case 10:
                            {
                                if (!ckHeartInterval.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510008;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckHeartInterval.Text + "......");
                                }
                            } break;
                        case 11:
                            {
                                if (!ckDesKey.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510010;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckDesKey.Text + "......");
                                }
                            } break;
                    }

                    // The CmdID is an integer formatted into the query text, for example "Select *
                    // From Command_DLMS Where CmdID=510005".
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, nCmd);
                    // The first matching row is used, and any further rows with the same CmdID are
                    // ignored.
                    DataTable dt = database.GetTable(sql);
                    // A command missing from the database skips the item with no log line.
                    if (dt.Rows.Count == 0)
                        continue;

                    string strUnit = "";
                    int nZoomIn = 0;
                    // sql is reused: first for the OBIS text, then for the meter reply further
                    // down.
                    sql = dt.Rows[0]["Obis"].ToString();
                    // Read back from the row, so it equals nCmd. It is passed to
                    // GetDetailDataWithScalerAndUnit to select how the reply is shown.
                    int nCmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    // Converts the stored Obis column into the form placed inside the command
                    // text. The same conversion is used for the attribute 3 command below.
                    sql = format.OBISToString(sql);
                    // Command text is ClassID + OBIS string + Attribute, the same layout as the
                    // operator write in the write handler.
                    sRCCommand = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // Scaler and unit default to the database columns. The block below replaces
                    // them for registers.
                    nZoomIn = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    // The DataUnits column is the unit text used for non-register rows and for
                    // registers whose attribute 3 read succeeds before it is replaced.
                    strUnit = dt.Rows[0]["DataUnits"].ToString();

                    // ClassID is compared as text, so the column must hold the four-digit form,
                    // such as "0003", for the register branch to be taken.
                    string cls = dt.Rows[0]["ClassID"].ToString();
                    // For DLMS Register (class 3) and Extended register (class 4), the value is
                    // attribute 2 and its scaler and unit are attribute 3. Attribute 3 is
                    // therefore read first, so the value read next can be scaled. If that first
                    // read fails, the whole item is skipped.
                    if ((cls == "0003" || cls == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // At this point sql holds the converted OBIS string, so this command
                        // addresses the same object as sRCCommand but attribute 3.
                        string capCmd = dt.Rows[0]["ClassID"].ToString() + sql + "0300";

                        // MeterCmd is overwritten here, which is why it is set again to sRCCommand
                        // before the value read.
                        protocol.MeterCmd = capCmd;
                        sql = protocol.Read();
                        if (sql == "" || sql == null)
                        {
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }

                        // Decodes the raw attribute 3 reply into the "scaler,unit" text split
                        // below.
                        sql = format.GetDetailData_DLMS(sql);

                        // The decoded reply is "scaler,unit". The first field is the scaler, and
                        // the second is a unit code that is turned into its unit text.
                        string[] vs = sql.Split(',');

                        // For example, a decoded "-1,30" gives nZoomIn -1 and strUnit from
                        // GetDlmsUnit(30). Both then override the database defaults for this item
                        // only.
                        nZoomIn = Convert.ToInt16(vs[0]);
                        strUnit = format.GetDlmsUnit(Convert.ToByte(vs[1]));
                    }


                    // Must follow the optional attribute 3 read, which left MeterCmd pointing at
                    // attribute 3.
                    protocol.MeterCmd = sRCCommand;

                    // An empty or null reply counts as a failure.
                    sql = protocol.Read();
                    if (sql == "" || sql == null)
                    {
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }

                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // Only the interval cases 8–10 use dec, which holds the byte value before it
                    // is clamped into the control.
                    decimal dec = 0.0M;
                    switch (i)
                    {
                        case 0:
                            {
                                // The reply text from the fourth character on is compared with
                                // "3". A match selects index 0 and anything else selects index 1,
                                // mirroring the write, which sends 3 for index 0.
                                if (sql.Substring(3) == "3")
                                    cbMode.SelectedIndex = 0;
                                else
                                    cbMode.SelectedIndex = 1;
                            } break;
                        case 1:
                            {
                                // The address is shown as the decoded text. The write handler
                                // turns dotted text back into one number before sending it.
                                txtIPAddress.Text = format.GetDetailDataWithScalerAndUnit(nCmdID, sql, nZoomIn, strUnit);
                            } break;
                        case 2:
                            {
                                // numPort has Minimum 1, and assigning a value below Minimum
                                // throws. A port of 0 from the meter is therefore shown as 1.
                                numPort.Value = Convert.ToUInt32(format.GetDetailDataWithScalerAndUnit(nCmdID, sql, nZoomIn, strUnit))==0?1:Convert.ToUInt32(format.GetDetailDataWithScalerAndUnit(nCmdID, sql, nZoomIn, strUnit));
                               
                            } break;
                        case 3:
                            {
                                // txtIPAddress2 is hidden in the designer but still receives the
                                // value when its row is checked.
                                txtIPAddress2.Text = format.GetDetailDataWithScalerAndUnit(nCmdID, sql, nZoomIn, strUnit);
                            } break;
                        case 4:
                            {
                                // The same 0-to-1 substitution as the primary port, because
                                // numPort2 also has Minimum 1.
                                numPort2.Value = Convert.ToUInt32(format.GetDetailDataWithScalerAndUnit(nCmdID, sql, nZoomIn, strUnit))==0?1:Convert.ToUInt32(format.GetDetailDataWithScalerAndUnit(nCmdID, sql, nZoomIn, strUnit));
                            } break;
                        case 5:
                            {
                                // Text rows get the decoded reply with strUnit passed through, so
                                // any unit text from the row appears in the box.
                                txtAPN.Text = format.GetDetailDataWithScalerAndUnit(nCmdID, sql, nZoomIn, strUnit);
                            } break;
                        case 6:
                            {
                                // The same display path as the APN.
                                txtUserName.Text = format.GetDetailDataWithScalerAndUnit(nCmdID, sql, nZoomIn, strUnit);
                            } break;
                        case 7:
                            {
                                // The same display path as the APN.
                                txtPwd.Text = format.GetDetailDataWithScalerAndUnit(nCmdID, sql, nZoomIn, strUnit);
                            } break;
                        case 8:
                            {
                                // Convert.ToByte throws OverflowException above 255, the same
                                // bound as the control Maximum. A 0 is raised to Minimum 1 so the
                                // assignment does not throw. The unit is passed as "" so the text
                                // holds only the number.
                                dec = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(nCmdID, sql, nZoomIn, ""));
                                numSleepInterval.Value = dec < numSleepInterval.Minimum ? numSleepInterval.Minimum : dec;
                            } break;
                        case 9:
                            {
                                // Same conversion and clamping as the sleep interval.
                                dec = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(nCmdID, sql, nZoomIn, ""));
                                numRewatchInterval.Value = dec < numRewatchInterval.Minimum ? numRewatchInterval.Minimum : dec;
                            } break;
                        case 10:
                            {
                                // Same conversion and clamping as the sleep interval.
                                dec = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(nCmdID, sql, nZoomIn, ""));
                                numHeartInterval.Value = dec < numHeartInterval.Minimum ? numHeartInterval.Minimum : dec;
                            } break;
                        case 11:
                            {
                                // The text is shown as returned, without the 16-character left
                                // padding that txtDesKey_Leave applies to typed input.
                                txtDesKey.Text = format.GetDetailDataWithScalerAndUnit(nCmdID, sql, nZoomIn, strUnit);
                            } break;
                    }
                }
            }
            finally
            {
                // Runs even when the handshake failed or Stop ended the loop.
                protocol.ResetMeter();
                // ResetMeter runs before CloseCom, while the port is still open.
                protocol.CloseCom();
                // The cursor and button are restored after the port is closed, so the button
                // becomes clickable only after the session has ended.
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        private void GprsParameter_Load(object sender, EventArgs e)
        {
            // Runs first, so cbMode has its two items and a selection before anything else touches
            // it.
            GetLocalLanguage();

            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            // The same sys.cfg beside the executable that the meter handlers read.
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";

            // An empty default means a file saved without a MeterKind in sys.cfg matches only
            // another empty value on Import.
            MeterKind = inif.ReadStrValue("Config", "MeterKind", "");
        }

        /// <summary>
        /// Only visible checkboxes follow ckAll, so rows hidden in the designer (DES key, backup
        /// address and port) keep their state. ckAll sits in the same group, but assigning it its
        /// own value changes nothing and raises no further CheckedChanged.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only direct children of the group box are visited. Checkboxes elsewhere would not
            // follow ckAll.
            foreach (Control c in gbMeterPara.Controls)
            {
                // Non-checkbox controls such as text boxes, numeric editors and labels give null
                // here and are passed over.
                CheckBox ck = c as CheckBox;
                if (ck==null)
                    continue;

                // ckActive is visible, so select-all also checks activation. Write and Export will
                // then send it unless TCPIP in sys.cfg clears it.
                if(ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Writes each checked item, then records the operator name from sys.cfg in the meter. A
        /// failed item is logged and skipped, and the operator write still follows.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Only the primary address is validated up front, and only when it will be written.
            if (ckIPAddress.Checked)
            {
                // checkIpAddress shows its own error, so an invalid address ends the click before
                // sys.cfg is read or any port is opened.
                if (!checkIpAddress(txtIPAddress.Text))
                    return;
            }

            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            // Read here before the port settings because the TCPIP check below needs it.
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";


            // With TCPIP set in sys.cfg, activation is unchecked with a notice, and the remaining
            // items are still written.
            if (Convert.ToBoolean(inif.ReadStrValue("Config", "TCPIP", "false")) && ckActive.Checked)
            {
                // The notice is shown once per click and the write then continues with the other
                // checked rows.
                dlg.InfoDlg(lang.GetLanguage("CanNotActive"));
                // Unchecking also changes the visible box, so after the click the panel shows that
                // activation was not sent.
                ckActive.Checked = false;
            }


            // Port, timing and meter identity are read exactly as in the read handler, with the
            // same defaults.
            string strCom = inif.ReadStrValue("COM", "COM", "COM1");
            int nBaudRate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleepingTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaittingTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoopNums = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared here, as in the read handler, so an earlier Stop does not end this run.
            stop = false;

            // A fresh protocol object for this write session, reset and closed in finally.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));

            string strMeterNo = inif.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = inif.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = inif.ReadStrValue("Config", "MeterAddr", "");
            string strPassWord = inif.ReadStrValue("Config", "Password", "");
            protocol.SetCom(strCom, nBaudRate);
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            protocol.Password = strPassWord;
            protocol.EK = null;
            protocol.SleeppingTime = nSleepingTime;
            protocol.WaittingTime = nWaittingTime;

            // Only read when the handshake fails, to pick the dialog text.
            string ret = "";

            // This local copy shadows the field for the rest of the method.
            FormatData format = new FormatData();

            try
            {
                // Disabled so a click handled by DoEvents in the loop can't start a second write.
                // finally re-enables it.
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake returns through finally, so the meter is still reset and the
                // port closed.
                if (!protocol.ShakingHand(ref ret))
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string sql = string.Empty;
                string sRCCommand = string.Empty;
                // Holds the value text for the current item before PackDlmsFormatData encodes it
                // by the row DataType.
                string strWriteData = string.Empty;
                // Thirteen items: the twelve read items plus activation at index 12, which is
                // written last.
                for (int i = 0; i < 13; i++)
                {
                    // Lets a Stop click between items be handled. A write already in progress is
                    // not interrupted.
                    Application.DoEvents();

                    if (stop)
                        return;

                    // Every case either sets a CmdID or continues, so the lookup below does not
                    // run with 0.
                    int nCmd = 0;
                    // Indexes 0–11 use the same rows and CmdIDs as the read switch, and index 12
                    // adds activation.
                    switch (i)
                    {
                        case 0:
                            {
                                if (!ckMode.Checked)
                                    continue;
                                else
                                {
                                    // For example, the Server item at index 0 gives "1", which
                                    // becomes "3"; the Client item at index 1 gives "2".
                                    nCmd = 510005;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckMode.Text + "......");
                                    // Combo index 0 is sent as 3 and index 1 as 2.
                                    strWriteData = (cbMode.SelectedIndex + 1).ToString();
                                    if (strWriteData == "1")
                                        strWriteData = "3";
                                }
                            } break;
                        case 1:
                            {
                                if (!ckIPAddress.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510000;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckIPAddress.Text + "......");
                                    // The primary address passed checkIpAddress, so the text
                                    // splits into four parts.
                                    string[] vs = txtIPAddress.Text.Split('.');
                                    strWriteData = "";
                                    for (int a = 0; a < 4; a++)
                                        strWriteData += Convert.ToByte(vs[a]).ToString("X2");
                                    strWriteData = Convert.ToUInt32(strWriteData, 16).ToString();
                                }
                            } break;
                        case 2:
                            {
                                if (!ckPort.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510001;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckPort.Text + "......");
                                    // The value has no decimal places, so the text is a plain
                                    // integer such as "8080".
                                    strWriteData = numPort.Value.ToString();
                                }
                            } break;
                        case 3:
                            {
                                if (!ckIPAddress2.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510011;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckIPAddress2.Text + "......");
                                    // The backup address goes through the same octet-to-number
                                    // conversion as the primary one.
                                    string[] vs = txtIPAddress2.Text.Split('.');
                                    strWriteData = "";
                                    for (int a = 0; a < 4; a++)
                                        strWriteData += Convert.ToByte(vs[a]).ToString("X2");
                                    strWriteData = Convert.ToUInt32(strWriteData, 16).ToString();
                                }
                            } break;
                        case 4:
                            {
                                if (!ckPort2.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510012;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckPort2.Text + "......");
                                    // Same integer text as the primary port.
                                    strWriteData = numPort2.Value.ToString();
                                }
                            } break;
                        case 5:
                            {
                                if (!ckAPN.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510002;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckAPN.Text + "......");
                                    // Text items are sent as hex of their characters.
                                    // PackDlmsFormatData then encodes that hex according to the
                                    // DataType of the row.
                                    strWriteData = format.AscToStrHex(txtAPN.Text);
                                }
                            } break;
                        case 6:
                            {
                                if (!ckUserName.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510003;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckUserName.Text + "......");
                                    // Encoded like the APN before packing.
                                    strWriteData = format.AscToStrHex(txtUserName.Text);
                                }
                            } break;
                        case 7:
                            {
                                if (!ckPwd.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510004;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckPwd.Text + "......");
                                    // Encoded like the APN before packing.
                                    strWriteData = format.AscToStrHex(txtPwd.Text);
                                }
                            } break;
                        case 8:
                            {
                                if (!ckSleepInterval.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510006;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckSleepInterval.Text + "......");
                                    // An integer from 1 to 255, the range of the interval
                                    // controls.
                                    strWriteData = numSleepInterval.Value.ToString();
                                }
                            } break;
                        case 9:
                            {
                                if (!ckRewatchInterval.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510007;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckRewatchInterval.Text + "......");
                                    // Same range and text form as the sleep interval.
                                    strWriteData = numRewatchInterval.Value.ToString();
                                }
                            } break;
                        case 10:
                            {
                                if (!ckHeartInterval.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510008;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckHeartInterval.Text + "......");
                                    // Same range and text form as the sleep interval.
                                    strWriteData = numHeartInterval.Value.ToString();
                                }
                            } break;
                        case 11:
                            {
                                if (!ckDesKey.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510010;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckDesKey.Text + "......");
                                    // The key goes through the same character-to-hex step as the
                                    // other text items.
                                    strWriteData = format.AscToStrHex(txtDesKey.Text);
                                }
                            } break;
                        case 12:
                            {
                                if (!ckActive.Checked)
                                    continue;
                                else
                                {
                                    // Reached only when ckActive is still checked after the TCPIP
                                    // check above.
                                    nCmd = 510009;
                                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckActive.Text + "......");
                                    // Activation carries fixed data "00". Whether it goes out as a
                                    // write or an action comes from Write_YN.
                                    strWriteData = "00";
                                }
                            } break;
                    }

                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, nCmd);
                    DataTable dt = database.GetTable(sql);
                    // A missing row skips the item. The caption and "......" were already logged,
                    // so that log line gets no result text.
                    if (dt.Rows.Count == 0)
                        continue;

                    // DataType is passed to PackDlmsFormatData to choose the encoding of
                    // strWriteData.
                    int nDataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    // Built the same way as the value command in the read handler, with the row's
                    // own Attribute.
                    sRCCommand = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();

                    // Write_YN from the row selects write versus action for this command.
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());

                    // The command is set on the protocol before WriteData, and both are consumed
                    // by Write below.
                    protocol.MeterCmd = sRCCommand;
                    // The DataType column selects how the value text is encoded.
                    protocol.WriteData = format.PackDlmsFormatData(strWriteData, nDataType);

                    // A false result is logged with ReturnErrorInfo and the loop moves to the next
                    // item.
                    bool ok = protocol.Write();
                    if (!ok)
                    {
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }

                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                // Runs after the loop unless Stop was pressed. It writes the operator name from
                // sys.cfg to object 0.0.96.1.3.255 (class 1, attribute 2) as data type 9, the same
                // type code convention as the DataType column.
                string strOperator = inif.ReadStrValue("Config", "Operator", "");
                // Set explicitly because the loop leaves WriteOrAction at the Write_YN value of
                // the last item it handled.
                protocol.WriteOrAction = 1;
                // Class "0001" with attribute "0200", built with the same OBISToString conversion
                // as the table rows.
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(strOperator), 9);

                bool bOk = protocol.Write();
            }
            finally
            {
                // Reset and close run on every exit, as in the read handler.
                protocol.ResetMeter();
                

                // Closed after ResetMeter, matching the order used in the read handler.
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                // Re-enabled on every exit, including Stop and handshake failure.
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Empty, but wired to the Enter event in InitializeComponent. Deleting it means removing
        /// that hookup too, or the designer code no longer compiles. The same holds for every empty
        /// handler below.
        /// </summary>
        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }

        private void ckPwd_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckUserName_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckAPN_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckPort_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckIPAddress_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void ckMode_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckSleepInterval_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckRewatchInterval_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ckHeartInterval_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty, so clearing ckActive in the write and export handlers triggers nothing further.
        /// </summary>
        private void ckActive_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void txtIPAddress_TextChanged(object sender, EventArgs e)
        {

        }

        private void numPort_ValueChanged(object sender, EventArgs e)
        {

        }

        private void txtAPN_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtUserName_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtPwd_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty, so setting SelectedIndex in GetLocalLanguage, the read handler or Import has no
        /// side effect beyond the selection.
        /// </summary>
        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void numSleepInterval_ValueChanged(object sender, EventArgs e)
        {

        }

        private void numRewatchInterval_ValueChanged(object sender, EventArgs e)
        {

        }

        private void numHeartInterval_ValueChanged(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only sets the flag. The running loop sees it at the start of the next item.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            // No other state is touched. Buttons and cursor are restored by the handler's own
            // finally or, for export, by its finally.
            stop = true;
        }

        /// <summary>
        /// Handled starts true, so every key is dropped unless it passes the test. The key is
        /// upper-cased first, so only 0–9, A–F and backspace get through.
        /// </summary>
        private void txtDesKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            // Replacing KeyChar changes the character that is inserted. Typing 'a' enters 'A', and
            // backspace is left as it is by ToUpper.
            e.KeyChar = Convert.ToChar(e.KeyChar.ToString().ToUpper());
            if ((e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar >= 'A' && e.KeyChar <= 'F') || e.KeyChar == '\b')
                e.Handled = false;
        }

        /// <summary>
        /// Left-pads to the 16 characters allowed by MaxLength, e.g. "ABC" → "0000000000000ABC". A
        /// 16-character text is unchanged.
        /// </summary>
        private void txtDesKey_Leave(object sender, EventArgs e)
        {
            // An empty box becomes sixteen zeros when focus leaves it.
            txtDesKey.Text = txtDesKey.Text.PadLeft(16, '0');
        }

        /// <summary>
        /// Loads a .gprs file into the editors. Keys sit under section CONFIG and are named after
        /// the controls. Only values are set; checkbox states stay as they are.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            // The filter limits the dialog to .gprs files, the same extension that Save writes.
            dlgOpen.Filter = "GPRS configuration file(*.gprs)|*.gprs";
            if (dlgOpen.ShowDialog() != DialogResult.OK)
                return;

            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            // The chosen file is read as an ini-style file through the same IniFiles class used
            // for sys.cfg.
            inif.IniFileName = dlgOpen.FileName;

            string strMeterKind = inif.ReadStrValue("CONFIG", "MeterKind", "");
            // An empty MeterKind on both sides also counts as a match.
            if (strMeterKind != MeterKind)
            {
                // Nothing has been assigned yet, so a mismatched file leaves every editor
                // unchanged.
                dlg.ErrorDlg(lang.GetLanguage("MeterNotMatch"));
                return;
            }

            // The index from the file must be 0 or 1, the two items added by GetLocalLanguage.
            cbMode.SelectedIndex = Convert.ToInt16(inif.ReadStrValue("CONFIG", "cbMode", "0"));
            // Assigned as read, with no address check. checkIpAddress runs only later, when Write
            // or Export sends a checked primary address.
            txtIPAddress.Text = inif.ReadStrValue("CONFIG", "txtIPAddress", "");
            numPort.Value = Convert.ToInt32(inif.ReadStrValue("CONFIG", "numPort", "0"));

            // The text boxes accept the file text directly. MaxLength limits typing only, not
            // assignment from code.
            txtAPN.Text = inif.ReadStrValue("CONFIG", "txtAPN", "");
            txtUserName.Text = inif.ReadStrValue("CONFIG", "txtUserName", "");
            txtPwd.Text = inif.ReadStrValue("CONFIG", "txtPwd", "");


            // Keys match the names Save writes, so a file from Save round-trips these values.
            numSleepInterval.Value = Convert.ToInt16(inif.ReadStrValue("CONFIG", "numSleepInterval", "0"));

            numRewatchInterval.Value = Convert.ToInt16(inif.ReadStrValue("CONFIG", "numRewatchInterval", "0"));
            numHeartInterval.Value = Convert.ToInt16(inif.ReadStrValue("CONFIG", "numHeartInterval", "0"));
            // The backup address and port are restored into their hidden controls. txtDesKey is
            // neither saved nor imported.
            txtIPAddress2.Text = inif.ReadStrValue("CONFIG", "txtIPAddress2", "");
            numPort2.Value = Convert.ToInt32(inif.ReadStrValue("CONFIG", "numPort2", "0"));
        }

        /// <summary>
        /// Writes editor values, not checkbox states, to a .gprs file. MeterKind goes in first so
        /// Import can check it.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The filter matches Import, so saved files are offered again there.
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Filter = "GPRS configuration file(*.gprs)|*.gprs";
            if (dlgSave.ShowDialog() != DialogResult.OK)
                return;

            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            // Keys are written into the chosen file under the CONFIG section that Import reads.
            inif.IniFileName = dlgSave.FileName;


            inif.WriteStrValue("CONFIG", "MeterKind", MeterKind);


            // Stored as the combo index, 0 or 1, not as the 3 or 2 sent to the meter.
            inif.WriteStrValue("CONFIG", "cbMode", cbMode.SelectedIndex.ToString());
            inif.WriteStrValue("CONFIG", "txtIPAddress", txtIPAddress.Text);
            inif.WriteStrValue("CONFIG", "numPort", numPort.Value.ToString());

            // Backup values are saved even though their rows are hidden, and Import reads them
            // back.
            inif.WriteStrValue("CONFIG", "txtIPAddress2", txtIPAddress2.Text);
            inif.WriteStrValue("CONFIG", "numPort2", numPort2.Value.ToString());
            inif.WriteStrValue("CONFIG", "txtAPN", txtAPN.Text);
            inif.WriteStrValue("CONFIG", "txtUserName", txtUserName.Text);
            inif.WriteStrValue("CONFIG", "txtPwd", txtPwd.Text);

            // Intervals are stored as integer text, which Import converts with Convert.ToInt16.
            inif.WriteStrValue("CONFIG", "numSleepInterval", numSleepInterval.Value.ToString());
            inif.WriteStrValue("CONFIG", "numRewatchInterval", numRewatchInterval.Value.ToString());

            inif.WriteStrValue("CONFIG", "numHeartInterval", numHeartInterval.Value.ToString());

            // Confirmation is shown after all keys are written. The DES key and the checkbox
            // states are not part of the file.
            dlg.InfoDlg(lang.GetLanguage("SaveProjectOk"));
        }

        /// <summary>
        /// Builds packed command/data pairs for the checked items without contacting the meter,
        /// then hands them to CfgFile. Item order and packing follow the write handler.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Same up-front check as the write handler, with checkIpAddress showing the error
            // itself.
            if (ckIPAddress.Checked)
            {
                if (!checkIpAddress(txtIPAddress.Text))
                    return;
            }

            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            // sys.cfg is read only for the TCPIP flag, since no meter link is opened here.
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";


            // Same rule as the write handler: with TCPIP set, activation is unchecked and left out
            // of the export.
            if (Convert.ToBoolean(inif.ReadStrValue("Config", "TCPIP", "false")) && ckActive.Checked)
            {
                dlg.InfoDlg(lang.GetLanguage("CanNotActive"));
                ckActive.Checked = false;
            }

            // This local copy shadows the field for the rest of the method.
            FormatData format = new FormatData();

            try
            {
                // Restored in finally, including when Stop ends the loop early.
                this.Cursor = Cursors.WaitCursor;

                // Cleared so a Stop from an earlier run does not end this export at once.
                stop = false;
                // Holds the header line and one string per exported item, in loop order, for
                // CfgFile.Save.
                ArrayList nowData = new ArrayList();

                string sql = string.Empty;
                string sRCCommand = string.Empty;
                string strWriteData = string.Empty;

                // The first line is "#" plus the panel title. Each item then follows as "#*" +
                // command + "*" + packed data.
                nowData.Add("#" + this.Text);
                // The same thirteen indexes as the write handler, without log lines, since no
                // meter is contacted.
                for (int i = 0; i < 13; i++)
                {
                    // Lets a Stop click be handled between items. Most items only need a database
                    // query.
                    Application.DoEvents();

                    // Returns before CfgFile.Save, so a stopped export writes nothing. finally
                    // still restores the cursor.
                    if (stop)
                        return;

                    // Every case either sets a CmdID or continues, so the query never runs with 0.
                    int nCmd = 0;
                    switch (i)
                    {
                        case 0:
                            {
                                if (!ckMode.Checked)
                                    continue;
                                else
                                {
                                    // The same index-to-value mapping as the write handler, so
                                    // index 0 exports "3" and index 1 exports "2".
                                    nCmd = 510005;
                                    // Combo index 0 is exported as 3 and index 1 as 2, as in the write handler.
                                    strWriteData = (cbMode.SelectedIndex + 1).ToString();
                                    if (strWriteData == "1")
                                        strWriteData = "3";
                                }
                            } break;
                        case 1:
                            {
                                if (!ckIPAddress.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510000;
                                    // Safe to index four parts because the primary address passed
                                    // checkIpAddress when checked.
                                    string[] vs = txtIPAddress.Text.Split('.');
                                    strWriteData = "";
                                    for (int a = 0; a < 4; a++)
                                        strWriteData += Convert.ToByte(vs[a]).ToString("X2");
                                    strWriteData = Convert.ToUInt32(strWriteData, 16).ToString();
                                }
                            } break;
                        case 2:
                            {
                                if (!ckPort.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510001;
                                    strWriteData = numPort.Value.ToString();
                                }
                            } break;
                        case 3:
                            {
                                if (!ckIPAddress2.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510011;
                                    // The backup address is converted the same way as the primary
                                    // one.
                                    string[] vs = txtIPAddress2.Text.Split('.');
                                    strWriteData = "";
                                    for (int a = 0; a < 4; a++)
                                        strWriteData += Convert.ToByte(vs[a]).ToString("X2");
                                    strWriteData = Convert.ToUInt32(strWriteData, 16).ToString();
                                }
                            } break;
                        case 4:
                            {
                                if (!ckPort2.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510012;
                                    // Exported as integer text, like the primary port.
                                    strWriteData = numPort2.Value.ToString();
                                }
                            } break;
                        case 5:
                            {
                                if (!ckAPN.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510002;
                                    // Text rows are converted to hex of their characters before
                                    // packing, matching the write handler.
                                    strWriteData = format.AscToStrHex(txtAPN.Text);
                                }
                            } break;
                        case 6:
                            {
                                if (!ckUserName.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510003;
                                    strWriteData = format.AscToStrHex(txtUserName.Text);
                                }
                            } break;
                        case 7:
                            {
                                if (!ckPwd.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510004;
                                    strWriteData = format.AscToStrHex(txtPwd.Text);
                                }
                            } break;
                        case 8:
                            {
                                if (!ckSleepInterval.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510006;
                                    strWriteData = numSleepInterval.Value.ToString();
                                }
                            } break;
                        case 9:
                            {
                                if (!ckRewatchInterval.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510007;
                                    strWriteData = numRewatchInterval.Value.ToString();
                                }
                            } break;
                        case 10:
                            {
                                if (!ckHeartInterval.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510008;
                                    strWriteData = numHeartInterval.Value.ToString();
                                }
                            } break;
                        case 11:
                            {
                                if (!ckDesKey.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510010;
                                    // Encoded like the other text items, as in the write handler.
                                    strWriteData = format.AscToStrHex(txtDesKey.Text);
                                }
                            } break;
                        case 12:
                            {
                                if (!ckActive.Checked)
                                    continue;
                                else
                                {
                                    nCmd = 510009;
                                    // Fixed data "00", as sent by the write handler.
                                    strWriteData = "00";
                                }
                            } break;
                    }

                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, nCmd);
                    DataTable dt = database.GetTable(sql);
                    // A missing row leaves the item out of the list, with no message.
                    if (dt.Rows.Count == 0)
                        continue;
                    // DataType selects the encoding in PackDlmsFormatData, as in the write
                    // handler.
                    int nDataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = format.OBISToString(sql);
                    // The same ClassID + OBIS + Attribute layout sent to the meter by the write
                    // handler.
                    sRCCommand = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // Packed by the DataType of the row, the same call the write handler makes
                    // before sending.
                    strWriteData = format.PackDlmsFormatData(strWriteData, nDataType);

                    // A resulting line is "#*", then the command text, then "*", then the packed
                    // data.
                    nowData.Add("#*" + sRCCommand + "*" + strWriteData);
                }

                // CfgFile receives the list only after every checked item has been packed.
                CfgFile cfg = new CfgFile();

                // The header from this.Text is the first element, followed by the items in index
                // order.
                cfg.Save(nowData);
            }
            finally
            {
                // Only the cursor needs restoring, since no button is disabled and no port is
                // opened here.
                this.Cursor = Cursors.Default;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The disposing flag limits this to an explicit Dispose call. components stays null
            // because InitializeComponent never assigns it, so this branch is skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class disposes the child controls created in InitializeComponent.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.numPort2 = new System.Windows.Forms.NumericUpDown();
            this.txtIPAddress2 = new System.Windows.Forms.TextBox();
            this.ckPort2 = new System.Windows.Forms.CheckBox();
            this.ckIPAddress2 = new System.Windows.Forms.CheckBox();
            this.txtDesKey = new System.Windows.Forms.TextBox();
            this.ckDesKey = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numHeartInterval = new System.Windows.Forms.NumericUpDown();
            this.numRewatchInterval = new System.Windows.Forms.NumericUpDown();
            this.numSleepInterval = new System.Windows.Forms.NumericUpDown();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtAPN = new System.Windows.Forms.TextBox();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.ckActive = new System.Windows.Forms.CheckBox();
            this.ckHeartInterval = new System.Windows.Forms.CheckBox();
            this.ckRewatchInterval = new System.Windows.Forms.CheckBox();
            this.ckSleepInterval = new System.Windows.Forms.CheckBox();
            this.ckMode = new System.Windows.Forms.CheckBox();
            this.ckPwd = new System.Windows.Forms.CheckBox();
            this.ckUserName = new System.Windows.Forms.CheckBox();
            this.ckAPN = new System.Windows.Forms.CheckBox();
            this.ckPort = new System.Windows.Forms.CheckBox();
            this.ckIPAddress = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPort2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeartInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRewatchInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSleepInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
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
            this.panel1.Size = new System.Drawing.Size(871, 752);
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.numPort2);
            this.gbMeterPara.Controls.Add(this.txtIPAddress2);
            this.gbMeterPara.Controls.Add(this.ckPort2);
            this.gbMeterPara.Controls.Add(this.ckIPAddress2);
            this.gbMeterPara.Controls.Add(this.txtDesKey);
            this.gbMeterPara.Controls.Add(this.ckDesKey);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numHeartInterval);
            this.gbMeterPara.Controls.Add(this.numRewatchInterval);
            this.gbMeterPara.Controls.Add(this.numSleepInterval);
            this.gbMeterPara.Controls.Add(this.cbMode);
            this.gbMeterPara.Controls.Add(this.txtPwd);
            this.gbMeterPara.Controls.Add(this.txtUserName);
            this.gbMeterPara.Controls.Add(this.txtAPN);
            this.gbMeterPara.Controls.Add(this.numPort);
            this.gbMeterPara.Controls.Add(this.txtIPAddress);
            this.gbMeterPara.Controls.Add(this.ckActive);
            this.gbMeterPara.Controls.Add(this.ckHeartInterval);
            this.gbMeterPara.Controls.Add(this.ckRewatchInterval);
            this.gbMeterPara.Controls.Add(this.ckSleepInterval);
            this.gbMeterPara.Controls.Add(this.ckMode);
            this.gbMeterPara.Controls.Add(this.ckPwd);
            this.gbMeterPara.Controls.Add(this.ckUserName);
            this.gbMeterPara.Controls.Add(this.ckAPN);
            this.gbMeterPara.Controls.Add(this.ckPort);
            this.gbMeterPara.Controls.Add(this.ckIPAddress);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(871, 697);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            this.gbMeterPara.Enter += new System.EventHandler(this.gbMeterPara_Enter);
            // 
            // numPort2
            // 
            this.numPort2.Location = new System.Drawing.Point(281, 629);
            this.numPort2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numPort2.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numPort2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPort2.Name = "numPort2";
            this.numPort2.Size = new System.Drawing.Size(159, 23);
            this.numPort2.TabIndex = 85;
            this.numPort2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPort2.Visible = false;
            // 
            // txtIPAddress2
            // 
            this.txtIPAddress2.Location = new System.Drawing.Point(281, 591);
            this.txtIPAddress2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtIPAddress2.Name = "txtIPAddress2";
            this.txtIPAddress2.Size = new System.Drawing.Size(158, 23);
            this.txtIPAddress2.TabIndex = 84;
            this.txtIPAddress2.Visible = false;
            // 
            // ckPort2
            // 
            this.ckPort2.AutoSize = true;
            this.ckPort2.Location = new System.Drawing.Point(63, 630);
            this.ckPort2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckPort2.Name = "ckPort2";
            this.ckPort2.Size = new System.Drawing.Size(51, 21);
            this.ckPort2.TabIndex = 83;
            this.ckPort2.Text = "端口";
            this.ckPort2.UseVisualStyleBackColor = true;
            this.ckPort2.Visible = false;
            // 
            // ckIPAddress2
            // 
            this.ckIPAddress2.AutoSize = true;
            this.ckIPAddress2.Location = new System.Drawing.Point(63, 594);
            this.ckIPAddress2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckIPAddress2.Name = "ckIPAddress2";
            this.ckIPAddress2.Size = new System.Drawing.Size(97, 21);
            this.ckIPAddress2.TabIndex = 82;
            this.ckIPAddress2.Text = "GPRS IP地址";
            this.ckIPAddress2.UseVisualStyleBackColor = true;
            this.ckIPAddress2.Visible = false;
            // 
            // txtDesKey
            // 
            this.txtDesKey.Location = new System.Drawing.Point(281, 541);
            this.txtDesKey.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtDesKey.MaxLength = 16;
            this.txtDesKey.Name = "txtDesKey";
            this.txtDesKey.Size = new System.Drawing.Size(158, 23);
            this.txtDesKey.TabIndex = 81;
            this.txtDesKey.Visible = false;
            this.txtDesKey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDesKey_KeyPress);
            this.txtDesKey.Leave += new System.EventHandler(this.txtDesKey_Leave);
            // 
            // ckDesKey
            // 
            this.ckDesKey.AutoSize = true;
            this.ckDesKey.Location = new System.Drawing.Point(63, 544);
            this.ckDesKey.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckDesKey.Name = "ckDesKey";
            this.ckDesKey.Size = new System.Drawing.Size(98, 21);
            this.ckDesKey.TabIndex = 80;
            this.ckDesKey.Text = "DES加密密钥";
            this.ckDesKey.UseVisualStyleBackColor = true;
            this.ckDesKey.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(497, 306);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 17);
            this.label3.TabIndex = 79;
            this.label3.Text = "min.";
            this.label3.Click += new System.EventHandler(this.label3_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(497, 274);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 17);
            this.label2.TabIndex = 78;
            this.label2.Text = "min.";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(497, 244);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 17);
            this.label1.TabIndex = 77;
            this.label1.Text = "min.";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // numHeartInterval
            // 
            this.numHeartInterval.Location = new System.Drawing.Point(332, 304);
            this.numHeartInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numHeartInterval.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numHeartInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHeartInterval.Name = "numHeartInterval";
            this.numHeartInterval.Size = new System.Drawing.Size(159, 23);
            this.numHeartInterval.TabIndex = 76;
            this.numHeartInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHeartInterval.ValueChanged += new System.EventHandler(this.numHeartInterval_ValueChanged);
            // 
            // numRewatchInterval
            // 
            this.numRewatchInterval.Location = new System.Drawing.Point(332, 273);
            this.numRewatchInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numRewatchInterval.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numRewatchInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRewatchInterval.Name = "numRewatchInterval";
            this.numRewatchInterval.Size = new System.Drawing.Size(159, 23);
            this.numRewatchInterval.TabIndex = 75;
            this.numRewatchInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRewatchInterval.ValueChanged += new System.EventHandler(this.numRewatchInterval_ValueChanged);
            // 
            // numSleepInterval
            // 
            this.numSleepInterval.Location = new System.Drawing.Point(332, 242);
            this.numSleepInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numSleepInterval.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numSleepInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSleepInterval.Name = "numSleepInterval";
            this.numSleepInterval.Size = new System.Drawing.Size(159, 23);
            this.numSleepInterval.TabIndex = 74;
            this.numSleepInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSleepInterval.ValueChanged += new System.EventHandler(this.numSleepInterval_ValueChanged);
            // 
            // cbMode
            // 
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Location = new System.Drawing.Point(332, 54);
            this.cbMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbMode.Name = "cbMode";
            this.cbMode.Size = new System.Drawing.Size(158, 25);
            this.cbMode.TabIndex = 73;
            this.cbMode.SelectedIndexChanged += new System.EventHandler(this.cbMode_SelectedIndexChanged);
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(332, 211);
            this.txtPwd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPwd.MaxLength = 20;
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Size = new System.Drawing.Size(158, 23);
            this.txtPwd.TabIndex = 72;
            this.txtPwd.TextChanged += new System.EventHandler(this.txtPwd_TextChanged);
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(332, 180);
            this.txtUserName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtUserName.MaxLength = 20;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(158, 23);
            this.txtUserName.TabIndex = 71;
            this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
            // 
            // txtAPN
            // 
            this.txtAPN.Location = new System.Drawing.Point(332, 149);
            this.txtAPN.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAPN.MaxLength = 20;
            this.txtAPN.Name = "txtAPN";
            this.txtAPN.Size = new System.Drawing.Size(158, 23);
            this.txtAPN.TabIndex = 70;
            this.txtAPN.TextChanged += new System.EventHandler(this.txtAPN_TextChanged);
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(332, 118);
            this.numPort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numPort.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(159, 23);
            this.numPort.TabIndex = 69;
            this.numPort.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPort.ValueChanged += new System.EventHandler(this.numPort_ValueChanged);
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.Location = new System.Drawing.Point(332, 87);
            this.txtIPAddress.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(158, 23);
            this.txtIPAddress.TabIndex = 68;
            this.txtIPAddress.TextChanged += new System.EventHandler(this.txtIPAddress_TextChanged);
            // 
            // ckActive
            // 
            this.ckActive.AutoSize = true;
            this.ckActive.Location = new System.Drawing.Point(63, 351);
            this.ckActive.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckActive.Name = "ckActive";
            this.ckActive.Size = new System.Drawing.Size(106, 21);
            this.ckActive.TabIndex = 14;
            this.ckActive.Text = "激活GPRS参数";
            this.ckActive.UseVisualStyleBackColor = true;
            this.ckActive.CheckedChanged += new System.EventHandler(this.ckActive_CheckedChanged);
            // 
            // ckHeartInterval
            // 
            this.ckHeartInterval.AutoSize = true;
            this.ckHeartInterval.Location = new System.Drawing.Point(63, 305);
            this.ckHeartInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckHeartInterval.Name = "ckHeartInterval";
            this.ckHeartInterval.Size = new System.Drawing.Size(75, 21);
            this.ckHeartInterval.TabIndex = 13;
            this.ckHeartInterval.Text = "心跳周期";
            this.ckHeartInterval.UseVisualStyleBackColor = true;
            this.ckHeartInterval.CheckedChanged += new System.EventHandler(this.ckHeartInterval_CheckedChanged);
            // 
            // ckRewatchInterval
            // 
            this.ckRewatchInterval.AutoSize = true;
            this.ckRewatchInterval.Location = new System.Drawing.Point(63, 274);
            this.ckRewatchInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckRewatchInterval.Name = "ckRewatchInterval";
            this.ckRewatchInterval.Size = new System.Drawing.Size(99, 21);
            this.ckRewatchInterval.TabIndex = 12;
            this.ckRewatchInterval.Text = "重新监听间隔";
            this.ckRewatchInterval.UseVisualStyleBackColor = true;
            this.ckRewatchInterval.CheckedChanged += new System.EventHandler(this.ckRewatchInterval_CheckedChanged);
            // 
            // ckSleepInterval
            // 
            this.ckSleepInterval.AutoSize = true;
            this.ckSleepInterval.Location = new System.Drawing.Point(63, 243);
            this.ckSleepInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckSleepInterval.Name = "ckSleepInterval";
            this.ckSleepInterval.Size = new System.Drawing.Size(75, 21);
            this.ckSleepInterval.TabIndex = 11;
            this.ckSleepInterval.Text = "空闲间隔";
            this.ckSleepInterval.UseVisualStyleBackColor = true;
            this.ckSleepInterval.CheckedChanged += new System.EventHandler(this.ckSleepInterval_CheckedChanged);
            // 
            // ckMode
            // 
            this.ckMode.AutoSize = true;
            this.ckMode.Location = new System.Drawing.Point(63, 57);
            this.ckMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMode.Name = "ckMode";
            this.ckMode.Size = new System.Drawing.Size(51, 21);
            this.ckMode.TabIndex = 10;
            this.ckMode.Text = "模式";
            this.ckMode.UseVisualStyleBackColor = true;
            this.ckMode.CheckedChanged += new System.EventHandler(this.ckMode_CheckedChanged);
            // 
            // ckPwd
            // 
            this.ckPwd.AutoSize = true;
            this.ckPwd.Location = new System.Drawing.Point(63, 212);
            this.ckPwd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckPwd.Name = "ckPwd";
            this.ckPwd.Size = new System.Drawing.Size(74, 21);
            this.ckPwd.TabIndex = 9;
            this.ckPwd.Text = "PDP密码";
            this.ckPwd.UseVisualStyleBackColor = true;
            this.ckPwd.CheckedChanged += new System.EventHandler(this.ckPwd_CheckedChanged);
            // 
            // ckUserName
            // 
            this.ckUserName.AutoSize = true;
            this.ckUserName.Location = new System.Drawing.Point(63, 181);
            this.ckUserName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckUserName.Name = "ckUserName";
            this.ckUserName.Size = new System.Drawing.Size(98, 21);
            this.ckUserName.TabIndex = 7;
            this.ckUserName.Text = "PDP用户名称";
            this.ckUserName.UseVisualStyleBackColor = true;
            this.ckUserName.CheckedChanged += new System.EventHandler(this.ckUserName_CheckedChanged);
            // 
            // ckAPN
            // 
            this.ckAPN.AutoSize = true;
            this.ckAPN.Location = new System.Drawing.Point(63, 150);
            this.ckAPN.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAPN.Name = "ckAPN";
            this.ckAPN.Size = new System.Drawing.Size(52, 21);
            this.ckAPN.TabIndex = 5;
            this.ckAPN.Text = "APN";
            this.ckAPN.UseVisualStyleBackColor = true;
            this.ckAPN.CheckedChanged += new System.EventHandler(this.ckAPN_CheckedChanged);
            // 
            // ckPort
            // 
            this.ckPort.AutoSize = true;
            this.ckPort.Location = new System.Drawing.Point(63, 119);
            this.ckPort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckPort.Name = "ckPort";
            this.ckPort.Size = new System.Drawing.Size(51, 21);
            this.ckPort.TabIndex = 3;
            this.ckPort.Text = "端口";
            this.ckPort.UseVisualStyleBackColor = true;
            this.ckPort.CheckedChanged += new System.EventHandler(this.ckPort_CheckedChanged);
            // 
            // ckIPAddress
            // 
            this.ckIPAddress.AutoSize = true;
            this.ckIPAddress.Location = new System.Drawing.Point(63, 88);
            this.ckIPAddress.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckIPAddress.Name = "ckIPAddress";
            this.ckIPAddress.Size = new System.Drawing.Size(97, 21);
            this.ckIPAddress.TabIndex = 1;
            this.ckIPAddress.Text = "GPRS IP地址";
            this.ckIPAddress.UseVisualStyleBackColor = true;
            this.ckIPAddress.CheckedChanged += new System.EventHandler(this.ckIPAddress_CheckedChanged);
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
            this.panel2.Controls.Add(this.btnImport);
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(871, 55);
            this.panel2.TabIndex = 0;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(617, 7);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 40;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnImport
            // 
            this.btnImport.Image = global::PRIRALIO.Properties.Resources.Download;
            this.btnImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImport.Location = new System.Drawing.Point(377, 7);
            this.btnImport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(113, 37);
            this.btnImport.TabIndex = 39;
            this.btnImport.Text = "导 入";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::PRIRALIO.Properties.Resources.png_0034;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(497, 7);
            this.btnSave.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(113, 37);
            this.btnSave.TabIndex = 38;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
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
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(254, 8);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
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
            // GprsParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(871, 752);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "GprsParameter";
            this.Text = "GprsParameter";
            this.Load += new System.EventHandler(this.GprsParameter_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPort2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeartInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRewatchInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSleepInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Never assigned in InitializeComponent, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The container whose direct checkbox children ckAll_CheckedChanged toggles.
        /// </summary>
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.CheckBox ckPwd;
        private System.Windows.Forms.CheckBox ckUserName;
        private System.Windows.Forms.CheckBox ckAPN;
        private System.Windows.Forms.CheckBox ckPort;
        private System.Windows.Forms.CheckBox ckIPAddress;
        /// <summary>
        /// Select-all checkbox, captioned with the panel title in GetLocalLanguage.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.CheckBox ckMode;
        private System.Windows.Forms.CheckBox ckActive;
        private System.Windows.Forms.CheckBox ckHeartInterval;
        private System.Windows.Forms.CheckBox ckRewatchInterval;
        private System.Windows.Forms.CheckBox ckSleepInterval;
        /// <summary>
        /// DropDownList style, so the user can only pick one of the two items added in
        /// GetLocalLanguage.
        /// </summary>
        private System.Windows.Forms.ComboBox cbMode;
        private System.Windows.Forms.TextBox txtPwd;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtAPN;
        /// <summary>
        /// Range 1 to 99999 from the designer. Read and Import assign values into it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.TextBox txtIPAddress;
        /// <summary>
        /// Range 1 to 255, shared with the other two interval editors. The read handler relies on
        /// this upper bound through Convert.ToByte.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numHeartInterval;
        private System.Windows.Forms.NumericUpDown numRewatchInterval;
        private System.Windows.Forms.NumericUpDown numSleepInterval;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Hidden in the designer, with MaxLength 16 and the hex-only KeyPress filter.
        /// </summary>
        private System.Windows.Forms.TextBox txtDesKey;
        private System.Windows.Forms.CheckBox ckDesKey;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnSave;
        /// <summary>
        /// Hidden in the designer along with the other backup row controls, so ckAll never checks
        /// that row.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numPort2;
        private System.Windows.Forms.TextBox txtIPAddress2;
        private System.Windows.Forms.CheckBox ckPort2;
        private System.Windows.Forms.CheckBox ckIPAddress2;
        /// <summary>
        /// Runs the export handler. Its text is set only in the designer.
        /// </summary>
        private System.Windows.Forms.Button btnExportCfg;
    }
}
