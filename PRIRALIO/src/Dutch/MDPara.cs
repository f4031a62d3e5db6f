/*
 * A user control that reads, writes and exports one meter's demand settings over DLMS: the demand
 * interval in minutes and how many sub-periods it is split into. Read and write each open a serial
 * session from settings in sys.cfg, handshake, look up command 500070 in the Command_DLMS table,
 * and send ClassID + converted OBIS + Attribute as the meter command. Both use the same two-byte
 * payload: the interval, then the sub-period count. Export builds the same command and payload but
 * saves them to a config file instead of sending them. The three combo handlers keep cmbSlide's
 * list, the slide length and numSlipNumber consistent, so that count = interval / slide length.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PRIRALIO.Dutch;

namespace PRIRALIO.Dutch
{
    public partial class MDPara : UserControl
    {
        /// <summary>
        /// Stored as a Form but cast to Main_Dutch for every log call; the constructor only accepts
        /// a Main_Dutch, so the cast holds.
        /// </summary>
        private Form main;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Read and write reset this to false; each command-loop pass checks it after DoEvents and
        /// returns if it is set.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the Command_DLMS rows that hold the OBIS, class, attribute, data type and
        /// write flag of each command.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        string[] slide1 = new string[] { "1" };
        string[] slide5 = new string[] { "1", "5" };
        string[] slide10 = new string[] { "1", "2", "5", "10" };
        string[] slide15 = new string[] { "1", "3", "5", "15" };
        string[] slide30 = new string[] { "1", "2", "3", "5", "6", "10", "15", "30" };
        string[] slide60 = new string[] { "1", "2", "3", "4", "5", "6", "10", "12", "15", "20", "30", "60" };

        /// <summary>
        /// Replaces the designer captions with strings looked up by key. The Export button and the
        /// two "min." labels keep their designer text.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("MDPara");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            lbMDInterval.Text = lang.GetLanguage("MDInterval");
            lbSlipNumber.Text = lang.GetLanguage("SlideInterval");
            ckMDPara.Text = lang.GetLanguage("MDPara");
            lbMode.Text = lang.GetLanguage("MDMode");
        }
        /// <summary>
        /// canread and canwrite only gate the meter buttons; Export stays enabled either way.
        /// </summary>
        public MDPara(Main_Dutch m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// The order matters. Selecting interval index 0 ("1") fires the interval handler while
        /// cmbMode still has no selection, so it takes its else branch: it picks slide "1" and the
        /// slide handler sets the count to 1/1 = 1. Selecting mode 0 (Block) then disables cmbSlide
        /// and copies the interval into it.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            cbMDInterval.SelectedIndex = 0;
            cmbMode.SelectedIndex = 0;
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles file = new IniFiles.IniFiles();
            // Port, timing and meter address come from sys.cfg next to the executable, with the
            // defaults shown used when a key is absent.
            file.IniFileName = Application.StartupPath + "\\sys.cfg";
            string Com = file.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(file.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(file.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(file.ReadStrValue("COM", "WaittingTime", "1500"));
            uint Cnt = Convert.ToUInt32(file.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol1 = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol1.RS485 = Convert.ToBoolean(file.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = file.ReadStrValue("Config", "MeterNo", "");

            string PriAddr = file.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = file.ReadStrValue("Config", "MeterAddr", "");
            string Password = file.ReadStrValue("Config", "Password", "");

            protocol1.SetCom(Com, BaudRate);
            // Addresses are left-padded to two characters, e.g. "5" becomes "05"; an empty
            // MeterAddr becomes "00".
            protocol1.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);

            protocol1.Password = Password;
            protocol1.EK = null;

            protocol1.SleeppingTime = sleeptime;
            protocol1.WaittingTime = waittime;

            string Status = "";
            FormatData format = new FormatData();
            try
            {
                // The button stays disabled for the whole session; the finally block re-enables it
                // on every exit path.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // On handshake failure the error is logged and shown, and the method returns. The
                // finally block still resets the meter and closes the port.
                if (!protocol1.ShakingHand(ref Status))
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" +
                        protocol1.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg((lang.GetLanguage(Status)));
                    return;
                }
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string s = string.Empty;
                string MeterCmd = string.Empty;
                string Scaler = string.Empty;

                // The loop makes a single pass with n = 0. DoEvents lets the UI process pending
                // messages before the stop check.
                for (int n = 0; n < 1; n++)
                {
                    Application.DoEvents();
                    if (stop == true) return;
                    uint CmdID = 0;
                    switch (n)
                    {

                        case 0:
                            // The designer does not tick this box. While it is unticked, the
                            // session only handshakes and then resets and closes.
                            if (ckMDPara.Checked == false) break;
                            CmdID = 500070;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            #region #.#
                            s = "Select * From Command_DLMS Where CmdID={0}";
                            s = string.Format(s, CmdID);
                            DataTable table = database.GetTable(s);
                            // If the command row is missing, nothing is sent and the session ends
                            // quietly.
                            if (table.Rows.Count == 0)
                                break;
                            String unit = "";
                            short scaler = 0;

                            s = table.Rows[0]["Obis"].ToString();
                            int cmdid = (Convert.ToInt32(table.Rows[0]["CmdID"].ToString()));
                            s = format.OBISToString(s);
                            // The command string is ClassID, then the converted OBIS, then the
                            // attribute, e.g. "0003" + OBIS + "0200".
                            MeterCmd = table.Rows[0]["ClassID"].ToString() + s + table.Rows[0]["Attribute"].ToString();
                            scaler = Convert.ToInt16(table.Rows[0]["scaler"].ToString());
                            unit = table.Rows[0]["DataUnits"].ToString();

                            string classid = table.Rows[0]["ClassID"].ToString();

                            // For DLMS Register (0003) and Extended Register (0004) value reads
                            // (attribute 0200), attribute 0300 (scaler_unit) is read first. Its
                            // decoded "scaler,unit" text supplies data[0] as the scaler and
                            // data[1] as the unit code.
                            if ((classid == "0003" || classid == "0004") && table.Rows[0]["Attribute"].ToString() == "0200")
                            {
                                string cmd = table.Rows[0]["ClassID"].ToString() + s + "0300";
                                protocol1.MeterCmd = cmd;
                                s = protocol1.Read();
                                if (s == "" || s == null)
                                {
                                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" +
                                        protocol1.ReturnErrorInfo + ")\r");
                                    break;
                                }
                                s = format.GetDetailData_DLMS(s);
                                string[] data = s.Split(',');
                                scaler = Convert.ToInt16(data[0]);
                                unit = format.GetDlmsUnit(Convert.ToByte(data[1]));
                            }

                            protocol1.MeterCmd = MeterCmd;

                            s = protocol1.Read();
                            if (s == "" || s == null)
                            {
                                ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" +
                                    protocol1.ReturnErrorInfo + ")\r");
                            }
                            else
                            {
                                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                switch (n)
                                {
                                    #region case 0:
                                    case 0:
                                        //置数据

                                        cbMDInterval.SelectedIndex = cbMDInterval.Items.IndexOf(Convert.ToInt16(s.Substring(4, 2), 16).ToString());
                                        // A count outside 1..60 makes NumericUpDown throw, which
                                        // ends in the message box below.
                                        numSlipNumber.Value = Convert.ToInt16(s.Substring(6, 2), 16);
                                        if (numSlipNumber.Value != 1) cmbMode.SelectedIndex = 1; else cmbMode.SelectedIndex = 0;
                                        // Continuing the example with count 3: the mode switches
                                        // to Slide, and the slide text becomes 15/3 = "5".
                                        // Selecting that item fires the slide handler, which sets
                                        // the count back to 15/5 = 3.
                                        cmbSlide.Text = (int.Parse(cbMDInterval.Text)/(int)numSlipNumber.Value).ToString();
                                        break;
                                    #endregion
                                    default:
                                        break;
                                }
                            }
                            break;
                            #endregion
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during the session is shown in a message box; the finally block
                // still runs.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Reset then close runs after success, a handshake failure, a stop return or an
                // exception, so the port is released every time.
                protocol1.ResetMeter();
                protocol1.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Validation runs before any port is opened. The interval must be at least the count
            // and a multiple of it, e.g. 15 with 3 passes but 15 with 4 (remainder 3) is rejected.
            // numSlipNumber's minimum of 1 keeps the modulo from dividing by zero.
            int i1 = Convert.ToInt16(cbMDInterval.Text);
            int i2 = (int)numSlipNumber.Value;
            if (i1 < i2 || i1 % i2 != 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }
            IniFiles.IniFiles file = new IniFiles.IniFiles();
            file.IniFileName = Application.StartupPath + "\\sys.cfg";
            string Com = file.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(file.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(file.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(file.ReadStrValue("COM", "WaittingTime", "1500"));
            uint Cnt = Convert.ToUInt32(file.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol1 = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol1.RS485 = Convert.ToBoolean(file.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = file.ReadStrValue("Config", "MeterNo", "");

            string PriAddr = file.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = file.ReadStrValue("Config", "MeterAddr", "");
            string Password = file.ReadStrValue("Config", "Password", "");

            protocol1.SetCom(Com, BaudRate);
            protocol1.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);

            protocol1.Password = Password;
            protocol1.EK = null;

            protocol1.SleeppingTime = sleeptime;
            protocol1.WaittingTime = waittime;

            string Status = "";
            FormatData format = new FormatData();
            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                if (!protocol1.ShakingHand(ref Status))
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" +
                        protocol1.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg((lang.GetLanguage(Status)));
                    return;
                }
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string s = string.Empty;
                string MeterCmd = string.Empty;
                string Data = string.Empty;
                string CmdData = string.Empty;

                for (int n = 0; n < 1; n++)
                {
                    Application.DoEvents();
                    if (stop == true) return;
                    uint CmdID = 0;
                    switch (n)
                    {

                        case 0:
                            if (ckMDPara.Checked == false) break;
                            CmdID = 500070;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            // Each value is written as two uppercase hex digits, e.g. interval 15
                            // and count 3 give "0F03".
                            CmdData = i1.ToString("X2") + i2.ToString("X2");
                            #region #.#
                            s = "Select * From Command_DLMS Where CmdID={0}";
                            s = string.Format(s, CmdID);
                            DataTable table = database.GetTable(s);
                            if (table.Rows.Count == 0)
                                break;
                            // The DataType column tells PackDlmsFormatData how to wrap the hex
                            // payload.
                            int type = Convert.ToInt16(table.Rows[0]["DataType"].ToString());

                            s = table.Rows[0]["Obis"].ToString();
                            s = format.OBISToString(s);
                            MeterCmd = table.Rows[0]["ClassID"].ToString() + s + table.Rows[0]["Attribute"].ToString();
                            // The Write_YN column selects between a write and an action for this
                            // object.
                            protocol1.WriteOrAction = Convert.ToInt16(table.Rows[0]["Write_YN"].ToString());
                            protocol1.MeterCmd = MeterCmd;
                            protocol1.WriteData = format.PackDlmsFormatData(CmdData, type);

                            bool result = protocol1.Write();
                            if (!result)
                            {
                                ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" +
                                    protocol1.ReturnErrorInfo + ")\n");
                            }
                            else
                                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            break;
                            #endregion
                        default:
                            break;

                    }
                }

                // This write runs after the loop even when the checkbox is unticked. It stores the
                // Operator name from sys.cfg, hex-encoded and packed with type 9, in attribute
                // 0200 of class 0001 at OBIS 0.0.96.1.3.255.
                string s1 = file.ReadStrValue("Config", "Operator", "");
                protocol1.WriteOrAction = 1;
                protocol1.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                protocol1.WriteData = format.PackDlmsFormatData(format.AscToStrHex(s1), 9);
                bool b = protocol1.Write();
            }
            catch (Exception ex)
            {
                ((Main_Dutch)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                // Exceptions in this method are logged in red rather than shown in a dialog. Reset
                // and close then run as in read.
                protocol1.ResetMeter();
                protocol1.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Applies the same interval/count check as write, but opens no port. It writes one header
        /// line "#" plus the control's text, then one "#*command*packed-data" line per enabled
        /// command, and hands the list to CfgFile.Save.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            int i1 = Convert.ToInt16(cbMDInterval.Text);
            int i2 = (int)numSlipNumber.Value;
            if (i1 < i2 || i1 % i2 != 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList al = new ArrayList();
                string s = string.Empty;
                string MeterCmd = string.Empty;
                string CmdData = string.Empty;
                al.Add("#" + this.Text);
                for (int n = 0; n < 1; n++)
                {
                    Application.DoEvents();
                    if (stop == true) return;
                    uint CmdID = 0;
                    switch (n)
                    {

                        case 0:
                            // With the box unticked, only the header line is saved.
                            if (ckMDPara.Checked == false) break;
                            CmdID = 500070;
                            CmdData = i1.ToString("X2") + i2.ToString("X2");
                            #region #.#
                            s = "Select * From Command_DLMS Where CmdID={0}";
                            s = string.Format(s, CmdID);
                            DataTable table = database.GetTable(s);
                            if (table.Rows.Count == 0)
                                break;
                            int type = Convert.ToInt16(table.Rows[0]["DataType"].ToString());

                            s = table.Rows[0]["Obis"].ToString();
                            s = format.OBISToString(s);
                            MeterCmd = table.Rows[0]["ClassID"].ToString() + s + table.Rows[0]["Attribute"].ToString();

                            CmdData = format.PackDlmsFormatData(CmdData, type);

                            // The line is '#*', the meter command, '*', then the payload packed as
                            // it would be sent.
                            al.Add("#*" + MeterCmd + "*" + CmdData);
                            break;
                            #endregion
                        default:
                            break;

                    }
                }

                CfgFile file = new CfgFile();
                // There is no catch here: errors from the database, packing or saving reach the
                // caller after the finally block resets the cursor.
                file.Save(al);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Index 1 is Slide, where the user picks the slide length. In Block mode the slide equals
        /// the interval, so the slide handler sets the count to 1.
        /// </summary>
        private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbMode.SelectedIndex == 1)
            {
                cmbSlide.Enabled = true;
            }
            else
            {
                cmbSlide.Enabled = false;
                cmbSlide.Text = cbMDInterval.Text;
            }
        }

        /// <summary>
        /// Rebuilds cmbSlide with every divisor of the interval, so the interval divided by the
        /// chosen slide is always a whole count. E.g. 15 gives 1, 3, 5 and 15, and 60 gives twelve
        /// items.
        /// </summary>
        private void cbMDInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbSlide.Items.Clear();
            int inver=int.Parse(cbMDInterval.Text);
            for (int i = 1 ; i <= inver ;i++ )
            {
                if (inver % i == 0) cmbSlide.Items.Add(i.ToString());
            }
            // In Block mode the slide is set to the interval, giving count 1. Otherwise the first
            // item "1" is selected, so the count becomes the interval itself, e.g. 15.
            if (cmbMode.SelectedIndex == 0) cmbSlide.Text = cbMDInterval.Text; else cmbSlide.SelectedIndex = 0;
        }

        private void cmbSlide_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The count is interval / slide length, e.g. 30 / 5 = 6. An unparsable or empty
                // text, or a result outside 1..60, falls back to 1.
                numSlipNumber.Value = int.Parse(cbMDInterval.Text) / int.Parse(cmbSlide.Text);
            }
            catch (Exception )
            {
                numSlipNumber.Value = 1;
            }
        }    





    }
}
