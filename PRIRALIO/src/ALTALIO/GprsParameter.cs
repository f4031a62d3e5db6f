/*
 * Handles one meter's GPRS communication settings on a Windows Forms page, moving them between the
 * on-screen controls, the meter over a DLMS serial link, .gprs settings files and an exported
 * command list. Read, write and export walk the same numbered items in the same order. For each
 * ticked item they turn a fixed CmdID into a Command_DLMS row and build the request id from its
 * ClassID, OBIS code and Attribute. Reading decodes each reply into its control; writing and
 * export format each control's value as text and pack it for the row's DataType, then writing
 * sends it and export collects it. Read and write open the link from sys.cfg, handshake first, and
 * reset the meter and close the port in a finally block. The meter kind read at Load is what Save
 * stamps into files and Import compares against.
 */
namespace PRIRALIO.ALTALIO
{
    using Database;
    using IniFiles;
    using Protocol;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// A page that reads a meter's mobile-data settings into its fields, writes ticked fields to
    /// the meter, saves or loads them as a .gprs file, and exports them as a command list. Each
    /// field counts only when its check box is ticked.
    /// </summary>
    public class GprsParameter : UserControl
    {
        /// <summary>
        /// The six buttons sit on the top panel. Code changes the Enabled state of only the read
        /// and write buttons: from the constructor flags, and while a transfer runs.
        /// </summary>
        private Button btnExportCfg;
        private Button btnImport;
        private Button btnReadMeter;
        private Button btnSave;
        private Button btnStop;
        private Button btnWriteMeter;
        /// <summary>
        /// A drop-down list whose two items are added at load. Save stores its index, while the
        /// meter receives a mapped value (3 or 2).
        /// </summary>
        private ComboBox cbMode;
        /// <summary>
        /// The write-only activation item. It has no case in the read loop and no key in Save or
        /// Import. Write and export untick it when sys.cfg turns TCPIP on.
        /// </summary>
        private CheckBox ckActive;
        /// <summary>
        /// The master box. Its CheckedChanged handler copies its state to every visible check box
        /// in gbMeterPara.
        /// </summary>
        private CheckBox ckAll;
        /// <summary>
        /// Each item check box pairs with one input control and one CmdID. An unticked box makes
        /// read, write and export skip that item with continue, before any database lookup or log
        /// line.
        /// </summary>
        private CheckBox ckAPN;
        private CheckBox ckDesKey;
        private CheckBox ckHeartInterval;
        private CheckBox ckIPAddress;
        private CheckBox ckIPAddress2;
        private CheckBox ckMode;
        private CheckBox ckPort;
        private CheckBox ckPort2;
        private CheckBox ckPwd;
        private CheckBox ckRewatchInterval;
        private CheckBox ckSleepInterval;
        private CheckBox ckUserName;
        /// <summary>
        /// Disposed with the control in Dispose when it is not null.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Used for every Command_DLMS lookup in read, write and export. Each lookup fetches the
        /// row for one CmdID.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Shows the error and information dialogs: a bad address, a failed handshake, a meter kind
        /// mismatch, a refused activation and a completed save.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Turns language keys into display text for labels, log lines and dialog messages. A
        /// failed handshake passes its returned strRet through it as a key.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Stored as a Form. Every log line casts it to Main_ALTALIO, which is the only type the
        /// constructor accepts.
        /// </summary>
        private Form main;
        /// <summary>
        /// Empty until the Load handler reads it from sys.cfg. Save writes it out and Import
        /// compares against it.
        /// </summary>
        private string MeterKind = "";
        /// <summary>
        /// The three interval controls allow 1 to 255 and the two port controls 1 to 99999, as set
        /// in InitializeComponent. The read handler keeps decoded values inside these limits, and
        /// Import must supply values within them.
        /// </summary>
        private NumericUpDown numHeartInterval;
        private NumericUpDown numPort;
        private NumericUpDown numPort2;
        private NumericUpDown numRewatchInterval;
        private NumericUpDown numSleepInterval;
        /// <summary>
        /// Checked between items in the read, write and export loops. The read and write handlers
        /// clear it before their loops; export does not.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// The APN, user name and password boxes each allow 20 characters. Write and export convert
        /// their text with AscToStrHex before packing it.
        /// </summary>
        private TextBox txtAPN;
        /// <summary>
        /// The key box allows 16 characters. Its KeyPress handler admits only hex digits and
        /// backspace, and its Leave handler left-pads it with zeros.
        /// </summary>
        private TextBox txtDesKey;
        private TextBox txtIPAddress;
        private TextBox txtIPAddress2;
        private TextBox txtPwd;
        private TextBox txtUserName;
        /// <summary>
        /// The group whose direct child check boxes ckAll walks. Only controls added straight to it
        /// are reached.
        /// </summary>
        private GroupBox gbMeterPara;
        private Panel panel2;
        private Label label3;
        private Label label2;
        private Label label1;
        private Panel panel1;
        /// <summary>
        /// A shared FormatData for the text-to-hex conversions and for packing in the write path.
        /// The handlers also create local FormatData instances named pack.
        /// </summary>
        private FormatData format = new FormatData();

        /// <summary>
        /// m is kept as a Form, and the handlers cast it back to Main_ALTALIO to write the log.
        /// canread and canwrite only enable or disable the two meter buttons.
        /// </summary>
        public GprsParameter(Main_ALTALIO m, bool canread, bool canwrite)
        {
            // InitializeComponent must run first, because it creates the buttons that the next
            // lines configure.
            this.InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        public bool checkIpAddress(string ipAddr)
        {
            if (new Regex("^((1??\\d{1,2}|2[0-4]\\d|25[0-5])\\.){3}(1??\\d{1,2}|2[0-4]\\d|25[0-5])$").Match(ipAddr).Success)
            {
                return true;
            }
            this.dlg.ErrorDlg(this.lang.GetLanguage("WrongIPAdress"));
            return false;
        }

        private void GetLocalLanguage()
        {
            // The page title set here is also the header line the export writes as "#" plus this
            // text.
            this.Text = this.lang.GetLanguage("GprsParameter");
            this.ckAll.Text = this.lang.GetLanguage("GprsParameter");
            this.btnStop.Text = this.lang.GetLanguage("Stop");
            this.btnReadMeter.Text = this.lang.GetLanguage("Read");
            this.btnWriteMeter.Text = this.lang.GetLanguage("Write");
            // The main and backup address labels share the DlmsCmd510000 key, and the two port
            // labels share DlmsCmd510001. They differ only by the appended Main or Backup text.
            this.ckIPAddress.Text = this.lang.GetLanguage("DlmsCmd510000") + this.lang.GetLanguage("Main");
            this.ckPort.Text = this.lang.GetLanguage("DlmsCmd510001") + this.lang.GetLanguage("Main");
            this.ckAPN.Text = this.lang.GetLanguage("DlmsCmd510002");
            this.ckUserName.Text = this.lang.GetLanguage("DlmsCmd510003");
            this.ckPwd.Text = this.lang.GetLanguage("DlmsCmd510004");
            this.ckMode.Text = this.lang.GetLanguage("DlmsCmd510005");
            this.ckSleepInterval.Text = this.lang.GetLanguage("DlmsCmd510006");
            this.ckRewatchInterval.Text = this.lang.GetLanguage("DlmsCmd510007");
            this.ckHeartInterval.Text = this.lang.GetLanguage("DlmsCmd510008");
            // The WriteOnly suffix marks the one item that has a write case but no read case.
            this.ckActive.Text = this.lang.GetLanguage("DlmsCmd510009") + "(" + this.lang.GetLanguage("WriteOnly") + ")";
            // Items are appended, so this must run only once, which the Load handler ensures.
            // Index 0 is the server mode and index 1 the client mode, the order the mode read and
            // write rely on. SelectedIndex is set last because it needs the items to exist.
            this.cbMode.Items.Add(this.lang.GetLanguage("ServerMode"));
            this.cbMode.Items.Add(this.lang.GetLanguage("ClientMode"));
            this.ckDesKey.Text = this.lang.GetLanguage("DlmsCmd510010");
            this.btnImport.Text = this.lang.GetLanguage("Import");
            this.btnSave.Text = this.lang.GetLanguage("Save");
            this.ckIPAddress2.Text = this.lang.GetLanguage("DlmsCmd510000") + this.lang.GetLanguage("Backup");
            this.ckPort2.Text = this.lang.GetLanguage("DlmsCmd510001") + this.lang.GetLanguage("Backup");
            this.cbMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Opens the serial link, handshakes, then reads each ticked item in index order and fills
        /// its control from the decoded reply. A failed item is logged in red and the loop moves on
        /// to the next one.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Settings come from sys.cfg in the program folder. It is read on every click, so
            // edits to the file take effect on the next read without reloading the page.
            IniFiles ini = new IniFiles();
            // Link settings come from sys.cfg in the program folder. The defaults are COM1, 1200
            // baud, 200 and 1500 for the two timings, and 17 for PriAddr.
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block. A non-numeric value in sys.cfg throws
            // here, before the cursor changes or the port is configured.
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loops = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // The flag is cleared before the run so that an earlier stop does not end this one at
            // once.
            this.stop = false;
            // A new DLMS protocol object is built for every run. None of its link state carries
            // over between clicks.
            Protocol p = new Protocol((int)Protocol.ProtocolList.DLMS);
            // RS485 defaults to false when sys.cfg has no such key.
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");
            // SetCom takes the port name and baud rate. SetPara below takes the padded addresses
            // and the meter number.
            p.SetCom(com, baud);
            // Both addresses are left-padded to two characters, so "5" becomes "05" and "17" stays
            // as it is. Longer values pass unchanged.
            p.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            p.Password = pwd;
            p.EK = null;
            p.SleeppingTime = sleeptime;
            p.WaittingTime = wait;
            string strRet = "";
            // A local FormatData that decodes replies and converts OBIS codes for this run.
            FormatData pack = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The button is disabled because Application.DoEvents in the loop processes
                // clicks. Without this, a second click could start a nested run on the same port.
                // The finally block enables it again.
                this.btnReadMeter.Enabled = false;
                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // On failure, strRet holds a language key for the error dialog, and
                // ReturnErrorInfo gives the text logged in red. No item is read after a failed
                // handshake.
                if (!p.ShakingHand(ref strRet))
                {
                    ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(strRet));
                }
                else
                {
                    ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    // where is reused in turn for the SQL text, the request id and the meter's
                    // reply. Its meaning changes from step to step.
                    string where = string.Empty;
                    string dlmsid = string.Empty;
                    // The case numbers in this switch and in the result switch further down must
                    // name the same item. Each number decides both which command is read and which
                    // field receives the reply.
                    for (int i = 0; i < 12; i++)
                    {
                        // Holds the byte-range value for the three interval cases before it is
                        // raised to the control's Minimum.
                        decimal tmpvalue;
                        // Lets the window repaint and process queued input between commands. The
                        // stop flag is checked right after.
                        Application.DoEvents();
                        if (this.stop)
                        {
                            break;
                        }
                        int cmdid = 0;

                        switch (i)
                        {
                            case 0:
                                // For an unticked item, continue skips the lookup, the log line
                                // and the read, so the log shows nothing for it.
                                if (!this.ckMode.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510005;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckMode.Text + "......");
                                break;

                            case 1:
                                if (!this.ckIPAddress.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510000;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckIPAddress.Text + "......");
                                break;

                            case 2:
                                if (!this.ckPort.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510001;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckPort.Text + "......");
                                break;

                            case 3:
                                if (!this.ckIPAddress2.Checked)
                                {
                                    continue;
                                }
                                // The backup address uses CmdID 510011 and the backup port 510012.
                                // Their labels come from the main items' language keys with Backup
                                // appended.
                                cmdid = 510011;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckIPAddress2.Text + "......");
                                break;

                            case 4:
                                if (!this.ckPort2.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510012;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckPort2.Text + "......");
                                break;

                            case 5:
                                if (!this.ckAPN.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510002;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckAPN.Text + "......");
                                break;

                            case 6:
                                if (!this.ckUserName.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510003;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckUserName.Text + "......");
                                break;

                            case 7:
                                if (!this.ckPwd.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510004;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckPwd.Text + "......");
                                break;

                            case 8:
                                if (!this.ckSleepInterval.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510006;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckSleepInterval.Text + "......");
                                break;

                            case 9:
                                if (!this.ckRewatchInterval.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510007;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckRewatchInterval.Text + "......");
                                break;

                            case 10:
                                if (!this.ckHeartInterval.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510008;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckHeartInterval.Text + "......");
                                break;

                            case 11:
                                if (!this.ckDesKey.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510010;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckDesKey.Text + "......");
                                break;
                        }
                        where = "Select * From Command_DLMS Where CmdID={0}";
                        where = string.Format(where, cmdid);
                        // Each CmdID selects one Command_DLMS row giving class, OBIS, attribute,
                        // scaler, unit and data type. The numbers 510000 to 510012 are also the
                        // DlmsCmd language keys used for the check box labels. When no row is
                        // found, the item is passed over after its label has been logged.
                        DataTable dt = this.database.GetTable(where);
                        // When no row exists for the CmdID, no request is made. The label logged
                        // above is then left without a Success or Failure entry.
                        if (dt.Rows.Count != 0)
                        {
                            int scaler = 0;
                            string unit = "";
                            // The OBIS value as stored in the row. OBISToString converts it to the
                            // form used inside the request id.
                            string obis = dt.Rows[0]["Obis"].ToString();
                            // element is the row's CmdID, so it equals cmdid. The decoding calls
                            // receive it to know which item they are decoding.
                            int element = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                            obis = pack.OBISToString(obis);
                            // The request id is ClassID, then the OBIS code as rendered by
                            // OBISToString, then Attribute. ClassID and Attribute are
                            // four-character text, as the "0003" and "0200" comparisons show.
                            dlmsid = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                            // The scaler and unit from the row are the defaults. They stay in
                            // force for every class other than 3 and 4 with attribute 0200.
                            scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                            unit = dt.Rows[0]["DataUnits"].ToString();
                            string cls = dt.Rows[0]["ClassID"].ToString();
                            // Class 3 and 4 objects carry their scaler and unit in attribute 0300.
                            // That attribute is read first, so the meter's own scaler and unit
                            // replace the ones from the Command_DLMS row. If this pre-read returns
                            // nothing, the item is skipped and its value attribute is never read.
                            if (((cls == "0003") || (cls == "0004")) && (dt.Rows[0]["Attribute"].ToString() == "0200"))
                            {
                                where = dt.Rows[0]["ClassID"].ToString() + obis + "0300";
                                // MeterCmd must be set before each Read, because Read sends
                                // whatever request id it currently holds.
                                p.MeterCmd = where;
                                where = p.Read();
                                // An empty or null reply counts as failure; ReturnErrorInfo
                                // supplies the reason for the log.
                                if ((where == "") || (where == null))
                                {
                                    ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                                    continue;
                                }
                                where = pack.GetDetailData_DLMS(where);
                                // The decoded text is split on commas. The first field is parsed
                                // as an Int16 scaler and the second as a byte unit code for
                                // GetDlmsUnit. Fewer than two fields, or values out of those
                                // ranges, throw.
                                string[] datas = where.Split(new char[] { ',' });
                                scaler = Convert.ToInt16(datas[0]);
                                unit = pack.GetDlmsUnit(Convert.ToByte(datas[1]));
                            }
                            // The value request reuses the id built from the row. It runs after
                            // the optional scaler read, so the decoding below sees the final
                            // scaler and unit.
                            p.MeterCmd = dlmsid;
                            where = p.Read();
                            // The same failure test as for the scaler read. Here the item's
                            // control is left unchanged.
                            if ((where == "") || (where == null))
                            {
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                            }
                            else
                            {
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                                // The case numbers here repeat the ones in the request switch
                                // above, so each reply lands in the control that matches the CmdID
                                // sent.
                                switch (i)
                                {
                                    case 0:
                                        // Everything from the fourth character onward is compared.
                                        // Only exactly "3" selects index 0, the first combo entry;
                                        // any other text selects index 1. A reply shorter than
                                        // three characters throws.
                                        if (where.Substring(3) == "3")
                                            cbMode.SelectedIndex = 0;
                                        else
                                            cbMode.SelectedIndex = 1;
                                        break;

                                    case 1:
                                        // The text fields take the string from
                                        // GetDetailDataWithScalerAndUnit unchanged. The scaler and
                                        // unit are applied inside that call.
                                        txtIPAddress.Text = pack.GetDetailDataWithScalerAndUnit(element, where, scaler, unit);
                                        break;

                                    case 2:

                                        // numPort.Minimum is 1, and NumericUpDown.Value throws
                                        // below Minimum, so a port reported as 0 is shown as 1. A
                                        // value above the Maximum of 99999 is shown as 99999.
                                        numPort.Value = Math.Min(numPort.Maximum, (Convert.ToUInt32(pack.GetDetailDataWithScalerAndUnit(element, where, scaler, unit)) == 0U) ? 1U : Convert.ToUInt32(pack.GetDetailDataWithScalerAndUnit(element, where, scaler, unit)));
                                        break;

                                    case 3:
                                        // The backup address is filled the same way as the main
                                        // one, even though its controls start hidden.
                                        txtIPAddress2.Text = pack.GetDetailDataWithScalerAndUnit(element, where, scaler, unit);
                                        break;

                                    case 4:
                                        numPort2.Value = ClampToRange(numPort2, Convert.ToUInt32(pack.GetDetailDataWithScalerAndUnit(element, where, scaler, unit)));
                                        break;

                                    case 5:
                                        // The APN, user name and password replies are decoded with
                                        // the row's unit, like the address.
                                        txtAPN.Text = pack.GetDetailDataWithScalerAndUnit(element, where, scaler, unit);
                                        break;

                                    case 6:
                                        txtUserName.Text = pack.GetDetailDataWithScalerAndUnit(element, where, scaler, unit);
                                        break;

                                    case 7:
                                        txtPwd.Text = pack.GetDetailDataWithScalerAndUnit(element, where, scaler, unit);
                                        break;

                                    case 8:
                                        // Convert.ToByte limits the reply to 0 to 255, which
                                        // matches the control's Maximum; a larger reply throws.
                                        // The unit is passed empty so the result is plain digits.
                                        // The next line raises 0 to the Minimum of 1.
                                        tmpvalue = Convert.ToByte(pack.GetDetailDataWithScalerAndUnit(element, where, scaler, ""));
                                        numSleepInterval.Value = (tmpvalue < numSleepInterval.Minimum) ? numSleepInterval.Minimum : tmpvalue;
                                        break;

                                    case 9:
                                        tmpvalue = Convert.ToByte(pack.GetDetailDataWithScalerAndUnit(element, where, scaler, ""));
                                        numRewatchInterval.Value = (tmpvalue < numRewatchInterval.Minimum) ? numRewatchInterval.Minimum : tmpvalue;
                                        break;

                                    case 10:
                                        tmpvalue = Convert.ToByte(pack.GetDetailDataWithScalerAndUnit(element, where, scaler, ""));
                                        numHeartInterval.Value = (tmpvalue < numHeartInterval.Minimum) ? numHeartInterval.Minimum : tmpvalue;
                                        break;

                                    case 11:
                                        // The key reply goes into the hidden key box through the
                                        // same decoding as the text items.
                                        txtDesKey.Text = pack.GetDetailDataWithScalerAndUnit(element, where, scaler, unit);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // This also runs after a failed handshake or an exception, so the meter is reset
                // and the port released before the next read or write.
                p.ResetMeter();
                // CloseCom follows ResetMeter, so the reset is sent while the port is still open.
                p.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Texts and combo items are filled here, once. The meter kind is read once at load and
        /// later stamped into saved files and checked on import.
        /// </summary>
        private void GprsParameter_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
            IniFiles ini = new IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            // With no MeterKind key in sys.cfg, this is empty. Import then accepts only files
            // whose MeterKind is also empty or missing.
            this.MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
        }

        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only visible check boxes follow the master box. The hidden key, backup address and
            // backup port items (Visible = false in InitializeComponent) keep their state. ckAll
            // sits in the same group, but assigning it its own state raises no second
            // CheckedChanged.
            foreach (Control c in this.gbMeterPara.Controls)
            {
                CheckBox ck = c as CheckBox;
                if ((ck != null) && ck.Visible)
                {
                    ck.Checked = this.ckAll.Checked;
                }
            }
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // When the main address is ticked and fails the pattern, the dialog from
            // checkIpAddress is the only feedback. Nothing is opened or sent.
            if (this.ckIPAddress.Checked && !this.checkIpAddress(this.txtIPAddress.Text))
            {
                return;
            }
            // sys.cfg is read again on each click. The TCPIP rule and the link settings therefore
            // reflect the file as it stands now.
            IniFiles ini = new IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            // With TCPIP set in sys.cfg, activation is never sent. The box is unticked before the
            // loop starts, and a dialog tells the user why.
            if (Convert.ToBoolean(ini.ReadStrValue("Config", "TCPIP", "false")) && this.ckActive.Checked)
            {
                this.dlg.InfoDlg(this.lang.GetLanguage("CanNotActive"));
                this.ckActive.Checked = false;
            }
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loops = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // The flag is cleared so an earlier stop does not end this run before its first item.
            this.stop = false;
            Protocol p = new Protocol((int)Protocol.ProtocolList.DLMS)
            {
                RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"))
            };
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baud);
            // The same link setup as the read handler, taken from the same sys.cfg keys and
            // defaults.
            p.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            p.Password = pwd;
            p.EK = null;
            p.SleeppingTime = sleeptime;
            p.WaittingTime = wait;
            string strRet = "";
            FormatData pack = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The button is disabled for the same reason as in the read handler: DoEvents
                // would otherwise let a second click start a nested write.
                this.btnWriteMeter.Enabled = false;
                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake skips every item and the operator write; only the finally
                // block runs after it.
                if (!p.ShakingHand(ref strRet))
                {
                    ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(strRet));
                }
                else
                {
                    ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    string where = string.Empty;
                    string dlmsid = string.Empty;
                    // Holds the text value for the current item. Each case sets it before the
                    // shared lookup and packing below.
                    string writedata = string.Empty;
                    // The index fixes the send order: mode, main address and port, backup address
                    // and port, APN, user, password, the three intervals, key, and activation last
                    // after every setting. Case numbers 0 to 11 name the same items as in the read
                    // and export loops.
                    for (int i = 0; i < 13; i++)
                    {
                        Application.DoEvents();
                        if (this.stop)
                        {
                            // This is return, not break as in the read loop. The operator write
                            // below is therefore skipped, while the finally block still resets the
                            // meter and closes the port.
                            return;
                        }
                        // Every case either sets cmdid or continues, so the lookup below always
                        // uses a real CmdID.
                        int cmdid = 0;
                        switch (i)
                        {
                            case 0:
                                if (!this.ckMode.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510005;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckMode.Text + "......");
                                // Combo index 0 is sent as 3 and index 1 as 2. The read path maps
                                // a reply of exactly "3" back to index 0, so the two mappings must
                                // change together.
                                writedata = (this.cbMode.SelectedIndex + 1).ToString();
                                if (writedata == "1")
                                {
                                    writedata = "3";
                                }
                                break;

                            case 1:
                                if (!this.ckIPAddress.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510000;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckIPAddress.Text + "......");
                                // The text must split on dots into at least four parts, each a
                                // whole number from 0 to 255. Otherwise indexing or Convert.ToByte
                                // throws and the whole write ends there, though the finally block
                                // still resets the meter and closes the port.
                                string[] ip = this.txtIPAddress.Text.Split(new char[] { '.' });
                                writedata = "";
                                for (int j = 0; j < 4; j++)
                                {
                                    writedata = writedata + Convert.ToByte(ip[j]).ToString("X2");
                                }
                                writedata = Convert.ToUInt32(writedata, 0x10).ToString();
                                break;

                            case 2:
                                if (!this.ckPort.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510001;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckPort.Text + "......");
                                // The port is sent as decimal text without a fraction, for example
                                // "8080", because the control has no decimal places.
                                writedata = this.numPort.Value.ToString();
                                break;

                            case 3:
                                if (!this.ckIPAddress2.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510011;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckIPAddress2.Text + "......");
                                // This uses the same conversion and the same precondition (four
                                // parts, each 0 to 255) as the main address. A malformed entry
                                // throws here.
                                string[] ip2 = this.txtIPAddress2.Text.Split(new char[] { '.' });
                                writedata = "";
                                for (int k = 0; k < 4; k++)
                                {
                                    writedata = writedata + Convert.ToByte(ip2[k]).ToString("X2");
                                }
                                writedata = Convert.ToUInt32(writedata, 0x10).ToString();
                                break;

                            case 4:
                                if (!this.ckPort2.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510012;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckPort2.Text + "......");
                                // The backup port is taken from its hidden control the same way as
                                // the main port.
                                writedata = this.numPort2.Value.ToString();
                                break;

                            case 5:
                                if (!this.ckAPN.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510002;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckAPN.Text + "......");
                                writedata = this.format.AscToStrHex(this.txtAPN.Text);
                                break;

                            case 6:
                                if (!this.ckUserName.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510003;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckUserName.Text + "......");
                                writedata = this.format.AscToStrHex(this.txtUserName.Text);
                                break;

                            case 7:
                                if (!this.ckPwd.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510004;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckPwd.Text + "......");
                                writedata = this.format.AscToStrHex(this.txtPwd.Text);
                                break;

                            case 8:
                                if (!this.ckSleepInterval.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510006;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckSleepInterval.Text + "......");
                                // Each interval is sent as decimal text from 1 to 255, the range
                                // its control allows.
                                writedata = this.numSleepInterval.Value.ToString();
                                break;

                            case 9:
                                if (!this.ckRewatchInterval.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510007;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckRewatchInterval.Text + "......");
                                writedata = this.numRewatchInterval.Value.ToString();
                                break;

                            case 10:
                                if (!this.ckHeartInterval.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510008;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckHeartInterval.Text + "......");
                                writedata = this.numHeartInterval.Value.ToString();
                                break;

                            case 11:
                                if (!this.ckDesKey.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510010;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckDesKey.Text + "......");
                                // The key goes through AscToStrHex like the APN, so it is handled
                                // as text here and is not parsed as hex.
                                writedata = pack.AscToStrHex(this.txtDesKey.Text);
                                break;

                            case 12:
                                if (!this.ckActive.Checked)
                                {
                                    continue;
                                }
                                cmdid = 510009;
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.ckActive.Text + "......");
                                // Activation is write-only. It always sends the fixed value 00 and
                                // has no counterpart in the read loop, which stops at 12 items
                                // instead of 13.
                                writedata = "00";
                                break;
                        }
                        where = "Select * From Command_DLMS Where CmdID={0}";
                        where = string.Format(where, cmdid);
                        // As in the read path, an item with no Command_DLMS row is skipped after
                        // its label has been logged.
                        DataTable dt = this.database.GetTable(where);
                        if (dt.Rows.Count != 0)
                        {
                            // DataType from the row tells PackDlmsFormatData how to encode the
                            // text value.
                            int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                            where = dt.Rows[0]["Obis"].ToString();
                            where = pack.OBISToString(where);
                            // The request id is built as in the read path: ClassID, converted OBIS
                            // code, then Attribute.
                            dlmsid = dt.Rows[0]["ClassID"].ToString() + where + dt.Rows[0]["Attribute"].ToString();
                            // Write_YN from the row decides whether the command is sent as a write
                            // or as an action, so each command's row controls how it goes out.
                            p.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                            p.MeterCmd = dlmsid;
                            // The text value is packed for the row's DataType before sending. APN,
                            // user name and password go through AscToStrHex first, so they travel
                            // as hex of their characters.
                            p.WriteData = this.format.PackDlmsFormatData(writedata, dataType);
                            // A failed write is logged and the loop goes on, so one rejected item
                            // does not stop the items after it.
                            if (!p.Write())
                            {
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                            }
                            else
                            {
                                ((Main_ALTALIO)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                            }
                        }
                    }
                    where = ini.ReadStrValue("Config", "Operator", "");
                    // After the ticked items, the operator name from sys.cfg is written to the
                    // class 1 object 0.0.96.1.3.255, attribute 2, packed as data type 9. This runs
                    // after every write loop that completes, even one with no box ticked. It does
                    // not run when the loop returns early on stop.
                    p.WriteOrAction = 1;
                    // The operator request is fixed here instead of coming from Command_DLMS, so
                    // it does not depend on any database row.
                    p.MeterCmd = "0001" + this.format.OBISToString("0.0.96.1.3.255") + "0200";
                    p.WriteData = pack.PackDlmsFormatData(this.format.AscToStrHex(where), 9);
                    bool ret = p.Write();
                }
            }
            finally
            {
                // As in the read handler, this runs on every exit path, including the early return
                // on stop.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// InitializeComponent subscribes each handler from here to btnStop_Click. Deleting one
        /// also means deleting its subscription line there, or the designer code will not compile.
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

        private void btnStop_Click(object sender, EventArgs e)
        {
        }

        private void txtDesKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key press is rejected unless, after upper-casing, it is 0-9, A-F or backspace.
            // Typed letters therefore always arrive as capitals.
            e.Handled = true;
            // The character is upper-cased through a one-character string before the range test.
            // Typing "a" gives 'A', which is accepted; typing "g" gives 'G', which is rejected.
            e.KeyChar = Convert.ToChar(e.KeyChar.ToString().ToUpper());
            if ((((e.KeyChar >= '0') && (e.KeyChar <= '9')) || ((e.KeyChar >= 'A') && (e.KeyChar <= 'F'))) || (e.KeyChar == '\b'))
            {
                e.Handled = false;
            }
        }

        private void txtDesKey_Leave(object sender, EventArgs e)
        {
            // The key is padded to 16 characters, the box's MaxLength, with zeros on the left. For
            // example, "ABC" becomes "0000000000000ABC".
            this.txtDesKey.Text = this.txtDesKey.Text.PadLeft(0x10, '0');
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The same filter as Save, so the open dialog lists the files Save produces.
            openFileDialog.Filter = "GPRS configuration file(*.gprs)|*.gprs";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                IniFiles ini = new IniFiles();
                ini.IniFileName = openFileDialog.FileName;
                // The file is read from the CONFIG section, the one Save writes.
                string kind = ini.ReadStrValue("CONFIG", "MeterKind", "");
                // The file's meter kind must equal the one sys.cfg gave when this page loaded. If
                // it differs, nothing is changed.
                if (kind != this.MeterKind)
                {
                    this.dlg.ErrorDlg(this.lang.GetLanguage("MeterNotMatch"));
                }
                else
                {
                    // Values must fit their controls: mode index 0 or 1, ports 1 to 99999,
                    // intervals 1 to 255. SelectedIndex and NumericUpDown.Value throw outside
                    // these ranges, leaving the fields already assigned above it changed.
                    this.cbMode.SelectedIndex = Convert.ToInt16(ini.ReadStrValue("CONFIG", "cbMode", "0"));
                    // Import sets values only. It leaves the check boxes, the key and the
                    // activation item untouched, so what a later write sends still depends on the
                    // ticks.
                    this.txtIPAddress.Text = ini.ReadStrValue("CONFIG", "txtIPAddress", "");
                    this.numPort.Value = Convert.ToInt32(ini.ReadStrValue("CONFIG", "numPort", "0"));
                    this.txtAPN.Text = ini.ReadStrValue("CONFIG", "txtAPN", "");
                    this.txtUserName.Text = ini.ReadStrValue("CONFIG", "txtUserName", "");
                    this.txtPwd.Text = ini.ReadStrValue("CONFIG", "txtPwd", "");
                    this.numSleepInterval.Value = Convert.ToInt16(ini.ReadStrValue("CONFIG", "numSleepInterval", "0"));
                    this.numRewatchInterval.Value = Convert.ToInt16(ini.ReadStrValue("CONFIG", "numRewatchInterval", "0"));
                    this.numHeartInterval.Value = Convert.ToInt16(ini.ReadStrValue("CONFIG", "numHeartInterval", "0"));
                    this.txtIPAddress2.Text = ini.ReadStrValue("CONFIG", "txtIPAddress2", "");
                    this.numPort2.Value = Convert.ToInt32(ini.ReadStrValue("CONFIG", "numPort2", "0"));
                }
            }
        }

        /// <summary>
        /// Writes every stored field whether or not its box is ticked. The key and activation item
        /// are not stored.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // The same filter as Import.
            saveFileDialog.Filter = "GPRS configuration file(*.gprs)|*.gprs";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                IniFiles ini = new IniFiles();
                ini.IniFileName = saveFileDialog.FileName;
                // The meter kind is stored with the settings so that Import can refuse a file from
                // another kind. The mode is stored as the combo index, not as the value sent to
                // the meter.
                ini.WriteStrValue("CONFIG", "MeterKind", this.MeterKind);
                // Each value is written as the text Import later converts back. Ports and
                // intervals are stored as whole-number text, the combo as its index.
                ini.WriteStrValue("CONFIG", "cbMode", this.cbMode.SelectedIndex.ToString());
                ini.WriteStrValue("CONFIG", "txtIPAddress", this.txtIPAddress.Text);
                ini.WriteStrValue("CONFIG", "numPort", this.numPort.Value.ToString());
                ini.WriteStrValue("CONFIG", "txtIPAddress2", this.txtIPAddress2.Text);
                ini.WriteStrValue("CONFIG", "numPort2", this.numPort2.Value.ToString());
                ini.WriteStrValue("CONFIG", "txtAPN", this.txtAPN.Text);
                ini.WriteStrValue("CONFIG", "txtUserName", this.txtUserName.Text);
                ini.WriteStrValue("CONFIG", "txtPwd", this.txtPwd.Text);
                ini.WriteStrValue("CONFIG", "numSleepInterval", this.numSleepInterval.Value.ToString());
                ini.WriteStrValue("CONFIG", "numRewatchInterval", this.numRewatchInterval.Value.ToString());
                ini.WriteStrValue("CONFIG", "numHeartInterval", this.numHeartInterval.Value.ToString());
                // The confirmation appears only after every key has been written.
                this.dlg.InfoDlg(this.lang.GetLanguage("SaveProjectOk"));
            }
        }

        /// <summary>
        /// This builds a command list without opening the serial link. The first entry is "#" plus
        /// the page title, followed by one entry per ticked item. It uses the same address check
        /// and TCPIP activation rule as writing to the meter.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            if (this.ckIPAddress.Checked && !this.checkIpAddress(this.txtIPAddress.Text))
            {
                return;
            }
            IniFiles ini = new IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            if (Convert.ToBoolean(ini.ReadStrValue("Config", "TCPIP", "false")) && this.ckActive.Checked)
            {
                this.dlg.InfoDlg(this.lang.GetLanguage("CanNotActive"));
                this.ckActive.Checked = false;
            }
            FormatData pack = new FormatData();
            try
            {
                // No port is opened here, so the finally block only restores the cursor.
                this.Cursor = Cursors.WaitCursor;
                // Collects the output lines in order: the header first, then one entry per ticked
                // item that has a Command_DLMS row.
                ArrayList lines = new ArrayList();
                string where = string.Empty;
                string dlmsid = string.Empty;
                string writedata = string.Empty;
                lines.Add("#" + this.Text);
                // The same 13 items in the same order as the write loop, so the export lists
                // commands in the order the meter would receive them.
                for (int i = 0; i < 13; i++)
                {
                    Application.DoEvents();
                    if (this.stop)
                    {
                        // Returning here skips cfg.Save, so no file is produced for a stopped
                        // export.
                        return;
                    }
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!this.ckMode.Checked)
                            {
                                continue;
                            }
                            cmdid = 510005;
                            // The same mode mapping as the write path: index 0 becomes 3 and index
                            // 1 becomes 2.
                            writedata = (this.cbMode.SelectedIndex + 1).ToString();
                            if (writedata == "1")
                            {
                                writedata = "3";
                            }
                            break;

                        case 1:
                            if (!this.ckIPAddress.Checked)
                            {
                                continue;
                            }
                            cmdid = 510000;
                            string[] ip = this.txtIPAddress.Text.Split(new char[] { '.' });
                            writedata = "";
                            for (int j = 0; j < 4; j++)
                            {
                                writedata = writedata + Convert.ToByte(ip[j]).ToString("X2");
                            }
                            writedata = Convert.ToUInt32(writedata, 0x10).ToString();
                            break;

                        case 2:
                            if (!this.ckPort.Checked)
                            {
                                continue;
                            }
                            cmdid = 510001;
                            writedata = this.numPort.Value.ToString();
                            break;

                        case 3:
                            if (!this.ckIPAddress2.Checked)
                            {
                                continue;
                            }
                            cmdid = 510011;
                            string[] ip2 = this.txtIPAddress2.Text.Split(new char[] { '.' });
                            writedata = "";
                            for (int k = 0; k < 4; k++)
                            {
                                writedata = writedata + Convert.ToByte(ip2[k]).ToString("X2");
                            }
                            writedata = Convert.ToUInt32(writedata, 0x10).ToString();
                            break;

                        case 4:
                            if (!this.ckPort2.Checked)
                            {
                                continue;
                            }
                            cmdid = 510012;
                            writedata = this.numPort2.Value.ToString();
                            break;

                        case 5:
                            if (!this.ckAPN.Checked)
                            {
                                continue;
                            }
                            cmdid = 510002;
                            writedata = this.format.AscToStrHex(this.txtAPN.Text);
                            break;

                        case 6:
                            if (!this.ckUserName.Checked)
                            {
                                continue;
                            }
                            cmdid = 510003;
                            writedata = this.format.AscToStrHex(this.txtUserName.Text);
                            break;

                        case 7:
                            if (!this.ckPwd.Checked)
                            {
                                continue;
                            }
                            cmdid = 510004;
                            writedata = this.format.AscToStrHex(this.txtPwd.Text);
                            break;

                        case 8:
                            if (!this.ckSleepInterval.Checked)
                            {
                                continue;
                            }
                            cmdid = 510006;
                            writedata = this.numSleepInterval.Value.ToString();
                            break;

                        case 9:
                            if (!this.ckRewatchInterval.Checked)
                            {
                                continue;
                            }
                            cmdid = 510007;
                            writedata = this.numRewatchInterval.Value.ToString();
                            break;

                        case 10:
                            if (!this.ckHeartInterval.Checked)
                            {
                                continue;
                            }
                            cmdid = 510008;
                            writedata = this.numHeartInterval.Value.ToString();
                            break;

                        case 11:
                            if (!this.ckDesKey.Checked)
                            {
                                continue;
                            }
                            cmdid = 510010;
                            writedata = pack.AscToStrHex(this.txtDesKey.Text);
                            break;

                        case 12:
                            if (!this.ckActive.Checked)
                            {
                                continue;
                            }
                            cmdid = 510009;
                            writedata = "00";
                            break;
                    }
                    where = "Select * From Command_DLMS Where CmdID={0}";
                    where = string.Format(where, cmdid);
                    DataTable dt = this.database.GetTable(where);
                    if (dt.Rows.Count != 0)
                    {
                        int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                        where = dt.Rows[0]["Obis"].ToString();
                        where = pack.OBISToString(where);
                        dlmsid = dt.Rows[0]["ClassID"].ToString() + where + dt.Rows[0]["Attribute"].ToString();
                        // writedata is replaced by its packed form. The entry below therefore
                        // holds exactly the data the write path would put in WriteData.
                        writedata = pack.PackDlmsFormatData(writedata, dataType);
                        // Each entry reads "#*" + request id + "*" + data, with the data already
                        // packed for the row's data type.
                        lines.Add("#*" + dlmsid + "*" + writedata);
                    }
                }
                // Unlike the write path, no operator entry is added. The list ends with the last
                // ticked item.
                CfgFile cfg = new CfgFile();
                // The whole list goes to CfgFile.Save in one call, after all items are processed.
                cfg.Save(lines);
            }
            finally
            {
                // Restores the cursor even when a malformed address or a failed conversion throws
                // partway through the loop.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The standard dispose pattern. Contained components are released only on an explicit
        /// dispose, then the base UserControl disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The key, backup address and backup port controls start hidden. The master check box
        /// skips them, and the user cannot tick them while they stay hidden.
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
    }
}
